/*
 * Holds one token string that is set at construction and can be reassigned.
 */
namespace ZalvoTia.Utilities.Models;

public class AccessToken
{
    public string Token { get; set; }

    public AccessToken(string token)
    {
        Token = token;
    }
}
