/*
 * Maps the server's job, media and office types to and from snake_case JSON for
 * DorronorJsonContext. A public property such as MediaItem asks Options.GetTypeInfo for its type
 * on first use and caches the result. The matching Create_ method then builds that metadata. If a
 * runtime converter is registered for the type, the method uses that converter. Otherwise it
 * assembles object, array or enum metadata, with PropInit methods supplying per-member getters,
 * setters and JSON names. Serialize handlers write some types straight to a Utf8JsonWriter, and
 * every info is stamped with this context as its originating resolver.
 */
#nullable disable annotations
#nullable disable warnings

using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;

namespace ZalvoTia.Serialization
{
    public partial class DorronorJsonContext
    {
        /// <summary>
        /// Builds JobMeta metadata from options. Create_MediaItem and Create_MeOfficeResponse
        /// follow the same steps: runtime converter check, object metadata, then resolver stamp.
        /// </summary>
        private JsonTypeInfo<global::ZalvoTia.Net.DorronorServer.JobMeta> Create_JobMeta(JsonSerializerOptions options)
        {
            // When a converter for JobMeta is registered on the options, the helper supplies the
            // info and the object metadata below is skipped entirely.
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::ZalvoTia.Net.DorronorServer.JobMeta>(options, out JsonTypeInfo<global::ZalvoTia.Net.DorronorServer.JobMeta> objectInfo))
            {
                // The parameterless constructor creates instances while reading. The property
                // initializer ignores its argument and uses the captured options, so members are
                // resolved against the same options as the type.
                JsonObjectInfoValues<global::ZalvoTia.Net.DorronorServer.JobMeta> objectInfoValues = new()
                {
                    ObjectCreator = static () => new global::ZalvoTia.Net.DorronorServer.JobMeta(),
                    ObjectWithParameterizedConstructorCreator = null,
                    PropertyMetadataInitializer = _ => JobMetaPropInit(options),
                    ConstructorParameterMetadataInitializer = null,
                    ConstructorAttributeProviderFactory = static () => typeof(global::ZalvoTia.Net.DorronorServer.JobMeta).GetConstructor(global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, binder: null, global::System.Array.Empty<global::System.Type>(), modifiers: null),
                    SerializeHandler = JobMetaSerializeHandler
                };

                // The property list is not built here. JobMetaPropInit runs only when the library
                // first asks for the members.
                objectInfo = JsonMetadataServices.CreateObjectInfo<global::ZalvoTia.Net.DorronorServer.JobMeta>(options, objectInfoValues);
                // Null leaves number handling to each member and to the options, with no
                // type-level override.
                objectInfo.NumberHandling = null;
            }

            // Set on both the converter path and the metadata path, so every returned info reports
            // this context as its source.
            objectInfo.OriginatingResolver = this;
            return objectInfo;
        }

        /// <summary>
        /// Each entry pairs a getter and setter delegate with the JSON name used on the wire; the
        /// array slot order is the order the library sees the members in.
        /// </summary>
        private static JsonPropertyInfo[] JobMetaPropInit(JsonSerializerOptions options)
        {
            // The size must match the number of entries filled below. A larger array would leave
            // null slots, and a smaller one would throw on assignment.
            JsonPropertyInfo[] properties = new JsonPropertyInfo[1];

            // PagesPrinted is a field, not a property, which is why IsProperty is false and the
            // attribute lookup uses GetField instead of GetProperty.
            var info0 = new JsonPropertyInfoValues<int>
            {
                IsProperty = false,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::ZalvoTia.Net.DorronorServer.JobMeta),
                Converter = null,
                Getter = static obj => ((global::ZalvoTia.Net.DorronorServer.JobMeta)obj).PagesPrinted,
                Setter = static (obj, value) => ((global::ZalvoTia.Net.DorronorServer.JobMeta)obj).PagesPrinted = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "PagesPrinted",
#nullable enable annotations
                JsonPropertyName = "pages_printed",
#nullable disable annotations
                AttributeProviderFactory = static () => typeof(global::ZalvoTia.Net.DorronorServer.JobMeta).GetField("PagesPrinted", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance),
            };
            // Reading JSON null into this int member fails, because int cannot hold null.
            properties[0] = JsonMetadataServices.CreatePropertyInfo<int>(options, info0);

