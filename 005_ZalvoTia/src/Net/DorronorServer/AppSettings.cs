/*
 * Settings block of a build response; Config and Organization stay untyped objects, and only the
 * whitelist maps to strings.
 */
using System.Text.Json.Serialization;

namespace ZalvoTia.Net.DorronorServer
{
    /// <summary>
    /// Config and Organization have no fixed shape and are read as untyped objects.
    /// </summary>
    public class AppSettings
    {
        public object Config { get; set; }

        public object Organization { get; set; }

        [JsonPropertyName("whitelist")]
        public string[] Whitelist { get; set; }
    }
}
