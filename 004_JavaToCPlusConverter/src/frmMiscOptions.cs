internal partial class frmMiscOptions : GradientBackgroundForm
{
    /// <summary>
    /// Copies every stored option into the controls. InitializeComponent must run first because the
    /// controls do not exist before it. The stored values then overwrite the designer's defaults,
    /// such as the pre-checked Suffix radios.
    /// </summary>
    public frmMiscOptions()
    {
InitializeComponent();
// Replaces the placeholder title set by the designer.
this.Text = "Miscellaneous Options";

txtConflictRenamingTag.Text = Options.General.ConflictRenamingTag;
// Puts the caret at the start of the loaded tag.
txtConflictRenamingTag.SelectionStart = 0;

// Checking one radio clears its sibling in the same group box, so a stored prefix setting clears
// the designer's pre-checked Suffix.
if (Options.General.ConflictRenamingTagIsSuffix)
{
    optConflictRenamingSuffix.Checked = true;
}
else
{
    optConflictRenamingPrefix.Checked = true;
}

txtKeywordRenamingTag.Text = Options.KeywordRenaming.Token;

if (Options.KeywordRenaming.UseSuffix)
{
    optKeywordRenamingSuffix.Checked = true;
}
else
{
    optKeywordRenamingPrefix.Checked = true;
}

// If the stored value matches none of the four types, no string radio is checked. cmdOK_Click then
// matches no branch and leaves the stored value unchanged.
if (Options.CppOptions.StringConversion == CPlusStringType.StdWString)
{
    optWideCharacters.Checked = true;
}
else if (Options.CppOptions.StringConversion == CPlusStringType.StdString)
{
    optNarrowCharacters.Checked = true;
}
else if (Options.CppOptions.StringConversion == CPlusStringType.StdU16String)
{
    optU16Characters.Checked = true;
}
else if (Options.CppOptions.StringConversion == CPlusStringType.StdU32String)
{
    optU32Characters.Checked = true;
}

if (Options.CppOptions.FieldInitsInConstructors == InstanceFieldInitialization.ReadOnlyInstanceFields)
{
    optFieldInitsReadOnly.Checked = true;
}
else if (Options.CppOptions.FieldInitsInConstructors == InstanceFieldInitialization.AllInstanceFields)
{
    optFieldInitsAllFields.Checked = true;
}
else
{
    optFieldInitsNone.Checked = true;
}

// If the stored value matches none of the three conversions, no radio is checked here.
// cmdOK_Click's else branch then saves RemoveClause.
if (Options.JavaToCPlusOptions.ThrowsConversion == ThrowsClauseConversion.LegacyThrow)
{
    optLegacyThrow.Checked = true;
}
else if (Options.JavaToCPlusOptions.ThrowsConversion == ThrowsClauseConversion.NoExcept)
{
    optNoExceptFalse.Checked = true;
}
else if (Options.JavaToCPlusOptions.ThrowsConversion == ThrowsClauseConversion.RemoveClause)
{
    optThrowsRemove.Checked = true;
}

// With smart pointers on, the delete boxes stay unchecked and disabled. cmdOK_Click uses that
// Enabled flag to decide whether to save them.
if (Options.CppOptions.UseStdSmartPointers)
{
    grpRawPointerMemoryMgt.Text += " (not applicable since you have selected smart pointers)";
    chkDestructorDeleteForClassMembers.Enabled = false;
    chkAddDeleteForLocalVars.Enabled = false;
}
else
{
    chkDestructorDeleteForClassMembers.Checked = Options.CppOptions.AddDestructorDeleteForClassMembers;
    chkAddDeleteForLocalVars.Checked = Options.CppOptions.AddDeleteForLocals;
}

chkCopyNonCodeFilesInFolderConversions.Checked = Options.General.CopyNonCodeFilesInFolderConversions;
chkConvertArraysToVectors.Checked = Options.CppOptions.ConvertArraysToVectors;
chkUseSpacesInNestedGenericLists.Checked = Options.CppOptions.UseSpacesInNestedGenericLists;
chkKeepNamesForPureVirtualParameters.Checked = Options.CppOptions.KeepNamesForPureVirtualParameters;
chkFunctionalInterfacesToFunctionPointers.Checked = Options.JavaToCPlusOptions.FunctionalInterfacesToFunctionPointers;
chkAddHelperClassesForExceptions.Checked = Options.CppOptions.AddExceptionHelperClasses;
chkAddUsingNamespaceStd.Checked = Options.CppOptions.AddUsingNamespaceStd;
chkAssumeImportJavaUtilForSnippetConversions.Checked = Options.Java_PackageTranslations.AssumeJavaUtilImportForSnippets;
chkAssumeImportJavaUtilConcurrentForSnippetConversions.Checked = Options.Java_PackageTranslations.AssumeJavaUtilConcurrentImportForSnippets;
chkAssumeImportJavaUtilFunctionForSnippetConversions.Checked = Options.Java_PackageTranslations.AssumeJavaUtilFunctionImportForSnippets;
chkAssumeImportJavaUtilStreamForSnippetConversions.Checked = Options.Java_PackageTranslations.AssumeJavaUtilStreamImportForSnippets;
chkFundamentalTypeParamsToConstReference.Checked = Options.CppOptions.ConvertFundamentalTypeParamsToConstReferences;
chkStringParamsToConstReference.Checked = Options.CppOptions.ConvertStringParamsToConstReferences;
chkConvertDigitSeparators.Checked = Options.CppOptions.ConvertDigitSeparators;
chkConvertCloseableCloseToDestructor.Checked = Options.JavaToCPlusOptions.ConvertCloseableCloseToDestructor;
chkGenerateCPlusMainFunction.Checked = Options.CppOptions.GenerateMainFunction;
// Shown as stored; only the saved copy is trimmed.
txtIgnoreImports.Text = Options.Java_PackageTranslations.IgnoreImports;
    }

    /// <summary>
    /// Opens the help topic for this dialog. Setting e.Cancel stops WinForms from switching to its
    /// own context-help mode after the click.
    /// </summary>
    protected override void OnHelpButtonClicked(System.ComponentModel.CancelEventArgs e)
    {
base.OnHelpButtonClicked(e);
App.ShowHelp("misc-options");
e.Cancel = true;
    }

    /// <summary>
    /// The OK button has no DialogResult of its own, so returning early keeps the dialog open with
    /// focus on the bad field. Options are written only after both tags pass validation, and only
    /// then are the remaining controls saved.
    /// </summary>
    private void cmdOK_Click(object sender, System.EventArgs e)
    {
// Both tags are checked before either is written, so a refused OK leaves the options as they were.
// The keyword check compares against the same trimmed text box value.
if (!Options.General.IsValidConflictRenamingTag(txtConflictRenamingTag.Text.Trim()))
{
    AutoClosingMessageBox.Show(this, "Enter a conflict renaming tag.");
    txtConflictRenamingTag.Focus();
    return;
}

// Set by IsValidRenaming. When it is true, the keyword tag failed because it equals the conflict tag,
// not because it is empty or invalid. The message is chosen from this flag.
bool c;

// Both trimmed tags are passed in. For example, if both boxes hold "_", the call fails with c set
// to true, and the identical-tags message is shown.
if (Options.KeywordRenaming.IsValidRenaming(txtKeywordRenamingTag.Text.Trim(), txtConflictRenamingTag.Text.Trim(), out c))
{
    Options.General.ConflictRenamingTag = txtConflictRenamingTag.Text.Trim();
    Options.General.ConflictRenamingTagIsSuffix = optConflictRenamingSuffix.Checked;
    Options.KeywordRenaming.Token = txtKeywordRenamingTag.Text.Trim();
    Options.KeywordRenaming.UseSuffix = optKeywordRenamingSuffix.Checked;
}
else
{
    if (c)
    {
        AutoClosingMessageBox.Show(this, "The keyword renaming tag cannot be identical to the conflict renaming tag.");
        txtKeywordRenamingTag.Focus();
        return;
    }

    // The keyword tag failed for its own content rather than matching the conflict tag.
    AutoClosingMessageBox.Show(this, "Enter a keyword renaming tag.");
    txtKeywordRenamingTag.Focus();
    return;
}

// Unlike the throws group below, there is no else branch here, so with no string radio checked the
// stored type is kept.
if (optWideCharacters.Checked)
{
    Options.CppOptions.StringConversion = CPlusStringType.StdWString;
}
else if (optNarrowCharacters.Checked)
{
    Options.CppOptions.StringConversion = CPlusStringType.StdString;
}
else if (optU16Characters.Checked)
{
    Options.CppOptions.StringConversion = CPlusStringType.StdU16String;
}
else if (optU32Characters.Checked)
{
    Options.CppOptions.StringConversion = CPlusStringType.StdU32String;
}

if (optFieldInitsReadOnly.Checked)
{
    Options.CppOptions.FieldInitsInConstructors = InstanceFieldInitialization.ReadOnlyInstanceFields;
}
else if (optFieldInitsAllFields.Checked)
{
    Options.CppOptions.FieldInitsInConstructors = InstanceFieldInitialization.AllInstanceFields;
}
else
{
    Options.CppOptions.FieldInitsInConstructors = InstanceFieldInitialization.None;
}

if (optLegacyThrow.Checked)
{
    Options.JavaToCPlusOptions.ThrowsConversion = ThrowsClauseConversion.LegacyThrow;
}
else if (optNoExceptFalse.Checked)
{
    Options.JavaToCPlusOptions.ThrowsConversion = ThrowsClauseConversion.NoExcept;
}
else
{
    Options.JavaToCPlusOptions.ThrowsConversion = ThrowsClauseConversion.RemoveClause;
}

// The boxes disabled for smart pointers did not show the stored values, which stay as they were.
if (chkDestructorDeleteForClassMembers.Enabled)
{
    Options.CppOptions.AddDestructorDeleteForClassMembers = chkDestructorDeleteForClassMembers.Checked;
    Options.CppOptions.AddDeleteForLocals = chkAddDeleteForLocalVars.Checked;
}

Options.General.CopyNonCodeFilesInFolderConversions = chkCopyNonCodeFilesInFolderConversions.Checked;
Options.CppOptions.ConvertArraysToVectors = chkConvertArraysToVectors.Checked;
Options.CppOptions.UseSpacesInNestedGenericLists = chkUseSpacesInNestedGenericLists.Checked;
Options.CppOptions.KeepNamesForPureVirtualParameters = chkKeepNamesForPureVirtualParameters.Checked;
Options.JavaToCPlusOptions.FunctionalInterfacesToFunctionPointers = chkFunctionalInterfacesToFunctionPointers.Checked;
Options.CppOptions.AddExceptionHelperClasses = chkAddHelperClassesForExceptions.Checked;
Options.CppOptions.AddUsingNamespaceStd = chkAddUsingNamespaceStd.Checked;
Options.Java_PackageTranslations.AssumeJavaUtilImportForSnippets = chkAssumeImportJavaUtilForSnippetConversions.Checked;
Options.Java_PackageTranslations.AssumeJavaUtilConcurrentImportForSnippets = chkAssumeImportJavaUtilConcurrentForSnippetConversions.Checked;
Options.Java_PackageTranslations.AssumeJavaUtilFunctionImportForSnippets = chkAssumeImportJavaUtilFunctionForSnippetConversions.Checked;
Options.Java_PackageTranslations.AssumeJavaUtilStreamImportForSnippets = chkAssumeImportJavaUtilStreamForSnippetConversions.Checked;
Options.CppOptions.ConvertFundamentalTypeParamsToConstReferences = chkFundamentalTypeParamsToConstReference.Checked;
Options.CppOptions.ConvertStringParamsToConstReferences = chkStringParamsToConstReference.Checked;
Options.CppOptions.ConvertDigitSeparators = chkConvertDigitSeparators.Checked;
Options.JavaToCPlusOptions.ConvertCloseableCloseToDestructor = chkConvertCloseableCloseToDestructor.Checked;
Options.CppOptions.GenerateMainFunction = chkGenerateCPlusMainFunction.Checked;
// Stored trimmed, so leading or trailing spaces around the delimited list are dropped.
Options.Java_PackageTranslations.IgnoreImports = txtIgnoreImports.Text.Trim();

// Reports acceptance to the code that opened the dialog; this is reached only after every field
// above has been written.
DialogResult = System.Windows.Forms.DialogResult.OK;
Close();
    }

    /// <summary>
    /// Nothing is written back, so the options keep the values they had when the form opened. The
    /// designer also gives this button DialogResult.Cancel and makes it the form's CancelButton, so
    /// Escape triggers it too.
    /// </summary>
    private void cmdCancel_Click(object sender, System.EventArgs e)
    {
Close();
    }
}
