#pragma warning disable CS0618 // Type or member is obsolete
#pragma warning disable CS0162 // Unreachable code
#nullable enable annotations
#nullable disable warnings
using ZalvoTia.Net;
using ZalvoTia.Net.PortalServer;
using ZalvoTia.Net.DorronorServer;
using ZalvoTia.Net.DorronorServer.Models;
using ZalvoTia.Net.UpdateServer;
using ZalvoTia.Net.WorkstationBootServer.Models;
using ZalvoTia.Utilities;
using ZalvoTia.Utilities.Models;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;

namespace ZalvoTia.Serialization
{
    public partial class DorronorJsonContext : JsonSerializerContext, IJsonTypeInfoResolver
    {
        /// <summary>
        /// The default <see cref="JsonSerializerOptions"/> and rules that were used to generate this context.
        /// </summary>
        protected override JsonSerializerOptions GeneratedSerializerOptions { get; } = s_defaultOptions;

        /// <summary>
        /// Initializes a new instance of the <see cref="DorronorJsonContext"/> class.
        /// </summary>
        public DorronorJsonContext() : base(null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DorronorJsonContext"/> class
        /// using the provided <see cref="JsonSerializerOptions"/>.
        /// </summary>
        public DorronorJsonContext(JsonSerializerOptions options) : base(options)
        {
        }

        /// <summary>
        /// Determines whether a type has a runtime custom converter registered and outputs a compatible <see cref="JsonTypeInfo{TJsonMetadataType}"/> in case it does.
        /// </summary>
        private static bool TryGetTypeInfoForRuntimeCustomConverter<TJsonMetadataType>(JsonSerializerOptions options, out JsonTypeInfo<TJsonMetadataType> jsonTypeInfo)
        {
            JsonConverter? converter = GetRuntimeConverterForType(typeof(TJsonMetadataType), options);
            if (converter != null)
            {
                jsonTypeInfo = JsonMetadataServices.CreateValueInfo<TJsonMetadataType>(options, converter);
                return true;
            }

            jsonTypeInfo = null;
            return false;
        }

        /// <summary>
        /// Resolves the applicable runtime converter for a type (if any).
        /// </summary>
        private static JsonConverter? GetRuntimeConverterForType(Type type, JsonSerializerOptions options)
        {
            for (int i = 0; i < options.Converters.Count; i++)
            {
                JsonConverter? runtimeConverter = options.Converters[i];
                if (runtimeConverter != null && runtimeConverter.CanConvert(type))
                {
                    return ExpandConverter(type, runtimeConverter, options, validateCanConvert: false);
                }
            }

            return null;
        }
    
        /// <summary>
        /// Expands user-defined factory converters via JsonConverterFactory.CreateConverter(Type, JsonSerializerOptions)
        /// and optionally verifies that they are compatible with the current type.
        /// </summary>
        private static JsonConverter ExpandConverter(Type type, JsonConverter converter, JsonSerializerOptions options, bool validateCanConvert = true)
        {
            if (validateCanConvert && !converter.CanConvert(type))
            {
                throw new InvalidOperationException(string.Format("The converter '{0}' is not compatible with the type '{1}'.", converter.GetType(), type));
            }
            
            if (converter is JsonConverterFactory factory)
            {
                converter = factory.CreateConverter(type, options);
                if (converter is null || converter is JsonConverterFactory)
                {
                    Throw(factory);
                }
            }

            return converter;

            [MethodImpl(MethodImplOptions.NoInlining)]
            static void Throw(JsonConverterFactory factory)
            {
                throw new InvalidOperationException(string.Format("The converter '{0}' cannot return null or a JsonConverterFactory instance.", factory.GetType()));
            }
        }

        /// <inheritdoc/>
        public override JsonTypeInfo? GetTypeInfo(Type type)
        {
            Options.TryGetTypeInfo(type, out JsonTypeInfo? info);
            return info;
        }

        JsonTypeInfo? IJsonTypeInfoResolver.GetTypeInfo(Type type, JsonSerializerOptions options)
        {
            if (type == typeof(bool))
            {
                return Create_Boolean(options);
            }

            if (type == typeof(double))
            {
                return Create_Double(options);
            }

            if (type == typeof(global::ZalvoTia.Net.Error))
            {
                return Create_Error(options);
            }

            if (type == typeof(global::ZalvoTia.Net.ErrorCode))
            {
                return Create_ErrorCode(options);
            }

            if (type == typeof(global::ZalvoTia.Net.PortalServer.Bundle))
            {
                return Create_Bundle(options);
            }

            if (type == typeof(global::ZalvoTia.Net.PortalServer.SetupInfo))
            {
                return Create_SetupInfo(options);
            }

            if (type == typeof(global::ZalvoTia.Net.DorronorServer.AppInfo))
            {
                return Create_AppInfo(options);
            }

            if (type == typeof(global::ZalvoTia.Net.DorronorServer.AppSettings))
            {
                return Create_AppSettings(options);
            }

            if (type == typeof(global::ZalvoTia.Net.DorronorServer.AuthRequest))
            {
                return Create_AuthRequest(options);
            }

            if (type == typeof(global::ZalvoTia.Net.DorronorServer.AuthResponse))
            {
                return Create_AuthResponse(options);
            }

            if (type == typeof(global::ZalvoTia.Net.DorronorServer.Build))
            {
                return Create_Build(options);
            }

            if (type == typeof(global::ZalvoTia.Net.DorronorServer.BuildSettings))
            {
                return Create_BuildSettings(options);
            }

            if (type == typeof(global::ZalvoTia.Net.DorronorServer.JobChangeStateRequest))
            {
                return Create_JobChangeStateRequest(options);
            }

            if (type == typeof(global::ZalvoTia.Net.DorronorServer.JobMeta))
            {
                return Create_JobMeta(options);
            }

            if (type == typeof(global::ZalvoTia.Net.DorronorServer.JobState))
            {
                return Create_JobState(options);
            }

            if (type == typeof(global::ZalvoTia.Net.DorronorServer.MediaItem))
            {
                return Create_MediaItem(options);
            }

            if (type == typeof(global::ZalvoTia.Net.DorronorServer.MediaItem[]))
            {
                return Create_MediaItemArray(options);
            }

            if (type == typeof(global::ZalvoTia.Net.DorronorServer.MeOfficeResponse))
            {
                return Create_MeOfficeResponse(options);
            }

            if (type == typeof(global::ZalvoTia.Net.DorronorServer.Models.CookieInfo))
            {
                return Create_CookieInfo(options);
            }

            if (type == typeof(global::ZalvoTia.Net.DorronorServer.Models.ExternalAccountSessionResponse))
            {
                return Create_ExternalAccountSessionResponse(options);
            }

            if (type == typeof(global::ZalvoTia.Net.DorronorServer.Models.Office))
            {
                return Create_DorronorServerModelsOffice(options);
            }

            if (type == typeof(global::ZalvoTia.Net.DorronorServer.Models.RegFile))
            {
                return Create_RegFile(options);
            }

            if (type == typeof(global::ZalvoTia.Net.DorronorServer.Models.RegFile[]))
            {
                return Create_RegFileArray(options);
            }

            if (type == typeof(global::ZalvoTia.Net.DorronorServer.Office))
            {
                return Create_DorronorServerOffice(options);
            }

            if (type == typeof(global::ZalvoTia.Net.DorronorServer.Office[]))
            {
                return Create_OfficeArray(options);
            }

            if (type == typeof(global::ZalvoTia.Net.DorronorServer.OfficeDetailsResponse))
            {
                return Create_OfficeDetailsResponse(options);
            }

            if (type == typeof(global::ZalvoTia.Net.DorronorServer.OrderMeta))
            {
                return Create_OrderMeta(options);
            }

            if (type == typeof(global::ZalvoTia.Net.DorronorServer.Organization))
            {
                return Create_Organization(options);
            }

            if (type == typeof(global::ZalvoTia.Net.DorronorServer.OrganizationInfo))
            {
                return Create_OrganizationInfo(options);
            }

            if (type == typeof(global::ZalvoTia.Net.DorronorServer.OrganizationResponse))
            {
                return Create_OrganizationResponse(options);
            }

            if (type == typeof(global::ZalvoTia.Net.DorronorServer.RestrictFile))
            {
                return Create_RestrictFile(options);
            }

            if (type == typeof(global::ZalvoTia.Net.DorronorServer.RestrictFile[]))
            {
                return Create_RestrictFileArray(options);
            }

            if (type == typeof(global::ZalvoTia.Net.DorronorServer.RestrictionBinding))
            {
                return Create_RestrictionBinding(options);
            }

            if (type == typeof(global::ZalvoTia.Net.DorronorServer.Tariff))
            {
                return Create_Tariff(options);
            }

            if (type == typeof(global::ZalvoTia.Net.DorronorServer.WorkstationRestrict))
            {
                return Create_WorkstationRestrict(options);
            }

            if (type == typeof(global::ZalvoTia.Net.DorronorServer.Zone))
            {
                return Create_Zone(options);
            }

            if (type == typeof(global::ZalvoTia.Net.DorronorServer.Zone[]))
            {
                return Create_ZoneArray(options);
            }

            if (type == typeof(global::ZalvoTia.Net.UpdateServer.Branch))
            {
                return Create_Branch(options);
            }

            if (type == typeof(global::ZalvoTia.Net.UpdateServer.Release))
            {
                return Create_Release(options);
            }

            if (type == typeof(global::ZalvoTia.Net.UpdateServer.Torrent))
            {
                return Create_Torrent(options);
            }

            if (type == typeof(global::ZalvoTia.Net.UpdateServer.Torrent[]))
            {
                return Create_TorrentArray(options);
            }

            if (type == typeof(global::ZalvoTia.Net.WorkstationBootServer.Models.WorkstationBootDhcpSettings))
            {
                return Create_WorkstationBootDhcpSettings(options);
            }

            if (type == typeof(global::ZalvoTia.Net.WorkstationBootServer.Models.WorkstationBootSettings))
            {
                return Create_WorkstationBootSettings(options);
            }

            if (type == typeof(global::ZalvoTia.Utilities.ConnectorWorkMode))
            {
                return Create_ConnectorWorkMode(options);
            }

            if (type == typeof(global::System.Nullable<global::ZalvoTia.Utilities.ConnectorWorkMode>))
            {
                return Create_NullableConnectorWorkMode(options);
            }

            if (type == typeof(global::ZalvoTia.Utilities.ErrorDescription))
            {
                return Create_ErrorDescription(options);
            }

            if (type == typeof(global::ZalvoTia.Utilities.Models.StartupArgs))
            {
                return Create_StartupArgs(options);
            }

            if (type == typeof(global::System.Collections.Generic.IEnumerable<global::ZalvoTia.Net.DorronorServer.Tariff>))
            {
                return Create_IEnumerableTariff(options);
            }

            if (type == typeof(global::System.Collections.Generic.IReadOnlyList<string>))
            {
                return Create_IReadOnlyListString(options);
            }

            if (type == typeof(global::System.Collections.Generic.List<global::ZalvoTia.Net.DorronorServer.Models.CookieInfo>))
            {
                return Create_ListCookieInfo(options);
            }

            if (type == typeof(global::System.Collections.Generic.List<global::ZalvoTia.Net.UpdateServer.Branch>))
            {
                return Create_ListBranch(options);
            }

            if (type == typeof(global::System.Collections.Generic.List<global::ZalvoTia.Net.UpdateServer.Release>))
            {
                return Create_ListRelease(options);
            }

            if (type == typeof(global::System.DateTime))
            {
                return Create_DateTime(options);
            }

            if (type == typeof(global::System.Text.Json.JsonElement))
            {
                return Create_JsonElement(options);
            }

            if (type == typeof(int))
            {
                return Create_Int32(options);
            }

            if (type == typeof(int?))
            {
                return Create_NullableInt32(options);
            }

            if (type == typeof(int[]))
            {
                return Create_Int32Array(options);
            }

            if (type == typeof(object))
            {
                return Create_Object(options);
            }

            if (type == typeof(string))
            {
                return Create_String(options);
            }

            if (type == typeof(string[]))
            {
                return Create_StringArray(options);
            }

            return null;
        }

        private JsonTypeInfo<global::System.Collections.Generic.List<global::ZalvoTia.Net.UpdateServer.Release>> Create_ListRelease(JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::System.Collections.Generic.List<global::ZalvoTia.Net.UpdateServer.Release>> (options, out JsonTypeInfo<global::System.Collections.Generic.List<global::ZalvoTia.Net.UpdateServer.Release>> jsonTypeInfo))
            {
                JsonCollectionInfoValues<global::System.Collections.Generic.List<global::ZalvoTia.Net.UpdateServer.Release>> collectionInfo = new()
                {
                    ObjectCreator = static () => new global::System.Collections.Generic.List<global::ZalvoTia.Net.UpdateServer.Release>(),
                    SerializeHandler = ListReleaseSerializeHandler
                };

                jsonTypeInfo = JsonMetadataServices.CreateListInfo<global::System.Collections.Generic.List<global::ZalvoTia.Net.UpdateServer.Release>, global::ZalvoTia.Net.UpdateServer.Release>(options, collectionInfo);
                jsonTypeInfo.NumberHandling = default;
            }

            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }

