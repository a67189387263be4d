/*
 * Finds the working folder once and keeps it in a static field. The DORRONOR_WORK_DIR environment
 * variable is tried first, then the DorronorWorkDir registry value on Windows, and otherwise a folder
 * under the common application data directory is used. ResolvePath puts that folder in place of
 * the $(DorronorWorkDir) token, and ClearCache makes the next read run the lookup again.
 */
using Microsoft.Win32;

namespace ZalvoTia.Utilities;

public static class DorronorPathResolver
{
    private const string RegistryKeyPath = @"SOFTWARE\Talriren";
    private const string RegistryValueName = "DorronorWorkDir";
    private const string EnvVarName = "DORRONOR_WORK_DIR";

    /// <summary>
    /// Both empty and null count as not yet resolved, so the first read of DorronorWorkDir always runs
    /// the lookup.
    /// </summary>
    private static string? _cachedWorkDir = string.Empty;

    public static string DorronorWorkDir
    {
        get
        {
            if (!string.IsNullOrWhiteSpace(_cachedWorkDir))
            {
                return _cachedWorkDir;
            }

            // 1. Check environment variable (cross-platform)
            var envValue = Environment.GetEnvironmentVariable(EnvVarName);
            if (!string.IsNullOrWhiteSpace(envValue))
            {
                _cachedWorkDir = envValue.Trim();
                return _cachedWorkDir;
            }

            // 2. Check Windows Registry
            if (OperatingSystem.IsWindows())
            {
                // Registry errors such as access denied are caught and ignored, so the lookup
                // falls through to the default folder.
                try
                {
                    using var key = Registry.LocalMachine.OpenSubKey(RegistryKeyPath);
                    if (key != null)
                    {
                        var regValue = key.GetValue(RegistryValueName) as string;
                        if (!string.IsNullOrWhiteSpace(regValue))
                        {
                            _cachedWorkDir = regValue.Trim();
                            return _cachedWorkDir;
                        }
                    }
                }
                catch
                {
                    // Ignore registry errors
                }
            }

            // 3. Default
            _cachedWorkDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Talriren");
            // The default is cached too, so later changes to the environment variable or the
            // registry are not seen until ClearCache is called.
            return _cachedWorkDir;
        }
    }

    /// <summary>
    /// Resolves the path by replacing the $(DorronorWorkDir) token with the actual work directory.
    /// </summary>
    public static string ResolvePath(string path)
    {
        if (string.IsNullOrWhiteSpace(path))
        {
            return path;
        }

        // The match ignores case and replaces every occurrence: with a work folder of C:\W,
        // "$(senetworkdir)\logs" becomes "C:\W\logs". A null or blank path is returned unchanged
        // by the check above.
        if (path.Contains("$(DorronorWorkDir)", StringComparison.OrdinalIgnoreCase))
        {
            return path.Replace("$(DorronorWorkDir)", DorronorWorkDir, StringComparison.OrdinalIgnoreCase);
        }

        return path;
    }

    /// <summary>
    /// Clears the cached work directory, forcing a re-read on next access.
    /// </summary>
    public static void ClearCache()
    {
        // Null counts as unresolved, so the next read of DorronorWorkDir runs the full lookup again.
        _cachedWorkDir = null;
    }
}
