/*
 * Packet that lists a sender's advertisements along with its version and service name; the
 * constructor fixes Operation to "Announcement", which receivers check before using the packet.
 */
namespace ZalvoTia.Net.Discovery.Model;

public class Announcement : DiscoveryPacket
{
    public string? Version { get; set; }

    public string? Service { get; set; }

    public string? SessionId { get; }

    public Advertisement[] Advertisements { get; set; }

    public Announcement(string sessionId = "")
    {
        if (string.IsNullOrEmpty(sessionId))
        {
            this.SessionId = Guid.NewGuid().ToString();
        }
        else
        {
            this.SessionId = sessionId;
        }

        this.Operation = "Announcement";
    }
}
