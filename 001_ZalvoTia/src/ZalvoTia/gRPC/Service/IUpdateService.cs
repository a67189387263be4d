/*
 * Update coordination on the server: tracks client connections and accepted executions, and locks
 * or unlocks update resources per client endpoint, the lock yielding a path.
 */
using ZalvoTia.gRPC.Data;
using System.Threading.Tasks;

namespace ZalvoTia.gRPC.Service {
    public interface IUpdateService
    {
        void ClientConnected(string endpoint);
        void ClientDisconnected(string endpoint);
        void AcceptExecution(string executionId, int processId);
        Task<string> LockUpdateResourcesAsync(Data.Update update, string clientEndpoint);
        Task UnlockUpdateResourcesAsync(Data.Update update, string clientEndpoint);
    }
}
