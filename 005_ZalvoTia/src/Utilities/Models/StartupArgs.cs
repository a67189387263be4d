/*
 * Carries a token that serializes to JSON under the property name "token".
 */
using System.Text.Json.Serialization;

namespace ZalvoTia.Utilities.Models;

public class StartupArgs
{
    [JsonPropertyName("token")]
    public string Token { get; set; }
    
    public StartupArgs(string token)
    {
        Token = token;
    }
}
