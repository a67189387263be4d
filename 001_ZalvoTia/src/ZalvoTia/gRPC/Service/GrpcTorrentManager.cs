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

        public override Task GetTorrentInfo(GetTorrentInfoRequest request, IServerStreamWriter<TorrentInfo> responseStream, ServerCallContext context) {
            _torrentStream = responseStream;
            if (_torrentInfo != null) {
                _torrentStream.WriteAsync(_torrentInfo);
            }
            CancellationToken token = context.CancellationToken;
            return Task.Run(() => {
                while (!token.IsCancellationRequested) {
                    if (token.WaitHandle.WaitOne(1000)) {
                        break;
                    }
                }
            }); 
        }

        public async void NotifyClientAboutTorrentState(TorrentInfo torrentInfo) {
            try {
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
