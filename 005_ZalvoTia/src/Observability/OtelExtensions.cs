/*
 * Sets up process-wide trace and baggage propagation, OpenTelemetry logging, and OTLP exporters
 * for logs, metrics and traces. Each signal's endpoint is looked up separately: on Windows from a
 * value under the local-machine registry, elsewhere from a configuration key. When that is empty,
 * it falls back to the general OTEL_EXPORTER_OTLP_ENDPOINT setting. A signal whose endpoint stays
 * empty gets no exporter. AddDorronorOpenTelemetryExporters only registers configuration
 * callbacks, which the OpenTelemetry providers apply when they are built.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Microsoft.Win32;
using OpenTelemetry;
using OpenTelemetry.Context.Propagation;
using OpenTelemetry.Exporter;
using OpenTelemetry.Logs;
using OpenTelemetry.Metrics;
using OpenTelemetry.Resources;
using OpenTelemetry.Trace;
using System.Diagnostics;

namespace ZalvoTia.Observability;

public static class OtelExtensions
{
    public static void AddOtelPropagators()
    {
        // Trace context and baggage headers are handled together, so one extract or inject call
        // carries both.
        var composite = new CompositeTextMapPropagator([
            new TraceContextPropagator(),
            new BaggagePropagator()
        ]);

        Sdk.SetDefaultTextMapPropagator(composite);
        // Setting both the SDK default and the runtime's current propagator keeps OpenTelemetry
        // instrumentation and System.Diagnostics-based instrumentation on the same header format.
        DistributedContextPropagator.Current = new OTelBridgePropagator(composite);
    }

    /// <summary> Adds and configures OpenTelemetry logging in the desired format </summary>
    /// <param name="builder"> The logger to which we'll add OpenTelemetry </param>
    /// <param name="resBuilder"> OpenTelemetry runtime properties are tracked here </param>
    public static ILoggingBuilder AddOtelLogging(this ILoggingBuilder builder, ResourceBuilder resBuilder)
    {
        builder.AddOpenTelemetry(logging =>
        {
            // Keeps the rendered message text and any active logging scopes on each exported log
            // record, and stamps records with the shared resource.
            logging.IncludeFormattedMessage = true;
            logging.IncludeScopes = true;
            logging.SetResourceBuilder(resBuilder);
        });

        return builder;
    }

    public static IHostApplicationBuilder AddDorronorOpenTelemetryExporters(this IHostApplicationBuilder builder)
    {
        var configBaseKey = Path.Combine("SOFTWARE", "Talriren");
        var otelUrl = builder.Configuration["OTEL_EXPORTER_OTLP_ENDPOINT"];

        // The registry is consulted only when configuration gives no general endpoint, and only on
        // Windows.
        if (string.IsNullOrWhiteSpace(otelUrl) && OperatingSystem.IsWindows())
        {
            otelUrl = GetValueFromLocalMachine(configBaseKey, "TelemetryReportHost");
            
            if (string.IsNullOrWhiteSpace(otelUrl) == false)
            {   
                // Writes the registry value back into the configuration, so later readers of that
                // key see the same endpoint.
                builder.Configuration["OTEL_EXPORTER_OTLP_ENDPOINT"] = otelUrl;
            }
        }

        string? loggingUrl;
        if (OperatingSystem.IsWindows())
        {
            loggingUrl = GetValueFromLocalMachine(configBaseKey, "LogsReportHost");
        }
        else
        {
            loggingUrl = builder.Configuration["OTEL_EXPORTER_LOG_REPORTS_HOST"];
        }

        if (string.IsNullOrEmpty(loggingUrl))
        {
            loggingUrl = otelUrl;
        }

        if (!string.IsNullOrEmpty(loggingUrl))
        {
            // The lambda runs when the logger options are resolved, using loggingUrl as it stands
            // at the end of this method.
            builder.Services.Configure<OpenTelemetryLoggerOptions>(logging =>
            {
                logging.AddOtlpExporter(conf => {
                    conf.Endpoint = new Uri(loggingUrl + "/v1/logs");
                    conf.Protocol = OtlpExportProtocol.HttpProtobuf;
                    conf.Headers = "X-API-Key=<OTLP_API_KEY>";
                });
            });
        }
        string? metricsUrl;
        if (OperatingSystem.IsWindows())
        {
            metricsUrl = GetValueFromLocalMachine(configBaseKey, "MetricsReportHost");
        }
        else
        {
            metricsUrl = builder.Configuration["OTEL_EXPORTER_METRICS_REPORTS_HOST"];
        }

        if (string.IsNullOrEmpty(metricsUrl))
        {
            metricsUrl = otelUrl;
        }

        if (!string.IsNullOrEmpty(metricsUrl))
        {
            builder.Services.ConfigureOpenTelemetryMeterProvider(metrics =>
            {
                metrics.AddOtlpExporter(conf => {
                    conf.Endpoint = new Uri(metricsUrl + "/v1/metrics");
                    conf.Protocol = OtlpExportProtocol.HttpProtobuf;
                    conf.Headers = "X-API-Key=<OTLP_API_KEY>";
                });
            });
        }

        string? tracesUrl;
        if (OperatingSystem.IsWindows())
        {
            tracesUrl = GetValueFromLocalMachine(configBaseKey, "TracesReportHost");
        }
        else
        {
            tracesUrl = builder.Configuration["OTEL_EXPORTER_TRACES_REPORTS_HOST"];
        }

        if (string.IsNullOrEmpty(tracesUrl))
        {
            tracesUrl = otelUrl;
        }
        
        if (string.IsNullOrEmpty(tracesUrl) == false)
        {
            builder.Services.ConfigureOpenTelemetryTracerProvider(tracing =>
            {
                tracing.AddOtlpExporter(conf  => {
                    conf.Endpoint = new Uri(tracesUrl + "/v1/traces");
                    conf.Protocol = OtlpExportProtocol.HttpProtobuf;
                    conf.Headers  = "X-API-Key=<OTLP_API_KEY>";
                });
            });
        }
        
        return builder;
    }

    [System.Runtime.Versioning.SupportedOSPlatform("windows")]
    public static string? GetValueFromLocalMachine(string subKeyName, string valueName)
    {
        // A missing subkey, a read failure and an absent value all give an empty string. A value
        // that is present but not a string gives null, and callers treat both as unset.
        var hostName = string.Empty;
        using var key =  Registry.LocalMachine.OpenSubKey(subKeyName);
        
        if (key == null)
        {
            return hostName;
        }
        
        try
        {
            hostName = key.GetValue(valueName, string.Empty) as string;
        }
        catch (Exception)
        {
            return hostName;
        }

        return hostName;
    }
}
