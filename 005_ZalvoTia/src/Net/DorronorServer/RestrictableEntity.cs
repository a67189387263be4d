/*
 * Shared id and name for the organization, office and zone types, plus a nullable restriction id.
 */
using System.Text.Json.Serialization;

namespace ZalvoTia.Net.DorronorServer
{

    /// <summary>
    /// Common base for organisation, office and zone: each has an id, a name and an optional
    /// restriction.
    /// </summary>
    public class RestrictableEntity
    {
        [JsonPropertyName("id")]
        public int Id { get; set; }
        [JsonPropertyName("name")]
        public string Name { get; set; }
        /// <summary>
        /// Null means no restriction file is bound to this entity.
        /// </summary>
        [JsonPropertyName("restriction_id")]
        public int? RestrictionId { get; set; }
    }
}
