/*
 * Declares the DHCP server states, each tagged with the name its protobuf schema uses.
 */
using pbr = global::Google.Protobuf.Reflection;

namespace Dorronor.Boot {
  public enum DhcpServerState {
    [pbr::OriginalName("NOT_AVAILABLE")] NotAvailable = 0,
    [pbr::OriginalName("OFF")] Off = 1,
    [pbr::OriginalName("STARTING")] Starting = 2,
    [pbr::OriginalName("STARTED")] Started = 3,
  }
}
