/*
 * Small wrappers over File: reading returns null for a missing file, and saving creates the parent
 * folders and overwrites any existing file.
 */
using System.IO;

/// <summary>
/// 本地文件的读写
/// </summary>
public static class OpenFile
{
    /// <summary>
    /// 文件不存在时返回 null
    /// </summary>
    public static byte[] GetFileData(string path)
    {
        if (!File.Exists(path))
        {
            return null;
        }
        return File.ReadAllBytes(path);
    }

    public static void SaveFileData(string path, byte[] data)
    {
        // A bare file name has an empty directory part, so no folder is created for it.
        string dir = Path.GetDirectoryName(path);
        if (!string.IsNullOrEmpty(dir))
        {
            Directory.CreateDirectory(dir);
        }
        File.WriteAllBytes(path, data);
    }

    public static bool ExistsFile(string path)
    {
        return File.Exists(path);
    }
}
