/*
 * Groups two compile-time constant service-name strings, each equal to its field name.
 */
namespace ZalvoTia.gRPC.Service {
    public static class GrpcServices
    {
        public const string BootWorkstation = "BootWorkstation";
        public const string DisklessUpdater = "DisklessUpdater";
    }
}
