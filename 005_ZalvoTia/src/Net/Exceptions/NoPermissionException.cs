/*
 * Plain exception holding only a message; the rejected status shows only in the type, and no
 * property stores it.
 */
using System;

namespace ZalvoTia.Net.Exceptions
{
    /// <summary>
    /// Обертка для переадресации 403 ошибки сервера с запрещенным доступом
    /// </summary>
    public class NoPermissionException : Exception
    {
        public NoPermissionException(string message)
            : base(message)
        {
        }
    }
}
