/*
 * Numbers result codes and attaches Chinese text to each through DescriptionAttribute from
 * System.ComponentModel, which reflection can read to turn a code into a message. Most values are
 * implicit, one more than the member before. Explicit values start blocks: 0 for success, 1000 for
 * the game-login group and 10000 for the database group, and 10005 is pinned for the login-server
 * code. Inserting or reordering a member therefore renumbers every later member of its block and
 * changes the number each name stands for.
 */
using System.ComponentModel;

namespace EnumUtils
{
    /// <summary>
    /// 具体的错误码
    /// </summary>
    public enum E_ERROR_CODE
    {
        /// <summary>
        /// Zero is the only success value, and every other member is a failure or status code.
        /// </summary>
        [Description("成功")]
        E_CODE_SUCC = 0,	/**< 成功 */
        [Description("系统内部错误")]
        E_ERROR_SYS,	/**< 系统内部错误 */

        // 注册相关
        //////////////////////////////////////////////////////////////////////////
        [Description("注册失败-帐号已经存在")]
        E_ERROR_REG_ACC_EXISTS,	/**< 帐号已经存在 */
        /// <summary>
        /// Counting from E_ERROR_SYS at 1, E_ERROR_REG_ACC_EXISTS is 2, so this member is 3 and
        /// E_ERROR_PARAM_ERROR is 5.
        /// </summary>
        [Description("注册失败-MAC注册数量达到限制")]
        E_ERROR_REG_ACC_OVER_COUNT,	/**< MAC注册数量达到限制 */
        [Description("注册失败-MAC注册频率达到限制")]
        E_ERROR_REG_ACC_OVER_FREQUENCY,	/**< MAC注册频率达到限制 */
        [Description("参数错误")]
        E_ERROR_PARAM_ERROR,	/**< 参数错误 */
        // 登录相关
        //////////////////////////////////////////////////////////////////////////
        [Description("帐号不存在")]
        E_ERROR_USER_NO_FIND,	/**< 帐号不存在 */
        [Description("由于密码异常用户被锁定")]
        E_ERROR_USER_LOCKED_BY_PWD,	/**< 由于密码异常用户被锁定 */
        /// <summary>
        /// This description text is identical to the one on E_ERROR_PASSWD_ERR (value 15), so
        /// looking a code up by its description cannot tell 8 from 15.
        /// </summary>
        [Description("密码错误")]
        E_ERROR_PWD_ERR_WITH_CHANCE_CNT,	/**< 密码错误 */
        [Description("一台机器上登录了太多用户")]
        E_ERROR_TOO_MANY_USER_BY_ONE_MAC,	/**< 一台机器上登录了太多用户 */
        [Description("帐号已经被禁用")]
        E_ERROR_USER_DISABLED,	/**< 帐号已经被禁用 */
        // 银行相关
        [Description("银行密码已经设置")]
        E_ERROR_BIND_PW_HAS_SET,	/**< 银行密码已经设置 */
        [Description("短信认证码错误")]
        E_ERROR_BIND_CERTCODE_ERR,	/**< 短信认证码错误 */
        [Description("该帐号已经绑定")]
        E_ERROR_BIND_ACCHASBIND,	/**< 该帐号已经绑定 */
        [Description("该手机已经绑定其他帐号，请换一个手机绑定")]
        E_ERROR_BIND_PHONEHASBIND,	/**< 该手机已经绑定其他帐号，请换一个手机绑定 */
        [Description("密码错误")]
        E_ERROR_PASSWD_ERR,	/**< 密码错误 */
        [Description("取钱错误")]
        E_ERROR_BANKOUT_ERROR,	/**< 取钱错误 */
        [Description("取钱密码错误")]
        E_ERROR_BANKOUT_PASSWORD_ERROR,	/**< 取钱密码错误 */
        [Description("正在游戏中，不可取款")]
        E_ERROR_BANKOUT_CANNOT_IN_GAME,	/**正在游戏中，不可取款  */
        [Description("取款失败，银行钱不够")]
        E_ERROR_BANKOUT_BANK_NOT_MONEY,	/**取款失败，银行钱不够  */
        [Description("游戏不支持取钱功能")]
        E_ERROR_BANKOUT_GAME_NOSUPPORT,	/**游戏不支持取钱功能  */
        [Description("存钱失败")]
        E_ERROR_BANKIN_ERROR,	/**< 存钱失败 */
        [Description("游戏正在进行，不能存款")]
        E_ERROR_BANKIN_GAME_PLAYING,	/**< 游戏正在进行，不能存款 */
        [Description("游戏不支持存款")]
        E_ERROR_BANKIN_GAME_NOSUPPORT,	/**< 游戏不支持存款 */
        [Description("转账失败")]
        E_ERROR_BANKIN_GIVE_ERROR,	/**< 转账失败 */
        [Description("转帐目标不存在")]
        E_ERROR_BANKIN_GIVE_NO_DEST,	/**< 转帐目标不存在 */
        [Description("转帐密码错误")]
        E_ERROR_BANKIN_GIVE_WRONG_PWD,	/**< 转帐密码错误 */
        [Description("银行账户金额不足")]
        E_ERROR_BANKIN_GIVE_NOT_ENOUGH_MONEY,	/**< 转账金额不足 */
        [Description("转账金额少于配置值")]
        E_ERROR_BANKIN_GIVE_TOO_LESS,	/**<转账金额少于配置值 */
        [Description("转账功能已关闭")]
        E_ERROR_BANKIN_GIVE_CLOSED, //!<转账功能关闭
        [Description("账户已经被锁定")]
        E_ERROR_BANKIN_GIVE_ACCOUNT_IS_LOCKED,	/**<账户已经被锁定 */
        [Description("手机验证码错误")]
        E_ERROR_BANKIN_GIVE_CERTIFY_CODE_ERR,	/**<手机验证码错误 */
        [Description("转出金额超过限制")]
        E_ERROR_BANKIN_GIVE_OVER_LIMIT,	/**< 转出金额超过限制 */
        [Description("转出金额超过今天限制")]
        E_ERROR_BANKIN_GIVE_OVER_DAY_LIMIT,	/**< 转出金额超过今天限制 */
        [Description("游戏不支持转帐功能")]
        E_ERROR_BANKIN_GIVE_GAME_NOSUPPORT,	/**< 游戏不支持转帐功能 */
        /// <summary>
        /// E_ERROR_BANKIN_GIVE_NGAME_NUABLE is 35, which closes the bank block that starts at 11
        /// with E_ERROR_BIND_PW_HAS_SET.
        /// </summary>
        [Description("游戏中不能转帐")]
        E_ERROR_BANKIN_GIVE_NGAME_NUABLE,	/**< 游戏中不能转帐 */

