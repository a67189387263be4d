/*
 * Holds only a constant service name string; the class has no other members.
 */
namespace ZalvoTia.gRPC.Service
{
    public class GrpcConnectorService
    {
        public const string ServiceName = "RemoteConnectorService";
    }
}
