/*
 * Maps one branch entry of the update server's JSON by its name.
 */
using System.Text.Json.Serialization;

namespace ZalvoTia.Net.UpdateServer
{
    /// <summary>
    /// Branch entry from the update server branch list.
    /// </summary>
    public class Branch
    {
        [JsonPropertyName("name")]
        public string Name { get; init; }
    }
}
