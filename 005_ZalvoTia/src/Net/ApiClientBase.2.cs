using System.Net;
using System.Net.Http.Headers;

using ZalvoTia.Serialization;

using IOFile = System.IO.File;

namespace ZalvoTia.Net
{
	/// <summary>
	/// Base for the server clients: owns one HttpClient, keeps Endpoint separately from
	/// HttpClient.BaseAddress, and turns non-success responses into typed exceptions.
	/// </summary>
	public abstract class ApiClientBase : IDisposable
	{
		public const string JsonContentType = "application/json";

		private HttpClient httpClient;

		private string token;

		public string AuthorizationTokenType { get; set; } = "Token";

		public string Token
		{
			get => token;
			set
			{
				token = value;
				// Any non-empty token counts as valid here; the state drops back to Invalid only
				// when a token is cleared or the server answers 401/403 with the invalid-token
				// error code.
				TokenState = string.IsNullOrEmpty(token) ? TokenState.Invalid : TokenState.Valid;
			}
		}

		public string ApiKey { get; set; }

		public TokenState TokenState { get; private set; } = TokenState.Invalid;

		public string Accept
		{
			get
			{
				return httpClient.DefaultRequestHeaders.Accept.FirstOrDefault()?.MediaType;
			}
			set
			{
				// Only the first Accept entry is read or changed, so setting this replaces the
				// media type instead of adding a second one.
				MediaTypeWithQualityHeaderValue mediaTypeHeader = httpClient.DefaultRequestHeaders.Accept.FirstOrDefault();

				if (mediaTypeHeader == null)
				{
					mediaTypeHeader = new MediaTypeWithQualityHeaderValue(value);
					httpClient.DefaultRequestHeaders.Accept.Add(mediaTypeHeader);
				}
				else
				{
					mediaTypeHeader.MediaType = value;
				}
			}
		}

		public Uri Endpoint { get; set; }

		public TimeSpan ConnectionTimeout
		{
			get => httpClient.Timeout;
			set => httpClient.Timeout = value;
		}

		/// <summary>
		/// The default handler asks for gzip decompression, matching the Accept-Encoding gzip
		/// header added to every request.
		/// </summary>
		public ApiClientBase() : this(new HttpClient(new HttpClientHandler() { AutomaticDecompression = DecompressionMethods.GZip }))
		{
		}

		public ApiClientBase(HttpClient httpClient)
		{
			this.httpClient = httpClient;
			// The base address is moved into Endpoint and cleared on the HttpClient, because every
			// request is built with a full URL from GetAbsoluteUrl.
			Endpoint = this.httpClient.BaseAddress;
			this.httpClient.BaseAddress = null;
			// Must run after httpClient is assigned, since the Accept setter goes through its
			// default headers.
			Accept = JsonContentType;
		}

		/// <summary>
		/// Dispose HttpClient and do not wait until 
		/// Garbage Collector will call Dispose
		/// </summary>
		public void Dispose()
		{
			httpClient?.Dispose();
		}

		/// <summary>
		/// Download file from specified url
		/// and save it to specified savePath
		/// </summary>
		/// <param name="fileUrl">Url of the file</param>
		/// <param name="savePath">Path to save file</param>
		public async Task DownloadFileAsync(string fileUrl, string savePath, CancellationToken cancellationToken)
		{
			HttpResponseMessage response = await httpClient.GetAsync(fileUrl, cancellationToken).ConfigureAwait(false);
			// No body is passed, so a 401 or 403 here cannot be read as an invalid-token error and
			// is raised as a permission error instead.
			ensureSuccessStatusCode(response.IsSuccessStatusCode, response.StatusCode, null);

			cancellationToken.ThrowIfCancellationRequested();
			// The file is created before the body is read, so a cancel or failure during the copy
			// can leave a partial file at savePath.
			using (FileStream output = IOFile.Create(savePath))
			{
				cancellationToken.ThrowIfCancellationRequested();
				using (Stream input = await response.Content.ReadAsStreamAsync().ConfigureAwait(false))
				{
					cancellationToken.ThrowIfCancellationRequested();
					// The copy is synchronous and ignores the token; once it starts, cancelling
					// only takes effect after it ends.
					input.CopyTo(output);
				}
			}
		}

