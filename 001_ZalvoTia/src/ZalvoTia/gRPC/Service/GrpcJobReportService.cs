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

        public override Task<Google.Protobuf.WellKnownTypes.Empty> ReportJobAccepted(Dorronor.Common.Job request, 
            ServerCallContext context)
        {
            _sender.ReportJobAccepted(request.JobId);
            return Task.FromResult(new Google.Protobuf.WellKnownTypes.Empty());
        }

        public override Task<Google.Protobuf.WellKnownTypes.Empty> ReportJobProgress(
            Dorronor.Common.JobProgress request, ServerCallContext context)
        {
            _sender.ReportJobProgress(request.JobId, request.Progress, request.Speed, 
                request.TotalSizeMb, request.Eta, request.OperationType, request.OperationType);
            
            return Task.FromResult(new Google.Protobuf.WellKnownTypes.Empty());
        }

        public override Task<Google.Protobuf.WellKnownTypes.Empty> ReportJobResult(
            Dorronor.Common.JobResult request, ServerCallContext context)
        {
            ZalvoTia.Utilities.ErrorDescription? errorDesc = null;
            if (request.Payload != null)
            {
                Dorronor.Common.ErrorDescription? ugError;
                if (request.Payload.TryUnpack(out ugError))
                {
                    errorDesc = new ZalvoTia.Utilities.ErrorDescription
                    {
                        ErrorId = ugError.ErrorId,
                        Message = ugError.Message
                    };
                }
            }

            _sender.ReportJobResult(request.JobId, request.Result, request.Details, errorDesc);
            return Task.FromResult(new Google.Protobuf.WellKnownTypes.Empty());
        }
    }
}
