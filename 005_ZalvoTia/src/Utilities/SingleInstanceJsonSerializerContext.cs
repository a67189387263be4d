namespace ZalvoTia.Utilities
{
    using System.Text.Json.Serialization;

    [JsonSerializable(typeof(SingleInstance.SingleInstanceArguments))]
    internal partial class SingleInstanceJsonSerializerContext : JsonSerializerContext
    {
    }
}
