namespace ZalvoTia.Update;

/// <summary>
/// Options to control how the installer is launched.
/// </summary>
public sealed class InstallerUpdateExecutionOptions
{
	/// <summary>
	/// The arguments passed to the installer. Default is "/quiet /norestart" to attempt a silent install.
	/// </summary>
	public string Arguments { get; set; } = "/quiet /norestart";

	/// <summary>
	/// When the installer is an MSI, use these arguments for msiexec. Default is "/qn /norestart".
	/// </summary>
	public string MsiArguments { get; set; } = "/qn /norestart";

	/// <summary>
	/// Optional path to the msiexec executable. Defaults to the system msiexec.exe when not set.
	/// </summary>
	public string MsiexecPath { get; set; } = "msiexec.exe";

	/// <summary>
	/// Whether to use the operating system shell when starting the process. Default is false.
	/// </summary>
	public bool UseShellExecute { get; set; } = false;

	/// <summary>
	/// Whether the newly started process should create no window. Default is true to favor silent installers.
	/// </summary>
	public bool CreateNoWindow { get; set; } = true;
}