        private void ListReleaseSerializeHandler(Utf8JsonWriter writer, global::System.Collections.Generic.List<global::ZalvoTia.Net.UpdateServer.Release> value)
        {
            if (value == null)
            {
                writer.WriteNullValue();
                return;
            }

            writer.WriteStartArray();

            for (int i = 0; i < value.Count; i++)
            {
                ReleaseSerializeHandler(writer, value[i]);
            }

            writer.WriteEndArray();
        }
        /// <summary>
        /// Defines the source generated JSON serialization contract metadata for a given type.
        /// </summary>
        public JsonTypeInfo<global::System.DateTime> DateTime
        {
            get => _DateTime ??= (JsonTypeInfo<global::System.DateTime>)Options.GetTypeInfo(typeof(global::System.DateTime));
        }

        private JsonTypeInfo<global::System.DateTime> Create_DateTime(JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::System.DateTime> (options, out JsonTypeInfo<global::System.DateTime> jsonTypeInfo))
            {
                jsonTypeInfo = JsonMetadataServices.CreateValueInfo<global::System.DateTime>(options, JsonMetadataServices.DateTimeConverter);
            }

            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }

        /// <summary>
        /// Defines the source generated JSON serialization contract metadata for a given type.
        /// </summary>
        public JsonTypeInfo<global::System.Text.Json.JsonElement> JsonElement
        {
            get => _JsonElement ??= (JsonTypeInfo<global::System.Text.Json.JsonElement>)Options.GetTypeInfo(typeof(global::System.Text.Json.JsonElement));
        }

