using ZalvoTia.Serialization;
using ZalvoTia.Net.Exceptions;

namespace ZalvoTia.Net.UpdateServer
{
	/// <summary>
	/// Client for the update server; every request, including ones marked as needing no auth, needs
	/// an API key.
	/// </summary>
	public sealed class ApiClient : ApiClientBase, IDisposable
	{
		public static class Endpoints
		{
			const string Root = "api/";
			public const string Auth = Root + "auth/";
			public const string ReleaseList = Root + "release/";
			public const string Branches = Root + "product/{0}/branches/";
		}

		public ApiClient(string apiKey)
		{
			Endpoint = new Uri("https://update.example/");
			ApiKey = apiKey;
		}

		/// <summary>
		/// The fixed Endpoint set here replaces any base address taken from the given HttpClient.
		/// </summary>
		public ApiClient(HttpClient httpClient, string apiKey) : base(httpClient)
		{
			Endpoint = new Uri("https://update.example/");
			ApiKey = apiKey;
		}

		public async Task<List<Branch>> RequestBranchesAsync(string productName, CancellationToken cancellationToken = default)
		{
			// productName goes into the path as given, without URL escaping.
			var branches = await GetAsync<List<Branch>>(string.Format(Endpoints.Branches, productName), cancellationToken: cancellationToken).ConfigureAwait(false);
			return branches;
		}

		public async Task<List<Release>> RequestReleasesAsync(CancellationToken cancellationToken = default)
		{
			var releases = await GetAsync<List<Release>>(Endpoints.ReleaseList, cancellationToken: cancellationToken).ConfigureAwait(false);
			return releases;
		}

		protected override void BeforeSendAsync(HttpRequestMessage request, bool isAuthRequired)
		{
			// The base adds headers first, then the key check throws, so a request with no key is
			// never sent.
			base.BeforeSendAsync(request, isAuthRequired);

			if (string.IsNullOrEmpty(ApiKey))
			{
				throw new InvalidTokenException($"API key can't be empty. Please, add the API key and try again.");
			}
		}
	}
}
