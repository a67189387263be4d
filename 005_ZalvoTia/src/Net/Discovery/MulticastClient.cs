/*
 * Wraps one UDP socket for multicast messaging: it binds the socket, joins the group, sends to the
 * group or to a single endpoint, and raises DataReceived for each datagram that ListenAsync reads.
 * With a specific binding address, both joining and sending go through that address only. With
 * IPAddress.Any, both are repeated over every IPv4 interface that is up. InitUdpMulticast does the
 * binding: ListenAsync always calls it, while a multicast send calls it only when the socket is
 * still unbound.
 */
using Microsoft.Extensions.Logging;
using ZalvoTia.Net.Discovery.Model;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Threading;

namespace ZalvoTia.Net.Discovery;

public class MulticastClient : IDisposable
{
    private UdpClient _udp;
    private IPEndPoint _multicastEndpoint;
    private readonly ILogger<MulticastClient> _logger;
    private readonly IPEndPoint _bindingEndpoint;

    public virtual event EventHandler<DataReceivedEventArgs>? DataReceived;

    public IPEndPoint MulticastEndpoint
    {
        get
        {
            return _multicastEndpoint!;
        }
    }

    public IPEndPoint BindingEndpoint
    {
        get
        {
            return _bindingEndpoint;
        }
    }

    public MulticastClient(IPEndPoint multicastEndpoint, ILogger<MulticastClient> logger, IPAddress? bindingAddress = null, int? bindingPort = null)
    {
        _multicastEndpoint = multicastEndpoint;
        _logger = logger;
        // A null binding address means loopback and a null port means the group's port; a port of
        // 0 lets the OS choose a free one.
        _bindingEndpoint = bindingAddress != null ? new IPEndPoint(bindingAddress, bindingPort ?? _multicastEndpoint.Port) : new IPEndPoint(IPAddress.Loopback, bindingPort ?? _multicastEndpoint.Port);
        _udp = new UdpClient();
    }

    public void Dispose()
    {
        _udp.Dispose();
        _udp = null!;
    }

    public virtual Task SendMulticastAsync(byte[] data)
    {
        return SendMulticastAsync(data.AsSpan());
    }

    public virtual Task SendMulticastAsync(ReadOnlySpan<byte> data)
    {
        // The first multicast send binds the socket and joins the group if nothing has done so
        // yet.
        if (!_udp.Client.IsBound)
        {
            InitUdpMulticast();
        }

        // The span is copied to an array because a span cannot be held across the awaits in the
        // async core.
        return SendMulticastCoreAsync(data.ToArray());
    }

    public virtual Task SendUnicastAsync(IPEndPoint endpoint, byte[] data)
    {
        return SendUnicastAsync(endpoint, data.AsSpan());
    }

    public virtual Task SendUnicastAsync(IPEndPoint endpoint, ReadOnlySpan<byte> data)
    {
        _logger.LogDebug("UTX: {LocalEndPoint} => {MulticastEndpoint} {DataLength} bytes", _udp.Client.LocalEndPoint, _multicastEndpoint, data.Length);
        return _udp.SendAsync(data.ToArray(), data.Length, endpoint);
    }

