/*
 * Holds the currency value deserialized from the server's currency JSON key.
 */
using System.Text.Json.Serialization;

namespace ZalvoTia.Net.DorronorServer;

/// <summary>
/// Read-only organisation settings filled from JSON; Currency is the only field.
/// </summary>
public class OrganizationInfo
{
    [JsonPropertyName("currency")]
    public string Currency { get; init; }
}
