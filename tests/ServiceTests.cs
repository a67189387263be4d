/*
 * Exercises the updater service end to end. ServiceProcess starts the built service as a separate
 * dotnet process, runs an in-process HTTP endpoint beside it that captures metric exports, and
 * waits until the service's gRPC port answers; ServiceHostTests share that one process through the
 * class fixture. CacheUpdateTests build the cache update, office sync and self-update services in
 * a private DI container. They run these against a StandIn server and a temporary disk folder,
 * then poll for files, flags, log lines and launches. ServiceAppTests check that announcements
 * continue after a failed send and after the start token is disposed, and ListLogger gathers
 * formatted log text for assertions.
 */
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Net;
using Dorronor.Bundle.Workstation;
using Grpc.Net.Client;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;
using MideRel.Services;
using MideRel.Shared.Configuration;
using MideRel.Shared.Models;
using MideRel.Shared.Services;
using ZalvoTia.Net.Discovery;
using ZalvoTia.Net.Discovery.Model;
using ZalvoTia.Net.WorkstationBootServer;
using ZalvoTia.Update;
using Xunit;

namespace MideRel.Tests;

/// <summary>
/// The service as Program builds it, run as its own process with a telemetry collector beside it.
/// </summary>
public sealed class ServiceProcess : IAsyncLifetime
{
    /// <summary>
    /// Working directory of the service process; it holds the test settings file and is deleted
    /// recursively on dispose.
    /// </summary>
    private readonly string _folder = Directory.CreateTempSubdirectory("service").FullName;
    private Process _process;
    private WebApplication _collector;

    public ConcurrentQueue<byte[]> Metrics { get; } = new();

    public GrpcChannel Channel { get; } = GrpcChannel.ForAddress("http://127.0.0.1:6480");

    public async Task InitializeAsync()
    {
        // Removes saved settings and manifest before the service starts, so it starts with nothing
        // saved, which the empty-manifest check in ServiceHostTests relies on.
        TestFiles.DeleteSettings(new SettingsStorage(NullLogger<SettingsStorage>.Instance));
        var builder = WebApplication.CreateSlimBuilder();
        builder.Logging.ClearProviders();
        // Port 0 lets the OS pick a free port; the bound address is read from Urls only after
        // StartAsync, when it is known.
        builder.WebHost.UseUrls("http://127.0.0.1:0");
        _collector = builder.Build();
        // Each export request body is stored raw and unparsed; CacheUpdateGaugesAreExported
        // searches these bytes for metric names.
        _collector.MapPost("v1/metrics", async (HttpRequest request) =>
        {
            using var body = new MemoryStream();
            await request.Body.CopyToAsync(body);
            Metrics.Enqueue(body.ToArray());
            return Results.Ok();
        });
        await _collector.StartAsync();

        var service = Path.Combine(AppContext.BaseDirectory, "MideRel.dll");
        // Written into the child's working directory and named to match the Test environment set
        // below, it points the WinGet update client at a loopback address.
        File.WriteAllText(Path.Combine(_folder, "appsettings.Test.json"),
            "{\"WingetUpdateClient\":{\"BaseUri\":\"http://127.0.0.1:9/winget/\"}}");
        var start = new ProcessStartInfo("dotnet", [service]) { WorkingDirectory = _folder, RedirectStandardOutput = true };
        start.Environment["DOTNET_ENVIRONMENT"] = "Test";
        // Sends the service's metric exports to the collector above, every 500 ms, so gauges show
        // up within the tests' polling windows.
        start.Environment["OTEL_EXPORTER_METRICS_REPORTS_HOST"] = _collector.Urls.First();
        start.Environment["OTEL_METRIC_EXPORT_INTERVAL"] = "500";
        _process = Process.Start(start)!;
        // Drains redirected standard output in the background so the child never blocks on a full
        // pipe.
        _ = _process.StandardOutput.ReadToEndAsync();

        var client = new DisklessUpdaterService.DisklessUpdaterServiceClient(Channel);
        // Readiness probe: attempts 0 to 99 swallow RpcException and wait 200 ms, about 20 s in
        // all; on attempt 100 the filter is false and the exception fails the fixture.
        for (var attempt = 0; ; attempt++)
        {
            try
            {
                await client.GetManifestAsync(new GetManifestRequest());
                return;
            }
            catch (Grpc.Core.RpcException) when (attempt < 100)
            {
                await Task.Delay(200);
            }
        }
    }

    public async Task DisposeAsync()
    {
        // Sends SIGTERM through the kill command so the service can shut down through its normal
        // stop path; WaitAsync then throws if it has not exited within 20 s.
        Process.Start("kill", ["-TERM", _process.Id.ToString()])!.WaitForExit();
        await _process.WaitForExitAsync().WaitAsync(TimeSpan.FromSeconds(20));
        await _collector.DisposeAsync();
        Directory.Delete(_folder, true);
    }
}

