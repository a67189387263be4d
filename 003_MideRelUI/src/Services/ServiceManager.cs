/*
 * Wraps the Windows service control manager for the one service named by ServiceName. Each member
 * looks the service up afresh through TryGetService, disposes the controller when done and reports
 * the outcome as a bool instead of throwing. Starting and stopping also switch the service's start
 * type, so a started service is set to start automatically and a stopped one to start on demand.
 */
using System.Diagnostics.CodeAnalysis;
using System.ServiceProcess;
using Microsoft.Extensions.Logging;
using ZalvoTia.Service;

namespace MideRel.UI.Services;

public class ServiceManager
{
    private const string ServiceName = "MideRel";
    private readonly ILogger<ServiceManager> _logger;

    public ServiceManager(ILogger<ServiceManager> logger)
    {
        _logger = logger;
    }

    public bool IsRunning
    {
        get
        {
            if (!TryGetService(out var service))
            {
                return false;
            }

            using (service)
            {
                // Refresh discards cached status so the check reflects the service's current
                // state.
                service.Refresh();
                return service.Status == ServiceControllerStatus.Running;
            }
        }
    }

    public bool IsScheduledToRun
    {
        get
        {
            if (!TryGetService(out var service))
            {
                return false;
            }

            using (service)
            {
                // Only Automatic counts; Manual and Disabled return false.
                return service.StartType == ServiceStartMode.Automatic;
            }
        }
    }

    public bool StartService()
    {
        if (!TryGetService(out var service))
        {
            return false;
        }

        using (service)
        {
            service.Refresh();
            if (service.Status == ServiceControllerStatus.Running)
            {
                _logger.LogInformation("Service {ServiceName} is already running", ServiceName);
                // An already running service counts as success, and its start type is left
                // unchanged.
                return true;
            }

            try
            {
                // Start only sends the request and does not wait for Running; if it or the start
                // type update throws, the method returns false.
                service.Start();
                _logger.LogInformation("Service {ServiceName} started", ServiceName);
                ZalvoTia.Service.ServiceManager.UpdateServiceStartType(ServiceName, ServiceBootFlag.AutoStart);
                return true;
            }
            catch (Exception ex)
            {
                _logger.LogWarning(ex, "Failed to start service {ServiceName}: {Message}", ServiceName, ex.Message);
                return false;
            }
        }
    }

    public bool StopService()
    {
        if (!TryGetService(out var service))
        {
            return false;
        }

        using (service)
        {
            service.Refresh();
            if (service.Status == ServiceControllerStatus.Stopped)
            {
                _logger.LogInformation("Service {ServiceName} is already stopped", ServiceName);
                return true;
            }

            try
            {
                service.Stop();
                // This waits at most 30 seconds. A timeout throws, so the method returns false and
                // the start type is not switched to on demand.
                service.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromSeconds(30));
                _logger.LogInformation("Service {ServiceName} stopped", ServiceName);
                ZalvoTia.Service.ServiceManager.UpdateServiceStartType(ServiceName, ServiceBootFlag.DemandStart);
                return true;
            }
            catch (Exception ex)
            {
                _logger.LogWarning(ex, "Failed to stop service {ServiceName}: {Message}", ServiceName, ex.Message);
                return false;
            }
        }
    }

    private bool TryGetService([NotNullWhen(true)] out ServiceController? service)
    {
        // Scans all installed services and matches the name without regard to case; if the service
        // is missing, every caller returns false.
        service = ServiceController.GetServices().FirstOrDefault(s =>
            s.ServiceName.Equals(ServiceName, StringComparison.InvariantCultureIgnoreCase));

        if (service is null)
        {
            _logger.LogInformation("Service {ServiceName} was not found", ServiceName);
            return false;
        }

        return true;
    }
}