		protected async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, HttpCompletionOption httpCompletionOption, bool isAuthRequired = true, CancellationToken cancellationToken = default)
		{
			BeforeSendAsync(request, isAuthRequired);

			HttpResponseMessage response = await httpClient.SendAsync(request, httpCompletionOption, cancellationToken).ConfigureAwait(false);

			// When only headers are read the body is left unread for the caller, so the status is
			// checked here without content; with full content the string overload checks it with
			// the body.
			if (httpCompletionOption == HttpCompletionOption.ResponseHeadersRead)
			{
				ensureSuccessStatusCode(response.IsSuccessStatusCode, response.StatusCode, null);
			}

			return response;
		}

		protected async Task<string> SendAsync(HttpRequestMessage request, bool isAuthRequired = true, CancellationToken cancellationToken = default)
		{
			var response = await SendAsync(request, HttpCompletionOption.ResponseContentRead, isAuthRequired, cancellationToken).ConfigureAwait(false);
			cancellationToken.ThrowIfCancellationRequested();

			string content = null;

			if (response.Content != null)
				content = await response.Content.ReadAsStringAsync().ConfigureAwait(false);

			cancellationToken.ThrowIfCancellationRequested();
			// The status is checked after reading the body so that error JSON can be parsed into
			// Error for the exception.
			ensureSuccessStatusCode(response.IsSuccessStatusCode, response.StatusCode, content);

			return content;
		}

		protected async Task<string> GetAsync(string relativeUrl, bool isAuthRequired = true, CancellationToken cancellationToken = default)
		{
			string absoluteUrl = GetAbsoluteUrl(relativeUrl);
			var request = new HttpRequestMessage(HttpMethod.Get, absoluteUrl);

			cancellationToken.ThrowIfCancellationRequested();
			var content = await SendAsync(request, isAuthRequired, cancellationToken).ConfigureAwait(false);
			return content;
		}

		protected async Task<T> GetAsync<T>(string relativeUrl, bool isAuthRequired = true, CancellationToken cancellationToken = default) where T : class
		{
			var content = await GetAsync(relativeUrl, isAuthRequired, cancellationToken).ConfigureAwait(false);
			cancellationToken.ThrowIfCancellationRequested();

			var model = DorronorJson.Deserialize<T>(content);
			return model;
		}

		protected async Task<string> PostAsync(string relativeUrl, HttpContent httpContent, bool isAuthRequired = true, CancellationToken cancellationToken = default)
		{
			string absoluteUrl = GetAbsoluteUrl(relativeUrl);
			var request = new HttpRequestMessage(HttpMethod.Post, absoluteUrl)
			{
				Content = httpContent
			};

			cancellationToken.ThrowIfCancellationRequested();
			var content = await SendAsync(request, isAuthRequired, cancellationToken).ConfigureAwait(false);
			return content;
		}

		protected async Task<T> PostAsync<T>(string relativeUrl, HttpContent httpContent, bool isAuthRequired = true, CancellationToken cancellationToken = default) where T : class
		{
			var content = await PostAsync(relativeUrl, httpContent, isAuthRequired, cancellationToken).ConfigureAwait(false);
			cancellationToken.ThrowIfCancellationRequested();

			var model = DorronorJson.Deserialize<T>(content);
			return model;
		}

		protected async Task<string> DeleteAsync(string relativeUrl, bool isAuthRequired = true, CancellationToken cancellationToken = default)
		{
			string absoluteUrl = GetAbsoluteUrl(relativeUrl);
			var request = new HttpRequestMessage(HttpMethod.Delete, absoluteUrl);

			cancellationToken.ThrowIfCancellationRequested();
			var content = await SendAsync(request, isAuthRequired, cancellationToken).ConfigureAwait(false);
			return content;
		}

