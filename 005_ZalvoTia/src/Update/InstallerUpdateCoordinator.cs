/*
 * Stages and runs installer updates. It asks the update client for a newer version, downloads the
 * installer into an update directory, and records the staged version in a state.json file there.
 * Later it either launches that installer or deletes it once the running version matches. The
 * semaphore guards both the state file and the cached _pendingUpdate, and every helper named
 * Unsafe expects its caller to hold it. Versions are reduced to a token, parsed into four numeric
 * parts and checked against the configured download condition. Reads that find a staged update
 * that no longer qualifies delete its installer and state as a side effect.
 */
using System;
using System.IO;
using System.IO.Abstractions;
using System.Security.Cryptography;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace ZalvoTia.Update;

/// <summary>
/// One instance serves all four interfaces, so the monitor, executor and metadata views share the
/// same lock, cache and state file.
/// </summary>
public sealed class InstallerUpdateCoordinator : IInstallerUpdateCoordinator, IInstallerUpdateMonitor, IInstallerUpdateExecutor, IInstallerUpdateRemoteMetadataProvider
{
	private readonly IOptionsMonitor<InstallerUpdateOptions> _optionsMonitor;
	private readonly IInstallerUpdateClient _updateClient;
	private readonly IInstallerUpdateClientWithMetadata _updateClientWithMetadata;
	private readonly IInstallerUpdateCurrentVersionProvider _currentVersionProvider;
	private readonly IFileSystem _fileSystem;
	private readonly ILogger<InstallerUpdateCoordinator> _logger;
	private readonly IProcessLauncher _processLauncher;
	/// <summary>
	/// A count of one makes this an async mutex. SemaphoreSlim is not reentrant, so Unsafe helpers
	/// never take it themselves. CheckAndStageUpdateAsync also calls CleanupIfUpdatedAsync before
	/// it takes the lock.
	/// </summary>
	private readonly SemaphoreSlim _stateLock = new SemaphoreSlim(1, 1);
	/// <summary>
	/// In-memory copy of the staged state. When this is null, the helpers fall back to reading
	/// state.json, so null means "not cached" as well as "nothing staged".
	/// </summary>
	private InstallerUpdateState? _pendingUpdate;

	public InstallerUpdateCoordinator(IOptionsMonitor<InstallerUpdateOptions> optionsMonitor, IInstallerUpdateClient updateClient, IInstallerUpdateClientWithMetadata updateClientWithMetadata, IInstallerUpdateCurrentVersionProvider currentVersionProvider, IFileSystem fileSystem, ILogger<InstallerUpdateCoordinator> logger, IProcessLauncher processLauncher)
	{
		_optionsMonitor = optionsMonitor ?? throw new ArgumentNullException(nameof(optionsMonitor));
		_updateClient = updateClient ?? throw new ArgumentNullException(nameof(updateClient));
		_updateClientWithMetadata = updateClientWithMetadata ?? throw new ArgumentNullException(nameof(updateClientWithMetadata));
		_currentVersionProvider = currentVersionProvider ?? throw new ArgumentNullException(nameof(currentVersionProvider));
		_fileSystem = fileSystem ?? throw new ArgumentNullException(nameof(fileSystem));
		_logger = logger ?? throw new ArgumentNullException(nameof(logger));
		_processLauncher = processLauncher ?? throw new ArgumentNullException(nameof(processLauncher));
	}

