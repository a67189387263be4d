/*
 * Exposes a credential proxy over gRPC, where each unary handler reads from or forwards to
 * ICredentialProxy and wraps the answer in a response message. ReceiveState is the streaming call:
 * it sends a full state snapshot, then stores its response stream in a shared field so the Notify
 * methods, called from outside gRPC, can push updates while the call stays open until the client
 * cancels. Every pushed message carries all five state fields, with the changed one taken from the
 * argument and the rest read from the proxy. Dispose clears the proxy reference.
 */
using Grpc.Core;
using Microsoft.Extensions.Logging;
using Dorronor.Bundle.Credential;
using ZalvoTia.gRPC.Data;
using System.Diagnostics;
using System.Reflection;
using static Dorronor.Bundle.Credential.CredentialProviderService;

namespace ZalvoTia.gRPC.Service
{
    public class GrpcCredentialService : CredentialProviderServiceBase, IDisposable
    {

        /// <summary>
        /// Assigned in the constructor and set to null by Dispose; every handler and the snapshot
        /// builder read state through it.
        /// </summary>
        private ICredentialProxy? _credential;
        private readonly ILogger<GrpcCredentialService> _logger;
        /// <summary>
        /// Response stream of the most recent ReceiveState call. It is null until a client
        /// subscribes, and a later subscriber replaces an earlier one, so pushed updates go only to
        /// the latest stream.
        /// </summary>
        private IServerStreamWriter<StateResponse>? _stateUpdateStream;

        public GrpcCredentialService(ICredentialProxy credential, ILogger<GrpcCredentialService> logger)
        {
            this._credential = credential;
            this._logger = logger;
        }

        /// <summary>
        /// The proxy call is awaited, so the response is built only once the proxy has answered.
        /// </summary>
        public override async Task<UpdateRunningResponse> IsUpdateRunning(EmptyRequest request, ServerCallContext context)
        {
            return new UpdateRunningResponse()
            {
                IsUpdateRunning = await this._credential.IsUpdateRunning()
            };
        }

        public override async Task<AuthorizeResponse> Authorize(AuthorizeRequest request, ServerCallContext context)
        {
            // Username, password and type pass through unchanged; only the proxy's Code and
            // Message reach the client.
            var result = await _credential.Authorize(request.Username, request.Password, request.Type);

            return new AuthorizeResponse
            {
                Code = result.Code,
                Message = result.Message,
            };
        }

        public void Dispose()
        {
            this._credential = null;
        }

        public override Task<CredProviderVersionResponse> GetCredProviderVersion(EmptyRequest request, 
            ServerCallContext context)
        {
            // The version is the file version of the assembly running this code, read from its
            // file on disk on each call.
            var response = new CredProviderVersionResponse
            {
                Version = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileVersion
            };

            return Task.FromResult(response);
        }

        public override Task<LoggedInUserResponse> GetLoggedInUser(EmptyRequest request, ServerCallContext context)
        {
            var response = new LoggedInUserResponse { 
                Username = _credential.GetLoggedInUser(), 
                UserType = _credential.GetLoggedInUserType() 
            };

            return Task.FromResult(response);
        }

        public override Task<LockScreenResponse> IsLockScreen(EmptyRequest request, ServerCallContext context)
        {
            var response = new LockScreenResponse
            {
                IsLockScreen = _credential.IsLockScreen()
            };

            return Task.FromResult(response);
        }

        public override Task<UserActivityResponse> NotifyUserActivity(UserActivityRequest request, ServerCallContext context)
        {
            _credential.NotifyUserActivity();

            return Task.FromResult(new UserActivityResponse());
        }

        public override async Task ReceiveState(StateRequest request, IServerStreamWriter<StateResponse> responseStream,
            ServerCallContext context)
        {
            // Send initial state, before the stream is shared with the Notify methods, so the
            // writes never overlap and a failed write fails the call.
            await responseStream.WriteAsync(GetStateSnapshot());

            // From here on the Notify methods write to this stream.
            _stateUpdateStream = responseStream;

            CancellationToken token = context.CancellationToken;

            // Keeps the streaming call open until the client's cancellation token fires. WaitOne
            // returns true once the token is cancelled and otherwise times out after 1000 ms so
            // the loop condition is checked again. The wait runs on a thread-pool thread, and
            // awaiting it leaves the gRPC handler suspended rather than blocked.
            await Task.Run(() =>
            {
                while (!token.IsCancellationRequested)
                {
                    if (token.WaitHandle.WaitOne(1000))
                        break;
                }
            });
        }

