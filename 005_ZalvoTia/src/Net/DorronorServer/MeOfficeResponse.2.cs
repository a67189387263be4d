using System.Text.Json.Serialization;

namespace ZalvoTia.Net.DorronorServer
{
    /// <summary>
    /// Office id plus its desktop manifest text as returned by the server.
    /// </summary>
    public class MeOfficeResponse
    {
        [JsonPropertyName("id")]
        public int Id { get; set; }

        [JsonPropertyName("desktop_manifest")]
        public string DesktopManifest { get; set; }

    }
}
