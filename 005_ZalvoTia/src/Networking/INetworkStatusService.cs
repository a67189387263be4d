/*
 * Waits until the machine has a usable network, optionally proven by resolving a DNS host.
 */
namespace ZalvoTia.Networking;

public interface INetworkStatusService
{
    Task<bool> WaitForUsableNetworkAsync(TimeSpan timeout, string? dnsProbeHost, CancellationToken cancellationToken);
}
