using NLog;
using OpenTelemetry.Logs;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using OpenTelemetry.Resources;
using NLog.Config;
using NLog.Extensions.Logging;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.DependencyInjection;
using OpenTelemetry;
using OpenTelemetry.Metrics;
using OpenTelemetry.Trace;
using ZalvoTia.Configuration;

namespace ZalvoTia.Observability;

public class BootstrapHelper : IDisposable
{
    private IOpenTelemetryBuilder? _otelBuilder;

    public ILoggerFactory LoggerFactory { get; }
    
    public IConfiguration Configuration { get; }
    
    public ResourceBuilder ResBuilder { get; }
    
    public LoggingConfiguration LoggingConfiguration { get; }

    public BootstrapHelper(BootstrapOptions options)
    {
        // Service name, namespace and version are fixed into the resource here; later calls only
        // add attributes to this same builder.
        ResBuilder = DorronorResourceBuilder.CreateDefault(
            options.ServiceName,
            options.ServiceNamespace,
            options.ServiceVersion);

        // Built before the logger factory below, which takes this configuration for its NLog
        // provider.
        LoggingConfiguration = CreateDefaultNlogConfiguration(options.NlogFileName);

        // Later sources override earlier ones, so the Dorronor configuration source wins over both
        // JSON files.
        var builder = new ConfigurationBuilder()
            .SetBasePath(options.BaseDirectory ?? AppContext.BaseDirectory)
            .AddJsonFile("appsettings.json", optional: true, reloadOnChange: true)
            .AddJsonFile("appsettings.Development.json", optional: true, reloadOnChange: true)
            .AddDorronorConfiguration();

        Configuration = builder.Build();

        // Needs the built configuration to read the DorronorConfig section; it also adds office and
        // workstation attributes to ResBuilder, so it must run before any provider uses it.
        Configuration.AddDorronorTelemetry(
            options.SentryDsn,
            ResBuilder,
            options.ConfigureSentry);

        LoggerFactory = Microsoft.Extensions.Logging.LoggerFactory.Create(builder => builder
            .AddNLog(LoggingConfiguration)
            .AddSentry(o =>
            {
                // Sentry is already initialised by AddDorronorTelemetry when a DSN is given; this
                // provider only forwards log events and must not initialise the SDK a second time.
                o.InitializeSdk = false;
                o.Dsn = options.SentryDsn;
            })
            .SetMinimumLevel(Microsoft.Extensions.Logging.LogLevel.Information)
        );
        
        // Sets the process-wide propagators, so the last BootstrapHelper created decides them.
        OtelExtensions.AddOtelPropagators();
    }

    /// <summary>
    /// Only the logger factory is disposed; the OpenTelemetry providers belong to the host.
    /// </summary>
    public void Dispose()
    {
        LoggerFactory.Dispose();
    }

    // Default NLog format for Dorronor services:
    // date processid-threadid / level / logger-short-name : mac / hostname / target / message
    private const string DefaultDorronorLogFormat =
        "${date:universalTime=true:format=yyyy.MM.dd HH\\:mm\\:ss.fff} " +
        "${processid}-${threadid}" +
        "/${level:format=FirstCharacter}" +
        "/${logger:shortName=true}" +
        ":${mdlc:item=Mac}/${mdlc:item=Hostname}" +
        "/${mdlc:item=Target}" +
        "/${message}" +
        "${onexception:${newline}${exception:format=tostring}}";

    /// <summary>
    /// Creates the standard Dorronor NLog configuration with debugger, console (colored),
    /// and file targets. All targets share the same log layout format.
    /// </summary>
    private static LoggingConfiguration CreateDefaultNlogConfiguration(string filepath)
    {
        // Each target gets its own rule for every logger, Info through Fatal, so one event goes to
        // all three targets.
        var config = new LoggingConfiguration();

        config.LoggingRules.Add(new LoggingRule("*", NLog.LogLevel.Info, NLog.LogLevel.Fatal,
            new NLog.Targets.DebuggerTarget { Layout = DefaultDorronorLogFormat }));

        config.LoggingRules.Add(new LoggingRule("*", NLog.LogLevel.Info, NLog.LogLevel.Fatal,
            new NLog.Targets.ColoredConsoleTarget { Layout = DefaultDorronorLogFormat }));

        // Archives roll over at about 5 MB and at most four are kept. With KeepFileOpen off the
        // file is reopened on every write.
        config.LoggingRules.Add(new LoggingRule("*", NLog.LogLevel.Info, NLog.LogLevel.Fatal,
            new NLog.Targets.FileTarget("logfile")
            {
                FileName = filepath,
                MaxArchiveFiles = 4,
                ArchiveAboveSize = 5128000,
                Layout = DefaultDorronorLogFormat,
                KeepFileOpen = false
            }));

        return config;
    }
    
    /// <summary>
    /// Adds OpenTelemetry logging and services, and registers the OTLP exporters.
    /// Must be called before <see cref="WithMetrics"/> or <see cref="WithTracing"/>.
    /// </summary>
    /// <param name="builder">The host application builder to attach OpenTelemetry to.</param>
    public BootstrapHelper AddOpenTelemetry(IHostApplicationBuilder builder)
    {
        // The resource must already hold the DorronorConfig attributes, because the logging provider
        // reads it when it is built.
        builder.Logging.AddOtelLogging(ResBuilder);

        // Stored so that WithMetrics and WithTracing can attach to the same builder; they throw if
        // it is still null.
        _otelBuilder = builder.Services.AddOpenTelemetry();

        // Reads endpoints from host configuration and the registry. It only registers exporters
        // when a URL is found.
        builder.AddDorronorOpenTelemetryExporters();

        return this;
    }

    /// <summary>
    /// Configures additional OpenTelemetry metrics sources and behavior for the Dorronor host.
    /// Callers can use this to subscribe to meters published by dependency registration
    /// or other library code that adds their own producers.
    /// </summary>
    public BootstrapHelper WithMetrics(Action<MeterProviderBuilder> action)
    {
        if (_otelBuilder is null)
        {
            throw new InvalidOperationException("OpenTelemetry must be added before configuring metrics.");
        }

        _otelBuilder.WithMetrics(
            metrics =>
            {
                // The shared resource is set before the caller's action, so the caller can still
                // override it.
                metrics.SetResourceBuilder(ResBuilder);
                action(metrics);
            });

        return this;
    }

    /// <summary>
    /// Configures additional OpenTelemetry tracing behavior for the Dorronor host.
    /// Callers can use this to add tracers, processors, or exporter-related settings.
    /// </summary>
    public BootstrapHelper WithTracing(Action<TracerProviderBuilder> action)
    {
        if (_otelBuilder is null)
        {
            throw new InvalidOperationException("OpenTelemetry must be added before configuring tracing.");
        }

        _otelBuilder.WithTracing(
            tracing =>
            {
                // Runs when the tracer provider is configured, before the caller's processors are
                // added.
                ActivityHelper.AddBaggageToTagsCopier();

                tracing
                    .SetResourceBuilder(ResBuilder).AddProcessor(new ActivityBaggageEnricher());
                
                action(tracing);
            });

        return this;
    }
}
