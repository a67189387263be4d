/*
 * Pairs a stream with its content length; both are fixed at construction.
 */
namespace ZalvoTia.Net.DorronorServer;

/// <summary>
/// Pairs a stream with its expected length so callers can track progress or preallocate without
/// reading the stream.
/// </summary>
public struct StreamInfo(System.IO.Stream stream, long contentLength)
{
    public System.IO.Stream Stream { get; } = stream;
    public long ContentLength { get; } = contentLength;
}
