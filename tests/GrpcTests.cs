/*
 * Hosts each gRPC service in a local app built by GrpcHost.StartAsync, with the handler interface
 * it calls into registered as a singleton test double. Each test calls the service through the
 * generated client and checks that requests map onto handler calls and that handler results map
 * back into replies. The doubles record what reaches them in Calls, Message or Payload, or return
 * fixed values that the assertions look for. Two tests also fetch the registered service instance
 * from app.Services to push a message into an open server stream.
 */
using Dorronor.Bundle.AppNotify;
using Dorronor.Bundle.Credential;
using Dorronor.Bundle.Updater;
using Grpc.Core;
using Grpc.Net.Client;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using ZalvoTia.gRPC;
using ZalvoTia.gRPC.Data;
using ZalvoTia.gRPC.Service;
using ZalvoTia.Net.Discovery.Model;
using Xunit;

namespace MideRel.Tests;

public class GrpcTests
{
    /// <summary>
    /// Opens a new channel on the app's first bound URL; tests that need two clients call this
    /// twice.
    /// </summary>
    private static GrpcChannel Channel(WebApplication app) => GrpcChannel.ForAddress(app.Urls.First());

    [Fact]
    public async Task CredentialServiceAuthorizesAndStreamsState()
    {
        var proxy = new CredentialProxy();
        // The service itself is registered as a singleton, so the instance fetched from
        // app.Services later is the one serving the stream. The first lambda configures services
        // and the second maps endpoints.
        await using var app = await GrpcHost.StartAsync(
            s => s.AddSingleton<ICredentialProxy>(proxy).AddSingleton<GrpcCredentialService>(),
            a => a.MapGrpcService<GrpcCredentialService>());
        var client = new CredentialProviderService.CredentialProviderServiceClient(Channel(app));

        var reply = await client.AuthorizeAsync(new AuthorizeRequest { Username = "user", Password = "pw", Type = 2 });
        // Code 7 and the message come from the proxy itself: "user/pw/2" joins the three request
        // fields, so the round trip shows each field reached Authorize.
        Assert.Equal((7, "user/pw/2"), (reply.Code, reply.Message));
        Assert.True((await client.IsUpdateRunningAsync(new EmptyRequest())).IsUpdateRunning);
        Assert.Equal("player", (await client.GetLoggedInUserAsync(new EmptyRequest())).Username);

        using var call = client.ReceiveState(new StateRequest());
        // The first message arrives on subscription and carries the proxy's current state, here
        // Maintenance work mode.
        Assert.True(await call.ResponseStream.MoveNext(default));
        Assert.Equal(WorkstationWorkMode.Maintenance, call.ResponseStream.Current.WorkstationWorkMode);
        // The proxy reports Disconnected, yet the next message carries Connected. The pushed
        // network state therefore comes from this call's argument, while session state is still
        // read from the proxy as NotAuthorized.
        await app.Services.GetRequiredService<GrpcCredentialService>().NotifyNetworkConnectionState(NetworkConnection.Types.State.Connected);
        Assert.True(await call.ResponseStream.MoveNext(default));
        Assert.Equal(NetworkConnection.Types.State.Connected, call.ResponseStream.Current.NetworkConnectionState);
        Assert.Equal(WorkstationSessionState.NotAuthorized, call.ResponseStream.Current.WorkstationSessionState);
    }

    [Fact]
    public async Task NotifyServiceStoresParametersAndShowsText()
    {
        var handler = new NotifyHandler();
        await using var app = await GrpcHost.StartAsync(s => s.AddSingleton<INotifyService>(handler), a => a.MapGrpcService<GrpcNotifyService>());
        var client = new NotifyService.NotifyServiceClient(Channel(app));

        // NotifyHandler keeps the settings object it receives, so reading the values back checks
        // both directions of the mapping between NotificationParameters and NotificationSettings.
        await client.SetNotificationParametersAsync(new NotificationParameters { Volume = 40, SoundFilename = "ding.wav", SoundTimeout = 3 });
        var parameters = await client.GetNotificationParametersAsync(new GetNotificationParametersRequest());
        Assert.Equal((40, "ding.wav", 3), (parameters.Volume, parameters.SoundFilename, parameters.SoundTimeout));
        await client.ShowTextNotificationAsync(new TextNotificationRequest { Message = "Break time" });
        Assert.Equal("Break time", handler.Message);
    }

