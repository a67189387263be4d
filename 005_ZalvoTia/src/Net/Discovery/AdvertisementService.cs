/*
 * Announces a named service and its advertisements over UDP multicast and answers matching search
 * requests. A MulticastClient does the network I/O, and its DataReceived event feeds the search
 * handler. AnnounceAsync starts a background loop that keeps sending a cached JSON announcement.
 * Both paths share _serializedAnnounce, which is built lazily from Advertisements and rebuilt by
 * AddAdvertisement. ListenAsync must be running before any search can arrive.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using ZalvoTia.Net.Discovery.Model;

namespace ZalvoTia.Net.Discovery
{

    /// <summary>
    ///  An service implementing the advertisement protocol for discoverable applications
    /// </summary>
    public class AdvertisementService
    {

        /// <summary>
        /// Multicast group and port used when no other endpoint is given.
        /// </summary>
        public static readonly IPEndPoint DefaultEndpoint = new IPEndPoint(IPAddress.Parse("239.0.0.151"), 19000);

        private readonly MulticastClient _multicastClient;
        private readonly ILogger<AdvertisementService> _logger;
        private readonly string _protocolVersion;
        /// <summary>
        /// Cached announcement JSON; empty means it must be rebuilt before sending.
        /// </summary>
        private string _serializedAnnounce = string.Empty;

        /// <summary>
        /// Milliseconds between announcements; 120000 is two minutes.
        /// </summary>
        public int AnnounceInterval { get; set; } = 120000;

        #region ctor
        public AdvertisementService(string serviceName, ILoggerFactory loggerFactory, string protocolVersion = "2.0")
            : this(serviceName, DefaultEndpoint, loggerFactory, bindingAddress: null, protocolVersion: protocolVersion) { }

        /// <summary>
        /// The multicast client is bound to the port that multicastEndpoint uses.
        /// </summary>
        public AdvertisementService(string serviceName, IPEndPoint multicastEndpoint, ILoggerFactory loggerFactory, IPAddress? bindingAddress = null, string protocolVersion = "2.0")
            : this(serviceName, new MulticastClient(multicastEndpoint, loggerFactory.CreateLogger<MulticastClient>(),
            bindingAddress, multicastEndpoint.Port), loggerFactory, protocolVersion) { }

        #endregion

        /// <summary>
        ///  Fired when a search request for a specific service is received. If that service exists within the advertisements, a
        ///  discovery response will automatically be sent in response.
        /// </summary>
        public event EventHandler<SearchEventArgs> SearchRequestReceived;

        /// <summary>
        /// The name of the service that we want to be discovered for.
        /// </summary>
        public string ServiceName { get; }

        public List<Advertisement> Advertisements { get; set; } = new List<Advertisement>();

        public AdvertisementService(string serviceName, MulticastClient client, ILoggerFactory loggerFactory, string protocolVersion = "2.0")
        {
            ServiceName = serviceName;
            _multicastClient = client;
            _logger = loggerFactory.CreateLogger<AdvertisementService>();
            // Subscribing here means search requests are answered once ListenAsync is running.
            _multicastClient.DataReceived += MulticastClient_DataReceived;
            _logger.LogDebug("Created on {BindingEndpoint} with multicast group {MulticastEndpoint}", client.BindingEndpoint, client.MulticastEndpoint);
            _protocolVersion = protocolVersion;
        }

        /// <summary>
        /// Adding a service only affects later packets: a cache that has already been built is
        /// rebuilt at once so the new advertisement is included.
        /// </summary>
        public void AddAdvertisement(Advertisement adv)
        {
            Advertisements.Add(adv);

            // Remove serialized ANNOUNCE if service is already set up
            if (!string.IsNullOrEmpty(_serializedAnnounce))
            {
                _serializedAnnounce = string.Empty;
                LazySerializeAnnounce();
            }
        }

        /// <summary>
        ///  Starts to periodically send announcements to the multicast group.
        /// </summary>
        /// <param name="ct"></param>
        /// <returns></returns>
        public Task AnnounceAsync(CancellationToken ct)
        {
            _ = Task.Run(async () =>
            {
                _logger.LogInformation("[{MulticastEndpoint}] ANN {ServiceName} provides: {ProvidedServices}",
                    _multicastClient.MulticastEndpoint, ServiceName, Advertisements.Select(x => x.ServiceName).ToArray());
                // The loop always sends at least once, even if ct is already cancelled. Cancelling
                // ends the wait early and then stops the loop.
                do
                {
                    // The JSON is only rebuilt while the cache is empty.
                    LazySerializeAnnounce();
                    _logger.LogDebug("[{MulticastEndpoint}] ANN {ServiceName} provides: {ProvidedServices}",
                        _multicastClient.MulticastEndpoint, ServiceName, Advertisements.Select(x => x.ServiceName).ToArray());
                    _logger.LogDebug("[{MulticastEndpoint}] Sent announcement packet: {SerializedAnnounce}", _multicastClient.MulticastEndpoint, _serializedAnnounce);
                    var buffer = Encoding.UTF8.GetBytes(_serializedAnnounce);
                    // A failed send is logged and the loop goes on, so announcements resume.
                    try
                    {
                        await _multicastClient.SendMulticastAsync(buffer).ConfigureAwait(false);
                    }
                    catch (Exception ex)
                    {
                        _logger.LogWarning(ex, "[{MulticastEndpoint}] Announcement not sent: {Message}", _multicastClient.MulticastEndpoint, ex.Message);
                    }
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
        /// Builds the announcement JSON only when the cache is empty, so repeated sends reuse the
        /// same string.
        /// </summary>
        private void LazySerializeAnnounce()
        {
            if (string.IsNullOrEmpty(_serializedAnnounce))
            {
                _serializedAnnounce = JsonSerializer.Serialize(
                    new Announcement("")
                    {
                        Version = _protocolVersion,
                        Service = ServiceName,
                        Advertisements = Advertisements.ToArray()
                    }, DiscoveryJsonSerializationContext.Default.Announcement);
            }
        }




        /// <summary>
        /// Replies to search requests by unicasting the announcement back to the sender, but only
        /// for services present in Advertisements.
        /// </summary>
        private void MulticastClient_DataReceived(object? sender, DataReceivedEventArgs e)
        {
            // First, decode the data as a UTF8 string.
            var jsonString = Encoding.UTF8.GetString(e.Data);
            SearchRequest searchRequest;

            // Next, check if it's a valid JSON.
            try
            {
                // Bad JSON throws here and is logged and ignored, so stray packets never stop the
                // listener.
                searchRequest = JsonSerializer.Deserialize<SearchRequest>(jsonString, DiscoveryJsonSerializationContext.Default.SearchRequest)!;
            }
            catch (Exception ex)
            {
                _logger.LogDebug(ex, "{RemoteEndpoint} Invalid packet discarded: {Message}", e.RemoteEndpoint, ex.Message);
                return;
            }

            // We only want search requests
            if (searchRequest?.Operation != "SearchRequest")
            {
                _logger.LogDebug("{RemoteEndpoint} Non search request discarded", e.RemoteEndpoint);
                return;
            }

            _logger.LogInformation("{RemoteEndpoint} Search request received for '{ServiceName}'", e.RemoteEndpoint, searchRequest.ServiceName);

            // Let's check if we've got what was requested.
            if (Advertisements.FirstOrDefault(adv => adv.ServiceName == searchRequest.ServiceName) != null)
            {
                SearchRequestReceived?.Invoke(this, new SearchEventArgs(e.RemoteEndpoint, searchRequest.ServiceName));

                // Since we've already got the service, let's respond to that request with the ANNOUNCE packet.
                LazySerializeAnnounce();

                _logger.LogDebug("{RemoteEndpoint} Responding to search with packet: {SerializedAnnounce}", e.RemoteEndpoint, _serializedAnnounce);

                // Encode the packet to UTF8 byte array.
                var buffer = Encoding.UTF8.GetBytes(_serializedAnnounce);
                // This send is not awaited, so handling does not block and any send failure is not
                // seen here.
                _multicastClient.SendUnicastAsync(e.RemoteEndpoint, buffer).ConfigureAwait(false);
            }
        }
    }
}