    public async Task ListenAsync(CancellationToken ct)
    {
        // Binding and joining run synchronously, before the first await, so the socket is already
        // bound when the caller gets the task back.
        InitUdpMulticast();

        try
        {
            while (!ct.IsCancellationRequested)
            {
                // ReceiveAsync here takes no token, so the receive is raced against a task that
                // the token cancels, and WhenAny returns whichever finishes first.
                var receiveTask = _udp.ReceiveAsync();
                var tcs = new TaskCompletionSource<object>();

                // The registration is disposed at the end of each pass, so callbacks do not pile
                // up on a long-lived token.
                using var registration = ct.Register(() =>
                {
                    tcs.TrySetCanceled();
                });

                await Task.WhenAny(tcs.Task, receiveTask).ConfigureAwait(false);

                // On cancellation this throws into the catch below; otherwise the receive has
                // already finished and its result is read without waiting.
                ct.ThrowIfCancellationRequested();

                var result = await receiveTask.ConfigureAwait(false);
                _logger.LogDebug("RX: {RemoteEndPoint} => {LocalEndPoint} {DataLength} bytes", result.RemoteEndPoint, _udp.Client.LocalEndPoint, result.Buffer.Length);
                // Handlers run inside the listen loop, so a slow handler delays the next receive.
                DataReceived?.Invoke(this, new DataReceivedEventArgs(result.Buffer, result.RemoteEndPoint));
            }
        }
        catch (OperationCanceledException ex)
        {
            _logger.LogInformation("Exiting listen thread because of cancellation: {Message}", ex.Message);
        }
        catch (ObjectDisposedException ex)
        {
            // An ObjectDisposedException from the socket ends the loop with a log entry instead of
            // faulting the returned task.
            _logger.LogInformation("Exiting listen thread because of socket disposal: {Message}", ex.Message);
        }
    }

    private void InitUdpMulticast()
    {
        _udp.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.IpTimeToLive, true);

        _udp.Client.Bind(_bindingEndpoint);

        if (!_bindingEndpoint.Address.Equals(IPAddress.Any))
        {
            _udp.JoinMulticastGroup(_multicastEndpoint.Address, _bindingEndpoint.Address);
            _logger.LogDebug("Joined group {MulticastEndpoint} from bound address {BindingEndpoint}", _multicastEndpoint, _bindingEndpoint);
            return;
        }

        // When bound to Any, the group is joined on every IPv4 interface that is up and has an
        // IPv4 unicast address; interfaces without one are skipped.
        foreach (var networkInterface in NetworkInterface.GetAllNetworkInterfaces()!)
        {
            if (networkInterface.Supports(NetworkInterfaceComponent.IPv4) && networkInterface.OperationalStatus == OperationalStatus.Up)
            {
                var v4 = networkInterface.GetIPProperties().GetIPv4Properties();
                // The IPv4 MulticastInterface option takes the interface index in network byte
                // order, and the last value set stays on the socket after the loop.
                _udp.Client.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.MulticastInterface, IPAddress.HostToNetworkOrder(v4.Index));
                var ipAddr = networkInterface.GetIPProperties().UnicastAddresses.FirstOrDefault(uni => uni.Address.AddressFamily == AddressFamily.InterNetwork)?.Address;

                if (ipAddr != null)
                {
                    _udp.JoinMulticastGroup(_multicastEndpoint.Address, ipAddr);
                    _logger.LogDebug("Joined group {MulticastEndpoint} from address {LocalAddress}", _multicastEndpoint, ipAddr);
                }
            }
        }
    }

    private async Task SendMulticastCoreAsync(byte[] data)
    {
        _logger.LogDebug("MTX: {LocalEndPoint} => {MulticastEndpoint} {DataLength} bytes", _udp.Client.LocalEndPoint, _multicastEndpoint, data.Length);

        if (!_bindingEndpoint.Address.Equals(IPAddress.Any))
        {
            await _udp.SendAsync(data, data.Length, _multicastEndpoint);
            return;
        }

        var allInterfaces = NetworkInterface.GetAllNetworkInterfaces();

        foreach (var networkInterface in allInterfaces)
        {
            if (networkInterface.Supports(NetworkInterfaceComponent.IPv4) && networkInterface.OperationalStatus == OperationalStatus.Up)
            {
                var v4 = networkInterface.GetIPProperties().GetIPv4Properties();
                // Selecting each interface before its send makes the datagram leave on every IPv4
                // interface that is up; a send that throws is ignored, so the remaining interfaces
                // still get their copy.
                _udp.Client.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.MulticastInterface, IPAddress.HostToNetworkOrder(v4.Index));

                try
                {
                    await _udp.SendAsync(data, data.Length, _multicastEndpoint).ConfigureAwait(false);
                }
                catch
                {

                }
            }
        }
    }
}
