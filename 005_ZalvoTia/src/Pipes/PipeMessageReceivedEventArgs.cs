using System;

namespace ZalvoTia.Pipes
{
public class PipeMessageReceivedEventArgs : EventArgs
{
    /// <summary>
    /// Message wraps the caller's memory, so later writes to it show here.
    /// </summary>
    public PipeMessageReceivedEventArgs(Memory<byte> message)
    {
        Message = message;
    }

    /// <summary>
    /// Gets the message data from the pipe.
    /// </summary>
    /// <value>The message data.</value>
    public Memory<byte> Message { get; }
}
}
