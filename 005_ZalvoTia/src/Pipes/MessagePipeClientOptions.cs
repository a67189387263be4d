/*
 * Configures the client pipe; only PipeName must be set, and the rest default to two-way
 * asynchronous.
 */
using System.IO.Pipes;

namespace ZalvoTia.Pipes;

public class MessagePipeClientOptions
{
    public required string PipeName { get; set; }

    public PipeDirection PipeDirection { get; set; } = PipeDirection.InOut;

    public PipeOptions PipeOptions { get; set; } = PipeOptions.Asynchronous;
}
