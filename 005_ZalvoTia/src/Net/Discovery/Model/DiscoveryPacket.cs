/*
 * Base packet type whose Operation string tells receivers which kind of packet it is.
 */
namespace ZalvoTia.Net.Discovery.Model;

public class DiscoveryPacket
{
    public DiscoveryPacket()
    {
    }

    public string? Operation { get; set; }
}
