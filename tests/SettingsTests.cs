/*
 * Tests settings storage. They check the saved settings file and manifest, its copy on the content
 * disk, defaults for missing or broken files, and that the resolver passes saved values through.
 * All run in the serialized "settings" collection, and TestFiles removes the shared files after
 * each test.
 */
using System.Text.Json;
using Microsoft.Extensions.Logging.Abstractions;
using MideRel.Shared.Models;
using MideRel.Shared.Services;
using Xunit;

namespace MideRel.Tests;

/// <summary>
/// SettingsStorage keeps one settings.json per machine, so every test that touches it runs in
/// this collection, one at a time.
/// </summary>
[CollectionDefinition("settings", DisableParallelization = true)]
public class SettingsCollection { }

[Collection("settings")]
public class SettingsTests : IDisposable
{
    /// <summary>
    /// Uses the real machine-wide location; Dispose deletes the files so later tests start without
    /// saved settings.
    /// </summary>
    private readonly SettingsStorage _storage = new(NullLogger<SettingsStorage>.Instance);
    private readonly string _contentDisk = Directory.CreateTempSubdirectory("content").FullName;

    public void Dispose()
    {
        TestFiles.DeleteSettings(_storage);
        Directory.Delete(_contentDisk, true);
    }

    [Fact]
    public void SaveWritesSettingsAndManifestInBothPlacesAndLoadReturnsThem()
    {
        var settings = new Settings(_contentDisk, "E:", ServerType.DDC,
            [new Image("/images/a.vhdx", true)], "http://127.0.0.1:5000/", "key-1");
        // As MainViewModel.SaveSettingsInteractive does it.
        var workDir = Path.Combine("E:", "DORRONOR", "Talriren");
        _storage.GenerateManifest(_contentDisk, workDir);
        _storage.SaveSettings(settings);

        var loaded = _storage.GetSettings();
        // Images are compared apart, since record equality compares the collection by reference
        // while Assert.Equal on collections compares their elements.
        Assert.Equal(settings with { Images = loaded.Images }, loaded);
        Assert.Equal(settings.Images, loaded.Images);

        // settings.json sits in the same folder as the manifest and is written with snake_case
        // names and the server type as text.
        var json = File.ReadAllText(Path.Combine(Path.GetDirectoryName(_storage.ManifestPath), "settings.json"));
        Assert.Contains("\"content_disk\"", json);
        Assert.Contains("\"server_type\": \"DDC\"", json);

        // SaveSettings also copies the manifest under the content disk; the second registry value
        // of the first component must be the work directory.
        var copy = Path.Combine(_contentDisk, "DORRONOR", "Talriren", "DORRONORDisklessClient", "diskless_update_manifest.json");
        Assert.Equal(File.ReadAllText(_storage.ManifestPath), File.ReadAllText(copy));
        using var manifest = JsonDocument.Parse(File.ReadAllText(copy));
        var registry = manifest.RootElement.GetProperty("components")[0].GetProperty("registry");
        Assert.Equal(workDir, registry[1].GetProperty("value").GetString());
    }

    [Fact]
    public void MissingOrBrokenSettingsReadAsDefaults()
    {
        // A missing file reads as defaults; a file that is not valid JSON also gives defaults: a
        // null key and an empty image list.
        TestFiles.DeleteSettings(_storage);
        Assert.Null(_storage.GetSettings().ContentDisk);
        File.WriteAllText(Path.Combine(Path.GetDirectoryName(_storage.ManifestPath), "settings.json"), "{broken");
        var settings = _storage.GetSettings();
        Assert.Null(settings.ApiKey);
        Assert.Empty(settings.Images);
    }

    [Fact]
    public void ResolverKeepsSavedValuesWithoutTheRegistry()
    {
        // Effective settings keep the saved server and key, and a null server type stays null.
        _storage.SaveSettings(new Settings(_contentDisk, "E:", null, [], "http://server/", "saved-key"));
        var effective = new SettingsResolver(NullLogger<SettingsResolver>.Instance, _storage).GetEffectiveSettings();
        Assert.Equal("http://server/", effective.Server);
        Assert.Equal("saved-key", effective.ApiKey);
        Assert.Null(effective.ServerType);
    }
}

internal static class TestFiles
{
    /// <summary>
    /// Both files are found from the manifest folder; deleting an absent file raises no error, so
    /// this runs safely before and after tests.
    /// </summary>
    public static void DeleteSettings(SettingsStorage storage)
    {
        var folder = Path.GetDirectoryName(storage.ManifestPath);
        File.Delete(Path.Combine(folder, "settings.json"));
        File.Delete(storage.ManifestPath);
    }
}
