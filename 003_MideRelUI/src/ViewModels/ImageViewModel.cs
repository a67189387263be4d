/*
 * Patches a disk image by launching an external sync process. ImageViewModel
 * holds one image's path, last-update text and patching flag, and each change to these
 * re-evaluates whether Apply may run.
 */
namespace MideRel.UI.ViewModels
{
    using System;
    using CommunityToolkit.Mvvm.ComponentModel;
    using CommunityToolkit.Mvvm.Input;
    using Microsoft.Extensions.Logging;
    using MideRel.Shared.Configuration;
    using System.Diagnostics;
    using System.Globalization;
    using System.IO;
    using System.Windows;
    using Ookii.Dialogs.Wpf;
    using Microsoft.Extensions.Options;

    public partial class ImageViewModel : ObservableObject
    {
        private readonly ILogger<ImageViewModel> _logger;
        private readonly IOptions<AppOptions> _appOptions;
        /// <summary>
        /// Fixed for the lifetime of the instance; Apply checks the file exists before each run and
        /// passes it to the sync tool.
        /// </summary>
        private readonly string _manifestPath;

        [ObservableProperty]
        private string _path;

        [ObservableProperty]
        private string _lastUpdate;

        [ObservableProperty]
        private bool _saveSnapshot;

        [ObservableProperty]
        private bool _isPatching;

        /// <summary>
        /// Has no change notification of its own; the setter instead re-evaluates Apply through
        /// UpdateCommandStates.
        /// </summary>
        private bool _manifestGenerated;

        public bool ManifestGenerated
        {
            get => _manifestGenerated;
            set
            {
                _manifestGenerated = value;
                UpdateCommandStates();
            }
        }

        /// <summary>
        /// Set by the owner; when true, Apply asks before running and either raises
        /// SaveSettingsRequested or abandons the run.
        /// </summary>
        public bool AreGlobalSettingsDirty { get; set; }

        public RelayCommand BrowseImageCommand { get; }
        public RelayCommand ApplyCommand { get; }
        public RelayCommand DeleteCommand { get; }

        public event EventHandler? DeleteRequested;
        /// <summary>
        /// Raised whenever Path, IsPatching or ManifestGenerated changes, so an owner can recompute
        /// state that depends on all images.
        /// </summary>
        public event EventHandler? ApplyStateUpdated;
        public event EventHandler? SaveSettingsRequested;

        /// <summary>
        /// Commands are created before ManifestGenerated is assigned because its setter calls
        /// UpdateCommandStates, which notifies ApplyCommand.
        /// </summary>
        public ImageViewModel(ILogger<ImageViewModel> logger, IOptions<AppOptions> appOptions, bool manifestGenerated, string manifestPath)
        {
            BrowseImageCommand = new RelayCommand(BrowseImage);
            ApplyCommand = new RelayCommand(Apply, IsApplyEnabled);
            DeleteCommand = new RelayCommand(Delete);
            
            _logger = logger;
            _appOptions = appOptions;
            ManifestGenerated = manifestGenerated;
            _manifestPath = manifestPath;
        }

        partial void OnPathChanged(string value)
        {
            if (File.Exists(value))
            {
                var time = File.GetLastWriteTime(value);
                // A default timestamp yields null rather than a formatted date.
                LastUpdate = time == default ? null : FormatLastUpdate(time);
            }
            else
            {
                LastUpdate = null;
            }
            UpdateCommandStates();
        }

        partial void OnIsPatchingChanged(bool value) => UpdateCommandStates();

        private void BrowseImage()
        {
            var dialog = new VistaOpenFileDialog
            {
                Title = "Select Disk Image File",
                Filter = "VHD Files (*.vhd)|*.vhd;|All Files (*.*)|*.*",
                AddExtension = true
            };
            if (dialog.ShowDialog() == true)
                Path = dialog.FileName;
        }

