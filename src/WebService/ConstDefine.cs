/*
 * As consts, these strings are baked into callers at compile time, so changing them needs a
 * rebuild.
 */
namespace WebService
{
    public static class ConstDefine
    {
        public const string REQUEST_KEY = "REQUEST_KEY_PLACEHOLDER";
        public const string CONTENT_DES_KEY = "CHANGEME";
    }
}
