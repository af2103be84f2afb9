/// <summary>
/// Messages raised while code is converted; they go to the main window or, in command-line mode,
/// to the console (Cmd).
/// </summary>
internal static class ConversionForm
{
    public static void WarningMessage(string message)
    {
        Cmd.MessageBox(message);
    }
}
