/*
 * Interfaces for installer self-update. A client checks for updates and streams an installer. A
 * metadata-capable client and a remote metadata provider return installer details from a version
 * and a URL hint. A monitor exposes the staged update and raises PendingUpdateChanged, and an
 * executor runs it. IInstallerUpdateCoordinator joins monitor and executor and adds
 * check-and-stage and cleanup. IProcessLauncher wraps process start.
 */
using System.Diagnostics;

namespace ZalvoTia.Update;

public interface IInstallerUpdateClient
{
    Task<UpdateCheckResult> CheckForUpdatesAsync(CancellationToken cancellationToken);

    /// <summary>
    /// The caller supplies and owns the destination Stream; the installer bytes are written into it
    /// instead of being returned.
    /// </summary>
    Task DownloadInstallerAsync(string targetVersion, Stream destination, CancellationToken cancellationToken);
}

public interface IInstallerUpdateClientWithMetadata : IInstallerUpdateClient
{
    Task<InstallerUpdateInstallerMetadata> GetInstallerMetadataAsync(
        string targetVersion,
        string installerUrlHint,
        CancellationToken cancellationToken);
}

public interface IInstallerUpdateRemoteMetadataProvider
{
    Task<InstallerUpdateInstallerMetadata> GetRemoteMetadataForPendingUpdateAsync(CancellationToken cancellationToken);

    Task<InstallerUpdateInstallerMetadata> GetRemoteMetadataAsync(
        string targetVersion,
        string installerUrlHint,
        CancellationToken cancellationToken);
}

public interface IInstallerUpdateCurrentVersionProvider
{
    string GetCurrentVersion();
}

public interface IInstallerUpdateMonitor
{
    event EventHandler<StagedInstallerUpdateChangedEventArgs>? PendingUpdateChanged;

    ValueTask<StagedInstallerUpdate?> GetPendingUpdateAsync(CancellationToken cancellationToken);
}

public interface IInstallerUpdateExecutor
{
    Task<InstallerUpdateExecutionResult> ExecutePendingUpdateAsync(
        InstallerUpdateExecutionOptions options,
        CancellationToken cancellationToken);
}

public interface IInstallerUpdateCoordinator : IInstallerUpdateMonitor, IInstallerUpdateExecutor, IInstallerUpdateRemoteMetadataProvider
{
    Task CleanupIfUpdatedAsync(CancellationToken cancellationToken);

    Task CheckAndStageUpdateAsync(CancellationToken cancellationToken);
}

public interface IProcessLauncher
{
    void Start(ProcessStartInfo startInfo);
}
