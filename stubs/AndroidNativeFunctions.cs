// Stand-in for AndroidNativeFunctions, the game's bridge to the Android device. There is no Android
// here: currentActivity's calls throw (the callers catch it), the app's package name is the player
// settings' identifier, and no other app is installed.
using UnityEngine;

public static class AndroidNativeFunctions
{
    public class AppInfo
    {
        public string packageName;
    }

    public static readonly AndroidJavaObject currentActivity = new AndroidJavaObject("com.unity3d.player.UnityPlayer");

    public static AppInfo GetAppInfo() { return new AppInfo { packageName = Application.identifier }; }

    public static bool isInstalledApp(string packageName) { return false; }
}
