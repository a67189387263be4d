/*
 * Numeric constants and one struct layout for the Windows service control manager: service states,
 * access-right masks, start types, error-control levels, control codes and failure actions. Apart
 * from Unknown and NotFound, the numbers equal the Win32 service-API values, so they can pass to
 * native code as plain integers.
 */
using System.Runtime.InteropServices;

namespace ZalvoTia.Service;

/// <summary>
/// Stopped through Paused (1 to 7) equal the Win32 current-state codes; Unknown (-1) and NotFound
/// (0) fall outside that range, so they never clash with a real state.
/// </summary>
public enum ServiceState
{
    Unknown = -1,
    NotFound = 0,
    Stopped = 1,
    StartPending = 2,
    StopPending = 3,
    Running = 4,
    ContinuePending = 5,
    PausePending = 6,
    Paused = 7
}

/// <summary>
/// Bits combine, so AllAccess works out to 0xF0000 | 0x3F = 0xF003F.
/// </summary>
[Flags]
public enum ScmAccessRights
{
    Connect = 0x0001,
    CreateService = 0x0002,
    EnumerateService = 0x0004,
    Lock = 0x0008,
    QueryLockStatus = 0x0010,
    ModifyBootConfig = 0x0020,
    StandardRightsRequired = 0xF0000,
    /// <summary>Includes <see cref="StandardRightsRequired"/> and all other service-control manager rights defined by the platform.</summary>
    AllAccess = StandardRightsRequired | Connect | CreateService |
                EnumerateService | Lock | QueryLockStatus | ModifyBootConfig,
}

/// <summary>
/// AllAccess = 0xF0000 | 0x1FF | 0x10000 = 0xF01FF, because Delete's bit already lies inside
/// StandardRightsRequired.
/// </summary>
[Flags]
public enum ServiceAccessRights
{
    QueryConfig = 0x1,
    ChangeConfig = 0x2,
    QueryStatus = 0x4,
    EnumerateDependants = 0x8,
    Start = 0x10,
    Stop = 0x20,
    PauseContinue = 0x40,
    Interrogate = 0x80,
    UserDefinedControl = 0x100,
    Delete = 0x00010000,
    StandardRightsRequired = 0xF0000,
    /// <summary>Includes <see cref="StandardRightsRequired"/> and all other service rights defined by the platform.</summary>
    AllAccess = StandardRightsRequired | QueryConfig | ChangeConfig |
                QueryStatus | EnumerateDependants | Start | Stop | PauseContinue |
                Interrogate | UserDefinedControl | Delete,
}

public enum ServiceBootFlag
{
    Start = 0x00000000,
    SystemStart = 0x00000001,
    AutoStart = 0x00000002,
    DemandStart = 0x00000003,
    Disabled = 0x00000004
}

public enum ServiceError
{
    Ignore = 0x00000000,
    Normal = 0x00000001,
    Severe = 0x00000002,
    Critical = 0x00000003
}

public enum ServiceControl
{
    Stop = 0x01,
    Pause = 0x02,
    Continue = 0x03,
    Interrogate = 0x04,
    Shutdown = 0x05,
    ParamChange = 0x06,
    NetBindAdd = 0x07,
    NetBindRemove = 0x08,
    NetBindEnable = 0x09,
    NetBindDisable = 0x0A
}

public enum ServiceFailureActionType : uint
{
    None = 0x00000000,
    Restart = 0x00000001,
    Reboot = 0x00000002,
    RunCommand = 0x00000003
}

/// <summary>
/// Sequential layout keeps the single pointer where native code expects it; lpDescription is a raw
/// pointer, so whoever fills it must allocate the UTF-16 string and free it after use.
/// </summary>
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
public struct SERVICE_DESCRIPTION
{
    public IntPtr lpDescription;
}
