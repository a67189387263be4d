using System;
using System.Collections.Generic;

namespace ZalvoTia.AdminChannel {
    /// <summary>
    /// Represents a currently-connected workstation along with its disk activity, as
    /// reported in a <see cref="AdminWorkstationDataEvent"/>.
    /// </summary>
    /// <param name="Mac">MAC address of the workstation.</param>
    /// <param name="StartTime">When the workstation connected.</param>
    /// <param name="Disks">Per-disk metrics for this workstation.</param>
    public record AdminWorkstationSession(string Mac, DateTime StartTime, List<AdminWorkstationSessionDisk> Disks) { }

    /// <summary>
    /// Represents one disk's activity on a connected workstation, as reported in a
    /// <see cref="AdminWorkstationDataEvent"/>.
    /// </summary>
    /// <param name="DiskName">Logical name of the disk.</param>
    /// <param name="ReadRateBps">Read throughput, in bytes per second.</param>
    /// <param name="WriteRateBps">Write throughput, in bytes per second.</param>
    /// <param name="TotalReadBytes">Total bytes read since session start.</param>
    /// <param name="TotalWriteBytes">Total bytes written since session start.</param>
    public record AdminWorkstationSessionDisk(string DiskName, long ReadRateBps, long WriteRateBps, long TotalReadBytes, long TotalWriteBytes) { }
}
