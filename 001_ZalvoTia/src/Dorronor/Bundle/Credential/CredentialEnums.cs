/*
 * Declares the workstation session, update and work-mode states as protobuf enums, each value
 * tagged with its schema name.
 */
using pbr = global::Google.Protobuf.Reflection;

namespace Dorronor.Bundle.Credential {
  /// <summary>
  /// Online is zero, the protobuf default, so a message that leaves this field unset reads as
  /// Online.
  /// </summary>
  public enum WorkstationSessionState {
    [pbr::OriginalName("Online")] Online = 0,
    [pbr::OriginalName("Offline")] Offline = 1,
    [pbr::OriginalName("Deleted")] Deleted = 2,
    [pbr::OriginalName("NotAuthorized")] NotAuthorized = 3,
  }

  public enum WorkstationUpdateState {
    [pbr::OriginalName("None")] None = 0,
    [pbr::OriginalName("Updating")] Updating = 1,
  }

  public enum WorkstationWorkMode {
    [pbr::OriginalName("Normal")] Normal = 0,
    [pbr::OriginalName("Maintenance")] Maintenance = 1,
    [pbr::OriginalName("Reserved")] Reserved = 2,
    [pbr::OriginalName("InUse")] InUse = 3,
  }
}
