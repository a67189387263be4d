/*
 * Maps updater RPCs onto IUpdateService. Connect and Disconnect report the endpoint the client
 * sends in its request, while the lock and unlock calls identify the caller by context.Peer, the
 * address gRPC records for the connection. Lock returns the path chosen by the service; every
 * other call answers with an empty response.
 */
using Grpc.Core;
using Dorronor.Bundle.Updater;
using System;
using System.Threading.Tasks;

namespace ZalvoTia.gRPC.Service {
    public class GrpcUpdaterService : UpdaterService.UpdaterServiceBase
    {
        private IUpdateService _updateService;

        public GrpcUpdaterService(IUpdateService updateService)
        {
            _updateService = updateService;
        }

        public override Task<ConnectResponse> Connect(ClientInfo request, ServerCallContext context) {
            _updateService.ClientConnected(request.Endpoint);
            return Task.FromResult(new ConnectResponse {
            });
        }

        public override Task<ConnectResponse> Disconnect(ClientInfo request, ServerCallContext context) {
            _updateService.ClientDisconnected(request.Endpoint);
            return Task.FromResult(new ConnectResponse {
            });
        }

        public override Task<ExecutionResponse> AcceptExecution(ExecutionRequest request, ServerCallContext context) {
            // Passes on the execution id together with the process id the client reports for it.
            _updateService.AcceptExecution(request.ExecutionId, request.ProcessId);
            return Task.FromResult(new ExecutionResponse {
            });
        }

        public override async Task<UpdateResponse> LockUpdateResources(UpdateRequest request, ServerCallContext context) {
            // Update equality compares only TorrentFilePath, so this fresh object equals any
            // earlier Update for the same torrent regardless of state.
            string path = await _updateService.LockUpdateResourcesAsync(
                new Data.Update(request.TorrentFilePath, request.SavePath, (Data.UpdateState)request.UpdateState), 
                context.Peer
                );
            return new UpdateResponse { 
                Path = path
            };
        }

        public override async Task<UpdateResponse> UnlockUpdateResources(UpdateRequest request, ServerCallContext context) {
            await _updateService.UnlockUpdateResourcesAsync(
                new Data.Update(request.TorrentFilePath, request.SavePath, (Data.UpdateState)request.UpdateState),
                context.Peer
                );
            return new UpdateResponse();
        }
    }
}
