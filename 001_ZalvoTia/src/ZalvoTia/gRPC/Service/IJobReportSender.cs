/*
 * Reports a job's acceptance, progress and final result; payload is optional and defaults to null.
 */
namespace ZalvoTia.gRPC.Service
{
    public interface IJobReportSender
    {
        void ReportJobAccepted(string jobId);
        void ReportJobProgress(string jobId, int progress, int speed, int totalSizeMb, int eta, string operationType, string details);
        void ReportJobResult(string jobId, int result, string details, object payload = null);
    }
}
