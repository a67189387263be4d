/*
 * Holds one torrent source of a release: the torrent file address, the magnet URI and the info
 * hash.
 */
using System.Text.Json.Serialization;

namespace ZalvoTia.Net.UpdateServer
{
    public class Torrent
    {
        [JsonPropertyName("torrent_file")]
        public string TorrentFileURL { get; set; }

        [JsonPropertyName("magnet_uri")]
        public string MagnetURI { get; set; }

        [JsonPropertyName("infohash")]
        public string Infohash { get; set; }
    }
}
