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

    /// <summary>
    /// Asynchronous lets the awaited pipe calls run as true async I/O.
    /// </summary>
    public PipeOptions PipeOptions { get; set; } = PipeOptions.Asynchronous;
}