            return properties;
        }

        /// <summary>
        /// Writes JobMeta directly through the writer instead of walking the property metadata.
        /// </summary>
        private void JobMetaSerializeHandler(global::System.Text.Json.Utf8JsonWriter writer, global::ZalvoTia.Net.DorronorServer.JobMeta? value)
        {
            // A null JobMeta becomes the JSON literal null rather than an object.
            if (value == null)
            {
                writer.WriteNullValue();
                return;
            }

            writer.WriteStartObject();

            writer.WriteEndObject();
        }

        public JsonTypeInfo<global::ZalvoTia.Net.DorronorServer.JobState> JobState
        {
            // The first read resolves through the options and stores the result, so later reads
            // return the cached instance without another lookup.
            get => _JobState ??= (JsonTypeInfo<global::ZalvoTia.Net.DorronorServer.JobState>)Options.GetTypeInfo(typeof(global::ZalvoTia.Net.DorronorServer.JobState));
        }

        /// <summary>
        /// JobState is an enum, so it gets value metadata with a single converter instead of a
        /// member list.
        /// </summary>
        private JsonTypeInfo<global::ZalvoTia.Net.DorronorServer.JobState> Create_JobState(JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::ZalvoTia.Net.DorronorServer.JobState>(options, out JsonTypeInfo<global::ZalvoTia.Net.DorronorServer.JobState> jsonTypeInfo))
            {
                // Unless a JobState converter is registered on the options, values go through the
                // library's built-in enum converter.
                jsonTypeInfo = JsonMetadataServices.CreateValueInfo<global::ZalvoTia.Net.DorronorServer.JobState>(options, JsonMetadataServices.GetEnumConverter<global::ZalvoTia.Net.DorronorServer.JobState>(options));
            }

            // The resolver stamp is applied whichever branch produced the info.
            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }

        public JsonTypeInfo<global::ZalvoTia.Net.DorronorServer.MediaItem> MediaItem
        {
            get => _MediaItem ??= (JsonTypeInfo<global::ZalvoTia.Net.DorronorServer.MediaItem>)Options.GetTypeInfo(typeof(global::ZalvoTia.Net.DorronorServer.MediaItem));
        }

        /// <summary>
        /// Follows the same converter check, object metadata and resolver stamp as Create_JobMeta,
        /// using MediaItemPropInit for members and MediaItemSerializeHandler for writing.
        /// </summary>
        private JsonTypeInfo<global::ZalvoTia.Net.DorronorServer.MediaItem> Create_MediaItem(JsonSerializerOptions options)
        {
            // A converter registered for MediaItem replaces the member metadata and the direct
            // handler below.
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::ZalvoTia.Net.DorronorServer.MediaItem>(options, out JsonTypeInfo<global::ZalvoTia.Net.DorronorServer.MediaItem> objectInfo))
            {
                JsonObjectInfoValues<global::ZalvoTia.Net.DorronorServer.MediaItem> objectInfoValues = new()
                {
                    ObjectCreator = static () => new global::ZalvoTia.Net.DorronorServer.MediaItem(),
                    ObjectWithParameterizedConstructorCreator = null,
                    PropertyMetadataInitializer = _ => MediaItemPropInit(options),
                    ConstructorParameterMetadataInitializer = null,
                    ConstructorAttributeProviderFactory = static () => typeof(global::ZalvoTia.Net.DorronorServer.MediaItem).GetConstructor(global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, binder: null, global::System.Array.Empty<global::System.Type>(), modifiers: null),
                    SerializeHandler = MediaItemSerializeHandler
                };

                // The handler set above is used for writing. Reading always goes through the
                // member metadata from MediaItemPropInit.
                objectInfo = JsonMetadataServices.CreateObjectInfo<global::ZalvoTia.Net.DorronorServer.MediaItem>(options, objectInfoValues);
                objectInfo.NumberHandling = null;
            }

            objectInfo.OriginatingResolver = this;
            return objectInfo;
        }

        /// <summary>
        /// Exposes three string members of MediaItem. Their JSON names are download_url, file_name
        /// and hash.
        /// </summary>
        private static JsonPropertyInfo[] MediaItemPropInit(JsonSerializerOptions options)
        {
            // The size matches the three entries below, at indexes 0 to 2.
            JsonPropertyInfo[] properties = new JsonPropertyInfo[3];

            // The setter's ! only silences the nullable check. A JSON null for download_url is
            // still stored as null.
            var info0 = new JsonPropertyInfoValues<string?>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::ZalvoTia.Net.DorronorServer.MediaItem),
                Converter = null,
                Getter = static obj => ((global::ZalvoTia.Net.DorronorServer.MediaItem)obj).DownloadUrl,
                Setter = static (obj, value) => ((global::ZalvoTia.Net.DorronorServer.MediaItem)obj).DownloadUrl = value!,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "DownloadUrl",
