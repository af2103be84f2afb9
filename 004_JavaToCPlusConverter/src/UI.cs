using System.Windows.Forms;

/// <summary>
/// The running main window, message boxes and file dialogs shared by the forms and the settings
/// store.
/// </summary>
internal static partial class UI
{
    public static bool CommandLineMode;

    public static Form MainForm;

    public static void ShowError(string message)
    {
        ShowError(MainForm, message);
    }

    public static void ShowError(IWin32Window owner, string message)
    {
        Show(owner, message, MessageBoxIcon.Error);
    }

    public static void ShowInformation(string message)
    {
        ShowInformation(MainForm, message);
    }

    public static void ShowInformation(IWin32Window owner, string message)
    {
        Show(owner, message, MessageBoxIcon.Information);
    }

    private static void Show(IWin32Window owner, string message, MessageBoxIcon icon)
    {
        if (CommandLineMode)
            System.Console.WriteLine(message);
        else if (owner != null)
            MessageBox.Show(owner, message, App.ProductName, MessageBoxButtons.OK, icon);
        else
            MessageBox.Show(message, App.ProductName, MessageBoxButtons.OK, icon);
    }

    /// <summary>
    /// Asks a yes/no question; defaultYes selects the button that Enter presses.
    /// </summary>
    public static bool Confirm(IWin32Window owner, string message, bool defaultYes)
    {
        return MessageBox.Show(owner, message, App.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, defaultYes ? MessageBoxDefaultButton.Button1 : MessageBoxDefaultButton.Button2) == DialogResult.Yes;
    }

    /// <summary>
    /// Returns the chosen file, or "" when the dialog is cancelled.
    /// </summary>
    public static string SelectFile(string title, string filter, string defaultExtension, string initialDirectory, string fileName, IWin32Window owner)
    {
        using (OpenFileDialog dialog = new OpenFileDialog())
            return ShowFileDialog(dialog, title, filter, defaultExtension, initialDirectory, fileName, owner);
    }

    public static string SelectSaveFile(string title, string filter, string defaultExtension, string initialDirectory, string fileName, IWin32Window owner)
    {
        using (SaveFileDialog dialog = new SaveFileDialog())
            return ShowFileDialog(dialog, title, filter, defaultExtension, initialDirectory, fileName, owner);
    }

    private static string ShowFileDialog(FileDialog dialog, string title, string filter, string defaultExtension, string initialDirectory, string fileName, IWin32Window owner)
    {
        dialog.Title = title;
        if (filter.Length == 0  &&  defaultExtension.Length > 0)
            filter = "*" + defaultExtension + "|*" + defaultExtension;
        dialog.Filter = filter;
        dialog.DefaultExt = defaultExtension;
        dialog.InitialDirectory = initialDirectory;
        dialog.FileName = fileName;

        return dialog.ShowDialog(owner) == DialogResult.OK ? dialog.FileName : "";
    }
}
