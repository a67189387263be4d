namespace ZalvoTia.AdminChannel;

/// <summary>
/// Represents a diskless workstation record with hardware and firmware information.
/// </summary>
/// <param name="Mac">The MAC address of the workstation.</param>
/// <param name="Ip">The IP address of the workstation.</param>
/// <param name="Hostname">The hostname of the workstation.</param>
/// <param name="VendorId">The PCI vendor identifier of the network interface card.</param>
/// <param name="DeviceId">The PCI device identifier of the network interface card.</param>
/// <param name="Subsystem">The PCI subsystem identifier.</param>
/// <param name="Revision">The PCI revision identifier.</param>
/// <param name="BiosVersion">The BIOS version of the workstation.</param>
/// <param name="MainboardManufacturer">The manufacturer of the motherboard.</param>
/// <param name="MainboardName">The model name of the motherboard.</param>
/// <param name="MainboardRevision">The revision of the motherboard.</param>
/// <param name="NicChipName">The name of the network interface card chip.</param>
/// <param name="TpmEnabled">Whether TPM is enabled on the workstation.</param>
/// <param name="FirmwareReleaseDate">The release date of the firmware.</param>
/// <param name="SecureBootStatus">The status of UEFI Secure Boot.</param>
public record AdminDisklessWorkstation(
    string Mac,
    string Ip,
    string Hostname,
    string VendorId,
    string DeviceId,
    string Subsystem,
    string Revision,
    string BiosVersion,
    string MainboardManufacturer,
    string MainboardName,
    string MainboardRevision,
    string NicChipName,
    string TpmEnabled,
    string FirmwareReleaseDate,
    string SecureBootStatus);
