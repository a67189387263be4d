/*
 * Keeps the operator's settings as settings.json in a per-machine application-data folder and
 * writes a registry-update manifest beside it. Reading never throws: a missing, null or unreadable
 * file each yields defaults with no disk, server or key and an empty image list. Failures while
 * saving are only logged. The manifest is written first to the local folder and then to a
 * DORRONORDisklessClient folder on the content disk, whose path is built by swapping the working
 * directory's drive prefix for the client disk.
 */
using System.Text.Json;
using Microsoft.Extensions.Logging;
using MideRel.Shared.Models;

namespace MideRel.Shared.Services;
public class SettingsStorage
{
    /// <summary>
    /// Folder created under the rewritten working directory on the content disk to hold the
    /// manifest copy.
    /// </summary>
    private const string DisklessClientDirectoryName = "DORRONORDisklessClient";

    private readonly ILogger _logger;

    private readonly string _settingsFilePath;

    /// <summary>
    /// Always in the same folder as settings.json; its file name is reused for the content-disk
    /// copy.
    /// </summary>
    public string ManifestPath { get; }

    public SettingsStorage(ILogger<SettingsStorage> logger)
    {
        _logger = logger;

        var settingsDirectoryPath = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
            "Talriren",
            "MideRel");
        // Creates the folder up front so later reads and writes do not fail on a missing
        // directory; it does nothing if the folder already exists, and access errors here are not
        // caught.
        Directory.CreateDirectory(settingsDirectoryPath);

        _settingsFilePath = Path.Combine(settingsDirectoryPath, "settings.json");
        ManifestPath = Path.Combine(settingsDirectoryPath, "diskless_update_manifest.json");
    }

    public Settings GetSettings()
    {
        if (!File.Exists(_settingsFilePath))
        {
            _logger.LogInformation(
                "Settings file not found at {SettingsFilePath}. Returning default settings.",
                _settingsFilePath);
            return new Settings(
                ContentDisk: null,
                ClientDiskLetter: null,
                ServerType: null,
                Images: [],
                Server: null,
                ApiKey: null);
        }

        try
        {
            // Deserializes through the source-generated context; malformed JSON throws and reaches
            // the catch, which returns defaults.
            var settingsModel =
                JsonSerializer.Deserialize<Settings>(
                    File.ReadAllText(_settingsFilePath),
                    SettingsSerializerContext.Default.Settings);

            // A file holding the JSON literal null deserializes to null rather than throwing.
            if (settingsModel is null)
            {
                _logger.LogWarning("Deserialized settings are null. Returning default settings.");
                return new Settings(
                    ContentDisk: null,
                    ClientDiskLetter: null,
                    ServerType: null,
                    Images: [],
                    Server: null,
                    ApiKey: null);
            }

            return settingsModel;
        }
        catch (Exception ex)
        {
            _logger.LogWarning(
                ex,
                "Failed to read or deserialize settings from {SettingsFilePath}. Returning default settings.",
                _settingsFilePath);
            return new Settings(
                ContentDisk: null,
                ClientDiskLetter: null,
                ServerType: null,
                Images: [],
                Server: null,
                ApiKey: null);
        }
    }

    /// <summary>
    /// Persists the settings to the configuration file.
    /// </summary>
    public void SaveSettings(Settings settings)
    {
        // Overwrites the whole file; any error is logged and swallowed, so the caller gets no
        // signal that the save failed.
        try
        {
            var serializedSettings = JsonSerializer.Serialize(
                settings,
                SettingsSerializerContext.Default.Settings);
            File.WriteAllText(_settingsFilePath, serializedSettings);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Failed to save settings to {SettingsFilePath}.", _settingsFilePath);
        }
    }

    /// <summary>
    /// Creates a manifest that refreshes Dorronor registry settings, then copies that file to the content disk.
    /// Refreshing involves replacing the dashboard, resetting the workstation-service sync flag and setting the work dir.
    /// </summary>
    /// <remarks>Generates manifest and saves it to the %ProgramData%. Copies created manifest to the content disk</remarks>
    /// <param name="clientDisk">Content disk</param>
    /// <param name="workingDir">Work dir value.</param>
    public void GenerateManifest(string clientDisk, string workingDir)
    {
        // A blank working directory ends here, so no manifest is written and any earlier manifest
        // file stays as it was.
        if (string.IsNullOrWhiteSpace(workingDir))
        {
            _logger.LogWarning("Working directory is empty. Manifest generation skipped.");
            return;
        }

        // For example, working directory C:\Dorronor gives C:\Dorronor\Elauncher\dashboard.exe.
        var replacementDashboardPath = Path.Combine(workingDir, "Elauncher", "dashboard.exe");

        // In this $$ raw string single braces are literal and double braces interpolate. Each path
        // is passed through JsonSerializer.Serialize, so it appears as a quoted, escaped JSON
        // string; for example, C:\Dorronor becomes "C:\\Dorronor". The dword value is written as the
        // string "0".
        var manifestJson = $$"""
                             {
                                 "type": "manifest",
                                 "version": "1.1.0",
                                 "name": "Diskless updater",
                                 "components": [
                                     {
                                         "name": "Registry Configuration",
                                         "registry": [
                                             {
                                                 "root": "HKLM",
                                                 "key_path": "SOFTWARE\\Talriren",
                                                 "value_name": "CustomUI",
                                                 "value": {{JsonSerializer.Serialize(replacementDashboardPath)}},
                                                 "value_type": "string",
                                                 "operation": "set_value"
                                             },
                                             {
                                                 "root": "HKLM",
                                                 "key_path": "SOFTWARE\\Talriren",
                                                 "value_name": "DorronorWorkDir",
                                                 "value": {{JsonSerializer.Serialize(workingDir)}},
                                                 "value_type": "string",
                                                 "operation": "set_value"
                                             },
                                             {
                                                 "root": "HKLM",
                                                 "key_path": "SOFTWARE\\Talriren",
                                                 "value_name": "DisableSyncViaWorkstationService",
                                                 "value": "0",
                                                 "value_type": "dword",
                                                 "operation": "set_value"
                                             }
                                         ]
                                     }
                                 ]
                             }
                             """;

        try
        {
            // If the local write fails, the method returns and the content-disk copy is skipped
            // too.
            File.WriteAllText(ManifestPath, manifestJson);
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "Failed to generate manifest at {ManifestPath}", ManifestPath);
            return;
        }

        // Replaces the first two characters of the working directory, its drive prefix, with
        // clientDisk; for example, clientDisk E: and working directory C:\Dorronor give E:\Dorronor.
        workingDir = clientDisk + workingDir[2..];
        // Continuing the example, the copy lands at
        // E:\Dorronor\DORRONORDisklessClient\diskless_update_manifest.json.
        var targetDirectory = Path.Combine(workingDir, DisklessClientDirectoryName);
        var targetPath = Path.Combine(targetDirectory, Path.GetFileName(ManifestPath));
        try
        {
            // Copy failures are only logged, and the local manifest remains in place.
            Directory.CreateDirectory(targetDirectory);
            File.WriteAllText(targetPath, manifestJson);
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "Failed to copy manifest to {ManifestPath}", targetPath);
        }
    }
}
