/*
 * One struct describing a file to download and an enum naming file attributes, numbered Size = 0
 * through ContentMd5 = 4.
 */
namespace MyHttp
{
    public struct MyDownloadFileInfo
    {
        public long size; //文件大小
        public ushort gameid; //游戏ID或平台ID
        public ushort version; //游戏版本

        public string downloadpath;// 相对路径
    }

    public enum FileInfo
    {
        Size,
        Type,
        CreatedTime,
        LastModifiedTime,
        ContentMd5,
    }
}
