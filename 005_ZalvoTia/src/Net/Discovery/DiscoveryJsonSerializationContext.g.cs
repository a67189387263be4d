namespace ZalvoTia.Net.Discovery
{
    using global::ZalvoTia.Net.Discovery.Model;

    [global::System.Text.Json.Serialization.JsonSerializable(typeof(global::ZalvoTia.Net.Discovery.Model.Announcement))]
    [global::System.Text.Json.Serialization.JsonSerializable(typeof(global::ZalvoTia.Net.Discovery.Model.SearchRequest))]
    [global::System.Text.Json.Serialization.JsonSourceGenerationOptions(DefaultIgnoreCondition = global::System.Text.Json.Serialization.JsonIgnoreCondition.WhenWritingNull)]
    public partial class DiscoveryJsonSerializationContext : global::System.Text.Json.Serialization.JsonSerializerContext
    {
    }
}
