// Names other areas own that the options area needs and that are not on main yet. The lead
// replaces each with the owner's version when merging.

// shell: base classes of the option dialogs (joined to 003 GradientBackgroundForm).
internal class BaseForm : System.Windows.Forms.Form
{
}

internal class FormBase : System.Windows.Forms.Form
{
}

// shell
internal static class AutoClosingMessageBox
{
    public static void Show(System.Windows.Forms.IWin32Window owner, string message)
    {
        System.Windows.Forms.MessageBox.Show(owner, message);
    }
}

// shell
internal static class FormGeometry
{
    public static void Save(System.Windows.Forms.Form form)
    {
    }

    public static void Restore(System.Windows.Forms.Form form)
    {
    }
}

// shell
internal static class UI
{
    public static System.Drawing.Font SnippetSourceFont { get { return null; } }
    public static System.Drawing.Font SnippetTargetFont { get { return null; } }

    public static System.Drawing.Font SelectFont(System.Drawing.Font font, System.Windows.Forms.IWin32Window owner)
    {
        using (System.Windows.Forms.FontDialog fontDialog = new System.Windows.Forms.FontDialog())
        {
            fontDialog.Font = font;
            return fontDialog.ShowDialog(owner) == System.Windows.Forms.DialogResult.OK ? fontDialog.Font : null;
        }
    }

    public static void SaveSnippetSourceFont(System.Drawing.Font font)
    {
    }

    public static void SaveSnippetTargetFont(System.Drawing.Font font)
    {
    }
}
