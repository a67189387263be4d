/*
 * Lists disk kinds as a protobuf enum; Unknown is zero, so an unset field reads as Unknown.
 */
using pbr = global::Google.Protobuf.Reflection;

namespace Dorronor.Content.Cluster {
  public enum DiskType {
    [pbr::OriginalName("DISK_TYPE_UNKNOWN")] Unknown = 0,
    [pbr::OriginalName("DISK_TYPE_HDD")] Hdd = 1,
    [pbr::OriginalName("DISK_TYPE_SSD")] Ssd = 2,
    [pbr::OriginalName("DISK_TYPE_NVME")] Nvme = 3,
  }
}