#nullable enable annotations
                JsonPropertyName = "download_url",
#nullable disable annotations
                AttributeProviderFactory = static () => typeof(global::ZalvoTia.Net.DorronorServer.MediaItem).GetProperty("DownloadUrl", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, binder: null, typeof(string), global::System.Array.Empty<global::System.Type>(), modifiers: null),
            };
            // Slot 0 gives download_url first place in the member order.
            properties[0] = JsonMetadataServices.CreatePropertyInfo<string?>(options, info0);

            // file_name follows the same rules as download_url: a string property, a JSON null
            // stored as null, and a lookup by name and exact string type.
            var info1 = new JsonPropertyInfoValues<string?>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::ZalvoTia.Net.DorronorServer.MediaItem),
                Converter = null,
                Getter = static obj => ((global::ZalvoTia.Net.DorronorServer.MediaItem)obj).FileName,
                Setter = static (obj, value) => ((global::ZalvoTia.Net.DorronorServer.MediaItem)obj).FileName = value!,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "FileName",
#nullable enable annotations
                JsonPropertyName = "file_name",
#nullable disable annotations
                AttributeProviderFactory = static () => typeof(global::ZalvoTia.Net.DorronorServer.MediaItem).GetProperty("FileName", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, binder: null, typeof(string), global::System.Array.Empty<global::System.Type>(), modifiers: null),
            };
            properties[1] = JsonMetadataServices.CreatePropertyInfo<string?>(options, info1);

            // hash is the last member and takes slot 2.
            var info2 = new JsonPropertyInfoValues<string?>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::ZalvoTia.Net.DorronorServer.MediaItem),
                Converter = null,
                Getter = static obj => ((global::ZalvoTia.Net.DorronorServer.MediaItem)obj).Hash,
                Setter = static (obj, value) => ((global::ZalvoTia.Net.DorronorServer.MediaItem)obj).Hash = value!,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Hash",
#nullable enable annotations
                JsonPropertyName = "hash",
