/*
 * Streams torrent state to gRPC clients. GetTorrentInfo first sends the last cached TorrentInfo,
 * then stores the response stream and holds the call open until the client cancels;
 * NotifyClientAboutTorrentState caches each new state and pushes it on the stored stream. Only the
 * latest caller's stream is kept, so an earlier client stops getting updates once another
 * connects.
 */
using Grpc.Core;
using Microsoft.Extensions.Logging;
using Dorronor.Boot;
using System;
using System.Threading;
using System.Threading.Tasks;


namespace ZalvoTia.gRPC.Service {
    public class GrpcTorrentManager : TorrentManagerService.TorrentManagerServiceBase
    {
        public static readonly string ServiceName = "TorrentManagerService";
        private readonly ILogger<GrpcTorrentManager> _logger;

        private IServerStreamWriter<TorrentInfo> _torrentStream;
        private TorrentInfo _torrentInfo;

        public GrpcTorrentManager(ILogger<GrpcTorrentManager> logger)
        {
            _logger = logger;
        }

        public override async Task GetTorrentInfo(GetTorrentInfoRequest request, IServerStreamWriter<TorrentInfo> responseStream, ServerCallContext context) {
            // The cached state is written before the stream is shared with NotifyClientAboutTorrentState,
            // so the two writes never overlap and a failed write fails the call.
            if (_torrentInfo != null) {
                await responseStream.WriteAsync(_torrentInfo);
            }
            _torrentStream = responseStream;
            CancellationToken token = context.CancellationToken;
            // Checks the token's wait handle once a second on a pool thread; returning from this
            // method ends the server stream.
            await Task.Run(() => {
                while (!token.IsCancellationRequested) {
                    if (token.WaitHandle.WaitOne(1000)) {
                        break;
                    }
                }
            }); 
        }

        /// <summary>
        /// Being async void, callers can't await or observe errors, so every failure is caught and
        /// logged here.
        /// </summary>
        public async void NotifyClientAboutTorrentState(TorrentInfo torrentInfo) {
            try {
                // Cached before writing so a client that connects later still receives this state
                // first.
                _torrentInfo = torrentInfo;
                if (_torrentStream != null) {
                    await _torrentStream.WriteAsync(_torrentInfo);
                }
            }
            catch (Exception e) {
                _logger.LogWarning(e, "Failed: {Message}", e.Message);
            }
        }
    }
}
