/*
 * Reads boot settings from the DorronorBoot key under the local-machine registry hive, logging a
 * warning and returning an empty string when the key or a value is missing. The server address and
 * API key are held in fields after the first non-blank read, so later reads skip the registry. The
 * office name and the endpoint switch are read afresh on every access.
 */
using Microsoft.Extensions.Logging;
using Microsoft.Win32;

namespace ZalvoTia.Utilities;

[System.Runtime.Versioning.SupportedOSPlatform("windows")]
public class DorronorBootRegistryHelper
{
    private readonly ILogger _logger;
    private string _dorronorServerUrl = string.Empty;
    private string _dorronorServerApiKey = string.Empty;

    public DorronorBootRegistryHelper(ILogger<DorronorBootRegistryHelper> logger)
    {
        _logger = logger;
    }

    public string DorronorServerURL
    {
        get
        {
            // A blank field means nothing usable has been read yet, so every access goes back to
            // the registry until a value appears.
            if (!string.IsNullOrWhiteSpace(_dorronorServerUrl))
                return _dorronorServerUrl;

            using var key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Talriren\DorronorBoot");
            if (key == null)
            {
                _logger.LogWarning("Required DorronorBoot key not found in registry");
                return string.Empty;
            }

            var value = key.GetValue("DorronorServerAddress") as string;
            if (string.IsNullOrWhiteSpace(value))
            {
                _logger.LogWarning("There is no server endpoint in registry");
                return string.Empty;
            }

            _dorronorServerUrl = value.Trim();
            return _dorronorServerUrl;
        }
    }

    public string DorronorServerApiKey
    {
        get
        {
            if (!string.IsNullOrWhiteSpace(_dorronorServerApiKey))
            {
                return _dorronorServerApiKey;
            }

            using var key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Talriren\DorronorBoot");
            if (key == null)
            {
                _logger.LogWarning("Required DorronorBoot key not found in registry");
                return string.Empty;
            }

            // A value that exists but is not a string becomes null through the as cast, and the
            // check below treats that the same as a missing value.
            _dorronorServerApiKey = (key.GetValue("ApiKey", string.Empty) as string)?.Trim();
            if (string.IsNullOrWhiteSpace(_dorronorServerApiKey))
            {
                _logger.LogWarning("DORRONOR Boot API Key was not found in registry");
                return string.Empty;
            }

            return _dorronorServerApiKey;
        }
    }

    public string OfficeName
    {
        get
        {
            using var key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Talriren\DorronorBoot");
            if (key == null)
            {
                _logger.LogWarning("Required DorronorBoot key not found in registry");
                return string.Empty;
            }

            var officeName = key.GetValue("OfficeName") as string;
            if (string.IsNullOrWhiteSpace(officeName))
            {
                _logger.LogWarning("There is no office name in registry");
                return string.Empty;
            }

            return officeName.Trim();
        }
    }

    /// <summary>
    /// Check if Boot should use licensed content endpoints
    /// </summary>
    public bool UseLicensedContentEndpoint
    {
        get
        {
            using var key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Talriren\DorronorBoot");
            if (key == null)
            {
                _logger.LogDebug("DorronorBoot registry key not found, defaulting to legacy content endpoint");
                return false;
            }

            // Only a DWORD value (boxed as int) is honoured: 1 gives true and 0 gives false, while
            // a string "1" or a QWORD takes the false path below.
            var value = key.GetValue("UseLicensedContentEndpoint", 0);
            if (value is int intValue)
            {
                return intValue != 0;
            }

            _logger.LogDebug("UseLicensedContentEndpoint registry value not found or invalid, defaulting to legacy content endpoint");
            return false;
        }
    }
}
