/*
 * Announces the gRPC endpoint on the local network when the host starts: it registers one
 * advertisement, starts listening in the background, then awaits one announcement. Stopping does
 * nothing.
 */
using ZalvoTia.Extensions;
using ZalvoTia.Net.Discovery;
using ZalvoTia.Net.Discovery.Model;
using Microsoft.Extensions.Hosting;

namespace MideRel;

public class ServiceApp : IHostedService
{
    private readonly AdvertisementService _advertisementService;

    public ServiceApp(AdvertisementService advertisementService)
    {
        _advertisementService = advertisementService;
    }

    public async Task StartAsync(CancellationToken cancellationToken)
    {
        _advertisementService.AddAdvertisement(new Advertisement("DisklessUpdater", Program.GrpcPort, "http"));
        // Listening is not awaited, so host startup continues while it runs.
        _advertisementService.ListenAsync(cancellationToken).Forget();
        await _advertisementService.AnnounceAsync(cancellationToken);
    }

    public async Task StopAsync(CancellationToken cancellationToken)
    {
        await Task.CompletedTask;
    }
}
