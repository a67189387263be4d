/*
 * Holds a server error body: a code and a detail message, read from the JSON code and detail
 * fields.
 */
using System.Text.Json.Serialization;

namespace ZalvoTia.Net;

public class Error
{
    [JsonPropertyName("code")]
    public ErrorCode Code { get; private set; }

    [JsonPropertyName("detail")]
    public string ErrorMessage { get; private set; }

    public override string ToString()
    {
        return $"Code: {Code}";
    }
}
