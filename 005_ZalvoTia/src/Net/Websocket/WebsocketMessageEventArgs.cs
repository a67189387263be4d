/*
 * Carries one received websocket message string to event handlers; the text is fixed once
 * constructed.
 */
using System;

namespace ZalvoTia.Net.Websocket
{
    public class WebsocketMessageEventArgs : EventArgs
    {
        public string Message { get; }

        public WebsocketMessageEventArgs(string message)
        {
            Message = message;
        }
    }
}
