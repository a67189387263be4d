/*
 * Describes one advertised service; Endpoint combines protocol, address and port, and uses a
 * caller-supplied remote address when Address is empty.
 */
using System.Text.Json.Serialization;
using System.Text.Json;

namespace ZalvoTia.Net.Discovery.Model;

public class Advertisement
{
    public string ServiceName { get; }

    public string Protocol { get; }

    public string Address { get; }

    public int Port { get; }

    public string SessionId { get; }

    [JsonIgnore]
    public string Endpoint { get; private set; }

    public Advertisement(string serviceName, int port, string protocol, string address = "", string sessionId = "")
    {
        this.ServiceName = serviceName;
        this.Port = port;
        this.Protocol = protocol;
        this.Address = address;

        // A null or empty session id is replaced by a fresh GUID, so every instance ends up with a
        // non-empty id.
        if (string.IsNullOrEmpty(sessionId))
        {
            this.SessionId = Guid.NewGuid().ToString();
        }
        else
        {
            this.SessionId = sessionId;
        }

        this.UpdateEndpoint(string.Empty);
    }

    internal void UpdateEndpoint(string remoteAddress)
    {
        var a = string.IsNullOrEmpty(this.Address) ? remoteAddress : this.Address;
        this.Endpoint = $"{this.Protocol}://{a}:{this.Port}";
    }
}
