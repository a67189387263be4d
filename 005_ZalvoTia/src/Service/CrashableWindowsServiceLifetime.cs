/*
 * When the process runs as a Windows service, replaces the host lifetime with one that can end the
 * process with a nonzero exit code. The service control manager then sees a failure and can apply
 * its restart settings. The same registration adds event log logging, whose source name defaults
 * to the application name if none is configured. Outside a service, nothing is registered.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Hosting.WindowsServices;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.EventLog;
using Microsoft.Extensions.Options;

namespace ZalvoTia.Service;

/// <summary>
/// An extension to .Net Core's WindowsServiceLifetime, which fixes the issue it I fatal error,
/// a crash would cause the SCM to not restart the service due to the non-zero exit code
/// breaking its retry logic (it gives up after 3 consecutive service crashes).
///
/// This extension remedies that by forcibly shutting down the process when being ordered to stop
/// with a non-zero exit code.
/// </summary>
public class CrashableWindowsServiceLifetime : WindowsServiceLifetime
{
    private readonly IHostApplicationLifetime _hostApplicationLifetime;
    private readonly ManualResetEventSlim _shutdownComplete;
    private readonly CancellationTokenRegistration _applicationStoppedRegistration;
    private readonly ILogger<CrashableWindowsServiceLifetime> _logger;

    public CrashableWindowsServiceLifetime(IHostApplicationLifetime hostApplicationLifetime,
        IHostEnvironment environment,
        ILoggerFactory loggerFactory, IOptions<HostOptions> options, IOptions<WindowsServiceLifetimeOptions> serviceOptions)
        : base(environment, hostApplicationLifetime, loggerFactory, options, serviceOptions)
    {
        _hostApplicationLifetime = hostApplicationLifetime;
        // Set once the host has fully stopped; OnStop blocks on it before ending the process.
        _shutdownComplete = new ManualResetEventSlim();
        _applicationStoppedRegistration = hostApplicationLifetime.ApplicationStopped.Register(() =>
        {
            _shutdownComplete.Set();
        });
        _logger = loggerFactory.CreateLogger<CrashableWindowsServiceLifetime>();
    }

    protected override void OnStop()
    {
        // A non-zero Environment.ExitCode set elsewhere in the process is adopted while this
        // lifetime's own code is still 0.
        if (ExitCode == 0 && Environment.ExitCode != 0)
        {
            ExitCode = Environment.ExitCode;
        }

        // Non-zero means exit hard with that code, so the service manager treats the stop as a
        // crash and restarts the service.
        if (ExitCode != 0)
        {
            _logger.LogWarning("Shutting down ungracefully to allow SCM restart us");
            // Starts host shutdown; ApplicationStopped firing later releases the wait below.
            _hostApplicationLifetime.StopApplication();
            // the above is async, so we wait until the application is stopped, otherwise we might kill the process before the handler is done;
            // the wait is bounded at five seconds, after which the process exits anyway.
            _shutdownComplete.Wait(TimeSpan.FromSeconds(5));
            // Environment.Exit does not return, so base.OnStop runs only on the graceful path.
            Environment.Exit(ExitCode);
        }
        else
        {
            _logger.LogInformation("Shutting down gracefully");
        }

        base.OnStop();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            // Released so that a thread still blocked in OnStop's Wait can continue during
            // disposal.
            _shutdownComplete.Set();
            // Unregisters the callback so ApplicationStopped no longer touches this instance.
            _applicationStoppedRegistration.Dispose();
        }
        base.Dispose(disposing);
    }
}

public static class Extensions
{
    /// <summary>
    /// An extension to .Net Core's WindowsServiceLifetime, which fixes the issue it I fatal error,
    /// a crash would cause the SCM to not restart the service due to the non-zero exit code
    /// breaking its retry logic (it gives up after 3 consecutive service crashes).
    ///
    /// This extension remedies that by forcibly shutting down the process when being ordered to stop
    /// with a non-zero exit code.
    /// </summary>
    public static IServiceCollection AddDorronorWindowsService(
        this IServiceCollection services,
        Action<WindowsServiceLifetimeOptions> configure)
    {
        ArgumentNullException.ThrowIfNull(services);

        // Outside the service manager, services are returned unchanged and the default lifetime
        // stays in place.
        if (WindowsServiceHelpers.IsWindowsService())
        {
            services.AddCrashableWindowsServiceLifetime(configure);
        }

        return services;
    }

    /// <summary>
    /// Configures the application to use .Net Core's WindowsServiceLifetime, with the inclusion
    /// of the fix to properly exit the process when being ordered to stop with a non-zero exit code.
    /// </summary>
    private static IServiceCollection AddCrashableWindowsServiceLifetime(
        this IServiceCollection services,
        Action<WindowsServiceLifetimeOptions> configure)
    {
        services.AddLogging(logging =>
        {
            // I'm worried about duplicating Windows Event Log entries since this is also done in the Host.CreateDefaultBuilder on WindowsServices, but
            // it only seems to add it where both a ConsoleLifetime & WindowsServiceLifetime are active.
            logging.AddEventLog();
        });
        // Resolving IHostLifetime returns the last registration, so this one takes precedence over
        // the default lifetime.
        services.AddSingleton<IHostLifetime, CrashableWindowsServiceLifetime>();
        // Supplies the application name as the event log source when none is configured.
        services.AddSingleton<IConfigureOptions<EventLogSettings>, EventLogSettingsSetup>();
        // Applies the caller's settings to WindowsServiceLifetimeOptions.
        services.Configure(configure);
        return services;
    }

    /// <summary>
    /// Copied from .Net Core's WindowsServiceLifetime
    /// </summary>
    private sealed class EventLogSettingsSetup : IConfigureOptions<EventLogSettings>
    {
        private readonly string _applicationName;

        public EventLogSettingsSetup(IHostEnvironment environment)
        {
            _applicationName = environment.ApplicationName;
        }

        public void Configure(EventLogSettings settings)
        {
            // An explicitly configured source name is kept.
            if (string.IsNullOrEmpty(settings.SourceName))
            {
                settings.SourceName = _applicationName;
            }
        }
    }
}
