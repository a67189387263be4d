/*
 * Fixes the local endpoints of four gRPC services. Each host and port is a compile-time constant,
 * and each endpoint string joins them into an http URL when the class is first used; for example,
 * the notify endpoint combines the notify host with port 20001. The endpoint fields are static but
 * not readonly, so code can reassign them at run time.
 */
namespace ZalvoTia.gRPC
{
    /// <summary>
    /// Defines the endpoints of the gRPC services.
    /// </summary>
    public static class Configuration
    {
        public const string GrpcLogServiceHost = "127.0.0.1";
        public const ushort GrpcLogServicePort = 10006;

        public const string GrpcCredentialServiceHost = "127.0.0.1";
        public const ushort GrpcCredentialServicePort = 10007;

        public const string GrpcDorronorUpdateServiceHost = "127.0.0.1";
        public const ushort GrpcDorronorUpdateServicePort = 10008;

        public const string GrpcNotifyServiceHost = "127.0.0.1";
        public const ushort GrpcNotifyServicePort = 20001;

        public static string GrpcLogServiceEndpoint = $"http://{GrpcLogServiceHost}:{GrpcLogServicePort}";
        public static string GrpcCredentialServiceEndpoint = $"http://{GrpcCredentialServiceHost}:{GrpcCredentialServicePort}";
        public static string GrpcDorronorUpdateServiceEndpoint = $"http://{GrpcDorronorUpdateServiceHost}:{GrpcDorronorUpdateServicePort}";
        public static string GrpcNotifyServiceEndpoint = $"http://{GrpcNotifyServiceHost}:{GrpcNotifyServicePort}";
    }
}
