/*
 * Job operations keyed by a jobId: file and torrent downloads, torrent creation, seeding and speed
 * limits, command execution, and cancellation. Every method returns void, so no outcome comes back
 * to the caller.
 */
namespace ZalvoTia.gRPC.Service {
    public interface IInstallServiceWorker
    {
        void DownloadFile(string jobId, string from, string to);
        void DownloadTorrent(string jobId, string magnetUri, string destination, int downloadSpeedLimit, int uploadSpeedLimit);
        void ExecuteCommand(string jobId, string applicationPath, string parameters, string workingDirectory, string username, string password);
        void GenerateTorrent(string jobId, string sourcePath);
        void SetTorrentLimits(string jobId, int downloadSpeedLimit, int uploadSpeedLimit);
        void StartTorrentSeeding(string jobId, string magnetUri, bool fastResume, int idleTimeout);
        void StopTorrentSeeding(string jobId, string magnetUri);
        void CancelJob(string jobId);
    }
}
