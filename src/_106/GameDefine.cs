/*
 * Shared definitions for the _106 game: sub-command ids, size constants, state and operation
 * enums, and message structs. Their array fields are tagged with MyTypeAttribute counts built from
 * the constants. Per-player arrays use PLAY_COUNT, and card buffers use ONE_MAX_CARD_NUM per
 * player. Nothing here runs; changing a constant changes the count on every field tagged with it.
 */
using System;
using UnityEngine;
namespace _106
{
    public class GameDefine
    {
        /// <summary>
        /// PLAY_COUNT sizes every per-player array below; ONE_MAX_CARD_NUM matches the three card
        /// slots each side of Bipai shows.
        /// </summary>
        public const byte PLAY_COUNT = 5;
        public const byte ADDNOTE_COUNT = 4;
        public const byte ONE_MAX_CARD_NUM = 3;
        /// <summary>
        /// Game sub-command ids lie between 1001 (ASS_GM_GAME_STATION) and 1015 and are not
        /// contiguous, so each must be matched by its exact value.
        /// </summary>
        public const int GM_SUB_SENDCARD = 1002;
        public const int GM_SUB_NOTE_NOTICE = 1003;
        public const int GM_SUB_NOTE_RESULT = 1004;
        public const int GM_SUB_LOOKCARD = 1005;
        public const int GM_SUB_COMPARECARD = 1006;
        public const int CMD_GM_ACCOUNT = 1007;
        public const int CMD_GM_ENABLE_LOOKCARD = 1008;
        public const int GM_SUB_LEFT_NOTICE = 1009;
        public const int ASS_GM_GAME_STATION = 1001;
        public const int GM_SUB_CONTINUE_SETTLEMENT = 1012;
        public const int GM_SUB_SAFE_SETTLEMENT = 1013;
        public const int GM_SUB_SHOWCARD = 1015;

