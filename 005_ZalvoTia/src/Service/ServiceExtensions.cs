/*
 * When the process runs as a Windows service, replaces the host lifetime with one that can end the
 * process with a nonzero exit code. The service control manager then sees a failure and can apply
 * its restart settings. The same registration adds event log logging, whose source name defaults
 * to the application name if none is configured. Outside a service, nothing is registered.
 */
using System;
using System.ServiceProcess;
using System.Threading;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Hosting.WindowsServices;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.EventLog;
using Microsoft.Extensions.Options;

namespace ZalvoTia.Service
{
    public class CrashableWindowsServiceLifetime : WindowsServiceLifetime
    {
        private readonly IHostApplicationLifetime _hostApplicationLifetime;
        private readonly ManualResetEventSlim _shutdownComplete;
        private readonly CancellationTokenRegistration _applicationStoppedRegistration;
        private readonly ILogger<CrashableWindowsServiceLifetime> _logger;

        public CrashableWindowsServiceLifetime(
            IHostApplicationLifetime hostApplicationLifetime,
            IHostEnvironment environment,
            ILoggerFactory loggerFactory,
            IOptions<HostOptions> options)
            : base(environment, hostApplicationLifetime, loggerFactory, options)
        {
            _hostApplicationLifetime = hostApplicationLifetime;
            _shutdownComplete = new ManualResetEventSlim();
            // Signals the event once the host has finished stopping, which lets OnStop wait for
            // shutdown before exiting.
            _applicationStoppedRegistration = hostApplicationLifetime.ApplicationStopped.Register(() => _shutdownComplete.Set());
            _logger = loggerFactory.CreateLogger<CrashableWindowsServiceLifetime>();
        }

        protected override void OnStop()
        {
            // Takes a process exit code set elsewhere when the lifetime's own code is still zero;
            // for example, Environment.ExitCode = 1 makes ExitCode 1 and takes the failing path.
            if (ExitCode == 0 && Environment.ExitCode != 0)
            {
                ExitCode = Environment.ExitCode;
            }

            if (ExitCode != 0)
            {
                _logger.LogWarning("Shutting down ungracefully to allow SCM restart us");
                // Starts host shutdown, then waits at most five seconds for ApplicationStopped
                // before exiting anyway. Environment.Exit does not return, so base.OnStop is not
                // reached on this path.
                _hostApplicationLifetime.StopApplication();
                _shutdownComplete.Wait(TimeSpan.FromSeconds(5));
                Environment.Exit(ExitCode);
            }

            _logger.LogInformation("Shutting down gracefully");
            base.OnStop();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Releases any thread still waiting in OnStop before the registration and base
                // lifetime are disposed.
                _shutdownComplete.Set();
                _applicationStoppedRegistration.Dispose();
            }

            base.Dispose(disposing);
        }
    }

    public static class Extensions
    {
        public static IServiceCollection AddDorronorWindowsService(
            this IServiceCollection services,
            Action<WindowsServiceLifetimeOptions> configure)
        {
            ArgumentNullException.ThrowIfNull(services);

            // Outside a service nothing is added, so console runs keep the default lifetime; the
            // collection is returned for chaining.
            if (WindowsServiceHelpers.IsWindowsService())
            {
                AddCrashableWindowsServiceLifetime(services, configure);
            }

            return services;
        }

        private static void AddCrashableWindowsServiceLifetime(
            IServiceCollection services,
            Action<WindowsServiceLifetimeOptions> configure)
        {
            services.AddLogging(logging => logging.AddEventLog());

            // Registered as IHostLifetime, so the host uses this class in place of the default
            // lifetime.
            services.AddSingleton<IHostLifetime, CrashableWindowsServiceLifetime>();
            services.AddSingleton<IConfigureOptions<EventLogSettings>, EventLogSettingsSetup>();
            services.Configure(configure);
        }

        private sealed class EventLogSettingsSetup : IConfigureOptions<EventLogSettings>
        {
            private readonly string _applicationName;

            public EventLogSettingsSetup(IHostEnvironment environment)
            {
                _applicationName = environment.ApplicationName;
            }

            public void Configure(EventLogSettings settings)
            {
                // Leaves a source name from configuration untouched and only fills an empty one
                // with the application name.
                if (string.IsNullOrEmpty(settings.SourceName))
                {
                    settings.SourceName = _applicationName;
                }
            }
        }
    }
}
