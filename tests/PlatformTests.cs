using System.Diagnostics;
using System.Security.Cryptography;
using System.Text;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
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
        await using (var provider = SelfUpdate.Build(_standIn.Endpoint + "winget/", "1.0.0", _stateDirectory, launcher))
        {
            var coordinator = provider.GetRequiredService<IInstallerUpdateCoordinator>();
            var staged = 0;
            coordinator.PendingUpdateChanged += (_, _) => staged++;
            await coordinator.CheckAndStageUpdateAsync(default);
            await coordinator.CheckAndStageUpdateAsync(default);
            Assert.Equal(1, staged);

            var pending = await coordinator.GetPendingUpdateAsync(default);
            Assert.Equal("2.0.0", pending.TargetVersion);
            Assert.Equal("installer 2.0.0", File.ReadAllText(pending.InstallerPath));
            Assert.Equal(Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes("installer 2.0.0"))), pending.InstallerSha256);
            Assert.True(File.Exists(Path.Combine(_stateDirectory, "state.json")));

            var result = await coordinator.ExecutePendingUpdateAsync(new InstallerUpdateExecutionOptions(), default);
            Assert.Equal(InstallerUpdateExecutionStatus.Started, result.Status);
            var start = Assert.Single(launcher.Started);
            Assert.Equal(("msiexec.exe", $"/i \"{pending.InstallerPath}\" /qn /norestart"), (start.FileName, start.Arguments));
        }

        await using (var restarted = SelfUpdate.Build(_standIn.Endpoint + "winget/", "2.0.0", _stateDirectory, launcher))
        {
            await restarted.GetRequiredService<IInstallerUpdateCoordinator>().CleanupIfUpdatedAsync(default);
        }

        Assert.False(Directory.Exists(_stateDirectory));
    }

    [Fact]
    public async Task UnknownPackageOrMissingSourceStagesNothingAndKeepsRunning()
    {
        await using (var provider = SelfUpdate.Build(_standIn.Endpoint + "winget/", "1.0.0", _stateDirectory, new RecordingLauncher(), "Other.Package"))
        {
            var coordinator = provider.GetRequiredService<IInstallerUpdateCoordinator>();
            await coordinator.CheckAndStageUpdateAsync(default);
            Assert.Null(await coordinator.GetPendingUpdateAsync(default));
        }

        // A source nobody listens on: the hosted check fails, logs and keeps its timer.
        await using var down = SelfUpdate.Build("http://127.0.0.1:9/winget/", "1.0.0", _stateDirectory, new RecordingLauncher());
        var service = (BackgroundService)down.GetServices<IHostedService>().OfType<InstallerUpdateService>().Single();
        await service.StartAsync(default);
        await Task.Delay(700);
        Assert.False(service.ExecuteTask!.IsCompleted);
        await service.StopAsync(default);
        Assert.False(Directory.Exists(_stateDirectory));
    }

    [Fact]
    public async Task SecondInstanceHandsItsArgumentsToTheFirst()
    {
        var baseDirectory = new DirectoryInfo(AppContext.BaseDirectory.TrimEnd('/'));
        var probe = Path.Combine(baseDirectory.Parent!.Parent!.Parent!.FullName, "SingleInstanceProbe", "bin",
            baseDirectory.Parent.Name, baseDirectory.Name, "SingleInstanceProbe.dll");
        using var first = Process.Start(new ProcessStartInfo("dotnet", [probe]) { RedirectStandardOutput = true })!;
        Assert.Equal("ready", await first.StandardOutput.ReadLineAsync().WaitAsync(TimeSpan.FromSeconds(20)));

        using var second = Process.Start(new ProcessStartInfo("dotnet", [probe, "--open", "settings"]) { RedirectStandardOutput = true })!;
        await second.WaitForExitAsync().WaitAsync(TimeSpan.FromSeconds(20));
        Assert.Equal(0, second.ExitCode);
        Assert.Equal("", await second.StandardOutput.ReadToEndAsync());
        Assert.Equal("received --open settings", await first.StandardOutput.ReadLineAsync().WaitAsync(TimeSpan.FromSeconds(20)));
    }

    [Fact]
    public async Task BootstrapWritesTheLogFileAndUnreachableTelemetryDoesNotStopTheHost()
    {
        var folder = Directory.CreateTempSubdirectory("bootstrap").FullName;
        var logFile = Path.Combine(folder, "service.log");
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

        Assert.Contains("bootstrap works", File.ReadAllText(logFile));
        Directory.Delete(folder, true);
    }

    [Fact]
    public void PathAndNameHelpersResolveTheirInputs()
    {
        Environment.SetEnvironmentVariable("DORRONOR_WORK_DIR", "/srv/work ");
        DorronorPathResolver.ClearCache();
        Assert.Equal("/srv/work/logs", DorronorPathResolver.ResolvePath("$(dorronorworkdir)/logs"));
        Assert.Equal("plain", DorronorPathResolver.ResolvePath("plain"));
        Environment.SetEnvironmentVariable("DORRONOR_WORK_DIR", null);
        DorronorPathResolver.ClearCache();
        Assert.EndsWith("Talriren", DorronorPathResolver.DorronorWorkDir);

        Assert.Equal("acme.admin.example.com", DorronorNameConverter.GetCapFromAppAddress("acme.app.example.com"));
        Assert.Equal("localhost", DorronorNameConverter.GetCapFromAppAddress("localhost"));
        Assert.Equal("acme", DorronorNameConverter.GetOrgNameFromAppAddress("https://acme.app.example.com/"));
        Assert.Equal("undefined", DorronorNameConverter.GetOrgNameFromAppAddress("not a url"));
    }
}
