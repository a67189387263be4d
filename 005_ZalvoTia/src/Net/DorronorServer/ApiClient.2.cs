using System.Net;
using System.Text;
using Microsoft.Extensions.Logging;
using ZalvoTia.Net.Exceptions;
using ZalvoTia.Net.DorronorServer.Models;
using ZalvoTia.Serialization;

namespace ZalvoTia.Net.DorronorServer
{
	/// <summary>
	/// Client for the venue server; requests needing auth are refused locally when there is no
	/// valid token and no API key.
	/// </summary>
	public sealed class ApiClient : ApiClientBase, IDisposable
	{
		public static class Endpoints
		{
			const string Root = "";

			public const string Auth = Root + "restrictions/login/";

			public const string Info = Root + "info/";
			public const string Organization = Root + "api/v2/organization/";
			public const string MeOffice = Root + "api/v2/me/office/";
			public const string Office = Root + "api/v2/office/{0}/";

			public static class ApplicationBuilds
			{
				const string Root = "applications_builds/";

				public static class Bundle
				{
					const string Root = Endpoints.ApplicationBuilds.Root + "bundle" + "/";
					public const string Current = Root + $"current/";
				}

				public static class Shell
				{
					const string Root = Endpoints.ApplicationBuilds.Root + "shell" + "/";
					public const string Current = Root + $"current/";
				}

				public static class LoginScreen
				{
					const string Root = Endpoints.ApplicationBuilds.Root + "login_screen" + "/";
					public const string Current = Root + $"current/";
				}

				public static class Miner
				{
					const string Root = Endpoints.ApplicationBuilds.Root + "miner" + "/";
				}
			}

			public static class Restrictions
			{
				const string Root = "restrictions/";
				public const string List = Root;
				public const string Item = Root + "{0}/";
				public const string Content = Root + "{0}/content/";

				public static class Workstation
				{
					const string Root = Restrictions.Root + "workstation/";
					public const string AllRestrictionFileInfos = Root + "all/";
				}

				public const string Bindings = Restrictions.Root + "bindings" + "/";
				public const string Bind = Restrictions.Root + "{0}/bind/";
			}

			public static class RegEdit
			{
				public const string Root = "api/v2/";
				public const string File = Root + "me/regfiles/";
			}
		}

		private readonly ILogger<ApiClient> _logger;

		public ApiClient(ILogger<ApiClient> logger)
		{
			_logger = logger;
		}

		/// <summary>
		/// Setting Token also sets TokenState, so a non-empty token in the options makes the client
		/// ready for requests that need auth.
		/// </summary>
		public ApiClient(ILogger<ApiClient> logger, IApiClientOptions options)
		{
			_logger = logger;
			Endpoint = options.Endpoint;
			Token = options.Token;
		}

		public ApiClient(ILogger<ApiClient> logger, HttpClient httpClient) : base(httpClient)
		{
			_logger = logger;
		}

		/// <summary>
		/// This check runs before the base adds headers, so a request that would go out with no
		/// credentials fails without touching the network.
		/// </summary>
		protected override void BeforeSendAsync(HttpRequestMessage request, bool isAuthRequired)
		{
			// if we have an invalid token - throw an exception
			// that we need to re-authenticate
			// UNLESS we are using API key.
			if (isAuthRequired &&
				TokenState == TokenState.Invalid &&
				string.IsNullOrEmpty(ApiKey))
			{
				throw new InvalidTokenException($"Current token is invalid for this request. Please, get a new token and try again.");
			}

			base.BeforeSendAsync(request, isAuthRequired);
		}

		public async Task<BuildSettings> GetLoginScreenSettingsAsync(CancellationToken cancellationToken = default)
		{
			BuildSettings buildSettings = null;

			var path = Endpoints.ApplicationBuilds.LoginScreen.Current;

			_logger.LogInformation("Retrieving login screen settings from {Path}", path);

			try
			{
				buildSettings = await GetAsync<BuildSettings>(path, cancellationToken: cancellationToken).ConfigureAwait(false);
				_logger.LogInformation("Obtained login screen settings from web");
			}
			catch (Exception ex)
			{
				_logger.LogWarning(ex, "Failed login screen settings request: {Message}", ex.Message);
				throw;
			}

			return buildSettings;
		}

		public async Task<BuildSettings> GetShellSettingsAsync(CancellationToken cancellationToken = default)
		{
			BuildSettings buildSettings = null;

			var path = Endpoints.ApplicationBuilds.Shell.Current;

			_logger.LogInformation("Retrieving shell settings from {Path}", path);

			try
			{
				buildSettings = await GetAsync<BuildSettings>(path, cancellationToken: cancellationToken).ConfigureAwait(false);
				_logger.LogInformation("Obtained shell settings from web");
			}
			catch (Exception ex)
			{
				_logger.LogWarning(ex, "Failed shell settings request: {Message}", ex.Message);
				throw;
			}

			return buildSettings;
		}

