using System;
using System.Net;

namespace ZalvoTia.Net.Exceptions;

public class FailedRequestException : Exception
{
    public HttpStatusCode StatusCode { get; private set; }
    /// <summary>
    /// Null when built from a plain message; set only by the constructor taking an Error.
    /// </summary>
    public Error Error { get; private set; }

    public FailedRequestException(HttpStatusCode statusCode, string message) : base(message)
    {
        StatusCode = statusCode;
    }

    /// <summary>
    /// Message comes from error.ToString(); error must be non-null here, as calling ToString on
    /// null throws before the base constructor runs.
    /// </summary>
    public FailedRequestException(HttpStatusCode statusCode, Error error) : this(statusCode, error.ToString())
    {
        Error = error;
    }
}
