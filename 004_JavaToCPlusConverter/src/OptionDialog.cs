using System.Windows.Forms;

/// <summary>
/// The option dialogs offered on the Options menu, by the name the menu shows.
/// </summary>
internal static class OptionDialog
{
    private const string MiscellaneousOptions = "Miscellaneous Options";
    private const string ModernCPlusOptions = "Modern C++ Options";
    private const string ConversionMessageOptions = "Conversion Message Options";
    private const string SnippetSyntaxColoring = "Snippet Syntax Coloring";
    private const string SnippetFonts = "Snippet Fonts";

    public static readonly string[] OptionDialogNames = { MiscellaneousOptions, ModernCPlusOptions, ConversionMessageOptions, SnippetSyntaxColoring, SnippetFonts };

    /// <summary>
    /// Returns null for a name that is not in OptionDialogNames. An optionIndex of 0 or more
    /// selects that option (counted as OptionSearchDialog counts them) when the dialog opens; -1
    /// selects none.
    /// </summary>
    public static Form Create(string optionDialogName, int optionIndex)
    {
        Form dialog;
        switch (optionDialogName)
        {
            case MiscellaneousOptions:
                dialog = new frmMiscOptions();
                break;
            case ModernCPlusOptions:
                dialog = new frmModernCPlusOptions();
                break;
            case ConversionMessageOptions:
                dialog = new frmMessageActivation();
                break;
            case SnippetSyntaxColoring:
                dialog = new frmSnippetColors();
                break;
            case SnippetFonts:
                dialog = new frmSnippetFonts();
                break;
            default:
                return null;
        }

        if (optionIndex >= 0)
        {
            Control option = OptionSearchDialog.GetOptions(dialog)[optionIndex];
            dialog.Shown += (sender, e) => option.Focus();
        }
        return dialog;
    }

    /// <summary>
    /// True for the dialogs whose options change the converted code, so a snippet already
    /// converted is converted again after OK. The snippet coloring and font dialogs change only
    /// how code is shown.
    /// </summary>
    public static bool IsFormattingOption(string optionDialogName)
    {
        return optionDialogName == MiscellaneousOptions || optionDialogName == ModernCPlusOptions || optionDialogName == ConversionMessageOptions;
    }
}
