/*
 * Supplies System.Text.Json metadata and write paths for three update-server types, Branch,
 * Release and Torrent, so they can be serialized from precomputed delegates rather than
 * reflection. Each Create_ method first lets a converter registered in the options take over.
 * Otherwise it packages a parameterless creator, a lazy property initializer and a fast-path
 * serialize handler into object metadata. The PropInit methods give each property's getter and
 * JSON name. The SerializeHandler methods write those same properties straight to a Utf8JsonWriter
 * in a fixed order and skip null reference values. Release nests Torrent arrays, and the cached
 * Release and Torrent accessors resolve their metadata through Options.
 */
using System;
using System.Buffers;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Converters;
using System.Text.Json.Serialization.Metadata;

#nullable disable annotations // Disable nullability annotation warnings to make property initializer CS8670 compliant

namespace ZalvoTia.Serialization
{
    public partial class DorronorJsonContext : JsonSerializerContext, IJsonTypeInfoResolver
    {
        /// <summary>
        /// Builds Branch metadata for the given options; whichever branch below runs, the result is
        /// marked as coming from this context before it is returned.
        /// </summary>
        private JsonTypeInfo<global::ZalvoTia.Net.UpdateServer.Branch> Create_Branch(JsonSerializerOptions options)
        {
            // When the options carry a converter for Branch, the helper returns metadata that
            // wraps it, and none of the object description below is built. A custom converter
            // therefore replaces both the property list and the fast-path handler.
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::ZalvoTia.Net.UpdateServer.Branch>(options, out JsonTypeInfo<global::ZalvoTia.Net.UpdateServer.Branch> jsonTypeInfo))
            {
                JsonObjectInfoValues<global::ZalvoTia.Net.UpdateServer.Branch> objectInfo = new JsonObjectInfoValues<global::ZalvoTia.Net.UpdateServer.Branch>
                {
                    // Instances are created only through the parameterless constructor, because
                    // the parameterized creator and constructor-parameter initializer are null, so
                    // no JSON value is bound as a constructor argument. The property initializer
                    // ignores its argument and captures options, so the properties are built
                    // against the same options as the object.
                    ObjectCreator = () => new global::ZalvoTia.Net.UpdateServer.Branch(),
                    ObjectWithParameterizedConstructorCreator = null,
                    PropertyMetadataInitializer = _ => BranchPropInit(options),
                    ConstructorParameterMetadataInitializer = null,
                    ConstructorAttributeProviderFactory = () => typeof(global::ZalvoTia.Net.UpdateServer.Branch).GetConstructor(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, binder: null, global::System.Array.Empty<global::System.Type>(), modifiers: null),
                    SerializeHandler = BranchSerializeHandler
                };

                // CreateObjectInfo combines the values above into metadata tied to these options.
                jsonTypeInfo = JsonMetadataServices.CreateObjectInfo<global::ZalvoTia.Net.UpdateServer.Branch>(options, objectInfo);
                // A null NumberHandling sets no per-type rule, so the options' number handling
                // applies to Branch.
                jsonTypeInfo.NumberHandling = null;
            }

            // Set on both paths, so metadata that wraps a custom converter also reports this
            // context as its source.
            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }


