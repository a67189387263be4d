using System;

namespace ZalvoTia.Net.Exceptions;

/// <summary>
/// Thrown when the user lacks permission for the request.
/// </summary>
public class NoPermissionException : Exception
{
    public NoPermissionException(string message) : base(message)
    {
    }
}
