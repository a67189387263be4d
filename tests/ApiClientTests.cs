/*
 * Exercises the networking clients end to end against live local endpoints: the server API client
 * over HTTP at the endpoint of a per-test `_standIn` object, the workstation-boot, portal and
 * update clients, a websocket connection against an in-process ASP.NET Core app, multicast service
 * discovery, and the download and directory-copy helpers. Most tests build a fresh client through
 * Dorronor, which points it at `_standIn.Endpoint`. They then chain calls whose results feed the
 * next, so each test depends on the server keeping state between its own requests. Custom message
 * handlers replace the network where a test checks what is or is not sent.
 */
using System.Net;
using System.Net.Sockets;
using System.Text;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;
using Microsoft.Extensions.Options;
using ZalvoTia.Net;
using ZalvoTia.Net.Discovery;
using ZalvoTia.Net.Discovery.Model;
using ZalvoTia.Net.DorronorServer;
using ZalvoTia.Net.Exceptions;
using ZalvoTia.Net.Websocket;
using ZalvoTia.Net.WorkstationBootServer;
using ZalvoTia.Utilities;
using ZalvoTia.Utilities.Extensions;
using Xunit;
using DorronorClient = ZalvoTia.Net.DorronorServer.ApiClient;
using WorkstationBootClient = ZalvoTia.Net.WorkstationBootServer.ApiClient;

namespace MideRel.Tests;

public class ApiClientTests : IAsyncLifetime
{
    /// <summary>
    /// xUnit creates a new class instance for each test, so every test gets its own instance here,
    /// and DisposeAsync tears it down when that test ends; state created by one test is not seen by
    /// another.
    /// </summary>
    private readonly StandIn _standIn = new();

    public Task InitializeAsync() => Task.CompletedTask;

    public async Task DisposeAsync() => await _standIn.DisposeAsync();

    /// <summary>
    /// Builds a new client on each call. A null handler means a default HttpClientHandler; a given
    /// handler sits under the HttpClient so a test can count or fake requests.
    /// </summary>
    private DorronorClient Dorronor(HttpMessageHandler handler = null) =>
        new(Logs.For<DorronorClient>(), new HttpClient(handler ?? new HttpClientHandler())) { Endpoint = _standIn.Endpoint };

    [Fact]
    public async Task LoginGivesATokenThatLaterCallsCarry()
    {
        using var client = Dorronor();
        // GetTokenAsync returns the token, and the test assigns it to Token itself before
        // TokenState is read and before the calls below, which are expected to carry it.
        client.Token = await client.GetTokenAsync("admin", "secret");
        Assert.Equal(TokenState.Valid, client.TokenState);

        var office = await client.GetMyOfficeAsync();
        Assert.Equal(5, office.Id);
        Assert.Equal(ConnectorWorkMode.DorronorRustDesk, office.ConnectorWorkMode);
        Assert.Equal(new Version(2, 4, 1), await client.GetVersionAsync());
        Assert.Equal("EUR", (await client.GetOrganizationInfoAsync()).Currency);
    }

    [Fact]
    public async Task UploadedRestrictionFileIsServedBackAndBound()
    {
        using var client = Dorronor();
        client.ApiKey = "office-key-5";
        // The u8 literal gives the UTF-8 bytes of the content. The Id the server assigns is what
        // every later call in this test addresses, so the steps must run in this order.
        var created = await client.CreateRestrictFileAsync("block.txt", new MemoryStream("deny *"u8.ToArray()));
        Assert.Equal("block.txt", created.Name);
        Assert.Equal("deny *", await client.GetRestrictFileContentAsync(created.Id));

        await client.UpdateRestrictFileContentAsync(created.Id, "block.txt", new MemoryStream("allow *"u8.ToArray()));
        Assert.Equal("allow *", await client.GetRestrictFileContentAsync(created.Id));

        // Binding the file to office 5 is expected to show up in two places: as that office's
        // RestrictionId in the organization structure, and as the single entry of the workstation
        // restriction list.
        await client.BindRestrictFileAsync(created.Id, new RestrictionBinding { Offices = [5] });
        var organization = await client.GetOrganizationStructureAsync();
        Assert.Equal(created.Id, organization.Offices.Single(o => o.Id == 5).RestrictionId);
        Assert.Equal(created.Id, Assert.Single(await client.GetAllWorkstationRestrictionFilesAsync()).Id);

        // Only checked for not throwing; the error is passed as a raw JSON string.
        await client.ReportWorkstationError("{\"error\":\"disk full\"}");
        await client.DeleteRestrictFileAsync(created.Id);
        Assert.Empty(await client.GetRestrictFilesAsync());
    }

