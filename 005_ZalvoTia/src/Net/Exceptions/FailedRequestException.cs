/*
 * Exception carrying the HTTP status of a failed request. The Error overload uses error.ToString()
 * as the message and keeps the Error object, which stays null when the string overload is used.
 */
using System;
using System.Net;

namespace ZalvoTia.Net.Exceptions
{
    public class FailedRequestException : Exception
    {
        public HttpStatusCode StatusCode { get; private set; }

        public FailedRequestException(HttpStatusCode statusCode, string message) : base(message)
        {
            StatusCode = statusCode;
        }

        public FailedRequestException(HttpStatusCode statusCode, Error error) :
            this(statusCode, error.ToString())
        {
            Error = error;
        }

        public Error Error { get; private set; }
    }
}
