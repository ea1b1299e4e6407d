using UnityEngine;

/// <summary>
/// The game's log: messages are written while EnableLog is on (Lua turns it on and off), or when
/// the call forces them. With arguments the message is a format string.
/// </summary>
public static class LogUtility
{
    public static bool EnableLog = true;

    static string Format(string message, object[] args)
    {
        return args == null || args.Length == 0 ? message : string.Format(message, args);
    }

    public static void Log(bool force, string message, params object[] args)
    {
        if (EnableLog || force)
        {
            Debug.Log(Format(message, args));
        }
    }

    public static void LogWarning(bool force, string message, params object[] args)
    {
        if (EnableLog || force)
        {
            Debug.LogWarning(Format(message, args));
        }
    }

    public static void LogError(bool force, string message, params object[] args)
    {
        if (EnableLog || force)
        {
            Debug.LogError(Format(message, args));
        }
    }
}
