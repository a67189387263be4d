/*
 * Builds the settings actually used by merging the saved JSON settings with values read from the
 * DORRONOR Boot registry key under HKLM. Saved values win, and the registry only fills a server type,
 * server address or API key that is unset or blank. Registry failures are logged and treated as an
 * absent key, so GetEffectiveSettings always returns a result.
 */
using Microsoft.Extensions.Logging;
using Microsoft.Win32;
using MideRel.Shared.Models;

namespace MideRel.Shared.Services;

public sealed class SettingsResolver(ILogger<SettingsResolver> logger, SettingsStorage settingsStorage)
{
    private const string DorronorBootRegistryPath = @"SOFTWARE\Talriren\DorronorBoot";

    private readonly ILogger<SettingsResolver> _logger = logger ?? throw new ArgumentNullException(nameof(logger));
    private readonly SettingsStorage _settingsStorage = settingsStorage ?? throw new ArgumentNullException(nameof(settingsStorage));

    public Settings GetEffectiveSettings()
    {
        var savedSettings = _settingsStorage.GetSettings();
        var hasDorronorBootConfiguration = TryGetDorronorBootConfiguration(out var dorronorBootConfiguration);

        // ServerType becomes DorronorBoot whenever the key exists, even if both of its values are
        // missing. Server and ApiKey keep a non-blank saved value, otherwise take the registry
        // value, otherwise keep the saved blank or null value.
        return new Settings(
            savedSettings.ContentDisk,
            savedSettings.ClientDiskLetter,
            savedSettings.ServerType ?? (hasDorronorBootConfiguration ? ServerType.DorronorBoot : null),
            savedSettings.Images,
            !string.IsNullOrWhiteSpace(savedSettings.Server) ? savedSettings.Server : dorronorBootConfiguration?.ServerAddress ?? savedSettings.Server,
            !string.IsNullOrWhiteSpace(savedSettings.ApiKey) ? savedSettings.ApiKey : dorronorBootConfiguration?.ApiKey ?? savedSettings.ApiKey
            );
    }

    private bool TryGetDorronorBootConfiguration(out DorronorBootConfiguration? configuration)
    {
        configuration = null;

        try
        {
            using var key = Registry.LocalMachine.OpenSubKey(DorronorBootRegistryPath);
            // A missing key returns false without logging.
            if (key is null)
            {
                return false;
            }

            // Values stored as non-string types, such as a DWORD, become null through the as cast
            // instead of throwing.
            configuration = new DorronorBootConfiguration(
                key.GetValue("DorronorServerAddress") as string,
                key.GetValue("ApiKey") as string
                );
            return true;
        }
        catch (Exception exception)
        {
            _logger.LogWarning(exception, "Failed to resolve DORRONOR Boot configuration from registry");
            return false;
        }
    }

    private sealed record DorronorBootConfiguration(string? ServerAddress, string? ApiKey);
}
