/*
 * Numeric error codes of the server's error body. A body without a code reads as None, never as
 * InvalidTokenError.
 */
namespace ZalvoTia.Net;

public enum ErrorCode
{
    None = 0,
    InvalidTokenError = 1
}
