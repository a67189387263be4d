/*
 * Login reply; GetTokenAsync strips the Token prefix from this value.
 */
using System.Text.Json.Serialization;

namespace ZalvoTia.Net.DorronorServer
{
    public class AuthResponse
    {
        [JsonPropertyName("token")]
        public string Token { get; set; }
    }
}