    [Fact]
    public async Task UpdaterServicesReachTheirHandlers()
    {
        var updates = new UpdateHandler();
        await using var app = await GrpcHost.StartAsync(
            s => s.AddSingleton<IUpdateService>(updates).AddSingleton<IUpdaterServiceCallback>(updates),
            a => { a.MapGrpcService<GrpcUpdaterService>(); a.MapGrpcService<GrpcUpdaterCallbackService>(); });
        var client = new UpdaterService.UpdaterServiceClient(Channel(app));
        // UpdateState travels as an int while the handler logs the enum name, so "Downloading" in
        // Calls shows the number was mapped back to the enum.
        var request = new UpdateRequest { TorrentFilePath = "game.torrent", SavePath = "D:\\games", UpdateState = (int)UpdateState.Downloading };

        // The reply path is the handler's return value: "locked:" plus SavePath.
        Assert.Equal("locked:D:\\games", (await client.LockUpdateResourcesAsync(request)).Path);
        await client.UnlockUpdateResourcesAsync(request);
        Assert.Equal(["lock game.torrent Downloading", "unlock game.torrent"], updates.Calls);

        var callback = new UpdaterServiceCallback.UpdaterServiceCallbackClient(Channel(app));
        var run = await callback.RunApplicationAsync(new RunApplicationRequest { ExecutionId = "e1", Path = "setup.exe" });
        // RunApplication reaches Execute, whose fixed 4242 comes back as ProcessId.
        Assert.Equal(4242, run.ProcessId);
        // The request is reused with a new state; the service is expected to pass it on as the
        // newState argument of SetUpdateState, recorded after the lock and unlock entries.
        request.UpdateState = (int)UpdateState.Installed;
        await callback.SetUpdateStateAsync(request);
        Assert.Equal("state game.torrent Installed", updates.Calls.Last());
    }

    [Fact]
    public async Task InstallWorkerAndJobReportReachTheirHandlers()
    {
        var worker = new Worker();
        await using var app = await GrpcHost.StartAsync(
            s => s.AddSingleton<IInstallServiceWorker>(worker).AddSingleton<IJobReportSender>(worker),
            a => { a.MapGrpcService<GrpcInstallServiceWorker>(); a.MapGrpcService<GrpcJobReportService>(); });

        var install = new Dorronor.Content.InstallServiceWorker.InstallServiceWorkerClient(Channel(app));
        await install.DownloadTorrentAsync(new Dorronor.Content.DownloadTorrentRequest
            { JobId = "j1", MagnetUri = "magnet:?xt=1", DestinationPath = "D:\\x", DownloadSpeedLimit = 5, UploadSpeedLimit = 6 });
        // Single fails unless exactly one handler call was made, and the string shows that every
        // request field reached DownloadTorrent in order.
        Assert.Equal("torrent j1 magnet:?xt=1 D:\\x 5 6", worker.Calls.Single());

        var report = new Dorronor.Common.JobReportService.JobReportServiceClient(Channel(app));
        await report.ReportJobResultAsync(new Dorronor.Common.JobResult
        {
            JobId = "j1", Result = -1, Details = "failed",
            Payload = Google.Protobuf.WellKnownTypes.Any.Pack(new Dorronor.Common.ErrorDescription { ErrorId = "E42", Message = "disk full" }),
        });
        // The payload was packed as a protobuf Any. The service is expected to unpack it into the
        // utilities ErrorDescription, a different type from the protobuf message, before calling
        // ReportJobResult.
        var error = Assert.IsType<ZalvoTia.Utilities.ErrorDescription>(worker.Payload);
        Assert.Equal(("E42", "disk full"), (error.ErrorId, error.Message));
    }

    [Fact]
    public async Task TorrentManagerStreamReceivesPushedInfo()
    {
        await using var app = await GrpcHost.StartAsync(s => s.AddSingleton<GrpcTorrentManager>(), a => a.MapGrpcService<GrpcTorrentManager>());
        var client = new Dorronor.Boot.TorrentManagerService.TorrentManagerServiceClient(Channel(app));
        using var call = client.GetTorrentInfo(new Dorronor.Boot.GetTorrentInfoRequest());
        // MoveNext is started before the push and awaited after it; awaiting it first would block,
        // since the only message is sent by the call below.
        var next = call.ResponseStream.MoveNext(default);
        app.Services.GetRequiredService<GrpcTorrentManager>().NotifyClientAboutTorrentState(new Dorronor.Boot.TorrentInfo { InfoHash = "abc", Progress = 0.5 });
        Assert.True(await next);
        Assert.Equal("abc", call.ResponseStream.Current.InfoHash);
    }

    [Fact]
    public async Task AdvertisementEndpointReachesTheHost()
    {
        var handler = new NotifyHandler();
        await using var app = await GrpcHost.StartAsync(s => s.AddSingleton<INotifyService>(handler), a => a.MapGrpcService<GrpcNotifyService>());
        // The port is read from the app's bound URL, and the last argument is the host the
        // endpoint targets. CreateEndpoint is expected to build a client whose calls reach this
        // app.
        var advertisement = new Advertisement("NotifyService", new Uri(app.Urls.First()).Port, "http", "127.0.0.1");
        var endpoint = advertisement.CreateEndpoint<NotifyService.NotifyServiceClient>();
        await endpoint.Target.ShowTextNotificationAsync(new TextNotificationRequest { Message = "found" });
        Assert.Equal("found", handler.Message);
    }

