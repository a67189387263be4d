namespace ZalvoTia.Utilities
{
    using System.Text.Json.Serialization;

    [global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::ZalvoTia.Utilities.SingleInstance.SingleInstanceArguments))]
    internal partial class SingleInstanceJsonSerializerContext : global::System.Text.Json.Serialization.JsonSerializerContext
    {
    }
}
