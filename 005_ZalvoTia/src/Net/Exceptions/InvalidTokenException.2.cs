using System;

namespace ZalvoTia.Net.Exceptions;

/// <summary>
/// Thrown when the server rejects the token.
/// </summary>
public class InvalidTokenException : Exception
{
    public InvalidTokenException(string message) : base(message)
    {
    }
}
