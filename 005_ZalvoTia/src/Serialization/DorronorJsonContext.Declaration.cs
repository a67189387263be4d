#pragma warning disable CS0618
#pragma warning disable IDE0005
#pragma warning disable IDE1006
#pragma warning disable IL2026
#pragma warning disable IL3050

namespace ZalvoTia.Serialization
{
    using ZalvoTia.Net;
    using ZalvoTia.Net.PortalServer;
    using ZalvoTia.Net.DorronorServer;
    using ZalvoTia.Net.DorronorServer.Models;
    using ZalvoTia.Net.UpdateServer;
    using ZalvoTia.Utilities.Models;
    using System;
    using System.Collections.Generic;
    using System.Text.Json;
    using System.Text.Json.Serialization;
    using System.Text.Json.Serialization.Metadata;

    /// <summary>
    /// Source generated AOT JSON
    /// </summary>
    [JsonSourceGenerationOptions(PropertyNameCaseInsensitive = true, DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull, WriteIndented = true)]
    [System.CodeDom.Compiler.GeneratedCode("System.Text.Json.SourceGeneration", "9.0.12.47515")]
    [JsonSerializable(typeof(Error))]
    [JsonSerializable(typeof(AuthRequest))]
    [JsonSerializable(typeof(AuthResponse))]
    [JsonSerializable(typeof(OrganizationResponse))]
    [JsonSerializable(typeof(Zone))]
    [JsonSerializable(typeof(Office))]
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
    [JsonSerializable(typeof(Tariff))]
    [JsonSerializable(typeof(IEnumerable<Tariff>))]
    [JsonSerializable(typeof(OrderMeta))]
    [JsonSerializable(typeof(JobChangeStateRequest))]
    [JsonSerializable(typeof(JobMeta))]
    [JsonSerializable(typeof(Bundle))]
    [JsonSerializable(typeof(SetupInfo))]
    [JsonSerializable(typeof(ZalvoTia.Net.UpdateServer.Branch))]
    [JsonSerializable(typeof(List<ZalvoTia.Net.UpdateServer.Branch>))]
    [JsonSerializable(typeof(ZalvoTia.Net.UpdateServer.Release))]
    [JsonSerializable(typeof(List<ZalvoTia.Net.UpdateServer.Release>))]
    [JsonSerializable(typeof(ZalvoTia.Net.UpdateServer.Torrent))]
    [JsonSerializable(typeof(StartupArgs))]
    [JsonSerializable(typeof(JsonElement))]
    public partial class DorronorJsonContext : JsonSerializerContext, IJsonTypeInfoResolver
    {
        private JsonTypeInfo<SetupInfo> _SetupInfo;
        private JsonTypeInfo<AppInfo> _AppInfo;
        private JsonTypeInfo<AppSettings> _AppSettings;
        private JsonTypeInfo<AuthRequest> _AuthRequest;
        private JsonTypeInfo<AuthResponse> _AuthResponse;
        private JsonTypeInfo<Build> _Build;
        private JsonTypeInfo<BuildSettings> _BuildSettings;
        private JsonTypeInfo<JobChangeStateRequest> _JobChangeStateRequest;
        private JsonTypeInfo<JobMeta> _JobMeta;
        private JsonTypeInfo<ZalvoTia.Net.DorronorServer.JobState> _JobState;
        private JsonTypeInfo<MediaItem> _MediaItem;
        private JsonTypeInfo<MediaItem[]> _MediaItemArray;
        private JsonTypeInfo<MeOfficeResponse> _MeOfficeResponse;
        private JsonTypeInfo<RegFile> _RegFile;
        private JsonTypeInfo<RegFile[]> _RegFileArray;
        private JsonTypeInfo<Office> _Office;
        private JsonTypeInfo<Office[]> _OfficeArray;
        private JsonTypeInfo<OfficeDetailsResponse> _OfficeDetailsResponse;
        private JsonTypeInfo<OrderMeta> _OrderMeta;
        private JsonTypeInfo<Organization> _Organization;
        private JsonTypeInfo<OrganizationInfo> _OrganizationInfo;
        private JsonTypeInfo<OrganizationResponse> _OrganizationResponse;
        private JsonTypeInfo<RestrictFile> _RestrictFile;
        private JsonTypeInfo<RestrictFile[]> _RestrictFileArray;
        private JsonTypeInfo<RestrictionBinding> _RestrictionBinding;
        private JsonTypeInfo<Tariff> _Tariff;
        private JsonTypeInfo<WorkstationRestrict> _WorkstationRestrict;
        private JsonTypeInfo<Zone> _Zone;
        private JsonTypeInfo<Zone[]> _ZoneArray;
        private JsonTypeInfo<ZalvoTia.Net.UpdateServer.Branch> _Branch;
        private JsonTypeInfo<ZalvoTia.Net.UpdateServer.Release> _Release;
        private JsonTypeInfo<ZalvoTia.Net.UpdateServer.Torrent> _Torrent;
        private JsonTypeInfo<ZalvoTia.Net.UpdateServer.Torrent[]> _TorrentArray;
        private JsonTypeInfo<StartupArgs> _StartupArgs;
        private JsonTypeInfo<IEnumerable<Tariff>> _IEnumerableTariff;
        private JsonTypeInfo<List<ZalvoTia.Net.UpdateServer.Branch>> _ListBranch;
        private JsonTypeInfo<List<ZalvoTia.Net.UpdateServer.Release>> _ListRelease;
        private JsonTypeInfo<DateTime> _DateTime;
        private JsonTypeInfo<JsonElement> _JsonElement;
        private JsonTypeInfo<int> _Int32;
        private JsonTypeInfo<int?> _NullableInt32;
        private JsonTypeInfo<int[]> _Int32Array;
        private JsonTypeInfo<object> _Object;
        private JsonTypeInfo<string> _String;
        private JsonTypeInfo<string[]> _StringArray;

