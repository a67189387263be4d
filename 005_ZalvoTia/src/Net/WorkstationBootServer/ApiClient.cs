/*
 * Calls the workstation-boot part of the API using an API key from options. Each public call
 * checks the configured key and endpoint and copies them onto the base client's ApiKey and
 * Endpoint. It then issues an authenticated GET and returns the JSON as a model. The overridden
 * BeforeSendAsync sends the key under the Key scheme and stops the base class from adding its own
 * credential headers.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using ZalvoTia.Net.WorkstationBootServer.Models;
using ZalvoTia.Net.DorronorServer.Models;

namespace ZalvoTia.Net.WorkstationBootServer;

public class WorkstationBootApiClientOptions
{
    public const string SectionName = "WorkstationBootApiClient";

    public Uri Endpoint { get; set; }

    public string ApiKey { get; set; } = string.Empty;
}

public sealed class ApiClient : ApiClientBase
{
    private readonly ILogger<ApiClient> _logger;
    private readonly IOptions<WorkstationBootApiClientOptions> _options;

    public ApiClient(ILogger<ApiClient> logger, IOptions<WorkstationBootApiClientOptions> options)
    {
        _logger = logger;
        _options = options;
    }

    public async Task<WorkstationBootSettings> GetSettingsAsync(CancellationToken cancellationToken = default)
    {
        // Options are read on every call, so changed values apply to the next request. A missing
        // key or endpoint throws before anything is logged or sent.
        string apiKey = EnsureApiKey(_options.Value.ApiKey);
        Uri endpoint = EnsureEndpoint(_options.Value.Endpoint);

        _logger.LogDebug("Requesting workstation boot settings from {Endpoint}", endpoint);

        ApiKey = apiKey;
        Endpoint = endpoint;

        return await this.GetAsync<WorkstationBootSettings>(Endpoints.Settings.Root, true, cancellationToken).ConfigureAwait(false);
    }

    public async Task<Office> RequestOfficeInfoAsync(CancellationToken cancellationToken = default)
    {
        var apiKey = EnsureApiKey(_options.Value.ApiKey);
        var endpoint = EnsureEndpoint(_options.Value.Endpoint);

        _logger.LogDebug("Requesting workstation boot office info from {Endpoint}", endpoint);

        ApiKey = apiKey;
        Endpoint = endpoint;

        return await this.GetAsync<Office>(Endpoints.Info, true, cancellationToken).ConfigureAwait(false);
    }

    /// <summary>
    /// When auth is required and ApiKey is blank, this throws instead of sending the request
    /// without credentials. Any Token set on the base is ignored here.
    /// </summary>
    protected override void BeforeSendAsync(HttpRequestMessage request, bool isAuthRequired)
    {
        if (isAuthRequired)
        {
            string apiKey = ApiKey;
            if (string.IsNullOrWhiteSpace(apiKey))
            {
                throw new InvalidOperationException("API key is required to perform this request.");
            }

            request.Headers.Authorization = new AuthenticationHeaderValue("Key", apiKey);
        }

        // Clear base behaviour because workstation boot uses a dedicated API key header.
        base.BeforeSendAsync(request, false);
    }

    private static Uri EnsureEndpoint(Uri endpoint)
    {
        ArgumentNullException.ThrowIfNull(endpoint);

        return endpoint;
    }

    private static string EnsureApiKey(string apiKey)
    {
        ArgumentException.ThrowIfNullOrWhiteSpace(apiKey);

        return apiKey;
    }

    /// <summary>
    /// Relative paths joined to Endpoint by GetAbsoluteUrl: Info is workstation_boot/info/ and
    /// Settings.Root is workstation_boot/settings/.
    /// </summary>
    public static class Endpoints
    {
        private const string Root = "workstation_boot/";
        public const string Info = Root + "info/";

        public static class Settings
        {
            public const string Root = Endpoints.Root + "settings/";
        }
    }
}
