/*
 * Office id and name, with public setters so callers can also fill them directly.
 */
using System.Text.Json.Serialization;

namespace ZalvoTia.Net.DorronorServer.Models;

/// <summary>
/// Plain office pair with no JSON names; separate from the Office model in the other namespace.
/// </summary>
public class Office
{
    [JsonPropertyName("office_id")]
    public int OfficeId { get; set; }

    [JsonPropertyName("office_name")]
    public string OfficeName { get; set; }
}
