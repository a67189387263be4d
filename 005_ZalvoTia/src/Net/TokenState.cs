/*
 * Whether ApiClientBase holds a token the server is expected to accept.
 */
namespace ZalvoTia.Net;

public enum TokenState
{
    Invalid,
    Valid
}
