/*
 * One downloadable media file of a login screen or build, with its address, file name and hash.
 */
using System.Text.Json.Serialization;

namespace ZalvoTia.Net.DorronorServer
{
    /// <summary>
    /// Download location, file name and hash of a media file, as named in the server's JSON.
    /// </summary>
    public class MediaItem
    {
        [JsonPropertyName("download_url")]
        public string DownloadUrl { get; set; }
        [JsonPropertyName("file_name")]
        public string FileName { get; set; }
        [JsonPropertyName("hash")]
        public string Hash { get; set; }
    }
}
