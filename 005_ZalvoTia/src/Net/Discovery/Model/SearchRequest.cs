/*
 * Packet that asks for a named service; Operation is fixed to "SearchRequest", so receivers that
 * want announcements discard it.
 */
using System.Text.Json.Serialization;

namespace ZalvoTia.Net.Discovery.Model;

public class SearchRequest : DiscoveryPacket
{
    public string ServiceName { get; }

    public SearchRequest(string serviceName)
    {
        this.Operation = "SearchRequest";
        this.ServiceName = serviceName;
    }
}