	/// <inheritdoc />
	public async Task<InstallerUpdateInstallerMetadata?> GetRemoteMetadataForPendingUpdateAsync(CancellationToken cancellationToken)
	{
		InstallerUpdateOptions options = _optionsMonitor.CurrentValue;
		string currentVersion = GetComparableVersionToken(_currentVersionProvider.GetCurrentVersion());
		string? targetVersion;
		string? installerUrl;

		// The lock is held only while the pending state is checked and copied out. The remote
		// metadata request after the finally block runs without it.
		await _stateLock.WaitAsync(cancellationToken).ConfigureAwait(false);
		try
		{
			InstallerUpdateState? state = await GetEligiblePendingStateUnsafeAsync(currentVersion, options.DownloadCondition, cancellationToken).ConfigureAwait(false);
			if (state is null)
			{
				return null;
			}

			targetVersion = state.TargetVersion;
			// A blank stored URL is passed on as a null hint rather than an empty string.
			installerUrl = string.IsNullOrWhiteSpace(state.InstallerUrl) ? null : state.InstallerUrl;
		}
		finally
		{
			_stateLock.Release();
		}

		// A state whose TargetVersion is blank gets no metadata request.
		if (string.IsNullOrWhiteSpace(targetVersion))
		{
			return null;
		}

		return await GetRemoteMetadataAsync(targetVersion, installerUrl, cancellationToken).ConfigureAwait(false);
	}

	/// <inheritdoc />
	public Task<InstallerUpdateInstallerMetadata?> GetRemoteMetadataAsync(string targetVersion, string? installerUrlHint, CancellationToken cancellationToken)
	{
		return _updateClientWithMetadata.GetInstallerMetadataAsync(targetVersion, installerUrlHint, cancellationToken);
	}

	/// <summary>
	/// Raised only after the lock is released, and exceptions from subscribers are caught and
	/// logged in RaisePendingUpdateChanged.
	/// </summary>
	public event EventHandler<StagedInstallerUpdateChangedEventArgs>? PendingUpdateChanged;

	public async ValueTask<StagedInstallerUpdate?> GetPendingUpdateAsync(CancellationToken cancellationToken)
	{
		InstallerUpdateOptions options = _optionsMonitor.CurrentValue;
		string currentVersion = GetComparableVersionToken(_currentVersionProvider.GetCurrentVersion());

		await _stateLock.WaitAsync(cancellationToken).ConfigureAwait(false);
		try
		{
			// This eligibility check may delete the installer and state.json, and the cache is set
			// to match whatever it returns.
			InstallerUpdateState? state = await GetEligiblePendingStateUnsafeAsync(currentVersion, options.DownloadCondition, cancellationToken).ConfigureAwait(false);
			if (state is null)
			{
				_pendingUpdate = null;
				return null;
			}

			_pendingUpdate = state;
			return CreateStagedUpdate(state);
		}
		finally
		{
			_stateLock.Release();
		}
	}

	public async Task CleanupIfUpdatedAsync(CancellationToken cancellationToken)
	{
		StagedInstallerUpdateChangedEventArgs? changedEventArgs = null;

		await _stateLock.WaitAsync(cancellationToken).ConfigureAwait(false);
		try
		{
			InstallerUpdateState? state = await LoadStateUnsafeAsync(cancellationToken).ConfigureAwait(false);
			if (state is null)
			{
				_pendingUpdate = null;
				return;
			}

			string currentVersion = GetComparableVersionToken(_currentVersionProvider.GetCurrentVersion());
			// A different version means the staged update has not been installed yet, so files are
			// kept and the loaded state is cached.
			if (!AreVersionsEquivalent(state.TargetVersion, currentVersion))
			{
				_logger.LogDebug(
					"Skipping update cleanup. Staged target version is {TargetVersion} but current version is {CurrentVersion}.",
					state.TargetVersion,
					currentVersion);
				_pendingUpdate = state;
				return;
			}

			// The previous value prefers the cached state over the one just read from disk.
			StagedInstallerUpdate previous = _pendingUpdate is null ? CreateStagedUpdate(state) : CreateStagedUpdate(_pendingUpdate);
			DeleteInstallerIfExists(state.InstallerPath);
			ClearStateUnsafe();
			_pendingUpdate = null;
			changedEventArgs = new StagedInstallerUpdateChangedEventArgs(previous, null, StagedInstallerUpdateChangeKind.Cleared);

			_logger.LogInformation(
				"Cleanup completed for installer staged for version {TargetVersion}.",
				state.TargetVersion);
		}
		finally
		{
			_stateLock.Release();
		}

		// Raising the event after release lets subscribers call back into this class without
		// blocking on the non-reentrant lock.
		RaisePendingUpdateChanged(changedEventArgs);
	}

