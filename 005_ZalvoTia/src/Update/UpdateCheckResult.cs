/*
 * Result of an update check, created only through its factories because the constructor is
 * private. The four-argument factory stores null installer details as empty strings. The
 * one-argument overload leaves those details empty. Consumers therefore test for empty rather than
 * null.
 */
namespace ZalvoTia.Update;

public class UpdateCheckResult
{
    private UpdateCheckResult(
        bool isUpdateAvailable,
        string targetVersion,
        string installerUrl,
        string installerSha256,
        string installerArchitecture)
    {
        IsUpdateAvailable = isUpdateAvailable;
        TargetVersion = targetVersion;
        InstallerUrl = installerUrl;
        InstallerSha256 = installerSha256;
        InstallerArchitecture = installerArchitecture;
    }

    public bool IsUpdateAvailable { get; }

    public string TargetVersion { get; }

    public string InstallerUrl { get; }

    public string InstallerSha256 { get; }

    public string InstallerArchitecture { get; }

    public static UpdateCheckResult UpdateAvailable(string targetVersion)
    {
        return new UpdateCheckResult(true, targetVersion, string.Empty, string.Empty, string.Empty);
    }

    public static UpdateCheckResult UpdateAvailable(
        string targetVersion,
        string installerUrl,
        string installerSha256,
        string installerArchitecture)
    {
        return new UpdateCheckResult(
            true,
            targetVersion,
            installerUrl ?? string.Empty,
            installerSha256 ?? string.Empty,
            installerArchitecture ?? string.Empty);
    }

    /// <summary>
    /// One shared instance with every string empty; each access returns the same object.
    /// </summary>
    public static UpdateCheckResult NotAvailable { get; } =
        new(false, string.Empty, string.Empty, string.Empty, string.Empty);
}