		/// <summary>
		/// path is used as a relative URL and passes through string.Format, so braces in it must be
		/// escaped.
		/// </summary>
		public async Task<BuildSettings> GetAppSettingsAsync(string path, string appName, CancellationToken cancellationToken = default)
		{
			_logger.LogInformation("Retrieving {AppName} settings [{Path}]", appName, path);
			BuildSettings buildSettings;

			try
			{
				buildSettings = await GetAsync<BuildSettings>(path, cancellationToken: cancellationToken).ConfigureAwait(false);
				_logger.LogInformation("Obtained {AppName} settings [{Path}]", appName, path);
			}
			catch (Exception ex)
			{
				_logger.LogWarning(ex, "Failed {AppName} settings request [{Path}], message {Message}", appName, path, ex.Message);
				throw;
			}

			return buildSettings;
		}

		public async Task<BuildSettings> GetBundleSettingsAsync(CancellationToken cancellationToken = default)
		{
			BuildSettings buildSettings = null;
			var path = Endpoints.ApplicationBuilds.Bundle.Current;

			_logger.LogInformation("Retrieving bundle settings from {Path}", path);

			try
			{
				buildSettings = await GetAsync<BuildSettings>(path, cancellationToken: cancellationToken).ConfigureAwait(false);
				_logger.LogInformation("Bundle settings successfully retreived");
			}
			catch (Exception ex)
			{
				_logger.LogWarning(ex, "Retrieving bundle settings failed: {Message}", ex.Message);
				throw;
			}

			return buildSettings;
		}

		public async Task<string> GetTokenAsync(string username, string password, CancellationToken cancellationToken = default)
		{
			var authRequest = new AuthRequest(username, password);
			string json = DorronorJson.Serialize(authRequest);
			var httpContent = new StringContent(json, Encoding.UTF8, JsonContentType);
			var authResponse = await PostAsync<AuthResponse>(Endpoints.Auth, httpContent, isAuthRequired: false, cancellationToken: cancellationToken).ConfigureAwait(false);

			// Drops the first six characters, assuming the server returns "Token <value>"; a
			// shorter string throws ArgumentOutOfRangeException. The bare value is later sent with
			// AuthorizationTokenType.
			string token = authResponse.Token.Remove(0, "Token ".Length);

			_logger.LogInformation("Authorization successful");
			_logger.LogDebug("Obtained token");

			return token;
		}

		public async Task<Version> GetVersionAsync(CancellationToken cancellationToken = default)
		{
			var appInfo = await GetAsync<AppInfo>(Endpoints.Info, isAuthRequired: false, cancellationToken: cancellationToken).ConfigureAwait(false);
			// A leading "v" is stripped before parsing, e.g. "v1.2.3" becomes 1.2.3; any other
			// format makes Version.Parse throw.
			return Version.Parse(appInfo.Version.TrimStart('v'));
		}

		public async Task<OrganizationInfo> GetOrganizationInfoAsync(CancellationToken cancellationToken = default)
		{
			return await GetAsync<OrganizationInfo>(Endpoints.Organization, isAuthRequired: false, cancellationToken: cancellationToken).ConfigureAwait(false);
		}

		public async Task<MeOfficeResponse> GetMyOfficeAsync(CancellationToken cancellationToken = default)
		{
			return await GetAsync<MeOfficeResponse>("api/v2/me/office/", isAuthRequired: true, cancellationToken: cancellationToken).ConfigureAwait(false);
		}
		
		public async Task<OfficeDetailsResponse> GetOfficeDetailsAsync(int officeId, CancellationToken cancellationToken = default)
		{
			return await GetAsync<OfficeDetailsResponse>($"api/v2/office/{officeId}/", isAuthRequired: true, cancellationToken: cancellationToken).ConfigureAwait(false);
		}


		public async Task<Organization> GetOrganizationStructureAsync(CancellationToken cancellationToken = default)
		{
			Organization organization = null;

			// The organisation structure comes from the restriction bindings endpoint; a null
			// parse result gives null rather than an exception.
			var bindings = await GetAsync<OrganizationResponse>(Endpoints.Restrictions.Bindings, cancellationToken: cancellationToken).ConfigureAwait(false);

			if (bindings != null)
			{
				organization = bindings.Organization;
				_logger.LogInformation("Received org structure");
			}
			else
			{
				_logger.LogWarning("Received org, but couldn't parse it");
			}

			return organization;
		}

