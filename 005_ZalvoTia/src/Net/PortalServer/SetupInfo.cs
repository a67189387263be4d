/*
 * Setup data from the portal: primary and backup server and shell URLs, the office name and id,
 * guest and admin credentials, and a Bundle that says where to fetch the setup bundle.
 */
using System.Text.Json.Serialization;

namespace ZalvoTia.Net.PortalServer;

/// <summary>
/// Alternative sources for one bundle, namely a magnet link, a torrent file URL or a direct URL,
/// plus an MD5 hash to compare the downloaded bytes against.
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

public class SetupInfo
{
    [JsonPropertyName("primary_server_url")]
    public string PrimaryServerUrl { get; private set; }

    [JsonPropertyName("backup_server_url")]
    public string BackupServerUrl { get; private set; }

    [JsonPropertyName("primary_shell_url")]
    public string PrimaryShellUrl { get; private set; }

    [JsonPropertyName("backup_shell_url")]
    public string BackupShellUrl { get; private set; }

    [JsonPropertyName("office_name")]
    public string OfficeName { get; private set; }

    [JsonPropertyName("guest_username")]
    public string GuestUsername { get; private set; }

    [JsonPropertyName("guest_password")]
    public string GuestPassword { get; private set; }

    [JsonPropertyName("admin_username")] 
    public string AdminUsername { get; private set; }
    
    [JsonPropertyName("admin_password")] 
    public string AdminPassword { get; private set; }
    
    /// <summary>
    /// Kept as a string here, while OfficeDetailsResponse reads the same dic_office_id key as a
    /// nullable int.
    /// </summary>
    [JsonPropertyName("dic_office_id")]
    public string OfficeId { get; private set; }

    [JsonPropertyName("bundle")]
    public Bundle Bundle { get; private set; }
}
