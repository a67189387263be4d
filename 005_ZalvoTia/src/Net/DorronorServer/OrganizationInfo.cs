/*
 * Holds the currency value deserialized from the server's currency JSON key.
 */
using System.Text.Json.Serialization;

namespace ZalvoTia.Net.DorronorServer;

public class OrganizationInfo
{
    [JsonPropertyName("currency")]
    public string Currency { get; private set; }
}