        /// <summary>
        /// Declared order differs from numeric order: SH_SPECIAL is 1 and SH_OTHER is 2. Compare or
        /// cast these by value, not by position in the list.
        /// </summary>
        public enum CardType
        {
            SH_THREE = 7,
            SH_SAME_HUA_CONTINUE = 6,
            SH_SAME_HUA = 5,
            SH_CONTINUE = 4,
            SH_DOUBLE = 3,
            SH_SPECIAL = 1,
            SH_OTHER = 2
        }
        /// <summary>
        /// Station block that CMD_GM_Station_Note embeds as its first field, GmStation.
        /// </summary>
        public struct CMD_GM_Station_Base
        {
            public byte bStation;
            public byte iVersion;
            public byte iVersion2;
            public byte cbNtDeskStation;
            public int iSendCardTick;
            public int iThinkOperateTick;
            public int iCompareCardTick;
            public int iNextGameTick;
            public int iMaxNote;
            public int iStuffyCardCount;
            public int iMaxGameCount;
            public int iBaseNote;
            /// <summary>
            /// iAddNote is tagged with ADDNOTE_COUNT = 4, while the two byte arrays after it use
            /// PLAY_COUNT = 5.
            /// </summary>
            [MyTypeAttribute(ADDNOTE_COUNT)]
            public int[] iAddNote;
            [MyTypeAttribute(PLAY_COUNT)]
            public byte[] bEnableLookCard;
            [MyTypeAttribute(PLAY_COUNT)]
            public byte[] cbActive;
        }
        /// <summary>
        /// Note-phase snapshot. Money, state, look-card flags, chip counts and ids each have
        /// PLAY_COUNT = 5 entries, while cbCardData holds only ONE_MAX_CARD_NUM = 3 bytes.
        /// </summary>
        public struct CMD_GM_Station_Note
        {
            public CMD_GM_Station_Base GmStation;
            [MyTypeAttribute(PLAY_COUNT)]
            public long[] iNoteMoney;
            public long iTotalNote;
            public int iCircles;
            public long iCurNote;
            public uint uLeftTime;
            public byte cbCurDeskStation;
            [MyTypeAttribute(PLAY_COUNT)]
            public byte[] cbPlayerState;
            public byte cbAllNote;
            [MyTypeAttribute(ONE_MAX_CARD_NUM)]
            public byte[] cbCardData;
            [MyTypeAttribute(PLAY_COUNT)]
            public byte[] cbLookCard;
            /// <summary>
            /// 11 * PLAY_COUNT gives NoteChip 55 entries, against 5 for each of the NoteChipCount
            /// and UserId arrays after it.
            /// </summary>
            [MyTypeAttribute(11 * PLAY_COUNT)]
            public int[] NoteChip;
            [MyTypeAttribute(PLAY_COUNT)]
            public int[] NoteChipCount;
            [MyTypeAttribute(PLAY_COUNT)]
            public int[] UserId;
        }
        /// <summary>
        /// Four states numbered 0 to 3; ENUM_GAMESTATE_MAX = 4 is one past the last, so it equals
        /// their count.
        /// </summary>
        public enum GameStation
        {
            ENUM_GAMESTATE_SEND = 0,
            ENUM_GAMESTATE_NOTE = 1,
            ENUM_GAMESTATE_COMPARE = 2,
            ENUM_GAMESTATE_ACCOUNT = 3,
            ENUM_GAMESTATE_MAX = 4
        }
        public struct CMD_GM_SendCard
        {
            public byte cbNtDeskStation;
            [MyTypeAttribute(PLAY_COUNT)]
            public byte[] cbActive;
        }
        public struct CMD_GM_SendCard_Robot
        {
            [MyTypeAttribute(PLAY_COUNT)]
            public byte[] bActive;
            public byte bActivePlayers;
            [MyTypeAttribute(PLAY_COUNT)]
            public byte[] cbRobot;
            [MyTypeAttribute(ONE_MAX_CARD_NUM)]
            public byte[] cbCardData;
            [MyTypeAttribute(PLAY_COUNT)]
            public byte cbCardValue;
            public byte cbFollow;
        }
        public struct CMD_GM_NoteNotice
        {
            public byte bDeskStation;
            public long iCurNoteMoney;
            public uint uCurGameCircles;
        }
        public struct CMD_GM_NoteResult
        {
            public byte cbDeskStation;
            public byte cbOperateKind;
            public byte cbNoteIndex;
            public long cbNoteMoney;
        }
        /// <summary>
        /// Operation kinds numbered 0 to 3.
        /// </summary>
        public enum gametype
        {
            ENUM_OP_NOTE = 0,
            ENUM_OP_LOOKCARD = 1,
            ENUM_OP_GIVEUP = 2,
            ENUM_OP_COMPARE = 3
        }
        /// <summary>
        /// ONE_MAX_CARD_NUM * PLAY_COUNT gives 15 bytes, three for each of the five players.
        /// </summary>
        public struct ShowCardData
        {
            [MyTypeAttribute(ONE_MAX_CARD_NUM * PLAY_COUNT)]
            public byte[] bCardData;
        }
        public struct CMD_GM_Enable_LookCard
        {
            public byte cbDeskStation;
            public byte cbEnable;
        }
        public struct CMD_GM_LookCard
        {
            public byte cbDeskStation;
            [MyTypeAttribute(ONE_MAX_CARD_NUM)]
            public byte[] cbCardData;
        }
        /// <summary>
        /// cbDeskStation is tagged with a count of exactly 2, the pair being compared.
        /// </summary>
        public struct CMD_GM_CompareCard
        {
            [MyTypeAttribute(2)]
            public byte[] cbDeskStation;
            public byte cbWiner;
        }
        /// <summary>
        /// bCardData has the same 15-byte size as ShowCardData, next to one type, win amount and
        /// money entry per player.
        /// </summary>
        public struct CMD_GM_Account
        {
            [MyTypeAttribute(ONE_MAX_CARD_NUM * PLAY_COUNT)]
            public byte[] bCardData;
            [MyTypeAttribute(PLAY_COUNT)]
            public byte[] bCardType;
            [MyTypeAttribute(PLAY_COUNT)]
            public long[] WinMoney;
            [MyTypeAttribute(PLAY_COUNT)]
            public long[] PlayerMoney;
        }
        /// <summary>
        /// Unlike the message structs, PoolPrizeInfo and JiangChiInfo carry strings and an untagged
        /// array, and WinMoney is already text.
        /// </summary>
        public struct PoolPrizeInfo
        {
            public string UserName;
            public string WinMoney;
            public UInt32 UserImageNO;
            public int uCardType;
            public byte[] CardData;
        }
        public struct GameCutStruct
        {
            [MyTypeAttribute(PLAY_COUNT)]
            public long[] iTurePoint;
            [MyTypeAttribute(PLAY_COUNT)]
            public long[] llXiaZhuCount;
            [MyTypeAttribute(25)]
            public byte[] bCard;
            [MyTypeAttribute(PLAY_COUNT)]
            public int[] iCountCard;
            public int iFuWuFeiMoney;
            [MyTypeAttribute(PLAY_COUNT)]
            public int[] iCardType;
            [MyTypeAttribute(PLAY_COUNT)]
            public byte[] bLimit;
            public int iEndTimes;
        }
        public struct JiangChiInfo
        {
            public string WinMoney;
            public string UserName;
            public string DataTime;
            public UInt32 UserImageNO;
            public int CardType;
        }
        /// <summary>
        /// Three player states numbered 0 to 2.
        /// </summary>
        public enum PlayType
        {
            ENUM_PLAYERSTATE_GIVPUP = 0,
            ENUM_PLAYERSTATE_FAIL = 1,
            ENUM_PLAYERSTATE_NORMAL = 2
        }
        /// <summary>
        /// Pool sub-command ids are 2 to 5, a range separate from the 1001–1015 game ids above.
        /// </summary>
        public const int SUB_GM_POOLDATA_FRESH = 2;
        public const int SUB_GM_POOL_DISTRIBUTE = 3;
        public const int SUB_GM_POOL_CONFIG = 4;
        public const int SUB_GM_POOL_RECORD = 5;
        public struct CMD_GR_PoolData_Fresh
        {
            public uint uRoomId;
            public long iPoolMoney;
        }
        public struct CMD_GR_PoolData_Distrubute
        {
            public uint uRoomId;
            public uint uDeskId;
            public uint uUserId;
            public uint uCardType;
            public uint uPoolMoney;
        }
        public struct CMD_GR_PoolConfig
        {
            [MyTypeAttribute(10)]
            public int[] CardTypePro;
            public byte CardTypeProCount;
            public byte cbPoolSwitch;
            public byte TaxKind;
            public int Tax;
            public int iFetchPercent;
        }
        /// <summary>
        /// sName and sTime are fixed 80- and 19-byte buffers rather than strings, so they have to
        /// be turned into text before they can be shown.
        /// </summary>
        public struct SUB_GM_PoolRecord
        {
            [MyTypeAttribute(80)]
            public byte[] sName;
            [MyTypeAttribute(19)]
            public byte[] sTime;
            public byte bCardType;
            public UInt32 cbFace;
            public int iPoolMoney;
        }
        public struct PlayerInfo
        {
            public int UserId;
            public UInt32 UserImageNO;
            public UInt32 iPhotoFrame;
            public String UserName;
            public long UserMoney;
            public String szGameSign;
            public int iWinCount;
            public int iLostCount;
        }
    }
}
