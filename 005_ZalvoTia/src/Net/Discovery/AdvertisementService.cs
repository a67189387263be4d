/*
 * Announces a named service and its advertisements over UDP multicast and answers matching search
 * requests. A MulticastClient does the network I/O, and its DataReceived event feeds the search
 * handler. AnnounceAsync starts a background loop that keeps sending a cached JSON announcement.
 * Both paths share _serializedAnnounce, which is built lazily from Advertisements and rebuilt by
 * AddAdvertisement. ListenAsync must be running before any search can arrive.
 */
using System.Net;
using System.Text.Json;
using Microsoft.Extensions.Logging;
using ZalvoTia.Net.Discovery.Model;

namespace ZalvoTia.Net.Discovery;

public class AdvertisementService
{
    public string ServiceName { get; }
    public static readonly IPEndPoint DefaultEndpoint = new(IPAddress.Parse("239.0.0.151"), 19000);

    private readonly MulticastClient _multicastClient;
    private readonly ILogger<AdvertisementService> _logger;
    private readonly string _protocolVersion;

    public AdvertisementService(string serviceName, ILoggerFactory loggerFactory, string protocolVersion = "2.0")
        : this(serviceName, DefaultEndpoint, loggerFactory, protocolVersion: protocolVersion)
    {
    }

    /// <summary>
    /// Builds its own MulticastClient from the group endpoint and optional binding address, always
    /// passing the fixed value 19000 to it.
    /// </summary>
    public AdvertisementService(string serviceName, IPEndPoint multicastEndpoint, ILoggerFactory loggerFactory, IPAddress? bindingAddress = null,
        string
            protocolVersion = "2.0") : this(serviceName, new MulticastClient(multicastEndpoint, loggerFactory.CreateLogger<MulticastClient>(), bindingAddress, 19000),
        loggerFactory, protocolVersion)
    {
    }

    /// <summary>
    /// Milliseconds between announcements, so 120000 is two minutes; it is read on every loop pass,
    /// so a change applies from the next wait.
    /// </summary>
    public int AnnounceInterval { get; set; } = 120000;

    /// <summary>
    /// Changing this list directly leaves the cached announcement as it is; only AddAdvertisement
    /// clears the cache once it has been built.
    /// </summary>
    public List<Advertisement> Advertisements { get; set; } = new List<Advertisement>();
    /// <summary>
    /// Cached JSON announcement; an empty string means it must be rebuilt before the next send or
    /// reply.
    /// </summary>
    private string _serializedAnnounce = string.Empty;

    public AdvertisementService(string serviceName, MulticastClient client, ILoggerFactory loggerFactory, string protocolVersion = "2.0")
    {
        this.ServiceName = serviceName;
        _multicastClient = client;
        _logger = loggerFactory.CreateLogger<AdvertisementService>();
        _multicastClient.DataReceived += _discoveryClient_DataReceived;
        _logger.LogDebug("Created on {BindingEndpoint} with multicast group {MulticastEndpoint}", client.BindingEndpoint, client.MulticastEndpoint);
        _protocolVersion = protocolVersion;
    }

    public void AddAdvertisement(Advertisement adv)
    {
        Advertisements.Add(adv);
        // Rebuilds at once only when a cache exists; otherwise the next send builds it with the
        // new item anyway.
        if (!string.IsNullOrEmpty(_serializedAnnounce))
        {
            _serializedAnnounce = string.Empty;
            LazySerializeAnnounce();
        }
    }