        /// <summary>
        /// Describes Branch's only serialized property, CLR Name read under JSON "name". The array
        /// is sized for exactly one entry, and that entry is filled before the array is returned.
        /// </summary>
        private static JsonPropertyInfo[] BranchPropInit(JsonSerializerOptions options)
        {
            var properties = new JsonPropertyInfo[1];

            // The getter casts the boxed object to Branch, so it is valid only for Branch
            // instances. Setter is null, so this metadata gives no way to assign Name. Null
            // IgnoreCondition and NumberHandling defer to the options. The attribute lookup runs
            // lazily: GetProperty with the exact string type and an empty index-type array picks
            // the non-indexed Name property, whether it is public or not.
            var info0 = new JsonPropertyInfoValues<string>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::ZalvoTia.Net.UpdateServer.Branch),
                Converter = null,
                Getter = static obj => ((global::ZalvoTia.Net.UpdateServer.Branch)obj).Name,
                Setter = null,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Name",
                JsonPropertyName = "name",
                AttributeProviderFactory = () => typeof(global::ZalvoTia.Net.UpdateServer.Branch).GetProperty("Name", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, typeof(string), global::System.Array.Empty<global::System.Type>(), null),
            };
            // With Converter null, the string converter is taken from the options when the
            // property info is created.
            properties[0] = JsonMetadataServices.CreatePropertyInfo<string>(options, info0);

            return properties;
        }

        /// <summary>
        /// Fast-path writer registered as SerializeHandler above. It writes properties itself
        /// instead of walking BranchPropInit's list, so the two must be kept in step when a
        /// property is added or renamed.
        /// </summary>
        private void BranchSerializeHandler(Utf8JsonWriter writer, global::ZalvoTia.Net.UpdateServer.Branch value)
        {
            // A null Branch becomes a JSON null literal, and no object is opened.
            if (value == null)
            {
                writer.WriteNullValue();
                return;
            }

            writer.WriteStartObject();

            // Name is read once into a local, so the null test and the write see the same value. A
            // null Name drops the property, so a nameless Branch writes {}.
            string valueName = value.Name;
            if (valueName != null)
            {
                // PropName_name is the key passed here, and the Release handler passes the same
                // field for its own name property.
                writer.WriteString(PropName_name, valueName);
            }

            // Every non-null path reaches this close, which keeps the writer's object depth
            // balanced.
            writer.WriteEndObject();
        }
        /// <summary>
        /// On first read this resolves Release through Options.GetTypeInfo and caches the cast
        /// result in _Release; later reads return the cached value without another lookup.
        /// </summary>
        public JsonTypeInfo<global::ZalvoTia.Net.UpdateServer.Release> Release => _Release ??= (JsonTypeInfo<global::ZalvoTia.Net.UpdateServer.Release>)Options.GetTypeInfo(typeof(global::ZalvoTia.Net.UpdateServer.Release));

        /// <summary>
        /// Same construction as Create_Branch, using Release's property list and handler.
        /// </summary>
        private JsonTypeInfo<global::ZalvoTia.Net.UpdateServer.Release> Create_Release(JsonSerializerOptions options)
        {
            // A converter registered in the options for Release takes over here and skips the
            // object description.
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::ZalvoTia.Net.UpdateServer.Release>(options, out JsonTypeInfo<global::ZalvoTia.Net.UpdateServer.Release> jsonTypeInfo))
            {
                JsonObjectInfoValues<global::ZalvoTia.Net.UpdateServer.Release> objectInfo = new JsonObjectInfoValues<global::ZalvoTia.Net.UpdateServer.Release>
                {
                    // Only the parameterless constructor is used, and no constructor parameters
                    // are bound.
                    ObjectCreator = () => new global::ZalvoTia.Net.UpdateServer.Release(),
                    ObjectWithParameterizedConstructorCreator = null,
                    PropertyMetadataInitializer = _ => ReleasePropInit(options),
                    ConstructorParameterMetadataInitializer = null,
                    ConstructorAttributeProviderFactory = () => typeof(global::ZalvoTia.Net.UpdateServer.Release).GetConstructor(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, binder: null, global::System.Array.Empty<global::System.Type>(), modifiers: null),
                    SerializeHandler = ReleaseSerializeHandler
                };

                // Builds the object metadata from the values above for these options.
                jsonTypeInfo = JsonMetadataServices.CreateObjectInfo<global::ZalvoTia.Net.UpdateServer.Release>(options, objectInfo);
                // Null leaves number handling for Release to the options.
                jsonTypeInfo.NumberHandling = null;
            }

            // Marked on both the converter path and the object path.
            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }


        /// <summary>
        /// Describes nine Release properties in the order the handler writes them: name, branch,
        /// note, size, hash_md5, upload, upload_date, build_num, torrent. Each index from 0 to 8 is
        /// filled once, and that count matches the array length.
        /// </summary>
        private static JsonPropertyInfo[] ReleasePropInit(JsonSerializerOptions options)
        {
            var properties = new JsonPropertyInfo[9];

            // Release.Name maps to "name" exactly as Branch.Name does. It is getter-only with no
            // setter in this metadata.
            var info0 = new JsonPropertyInfoValues<string>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::ZalvoTia.Net.UpdateServer.Release),
                Converter = null,
                Getter = static obj => ((global::ZalvoTia.Net.UpdateServer.Release)obj).Name,
                Setter = null,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Name",
                JsonPropertyName = "name",
                AttributeProviderFactory = () => typeof(global::ZalvoTia.Net.UpdateServer.Release).GetProperty("Name", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, typeof(string), global::System.Array.Empty<global::System.Type>(), null),
            };
            properties[0] = JsonMetadataServices.CreatePropertyInfo<string>(options, info0);

            // Branch here is a string property of Release under "branch", not the Branch type
            // described above.
            var info1 = new JsonPropertyInfoValues<string>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::ZalvoTia.Net.UpdateServer.Release),
                Converter = null,
                Getter = static obj => ((global::ZalvoTia.Net.UpdateServer.Release)obj).Branch,
                Setter = null,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Branch",
                JsonPropertyName = "branch",
                AttributeProviderFactory = () => typeof(global::ZalvoTia.Net.UpdateServer.Release).GetProperty("Branch", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, typeof(string), global::System.Array.Empty<global::System.Type>(), null),
            };
            properties[1] = JsonMetadataServices.CreatePropertyInfo<string>(options, info1);

            // Note maps to the lowercase key "note".
            var info2 = new JsonPropertyInfoValues<string>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::ZalvoTia.Net.UpdateServer.Release),
                Converter = null,
                Getter = static obj => ((global::ZalvoTia.Net.UpdateServer.Release)obj).Note,
                Setter = null,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Note",
                JsonPropertyName = "note",
                AttributeProviderFactory = () => typeof(global::ZalvoTia.Net.UpdateServer.Release).GetProperty("Note", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, typeof(string), global::System.Array.Empty<global::System.Type>(), null),
            };
            properties[2] = JsonMetadataServices.CreatePropertyInfo<string>(options, info2);

            // Size is an int, so as a JSON number it must fit Int32; a null NumberHandling leaves
            // quoted-number rules to the options.
            var info3 = new JsonPropertyInfoValues<int>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::ZalvoTia.Net.UpdateServer.Release),
                Converter = null,
                Getter = static obj => ((global::ZalvoTia.Net.UpdateServer.Release)obj).Size,
                Setter = null,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Size",
                JsonPropertyName = "size",
                AttributeProviderFactory = () => typeof(global::ZalvoTia.Net.UpdateServer.Release).GetProperty("Size", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, typeof(int), global::System.Array.Empty<global::System.Type>(), null),
            };
            properties[3] = JsonMetadataServices.CreatePropertyInfo<int>(options, info3);

            // The CLR name HashMD5 travels under the snake_case key "hash_md5".
            var info4 = new JsonPropertyInfoValues<string>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::ZalvoTia.Net.UpdateServer.Release),
                Converter = null,
                Getter = static obj => ((global::ZalvoTia.Net.UpdateServer.Release)obj).HashMD5,
                Setter = null,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "HashMD5",
                JsonPropertyName = "hash_md5",
                AttributeProviderFactory = () => typeof(global::ZalvoTia.Net.UpdateServer.Release).GetProperty("HashMD5", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, typeof(string), global::System.Array.Empty<global::System.Type>(), null),
            };
            properties[4] = JsonMetadataServices.CreatePropertyInfo<string>(options, info4);

            // DownloadURL is carried under the JSON key "upload", so the release link appears in
            // payloads as "upload" and never as "DownloadURL".
            var info5 = new JsonPropertyInfoValues<string>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::ZalvoTia.Net.UpdateServer.Release),
                Converter = null,
                Getter = static obj => ((global::ZalvoTia.Net.UpdateServer.Release)obj).DownloadURL,
                Setter = null,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "DownloadURL",
                JsonPropertyName = "upload",
                AttributeProviderFactory = () => typeof(global::ZalvoTia.Net.UpdateServer.Release).GetProperty("DownloadURL", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, typeof(string), global::System.Array.Empty<global::System.Type>(), null),
            };
            properties[5] = JsonMetadataServices.CreatePropertyInfo<string>(options, info5);

            // UploadDate is a DateTime under "upload_date". With Converter null, the options'
            // DateTime converter applies, and that converter reads and writes ISO 8601 text.
            var info6 = new JsonPropertyInfoValues<global::System.DateTime>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::ZalvoTia.Net.UpdateServer.Release),
                Converter = null,
                Getter = static obj => ((global::ZalvoTia.Net.UpdateServer.Release)obj).UploadDate,
                Setter = null,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "UploadDate",
                JsonPropertyName = "upload_date",
                AttributeProviderFactory = () => typeof(global::ZalvoTia.Net.UpdateServer.Release).GetProperty("UploadDate", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, typeof(global::System.DateTime), global::System.Array.Empty<global::System.Type>(), null),
            };
            properties[6] = JsonMetadataServices.CreatePropertyInfo<global::System.DateTime>(options, info6);

            // BuildNumber is an int under the shortened key "build_num".
            var info7 = new JsonPropertyInfoValues<int>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::ZalvoTia.Net.UpdateServer.Release),
                Converter = null,
                Getter = static obj => ((global::ZalvoTia.Net.UpdateServer.Release)obj).BuildNumber,
                Setter = null,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "BuildNumber",
                JsonPropertyName = "build_num",
                AttributeProviderFactory = () => typeof(global::ZalvoTia.Net.UpdateServer.Release).GetProperty("BuildNumber", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, typeof(int), global::System.Array.Empty<global::System.Type>(), null),
            };
            properties[7] = JsonMetadataServices.CreatePropertyInfo<int>(options, info7);

            // The Torrent array sits under the singular key "torrent". Its elements are handled by
            // Torrent metadata resolved through the same options.
            var info8 = new JsonPropertyInfoValues<global::ZalvoTia.Net.UpdateServer.Torrent[]>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::ZalvoTia.Net.UpdateServer.Release),
                Converter = null,
                Getter = static obj => ((global::ZalvoTia.Net.UpdateServer.Release)obj).Torrents,
                Setter = null,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Torrents",
                JsonPropertyName = "torrent",
                AttributeProviderFactory = () => typeof(global::ZalvoTia.Net.UpdateServer.Release).GetProperty("Torrents", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, typeof(global::ZalvoTia.Net.UpdateServer.Torrent[]), global::System.Array.Empty<global::System.Type>(), null),
            };
            // Fills the last of the nine slots.
            properties[8] = JsonMetadataServices.CreatePropertyInfo<global::ZalvoTia.Net.UpdateServer.Torrent[]>(options, info8);

            // The returned order is the property order this metadata reports.
            return properties;
        }

        /// <summary>
        /// Fast path for Release, writing properties in the same order as ReleasePropInit.
        /// Reference values are skipped when null, while Size, UploadDate and BuildNumber are
        /// always written.
        /// </summary>
        private void ReleaseSerializeHandler(Utf8JsonWriter writer, global::ZalvoTia.Net.UpdateServer.Release value)
        {
            // A null Release writes JSON null and opens no object.
            if (value == null)
            {
                writer.WriteNullValue();
                return;
            }

            writer.WriteStartObject();

            // Each string is read once into a local. When it is null the key is left out entirely
            // rather than written as null.
            string valueName = value.Name;
            if (valueName != null)
            {
                writer.WriteString(PropName_name, valueName);
            }

            string valueBranch = value.Branch;
            if (valueBranch != null)
            {
                writer.WriteString(PropName_branch, valueBranch);
            }

            string valueNote = value.Note;
            if (valueNote != null)
            {
                writer.WriteString(PropName_note, valueNote);
            }

            // Written even when zero, because value types get no omission test.
            writer.WriteNumber(PropName_size, value.Size);

            string valueHashMD5 = value.HashMD5;
            if (valueHashMD5 != null)
            {
                writer.WriteString(PropName_hash_md5, valueHashMD5);
            }

            string valueDownloadURL = value.DownloadURL;
            if (valueDownloadURL != null)
            {
                writer.WriteString(PropName_upload, valueDownloadURL);
            }

            // UploadDate is written as ISO 8601 round-trip text. For example, a Release with only
            // Size set to 5 writes {"size":5,"upload_date":"0001-01-01T00:00:00","build_num":0}.
            writer.WriteString(PropName_upload_date, value.UploadDate);
            writer.WriteNumber(PropName_build_num, value.BuildNumber);

            // A null Torrent array omits the "torrent" key; a non-null array is written after its
            // key.
            global::ZalvoTia.Net.UpdateServer.Torrent[] valueTorrents = value.Torrents;
            if (valueTorrents != null)
            {
                // The key has to be written first, because inside an object Utf8JsonWriter expects
                // a property name before each value, and the array handler is given only the
                // writer and the array.
                writer.WritePropertyName(PropName_torrent);
                TorrentArraySerializeHandler(writer, valueTorrents);
            }

            // Closes the Release object on every non-null path.
            writer.WriteEndObject();
        }
        /// <summary>
        /// Resolves Torrent through Options on first read, caches it in _Torrent and returns the
        /// cached value afterwards.
        /// </summary>
        public JsonTypeInfo<global::ZalvoTia.Net.UpdateServer.Torrent> Torrent => _Torrent ??= (JsonTypeInfo<global::ZalvoTia.Net.UpdateServer.Torrent>)Options.GetTypeInfo(typeof(global::ZalvoTia.Net.UpdateServer.Torrent));

        /// <summary>
        /// Builds Torrent metadata in the same way as Create_Release, drawing properties from
        /// TorrentPropInit and writes from TorrentSerializeHandler.
        /// </summary>
        private JsonTypeInfo<global::ZalvoTia.Net.UpdateServer.Torrent> Create_Torrent(JsonSerializerOptions options)
        {
            // A converter registered for Torrent replaces the object description, and with it the
            // serialize handler.
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::ZalvoTia.Net.UpdateServer.Torrent>(options, out JsonTypeInfo<global::ZalvoTia.Net.UpdateServer.Torrent> jsonTypeInfo))
            {
                JsonObjectInfoValues<global::ZalvoTia.Net.UpdateServer.Torrent> objectInfo = new JsonObjectInfoValues<global::ZalvoTia.Net.UpdateServer.Torrent>
                {
                    // Torrent instances come from the parameterless constructor only.
                    ObjectCreator = () => new global::ZalvoTia.Net.UpdateServer.Torrent(),
                    ObjectWithParameterizedConstructorCreator = null,
                    PropertyMetadataInitializer = _ => TorrentPropInit(options),
                    ConstructorParameterMetadataInitializer = null,
                    ConstructorAttributeProviderFactory = () => typeof(global::ZalvoTia.Net.UpdateServer.Torrent).GetConstructor(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, binder: null, global::System.Array.Empty<global::System.Type>(), modifiers: null),
                    SerializeHandler = TorrentSerializeHandler
                };

                // Builds Torrent's object metadata for these options.
                jsonTypeInfo = JsonMetadataServices.CreateObjectInfo<global::ZalvoTia.Net.UpdateServer.Torrent>(options, objectInfo);
                // Null defers Torrent's number handling to the options.
                jsonTypeInfo.NumberHandling = null;
            }

            // Marked on both paths, so every Torrent metadata instance reports this context as its
            // source.
            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }
    }
}
