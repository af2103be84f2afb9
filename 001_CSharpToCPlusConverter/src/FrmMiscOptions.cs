/*
 * Shows every miscellaneous conversion setting from the static Options store in a modal dialog and
 * writes the user's choices back. The constructor copies each Options value into its control, and
 * cmdOK_Click copies every control back into the same Options fields, so each setting appears in
 * both methods and a new one must be added to both. Only OK writes anything: Cancel and the
 * window's close button leave Options as they were. The keyword tag is checked before any write,
 * so a rejected tag leaves every option unchanged.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

partial class FrmMiscOptions : FormWithHelp
{
    public FrmMiscOptions()
    {
        InitializeComponent();

        // Replaces the placeholder caption set in the designer.
        Text = "Miscellaneous Options";


        // Keyword Renaming...
        txtKeywordRenamingTag.Text = Options.keywordRenaming.keywordRenamingTag;
        // Puts the caret at the start of the loaded tag.
        txtKeywordRenamingTag.SelectionStart = 0;
        // Suffix is also checked by default in the designer, so only the prefix case changes the
        // selection here.
        if (Options.keywordRenaming.isSuffix)
            optKeywordRenamingSuffix.Checked = true;
        else
            optKeywordRenamingPrefix.Checked = true;

        // C# String and Character Conversion...
        if (Options.cSharpToCPlusConversionDecisions.cSharpStringCharsConvertTo == CSharpStringsAndCharsConvertTo.StdWString)
            optWideCharacters.Checked = true;
        else if (Options.cSharpToCPlusConversionDecisions.cSharpStringCharsConvertTo == CSharpStringsAndCharsConvertTo.StdString)
            optNarrowCharacters.Checked = true;
        else if (Options.cSharpToCPlusConversionDecisions.cSharpStringCharsConvertTo == CSharpStringsAndCharsConvertTo.StdU16String)
            optU16Characters.Checked = true;
        else if (Options.cSharpToCPlusConversionDecisions.cSharpStringCharsConvertTo == CSharpStringsAndCharsConvertTo.StdU32String)
            optU32Characters.Checked = true;

        // Field initializations in constructors...
        if (Options.cSharpToCPlusConversionDecisions.fieldInitsInConstructors == FieldInitsInConstructors.ReadOnlyInstanceFields)
            optFieldInitsReadOnly.Checked = true;
        else if (Options.cSharpToCPlusConversionDecisions.fieldInitsInConstructors == FieldInitsInConstructors.AllInstanceFields)
            optFieldInitsAllFields.Checked = true;
        else
            optFieldInitsNone.Checked = true;

        // Raw pointer memory management...
        if (Options.cSharpToCPlusConversionDecisions.smartPointersConvert)
        {
            // With smart pointers selected, both checkboxes are disabled and not loaded from
            // Options, so they stay unchecked, and pressing OK stores false for both pointer
            // settings.
            grpRawPointerMemoryMgt.Text += " (not applicable since you have selected smart pointers)";
            chkDestructorDeleteForClassMembers.Enabled = false;
            chkAddDeleteForLocalVars.Enabled = false;
        }
        else
        {
            // These two values are loaded only when smart pointers are off.
            chkDestructorDeleteForClassMembers.Checked = Options.cSharpToCPlusConversionDecisions.manageClassMemberPointers;
            chkAddDeleteForLocalVars.Checked = Options.cSharpToCPlusConversionDecisions.manageLocalVarPointers;
        }
        // Each remaining checkbox maps one-to-one onto a boolean option, and cmdOK_Click writes
        // each back.
        chkCopyNonCodeFiles.Checked = Options.projectFolderConversion.copyNonCodeFilesToTargetFolder;
        chkBypassAssemblyResolutionDialogs.Checked = Options.miscellaneous.bypassAssemblyResolutionDialogs;
        chkKeepNamesForPureVirtualParameters.Checked = Options.cSharpToCPlusConversionDecisions.usePureVirtualParameterNames;
        chkConvertArraysToVectors.Checked = Options.cSharpToCPlusConversionDecisions.convertOneDimensionalArraysToVectors;
        chkUseSpacesInNestedGenericLists.Checked = Options.cSharpToCPlusConversionDecisions.useSpacesInNestedClosingAngleBrackets;
        chkAddHelperClassesForExceptions.Checked = Options.cSharpToCPlusConversionDecisions.addHelperClassesForUnconvertedExceptions;
        chkAddUsingNamespaceStd.Checked = Options.cSharpToCPlusConversionDecisions.addUsingNamespaceStd;
        chkFundamentalTypeParamsToConstReference.Checked = Options.cSharpToCPlusConversionDecisions.convertFundamentalValueParamsToConstReference;
        chkStringParamsToConstReference.Checked = Options.cSharpToCPlusConversionDecisions.convertStringValueParamsToConstReference;
        chkConvertEvents.Checked = Options.cSharpEvents.convertEvents;
        chkConvertDisposableDisposeToDestructor.Checked = Options.cSharpDisposable.convertDisposableDisposeToDestructor;
        chkGenerateCPlusMainFunction.Checked = Options.cSharpToCPlusConversionDecisions.generateCPlusMainFunction;
        chkConvertAssemblyInfoAttributesToFields.Checked = Options.miscellaneous.convertAssemblyInfoAttributesToFields;
    }

    /// <summary>
    /// Validates first, then writes every option, then closes with an OK result.
    /// </summary>
    private void cmdOK_Click(object sender, System.EventArgs e)
    {
        // Keyword Renaming...
        if (!Options.keywordRenaming.isValidKeywordRenamingTag(txtKeywordRenamingTag.Text.Trim()))
        {
            // Returns without writing anything, so the dialog stays open with the tag box focused
            // for another try.
            Miscellaneous.showErrorMessage(this, "Enter a keyword renaming tag.");
            txtKeywordRenamingTag.Focus();
            return;
        }
        // Stores the trimmed text, the same value that passed validation, so leading or trailing
        // spaces are never saved.
        Options.keywordRenaming.keywordRenamingTag = txtKeywordRenamingTag.Text.Trim();
        Options.keywordRenaming.isSuffix = optKeywordRenamingSuffix.Checked;

        // C# String and Character Conversion...
        if (optWideCharacters.Checked)
            Options.cSharpToCPlusConversionDecisions.cSharpStringCharsConvertTo = CSharpStringsAndCharsConvertTo.StdWString;
        else if (optNarrowCharacters.Checked)
            Options.cSharpToCPlusConversionDecisions.cSharpStringCharsConvertTo = CSharpStringsAndCharsConvertTo.StdString;
        else if (optU16Characters.Checked)
            Options.cSharpToCPlusConversionDecisions.cSharpStringCharsConvertTo = CSharpStringsAndCharsConvertTo.StdU16String;
        else if (optU32Characters.Checked)
            Options.cSharpToCPlusConversionDecisions.cSharpStringCharsConvertTo = CSharpStringsAndCharsConvertTo.StdU32String;

        // Field initializations in constructors...
        if (optFieldInitsReadOnly.Checked)
            Options.cSharpToCPlusConversionDecisions.fieldInitsInConstructors = FieldInitsInConstructors.ReadOnlyInstanceFields;
        else if (optFieldInitsAllFields.Checked)
            Options.cSharpToCPlusConversionDecisions.fieldInitsInConstructors = FieldInitsInConstructors.AllInstanceFields;
        else
            Options.cSharpToCPlusConversionDecisions.fieldInitsInConstructors = FieldInitsInConstructors.None;

        // When smart pointers are on, these two checkboxes are disabled and unchecked, so both
        // values become false.
        Options.cSharpToCPlusConversionDecisions.manageClassMemberPointers = chkDestructorDeleteForClassMembers.Checked;
        Options.cSharpToCPlusConversionDecisions.manageLocalVarPointers = chkAddDeleteForLocalVars.Checked;
        Options.projectFolderConversion.copyNonCodeFilesToTargetFolder = chkCopyNonCodeFiles.Checked;
        Options.miscellaneous.bypassAssemblyResolutionDialogs = chkBypassAssemblyResolutionDialogs.Checked;
        Options.cSharpToCPlusConversionDecisions.usePureVirtualParameterNames = chkKeepNamesForPureVirtualParameters.Checked;
        Options.cSharpToCPlusConversionDecisions.convertOneDimensionalArraysToVectors = chkConvertArraysToVectors.Checked;
        Options.cSharpToCPlusConversionDecisions.useSpacesInNestedClosingAngleBrackets = chkUseSpacesInNestedGenericLists.Checked;
        Options.cSharpToCPlusConversionDecisions.addHelperClassesForUnconvertedExceptions = chkAddHelperClassesForExceptions.Checked;
        Options.cSharpToCPlusConversionDecisions.addUsingNamespaceStd = chkAddUsingNamespaceStd.Checked;
        Options.cSharpToCPlusConversionDecisions.convertFundamentalValueParamsToConstReference = chkFundamentalTypeParamsToConstReference.Checked;
        Options.cSharpToCPlusConversionDecisions.convertStringValueParamsToConstReference = chkStringParamsToConstReference.Checked;
        Options.cSharpEvents.convertEvents = chkConvertEvents.Checked;
        Options.cSharpDisposable.convertDisposableDisposeToDestructor = chkConvertDisposableDisposeToDestructor.Checked;
        Options.cSharpToCPlusConversionDecisions.generateCPlusMainFunction = chkGenerateCPlusMainFunction.Checked;
        Options.miscellaneous.convertAssemblyInfoAttributesToFields = chkConvertAssemblyInfoAttributesToFields.Checked;

        // Setting DialogResult explicitly is needed because cmdOK, unlike cmdCancel, has no
        // DialogResult assigned in the designer.
        DialogResult = DialogResult.OK;
        Close();
    }

    private void cmdCancel_Click(object sender, System.EventArgs e)
    {
        // cmdCancel has DialogResult.Cancel set in the designer, so closing reports Cancel and
        // Options stay unchanged.
        Close();
    }

    /// <summary>
    /// Opens the help topic for this dialog instead of the standard question-mark help cursor.
    /// </summary>
    protected override void OnHelpButtonClicked(CancelEventArgs e)
    {
        base.OnHelpButtonClicked(e);
        App.showHelp("misc-options");
        // Cancelling the event stops WinForms from entering its context-help mode after the help
        // topic has been shown.
        e.Cancel = true;
    }
}
