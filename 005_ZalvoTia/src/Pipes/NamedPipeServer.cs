/*
 * Runs a named pipe server that serves one client at a time on a single pipe instance: a
 * background task waits for a connection, hands the stream to the callback given to StartAsync,
 * disconnects, and waits again until the token is cancelled. Callback failures are logged and do
 * not stop the loop. Other failures are counted per exception type; the second one of a type with
 * no served client in between ends the task, which disposes the pipe. Options supply the pipe name
 * and creation settings.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO.Pipes;
using System.Security.Principal;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace ZalvoTia.Pipes
{
    public class NamedPipeServer
    {
        public string PipeName { get; }

        private readonly IOptions<NamedPipeServerOptions> _options;
        private readonly ILogger<NamedPipeServer> _logger;
        /// <summary>
        /// Set by StartAsync and read on each connection; while it is null, clients connect and are
        /// disconnected at once.
        /// </summary>
        private Func<PipeStream, Task> _createAndConfigureService;

        public NamedPipeServer(IOptions<NamedPipeServerOptions> options, ILogger<NamedPipeServer> logger)
        {
            _options = options;
            _logger = logger;
            // Without a configured name each server gets a unique one, so clients have to be given
            // PipeName.
            PipeName = _options.Value.PipeName ?? $"DorronorPipe-{Guid.NewGuid()}";
        }

        public Task StartAsync(Func<PipeStream, Task> createAndConfigureService, CancellationToken cancellationToken)
        {
            _createAndConfigureService = createAndConfigureService;

            var retryExceptions = new Dictionary<Type, int>();
            // Created before Task.Run, so errors from the pipe constructor surface from StartAsync
            // itself rather than inside the returned task.
            NamedPipeServerStream pipeServer = CreatePipe(PipeName);
            return Task.Run(async () =>
            {
                await using (pipeServer.ConfigureAwait(false))
                {
                    while (!cancellationToken.IsCancellationRequested)
                    {
                        try
                        {
                            await pipeServer.WaitForConnectionAsync(cancellationToken).ConfigureAwait(false);
                            await ClientConnectedAsync(pipeServer).ConfigureAwait(false);
                            // A served client resets all counts, so only repeats with no success
                            // in between can stop the server.
                            retryExceptions.Clear();
                        }
                        catch (Exception ex)
                        {
                            var exceptionType = ex.GetType();
                            var retryCount = retryExceptions.GetValueOrDefault(exceptionType, 0);

                            // The first time a type is seen (count 0) the error is logged and the
                            // count becomes 1; the next one of that type hits case 1 and returns,
                            // so the default case is never reached.
                            var exitReason = retryCount switch
                            {
                                0 => $"An unhandled exception occurred. {ex}",
                                1 => $"This event has been repeated twice and the server will be terminated. {ex}",
                                _ => null
                            };
                            if (exitReason is not null)
                            {
                                _logger.LogError(exitReason);
                                if (retryCount > 0)
                                {
                                    return;
                                }
                            }
                            _logger.LogWarning($"An exception occurred. {ex.Message}");
                            retryExceptions[exceptionType] = ++retryCount;
                        }
                        finally
                        {
                            // Runs after every attempt, successful or not, so the same instance
                            // can accept the next connection.
                            pipeServer.Disconnect();
                        }
                    }
                }
            }, cancellationToken);
        }

        private async Task ClientConnectedAsync(PipeStream stream)
        {
            try
            {
                if (_createAndConfigureService != null)
                {
                    await _createAndConfigureService.Invoke(stream).ConfigureAwait(false);
                }
            }
            catch (Exception exception)
            {
                // The instance is shared: the caller's Disconnect readies it for the next client.
                _logger.LogError(exception, "Client connection error");
            }
        }

        private NamedPipeServerStream CreatePipe(string channelName)
        {
            const PipeTransmissionMode transmissionMode = PipeTransmissionMode.Message;
            return new (channelName, _options.Value.PipeDirection, _options.Value.MaxNumberOfServerInstances, transmissionMode, _options.Value.PipeOptions);
        }
    }

    public class NamedPipeServerOptions
    {
        public string PipeName { get; set; }
        public int MaxNumberOfServerInstances { get; set; } = NamedPipeServerStream.MaxAllowedServerInstances;
        public PipeDirection PipeDirection { get; set; } = PipeDirection.InOut;
        public PipeOptions PipeOptions { get; set; } = PipeOptions.Asynchronous;
    }
}
