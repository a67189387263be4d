using System;

namespace ZalvoTia.Update;

/// <summary>
/// Represents the result of a manual execution of a staged installer.
/// </summary>
public sealed record InstallerUpdateExecutionResult(
	InstallerUpdateExecutionStatus Status,
	string? TargetVersion,
	string? InstallerPath,
	Exception? Exception = null);
