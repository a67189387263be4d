/*
 * Stand-in for Ookii.Dialogs.Wpf's VistaOpenFileDialog (the package isn't served): the members
 * ImageViewModel uses, shown through WPF's own Microsoft.Win32.OpenFileDialog.
 */
namespace Ookii.Dialogs.Wpf;

public class VistaOpenFileDialog
{
    public string Title { get; set; } = string.Empty;

    public string Filter { get; set; } = string.Empty;

    public bool AddExtension { get; set; }

    public string FileName { get; set; } = string.Empty;

    public bool? ShowDialog()
    {
        var dialog = new Microsoft.Win32.OpenFileDialog
        {
            Title = Title,
            Filter = Filter,
            AddExtension = AddExtension,
            FileName = FileName,
        };
        var result = dialog.ShowDialog();
        if (result == true)
        {
            FileName = dialog.FileName;
        }

        return result;
    }
}
