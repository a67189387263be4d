using System.Text.Json.Serialization;

namespace ZalvoTia.Net.PortalServer
{
    /// <summary>
    /// Office setup from the portal: primary and backup URLs, guest and admin credentials, and the
    /// bundle.
    /// </summary>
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
        /// The office id arrives as a string here, while OfficeDetailsResponse holds it as an int.
        /// </summary>
        [JsonPropertyName("dic_office_id")]
        public string OfficeId { get; private set; }

        [JsonPropertyName("bundle")]
        public Bundle Bundle { get; private set; }
    }
}
