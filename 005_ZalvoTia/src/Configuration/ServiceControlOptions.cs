/*
 * Carries the service-monitor interval and service wait timeout in seconds, defaulting to 30 and
 * 5.
 */
namespace ZalvoTia.Configuration;

public class ServiceControlOptions
{
    public const string SectionName = "ServiceControl";

    public int MonitorIntervalSeconds { get; set; } = 30;
    public int WaitForServiceTimeoutSeconds { get; set; } = 5;
}
