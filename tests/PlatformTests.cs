/*
 * Covers the host-side platform pieces. These are the installer self-update built by
 * SelfUpdate.Build, with a RecordingLauncher in place of real process starts; single-instance
 * argument hand-off through a separate probe process; logging and telemetry bootstrap; trace
 * propagation; the path and name helpers; and the startup network gate. Each update test owns one
 * state directory, which a second provider built with the new version is expected to remove. The
 * gate tests change the network namespace with ip commands and run in the settings collection.
 */
using System.Diagnostics;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Text;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using ZalvoTia.Networking;
using ZalvoTia.Observability;
using ZalvoTia.Update;
using ZalvoTia.Utilities;
using Xunit;

namespace MideRel.Tests;

/// <summary>
/// The self-update as AddInstallerUpdates registers it, against the stand-in WinGet source.
/// </summary>
public static class SelfUpdate
{
    public const string PackageId = "Talriren.MideRel";

    /// <summary>
    /// Feeds the update options through an in-memory configuration, where CheckInterval
    /// "00:00:00.200" parses as 200 ms and the manifest timeout as 10 s. CurrentVersionProvider
    /// pins the installed version, so a test can model the app before and after an update.
    /// </summary>
    public static ServiceProvider Build(string baseUri, string currentVersion, string stateDirectory, RecordingLauncher launcher,
        string packageId = PackageId)
    {
        var configuration = new ConfigurationBuilder().AddInMemoryCollection(new Dictionary<string, string>
        {
            ["WingetUpdateClient:BaseUri"] = baseUri,
            ["WingetUpdateClient:PackageIdentifier"] = packageId,
            ["WingetUpdateClient:ManifestRequestTimeout"] = "00:00:10",
            ["InstallerUpdate:CheckInterval"] = "00:00:00.200",
        }).Build();
        var services = new ServiceCollection().AddLogging();
        // The test relies on the update code resolving this recorder, so no installer process is
        // started.
        services.AddSingleton<IProcessLauncher>(launcher);
        services.AddInstallerUpdates(configuration, o =>
        {
            o.DefaultStateDirectory = stateDirectory;
            o.CurrentVersionProvider = _ => currentVersion;
        });
        return services.BuildServiceProvider();
    }
}

public sealed class RecordingLauncher : IProcessLauncher
{
    /// <summary>
    /// Holds each ProcessStartInfo the update code asks to start, in order; nothing is run.
    /// </summary>
    public List<ProcessStartInfo> Started { get; } = [];

    public void Start(ProcessStartInfo startInfo) => Started.Add(startInfo);
}

public class PlatformTests : IAsyncLifetime
{
    private readonly StandIn _standIn = new();
    private readonly string _stateDirectory = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

    public Task InitializeAsync() => Task.CompletedTask;

    public async Task DisposeAsync()
    {
        await _standIn.DisposeAsync();
        if (Directory.Exists(_stateDirectory))
        {
            Directory.Delete(_stateDirectory, true);
        }
    }

    [Fact]
    public async Task NewerVersionIsStagedOnceExecutedAndCleanedUpAfterRestart()
    {
        _standIn.AddInstaller(SelfUpdate.PackageId, "2.0.0", "MideRel.msi", "installer 2.0.0");
        var launcher = new RecordingLauncher();
        // The installed version is 1.0.0 and the source offers 2.0.0, so the check finds a newer
        // build.
        await using (var provider = SelfUpdate.Build(_standIn.Endpoint + "winget/", "1.0.0", _stateDirectory, launcher))
        {
            var coordinator = provider.GetRequiredService<IInstallerUpdateCoordinator>();
            var staged = 0;
            coordinator.PendingUpdateChanged += (_, _) => staged++;
            await coordinator.CheckAndStageUpdateAsync(default);
            // The second check finds the same version already staged and raises no further
            // PendingUpdateChanged, so staged stays 1.
            await coordinator.CheckAndStageUpdateAsync(default);
            Assert.Equal(1, staged);

            var pending = await coordinator.GetPendingUpdateAsync(default);
            Assert.Equal("2.0.0", pending.TargetVersion);
            Assert.Equal("installer 2.0.0", File.ReadAllText(pending.InstallerPath));
            // The stored hash is the upper-case hex SHA-256 of the installer bytes, as
            // Convert.ToHexString formats it.
            Assert.Equal(Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes("installer 2.0.0"))), pending.InstallerSha256);
            Assert.True(File.Exists(Path.Combine(_stateDirectory, "state.json")));

