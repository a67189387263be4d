/*
 * Describes a staged installer. Version and path are required; URL, hash and architecture are
 * optional init-only extras. The event args carry the previous and current values, either possibly
 * null, plus the kind of change.
 */
using System;

namespace ZalvoTia.Update;

public sealed record StagedInstallerUpdate(string TargetVersion, string InstallerPath)
{
    public string? InstallerUrl { get; init; }

    public string? InstallerSha256 { get; init; }

    public string? InstallerArchitecture { get; init; }
}

public sealed class StagedInstallerUpdateChangedEventArgs : EventArgs
{
    public StagedInstallerUpdateChangedEventArgs(
        StagedInstallerUpdate? previous,
        StagedInstallerUpdate? current,
        StagedInstallerUpdateChangeKind changeKind)
    {
        Previous = previous;
        Current = current;
        ChangeKind = changeKind;
    }

    public StagedInstallerUpdate? Previous { get; }

    public StagedInstallerUpdate? Current { get; }

    public StagedInstallerUpdateChangeKind ChangeKind { get; }
}