        private const global::System.Reflection.BindingFlags InstanceMemberBindingFlags = global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic;

        /// <summary>
        /// The bool type metadata
        /// </summary>
        private JsonTypeInfo<bool> _Boolean;
        public JsonTypeInfo<bool> Boolean
        {
            get => _Boolean ??= (JsonTypeInfo<bool>)Options.GetTypeInfo(typeof(bool));
        }
        private JsonTypeInfo<bool> Create_Boolean(JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<bool>(options, out JsonTypeInfo<bool> jsonTypeInfo))
            {
                jsonTypeInfo = JsonMetadataServices.CreateValueInfo<bool>(options, JsonMetadataServices.BooleanConverter);
            }
            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }
        /// <summary>
        /// The double type metadata
        /// </summary>
        private JsonTypeInfo<double> _Double;
        public JsonTypeInfo<double> Double
        {
            get => _Double ??= (JsonTypeInfo<double>)Options.GetTypeInfo(typeof(double));
        }
        private JsonTypeInfo<double> Create_Double(JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<double>(options, out JsonTypeInfo<double> jsonTypeInfo))
            {
                jsonTypeInfo = JsonMetadataServices.CreateValueInfo<double>(options, JsonMetadataServices.DoubleConverter);
            }
            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }
        /// <summary>
        /// The Error type metadata
        /// </summary>
        private JsonTypeInfo<Error> _Error;
        public JsonTypeInfo<Error> Error
        {
            get => _Error ??= (JsonTypeInfo<Error>)Options.GetTypeInfo(typeof(Error));
        }
        private JsonTypeInfo<Error> Create_Error(JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<Error>(options, out JsonTypeInfo<Error> jsonTypeInfo))
            {
                JsonObjectInfoValues<Error> objectInfo = new JsonObjectInfoValues<Error>
                {
                    ObjectCreator = () => new Error(),
                    ObjectWithParameterizedConstructorCreator = null,
                    PropertyMetadataInitializer = _ => ErrorPropInit(options),
                    ConstructorParameterMetadataInitializer = null,
                    ConstructorAttributeProviderFactory = () => typeof(Error).GetConstructor(InstanceMemberBindingFlags, binder: null, global::System.Array.Empty<global::System.Type>(), modifiers: null),
                    SerializeHandler = ErrorSerializeHandler
                };

                jsonTypeInfo = JsonMetadataServices.CreateObjectInfo<Error>(options, objectInfo);
                jsonTypeInfo.NumberHandling = null;
            }
            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }

        private static JsonPropertyInfo[] ErrorPropInit(JsonSerializerOptions options)
        {
            var properties = new JsonPropertyInfo[2];

            var info0 = new JsonPropertyInfoValues<ErrorCode>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(Error),
                Converter = null,
                Getter = static obj => ((Error)obj).Code,
                Setter = null,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Code",
                JsonPropertyName = "code",
                AttributeProviderFactory = static () => typeof(Error).GetProperty("Code", InstanceMemberBindingFlags, null, typeof(ErrorCode), global::System.Array.Empty<global::System.Type>(), null)
            };

            properties[0] = JsonMetadataServices.CreatePropertyInfo<ErrorCode>(options, info0);

            var info1 = new JsonPropertyInfoValues<string>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(Error),
                Converter = null,
                Getter = static obj => ((Error)obj).ErrorMessage,
                Setter = null,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "ErrorMessage",
                JsonPropertyName = "detail",
                AttributeProviderFactory = static () => typeof(Error).GetProperty("ErrorMessage", InstanceMemberBindingFlags, null, typeof(string), global::System.Array.Empty<global::System.Type>(), null)
            };

            properties[1] = JsonMetadataServices.CreatePropertyInfo<string>(options, info1);

            return properties;
        }

        private void ErrorSerializeHandler(Utf8JsonWriter writer, Error? value)
        {
            if (value == null)
            {
                writer.WriteNullValue();
                return;
            }

            writer.WriteStartObject();

            writer.WritePropertyName(PropName_code);
            JsonSerializer.Serialize<ErrorCode>(writer, value.Code, ErrorCode);
            string? valuedetail = value.ErrorMessage;
            if (valuedetail is not null)
                writer.WriteString(PropName_detail, valuedetail);

            writer.WriteEndObject();
        }

        /// <summary>
        /// The ZalvoTia.Net.ErrorCode type metadata
        /// </summary>
        private JsonTypeInfo<ErrorCode> _ErrorCode;
        public JsonTypeInfo<ErrorCode> ErrorCode
        {
            get => _ErrorCode ??= (JsonTypeInfo<ErrorCode>)Options.GetTypeInfo(typeof(ErrorCode));
        }
        private JsonTypeInfo<ErrorCode> Create_ErrorCode(JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<ErrorCode>(options, out JsonTypeInfo<ErrorCode> jsonTypeInfo))
            {
                jsonTypeInfo = JsonMetadataServices.CreateValueInfo<ErrorCode>(options, JsonMetadataServices.GetEnumConverter<ErrorCode>(options));
            }
            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }
        /// <summary>
        /// The ZalvoTia.Net.PortalServer.Bundle type metadata
        /// </summary>
        private JsonTypeInfo<Bundle> _Bundle;
        public JsonTypeInfo<Bundle> Bundle
        {
            get => _Bundle ??= (JsonTypeInfo<Bundle>)Options.GetTypeInfo(typeof(Bundle));
        }
        private JsonTypeInfo<Bundle> Create_Bundle(JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<Bundle>(options, out JsonTypeInfo<Bundle> jsonTypeInfo))
            {
                JsonObjectInfoValues<Bundle> objectInfo = new JsonObjectInfoValues<Bundle>
                {
                    ObjectCreator = () => new Bundle(),
                    ObjectWithParameterizedConstructorCreator = null,
                    PropertyMetadataInitializer = _ => BundlePropInit(options),
                    ConstructorParameterMetadataInitializer = null,
                    ConstructorAttributeProviderFactory = () => typeof(Bundle).GetConstructor(InstanceMemberBindingFlags, binder: null, global::System.Array.Empty<global::System.Type>(), modifiers: null),
                    SerializeHandler = BundleSerializeHandler
                };

                jsonTypeInfo = JsonMetadataServices.CreateObjectInfo<Bundle>(options, objectInfo);
                jsonTypeInfo.NumberHandling = null;
            }
            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }
    }
}
