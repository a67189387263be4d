/*
 * Update server client built on ApiClientBase: it lists releases and a product's branches as JSON
 * through the base GetAsync, and marks both calls as needing auth. Both constructors fix the same
 * base address, and the second one also hands a caller-supplied HttpClient to the base. An API key
 * must be set, or every request fails before it is sent.
 */
using ZalvoTia.Net.Exceptions;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace ZalvoTia.Net.UpdateServer
{
    /// <summary>
    /// Client for the update server; every request, including ones marked as needing no auth, needs
    /// an API key.
    /// </summary>
    public sealed class ApiClient : ApiClientBase
    {
        public static class Endpoints
        {
            /// <summary>
            /// Paths are relative to the fixed base address, and Branches keeps a {0} slot for the
            /// product name.
            /// </summary>
            private const string Root =
                "api/";
            public const string Auth = // POST
                $"{Root}auth/";
            public const string ReleaseList = // GET
                $"{Root}release/";
            public const string Branches = // GET
                $"{Root}product/{{0}}/branches/";
        }

        /// <summary>
        /// Constructor with standard/common base URI
        /// </summary>
        /// <param name="apiKey">API key</param>
        public ApiClient(string apiKey)
        {
            Endpoint = new Uri($"https://update.example/");
            ApiKey = apiKey;
        }

        /// <summary>
        /// More advanced constructor with customizations
        /// </summary>
        /// <param name="httpClient">HttpClient instance</param>
        /// <param name="apiKey">API key</param>
        public ApiClient(HttpClient httpClient, string apiKey) : base(httpClient)
        {
            Endpoint = new Uri($"https://update.example/");
            ApiKey = apiKey;
        }

        /// <summary>
        /// The product name is formatted straight into the path, so shell gives
        /// api/product/shell/branches/.
        /// </summary>
        public async Task<List<Branch>> RequestBranchesAsync(string productName, CancellationToken cancellationToken = default)
        {
            return await GetAsync<List<Branch>>(
                endpoint: string.Format(Endpoints.Branches, productName),
                isAuthRequired: true,
                cancellationToken: cancellationToken).ConfigureAwait(false);
        }

        public async Task<List<Release>> RequestReleasesAsync(CancellationToken cancellationToken = default)
        {
            return await GetAsync<List<Release>>(
                endpoint: Endpoints.ReleaseList,
                isAuthRequired: true,
                cancellationToken: cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Runs the base preparation first. It then rejects every request, whether or not it needs
        /// auth, by throwing InvalidTokenException when ApiKey is null or empty.
        /// </summary>
        protected override void BeforeSendAsync(HttpRequestMessage request, bool isAuthRequired)
        {
            base.BeforeSendAsync(request, isAuthRequired);

            if (string.IsNullOrEmpty(ApiKey))
            {
                throw new InvalidTokenException($"API key can't be empty. Please, add the API key and try again.");
            }
        }
    }
}
