/*
 * Update lifecycle states; the gRPC services cast incoming numbers straight to this enum, so
 * member order matters.
 */
namespace ZalvoTia.gRPC.Data {
    public enum UpdateState
    {
        Idle,
        Downloading,
        Downloaded,
        DownloadError,
        Installing,
        Installed,
        InstallError
    }
}
