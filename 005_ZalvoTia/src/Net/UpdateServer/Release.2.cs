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
		public string Name { get; private set; }

		[JsonPropertyName("branch")]
		public string Branch { get; private set; }

		[JsonPropertyName("note")]
		public string Note { get; private set; }

		/// <summary>
		/// Stored as int, so a size above int.MaxValue cannot be read into it.
		/// </summary>
		[JsonPropertyName("size")]
		public int Size { get; private set; }

		[JsonPropertyName("hash_md5")]
		public string HashMD5 { get; private set; }

		[JsonPropertyName("upload")]
		public string DownloadURL { get; private set; }

		[JsonPropertyName("upload_date")]
		public DateTime UploadDate { get; private set; }

		[JsonPropertyName("build_num")]
		public int BuildNumber { get; private set; }

		[JsonPropertyName("torrent")]
		public Torrent[] Torrents { get; private set; }
	}

	/// <summary>
	/// Torrent sources for one release.
	/// </summary>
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
