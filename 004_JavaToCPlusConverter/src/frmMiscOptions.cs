internal partial class frmMiscOptions : GradientBackgroundForm
{
    public frmMiscOptions()
    {
InitializeComponent();
this.Text = "Miscellaneous Options";

txtConflictRenamingTag.Text = Options.General.ConflictRenamingTag;
txtConflictRenamingTag.SelectionStart = 0;

if (Options.General.ConflictRenamingTagIsSuffix)
{
    optConflictRenamingSuffix.Checked = true;
}
else
{
    optConflictRenamingPrefix.Checked = true;
}

txtKeywordRenamingTag.Text = Options.KeywordRenaming.Tag;

if (Options.KeywordRenaming.TagIsSuffix)
{
    optKeywordRenamingSuffix.Checked = true;
}
else
{
    optKeywordRenamingPrefix.Checked = true;
}

// If the stored value matches none of the four options, no radio button is checked. OK then leaves
// StringType unchanged, because that chain has no final else.
if (Options.CPlus.StringType == StringTypeOption.StdWString)
{
    optWideCharacters.Checked = true;
}
else if (Options.CPlus.StringType == StringTypeOption.StdString)
{
    optNarrowCharacters.Checked = true;
}
else if (Options.CPlus.StringType == StringTypeOption.StdU16String)
{
    optU16Characters.Checked = true;
}
else if (Options.CPlus.StringType == StringTypeOption.StdU32String)
{
    optU32Characters.Checked = true;
}

// Any other value falls through to None. This mirrors the save path, which writes None when
// neither of the first two buttons is checked.
if (Options.CPlus.FieldInitsInInitList == FieldInitOption.ReadOnlyInstanceFields)
{
    optFieldInitsReadOnly.Checked = true;
}
else if (Options.CPlus.FieldInitsInInitList == FieldInitOption.AllInstanceFields)
{
    optFieldInitsAllFields.Checked = true;
}
else
{
    optFieldInitsNone.Checked = true;
}

// If no value matches, nothing is checked. OK then saves RemoveClause, because the save chain ends
// in a plain else.
if (Options.Java.ThrowsClause == ThrowsClauseOption.LegacyThrow)
{
    optLegacyThrow.Checked = true;
}
else if (Options.Java.ThrowsClause == ThrowsClauseOption.NoExcept)
{
    optNoExceptFalse.Checked = true;
}
else if (Options.Java.ThrowsClause == ThrowsClauseOption.RemoveClause)
{
    optThrowsRemove.Checked = true;
}

// With smart pointers the two delete options do not apply. They are disabled and not loaded from
// Options, so they show unchecked.
if (Options.CPlus.UseSmartPointers)
{
    grpRawPointerMemoryMgt.Text += " (not applicable since you have selected smart pointers)";
    chkDestructorDeleteForClassMembers.Enabled = false;
    chkAddDeleteForLocalVars.Enabled = false;
}
else
{
    chkDestructorDeleteForClassMembers.Checked = Options.CPlus.DestructorDeleteForClassMembers;
    chkAddDeleteForLocalVars.Checked = Options.CPlus.AddDeleteForLocalVars;
}

chkCopyNonCodeFilesInFolderConversions.Checked = Options.General.CopyNonCodeFilesInFolderConversions;
chkConvertArraysToVectors.Checked = Options.CPlus.ConvertArraysToVectors;
chkUseSpacesInNestedGenericLists.Checked = Options.CPlus.UseSpacesInNestedGenericLists;
chkKeepNamesForPureVirtualParameters.Checked = Options.CPlus.KeepNamesForPureVirtualParameters;
chkFunctionalInterfacesToFunctionPointers.Checked = Options.Java.FunctionalInterfacesToFunctionPointers;
chkAddHelperClassesForExceptions.Checked = Options.CPlus.AddHelperClassesForExceptions;
chkAddUsingNamespaceStd.Checked = Options.CPlus.AddUsingNamespaceStd;
chkAssumeImportJavaUtilForSnippetConversions.Checked = Options.Snippets.AssumeImportJavaUtil;
chkAssumeImportJavaUtilConcurrentForSnippetConversions.Checked = Options.Snippets.AssumeImportJavaUtilConcurrent;
chkAssumeImportJavaUtilFunctionForSnippetConversions.Checked = Options.Snippets.AssumeImportJavaUtilFunction;
chkAssumeImportJavaUtilStreamForSnippetConversions.Checked = Options.Snippets.AssumeImportJavaUtilStream;
chkFundamentalTypeParamsToConstReference.Checked = Options.CPlus.FundamentalTypeParamsToConstReference;
chkStringParamsToConstReference.Checked = Options.CPlus.StringParamsToConstReference;
chkConvertDigitSeparators.Checked = Options.CPlus.ConvertDigitSeparators;
chkConvertCloseableCloseToDestructor.Checked = Options.Java.ConvertCloseableCloseToDestructor;
chkGenerateCPlusMainFunction.Checked = Options.CPlus.GenerateMainFunction;
txtIgnoreImports.Text = Options.Snippets.IgnoredImports;
    }

    /// <summary>
    /// Setting Cancel suppresses the default help-cursor mode, so the button only opens the help
    /// topic.
    /// </summary>
    protected override void OnHelpButtonClicked(System.ComponentModel.CancelEventArgs e)
    {
base.OnHelpButtonClicked(e);
App.ShowHelp("misc-options");
e.Cancel = true;
    }

    private void cmdOK_Click(object sender, System.EventArgs e)
    {
// This check runs first and writes the conflict tag before the keyword tag is checked. The keyword
// check then compares against the same trimmed text box value.
if (Options.General.IsValidConflictRenamingTag(txtConflictRenamingTag.Text.Trim()))
{
    Options.General.ConflictRenamingTag = txtConflictRenamingTag.Text.Trim();
    Options.General.ConflictRenamingTagIsSuffix = optConflictRenamingSuffix.Checked;
}
else
{
    AutoClosingMessageBox.Show(this, "Enter a conflict renaming tag.");
    txtConflictRenamingTag.Focus();
    return;
}

// Set by IsValidTag. When it is true, the keyword tag failed because it equals the conflict tag,
// not because it is empty or invalid. The message is chosen from this flag.
bool c;

// Both tags are trimmed before comparing, so "_x" and " _x " count as identical.
if (Options.KeywordRenaming.IsValidTag(txtKeywordRenamingTag.Text.Trim(), txtConflictRenamingTag.Text.Trim(), out c))
{
    Options.KeywordRenaming.Tag = txtKeywordRenamingTag.Text.Trim();
    Options.KeywordRenaming.TagIsSuffix = optKeywordRenamingSuffix.Checked;
}
else
{
    if (c)
    {
        AutoClosingMessageBox.Show(this, "The keyword renaming tag cannot be identical to the conflict renaming tag.");
        txtKeywordRenamingTag.Focus();
        return;
    }

    AutoClosingMessageBox.Show(this, "Enter a keyword renaming tag.");
    txtKeywordRenamingTag.Focus();
    return;
}

// If no button is checked, StringType keeps its earlier value.
if (optWideCharacters.Checked)
{
    Options.CPlus.StringType = StringTypeOption.StdWString;
}
else if (optNarrowCharacters.Checked)
{
    Options.CPlus.StringType = StringTypeOption.StdString;
}
else if (optU16Characters.Checked)
{
    Options.CPlus.StringType = StringTypeOption.StdU16String;
}
else if (optU32Characters.Checked)
{
    Options.CPlus.StringType = StringTypeOption.StdU32String;
}

if (optFieldInitsReadOnly.Checked)
{
    Options.CPlus.FieldInitsInInitList = FieldInitOption.ReadOnlyInstanceFields;
}
else if (optFieldInitsAllFields.Checked)
{
    Options.CPlus.FieldInitsInInitList = FieldInitOption.AllInstanceFields;
}
else
{
    Options.CPlus.FieldInitsInInitList = FieldInitOption.None;
}

if (optLegacyThrow.Checked)
{
    Options.Java.ThrowsClause = ThrowsClauseOption.LegacyThrow;
}
else if (optNoExceptFalse.Checked)
{
    Options.Java.ThrowsClause = ThrowsClauseOption.NoExcept;
}
else
{
    Options.Java.ThrowsClause = ThrowsClauseOption.RemoveClause;
}

// These checkbox values are saved even when the boxes were disabled for smart pointers.
Options.CPlus.DestructorDeleteForClassMembers = chkDestructorDeleteForClassMembers.Checked;
Options.CPlus.AddDeleteForLocalVars = chkAddDeleteForLocalVars.Checked;

Options.General.CopyNonCodeFilesInFolderConversions = chkCopyNonCodeFilesInFolderConversions.Checked;
Options.CPlus.ConvertArraysToVectors = chkConvertArraysToVectors.Checked;
Options.CPlus.UseSpacesInNestedGenericLists = chkUseSpacesInNestedGenericLists.Checked;
Options.CPlus.KeepNamesForPureVirtualParameters = chkKeepNamesForPureVirtualParameters.Checked;
Options.Java.FunctionalInterfacesToFunctionPointers = chkFunctionalInterfacesToFunctionPointers.Checked;
Options.CPlus.AddHelperClassesForExceptions = chkAddHelperClassesForExceptions.Checked;
Options.CPlus.AddUsingNamespaceStd = chkAddUsingNamespaceStd.Checked;
Options.Snippets.AssumeImportJavaUtil = chkAssumeImportJavaUtilForSnippetConversions.Checked;
Options.Snippets.AssumeImportJavaUtilConcurrent = chkAssumeImportJavaUtilConcurrentForSnippetConversions.Checked;
Options.Snippets.AssumeImportJavaUtilFunction = chkAssumeImportJavaUtilFunctionForSnippetConversions.Checked;
Options.Snippets.AssumeImportJavaUtilStream = chkAssumeImportJavaUtilStreamForSnippetConversions.Checked;
Options.CPlus.FundamentalTypeParamsToConstReference = chkFundamentalTypeParamsToConstReference.Checked;
Options.CPlus.StringParamsToConstReference = chkStringParamsToConstReference.Checked;
Options.CPlus.ConvertDigitSeparators = chkConvertDigitSeparators.Checked;
Options.Java.ConvertCloseableCloseToDestructor = chkConvertCloseableCloseToDestructor.Checked;
Options.CPlus.GenerateMainFunction = chkGenerateCPlusMainFunction.Checked;
// Stored trimmed. An empty string is saved as it stands.
Options.Snippets.IgnoredImports = txtIgnoreImports.Text.Trim();

// DialogResult is set only after every check passes, so callers see OK only when all values were
// written.
DialogResult = System.Windows.Forms.DialogResult.OK;
Close();
    }

    /// <summary>
    /// Closing without setting DialogResult keeps the Cancel value that this button's designer
    /// setting supplies.
    /// </summary>
    private void cmdCancel_Click(object sender, System.EventArgs e)
    {
Close();
    }
}
