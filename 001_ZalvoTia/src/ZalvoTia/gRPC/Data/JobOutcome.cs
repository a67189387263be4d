/*
 * Job result codes whose int values tell success, error and cancellation apart.
 */
namespace ZalvoTia.gRPC.Data
{
    public enum JobOutcome
    {
        Success = 0,
        Error = -1,
        Cancelled = 1
    }
}
