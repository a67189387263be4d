/*
 * Describes to System.Text.Json how to read and write a set of types: Torrent arrays, a
 * StartupArgs model with one token, tariff sequences, Branch and Release lists, DateTime,
 * JsonElement, int, int?, int[], object, string and string[]. Each public property fetches its
 * JsonTypeInfo once through Options.GetTypeInfo and caches it in a backing field. The matching
 * Create_ method builds that info from the metadata and handlers below, unless the runtime
 * custom-converter check already supplies one. It then marks this context as the originating
 * resolver in either case. The serialize handlers write straight to a Utf8JsonWriter: JSON null
 * for a null value, otherwise an array or object whose elements go to the element type's own
 * handler.
 */
#pragma warning disable CS0162 // Unreachable code detected

namespace ZalvoTia.Serialization
{
    public partial class DorronorJsonContext : global::System.Text.Json.Serialization.JsonSerializerContext, global::System.Text.Json.Serialization.Metadata.IJsonTypeInfoResolver
    {
        /// <summary>
        /// Writes a JSON array in index order, handing each element to TorrentSerializeHandler. An
        /// empty array becomes [], and a null element is passed on to that handler unchanged.
        /// </summary>
        private void TorrentArraySerializeHandler(global::System.Text.Json.Utf8JsonWriter writer, global::ZalvoTia.Net.UpdateServer.Torrent[]? value)
        {
            if (value == null)
            {
                // A null array becomes JSON null rather than [], so readers can tell a missing
                // list from an empty one.
                writer.WriteNullValue();
                return;
            }

            writer.WriteStartArray();

            for (int i = 0; i < value.Length; i++)
            {
                TorrentSerializeHandler(writer, value[i]);
            }

            writer.WriteEndArray();
        }

        /// <summary>
        /// Defines the source generated JSON serialization contract metadata for a given type.
        /// </summary>
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::ZalvoTia.Utilities.Models.StartupArgs> StartupArgs
        {
            // The ??= stores the first result, so later reads skip the options lookup. The cast is
            // needed because GetTypeInfo returns the non-generic JsonTypeInfo.
            get => _StartupArgs ??= (global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::ZalvoTia.Utilities.Models.StartupArgs>)Options.GetTypeInfo(typeof(global::ZalvoTia.Utilities.Models.StartupArgs));
        }

        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::ZalvoTia.Utilities.Models.StartupArgs> Create_StartupArgs(global::System.Text.Json.JsonSerializerOptions options)
        {
            // If the runtime converter check succeeds, its info is used as-is and none of the
            // object metadata below is built.
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::ZalvoTia.Utilities.Models.StartupArgs>(options, out global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::ZalvoTia.Utilities.Models.StartupArgs>? jsonTypeInfo))
            {
                var objectInfo = new global::System.Text.Json.Serialization.Metadata.JsonObjectInfoValues<global::ZalvoTia.Utilities.Models.StartupArgs>
                {
                    // There is no parameterless creator; instances come only from the one-argument
                    // constructor, fed the value bound at position 0.
                    ObjectCreator = null,
                    ObjectWithParameterizedConstructorCreator = static args => new global::ZalvoTia.Utilities.Models.StartupArgs(((string)args[0])),
                    PropertyMetadataInitializer = _ => StartupArgsPropInit(options),
                    ConstructorParameterMetadataInitializer = StartupArgsCtorParamInit,
                    ConstructorAttributeProviderFactory = static () => typeof(global::ZalvoTia.Utilities.Models.StartupArgs).GetConstructor(global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, binder: null, [typeof(string)], modifiers: null)!,
                    SerializeHandler = StartupArgsSerializeHandler
                };

                jsonTypeInfo = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreateObjectInfo<global::ZalvoTia.Utilities.Models.StartupArgs>(options, objectInfo);
                // No special number handling applies to this type's members.
                jsonTypeInfo.NumberHandling = default;
            }
            // Set in both branches, so info from a runtime converter also records this context as
            // its source.
            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }

