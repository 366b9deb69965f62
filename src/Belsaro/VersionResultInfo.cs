/*
 * The update server's answer that VersionSystem.StartUpdataClient acts on.
 */
namespace Belsaro
{
    /// <summary>
    /// Public fields without logic: until they are set, the strings are null, patch_size is 0 and
    /// both need-download flags are false.
    /// </summary>
    public class VersionResultInfo
    {
        public string last_client_version;
        public string last_res_version;
        public string patch_url;
        public int patch_size;
        public string patch_md5;
        public bool is_need_download_app;
        public string app_url;
        public bool is_need_download_res;
    }
}
