/*
 * Holds the workstation service name as a compile-time constant.
 */
namespace ZalvoTia.gRPC.Service
{
    public static class GrpcWorkstationService
    {
        public const string ServiceName = "WorkstationService";
    }
}
