/*
 * Holds the info endpoint's app name and raw version string, which GetVersionAsync trims and
 * parses.
 */
using System.Text.Json.Serialization;

namespace ZalvoTia.Net.DorronorServer
{
    /// <summary>
    /// Body of the server info endpoint; Version holds a string like "v1.2.3".
    /// </summary>
    public class AppInfo
    {
        [JsonPropertyName("app")]
        public string Name { get; init; }

        [JsonPropertyName("version")]
        public string Version { get; init; }
    }
}
