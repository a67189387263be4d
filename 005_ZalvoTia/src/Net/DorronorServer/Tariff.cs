/*
 * Read-only tariff from the server: an id, a display name and a per-page price held as a double.
 */
using System.Text.Json.Serialization;

namespace ZalvoTia.Net.DorronorServer;

/// <summary>
/// Tariff id is a string here, unlike the integer ids of other models.
/// </summary>
public class Tariff
{
    [JsonPropertyName("id")]
    public string Id { get; init; }

    [JsonPropertyName("name")]
    public string Name { get; init; }

    [JsonPropertyName("price_per_page")]
    public double PricePerPage { get; init; }
}
