/*
 * Stand-in for the vendor's sync tool, which can't be had:
 *   SyncTool -manifest <file> --target <folder | vhd:<image file>> [--create-snapshot]
 * It checks the manifest ({"type":"manifest","components":[...]}) and applies the registry
 * operations of its components (set_value, delete_value) to a JSON registry file at the target:
 * registry.json in a folder, or <image>.registry.json beside an image. --create-snapshot first
 * copies that file to <file>.snapshot. Exit code 0 on success, 1 on bad arguments, 2 on a bad
 * manifest, 3 on a bad target.
 */
using System.Text.Json;
using System.Text.Json.Nodes;

string? manifestPath = null, target = null;
var snapshot = false;
for (var i = 0; i < args.Length; i++)
{
    switch (args[i])
    {
        case "-manifest" when i + 1 < args.Length: manifestPath = args[++i]; break;
        case "--target" when i + 1 < args.Length: target = args[++i]; break;
        case "--create-snapshot": snapshot = true; break;
        default: return Fail(1, $"Unknown argument '{args[i]}'.");
    }
}

if (manifestPath is null || target is null)
{
    return Fail(1, "Usage: SyncTool -manifest <file> --target <folder | vhd:<file>> [--create-snapshot]");
}

JsonArray components;
try
{
    var manifest = JsonNode.Parse(File.ReadAllText(manifestPath))!;
    if ((string?)manifest["type"] != "manifest" || manifest["components"] is not JsonArray list)
    {
        return Fail(2, "The manifest needs \"type\": \"manifest\" and a components array.");
    }

    components = list;
}
catch (Exception ex) when (ex is IOException or JsonException or UnauthorizedAccessException or InvalidOperationException)
{
    return Fail(2, $"Cannot read the manifest: {ex.Message}");
}

string registryFile;
if (target.StartsWith("vhd:"))
{
    var image = target["vhd:".Length..];
    if (!File.Exists(image))
    {
        return Fail(3, $"Image '{image}' not found.");
    }

    registryFile = image + ".registry.json";
}
else
{
    try
    {
        Directory.CreateDirectory(target);
    }
    catch (Exception ex) when (ex is IOException or UnauthorizedAccessException or ArgumentException)
    {
        return Fail(3, $"Cannot use target '{target}': {ex.Message}");
    }

    registryFile = Path.Combine(target, "registry.json");
}

var registry = File.Exists(registryFile) ? JsonNode.Parse(File.ReadAllText(registryFile))!.AsObject() : new JsonObject();
if (snapshot && File.Exists(registryFile))
{
    File.Copy(registryFile, registryFile + ".snapshot", true);
}

var applied = 0;
foreach (var operation in components.SelectMany(c => c?["registry"]?.AsArray() ?? []))
{
    var keyName = $"{(string?)operation?["root"]}\\{(string?)operation?["key_path"]}";
    var valueName = (string?)operation?["value_name"];
    if (valueName is null)
    {
        return Fail(2, "A registry operation has no value_name.");
    }

    var key = registry[keyName] as JsonObject ?? new JsonObject();
    registry[keyName] = key;
    switch ((string?)operation!["operation"])
    {
        case "set_value":
            key[valueName] = new JsonObject { ["type"] = (string?)operation["value_type"], ["value"] = operation["value"]?.DeepClone() };
            break;
        case "delete_value":
            key.Remove(valueName);
            break;
        default:
            return Fail(2, $"Unknown registry operation '{(string?)operation["operation"]}'.");
    }

    applied++;
}

File.WriteAllText(registryFile, registry.ToJsonString(new JsonSerializerOptions { WriteIndented = true }));
Console.WriteLine($"Applied {applied} registry operation(s) to {registryFile}.");
return 0;

static int Fail(int code, string message)
{
    Console.Error.WriteLine(message);
    return code;
}
