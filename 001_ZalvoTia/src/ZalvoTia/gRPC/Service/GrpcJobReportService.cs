/*
 * Receives job reports over gRPC and relays each one to an IJobReportSender, returning Empty.
 * Accepted and progress reports forward their fields directly, while result reports first convert
 * an optional packed error payload into the local ErrorDescription type.
 */
using Google.Protobuf.WellKnownTypes;
using Grpc.Core;
using Dorronor.Common;
using ZalvoTia.Utilities;

namespace ZalvoTia.gRPC.Service
{
    public class GrpcJobReportService : JobReportService.JobReportServiceBase
    {
        public static readonly string ServiceName = "JobReportService";
        private readonly IJobReportSender _sender;

        public GrpcJobReportService(IJobReportSender sender)
        {
            this._sender = sender;
        }

        public override Task<Empty> ReportJobAccepted(Job request, 
            ServerCallContext context)
        {
            _sender.ReportJobAccepted(request.JobId);
            return Task.FromResult(new Empty());
        }

        public override Task<Empty> ReportJobProgress(
            JobProgress request, ServerCallContext context)
        {
            _sender.ReportJobProgress(request.JobId, request.Progress, request.Speed, 
                request.TotalSizeMb, request.Eta, request.OperationType, request.OperationType);
            
            return Task.FromResult(new Empty());
        }

        public override Task<Empty> ReportJobResult(
            JobResult request, ServerCallContext context)
        {
            // Stays null when the payload is absent or holds some other message type; the result
            // is reported either way.
            ZalvoTia.Utilities.ErrorDescription? errorDesc = null;
            if (request.Payload != null)
            {
                Dorronor.Common.ErrorDescription? errorPayload;
                // TryUnpack succeeds only if the Any payload's type URL names
                // Dorronor.Common.ErrorDescription; then ErrorId and Message are copied into the
                // local type.
                if (request.Payload.TryUnpack(out errorPayload))
                {
                    errorDesc = new ZalvoTia.Utilities.ErrorDescription
                    {
                        ErrorId = errorPayload.ErrorId,
                        Message = errorPayload.Message
                    };
                }
            }

            _sender.ReportJobResult(request.JobId, request.Result, request.Details, errorDesc);
            return Task.FromResult(new Empty());
        }
    }
}
