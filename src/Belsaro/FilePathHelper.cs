/*
 * The writable folders of the patch update, all under Application.persistentDataPath:
 * patch/ (the patch root), patch/GameRes/ (where a patch is unzipped) and patch/version.txt (the
 * version of the patch in place, removed with the patch).
 */
using UnityEngine;

namespace Belsaro
{
    public static class FilePathHelper
    {
        public static string RW_ROOT_DIR
        {
            get { return Application.persistentDataPath; }
        }

        public static string PATCH_ROOT_DIR
        {
            get { return RW_ROOT_DIR + "/patch"; }
        }

        public static string PATCH_GAME_RES_DIR
        {
            get { return PATCH_ROOT_DIR + "/GameRes"; }
        }

        public static string UPDATE_VERSION_FILE
        {
            get { return PATCH_ROOT_DIR + "/version.txt"; }
        }
    }
}
