/*
 * An office with its zones, the middle level of the organization tree.
 */
using System.Text.Json.Serialization;

namespace ZalvoTia.Net.DorronorServer
{
    public class Office : RestrictableEntity
    {
        [JsonPropertyName("zones")]
        public Zone[] Zones { get; set; }
    }
}
