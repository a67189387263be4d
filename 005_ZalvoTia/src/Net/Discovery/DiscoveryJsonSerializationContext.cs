namespace ZalvoTia.Net.Discovery
{
    using System.Text.Json.Serialization;
    using ZalvoTia.Net.Discovery.Model;

    [JsonSerializable(typeof(Announcement))]
    [JsonSerializable(typeof(SearchRequest))]
    [JsonSourceGenerationOptions(DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull)]
    public partial class DiscoveryJsonSerializationContext : JsonSerializerContext
    {
    }
}
