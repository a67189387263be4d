/*
 * Runs a staged self-update: once at start when the monitor already has one, and whenever the
 * monitor reports a newly staged update. The result of each run is logged.
 */
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using ZalvoTia.Update;

namespace MideRel.Services;

public sealed class SelfUpdateService(
    IInstallerUpdateMonitor monitor,
    IInstallerUpdateExecutor executor,
    ILogger<SelfUpdateService> logger) : IHostedService
{
    private readonly CancellationTokenSource _stopping = new();

    public async Task StartAsync(CancellationToken cancellationToken)
    {
        monitor.PendingUpdateChanged += OnPendingUpdateChanged;
        if (await monitor.GetPendingUpdateAsync(cancellationToken).ConfigureAwait(false) is not null)
        {
            await ExecuteAsync().ConfigureAwait(false);
        }
    }

    public Task StopAsync(CancellationToken cancellationToken)
    {
        monitor.PendingUpdateChanged -= OnPendingUpdateChanged;
        _stopping.Cancel();
        return Task.CompletedTask;
    }

    private void OnPendingUpdateChanged(object? sender, StagedInstallerUpdateChangedEventArgs e)
    {
        if (e.ChangeKind == StagedInstallerUpdateChangeKind.Staged && e.Current is not null)
        {
            _ = ExecuteAsync();
        }
    }

    private async Task ExecuteAsync()
    {
        try
        {
            var result = await executor.ExecutePendingUpdateAsync(new InstallerUpdateExecutionOptions(), _stopping.Token)
                .ConfigureAwait(false);
            if (result.Status == InstallerUpdateExecutionStatus.Started)
            {
                logger.LogInformation("Started the installer of version {Version} from {Path}", result.TargetVersion, result.InstallerPath);
            }
            else
            {
                logger.LogWarning(result.Exception, "Self-update of version {Version} did not start: {Status}", result.TargetVersion, result.Status);
            }
        }
        catch (Exception ex) when (!_stopping.IsCancellationRequested)
        {
            logger.LogError(ex, "Self-update failed: {Message}", ex.Message);
        }
        catch (OperationCanceledException)
        {
        }
    }
}