        public override Task<StateResponse> SnapshotState(StateRequest request, ServerCallContext context)
        {
            return Task.FromResult(GetStateSnapshot());
        }

        /// <summary>
        /// Reads all five values from the proxy at call time; SnapshotState returns the result and
        /// ReceiveState sends it as the first message.
        /// </summary>
        private StateResponse GetStateSnapshot()
        {
            return new StateResponse
            {
                NetworkConnectionState = _credential.GetNetworkConnectionState(),
                WorkstationSessionState = _credential.GetWorkstationSessionState(),
                WorkstationSessionStateDetail = _credential.GetWorkstationSessionStateDetail(),
                WorkstationUpdateState = _credential.GetWorkstationUpdateState(),
                WorkstationWorkMode = _credential.GetWorkstationWorkMode()
            };
        }

        /// <summary>
        /// Pushes a full state message in which the new network state replaces the proxy's value.
        /// For example, with a subscriber present the message carries the argument plus the session
        /// state, detail, update state and work mode read from the proxy; without a subscriber
        /// nothing is sent.
        /// </summary>
        public async Task NotifyNetworkConnectionState(Dorronor.Bundle.Credential.NetworkConnection.Types.State state)
        {
            try
            {
                if (_stateUpdateStream != null)
                {
                    await _stateUpdateStream.WriteAsync(new StateResponse
                    {
                        NetworkConnectionState = state,
                        WorkstationSessionState = _credential.GetWorkstationSessionState(),
                        WorkstationSessionStateDetail = _credential.GetWorkstationSessionStateDetail(),
                        WorkstationUpdateState = _credential.GetWorkstationUpdateState(),
                        WorkstationWorkMode = _credential.GetWorkstationWorkMode()
                    });
                }
            }
            catch (Exception ex)
            {
                // A failed write, such as one to a stream whose call has ended, is logged and
                // swallowed, so the caller of a Notify method never sees the exception.
                _logger.LogWarning(ex, "Failed: {Message}", ex.Message);
                // ignored - invalid state update
            }
        }

        /// <summary>
        /// Same pattern as the network notification, with both the session state and its detail
        /// taken from the arguments.
        /// </summary>
        public async Task NotifyWorkstationSessionState(WorkstationSessionState workstationSessionState,
            string detail)
        {
            try
            {
                if (_stateUpdateStream != null)
                {
                    await _stateUpdateStream.WriteAsync(new StateResponse
                    {
                        NetworkConnectionState = _credential.GetNetworkConnectionState(),
                        WorkstationSessionState = workstationSessionState,
                        WorkstationSessionStateDetail = detail,
                        WorkstationUpdateState = _credential.GetWorkstationUpdateState(),
                        WorkstationWorkMode = _credential.GetWorkstationWorkMode()
                    });
                }
            }
            catch (Exception ex)
            {
                _logger.LogWarning(ex, "Failed: {Message}", ex.Message);
                // ignored - invalid state update
            }
        }

        /// <summary>
        /// Same pattern again, with only the work mode taken from the argument.
        /// </summary>
        public async Task NotifyWorkstationWorkMode(WorkstationWorkMode workstationWorkMode)
        {
            try
            {
                if (_stateUpdateStream != null)
                {
                    await _stateUpdateStream.WriteAsync(new StateResponse
                    {
                        NetworkConnectionState = _credential.GetNetworkConnectionState(),
                        WorkstationSessionState = _credential.GetWorkstationSessionState(),
                        WorkstationSessionStateDetail = _credential.GetWorkstationSessionStateDetail(),
                        WorkstationUpdateState = _credential.GetWorkstationUpdateState(),
                        WorkstationWorkMode = workstationWorkMode
                    });
                }
            }
            catch (Exception ex)
            {
                _logger.LogWarning(ex, "Failed: {Message}", ex.Message);
                // ignored - invalid state update
            }
        }
    }
}
