/*
 * Wraps one HttpClient to call a JSON web API. Each verb helper builds an absolute URL from
 * Endpoint and sends it through SendAsync, which first lets BeforeSendAsync attach credentials and
 * then turns any failing status code into a typed exception. The typed overloads deserialize the
 * response body with DorronorJson. Token, ApiKey, Endpoint and TokenState are mutable state shared
 * by every request this instance sends. When the server rejects a token, TokenState goes back to
 * Invalid so callers know to obtain a new one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using ZalvoTia.Net.Exceptions;
using ZalvoTia.Serialization;

namespace ZalvoTia.Net;

public abstract class ApiClientBase : IDisposable
{
    public const string JsonContentType = "application/json";

    /// <summary>
    /// Owned by this instance and disposed in Dispose, even when it was passed in from outside.
    /// </summary>
    private HttpClient httpClient;
    private string token;

    /// <summary>
    /// The default client asks the server for gzip and unpacks responses transparently.
    /// </summary>
    public ApiClientBase()
        : this(new HttpClient(new HttpClientHandler { AutomaticDecompression = DecompressionMethods.GZip }))
    {
    }

    public ApiClientBase(HttpClient httpClient)
    {
        // Any BaseAddress on the supplied client is moved into Endpoint and cleared on the client.
        // All URLs then come from GetAbsoluteUrl, and a later change to Endpoint applies to the
        // next request.
        this.httpClient = httpClient;
        Endpoint = this.httpClient.BaseAddress;
        this.httpClient.BaseAddress = null;

        // Every request advertises JSON unless Accept is changed.
        Accept = JsonContentType;
    }

    /// <summary>
    /// Starts Invalid, becomes Valid when a non-empty Token is set, and returns to Invalid when the
    /// server reports an invalid token.
    /// </summary>
    public TokenState TokenState { get; private set; } = TokenState.Invalid;

    /// <summary>
    /// Scheme of the Authorization header that carries Token.
    /// </summary>
    public string AuthorizationTokenType { get; set; } = AuthorizationType.Token;

    public string Token
    {
        get => token;
        set
        {
            token = value;
            // Null and empty both count as no token, so clearing the token also marks the state
            // Invalid.
            TokenState = string.IsNullOrEmpty(token) ? TokenState.Invalid : TokenState.Valid;
        }
    }

    /// <summary>
    /// Used only when Token is empty; see BeforeSendAsync.
    /// </summary>
    public string ApiKey { get; set; }

    public string Accept
    {
        get
        {
            // Only the first Accept entry is read or written; any extra entries stay untouched.
            var acceptHeader = httpClient.DefaultRequestHeaders.Accept.FirstOrDefault();

            return acceptHeader?.MediaType;
        }
        set
        {
            var acceptHeader = httpClient.DefaultRequestHeaders.Accept.FirstOrDefault();
            // The existing header value is reused, so setting Accept replaces its media type
            // instead of adding a second entry.
            if (acceptHeader == null)
            {
                acceptHeader = new MediaTypeWithQualityHeaderValue(value);
                httpClient.DefaultRequestHeaders.Accept.Add(acceptHeader);
            }
            else
            {
                acceptHeader.MediaType = value;
            }
        }
    }

    public Uri Endpoint { get; set; }

    /// <summary>
    /// Delegates to HttpClient.Timeout, which bounds each whole request made by every helper here.
    /// </summary>
    public TimeSpan ConnectionTimeout
    {
        get => httpClient.Timeout;
        set => httpClient.Timeout = value;
    }

    public void Dispose()
    {
        httpClient?.Dispose();
    }

    /// <summary>
    /// Download file from specified url
    /// and save it to specified savePath
    /// </summary>
    /// <remarks>
    /// Does not go through SendAsync, so BeforeSendAsync adds no credentials and fileUrl is used as
    /// given rather than joined to Endpoint. A failing status throws the same exception types as
    /// other requests, but with no body to parse.
    /// </remarks>
    /// <param name="fileUrl">Url of the file</param>
    /// <param name="savePath">Path to save file</param>
    public async Task DownloadFileAsync(string fileUrl, string savePath, CancellationToken cancellationToken)
    {
        var response = await httpClient.GetAsync(fileUrl, cancellationToken).ConfigureAwait(false);
        EnsureSuccessStatusCode(response.IsSuccessStatusCode, response.StatusCode, null);

        cancellationToken.ThrowIfCancellationRequested();
        // Create truncates an existing file, so a shorter download leaves no tail of the old one.
        // The file is created before the body is read, so a cancel or failure during the copy can
        // leave a partial file at savePath.
        using var fileStream = System.IO.File.Create(savePath);

        cancellationToken.ThrowIfCancellationRequested();
        using var responseStream = await response.Content.ReadAsStreamAsync().ConfigureAwait(false);

        cancellationToken.ThrowIfCancellationRequested();
        // The copy is synchronous and takes no token, so cancellation is only observed before it
        // starts.
        responseStream.CopyTo(fileStream);
    }

    /// <summary>
    /// With ResponseHeadersRead the status is checked here, before the body is read, so no error
    /// body is available. With ResponseContentRead the check is left to the string overload, which
    /// can parse the error body.
    /// </summary>
    protected async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, HttpCompletionOption httpCompletionOption, bool isAuthRequired = true, CancellationToken cancellationToken = default)
    {
        // Runs before the send so overrides can add or refuse credentials; if it throws, nothing
        // is sent.
        BeforeSendAsync(request, isAuthRequired);

        var response = await httpClient.SendAsync(request, httpCompletionOption, cancellationToken).ConfigureAwait(false);

        if (httpCompletionOption == HttpCompletionOption.ResponseHeadersRead)
        {
            EnsureSuccessStatusCode(response.IsSuccessStatusCode, response.StatusCode, null);
        }

        return response;
    }

    protected async Task<string> SendAsync(HttpRequestMessage request, bool isAuthRequired = true, CancellationToken cancellationToken = default)
    {
        var response = await SendAsync(request, HttpCompletionOption.ResponseContentRead, isAuthRequired, cancellationToken).ConfigureAwait(false);

        cancellationToken.ThrowIfCancellationRequested();
        string responseString = null;
        if (response.Content != null)
        {
            responseString = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
        }
        cancellationToken.ThrowIfCancellationRequested();

        // The status is checked only after the body is read, so the server's error details reach
        // the thrown exception.
        EnsureSuccessStatusCode(response.IsSuccessStatusCode, response.StatusCode, responseString);

        return responseString;
    }

    protected async Task<string> GetAsync(string endpoint, bool isAuthRequired = true, CancellationToken cancellationToken = default)
    {
        var absoluteUrl = GetAbsoluteUrl(endpoint);

        var request = new HttpRequestMessage(HttpMethod.Get, absoluteUrl);

        cancellationToken.ThrowIfCancellationRequested();
        return await SendAsync(request, isAuthRequired, cancellationToken).ConfigureAwait(false);
    }

    /// <summary>
    /// All typed helpers follow this pattern: they fetch the body as a string through the untyped
    /// overload, then deserialize it as T.
    /// </summary>
    protected async Task<T> GetAsync<T>(string endpoint, bool isAuthRequired = true, CancellationToken cancellationToken = default) where T : class
    {
        var response = await GetAsync(endpoint, isAuthRequired, cancellationToken).ConfigureAwait(false);

        cancellationToken.ThrowIfCancellationRequested();
        return DorronorJson.Deserialize<T>(response);
    }

    protected async Task<string> PostAsync(string endpoint, HttpContent requestContent, bool isAuthRequired = true, CancellationToken cancellationToken = default)
    {
        var absoluteUrl = GetAbsoluteUrl(endpoint);
        var request = new HttpRequestMessage(HttpMethod.Post, absoluteUrl)
        {
            Content = requestContent
        };

        cancellationToken.ThrowIfCancellationRequested();
        return await SendAsync(request, isAuthRequired, cancellationToken).ConfigureAwait(false);
    }

    protected async Task<T> PostAsync<T>(string endpoint, HttpContent requestContent, bool isAuthRequired = true, CancellationToken cancellationToken = default) where T : class
    {
        var response = await PostAsync(endpoint, requestContent, isAuthRequired, cancellationToken).ConfigureAwait(false);

        cancellationToken.ThrowIfCancellationRequested();
        return DorronorJson.Deserialize<T>(response);
    }

    protected async Task<string> DeleteAsync(string endpoint, bool isAuthRequired = true, CancellationToken cancellationToken = default)
    {
        var absoluteUrl = GetAbsoluteUrl(endpoint);
        var request = new HttpRequestMessage(HttpMethod.Delete, absoluteUrl);

        cancellationToken.ThrowIfCancellationRequested();
        return await SendAsync(request, isAuthRequired, cancellationToken).ConfigureAwait(false);
    }

    protected async Task<T> DeleteAsync<T>(string endpoint, bool isAuthRequired = true, CancellationToken cancellationToken = default) where T : class
    {
        var response = await DeleteAsync(endpoint, isAuthRequired, cancellationToken).ConfigureAwait(false);

        cancellationToken.ThrowIfCancellationRequested();
        return DorronorJson.Deserialize<T>(response);
    }

    protected async Task<string> PatchAsync(string endpoint, HttpContent requestContent, bool isAuthRequired = true, CancellationToken cancellationToken = default)
    {
        var absoluteUrl = GetAbsoluteUrl(endpoint);
        var request = new HttpRequestMessage(new HttpMethod("PATCH"), absoluteUrl)
        {
            Content = requestContent
        };

        cancellationToken.ThrowIfCancellationRequested();
        return await SendAsync(request, isAuthRequired, cancellationToken).ConfigureAwait(false);
    }

    protected async Task<T> PatchAsync<T>(string endpoint, HttpContent requestContent, bool isAuthRequired = true, CancellationToken cancellationToken = default) where T : class
    {
        var response = await PatchAsync(endpoint, requestContent, isAuthRequired, cancellationToken).ConfigureAwait(false);

        cancellationToken.ThrowIfCancellationRequested();
        return DorronorJson.Deserialize<T>(response);
    }

    /// <summary>
    /// Token wins over ApiKey when both are set. With neither set, or with isAuthRequired false,
    /// the request goes out with no credentials.
    /// </summary>
    protected virtual void BeforeSendAsync(HttpRequestMessage request, bool isAuthRequired)
    {
        if (isAuthRequired)
        {
            if (!string.IsNullOrEmpty(Token))
            {
#pragma warning disable CA1416 // Validate platform compatibility
                request.Headers.Authorization = new AuthenticationHeaderValue(AuthorizationTokenType, Token);
#pragma warning restore CA1416 // Validate platform compatibility
            }
            else if (!string.IsNullOrEmpty(ApiKey))
            {
                // The key is sent twice: once as the X-Api-Key header and once as an Authorization
                // header with scheme ApiKey.
                request.Headers.Add("X-Api-Key", ApiKey);
#pragma warning disable CA1416
                request.Headers.Authorization = new AuthenticationHeaderValue(AuthorizationType.ApiKey, ApiKey);
#pragma warning restore CA1416
            }
        }
    }

    protected string GetAbsoluteUrl(string relativeUrl, params object[] args)
    {
        return Endpoint?.ToString() + string.Format(relativeUrl, args);
    }

    /// <summary>
    /// Returns silently on success and throws for every other status. 401 and 403 are both treated
    /// as auth failures. A body whose code is InvalidTokenError marks TokenState Invalid and throws
    /// InvalidTokenException. Any other parsed error throws NoPermissionException carrying its
    /// message, and a null parse result throws it without one.
    /// </summary>
    private void EnsureSuccessStatusCode(bool isSuccessStatusCode, HttpStatusCode statusCode, string content)
    {
        if (!isSuccessStatusCode)
        {
            if (statusCode == HttpStatusCode.Unauthorized || statusCode == HttpStatusCode.Forbidden)
            {
                // A body that is not JSON, such as a proxy's HTML page, counts as no parsed error.
                Error error;
                try
                {
                    error = DorronorJson.Deserialize<Error>(content);
                }
                catch (JsonException)
                {
                    error = null;
                }

                if (error?.Code == ErrorCode.InvalidTokenError)
                {
                    TokenState = TokenState.Invalid;
                    throw new InvalidTokenException("The request was failed due to invalid token. Try to get a new token and send request again.");
                }

                if (error != null)
                {
                    throw new NoPermissionException("The request was failed due to lack of rights. Try to change user rights. Error message: " + error.ErrorMessage);
                }

                throw new NoPermissionException("The request was failed due to lack of rights. Try to change user rights.");
            }

            // For other statuses, a body that fails to parse or parses to null still yields
            // FailedRequestException carrying the raw text, so callers always get that exception
            // type.
            Error requestError;
            try
            {
                requestError = DorronorJson.Deserialize<Error>(content);
            }
            catch
            {
                throw new FailedRequestException(statusCode, content);
            }

            if (requestError == null)
            {
                throw new FailedRequestException(statusCode, content);
            }

            throw new FailedRequestException(statusCode, requestError);
        }
    }
}

/// <summary>
/// Scheme names that BeforeSendAsync places in the Authorization header.
/// </summary>
public class AuthorizationType
{
    public const string Token = "Token";
    public const string ApiKey = "ApiKey";
}