    /// <summary>
    /// Returns fixed values. Authorize echoes its inputs so the test can see them, and
    /// GetNetworkConnectionState reports Disconnected so that a pushed Connected can be told apart.
    /// </summary>
    private sealed class CredentialProxy : ICredentialProxy
    {
        public Task<AuthorizeResponse> Authorize(string username, string password, uint type) =>
            Task.FromResult(new AuthorizeResponse { Code = 7, Message = $"{username}/{password}/{type}" });
        public string GetLoggedInUser() => "player";
        public int GetLoggedInUserType() => 1;
        public bool IsLockScreen() => false;
        public void NotifyUserActivity() { }
        public NetworkConnection.Types.State GetNetworkConnectionState() => NetworkConnection.Types.State.Disconnected;
        public WorkstationSessionState GetWorkstationSessionState() => WorkstationSessionState.NotAuthorized;
        public string GetWorkstationSessionStateDetail() => "";
        public WorkstationUpdateState GetWorkstationUpdateState() => WorkstationUpdateState.None;
        public WorkstationWorkMode GetWorkstationWorkMode() => WorkstationWorkMode.Maintenance;
        public Task<bool> IsUpdateRunning() => Task.FromResult(true);
    }

    private sealed class NotifyHandler : INotifyService
    {
        /// <summary>
        /// Starts with default settings and replaces them with whatever the service passes in;
        /// OnSettingsRequested returns the stored object.
        /// </summary>
        private NotificationSettings _settings = new();
        public string Message { get; private set; }
        public NotificationSettings OnSettingsRequested() => _settings;
        public void OnSettingsReceived(NotificationSettings s) => _settings = s;
        public void OnNotificationMessage(string message) => Message = message;
    }

    /// <summary>
    /// Records lock, unlock and state changes as strings in call order. Execute always returns
    /// 4242, and the other methods do nothing.
    /// </summary>
    private sealed class UpdateHandler : IUpdateService, IUpdaterServiceCallback
    {
        public List<string> Calls { get; } = [];
        public void ClientConnected(string endpoint) { }
        public void ClientDisconnected(string endpoint) { }
        public void AcceptExecution(string executionId, int processId) { }
        public Task<string> LockUpdateResourcesAsync(Update update, string clientEndpoint)
        {
            Calls.Add($"lock {update.TorrentFilePath} {update.State}");
            return Task.FromResult("locked:" + update.SavePath);
        }
        public Task UnlockUpdateResourcesAsync(Update update, string clientEndpoint)
        {
            Calls.Add($"unlock {update.TorrentFilePath}");
            return Task.CompletedTask;
        }
        public void SetUpdateProgress(string torrentFilePath, double progress) { }
        public void SetUpdateState(Update update, UpdateState newState) => Calls.Add($"state {update.TorrentFilePath} {newState}");
        public Task<int> Execute(string executionId, string path, string arguments, string workingDirectory, string username, string password) =>
            Task.FromResult(4242);
    }

    /// <summary>
    /// Records DownloadTorrent calls and keeps the last ReportJobResult payload; the other methods
    /// do nothing.
    /// </summary>
    private sealed class Worker : IInstallServiceWorker, IJobReportSender
    {
        public List<string> Calls { get; } = [];
        public object Payload { get; private set; }
        public void DownloadFile(string jobId, string from, string to) { }
        public void DownloadTorrent(string jobId, string magnetUri, string destination, int downloadSpeedLimit, int uploadSpeedLimit) =>
            Calls.Add($"torrent {jobId} {magnetUri} {destination} {downloadSpeedLimit} {uploadSpeedLimit}");
        public void ExecuteCommand(string jobId, string applicationPath, string parameters, string workingDirectory, string username, string password) { }
        public void GenerateTorrent(string jobId, string sourcePath) { }
        public void SetTorrentLimits(string jobId, int downloadSpeedLimit, int uploadSpeedLimit) { }
        public void StartTorrentSeeding(string jobId, string magnetUri, bool fastResume, int idleTimeout) { }
        public void StopTorrentSeeding(string jobId, string magnetUri) { }
        public void CancelJob(string jobId) { }
        public void ReportJobAccepted(string jobId) { }
        public void ReportJobProgress(string jobId, int progress, int speed, int totalSizeMb, int eta, string operationType, string details) { }
        public void ReportJobResult(string jobId, int result, string details, object payload = null) => Payload = payload;
    }
}
