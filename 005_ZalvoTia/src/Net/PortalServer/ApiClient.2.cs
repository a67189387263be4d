using System;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Net.Http;
using System.Threading.Tasks;
using System.Threading;
using System.Net.Http.Headers;

namespace ZalvoTia.Net.PortalServer
{
    /// <summary>
    /// Client for the portal server; relative paths are resolved against Endpoint.
    /// </summary>
    public sealed class ApiClient : ApiClientBase, IDisposable
    {

        /// <summary>
        /// Root of the api endpoint
        /// </summary>
        /// <param name="endpoint">Root of the api endpoint</param>
        public ApiClient(Uri endpoint)
        {
            this.Endpoint = endpoint;
        }

        /// <summary>
        /// Root of the api endpoint
        /// </summary>
        /// <param name="httpClient">Http Client</param>
        /// <param name="endpoint">Root of the api endpoint</param>
        public ApiClient(HttpClient httpClient, Uri endpoint) : base(httpClient)
        {
            this.Endpoint = endpoint;
        }

        /// <inheritdoc cref="ApiClientBase.GetAsync{T}(string, bool, CancellationToken)"/>
        public async Task<SetupInfo> GetSetupInfoAsync(string officeKey, CancellationToken cancellationToken = default)
            => await base.GetAsync<SetupInfo>($"api/setup_office/{officeKey}/", true, cancellationToken).ConfigureAwait(false);

        /// <summary>
        /// Path templates relative to Endpoint; SetupOffice takes the office key as {0}, e.g.
        /// "api/setup_office/ABC/".
        /// </summary>
        public static class Endpoints
        {
            private const string Root = "api/";

            public const string SetupOffice = Root + "setup_office/{0}/";

        }

    }

}
