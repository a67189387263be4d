/*
 * Exposes one compile-time constant string naming this service for lookups elsewhere.
 */
namespace ZalvoTia.gRPC.Service {
    public class DorronorBootTelemetryProvider
    {
        public const string ServiceName = "DorronorBootTelemetryProvider";
    }
}
