/*
 * Settings reply for one app, holding its build, its media files and its settings block, each
 * under its JSON name.
 */
using System.Text.Json.Serialization;

namespace ZalvoTia.Net.DorronorServer
{
    /// <summary>
    /// Response of the application build "current" endpoints.
    /// </summary>
    public class BuildSettings
    {
        [JsonPropertyName("build")]
        public Build Build { get; set; }

        [JsonPropertyName("media")]
        public MediaItem[] MediaItems { get; set; } 

        [JsonPropertyName("settings")]
        public AppSettings Settings { get; set; }
    }
}
