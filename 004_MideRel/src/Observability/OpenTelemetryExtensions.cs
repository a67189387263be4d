/*
 * Joins the host to the bootstrap's OpenTelemetry setup: logs, the OTLP exporters it finds in
 * configuration, and metrics that include the cache-update gauges of the registered CacheMetric.
 */
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using OpenTelemetry.Metrics;
using ZalvoTia.Observability;

namespace MideRel.Observability;

public static class OpenTelemetryExtensions
{
    public static WebApplicationBuilder ConfigureOpenTelemetry(this WebApplicationBuilder builder, BootstrapHelper bootstrap)
    {
        bootstrap.AddOpenTelemetry(builder)
            .WithMetrics(metrics => metrics
                .AddMeter(CacheMetric.MeterName)
                // Resolving it here creates the singleton's gauges when the meter provider starts.
                .AddInstrumentation(sp => sp.GetRequiredService<CacheMetric>()));
        return builder;
    }
}
