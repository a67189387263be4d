/*
 * One restriction file as listed or returned by the restrictions endpoints: its id, name, MD5 hash
 * and address, and the force_apply and permanent flags.
 */
using System.Text.Json.Serialization;

namespace ZalvoTia.Net.DorronorServer
{
    /// <summary>
    /// Describes a restriction file to download from Url; HashMD5 lets the download be checked
    /// against the expected content.
    /// </summary>
    public class RestrictFile
    {
        [JsonPropertyName("id")]
        public int Id { get; set; }
        [JsonPropertyName("name")]
        public string Name { get; set; }
        [JsonPropertyName("hash_md5")]
        public string HashMD5 { get; set; }
        [JsonPropertyName("url")]
        public string Url { get; set; }
        [JsonPropertyName("force_apply")]
        public bool ForceApply { get; set; }
        [JsonPropertyName("permanent")]
        public bool Permanent { get; set; }
    }
}
