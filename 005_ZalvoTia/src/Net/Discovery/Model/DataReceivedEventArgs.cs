/*
 * Event data for one received datagram: its raw bytes and the sender's IP endpoint.
 */
using System.Net;

namespace ZalvoTia.Net.Discovery.Model;

public class DataReceivedEventArgs : EventArgs
{
    public byte[] Data { get; }

    public IPEndPoint RemoteEndpoint { get; }

    public DataReceivedEventArgs(byte[] data, IPEndPoint remoteEndpoint)
    {
        Data = data;
        RemoteEndpoint = remoteEndpoint;
    }
}
