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

    public class Zone : RestrictableEntity
    {
    }

    public class Office : RestrictableEntity
    {
        [JsonPropertyName("zones")]
        public Zone[] Zones { get; set; }
    }

    public class Organization : RestrictableEntity
    {
        /// <summary>
        /// Id starts at 1 so an organisation built in code has a non-zero id; JSON with an "id"
        /// field overwrites it.
        /// </summary>
        public Organization()
        {
            this.Id = 1;
        }

        [JsonPropertyName("offices")]
        public Office[] Offices { get; set; }
    }
}
