using System.Text.Json.Serialization;

namespace MideRel.Shared.Models
{
    [JsonSerializable(typeof(Settings))]
    [JsonSourceGenerationOptions(PropertyNamingPolicy = JsonKnownNamingPolicy.SnakeCaseLower, DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull, WriteIndented = true, UseStringEnumConverter = true)]
    public partial class SettingsSerializerContext : JsonSerializerContext
    {
    }
}
