namespace ZalvoTia.Serialization
{
    partial class DorronorJsonContext
    {
        /// <summary>The source-gen specific <see cref="global::System.Text.Json.Serialization.Metadata.JsonTypeInfo{T}" /> instance.</summary>
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::ZalvoTia.Net.DorronorServer.AppSettings> AppSettings
        {
            get => _AppSettings ??= (global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::ZalvoTia.Net.DorronorServer.AppSettings>)Options.GetTypeInfo(typeof(global::ZalvoTia.Net.DorronorServer.AppSettings));
        }

        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::ZalvoTia.Net.DorronorServer.AppSettings> Create_AppSettings(global::System.Text.Json.JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::ZalvoTia.Net.DorronorServer.AppSettings>(options, out global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::ZalvoTia.Net.DorronorServer.AppSettings> jsonTypeInfo))
            {
                global::System.Text.Json.Serialization.Metadata.JsonObjectInfoValues<global::ZalvoTia.Net.DorronorServer.AppSettings> objectInfo = new global::System.Text.Json.Serialization.Metadata.JsonObjectInfoValues<global::ZalvoTia.Net.DorronorServer.AppSettings>
                {
                    ObjectCreator = static () => new global::ZalvoTia.Net.DorronorServer.AppSettings(),
                    ObjectWithParameterizedConstructorCreator = null,
                    PropertyMetadataInitializer = _ => AppSettingsPropInit(options),
                    ConstructorParameterMetadataInitializer = null,
                    ConstructorAttributeProviderFactory = static () => typeof(global::ZalvoTia.Net.DorronorServer.AppSettings).GetConstructor(global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, binder: null, global::System.Array.Empty<global::System.Type>(), modifiers: null),
                    SerializeHandler = null
                };

                jsonTypeInfo = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreateObjectInfo<global::ZalvoTia.Net.DorronorServer.AppSettings>(options, objectInfo);
                jsonTypeInfo.NumberHandling = null;
            }

            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }

