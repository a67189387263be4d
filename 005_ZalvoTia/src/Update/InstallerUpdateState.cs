/*
 * Mutable record of a staged update with a parameterless constructor, so a serializer can create
 * it and then set properties. Both constructors set every unassigned string to empty, so no
 * property starts null.
 */
using System.Text.Json.Serialization;

namespace ZalvoTia.Update;

[JsonSerializable(typeof(InstallerUpdateState))]
internal sealed partial class InstallerUpdateJsonContext : JsonSerializerContext
{
}

internal sealed class InstallerUpdateState
{
    public InstallerUpdateState()
    {
        TargetVersion = string.Empty;
        InstallerPath = string.Empty;
        InstallerUrl = string.Empty;
        InstallerSha256 = string.Empty;
        InstallerArchitecture = string.Empty;
    }

    public InstallerUpdateState(string targetVersion, string installerPath)
    {
        TargetVersion = targetVersion;
        InstallerPath = installerPath;
        InstallerUrl = string.Empty;
        InstallerSha256 = string.Empty;
        InstallerArchitecture = string.Empty;
    }

    public string TargetVersion { get; set; }

    public string InstallerPath { get; set; }

    public string InstallerUrl { get; set; }

    public string InstallerSha256 { get; set; }

    public string InstallerArchitecture { get; set; }
}