    public Task AnnounceAsync(CancellationToken ct)
    {
        // The loop runs on the thread pool and its task is discarded, so exceptions thrown inside
        // it never reach the caller.
        _ = Task.Run(async () =>
        {
            _logger.LogInformation("[{MulticastEndpoint}] ANN {ServiceName} provides: {ProvidedServices}",
                _multicastClient.MulticastEndpoint, ServiceName, Advertisements.Select(x => x.ServiceName).ToArray());
            // The do-while sends at least once, even when ct is already cancelled.
            do
            {
                LazySerializeAnnounce();
                _logger.LogDebug("[{_multicastClient.MulticastEndpoint}] ANN {ServiceName} provides: {ProvidedServices}",
                    _multicastClient.MulticastEndpoint, ServiceName, Advertisements.Select(x => x.ServiceName).ToArray());
                _logger.LogDebug("[{MulticastEndpoint}] Sent announcement packet: {SerializedAnnounce}", _multicastClient.MulticastEndpoint, _serializedAnnounce);
                var data = System.Text.Encoding.UTF8.GetBytes(_serializedAnnounce);
                await _multicastClient.SendMulticastAsync(data).ConfigureAwait(false);
                // Blocks a pool thread for up to AnnounceInterval; cancelling signals the wait
                // handle, which ends the wait early and lets the loop condition stop the loop.
                ct.WaitHandle.WaitOne(AnnounceInterval);
            } while (!ct.IsCancellationRequested);
        });

        return Task.CompletedTask;
    }

    public Task ListenAsync(CancellationToken token)
    {
        return _multicastClient.ListenAsync(token);
    }

    /// <summary>
    /// Serializes a snapshot of Advertisements only when the cache is empty, using the
    /// source-generated DiscoveryJsonSerializationContext metadata.
    /// </summary>
    private void LazySerializeAnnounce()
    {
        if (string.IsNullOrEmpty(_serializedAnnounce))
        {
            _serializedAnnounce = JsonSerializer.Serialize(
                new Announcement("")
                {
                    Version = _protocolVersion,
                    Service = this.ServiceName,
                    Advertisements = Advertisements.ToArray(),
                }, DiscoveryJsonSerializationContext.Default.Announcement);
        }
    }

    public event EventHandler<SearchEventArgs>? SearchRequestReceived;

    /// <summary>
    /// Every received packet lands here: unparseable JSON and non-search operations are logged and
    /// dropped, and a search for an advertised service raises the event and gets a unicast reply.
    /// </summary>
    private void _discoveryClient_DataReceived(object sender, DataReceivedEventArgs e)
    {
        // Процессим запрос
        SearchRequest request;
        var rcvMessage = System.Text.Encoding.UTF8.GetString(e.Data);
        try
        {
            request = JsonSerializer.Deserialize<SearchRequest>(rcvMessage, DiscoveryJsonSerializationContext.Default.SearchRequest)!;
        }
        catch (Exception ex)
        {
            _logger.LogDebug(ex, "{RemoteEndpoint} Invalid packet discarded: {Message}", e.RemoteEndpoint, ex.Message);
            return;
        }

        // The operation must equal "SearchRequest" exactly, compared case-sensitively.
        if (request.Operation != "SearchRequest")
        {
            _logger.LogDebug("{RemoteEndpoint} Non search request discarded", e.RemoteEndpoint);
            return;
        }

        _logger.LogInformation("{RemoteEndpoint} Search request received for '{ServiceName}'", e.RemoteEndpoint, request.ServiceName);
        // Matches on exact ServiceName, but the reply carries the whole announcement; with ads A
        // and B, a search for B returns both A and B.
        var acceptedAdv = Advertisements.FirstOrDefault(adv => adv.ServiceName == request.ServiceName);
        if (acceptedAdv != null)
        {
            SearchRequestReceived?.Invoke(this, new SearchEventArgs(e.RemoteEndpoint, request.ServiceName));
            LazySerializeAnnounce();
            _logger.LogDebug("{RemoteEndpoint} Responding to search with packet: {SerializedAnnounce}", e.RemoteEndpoint, _serializedAnnounce);
            var data = System.Text.Encoding.UTF8.GetBytes(_serializedAnnounce);
            // The send is not awaited, so the handler returns before the reply goes out and send
            // errors do not surface here.
            _multicastClient.SendUnicastAsync(e.RemoteEndpoint, data).ConfigureAwait(false);
        }
    }
}
