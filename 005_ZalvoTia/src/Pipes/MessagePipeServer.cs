/*
 * Receives messages from pipe clients and raises MessageReceived with each complete one.
 * StartAsync passes NamedPipeServer a handler that takes a stream and reads it message by message
 * until cancellation or end of stream.
 */
using System.IO.Pipes;

namespace ZalvoTia.Pipes;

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
        await _pipeServer.StartAsync(stream => CreateAndConfigureService(stream, cancellationToken), cancellationToken);
    }

    /// <summary>
    /// Reads messages from one connection until cancellation or until the client disconnects.
    /// </summary>
    private async Task CreateAndConfigureService(PipeStream stream, CancellationToken cancellationToken)
    {
        const int messageChunkSize = 4096;

        while (!cancellationToken.IsCancellationRequested)
        {
            int bytesReceived = 0;

            // A new buffer for each message keeps each event's data from being overwritten by the
            // next read.
            Memory<byte> buffer = new byte[messageChunkSize];

            do
            {
                // A message longer than the buffer grows it, so the next read has room.
                if (bytesReceived == buffer.Length)
                {
                    Memory<byte> larger = new byte[buffer.Length * 2];
                    buffer.CopyTo(larger);
                    buffer = larger;
                }

                int bytesRead = await stream.ReadAsync(buffer[bytesReceived..^0], cancellationToken);

                // Zero bytes means the other end closed the pipe, so the loop ends and any partial
                // message is dropped.
                if (bytesRead == 0) return;

                bytesReceived += bytesRead;
            }
            while (!stream.IsMessageComplete);

            MessageReceived?.Invoke(this, new PipeMessageReceivedEventArgs(buffer[..bytesReceived]));
        }
    }
}