	public async Task CheckAndStageUpdateAsync(CancellationToken cancellationToken)
	{
		InstallerUpdateOptions options = _optionsMonitor.CurrentValue;
		// When disabled, the update client is never contacted.
		if (!options.Enabled)
		{
			return;
		}

		// The remote check and version evaluation run before the lock is taken. Only the staging
		// step below needs it.
		UpdateCheckResult result = await _updateClient.CheckForUpdatesAsync(cancellationToken).ConfigureAwait(false);
		if (!result.IsUpdateAvailable || string.IsNullOrWhiteSpace(result.TargetVersion))
		{
			return;
		}

		string currentVersion = GetComparableVersionToken(_currentVersionProvider.GetCurrentVersion());
		UpdateCandidateEvaluation candidateEvaluation = EvaluateUpdateCandidate(result.TargetVersion, currentVersion, options.DownloadCondition);
		if (candidateEvaluation == UpdateCandidateEvaluation.Equivalent)
		{
			_logger.LogDebug(
				"Remote version {TargetVersion} matches current version {CurrentVersion}. Skipping update staging.",
				result.TargetVersion,
				currentVersion);
			// A remote version equal to the running one means any leftover staged installer can be
			// cleaned up.
			await CleanupIfUpdatedAsync(cancellationToken).ConfigureAwait(false);
			return;
		}

		if (candidateEvaluation == UpdateCandidateEvaluation.NotGreaterThanCurrent)
		{
			_logger.LogDebug(
				"Remote version {TargetVersion} is not greater than current version {CurrentVersion}. Skipping update staging.",
				result.TargetVersion,
				currentVersion);
			return;
		}

		if (candidateEvaluation == UpdateCandidateEvaluation.NotComparable)
		{
			_logger.LogWarning(
				"Remote version {TargetVersion} cannot be compared to current version {CurrentVersion} using download condition {DownloadCondition}. Skipping update staging.",
				result.TargetVersion,
				currentVersion,
				options.DownloadCondition);
			return;
		}

		StagedInstallerUpdateChangedEventArgs? changedEventArgs = null;

		await _stateLock.WaitAsync(cancellationToken).ConfigureAwait(false);
		try
		{
			// Prefers the cached state and only reads state.json when nothing is cached.
			InstallerUpdateState? currentState = _pendingUpdate ?? await LoadStateUnsafeAsync(cancellationToken).ConfigureAwait(false);
			if (currentState is not null)
			{
				bool sameVersion = AreVersionsEquivalent(currentState.TargetVersion, result.TargetVersion);
				bool fileReady = _fileSystem.File.Exists(currentState.InstallerPath);
				// A re-download is skipped only when the same version is staged and its installer
				// file still exists. A missing file, for example one deleted after a hash
				// mismatch, causes the download to run again.
				if (sameVersion && fileReady)
				{
					_pendingUpdate = currentState;
					return;
				}
			}

			// The download runs while the lock is held, so other state operations wait for it to
			// finish.
			string installerPath = await DownloadInstallerAsync(result.TargetVersion, result.InstallerUrl, cancellationToken).ConfigureAwait(false);
			InstallerUpdateState state = new InstallerUpdateState(result.TargetVersion, installerPath)
			{
				InstallerUrl = result.InstallerUrl,
				InstallerSha256 = result.InstallerSha256,
				InstallerArchitecture = result.InstallerArchitecture
			};

			StagedInstallerUpdate? previous = currentState is null ? null : CreateStagedUpdate(currentState);
			StagedInstallerUpdate current = CreateStagedUpdate(state);

			_pendingUpdate = state;
			// The new state is written before the old installer is deleted. Example: staged 2.0 at
			// Installer_2.0.exe, then remote 2.1 downloads to Installer_2.1.exe and removes the
			// 2.0 file. Re-staging the same version reuses the path, so nothing is deleted.
			await PersistStateUnsafeAsync(_pendingUpdate, cancellationToken).ConfigureAwait(false);
			// The installer of the replaced version is no longer needed.
			if (currentState is not null && currentState.InstallerPath != installerPath)
			{
				_fileSystem.File.Delete(currentState.InstallerPath);
			}
			changedEventArgs = new StagedInstallerUpdateChangedEventArgs(previous, current, StagedInstallerUpdateChangeKind.Staged);

			_logger.LogInformation(
				"Staged update {TargetVersion} at {InstallerPath}.",
				result.TargetVersion,
				installerPath);
		}
		finally
		{
			_stateLock.Release();
		}

		RaisePendingUpdateChanged(changedEventArgs);
	}