    [Fact]
    public async Task WithoutTokenOrKeyNoRequestIsSent()
    {
        // CountingHandler forwards to a real handler and counts each request, so a count of 0
        // after the exception shows that the missing-credentials check runs before anything is
        // sent.
        var handler = new CountingHandler();
        using var client = Dorronor(handler);
        await Assert.ThrowsAsync<InvalidTokenException>(() => client.GetMyOfficeAsync());
        Assert.Equal(0, handler.Requests);
    }

    [Fact]
    public async Task RejectedCredentialsRaiseTheTypedExceptions()
    {
        using var client = Dorronor();
        client.ApiKey = "wrong-key";
        // A key the server rejects maps to NoPermissionException, and the message is expected to
        // include the server's detail text.
        var denied = await Assert.ThrowsAsync<NoPermissionException>(() => client.GetRegFilesAsync());
        Assert.Contains("Invalid API key.", denied.Message);

        // With a rejected token the same call raises InvalidTokenException instead, and the client
        // then reports TokenState.Invalid.
        client.Token = "stale-token";
        await Assert.ThrowsAsync<InvalidTokenException>(() => client.GetRegFilesAsync());
        Assert.Equal(TokenState.Invalid, client.TokenState);

        // A wrong password is a plain failed request rather than a credential error, so the
        // exception carries the HTTP status, here 400.
        var failed = await Assert.ThrowsAsync<FailedRequestException>(() => client.GetTokenAsync("admin", "wrong"));
        Assert.Equal(HttpStatusCode.BadRequest, failed.StatusCode);
    }

    [Fact]
    public async Task NonJsonForbiddenBodyIsAPermissionError()
    {
        // FixedHandler answers 403 with an HTML body, so the test passes only if a forbidden
        // status maps to NoPermissionException without the body being read as JSON.
        using var client = Dorronor(new FixedHandler(HttpStatusCode.Forbidden, "<html>denied</html>"));
        client.ApiKey = "k";
        await Assert.ThrowsAsync<NoPermissionException>(() => client.GetRegFilesAsync());
    }

    [Fact]
    public async Task WorkstationBootClientReadsOfficeAndSettingsForItsKey()
    {
        // Options.Create wraps this one options object, so changing ApiKey on options.Value below
        // reaches the client.
        var options = Options.Create(new WorkstationBootApiClientOptions { Endpoint = _standIn.Endpoint, ApiKey = "office-key-5" });
        using var client = new WorkstationBootClient(Logs.For<WorkstationBootClient>(), options);
        var office = await client.RequestOfficeInfoAsync();
        Assert.Equal((5, "Main"), (office.OfficeId, office.OfficeName));
        var settings = await client.GetSettingsAsync();
        Assert.Equal("office-key-5", settings.OfficeApiKey);
        Assert.Equal(3, settings.MaxSnapshotsNumber);

        // The client is expected to read the key from the same options instance on each request,
        // so the changed key is rejected without building a new client.
        options.Value.ApiKey = "wrong-key";
        await Assert.ThrowsAsync<NoPermissionException>(() => client.RequestOfficeInfoAsync());
    }

    [Fact]
    public async Task PortalAndUpdateServerAnswerForTheirKeys()
    {
        using var portal = new ZalvoTia.Net.PortalServer.ApiClient(_standIn.Endpoint);
        // The portal client takes the endpoint in its constructor, while the update client takes
        // it through Endpoint; each call passes the key the server is set up for.
        var setup = await portal.GetSetupInfoAsync("setup-key-1");
        Assert.Equal(("Main", "5", "3"), (setup.OfficeName, setup.OfficeId, setup.Bundle.HashMD5));

        using var updates = new ZalvoTia.Net.UpdateServer.ApiClient("update-key") { Endpoint = _standIn.Endpoint };
        Assert.Equal(241, Assert.Single(await updates.RequestReleasesAsync()).BuildNumber);
        Assert.Equal(["stable", "beta"], (await updates.RequestBranchesAsync("shell")).Select(b => b.Name));
    }

    [Fact]
    public async Task DownloadFileReplacesALongerOldFile()
    {
        using var client = Dorronor();
        client.ApiKey = "office-key-5";
        var file = await client.CreateRestrictFileAsync("a.txt", new MemoryStream("new"u8.ToArray()));
        var path = Path.GetTempFileName();
        // The old text is 25 characters against 3 new ones. If the download wrote over the file
        // without truncating it, the file would read "new" followed by "uch longer old content",
        // so the equality shows the old bytes are gone.
        File.WriteAllText(path, "a much longer old content");
        await client.DownloadFileAsync(file.Url, path, CancellationToken.None);
        Assert.Equal("new", File.ReadAllText(path));
        File.Delete(path);
    }

