using System.Text.Json;
using System.Text.Json.Serialization;

namespace ZalvoTia.Serialization;

/// <summary>
/// Shared STJ wrapper for the SDK. Routing all serialization through the
/// <see cref="DorronorJsonContext"/> source-generated <see cref="System.Text.Json.Serialization.Metadata.IJsonTypeInfoResolver"/>
/// lets the IL trimmer prune runtime-reflection code that would otherwise raise IL2104 against downstream consumers.
/// </summary>
public static class DorronorJson
{
    /// <summary>
    /// Built once and shared; JsonSerializerOptions becomes read-only after first use, and changing
    /// DefaultOptions after that throws InvalidOperationException.
    /// </summary>
    private static readonly JsonSerializerOptions s_defaultOptions = CreateDefaultOptions();

    public static JsonSerializerOptions DefaultOptions => s_defaultOptions;

    private static JsonSerializerOptions CreateDefaultOptions()
    {
        // Property names match case-insensitively on read; null properties are omitted on write.
        var options = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = true,
            DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull,
        };

        // Prepend the generated context so SDK types resolve through source-gen.
        options.TypeInfoResolverChain.Insert(0, DorronorJsonContext.Default);
        return options;
    }

    public static T? Deserialize<T>(string json) where T : class
    {
        // Blank or whitespace input returns null instead of raising a JsonException.
        if (string.IsNullOrWhiteSpace(json)) return null;

        var typeInfo = ResolveTypeInfo(typeof(T));
        // A JSON null literal also yields null.
        return (T?)JsonSerializer.Deserialize(json, typeInfo);
    }

    public static object? Deserialize(string json, Type type)
    {
        if (string.IsNullOrWhiteSpace(json)) return null;

        var typeInfo = ResolveTypeInfo(type);
        return JsonSerializer.Deserialize(json, typeInfo);
    }

    public static string Serialize<T>(T value)
    {
        var typeInfo = ResolveTypeInfo(typeof(T));
        // Metadata follows the declared T, not the runtime type of value.
        return JsonSerializer.Serialize(value, typeInfo);
    }

    public static string Serialize(object? value, Type type)
    {
        var typeInfo = ResolveTypeInfo(type);
        return JsonSerializer.Serialize(value, typeInfo);
    }

    private static System.Text.Json.Serialization.Metadata.JsonTypeInfo ResolveTypeInfo(Type type)
    {
        // Tries the generated context first, then the default options, whose resolver chain also
        // starts with that context.
        var info = DorronorJsonContext.Default.GetTypeInfo(type) ?? s_defaultOptions.GetTypeInfo(type);
        if (info is null)
        {
            throw new NotSupportedException(
                $"Serialization metadata for type '{type.FullName}' is not configured.");
        }
        return info;
    }
}
