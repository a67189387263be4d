/*
 * Wrapper whose org property holds the organization tree from the bindings endpoint.
 */
using System.Text.Json.Serialization;

namespace ZalvoTia.Net.DorronorServer
{
    /// <summary>
    /// Wrapper for the server reply, which nests the organisation under the "org" key.
    /// </summary>
    public class OrganizationResponse
    {
        [JsonPropertyName("org")]
        public Organization Organization { get; set; }
    }
}
