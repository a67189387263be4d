/*
 * Login reply; GetTokenAsync strips the Token prefix from this value.
 */
using System.Text.Json.Serialization;

namespace ZalvoTia.Net.DorronorServer
{
    /// <summary>
    /// Represents the response received from an authentication request.
    /// </summary>
    public class AuthResponse
    {
        [JsonPropertyName("token")]
        public string Token { get; set; }
    }
}
