/*
 * Wraps a named pipe client on the local machine whose name and modes come from the options.
 * ConnectAsync must finish before messages are sent. Each send starts a background write, and a
 * semaphore lets only one write through at a time, so whole messages never interleave on the pipe.
 */
using ZalvoTia.Extensions;

using Microsoft.Extensions.Options;

using System.IO.Pipes;

namespace ZalvoTia.Pipes;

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
            ".",
            options.Value.PipeName,
            options.Value.PipeDirection,
            options.Value.PipeOptions);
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
    /// Returns an already completed task without waiting for the write, so callers learn nothing
    /// about when or whether the bytes arrived.
    /// </summary>
    public Task SendMessageAsync(ReadOnlyMemory<byte> message, CancellationToken cancellationToken)
    {
        WriteWithSemaphoreAsync(message, cancellationToken).Forget();
        return Task.CompletedTask;
    }

    private async Task WriteWithSemaphoreAsync(ReadOnlyMemory<byte> message, CancellationToken cancellationToken)
    {
        // WaitAsync sits outside the try, so a cancelled wait never releases a slot it did not
        // take.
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