	/// <summary>
	/// Blank optional fields become null so consumers see one representation of "absent".
	/// </summary>
	private static StagedInstallerUpdate CreateStagedUpdate(InstallerUpdateState state)
	{
		if (state is null)
		{
			throw new ArgumentNullException(nameof(state));
		}

		return new StagedInstallerUpdate(state.TargetVersion, state.InstallerPath)
		{
			InstallerUrl = string.IsNullOrWhiteSpace(state.InstallerUrl) ? null : state.InstallerUrl,
			InstallerSha256 = string.IsNullOrWhiteSpace(state.InstallerSha256) ? null : state.InstallerSha256,
			InstallerArchitecture = string.IsNullOrWhiteSpace(state.InstallerArchitecture) ? null : state.InstallerArchitecture
		};
	}

	public async Task<InstallerUpdateExecutionResult> ExecutePendingUpdateAsync(InstallerUpdateExecutionOptions options, CancellationToken cancellationToken)
	{
		// A null argument means the default launch options: silent arguments, no shell, no window.
		if (options is null)
		{
			options = new InstallerUpdateExecutionOptions();
		}

		InstallerUpdateOptions updateOptions = _optionsMonitor.CurrentValue;
		string currentVersion = GetComparableVersionToken(_currentVersionProvider.GetCurrentVersion());

		await _stateLock.WaitAsync(cancellationToken).ConfigureAwait(false);
		try
		{
			InstallerUpdateState? state = await GetEligiblePendingStateUnsafeAsync(currentVersion, updateOptions.DownloadCondition, cancellationToken).ConfigureAwait(false);
			if (state is null)
			{
				return new InstallerUpdateExecutionResult(InstallerUpdateExecutionStatus.NoPendingUpdate, null, null);
			}

			// The hash is verified only when one was recorded with the staged state. Without one,
			// the file is launched unchecked.
			if (!string.IsNullOrWhiteSpace(state.InstallerSha256) &&
				!await InstallerMatchesSha256Async(state.InstallerPath, state.InstallerSha256, cancellationToken).ConfigureAwait(false))
			{
				InvalidDataException hashException = new InvalidDataException("The installer SHA-256 hash does not match the expected value.");
				_logger.LogError(hashException, "Installer located at {InstallerPath} does not match its expected SHA-256 hash.", state.InstallerPath);
				// Removed so that the next check downloads it again.
				_fileSystem.File.Delete(state.InstallerPath);
				// state.json is kept. The next eligibility read finds the installer missing and
				// clears the state.
				return new InstallerUpdateExecutionResult(InstallerUpdateExecutionStatus.FailedToStart, state.TargetVersion, state.InstallerPath, hashException);
			}

			System.Diagnostics.ProcessStartInfo startInfo;
			string extension = _fileSystem.Path.GetExtension(state.InstallerPath);
			// MSI packages run through msiexec. Example: with default options the arguments become
			// /i "<path>\Installer_2.1.msi" /qn /norestart. Trim drops the trailing space when
			// MsiArguments is empty.
			if (string.Equals(extension, ".msi", StringComparison.OrdinalIgnoreCase))
			{
				// A blank MsiexecPath falls back to msiexec.exe.
				string msiexecPath = string.IsNullOrWhiteSpace(options.MsiexecPath) ? "msiexec.exe" : options.MsiexecPath;
				string msiArgs = options.MsiArguments ?? string.Empty;
				string arguments = ("/i \"" + state.InstallerPath + "\" " + msiArgs).Trim();
				startInfo = new System.Diagnostics.ProcessStartInfo
				{
					FileName = msiexecPath,
					Arguments = arguments,
					UseShellExecute = options.UseShellExecute,
					CreateNoWindow = options.CreateNoWindow
				};
			}
			else
			{
				startInfo = new System.Diagnostics.ProcessStartInfo
				{
					FileName = state.InstallerPath,
					Arguments = options.Arguments ?? string.Empty,
					UseShellExecute = options.UseShellExecute,
					CreateNoWindow = options.CreateNoWindow
				};
			}

			try
			{
				// The staged file and state are left in place here. They are removed by
				// CleanupIfUpdatedAsync once the running version matches the target.
				_processLauncher.Start(startInfo);
				return new InstallerUpdateExecutionResult(InstallerUpdateExecutionStatus.Started, state.TargetVersion, state.InstallerPath);
			}
			catch (Exception ex)
			{
				_logger.LogError(ex, "Failed to start installer located at {InstallerPath}.", state.InstallerPath);
				return new InstallerUpdateExecutionResult(InstallerUpdateExecutionStatus.FailedToStart, state.TargetVersion, state.InstallerPath, ex);
			}
		}
		finally
		{
			_stateLock.Release();
		}
	}

