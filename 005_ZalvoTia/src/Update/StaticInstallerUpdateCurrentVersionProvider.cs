/*
 * Returns a fixed version given at construction; null is rejected, but empty strings are accepted.
 */
using System;

namespace ZalvoTia.Update;

public sealed class StaticInstallerUpdateCurrentVersionProvider : IInstallerUpdateCurrentVersionProvider
{
    private readonly string _version;

    public StaticInstallerUpdateCurrentVersionProvider(string version)
    {
        _version = version ?? throw new ArgumentNullException(nameof(version));
    }

    public string GetCurrentVersion()
    {
        return _version;
    }
}
