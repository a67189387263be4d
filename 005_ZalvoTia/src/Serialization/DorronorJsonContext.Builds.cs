#pragma warning disable 8600, 8601, 8602, 8603, 8604, 8618, 8620, 8631, 8765

namespace ZalvoTia.Serialization {
    using ZalvoTia.Net;
    using ZalvoTia.Net.PortalServer;
    using ZalvoTia.Net.DorronorServer;
    using ZalvoTia.Net.UpdateServer;
    using ZalvoTia.Utilities.Models;
    using System;
    using System.Text.Json;
    using System.Text.Json.Serialization;
    using System.Text.Json.Serialization.Metadata;
    using System.CodeDom.Compiler;
    
    
    public partial class DorronorJsonContext : JsonSerializerContext {
        /// <summary>
        /// Builds the four member descriptors for Build in the order download_url,
        /// torrent_file_uri, hash, magnet_uri. The array size must match the number of slots filled
        /// below. Adding a member means growing the array and filling the new index, or the
        /// serializer receives a null entry.
        /// </summary>
        static JsonPropertyInfo[] BuildPropInit(JsonSerializerOptions options) {
            var properties = new JsonPropertyInfo[4];
            // Each descriptor ties a CLR member to its JSON name and supplies static getter and
            // setter lambdas, so reading and writing the value goes through these delegates rather
            // than reflection. The AttributeProviderFactory is a delegate, so the reflection
            // lookup it holds runs only when something calls it.
            var info0 = new JsonPropertyInfoValues<string> {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(Build),
                Converter = null,
                Getter = static obj => ((Build)obj).DownloadUrl,
                Setter = static (obj, value) => ((Build)obj).DownloadUrl = value, 
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "DownloadUrl",
                JsonPropertyName = "download_url",
                AttributeProviderFactory = static () => typeof(Build).GetProperty("DownloadUrl", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, typeof(string), System.Array.Empty<Type>(), null)
            };
            // Each JsonPropertyInfo is created against the same options instance that is passed in
            // and that will use it.
            properties[0] = JsonMetadataServices.CreatePropertyInfo(options, info0);
            // The JSON key is torrent_file_uri, so incoming JSON must use that key, not one
            // derived from the CLR name TorrentFileUrl, for the value to land in this member.
            var info1 = new JsonPropertyInfoValues<string> {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(Build),
                Converter = null,
                Getter = static obj => ((Build)obj).TorrentFileUrl,
                Setter = static (obj, value) => ((Build)obj).TorrentFileUrl = value, 
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "TorrentFileUrl",
                JsonPropertyName = "torrent_file_uri",
                AttributeProviderFactory = static () => typeof(Build).GetProperty("TorrentFileUrl", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, typeof(string), System.Array.Empty<Type>(), null)
            };
            properties[1] = JsonMetadataServices.CreatePropertyInfo(options, info1);
            var info2 = new JsonPropertyInfoValues<string> {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(Build),
                Converter = null,
                Getter = static obj => ((Build)obj).Hash,
                Setter = static (obj, value) => ((Build)obj).Hash = value, 
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "Hash",
                JsonPropertyName = "hash",
                AttributeProviderFactory = static () => typeof(Build).GetProperty("Hash", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, typeof(string), System.Array.Empty<Type>(), null)
            };
            properties[2] = JsonMetadataServices.CreatePropertyInfo(options, info2);
            // MagnetUrl is a field, not a property, so IsProperty is false and the attribute
            // lookup uses GetField instead of GetProperty. Turning it into a property means
            // changing both settings together.
            var info3 = new JsonPropertyInfoValues<string> {
                IsProperty = false,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(Build),
                Converter = null,
                Getter = static obj => ((Build)obj).MagnetUrl,
                Setter = static (obj, value) => ((Build)obj).MagnetUrl = value, 
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "MagnetUrl",
                JsonPropertyName = "magnet_uri",
                AttributeProviderFactory = static () => typeof(Build).GetField("MagnetUrl", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
            };
            properties[3] = JsonMetadataServices.CreatePropertyInfo(options, info3);
            
            return properties;
        }
        
        /// <summary>
        /// Writes a Build straight to the writer, and BuildSettingsSerializeHandler also calls it
        /// for the nested build value. A null Build becomes a JSON null. Otherwise every string
        /// member that is null is left out rather than written as null. For example, Hash = "abc"
        /// with the other three null gives {"hash":"abc"}.
        /// </summary>
        void BuildSerializeHandler(Utf8JsonWriter writer, Build? value) {
            if (value == null) {
                writer.WriteNullValue();
                return;
            }
            
            // Members are written in the same order as the metadata array, so output order is
            // download_url, torrent_file_uri, hash, magnet_uri whenever all four are set.
            writer.WriteStartObject();
            
            var jsonPropertyUrl = value.DownloadUrl;
            if (jsonPropertyUrl != null) {
                writer.WriteString(PropName_download_url, jsonPropertyUrl);
            }
            
            var jsonPropertyUri = value.TorrentFileUrl;
            if (jsonPropertyUri != null) {
                writer.WriteString(PropName_torrent_file_uri, jsonPropertyUri);
            }
            
            var jsonPropertyHash = value.Hash;
            if (jsonPropertyHash != null) {
                writer.WriteString(PropName_hash, jsonPropertyHash);
            }
            
            // This value is read from a field, unlike the three properties above, but it is
            // written the same way.
            var jsonPropertyMagnetUrl = value.MagnetUrl;
            if (jsonPropertyMagnetUrl != null) {
                writer.WriteString(PropName_magnet_uri, jsonPropertyMagnetUrl);
            }
            
            writer.WriteEndObject();
        }
        
        /// <summary>
        /// Returns the BuildSettings type info. The first read resolves it through
        /// Options.GetTypeInfo and casts it to the generic form. Later reads return the cached
        /// instance without asking Options again.
        /// </summary>
        public JsonTypeInfo<BuildSettings> BuildSettings {
            get => _BuildSettings ?? (_BuildSettings = (JsonTypeInfo<BuildSettings>)Options.GetTypeInfo(typeof(BuildSettings)));
        }
        
        JsonTypeInfo<BuildSettings> Create_BuildSettings(JsonSerializerOptions options) {
            // When the options carry a converter for BuildSettings added at runtime, the try-call
            // returns type info built on that converter and the object metadata below is skipped.
            // Only when no such converter exists is the object info built here.
            if (!TryGetTypeInfoForRuntimeCustomConverter<BuildSettings>(options, out JsonTypeInfo<BuildSettings> jsonTypeInfo)) {
                // ObjectWithParameterizedConstructorCreator is null, so deserialization creates
                // the object with the parameterless constructor and then fills members through the
                // setters. The PropertyMetadataInitializer lambda captures options, so the member
                // list is later built against those same options.
                var objectInfo = new JsonObjectInfoValues<BuildSettings> {
                    ObjectCreator = static () => new BuildSettings(),
                    ObjectWithParameterizedConstructorCreator = null,
                    PropertyMetadataInitializer = _ => BuildSettingsPropInit(options),
                    ConstructorParameterMetadataInitializer = null,
                    ConstructorAttributeProviderFactory = static () => typeof(BuildSettings).GetConstructor(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, System.Array.Empty<Type>(), null),
                    SerializeHandler = BuildSettingsSerializeHandler
                };
                
                jsonTypeInfo = JsonMetadataServices.CreateObjectInfo(options, objectInfo);
                // Null means this type sets no number handling of its own and leaves it to the
                // options and members.
                jsonTypeInfo.NumberHandling = null;
            }
            
            // Set in both branches, so converter-backed info and object-built info both record
            // this context as their resolver.
            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }
        
        /// <summary>
        /// Describes the three BuildSettings members: build holds a nested Build, media holds a
        /// MediaItem array and settings holds an AppSettings. The JSON names are lower-case and
        /// differ from the CLR names, for example media for MediaItems.
        /// </summary>
        private static JsonPropertyInfo[] BuildSettingsPropInit(JsonSerializerOptions options) {
            var properties = new JsonPropertyInfo[3];
            var info0 = new JsonPropertyInfoValues<Build> {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(BuildSettings),
                Converter = null,
                Getter = static obj => ((BuildSettings)obj).Build,
                Setter = static (obj, value) => ((BuildSettings)obj).Build = value, 
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "Build",
                JsonPropertyName = "build",
                AttributeProviderFactory = static () => typeof(BuildSettings).GetProperty("Build", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, typeof(Build), System.Array.Empty<Type>(), null)
            };
            properties[0] = JsonMetadataServices.CreatePropertyInfo(options, info0);
            var info1 = new JsonPropertyInfoValues<MediaItem[]> {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(BuildSettings),
                Converter = null,
                Getter = static obj => ((BuildSettings)obj).MediaItems,
                Setter = static (obj, value) => ((BuildSettings)obj).MediaItems = value, 
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "MediaItems",
                JsonPropertyName = "media",
                AttributeProviderFactory = static () => typeof(BuildSettings).GetProperty("MediaItems", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, typeof(MediaItem[]), System.Array.Empty<Type>(), null)
            };
            properties[1] = JsonMetadataServices.CreatePropertyInfo(options, info1);
            var info2 = new JsonPropertyInfoValues<AppSettings> {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(BuildSettings),
                Converter = null,
                Getter = static obj => ((BuildSettings)obj).Settings,
                Setter = static (obj, value) => ((BuildSettings)obj).Settings = value, 
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "Settings",
                JsonPropertyName = "settings",
                AttributeProviderFactory = static () => typeof(BuildSettings).GetProperty("Settings", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, typeof(AppSettings), System.Array.Empty<Type>(), null)
            };
            properties[2] = JsonMetadataServices.CreatePropertyInfo(options, info2);
            
            return properties;
        }
        
        /// <summary>
        /// Writes a BuildSettings object and leaves out any member that is null. The nested values
        /// use different routes: Build goes through BuildSerializeHandler directly, the array goes
        /// through MediaItemArraySerializeHandler, and Settings goes through
        /// JsonSerializer.Serialize with the AppSettings type info. Whatever handler or converter
        /// that info holds therefore decides how settings is written.
        /// </summary>
        void BuildSettingsSerializeHandler(Utf8JsonWriter writer, BuildSettings? value) {
            if (value == null) {
                writer.WriteNullValue();
                return;
            }
            
            writer.WriteStartObject();
            
            var jsonPropertyBuild = value.Build;
            if (jsonPropertyBuild != null) {
                // Inside an object, Utf8JsonWriter expects a property name before each value, so
                // the name is written first. The null check above means BuildSerializeHandler's
                // own null branch is not reached from here.
                writer.WritePropertyName(PropName_build);
                BuildSerializeHandler(writer, jsonPropertyBuild);
            }
            
            var jsonPropertyMedia = value.MediaItems;
            if (jsonPropertyMedia != null) {
                writer.WritePropertyName(PropName_media);
                MediaItemArraySerializeHandler(writer, jsonPropertyMedia);
            }
            
            var jsonPropertySettings = value.Settings;
            if (jsonPropertySettings != null) {
                writer.WritePropertyName(PropName_settings);
                // The AppSettings argument here is the context's type-info member, not the type,
                // so the call writes through this context's metadata for AppSettings.
                JsonSerializer.Serialize(writer, jsonPropertySettings, AppSettings);
            }
            
            writer.WriteEndObject();
        }
        
        /// <summary>
        /// Returns the JobChangeStateRequest type info, resolved once through Options and then
        /// served from the backing field.
        /// </summary>
        public JsonTypeInfo<JobChangeStateRequest> JobChangeStateRequest {
            get => _JobChangeStateRequest ?? (_JobChangeStateRequest = (JsonTypeInfo<JobChangeStateRequest>)Options.GetTypeInfo(typeof(JobChangeStateRequest)));
        }
        
        /// <summary>
        /// Follows the same steps as Create_BuildSettings. A runtime converter on the options takes
        /// precedence; otherwise object info is built with parameterless-constructor creation and
        /// this context is recorded as the resolver.
        /// </summary>
        JsonTypeInfo<JobChangeStateRequest> Create_JobChangeStateRequest(JsonSerializerOptions options) {
            if (!TryGetTypeInfoForRuntimeCustomConverter<JobChangeStateRequest>(options, out JsonTypeInfo<JobChangeStateRequest> jsonTypeInfo)) {
                var objectInfo = new JsonObjectInfoValues<JobChangeStateRequest> {
                    ObjectCreator = static () => new JobChangeStateRequest(),
                    ObjectWithParameterizedConstructorCreator = null,
                    PropertyMetadataInitializer = _ => JobChangeStateRequestPropInit(options),
                    ConstructorParameterMetadataInitializer = null,
                    ConstructorAttributeProviderFactory = static () => typeof(JobChangeStateRequest).GetConstructor(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, System.Array.Empty<Type>(), null),
                    SerializeHandler = JobChangeStateRequestSerializeHandler
                };
                
                jsonTypeInfo = JsonMetadataServices.CreateObjectInfo(options, objectInfo);
                jsonTypeInfo.NumberHandling = null;
            }
            
            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }
        
        /// <summary>
        /// Both descriptors have a null Setter, so this metadata can write State and Meta out but
        /// never assigns them from JSON. A deserialized request keeps whatever values the
        /// parameterless constructor leaves in those members.
        /// </summary>
        private static JsonPropertyInfo[] JobChangeStateRequestPropInit(JsonSerializerOptions options) {
            var properties = new JsonPropertyInfo[2];
            var info0 = new JsonPropertyInfoValues<JobState> {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(JobChangeStateRequest),
                Converter = null,
                Getter = static obj => ((JobChangeStateRequest)obj).State,
                Setter = null, 
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "State",
                JsonPropertyName = "state",
                AttributeProviderFactory = static () => typeof(JobChangeStateRequest).GetProperty("State", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, typeof(JobState), System.Array.Empty<Type>(), null)
            };
            properties[0] = JsonMetadataServices.CreatePropertyInfo(options, info0);
            var info1 = new JsonPropertyInfoValues<JobMeta> {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(JobChangeStateRequest),
                Converter = null,
                Getter = static obj => ((JobChangeStateRequest)obj).Meta,
                Setter = null, 
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "Meta",
                JsonPropertyName = "meta",
                AttributeProviderFactory = static () => typeof(JobChangeStateRequest).GetProperty("Meta", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, typeof(JobMeta), System.Array.Empty<Type>(), null)
            };
            properties[1] = JsonMetadataServices.CreatePropertyInfo(options, info1);
            
            return properties;
        }
        
        void JobChangeStateRequestSerializeHandler(Utf8JsonWriter writer, JobChangeStateRequest? value) {
            if (value == null) {
                writer.WriteNullValue();
                return;
            }
            
            writer.WriteStartObject();
            
            // State is written on every call, with no null check, and goes through the general
            // serializer with the JobState type info, so that info's converter decides its JSON
            // form.
            writer.WritePropertyName(PropName_state);
            JsonSerializer.Serialize(writer, value.State, JobState);
            
            // Meta is left out when null. A request with only State set therefore serializes to an
            // object holding the state key alone.
            var jsonPropertyMeta = value.Meta;
            if (jsonPropertyMeta != null) {
                writer.WritePropertyName(PropName_meta);
                // The nested JobMeta is written by its own handler directly, not through the
                // JobMeta type-info accessor below.
                JobMetaSerializeHandler(writer, jsonPropertyMeta);
            }
            
            writer.WriteEndObject();
        }
        
        /// <summary>
        /// Returns the JobMeta type info, resolved once through Options and cached in the backing
        /// field for later reads.
        /// </summary>
        public JsonTypeInfo<JobMeta> JobMeta {
            get => _JobMeta ?? (_JobMeta = (JsonTypeInfo<JobMeta>)Options.GetTypeInfo(typeof(JobMeta)));
        }
    }
}
#pragma warning restore 8600, 8601, 8602, 8603, 8604, 8618, 8620, 8631, 8765
