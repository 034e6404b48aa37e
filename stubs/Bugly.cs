// Stand-in for the Bugly crash reporting agent (BuglyAgent): keeps its settings and prints logs to stderr.
using System;

public enum LogSeverity
{
    LogDebug,
    LogInfo,
    LogWarning,
    LogAssert,
    LogError,
    LogException
}

public static class BuglyAgent
{
    public static bool DebugMode { get; private set; }
    public static string Channel { get; private set; }
    public static string Version { get; private set; }
    public static string User { get; private set; }
    public static long Delay { get; private set; }
    public static string AppId { get; private set; }
    public static bool ExceptionHandlerEnabled { get; private set; }

    public static void ConfigDebugMode(bool enable)
    {
        DebugMode = enable;
    }

    public static void ConfigDefault(string channel, string version, string user, long delay)
    {
        Channel = channel;
        Version = version;
        User = user;
        Delay = delay;
    }

    public static void InitWithAppId(string appId)
    {
        AppId = appId;
    }

    /// <summary>Reports unhandled exceptions (once, however often it is called).</summary>
    public static void EnableExceptionHandler()
    {
        if (!ExceptionHandlerEnabled)
        {
            ExceptionHandlerEnabled = true;
            AppDomain.CurrentDomain.UnhandledException += (sender, e) => PrintLog(LogSeverity.LogException, "{0}", e.ExceptionObject);
        }
    }

    public static void PrintLog(LogSeverity level, string format, params object[] args)
    {
        Console.Error.WriteLine("[Bugly] " + level + ": " + (args.Length == 0 ? format : string.Format(format, args)));
    }
}
