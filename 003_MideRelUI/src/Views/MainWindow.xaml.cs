/*
 * Ties the single main window to its view model. MainWindow hides instead of closing unless
 * shutdown is explicit.
 */
namespace MideRel.UI.Views
{
    using System;
    using System.Windows;
    
    public partial class MainWindow : ZalvoTia.WPF.Controls.UI2023.Window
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
