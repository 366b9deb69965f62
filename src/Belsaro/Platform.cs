/*
 * Facts about the device: its type as sent to the server ("ios", "android", or "pc" for anything
 * else, the editor included) and the folder for patched dlls.
 */
using UnityEngine;

namespace Belsaro
{
    public static class Platform
    {
        public static string getDeviceType()
        {
            switch (Application.platform)
            {
                case RuntimePlatform.IPhonePlayer:
                    return "ios";
                case RuntimePlatform.Android:
                    return "android";
                default:
                    return "pc";
            }
        }

        public static string getDynamicDllFolder()
        {
            return FilePathHelper.RW_ROOT_DIR + "/DynamicDll";
        }
    }
}