        private static global::System.Text.Json.Serialization.Metadata.JsonPropertyInfo[] AppSettingsPropInit(global::System.Text.Json.JsonSerializerOptions options)
        {
            var properties = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfo[]
            {
                global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<object>
                {
                    IsProperty = true,
                    IsPublic = true,
                    IsVirtual = false,
                    DeclaringType = typeof(global::ZalvoTia.Net.DorronorServer.AppSettings),
                    Converter = null,
                    Getter = static obj => ((global::ZalvoTia.Net.DorronorServer.AppSettings)obj).Config,
                    Setter = static (obj, value) => ((global::ZalvoTia.Net.DorronorServer.AppSettings)obj).Config = value!,
                    IgnoreCondition = default,
                    HasJsonInclude = false,
                    IsExtensionData = false,
                    NumberHandling = default,
                    PropertyName = "Config",
                    JsonPropertyName = null,
                    AttributeProviderFactory = static () => typeof(global::ZalvoTia.Net.DorronorServer.AppSettings).GetProperty("Config", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, binder: null, typeof(object), global::System.Array.Empty<global::System.Type>(), modifiers: null)
                }),
                global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<object>
                {
                    IsProperty = true,
                    IsPublic = true,
                    IsVirtual = false,
                    DeclaringType = typeof(global::ZalvoTia.Net.DorronorServer.AppSettings),
                    Converter = null,
                    Getter = static obj => ((global::ZalvoTia.Net.DorronorServer.AppSettings)obj).Organization,
                    Setter = static (obj, value) => ((global::ZalvoTia.Net.DorronorServer.AppSettings)obj).Organization = value!,
                    IgnoreCondition = default,
                    HasJsonInclude = false,
                    IsExtensionData = false,
                    NumberHandling = default,
                    PropertyName = "Organization",
                    JsonPropertyName = null,
                    AttributeProviderFactory = static () => typeof(global::ZalvoTia.Net.DorronorServer.AppSettings).GetProperty("Organization", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, binder: null, typeof(object), global::System.Array.Empty<global::System.Type>(), modifiers: null)
                }),
                global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<string[]>
                {
                    IsProperty = true,
                    IsPublic = true,
                    IsVirtual = false,
                    DeclaringType = typeof(global::ZalvoTia.Net.DorronorServer.AppSettings),
                    Converter = null,
                    Getter = static obj => ((global::ZalvoTia.Net.DorronorServer.AppSettings)obj).Whitelist,
                    Setter = static (obj, value) => ((global::ZalvoTia.Net.DorronorServer.AppSettings)obj).Whitelist = value!,
                    IgnoreCondition = default,
                    HasJsonInclude = false,
                    IsExtensionData = false,
                    NumberHandling = default,
                    PropertyName = "Whitelist",
                    JsonPropertyName = "whitelist",
                    AttributeProviderFactory = static () => typeof(global::ZalvoTia.Net.DorronorServer.AppSettings).GetProperty("Whitelist", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, binder: null, typeof(string[]), global::System.Array.Empty<global::System.Type>(), modifiers: null)
                }),
            };

            return properties;
        }

        /// <summary>The source-gen specific <see cref="global::System.Text.Json.Serialization.Metadata.JsonTypeInfo{T}" /> instance.</summary>
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::ZalvoTia.Net.DorronorServer.AuthRequest> AuthRequest
        {
            get => _AuthRequest ??= (global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::ZalvoTia.Net.DorronorServer.AuthRequest>)Options.GetTypeInfo(typeof(global::ZalvoTia.Net.DorronorServer.AuthRequest));
        }

        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::ZalvoTia.Net.DorronorServer.AuthRequest> Create_AuthRequest(global::System.Text.Json.JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::ZalvoTia.Net.DorronorServer.AuthRequest>(options, out global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::ZalvoTia.Net.DorronorServer.AuthRequest> jsonTypeInfo))
            {
                global::System.Text.Json.Serialization.Metadata.JsonObjectInfoValues<global::ZalvoTia.Net.DorronorServer.AuthRequest> objectInfo = new global::System.Text.Json.Serialization.Metadata.JsonObjectInfoValues<global::ZalvoTia.Net.DorronorServer.AuthRequest>
                {
                    ObjectCreator = static () => new global::ZalvoTia.Net.DorronorServer.AuthRequest(),
                    ObjectWithParameterizedConstructorCreator = null,
                    PropertyMetadataInitializer = _ => AuthRequestPropInit(options),
                    ConstructorParameterMetadataInitializer = null,
                    ConstructorAttributeProviderFactory = static () => typeof(global::ZalvoTia.Net.DorronorServer.AuthRequest).GetConstructor(global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, binder: null, global::System.Array.Empty<global::System.Type>(), modifiers: null),
                    SerializeHandler = AuthRequestSerializeHandler
                };

                jsonTypeInfo = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreateObjectInfo<global::ZalvoTia.Net.DorronorServer.AuthRequest>(options, objectInfo);
                jsonTypeInfo.NumberHandling = null;
            }

            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }

        private static global::System.Text.Json.Serialization.Metadata.JsonPropertyInfo[] AuthRequestPropInit(global::System.Text.Json.JsonSerializerOptions options)
        {
            var properties = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfo[]
            {
                global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<string>
                {
                    IsProperty = true,
                    IsPublic = true,
                    IsVirtual = false,
                    DeclaringType = typeof(global::ZalvoTia.Net.DorronorServer.AuthRequest),
                    Converter = null,
                    Getter = static obj => ((global::ZalvoTia.Net.DorronorServer.AuthRequest)obj).Username,
                    Setter = static (obj, value) => ((global::ZalvoTia.Net.DorronorServer.AuthRequest)obj).Username = value!,
                    IgnoreCondition = default,
                    HasJsonInclude = false,
                    IsExtensionData = false,
                    NumberHandling = default,
                    PropertyName = "Username",
                    JsonPropertyName = "login",
                    AttributeProviderFactory = static () => typeof(global::ZalvoTia.Net.DorronorServer.AuthRequest).GetProperty("Username", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, binder: null, typeof(string), global::System.Array.Empty<global::System.Type>(), modifiers: null)
                }),
                global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<string>
                {
                    IsProperty = true,
                    IsPublic = true,
                    IsVirtual = false,
                    DeclaringType = typeof(global::ZalvoTia.Net.DorronorServer.AuthRequest),
                    Converter = null,
                    Getter = static obj => ((global::ZalvoTia.Net.DorronorServer.AuthRequest)obj).Password,
                    Setter = static (obj, value) => ((global::ZalvoTia.Net.DorronorServer.AuthRequest)obj).Password = value!,
                    IgnoreCondition = default,
                    HasJsonInclude = false,
                    IsExtensionData = false,
                    NumberHandling = default,
                    PropertyName = "Password",
                    JsonPropertyName = "password",
                    AttributeProviderFactory = static () => typeof(global::ZalvoTia.Net.DorronorServer.AuthRequest).GetProperty("Password", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, binder: null, typeof(string), global::System.Array.Empty<global::System.Type>(), modifiers: null)
                }),
            };

            return properties;
        }

        private void AuthRequestSerializeHandler(global::System.Text.Json.Utf8JsonWriter writer, global::ZalvoTia.Net.DorronorServer.AuthRequest? value)
        {
            if (value == null)
            {
                writer.WriteNullValue();
                return;
            }

            writer.WriteStartObject();

            string? valueUsername = value.Username;
            if (valueUsername != null)
            {
                writer.WriteString(PropName_login, valueUsername);
            }
            string? valuePassword = value.Password;
            if (valuePassword != null)
            {
                writer.WriteString(PropName_password, valuePassword);
            }

            writer.WriteEndObject();
        }

        /// <summary>The source-gen specific <see cref="global::System.Text.Json.Serialization.Metadata.JsonTypeInfo{T}" /> instance.</summary>
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::ZalvoTia.Net.DorronorServer.AuthResponse> AuthResponse
        {
            get => _AuthResponse ??= (global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::ZalvoTia.Net.DorronorServer.AuthResponse>)Options.GetTypeInfo(typeof(global::ZalvoTia.Net.DorronorServer.AuthResponse));
        }

        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::ZalvoTia.Net.DorronorServer.AuthResponse> Create_AuthResponse(global::System.Text.Json.JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::ZalvoTia.Net.DorronorServer.AuthResponse>(options, out global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::ZalvoTia.Net.DorronorServer.AuthResponse> jsonTypeInfo))
            {
                global::System.Text.Json.Serialization.Metadata.JsonObjectInfoValues<global::ZalvoTia.Net.DorronorServer.AuthResponse> objectInfo = new global::System.Text.Json.Serialization.Metadata.JsonObjectInfoValues<global::ZalvoTia.Net.DorronorServer.AuthResponse>
                {
                    ObjectCreator = static () => new global::ZalvoTia.Net.DorronorServer.AuthResponse(),
                    ObjectWithParameterizedConstructorCreator = null,
                    PropertyMetadataInitializer = _ => AuthResponsePropInit(options),
                    ConstructorParameterMetadataInitializer = null,
                    ConstructorAttributeProviderFactory = static () => typeof(global::ZalvoTia.Net.DorronorServer.AuthResponse).GetConstructor(global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, binder: null, global::System.Array.Empty<global::System.Type>(), modifiers: null),
                    SerializeHandler = AuthResponseSerializeHandler
                };

                jsonTypeInfo = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreateObjectInfo<global::ZalvoTia.Net.DorronorServer.AuthResponse>(options, objectInfo);
                jsonTypeInfo.NumberHandling = null;
            }

            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }

        private static global::System.Text.Json.Serialization.Metadata.JsonPropertyInfo[] AuthResponsePropInit(global::System.Text.Json.JsonSerializerOptions options)
        {
            var properties = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfo[]
            {
                global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<string>
                {
                    IsProperty = true,
                    IsPublic = true,
                    IsVirtual = false,
                    DeclaringType = typeof(global::ZalvoTia.Net.DorronorServer.AuthResponse),
                    Converter = null,
                    Getter = static obj => ((global::ZalvoTia.Net.DorronorServer.AuthResponse)obj).Token,
                    Setter = static (obj, value) => ((global::ZalvoTia.Net.DorronorServer.AuthResponse)obj).Token = value!,
                    IgnoreCondition = default,
                    HasJsonInclude = false,
                    IsExtensionData = false,
                    NumberHandling = default,
                    PropertyName = "Token",
                    JsonPropertyName = "token",
                    AttributeProviderFactory = static () => typeof(global::ZalvoTia.Net.DorronorServer.AuthResponse).GetProperty("Token", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, binder: null, typeof(string), global::System.Array.Empty<global::System.Type>(), modifiers: null)
                }),
            };

            return properties;
        }

        private void AuthResponseSerializeHandler(global::System.Text.Json.Utf8JsonWriter writer, global::ZalvoTia.Net.DorronorServer.AuthResponse? value)
        {
            if (value == null)
            {
                writer.WriteNullValue();
                return;
            }

            writer.WriteStartObject();

            string? valueToken = value.Token;
            if (valueToken != null)
            {
                writer.WriteString(PropName_token, valueToken);
            }

            writer.WriteEndObject();
        }

        /// <summary>The source-gen specific <see cref="global::System.Text.Json.Serialization.Metadata.JsonTypeInfo{T}" /> instance.</summary>
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::ZalvoTia.Net.DorronorServer.Build> Build
        {
            get => _Build ??= (global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::ZalvoTia.Net.DorronorServer.Build>)Options.GetTypeInfo(typeof(global::ZalvoTia.Net.DorronorServer.Build));
        }

        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::ZalvoTia.Net.DorronorServer.Build> Create_Build(global::System.Text.Json.JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::ZalvoTia.Net.DorronorServer.Build>(options, out global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::ZalvoTia.Net.DorronorServer.Build> jsonTypeInfo))
            {
                global::System.Text.Json.Serialization.Metadata.JsonObjectInfoValues<global::ZalvoTia.Net.DorronorServer.Build> objectInfo = new global::System.Text.Json.Serialization.Metadata.JsonObjectInfoValues<global::ZalvoTia.Net.DorronorServer.Build>
                {
                    ObjectCreator = static () => new global::ZalvoTia.Net.DorronorServer.Build(),
                    ObjectWithParameterizedConstructorCreator = null,
                    PropertyMetadataInitializer = _ => BuildPropInit(options),
                    ConstructorParameterMetadataInitializer = null,
                    ConstructorAttributeProviderFactory = static () => typeof(global::ZalvoTia.Net.DorronorServer.Build).GetConstructor(global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, binder: null, global::System.Array.Empty<global::System.Type>(), modifiers: null),
                    SerializeHandler = BuildSerializeHandler
                };

                jsonTypeInfo = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreateObjectInfo<global::ZalvoTia.Net.DorronorServer.Build>(options, objectInfo);
                jsonTypeInfo.NumberHandling = null;
            }

            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }
    }
}
