/*
 * Wrapper whose org property holds the organization tree from the bindings endpoint.
 */
using System.Text.Json.Serialization;

namespace ZalvoTia.Net.DorronorServer
{
    public class OrganizationResponse
    {
        [JsonPropertyName("org")]
        public Organization Organization { get; set; }
    }
}
