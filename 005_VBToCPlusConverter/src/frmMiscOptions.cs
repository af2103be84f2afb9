/*
 * Loads the current conversion settings from the static Options groups into the dialog's check
 * boxes, radio buttons and text boxes, and writes them back only when OK passes validation. The
 * constructor fills every control, and cmdOK_Click reads the same controls back into the same
 * Options members in a matching order. OK checks the two renaming tags and the module extension
 * first, and any failure returns before a single setting is written. Cancel only closes the form,
 * so the Options keep the values they had when the dialog opened.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

partial class frmMiscOptions : _g1062
{

	/// <summary>
	/// The controls exist only after InitializeComponent runs, so it must come before any of the
	/// assignments below.
	/// </summary>
	public frmMiscOptions()
	{
		InitializeComponent();
		this.Text = "Miscellaneous Options";

		txtConflictRenamingTag.Text = Options._g1104.Copyright_LorriVik_g1136;
		txtConflictRenamingTag.SelectionStart = 0;
		// The designer checks Suffix by default, and this branch replaces that default with the
		// stored choice: true selects Suffix, false selects Prefix.
		if (Options._g1104._g1138)
			optConflictRenamingSuffix.Checked = true;
		else
			optConflictRenamingPrefix.Checked = true;

		txtKeywordRenamingTag.Text = Options.Copyright_LorriVik_g906.Copyright_LorriVik_g911;
		if (Options.Copyright_LorriVik_g906._g913)
			optKeywordRenamingSuffix.Checked = true;
		else
			optKeywordRenamingPrefix.Checked = true;

		// Any value other than the two named members, None included, selects optFieldInitsNone.
		if (Options.Copyright_LorriVik_g1311._g1330 == _g1310.ReadOnlyInstanceFields)
			optFieldInitsReadOnly.Checked = true;
		else if (Options.Copyright_LorriVik_g1311._g1330 == _g1310.AllInstanceFields)
			optFieldInitsAllFields.Checked = true;
		else
			optFieldInitsNone.Checked = true;

		chkCreateRealStringLiterals.Checked = Options.Copyright_LorriVik_g1311._g1315;

		chkConvertObjectInitializersToDesignatedInitializers.Checked = Options._g813._g832;

		chkCopyNonCodeFiles.Checked = Options._g1104._g1117;


		chkBypassAssemblyResolutionDialogs.Checked = Options._g1493._g1495;
		chkKeepNamesForPureVirtualParameters.Checked = Options.Copyright_LorriVik_g1311._g1370;
		chkPostfixSelfIncrement.Checked = Options._g4292._g4298;
		chkInsertForLoopEndingConditionVariable.Checked = Options._g4292._g4300;
		chkAssumeOptionStrictOn.Checked = Options._g4292._g4294;
		chkAssumeOptionInferOn.Checked = Options._g4292.Copyright_LorriVik_g4296;
		chkUseSpacesInNestedGenericLists.Checked = Options.Copyright_LorriVik_g1311._g1348;
		chkAddHelperClassesForExceptions.Checked = Options.Copyright_LorriVik_g1311._g1342;
		chkFundamentalTypeParamsToConstReference.Checked = Options.Copyright_LorriVik_g1311._g1340;
		chkStringParamsToConstReference.Checked = Options.Copyright_LorriVik_g1311._g1338;

		chkConvertDisposableDisposeToDestructor.Checked = Options._g813._g817;
		chkGenerateCPlusMainFunction.Checked = Options.Copyright_LorriVik_g1311._g1317;
		chkConvertAssemblyInfoAttributesToFields.Checked = Options._g813._g815;


		txtModuleExtension.Text = Options.Copyright_LorriVik_g1311._g1313;


	}

	/// <summary>
	/// Setting Cancel after the base call keeps the form from entering its default help mode, so
	/// the "misc-options" call is the only response to the help button.
	/// </summary>
	protected override void OnHelpButtonClicked(CancelEventArgs e)
	{
		base.OnHelpButtonClicked(e);

		_g3648._g3660("misc-options");

		e.Cancel = true;
	}

	/// <summary>
	/// The checks run in order, and the first failure returns with focus on the offending box,
	/// leaving the dialog open and no Options written.
	/// </summary>
	private void cmdOK_Click(object sender, EventArgs e)
	{
		if (!Options._g1104._g1132(txtConflictRenamingTag.Text.Trim()))
		{
			_g3672._g3673(this, "Enter a conflict renaming tag.");
			txtConflictRenamingTag.Focus();
			return;
		}

		bool isDuplicateTag;
		// A false result with isDuplicateTag set means the keyword tag equals the conflict tag. A
		// false result without it gets the "enter a tag" message instead.
		if (!Options.Copyright_LorriVik_g906._g907(txtKeywordRenamingTag.Text.Trim(), txtConflictRenamingTag.Text.Trim(), out isDuplicateTag))
		{
			if (isDuplicateTag)
			{
				_g3672._g3673(this, "The keyword renaming tag cannot be identical to the conflict renaming tag.");
				txtKeywordRenamingTag.Focus();
				return;
			}
			else
			{
				_g3672._g3673(this, "Enter a keyword renaming tag.");
				txtKeywordRenamingTag.Focus();
				return;
			}
		}

		// Only the trimmed length counts, so an entry of "  " is rejected as empty.
		if (txtModuleExtension.Text.Trim().Length == 0)
		{
			_g3672._g3673(this, "Enter a C++20 module file extension.");
			txtModuleExtension.Focus();
			return;
		}

		// Stored tags are trimmed, so " _x " is saved as "_x".
		Options._g1104.Copyright_LorriVik_g1136 = txtConflictRenamingTag.Text.Trim();
		Options._g1104._g1138 = optConflictRenamingSuffix.Checked;


		Options.Copyright_LorriVik_g906.Copyright_LorriVik_g911 = txtKeywordRenamingTag.Text.Trim();
		Options.Copyright_LorriVik_g906._g913 = optKeywordRenamingSuffix.Checked;

		if (optFieldInitsReadOnly.Checked)
			Options.Copyright_LorriVik_g1311._g1330 = _g1310.ReadOnlyInstanceFields;
		else if (optFieldInitsAllFields.Checked)
			Options.Copyright_LorriVik_g1311._g1330 = _g1310.AllInstanceFields;
		else
			Options.Copyright_LorriVik_g1311._g1330 = _g1310.None;

		Options.Copyright_LorriVik_g1311._g1315 = chkCreateRealStringLiterals.Checked;

		Options._g813._g832 = chkConvertObjectInitializersToDesignatedInitializers.Checked;

		Options._g1104._g1117 = chkCopyNonCodeFiles.Checked;

		Options._g1493._g1495 = chkBypassAssemblyResolutionDialogs.Checked;
		Options.Copyright_LorriVik_g1311._g1370 = chkKeepNamesForPureVirtualParameters.Checked;
		Options._g4292._g4298 = chkPostfixSelfIncrement.Checked;
		Options._g4292._g4300 = chkInsertForLoopEndingConditionVariable.Checked;
		Options._g4292._g4294 = chkAssumeOptionStrictOn.Checked;
		Options._g4292.Copyright_LorriVik_g4296 = chkAssumeOptionInferOn.Checked;
		Options.Copyright_LorriVik_g1311._g1348 = chkUseSpacesInNestedGenericLists.Checked;
		Options.Copyright_LorriVik_g1311._g1342 = chkAddHelperClassesForExceptions.Checked;
		Options.Copyright_LorriVik_g1311._g1340 = chkFundamentalTypeParamsToConstReference.Checked;
		Options.Copyright_LorriVik_g1311._g1338 = chkStringParamsToConstReference.Checked;

		Options._g813._g817 = chkConvertDisposableDisposeToDestructor.Checked;
		Options.Copyright_LorriVik_g1311._g1317 = chkGenerateCPlusMainFunction.Checked;
		Options._g813._g815 = chkConvertAssemblyInfoAttributesToFields.Checked;


		Options.Copyright_LorriVik_g1311._g1313 = txtModuleExtension.Text.Trim();

		// cmdOK has no DialogResult in the designer, so OK is set here, only after validation
		// succeeds.
		this.DialogResult = DialogResult.OK;
		this.Close();
	}

	/// <summary>
	/// The designer gives this button DialogResult.Cancel. Closing writes nothing, because settings
	/// are copied back only in cmdOK_Click.
	/// </summary>
	private void cmdCancel_Click(object sender, EventArgs e)
	{
		this.Close();
	}
}