	/// <summary>
	/// Hashes the whole file and compares the uppercase hex from Convert.ToHexString with the
	/// trimmed expected value, ignoring case.
	/// </summary>
	private async Task<bool> InstallerMatchesSha256Async(string installerPath, string expectedSha256, CancellationToken cancellationToken)
	{
		await using Stream stream = _fileSystem.File.OpenRead(installerPath);
		byte[] hash = await SHA256.HashDataAsync(stream, cancellationToken).ConfigureAwait(false);
		return string.Equals(Convert.ToHexString(hash), expectedSha256.Trim(), StringComparison.OrdinalIgnoreCase);
	}

	/// <summary>
	/// A null argument means nothing changed, so no event is raised.
	/// </summary>
	private void RaisePendingUpdateChanged(StagedInstallerUpdateChangedEventArgs? args)
	{
		if (args is null)
		{
			return;
		}

		try
		{
			PendingUpdateChanged?.Invoke(this, args);
		}
		catch (Exception ex)
		{
			_logger.LogWarning(ex, "Unhandled exception from PendingUpdateChanged subscriber.");
		}
	}

	/// <summary>
	/// A missing state file yields null. A malformed file makes the source-generated deserializer
	/// throw to the caller.
	/// </summary>
	private async Task<InstallerUpdateState?> LoadStateUnsafeAsync(CancellationToken cancellationToken)
	{
		string statePath = GetStateFilePath();
		if (!_fileSystem.File.Exists(statePath))
		{
			return null;
		}

		await using Stream stream = _fileSystem.File.OpenRead(statePath);
		return await JsonSerializer.DeserializeAsync(stream, InstallerUpdateJsonContext.Default.InstallerUpdateState, cancellationToken).ConfigureAwait(false);
	}

