/*
 * Holds the state of the settings window and turns the staff's edits into saved settings and
 * service start and stop calls. Saved settings are loaded once through SettingsResolver during
 * construction, with dirty tracking suppressed, and a snapshot of the editable values then becomes
 * the baseline. Every later edit of a tracked property, or of an image's path or snapshot flag,
 * rebuilds the snapshot and compares it with that baseline to set IsDirty. IsDirty gates the Run
 * and Save commands and is pushed to every image. Saving writes the manifest and the settings
 * through SettingsStorage and resets the baseline, while running and stopping go through
 * ServiceManager.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using MideRel.Shared.Configuration;
using MideRel.Shared.Models;
using MideRel.Shared.Services;
using MideRel.UI.Services;
using ZalvoTia.Observability;

namespace MideRel.UI.ViewModels;

public class MainViewModel : ObservableObject
{
    private readonly ILogger<MainViewModel> _logger;
    private readonly ILoggerFactory _loggerFactory;
    private readonly IOptions<AppOptions> _appOptions;
    private readonly BootstrapOptions _bootstrapOptions;
    private readonly ServiceManager _serviceManager;
    private readonly SettingsStorage _settingsStorage;
    private readonly SettingsResolver _settingsResolver;

    private Disk? _selectedDisk;
    private string? _clientDiskLetter;
    private string? _server;
    private string? _apiKey;
    private string? _disklessClientPath;
    private bool _showPatchInstruction;
    private bool _isRunning;
    private bool _isUpdateRunning;
    private ServerType? _selectedServerType;
    private bool _isDirty;
    /// <summary>
    /// While true, UpdateDirtyState does nothing, so loading saved values in Init does not mark the
    /// form as changed.
    /// </summary>
    private bool _suppressDirtyTracking;
    /// <summary>
    /// Baseline snapshot of the last loaded or saved values; it starts with every field null and no
    /// images until Init replaces it.
    /// </summary>
    private SettingsSignature _lastSavedSignature = new(null, null, null, Array.Empty<Image>(), null, null);

    public Disk? SelectedDisk
    {
        get => _selectedDisk;
        set
        {
            if (SetProperty(ref _selectedDisk, value))
            {
                UpdateDirtyState();
                RunCommand.NotifyCanExecuteChanged();
            }
        }
    }
    public string? ClientDiskLetter
    {
        get => _clientDiskLetter;
        set
        {
            // The flag is pushed to every image on each assignment, even when the value is
            // unchanged, but only a real change triggers the dirty check. Path.IsPathRooted
            // decides the flag, so "E:\" or "E:" gives true while "E" or null gives false.
            var changed = SetProperty(ref _clientDiskLetter, value);
            var isRooted = value is not null && Path.IsPathRooted(value);
            foreach (var image in Images)
            {
                image.ManifestGenerated = isRooted;
            }

            if (changed)
            {
                UpdateDirtyState();
            }
        }
    }
    public ServerType? SelectedServerType
    {
        get => _selectedServerType;
        set
        {
            if (SetProperty(ref _selectedServerType, value))
            {
                // The patch instruction is shown only for the DDC server type and hidden for every
                // other value, including null.
                ShowPatchInstruction = value == ServerType.DDC;
                UpdateDirtyState();
            }
        }
    }

    public string? Server
    {
        get => _server;
        set
        {
            if (SetProperty(ref _server, value))
            {
                UpdateDirtyState();
                RunCommand.NotifyCanExecuteChanged();
            }
        }
    }

    public string? ApiKey
    {
        get => _apiKey;
        set
        {
            if (SetProperty(ref _apiKey, value))
            {
                UpdateDirtyState();
                RunCommand.NotifyCanExecuteChanged();
            }
        }
    }

    public bool ShowPatchInstruction
    {
        get => _showPatchInstruction;
        set => SetProperty(ref _showPatchInstruction, value);
    }

    public ObservableCollection<Disk> Disks { get; }
    public ObservableCollection<ServerType> ServerTypes { get; }
    public ObservableCollection<ImageViewModel> Images { get; }
    
    public bool IsRunning
    {
        get => _isRunning;
        set
        {
            if (SetProperty(ref _isRunning, value))
            {
                OnPropertyChanged(nameof(CanEditSettings));
                SaveSettingsCommand.NotifyCanExecuteChanged();
            }
        }
    }

    /// <summary>
    /// Settings can be edited only while the service is not running; the IsRunning setter raises
    /// the change notification for this derived value and refreshes the Save command.
    /// </summary>
    public bool CanEditSettings => !IsRunning;
    public bool IsDirty
    {
        get => _isDirty;
        private set
        {
            if (SetProperty(ref _isDirty, value))
            {
                RunCommand.NotifyCanExecuteChanged();
                SaveSettingsCommand.NotifyCanExecuteChanged();
                foreach (var image in Images)
                {
                    // Every image gets the same flag so its own controls can react to unsaved
                    // global settings.
                    image.AreGlobalSettingsDirty = value;
                }
            }
        }
    }

    public string? DisklessClientPath
    {
        get => _disklessClientPath;
        set => SetProperty(ref _disklessClientPath, value);
    }

    public string Title => $"MideRel v{_bootstrapOptions.ServiceVersion}";

    public bool IsUpdateRunning
    {
        get => _isUpdateRunning;
        set => SetProperty(ref _isUpdateRunning, value);
    }

    public RelayCommand ShowWindowCommand { get; }
    public RelayCommand ExitApplicationCommand { get; }
    public RelayCommand AddImageCommand { get; }
    public RelayCommand RunCommand { get; }
    public RelayCommand StopCommand { get; }
    public RelayCommand ApplyAllCommand { get; }
    public RelayCommand SaveSettingsCommand { get; }

    public event EventHandler? ShowWindowRequested;

    public MainViewModel(ILoggerFactory loggerFactory,
        IOptions<AppOptions> appOptions,
        SettingsStorage settingsStorage,
        SettingsResolver settingsResolver,
        BootstrapOptions bootstrapOptions,
        ServiceManager serviceManager)
    {
        ServerTypes = new ObservableCollection<ServerType>(Enum.GetValues<ServerType>());
        // Images must exist before any property setter below runs, because the setters call
        // UpdateDirtyState, which reads Images.
        Images = [];
        _loggerFactory = loggerFactory;
        _appOptions = appOptions;
        _logger = loggerFactory.CreateLogger<MainViewModel>();
        _settingsStorage = settingsStorage;
        _settingsResolver = settingsResolver;
        _bootstrapOptions = bootstrapOptions;
        _serviceManager = serviceManager;
        // All commands are created before SelectedDisk and SelectedServerType are assigned,
        // because those setters reach RunCommand and SaveSettingsCommand directly or through
        // IsDirty, and a null command there would throw.
        RunCommand = new RelayCommand(Run, CanRun);
        ShowWindowCommand = new RelayCommand(() => ShowWindowRequested?.Invoke(this, EventArgs.Empty));
        ExitApplicationCommand = new RelayCommand(Application.Current.Shutdown);
        AddImageCommand = new RelayCommand(() => AddImage());
        StopCommand = new RelayCommand(Stop);
        ApplyAllCommand = new RelayCommand(ApplyAll, IsApplyAllEnabled);
        SaveSettingsCommand = new RelayCommand(SaveSettingsInteractive, CanSaveSettings);

        Disks = new ObservableCollection<Disk>(DriveInfo.GetDrives()
            .Where(d =>
            {
                // CD-ROM drives and drives that are not ready are left out, and a drive whose
                // properties throw is treated as unusable instead of aborting the list.
                try { return d.DriveType != DriveType.CDRom && d.IsReady; }
                catch { return false; }
            })
            .Select(d => new Disk(d.Name, d.VolumeLabel)));
        // These defaults are set while dirty tracking is still active, so IsDirty can briefly turn
        // true against the empty initial baseline; Init resets it right after.
        SelectedDisk = Disks.Count > 0 ? Disks[0] : null;
        SelectedServerType = ServerType.S3;

        Init();
    }

    private void Init()
    {
        _suppressDirtyTracking = true;
        var settings = _settingsResolver.GetEffectiveSettings();
        if (Disks.Count > 0)
        {
            // When the saved content disk is not present, the first listed disk is used instead,
            // and because the baseline is taken afterwards this fallback is not shown as an
            // unsaved change.
            SelectedDisk = Disks.FirstOrDefault(d => d.Name == settings.ContentDisk) ?? Disks[0];
        }

        // This is set before any image is added, so the setter finds no images yet and each loaded
        // image gets its flag only from the constructor argument in AddImage.
        ClientDiskLetter = settings.ClientDiskLetter;
        SelectedServerType = settings.ServerType;
        Server = settings.Server;
        ApiKey = settings.ApiKey;

        foreach (var image in settings.Images)
        {
            var imageVm = AddImage();
            imageVm.Path = image.Path;
            imageVm.SaveSnapshot = image.SaveSnapshot;
        }

        // The baseline is taken while tracking is still suppressed and after all values and images
        // are in place, which clears IsDirty.
        SetSavedSignatureFromCurrent();
        _suppressDirtyTracking = false;
        // The service state is read after loading; IsRunning does not affect the dirty state.
        IsRunning = _serviceManager.IsRunning;
    }

    /// <summary>
    /// Reads the saved settings afresh rather than the form's values, and starts hidden only when
    /// they pass HasValidStartupConfiguration and the service is running or set to start
    /// automatically.
    /// </summary>
    public bool ShouldStartHidden()
    {
        var settings = _settingsResolver.GetEffectiveSettings();
        if (!HasValidStartupConfiguration(settings))
        {
            return false;
        }

        return _serviceManager.IsRunning || _serviceManager.IsScheduledToRun;
    }

    /// <summary>
    /// Creates an image entry wired to this view model. The four handlers subscribed here must
    /// match the four removed in OnDeleteImage, or a deleted image would still drive this view
    /// model.
    /// </summary>
    private ImageViewModel AddImage()
    {
        var imageLogger = _loggerFactory.CreateLogger<ImageViewModel>();
        // The same rule as the ClientDiskLetter setter, so "E" enables no image here either.
        var imageVm = new ImageViewModel(imageLogger, _appOptions,
            ClientDiskLetter is not null && Path.IsPathRooted(ClientDiskLetter), _settingsStorage.ManifestPath)
        {
            // The setter only pushes changes, so an image added to a dirty form starts dirty.
            AreGlobalSettingsDirty = IsDirty
        };
        imageVm.DeleteRequested += OnDeleteImage;
        imageVm.ApplyStateUpdated += OnApplyStateUpdated;
        imageVm.SaveSettingsRequested += OnSaveSettingsRequested;
        imageVm.PropertyChanged += OnImagePropertyChanged;
        Images.Add(imageVm);
        OnPropertyChanged(nameof(Images));
        UpdateDirtyState();
        return imageVm;
    }

    private void OnSaveSettingsRequested(object? sender, EventArgs e)
    {
        SaveSettingsInteractive();
    }

    private void OnImagePropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        // Only Path and SaveSnapshot are part of the settings snapshot, so changes to other image
        // properties do not trigger a dirty check.
        if (e.PropertyName is nameof(ImageViewModel.Path) or nameof(ImageViewModel.SaveSnapshot))
        {
            UpdateDirtyState();
        }
    }

    private void OnApplyStateUpdated(object? sender, EventArgs e)
    {
        // Apply All depends on every image's IsApplyEnabled, so a change in any image's apply
        // state reevaluates it.
        ApplyAllCommand.NotifyCanExecuteChanged();
    }

    private void OnDeleteImage(object? sender, EventArgs e)
    {
        if (sender is not ImageViewModel image)
        {
            return;
        }
        image.DeleteRequested -= OnDeleteImage;
        image.ApplyStateUpdated -= OnApplyStateUpdated;
        image.SaveSettingsRequested -= OnSaveSettingsRequested;
        image.PropertyChanged -= OnImagePropertyChanged;
        Images.Remove(image);
        OnPropertyChanged(nameof(Images));
        UpdateDirtyState();
    }

    private void Run()
    {
        // The same fields as CanRun are checked again here, and the user gets a message box when
        // one of them is missing.
        if (SelectedDisk is null || string.IsNullOrEmpty(Server) || string.IsNullOrEmpty(ApiKey))
        {
            MessageBox.Show("Please provide disk, server, and API key.", "Error",
                MessageBoxButton.OK,
                MessageBoxImage.Error);
            return;
        }

        if (IsDirty)
        {
            var result = MessageBox.Show("Save settings before run?", "Settings aren't saved",
                MessageBoxButton.OKCancel,
                MessageBoxImage.Question);
            // Cancel leaves the service untouched; OK calls the save and then continues to the
            // start once the save went through.
            if (result == MessageBoxResult.OK)
            {
                SaveSettingsInteractive();
                // A save stopped by a missing value leaves the form dirty, and nothing starts.
                if (IsDirty)
                {
                    return;
                }
            }
            else
            {
                return;
            }
        }

        // IsRunning is set only when StartService reports success, which also includes a service
        // that was already running.
        if (_serviceManager.StartService())
        {
            IsRunning = true;
        }
    }

    private void Stop()
    {
        if (_serviceManager.StopService())
        {
            IsRunning = false;
        }
        // This is logged whether or not the stop succeeded; on failure IsRunning stays true.
        _logger.LogInformation("Cache update service stop requested");
    }

    private void ApplyAll()
    {
        foreach (var imageVm in Images)
        {
            imageVm.Apply();
        }
    }

    private void SaveSettingsInteractive()
    {
        // Nothing happens without unsaved changes, which also applies to saves requested by an
        // image through SaveSettingsRequested.
        if (!IsDirty)
        {
            return;
        }

        if (string.IsNullOrEmpty(ClientDiskLetter))
        {
            MessageBox.Show("Please provide a valid client disk letter.", "Error",
                MessageBoxButton.OK,
                MessageBoxImage.Error);
            return;
        }

        if (string.IsNullOrEmpty(SelectedDisk?.Name))
        {
            MessageBox.Show("Please select a valid content disk.", "Error",
                MessageBoxButton.OK,
                MessageBoxImage.Error);
            return;
        }

        var settings = new Settings(
            SelectedDisk?.Name,
            ClientDiskLetter,
            SelectedServerType,
            Images.Select(i => new Image(i.Path, i.SaveSnapshot)).ToList(),
            Server,
            ApiKey
        );

        // The manifest folder sits under the client drive root, so a ClientDiskLetter of "E",
        // "E:" or "E:\" gives "E:\DORRONOR\Talriren".
        var dorronorPath = Path.Combine(ClientDiskLetter.TrimEnd(':', '\\') + @":\", "DORRONOR", "Talriren");
        // The manifest is written before the settings, and the baseline is reset only after both
        // calls return, so if either one throws the form stays dirty.
        _settingsStorage.GenerateManifest(SelectedDisk?.Name, dorronorPath);
        _settingsStorage.SaveSettings(settings);
        SetSavedSignatureFromCurrent();
    }

    private bool IsApplyAllEnabled()
    {
        // An empty image list disables Apply All instead of counting as all images ready.
        return Images.Count > 0 && Images.All(img => img.IsApplyEnabled());
    }

    private bool CanRun()
    {
        return SelectedDisk is not null
               && !string.IsNullOrEmpty(Server)
               && !string.IsNullOrEmpty(ApiKey);
    }

    private bool CanSaveSettings()
    {
        // Saving is blocked while the service runs and when nothing has changed.
        return CanEditSettings && IsDirty;
    }

    /// <summary>
    /// Checks the saved values that a hidden start depends on. Content disk, server and API key
    /// must not be blank, the content disk must be rooted, such as "D:\", and the server must parse
    /// as an absolute URI. The drive must report ready, and any exception from DriveInfo counts as
    /// invalid.
    /// </summary>
    private static bool HasValidStartupConfiguration(Settings settings)
    {
        if (string.IsNullOrWhiteSpace(settings.ContentDisk) ||
            string.IsNullOrWhiteSpace(settings.Server) ||
            string.IsNullOrWhiteSpace(settings.ApiKey))
        {
            return false;
        }

        if (!Path.IsPathRooted(settings.ContentDisk))
        {
            return false;
        }

        if (!Uri.TryCreate(settings.Server, UriKind.Absolute, out _))
        {
            return false;
        }

        try
        {
            var drive = new DriveInfo(settings.ContentDisk);
            return drive.IsReady;
        }
        catch
        {
            return false;
        }
    }

    private SettingsSignature CreateSignatureFromCurrent()
    {
        // Snapshot of every value that counts towards IsDirty, with the images copied into new
        // Image values at the moment of the call.
        return new SettingsSignature(
            SelectedDisk?.Name,
            ClientDiskLetter,
            SelectedServerType,
            Images.Select(i => new Image(i.Path, i.SaveSnapshot)).ToArray(),
            Server,
            ApiKey);
    }

    private void SetSavedSignatureFromCurrent()
    {
        _lastSavedSignature = CreateSignatureFromCurrent();
        IsDirty = false;
    }

    private void UpdateDirtyState()
    {
        if (_suppressDirtyTracking)
        {
            return;
        }

        // Compares a fresh snapshot with the baseline, the images by value; the whole check is
        // skipped while loading.
        var current = CreateSignatureFromCurrent();
        IsDirty = !_lastSavedSignature.Equals(current);
    }

    /// <summary>
    /// Used only for the dirty comparison, and it mirrors the fields that SaveSettingsInteractive
    /// passes to Settings.
    /// </summary>
    private record SettingsSignature(
        string? ContentDisk,
        string? ClientDiskLetter,
        ServerType? ServerType,
        Image[] Images,
        string? Server,
        string? ApiKey)
    {
        /// <summary>
        /// The generated equality would compare the image arrays by reference, so an undone edit
        /// would never clear IsDirty.
        /// </summary>
        public virtual bool Equals(SettingsSignature? other) =>
            other is not null &&
            ContentDisk == other.ContentDisk &&
            ClientDiskLetter == other.ClientDiskLetter &&
            ServerType == other.ServerType &&
            Images.SequenceEqual(other.Images) &&
            Server == other.Server &&
            ApiKey == other.ApiKey;

        public override int GetHashCode() =>
            HashCode.Combine(ContentDisk, ClientDiskLetter, ServerType, Images.Length, Server, ApiKey);
    }
}
