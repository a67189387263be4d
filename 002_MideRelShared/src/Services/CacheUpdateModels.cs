/*
 * Carries a cache-update start request, its success or error outcome, and the enabled and running
 * flags reported when update state changes.
 */
namespace MideRel.Shared.Services;

public sealed record CacheUpdateStartRequest(string DiskName, string Server, string ApiKey);

public sealed record CacheUpdateStartResult(bool Success, string? ErrorMessage)
{
    public static CacheUpdateStartResult Ok() => new(true, null);

    public static CacheUpdateStartResult Fail(string message) => new(false, message);
}

public sealed class CacheUpdateStateChangedEventArgs(bool isEnabled, bool isUpdateRunning) : EventArgs
{
    public bool IsEnabled { get; } = isEnabled;

    public bool IsUpdateRunning { get; } = isUpdateRunning;
}