	/// <summary>
	/// Returns the staged state only when its installer exists and the evaluation says Eligible.
	/// Example: with DifferentVersion, a staged 1.9 while 2.0 runs is still eligible. With
	/// RemoteVersionIsGreater, it is deleted as NotGreaterThanCurrent.
	/// </summary>
	private async Task<InstallerUpdateState?> GetEligiblePendingStateUnsafeAsync(
		string currentVersion,
		InstallerUpdateDownloadCondition downloadCondition,
		CancellationToken cancellationToken)
	{
		InstallerUpdateState? state = _pendingUpdate ?? await LoadStateUnsafeAsync(cancellationToken).ConfigureAwait(false);
		if (state is null)
		{
			_pendingUpdate = null;
			return null;
		}

		// With the installer already gone, only the state needs clearing.
		if (!_fileSystem.File.Exists(state.InstallerPath))
		{
			_logger.LogWarning(
				"Pending installer not found at {InstallerPath}. Clearing state.",
				state.InstallerPath);
			ClearStateUnsafe();
			_pendingUpdate = null;
			return null;
		}

		UpdateCandidateEvaluation evaluation = EvaluateUpdateCandidate(state.TargetVersion, currentVersion, downloadCondition);
		if (evaluation == UpdateCandidateEvaluation.Eligible)
		{
			_pendingUpdate = state;
			return state;
		}

		// The installer is deleted before ClearStateUnsafe so the update directory can end up
		// empty and be removed.
		DeleteInstallerIfExists(state.InstallerPath);
		ClearStateUnsafe();
		_pendingUpdate = null;

		if (evaluation == UpdateCandidateEvaluation.Equivalent)
		{
			_logger.LogInformation(
				"Removing staged installer for version {TargetVersion} because it matches current version {CurrentVersion}.",
				state.TargetVersion,
				currentVersion);
		}
		else if (evaluation == UpdateCandidateEvaluation.NotGreaterThanCurrent)
		{
			_logger.LogInformation(
				"Removing staged installer for version {TargetVersion} because it is not greater than current version {CurrentVersion} and download condition {DownloadCondition} is configured.",
				state.TargetVersion,
				currentVersion,
				downloadCondition);
		}
		else
		{
			_logger.LogWarning(
				"Removing staged installer for version {TargetVersion} because it cannot be compared to current version {CurrentVersion} using download condition {DownloadCondition}.",
				state.TargetVersion,
				currentVersion,
				downloadCondition);
		}

		return null;
	}

	/// <summary>
	/// The directory is created first. File.Create truncates any existing state file, so the new
	/// JSON fully replaces the old one.
	/// </summary>
	private async Task PersistStateUnsafeAsync(InstallerUpdateState state, CancellationToken cancellationToken)
	{
		string updateRoot = GetUpdateRoot();
		string statePath = GetStateFilePath();
		_fileSystem.Directory.CreateDirectory(updateRoot);

		await using Stream stream = _fileSystem.File.Create(statePath);
		await JsonSerializer.SerializeAsync(stream, state, InstallerUpdateJsonContext.Default.InstallerUpdateState, cancellationToken).ConfigureAwait(false);
		await stream.FlushAsync(cancellationToken).ConfigureAwait(false);
	}

	/// <summary>
	/// The file name comes from the sanitized version and the URL extension. Example: version
	/// "2.1/beta" and a URL path ending in setup.msi with a query string give
	/// Installer_2.1_beta.msi. Uri.AbsolutePath excludes the query.
	/// </summary>
	private async Task<string> DownloadInstallerAsync(string targetVersion, string? installerUrl, CancellationToken cancellationToken)
	{
		string updateRoot = GetUpdateRoot();
		_fileSystem.Directory.CreateDirectory(updateRoot);

		string safeVersion = SanitizeVersionForFileName(targetVersion);

		string extension = ResolveInstallerFileExtension(installerUrl);
		string fileName = $"Installer_{safeVersion}{extension}";
		string installerPath = _fileSystem.Path.Combine(updateRoot, fileName);

		try
		{
			// The using scope ends inside the try, so the stream is closed before the catch block
			// tries to delete the file.
			await using Stream destination = _fileSystem.File.Create(installerPath);
			await _updateClient.DownloadInstallerAsync(targetVersion, destination, cancellationToken).ConfigureAwait(false);
			await destination.FlushAsync(cancellationToken).ConfigureAwait(false);
		}
		catch
		{
			// A partial download is removed, a failed delete is only logged, and the original
			// exception is rethrown.
			if (_fileSystem.File.Exists(installerPath))
			{
				try
				{
					_fileSystem.File.Delete(installerPath);
				}
				catch (Exception deleteException)
				{
					_logger.LogWarning(deleteException, "Failed to delete partially downloaded installer at {InstallerPath}.", installerPath);
				}
			}

			throw;
		}

		return installerPath;
	}

