using System.Text.Json.Serialization;

namespace ZalvoTia.Net.DorronorServer
{
    /// <summary>
    /// Wraps the restriction file assigned to a workstation, under the JSON key "file".
    /// </summary>
    public class WorkstationRestrict
    {
        [JsonPropertyName("file")]
        public RestrictFile RestrictFile { get; private set; }
    }
}