            var result = await coordinator.ExecutePendingUpdateAsync(new InstallerUpdateExecutionOptions(), default);
            Assert.Equal(InstallerUpdateExecutionStatus.Started, result.Status);
            var start = Assert.Single(launcher.Started);
            // /i installs the staged package, /qn runs it without UI and /norestart keeps msiexec
            // from rebooting; the path is quoted so spaces in it survive.
            Assert.Equal(("msiexec.exe", $"/i \"{pending.InstallerPath}\" /qn /norestart"), (start.FileName, start.Arguments));
        }

        // A new provider reporting 2.0.0 over the same state directory models the app after the
        // installer ran, and cleanup then removes the directory.
        await using (var restarted = SelfUpdate.Build(_standIn.Endpoint + "winget/", "2.0.0", _stateDirectory, launcher))
        {
            await restarted.GetRequiredService<IInstallerUpdateCoordinator>().CleanupIfUpdatedAsync(default);
        }

        Assert.False(Directory.Exists(_stateDirectory));
    }

    [Fact]
    public async Task UnknownPackageOrMissingSourceStagesNothingAndKeepsRunning()
    {
        // The source has no installer for Other.Package, so nothing is staged.
        await using (var provider = SelfUpdate.Build(_standIn.Endpoint + "winget/", "1.0.0", _stateDirectory, new RecordingLauncher(), "Other.Package"))
        {
            var coordinator = provider.GetRequiredService<IInstallerUpdateCoordinator>();
            await coordinator.CheckAndStageUpdateAsync(default);
            Assert.Null(await coordinator.GetPendingUpdateAsync(default));
        }

        // A source nobody listens on: the hosted check fails, logs and keeps its timer.
        await using var down = SelfUpdate.Build("http://127.0.0.1:9/winget/", "1.0.0", _stateDirectory, new RecordingLauncher());
        // The hosted InstallerUpdateService is taken from the container and started directly,
        // without a host.
        var service = (BackgroundService)down.GetServices<IHostedService>().OfType<InstallerUpdateService>().Single();
        await service.StartAsync(default);
        // 700 ms spans several 200 ms check intervals. ExecuteTask still running shows the failed
        // checks did not end the loop, and no state directory was created.
        await Task.Delay(700);
        Assert.False(service.ExecuteTask!.IsCompleted);
        await service.StopAsync(default);
        Assert.False(Directory.Exists(_stateDirectory));
    }

    [Fact]
    public async Task SecondInstanceHandsItsArgumentsToTheFirst()
    {
        // With the trailing separator trimmed, baseDirectory is the framework folder. Three levels
        // up from bin/<configuration>/<framework> is the test project folder, and the probe's
        // build output under it uses the same configuration and framework names.
        var baseDirectory = new DirectoryInfo(AppContext.BaseDirectory.TrimEnd('/'));
        var probe = Path.Combine(baseDirectory.Parent!.Parent!.Parent!.FullName, "SingleInstanceProbe", "bin",
            baseDirectory.Parent.Name, baseDirectory.Name, "SingleInstanceProbe.dll");
        using var first = Process.Start(new ProcessStartInfo("dotnet", [probe]) { RedirectStandardOutput = true })!;
        // Waiting for "ready" before starting the second process ensures the first instance is
        // running before the second one starts.
        Assert.Equal("ready", await first.StandardOutput.ReadLineAsync().WaitAsync(TimeSpan.FromSeconds(20)));

        using var second = Process.Start(new ProcessStartInfo("dotnet", [probe, "--open", "settings"]) { RedirectStandardOutput = true })!;
        await second.WaitForExitAsync().WaitAsync(TimeSpan.FromSeconds(20));
        // The second instance exits 0 without printing anything, and the first then prints the
        // arguments it received from it.
        Assert.Equal(0, second.ExitCode);
        Assert.Equal("", await second.StandardOutput.ReadToEndAsync());
        Assert.Equal("received --open settings", await first.StandardOutput.ReadLineAsync().WaitAsync(TimeSpan.FromSeconds(20)));
    }

    [Fact]
    public async Task BootstrapWritesTheLogFileAndUnreachableTelemetryDoesNotStopTheHost()
    {
        var folder = Directory.CreateTempSubdirectory("bootstrap").FullName;
        var logFile = Path.Combine(folder, "service.log");
        // Both telemetry targets point at a local port with nothing listening, yet host start and
        // stop must still finish within 20 s each.
        using (var bootstrap = new BootstrapHelper(new BootstrapOptions
               {
                   ServiceName = "Test", ServiceNamespace = "DORRONOR", ServiceVersion = "1.0.0", NlogFileName = logFile,
                   SentryDsn = "http://00000000000000000000000000000000@127.0.0.1:9/1", BaseDirectory = folder,
               }))
        {
            bootstrap.LoggerFactory.CreateLogger("Bootstrap").LogInformation("bootstrap works");

            var builder = Host.CreateApplicationBuilder();
            builder.Configuration["OTEL_EXPORTER_OTLP_ENDPOINT"] = "http://127.0.0.1:9";
            bootstrap.AddOpenTelemetry(builder).WithMetrics(_ => { }).WithTracing(_ => { });
            using var host = builder.Build();
            await host.StartAsync().WaitAsync(TimeSpan.FromSeconds(20));
            await host.StopAsync().WaitAsync(TimeSpan.FromSeconds(20));
        }

        // Read after the using block has disposed the helper, so the line must be on disk by then.
        Assert.Contains("bootstrap works", File.ReadAllText(logFile));
        Directory.Delete(folder, true);
    }

    [Fact]
    public async Task RequestsContinueTheCallersTraceAndBaggageAfterBootstrap()
    {
        var folder = Directory.CreateTempSubdirectory("bootstrap").FullName;
        using var bootstrap = new BootstrapHelper(new BootstrapOptions
        {
            ServiceName = "Test", ServiceNamespace = "DORRONOR", ServiceVersion = "1.0.0",
            NlogFileName = Path.Combine(folder, "service.log"), BaseDirectory = folder,
        });
        using var listener = new ActivityListener
        {
            ShouldListenTo = s => s.Name == "Microsoft.AspNetCore",
            Sample = (ref ActivityCreationOptions<ActivityContext> _) => ActivitySamplingResult.AllData,
        };
        ActivitySource.AddActivityListener(listener);
        var builder = WebApplication.CreateSlimBuilder();
        builder.WebHost.UseUrls("http://127.0.0.1:0");
        await using var app = builder.Build();
        app.MapGet("/", () => $"{Activity.Current!.TraceId} {Activity.Current.GetBaggageItem("office")}");
        await app.StartAsync();

        using var client = new HttpClient();
        using var request = new HttpRequestMessage(HttpMethod.Get, app.Urls.First());
        // A W3C traceparent holds version 00, the trace id, the parent span id and flags 01
        // (sampled). The response echoes the trace id and the office baggage entry, showing both
        // were taken from the request headers.
        request.Headers.Add("traceparent", "00-0af7651916cd43dd8448eb211c80319c-b7ad6b7169203331-01");
        request.Headers.Add("baggage", "office=5");
        Assert.Equal("0af7651916cd43dd8448eb211c80319c 5", await (await client.SendAsync(request)).Content.ReadAsStringAsync());
        // Without trace headers no parent id is reported.
        DistributedContextPropagator.Current.ExtractTraceIdAndState(null, (object _, string _, out string value, out IEnumerable<string> values) =>
            (value, values) = (null, null), out var parent, out _);
        Assert.Null(parent);
        await app.StopAsync();
        Directory.Delete(folder, true);
    }

    [Fact]
    public void PathAndNameHelpersResolveTheirInputs()
    {
        // The trailing space is trimmed, giving /srv/work/logs; ClearCache drops the cached work
        // directory so the new variable is read.
        Environment.SetEnvironmentVariable("DORRONOR_WORK_DIR", "/srv/work ");
        DorronorPathResolver.ClearCache();
        Assert.Equal("/srv/work/logs", DorronorPathResolver.ResolvePath("$(dorronorworkdir)/logs"));
        Assert.Equal("plain", DorronorPathResolver.ResolvePath("plain"));
        Environment.SetEnvironmentVariable("DORRONOR_WORK_DIR", null);
        DorronorPathResolver.ClearCache();
        // With the variable removed, the default directory is used, ending in the folder name
        // checked here.
        Assert.EndsWith("Talriren", DorronorPathResolver.DorronorWorkDir);

        // The app label of the host is replaced by admin, while a single-label host such as
        // localhost comes back unchanged.
        Assert.Equal("acme.admin.example.com", DorronorNameConverter.GetCapFromAppAddress("acme.app.example.com"));
        Assert.Equal("localhost", DorronorNameConverter.GetCapFromAppAddress("localhost"));
        // The organization name is the first host label of the URL; input that is not a URL gives
        // "undefined".
        Assert.Equal("acme", DorronorNameConverter.GetOrgNameFromAppAddress("https://acme.app.example.com/"));
        Assert.Equal("undefined", DorronorNameConverter.GetOrgNameFromAppAddress("not a url"));
    }
}