/// <summary>
/// Runs serialized with every other test that touches the machine-wide settings files, since the
/// service process reads the same files.
/// </summary>
[Collection("settings")]
public class ServiceHostTests(ServiceProcess service) : IClassFixture<ServiceProcess>
{
    [Fact]
    public async Task GetManifestReturnsTheSavedManifestOrEmpty()
    {
        var storage = new SettingsStorage(NullLogger<SettingsStorage>.Instance);
        var disk = Directory.CreateTempSubdirectory("disk").FullName;
        var client = new DisklessUpdaterService.DisklessUpdaterServiceClient(service.Channel);

        // The manifest is written in the test process; the service must return the file's current
        // text, and an empty string once the file is deleted.
        storage.GenerateManifest(disk, Path.Combine("E:", "DORRONOR", "Talriren"));
        Assert.Equal(File.ReadAllText(storage.ManifestPath), (await client.GetManifestAsync(new GetManifestRequest())).ManifestJson);

        TestFiles.DeleteSettings(storage);
        Assert.Equal("", (await client.GetManifestAsync(new GetManifestRequest())).ManifestJson);
        Directory.Delete(disk, true);
    }

    [Fact]
    public async Task SearchFindsTheServiceAdvertisement()
    {
        using var loggers = LoggerFactory.Create(_ => { });
        // Listens for advertisements; the first one found completes the task, the 15 s token
        // bounds discovery and the 10 s wait bounds the test.
        var discovery = ServiceDiscovery.CreateLocal(loggers);
        var found = new TaskCompletionSource<Advertisement>();
        discovery.ServiceDiscovered += (_, e) => found.TrySetResult(e.Advertisement);
        using var cts = new CancellationTokenSource(TimeSpan.FromSeconds(15));
        _ = discovery.DiscoverAsync(["DisklessUpdater"], cts.Token);
        var advertisement = await found.Task.WaitAsync(TimeSpan.FromSeconds(10));
        // Port 6480 is the same port the fixture's gRPC channel uses.
        Assert.Equal(("DisklessUpdater", 6480), (advertisement.ServiceName, advertisement.Port));
        cts.Cancel();
    }

    [Fact]
    public async Task CacheUpdateGaugesAreExported()
    {
        // Polls up to 50 times, 200 ms apart, about 10 s, for an export carrying the running
        // gauge; then one single payload must carry both gauge names.
        for (var i = 0; i < 50 && !service.Metrics.Any(m => Contains(m, "miderel.cache_update.running")); i++)
        {
            await Task.Delay(200);
        }

        Assert.Contains(service.Metrics, m => Contains(m, "miderel.cache_update.enabled") && Contains(m, "miderel.cache_update.running"));
    }

    /// <summary>
    /// Matches the UTF-8 bytes of the name anywhere in the raw payload, with no decoding of the
    /// export format.
    /// </summary>
    private static bool Contains(byte[] payload, string text) =>
        payload.AsSpan().IndexOf(System.Text.Encoding.UTF8.GetBytes(text)) >= 0;
}

/// <summary>
/// CacheUpdateService, office sync and self-update joined as Program joins them.
/// </summary>
[Collection("settings")]
public class CacheUpdateTests : IAsyncLifetime
{
    private readonly StandIn _standIn = new();
    private readonly string _disk = Directory.CreateTempSubdirectory("disk").FullName;
    private readonly ListLogger _logs = new();
    /// <summary>
    /// Created only by Start, so DisposeAsync skips it for tests that never call Start.
    /// </summary>
    private ServiceProvider _provider;

    public Task InitializeAsync() => Task.CompletedTask;

    public async Task DisposeAsync()
    {
        if (_provider is not null)
        {
            // Stops the hosted service before disposing the container, so a running sync is ended
            // while its dependencies still exist.
            await _provider.GetRequiredService<CacheUpdateService>().StopAsync(default);
            await _provider.DisposeAsync();
        }

        await _standIn.DisposeAsync();
        TestFiles.DeleteSettings(new SettingsStorage(NullLogger<SettingsStorage>.Instance));
        Directory.Delete(_disk, true);
    }