        private JsonTypeInfo<global::System.Text.Json.JsonElement> Create_JsonElement(JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::System.Text.Json.JsonElement> (options, out JsonTypeInfo<global::System.Text.Json.JsonElement> jsonTypeInfo))
            {
                jsonTypeInfo = JsonMetadataServices.CreateValueInfo<global::System.Text.Json.JsonElement>(options, JsonMetadataServices.JsonElementConverter);
            }

            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }

        /// <summary>
        /// Defines the source generated JSON serialization contract metadata for a given type.
        /// </summary>
        public JsonTypeInfo<int> Int32
        {
            get => _Int32 ??= (JsonTypeInfo<int>)Options.GetTypeInfo(typeof(int));
        }

        private JsonTypeInfo<int> Create_Int32(JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<int> (options, out JsonTypeInfo<int> jsonTypeInfo))
            {
                jsonTypeInfo = JsonMetadataServices.CreateValueInfo<int>(options, JsonMetadataServices.Int32Converter);
            }

            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }

        /// <summary>
        /// Defines the source generated JSON serialization contract metadata for a given type.
        /// </summary>
        public JsonTypeInfo<int?> NullableInt32
        {
            get => _NullableInt32 ??= (JsonTypeInfo<int?>)Options.GetTypeInfo(typeof(int?));
        }

        private JsonTypeInfo<int?> Create_NullableInt32(JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<int?> (options, out JsonTypeInfo<int?> jsonTypeInfo))
            {
                JsonConverter<int?> converter = JsonMetadataServices.GetNullableConverter<int>(options);
                jsonTypeInfo = JsonMetadataServices.CreateValueInfo<int?>(options, converter);
            }

            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }

        /// <summary>
        /// Defines the source generated JSON serialization contract metadata for a given type.
        /// </summary>
        public JsonTypeInfo<int[]> Int32Array
        {
            get => _Int32Array ??= (JsonTypeInfo<int[]>)Options.GetTypeInfo(typeof(int[]));
        }

        private JsonTypeInfo<int[]> Create_Int32Array(JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<int[]> (options, out JsonTypeInfo<int[]> jsonTypeInfo))
            {
                JsonCollectionInfoValues<int[]> collectionInfo = new()
                {
                    ObjectCreator = null,
                    SerializeHandler = Int32ArraySerializeHandler
                };

                jsonTypeInfo = JsonMetadataServices.CreateArrayInfo<int>(options, collectionInfo);
                jsonTypeInfo.NumberHandling = default;
            }

            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }

        private void Int32ArraySerializeHandler(Utf8JsonWriter writer, int[] value)
        {
            if (value == null)
            {
                writer.WriteNullValue();
                return;
            }

            writer.WriteStartArray();

            for (int i = 0; i < value.Length; i++)
            {
                writer.WriteNumberValue(value[i]);
            }

            writer.WriteEndArray();
        }

        /// <summary>
        /// Defines the source generated JSON serialization contract metadata for a given type.
        /// </summary>
        public JsonTypeInfo<object> Object
        {
            get => _Object ??= (JsonTypeInfo<object>)Options.GetTypeInfo(typeof(object));
        }

        private JsonTypeInfo<object> Create_Object(JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<object> (options, out JsonTypeInfo<object> jsonTypeInfo))
            {
                jsonTypeInfo = JsonMetadataServices.CreateValueInfo<object>(options, JsonMetadataServices.ObjectConverter);
            }

            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }

        /// <summary>
        /// Defines the source generated JSON serialization contract metadata for a given type.
        /// </summary>
        public JsonTypeInfo<string> String
        {
            get => _String ??= (JsonTypeInfo<string>)Options.GetTypeInfo(typeof(string));
        }

        private JsonTypeInfo<string> Create_String(JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<string> (options, out JsonTypeInfo<string> jsonTypeInfo))
            {
                jsonTypeInfo = JsonMetadataServices.CreateValueInfo<string>(options, JsonMetadataServices.StringConverter);
            }

            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }

        /// <summary>
        /// Defines the source generated JSON serialization contract metadata for a given type.
        /// </summary>
        public JsonTypeInfo<string[]> StringArray
        {
            get => _StringArray ??= (JsonTypeInfo<string[]>)Options.GetTypeInfo(typeof(string[]));
        }

        private JsonTypeInfo<string[]> Create_StringArray(JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<string[]> (options, out JsonTypeInfo<string[]> jsonTypeInfo))
            {
                JsonCollectionInfoValues<string[]> collectionInfo = new()
                {
                    ObjectCreator = null,
                    SerializeHandler = StringArraySerializeHandler
                };

                jsonTypeInfo = JsonMetadataServices.CreateArrayInfo<string>(options, collectionInfo);
                jsonTypeInfo.NumberHandling = default;
            }

            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }

        private void StringArraySerializeHandler(Utf8JsonWriter writer, string[] value)
        {
            if (value == null)
            {
                writer.WriteNullValue();
                return;
            }

            writer.WriteStartArray();

            for (int i = 0; i < value.Length; i++)
            {
                writer.WriteStringValue(value[i]);
            }

            writer.WriteEndArray();
        }
    }
}
