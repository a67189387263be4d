/*
 * Cache-update metrics: gauges of whether office sync is enabled and whether a pass is running,
 * read from the registered ICacheUpdateService each time the metrics pipeline collects.
 */
using System.Diagnostics.Metrics;
using MideRel.Shared.Services;

namespace MideRel.Observability;

public sealed class CacheMetric : IDisposable
{
    public const string MeterName = "MideRel.CacheUpdate";

    private readonly Meter _meter = new(MeterName);

    public CacheMetric(ICacheUpdateService cacheUpdateService)
    {
        _meter.CreateObservableGauge("miderel.cache_update.enabled",
            () => cacheUpdateService.IsEnabled ? 1 : 0,
            description: "1 while cache update is enabled");
        _meter.CreateObservableGauge("miderel.cache_update.running",
            () => cacheUpdateService.IsUpdateRunning ? 1 : 0,
            description: "1 while an office sync pass runs");
    }

    public void Dispose() => _meter.Dispose();
}
