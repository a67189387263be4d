/*
 * Top of the organization tree, holding its offices; its id is 1 unless something sets it
 * otherwise.
 */
using System.Text.Json.Serialization;

namespace ZalvoTia.Net.DorronorServer
{
    public class Organization : RestrictableEntity
    {
        public Organization()
        {
            Id = 1;
        }

        [JsonPropertyName("offices")]
        public Office[] Offices { get; set; }
    }
}
