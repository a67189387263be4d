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
    public string MagnetUrl { get; init; }

    [JsonPropertyName("md5_hash")]
    public string HashMD5 { get; init; }

    [JsonPropertyName("torrent_file_uri")]
    public string TorrentFileUrl { get; init; }

    [JsonPropertyName("uri")]
    public string DownloadUrl { get; init; }
}

/// <summary>
/// Office setup from the portal: primary and backup URLs, guest and admin credentials, and the
/// bundle.
/// </summary>
public class SetupInfo
{
    [JsonPropertyName("primary_server_url")]
    public string PrimaryServerUrl { get; init; }

    [JsonPropertyName("backup_server_url")]
    public string BackupServerUrl { get; init; }

    [JsonPropertyName("primary_shell_url")]
    public string PrimaryShellUrl { get; init; }

    [JsonPropertyName("backup_shell_url")]
    public string BackupShellUrl { get; init; }

    [JsonPropertyName("office_name")]
    public string OfficeName { get; init; }

    [JsonPropertyName("guest_username")]
    public string GuestUsername { get; init; }

    [JsonPropertyName("guest_password")]
    public string GuestPassword { get; init; }

    [JsonPropertyName("admin_username")] 
    public string AdminUsername { get; init; }
    
    [JsonPropertyName("admin_password")] 
    public string AdminPassword { get; init; }
    
    /// <summary>
    /// Kept as a string here, while OfficeDetailsResponse reads the same dic_office_id key as a
    /// nullable int.
    /// </summary>
    [JsonPropertyName("dic_office_id")]
    public string OfficeId { get; init; }

    [JsonPropertyName("bundle")]
    public Bundle Bundle { get; init; }
}
