/*
 * Settings for the WinGet update client and a validator that rejects them before use when the
 * source address, package identifier, architecture list or timeout is invalid.
 */
#nullable enable

using System;
using System.Collections.Generic;
using Microsoft.Extensions.Options;

namespace ZalvoTia.Update
{
    public class WingetUpdateClientOptions
    {
        /// <summary>
        /// The configuration section name is the client class name, "WingetUpdateClient".
        /// </summary>
        public const string SectionName = nameof(WingetUpdateClient);

        public string BaseUri { get; set; } = string.Empty;
        public string PackageIdentifier { get; set; } = string.Empty;
        public string ApiVersion { get; set; } = string.Empty;
        public string WindowsPackageManagerHeader { get; set; } = string.Empty;
        /// <summary>
        /// Getter-only, so configuration binding adds into this list; left empty, the client falls
        /// back to x64 then neutral.
        /// </summary>
        public IList<string> PreferredArchitectures { get; } = new List<string>();
        /// <summary>
        /// The zero default fails validation, so a positive value must be configured.
        /// </summary>
        public TimeSpan ManifestRequestTimeout { get; set; } = TimeSpan.Zero;
    }

    public class WingetUpdateClientOptionsValidator : IValidateOptions<WingetUpdateClientOptions>
    {
        /// <summary>
        /// Checks run in order and only the first failure is reported.
        /// </summary>
        public ValidateOptionsResult Validate(string? name, WingetUpdateClientOptions options)
        {
            ArgumentNullException.ThrowIfNull(options);

            if (string.IsNullOrWhiteSpace(options.BaseUri) || !Uri.TryCreate(options.BaseUri, UriKind.Absolute, out _))
            {
                return ValidateOptionsResult.Fail("BaseUri must be an absolute URI.");
            }

            if (string.IsNullOrWhiteSpace(options.PackageIdentifier))
            {
                return ValidateOptionsResult.Fail("PackageIdentifier must be provided.");
            }

            if (options.PreferredArchitectures is null)
            {
                return ValidateOptionsResult.Fail("PreferredArchitectures cannot be null.");
            }

            if (options.ManifestRequestTimeout <= TimeSpan.Zero)
            {
                return ValidateOptionsResult.Fail("ManifestRequestTimeout must be positive.");
            }

            return ValidateOptionsResult.Success;
        }
    }
}
