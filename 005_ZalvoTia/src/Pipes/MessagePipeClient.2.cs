namespace ZalvoTia.Pipes;

using System.IO.Pipes;
using Microsoft.Extensions.Options;
using ZalvoTia.Extensions;

/// <summary>
/// One client wraps one pipe connection; ConnectAsync must complete before any message is sent.
/// </summary>
public class MessagePipeClient : IDisposable
{
    private readonly NamedPipeClientStream _pipeClient;
    /// <summary>
    /// Lets only one write and flush run at a time, so concurrent sends do not interleave their
    /// bytes.
    /// </summary>
    private readonly SemaphoreSlim _writeSemaphore = new(1, 1);

    public MessagePipeClient(IOptions<MessagePipeClientOptions> options)
    {
        // "." means the pipe server runs on the local machine.
        _pipeClient = new NamedPipeClientStream(
            serverName: ".",
            pipeName: options.Value.PipeName,
            direction: options.Value.PipeDirection,
            options: options.Value.PipeOptions);
    }
    public void Dispose()
    {
        _writeSemaphore.Dispose();
        _pipeClient.Dispose();
    }

    public async Task ConnectAsync(CancellationToken cancellationToken)
    {
        await _pipeClient.ConnectAsync(cancellationToken).ConfigureAwait(false);
    }

    /// <summary>
    /// The returned task completes without waiting for the write, so the caller never sees write
    /// errors or completion.
    /// </summary>
    public Task SendMessageAsync(ReadOnlyMemory<byte> message, CancellationToken cancellationToken)
    {
        this.WriteWithSemaphoreAsync(message, cancellationToken).Forget();
        return Task.CompletedTask;
    }

    private async Task WriteWithSemaphoreAsync(ReadOnlyMemory<byte> message, CancellationToken cancellationToken)
    {
        await _writeSemaphore.WaitAsync(cancellationToken).ConfigureAwait(false);
        try
        {
            await _pipeClient.WriteAsync(message, cancellationToken).ConfigureAwait(false);
            await _pipeClient.FlushAsync(cancellationToken);
        }
        finally
        {
            _writeSemaphore.Release();
        }
    }
}

public class MessagePipeClientOptions
{
    public required string PipeName { get; set; }
    public PipeDirection PipeDirection { get; set; } = PipeDirection.InOut;
    /// <summary>
    /// Asynchronous lets the awaited pipe calls run as true async I/O.
    /// </summary>
    public PipeOptions PipeOptions { get; set; } = PipeOptions.Asynchronous;
}
