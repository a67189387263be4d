/*
 * Looks up the newest release of one configured package on a WinGet REST source, picks an
 * installer for it, and streams that installer to a caller's stream while checking its SHA-256. A
 * check sends a POST to manifestSearch with an exact identifier filter. It takes the highest
 * version from the result, then fetches that version's manifest with a GET to packageManifests and
 * chooses an installer by architecture preference. Download and metadata calls resolve a version
 * the same way through GetVersionDetailsAsync. They share one per-instance version cache with the
 * check, so a check followed by a download of the same version fetches the manifest only once. No
 * call order is required, because any method fetches on a cache miss.
 */
using System;
using System.Buffers;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Json;
using System.Security.Cryptography;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace ZalvoTia.Update
{
    /// <summary>
    /// Shape of the manifestSearch reply: Data lists the matching packages, each with the version
    /// strings it offers.
    /// </summary>
    internal sealed class ManifestSearchResponse
    {
        public List<ManifestSearchPackage> Data { get; set; }
    }

    internal sealed class ManifestSearchPackage
    {
        public string PackageIdentifier { get; set; }
        public List<ManifestSearchVersion> Versions { get; set; }
    }

    internal sealed class ManifestSearchVersion
    {
        public string PackageVersion { get; set; }
    }

    /// <summary>
    /// Shape of the packageManifests reply: Data holds one package whose Versions each list their
    /// installers.
    /// </summary>
    internal sealed class ManifestResponse
    {
        public ManifestResponseData Data { get; set; }
        public List<string> UnsupportedQueryParameters { get; set; }
        public List<string> RequiredQueryParameters { get; set; }
    }

    internal sealed class ManifestResponseData
    {
        public string PackageIdentifier { get; set; }
        public List<ManifestVersionRecord> Versions { get; set; }
    }

    internal sealed class ManifestVersionRecord
    {
        public string PackageVersion { get; set; }
        public List<ManifestInstaller> Installers { get; set; }
    }

    /// <summary>
    /// One installer entry as deserialized; any field may be null if the source omits it.
    /// </summary>
    internal sealed class ManifestInstaller
    {
        public string InstallerUrl { get; set; }
        public string InstallerSha256 { get; set; }
        public string Architecture { get; set; }
    }

    public sealed class WingetUpdateClient : IInstallerUpdateClientWithMetadata
    {
        private readonly HttpClient _httpClient;
        private readonly IOptionsMonitor<WingetUpdateClientOptions> _optionsMonitor;
        private readonly ILogger<WingetUpdateClient> _logger;
        /// <summary>
        /// Keys are package version strings compared ignoring case, so "1.0.0-RC" and "1.0.0-rc"
        /// share an entry; entries are never removed, so once a version is fetched this instance
        /// serves it from memory from then on.
        /// </summary>
        private readonly ConcurrentDictionary<string, ManifestVersionDetails> _versionCache = new(StringComparer.OrdinalIgnoreCase);

        public WingetUpdateClient(
            HttpClient httpClient,
            IOptionsMonitor<WingetUpdateClientOptions> optionsMonitor,
            ILogger<WingetUpdateClient> logger)
        {
            _httpClient = httpClient ?? throw new ArgumentNullException(nameof(httpClient));
            _optionsMonitor = optionsMonitor ?? throw new ArgumentNullException(nameof(optionsMonitor));
            _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        }

        /// <summary>
        /// Returns NotAvailable when the source answers 204, when the package or a usable version
        /// is missing, or when no installer can be chosen; non-success HTTP statuses and unreadable
        /// bodies throw instead.
        /// </summary>
        public async Task<UpdateCheckResult> CheckForUpdatesAsync(CancellationToken cancellationToken)
        {
            // Reads the options once so every step of this check uses the same identifier and
            // architecture list even if configuration reloads mid-call.
            var options = _optionsMonitor.CurrentValue;
            var request = CreateManifestSearchRequest(options);

            // The path is relative, so the HttpClient needs a BaseAddress; without one the send
            // throws.
            using var response = await _httpClient.PostAsJsonAsync(
                "manifestSearch",
                request,
                WingetRestJsonContext.Default.ManifestSearchRequest,
                cancellationToken).ConfigureAwait(false);

            // 204 counts as success, so it is checked before EnsureSuccessStatusCode; there is no
            // body to parse.
            if (response.StatusCode == HttpStatusCode.NoContent)
            {
                return UpdateCheckResult.NotAvailable;
            }

            response.EnsureSuccessStatusCode();

            var searchResponse = await ReadManifestSearchResponseAsync(response, cancellationToken).ConfigureAwait(false);
            // The reply may hold other packages, so the identifier is matched again here, ignoring
            // case.
            var package = FindPackage(searchResponse, options.PackageIdentifier);
            if (package is null)
            {
                _logger.LogInformation(
                    "WinGet REST source does not expose package {PackageIdentifier}.",
                    options.PackageIdentifier);
                return UpdateCheckResult.NotAvailable;
            }

            var latestVersion = SelectLatestVersion(package.Versions);
            if (latestVersion is null || string.IsNullOrWhiteSpace(latestVersion.PackageVersion))
            {
                _logger.LogInformation(
                    "WinGet REST source returned no versions for package {PackageIdentifier}.",
                    options.PackageIdentifier);
                return UpdateCheckResult.NotAvailable;
            }

            // Also fills the version cache, so a later DownloadInstallerAsync or
            // GetInstallerMetadataAsync for this version makes no manifest request.
            var versionDetails = await GetVersionDetailsAsync(latestVersion.PackageVersion, options, cancellationToken)
                .ConfigureAwait(false);
            // The list only holds installers that have a URL, because MapInstallers drops the
            // others.
            if (versionDetails.Installers.Count == 0)
            {
                _logger.LogInformation(
                    "WinGet REST source returned no installers for package {PackageIdentifier} version {PackageVersion}.",
                    options.PackageIdentifier,
                    latestVersion.PackageVersion);
                return UpdateCheckResult.NotAvailable;
            }

            var preferredInstaller = SelectPreferredInstaller(versionDetails.Installers, options);
            if (preferredInstaller is null)
            {
                _logger.LogWarning(
                    "Unable to select a suitable installer for package {PackageIdentifier} version {PackageVersion}.",
                    options.PackageIdentifier,
                    latestVersion.PackageVersion);
                return UpdateCheckResult.NotAvailable;
            }

            return UpdateCheckResult.UpdateAvailable(
                latestVersion.PackageVersion,
                preferredInstaller.InstallerUrl,
                preferredInstaller.InstallerSha256,
                preferredInstaller.Architecture);
        }

        /// <summary>
        /// Resolves the version's installers from cache or the source and applies the same
        /// selection rule as the check. With unchanged options, it downloads the installer the
        /// check reported. Throws if the version or an installer is missing, on HTTP failure, or on
        /// hash mismatch.
        /// </summary>
        public async Task DownloadInstallerAsync(string targetVersion, Stream destination, CancellationToken cancellationToken)
        {
            if (string.IsNullOrWhiteSpace(targetVersion))
            {
                throw new ArgumentException("Target version must be provided.", nameof(targetVersion));
            }

            if (destination is null)
            {
                throw new ArgumentNullException(nameof(destination));
            }

            var options = _optionsMonitor.CurrentValue;
            var versionDetails = await GetVersionDetailsAsync(targetVersion, options, cancellationToken)
                .ConfigureAwait(false);

            var installer = SelectPreferredInstaller(versionDetails.Installers, options);
            if (installer is null)
            {
                throw new InvalidOperationException($"Unable to locate installer for version {targetVersion}.");
            }

            await DownloadInstallerPayloadAsync(installer, destination, cancellationToken).ConfigureAwait(false);

            _logger.LogInformation(
                "Downloaded installer version {TargetVersion} from {InstallerUrl}.",
                targetVersion,
                installer.InstallerUrl);
        }

        /// <summary>
        /// Prefers the installer whose URL equals the hint, ignoring case, so the caller gets the
        /// entry it saw earlier; with no hint or no match it falls back to the architecture
        /// preference.
        /// </summary>
        public async Task<InstallerUpdateInstallerMetadata> GetInstallerMetadataAsync(
            string targetVersion,
            string installerUrlHint,
            CancellationToken cancellationToken)
        {
            if (string.IsNullOrWhiteSpace(targetVersion))
            {
                throw new ArgumentException("Target version must be provided.", nameof(targetVersion));
            }

            var options = _optionsMonitor.CurrentValue;
            var versionDetails = await GetVersionDetailsAsync(targetVersion, options, cancellationToken).ConfigureAwait(false);

            WingetInstallerMetadata? chosen = null;
            if (!string.IsNullOrWhiteSpace(installerUrlHint))
            {
                foreach (var installer in versionDetails.Installers)
                {
                    if (installer?.InstallerUrl is not null &&
                        string.Equals(installer.InstallerUrl, installerUrlHint, StringComparison.OrdinalIgnoreCase))
                    {
                        chosen = installer;
                        break;
                    }
                }
            }

            chosen ??= SelectPreferredInstaller(versionDetails.Installers, options);
            if (chosen is null)
            {
                throw new InvalidOperationException($"Unable to locate installer metadata for version {targetVersion}.");
            }

            // Null fields become empty strings, so callers never receive null from this record.
            return new InstallerUpdateInstallerMetadata(
                targetVersion,
                chosen.InstallerUrl ?? string.Empty,
                chosen.InstallerSha256 ?? string.Empty,
                chosen.Architecture ?? string.Empty);
        }

        /// <summary>
        /// FetchAllManifests is false and the one filter asks for an exact match on the
        /// PackageIdentifier field.
        /// </summary>
        private static ManifestSearchRequest CreateManifestSearchRequest(WingetUpdateClientOptions options)
            => new()
            {
                FetchAllManifests = false,
                Filters = new List<SearchRequestInclusion>
                {
                    new()
                    {
                        PackageMatchField = "PackageIdentifier",
                        RequestMatch = new SearchRequestMatch
                        {
                            KeyWord = options.PackageIdentifier,
                            MatchType = "Exact",
                        },
                    },
                },
            };

        /// <summary>
        /// Returns the first package whose identifier matches ignoring case; returns null when the
        /// reply or its Data is null.
        /// </summary>
        private static ManifestSearchPackage? FindPackage(ManifestSearchResponse? response, string packageIdentifier)
        {
            if (response?.Data is null)
            {
                return null;
            }

            foreach (var package in response.Data)
            {
                if (package?.PackageIdentifier is not null &&
                    string.Equals(package.PackageIdentifier, packageIdentifier, StringComparison.OrdinalIgnoreCase))
                {
                    return package;
                }
            }

            return null;
        }

        /// <summary>
        /// Skips versions with a null string and keeps the earlier entry on ties, so the order from
        /// the source breaks equal versions.
        /// </summary>
        private static ManifestSearchVersion? SelectLatestVersion(
            IReadOnlyList<ManifestSearchVersion>? versions)
        {
            if (versions is null || versions.Count == 0)
            {
                return null;
            }

            ManifestSearchVersion? best = null;
            foreach (var version in versions)
            {
                if (version?.PackageVersion is null)
                {
                    continue;
                }

                if (best is null)
                {
                    best = version;
                    continue;
                }

                var comparison = CompareVersions(version.PackageVersion, best.PackageVersion);
                if (comparison > 0)
                {
                    best = version;
                }
            }

            return best;
        }

        /// <summary>
        /// When both strings parse, they compare numerically, so "1.10.0" beats "1.9.0". If either
        /// fails, for example "1.2.0-beta", the fallback is an ordinal comparison ignoring case,
        /// where "1.9" beats "1.10" because '9' &gt; '1' at the third character.
        /// </summary>
        private static int CompareVersions(string left, string right)
        {
            if (Version.TryParse(left, out var leftVersion) && Version.TryParse(right, out var rightVersion))
            {
                return leftVersion.CompareTo(rightVersion);
            }

            return string.Compare(left, right, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Used when PreferredArchitectures is empty; order matters, so x64 wins over neutral when
        /// both exist.
        /// </summary>
        private static readonly string[] DefaultArchitectures = new[] { "x64", "neutral" };

        /// <summary>
        /// Cached view of one version; its installer list is a private copy made by
        /// CacheVersionDetails.
        /// </summary>
        private sealed class ManifestVersionDetails
        {
            public ManifestVersionDetails(string packageVersion, IReadOnlyList<WingetInstallerMetadata> installers)
            {
                PackageVersion = packageVersion;
                Installers = installers;
            }

            public string PackageVersion { get; }
            public IReadOnlyList<WingetInstallerMetadata> Installers { get; }
        }

        /// <summary>
        /// Immutable snapshot of an installer's URL, hash and architecture; the hash and
        /// architecture may be null.
        /// </summary>
        private sealed class WingetInstallerMetadata
        {
            private WingetInstallerMetadata(string installerUrl, string installerSha256, string architecture)
            {
                InstallerUrl = installerUrl;
                InstallerSha256 = installerSha256;
                Architecture = architecture;
            }

            public string InstallerUrl { get; }
            public string InstallerSha256 { get; }
            public string Architecture { get; }

            public static WingetInstallerMetadata FromInstaller(ManifestInstaller installer)
                => new(installer.InstallerUrl, installer.InstallerSha256, installer.Architecture);
        }

        /// <summary>
        /// Null input gives an empty list, and installers that are null or lack a URL are dropped,
        /// so every mapped entry can be downloaded.
        /// </summary>
        private static List<WingetInstallerMetadata> MapInstallers(IEnumerable<ManifestInstaller>? installers)
        {
            var results = new List<WingetInstallerMetadata>();
            if (installers is null)
            {
                return results;
            }

            foreach (var installer in installers)
            {
                if (installer?.InstallerUrl is null)
                {
                    continue;
                }

                results.Add(WingetInstallerMetadata.FromInstaller(installer));
            }

            return results;
        }

        /// <summary>
        /// The outer loop runs over architectures, so preference order beats installer order. With
        /// defaults and installers [arm64, neutral], neutral is chosen. With only [arm64], nothing
        /// matches and the fallback returns arm64.
        /// </summary>
        private static WingetInstallerMetadata? SelectPreferredInstaller(
            IReadOnlyList<WingetInstallerMetadata> installers,
            WingetUpdateClientOptions options)
        {
            if (installers is null || installers.Count == 0)
            {
                return null;
            }

            IList<string> preferredArchitectures = options.PreferredArchitectures.Count > 0
                ? options.PreferredArchitectures
                : DefaultArchitectures;

            foreach (var architecture in preferredArchitectures)
            {
                foreach (var installer in installers)
                {
                    if (installer?.InstallerUrl is null)
                    {
                        continue;
                    }

                    if (string.Equals(installer.Architecture, architecture, StringComparison.OrdinalIgnoreCase))
                    {
                        return installer;
                    }
                }
            }

            // No preferred architecture matched, so the first installer with a URL is taken; null
            // is returned only for an empty list.
            foreach (var installer in installers)
            {
                if (installer?.InstallerUrl is not null)
                {
                    return installer;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns cached details or sends a GET for the one version and caches the match. Throws
        /// when the reply has no Versions or lacks the requested version, and on non-success
        /// status.
        /// </summary>
        private async Task<ManifestVersionDetails> GetVersionDetailsAsync(
            string targetVersion,
            WingetUpdateClientOptions options,
            CancellationToken cancellationToken)
        {
            // Two concurrent misses for the same version both fetch; the later CacheVersionDetails
            // call replaces the earlier entry.
            if (_versionCache.TryGetValue(options.PackageIdentifier + "/" + targetVersion, out var cached))
            {
                return cached;
            }

            // Both the identifier and the version are escaped, so characters like '+' or spaces in
            // them can't break the path or query.
            var relativeUri = $"packageManifests/{Uri.EscapeDataString(options.PackageIdentifier)}?Version={Uri.EscapeDataString(targetVersion)}";
            using var httpRequest = new HttpRequestMessage(HttpMethod.Get, relativeUri);
            using var response = await _httpClient.SendAsync(
                httpRequest,
                HttpCompletionOption.ResponseHeadersRead,
                cancellationToken).ConfigureAwait(false);

            response.EnsureSuccessStatusCode();

            var manifest = await response.Content.ReadFromJsonAsync(
                WingetRestJsonContext.Default.ManifestResponse,
                cancellationToken).ConfigureAwait(false);
            var data = manifest?.Data;
            if (data?.Versions is null)
            {
                throw new InvalidOperationException($"WinGet REST source did not return manifest for package {options.PackageIdentifier} version {targetVersion}.");
            }

            foreach (var version in data.Versions)
            {
                if (version?.PackageVersion is null)
                {
                    continue;
                }

                // The source may return extra versions, so the requested one is picked by a
                // comparison that ignores case; it is cached under the source's spelling, which
                // the cache comparer still finds.
                if (string.Equals(version.PackageVersion, targetVersion, StringComparison.OrdinalIgnoreCase))
                {
                    var mapped = MapInstallers(version.Installers);
                    return CacheVersionDetails(options.PackageIdentifier, version.PackageVersion, mapped);
                }
            }

            throw new InvalidOperationException($"Requested version {targetVersion} is missing in WinGet manifest response.");
        }

        /// <summary>
        /// Copies the list so later changes to the caller's list can't alter the cached entry;
        /// AddOrUpdate replaces any existing entry for the package's version.
        /// </summary>
        private ManifestVersionDetails CacheVersionDetails(
            string packageIdentifier,
            string packageVersion,
            IReadOnlyList<WingetInstallerMetadata> installers)
        {
            var cloned = installers is not null
                ? new List<WingetInstallerMetadata>(installers)
                : new List<WingetInstallerMetadata>();

            var details = new ManifestVersionDetails(packageVersion, cloned);
            _versionCache.AddOrUpdate(packageIdentifier + "/" + packageVersion, details, (_, _) => details);
            return details;
        }

        /// <summary>
        /// A body of JSON null deserializes to null, and that is turned into an exception here, so
        /// callers never see a null reply.
        /// </summary>
        private async Task<ManifestSearchResponse> ReadManifestSearchResponseAsync(
            HttpResponseMessage response,
            CancellationToken cancellationToken)
        {
            var searchResponse = await response.Content.ReadFromJsonAsync(
                WingetRestJsonContext.Default.ManifestSearchResponse,
                cancellationToken).ConfigureAwait(false);

            if (searchResponse is null)
            {
                throw new InvalidOperationException("Invalid manifest search response received from WinGet REST source.");
            }

            return searchResponse;
        }

        /// <summary>
        /// ResponseHeadersRead lets the installer body stream through the hash copy instead of
        /// being buffered whole in memory.
        /// </summary>
        private async Task DownloadInstallerPayloadAsync(
            WingetInstallerMetadata installer,
            Stream destination,
            CancellationToken cancellationToken)
        {
            using var request = new HttpRequestMessage(HttpMethod.Get, installer.InstallerUrl);
            using var response = await _httpClient.SendAsync(
                request,
                HttpCompletionOption.ResponseHeadersRead,
                cancellationToken).ConfigureAwait(false);

            response.EnsureSuccessStatusCode();

            await using var source = await response.Content.ReadAsStreamAsync(cancellationToken).ConfigureAwait(false);
            await CopyWithHashVerificationAsync(source, destination, installer.InstallerSha256, cancellationToken)
                .ConfigureAwait(false);
        }

        /// <summary>
        /// The hash is checked first, so a manifest without one fails before any byte reaches the
        /// destination.
        /// </summary>
        private static async Task CopyWithHashVerificationAsync(
            Stream source,
            Stream destination,
            string? expectedHash,
            CancellationToken cancellationToken)
        {
            if (string.IsNullOrWhiteSpace(expectedHash))
            {
                throw new InvalidOperationException("Installer hash is missing from the manifest.");
            }

            using var sha256 = SHA256.Create();
            // The pool may hand back an array larger than 131072 bytes; each read uses its full
            // length.
            var buffer = ArrayPool<byte>.Shared.Rent(128 * 1024);
            try
            {
                int read;
                while ((read = await source.ReadAsync(buffer.AsMemory(0, buffer.Length), cancellationToken).ConfigureAwait(false)) > 0)
                {
                    // Every chunk is hashed before it is written, so the digest covers exactly the
                    // bytes written to the destination.
                    sha256.TransformBlock(buffer, 0, read, null, 0);

                    await destination.WriteAsync(buffer.AsMemory(0, read), cancellationToken).ConfigureAwait(false);
                }

                sha256.TransformFinalBlock(Array.Empty<byte>(), 0, 0);
                // ToHexString gives uppercase hex; the comparison ignores case so lowercase
                // manifest hashes still match.
                var computedHash = Convert.ToHexString(sha256.Hash!);
                if (!string.Equals(computedHash, expectedHash, StringComparison.OrdinalIgnoreCase))
                {
                    // On mismatch, the written bytes are truncated to zero only when the
                    // destination can seek.
                    if (destination.CanSeek)
                    {
                        destination.SetLength(0);
                    }

                    throw new InvalidOperationException($"Installer hash mismatch. Expected {expectedHash}, computed {computedHash}.");
                }
            }
            finally
            {
                // Returns the rented buffer on success, on mismatch and on cancellation alike.
                ArrayPool<byte>.Shared.Return(buffer);
            }

            // Reached only after the hash matched, so the flush happens just for verified content.
            await destination.FlushAsync(cancellationToken).ConfigureAwait(false);
        }
    }
}
