/*
 * Runs as a hosted background service that keeps the remote-connection Windows service running
 * until the host stops. Each pass tries to start every watched service, then waits
 * MonitorIntervalSeconds taken from the options. Per-service state lives in a dictionary of
 * ServiceData entries that are created on first use. The IsStarting flag lets only one start
 * attempt run per service at a time. Failures to start a service or to reach Running are logged as
 * warnings and are not thrown.
 */
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Options;
using ZalvoTia.Configuration;
using System.ServiceProcess;

namespace ZalvoTia.Utilities;

/// <summary>
/// LockObject serialises synchronous start attempts for one service, and IsStarting marks an
/// attempt that is still in progress.
/// </summary>
public class ServiceData
{
    public object LockObject { get; } = new object();
    public bool IsStarting { get; set; }
}

public class ServiceControl : BackgroundService
{
    // This are the Service names of our Services, try not to change them.
    public const string ContentDownloaderServiceName = "DORRONOR Content Downloader Service";

    public const string RemoteConnectorServiceName = "DORRONORRemoteService";

    private readonly ILogger<ServiceControl> _logger;
    private readonly ServiceControlOptions _options;
    /// <summary>
    /// Keyed by service name and filled lazily by both start methods; no code here ever removes an
    /// entry.
    /// </summary>
    private readonly Dictionary<string, ServiceData> _services;

    public ServiceControl(ILogger<ServiceControl> logger, IOptions<ServiceControlOptions> options)
    {
        _logger = logger;
        _options = options.Value;
        _services = new Dictionary<string, ServiceData>();
    }

    protected override async Task ExecuteAsync(CancellationToken stoppingToken)
    {
        // Only the remote connector service is watched by the hosted loop.
        await StartMonitoring(new[] { RemoteConnectorServiceName }, stoppingToken);
    }

    /// <summary>
    /// Start monitoring and restarting specified services
    /// </summary>
    /// <param name="serviceNames">List of service names to monitor and restart</param>
    /// <param name="cancellationToken">Cancellation token to stop monitoring</param>
    public async Task StartMonitoring(string[] serviceNames, CancellationToken cancellationToken)
    {
        _logger.LogInformation("Starting service monitoring for: {ServiceNames}", string.Join(", ", serviceNames));

        while (!cancellationToken.IsCancellationRequested)
        {
            // Check services
            foreach (var serviceName in serviceNames)
            {
                TryStartService(serviceName);
            }

            // Each pass also blocks for up to WaitForServiceTimeoutSeconds per service inside
            // TryStartService. With a 30-second interval, checks therefore start at least 30
            // seconds apart. Cancellation during the delay throws OperationCanceledException,
            // which ends the loop.
            await Task.Delay(TimeSpan.FromSeconds(_options.MonitorIntervalSeconds), cancellationToken);
        }
    }

    public void TryStartService(string serviceName)
    {
        if (!_services.TryGetValue(serviceName, out var serviceData))
        {
            serviceData = new ServiceData();
            _services[serviceName] = serviceData;
        }
        lock (serviceData.LockObject)
        {
            // Either start method can set this flag, so a synchronous attempt is skipped while
            // TryStartServiceAsync is working on the same name.
            if (serviceData.IsStarting)
            {
                _logger.LogInformation("Service {ServiceName} is already starting", serviceName);
                return;
            }

            try
            {
                serviceData.IsStarting = true;
                using (var sc = new ServiceController(serviceName))
                {
                    var wasStopped = false;
                    // Only a Stopped service is sent Start. A service in any other state, such as
                    // StartPending, is only waited on.
                    if (sc.Status == ServiceControllerStatus.Stopped)
                    {
                        _logger.LogInformation("Trying to start service {ServiceName}", serviceName);
                        wasStopped = true;
                        sc.Start();
                    }

                    // Returns at once if the service is already Running. Otherwise it throws a
                    // timeout exception, which the catch below logs as a warning.
                    sc.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(_options.WaitForServiceTimeoutSeconds));
                    if (wasStopped)
                    {
                        _logger.LogInformation("Service {ServiceName} started", serviceName);
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the message is logged, and the monitoring loop goes on to the next service.
                _logger.LogWarning("Start {ServiceName} service failed: {Message}", serviceName, ex.Message);
            }
            finally
            {
                // Clearing the flag in finally lets the next pass try again even after a failure.
                serviceData.IsStarting = false;
            }
        }
    }

    /// <summary>
    /// Try to start a specific service by name
    /// </summary>
    /// <param name="serviceName">The name of the service to start</param>
    /// <param name="cancellationToken">Cancellation token to cancel the start operation.</param>
    public async Task TryStartServiceAsync(string serviceName, CancellationToken cancellationToken)
    {
        if (!_services.TryGetValue(serviceName, out var serviceData))
        {
            serviceData = new ServiceData();
            _services[serviceName] = serviceData;
        }
        // No lock is taken here: the flag is read and set directly.
        if (serviceData.IsStarting)
        {
            _logger.LogInformation("Service {ServiceName} is already starting", serviceName);
            return;
        }
        try
        {
            serviceData.IsStarting = true;
            using (var sc = new ServiceController(serviceName))
            {
                var wasStopped = false;
                if (sc.Status == ServiceControllerStatus.Stopped)
                {
                    _logger.LogInformation("Trying to start service {ServiceName}", serviceName);
                    wasStopped = true;
                    sc.Start();
                }

                // The wait polls asynchronously and honours cancellation. A cancel throws
                // OperationCanceledException, which is caught below and logged as a failed start.
                await WaitForStatusAsync(sc, ServiceControllerStatus.Running, TimeSpan.FromSeconds(_options.WaitForServiceTimeoutSeconds), cancellationToken).ConfigureAwait(false);
                if (wasStopped)
                {
                    _logger.LogInformation("Service {ServiceName} started", serviceName);
                }
            }
        }
        catch (Exception ex)
        {
            _logger.LogWarning("Start {ServiceName} service failed: {Message}", serviceName, ex.Message);
        }
        finally
        {
            serviceData.IsStarting = false;
        }
    }

    /// <summary>
    /// ServiceController caches Status until Refresh is called, so the status is refreshed before
    /// each check. Polls run every 250 ms, so a 10-second timeout allows about 40 checks before a
    /// TimeoutException.
    /// </summary>
    private static async Task WaitForStatusAsync(ServiceController controller, ServiceControllerStatus desiredStatus, TimeSpan timeout, CancellationToken cancellationToken)
    {
        var startUtc = DateTime.UtcNow;
        controller.Refresh();
        while (controller.Status != desiredStatus)
        {
            // The elapsed time is checked before each delay, so the final wait can run up to about
            // 250 ms past the timeout.
            if (DateTime.UtcNow - startUtc > timeout)
            {
                throw new System.TimeoutException($"Failed to wait for '{controller.ServiceName}' to change status to '{desiredStatus}'.");
            }
            await Task.Delay(250, cancellationToken).ConfigureAwait(false);
            controller.Refresh();
        }
    }
}
