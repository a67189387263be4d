/*
 * Pairs a file path with a MAC address; the address uses the JSON key mac_adress, which has to
 * match the server's key letter for letter.
 */
using System.Text.Json.Serialization;

namespace ZalvoTia.Net.DorronorServer;

/// <summary>
/// Data for creating an order in the dorronor server
/// </summary>
public class OrderMeta(string filePath, string macAddress)
{
    public OrderMeta() : this(null!, null!)
    {
    }

    [JsonPropertyName("file_path")]
    public string FilePath { get; private set; } = filePath;

    [JsonPropertyName("mac_adress")]
    public string MacAddress { get; private set; } = macAddress;
}
