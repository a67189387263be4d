/*
 * Builds and runs the host behind the tray application, ties the single main window to its view
 * model, and patches a disk image by launching an external sync process. App's constructor sets up
 * single-instance detection, configuration, NLog logging and the service registrations. OnStartup
 * starts the host and resolves the singleton view model and window, and a later launch reuses that
 * same window. MainWindow hides instead of closing unless shutdown is explicit. ImageViewModel
 * holds one image's path, last-update text and patching flag, and each change to these
 * re-evaluates whether Apply may run.
 */
namespace MideRel.UI
{
    using System;
    using System.Windows;
    using Microsoft.Extensions.Configuration;
    using Microsoft.Extensions.DependencyInjection;
    using Microsoft.Extensions.Hosting;
    using Microsoft.Extensions.Logging;
    using NLog.Extensions.Logging;
    using Sentry;
    using ZalvoTia.Observability;
    using ZalvoTia.Utilities;

    public partial class App : global::System.Windows.Application
    {
        /// <summary>
        /// Built once in the constructor; the window and view models are resolved from its service
        /// provider as singletons, so every resolution returns the same instance.
        /// </summary>
        private readonly global::Microsoft.Extensions.Hosting.IHost _app;


        public App()
        {
            // Attaching before the host is built means a second launch is detected from the start;
            // the handler below brings the running window forward.
            ZalvoTia.Utilities.SingleInstance.Attach();
            SingleInstance.NewInstanceDetected += SingleInstance_NewInstanceDetected;

            // Centralized observability/bootstrap setup
            var bootstrapOptions = new BootstrapOptions
            {
                SentryDsn = "https://00000000000000000000000000000000@sentry.example/0",
                ServiceName = "MideRelUI",
                ServiceNamespace = "DORRONOR",
                ServiceVersion = typeof(App).Assembly.GetName().Version?.ToString() ?? "unknown",
                NlogFileName = System.IO.Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                    "talriren", "logs", "diskless-cache-ui.log"),
                ConfigureSentry = sentryOptions => sentryOptions.DisableWinUiUnhandledExceptionIntegration()
            };

            var helper = new BootstrapHelper(bootstrapOptions);

            // Build the WPF host using centralized bootstrap + app configuration
            var builder = Host.CreateApplicationBuilder();
            // The bootstrap configuration is added first, so the same keys in the JSON files added
            // after it take precedence.
            builder.Configuration.AddConfiguration(helper.Configuration);
            // Both files are optional, and the environment-specific file comes last, so its values
            // override appsettings.json and a missing file leaves earlier values in place.
            builder.Configuration
                .AddJsonFile("appsettings.json", optional: true, reloadOnChange: true)
                .AddJsonFile($"appsettings.{builder.Environment.EnvironmentName}.json", optional: true, reloadOnChange: true);

            // Clearing the default providers leaves NLog as the only sink for every ILogger in the
            // application.
            builder.Logging
                .ClearProviders()
                .AddNLog(helper.LoggingConfiguration);

            // Register bootstrap options for DI consumers
            builder.Services.AddSingleton(bootstrapOptions);

            
            // UI-specific services
            builder.Services.AddSingleton<Views.MainWindow>();
            // Window and view model are both singletons, so the window's constructor receives the
            // same view model that OnStartup asks about starting hidden.
            builder.Services.AddSingleton<ViewModels.MainViewModel>();
            builder.Services.AddSingleton<Shared.Services.SettingsStorage>();
            builder.Services.AddSingleton<Shared.Services.SettingsResolver>();
            builder.Services.AddSingleton<Services.ServiceManager>();
            // Binds the App section to AppOptions; ImageViewModel reads the sync tool path from it
            // through IOptions each time Apply runs.
            builder.Services.Configure<Shared.Configuration.AppOptions>(
                builder.Configuration.GetSection("App"));

            _app = builder.Build();
        }
        
        /// <summary>
        /// The host is started before any window is resolved, so the window and view model are
        /// created only once its services are running.
        /// </summary>
        protected override async void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            if (_app is null)
            {
                Shutdown();
                return;
            }

            await _app.StartAsync();
            
            var vm = _app.Services.GetRequiredService<ViewModels.MainViewModel>();
            var window = _app.Services.GetRequiredService<Views.MainWindow>();
            
            // Resolving the window constructs it even when it stays hidden, which hooks
            // ShowWindowRequested so the view model can show it later.
            if (!vm.ShouldStartHidden())
                window.Show();
        }

        private void SingleInstance_NewInstanceDetected(object sender, NewInstanceEventArgs e)
        {
            if (_app is null)
                return;

            var mainWindow = _app.Services.GetRequiredService<Views.MainWindow>();
            // Show and Activate touch the window, so they run through the dispatcher whatever
            // thread raised the event; Activate brings an already visible window to the front.
            Dispatcher.Invoke(() =>
            {
                mainWindow.Show();
                mainWindow.Activate();
            });
        }

        /// <summary>
        /// Stops the host so its services shut down as the WPF application exits.
        /// </summary>
        protected override async void OnExit(ExitEventArgs e)
        {
            if (_app is not null)
                await _app.StopAsync();

            base.OnExit(e);
        }
    }
}

namespace MideRel.UI.Views
{
    using System;
    using System.Windows;
    
    public partial class MainWindow : global::ZalvoTia.WPF.Controls.UI2023.Window
    {
        public MainWindow(ViewModels.MainViewModel vm)
        {
            // Dispatcher.Invoke runs Show on the window's own thread, whichever thread raises the
            // request.
            vm.ShowWindowRequested += (s, e) => Dispatcher.Invoke(Show);
            
            DataContext = vm;
            InitializeComponent();
            // The icon is created here, not when the window first shows, so it is in the tray
            // even when the app starts hidden.
            Tray.ForceCreate(false);
        }

        private void Window_Closing(object? sender, System.ComponentModel.CancelEventArgs e)
        {
            // Unless the application shuts down only explicitly, closing is cancelled and the
            // window is hidden, so the singleton window survives for later Show calls.
            if (Application.Current.ShutdownMode != ShutdownMode.OnExplicitShutdown)
            {
                e.Cancel = true;
                Hide();
            }
        }

        /// <summary>
        /// Disposing the tray icon once the window has really closed removes it from the
        /// notification area.
        /// </summary>
        private void Window_Closed(object? sender, EventArgs e) => Tray.Dispose();
    }
}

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
            ApplyCommand       = new RelayCommand(Apply, IsApplyEnabled);
            DeleteCommand      = new RelayCommand(Delete);
            
            _logger         = logger;
            _appOptions     = appOptions;
            ManifestGenerated         = manifestGenerated;
            _manifestPath   = manifestPath;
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
                var p = Process.Start(startInfo);
                // EnableRaisingEvents must be true for Exited to fire, and that handler is what
                // resets IsPatching and reports the result; it is attached first, so a tool that
                // has already exited still reaches it.
                p.Exited += OnSyncCompleted;
                p.EnableRaisingEvents = true;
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
