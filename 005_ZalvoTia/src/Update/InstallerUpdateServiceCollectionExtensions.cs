/*
 * Wires the update pipeline into a service collection. It reads registration choices from an
 * optional callback, binds two configuration sections to validated options, and registers one
 * coordinator singleton that also serves the monitor, executor and remote-metadata interfaces.
 * Most registrations use TryAdd, so services the host registered earlier win. The
 * package-catalogue HTTP client is set up from the bound client options when it is created, and a
 * hosted service is added so the host starts InstallerUpdateService.
 */
using System;
using System.IO.Abstractions;
using System.Net.Http;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Configuration.Binder;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Options;

namespace ZalvoTia.Update;

public static class InstallerUpdateServiceCollectionExtensions
{
    public static IServiceCollection AddInstallerUpdates(
        this IServiceCollection services,
        IConfiguration configuration,
        Action<InstallerUpdateRegistrationOptions>? configure = null)
    {
        ArgumentNullException.ThrowIfNull(services);
        ArgumentNullException.ThrowIfNull(configuration);

        var registrationOptions = new InstallerUpdateRegistrationOptions();
        // The callback runs before any section is read, so section names it sets decide what gets
        // bound.
        configure?.Invoke(registrationOptions);

        var installerUpdateConfiguration = configuration.GetSection(registrationOptions.InstallerUpdateSectionName);
        var wingetUpdateClientConfiguration = configuration.GetSection(registrationOptions.WingetUpdateClientSectionName);

        // Registering your own time provider, file system or launcher before this call replaces
        // these defaults.
        services.TryAddSingleton(TimeProvider.System);
        services.TryAddSingleton<IFileSystem>(_ => new FileSystem());
        services.TryAddSingleton<IProcessLauncher, ProcessLauncher>();
        // Runs on first resolve. The callback result is used first, then CurrentVersion. The
        // default provider is built only when both are null or whitespace. Example: the callback
        // returns "  " and CurrentVersion is "2.1.0", so a static provider returning "2.1.0" is
        // used.
        services.TryAddSingleton<IInstallerUpdateCurrentVersionProvider>(sp =>
        {
            var configuredVersion = registrationOptions.CurrentVersionProvider?.Invoke(sp);
            if (string.IsNullOrWhiteSpace(configuredVersion))
            {
                configuredVersion = registrationOptions.CurrentVersion;
            }

            return string.IsNullOrWhiteSpace(configuredVersion)
                ? ActivatorUtilities.CreateInstance<DefaultInstallerUpdateCurrentVersionProvider>(sp)
                : new StaticInstallerUpdateCurrentVersionProvider(configuredVersion);
        });
        services.TryAddSingleton<IInstallerUpdateCoordinator, InstallerUpdateCoordinator>();
        // These forward to the coordinator, so all three interfaces resolve the same instance and
        // share its state.
        services.TryAddSingleton<IInstallerUpdateMonitor>(provider => provider.GetRequiredService<IInstallerUpdateCoordinator>());
        services.TryAddSingleton<IInstallerUpdateExecutor>(provider => provider.GetRequiredService<IInstallerUpdateCoordinator>());
        services.TryAddSingleton<IInstallerUpdateRemoteMetadataProvider>(provider =>
            provider.GetRequiredService<IInstallerUpdateCoordinator>());
        // Repeated calls add this validator only once.
        services.TryAddEnumerable(ServiceDescriptor.Singleton<IValidateOptions<InstallerUpdateOptions>, InstallerUpdateOptionsValidator>());
        var installerUpdateOptions = services.AddOptions<InstallerUpdateOptions>()
            .Bind(installerUpdateConfiguration);

        // Invalid options then fail at host start instead of at first use.
        if (registrationOptions.ValidateOnStart)
        {
            installerUpdateOptions.ValidateOnStart();
        }

        // PostConfigure runs after binding, so a configured StateDirectory is kept; the default
        // fills only an empty or whitespace value.
        if (!string.IsNullOrWhiteSpace(registrationOptions.DefaultStateDirectory))
        {
            var defaultStateDirectory = registrationOptions.DefaultStateDirectory;
            services.PostConfigure<InstallerUpdateOptions>(options =>
            {
                if (string.IsNullOrWhiteSpace(options.StateDirectory))
                {
                    options.StateDirectory = defaultStateDirectory;
                }
            });
        }

        services.TryAddEnumerable(ServiceDescriptor.Singleton<IValidateOptions<WingetUpdateClientOptions>, WingetUpdateClientOptionsValidator>());
        var wingetUpdateClientOptions = services.AddOptions<WingetUpdateClientOptions>()
            .Bind(wingetUpdateClientConfiguration);

        if (registrationOptions.ValidateOnStart)
        {
            wingetUpdateClientOptions.ValidateOnStart();
        }

        // Typed clients are transient, so each resolve builds a new WingetUpdateClient with this
        // same setup.
        services.AddHttpClient<IInstallerUpdateClient, WingetUpdateClient>(ConfigureWingetUpdateClient);
        services.AddHttpClient<IInstallerUpdateClientWithMetadata, WingetUpdateClient>(ConfigureWingetUpdateClient);
        services.TryAddEnumerable(ServiceDescriptor.Singleton<IHostedService, InstallerUpdateService>());

        return services;
    }

    /// <summary>
    /// BaseUri must be absolute or the Uri constructor throws when the client is created.
    /// </summary>
    private static void ConfigureWingetUpdateClient(IServiceProvider provider, HttpClient client)
    {
        var options = provider.GetRequiredService<IOptions<WingetUpdateClientOptions>>().Value;

        client.BaseAddress = new Uri(options.BaseUri, UriKind.Absolute);
        client.Timeout = options.ManifestRequestTimeout;
        client.DefaultRequestHeaders.Accept.Clear();
        client.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));
        // Removing first leaves one header value at most; an empty setting leaves the header
        // absent.
        client.DefaultRequestHeaders.Remove("Windows-Package-Manager");
        if (!string.IsNullOrWhiteSpace(options.WindowsPackageManagerHeader))
        {
            client.DefaultRequestHeaders.Add("Windows-Package-Manager", options.WindowsPackageManagerHeader);
        }

        client.DefaultRequestHeaders.Remove("Version");
        if (!string.IsNullOrWhiteSpace(options.ApiVersion))
        {
            client.DefaultRequestHeaders.Add("Version", options.ApiVersion);
        }
    }
}

public sealed class InstallerUpdateRegistrationOptions
{
    public string InstallerUpdateSectionName { get; set; } = "InstallerUpdate";

    public string WingetUpdateClientSectionName { get; set; } = "WingetUpdateClient";

    public bool ValidateOnStart { get; set; } = true;

    public string? DefaultStateDirectory { get; set; }

    public string? CurrentVersion { get; set; }

    /// <summary>
    /// A null or whitespace result falls back to CurrentVersion.
    /// </summary>
    public Func<IServiceProvider, string?>? CurrentVersionProvider { get; set; }
}
