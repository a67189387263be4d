/*
 * Plain exception holding only a message; it stores no status code or other data beyond the base
 * Exception.
 */
using System;

namespace ZalvoTia.Net.Exceptions
{
    /// <summary>
    /// Обертка для переадресации 401 ошибки сервера с невалидным токеном
    /// </summary>
    public class InvalidTokenException : Exception
    {
        public InvalidTokenException(string message)
            : base(message)
        {
        }
    }
}