	/// <summary>
	/// A blank, relative or malformed URL, or one with no extension or an extension longer than ten
	/// characters including the dot, falls back to .exe.
	/// </summary>
	private static string ResolveInstallerFileExtension(string? installerUrl)
	{
		if (string.IsNullOrWhiteSpace(installerUrl))
		{
			return ".exe";
		}

		try
		{
			// UriKind.Absolute makes relative strings throw UriFormatException, which the empty
			// catch swallows.
			Uri uri = new Uri(installerUrl, UriKind.Absolute);
			string extension = Path.GetExtension(uri.AbsolutePath);

			if (!string.IsNullOrWhiteSpace(extension) && extension.Length <= 10)
			{
				// Keep it simple — allow whatever extension is present (exe, msi, log, etc.)
				return extension;
			}
		}
		catch
		{
			// Ignore malformed URLs and fall back to .exe
		}

		return ".exe";
	}

	/// <summary>
	/// The update directory is removed only when empty, so any installer still inside keeps it in
	/// place.
	/// </summary>
	private void ClearStateUnsafe()
	{
		string statePath = GetStateFilePath();
		string updateRoot = GetUpdateRoot();

		if (_fileSystem.File.Exists(statePath))
		{
			_fileSystem.File.Delete(statePath);
		}

		if (_fileSystem.Directory.Exists(updateRoot) && _fileSystem.Directory.GetFileSystemEntries(updateRoot).Length == 0)
		{
			_fileSystem.Directory.Delete(updateRoot);
		}
	}

	private void DeleteInstallerIfExists(string? installerPath)
	{
		if (string.IsNullOrWhiteSpace(installerPath))
		{
			return;
		}

		if (_fileSystem.File.Exists(installerPath))
		{
			_fileSystem.File.Delete(installerPath);
		}
	}

	/// <summary>
	/// Each invalid file-name character becomes an underscore. Length is preserved.
	/// </summary>
	private static string SanitizeVersionForFileName(string targetVersion)
	{
		char[] invalid = Path.GetInvalidFileNameChars();
		char[] chars = new char[targetVersion.Length];
		for (int i = 0; i < targetVersion.Length; i++)
		{
			char character = targetVersion[i];
			chars[i] = Array.IndexOf(invalid, character) >= 0 ? '_' : character;
		}

		return new string(chars);
	}

	private static bool AreVersionsEquivalent(string expected, string actual)
	{
		expected = GetComparableVersionToken(expected);
		actual = GetComparableVersionToken(actual);

		// Handle empty inputs
		if (string.IsNullOrWhiteSpace(expected) || string.IsNullOrWhiteSpace(actual))
		{
			// When one side is blank, the versions count as equal only if both are blank.
			return string.Equals(expected ?? string.Empty, actual ?? string.Empty, StringComparison.OrdinalIgnoreCase);
		}

		// Try to parse and compare normalized versions
		if (TryNormalizeVersion(expected, out Version? v1) && TryNormalizeVersion(actual, out Version? v2))
		{
			if (v1 is not null && v2 is not null)
			{
				return v1.Equals(v2);
			}
		}

		// Fallback to string comparison
		return string.Equals(expected, actual, StringComparison.OrdinalIgnoreCase);
	}

	private static UpdateCandidateEvaluation EvaluateUpdateCandidate(
		string candidateVersion,
		string currentVersion,
		InstallerUpdateDownloadCondition downloadCondition)
	{
		if (AreVersionsEquivalent(candidateVersion, currentVersion))
		{
			return UpdateCandidateEvaluation.Equivalent;
		}

		if (downloadCondition == InstallerUpdateDownloadCondition.DifferentVersion)
		{
			return UpdateCandidateEvaluation.Eligible;
		}

		if (downloadCondition != InstallerUpdateDownloadCondition.RemoteVersionIsGreater)
		{
			throw new ArgumentOutOfRangeException(
				nameof(downloadCondition),
				downloadCondition,
				"Unsupported installer update download condition.");
		}

		// Either side lacking a leading numeric part, such as "nightly", gives NotComparable.
		if (!TryCompareVersions(candidateVersion, currentVersion, out int comparison))
		{
			return UpdateCandidateEvaluation.NotComparable;
		}

		return comparison > 0
			? UpdateCandidateEvaluation.Eligible
			: UpdateCandidateEvaluation.NotGreaterThanCurrent;
	}

