/*
 * Announces the gRPC endpoint on the local network when the host starts: it registers one
 * advertisement, starts listening in the background, then starts the announcement loop. Both run
 * on the service's own lifetime token, which stopping cancels.
 */
using ZalvoTia.Extensions;
using ZalvoTia.Net.Discovery;
using ZalvoTia.Net.Discovery.Model;
using ZalvoTia.gRPC.Service;
using Microsoft.Extensions.Hosting;

namespace MideRel;

public class ServiceApp : IHostedService
{
    private readonly AdvertisementService _advertisementService;

    public ServiceApp(AdvertisementService advertisementService)
    {
        _advertisementService = advertisementService;
    }

    /// <summary>
    /// The host disposes the StartAsync token once start completes, so the loops use this one.
    /// </summary>
    private readonly CancellationTokenSource _lifetime = new();

    public async Task StartAsync(CancellationToken cancellationToken)
    {
        _advertisementService.AddAdvertisement(new Advertisement(GrpcServices.DisklessUpdater, Program.GrpcPort, "http"));
        // Listening is not awaited, so host startup continues while it runs.
        _advertisementService.ListenAsync(_lifetime.Token).Forget();
        await _advertisementService.AnnounceAsync(_lifetime.Token);
    }

    public Task StopAsync(CancellationToken cancellationToken)
    {
        _lifetime.Cancel();
        return Task.CompletedTask;
    }
}
