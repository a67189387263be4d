using System.Text.Json.Serialization;

namespace ZalvoTia.Net.DorronorServer
{
    /// <summary>
    /// Tariff id is a string here, unlike the integer ids of other models.
    /// </summary>
    public class Tariff
    {
        [JsonPropertyName("id")]
        public string Id { get; private set; }

        [JsonPropertyName("name")]
        public string Name { get; private set; }

        [JsonPropertyName("price_per_page")]
        public double PricePerPage { get; private set; }

    }
}
