/*
 * Event data for a search: the requester's IP endpoint and the target string it sent.
 */
using System;
using System.Net;

namespace ZalvoTia.Net.Discovery.Model;

public class SearchEventArgs : EventArgs
{
    public IPEndPoint RemoteEndpoint { get; }

    public string Target { get; }

    public SearchEventArgs(IPEndPoint remoteEndpoint, string target)
    {
        this.RemoteEndpoint = remoteEndpoint;
        this.Target = target;
    }
}
