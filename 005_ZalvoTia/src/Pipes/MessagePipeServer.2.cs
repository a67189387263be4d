namespace ZalvoTia.Pipes;

using System.Buffers;
using System.IO.Pipes;

public class MessagePipeServer
{
    private readonly NamedPipeServer _pipeServer;

    public event EventHandler<PipeMessageReceivedEventArgs>? MessageReceived;

    public MessagePipeServer(NamedPipeServer pipeServer)
    {
        _pipeServer = pipeServer;
    }

    public string PipeName => _pipeServer.PipeName;

    public async Task StartAsync(CancellationToken cancellationToken)
    {
        await _pipeServer.StartAsync((stream) => CreateAndConfigureService(stream, cancellationToken), cancellationToken);
    }

    /// <summary>
    /// Reads messages from one connection until cancellation or until the client disconnects.
    /// </summary>
    private async Task CreateAndConfigureService(PipeStream stream, CancellationToken cancellationToken)
    {
        while (!cancellationToken.IsCancellationRequested)
        {
            var readBytes = 0;
            // A new buffer for each message keeps the slice passed to handlers from being
            // overwritten by the next read.
            Memory<byte> buffer = new byte[4096];
            do
            {
                readBytes =
                    await stream.ReadAsync(buffer.Slice(readBytes, buffer.Length - readBytes), cancellationToken);
                // A zero-byte read means the other end closed the pipe.
                if (readBytes == default(int))
                {
                    return;
                }
            }

            while (!stream.IsMessageComplete);

            this.MessageReceived?.Invoke(this, new PipeMessageReceivedEventArgs(buffer.Slice(default, readBytes)));
        }
    }
}
