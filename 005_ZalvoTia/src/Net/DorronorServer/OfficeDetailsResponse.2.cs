using System.Text.Json.Serialization;

namespace ZalvoTia.Net.DorronorServer
{
    /// <summary>
    /// Represents the response containing office details.
    /// </summary>
    public class OfficeDetailsResponse
    {
        /// <summary>
        /// Gets or sets the unique identifier for the office.
        /// </summary>
        [JsonPropertyName("dic_office_id")]
        public int? DicOfficeId { get; set; }

        /// <summary>
        /// Gets or sets the desktop manifest information for the office.
        /// </summary>
        [JsonPropertyName("desktop_manifest")]
        public string DesktopManifest { get; set; }
    }
}
