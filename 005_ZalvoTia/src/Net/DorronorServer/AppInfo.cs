/*
 * Holds the info endpoint's app name and raw version string, which GetVersionAsync trims and
 * parses.
 */
using System.Text.Json.Serialization;

namespace ZalvoTia.Net.DorronorServer
{
    public class AppInfo
    {
        [JsonPropertyName("app")]
        public string Name { get; private set; }

        [JsonPropertyName("version")]
        public string Version { get; private set; }
    }
}