        // 签到相关
        //////////////////////////////////////////////////////////////////////////
        [Description("没有开启签到")]
        E_ERROR_SIGNIN_NOTOPEN,	/**没有开启签到*/
        [Description("今天已经签到")]
        E_ERROR_SIGNIN_HASSIGNED,	/**今天已经签到*/

        // CSHOP
        //////////////////////////////////////////////////////////////////////////
        [Description("购买道具失败")]
        E_ERROR_PROP_BUY_ERROR,	/**< 购买道具失败 */
        [Description("购买道具失败,钱不够")]
        E_ERROR_PROP_BUY_NOMONEY,	/**< 购买道具失败,钱不够 */
        [Description("没有道具")]
        E_ERROR_PROP_USE_ERR_NOPROP,	/**< 没有道具 */

        [Description("用户不在线")]
        E_ERROR_USER_NOT_ONLINE,	/**< 用户不在线 */
        [Description("存款失败，身上钱不够")]
        E_ERROR_BANKIN_WALLET_NOT_MONEY,	/**存款失败，身上钱不够  */
        [Description("没有找到配置")]
        E_ERROR_NOT_FIND_CONFIG,	/**没有找到配置  */
        [Description("帐号已经存在")]
        E_ERROR_ACC_HAS_EXISTS,	/**< 帐号已经存在 */
        [Description("帐号已经绑定")]
        E_ERROR_ACC_HAS_BIND,	/**< 帐号已经绑定 */
        [Description("商品不存在")]
        E_ERROR_GOODSDEFINE_NO,
        [Description("商品奖品不存在")]
        E_ERROR_GOODSPRIZE_NO,
        [Description("道具数量不够")]
        E_ERROR_PROP_NOT_ENOUGH,
        [Description("商品数量不够")]
        E_ERROR_GOODS_NOT_ENOUGH,
        [Description("银行金币不足")]
        E_ERROR_BANK_MONEY_NOT_ENOUGH,	/**银行金币不足*/
        [Description("转盘已经禁用")]
        E_ERROR_LOTTERY_DISABLED,
        [Description("转盘数量不够")]
        E_ERROR_LOTTERY_NOT_ENOUGH,
        [Description("配置错误")]
        E_ERROR_CONFIG_ERROR,
        [Description("钻石数量不足")]
        E_ERROR_DIAMOND_GB_NOT_ENOUGH,
        [Description("没有绑定保险箱")]
        E_ERROR_NOT_BIND_BANK,
        [Description("IP注册数量达到限制")]
        E_ERROR_REG_IP_OVER_COUNT,	/**< IP注册数量达到限制 */
        /// <summary>
        /// E_ERROR_REG_IP_OVER_FREQUENCY is 57, the last counted general code. Values 58 to 999 are
        /// unused, so up to 942 members can be appended here before they reach the explicit 1000
        /// below.
        /// </summary>
        [Description("IP注册频率达到限制")]
        E_ERROR_REG_IP_OVER_FREQUENCY,	/**< IP注册频率达到限制 */
        // 游戏登录
        //////////////////////////////////////////////////////////////////////////
        [Description("登录游戏失败,用户已经登录其他房间的游戏")]
        E_ERROR_GAME_LOGIN_IN_OTHER_ROOM	= 1000,/**< 登录游戏失败,用户已经登录其他房间的游戏 */
        [Description("金币不够,身上的金币低于入场限制")]
        E_ERROR_GAME_LOGIN_NOMONEY,	/**< 金币不够,身上的金币低于入场限制 */
        [Description("身上的金币超过房间最大上限")]
        E_ERROR_GAME_LOGIN_OVERMAXMOMEY,	/**< 身上的金币超过房间最大上限 */
        [Description("房间不存在")]
        E_ERROR_GAME_LOGIN_NOEXISTROOM,	/**< 房间不存在 */
        [Description("账号正在使用")]
        E_ERROR_GAME_LOGIN_ACCOUNTS_IN_USE,/**< 账号正在使用 */
        [Description("用户不存在")]
        E_ERROR_GAME_USER_NO_FIND,	/**< 用户不存在 */
        /// <summary>
        /// E_ERROR_GAME_LIST_PART (1006) and E_ERROR_GAME_LIST_FINISH (1007) do not report
        /// failures. They mark a partial or complete user list, and they do not use the 1 and 2 of
        /// E_ListDataInfo.
        /// </summary>
        [Description("部分用户列表")]
        E_ERROR_GAME_LIST_PART,	/**< 部分用户列表 */
        [Description("全部用户列表")]
        E_ERROR_GAME_LIST_FINISH,	/**< 全部用户列表 */
        [Description("暂停登陆服务")]
        E_ERROR_GAME_STOP_LOGON,	/**< 暂停登陆服务 */
        [Description("游戏已经开始")]
        E_ERROR_BEGIN_GAME,	/**< 游戏已经开始 */
        [Description("已经有人存在")]
        E_ERROR_GAME_ALREAD_USER,	/**< 已经有人存在 */
        [Description("IP 相同")]
        E_ERROR_GAME_IP_SAME,	/**< IP 相同 */
        [Description("断线率太高")]
        E_ERROR_GAME_CUT_HIGH,	/**< 断线率太高 */
        [Description("经验值太低")]
        E_ERROR_GAME_POINT_LOW,	/**< 经验值太低 */
        [Description("经验值太高")]
        E_ERROR_GAME_POINT_HIGH,	/**< 经验值太高 */
        [Description("经验值不够")]
        E_ERROR_GAME_POINT_LIMIT,	/**< 经验值不够 */
        [Description("不能离开")]
        E_ERROR_GAME_CAN_NOT_LEFT,	/**< 不能离开 */
        /// <summary>
        /// E_ERROR_GAME_UNENABLE_WATCH is 1017, the last of the eighteen game-login codes counted
        /// up from 1000.
        /// </summary>
        [Description("不允许旁观")]
        E_ERROR_GAME_UNENABLE_WATCH,	/**< 不允许旁观 */

