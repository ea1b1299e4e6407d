namespace ConfigConst
{
    /// <summary>
    /// These strings are PlayerPrefs keys. Renaming one leaves values already saved under the old
    /// key unread.
    /// </summary>
    public struct ConstPlayerPrefs
    {
        /// <summary>
        /// Inverted switch: 0 means on and 1 means off.
        /// </summary>
        public const string MUSIC_KIND = "music_kind";//音乐音效按钮状态0：开 1：关
        public const string IS_OPEN_MUSIC = "is_open_music";   //是否开启声音按钮状态 0：开 1:关
        public const string IS_OPEN_SOUND = "is_open_sound";   //是否开启音效按钮
        public const string IS_OPEN_MUSIC_GAME = "is_open_music_game";   //是否开启游戏声音按钮状态 0：开 1:关
        public const string IS_OPEN_SOUND_GAME = "is_open_sound_game";   //是否开启游戏音效按钮
        public const string IS_PASSWORD_MODIFY = "is_password_modify"; //密码是否修改过  0：未修改 1：修改过
        public const string IS_PASSWORD_REMEMBER = "is_password_remember";  //记住密码
        public const string IS_LOGIN_AUTO = "is_login_auto";       //是否自动登陆
        public const string LIST_NAME_AND_PWD = "list_name_and_pwd";   //快捷登录账号密码
        // PlayerPrefs – 存储玩家偏好设置
        //----- Key--------

        //临时数据
        // 手机配置的缓存 _登录缓存 _配置
        public const string GetPhoneConfigDataCache = "GetPhoneConfigDataCache";
        public const string DATA_CACHE_WEB_KEYWORDS = "data_cache_web_keywords";
        public const string DATA_CACHE_UNIQUE_ID = "data_cache_unique_id";           //手机唯一ID
        public const string DATA_CACHE_HALL_ID = "data_cache_hall_id";
        public const string DATA_CACHE_AGEND_KEY = "data_cache_agent_key";  //手机渠道编号
    }
}