        public void Apply()
        {
            if (!File.Exists(Path))
            {
                MessageBox.Show("Image file not found: " + Path, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            if (!File.Exists(_manifestPath))
            {
                MessageBox.Show("Manifest file not found: " + _manifestPath, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            // On Yes the save request is raised synchronously and patching continues; on No the
            // run stops before anything is launched.
            if (AreGlobalSettingsDirty)
            {
                if (MessageBox.Show("Save settings before run?", "Settings aren't saved", MessageBoxButton.YesNo, MessageBoxImage.Warning) == MessageBoxResult.Yes)
                    SaveSettingsRequested?.Invoke(this, EventArgs.Empty);
                else
                    return;
            }
            // Set before the process starts so Apply is disabled at once; it is cleared again in
            // the catch block or in OnSyncCompleted.
            IsPatching = true;
            var snapshotFlag = SaveSnapshot ? "--create-snapshot" : string.Empty;
            try
            {
                // ArgumentList passes each entry as a separate argument, so paths with spaces
                // reach the tool intact; the target becomes vhd: followed by the image path, for
                // example vhd:D:\img\a.vhd.
                var startInfo = new ProcessStartInfo(_appOptions.Value.DorronorSyncPath);
                startInfo.ArgumentList.Add("-manifest");
                startInfo.ArgumentList.Add(_manifestPath);
                startInfo.ArgumentList.Add("--target");
                startInfo.ArgumentList.Add("vhd:" + Path);
                if (snapshotFlag.Length > 0)
                    startInfo.ArgumentList.Add(snapshotFlag);
                var process = Process.Start(startInfo);
                // EnableRaisingEvents must be true for Exited to fire, and that handler is what
                // resets IsPatching and reports the result; it is attached first, so a tool that
                // has already exited still reaches it.
                process.Exited += OnSyncCompleted;
                process.EnableRaisingEvents = true;
            }
            catch (Exception ex)
            {
                IsPatching = false;
                _logger.LogWarning(ex, "Failed to patch {Image}", Path);
            }
        }

        private void OnSyncCompleted(object? sender, EventArgs e)
        {
            if (sender is not Process process)
                return;
            // Unsubscribing means the handler runs at most once per process.
            process.Exited -= OnSyncCompleted;
            // Exited is raised on a thread-pool thread, so the state change and message box are
            // marshalled to the UI thread.
            Application.Current.Dispatcher.Invoke(() =>
            {
                IsPatching = false;
                if (process.ExitCode != 0)
                {
                    _logger.LogWarning("Patching process exited with code {ExitCode} for image {Image}", process.ExitCode, Path);
                    MessageBox.Show($"Failed to patch image: {Path}\nExit Code: {process.ExitCode}", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                }
                else
                {
                    // The time shown is the moment the tool finished, not the image file's write
                    // time.
                    LastUpdate = FormatLastUpdate(DateTime.Now);
                    _logger.LogInformation("Successfully patched image {Image}", Path);
                }
            });
            process.Dispose();
        }

        private void Delete() => DeleteRequested?.Invoke(this, EventArgs.Empty);
        
        private void UpdateCommandStates()
        {
            // The null-conditional covers calls made before the command exists.
            ApplyCommand?.NotifyCanExecuteChanged();
            ApplyStateUpdated?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Apply needs a non-empty path, no run in progress and a generated manifest; whether the
        /// files exist is checked only when Apply runs.
        /// </summary>
        public bool IsApplyEnabled() => !string.IsNullOrEmpty(Path)
                                        && !IsPatching
                                        && ManifestGenerated;
        
        private string FormatLastUpdate(DateTime dateTime)
        {
            var culture = CultureInfo.CurrentCulture;

            // Remove seconds from ShortTimePattern
            var timePattern = culture.DateTimeFormat.ShortTimePattern;
            // For example, a pattern HH:mm:ss becomes HH:mm, while a pattern with no seconds is
            // unchanged.
            timePattern = timePattern.Replace(":ss", "").Replace(".ss", "");

            // Joins the culture's short date pattern and the trimmed time pattern with a space,
            // formatting in that same culture.
            return dateTime.ToString(culture.DateTimeFormat.ShortDatePattern + " " + timePattern, culture);
        }
    }
}
