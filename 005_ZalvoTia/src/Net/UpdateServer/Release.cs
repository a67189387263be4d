/*
 * Describes one release as the update server lists it: name, branch, note, size, MD5 hash,
 * download address, upload time, build number and torrent sources, each bound to its JSON property
 * name.
 */
using System;
using System.Text.Json.Serialization;

namespace ZalvoTia.Net.UpdateServer
{
    /// <summary>
    /// Release entry from the update server; the download link comes from the "upload" field.
    /// </summary>
    public class Release
    {
        [JsonPropertyName("name")]
        public string Name { get; init; }

        [JsonPropertyName("branch")]
        public string Branch { get; init; }

        [JsonPropertyName("note")]
        public string Note { get; init; }

        /// <summary>
        /// Stored as int, so a size above int.MaxValue cannot be read into it.
        /// </summary>
        [JsonPropertyName("size")]
        public int Size { get; init; }

        [JsonPropertyName("hash_md5")]
        public string HashMD5 { get; init; }

        /// <summary>
        /// Bound to the JSON property upload, even though the member is named for a download
        /// address.
        /// </summary>
        [JsonPropertyName("upload")]
        public string DownloadURL { get; init; }

        [JsonPropertyName("upload_date")]
        public DateTime UploadDate { get; init; }

        [JsonPropertyName("build_num")]
        public int BuildNumber { get; init; }

        [JsonPropertyName("torrent")]
        public Torrent[] Torrents { get; init; }
    }
}
