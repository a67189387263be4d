/*
 * Wraps the management server's REST API on top of ApiClientBase. Each public method formats a
 * relative path from the nested Endpoints constants and hands it to the base GetAsync, PostAsync,
 * PatchAsync, DeleteAsync or SendAsync, together with a flag that says whether the token must be
 * sent. Endpoint, Token and ApiKey live in the base class. GetTokenAsync only returns a new token
 * and never stores it, so the caller must assign it before making auth-required calls. Only the
 * all-workstation-restrictions call adds a bundle version header, which it reads through an
 * injectable accessor; by default that accessor does a registry lookup on Windows and returns a
 * fixed fallback elsewhere.
 */
using Microsoft.Extensions.Logging;
using Microsoft.Win32;
using ZalvoTia.Net.Exceptions;
using ZalvoTia.Net.DorronorServer.Models;
using ZalvoTia.Serialization;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Runtime.Versioning;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace ZalvoTia.Net.DorronorServer
{
    public sealed class ApiClient : ApiClientBase
    {
        private readonly ILogger<ApiClient> _logger;
        /// <summary>
        /// Invoked on every header attachment and never cached, so each request that carries the
        /// header reads the version afresh. When the constructor receives null,
        /// GetInstalledBundleVersion is used.
        /// </summary>
        private readonly Func<string> _bundleVersionAccessor;

        /// <summary>
        /// Paths are relative and are built from constant interpolated strings. Each {{0}} becomes
        /// a {0} slot that callers fill with string.Format; for example, Restrictions.Item with 42
        /// gives restrictions/42/.
        /// </summary>
        public static class Endpoints
        {
            /// <summary>
            /// Empty, so the paths built from it start at their first real segment. Changing it
            /// shifts every nested path that references it, but not RegEdit, which has its own
            /// literal root.
            /// </summary>
            private const string Root = "";

            public const string Auth = $"{Root}restrictions/login/";
            public const string Info = $"{Root}info/";
            public const string Organization = $"{Root}api/v2/organization/";
            public const string MeOffice = $"{Root}api/v2/me/office/";
            public const string Office = $"{Root}api/v2/office/{{0}}/";
            /// <summary>
            /// The slot sits inside a query string, so the filled value must already be
            /// URI-escaped, which GetExternalAccountSessionAsync does.
            /// </summary>
            public const string ExternalAccountSession = $"{Root}api/v1/playlists/external-account-sessions/active/?type={{0}}";

            public static class ApplicationBuilds
            {
                /// <summary>
                /// Qualified in full because, inside this class, the bare name Root would refer to
                /// this same constant. The result is applications_builds/.
                /// </summary>
                private const string Root = $"{DorronorServer.ApiClient.Endpoints.Root}applications_builds/";

                public static class Bundle
                {
                    /// <summary>
                    /// Inside Bundle, Root means ApplicationBuilds.Root plus bundle/, so Current
                    /// resolves to applications_builds/bundle/current/.
                    /// </summary>
                    private const string Root = $"{ApplicationBuilds.Root}bundle/";

                    public const string Current = $"{Root}current/";
                }

                public static class Miner 
                {
                    private const string Root = $"{ApplicationBuilds.Root}miner/";
                }

                public static class LoginScreen
                {
                    private const string Root = $"{ApplicationBuilds.Root}login_screen/";
                    public const string Current = $"{Root}current/";
                    public const string Medias = $"{Root}medias/";
                }

                public static class Shell
                {
                    private const string Root = $"{ApplicationBuilds.Root}shell/";

                    public const string Current = $"{Root}current/";
                }
            }

            public static class RegEdit
            {
                /// <summary>
                /// Public and not derived from Endpoints.Root, so File is always
                /// api/v2/me/regfiles/.
                /// </summary>
                public const string Root = "api/v2/";
                public const string File = $"{Root}me/regfiles/";
            }

            public static class Restrictions
            {
                private const string Root = $"{DorronorServer.ApiClient.Endpoints.Root}restrictions/";
                public const string List = $"{Root}";
                /// <summary>
                /// Item, Content and Bind take the restriction id; with id 7 they give
                /// restrictions/7/, restrictions/7/content/ and restrictions/7/bind/.
                /// </summary>
                public const string Item = $"{Root}{{0}}/";
                public const string Content = $"{Root}{{0}}/content/";

                public const string Bindings = $"{Root}bindings/";
                public const string Bind = $"{Root}{{0}}/bind/";

                public static class Workstation
                {
                    /// <summary>
                    /// Gives restrictions/workstation/, which
                    /// GetWorkstationRestrictionFilesForAllZonesAsync requests as-is, and
                    /// restrictions/workstation/all/ for the header-carrying call.
                    /// </summary>
                    public const string Root = $"{Restrictions.Root}workstation/";
                    public const string AllRestrictionFileInfos = $"{Root}all/";
                }
            }
        }

        /// <param name="logger">ILogger instance for logs</param>
        /// <param name="bundleVersionAccessor">Optional override for reading the installed Dorronor.Bundle version.</param>
        public ApiClient(ILogger<ApiClient> logger, Func<string> bundleVersionAccessor = null)
        {
            // Sets neither Endpoint nor Token; both keep the base class values until the caller
            // assigns them.
            _logger = logger;
            _bundleVersionAccessor = bundleVersionAccessor ?? GetInstalledBundleVersion;
        }

        /// <summary>
        /// Constructor with standard/common base URI
        /// </summary>
        /// <param name="logger">ILogger instance for logs</param>
        /// <param name="options">Options for configuration</param>
        /// <param name="bundleVersionAccessor">Optional override for reading the installed Dorronor.Bundle version.</param>
        public ApiClient(ILogger<ApiClient> logger, IApiClientOptions options, Func<string> bundleVersionAccessor = null)
        {
            _logger = logger;
            _bundleVersionAccessor = bundleVersionAccessor ?? GetInstalledBundleVersion;
            // Copies both values once, so later changes to the options object do not reach this
            // client.
            Endpoint = options.Endpoint;
            Token = options.Token;
        }

        /// <summary>
        /// More advanced constructor with customizations
        /// </summary>
        /// <param name="logger">ILogger instance for logs</param>
        /// <param name="httpClient">HttpClient instance</param>
        /// <param name="bundleVersionAccessor">Optional override for reading the installed Dorronor.Bundle version.</param>
        public ApiClient(ILogger<ApiClient> logger, HttpClient httpClient, Func<string> bundleVersionAccessor = null) : base(httpClient)
        {
            // Endpoint and Token are left for the caller to set here as well, while requests go
            // through the supplied HttpClient.
            _logger = logger;
            _bundleVersionAccessor = bundleVersionAccessor ?? GetInstalledBundleVersion;
        }

        protected override void BeforeSendAsync(HttpRequestMessage request, bool isAuthRequired)
        {
            // Throws only when the request needs auth, the base reports the token as invalid and
            // no ApiKey is present. Any other combination falls through to the base preparation,
            // and the check runs before the base touches the request.
            if (isAuthRequired)
            {
                if (TokenState == TokenState.Invalid)
                {
                    if (string.IsNullOrEmpty(ApiKey))
                    {
                        throw new InvalidTokenException($"Current token is invalid for this request. Please, get a new token and try again.");
                    }
                }
            }

            base.BeforeSendAsync(request, isAuthRequired);
        }

        /// <summary>
        /// Logs the path, fetches with auth and logs success. On any failure it logs a warning and
        /// rethrows with throw;, so the caller still sees the original exception and stack trace.
        /// The medias, shell, app and bundle settings calls below follow the same pattern.
        /// </summary>
        public async Task<BuildSettings> GetLoginScreenSettingsAsync(CancellationToken cancellationToken = default)
        {
            var path = ApiClient.Endpoints.ApplicationBuilds.LoginScreen.Current;
            _logger.LogInformation("Retrieving login screen settings from {Path}", path);
            BuildSettings result;
            try
            {
                result = await GetAsync<BuildSettings>(path, true, cancellationToken).ConfigureAwait(false);
                _logger.LogInformation("Obtained login screen settings from web");
            }
            catch (Exception ex)
            {
                _logger.LogWarning(ex, "Failed login screen settings request: {Message}", ex.Message);
                throw;
            }
            return result;
        }

        /// <summary>
        /// Reads the separate medias endpoint rather than the media list embedded in BuildSettings.
        /// </summary>
        public async Task<MediaItem[]> GetLoginScreenMediasAsync(CancellationToken cancellationToken = default)
        {
            var path = ApiClient.Endpoints.ApplicationBuilds.LoginScreen.Medias;
            _logger.LogInformation("Retrieving login screen medias from {Path}", path);
            MediaItem[] result;
            try
            {
                result = await GetAsync<MediaItem[]>(path, true, cancellationToken).ConfigureAwait(false);
                _logger.LogInformation("Obtained login screen medias.");
            }
            catch (Exception ex)
            {
                _logger.LogWarning(ex, "Failed login screen medias request: {Message}", ex.Message);
                throw;
            }
            return result;
        }

        public async Task<BuildSettings> GetShellSettingsAsync(CancellationToken cancellationToken = default)
        {
            var path = ApiClient.Endpoints.ApplicationBuilds.Shell.Current;
            _logger.LogInformation("Retrieving shell settings from {Path}", path);
            BuildSettings result;
            try
            {
                result = await GetAsync<BuildSettings>(path, true, cancellationToken).ConfigureAwait(false);
                _logger.LogInformation("Obtained shell settings from web");
            }
            catch (Exception ex)
            {
                _logger.LogWarning(ex, "Failed shell settings request: {Message}", ex.Message);
                throw;
            }
            return result;
        }

        /// <summary>
        /// Generic form of the settings calls: the caller supplies the path, and appName appears
        /// only in the log messages.
        /// </summary>
        public async Task<BuildSettings> GetAppSettingsAsync(string path, string appName, CancellationToken cancellationToken = default)
        {
            _logger.LogInformation("Retrieving {AppName} settings [{Path}]", appName, path);
            BuildSettings result;
            try
            {
                result = await GetAsync<BuildSettings>(path, true, cancellationToken).ConfigureAwait(false);
                _logger.LogInformation("Obtained {AppName} settings [{Path}]", appName, path);
            }
            catch (Exception ex)
            {
                _logger.LogWarning(ex, "Failed {AppName} settings request [{Path}], message {Message}", appName, path, ex.Message);
                throw;
            }
            return result;
        }

        public async Task<BuildSettings> GetBundleSettingsAsync(CancellationToken cancellationToken = default)
        {
            var path = ApiClient.Endpoints.ApplicationBuilds.Bundle.Current;
            _logger.LogInformation("Retrieving bundle settings from {Path}", path);
            BuildSettings result;
            try
            {
                result = await GetAsync<BuildSettings>(path, true, cancellationToken).ConfigureAwait(false);
                _logger.LogInformation("Bundle settings successfully retreived");
            }
            catch (Exception ex)
            {
                _logger.LogWarning(ex, "Retrieving bundle settings failed: {Message}", ex.Message);
                throw;
            }
            return result;
        }

        /// <summary>
        /// Posts the login and password as JSON without sending a token, then removes the first six
        /// characters of the returned value, which is the length of the Token prefix; a reply of
        /// Token abc123 yields abc123.
        /// </summary>
        public async Task<string> GetTokenAsync(string username, string password, CancellationToken cancellationToken = default)
        {
            var authRequest = new AuthRequest(username, password);
            var requestContent = new StringContent(
                content: DorronorJson.Serialize(authRequest),
                encoding: Encoding.UTF8,
                mediaType: JsonContentType);
            var completeResponse = await PostAsync<AuthResponse>(
                endpoint: ApiClient.Endpoints.Auth,
                requestContent: requestContent,
                isAuthRequired: false,
                cancellationToken: cancellationToken).ConfigureAwait(false);
            // No prefix check is made: a null token throws NullReferenceException, one shorter
            // than six characters throws ArgumentOutOfRangeException, and any other first six
            // characters are dropped.
            var token = completeResponse.Token.Remove(0, "Token ".Length);
            _logger.LogInformation($"Authorization successful");
            _logger.LogDebug("Obtained token");
            return token;
        }

        public async Task<Version> GetVersionAsync(CancellationToken cancellationToken = default)
        {
            // Sent without a token.
            var response = await GetAsync<AppInfo>(ApiClient.Endpoints.Info, false, cancellationToken).ConfigureAwait(false);
            // TrimStart removes every leading v, so v2.4.1 parses as 2.4.1; a string that
            // Version.Parse cannot read makes it throw.
            return Version.Parse(response.Version.TrimStart('v'));
        }

        public async Task<OrganizationInfo> GetOrganizationInfoAsync(CancellationToken cancellationToken = default)
        {
            // Sent without a token, unlike the office calls that follow.
            var response = await GetAsync<OrganizationInfo>(
                endpoint: ApiClient.Endpoints.Organization,
                isAuthRequired: false,
                cancellationToken: cancellationToken).ConfigureAwait(false);
            return response;
        }

        public async Task<MeOfficeResponse> GetMyOfficeAsync(CancellationToken cancellationToken = default)
        {
            var response = await GetAsync<MeOfficeResponse>(
                endpoint: ApiClient.Endpoints.MeOffice,
                isAuthRequired: true,
                cancellationToken: cancellationToken).ConfigureAwait(false);
            return response;
        }

        public async Task<OfficeDetailsResponse> GetOfficeDetailsAsync(int officeId, CancellationToken cancellationToken = default)
        {
            // The id fills the office slot, so 12 gives api/v2/office/12/.
            var endpoint = string.Format(ApiClient.Endpoints.Office, officeId);
            var response = await GetAsync<OfficeDetailsResponse>(
                endpoint: endpoint,
                isAuthRequired: true,
                cancellationToken: cancellationToken).ConfigureAwait(false);
            return response;
        }

        public async Task<ExternalAccountSessionResponse> GetExternalAccountSessionAsync(string type, CancellationToken cancellationToken = default)
        {
            // Escaping keeps reserved characters in type from breaking the query string, so a&b
            // becomes a%26b. A null type throws ArgumentNullException before any request is made.
            var escapedType = Uri.EscapeDataString(type);
            var endpoint = string.Format(ApiClient.Endpoints.ExternalAccountSession, escapedType);
            var response = await GetAsync<ExternalAccountSessionResponse>(
                endpoint: endpoint,
                isAuthRequired: true,
                cancellationToken: cancellationToken).ConfigureAwait(false);
            return response;
        }

        public async Task<Organization> GetOrganizationStructureAsync(CancellationToken cancellationToken = default)
        {
            Organization result = null;
            // Reads the bindings endpoint and unwraps its org property.
            var organizationResponse = await GetAsync<OrganizationResponse>(
                endpoint: ApiClient.Endpoints.Restrictions.Bindings,
                isAuthRequired: true,
                cancellationToken: cancellationToken).ConfigureAwait(false);
            // A body that deserializes to null leaves result null, so callers must handle a null
            // organization.
            if (organizationResponse != null)
            {
                result = organizationResponse.Organization;
                _logger.LogInformation("Received org structure");
            }
            else
            {
                _logger.LogWarning("Received org, but couldn't parse it");
            }
            return result;
        }

        public async Task<RestrictFile[]> GetRestrictFilesAsync(CancellationToken cancellationToken = default)
        {
            var restrictFiles = await GetAsync<RestrictFile[]>(
                endpoint: ApiClient.Endpoints.Restrictions.List,
                isAuthRequired: true,
                cancellationToken: cancellationToken).ConfigureAwait(false);
            // The array is returned as deserialized, null included; only the log line differs
            // between the two branches.
            if (restrictFiles != null)
            {
                _logger.LogInformation("Received restrict files");
            }
            else
            {
                _logger.LogWarning("Received restrict files, but couldn't parse them");
            }
            return restrictFiles;
        }

        public async Task<RestrictFile> GetRestrictFile(int restrictionId, CancellationToken cancellationToken = default)
        {
            var url = string.Format(ApiClient.Endpoints.Restrictions.Item, restrictionId);
            var restrictFile = await GetAsync<RestrictFile>(
                endpoint: url,
                isAuthRequired: true,
                cancellationToken: cancellationToken).ConfigureAwait(false);
            return restrictFile;
        }

        public async Task<RestrictFile> CreateRestrictFileAsync(string filename, Stream stream, CancellationToken cancellationToken = default)
        {
            // Sends the stream as a multipart part named content under the given file name. The
            // stream is read from its current position when the request goes out, so it must stay
            // open until the returned task completes.
            MultipartFormDataContent formDataContent = new MultipartFormDataContent();
            formDataContent.Add(new StreamContent(stream), "content", filename);
            var result = await PostAsync<RestrictFile>(
                endpoint: ApiClient.Endpoints.Restrictions.List,
                requestContent: formDataContent,
                isAuthRequired: true,
                cancellationToken: cancellationToken).ConfigureAwait(false);
            return result;
        }

        public async Task<RestrictFile> UpdateRestrictFileContentAsync(int restrictionId, string filename, Stream stream, CancellationToken cancellationToken = default)
        {
            // Same multipart shape as creation, but sent as PATCH to the item path of
            // restrictionId.
            MultipartFormDataContent formDataContent = new MultipartFormDataContent();
            formDataContent.Add(new StreamContent(stream), "content", filename);
            var url = string.Format(ApiClient.Endpoints.Restrictions.Item, restrictionId);
            var result = await PatchAsync<RestrictFile>(
                endpoint: url,
                requestContent: formDataContent,
                isAuthRequired: true,
                cancellationToken: cancellationToken).ConfigureAwait(false);
            return result;
        }

        public async Task DeleteRestrictFileAsync(int restrictionId, CancellationToken cancellationToken = default)
        {
            var url = string.Format(ApiClient.Endpoints.Restrictions.Item, restrictionId);
            await DeleteAsync(url, true, cancellationToken).ConfigureAwait(false);
        }

        public async Task BindRestrictFileAsync(int restrictionId, RestrictionBinding binding, CancellationToken cancellationToken = default)
        {
            // The binding goes out as JSON in a POST to the {id}/bind/ path, and no result is
            // returned.
            StringContent content = new StringContent(
                content: DorronorJson.Serialize(binding),
                encoding: Encoding.UTF8,
                mediaType: JsonContentType);
            var url = string.Format(ApiClient.Endpoints.Restrictions.Bind, restrictionId);
            await PostAsync(
                endpoint: url,
                requestContent: content,
                isAuthRequired: true,
                cancellationToken: cancellationToken).ConfigureAwait(false);
        }

        public async Task<string> GetRestrictFileContentAsync(int restrictionId, CancellationToken cancellationToken = default)
        {
            var url = string.Format(ApiClient.Endpoints.Restrictions.Content, restrictionId);
            // The non-generic GetAsync returns the body as a raw string with no deserialization.
            var result = await GetAsync(url, true, cancellationToken).ConfigureAwait(false);
            return result;
        }

        public async Task<RegFile[]> GetRegFilesAsync(CancellationToken cancellationToken = default)
        {
            // Uses the RegEdit path, which is not built from Endpoints.Root.
            var regFiles = await GetAsync<RegFile[]>(
                endpoint: ApiClient.Endpoints.RegEdit.File,
                isAuthRequired: true,
                cancellationToken: cancellationToken).ConfigureAwait(false);
            return regFiles;
        }

        public async Task ReportWorkstationError(string json, CancellationToken cancellationToken = default)
        {
            // The json text is sent exactly as given; nothing here serializes or validates it.
            var content = new StringContent(json, Encoding.UTF8, JsonContentType);
            await PostAsync("api/v2/me/report/", content, true, cancellationToken).ConfigureAwait(false);
        }

        public async Task<RestrictFile[]> GetAllWorkstationRestrictionFilesAsync(CancellationToken cancellationToken = default)
        {
            // The request is built by hand instead of through GetAsync so that the bundle version
            // header can be added; this is the only method that sends that header.
            using var apiRequestMessage = new HttpRequestMessage(HttpMethod.Get, GetAbsoluteUrl(ApiClient.Endpoints.Restrictions.Workstation.AllRestrictionFileInfos));
            TryAttachBundleVersionHeader(apiRequestMessage);

            var content = await SendAsync(
                    request: apiRequestMessage,
                    isAuthRequired: true,
                    cancellationToken: cancellationToken)
                .ConfigureAwait(false);

            // Checks cancellation again after the body is read, so a token cancelled during the
            // read stops the call before deserialization.
            cancellationToken.ThrowIfCancellationRequested();

            return DorronorJson.Deserialize<RestrictFile[]>(content);
        }

        public async Task<RestrictFile[]> GetWorkstationRestrictionFilesForAllZonesAsync(CancellationToken cancellationToken = default)
        {
            // Returns the same data type as the call above, but from restrictions/workstation/ and
            // without the bundle version header.
            var result = await GetAsync<RestrictFile[]>(
                    endpoint: ApiClient.Endpoints.Restrictions.Workstation.Root,
                    isAuthRequired: true,
                    cancellationToken: cancellationToken)
                .ConfigureAwait(false);

            return result;
        }

        public async Task<StreamInfo> DownloadAsStreamAsync(string path, bool isAuthRequired = true, CancellationToken cancellationToken = default)
        {
            // The path goes into the request as given, with no Endpoints formatting.
            var request = new HttpRequestMessage(HttpMethod.Get, path);
            // ResponseHeadersRead lets the call return once the headers arrive and hands back the
            // live body stream, which the caller then owns and must dispose.
            var response = await base.SendAsync(request, HttpCompletionOption.ResponseHeadersRead, isAuthRequired, cancellationToken).ConfigureAwait(false);
            var stream = await response.Content.ReadAsStreamAsync();
            // Stays 0 when Content-Length is missing or not a number, because TryParse writes 0 on
            // failure, so 0 can also mean an unknown length.
            long size = 0;
            if (response.Content.Headers.TryGetValues("Content-Length", out var contentLengthValues))
            {
                long.TryParse(contentLengthValues.FirstOrDefault(), out size);
            }
            return new StreamInfo(stream, size);
        }

        /// <summary>
        /// Best effort: the version is looked up on each call, and any exception from the accessor
        /// or the header code is logged at debug level and swallowed, so a failed lookup never
        /// stops the request. A blank version adds no header.
        /// </summary>
        private void TryAttachBundleVersionHeader(HttpRequestMessage request)
        {
            if (request is null)
            {
                return;
            }

            try
            {
                var version = _bundleVersionAccessor?.Invoke();
                if (!string.IsNullOrWhiteSpace(version))
                {
                    // Removing the header first keeps a single value if it is already present.
                    // TryAddWithoutValidation skips the typed header parser's format checks.
                    request.Headers.Remove(BundleVersionHeaderName);
                    request.Headers.TryAddWithoutValidation(BundleVersionHeaderName, version);
                }
            }
            catch (Exception ex)
            {
                _logger.LogDebug(ex, "Failed to append {Header} header.", BundleVersionHeaderName);
            }
        }

        /// <summary>
        /// Default accessor. On non-Windows systems it always returns the fallback constant; on
        /// Windows it returns the registry version, or the fallback when no usable entry is found
        /// or the read fails.
        /// </summary>
        private static string GetInstalledBundleVersion()
        {
            // Cross Platform won't have the registry.
            if (!OperatingSystem.IsWindows())
            {
                return BundleVersionFallback;
            }

            return ReadBundleVersionFromRegistry() ?? BundleVersionFallback;
        }

        [SupportedOSPlatform("windows")]
        private static string ReadBundleVersionFromRegistry()
        {
            try
            {
                // Opening the 64-bit view explicitly means a 32-bit process reads the 64-bit
                // uninstall list instead of the redirected one.
                using var baseKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);
                using var uninstallRoot = baseKey.OpenSubKey(BundleUninstallSubKey);
                if (uninstallRoot == null)
                {
                    return null;
                }

                // EnumerateBundleEntries is lazy, so the subkeys are read inside
                // ResolveBundleVersionFromEntries while uninstallRoot is still open and inside
                // this try. Returning the sequence outside this using would read a disposed key.
                return ResolveBundleVersionFromEntries(EnumerateBundleEntries(uninstallRoot));
            }
            catch (Exception ex) when (ex is System.Security.SecurityException or UnauthorizedAccessException or IOException or PlatformNotSupportedException)
            {
                // Permission, IO and platform errors count as no version, which the caller turns
                // into the fallback; any other exception propagates.
                return null;
            }
        }

        [SupportedOSPlatform("windows")]
        private static IEnumerable<BundleRegistryEntry> EnumerateBundleEntries(RegistryKey uninstallRoot)
        {
            // Yields one entry per subkey that has an upgrade code and skips the rest; enumeration
            // stops as soon as the consumer finds a match.
            foreach (var subKeyName in uninstallRoot.GetSubKeyNames())
            {
                if (TryCreateBundleEntry(uninstallRoot, subKeyName, out var entry))
                {
                    yield return entry;
                }
            }
        }

        [SupportedOSPlatform("windows")]
        private static bool TryCreateBundleEntry(RegistryKey uninstallRoot, string subKeyName, out BundleRegistryEntry entry)
        {
            // Only subkeys whose upgrade code value is a non-empty string array, as a multi-string
            // registry value reads back, are kept, and only the first element is used. The version
            // may still be null, in which case the entry is yielded and later filtered out. An
            // access error on one subkey skips only that subkey.
            entry = default;
            try
            {
                using var subKey = uninstallRoot.OpenSubKey(subKeyName);
                if (subKey == null)
                {
                    return false;
                }

                if (subKey.GetValue(BundleUpgradeCodeValueName) is not string[] codes || codes.Length == 0)
                {
                    return false;
                }

                var version = ReadBundleVersion(subKey);
                entry = new BundleRegistryEntry(codes[0], version);
                return true;
            }
            catch (Exception ex) when (ex is System.Security.SecurityException or UnauthorizedAccessException or IOException)
            {
                return false;
            }
        }

        [SupportedOSPlatform("windows")]
        private static string ReadBundleVersion(RegistryKey subKey)
        {
            // Only string values count, and surrounding whitespace is trimmed, so ' 1.2.3 ' gives
            // '1.2.3'; blank or non-string values give null.
            if (subKey.GetValue(BundleVersionValueName) is string rawVersion && !string.IsNullOrWhiteSpace(rawVersion))
            {
                return rawVersion.Trim();
            }
            return null;
        }

        /// <summary>
        /// Returns the version of the first entry whose upgrade code matches BundleProductGuid,
        /// ignoring case, and whose version is not blank. The order is the registry's subkey order,
        /// later matches are ignored, and null means no entry qualified.
        /// </summary>
        internal static string ResolveBundleVersionFromEntries(IEnumerable<BundleRegistryEntry> entries)
        {
            if (entries == null)
            {
                return null;
            }

            foreach (var entry in entries)
            {
                if (string.Equals(entry.BundleUpgradeCode, BundleProductGuid, StringComparison.OrdinalIgnoreCase) &&
                    !string.IsNullOrWhiteSpace(entry.BundleVersion))
                {
                    return entry.BundleVersion;
                }
            }

            return null;
        }

        /// <summary>
        /// Pairs the first upgrade code of a subkey with its trimmed version, which may be null.
        /// </summary>
        internal readonly struct BundleRegistryEntry
        {
            public BundleRegistryEntry(string bundleUpgradeCode, string bundleVersion)
            {
                BundleUpgradeCode = bundleUpgradeCode;
                BundleVersion = bundleVersion;
            }

            public string BundleUpgradeCode { get; }

            public string BundleVersion { get; }
        }

        /// <summary>
        /// Sent only by GetAllWorkstationRestrictionFilesAsync.
        /// </summary>
        private const string BundleVersionHeaderName = "x-bundle-version";
        /// <summary>
        /// Returned on non-Windows systems and whenever the registry yields no matching entry with
        /// a version.
        /// </summary>
        private const string BundleVersionFallback = "0.9.9.9";
        private const string BundleUninstallSubKey = @"SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Uninstall";
        /// <summary>
        /// Compared case-insensitively against the first upgrade code of each uninstall subkey.
        /// </summary>
        private const string BundleProductGuid = "{B61969C5-A7A5-49B1-A696-A6188A40DD21}";
        private const string BundleUpgradeCodeValueName = "BundleUpgradeCode";
        private const string BundleVersionValueName = "BundleVersion";
    }
}
