/*
 * Holds a server error body: a code and a detail message, read from the JSON code and detail
 * fields.
 */
using System.Text.Json.Serialization;

namespace ZalvoTia.Net;

/// <summary>
/// Error body the server returns on failed requests.
/// </summary>
public class Error
{
    [JsonPropertyName("code")]
    public ErrorCode Code { get; init; }

    [JsonPropertyName("detail")]
    public string ErrorMessage { get; init; }

    public override string ToString()
    {
        return $"Code: {Code}";
    }
}