        // 数据库相关
        //////////////////////////////////////////////////////////////////////////
        [Description("执行存储过程失败")]
        E_ERROR_DB_EXEC_PROC_FAILED	= 10000,	/**< 执行存储过程失败 */
        [Description("数据库分配句柄失败")]
        E_ERROR_DB_DIS_HANDLE_FAILED,	/**< 数据库分配句柄失败 */
        [Description("传给数据库的包大小错误")]
        E_ERROR_DB_IN_PACEKT_ERR,	/**< 传给数据库的包大小错误 */
        [Description("数据库操作失败")]
        E_ERROR_DB_FUNC_ERROR,	/**< 数据库操作失败 */
        /// <summary>
        /// E_ERROR_DB_RETURN_ERROR is 10004, so the explicit 10005 on the next member equals what
        /// counting would give. If a database code were added above this point, two members would
        /// share 10005.
        /// </summary>
        [Description("数据库返回执行错误结果")]
        E_ERROR_DB_RETURN_ERROR,	/**数据库返回执行错误结果*/
        // 登录服务器
        //////////////////////////////////////////////////////////////////////////
        [Description("登录服务器未连接中心服务器")]
        E_ERROR_NOT_CONN_CENTER_SRV		= 10005,	/**< 登录服务器未连接中心服务器 */

        //公共
        [Description("服务器操作命令超时")]
        E_ERROR_SRV_CMD_OVERTIME,	/**< 服务器操作命令超时*/
        /// <summary>
        /// E_ERROR_SRV_CMD_OVERTIME takes 10006 from counting after the pinned 10005, and this
        /// member is 10007.
        /// </summary>
        [Description("未知错误")]
        E_ERROR_UNKNOEW,
        /// <summary>
        /// Max is 10008, one above the last code, and has the same text as E_ERROR_UNKNOEW. It is
        /// not a member count, because the blocks leave gaps such as 58 to 999.
        /// </summary>
        [Description("未知错误")]
        Max,
    }

}
