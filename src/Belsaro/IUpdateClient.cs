/*
 * What VersionSystem reports to the caller that runs an update: the client's own version, the
 * need to download a new app, and each step of downloading and unzipping a patch (sizes in MB).
 */
namespace Belsaro
{
    public interface IUpdateClient
    {
        string client_base_version { get; }

        void OnForceNeedDownloadClient(string app_url);

        void OnWebPatchNeedDownload(Version version);

        void OnDownloadStart(Version version, int max_size_m);

        void OnDownloadProgress(Version version, float progress, float cur_size_m, int max_size_m);

        void OnDownloadError(Version version, int max_size_m);

        void OnDownloadSucc(Version version);

        void OnUnzipStart(Version version);

        void OnUnzipProgress(float progress, string file, float cur_size_m, int max_size_m);

        void OnUnzipSucc();

        void OnAllUpdateSucc(bool updated);
    }
}
