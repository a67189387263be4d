/*
 * Download sources for one build: magnet, direct and torrent-file addresses plus a hash. MagnetUrl
 * is a public field, unlike the other members, which are properties.
 */
using System.Text.Json.Serialization;

namespace ZalvoTia.Net.DorronorServer
{
    public class Build
    {
        /// <summary>
        /// A field, not a property, so JsonInclude makes the serializer read and write it.
        /// </summary>
        [JsonInclude]
        [JsonPropertyName("magnet_uri")]
        public string MagnetUrl;

        [JsonPropertyName("download_url")]
        public string DownloadUrl { get; set; }

        [JsonPropertyName("torrent_file_uri")]
        public string TorrentFileUrl { get; set; }

        [JsonPropertyName("hash")]
        public string Hash { get; set; }
    }
}
