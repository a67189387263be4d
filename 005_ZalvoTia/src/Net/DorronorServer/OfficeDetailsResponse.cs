/*
 * Office details where dic_office_id and the connector work mode are nullable, so a missing key
 * leaves null instead of zero or a default mode.
 */
using System.Text.Json.Serialization;
using ZalvoTia.Utilities;

namespace ZalvoTia.Net.DorronorServer;

/// <summary>
/// Represents the response containing office details.
/// </summary>
public class OfficeDetailsResponse
{
    [JsonPropertyName("dic_office_id")]
    public int? DicOfficeId { get; set; }

    [JsonPropertyName("desktop_manifest")]
    public string DesktopManifest { get; set; }

    [JsonPropertyName("connector_work_mode")]
    public ConnectorWorkMode? ConnectorWorkMode { get; set; }
}
