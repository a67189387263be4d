namespace ZalvoTia.Utilities.Extensions;

public static class HttpClientExtensions
{
    /// <summary>
    /// 81920 matches Stream.CopyToAsync's default buffer size and stays below the large object heap
    /// threshold.
    /// </summary>
    private const int BufferSize = 81920;

    /// <summary>
    /// Progress reports fractions of Content-Length, e.g. 40960 of 81920 bytes reports 0.5.
    /// </summary>
    public static async Task DownloadAsync(this HttpClient client, string requestUri, Stream destination,
        IProgress<float>? progress = null, CancellationToken cancellationToken = default)
    {
        // Get the http headers first to examine the content length
        using var response = await client.GetAsync(requestUri, HttpCompletionOption.ResponseHeadersRead, cancellationToken);
        // An error status throws here, so no error body reaches destination.
        response.EnsureSuccessStatusCode();

        // Null when the server sends no length, such as for chunked responses.
        var contentLength = response.Content.Headers.ContentLength;

        using var download = await response.Content.ReadAsStreamAsync(cancellationToken);

        // Ignore progress reporting when no progress reporter was 
        // passed or when the content length is unknown
        if (progress == null || !contentLength.HasValue)
        {
            await download.CopyToAsync(destination, cancellationToken);
            return;
        }

        // Convert absolute progress (bytes downloaded) into relative progress (0% - 100%)
        var relativeProgress = new Progress<long>(totalBytes => progress.Report(totalBytes / (float)contentLength.Value));

        // Use extension method to report progress while downloading
        await download.CopyToAsync(destination, BufferSize, relativeProgress, cancellationToken);
        // Progress<T> posts reports asynchronously, so completion is reported explicitly to end at
        // 1, also for an empty body.
        progress.Report(1);
    }
    
    /// <summary>
    /// Progress comes from polling fileStream.Position while the body is sent; reading Length
    /// requires a seekable stream.
    /// </summary>
    public static async Task<HttpResponseMessage> UploadAsync(this HttpClient client,
        HttpRequestMessage requestMessage, Stream fileStream, IProgress<float>? progress = null,
        CancellationToken cancellationToken = default)
    {
        // A separate source, so the tracker stops when the send finishes and not only when the
        // caller cancels.
        using var progressCts = new CancellationTokenSource();
        using var registration = cancellationToken.Register(() => { progressCts.Cancel(); });
    
        var len = fileStream.Length;
        // Example: position 25 of 100 bytes reports 0.25.
        var byteProgress = new Progress<long>(bytes => progress?.Report(bytes / (float)len));
        
        // Not awaited; the tracker ends on cancellation or when Position can no longer be read.
        _ = Task.Run(() => TrackStreamPosition(fileStream, byteProgress, progressCts.Token), cancellationToken);
    
        try
        {
            return await client.SendAsync(requestMessage, cancellationToken);
        }
        finally
        {
            // Stops the polling loop once the response has arrived or the send has failed.
            progressCts.Cancel();
        }
    }
    
    /// <summary>
    /// Periodically report the position of the streamToTrack
    /// </summary>
    private static void TrackStreamPosition(Stream streamToTrack, IProgress<long> byteProgress, CancellationToken cancellationToken)
    {
        // Starting at -1 ensures the first position, even 0, is reported.
        var lastPos = -1L;
    
        // Loops with no pause between reads of Position.
        while (!cancellationToken.IsCancellationRequested)
        {
            long pos;
    
            try
            {
                pos = streamToTrack.Position;
            }
            catch (Exception e) when (e is ObjectDisposedException or NotSupportedException)
            {
                // The stream was disposed or cannot report a position; stop tracking.
                break;
            }
    
            if (pos != lastPos) // Only send update if there was a change
            {
                byteProgress.Report(pos);
            }
    
            lastPos = pos;
        }
    }
}
