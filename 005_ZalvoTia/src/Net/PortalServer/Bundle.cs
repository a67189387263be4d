using System.Text.Json.Serialization;

namespace ZalvoTia.Net.PortalServer
{
    /// <summary>
    /// Download sources for an install bundle: magnet, torrent file or direct URL, with an MD5 to
    /// verify the file.
    /// </summary>
    public class Bundle
    {
        [JsonPropertyName("magnet_uri")]
        public string MagnetUrl { get; private set; }

        [JsonPropertyName("md5_hash")]
        public string HashMD5 { get; private set; }

        [JsonPropertyName("torrent_file_uri")]
        public string TorrentFileUrl { get; private set; }

        [JsonPropertyName("uri")]
        public string DownloadUrl { get; private set; }

    }
}
