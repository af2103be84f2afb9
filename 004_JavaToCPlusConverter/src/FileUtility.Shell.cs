using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

/// <summary>
/// Part 2: the folders and files the main window opens and lists, and its one-time notice flag.
/// </summary>
internal static partial class FileUtility
{
    /// <summary>
    /// Opens the folder in the desktop's file manager; where there is none (Mono on a bare Linux
    /// cannot start a folder) the user is told so.
    /// </summary>
    public static void OpenFolder(string path)
    {
        try
        {
            Process.Start(new ProcessStartInfo(path) { UseShellExecute = true });
        }
        catch (System.ComponentModel.Win32Exception ex)
        {
            UI.ShowError("The folder " + path + " could not be opened: " + ex.Message);
        }
    }

    public static void OpenProject(string path)
    {
        Process.Start(new ProcessStartInfo(path) { UseShellExecute = true });
    }

    /// <summary>
    /// Adds the files matching the pattern in the folder and all its subfolders to the list.
    /// </summary>
    public static void GetFiles(string folder, string pattern, List<string> files)
    {
        files.AddRange(Directory.GetFiles(folder, pattern, SearchOption.AllDirectories));
    }

    private const string TranslationNoticeShownKey = "Translation Notice Shown";
    public static bool TranslationNoticeShown
    {
        get { return TorbeLio.GetBool(TranslationNoticeShownKey, false); }
        set { TorbeLio.SetBool(TranslationNoticeShownKey, value); }
    }
}
