/*
 * Finds named services by multicasting a SearchRequest for each expected name and handling
 * Announcement packets that arrive on two MulticastClients: a listener on the group port and a
 * discovery client on an OS-chosen port that sends the searches. Both clients feed one handler,
 * which decodes UTF-8 JSON, keeps announcements whose Version meets the minimum, and raises
 * ServiceDiscovered for each advertisement whose ServiceName is expected. Adding and looking up
 * expected names is done under a lock.
 */
using Microsoft.Extensions.Logging;
using ZalvoTia.Net.Discovery.Model;
using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;

namespace ZalvoTia.Net.Discovery;

public class ServiceDiscovery
{
    private readonly ILogger<ServiceDiscovery> _logger;
    private readonly MulticastClient _discoveryClient;
    private readonly MulticastClient _announcementListenerClient;
    private readonly Version _minVersion;

    public virtual event EventHandler<ServiceDiscoveredEventArgs>? ServiceDiscovered;

    /// <summary>
    /// Names only grow: DiscoverAsync adds them and nothing here removes them, so a later search
    /// also repeats earlier names.
    /// </summary>
    public HashSet<string> ExpectedServices { get; } = new();

    public ServiceDiscovery(IPEndPoint multicastEndpoint, ILoggerFactory loggerFactory, string minVersion = "")
        : this(multicastEndpoint, IPAddress.Loopback, loggerFactory, minVersion)
    {

    }

    public ServiceDiscovery(IPEndPoint multicastEndpoint, IPAddress listenAddress, ILoggerFactory loggerFactory, string minVersion = "")
        : this(new MulticastClient(multicastEndpoint, loggerFactory.CreateLogger<MulticastClient>(), listenAddress), loggerFactory, minVersion)
    {

    }

    public ServiceDiscovery(MulticastClient multicastClient, ILoggerFactory loggerFactory, string minVersion = "")
    {
        _logger = loggerFactory.CreateLogger<ServiceDiscovery>();
        // Port 0 gives the discovery client its own OS-chosen port on the same address, so it does
        // not bind the listener's group port a second time.
        _discoveryClient = new MulticastClient(multicastClient.MulticastEndpoint, loggerFactory.CreateLogger<MulticastClient>(), multicastClient.BindingEndpoint.Address, bindingPort: 0);
        _discoveryClient.DataReceived += MulticastClient_DataReceived;
        _announcementListenerClient = multicastClient;
        _announcementListenerClient.DataReceived += MulticastClient_DataReceived;
        // An empty string means no minimum (0.0); any other value must parse as a Version, or the
        // constructor throws.
        _minVersion = minVersion == string.Empty ? new Version(0, 0) : Version.Parse(minVersion!);
    }

    public static ServiceDiscovery CreateGlobal(ILoggerFactory loggerFactory, string minVersion = "2.0")
    {
        return new ServiceDiscovery(AdvertisementService.DefaultEndpoint, IPAddress.Any, loggerFactory, minVersion);
    }

    public static ServiceDiscovery CreateLocal(ILoggerFactory loggerFactory, string minVersion = "2.0")
    {
        return new ServiceDiscovery(AdvertisementService.DefaultEndpoint, loggerFactory, minVersion);
    }

    private void MulticastClient_DataReceived(object? sender, DataReceivedEventArgs e)
    {
        var json = Encoding.UTF8.GetString(e.Data);

        Announcement announcement;
        Version version;

        try
        {
            announcement = JsonSerializer.Deserialize(json, DiscoveryJsonSerializationContext.Default.Announcement)!;
        }
        catch (Exception ex)
        {
            _logger.LogDebug(ex, "Invalid packet discarded: {Message}", ex.Message);
            return;
        }

        // A SearchRequest heard on the group deserializes with Operation "SearchRequest" and is
        // dropped here, as is JSON with no Operation.
        if (announcement?.Operation != "Announcement")
        {
            _logger.LogDebug("Not announcement packet discarded");
            return;
        }

        // A missing or unparsable version counts as 0.0.
        if (string.IsNullOrEmpty(announcement.Version) || !Version.TryParse(announcement.Version, out version!))
        {
            version = new Version(0, 0);
        }

        // Example: with a minimum of 2.0, a packet version of "1.5" makes CompareTo return 1 and
        // the packet is dropped, while "2.0" or "2.1" pass.
        if (_minVersion.CompareTo(version) > 0)
        {
            _logger.LogDebug("Previous version packet discarded. Want {MinVersion} but got {TheirVersion}", _minVersion, version);
            return;
        }

        foreach (var adv in announcement.Advertisements)
        {
            bool expected;
            // Another DiscoverAsync call may add names while this runs on a receive thread.
            lock (ExpectedServices)
            {
                expected = ExpectedServices.Contains(adv.ServiceName);
            }

            if (expected)
            {
                // An advertisement without its own Address takes the IP that the datagram came
                // from.
                adv.UpdateEndpoint(e.RemoteEndpoint.Address.ToString());
                _logger.LogDebug("Discovered {Service}/{ServiceName} service at '{Endpoint}' endpoint", announcement.Service, adv.ServiceName, adv.Endpoint);
                // Raised from the listen loop once per matching advertisement in each packet, with
                // no removal of repeated announcements.
                ServiceDiscovered?.Invoke(this, new ServiceDiscoveredEventArgs(adv, announcement.Service!, announcement.SessionId!));
            }
        }
    }

    public Task DiscoverAsync(string[] serviceName, CancellationToken ct)
    {
        lock (ExpectedServices)
        {
            foreach (var name in serviceName)
            {
                ExpectedServices.Add(name);
            }
        }

        return DiscoverAsync(ct);
    }

    public Task DiscoverAsync(CancellationToken ct)
    {
        _logger.LogInformation("Started {ExpectedServices} service discovery", ExpectedServices.ToArray());
        // ListenAsync binds and joins before it returns, so the searches below go out from an
        // already bound socket and do not bind again.
        var listenTask = _discoveryClient.ListenAsync(ct);

        if (_announcementListenerClient != null)
        {
            _announcementListenerClient.ListenAsync(ct);
        }

        foreach (var name in ExpectedServices)
        {
            var req = new SearchRequest(name);

            var json = JsonSerializer.Serialize(req, DiscoveryJsonSerializationContext.Default.SearchRequest);
            var data = Encoding.UTF8.GetBytes(json);
            // Each send is started without being awaited, and the returned task follows only the
            // discovery client's listen loop.
            _discoveryClient.SendMulticastAsync(data);
        }

        return listenTask;
    }
}
