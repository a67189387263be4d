/*
 * Top of the organization tree, holding its offices; its id is 1 unless something sets it
 * otherwise.
 */
using System.Text.Json.Serialization;

namespace ZalvoTia.Net.DorronorServer
{
    public class Organization : RestrictableEntity
    {
        /// <summary>
        /// Id starts at 1 so an organisation built in code has a non-zero id; JSON with an "id"
        /// field overwrites it.
        /// </summary>
        public Organization()
        {
            Id = 1;
        }

        [JsonPropertyName("offices")]
        public Office[] Offices { get; set; }
    }
}
