/*
 * Describes how the toolkit's backend models are turned into JSON and read back, using metadata
 * built ahead of time instead of reflection. Each model type has a lazily cached type-info
 * property, a Create_ method that builds the metadata, a property table and a serialize handler.
 * The handlers write objects field by field straight to a Utf8JsonWriter. The context-wide options
 * make reads case-insensitive and skip null members on write, and every handler below skips null
 * members in the same way. A custom converter registered at runtime for a type replaces the built
 * metadata for that type, so the handlers run only when no such converter exists.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;
using ZalvoTia.Net;
using ZalvoTia.Net.PortalServer;
using ZalvoTia.Net.DorronorServer;
using ZalvoTia.Net.DorronorServer.Models;
using ZalvoTia.Net.UpdateServer;
using ZalvoTia.Net.WorkstationBootServer.Models;
using ZalvoTia.Utilities;
using ZalvoTia.Utilities.Models;
using Office = ZalvoTia.Net.DorronorServer.Office;
using OfficeDetailsResponse = ZalvoTia.Net.DorronorServer.OfficeDetailsResponse;
using OrderMeta = ZalvoTia.Net.DorronorServer.OrderMeta;
using Zone = ZalvoTia.Net.DorronorServer.Zone;

namespace ZalvoTia.Serialization;

/// <summary>
///   <para>
/// Клас <c>DorronorJsonContext</c> представляет контекст сериализации и десериализации JSON для всех моделей, типов и настроек,
/// определенных в ZalvoTia. Он является центральной точкой для обеспечения производительной и типобезопасной работы с JSON через
/// System.Text.Json.
/// </para>
///
///   <para>
/// <b>Пространство имен и справочное использование:</b> <c>ZalvoTia.Serialization.DorronorJsonContext</c>
/// </para>
///
///   <para>
/// <b>Пример использования:</b>
/// </para>
///
///   <para>
/// <code>
/// var context = DorronorJsonContext.Default;
/// var order = JsonSerializer.Deserialize(jsonString, context.JobMeta);
/// </code>
/// </para>
/// </summary>
[JsonSourceGenerationOptions(
  PropertyNameCaseInsensitive = true,
  DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull,
  WriteIndented = true
)]
[JsonSerializable(typeof(Error))]
[JsonSerializable(typeof(ErrorDescription))]
[JsonSerializable(typeof(AuthRequest))]
[JsonSerializable(typeof(AuthResponse))]
[JsonSerializable(typeof(OrganizationResponse))]
[JsonSerializable(typeof(Zone))]
[JsonSerializable(typeof(Office), TypeInfoPropertyName = "DorronorServerOffice")]
[JsonSerializable(typeof(Organization))]
[JsonSerializable(typeof(RestrictFile))]
[JsonSerializable(typeof(RestrictFile[]))]
[JsonSerializable(typeof(RestrictionBinding))]
[JsonSerializable(typeof(RegFile))]
[JsonSerializable(typeof(RegFile[]))]
[JsonSerializable(typeof(WorkstationRestrict))]
[JsonSerializable(typeof(AppInfo))]
[JsonSerializable(typeof(AppSettings))]
[JsonSerializable(typeof(Build))]
[JsonSerializable(typeof(BuildSettings))]
[JsonSerializable(typeof(MediaItem))]
[JsonSerializable(typeof(OrganizationInfo))]
[JsonSerializable(typeof(MeOfficeResponse))]
[JsonSerializable(typeof(OfficeDetailsResponse))]
[JsonSerializable(typeof(ExternalAccountSessionResponse))]
[JsonSerializable(typeof(Tariff))]
[JsonSerializable(typeof(IEnumerable<Tariff>))]
[JsonSerializable(typeof(OrderMeta))]
[JsonSerializable(typeof(JobChangeStateRequest))]
[JsonSerializable(typeof(JobMeta))]
[JsonSerializable(typeof(Bundle))]
[JsonSerializable(typeof(SetupInfo))]
[JsonSerializable(typeof(Branch))]
[JsonSerializable(typeof(List<Branch>))]
[JsonSerializable(typeof(Release))]
[JsonSerializable(typeof(List<Release>))]
[JsonSerializable(typeof(Torrent))]
[JsonSerializable(typeof(StartupArgs))]
[JsonSerializable(typeof(JsonElement))]
[JsonSerializable(typeof(WorkstationBootSettings))]
[JsonSerializable(typeof(WorkstationBootDhcpSettings))]
[JsonSerializable(typeof(ZalvoTia.Net.DorronorServer.Models.Office), TypeInfoPropertyName = "DorronorServerModelsOffice")]
public partial class DorronorJsonContext : JsonSerializerContext
{
  // Builds the four property descriptors used to read an Office: zones, id, name and
  // restriction_id, in the same order the serialize handler writes them. Zones is read through an
  // Office cast, while Id, Name and RestrictionId are read through RestrictableEntity casts. A
  // rename on either type must therefore be made here, in the JSON names and in the reflection
  // lookups. Because reads are case-insensitive, a payload key such as "Zones" or "ZONES" still
  // binds to zones.
  private static JsonPropertyInfo[] DorronorServerOfficePropInit(JsonSerializerOptions options)
  {
    var t = new JsonPropertyInfo[4];

    // IgnoreCondition is left unset, so the context-wide WhenWritingNull rule decides whether a
    // null Zones array is written.
    var c = new JsonPropertyInfoValues<Zone[]>
    {
      IsProperty = true,
      IsPublic = true,
      IsVirtual = false,
      DeclaringType = typeof(Office),
      Converter = null,
      Getter = static obj => ((Office)obj).Zones,
      Setter = static (obj, value) => ((Office)obj).Zones = value,
      IgnoreCondition = default(JsonIgnoreCondition?),
      HasJsonInclude = false,
      IsExtensionData = false,
      NumberHandling = null,
      PropertyName = "Zones",
      JsonPropertyName = "zones",
      AttributeProviderFactory = static () =>
        typeof(Office).GetProperty("Zones",
          System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance,
          null, typeof(Zone[]), Array.Empty<Type>(), null)
    };
    t[0] = JsonMetadataServices.CreatePropertyInfo(options, c);

    // Id is a non-nullable int, so WhenWritingNull never drops it; it is always emitted, even when
    // it is 0.
    var e = new JsonPropertyInfoValues<int>
    {
      IsProperty = true,
      IsPublic = true,
      IsVirtual = false,
      DeclaringType = typeof(RestrictableEntity),
      Converter = null,
      Getter = static obj => ((RestrictableEntity)obj).Id,
      Setter = static (obj, value) => ((RestrictableEntity)obj).Id = value,
      IgnoreCondition = default(JsonIgnoreCondition?),
      HasJsonInclude = false,
      IsExtensionData = false,
      NumberHandling = null,
      PropertyName = "Id",
      JsonPropertyName = "id",
      AttributeProviderFactory = static () => typeof(RestrictableEntity).GetProperty("Id",
        System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance,
        null, typeof(int), Array.Empty<Type>(), null)
    };
    t[1] = JsonMetadataServices.CreatePropertyInfo(options, e);

    var m = new JsonPropertyInfoValues<string>
    {
      IsProperty = true,
      IsPublic = true,
      IsVirtual = false,
      DeclaringType = typeof(RestrictableEntity),
      Converter = null,
      Getter = static obj => ((RestrictableEntity)obj).Name,
      Setter = static (obj, value) => ((RestrictableEntity)obj).Name = value,
      IgnoreCondition = default(JsonIgnoreCondition?),
      HasJsonInclude = false,
      IsExtensionData = false,
      NumberHandling = null,
      PropertyName = "Name",
      JsonPropertyName = "name",
      AttributeProviderFactory = static () => typeof(RestrictableEntity).GetProperty("Name",
        System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance,
        null, typeof(string), Array.Empty<Type>(), null)
    };
    t[2] = JsonMetadataServices.CreatePropertyInfo(options, m);

    // RestrictionId is an int?, and its JSON key is snake_case "restriction_id", unlike the plain
    // lowercase keys before it.
    var n = new JsonPropertyInfoValues<int?>
    {
      IsProperty = true,
      IsPublic = true,
      IsVirtual = false,
      DeclaringType = typeof(RestrictableEntity),
      Converter = null,
      Getter = static obj => ((RestrictableEntity)obj).RestrictionId,
      Setter = static (obj, value) => ((RestrictableEntity)obj).RestrictionId = value,
      IgnoreCondition = default(JsonIgnoreCondition?),
      HasJsonInclude = false,
      IsExtensionData = false,
      NumberHandling = null,
      PropertyName = "RestrictionId",
      JsonPropertyName = "restriction_id",
      AttributeProviderFactory = static () => typeof(RestrictableEntity).GetProperty("RestrictionId",
        System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance,
        null, typeof(int?), Array.Empty<Type>(), null)
    };
    t[3] = JsonMetadataServices.CreatePropertyInfo(options, n);
    return t;
  }

  // Writes an Office directly without going through the descriptors above, so its key names, order
  // and null rules must be kept in step with them by hand. For example, Zones = null, Id = 7, Name
  // = "A" and RestrictionId = null produce {"id":7,"name":"A"}, and with RestrictionId = 3 a
  // "restriction_id":3 member follows name.
  private void DorronorServerOfficeSerializeHandler(Utf8JsonWriter writer, Office? value)
  {
    // A null Office becomes a JSON null literal rather than an empty object, which is also how
    // null slots inside an Office array are written.
    if (value is null)
    {
      writer.WriteNullValue();
      return;
    }
    writer.WriteStartObject();
    // Each member is read into a local once, then tested and written, so a getter is not called
    // twice.
    var v0 = value.Zones;
    if (v0 is not null)
    {
      writer.WritePropertyName(PropName_zones);
      // An empty Zones array is not null, so it is still written, as "zones":[].
      ZoneArraySerializeHandler(writer, v0);
    }
    writer.WriteNumber(PropName_id, value.Id);
    var v2 = value.Name;
    if (v2 is not null)
    {
      writer.WriteString(PropName_name, v2);
    }
    var v3 = value.RestrictionId;
    if (v3 is not null)
    {
      writer.WritePropertyName(PropName_restriction_id);
      // The nullable int goes through the NullableInt32 type info so that any number handling
      // configured on it applies here.
      JsonSerializer.Serialize(writer, v3, NullableInt32);
    }
    writer.WriteEndObject();
  }

  // The first access resolves the Office[] metadata through Options and caches it in _OfficeArray;
  // later accesses return the cached instance.
  public JsonTypeInfo<Office[]> OfficeArray => _OfficeArray ??= (JsonTypeInfo<Office[]>)Options.GetTypeInfo(typeof(Office[]))!;

  // Builds array metadata for Office[] whose fast writer is OfficeArraySerializeHandler.
  private JsonTypeInfo<Office[]> Create_OfficeArray(JsonSerializerOptions options)
  {
    // When the options carry a runtime converter for Office[], that converter's type info is used
    // and none of the block below runs.
    if (!TryGetTypeInfoForRuntimeCustomConverter<Office[]>(options, out var jsonTypeInfo))
    {
      var info = new JsonCollectionInfoValues<Office[]>
      {
        ObjectCreator = null,
        SerializeHandler = OfficeArraySerializeHandler
      };

      jsonTypeInfo = JsonMetadataServices.CreateArrayInfo(options, info);
      jsonTypeInfo.NumberHandling = null;
    }

    // The resolver is stamped on both paths, so a runtime-converter type info is also marked as
    // coming from this context.
    jsonTypeInfo.OriginatingResolver = this;
    return jsonTypeInfo;
  }

  // Writes the array in index order, one element per DorronorServerOfficeSerializeHandler call. A
  // null array gives null, an empty array gives [], and a null element gives a null entry in
  // place.
  private void OfficeArraySerializeHandler(Utf8JsonWriter writer, Office[]? value)
  {
    if (value is null)
    {
      writer.WriteNullValue();
      return;
    }
    writer.WriteStartArray();
    for (int i = 0; i < value.Length; i++)
    {
      DorronorServerOfficeSerializeHandler(writer, value[i]);
    }

    writer.WriteEndArray();
  }

  // The first access resolves the metadata through Options and caches it in
  // _OfficeDetailsResponse.
  public JsonTypeInfo<OfficeDetailsResponse> OfficeDetailsResponse => _OfficeDetailsResponse ??= (JsonTypeInfo<OfficeDetailsResponse>)Options.GetTypeInfo(typeof(OfficeDetailsResponse))!;
  // Builds object metadata for OfficeDetailsResponse, which is created through its parameterless
  // constructor. Its properties come from OfficeDetailsResponsePropInit and its fast writes from
  // OfficeDetailsResponseSerializeHandler.
  private JsonTypeInfo<OfficeDetailsResponse> Create_OfficeDetailsResponse(JsonSerializerOptions options)
  {
    if (!TryGetTypeInfoForRuntimeCustomConverter<OfficeDetailsResponse>(options, out var jsonTypeInfo))
    {
      var objectInfo = new JsonObjectInfoValues<OfficeDetailsResponse>
      {
        ObjectCreator = static () => new OfficeDetailsResponse(),
        ObjectWithParameterizedConstructorCreator = null,
        PropertyMetadataInitializer = _ => OfficeDetailsResponsePropInit(options),
        ConstructorParameterMetadataInitializer = null,
        ConstructorAttributeProviderFactory = static () => typeof(OfficeDetailsResponse).GetConstructor(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, Array.Empty<Type>(), null),
        SerializeHandler = OfficeDetailsResponseSerializeHandler
      };

      jsonTypeInfo = JsonMetadataServices.CreateObjectInfo(options, objectInfo);
      jsonTypeInfo.NumberHandling = null;
    }

    jsonTypeInfo.OriginatingResolver = this;
    return jsonTypeInfo;
  }
  // Declares the three OfficeDetailsResponse members with their snake_case JSON keys. All three
  // are nullable, so each one may be absent from a payload and stays null after reading.
  static JsonPropertyInfo[] OfficeDetailsResponsePropInit(JsonSerializerOptions options)
  {
    var properties = new JsonPropertyInfo[3];

    var info = new JsonPropertyInfoValues<int?>
    {
      IsProperty = true,
      IsPublic = true,
      IsVirtual = false,
      DeclaringType = typeof(OfficeDetailsResponse),
      Converter = null,
      Getter = static obj => ((OfficeDetailsResponse)obj).DicOfficeId,
      Setter = static (obj, value) => ((OfficeDetailsResponse)obj).DicOfficeId = value,
      IgnoreCondition = null,
      HasJsonInclude = false,
      IsExtensionData = false,
      NumberHandling = null,
      PropertyName = "DicOfficeId",
      JsonPropertyName = "dic_office_id",
      AttributeProviderFactory = static () => typeof(OfficeDetailsResponse).GetProperty("DicOfficeId", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, typeof(int?), Array.Empty<Type>(), null)
    };
    properties[0] = JsonMetadataServices.CreatePropertyInfo(options, info);

    var info1 = new JsonPropertyInfoValues<string>
    {
      IsProperty = true,
      IsPublic = true,
      IsVirtual = false,
      DeclaringType = typeof(OfficeDetailsResponse),
      Converter = null,
      Getter = static obj => ((OfficeDetailsResponse)obj).DesktopManifest,
      Setter = static (obj, value) => ((OfficeDetailsResponse)obj).DesktopManifest = value,
      IgnoreCondition = null,
      HasJsonInclude = false,
      IsExtensionData = false,
      NumberHandling = null,
      PropertyName = "DesktopManifest",
      JsonPropertyName = "desktop_manifest",
      AttributeProviderFactory = static () => typeof(OfficeDetailsResponse).GetProperty("DesktopManifest", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, typeof(string), Array.Empty<Type>(), null)
    };
    properties[1] = JsonMetadataServices.CreatePropertyInfo(options, info1);

    // ConnectorWorkMode is a nullable enum-typed value, and its converter is left unset here, so
    // its JSON form follows whatever the context's options choose for that type.
    var info2 = new JsonPropertyInfoValues<ConnectorWorkMode?>
    {
      IsProperty = true,
      IsPublic = true,
      IsVirtual = false,
      DeclaringType = typeof(OfficeDetailsResponse),
      Converter = null,
      Getter = static obj => ((OfficeDetailsResponse)obj).ConnectorWorkMode,
      Setter = static (obj, value) => ((OfficeDetailsResponse)obj).ConnectorWorkMode = value,
      IgnoreCondition = null,
      HasJsonInclude = false,
      IsExtensionData = false,
      NumberHandling = null,
      PropertyName = "ConnectorWorkMode",
      JsonPropertyName = "connector_work_mode",
      AttributeProviderFactory = static () => typeof(OfficeDetailsResponse).GetProperty("ConnectorWorkMode", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, typeof(ConnectorWorkMode?), Array.Empty<Type>(), null)
    };
    properties[2] = JsonMetadataServices.CreatePropertyInfo(options, info2);
    return properties;
  }

  // Writes OfficeDetailsResponse members in declaration order, each only when it is non-null. An
  // object with all three null therefore serializes as {}. DicOfficeId = 12 with DesktopManifest =
  // null gives {"dic_office_id":12} followed by connector_work_mode only if it is set.
  private void OfficeDetailsResponseSerializeHandler(Utf8JsonWriter writer, OfficeDetailsResponse? value)
  {
    if (value is null)
    {
      writer.WriteNullValue();
      return;
    }
    writer.WriteStartObject();
    var nv0 = value.DicOfficeId;
    if (nv0 is not null)
    {
      writer.WritePropertyName(PropName_dic_office_id);
      // Routed through NullableInt32 for the same reason as restriction_id in the Office writer.
      JsonSerializer.Serialize(writer, nv0, NullableInt32);
    }
    var v1 = value.DesktopManifest;
    if (v1 is not null)
    {
      writer.WriteString(PropName_desktop_manifest, v1);
    }
    var nv2 = value.ConnectorWorkMode;
    if (nv2 is not null)
    {
      writer.WritePropertyName(PropName_connector_work_mode);
      // Routed through the NullableConnectorWorkMode type info, so the enum's written form matches
      // what reading that type info expects.
      JsonSerializer.Serialize(writer, nv2, NullableConnectorWorkMode);
    }
    writer.WriteEndObject();
  }

  // The first access resolves the metadata through Options and caches it in _OrderMeta.
  public JsonTypeInfo<OrderMeta> OrderMeta => _OrderMeta ??= (JsonTypeInfo<OrderMeta>)Options.GetTypeInfo(typeof(OrderMeta))!;

  // Builds OrderMeta metadata by the same steps as OfficeDetailsResponse: parameterless
  // construction, properties from OrderMetaPropInit and fast writes from
  // OrderMetaSerializeHandler.
  private JsonTypeInfo<OrderMeta> Create_OrderMeta(JsonSerializerOptions options)
  {
    // A runtime converter registered for OrderMeta replaces the built metadata, as it does for the
    // other types.
    if (!TryGetTypeInfoForRuntimeCustomConverter<OrderMeta>(options, out var jsonTypeInfo))
    {
      var objectInfo = new JsonObjectInfoValues<OrderMeta>
      {
        ObjectCreator = static () => new OrderMeta(),
        ObjectWithParameterizedConstructorCreator = null,
        PropertyMetadataInitializer = _ => OrderMetaPropInit(options),
        ConstructorParameterMetadataInitializer = null,
        ConstructorAttributeProviderFactory = static () => typeof(OrderMeta).GetConstructor(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, Array.Empty<Type>(), null),
        SerializeHandler = OrderMetaSerializeHandler
      };

      jsonTypeInfo = JsonMetadataServices.CreateObjectInfo(options, objectInfo);
      // Number handling is cleared, so numeric members use whatever handling their own type infos
      // carry.
      jsonTypeInfo.NumberHandling = null;
    }

    // Marks the result as coming from this context on both paths before returning it.
    jsonTypeInfo.OriginatingResolver = this;
    return jsonTypeInfo;
  }
}
