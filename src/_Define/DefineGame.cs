/*
 * Holds the room protocol's command codes and message layouts as constants and nested structs.
 * Codes come in groups: one main command code, then sub codes that pick a message inside it, then
 * the structs those messages carry. Because sub codes repeat across groups, a message is
 * identified only by its main and sub code together.
 */
namespace _Define
{
    //大厅主命令
    public class DefineGame
    {
        /************************************************************************/
        /* 房间登陆信息                                                           */
        /************************************************************************/
        //主命令字
        public const uint MDM_GR_LOGONROOM				= 2000100;		    //房间登陆

        //子命令字
        public const uint SUB_GR_C_LOGONROOM_ID			= 5;				//房间登陆申请
        /// <summary>
        /// Sub codes here are not in numeric order: the request is 5 and the three outcomes are 2
        /// to 4.
        /// </summary>
        public const uint SUB_GR_LOGONROOM_ERROR		= 3;				//没有该房间信息
        public const uint SUB_GR_LOGONROOM_SUCCESS		= 2;				//登陆房间成功
        public const uint SUB_GR_LOGONROOM_FINISH		= 4;				//数据发送完毕

        //登陆类型
        public struct CMD_GR_C_LogonRoom
        {
            /// <summary>
            /// Login request body: identifies the user twice, by name ID and user ID, and the room
            /// by level and ID, plus a password byte array and a login type.
            /// </summary>
            public uint uNameID;										//用户名字ID
            public uint dwUserID;                                           // 用户ID

            public uint uRoomLevel;									//房间级别
            public uint uRoomId;                                            //房间ID
            [MyType(50)]
            public byte[] szMD5Pass;										// 用户密码
            public int iLoginType;									//登录类型
        }

        //登陆房间成功返回
        public struct CMD_GR_S_LogonRoom
        {
            /// <summary>
            /// Success reply with the user's record and seating; desk number and seat are single
            /// bytes, so each ranges 0 to 255.
            /// </summary>
            public uint uLessPoint;
            public int dwUserID;					//用户ID
            public uint uWinCount;					//赢得局数
            public uint uLostCount;					//输得局数
            public uint uMidCount;					//和局数
            public byte bDeskNO;					//桌子号码
            public byte bDeskStation;				//桌子位置号码
            public byte bUserState;					//用户状态
        }


        /************************************************************************/
        /* 用户列表消息                                                  */
        /************************************************************************/

        //主命令字
        public const uint MDM_GR_USER_LIST				= 2000101;		    //用户列表

        //子命令字
        public const uint SUB_GR_ONLINE_USER            = 1;			    //用户在线
        /// <summary>
        /// These sub codes 1 to 3 also exist under MDM_GR_USER_ACTION with other meanings, so they
        /// are only read together with MDM_GR_USER_LIST.
        /// </summary>
        public const uint SUB_GR_NETCUT_USER            = 2;			    //用户断线
        public const uint SUB_GR_DESKSTATION            = 3;			    //房间桌子状态信息

        //登陆成功的紧接着发送的用户所在房间桌子状态
        public struct CMD_GR_DeskStation
        {
            /// <summary>
            /// Pairs a byte desk number with the uint user ID of its owner.
            /// </summary>
            public byte bDeskNo;			//桌子号码
            public uint uOwnerUserID;	//房主ID
        }

        /************************************************************************/
        /* 游戏用户动作命令                                                     */
        /************************************************************************/
        //主命令字
        public const uint MDM_GR_USER_ACTION			= 2000102;		//用户动作信息

        /// <summary>
        /// Codes 1 to 4 alternate stand up and sit down: 1 and 2 for players, 3 and 4 for watchers.
        /// </summary>
        public const uint SUB_GR_ACTION_USER_UP         = 1;			//用户起立
        public const uint SUB_GR_ACTION_WATCH_UP        = 3;			//用户起立
        public const uint SUB_GR_ACTION_LEFT_DESK       = 26;           //用户离开桌子

        public const uint SUB_GR_USER_SITDOWN           = 2;			//用户坐下
        public const uint SUB_GR_WATCH_SITDOWN          = 4;			//用户坐下(因为要发房间桌子状态,携带了额外信息)
        public const uint SUB_GR_USER_IN_ROOM           = 5;			//A 进入本房间,而且没断线 开新的应用程序
        public const uint SUB_GR_USER_LEFTROOM          = 6;			//B 用户离开房间
        public const uint SUB_GR_USER_CUTNET		    = 7;				//C 用户断线
        /// <summary>
        /// Codes 11 to 13 cover the queue: join, leave, and a queued user sitting down.
        /// </summary>
        public const uint SUB_GR_USER_JOIN_QUEUE	    = 11;			//D 用户进入排队队列 // 既不是有桌子号也不是有座位号的一种用户行为动作
        public const uint SUB_GR_USER_LEFT_QUEUE	    = 12;			//E 用户离开排队队列 // 既不是有桌子号也不是有座位号的一种用户行为动作
	    public const uint SUB_GR_QUEUE_USER_SITDOWN	    = 13;		    //F 排队用户坐下
        /// <summary>
        /// Values in this group are unique but not contiguous; a new code must avoid 1 to 7, 11 to
        /// 13, 16 to 18, 26 and 30.
        /// </summary>
        public const uint SUB_GR_ACTION_LESS_REQUEUE	= 30;			//重排命令
        /// <summary>
        /// Two separate not-enough-money cases: 16 when leaving the room, 17 while in a game.
        /// </summary>
        public const uint SUB_GR_LESSMONEY_LEFTROOM	    = 16;			//财富不够 请补财富
        public const uint SUB_GR_LESSMONEY_INGAME	    = 17;			//财富不够 请补财富 

