/*
 * Body posted to bind a restriction file to an organization, offices and zones, all given by id.
 */
using System.Text.Json.Serialization;

namespace ZalvoTia.Net.DorronorServer
{
    /// <summary>
    /// Lists which organisation, offices and zones a restriction applies to, by id.
    /// </summary>
    public class RestrictionBinding
    {
        [JsonPropertyName("org_id")]
        public int? OrgId { get; set; }
        [JsonPropertyName("offices")]
        public int[] Offices { get; set; }
        [JsonPropertyName("zones")]
        public int[] Zones { get; set; }
    }
}
