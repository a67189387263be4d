/*
 * Read-only tariff from the server: an id, a display name and a per-page price held as a double.
 */
using System.Text.Json.Serialization;

namespace ZalvoTia.Net.DorronorServer;

public class Tariff
{
    [JsonPropertyName("id")]
    public string Id { get; private set; }

    [JsonPropertyName("name")]
    public string Name { get; private set; }

    [JsonPropertyName("price_per_page")]
    public double PricePerPage { get; private set; }
}
