/*
 * Wraps the restriction file that the server sends under the JSON key file.
 */
using System.Text.Json.Serialization;
using ZalvoTia.Net.DorronorServer.Models;

namespace ZalvoTia.Net.DorronorServer;

/// <summary>
/// Wraps the restriction file assigned to a workstation, under the JSON key "file".
/// </summary>
public class WorkstationRestrict
{
    [JsonPropertyName("file")]
    public RestrictFile RestrictFile { get; init; }
}
