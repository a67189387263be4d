/*
 * String identifiers for server and workstation error conditions. They cover DHCP and TFTP
 * startup, registry damage, network adapters, disk and writeback space, page-file placement, boot
 * images, TPM, the Windows installer and duplicate IP addresses.
 */
namespace ZalvoTia.Errors;

public static class ErrorId
{
    /// <summary>
    /// Each value equals its member name; renaming a member leaves the string unchanged, while
    /// editing the string changes what every receiver must compare against.
    /// </summary>
    public const string DhcpStartError = "DhcpStartError";
    public const string DhcpSocketAccessDenied = "DhcpSocketAccessDenied";
    public const string TftpBindingAddressNotAvailable = "TftpBindingAddressNotAvailable";
    public const string TftpBindingAddressInUse = "TftpBindingAddressInUse";
    public const string DorronorBootRegistryDamaged = "DorronorBootRegistryDamaged";
    public const string RequiredEndpointNotFound = "RequiredEndpointNotFound";
    public const string AvailableNicsNotFound = "AvailableNicsNotFound";
    public const string NicLowSpeed = "NicLowSpeed";
    public const string NicNotOperational = "NicNotOperational";
    public const string NicNotPresent = "NicNotPresent";
    public const string LowDiskSpace = "LowDiskSpace";
    public const string DiskFull = "DiskFull";
    public const string WritebackAllocationFailed = "WritebackAllocationFailed";
    public const string WritebackFilesTooBig = "WritebackFilesTooBig";
    public const string WritebackDiskLeakage = "WritebackDiskLeakage";
    public const string PageFileOnContentDisk = "PageFileOnContentDisk";
    public const string UnexpectedError = "UnexpectedError";
    public const string WorkstationNotFound = "WorkstationNotFound";
    public const string NoBootableImages = "NoBootableImages";
    public const string TpmEnabled = "TpmEnabled";
    public const string WinInstallerNotFound = "WinInstallerNotFound";
    public const string DuplicateIpAddress = "DuplicateIpAddress";
    public const string WritebackSpaceExhausted = "WritebackSpaceExhausted";
    public const string InvalidBootImage = "InvalidBootImage";
}