        public const uint SUB_GR_KICKUSER_OUT_ROOM      = 18;           // 踢出房间

        /// <summary>
        /// Sit-down request: chooses desk and seat by byte index and carries a desk password byte
        /// array.
        /// </summary>
        public struct CMD_GR_C_UserSitDown
        {
            public byte bDeskIndex;					// 桌号
            public byte bDeskStation;				// 座位号
            [MyType(61)]
            public byte[] szPassword;				// 桌子密码
        }

        // 用户坐下
        public struct CMD_GR_S_UserSitDown
        {
            /// <summary>
            /// Reply echoes the chosen desk and seat and adds the user, lock flag, state and owner
            /// flag.
            /// </summary>
            public int dwUserID;					// 用户ID
            public byte bLock;                      // 是否上锁，0 - 不上锁， 1 - 上锁
            public byte bDeskIndex;					// 桌号
            public byte bDeskStation;				// 座位号
            public byte bUserState;					// 用户状态
            public byte bIsDeskOwner;				// 是否桌主
        }

        //用户断线命令
        public struct CMD_GR_S_UserCutNet
        {
            /// <summary>
            /// Identifies who dropped and where by user ID, desk and seat; a single byte caps desk
            /// and seat at 255.
            /// </summary>
            public int dwUserID;					//用户ID
            public byte bDeskNO;					//断线用户的桌子ID
            public byte bDeskStation;				//断线用户的位置
        }

        //B 用户离开房间命令
        public struct CMD_GR_S_User_LeftRoom
        {
            public int dwUserID;						//用户ID		
        }

        //A 用户进入房间命令	//比如重新登陆的时候,连网络一样的
        public struct CMD_GR_S_UserInRoom
        {
            /// <summary>
            /// Full profile plus desk position; experience, points and money are 64-bit while the
            /// win, loss and draw counts are 32-bit unsigned.
            /// </summary>
            public int			dwUserID;				//用户ID

            // 个人资料
            [MyType(61)]
            public byte[]         nickName;                       //用户昵称
            public long         dwExperience;			// 经验
            public long         dwPoint;				// 积分
            public long         dwMoney;				// 财富
            public uint         bLogoID;				//  用户的头像信息
            public uint         uWinCount;		    //   赢得局数
            public uint         uLostCount;	        //    输得局数
            public uint         uMidCount;			//   和局数

            // 桌子状态
            public byte				bDeskNO;			// 桌子号码	
            public byte				bDeskStation;		// 桌子位置号码 
            public byte				bUserState;			// 用户状态
        };

        //C 用户进入房间聊天区命令
        public struct CSRoomUserInfo
        {
            /// <summary>
            /// Same fields, types and order as CMD_GR_S_UserInRoom; the two are separate types, so
            /// a change to one is not carried to the other.
            /// </summary>
            public int			dwUserID;				//用户ID

            // 个人资料
            [MyType(61)]
            public byte[]         nickName;                       //用户昵称
            public long         dwExperience;			        // 经验
            public long         dwPoint;				        // 积分
            public long         dwMoney;				        // 财富
            public uint         bLogoID;				        // 用户的头像信息
            public uint         uWinCount;		                // 赢得局数
            public uint         uLostCount;	                    // 输得局数
            public uint         uMidCount;			            // 和局数

            // 桌子状态
            public byte				bDeskNO;			        // 桌子号码	
            public byte				bDeskStation;		        // 桌子位置号码 
            public byte				bUserState;			        // 用户状态
        };

        /************************************************************************/
        /* 用户踢人                                                               */
        /************************************************************************/

        public struct CMD_C_GR_KICK_USER
        {
            /// <summary>
            /// Both kick structs hold the same two int IDs, the kicker's and the kicked user's,
            /// under the C and S names.
            /// </summary>
            public int                  iSendKickUserID;							    // 踢人ID
            public int                  iKickedUserID;			                        // 被踢人ID
        };

        /// 踢人
        public struct CMD_S_GR_KICK_USER
        {
            public int                  iSendKickUserID;							    // 踢人ID
            public int                  iKickedUserID;			                        // 被踢人ID
        };
    };
}
