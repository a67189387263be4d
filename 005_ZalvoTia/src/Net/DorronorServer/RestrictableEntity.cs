/*
 * Shared id and name for the organization, office and zone types, plus a nullable restriction id.
 */
using System.Text.Json.Serialization;

namespace ZalvoTia.Net.DorronorServer
{

    public class RestrictableEntity
    {
        [JsonPropertyName("id")]
        public int Id { get; set; }
        [JsonPropertyName("name")]
        public string Name { get; set; }
        [JsonPropertyName("restriction_id")]
        public int? RestrictionId { get; set; }
    }
}
