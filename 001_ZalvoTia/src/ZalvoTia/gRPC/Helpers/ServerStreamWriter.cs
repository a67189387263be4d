/*
 * Sends one message to every registered gRPC server stream. A single SemaphoreSlim guards the
 * list, so Add and Remove wait while a broadcast runs and the list never changes mid-loop. Streams
 * are written one at a time in registration order; a failing stream is logged and skipped, not
 * removed.
 */
using Grpc.Core;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace ZalvoTia.gRPC.Helpers {
    public class ServerStreamWriter<T> {
        private readonly ILogger<ServerStreamWriter<T>> _logger;
        /// <summary>
        /// A count of one makes this a mutex over _streamList for both sync and async callers.
        /// </summary>
        private readonly SemaphoreSlim _writeSemaphore = new SemaphoreSlim(1, 1);
        private readonly List<IServerStreamWriter<T>> _streamList = new List<IServerStreamWriter<T>>();

        public ServerStreamWriter(ILogger<ServerStreamWriter<T>> logger) {
            _logger = logger;
        }

        public void Add(IServerStreamWriter<T> stream) {
            // Blocks the calling thread; during a WriteAsync it waits until every stream has been
            // written.
            _writeSemaphore.Wait();
            _streamList.Add(stream);
            _writeSemaphore.Release();
        }

        public void Remove(IServerStreamWriter<T> stream) {
            _writeSemaphore.Wait();
            _streamList.Remove(stream);
            _writeSemaphore.Release();
        }
        
        public async Task WriteAsync(T message) {
            await _writeSemaphore.WaitAsync();
            try {
                foreach(IServerStreamWriter<T> stream in _streamList)  
                {
                    try
                    {
                        await stream.WriteAsync(message).ConfigureAwait(false);
                    }
                    catch (Exception e)
                    {
                        _logger.LogWarning(e, "Stream {Type} write failed: {Message}", typeof(T).Name, e.Message);
                    }
                }
            }
            finally {
                // Released in finally so the list is freed for Add and Remove even if the loop
                // throws.
                _writeSemaphore.Release();
            }
        }
    }
}
