/*
 * Reads device data and starts analytics hooks in native code. On iOS it calls functions linked
 * into the app through "__Internal". On Android it calls methods on a Java helper singleton. In
 * the editor and on other platforms it returns an empty string, a fixed test JSON string or
 * nothing.
 */
using Newtonsoft.Json;
using System;
using System.Runtime.InteropServices;
using UnityEngine;

public static class PlatformHelper
{
    [DllImport("__Internal")]
    private static extern System.IntPtr getTelradexUUID();

    [DllImport("__Internal")]
    private static extern void initAdSDK();

    [DllImport("__Internal")]
    private static extern System.IntPtr getDeviceInfo();

    [DllImport("__Internal")]
    private static extern void initApplogSDK();

    [DllImport("__Internal")]
    private static extern void applogPostEventRegister();

    static private AndroidJavaObject _androidHelper;
    /// <summary>
    /// The Java helper is fetched through its static getInstance on first use and then cached for
    /// all later Android calls.
    /// </summary>
    static private AndroidJavaObject androidHelper
    {
        get
        {
            if (_androidHelper == null)
            {
                _androidHelper = new AndroidJavaClass("com.telradex.mythimonlegendlib.PlatformHelper").CallStatic<AndroidJavaObject>("getInstance");
            }
            return _androidHelper;
        }
    }

    public static string GetTelradexUUID()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            IntPtr pTelradexUUID = getTelradexUUID();

            // Copies the null-terminated native string into a managed string.
            return Marshal.PtrToStringAnsi(pTelradexUUID);
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            return androidHelper.Call<string>("getTelradexUUID");
        }

        return "";
    }

    public static void InitAdSDK()
    {
        // Only iOS makes a native call here. On Android and other platforms the method returns
        // without doing anything.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            initAdSDK();
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
        }
    }

    public static string GetDeviceInfo()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            IntPtr pDeviceInfo = getDeviceInfo();

            return Marshal.PtrToStringAnsi(pDeviceInfo);
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            return androidHelper.Call<string>("getDeviceInfo");
        }
        else
        {
            // Outside a device, this returns a fixed JSON object with the same field names, so
            // callers can still parse the result.
            return JsonConvert.SerializeObject(new { os = "editor", os_version = "test", network_type = "test", platform = "windows", brand = "editor", model = "editor", version = "test" });
        }
    }

    public static void InitApplogSDK()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            // As with InitAdSDK, only iOS runs native code here.
            initApplogSDK();
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
        }
    }

    public static void PostEventRegister()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            applogPostEventRegister();
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            androidHelper.Call("applogPostEventRegister");
        }
    }

}
