using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Server.Kestrel.Core;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;

namespace MideRel.Tests;

/// <summary>
/// The stand-in server of stubs/ on a free loopback port, with a WinGet folder of its own.
/// </summary>
public sealed class StandIn : IAsyncDisposable
{
    private readonly WebApplication _app;

    public StandIn()
    {
        WingetRoot = Directory.CreateTempSubdirectory("winget").FullName;
        _app = StandInServer.Build(["--Urls", "http://127.0.0.1:0", "--WingetRoot", WingetRoot, "--Logging:LogLevel:Default", "Warning"]);
        _app.StartAsync().GetAwaiter().GetResult();
        Endpoint = new Uri(_app.Urls.First() + "/");
    }

    public Uri Endpoint { get; }

    public string WingetRoot { get; }

    /// <summary>
    /// Lays out an installer as the WinGet stand-in serves it.
    /// </summary>
    public void AddInstaller(string id, string version, string file, string content)
    {
        var folder = Directory.CreateDirectory(Path.Combine(WingetRoot, id, version, "x64")).FullName;
        File.WriteAllText(Path.Combine(folder, file), content);
    }

    public async ValueTask DisposeAsync()
    {
        await _app.DisposeAsync();
        Directory.Delete(WingetRoot, true);
    }
}

/// <summary>
/// Hosts gRPC services as a library caller would: AddGrpc, the handlers in DI, MapGrpcService, and
/// Kestrel HTTP/2 on a free loopback port.
/// </summary>
public static class GrpcHost
{
    public static async Task<WebApplication> StartAsync(Action<IServiceCollection> services, Action<WebApplication> map)
    {
        var builder = WebApplication.CreateSlimBuilder();
        builder.Logging.ClearProviders();
        builder.Services.AddGrpc();
        services(builder.Services);
        builder.WebHost.ConfigureKestrel(o => o.Listen(System.Net.IPAddress.Loopback, 0,
            l => l.Protocols = HttpProtocols.Http2));
        var app = builder.Build();
        map(app);
        await app.StartAsync();
        return app;
    }
}

public static class Logs
{
    public static ILogger<T> For<T>() => NullLogger<T>.Instance;
}
