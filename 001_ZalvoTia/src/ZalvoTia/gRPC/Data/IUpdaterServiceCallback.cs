/*
 * Receives update progress and state changes, and runs a program; GrpcUpdaterCallbackService
 * returns Execute's int to its caller as a process id.
 */
using System.Threading.Tasks;

namespace ZalvoTia.gRPC.Data {
    public interface IUpdaterServiceCallback
    {
        void SetUpdateProgress(string torrentFilePath, double progress);
        void SetUpdateState(Update update, UpdateState newState);
        Task<int> Execute(string executionId, string path, string arguments, string workingDirectory, string username, string password);
    }
}
