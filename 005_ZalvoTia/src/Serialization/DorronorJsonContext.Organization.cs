/*
 * Tells System.Text.Json how to read and write the server's organization, organization-info,
 * organization-response and order-meta objects. Each Create_ method builds a type info, either
 * taking one from a runtime custom converter or assembling it from a parameterless constructor, a
 * lazily run property initializer and a serialize handler. The property initializers supply the
 * getters, setters and JSON names that the serializer uses when reading. The serialize handlers
 * write the JSON themselves. OrganizationResponse's handler calls Organization's, which passes
 * offices to OfficeArraySerializeHandler, so nested objects follow the same rules.
 */
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;

namespace ZalvoTia.Serialization;

public partial class DorronorJsonContext : JsonSerializerContext
{
    /// <summary>
    /// Builds the two property descriptors for OrderMeta, file path first and device address
    /// second. The array order matches the order in which OrderMetaSerializeHandler writes them.
    /// </summary>
    private static JsonPropertyInfo[] OrderMetaPropInit(JsonSerializerOptions options)
    {
        JsonPropertyInfo[] properties = new JsonPropertyInfo[2];

        // No setter is supplied, so reading JSON has no way to assign FilePath through this
        // metadata; the property is effectively write-only towards JSON.
        var info0 = new JsonPropertyInfoValues<string>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::ZalvoTia.Net.DorronorServer.OrderMeta),
            Converter = null,
            Getter = static obj => ((global::ZalvoTia.Net.DorronorServer.OrderMeta)obj).FilePath,
            Setter = null,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "FilePath",
            JsonPropertyName = "file_path",
            AttributeProviderFactory = static () => typeof(global::ZalvoTia.Net.DorronorServer.OrderMeta).GetProperty("FilePath", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, binder: null, typeof(string), global::System.Array.Empty<global::System.Type>(), null)
        };
        properties[0] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<string>(options, info0);

        // Same shape as the file path entry: getter only, no setter, a string type and no
        // converter, so the default string handling from the options applies.
        var info1 = new JsonPropertyInfoValues<string>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::ZalvoTia.Net.DorronorServer.OrderMeta),
            Converter = null,
            Getter = static obj => ((global::ZalvoTia.Net.DorronorServer.OrderMeta)obj).MacAddress,
            Setter = null,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "MacAddress",
            JsonPropertyName = "mac_adress",
            AttributeProviderFactory = static () => typeof(global::ZalvoTia.Net.DorronorServer.OrderMeta).GetProperty("MacAddress", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, binder: null, typeof(string), global::System.Array.Empty<global::System.Type>(), null)
        };
        properties[1] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<string>(options, info1);

        return properties;
    }

    /// <summary>
    /// Writes an OrderMeta straight to the writer without going through the property descriptors.
    /// For example, FilePath "a" and MacAddress null produce {"file_path":"a"}, and both null
    /// produce {}.
    /// </summary>
    private void OrderMetaSerializeHandler(Utf8JsonWriter writer, global::ZalvoTia.Net.DorronorServer.OrderMeta? value)
    {
        // A null OrderMeta becomes the JSON literal null rather than an empty object, so callers
        // can tell "no metadata" from "metadata with no fields".
        if (value == null)
        {
            writer.WriteNullValue();
            return;
        }

        writer.WriteStartObject();

        // Each property is read once into a local and then tested, so a null string is skipped
        // entirely and never written as a null value.
        string? valueFilePath = value.FilePath;
        if (valueFilePath != null)
        {
            writer.WriteString(PropName_file_path, valueFilePath);
        }

        string? valueMacAddress = value.MacAddress;
        if (valueMacAddress != null)
        {
            writer.WriteString(PropName_mac_adress, valueMacAddress);
        }

        writer.WriteEndObject();
    }

    /// <summary>
    /// Defines the source generated JSON serialization contract metadata for a given type.
    /// </summary>
    public JsonTypeInfo<global::ZalvoTia.Net.DorronorServer.Organization> Organization => _Organization ??= (JsonTypeInfo<global::ZalvoTia.Net.DorronorServer.Organization>)Options.GetTypeInfo(typeof(global::ZalvoTia.Net.DorronorServer.Organization))!;

    /// <summary>
    /// Produces the contract for Organization: how to construct it, which properties it has, and
    /// how to write it quickly. The caller passes the options that the property initializer
    /// captures.
    /// </summary>
    private JsonTypeInfo<global::ZalvoTia.Net.DorronorServer.Organization> Create_Organization(JsonSerializerOptions options)
    {
        // When TryGetTypeInfoForRuntimeCustomConverter reports a type info, that one is used
        // unchanged except for OriginatingResolver, so none of the metadata below applies to
        // Organization in that case.
        if (!TryGetTypeInfoForRuntimeCustomConverter<global::ZalvoTia.Net.DorronorServer.Organization>(options, out JsonTypeInfo<global::ZalvoTia.Net.DorronorServer.Organization> jsonTypeInfo))
        {
            var objectInfo = new JsonObjectInfoValues<global::ZalvoTia.Net.DorronorServer.Organization>
            {
                // Reading JSON creates an Organization with its parameterless constructor and then
                // assigns properties through the setters, so the type must keep a usable
                // no-argument constructor.
                ObjectCreator = static () => new global::ZalvoTia.Net.DorronorServer.Organization(),
                ObjectWithParameterizedConstructorCreator = null,
                PropertyMetadataInitializer = _ => OrganizationPropInit(options),
                ConstructorParameterMetadataInitializer = null,
                ConstructorAttributeProviderFactory = static () => typeof(global::ZalvoTia.Net.DorronorServer.Organization).GetConstructor(global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, binder: null, global::System.Array.Empty<global::System.Type>(), null),
                SerializeHandler = OrganizationSerializeHandler
            };

            jsonTypeInfo = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreateObjectInfo(options, objectInfo);
            // Null number handling defers to whatever the options specify, so quoted-number
            // behaviour for Id and RestrictionId comes from the options, not from this type.
            jsonTypeInfo.NumberHandling = null;
        }
        // Marks this context as the resolver that produced the info; this is set on both the
        // custom-converter path and the built path.
        jsonTypeInfo.OriginatingResolver = this;
        return jsonTypeInfo;
    }

    /// <summary>
    /// Lists the four Organization properties in the order offices, id, name, restriction_id, the
    /// same order OrganizationSerializeHandler writes them. Id, Name and RestrictionId are declared
    /// on RestrictableEntity, so their getters and setters cast the Organization instance to that
    /// base type.
    /// </summary>
    private static JsonPropertyInfo[] OrganizationPropInit(JsonSerializerOptions options)
    {
        var properties = new JsonPropertyInfo[4];

        // Offices is an array of Office with both getter and setter, so reading replaces the whole
        // array rather than adding to an existing one.
        var info0 = new JsonPropertyInfoValues<global::ZalvoTia.Net.DorronorServer.Office[]>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::ZalvoTia.Net.DorronorServer.Organization),
            Converter = null,
            Getter = static obj => ((global::ZalvoTia.Net.DorronorServer.Organization)obj).Offices,
            Setter = static (obj, value) => ((global::ZalvoTia.Net.DorronorServer.Organization)obj).Offices = value,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "Offices",
            JsonPropertyName = "offices",
            AttributeProviderFactory = static () => typeof(global::ZalvoTia.Net.DorronorServer.Organization).GetProperty("Offices", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, binder: null, typeof(global::ZalvoTia.Net.DorronorServer.Office[]), global::System.Array.Empty<global::System.Type>(), null)
        };
        properties[0] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::ZalvoTia.Net.DorronorServer.Office[]>(options, info0);

        // Id is a non-nullable int, so it has no absent state: a JSON document without "id" leaves
        // whatever the constructor set.
        var info1 = new JsonPropertyInfoValues<int>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::ZalvoTia.Net.DorronorServer.RestrictableEntity),
            Converter = null,
            Getter = static obj => ((global::ZalvoTia.Net.DorronorServer.RestrictableEntity)obj).Id,
            Setter = static (obj, value) => ((global::ZalvoTia.Net.DorronorServer.RestrictableEntity)obj).Id = value,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "Id",
            JsonPropertyName = "id",
            AttributeProviderFactory = static () => typeof(global::ZalvoTia.Net.DorronorServer.RestrictableEntity).GetProperty("Id", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, binder: null, typeof(int), global::System.Array.Empty<global::System.Type>(), null)
        };
        properties[1] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<int>(options, info1);

        var info2 = new JsonPropertyInfoValues<string>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::ZalvoTia.Net.DorronorServer.RestrictableEntity),
            Converter = null,
            Getter = static obj => ((global::ZalvoTia.Net.DorronorServer.RestrictableEntity)obj).Name,
            Setter = static (obj, value) => ((global::ZalvoTia.Net.DorronorServer.RestrictableEntity)obj).Name = value,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "Name",
            JsonPropertyName = "name",
            AttributeProviderFactory = static () => typeof(global::ZalvoTia.Net.DorronorServer.RestrictableEntity).GetProperty("Name", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, binder: null, typeof(string), global::System.Array.Empty<global::System.Type>(), null)
        };
        properties[2] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<string>(options, info2);

        // RestrictionId is int?, which lets the JSON carry no restriction, and on writing lets the
        // handler omit it entirely.
        var info3 = new JsonPropertyInfoValues<int?>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::ZalvoTia.Net.DorronorServer.RestrictableEntity),
            Converter = null,
            Getter = static obj => ((global::ZalvoTia.Net.DorronorServer.RestrictableEntity)obj).RestrictionId,
            Setter = static (obj, value) => ((global::ZalvoTia.Net.DorronorServer.RestrictableEntity)obj).RestrictionId = value,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "RestrictionId",
            JsonPropertyName = "restriction_id",
            AttributeProviderFactory = static () => typeof(global::ZalvoTia.Net.DorronorServer.RestrictableEntity).GetProperty("RestrictionId", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, binder: null, typeof(int?), global::System.Array.Empty<global::System.Type>(), null)
        };
        properties[3] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<int?>(options, info3);

        return properties;
    }

    /// <summary>
    /// Writes an Organization directly. For example, Offices null, Id 0, Name "A" and RestrictionId
    /// null produce {"id":0,"name":"A"}.
    /// </summary>
    private void OrganizationSerializeHandler(Utf8JsonWriter writer, global::ZalvoTia.Net.DorronorServer.Organization? value)
    {
        if (value == null)
        {
            writer.WriteNullValue();
            return;
        }

        writer.WriteStartObject();

        // When offices are present, the property name is written first and
        // OfficeArraySerializeHandler then writes the array value; a null array drops the
        // "offices" key entirely.
        global::ZalvoTia.Net.DorronorServer.Office[]? valueOffices = value.Offices;
        if (valueOffices != null)
        {
            writer.WritePropertyName(PropName_offices);
            OfficeArraySerializeHandler(writer, valueOffices);
        }

        // Id is always written, even when it is zero, because an int has no null to skip.
        writer.WriteNumber(PropName_id, value.Id);

        string? valueName = value.Name;
        if (valueName != null)
        {
            writer.WriteString(PropName_name, valueName);
        }

        // Only a restriction id that has a value is written; an empty one omits the key. For
        // example, RestrictionId 7 adds "restriction_id":7.
        global::System.Nullable<int> valueRestrictionId = value.RestrictionId;
        if (valueRestrictionId.HasValue)
        {
            writer.WritePropertyName(PropName_restriction_id);
            // The value is written through the NullableInt32 type info instead of WriteNumber, so
            // any number handling configured for that type applies here.
            global::System.Text.Json.JsonSerializer.Serialize(writer, valueRestrictionId, NullableInt32);
        }

        writer.WriteEndObject();
    }

    /// <summary>
    /// Defines the source generated JSON serialization contract metadata for a given type.
    /// </summary>
    public JsonTypeInfo<global::ZalvoTia.Net.DorronorServer.OrganizationInfo> OrganizationInfo => _OrganizationInfo ??= (JsonTypeInfo<global::ZalvoTia.Net.DorronorServer.OrganizationInfo>)Options.GetTypeInfo(typeof(global::ZalvoTia.Net.DorronorServer.OrganizationInfo))!;

    /// <summary>
    /// Follows the same pattern as Create_Organization: it uses the custom-converter info when one
    /// is reported, and otherwise builds object metadata from the parameterless constructor,
    /// OrganizationInfoPropInit and OrganizationInfoSerializeHandler.
    /// </summary>
    private JsonTypeInfo<global::ZalvoTia.Net.DorronorServer.OrganizationInfo> Create_OrganizationInfo(JsonSerializerOptions options)
    {
        if (!TryGetTypeInfoForRuntimeCustomConverter<global::ZalvoTia.Net.DorronorServer.OrganizationInfo>(options, out JsonTypeInfo<global::ZalvoTia.Net.DorronorServer.OrganizationInfo> jsonTypeInfo))
        {
            var objectInfo = new JsonObjectInfoValues<global::ZalvoTia.Net.DorronorServer.OrganizationInfo>
            {
                ObjectCreator = static () => new global::ZalvoTia.Net.DorronorServer.OrganizationInfo(),
                ObjectWithParameterizedConstructorCreator = null,
                PropertyMetadataInitializer = _ => OrganizationInfoPropInit(options),
                ConstructorParameterMetadataInitializer = null,
                ConstructorAttributeProviderFactory = static () => typeof(global::ZalvoTia.Net.DorronorServer.OrganizationInfo).GetConstructor(global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, binder: null, global::System.Array.Empty<global::System.Type>(), null),
                SerializeHandler = OrganizationInfoSerializeHandler
            };

            jsonTypeInfo = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreateObjectInfo(options, objectInfo);
            jsonTypeInfo.NumberHandling = null;
        }
        jsonTypeInfo.OriginatingResolver = this;
        return jsonTypeInfo;
    }
    /// <summary>
    /// OrganizationInfo has a single property, Currency, which is exposed with a getter only.
    /// </summary>
    private static JsonPropertyInfo[] OrganizationInfoPropInit(JsonSerializerOptions options)
    {
        JsonPropertyInfo[] properties = new JsonPropertyInfo[1];

        var info0 = new JsonPropertyInfoValues<string>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::ZalvoTia.Net.DorronorServer.OrganizationInfo),
            Converter = null,
            Getter = static obj => ((global::ZalvoTia.Net.DorronorServer.OrganizationInfo)obj).Currency,
            Setter = null,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "Currency",
            JsonPropertyName = "currency",
            AttributeProviderFactory = static () => typeof(global::ZalvoTia.Net.DorronorServer.OrganizationInfo).GetProperty("Currency", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, binder: null, typeof(string), global::System.Array.Empty<global::System.Type>(), null)
        };
        properties[0] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<string>(options, info0);

        return properties;
    }

    /// <summary>
    /// Writes OrganizationInfo as an object holding at most one key. For example, Currency "EUR"
    /// gives {"currency":"EUR"}, and a null Currency gives {}.
    /// </summary>
    private void OrganizationInfoSerializeHandler(Utf8JsonWriter writer, global::ZalvoTia.Net.DorronorServer.OrganizationInfo? value)
    {
        if (value == null)
        {
            writer.WriteNullValue();
            return;
        }

        writer.WriteStartObject();

        string? valueCurrency = value.Currency;
        if (valueCurrency != null)
        {
            writer.WriteString(PropName_currency, valueCurrency);
        }

        writer.WriteEndObject();
    }

    /// <summary>
    /// Defines the source generated JSON serialization contract metadata for a given type.
    /// </summary>
    public JsonTypeInfo<global::ZalvoTia.Net.DorronorServer.OrganizationResponse> OrganizationResponse => _OrganizationResponse ??= (JsonTypeInfo<global::ZalvoTia.Net.DorronorServer.OrganizationResponse>)Options.GetTypeInfo(typeof(global::ZalvoTia.Net.DorronorServer.OrganizationResponse))!;

    /// <summary>
    /// Builds the OrganizationResponse contract in the same way as the other Create_ methods,
    /// including the custom-converter shortcut and setting OriginatingResolver on every path.
    /// </summary>
    private JsonTypeInfo<global::ZalvoTia.Net.DorronorServer.OrganizationResponse> Create_OrganizationResponse(JsonSerializerOptions options)
    {
        if (!TryGetTypeInfoForRuntimeCustomConverter<global::ZalvoTia.Net.DorronorServer.OrganizationResponse>(options, out JsonTypeInfo<global::ZalvoTia.Net.DorronorServer.OrganizationResponse> jsonTypeInfo))
        {
            var objectInfo = new JsonObjectInfoValues<global::ZalvoTia.Net.DorronorServer.OrganizationResponse>
            {
                ObjectCreator = static () => new global::ZalvoTia.Net.DorronorServer.OrganizationResponse(),
                ObjectWithParameterizedConstructorCreator = null,
                PropertyMetadataInitializer = _ => OrganizationResponsePropInit(options),
                ConstructorParameterMetadataInitializer = null,
                ConstructorAttributeProviderFactory = static () => typeof(global::ZalvoTia.Net.DorronorServer.OrganizationResponse).GetConstructor(global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, binder: null, global::System.Array.Empty<global::System.Type>(), null),
                SerializeHandler = OrganizationResponseSerializeHandler
            };

            jsonTypeInfo = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreateObjectInfo(options, objectInfo);
            jsonTypeInfo.NumberHandling = null;
        }
        jsonTypeInfo.OriginatingResolver = this;
        return jsonTypeInfo;
    }
    /// <summary>
    /// The response carries its organization under the short JSON name "org", not "organization".
    /// Both this descriptor and OrganizationResponseSerializeHandler through PropName_org use that
    /// name.
    /// </summary>
    private static JsonPropertyInfo[] OrganizationResponsePropInit(JsonSerializerOptions options)
    {
        JsonPropertyInfo[] properties = new JsonPropertyInfo[1];

        var info0 = new JsonPropertyInfoValues<global::ZalvoTia.Net.DorronorServer.Organization>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::ZalvoTia.Net.DorronorServer.OrganizationResponse),
            Converter = null,
            Getter = static obj => ((global::ZalvoTia.Net.DorronorServer.OrganizationResponse)obj).Organization,
            Setter = static (obj, value) => ((global::ZalvoTia.Net.DorronorServer.OrganizationResponse)obj).Organization = value,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "Organization",
            JsonPropertyName = "org",
            AttributeProviderFactory = static () => typeof(global::ZalvoTia.Net.DorronorServer.OrganizationResponse).GetProperty("Organization", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, binder: null, typeof(global::ZalvoTia.Net.DorronorServer.Organization), global::System.Array.Empty<global::System.Type>(), null)
        };
        properties[0] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::ZalvoTia.Net.DorronorServer.Organization>(options, info0);

        return properties;
    }

    /// <summary>
    /// Wraps an organization in an outer object. For example, a response whose Organization has Id
    /// 3 and nothing else set writes {"org":{"id":3}}.
    /// </summary>
    private void OrganizationResponseSerializeHandler(Utf8JsonWriter writer, global::ZalvoTia.Net.DorronorServer.OrganizationResponse? value)
    {
        if (value == null)
        {
            writer.WriteNullValue();
            return;
        }

        writer.WriteStartObject();

        // A null organization omits "org" altogether, giving {}. A non-null one is written in
        // place by OrganizationSerializeHandler, whose own null check is then never reached for
        // this call.
        global::ZalvoTia.Net.DorronorServer.Organization? valueOrganization = value.Organization;
        if (valueOrganization != null)
        {
            writer.WritePropertyName(PropName_org);
            OrganizationSerializeHandler(writer, valueOrganization);
        }

        writer.WriteEndObject();
    }
}
