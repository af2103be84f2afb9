using System;
using System.Windows.Forms;

/// <summary>
/// Where App's licence and shutdown messages go: the main window, or the console in command-line
/// mode.
/// </summary>
internal static class Cmd
{
    internal class CommandWindow : IWin32Window
    {
        public IntPtr Handle
        {
            get { return UI.MainForm.Handle; }
        }

        /// <summary>
        /// Stops the command that is running: the current conversion.
        /// </summary>
        public void CommandCancel()
        {
            App.CancelConversion();
        }
    }

    public static bool Command
    {
        get { return UI.CommandLineMode; }
    }

    public static CommandWindow Window
    {
        get { return UI.MainForm == null ? null : new CommandWindow(); }
    }

    public static void MessageBox(string message)
    {
        UI.ShowInformation(message);
    }

    /// <summary>
    /// Status text goes to the main window's title bar, or to the console.
    /// </summary>
    public static void ShowStatus(string message)
    {
        if (Command  ||  UI.MainForm == null)
            Console.WriteLine(message);
        else
            UI.MainForm.Text = App.ProductName + " - " + message;
    }

    public static void ExitApp(string message)
    {
        UI.ShowError(message);
        Environment.Exit(1);
    }
}