/// <summary>
/// The network gate as a host runs it, alone, for it adds an interface to the test namespace.
/// </summary>
[Collection("settings")]
public class NetworkGateTests
{
    [Fact]
    public async Task GateWaitsOutLoopbackAndPassesOnceAnAddressedInterfaceIsUp()
    {
        // Only inside the private namespace of the README's test command, where loopback is all there is.
        Assert.All(NetworkInterface.GetAllNetworkInterfaces(), n => Assert.Equal(NetworkInterfaceType.Loopback, n.NetworkInterfaceType));
        var waited = Stopwatch.StartNew();
        // The first gate run, with a 1 s timeout, must log the timeout message and take between 1
        // and 5 s, which holds only if host start waits for the gate.
        Assert.Contains(await StartGatedHostAsync(1, null), m => m.StartsWith("Failed to establish usable network within 1 seconds"));
        Assert.InRange(waited.Elapsed, TimeSpan.FromSeconds(1), TimeSpan.FromSeconds(5));

        Ip("link add mrgate0 type veth peer name mrgate1");
        try
        {
            Ip("addr add 10.213.0.1/24 dev mrgate0");
            Ip("link set mrgate0 up");
            Ip("link set mrgate1 up");
            Assert.Contains("Usable network detected, continuing with application startup", await StartGatedHostAsync(10, "localhost"));
        }
        finally
        {
            // Deleting one end of a veth pair also removes its peer, so this single command undoes
            // the setup even when an assertion fails.
            Ip("link del mrgate0");
        }
    }

