/*
 * Tests program options through xUnit: they set values on the static Options and TorbeLio
 * settings, save and reload them from the profile folder's options file, and check the round trip,
 * trimming, defaults and the one-time migration of a legacy setting. Other tests check
 * renaming-tag validity, prefix and suffix renaming, and package matching for ignored imports. The
 * dialog tests open an option dialog, change its controls through Find, press a button through
 * Click, and check that settings change only after OK. The options are shared static state, so
 * many tests set values back at their end for the tests that follow.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

public class OptionsTests
{
    // TorbeLio offers no other settings folder: the tests save to and reload from the profile
    // folder's options file, as the program does.
    static void SaveAndReload()
    {
        // Save writes the current settings first. TryLoadOptionsFile must return true, so a file
        // that is written but cannot be read back fails the test.
        TorbeLio.Save();
        Assert.True(TorbeLio.TryLoadOptionsFile(Path.Combine(TorbeLio.ProfileFolder, App.ProductName + ".opt")));
    }

    /// <summary>
    /// Passing true searches nested containers too. Single throws when no control, or more than
    /// one, has the name, so a renamed or duplicated control fails the test.
    /// </summary>
    internal static T Find<T>(Form form, string name) where T : Control
    {
        return (T)form.Controls.Find(name, true).Single();
    }

    // Shows the dialog without blocking, as the user sees it (a hidden button cannot be clicked),
    // and clicks one of its buttons.
    internal static DialogResult Click(Form dialog, string button)
    {
        // The dialog is shown only on the first call, so a second Click reuses the window that is
        // already open.
        if (!dialog.Visible)
            dialog.Show();
        Find<Button>(dialog, button).PerformClick();
        // Pumping queued window messages lets the click's handlers run before DialogResult is
        // read.
        Application.DoEvents();
        return dialog.DialogResult;
    }

    [Fact]
    public void OptionsSurviveSaveAndReload()
    {
        // Every value set here differs from the value put back at the end, so a setting that is
        // not written or not read fails an assert after the reload.
        Options.CppOptions.StringConversion = CPlusStringType.StdU16String;
        Options.CppOptions.AddUsingNamespaceStd = true;
        Options.JavaToCPlusOptions.ThrowsConversion = ThrowsClauseConversion.NoExcept;
        Options.JavaToCPlusOptions.ConvertCloseableCloseToDestructor = true;
        // Spaced entries and an empty entry are expected back as "java;javax.swing", so entries
        // are trimmed and empty ones are dropped.
        Options.Java_PackageTranslations.IgnoreImports = " java ; ;javax.swing; ";
        Options.KeywordRenaming.Token = "_kw";
        Options.General.ConflictRenamingTag = "_clash";
        Options.Messages.NotePrefix = "N: ";
        SaveAndReload();

        Assert.Equal(CPlusStringType.StdU16String, Options.CppOptions.StringConversion);
        Assert.True(Options.CppOptions.AddUsingNamespaceStd);
        Assert.Equal(ThrowsClauseConversion.NoExcept, Options.JavaToCPlusOptions.ThrowsConversion);
        Assert.True(Options.JavaToCPlusOptions.ConvertCloseableCloseToDestructor);
        Assert.Equal("java;javax.swing", Options.Java_PackageTranslations.IgnoreImports);
        Assert.Equal("_kw", Options.KeywordRenaming.Token);
        Assert.Equal("_clash", Options.General.ConflictRenamingTag);
        Assert.Equal("N: ", Options.Messages.NotePrefix);

        // Setting an empty token is expected to fall back to "_Keyword" instead of being stored
        // empty.
        Options.KeywordRenaming.Token = "";
        Assert.Equal("_Keyword", Options.KeywordRenaming.Token);

        // These are the values the other tests use as their baseline.
        Options.CppOptions.StringConversion = CPlusStringType.StdWString;
        Options.CppOptions.AddUsingNamespaceStd = false;
        Options.JavaToCPlusOptions.ThrowsConversion = ThrowsClauseConversion.RemoveClause;
        Options.JavaToCPlusOptions.ConvertCloseableCloseToDestructor = false;
        Options.Java_PackageTranslations.IgnoreImports = "java;javax";
        Options.General.ConflictRenamingTag = "_Renamed";
        Options.Messages.NotePrefix = "NOTE: ";
    }

    // The old boolean string option is converted once, then dropped from the options file, so a
    // later choice is not overwritten by it again.
    [Fact]
    public void LegacyStringOptionIsMigratedOnce()
    {
        // Setting the legacy key to true is expected to select StdString and remove the key at
        // once.
        TorbeLio.SetBool("strings_to_std.string", true);
        Assert.Equal(CPlusStringType.StdString, Options.CppOptions.StringConversion);
        Assert.False(TorbeLio.Contains("strings_to_std.string"));

        // A new choice has to survive the save and reload; a legacy key left in the file would
        // overwrite it again.
        Options.CppOptions.StringConversion = CPlusStringType.StdU32String;
        SaveAndReload();
        Assert.Equal(CPlusStringType.StdU32String, Options.CppOptions.StringConversion);

        // A legacy value of false is expected to select StdWString.
        TorbeLio.SetBool("strings_to_std.string", false);
        Assert.Equal(CPlusStringType.StdWString, Options.CppOptions.StringConversion);
    }

    [Fact]
    public void IgnoredImportsMatchWholePackagesOnly()
    {
        // "java" matches "java.util.List" but not "javafx.scene.Node", so a match must end at a
        // package dot and not at any text prefix. An empty list ignores nothing.
        Options.Java_PackageTranslations.IgnoreImports = "java";
        Assert.True(Options.Java_PackageTranslations.IsIgnoredImport("java.util.List"));
        Assert.False(Options.Java_PackageTranslations.IsIgnoredImport("javafx.scene.Node"));
        Options.Java_PackageTranslations.IgnoreImports = "";
        Assert.False(Options.Java_PackageTranslations.IsIgnoredImport("java.util.List"));
        Options.Java_PackageTranslations.IgnoreImports = "java;javax";
    }

    // Renaming tags are joined to identifiers, so only identifier text is a valid tag.
    [Fact]
    public void RenamingTagsMustBeIdentifiers()
    {
        // The out value reports whether the two tags are equal. Equal tags are rejected even when
        // each of them is a valid identifier.
        bool same;
        Assert.True(Options.KeywordRenaming.IsValidRenaming("_Keyword", "_Renamed", out same));
        Assert.False(same);
        Assert.False(Options.KeywordRenaming.IsValidRenaming("_x", "_x", out same));
        Assert.True(same);
        // These are an empty string, a leading digit, a hyphen, a space and a semicolon. Each
        // differs from "_Renamed", so same is expected to stay false.
        foreach (string invalid in new[] { "", "1st", "a-b", "a b", "x;" })
        {
            Assert.False(Options.KeywordRenaming.IsValidRenaming(invalid, "_Renamed", out same));
            Assert.False(same);
            Assert.False(Options.General.IsValidConflictRenamingTag(invalid));
        }
    }

    [Fact]
    public void KeywordAndConflictTagsAreAddedAsPrefixOrSuffix()
    {
        // As a suffix the token is appended ("delete_kw"). As a prefix it is prepended, and a
        // leading @ is expected to be dropped, so "@delete" becomes "_kwdelete".
        Options.KeywordRenaming.Token = "_kw";
        Options.KeywordRenaming.UseSuffix = true;
        Assert.Equal("delete_kw", Options.KeywordRenaming.RenameKeyword("delete"));
        Options.KeywordRenaming.UseSuffix = false;
        Assert.Equal("_kwdelete", Options.KeywordRenaming.RenameKeyword("@delete"));

        // With its last argument false, GetFieldName is expected to return "" because no renaming
        // is needed; with true, "size" becomes "size_c". GetMethodName puts the tag after its
        // second argument, so "size_kw" becomes "size_kw_c". As a prefix the tag gives "_csize".
        Options.General.ConflictRenamingTag = "_c";
        Options.General.ConflictRenamingTagIsSuffix = true;
        Assert.Equal("", Options.Naming.GetFieldName("size", "", false, false));
        Assert.Equal("size_c", Options.Naming.GetFieldName("size", "", false, true));
        Assert.Equal("size_kw_c", Options.Naming.GetMethodName("size", "size_kw", true));
        Options.General.ConflictRenamingTagIsSuffix = false;
        Assert.Equal("_csize", Options.Naming.GetMemberName("size", IdentifierKind.PrivateField));

        Options.KeywordRenaming.UseSuffix = true;
        Options.General.ConflictRenamingTagIsSuffix = true;
        Options.General.ConflictRenamingTag = "_Renamed";
    }

    [Fact]
    public void ModernCPlusDialogWritesOnOkOnly()
    {
        // The start values are the opposite of what the dialog will set, so a write on Cancel
        // would show up in the asserts.
        Options.CppOptions.ConvertToStdFormat = false;
        Options.JavaToCPlusOptions.UseStdOptionalForWrapperTypes = true;

        using (Form dialog = OptionDialog.Create("Modern C++ Options", -1))
        {
            Find<CheckBox>(dialog, "chkStdFormat").Checked = true;
            // Cancel after checking the box must leave ConvertToStdFormat false.
            Assert.Equal(DialogResult.Cancel, Click(dialog, "cmdCancel"));
        }
        Assert.False(Options.CppOptions.ConvertToStdFormat);

        using (Form dialog = OptionDialog.Create("Modern C++ Options", -1))
        {
            Find<CheckBox>(dialog, "chkStdFormat").Checked = true;
            Find<CheckBox>(dialog, "chkJavaWrapperTypesToOptional").Checked = false;
            // OK must write both boxes: one option is turned on and the other is turned off.
            Assert.Equal(DialogResult.OK, Click(dialog, "cmdOK"));
        }
        Assert.True(Options.CppOptions.ConvertToStdFormat);
        Assert.False(Options.JavaToCPlusOptions.UseStdOptionalForWrapperTypes);
        Options.JavaToCPlusOptions.UseStdOptionalForWrapperTypes = true;
    }

    [Fact]
    public void MiscOptionsDialogWritesOnOkOnly()
    {
        // These baselines are what the Cancel asserts compare against.
        Options.CppOptions.StringConversion = CPlusStringType.StdWString;
        Options.KeywordRenaming.Token = "_Keyword";
        Options.General.ConflictRenamingTag = "_Renamed";

        using (Form dialog = OptionDialog.Create("Miscellaneous Options", -1))
        {
            Find<RadioButton>(dialog, "optU32Characters").Checked = true;
            // The spaces around " _k " are expected to be trimmed to "_k" when OK is pressed.
            Find<TextBox>(dialog, "txtKeywordRenamingTag").Text = " _k ";
            Assert.Equal(DialogResult.Cancel, Click(dialog, "cmdCancel"));
        }
        Assert.Equal(CPlusStringType.StdWString, Options.CppOptions.StringConversion);
        Assert.Equal("_Keyword", Options.KeywordRenaming.Token);

        using (Form dialog = OptionDialog.Create("Miscellaneous Options", -1))
        {
            Find<RadioButton>(dialog, "optU32Characters").Checked = true;
            Find<TextBox>(dialog, "txtKeywordRenamingTag").Text = " _k ";
            Assert.Equal(DialogResult.OK, Click(dialog, "cmdOK"));
        }
        Assert.Equal(CPlusStringType.StdU32String, Options.CppOptions.StringConversion);
        Assert.Equal("_k", Options.KeywordRenaming.Token);
        Options.CppOptions.StringConversion = CPlusStringType.StdWString;
        Options.KeywordRenaming.Token = "_Keyword";
    }

    // A message switched off is stored as false; switched on again its setting is removed.
    [Fact]
    public void MessageDialogSwitchesMessagesOnOk()
    {
        ConversionNoteType id = ConversionNoteType.SwitchOnString_JavaToCPlus;
        // The message's entry is found in the dialog's list by this display text.
        string text = ConversionMessages.All[id].Text;
        // Removing the stored setting starts the message from its default, which the assert after
        // Cancel expects to be enabled.
        TorbeLio.RemoveSetting(ConversionMessage.GetSettingName(id));

        using (Form dialog = OptionDialog.Create("Conversion Message Options", -1))
        {
            Click(dialog, "cmdMessagesDisplayNone");
            Assert.Equal(DialogResult.Cancel, Click(dialog, "cmdCancel"));
        }
        Assert.True(ConversionMessages.IsEnabled(id));

        using (Form dialog = OptionDialog.Create("Conversion Message Options", -1))
        {
            CheckedListBox list = Find<CheckedListBox>(dialog, "MessageList");
            // FindIndex gives -1 when no item text matches, and SetItemChecked then throws, so a
            // changed caption fails here.
            int index = list.Items.Cast<object>().ToList().FindIndex(item => item.ToString() == text);
            list.SetItemChecked(index, false);
            Find<TextBox>(dialog, "txtToDoPrefix").Text = "TASK: ";
            Assert.Equal(DialogResult.OK, Click(dialog, "cmdOK"));
        }
        // After the reload, the disabled state must come from the stored settings.
        SaveAndReload();
        Assert.False(ConversionMessages.IsEnabled(id));
        // Only the unchecked message is switched off; InvalidSyntax stays on.
        Assert.True(ConversionMessages.IsEnabled(ConversionNoteType.InvalidSyntax));
        Assert.Equal("TASK: ", Options.Messages.ToDoPrefix);

        using (Form dialog = OptionDialog.Create("Conversion Message Options", -1))
        {
            // Display All switches the message on again, and its setting is expected to be removed
            // rather than stored as true.
            Click(dialog, "cmdMessagesDisplayAll");
            Find<TextBox>(dialog, "txtToDoPrefix").Text = "TODO: ";
            Assert.Equal(DialogResult.OK, Click(dialog, "cmdOK"));
        }
        Assert.True(ConversionMessages.IsEnabled(id));
        Assert.False(TorbeLio.Contains(ConversionMessage.GetSettingName(id)));
    }

    [Fact]
    public void SnippetColoringDialogStoresColoursOnOkOnly()
    {
        // Red differs from the default Blue, so a reset written on Cancel would be seen.
        TorbeLio.SetSnippetColor(SnippetColorItem.KeywordItems, System.Drawing.Color.Red);

        using (Form dialog = OptionDialog.Create("Snippet Syntax Coloring", -1))
        {
            Click(dialog, "cmdDefault");
            Assert.Equal(DialogResult.Cancel, Click(dialog, "cmdCancel"));
        }
        Assert.Equal(System.Drawing.Color.Red, TorbeLio.GetSnippetColor(SnippetColorItem.KeywordItems));

        using (Form dialog = OptionDialog.Create("Snippet Syntax Coloring", -1))
        {
            Click(dialog, "cmdDefault");
            Assert.Equal(DialogResult.OK, Click(dialog, "cmdOK"));
        }
        Assert.Equal(System.Drawing.Color.Blue, TorbeLio.GetSnippetColor(SnippetColorItem.KeywordItems));
    }



    [Fact]
    public void OptionSearchFindsOptionsByCaption()
    {
        // Upper-case search text is expected to match "std::format", so matching ignores case.
        // Each result reads as the dialog caption, a colon, then the option caption.
        using (OptionSearchDialog search = new OptionSearchDialog())
        {
            Find<TextBox>(search, "txtSearch").Text = "STD::FORMAT";
            // The dialog is shown before the click, since a hidden button cannot be clicked.
            search.Show();
            Find<Button>(search, "cmdFind").PerformClick();
            ListBox results = Find<ListBox>(search, "lstResults");
            Assert.Equal("Modern C++ Options: Convert String.format to C++20 std::format", results.Items.Cast<object>().Single().ToString());

            Find<TextBox>(search, "txtSearch").Text = "String & character";
            Find<Button>(search, "cmdFind").PerformClick();
            Assert.Equal("Miscellaneous Options: String & character conversion", results.Items.Cast<object>().Single().ToString());
            // No result has been chosen, so no dialog names are selected.
            Assert.Empty(search.SelectedOptionDialogNames);
        }
    }
}
