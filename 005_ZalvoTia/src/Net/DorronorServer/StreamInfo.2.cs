using System.IO;

namespace ZalvoTia.Net.DorronorServer
{
    /// <summary>
    /// Pairs a stream with its expected length so callers can track progress or preallocate without
    /// reading the stream.
    /// </summary>
    public struct StreamInfo
    {
        public StreamInfo(Stream stream, long contentLength)
        {
            Stream = stream;
            ContentLength = contentLength;
        }

        public Stream Stream { get; }

        public long ContentLength { get; }
    }
}