    private static async Task<string[]> StartGatedHostAsync(int timeoutSeconds, string dnsProbeHost)
    {
        // Logging goes only to ListLogger, so the returned messages are what the host and the gate
        // logged.
        var logs = new ListLogger();
        var builder = Host.CreateApplicationBuilder();
        builder.Logging.ClearProviders().AddProvider(logs);
        builder.Services.AddSingleton<INetworkStatusService, NetworkStatusService>();
        // Enables the gate with the given timeout and DNS probe host; a null host is passed on as
        // it is.
        builder.Services.Configure<NetworkGateOptions>(o => (o.Enabled, o.TimeoutSeconds, o.DnsProbeHost) = (true, timeoutSeconds, dnsProbeHost));
        builder.Services.AddHostedService<NetworkGateHostedService>();
        using var host = builder.Build();
        // The 20 s bound covers the gate's own timeout, which is at most 10 s in these tests.
        await host.StartAsync().WaitAsync(TimeSpan.FromSeconds(20));
        await host.StopAsync();
        return logs.Messages.ToArray();
    }

    /// <summary>
    /// Runs the ip tool and fails the test on any non-zero exit, so a failure shows up at the step
    /// that caused it.
    /// </summary>
    private static void Ip(string arguments)
    {
        using var ip = Process.Start("ip", arguments)!;
        ip.WaitForExit();
        Assert.Equal(0, ip.ExitCode);
    }
}
