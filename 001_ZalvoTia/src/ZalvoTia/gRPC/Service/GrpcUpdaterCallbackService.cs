/*
 * Forwards updater callback RPCs to an IUpdaterServiceCallback. RunApplication awaits Execute and
 * returns its int as ProcessId; progress and state calls run synchronously and answer with empty
 * responses, so a callback exception surfaces as a failed RPC.
 */
using Grpc.Core;
using Dorronor.Bundle.Updater;
using System.Threading.Tasks;

namespace ZalvoTia.gRPC.Service {
    public class GrpcUpdaterCallbackService : UpdaterServiceCallback.UpdaterServiceCallbackBase
    {
        private readonly Data.IUpdaterServiceCallback serviceCallback;

        public GrpcUpdaterCallbackService(Data.IUpdaterServiceCallback serviceCallback)
        {
            this.serviceCallback = serviceCallback;
        }

        public override async Task<RunApplicationResponse> RunApplication(RunApplicationRequest request, ServerCallContext context) {
            // All request fields, credentials included, are passed through unchanged in Execute's
            // parameter order.
            int processId = await serviceCallback.Execute(
                request.ExecutionId,
                request.Path, 
                request.Arguments, 
                request.WorkingDirectory, 
                request.Username, 
                request.Password);
            return new RunApplicationResponse {
                ProcessId = processId
            };
        }

        public override Task<UpdateProgressResponse> SetUpdateProgress(UpdateProgressRequest request, ServerCallContext context) {
            serviceCallback.SetUpdateProgress(request.TorrentFilePath, request.Progress);
            return Task.FromResult(new UpdateProgressResponse());
        }

        public override Task<UpdateResponse> SetUpdateState(UpdateRequest request, ServerCallContext context) {
            // Cast by number, so Data.UpdateState must follow the proto enum's order; a number
            // with no matching member passes through unchecked.
            var state = (Data.UpdateState)request.UpdateState;
            // The same state goes both into the Update and as the separate argument.
            serviceCallback.SetUpdateState(new Data.Update(request.TorrentFilePath, request.SavePath, state), state);
            return Task.FromResult(new UpdateResponse());
        }
    }
}
