/*
 * Holds the enabled and update-running flags behind one lock and raises StateChanged only when a
 * flag actually changes. On host start it reads the effective settings and, on a background task,
 * passes them to EnableAsync, the same path callers of ICacheUpdateService use. That path
 * validates the request, pushes the API key and endpoint into both API clients, restarts office
 * sync on the disk, then stores office details in the registry. OfficeSyncService reports progress
 * through SyncInProgressChanged, which drives the running flag. Stopping unhooks that event, stops
 * sync and clears both flags.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using Microsoft.Win32;
using MideRel.Shared.Models;
using MideRel.Shared.Services;
using ZalvoTia.Net.DorronorServer;
using ZalvoTia.Net.DorronorServer.Models;
using ZalvoTia.Net.WorkstationBootServer;
using AppSettings = MideRel.Shared.Models.Settings;

namespace MideRel.Services;

/// <summary>
/// Hosted service that runs the office-sync logic in the background and, on
/// every service start, resumes it from the effective persisted settings.
/// </summary>
public sealed class CacheUpdateService : IHostedService, IDisposable, ICacheUpdateService
{
    private readonly ILogger<CacheUpdateService> _logger;
    private readonly OfficeSyncService _officeSyncService;
    private readonly SettingsResolver _settingsResolver;
    private readonly IOptions<WorkstationBootApiClientOptions> _workstationBootApiClientOptions;
    private readonly ZalvoTia.Net.DorronorServer.ApiClient _dorronorServerApiClient;
    private readonly ZalvoTia.Net.WorkstationBootServer.ApiClient _workstationApiClient;
    /// <summary>
    /// Guards _started, _isEnabled and _isUpdateRunning; event handlers are always invoked outside
    /// it.
    /// </summary>
    private readonly object _gate = new();

    private bool _started;
    private bool _isEnabled;
    private bool _isUpdateRunning;

    public CacheUpdateService(ILogger<CacheUpdateService> logger,
        OfficeSyncService officeSyncService,
        SettingsResolver settingsResolver,
        IOptions<WorkstationBootApiClientOptions> workstationBootApiClientOptions,
        ZalvoTia.Net.DorronorServer.ApiClient dorronorServerApiClient,
        ZalvoTia.Net.WorkstationBootServer.ApiClient workstationApiClient)
    {
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        _officeSyncService = officeSyncService ?? throw new ArgumentNullException(nameof(officeSyncService));
        _settingsResolver = settingsResolver ?? throw new ArgumentNullException(nameof(settingsResolver));
        _workstationBootApiClientOptions = workstationBootApiClientOptions ??
                                           throw new ArgumentNullException(nameof(workstationBootApiClientOptions));
        _dorronorServerApiClient = dorronorServerApiClient ?? throw new ArgumentNullException(nameof(dorronorServerApiClient));
        _workstationApiClient = workstationApiClient ?? throw new ArgumentNullException(nameof(workstationApiClient));
    }

    public bool IsEnabled
    {
        get { lock (_gate) return _isEnabled; }
    }

    public bool IsUpdateRunning
    {
        get { lock (_gate) return _isUpdateRunning; }
    }

    public event EventHandler<CacheUpdateStateChangedEventArgs>? StateChanged;
    
    public Task StartAsync(CancellationToken cancellationToken)
    {
        lock (_gate)
        {
            // A repeated start returns without subscribing twice. Because StopAsync resets
            // _started, a later start subscribes and resumes again.
            if (_started) return Task.CompletedTask;
            _started = true;
        }
        
        // Subscribed before the resume task starts, so progress from a sync it launches is seen.
        _officeSyncService.SyncInProgressChanged += OnSyncInProgressChanged;

        // Resume the sticky run if the persisted settings are complete
        // enough to run unattended.
        var sticky = _settingsResolver.GetEffectiveSettings();
        // Task.Run keeps StartAsync from waiting on validation, network calls or registry writes.
        // AttemptStickyResumeAsync catches everything, so the discarded task does not fault.
        _ = Task.Run(() => AttemptStickyResumeAsync(sticky, cancellationToken), cancellationToken);

        return Task.CompletedTask;
    }

    public Task StopAsync(CancellationToken cancellationToken)
    {
        lock (_gate)
        {
            if (!_started) return Task.CompletedTask;
            _started = false;
        }

        // Unhooked first, so any progress event raised by Stop is ignored; both flags are then
        // cleared explicitly.
        _officeSyncService.SyncInProgressChanged -= OnSyncInProgressChanged;

        try
        {
            _officeSyncService.Stop();
        }
        catch (Exception ex)
        {
            // Stop errors are logged and swallowed so shutdown continues and the flags still
            // reset.
            _logger.LogDebug(ex, "Error while stopping OfficeSyncService during shutdown");
        }

        SetEnabled(false);
        SetUpdateRunning(false);
        return Task.CompletedTask;
    }

    public void Dispose()
    {
        // Removing a handler that is not attached has no effect, so this is harmless after
        // StopAsync.
        _officeSyncService.SyncInProgressChanged -= OnSyncInProgressChanged;
    }
    
    private async Task AttemptStickyResumeAsync(AppSettings snapshot, CancellationToken cancellationToken)
    {
        try
        {
            var sticky = CreateRequestFromSettings(snapshot);
            // Null means the disk, server or API key is empty. The log shows the disk itself but
            // only whether server and key are present.
            if (sticky == null)
            {
                _logger.LogWarning("Sticky run requested, but required settings are missing. Disk={Disk} ServerPresent={HasServer} ApiKeyPresent={HasApiKey}",
                    snapshot.ContentDisk,
                    !string.IsNullOrEmpty(snapshot.Server),
                    !string.IsNullOrEmpty(snapshot.ApiKey));
                SetEnabled(false);
                return;
            }

            var result = await EnableAsync(sticky, cancellationToken).ConfigureAwait(false);
            if (!result.Success)
            {
                _logger.LogError("Failed to resume sticky run: {Error}", result.ErrorMessage);
                SetEnabled(false);
            }
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Failed to resume sticky run on startup");
            SetEnabled(false);
        }
    }

    /// <summary>
    /// Checks run in order: disk, server and key must be non-blank, the disk must be rooted, and
    /// the server must be an absolute URI. The first failure returns its message with nothing
    /// changed. For example, disk "data" fails with "Disk path is invalid." while "D:\" passes, and
    /// a server without a scheme such as "server.local" fails the URI check.
    /// </summary>
    public async Task<CacheUpdateStartResult> EnableAsync(CacheUpdateStartRequest request, CancellationToken cancellationToken = default)
    {
        ArgumentNullException.ThrowIfNull(request);

        if (string.IsNullOrWhiteSpace(request.DiskName))
        {
            return CacheUpdateStartResult.Fail("Disk is required.");
        }

        if (string.IsNullOrWhiteSpace(request.Server))
        {
            return CacheUpdateStartResult.Fail("Server is required.");
        }

        if (string.IsNullOrWhiteSpace(request.ApiKey))
        {
            return CacheUpdateStartResult.Fail("API key is required.");
        }

        if (!Path.IsPathRooted(request.DiskName))
        {
            return CacheUpdateStartResult.Fail("Disk path is invalid.");
        }

        if (!Uri.TryCreate(request.Server, UriKind.Absolute, out var endpoint))
        {
            return CacheUpdateStartResult.Fail("The server address is not a valid URI.");
        }

        try
        {
            // Applied before sync starts so that sync and SaveOfficeInfo use the new key and
            // endpoint.
            ApplyApiClientConfiguration(request.ApiKey, endpoint);

            // Any sync on the previous disk ends first. Enabled is set before Start, so a progress
            // event raised during Start already reports enabled as true.
            _officeSyncService.Stop();
            SetEnabled(true);
            _officeSyncService.Start(request.DiskName);
            
            // SaveOfficeInfo catches its own errors, so a failed office lookup never turns a
            // successful enable into a failure.
            await SaveOfficeInfo(request.Server, cancellationToken).ConfigureAwait(false);
           
            _logger.LogInformation("Cache update service enabled for disk {Disk}", request.DiskName);
            return CacheUpdateStartResult.Ok();
        }
        catch (OperationCanceledException) when (cancellationToken.IsCancellationRequested)
        {
            return CacheUpdateStartResult.Fail("Operation cancelled.");
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Failed to enable cache update service");
            SetEnabled(false);
            return CacheUpdateStartResult.Fail(ex.Message);
        }
    }

    /// <summary>
    /// Stop errors are only logged, so both flags are always cleared and the returned task is
    /// already complete.
    /// </summary>
    public Task DisableAsync(CancellationToken cancellationToken = default)
    {
        try
        {
            _officeSyncService.Stop();
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "Failed to stop office sync service");
        }

        SetEnabled(false);
        SetUpdateRunning(false);
        _logger.LogInformation("Cache update service disabled");
        return Task.CompletedTask;
    }

    private void OnSyncInProgressChanged(object? sender, bool inProgress)
    {
        SetUpdateRunning(inProgress);
    }

    /// <summary>
    /// IOptions.Value is one cached instance, so every consumer of these options sees the new key
    /// and endpoint, as does the singleton server client.
    /// </summary>
    private void ApplyApiClientConfiguration(string apiKey, Uri endpoint)
    {
        _workstationBootApiClientOptions.Value.ApiKey = apiKey;
        _workstationBootApiClientOptions.Value.Endpoint = endpoint;

        _dorronorServerApiClient.ApiKey = apiKey;
        _dorronorServerApiClient.Endpoint = endpoint;
    }

    /// <summary>
    /// The flag is compared and written under the lock, and the other flag is captured there too.
    /// The event is raised outside the lock. Example: enabled false, then SetEnabled(true) raises
    /// (true, running); a second SetEnabled(true) raises nothing.
    /// </summary>
    private void SetEnabled(bool enabled)
    {
        bool changed;
        bool updateRunning;
        lock (_gate)
        {
            changed = _isEnabled != enabled;
            _isEnabled = enabled;
            updateRunning = _isUpdateRunning;
        }
        if (changed) RaiseStateChanged(enabled, updateRunning);
    }

    private void SetUpdateRunning(bool inProgress)
    {
        bool changed;
        bool enabled;
        lock (_gate)
        {
            changed = _isUpdateRunning != inProgress;
            _isUpdateRunning = inProgress;
            enabled = _isEnabled;
        }
        if (changed) RaiseStateChanged(enabled, inProgress);
    }

    /// <summary>
    /// Handler exceptions are logged at debug level and swallowed so they cannot break enable, stop
    /// or sync callbacks.
    /// </summary>
    private void RaiseStateChanged(bool enabled, bool updateRunning)
    {
        try
        {
            StateChanged?.Invoke(this, new CacheUpdateStateChangedEventArgs(enabled, updateRunning));
        }
        catch (Exception ex)
        {
            _logger.LogDebug(ex, "StateChanged handler threw");
        }
    }

    /// <summary>
    /// Uses IsNullOrEmpty, so whitespace-only values pass here and are then rejected by
    /// EnableAsync's IsNullOrWhiteSpace checks.
    /// </summary>
    private static CacheUpdateStartRequest? CreateRequestFromSettings(AppSettings settings)
    {
        if (string.IsNullOrEmpty(settings.ContentDisk) ||
            string.IsNullOrEmpty(settings.Server) ||
            string.IsNullOrEmpty(settings.ApiKey))
        {
            return null;
        }

        return new CacheUpdateStartRequest(
            settings.ContentDisk,
            settings.Server,
            settings.ApiKey);
    }

    /// <summary>
    /// Asks the workstation client, configured just before, for office info and writes name, id and
    /// server under HKLM, which needs write rights there. Every exception, cancellation included,
    /// is logged as a warning with only its message.
    /// </summary>
    public async Task SaveOfficeInfo(string server, CancellationToken cancellationToken = default)
    {
        try
        {
            var data = await _workstationApiClient.RequestOfficeInfoAsync(cancellationToken);
            // A null reply or empty name writes nothing, leaving any earlier registry values in
            // place.
            if (string.IsNullOrEmpty(data?.OfficeName))
            {
                _logger.LogWarning("Received empty office info");
                return;
            }
            
            // CreateSubKey opens the key if it exists or creates it, and SetValue overwrites
            // existing values.
            using var key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Talriren\DorronorBoot");
            key.SetValue("OfficeName", data.OfficeName, RegistryValueKind.String);
            key.SetValue("OfficeId", data.OfficeId, RegistryValueKind.DWord);
            key.SetValue("DorronorServerAddress", server, RegistryValueKind.String);
        }
        catch (Exception e)
        {
            _logger.LogWarning("Failed to save office info to registry: {Message}", e.Message);
        }
    }
}