        /// <summary>
        /// Builds the metadata for StartupArgs' one serialized member, Token. The array length of 1
        /// must equal the number of slots filled before it is returned.
        /// </summary>
        private static global::System.Text.Json.Serialization.Metadata.JsonPropertyInfo[] StartupArgsPropInit(global::System.Text.Json.JsonSerializerOptions options)
        {
            var properties = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfo[1];

            var info1 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<string>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::ZalvoTia.Utilities.Models.StartupArgs),
                Converter = null,
                Getter = static obj => ((global::ZalvoTia.Utilities.Models.StartupArgs)obj).Token,
                Setter = static (obj, value) => ((global::ZalvoTia.Utilities.Models.StartupArgs)obj).Token = value!,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "Token",
                JsonPropertyName = "token",
                AttributeProviderFactory = static () => typeof(global::ZalvoTia.Utilities.Models.StartupArgs).GetProperty("Token", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, binder: null, returnType: typeof(string), types: global::System.Array.Empty<global::System.Type>(), modifiers: null)!
            };
            // The single slot is filled with the finished property info for the string-typed
            // Token.
            properties[0] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<string>(options, info1);

            return properties;
        }

        /// <summary>
        /// Writes StartupArgs directly: JSON null for a null instance, otherwise an object holding
        /// at most one member. For example, Token "abc" gives {"token":"abc"}, while a null Token
        /// gives {} rather than {"token":null}.
        /// </summary>
        private void StartupArgsSerializeHandler(global::System.Text.Json.Utf8JsonWriter writer, global::ZalvoTia.Utilities.Models.StartupArgs? value)
        {
            if (value == null)
            {
                writer.WriteNullValue();
                return;
            }

            writer.WriteStartObject();

            {
                // Token is read once into a local, so the null check and the write see the same
                // value.
                var __value_Token = value.Token;
                if (__value_Token != null)
                {
                    // Writes under PropName_token, which must name the same "token" key the
                    // property metadata declares, or written and read JSON would disagree.
                    writer.WriteString(PropName_token, __value_Token);
                }
            }

            writer.WriteEndObject();
        }

        /// <summary>
        /// Describes the one constructor parameter. Its Name "token" matches the JSON property name
        /// so the value can bind, and Position 0 is the index read as args[0] in the creator.
        /// </summary>
        private static global::System.Text.Json.Serialization.Metadata.JsonParameterInfoValues[] StartupArgsCtorParamInit() => new global::System.Text.Json.Serialization.Metadata.JsonParameterInfoValues[]
        {
            new global::System.Text.Json.Serialization.Metadata.JsonParameterInfoValues
            {
                Name = "token",
                ParameterType = typeof(string),
                Position = 0,
                HasDefaultValue = false,
                DefaultValue = null,
                IsNullable = true,
            },
        };

#nullable enable annotations
        /// <summary>
        /// Defines the source generated JSON serialization contract metadata for a given type.
        /// </summary>
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.IEnumerable<global::ZalvoTia.Net.DorronorServer.Tariff>> IEnumerableTariff
        {
            // Cached the same way as the other properties: looked up on first read, then returned
            // from the backing field.
            get => _IEnumerableTariff ??= (global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.IEnumerable<global::ZalvoTia.Net.DorronorServer.Tariff>>)Options.GetTypeInfo(typeof(global::System.Collections.Generic.IEnumerable<global::ZalvoTia.Net.DorronorServer.Tariff>));
        }

