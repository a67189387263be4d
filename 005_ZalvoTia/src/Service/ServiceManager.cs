/*
 * Changes how a Windows service starts through the service control manager. Windows only: every
 * failure throws Win32Exception, and the caller decides what to do with it.
 */
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;

namespace ZalvoTia.Service;

/// <summary>
/// The SCM handle is opened first and the service handle second. The nested finally blocks close
/// them in reverse order, so each opened handle is closed even when a later step throws.
/// </summary>
[SupportedOSPlatform("windows")]
public static class ServiceManager
{
    /// <summary>
    /// Passed for every setting that stays as it is.
    /// </summary>
    private const uint ServiceNoChange = 0xFFFFFFFF;

    /// <summary>
    /// startType is cast to uint and passed through unchanged, so the ServiceBootFlag values must
    /// equal the native start-type numbers.
    /// </summary>
    public static void UpdateServiceStartType(string serviceName, ServiceBootFlag startType)
    {
        // Passing null for the machine and database names selects the local machine and its
        // default database.
        IntPtr scm = OpenSCManager(null, null, ScmAccessRights.Connect);
        if (scm == IntPtr.Zero)
        {
            // GetLastWin32Error is read straight after the failing call, which works because
            // SetLastError is true on the import.
            throw new Win32Exception(Marshal.GetLastWin32Error(), "Failed to open the service control manager.");
        }

        try
        {
            IntPtr service = OpenService(scm, serviceName, ServiceAccessRights.QueryConfig | ServiceAccessRights.ChangeConfig);
            if (service == IntPtr.Zero)
            {
                throw new Win32Exception(Marshal.GetLastWin32Error(), $"Failed to open service '{serviceName}'.");
            }

            try
            {
                // ServiceNoChange for the type and error control, together with null strings and a
                // zero tag pointer, leaves every setting unchanged except the start type.
                if (!ChangeServiceConfig(service, ServiceNoChange, (uint)startType, ServiceNoChange,
                        null, null, IntPtr.Zero, null, null, null, null))
                {
                    throw new Win32Exception(Marshal.GetLastWin32Error(), $"Failed to change the start type of '{serviceName}'.");
                }
            }
            finally
            {
                // The service handle is released before the outer finally closes the manager
                // handle.
                CloseServiceHandle(service);
            }
        }
        finally
        {
            CloseServiceHandle(scm);
        }
    }

    /// <summary>
    /// The W entry points take UTF-16 strings, which matches CharSet.Unicode.
    /// </summary>
    [DllImport("advapi32.dll", EntryPoint = "OpenSCManagerW", CharSet = CharSet.Unicode, SetLastError = true)]
    private static extern IntPtr OpenSCManager(string? machineName, string? databaseName, ScmAccessRights desiredAccess);

    [DllImport("advapi32.dll", EntryPoint = "OpenServiceW", CharSet = CharSet.Unicode, SetLastError = true)]
    private static extern IntPtr OpenService(IntPtr scManager, string serviceName, ServiceAccessRights desiredAccess);

    [DllImport("advapi32.dll", EntryPoint = "ChangeServiceConfigW", CharSet = CharSet.Unicode, SetLastError = true)]
    [return: MarshalAs(UnmanagedType.Bool)]
    private static extern bool ChangeServiceConfig(IntPtr service, uint serviceType, uint startType, uint errorControl,
        string? binaryPathName, string? loadOrderGroup, IntPtr tagId, string? dependencies,
        string? serviceStartName, string? password, string? displayName);

    [DllImport("advapi32.dll", SetLastError = true)]
    [return: MarshalAs(UnmanagedType.Bool)]
    private static extern bool CloseServiceHandle(IntPtr handle);
}
