/*
 * Login body for GetTokenAsync, in which the username goes out under the JSON name login. The
 * empty constructor lets a serializer create an instance.
 */
using System.Text.Json.Serialization;

namespace ZalvoTia.Net.DorronorServer
{
    /// <summary>
    /// Login body sent to the server; the username goes out under the JSON key "login", not
    /// "username".
    /// </summary>
    public class AuthRequest
    {
        [JsonPropertyName("login")]
        public string Username { get; set; }

        [JsonPropertyName("password")]
        public string Password { get; set; }

        public AuthRequest()
        {

        }

        public AuthRequest(string username, string password)
        {
            Username = username;
            Password = password;
        }
    }
}
