/*
 * Wraps the restriction file that the server sends under the JSON key file.
 */
using System.Text.Json.Serialization;
using ZalvoTia.Net.DorronorServer.Models;

namespace ZalvoTia.Net.DorronorServer;

public class WorkstationRestrict
{
    [JsonPropertyName("file")]
    public RestrictFile RestrictFile { get; private set; }
}
