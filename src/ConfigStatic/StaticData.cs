/*
 * Static hall settings shared across scenes: two id-to-sprite-name tables that are filled from
 * outside and read through lookups that fall back to an empty string, a flag taken from the
 * current user's info, and a switch kept in PlayerPrefs.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ConfigStatic
{
    /// <summary>
    /// 大厅的静态配置：头像、头像框的图片名（由加载配置的一方填入），以及几项开关
    /// </summary>
    public static class StaticData
    {
        private const string KEY_IS_OPEN_HELP_ON_START = "IsOpenHelpOnStart";

        /// <summary>
        /// 头像ID -> 图片名
        /// </summary>
        public static Dictionary<uint, string> HeadNames = new Dictionary<uint, string>();

        /// <summary>
        /// 头像框ID -> 图片名
        /// </summary>
        public static Dictionary<uint, string> HeadBorders = new Dictionary<uint, string>();

        /// <summary>
        /// 没有配置的ID返回空字符串
        /// </summary>
        public static string GetHeadNameById(uint headId)
        {
            string name;
            return HeadNames.TryGetValue(headId, out name) ? name : string.Empty;
        }

        public static string GetHeadNameById(int headId)
        {
            // The unchecked cast wraps a negative id, so -1 becomes 4294967295 and finds no entry
            // unless one was added under that key.
            return GetHeadNameById((uint)headId);
        }

        public static string GetHeadBorderById(uint borderId)
        {
            string name;
            return HeadBorders.TryGetValue(borderId, out name) ? name : string.Empty;
        }

        /// <summary>
        /// 没有绑定手机的玩家要先绑定才能进仓库
        /// </summary>
        public static bool IsNeedBindBank
        {
            // Reads CommonBase.MyUserInfo each time, so it follows whatever user info was last
            // stored there.
            get { return CommonBase.MyUserInfo.byNeedCertifyCellPhone != 0; }
        }

        /// <summary>
        /// 进游戏时是否打开玩法说明，存在 PlayerPrefs（1 开 0 关）
        /// </summary>
        public static bool IsOpenHelpOnStart
        {
            // Here a stored 1 means on, the opposite of the 0-means-on rule in
            // UICommonHelp.GetPlayerPrefsBool, so this key must not be read through that helper.
            get { return PlayerPrefs.GetInt(KEY_IS_OPEN_HELP_ON_START, 0) == 1; }
            set { PlayerPrefs.SetInt(KEY_IS_OPEN_HELP_ON_START, value ? 1 : 0); }
        }
    }
}
