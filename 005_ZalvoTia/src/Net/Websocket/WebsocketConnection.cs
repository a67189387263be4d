/*
 * Keeps one websocket to Endpoint open in the background. StartAsync launches a worker that
 * connects and passes incoming text messages to MessageReceived. After any close, error or failed
 * connect, the worker waits ReconnectDelayMs and tries again until StopAsync cancels it. When
 * keep-alive is enabled, a second loop sends a JSON PING on a timer and aborts the socket if no
 * PONG arrives in time; this ends the receive loop and triggers a reconnect. One semaphore
 * serializes start and stop, another serializes every send, and the socket object is replaced
 * whenever it has closed.
 */
using System;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace ZalvoTia.Net.Websocket;

public class WebsocketConnectionOptions
{
    public const string SectionName = "WebsocketConnection";

    /// <summary>
    /// Defaults in milliseconds: wait 5 s between connection attempts, ping every 30 s, and allow
    /// 15 s for the PONG after each ping.
    /// </summary>
    public int ReconnectDelayMs { get; set; } = 5000;
    public int KeepAliveRetryInterval { get; set; } = 30000;
    public int KeepAliveOkWaitInterval { get; set; } = 15000;
}

public sealed class WebsocketConnection : IAsyncDisposable
{
    private const string KeepAliveRequest = "{\"message\":\"PING\"}";
    private const string KeepAliveResponse = "{\"message\":\"PONG\"}";

    private readonly ILogger<WebsocketConnection> _logger;
    private readonly WebsocketConnectionOptions _options;

    /// <summary>
    /// Replaced in ConnectAsync after a close or abort, so State and sends always use the current
    /// instance.
    /// </summary>
    private ClientWebSocket _websocket;

    private CancellationTokenSource _workerCts;
    /// <summary>
    /// Created for each ping by the keep-alive loop and completed by the receive loop when a PONG
    /// arrives; this field is the only link between the two loops.
    /// </summary>
    private TaskCompletionSource<bool> _keepAliveOkTcs;

    private readonly SemaphoreSlim _semaphore = new(1, 1);
    /// <summary>
    /// A ClientWebSocket allows only one send in flight, and pings, pongs and caller messages come
    /// from different tasks, so every send goes through this lock.
    /// </summary>
    private readonly SemaphoreSlim _sendLock = new(1, 1);
    private Task? _worker;
    
    private bool _isKeepAliveSupported;
    private bool _disposed;

    public event EventHandler<WebsocketMessageEventArgs>? MessageReceived;

    public WebSocketState State => _websocket.State;
    public string Endpoint { get; }

    public WebsocketConnection(ILogger<WebsocketConnection> logger, string endpoint, IOptions<WebsocketConnectionOptions> options)
    {
        _logger = logger;
        _options = options.Value;
        _websocket = CreateWebsocket();
        Endpoint = endpoint;
    }

    /// <summary>
    /// The protocol-level keep-alive of ClientWebSocket uses the same interval as the JSON ping
    /// loop.
    /// </summary>
    private ClientWebSocket CreateWebsocket()
    {
        return new ClientWebSocket
        {
            Options =
            {
                KeepAliveInterval = TimeSpan.FromMilliseconds(_options.KeepAliveRetryInterval)
            }
        };
    }

    public async Task StartAsync(bool isKeepAliveSupported, CancellationToken cancellationToken = default)
    {
        ObjectDisposedException.ThrowIf(_disposed, this);
        
        await _semaphore.WaitAsync(cancellationToken).ConfigureAwait(false);
        
        try
        {
            // If the worker is still running the call does nothing, so a new isKeepAliveSupported
            // value only takes effect after StopAsync or after the worker has ended.
            if (_worker is { IsCompleted: false })
                return;

            _isKeepAliveSupported = isKeepAliveSupported;
            _workerCts = new CancellationTokenSource();
            // The worker watches its own token, not the caller's; the caller's token only stops
            // the task from starting if it is already cancelled.
            _worker = Task.Run(() => RunAsync(_workerCts.Token), cancellationToken);
        }
        finally
        {
            _semaphore.Release();
        }
    }

    /// <summary>
    /// Cancels the worker's token and waits for the worker to finish. If the caller's token cancels
    /// that wait, the exception propagates and _workerCts is left in place.
    /// </summary>
    public async Task StopAsync(CancellationToken cancellationToken = default)
    {
        await _semaphore.WaitAsync(cancellationToken).ConfigureAwait(false);
        try
        {
            _workerCts?.Cancel();
            if (_worker is not null)
                await _worker.WaitAsync(cancellationToken).ConfigureAwait(false);

            _workerCts?.Dispose();
            _workerCts = null;
        }
        finally 
        {
            _semaphore.Release();
        }
    }

