/*
 * Waits for a usable network by polling until a timeout runs out. WaitForUsableNetworkAsync loops,
 * calling IsUsableAsync about once per poll interval, and gives it the time left so that a DNS
 * probe cannot run past the overall deadline. IsUsableAsync sets flags on a NetworkWaitHistory
 * that the loop owns, recording why each check failed. The loop then uses that history in its
 * warning logs. Cancellation surfaces as an exception from the delay or the DNS call rather than
 * as a false result.
 */
using System.Diagnostics;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using Microsoft.Extensions.Logging;

namespace ZalvoTia.Networking;

/// <summary>
/// Polls the network interfaces until one that is up has an IPv4 address outside the APIPA range
/// and, when a probe host is given, that host resolves.
/// </summary>
public class NetworkStatusService : INetworkStatusService
{
    private static readonly TimeSpan PollInterval = TimeSpan.FromSeconds(1);

    private readonly ILogger<NetworkStatusService> _logger;

    public NetworkStatusService(ILogger<NetworkStatusService> logger)
    {
        _logger = logger;
    }

    public async Task<bool> WaitForUsableNetworkAsync(TimeSpan timeout, string? dnsProbeHost, CancellationToken cancellationToken)
    {
        // A new history is made for each call, so failures from an earlier wait never show up in
        // this one's log.
        var history = new NetworkWaitHistory();
        var elapsed = Stopwatch.StartNew();
        while (true)
        {
            var remaining = timeout - elapsed.Elapsed;
            if (await IsUsableAsync(history, dnsProbeHost, remaining, cancellationToken))
            {
                if (history.HadBadToGoodTransition)
                {
                    _logger.LogWarning("Network became usable after {ElapsedSeconds:F1}s of waiting ({History})",
                        elapsed.Elapsed.TotalSeconds, history);
                }

                return true;
            }

            // This is recomputed after the check, because a DNS lookup may have used up some of
            // the time.
            remaining = timeout - elapsed.Elapsed;
            if (remaining <= TimeSpan.Zero)
            {
                _logger.LogWarning("No usable network within {TimeoutSeconds}s ({History})", timeout.TotalSeconds, history);
                return false;
            }

            // The last sleep is cut to what is left. For example, with 0.4 s remaining it waits
            // 0.4 s, then makes one more check before returning false.
            await Task.Delay(remaining < PollInterval ? remaining : PollInterval, cancellationToken);
        }
    }

    private async Task<bool> IsUsableAsync(NetworkWaitHistory history, string? dnsProbeHost, TimeSpan remaining,
        CancellationToken cancellationToken)
    {
        // Only IPv4 counts, so a host that has nothing but IPv6 addresses is treated as having no
        // network.
        var addresses = NetworkInterface.GetAllNetworkInterfaces()
            .Where(n => n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback)
            .SelectMany(n => n.GetIPProperties().UnicastAddresses)
            .Select(a => a.Address)
            .Where(a => a.AddressFamily == AddressFamily.InterNetwork)
            .ToList();
        if (addresses.Count == 0)
        {
            history.HadNoNetwork = true;
            return false;
        }

        // 169.254.0.0/16 is what a machine gives itself when no DHCP server answered.
        if (addresses.All(a => a.GetAddressBytes() is [169, 254, ..]))
        {
            history.HadApipaNetwork = true;
            return false;
        }

        if (string.IsNullOrEmpty(dnsProbeHost))
        {
            return true;
        }

        try
        {
            // With no time left, WaitAsync gets zero and throws TimeoutException unless the lookup
            // has already finished, and the catch below handles that.
            var resolved = await Dns.GetHostAddressesAsync(dnsProbeHost, cancellationToken)
                .WaitAsync(remaining > TimeSpan.Zero ? remaining : TimeSpan.Zero, cancellationToken);
            // An empty result is not treated as an error but falls through to the same failure
            // flag.
            if (resolved.Length > 0)
            {
                return true;
            }
        }
        catch (Exception e) when (e is SocketException or TimeoutException)
        {
            // Other exceptions, including cancellation, are not caught and propagate to the
            // caller.
            _logger.LogDebug("DNS probe of {DnsProbeHost} failed: {Message}", dnsProbeHost, e.Message);
        }

        history.HadNetworkWithoutDns = true;
        return false;
    }
}
