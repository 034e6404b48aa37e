/*
 * Holds one shared instance that sets up the Bugly crash reporter and can build a table of screen,
 * device, graphics and memory details as string pairs. BuglyInit sets debug mode and defaults
 * before InitWithAppId, then turns on exception capture.
 */
using System.Collections.Generic;
using UnityEngine;

public class BugReportManager
{
    public static readonly BugReportManager instance = new BugReportManager();
    private const string BuglyAppIDForiOS = "YOUR_BUGLY_IOS_APP_ID";

    /// <summary>
    /// The private constructor makes the static instance the only object.
    /// </summary>
    BugReportManager() { }

    public void BuglyInit()
    {
        BuglyAgent.ConfigDebugMode(false);
        BuglyAgent.ConfigDefault("Bugly", FunctionSwitch.VERSION, "xlcw", 0);
        BuglyAgent.InitWithAppId(FunctionSwitch.BUGLYID);
        BuglyAgent.EnableExceptionHandler();
    }

    private Dictionary<string, string> MyLogCallbackExtrasHandler()
    {
        BuglyAgent.PrintLog(LogSeverity.LogDebug, "extra handler");

        // Each key is added once, since Dictionary.Add throws on a repeated key. Numeric values go
        // through string.Format so every entry is a string.
        Dictionary<string, string> info = new Dictionary<string, string>();
        info.Add("ScreenSolution", string.Format("{0}x{1}", Screen.width, Screen.height));
        info.Add("deviceModel", SystemInfo.deviceModel);
        info.Add("deviceName", SystemInfo.deviceName);
        info.Add("deviceType", SystemInfo.deviceType.ToString());
        info.Add("deviceUId", SystemInfo.deviceUniqueIdentifier);
        info.Add("gDId", string.Format("{0}", SystemInfo.graphicsDeviceID));
        info.Add("gDName", SystemInfo.graphicsDeviceName);
        info.Add("gDVdr", SystemInfo.graphicsDeviceVendor);
        info.Add("gDVer", SystemInfo.graphicsDeviceVersion);
        info.Add("gDVdrID", string.Format("{0}", SystemInfo.graphicsDeviceVendorID));
        info.Add("graphicsMemorySize", string.Format("{0}", SystemInfo.graphicsMemorySize));
        info.Add("systemMemorySize", string.Format("{0}", SystemInfo.systemMemorySize));
        info.Add("UnityVersion", Application.unityVersion);
        return info;
    }
}
