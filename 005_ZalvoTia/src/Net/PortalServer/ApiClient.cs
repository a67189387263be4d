/*
 * Queries the setup portal for an office's setup data. The constructors store the endpoint and can
 * pass an HttpClient to ApiClientBase. GetSetupInfoAsync puts the office key into a relative path
 * and hands the GET and its deserialization to the base GetAsync.
 */
using System;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading;
using System.Threading.Tasks;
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
            Endpoint = endpoint;
        }

        /// <summary>
        /// Root of the api endpoint
        /// </summary>
        /// <param name="httpClient">Http Client</param>
        /// <param name="endpoint">Root of the api endpoint</param>
        public ApiClient(HttpClient httpClient, Uri endpoint)
            : base(httpClient)
        {
            Endpoint = endpoint;
        }

        public async Task<SetupInfo> GetSetupInfoAsync(string officeKey, CancellationToken cancellationToken = default)
        {
            return await this.GetAsync<SetupInfo>(string.Format(Endpoints.SetupOffice, officeKey), true, cancellationToken)
                .ConfigureAwait(false);
        }

        public static class Endpoints
        {
            private const string Root = "api/";
            /// <summary>
            /// With office key abc the path becomes api/setup_office/abc/; the doubled braces keep
            /// {0} as a string.Format placeholder.
            /// </summary>
            public const string SetupOffice = $"{Root}setup_office/{{0}}/";
        }
    }
}