		protected async Task<T> DeleteAsync<T>(string relativeUrl, bool isAuthRequired = true, CancellationToken cancellationToken = default) where T : class
		{
			var content = await DeleteAsync(relativeUrl, isAuthRequired, cancellationToken).ConfigureAwait(false);
			cancellationToken.ThrowIfCancellationRequested();

			var model = DorronorJson.Deserialize<T>(content);
			return model;
		}

		protected async Task<string> PatchAsync(string relativeUrl, HttpContent httpContent, bool isAuthRequired = true, CancellationToken cancellationToken = default)
		{
			string absoluteUrl = GetAbsoluteUrl(relativeUrl);
			var request = new HttpRequestMessage(new HttpMethod("PATCH"), absoluteUrl)
			{
				Content = httpContent
			};

			cancellationToken.ThrowIfCancellationRequested();
			var content = await SendAsync(request, isAuthRequired, cancellationToken).ConfigureAwait(false);
			return content;
		}

		protected async Task<T> PatchAsync<T>(string relativeUrl, HttpContent httpContent, bool isAuthRequired = true, CancellationToken cancellationToken = default) where T : class
		{
			var content = await PatchAsync(relativeUrl, httpContent, isAuthRequired, cancellationToken).ConfigureAwait(false);
			cancellationToken.ThrowIfCancellationRequested();

			var model = DorronorJson.Deserialize<T>(content);
			return model;
		}

		/// <summary>
		/// Auth headers are added only when isAuthRequired is true; both Token and ApiKey are sent
		/// if both are set, and an empty one is skipped without error.
		/// </summary>
		protected virtual void BeforeSendAsync(HttpRequestMessage request, bool isAuthRequired)
		{
			if (isAuthRequired)
			{
				if (!string.IsNullOrEmpty(Token))
				{
					request.Headers.Authorization = new AuthenticationHeaderValue(AuthorizationTokenType, Token);
				}
				
				if (!string.IsNullOrEmpty(ApiKey))
				{
					request.Headers.Add("X-Api-Key", ApiKey);
				}
			}

			// Enable compressing for the data exchange
			request.Headers.AcceptEncoding.Add(new StringWithQualityHeaderValue("gzip"));
		}

		protected string GetAbsoluteUrl(string relativeUrl, params object[] args)
		{
			return Endpoint?.ToString() + string.Format(relativeUrl, args);
		}

		private void ensureSuccessStatusCode(bool isSuccessStatusCode, HttpStatusCode statusCode, string content)
		{
			if (!isSuccessStatusCode)
			{
				// 401 and 403 always end in InvalidTokenException or NoPermissionException, never
				// FailedRequestException.
				if (statusCode == HttpStatusCode.Unauthorized || statusCode == HttpStatusCode.Forbidden)
				{
					var error = DorronorJson.Deserialize<Error>(content);

					if (error?.Code == ErrorCode.InvalidTokenError)
					{
						// Marks the token invalid before throwing, so derived clients can refuse
						// later requests until a new token is set.
						TokenState = TokenState.Invalid;
						throw new Exceptions.InvalidTokenException("The request was failed due to invalid token. Try to get a new token and send request again.");
					}
					else if (error != null)
					{
						throw new Exceptions.NoPermissionException($"The request was failed due to lack of rights. Try to change user rights. Error message: {error.ErrorMessage}");
					}
					else
					{
						throw new Exceptions.NoPermissionException("The request was failed due to lack of rights. Try to change user rights.");
					}
				}

				Error requestError;

				// Any other failure: an unparsable body keeps the raw text, a body that parses to
				// null does too, and a parsed body is passed as an Error.
				try
				{
					requestError = DorronorJson.Deserialize<Error>(content);
				}
				catch
				{
					throw new Exceptions.FailedRequestException(statusCode, content);
				}

				if (requestError == null)
					throw new Exceptions.FailedRequestException(statusCode, content);

				throw new Exceptions.FailedRequestException(statusCode, requestError);
			}
		}
	}
}
