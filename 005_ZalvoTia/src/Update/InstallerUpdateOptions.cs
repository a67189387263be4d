/*
 * Settings of the "InstallerUpdate" section: whether updates are checked, which remote versions are
 * downloaded, where staged installers and state.json live, and how often the check runs.
 */
using Microsoft.Extensions.Options;

namespace ZalvoTia.Update;

public sealed class InstallerUpdateOptions
{
    public bool Enabled { get; set; } = true;

    public InstallerUpdateDownloadCondition DownloadCondition { get; set; } = InstallerUpdateDownloadCondition.RemoteVersionIsGreater;

    /// <summary>
    /// Empty means the registration's default directory, else a folder under the temp path.
    /// </summary>
    public string? StateDirectory { get; set; }

    public TimeSpan CheckInterval { get; set; } = TimeSpan.FromHours(1);
}

public sealed class InstallerUpdateOptionsValidator : IValidateOptions<InstallerUpdateOptions>
{
    public ValidateOptionsResult Validate(string? name, InstallerUpdateOptions options)
    {
        ArgumentNullException.ThrowIfNull(options);

        if (!Enum.IsDefined(options.DownloadCondition))
        {
            return ValidateOptionsResult.Fail("DownloadCondition is not supported.");
        }

        if (options.CheckInterval <= TimeSpan.Zero)
        {
            return ValidateOptionsResult.Fail("CheckInterval must be positive.");
        }

        return ValidateOptionsResult.Success;
    }
}
