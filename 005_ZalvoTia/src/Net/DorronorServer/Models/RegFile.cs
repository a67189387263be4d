/*
 * File content sent together with an OS user name and password, read from the dic_os_user_* keys
 * and read-only after deserialization.
 */
using System.Text.Json.Serialization;

namespace ZalvoTia.Net.DorronorServer.Models;

public class RegFile
{
    [JsonPropertyName("file_content")]
    public string Content { get; init; }

    [JsonPropertyName("dic_os_user_name")]
    public string Username { get; init; }

    [JsonPropertyName("dic_os_user_password")]
    public string Password { get; init; }
}