    [Fact]
    public async Task WebsocketKeepsAliveAndCarriesMessagesBothWays()
    {
        var pings = 0;
        var fromClient = new TaskCompletionSource<string>();
        var builder = WebApplication.CreateSlimBuilder();
        // Port 0 lets the OS pick a free port; after StartAsync, server.Urls reports the bound
        // address, which the client URL is built from.
        builder.WebHost.UseUrls("http://127.0.0.1:0");
        await using var server = builder.Build();
        server.UseWebSockets();
        server.Map("/ws", async (HttpContext context) =>
        {
            using var socket = await context.WebSockets.AcceptWebSocketAsync();
            // Sent before the text message. Because received keeps only the first message raised,
            // the later assertion on the hello text holds only if the client handles this PING
            // itself instead of raising it through MessageReceived.
            await socket.SendAsync("{\"message\":\"PING\"}"u8.ToArray(), System.Net.WebSockets.WebSocketMessageType.Text, true, default);
            // 1023 bytes, then a two-byte character that the client's 1 KB reads split.
            await socket.SendAsync(Encoding.UTF8.GetBytes("hello client" + new string('.', 1011) + "é"), System.Net.WebSockets.WebSocketMessageType.Text, true, default);
            var buffer = new byte[1024];
            while (socket.State == System.Net.WebSockets.WebSocketState.Open)
            {
                // The 1024-byte buffer fits the short client messages. A close frame gives a Close
                // result, which neither branch takes, and the state then leaves Open, so the loop
                // ends.
                var result = await socket.ReceiveAsync(buffer, default);
                var text = Encoding.UTF8.GetString(buffer, 0, result.Count);
                // Client keep-alives are counted and answered with PONG; any other text that is
                // not a PONG is taken as the client's payload and completes fromClient once.
                if (text == "{\"message\":\"PING\"}")
                {
                    pings++;
                    await socket.SendAsync("{\"message\":\"PONG\"}"u8.ToArray(), System.Net.WebSockets.WebSocketMessageType.Text, true, default);
                }
                else if (result.MessageType == System.Net.WebSockets.WebSocketMessageType.Text && text != "{\"message\":\"PONG\"}")
                {
                    fromClient.TrySetResult(text);
                }
            }
        });
        await server.StartAsync();

        // These are the client's keep-alive timings. With the 1500 ms wait below, pings >= 2 holds
        // only if the client probes more than once in that span.
        var options = Options.Create(new WebsocketConnectionOptions { KeepAliveRetryInterval = 200, KeepAliveOkWaitInterval = 1000 });
        await using var connection = new WebsocketConnection(NullLogger<WebsocketConnection>.Instance,
            server.Urls.First().Replace("http", "ws") + "/ws", options);
        var received = new TaskCompletionSource<string>();
        connection.MessageReceived += (_, e) => received.TrySetResult(e.Message);
        await connection.StartAsync(true);

        // "hello client" is 12 characters; with 1011 dots that makes 1023 bytes, and é adds two
        // more. A 1024-byte read therefore ends after é's first byte, so the string matches only
        // if the client joins the pieces before decoding UTF-8.
        Assert.Equal("hello client" + new string('.', 1011) + "é", await received.Task.WaitAsync(TimeSpan.FromSeconds(10)));
        await connection.SendAsync("hello server");
        Assert.Equal("hello server", await fromClient.Task.WaitAsync(TimeSpan.FromSeconds(10)));
        // Waits past the keep-alive wait interval; the state check afterwards shows the connection
        // is still Open after the PONG replies.
        await Task.Delay(1500);
        Assert.True(pings >= 2, $"pings: {pings}");
        Assert.Equal(System.Net.WebSockets.WebSocketState.Open, connection.State);
        await connection.StopAsync();
    }

