/*
 * Describes what the gRPC layer asks of the host about users and the workstation: authorizing a
 * login, reading the logged-in user, lock screen, network, session, update and work-mode states,
 * and reporting user activity.
 */
using Dorronor.Bundle.Credential;
using System.Threading.Tasks;

namespace ZalvoTia.gRPC.Data {
    public interface ICredentialProxy
    {
        Task<AuthorizeResponse> Authorize(string username, string password, uint type);
        string GetLoggedInUser();
        int GetLoggedInUserType();
        bool IsLockScreen();
        void NotifyUserActivity();
        NetworkConnection.Types.State GetNetworkConnectionState();
        WorkstationSessionState GetWorkstationSessionState();
        string GetWorkstationSessionStateDetail();
        WorkstationUpdateState GetWorkstationUpdateState();
        WorkstationWorkMode GetWorkstationWorkMode();
        Task<bool> IsUpdateRunning();
    }
}
