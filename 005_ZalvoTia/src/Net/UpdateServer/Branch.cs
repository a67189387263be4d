/*
 * Maps one branch entry of the update server's JSON by its name.
 */
using System.Text.Json.Serialization;

namespace ZalvoTia.Net.UpdateServer
{
    public class Branch
    {
        [JsonPropertyName("name")]
        public string Name { get; private set; }
    }
}
