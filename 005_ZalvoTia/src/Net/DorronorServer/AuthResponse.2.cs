using System.Text.Json.Serialization;

namespace ZalvoTia.Net.DorronorServer
{
    /// <summary>
    /// Represents the response received from an authentication request.
    /// </summary>
    public class AuthResponse
    {
        /// <summary>
        /// Gets or sets the token returned in the authentication response.
        /// </summary>
        [JsonPropertyName("token")]
        public string Token { get; set; }
    }
}
