/*
 * Enumerations for installer updates: when a download is wanted, how running a pending update
 * ended, and whether a staged update was set or cleared.
 */
using System.Text.Json.Serialization;

namespace ZalvoTia.Update;

public enum InstallerUpdateDownloadCondition
{
    DifferentVersion,
    RemoteVersionIsGreater
}

public enum InstallerUpdateExecutionStatus
{
    NoPendingUpdate,
    InstallerMissing,
    Started,
    FailedToStart
}

public enum StagedInstallerUpdateChangeKind
{
    Staged,
    Cleared
}
