/*
 * Same names and numeric order as System.Net.WebSockets.WebSocketState, so casts between the two
 * keep their meaning.
 */
namespace ZalvoTia.AdminChannel;

public enum WebsocketState
{
    None,
    Connecting,
    Open,
    CloseSent,
    CloseReceived,
    Closed,
    Aborted
}
