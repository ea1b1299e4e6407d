using System;
using System.ComponentModel;

namespace WebService
{
    /// <summary>
    /// Every member value is set explicitly, so reordering members keeps their numbers, but
    /// renumbering changes what a stored or received number maps to. Most enums start at 1, so
    /// default(enum) 0, as from an unset field, matches no named member. The exceptions are
    /// CodeMsg.Success and RechargeChannelMoney.Official. In CodeMsg, Success is 0 and every
    /// failure code is negative, so a plain sign check separates success from failure.
    /// RechargeChannelMoney and RechargeChannels both use 1 for WechatPay and 2 for AliPay, so
    /// those two values convert between them unchanged. Official (0) exists only in
    /// RechargeChannelMoney, and BankPay (3) and AgentPay (4) only in RechargeChannels. The
    /// Description strings hold the Chinese display labels, and some differ from the member name,
    /// such as Bank described as 仓库. ServiceResult.code is typed as CodeMsg, so it carries these
    /// same numbers.
    /// </summary>
    public class EnumConstant
    {
        /// <summary>
        /// 客户端平台
        /// </summary>
        public enum ClientPlantform
        {
            /// <summary>
            /// 安卓
            /// </summary>
            [Description("安卓")]
            Android = 1,
            /// <summary>
            /// 苹果
            /// </summary>
            [Description("苹果")]
            IOS = 2,
            /// <summary>
            /// 电脑
            /// </summary>
            [Description("电脑")]
            PC = 3,
        }

        /// <summary>
        /// 操作提示
        /// </summary>
        public enum CodeMsg
        {
            /// <summary>
            /// 执行成功
            /// </summary>
            [Description("成功")]
            Success = 0,
            /// <summary>
            /// 执行失败
            /// </summary>
            [Description("失败")]
            Fail = -1,
            /// <summary>
            /// 签名错误 
            /// </summary>
            [Description("签名错误")]
            SignError = -1001,
            /// <summary>
            /// 参数错误 
            /// </summary>
            [Description("参数错误")]
            ParamsError = -1002,
            /// <summary>
            /// 暂无数据 
            /// </summary>
            [Description("暂无数据")]
            NoData = -1003,
            /// <summary>
            /// 程序异常
            /// </summary>
            [Description("异常错误")]
            Exception = -1004,
        }

        /// <summary>
        /// 客户端主界面菜单
        /// </summary>
        public enum GameClientMianMenu
        {
            /// <summary>
            /// 商城
            /// </summary>
            [Description("商城")]
            Shop = 1,
            /// <summary>
            /// 保险箱
            /// </summary>
            [Description("仓库")]
            Bank = 2,
            /// <summary>
            /// 道具
            /// </summary>
            [Description("背包")]
            Backpack = 3,
            /// <summary>
            /// 排行
            /// </summary>
            [Description("排行")]
            Rank = 4,

            /// <summary>
            /// 聊天
            /// </summary>
            [Description("聊天")]
            Chat = 5,
            /// <summary>
            /// Feedback continues the main menu numbering after Chat as 6.
            /// </summary>
            [Description("反馈")]
            Feedback = 6,
            /// <summary>
            /// Mail is 7, the highest main menu value.
            /// </summary>
            [Description("邮件")]
            Mail = 7,
        }

        /// <summary>
        /// 平台功能
        /// </summary>
        public enum PlantformFunction
        {
            /// <summary>
            /// 记录报错日志
            /// </summary>
            [Description("日志输出")]
            LogOutput = 1,
            /// <summary>
            /// 游戏喇叭
            /// </summary>
            [Description("游戏喇叭")]
            GameHorn = 2,
            /// <summary>
            /// 手机验证
            /// </summary>
            [Description("手机验证")]
            PhoneVerif = 3,
        }

        /// <summary>
        /// 排行榜类型
        /// </summary>
        public enum RankType
        {
            /// <summary>
            /// 财富榜
            /// </summary>
            [Description("财富")]
            GbMoney = 1,
            /// <summary>
            /// 赢分榜
            /// </summary>
            [Description("赢分")]
            WinGb = 2,
            /// <summary>
            /// VIP榜
            /// </summary>
            [Description("Vip")]
            Vip = 3,
        }

        /// <summary>
        /// 充值渠道类型（个人一级）
        /// </summary>
        public enum RechargeChannelMoney
        {
            /// <summary>
            /// 官方
            /// </summary>
            [Description("官方")]
            Official = 0,
            /// <summary>
            /// 微信
            /// </summary>
            [Description("微信")]
            WechatPay = 1,
            /// <summary>
            /// 支付宝
            /// </summary>
            [Description("支付宝")]
            AliPay = 2,
        }

        /// <summary>
        /// 充值渠道
        /// </summary>
        public enum RechargeChannels
        {
            /// <summary>
            /// 微信
            /// </summary>
            [Description("微信")]
            WechatPay = 1,
            /// <summary>
            /// 支付宝
            /// </summary>
            [Description("支付宝")]
            AliPay = 2,
            /// <summary>
            /// 银联
            /// </summary>
            [Description("银联")]
            BankPay = 3,
            /// <summary>
            /// 代理充值
            /// </summary>
            [Description("代理充值")]
            AgentPay = 4,

        }

        /// <summary>
        /// 充值打开类型 1=app、2=h5
        /// </summary>
        public enum RechargeOpenType
        {
            /// <summary>
            /// 客户端
            /// </summary>
            [Description("App")]
            App = 1,
            /// <summary>
            /// H5
            /// </summary>
            [Description("H5")]
            H5 = 2,
        }

        /// <summary>
        /// 用户注册方式
        /// </summary>
        public enum UserRegWay
        {
            /// <summary>
            /// 帐号注册
            /// </summary>
            [Description("帐号注册")]
            User = 1,
            /// <summary>
            /// 手机注册
            /// </summary>
            [Description("手机注册")]
            Phone = 2,
            /// <summary>
            /// 快速注册
            /// </summary>
            [Description("快速注册")]
            MacQuick = 3,
            /// <summary>
            /// QQ注册
            /// </summary>
            [Description("QQ注册")]
            QQ = 4,
            /// <summary>
            /// 微信注册
            /// </summary>
            [Description("微信注册")]
            Wechat= 5
        }

        /// <summary>
        /// 短信类型
        /// </summary>
        public enum SMSCodeType
        {

            /// <summary>
            /// 绑定手机
            /// </summary>
            [Description("绑定手机")]
            BindPhone = 1
        }


        /// <summary>
        /// VIP奖励类型
        /// </summary>
        public enum VipAwardType
        {
            /// <summary>
            /// 金币
            /// </summary>
            [Description("金币")]
            Gb = 1,
            /// <summary>
            /// 道具
            /// </summary>
            [Description("道具")]
            Prop = 2
        }
    }

    /// <summary>
    /// 服务响应结果（泛型）
    /// </summary>
    public class ServiceResult<T>
    {
        /// <summary>
        /// 响应代码
        /// </summary>
        public EnumConstant.CodeMsg code { get; set; }

        /// <summary>
        /// 响应说明
        /// </summary>
        public string msg { get; set; }

        /// <summary>
        /// 响应数据（可为空）
        /// </summary>
        public T data { get; set; }
    }
}
