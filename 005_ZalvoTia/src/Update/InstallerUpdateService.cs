/*
 * Hosted service of the self-update: on start it cleans up after an applied update, then checks
 * and stages an update at once and after every CheckInterval. A failed check is logged and the
 * next tick tries again, so the source being down never stops the host.
 */
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace ZalvoTia.Update;

public sealed class InstallerUpdateService(
    IInstallerUpdateCoordinator coordinator,
    IOptionsMonitor<InstallerUpdateOptions> optionsMonitor,
    TimeProvider timeProvider,
    ILogger<InstallerUpdateService> logger) : BackgroundService
{
    protected override async Task ExecuteAsync(CancellationToken stoppingToken)
    {
        try
        {
            await coordinator.CleanupIfUpdatedAsync(stoppingToken).ConfigureAwait(false);
        }
        catch (Exception ex) when (!stoppingToken.IsCancellationRequested)
        {
            logger.LogWarning(ex, "Installer update cleanup failed.");
        }

        using var timer = new PeriodicTimer(optionsMonitor.CurrentValue.CheckInterval, timeProvider);
        try
        {
            do
            {
                try
                {
                    await coordinator.CheckAndStageUpdateAsync(stoppingToken).ConfigureAwait(false);
                }
                catch (Exception ex) when (!stoppingToken.IsCancellationRequested)
                {
                    logger.LogWarning(ex, "Installer update check failed: {Message}", ex.Message);
                }
            }
            while (await timer.WaitForNextTickAsync(stoppingToken).ConfigureAwait(false));
        }
        catch (OperationCanceledException) when (stoppingToken.IsCancellationRequested)
        {
        }
    }
}
