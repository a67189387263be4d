using System.Text.Json.Serialization;

namespace ZalvoTia.Net
{
	/// <summary>
	/// Error body the server returns on failed requests.
	/// </summary>
	public class Error
	{
		[JsonPropertyName("code")]
		public ErrorCode Code { get; private set; }

		[JsonPropertyName("detail")]
		public string ErrorMessage { get; private set; }

		public override string ToString()
		{
			// Only the code is shown; the detail text stays in ErrorMessage.
			return $"Code: {this.Code}";
		}
	}
}
