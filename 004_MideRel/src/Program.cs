/*
 * Builds and runs the Windows-service host. A bootstrap helper first sets up configuration, NLog
 * logging and telemetry from fixed options. A slim ASP.NET Core builder then layers JSON settings
 * on top, registers the sync, settings, discovery and self-update services as singletons, and
 * serves gRPC over HTTP/2 on a fixed port. CacheUpdateService is registered once and exposed both
 * as its interface and as a hosted service, so gRPC callers and the host share one instance and
 * its state. app.Run blocks until the service stops.
 */
using System.ServiceProcess;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Server.Kestrel.Core;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

using NLog.Extensions.Logging;
using Sentry;
using MideRel.Observability;
using MideRel.Services;
using MideRel.Shared.Configuration;
using MideRel.Shared.Services;
using ZalvoTia.Net;
using ZalvoTia.Net.Discovery;
using ZalvoTia.Net.DorronorServer;
using ZalvoTia.Net.WorkstationBootServer;
using ZalvoTia.Observability;
using ZalvoTia.Update;
using ZalvoTia.gRPC.Service;
using ApiClient = ZalvoTia.Net.WorkstationBootServer.ApiClient;

namespace MideRel;

public class Program
{
    /// <summary>
    /// Kestrel binds this port and ServiceApp advertises it, so the two must stay equal for
    /// workstations to reach the service.
    /// </summary>
    public const int GrpcPort = 6480;

    private static async Task Main(string[] args)
    {
        // The version falls back to "unknown" when the assembly has none, and the same string
        // feeds the startup log and the self-update version provider.
        var options = new BootstrapOptions
        {
            SentryDsn = "https://00000000000000000000000000000000@sentry.example/0",
            ServiceName = "MideRelService",
            ServiceNamespace = "DORRONOR",
            ServiceVersion = typeof(Program).Assembly.GetName().Version?.ToString() ?? "unknown",
            NlogFileName = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                "talriren", "logs", "diskless-cache-service.log"),
            ConfigureSentry = sentryOptions => { sentryOptions.DisableWinUiUnhandledExceptionIntegration(); },
        };

        var bootstrap = new BootstrapHelper(options);
        // Logs through the bootstrap factory because the host's NLog provider does not exist yet.
        bootstrap.LoggerFactory.CreateLogger<Program>()
            .LogInformation("Starting MideRel Service version: {Version}", options.ServiceVersion);

        WebApplicationBuilder builder = WebApplication.CreateSlimBuilder();

        builder.Host.UseWindowsService(o => { o.ServiceName = options.ServiceName; });

        // The bootstrap configuration goes in first, so the optional, reload-on-change JSON files
        // override it, and the environment-specific file overrides the base file.
        builder.Configuration.AddConfiguration(bootstrap.Configuration);
        builder.Configuration
            .AddJsonFile("appsettings.json", true, true)
            .AddJsonFile($"appsettings.{builder.Environment.EnvironmentName}.json", true, true);

        // Default providers are removed so log output goes only to NLog with the bootstrap
        // configuration.
        builder.Logging.ClearProviders().AddNLog(bootstrap.LoggingConfiguration);

        builder.ConfigureOpenTelemetry(bootstrap);

        builder.Services.AddSingleton(options);
        builder.Services.AddSingleton<ZalvoTia.Net.DorronorServer.ApiClient>();
        builder.Services.AddSingleton<ApiClient>();
        builder.Services.AddSingleton<SettingsStorage>();
        builder.Services.AddSingleton<SettingsResolver>();
        builder.Services.AddSingleton<OfficeSyncService>();
        builder.Services.AddSingleton<CacheUpdateService>();
        // The factory resolves the concrete singleton instead of registering
        // AddSingleton<Interface, Class>, which would create a second instance with separate
        // flags.
        builder.Services.AddSingleton<ICacheUpdateService>(sp =>
            sp.GetRequiredService<CacheUpdateService>());
        // The host calls StartAsync and StopAsync on this same shared instance.
        builder.Services.AddSingleton<IHostedService>(sp =>
            sp.GetRequiredService<CacheUpdateService>());
        builder.Services.AddSingleton<CacheMetric>();
        // The name given here matches the advertisement ServiceApp adds, and it listens on all
        // IPv4 interfaces.
        builder.Services.AddSingleton(s => new AdvertisementService(GrpcServices.DisklessUpdater,
            AdvertisementService.DefaultEndpoint, s.GetRequiredService<ILoggerFactory>(), System.Net.IPAddress.Any, "2.0"));
        builder.Services.AddInstallerUpdates(builder.Configuration, o =>
        {
            o.DefaultStateDirectory = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                "Talriren", "DorronorDisklessUpdater");
            // Self-update compares against the assembly version captured above.
            o.CurrentVersionProvider = _ => options.ServiceVersion;
        });
        builder.Services.AddHostedService<SelfUpdateService>();
        builder.Services.AddHostedService<ServiceApp>();
        // CacheUpdateService later overwrites ApiKey and Endpoint on the bound
        // WorkstationBootApiClient options at runtime.
        builder.Services.Configure<AppOptions>(builder.Configuration.GetSection(AppOptions.SectionName));
        builder.Services.Configure<WorkstationBootApiClientOptions>(builder.Configuration.GetSection(WorkstationBootApiClientOptions.SectionName));

        builder.Services.AddHttpClient();

        builder.Services.AddGrpc();
        builder.WebHost.ConfigureKestrel(o =>
        {
            // Only HTTP/2 is enabled, because gRPC needs it; the port is open on every interface.
            o.ListenAnyIP(GrpcPort, lo => { lo.Protocols = HttpProtocols.Http2; });
        });

        WebApplication app = builder.Build();

        app.MapGrpcService<GrpcDisklessUpdaterService>();
        app.Run();
    }
}
