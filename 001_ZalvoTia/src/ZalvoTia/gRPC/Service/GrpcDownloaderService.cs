/*
 * Publishes the downloader service name as a compile-time constant; the class declares nothing
 * else.
 */
namespace ZalvoTia.gRPC.Service
{
    public class GrpcDownloaderService
    {
        public const string ServiceName = "DownloaderService";
    }
}
