using System.Text.Json.Serialization;

namespace ZalvoTia.Net.DorronorServer.Models
{
    /// <summary>
    /// Setters are private, so instances are meant to come from JSON deserialization rather than
    /// from code.
    /// </summary>
    public class RegFile
    {
        [JsonPropertyName("file_content")]
        public string Content { get; private set; }

        [JsonPropertyName("dic_os_user_name")]
        public string Username { get; private set; }

        [JsonPropertyName("dic_os_user_password")]
        public string Password { get; private set; }
    }
}