    /// <summary>
    /// Registers the services the way Program joins them, saves settings pointing at the StandIn
    /// server before CacheUpdateService is resolved and started, and blocks until StartAsync
    /// returns; a null apiKey saves settings with no key.
    /// </summary>
    private CacheUpdateService Start(string apiKey, string syncTool)
    {
        var services = new ServiceCollection().AddLogging(l => l.AddProvider(_logs));
        services.AddSingleton<ZalvoTia.Net.DorronorServer.ApiClient>();
        services.AddSingleton<ZalvoTia.Net.WorkstationBootServer.ApiClient>();
        services.AddSingleton<SettingsStorage>();
        services.AddSingleton<SettingsResolver>();
        services.AddSingleton<OfficeSyncService>();
        services.AddSingleton<CacheUpdateService>();
        services.Configure<AppOptions>(o => o.DorronorSyncPath = syncTool);
        services.Configure<WorkstationBootApiClientOptions>(_ => { });
        _provider = services.BuildServiceProvider();
        _provider.GetRequiredService<SettingsStorage>().SaveSettings(
            new Settings(_disk, "E:", ServerType.DorronorBoot, [], _standIn.Endpoint.ToString(), apiKey));
        var cacheUpdate = _provider.GetRequiredService<CacheUpdateService>();
        cacheUpdate.StartAsync(default).GetAwaiter().GetResult();
        return cacheUpdate;
    }

    private static string SyncTool() => Path.Combine(AppContext.BaseDirectory, "SyncTool");

    /// <summary>
    /// Checks up to 100 times, 100 ms apart, about 10 s, then asserts once more, so a condition
    /// that turns true on the last pass still succeeds.
    /// </summary>
    private static async Task Until(Func<bool> condition)
    {
        for (var i = 0; i < 100 && !condition(); i++)
        {
            await Task.Delay(100);
        }

        Assert.True(condition());
    }

    [Fact]
    public async Task SavedSettingsResumeOfficeSyncOnTheDisk()
    {
        var cacheUpdate = Start("office-key-5", SyncTool());

        var registry = Path.Combine(_disk, "DORRONOR", "Talriren", "registry.json");
        // Waits for both the registry file and the end of the sync pass, so the file is complete
        // before its text is read.
        await Until(() => File.Exists(registry) && !cacheUpdate.IsUpdateRunning);
        Assert.Contains("\"OfficeName\"", File.ReadAllText(registry));
        Assert.True(cacheUpdate.IsEnabled);
        // The office info was read with the Key header: what failed after it is only the registry write.
        await Until(() => _logs.Messages.Any(m => m.StartsWith("Failed to save office info to registry")));
        Assert.DoesNotContain(_logs.Messages, m => m.Contains("lack of rights") || m.Contains("empty office info"));

        // Enabling again restarts sync: a pass reports running, then done.
        var states = new ConcurrentQueue<(bool, bool)>();
        // Subscribed before EnableAsync so both the running and the finished transition of the
        // restarted pass are captured in order.
        cacheUpdate.StateChanged += (_, e) => states.Enqueue((e.IsEnabled, e.IsUpdateRunning));
        Assert.True((await cacheUpdate.EnableAsync(new CacheUpdateStartRequest(_disk, _standIn.Endpoint.ToString(), "office-key-5"))).Success);
        await Until(() => states.Count >= 2);
        Assert.Equal([(true, true), (true, false)], states.Take(2));

        // A bare host name is rejected as a server address, and a relative "data" path as a disk
        // path; each reply carries its error message.
        var refused = await cacheUpdate.EnableAsync(new CacheUpdateStartRequest(_disk, "server.local", "office-key-5"));
        Assert.Equal("The server address is not a valid URI.", refused.ErrorMessage);
        Assert.Equal("Disk path is invalid.", (await cacheUpdate.EnableAsync(new CacheUpdateStartRequest("data", "http://x/", "k"))).ErrorMessage);
    }

    [Fact]
    public async Task MissingKeyLeavesUpdateDisabled()
    {
        // With no API key the sticky run is logged as missing settings, the flag stays off and no
        // DORRONOR folder is created on the disk.
        var cacheUpdate = Start(null, SyncTool());
        await Until(() => _logs.Messages.Any(m => m.StartsWith("Sticky run requested, but required settings are missing")));
        Assert.False(cacheUpdate.IsEnabled);
        Assert.False(Directory.Exists(Path.Combine(_disk, "DORRONOR")));
    }

    [Fact]
    public async Task StopClearsTheFlagsAndEndsARunningSync()
    {
        var pidFile = Path.Combine(_disk, "sync.pid");
        var script = Path.Combine(_disk, "slow-sync.sh");
        // The script writes its own PID and then execs sleep, which replaces the shell, so the
        // recorded PID is the long-running sync process itself.
        File.WriteAllText(script, $"#!/bin/sh\necho $$ > {pidFile}\nexec sleep 60\n");
        // Marks the script executable so it can be launched directly as the sync tool.
        File.SetUnixFileMode(script, UnixFileMode.UserRead | UnixFileMode.UserWrite | UnixFileMode.UserExecute);

        var cacheUpdate = Start("office-key-5", script);
        // The PID file can exist before its text is written, so a non-empty trimmed value is
        // required before parsing.
        await Until(() => cacheUpdate.IsUpdateRunning && File.Exists(pidFile) && File.ReadAllText(pidFile).Trim().Length > 0);
        var sync = Process.GetProcessById(int.Parse(File.ReadAllText(pidFile)));

        await cacheUpdate.StopAsync(default);
        Assert.False(cacheUpdate.IsEnabled);
        Assert.False(cacheUpdate.IsUpdateRunning);
        // StopAsync must have ended the sync process: it has to exit within 5 s.
        Assert.True(sync.WaitForExit(5000));
    }