    private async Task RunAsync(CancellationToken cancellationToken)
    {
        // One 1 KB buffer is reused across messages and reconnects; longer messages arrive in
        // several reads that ReceiveLoopAsync joins together.
        var buffer = new byte[1024];

        while (!cancellationToken.IsCancellationRequested)
        {
            if (await ConnectAsync(cancellationToken).ConfigureAwait(false))
            {
                // Linked to the worker token, so either StopAsync or the end of this connection
                // stops the keep-alive loop.
                using var connectionCts = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);
                Task? keepAliveTask = null;

                if (_isKeepAliveSupported)
                    keepAliveTask = KeepAliveLoopAsync(connectionCts.Token);

                await ReceiveLoopAsync(buffer, connectionCts.Token).ConfigureAwait(false);

                // Once the receive loop has ended, this stops the keep-alive loop before the next
                // connect replaces the socket it uses.
                await connectionCts.CancelAsync().ConfigureAwait(false);

                if (keepAliveTask is not null)
                {
                    try
                    {
                        await keepAliveTask.ConfigureAwait(false);
                    }
                    catch (OperationCanceledException)
                    {
                        // Normal shutdown path when one side cancels the linked token.
                    }
                }
            }

            // Checked before the delay, so a stop during connect or receive exits at once without
            // logging a reconnect.
            if (cancellationToken.IsCancellationRequested)
                break;

            _logger.LogInformation("Reconnecting in {DelayMs} ms", _options.ReconnectDelayMs);

            try
            {
                // A cancellation during this wait ends the worker; this is how StopAsync ends it
                // between attempts.
                await Task.Delay(_options.ReconnectDelayMs, cancellationToken).ConfigureAwait(false);
            }
            catch (OperationCanceledException)
            {
                break;
            }
        }
    }

    /// <summary>
    /// Returns on a Close frame, on cancellation, or on any receive error, leaving reconnection to
    /// RunAsync. Text fragments are joined until EndOfMessage. Binary frames add nothing, so a
    /// binary-only message is empty and skipped. PING and PONG messages are consumed here and never
    /// reach MessageReceived.
    /// </summary>
    private async Task ReceiveLoopAsync(byte[] buffer, CancellationToken cancellationToken)
    {
        while (!cancellationToken.IsCancellationRequested)
        {
            try
            {
                var messageText = new StringBuilder();
                // One decoder per message keeps a character split between two reads whole.
                var decoder = Encoding.UTF8.GetDecoder();

                ValueWebSocketReceiveResult result;
                do
                {
                    result = await _websocket.ReceiveAsync(buffer.AsMemory(), cancellationToken).ConfigureAwait(false);

                    if (result.MessageType == WebSocketMessageType.Close)
                    {
                        return;
                    }

                    if (result.MessageType == WebSocketMessageType.Text)
                    {
                        var chars = new char[Encoding.UTF8.GetMaxCharCount(result.Count)];
                        messageText.Append(chars, 0, decoder.GetChars(buffer, 0, result.Count, chars, 0, result.EndOfMessage));
                    }
                }
                while (!result.EndOfMessage);

                if (messageText.Length == 0)
                {
                    continue;
                }

                var message = messageText.ToString();
                if (await TryHandleKeepAliveMessageAsync(message, cancellationToken).ConfigureAwait(false))
                {
                    continue;
                }

                _logger.LogInformation("WS RX: {Message}", message);
                // Handlers run on the worker task before the next receive, so a slow handler
                // delays both reading and PONG handling.
                MessageReceived?.Invoke(this, new WebsocketMessageEventArgs(message));
            }
            catch (OperationCanceledException)
            {
                break;
            }
            catch (Exception ex)
            {
                // An Abort from the keep-alive loop surfaces here as an exception and ends the
                // loop like any other error.
                _logger.LogInformation(ex, "Websocket was closed: {Message}", ex.Message);
                break;
            }
        }
    }

    /// <summary>
    /// Returns true once the socket is Open, and false on any failure, including 403 and
    /// cancellation; after false, RunAsync waits and calls again. A socket that has closed or is
    /// closing is disposed and replaced first, because a ClientWebSocket can only connect once.
    /// </summary>
    private async Task<bool> ConnectAsync(CancellationToken cancellationToken)
    {
        _logger.LogInformation("Connecting websocket, endpoint = {Endpoint}", Endpoint);
        
        while (_websocket.State != WebSocketState.Open)
        {
            try
            {
                if (_websocket.State is WebSocketState.Closed or WebSocketState.Aborted or WebSocketState.CloseSent or WebSocketState.CloseReceived)
                {
                    _websocket.Dispose();
                    _websocket = CreateWebsocket();
                }
                
                await _websocket.ConnectAsync(new Uri(Endpoint), cancellationToken).ConfigureAwait(false);
                _logger.LogInformation("Websocket connected successfully, endpoint = {Endpoint}", Endpoint);
            }
            catch (Exception ex)
            {
                // A 403 is recognised only by its text in the exception message. The result is
                // still false, so RunAsync retries after the delay.
                if (ex.Message.Contains("403"))
                {
                    _logger.LogWarning("Received 403 Forbidden, stop connection attempt");
                    return false;
                }

                if (cancellationToken.IsCancellationRequested)
                {
                    _logger.LogWarning("Websocket connection attempt has been canceled");
                    return false;
                }
                
                _logger.LogWarning(ex, "Websocket connection failed");
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Each tick cancels any unanswered wait, sends PING, and waits up to KeepAliveOkWaitInterval
    /// for TryHandleKeepAliveMessageAsync to complete the new TaskCompletionSource. With the
    /// defaults, a ping goes out at 30 s and the socket is aborted if no PONG has arrived by 45 s.
    /// The loop also returns if the socket is no longer Open when a tick fires.
    /// </summary>
    private async Task KeepAliveLoopAsync(CancellationToken cancellationToken)
    {
        using var periodicTimer = new PeriodicTimer(TimeSpan.FromMilliseconds(_options.KeepAliveRetryInterval));

        try
        {
            while (await periodicTimer.WaitForNextTickAsync(cancellationToken).ConfigureAwait(false))
            {
                if (_websocket.State != WebSocketState.Open)
                {
                    _logger.LogWarning("Unable to send ping packet, because websocket is in state {State}", _websocket.State);
                    return;
                }

                _keepAliveOkTcs?.TrySetCanceled();
                // RunContinuationsAsynchronously keeps this loop's continuation from running
                // inline on the receive loop when it sets the result.
                _keepAliveOkTcs = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);

                await SendInternalAsync(Encoding.UTF8.GetBytes(KeepAliveRequest), cancellationToken).ConfigureAwait(false);

                using var timeoutCts = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);
                timeoutCts.CancelAfter(_options.KeepAliveOkWaitInterval);

                try
                {
                    // The catch filter below separates the ping timeout from shutdown. Only the
                    // timeout is handled there; a cancelled outer token falls through to the outer
                    // catch.
                    await _keepAliveOkTcs.Task.WaitAsync(timeoutCts.Token).ConfigureAwait(false);
                }
                catch (OperationCanceledException) when (!cancellationToken.IsCancellationRequested)
                {
                    _logger.LogWarning(
                        "No keep-alive response was received within {TimeoutMs} ms",
                        _options.KeepAliveOkWaitInterval);

                    // Aborting makes the pending ReceiveAsync fail, which ends this connection and
                    // starts a reconnect.
                    _websocket.Abort();
                    return;
                }
            }
        }
        catch (OperationCanceledException)
        {
            // Normal shutdown path.
        }
        catch (Exception ex)
        {
            _logger.LogWarning("WS ping failed: {Message}", ex.Message);
        }
        finally
        {
            // Releases anything still waiting on the last ping when the loop ends.
            _keepAliveOkTcs?.TrySetCanceled();
        }
    }

    /// <summary>
    /// Matches whole messages, ignoring only case, so a PING with extra whitespace or fields is
    /// passed on as a normal message. Returns true when the message was a keep-alive and must not
    /// reach MessageReceived. A server PING is answered with PONG only while the socket is open.
    /// </summary>
    private async Task<bool> TryHandleKeepAliveMessageAsync(string message, CancellationToken cancellationToken)
    {
        if (message.Equals(KeepAliveRequest, StringComparison.OrdinalIgnoreCase))
        {
            if (_websocket.State != WebSocketState.Open)
            {
                _logger.LogWarning(
                    "Unable to send pong packet, because websocket is in state {State}",
                    _websocket.State);

                return true;
            }

            await SendInternalAsync(
                    Encoding.UTF8.GetBytes(KeepAliveResponse),
                    cancellationToken)
                .ConfigureAwait(false);

            return true;
        }

        if (message.Equals(KeepAliveResponse, StringComparison.OrdinalIgnoreCase))
        {
            _keepAliveOkTcs?.TrySetResult(true);
            return true;
        }

        return false;
    }

    /// <summary>
    /// A message sent while the socket is not Open, for example during the reconnect delay, is
    /// logged and dropped without an exception.
    /// </summary>
    public async Task SendAsync(string json, CancellationToken cancellationToken = default)
    {
        _logger.LogInformation("WS TX: {Message}", json);

        if (_websocket.State != WebSocketState.Open)
        {
            _logger.LogWarning("Unable to send packet, because websocket is in state {State}", _websocket.State);
            return;
        }

        await SendInternalAsync(Encoding.UTF8.GetBytes(json), cancellationToken).ConfigureAwait(false);
    }

    private async Task SendInternalAsync(byte[] data, CancellationToken cancellationToken)
    {
        await _sendLock.WaitAsync(cancellationToken).ConfigureAwait(false);
        try
        {
            await _websocket.SendAsync(new ArraySegment<byte>(data), WebSocketMessageType.Text, true, cancellationToken).ConfigureAwait(false);
        }
        finally
        {
            _sendLock.Release();
        }
    }
    
    /// <summary>
    /// A second call returns at once. Errors from StopAsync are logged rather than thrown, so the
    /// socket and both semaphores are still disposed.
    /// </summary>
    public async ValueTask DisposeAsync()
    {
        if (_disposed) return;
        _disposed = true;

        try
        {
            await StopAsync().ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "Error during websocket disposal");
        }

        _websocket.Dispose();
        _semaphore.Dispose();
        _sendLock.Dispose();
    }
}
