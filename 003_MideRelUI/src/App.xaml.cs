/*
 * Builds and runs the host behind the tray application. App's constructor sets up
 * single-instance detection, configuration, NLog logging and the service registrations. OnStartup
 * starts the host and resolves the singleton view model and window, and a later launch reuses that
 * same window.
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

    public partial class App : Application
    {
        /// <summary>
        /// Built once in the constructor; the window and view models are resolved from its service
        /// provider as singletons, so every resolution returns the same instance.
        /// </summary>
        private readonly IHost _app;

        public App()
        {
            // Attaching before the host is built means a second launch is detected from the start;
            // the handler below brings the running window forward.
            SingleInstance.Attach();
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
                builder.Configuration.GetSection(Shared.Configuration.AppOptions.SectionName));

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