#nullable disable annotations // Marking the property type as nullable-oblivious.
        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.IEnumerable<global::ZalvoTia.Net.DorronorServer.Tariff>> Create_IEnumerableTariff(global::System.Text.Json.JsonSerializerOptions options)
        {
            // A runtime custom converter for the sequence type, if present, takes precedence over
            // the collection metadata built here.
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::System.Collections.Generic.IEnumerable<global::ZalvoTia.Net.DorronorServer.Tariff>>(options, out global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.IEnumerable<global::ZalvoTia.Net.DorronorServer.Tariff>>? jsonTypeInfo))
            {
                var collectionInfo = new global::System.Text.Json.Serialization.Metadata.JsonCollectionInfoValues<global::System.Collections.Generic.IEnumerable<global::ZalvoTia.Net.DorronorServer.Tariff>>
                {
                    // No creator is supplied for the interface type, so this info gives no way to
                    // build a new sequence itself.
                    ObjectCreator = null,
                    SerializeHandler = IEnumerableTariffSerializeHandler
                };

                // The element type Tariff is passed alongside the sequence type so the library
                // knows what each item is.
                jsonTypeInfo = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreateIEnumerableInfo<global::System.Collections.Generic.IEnumerable<global::ZalvoTia.Net.DorronorServer.Tariff>, global::ZalvoTia.Net.DorronorServer.Tariff>(options, collectionInfo);
                jsonTypeInfo.NumberHandling = default;

            }
            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }

        /// <summary>
        /// Writes any IEnumerable of Tariff as a JSON array. A null sequence becomes JSON null and
        /// an empty one becomes [].
        /// </summary>
        private void IEnumerableTariffSerializeHandler(global::System.Text.Json.Utf8JsonWriter writer, global::System.Collections.Generic.IEnumerable<global::ZalvoTia.Net.DorronorServer.Tariff>? value)
        {
            if (value == null)
            {
                writer.WriteNullValue();
                return;
            }

            writer.WriteStartArray();

            // The sequence is enumerated exactly once, while writing. A lazy sequence runs its
            // code here, and if enumeration throws, the writer has already emitted the opening
            // bracket and any earlier items.
            foreach (global::ZalvoTia.Net.DorronorServer.Tariff element in value)
            {
                // Each element, including a null one, is left to TariffSerializeHandler, so the
                // shape of each item is decided there.
                TariffSerializeHandler(writer, element);
            }

            writer.WriteEndArray();
        }

        /// <summary>
        /// Defines the source generated JSON serialization contract metadata for a given type.
        /// </summary>
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::ZalvoTia.Net.UpdateServer.Branch>> ListBranch
        {
            get => _ListBranch ??= (global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::ZalvoTia.Net.UpdateServer.Branch>>)Options.GetTypeInfo(typeof(global::System.Collections.Generic.List<global::ZalvoTia.Net.UpdateServer.Branch>));
        }

        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::ZalvoTia.Net.UpdateServer.Branch>> Create_ListBranch(global::System.Text.Json.JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::System.Collections.Generic.List<global::ZalvoTia.Net.UpdateServer.Branch>>(options, out global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::ZalvoTia.Net.UpdateServer.Branch>>? jsonTypeInfo))
            {
                var collectionInfo = new global::System.Text.Json.Serialization.Metadata.JsonCollectionInfoValues<global::System.Collections.Generic.List<global::ZalvoTia.Net.UpdateServer.Branch>>
                {
                    // Reading needs a fresh, empty List to fill; this creator supplies one for
                    // each JSON array read.
                    ObjectCreator = static () => new global::System.Collections.Generic.List<global::ZalvoTia.Net.UpdateServer.Branch>(),
                    SerializeHandler = ListBranchSerializeHandler
                };

                // CreateListInfo pairs the List type with its Branch element type so reading can
                // add items one at a time.
                jsonTypeInfo = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreateListInfo<global::System.Collections.Generic.List<global::ZalvoTia.Net.UpdateServer.Branch>, global::ZalvoTia.Net.UpdateServer.Branch>(options, collectionInfo);
                jsonTypeInfo.NumberHandling = default;

            }
            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }

        /// <summary>
        /// Writes a List of Branch as a JSON array. Null becomes JSON null and an empty list
        /// becomes [].
        /// </summary>
        private void ListBranchSerializeHandler(global::System.Text.Json.Utf8JsonWriter writer, global::System.Collections.Generic.List<global::ZalvoTia.Net.UpdateServer.Branch>? value)
        {
            if (value == null)
            {
                writer.WriteNullValue();
                return;
            }

            writer.WriteStartArray();

            // The indexed loop over Count visits elements in list order without allocating an
            // enumerator.
            for (int i = 0; i < value.Count; i++)
            {
                BranchSerializeHandler(writer, value[i]);
            }

            writer.WriteEndArray();
        }

        /// <summary>
        /// Defines the source generated JSON serialization contract metadata for a given type.
        /// </summary>
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::ZalvoTia.Net.UpdateServer.Release>> ListRelease
        {
            get => _ListRelease ??= (global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::ZalvoTia.Net.UpdateServer.Release>>)Options.GetTypeInfo(typeof(global::System.Collections.Generic.List<global::ZalvoTia.Net.UpdateServer.Release>));
        }

        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::ZalvoTia.Net.UpdateServer.Release>> Create_ListRelease(global::System.Text.Json.JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::System.Collections.Generic.List<global::ZalvoTia.Net.UpdateServer.Release>>(options, out global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::ZalvoTia.Net.UpdateServer.Release>>? jsonTypeInfo))
            {
                var collectionInfo = new global::System.Text.Json.Serialization.Metadata.JsonCollectionInfoValues<global::System.Collections.Generic.List<global::ZalvoTia.Net.UpdateServer.Release>>
                {
                    // Each JSON array read into this type starts from a new, empty List of
                    // Release.
                    ObjectCreator = static () => new global::System.Collections.Generic.List<global::ZalvoTia.Net.UpdateServer.Release>(),
                    SerializeHandler = ListReleaseSerializeHandler
                };

                jsonTypeInfo = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreateListInfo<global::System.Collections.Generic.List<global::ZalvoTia.Net.UpdateServer.Release>, global::ZalvoTia.Net.UpdateServer.Release>(options, collectionInfo);
                jsonTypeInfo.NumberHandling = default;

            }
            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }

        /// <summary>
        /// Same shape as the Branch list writer, with each element handed to
        /// ReleaseSerializeHandler.
        /// </summary>
        private void ListReleaseSerializeHandler(global::System.Text.Json.Utf8JsonWriter writer, global::System.Collections.Generic.List<global::ZalvoTia.Net.UpdateServer.Release>? value)
        {
            if (value == null)
            {
                writer.WriteNullValue();
                return;
            }

            writer.WriteStartArray();

            // Index order is kept, so the JSON array matches the list order.
            for (int i = 0; i < value.Count; i++)
            {
                ReleaseSerializeHandler(writer, value[i]);
            }

            writer.WriteEndArray();
        }

        /// <summary>
        /// Defines the source generated JSON serialization contract metadata for a given type.
        /// </summary>
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.DateTime> DateTime
        {
            get => _DateTime ??= (global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.DateTime>)Options.GetTypeInfo(typeof(global::System.DateTime));
        }

        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.DateTime> Create_DateTime(global::System.Text.Json.JsonSerializerOptions options)
        {
            // DateTime has no handler of its own here; unless a runtime converter applies, the
            // library's DateTimeConverter reads and writes it.
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::System.DateTime>(options, out global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.DateTime>? jsonTypeInfo))
            {
                jsonTypeInfo = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreateValueInfo<global::System.DateTime>(options, global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.DateTimeConverter);
            }
            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }

        /// <summary>
        /// Defines the source generated JSON serialization contract metadata for a given type.
        /// </summary>
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Text.Json.JsonElement> JsonElement
        {
            get => _JsonElement ??= (global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Text.Json.JsonElement>)Options.GetTypeInfo(typeof(global::System.Text.Json.JsonElement));
        }

        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Text.Json.JsonElement> Create_JsonElement(global::System.Text.Json.JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::System.Text.Json.JsonElement>(options, out global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Text.Json.JsonElement>? jsonTypeInfo))
            {
                // JsonElement uses the library's JsonElementConverter, which carries arbitrary
                // JSON through without a fixed shape.
                jsonTypeInfo = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreateValueInfo<global::System.Text.Json.JsonElement>(options, global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.JsonElementConverter);
            }
            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }

        /// <summary>
        /// Defines the source generated JSON serialization contract metadata for a given type.
        /// </summary>
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<int> Int32
        {
            get => _Int32 ??= (global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<int>)Options.GetTypeInfo(typeof(int));
        }

        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<int> Create_Int32(global::System.Text.Json.JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<int>(options, out global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<int>? jsonTypeInfo))
            {
                // Plain int is read and written by the library's Int32Converter.
                jsonTypeInfo = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreateValueInfo<int>(options, global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.Int32Converter);
            }
            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }

        /// <summary>
        /// Defines the source generated JSON serialization contract metadata for a given type.
        /// </summary>
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<int?> NullableInt32
        {
            get => _NullableInt32 ??= (global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<int?>)Options.GetTypeInfo(typeof(int?));
        }

        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<int?> Create_NullableInt32(global::System.Text.Json.JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<int?>(options, out global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<int?>? jsonTypeInfo))
            {
                // The nullable converter wraps the int converter taken from the options, so a JSON
                // null reads as a null int? and a number reads as its value.
                global::System.Text.Json.Serialization.JsonConverter<int?> converter = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.GetNullableConverter<int>(options);
                jsonTypeInfo = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreateValueInfo<int?>(options, converter);
            }
            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }

        /// <summary>
        /// Defines the source generated JSON serialization contract metadata for a given type.
        /// </summary>
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<int[]> Int32Array
        {
            get => _Int32Array ??= (global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<int[]>)Options.GetTypeInfo(typeof(int[]));
        }

        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<int[]> Create_Int32Array(global::System.Text.Json.JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<int[]>(options, out global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<int[]>? jsonTypeInfo))
            {
                var collectionInfo = new global::System.Text.Json.Serialization.Metadata.JsonCollectionInfoValues<int[]>
                {
                    // Arrays have no parameterless creator; their length is only known once the
                    // JSON array has been read.
                    ObjectCreator = null,
                    SerializeHandler = Int32ArraySerializeHandler
                };

                // CreateArrayInfo takes the element type int, and the array type int[] follows
                // from it.
                jsonTypeInfo = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreateArrayInfo<int>(options, collectionInfo);
                jsonTypeInfo.NumberHandling = default;

            }
            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }

        /// <summary>
        /// Writes an int array as JSON numbers. For example, {1, 2, 3} gives [1,2,3], an empty
        /// array gives [], and a null array gives null.
        /// </summary>
        private void Int32ArraySerializeHandler(global::System.Text.Json.Utf8JsonWriter writer, int[]? value)
        {
            if (value == null)
            {
                writer.WriteNullValue();
                return;
            }

            writer.WriteStartArray();

            for (int i = 0; i < value.Length; i++)
            {
                // Each int is written as a number token directly, without going through a
                // converter lookup.
                writer.WriteNumberValue(value[i]);
            }

            writer.WriteEndArray();
        }

        /// <summary>
        /// Defines the source generated JSON serialization contract metadata for a given type.
        /// </summary>
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<object> Object
        {
            get => _Object ??= (global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<object>)Options.GetTypeInfo(typeof(object));
        }

        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<object> Create_Object(global::System.Text.Json.JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<object>(options, out global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<object>? jsonTypeInfo))
            {
                // object goes through the library's ObjectConverter rather than any property
                // metadata.
                jsonTypeInfo = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreateValueInfo<object>(options, global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.ObjectConverter);
            }
            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }

        /// <summary>
        /// Defines the source generated JSON serialization contract metadata for a given type.
        /// </summary>
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<string> String
        {
            get => _String ??= (global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<string>)Options.GetTypeInfo(typeof(string));
        }

        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<string> Create_String(global::System.Text.Json.JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<string>(options, out global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<string>? jsonTypeInfo))
            {
                // string uses the library's StringConverter unless a runtime converter overrides
                // it.
                jsonTypeInfo = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreateValueInfo<string>(options, global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.StringConverter);
            }
            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }

        /// <summary>
        /// Defines the source generated JSON serialization contract metadata for a given type.
        /// </summary>
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<string[]> StringArray
        {
            get => _StringArray ??= (global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<string[]>)Options.GetTypeInfo(typeof(string[]));
        }

        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<string[]> Create_StringArray(global::System.Text.Json.JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<string[]>(options, out global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<string[]>? jsonTypeInfo))
            {
                var collectionInfo = new global::System.Text.Json.Serialization.Metadata.JsonCollectionInfoValues<string[]>
                {
                    // No creator is given, as with int[]; the array is built once its elements are
                    // known.
                    ObjectCreator = null,
                    SerializeHandler = StringArraySerializeHandler
                };

                jsonTypeInfo = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreateArrayInfo<string>(options, collectionInfo);
                jsonTypeInfo.NumberHandling = default;

            }
            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }

        /// <summary>
        /// Writes a string array element by element. Utf8JsonWriter.WriteStringValue writes a null
        /// element as JSON null, so {"a", null} gives ["a",null].
        /// </summary>
        private void StringArraySerializeHandler(global::System.Text.Json.Utf8JsonWriter writer, string?[]? value)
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

        /// <summary>
        /// Every instance reports the same static s_defaultOptions as its built-in options.
        /// </summary>
        protected override global::System.Text.Json.JsonSerializerOptions GeneratedSerializerOptions { get; } = s_defaultOptions;

        /// <summary>
        /// Passes null to the base, so no caller options are bound to this instance.
        /// </summary>
        public DorronorJsonContext() : base(null)
        {
        }

        /// <summary>
        /// Binds caller-supplied options. The cached properties above then resolve their type info
        /// through those options.
        /// </summary>
        public DorronorJsonContext(global::System.Text.Json.JsonSerializerOptions options) : base(options)
        {
        }
    }
}
