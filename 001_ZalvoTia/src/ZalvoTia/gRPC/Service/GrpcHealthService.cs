/*
 * Publishes the health service name as a compile-time constant; the class declares nothing else.
 */
namespace ZalvoTia.gRPC.Service
{

    public class GrpcHealthService
    {
        public const string ServiceName = "HealthService";
    }
}
