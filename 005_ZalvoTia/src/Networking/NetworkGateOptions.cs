/*
 * Whether start waits for a usable network, for how many seconds, and which host proves DNS works.
 */
namespace ZalvoTia.Networking;

public class NetworkGateOptions
{
    public bool Enabled { get; set; }

    public int TimeoutSeconds { get; set; } = 30;

    public string? DnsProbeHost { get; set; }
}