	/// <summary>
	/// Example: " v2.3.1+abc (x64)" is trimmed, loses its leading v, is cut at the plus and then at
	/// the first space, giving "2.3.1".
	/// </summary>
	private static string GetComparableVersionToken(string? version)
	{
		if (string.IsNullOrWhiteSpace(version))
		{
			return string.Empty;
		}

		version = version.Trim();

		if (version.StartsWith("v", StringComparison.OrdinalIgnoreCase))
		{
			version = version.Substring(1);
		}

		int plusIndex = version.IndexOf('+');
		if (plusIndex >= 0)
		{
			version = version.Substring(0, plusIndex);
		}

		int spaceIndex = version.IndexOf(' ');
		if (spaceIndex >= 0)
		{
			version = version.Substring(0, spaceIndex);
		}

		return version.Trim();
	}

	private static bool TryCompareVersions(string left, string right, out int comparison)
	{
		comparison = 0;
		left = GetComparableVersionToken(left);
		right = GetComparableVersionToken(right);

		if (!TryNormalizeVersion(left, out Version? leftVersion) ||
			!TryNormalizeVersion(right, out Version? rightVersion) ||
			leftVersion is null ||
			rightVersion is null)
		{
			return false;
		}

		comparison = leftVersion.CompareTo(rightVersion);
		return true;
	}

	/// <summary>
	/// Scans the leading run of digits and dots, trims outer dots and drops empty segments, so
	/// "1..2" parses as 1.2. More than four parts, or a part that overflows int, fails.
	/// </summary>
	private static bool TryNormalizeVersion(string input, out Version? version)
	{
		version = null;
		if (string.IsNullOrWhiteSpace(input))
		{
			return false;
		}

		input = GetComparableVersionToken(input);

		// Find the longest prefix that looks like version numbers (digits and dots)
		int i = 0;
		while (i < input.Length)
		{
			char c = input[i];
			if (char.IsDigit(c) || c == '.')
			{
				i++;
				continue;
			}
			break;
		}

		if (i == 0)
		{
			return false;
		}

		string candidate = input.Substring(0, i).Trim('.');
		if (string.IsNullOrWhiteSpace(candidate))
		{
			return false;
		}

		string[] parts = candidate.Split('.', StringSplitOptions.RemoveEmptyEntries);
		if (parts.Length is < 1 or > 4)
		{
			return false;
		}

		// Parse numbers
		int major = 0, minor = 0, build = 0, revision = 0;
		bool ok = int.TryParse(parts[0], out major);
		if (!ok)
		{
			return false;
		}

		if (parts.Length > 1 && !int.TryParse(parts[1], out minor))
		{
			return false;
		}

		if (parts.Length > 2 && !int.TryParse(parts[2], out build))
		{
			return false;
		}

		if (parts.Length > 3 && !int.TryParse(parts[3], out revision))
		{
			return false;
		}

		// Construct a normalized Version with Major.Minor.Build.Revision order semantics
		version = new Version(major, minor, build, revision);
		return true;
	}

	private enum UpdateCandidateEvaluation
	{
		Eligible = 0,
		Equivalent = 1,
		NotGreaterThanCurrent = 2,
		NotComparable = 3
	}

	/// <summary>
	/// Options are re-read on every call, so a changed StateDirectory takes effect for the next
	/// state and installer path.
	/// </summary>
	private string GetUpdateRoot()
	{
		InstallerUpdateOptions options = _optionsMonitor.CurrentValue;
		return ResolveStateDirectory(_fileSystem, options);
	}

	private string GetStateFilePath()
	{
		string root = GetUpdateRoot();
		return _fileSystem.Path.Combine(root, "state.json");
	}

	/// <summary>
	/// A blank StateDirectory falls back to a fixed two-level subfolder under the system temp path.
	/// </summary>
	private static string ResolveStateDirectory(IFileSystem fileSystem, InstallerUpdateOptions options)
	{
		if (!string.IsNullOrWhiteSpace(options.StateDirectory))
		{
			return options.StateDirectory;
		}

		return fileSystem.Path.Combine(fileSystem.Path.GetTempPath(), "Dorronor", "Updates");
	}
}