#nullable disable annotations
                AttributeProviderFactory = static () => typeof(global::ZalvoTia.Net.DorronorServer.MediaItem).GetProperty("Hash", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, binder: null, typeof(string), global::System.Array.Empty<global::System.Type>(), modifiers: null),
            };
            // All three slots are now filled, so the returned array holds no nulls.
            properties[2] = JsonMetadataServices.CreatePropertyInfo<string?>(options, info2);

            return properties;
        }

        /// <summary>
        /// Writes MediaItem members in a fixed order: download_url, file_name, then hash.
        /// </summary>
        private void MediaItemSerializeHandler(global::System.Text.Json.Utf8JsonWriter writer, global::ZalvoTia.Net.DorronorServer.MediaItem? value)
        {
            if (value == null)
            {
                writer.WriteNullValue();
                return;
            }

            // From here each member is written only when it is not null. For example, DownloadUrl
            // null, FileName "a.pdf" and Hash "h1" give {"file_name":"a.pdf","hash":"h1"}.
            writer.WriteStartObject();

            {
                // Each member is read into its own block-scoped local, so the three blocks can
                // reuse the name propVal.
                string? propVal = value.DownloadUrl;
                // A null member is left out of the object entirely rather than written as a JSON
                // null.
                if (propVal != null)
                {
                    writer.WriteString(PropName_download_url, propVal);
                }
            }

            {
                string? propVal = value.FileName;
                if (propVal != null)
                {
                    writer.WriteString(PropName_file_name, propVal);
                }
            }

            {
                string? propVal = value.Hash;
                if (propVal != null)
                {
                    writer.WriteString(PropName_hash, propVal);
                }
            }

            // Closes the object even when all three members were null, giving {}.
            writer.WriteEndObject();
        }

        public JsonTypeInfo<global::ZalvoTia.Net.DorronorServer.MediaItem[]> MediaItemArray
        {
            // Caches the array metadata after the first lookup, just as the single-item properties
            // do.
            get => _MediaItemArray ??= (JsonTypeInfo<global::ZalvoTia.Net.DorronorServer.MediaItem[]>)Options.GetTypeInfo(typeof(global::ZalvoTia.Net.DorronorServer.MediaItem[]));
        }

        /// <summary>
        /// Builds metadata for MediaItem[], using the library's array support for reading and
        /// MediaItemArraySerializeHandler for writing.
        /// </summary>
        private JsonTypeInfo<global::ZalvoTia.Net.DorronorServer.MediaItem[]> Create_MediaItemArray(JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::ZalvoTia.Net.DorronorServer.MediaItem[]>(options, out JsonTypeInfo<global::ZalvoTia.Net.DorronorServer.MediaItem[]> jsonTypeInfo))
            {
                // No creator is given because the library builds the array itself while reading.
                JsonCollectionInfoValues<global::ZalvoTia.Net.DorronorServer.MediaItem[]> collectionInfo = new()
                {
                    ObjectCreator = null,
                    SerializeHandler = MediaItemArraySerializeHandler
                };

                // The element type argument is MediaItem, so each element is read using
                // MediaItem's metadata.
                jsonTypeInfo = JsonMetadataServices.CreateArrayInfo<global::ZalvoTia.Net.DorronorServer.MediaItem>(options, collectionInfo);
                jsonTypeInfo.NumberHandling = null;
            }

            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }

        /// <summary>
        /// A null array becomes JSON null, and an empty array becomes [].
        /// </summary>
        private void MediaItemArraySerializeHandler(global::System.Text.Json.Utf8JsonWriter writer, global::ZalvoTia.Net.DorronorServer.MediaItem[]? value)
        {
            if (value == null)
            {
                writer.WriteNullValue();
                return;
            }

            writer.WriteStartArray();
            // Elements are written in index order, so the JSON order matches the array order.
            for (int i = 0; i < value.Length; i++)
            {
                // Each element goes through the single-item handler, so a null element appears as
                // null. For example, [item, null] becomes [{...}, null].
                MediaItemSerializeHandler(writer, value[i]);
            }
            writer.WriteEndArray();
        }

        public JsonTypeInfo<global::ZalvoTia.Net.DorronorServer.MeOfficeResponse> MeOfficeResponse
        {
            get => _MeOfficeResponse ??= (JsonTypeInfo<global::ZalvoTia.Net.DorronorServer.MeOfficeResponse>)Options.GetTypeInfo(typeof(global::ZalvoTia.Net.DorronorServer.MeOfficeResponse));
        }

        /// <summary>
        /// Follows the same converter check, object metadata and resolver stamp as
        /// Create_MediaItem, with members from MeOfficeResponsePropInit.
        /// </summary>
        private JsonTypeInfo<global::ZalvoTia.Net.DorronorServer.MeOfficeResponse> Create_MeOfficeResponse(JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::ZalvoTia.Net.DorronorServer.MeOfficeResponse>(options, out JsonTypeInfo<global::ZalvoTia.Net.DorronorServer.MeOfficeResponse> objectInfo))
            {
                JsonObjectInfoValues<global::ZalvoTia.Net.DorronorServer.MeOfficeResponse> objectInfoValues = new()
                {
                    ObjectCreator = static () => new global::ZalvoTia.Net.DorronorServer.MeOfficeResponse(),
                    ObjectWithParameterizedConstructorCreator = null,
                    PropertyMetadataInitializer = _ => MeOfficeResponsePropInit(options),
                    ConstructorParameterMetadataInitializer = null,
                    ConstructorAttributeProviderFactory = static () => typeof(global::ZalvoTia.Net.DorronorServer.MeOfficeResponse).GetConstructor(global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, binder: null, global::System.Array.Empty<global::System.Type>(), modifiers: null),
                    SerializeHandler = MeOfficeResponseSerializeHandler
                };

                objectInfo = JsonMetadataServices.CreateObjectInfo<global::ZalvoTia.Net.DorronorServer.MeOfficeResponse>(options, objectInfoValues);
                objectInfo.NumberHandling = null;
            }

            objectInfo.OriginatingResolver = this;
            return objectInfo;
        }

        /// <summary>
        /// Exposes three MeOfficeResponse members: an int id, a string desktop_manifest, and a
        /// nullable ConnectorWorkMode.
        /// </summary>
        private static JsonPropertyInfo[] MeOfficeResponsePropInit(JsonSerializerOptions options)
        {
            JsonPropertyInfo[] properties = new JsonPropertyInfo[3];

            // Id is a non-nullable int, so a JSON null for id fails to read. A quoted value such
            // as "5" is also rejected unless the options allow numbers as strings.
            var info0 = new JsonPropertyInfoValues<int>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::ZalvoTia.Net.DorronorServer.MeOfficeResponse),
                Converter = null,
                Getter = static obj => ((global::ZalvoTia.Net.DorronorServer.MeOfficeResponse)obj).Id,
                Setter = static (obj, value) => ((global::ZalvoTia.Net.DorronorServer.MeOfficeResponse)obj).Id = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Id",