		public async Task<RestrictFile[]> GetRestrictFilesAsync(CancellationToken cancellationToken = default)
		{
			var files = await GetAsync<RestrictFile[]>(Endpoints.Restrictions.List, cancellationToken: cancellationToken).ConfigureAwait(false);

			if (files != null)
			{
				_logger.LogInformation("Received restrict files");
			}
			else
			{
				_logger.LogWarning("Received restrict files, but couldn't parse them");
			}

			return files;
		}

		public async Task<RestrictFile> GetRestrictFile(int restrictionId, CancellationToken cancellationToken = default)
		{
			var file = await GetAsync<RestrictFile>(string.Format(Endpoints.Restrictions.Item, restrictionId), cancellationToken: cancellationToken).ConfigureAwait(false);
			return file;
		}

		public async Task<RestrictFile> CreateRestrictFileAsync(string filename, Stream stream, CancellationToken cancellationToken = default)
		{
			var content = new MultipartFormDataContent();
			// The multipart field must be named "content"; the stream is not disposed here.
			content.Add(new StreamContent(stream), "content", filename);

			var result = await PostAsync<RestrictFile>(Endpoints.Restrictions.List, content, cancellationToken: cancellationToken).ConfigureAwait(false);
			return result;
		}

		public async Task<RestrictFile> UpdateRestrictFileContentAsync(int restrictionId, string filename, Stream stream, CancellationToken cancellationToken = default)
		{
			var content = new MultipartFormDataContent();
			content.Add(new StreamContent(stream), "content", filename);

			var result = await PatchAsync<RestrictFile>(string.Format(Endpoints.Restrictions.Item, restrictionId), content, cancellationToken: cancellationToken).ConfigureAwait(false);
			return result;
		}

		public async Task DeleteRestrictFileAsync(int restrictionId, CancellationToken cancellationToken = default)
		{
			await DeleteAsync(string.Format(Endpoints.Restrictions.Item, restrictionId), cancellationToken: cancellationToken).ConfigureAwait(false);
		}

		public async Task BindRestrictFileAsync(int restrictionId, RestrictionBinding binding, CancellationToken cancellationToken = default)
		{
			string json = DorronorJson.Serialize(binding);
			var httpContent = new StringContent(json, Encoding.UTF8, JsonContentType);
			await PostAsync(string.Format(Endpoints.Restrictions.Bind, restrictionId), httpContent, cancellationToken: cancellationToken).ConfigureAwait(false);
		}

		public async Task<string> GetRestrictFileContentAsync(int restrictionId, CancellationToken cancellationToken = default)
		{
			// Returns the raw body text without JSON parsing.
			var content = await GetAsync(string.Format(Endpoints.Restrictions.Content, restrictionId), cancellationToken: cancellationToken).ConfigureAwait(false);
			return content;
		}

		public async Task<RegFile[]> GetRegFilesAsync(CancellationToken cancellationToken = default)
		{
			var files = await GetAsync<RegFile[]>(Endpoints.RegEdit.File, cancellationToken: cancellationToken).ConfigureAwait(false);
			return files;
		}

		public async Task ReportWorkstationError(string json, CancellationToken cancellationToken = default)
		{
			var httpContent = new StringContent(json, Encoding.UTF8, JsonContentType);
			// The leading slash added to Endpoint gives a double slash in the URL, unlike the
			// other endpoints.
			await PostAsync(relativeUrl: "/api/v2/me/report/", httpContent: httpContent, isAuthRequired: true, cancellationToken: cancellationToken).ConfigureAwait(false);
		}

		public async Task<RestrictFile[]> GetAllWorkstationRestrictionFilesAsync(CancellationToken cancellationToken = default)
		{
			return await GetAsync<RestrictFile[]>(Endpoints.Restrictions.Workstation.AllRestrictionFileInfos, cancellationToken: cancellationToken).ConfigureAwait(false);
		}

		/// <summary>
		/// path is used as given, not joined to Endpoint, so it must be an absolute URL since the
		/// HttpClient base address is cleared. The caller owns the returned stream and must dispose
		/// it.
		/// </summary>
		public async Task<StreamInfo> DownloadAsStreamAsync(string path, bool isAuthRequired = true, CancellationToken cancellationToken = default)
		{
			var request = new HttpRequestMessage(HttpMethod.Get, path);
			var response = await SendAsync(request, HttpCompletionOption.ResponseHeadersRead, isAuthRequired, cancellationToken).ConfigureAwait(false);
			
			var stream = await response.Content.ReadAsStreamAsync();

			long totalBytes = 0;
			if (response.Content.Headers.TryGetValues("Content-Length", out var contentLengths))
			{
				// A missing or unparsable Content-Length leaves the total at 0, meaning size
				// unknown.
				long.TryParse(contentLengths.FirstOrDefault(), out totalBytes);
			}

			return new StreamInfo(stream, totalBytes);
		}
	}
}
