/*
 * Remote details of one installer: the version it installs, where to fetch it, its SHA-256 and its
 * architecture.
 */
namespace ZalvoTia.Update;

public sealed record InstallerUpdateInstallerMetadata(
    string TargetVersion,
    string InstallerUrl,
    string InstallerSha256,
    string InstallerArchitecture);
