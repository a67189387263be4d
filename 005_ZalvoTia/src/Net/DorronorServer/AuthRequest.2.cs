using System.Text.Json.Serialization;

namespace ZalvoTia.Net.DorronorServer
{
    /// <summary>
    /// Login body sent to the server; the username goes out under the JSON key "login", not
    /// "username".
    /// </summary>
    public class AuthRequest
    {
        /// <summary>
        /// Initializes a new instance of the AuthRequest class.
        /// </summary>
        public AuthRequest() { }

        /// <summary>
        /// Initializes a new instance of the AuthRequest class with the specified username and password.
        /// </summary>
        /// <param name="username">The username for the authentication request.</param>
        /// <param name="password">The password for the authentication request.</param>
        public AuthRequest(string username, string password)
        {
            Username = username;
            Password = password;
        }

        /// <summary>
        /// Gets or sets the username. Serialized as "login" in JSON.
        /// </summary>
        [JsonPropertyName("login")]
        public string Username { get; set; }

        /// <summary>
        /// Gets or sets the password. Serialized as "password" in JSON.
        /// </summary>
        [JsonPropertyName("password")]
        public string Password { get; set; }
    }
}
