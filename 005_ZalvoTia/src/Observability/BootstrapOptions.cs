/*
 * Carries the service identity, NLog file path, Sentry settings and settings base directory that
 * the BootstrapHelper constructor reads.
 */
namespace ZalvoTia.Observability;

public class BootstrapOptions
{
    public string ServiceName { get; set; } = string.Empty;
    
    public string ServiceNamespace { get; set; } = string.Empty;
    
    public string ServiceVersion { get; set; } = string.Empty;
    
    public string NlogFileName { get; set; } = string.Empty;
    
    public string? SentryDsn { get; set; }
    
    public Action<Sentry.SentryOptions>? ConfigureSentry { get; set; }
    
    /// <summary>
    /// Null means AppContext.BaseDirectory is used.
    /// </summary>
    public string? BaseDirectory { get; set; }
}
