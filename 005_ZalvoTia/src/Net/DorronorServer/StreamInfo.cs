/*
 * Pairs a stream with its content length; both are fixed at construction.
 */
namespace ZalvoTia.Net.DorronorServer;

public struct StreamInfo(System.IO.Stream stream, long contentLength)
{
    public System.IO.Stream Stream { get; } = stream;
    public long ContentLength { get; } = contentLength;
}
