using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Part 2: the folder and font pickers, the snippet fonts and the code and list view helpers of the
/// main window.
/// </summary>
internal static partial class UI
{
    private const string SnippetSourceFontSetting = "Snippet Source Font";
    private const string SnippetTargetFontSetting = "Snippet Target Font";

    /// <summary>
    /// To the console, and in a box belonging to the (minimized) main window that closes by itself,
    /// so a command line run with no one at the screen goes on.
    /// </summary>
    public static void ShowCommandLineMessage(string message)
    {
        System.Console.WriteLine(message);
        AutoClosingMessageBox.Show(MainForm, message);
    }

    /// <summary>
    /// Returns the chosen folder, or "" when the dialog is cancelled. Target folders may be created
    /// from the dialog, source folders not.
    /// </summary>
    public static string SelectFolder(string description, string initialDirectory, bool allowNewFolder, Form owner)
    {
        using (FolderBrowserDialog dialog = new FolderBrowserDialog())
        {
            dialog.Description = description;
            dialog.SelectedPath = initialDirectory;
            dialog.ShowNewFolderButton = allowNewFolder;
            if (dialog.ShowDialog(owner) == DialogResult.OK)
            {
                return dialog.SelectedPath;
            }
            return "";
        }
    }

    /// <summary>
    /// Returns the chosen font, or null when the dialog is cancelled.
    /// </summary>
    public static Font SelectFont(Font font, Form owner)
    {
        using (FontDialog dialog = new FontDialog())
        {
            dialog.Font = font;
            if (dialog.ShowDialog(owner) == DialogResult.OK)
            {
                return dialog.Font;
            }
            return null;
        }
    }

    /// <summary>
    /// Null until a font has been saved, so the designer font stays.
    /// </summary>
    public static Font SnippetSourceFont
    {
        get
        {
            return LoadFont(SnippetSourceFontSetting);
        }
    }

    public static Font SnippetTargetFont
    {
        get
        {
            return LoadFont(SnippetTargetFontSetting);
        }
    }

    public static void SaveSnippetSourceFont(Font font)
    {
        TorbeLio.SetString(SnippetSourceFontSetting, TypeDescriptor.GetConverter(typeof(Font)).ConvertToInvariantString(font));
    }

    public static void SaveSnippetTargetFont(Font font)
    {
        TorbeLio.SetString(SnippetTargetFontSetting, TypeDescriptor.GetConverter(typeof(Font)).ConvertToInvariantString(font));
    }

    private static Font LoadFont(string setting)
    {
        string font = TorbeLio.GetString(setting, "");
        if (font.Length == 0)
        {
            return null;
        }
        return (Font)TypeDescriptor.GetConverter(typeof(Font)).ConvertFromInvariantString(font);
    }

    /// <summary>
    /// Scrolls the second box to the same relative place as the first one's top visible line. For
    /// example, line 50 of 100 in the first box brings line 100 of 200 to the top of the second.
    /// </summary>
    public static void ScrollToSamePosition(RichTextBox from, RichTextBox to)
    {
        int fromLineCount = from.GetLineFromCharIndex(from.TextLength) + 1;
        int toLineCount = to.GetLineFromCharIndex(to.TextLength) + 1;
        int topLine = from.GetLineFromCharIndex(from.GetCharIndexFromPosition(new Point(1, 1)));
        int line = topLine * toLineCount / fromLineCount;
        // Scrolling to the end first makes the line scrolled to next land at the top.
        to.SelectionStart = to.TextLength;
        to.ScrollToCaret();
        to.SelectionStart = to.GetFirstCharIndexFromLine(line);
        to.SelectionLength = 0;
        to.ScrollToCaret();
    }

    /// <summary>
    /// Each column gets the width of its header or of its widest entry, whichever is wider.
    /// </summary>
    public static void AutoSizeColumns(ListView listView)
    {
        foreach (ColumnHeader column in listView.Columns)
        {
            column.AutoResize(ColumnHeaderAutoResizeStyle.ColumnContent);
            int contentWidth = column.Width;
            column.AutoResize(ColumnHeaderAutoResizeStyle.HeaderSize);
            if (contentWidth > column.Width)
            {
                column.Width = contentWidth;
            }
        }
    }
}
