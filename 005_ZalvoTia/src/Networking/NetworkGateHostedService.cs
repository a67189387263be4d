/*
 * Holds back host startup until INetworkStatusService reports a usable network or the configured
 * timeout passes, unless NetworkGateOptions disables the gate. A failed wait is logged as an error
 * and startup continues, and stopping does nothing.
 */
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Options;
using Microsoft.Extensions.Logging;
using ZalvoTia.Configuration;

namespace ZalvoTia.Networking;

/// <summary>
/// Waits for a usable network when the application starts
/// </summary>
public class NetworkGateHostedService : IHostedService
{
    private readonly INetworkStatusService _networkStatusService;
    private readonly NetworkGateOptions _options;
    private readonly ILogger<NetworkGateHostedService> _logger;

    public NetworkGateHostedService(
        INetworkStatusService networkStatusService,
        IOptions<NetworkGateOptions> options,
        ILogger<NetworkGateHostedService> logger)
    {
        _networkStatusService = networkStatusService;
        // Options are read once here, so later configuration changes do not affect the gate.
        _options = options.Value;
        _logger = logger;
    }

    /// <summary>
    /// Starts checking network connectivity
    /// </summary>
    public async Task StartAsync(CancellationToken cancellationToken)
    {
        if (!_options.Enabled)
        {
            _logger.LogDebug("Network gate is disabled, skipping network wait");
            return;
        }

        _logger.LogInformation("Network gate enabled, waiting for usable network (timeout: {TimeoutSeconds}s, DNS probe: {DnsProbeHost})",
            _options.TimeoutSeconds, _options.DnsProbeHost ?? "none");

        // Example: a TimeoutSeconds of 30 gives a 30-second limit.
        var timeout = TimeSpan.FromSeconds(_options.TimeoutSeconds);

        // A null DnsProbeHost is passed on unchanged (the log above shows it as "none"), and the
        // host's startup token goes to the wait as well.
        var success = await _networkStatusService.WaitForUsableNetworkAsync(
            timeout,
            _options.DnsProbeHost,
            cancellationToken);

        if (success)
        {
            _logger.LogInformation("Usable network detected, continuing with application startup");
        }
        else
        {
            // A timeout or failed wait is logged rather than thrown, so the remaining hosted
            // services and the app still start.
            _logger.LogError("Failed to establish usable network within {TimeoutSeconds} seconds. Application will continue but may experience connectivity issues.",
                _options.TimeoutSeconds);
        }
    }

    public Task StopAsync(CancellationToken cancellationToken)
    {
        return Task.CompletedTask;
    }
}