#nullable enable annotations
                JsonPropertyName = "id",
#nullable disable annotations
                AttributeProviderFactory = static () => typeof(global::ZalvoTia.Net.DorronorServer.MeOfficeResponse).GetProperty("Id", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, binder: null, typeof(int), global::System.Array.Empty<global::System.Type>(), modifiers: null),
            };
            properties[0] = JsonMetadataServices.CreatePropertyInfo<int>(options, info0);

            // As with MediaItem's strings, the ! does not block nulls. A JSON null for
            // desktop_manifest leaves DesktopManifest null.
            var info1 = new JsonPropertyInfoValues<string?>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::ZalvoTia.Net.DorronorServer.MeOfficeResponse),
                Converter = null,
                Getter = static obj => ((global::ZalvoTia.Net.DorronorServer.MeOfficeResponse)obj).DesktopManifest,
                Setter = static (obj, value) => ((global::ZalvoTia.Net.DorronorServer.MeOfficeResponse)obj).DesktopManifest = value!,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "DesktopManifest",
#nullable enable annotations
                JsonPropertyName = "desktop_manifest",
#nullable disable annotations
                AttributeProviderFactory = static () => typeof(global::ZalvoTia.Net.DorronorServer.MeOfficeResponse).GetProperty("DesktopManifest", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, binder: null, typeof(string), global::System.Array.Empty<global::System.Type>(), modifiers: null),
            };
            properties[1] = JsonMetadataServices.CreatePropertyInfo<string?>(options, info1);

            // The nullable enum type lets a JSON null for connector_work_mode set
            // ConnectorWorkMode to null instead of failing.
            var info2 = new JsonPropertyInfoValues<global::ZalvoTia.Utilities.ConnectorWorkMode?>
            {
                // With no converter given here, the options supply one for the nullable enum, so a
                // converter registered for ConnectorWorkMode also applies.
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::ZalvoTia.Net.DorronorServer.MeOfficeResponse),
                Converter = null,
                Getter = static obj => ((global::ZalvoTia.Net.DorronorServer.MeOfficeResponse)obj).ConnectorWorkMode,
                Setter = static (obj, value) => ((global::ZalvoTia.Net.DorronorServer.MeOfficeResponse)obj).ConnectorWorkMode = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "ConnectorWorkMode",
#nullable enable annotations
                JsonPropertyName = "connector_work_mode",
#nullable disable annotations
                AttributeProviderFactory = static () => typeof(global::ZalvoTia.Net.DorronorServer.MeOfficeResponse).GetProperty("ConnectorWorkMode", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, binder: null, typeof(global::ZalvoTia.Utilities.ConnectorWorkMode?), global::System.Array.Empty<global::System.Type>(), modifiers: null),
            };
            // The generic argument must be the nullable type so that it matches the getter, the
            // setter and the type passed to the attribute lookup.
            properties[2] = JsonMetadataServices.CreatePropertyInfo<global::ZalvoTia.Utilities.ConnectorWorkMode?>(options, info2);

            // The order is id, desktop_manifest, then connector_work_mode.
            return properties;
        }
    }
}
