/*
 * Describes an office by numeric id, desktop manifest string and a connector work mode that stays
 * null when the key is absent.
 */
using System.Text.Json.Serialization;
using ZalvoTia.Utilities;

namespace ZalvoTia.Net.DorronorServer;

/// <summary>
/// Office id plus its desktop manifest text as returned by the server.
/// </summary>
public class MeOfficeResponse
{
    [JsonPropertyName("id")]
    public int Id { get; set; }

    [JsonPropertyName("desktop_manifest")]
    public string DesktopManifest { get; set; }

    [JsonPropertyName("connector_work_mode")]
    public ConnectorWorkMode? ConnectorWorkMode { get; set; }
}