    [Fact]
    public async Task DiscoveryFindsAnAdvertisedService()
    {
        // The group port comes from FreeUdpPort, so it is one the OS found free a moment before.
        var group = new IPEndPoint(IPAddress.Parse("239.0.0.151"), FreeUdpPort());
        using var loggers = LoggerFactory.Create(_ => { });
        // Bound to every interface, as the service binds it: on Linux a socket bound to one address
        // gets no multicast. The test runs inside a private network namespace, where that is lo.
        var advertiser = new AdvertisementService("TestService", group, loggers, IPAddress.Any);
        advertiser.AddAdvertisement(new Advertisement("Echo", 7001, "http"));
        // One 20 s token bounds both background loops, which are started without being awaited;
        // cancelling it after the result arrives stops them.
        using var cts = new CancellationTokenSource(TimeSpan.FromSeconds(20));
        _ = advertiser.ListenAsync(cts.Token);

        // Discovery binds loopback while the advertiser binds every interface. ServiceDiscovered
        // is expected to carry the advertised name and port, plus the provider name given to the
        // advertiser.
        var discovery = new ServiceDiscovery(group, IPAddress.Loopback, loggers);
        var found = new TaskCompletionSource<ServiceDiscoveredEventArgs>();
        discovery.ServiceDiscovered += (_, e) => found.TrySetResult(e);
        _ = discovery.DiscoverAsync(["Echo"], cts.Token);

        var result = await found.Task.WaitAsync(TimeSpan.FromSeconds(15));
        cts.Cancel();
        Assert.Equal(("Echo", 7001, "TestService"), (result.Advertisement.ServiceName, result.Advertisement.Port, result.ServiceProviderName));
    }

    [Fact]
    public async Task DownloadReportsProgressToOneAndCopyToCopiesATree()
    {
        using var client = Dorronor();
        client.ApiKey = "office-key-5";
        // A 200,000-byte body gives the download something to report progress over. The assertions
        // need a final report of 1 and every report within 0 to 1.
        var file = await client.CreateRestrictFileAsync("big.txt", new MemoryStream(new byte[200_000]));
        // Intermediate reports arrive through Progress<T> on the thread pool, possibly late.
        var reports = new System.Collections.Concurrent.ConcurrentBag<float>();
        using var destination = new MemoryStream();
        await new HttpClient().DownloadAsync(file.Url, destination, new SyncProgress(reports.Add));
        Assert.Contains(1f, reports);
        Assert.All(reports, r => Assert.InRange(r, 0f, 1f));
        // Appending "missing" to the URL names a file the server does not have, and the error
        // status is expected to surface as HttpRequestException.
        await Assert.ThrowsAsync<HttpRequestException>(() => new HttpClient().DownloadAsync(file.Url + "missing", new MemoryStream()));
        // The token is already cancelled. ThrowsAnyAsync also accepts derived types such as
        // TaskCanceledException, which HttpClient can throw on cancellation.
        await Assert.ThrowsAnyAsync<OperationCanceledException>(() => new HttpClient().DownloadAsync(file.Url, new MemoryStream(), null, new CancellationToken(true)));

        var source = Directory.CreateTempSubdirectory("tree");
        Directory.CreateDirectory(Path.Combine(source.FullName, "a", "b"));
        File.WriteAllText(Path.Combine(source.FullName, "a", "b", "c.txt"), "c");
        // The target does not exist yet, so CopyTo is expected to create it and the nested a/b
        // folders beneath it.
        var target = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        source.CopyTo(target);
        Assert.Equal("c", File.ReadAllText(Path.Combine(target, "a", "b", "c.txt")));
        source.Delete(true);
        Directory.Delete(target, true);
    }

    /// <summary>
    /// Binding port 0 makes the OS pick a free port. The socket is disposed on return, which frees
    /// the port for the multicast group endpoint.
    /// </summary>
    private static int FreeUdpPort()
    {
        using var socket = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));
        return ((IPEndPoint)socket.Client.LocalEndPoint!).Port;
    }

    /// <summary>
    /// Calls the callback inline on the reporting thread, so each report is in the bag by the time
    /// DownloadAsync returns.
    /// </summary>
    private sealed class SyncProgress(Action<float> report) : IProgress<float>
    {
        public void Report(float value) => report(value);
    }

    /// <summary>
    /// Forwards to a real HttpClientHandler and counts the requests that reach it.
    /// </summary>
    private sealed class CountingHandler : DelegatingHandler
    {
        public CountingHandler() : base(new HttpClientHandler()) { }

        public int Requests { get; private set; }

        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            Requests++;
            return base.SendAsync(request, cancellationToken);
        }
    }

    /// <summary>
    /// Answers every request with the given status and body without touching the network, for tests
    /// that need a response the server would not give.
    /// </summary>
    private sealed class FixedHandler(HttpStatusCode status, string body) : HttpMessageHandler
    {
        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken) =>
            Task.FromResult(new HttpResponseMessage(status) { Content = new StringContent(body) });
    }
}
