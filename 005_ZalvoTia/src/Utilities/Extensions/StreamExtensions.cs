/*
 * Copies one stream to another in fixed-size chunks and reports the running byte total after each
 * write, so callers can turn it into progress.
 */
namespace ZalvoTia.Utilities.Extensions;

public static class StreamExtensions
{
    public static async Task CopyToAsync(this Stream source, Stream destination, int bufferSize,
        IProgress<long>? progress = null, CancellationToken cancellationToken = default)
    {
        if (source == null)
        {
            throw new ArgumentNullException(nameof(source));
        }

        if (!source.CanRead)
        {
            throw new ArgumentException("Has to be readable", nameof(source));
        }

        if (destination == null)
        {
            throw new ArgumentNullException(nameof(destination));
        }

        if (!destination.CanWrite)
        {
            throw new ArgumentException("Has to be writable", nameof(destination));
        }

        if (bufferSize < 0)
        {
            throw new ArgumentOutOfRangeException(nameof(bufferSize));
        }

        var buffer = new byte[bufferSize];
        var totalBytesRead = 0L;
        int bytesRead;
        // A read of zero bytes marks the end of the stream and ends the loop.
        // ConfigureAwait(false) keeps continuations off the caller's synchronization context.
        while ((bytesRead = await source.ReadAsync(buffer, 0, buffer.Length, cancellationToken).ConfigureAwait(false)) != 0)
        {
            await destination.WriteAsync(buffer, 0, bytesRead, cancellationToken).ConfigureAwait(false);
            totalBytesRead += bytesRead;
            // Reports the cumulative count, not the chunk size: reads of 81920 bytes and then 100
            // bytes report 81920 and then 82020.
            progress?.Report(totalBytesRead);
        }
    }
}
