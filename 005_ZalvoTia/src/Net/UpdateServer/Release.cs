/*
 * Describes one release as the update server lists it: name, branch, note, size, MD5 hash,
 * download address, upload time, build number and torrent sources, each bound to its JSON property
 * name.
 */
using System;
using System.Text.Json.Serialization;

namespace ZalvoTia.Net.UpdateServer
{
    public class Release
    {
        [JsonPropertyName("name")]
        public string Name { get; private set; }

        [JsonPropertyName("branch")]
        public string Branch { get; private set; }

        [JsonPropertyName("note")]
        public string Note { get; private set; }

        [JsonPropertyName("size")]
        public int Size { get; private set; }

        [JsonPropertyName("hash_md5")]
        public string HashMD5 { get; private set; }

        /// <summary>
        /// Bound to the JSON property upload, even though the member is named for a download
        /// address.
        /// </summary>
        [JsonPropertyName("upload")]
        public string DownloadURL { get; private set; }

        [JsonPropertyName("upload_date")]
        public DateTime UploadDate { get; private set; }

        [JsonPropertyName("build_num")]
        public int BuildNumber { get; private set; }

        [JsonPropertyName("torrent")]
        public Torrent[] Torrents { get; private set; }
    }
}