    [Fact]
    public async Task SelfUpdateExecutesAStagedNewerVersion()
    {
        // Version 3.0.0 is staged against a running version of 1.0.0, so the check finds a newer
        // installer.
        _standIn.AddInstaller(SelfUpdate.PackageId, "3.0.0", "MideRel.exe", "installer 3.0.0");
        var launcher = new RecordingLauncher();
        var state = Path.Combine(_disk, "updates");
        await using var provider = SelfUpdate.Build(_standIn.Endpoint + "winget/", "1.0.0", state, launcher);
        var selfUpdate = new SelfUpdateService(provider.GetRequiredService<IInstallerUpdateMonitor>(),
            provider.GetRequiredService<IInstallerUpdateExecutor>(), NullLogger<SelfUpdateService>.Instance);
        await selfUpdate.StartAsync(default);
        // Starting the self-update service alone launches nothing; only after
        // CheckAndStageUpdateAsync is the staged installer run from the state folder with quiet,
        // no-restart arguments.
        Assert.Empty(launcher.Started);

        await provider.GetRequiredService<IInstallerUpdateCoordinator>().CheckAndStageUpdateAsync(default);
        await Until(() => launcher.Started.Count == 1);
        Assert.Equal((Path.Combine(state, "Installer_3.0.0.exe"), "/quiet /norestart"),
            (launcher.Started[0].FileName, launcher.Started[0].Arguments));
        await selfUpdate.StopAsync(default);
    }
}

public class ServiceAppTests
{
    [Fact]
    public async Task AnnouncementsKeepComingAfterTheStartTokenIsDisposed()
    {
        using var loggers = LoggerFactory.Create(_ => { });
        var group = new IPEndPoint(IPAddress.Parse("239.0.0.151"), 19000);
        var client = new RecordingMulticastClient(group, loggers.CreateLogger<MulticastClient>());
        // At a 50 ms interval, 600 ms allows several announcements; the test asks for at least 3
        // even though the second send throws.
        var advertisements = new AdvertisementService("DisklessUpdater", client, loggers) { AnnounceInterval = 50 };
        var app = new ServiceApp(advertisements);

        // The host disposes its start token once start completes.
        using (var start = new CancellationTokenSource())
        {
            await app.StartAsync(start.Token);
        }

        await Task.Delay(600);
        Assert.True(client.Sent >= 3, $"sent: {client.Sent}");
        Assert.Contains("\"Port\":6480", client.Last);
        await app.StopAsync(default);
        // 200 ms lets an announcement already under way finish after StopAsync; the count must
        // then stay the same over the next 300 ms.
        await Task.Delay(200);
        var sent = client.Sent;
        await Task.Delay(300);
        Assert.Equal(sent, client.Sent);
    }

    /// <summary>
    /// Records announcements instead of sending them; it listens on an ephemeral loopback port.
    /// </summary>
    private sealed class RecordingMulticastClient(IPEndPoint group, ILogger<MulticastClient> logger)
        : MulticastClient(group, logger, IPAddress.Loopback, 0)
    {
        /// <summary>
        /// Public fields read by the test; Sent is incremented with Interlocked and Last keeps the
        /// text of the latest payload.
        /// </summary>
        public int Sent;
        public string Last = "";

        public override Task SendMulticastAsync(byte[] data)
        {
            Last = System.Text.Encoding.UTF8.GetString(data);
            // The second send fails, as a send does while the network is down.
            return Interlocked.Increment(ref Sent) == 2 ? throw new System.Net.Sockets.SocketException() : Task.CompletedTask;
        }
    }
}

/// <summary>
/// One object serves as both provider and logger, so every category writes into the same queue;
/// only Information and above are kept, as formatted text.
/// </summary>
public sealed class ListLogger : ILoggerProvider, ILogger
{
    public ConcurrentQueue<string> Messages { get; } = new();
    public ILogger CreateLogger(string categoryName) => this;
    public IDisposable BeginScope<TState>(TState state) => null;
    public bool IsEnabled(LogLevel logLevel) => logLevel >= LogLevel.Information;
    public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception exception, Func<TState, Exception, string> formatter) =>
        Messages.Enqueue(formatter(state, exception));
    public void Dispose() { }
}
