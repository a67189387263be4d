/*
 * Current version when none is configured: the entry assembly's informational version, else its
 * assembly version.
 */
using System.Reflection;

namespace ZalvoTia.Update;

public sealed class DefaultInstallerUpdateCurrentVersionProvider : IInstallerUpdateCurrentVersionProvider
{
    public string GetCurrentVersion()
    {
        var assembly = Assembly.GetEntryAssembly() ?? typeof(DefaultInstallerUpdateCurrentVersionProvider).Assembly;
        return assembly.GetCustomAttribute<AssemblyInformationalVersionAttribute>()?.InformationalVersion
               ?? assembly.GetName().Version?.ToString()
               ?? string.Empty;
    }
}
