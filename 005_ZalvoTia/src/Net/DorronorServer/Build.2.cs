using System.Text.Json.Serialization;

namespace ZalvoTia.Net.DorronorServer
{
	public class Build
	{
		[JsonPropertyName("download_url")]
		public string DownloadUrl { get; set; }

		[JsonPropertyName("torrent_file_uri")]
		public string TorrentFileUrl { get; set; }

		/// <summary>
		/// A field, not a property; it is read only if the serializer includes fields.
		/// </summary>
		[JsonPropertyName("magnet_uri")]
		public string MagnetUrl;

		[JsonPropertyName("hash")]
		public string Hash { get; set; }

	}
}
