/// <summary>
/// A modal dialog that edits the shared Options settings. The constructor copies each setting into
/// a matching control, and cmdOK_Click copies them back only after both renaming tags pass
/// validation, then closes with DialogResult.OK. Cancel closes without writing anything, so Options
/// keeps its earlier values. The UseSmartPointers setting decides whether the two raw-pointer
/// checkboxes are loaded, enabled and saved. Adding a setting needs a control field, a designer
/// entry, a load line in the constructor and a save line in cmdOK_Click.
/// </summary>
internal class frmMiscOptions : BaseForm
{
	private System.ComponentModel.IContainer components;

	[System.Diagnostics.DebuggerNonUserCode()]
	public frmMiscOptions() : base()
	{
		// Must run first: it creates every control used below, and it sets Text to a placeholder
		// that the next line replaces.
		InitializeComponent();
		this.Text = "Miscellaneous Options";

		txtConflictRenamingTag.Text = Options.Conversion.ConflictRenamingTag;
		txtConflictRenamingTag.SelectionStart = 0;
		// The designer pre-checks Suffix in each renaming group. Checking Prefix here clears
		// Suffix, because radio buttons in the same group box uncheck each other.
		if (Options.Conversion.ConflictRenamingIsSuffix)
		{
			optConflictRenamingSuffix.Checked = true;
		}
		else
		{
			optConflictRenamingPrefix.Checked = true;
		}

		txtKeywordRenamingTag.Text = Options.Keywords.KeywordRenamingTag;
		if (Options.Keywords.KeywordRenamingIsSuffix)
		{
			optKeywordRenamingSuffix.Checked = true;
		}
		else
		{
			optKeywordRenamingPrefix.Checked = true;
		}

		// With smart pointers on, the two checkboxes keep their designer state (unchecked) and are
		// disabled. cmdOK_Click skips saving them in that case, so the stored values stay
		// untouched.
		if (Options.CPlusPlus.UseSmartPointers)
		{
			grpRawPointerMemoryMgt.Text += " (not applicable for smart pointer option)";
			chkDestructorDeleteForClassMembers.Enabled = false;
			chkAddDeleteForLocalVars.Enabled = false;
		}
		else
		{
			chkDestructorDeleteForClassMembers.Checked = Options.CPlusPlus.DestructorDeleteForClassMembers;
			chkAddDeleteForLocalVars.Checked = Options.CPlusPlus.AddDeleteForLocalVars;
		}

		// Any mode other than the two named ones selects the None button.
		if (Options.CPlusPlus.FieldInitializations == FieldInitializationMode.ReadOnlyInstanceFields)
		{
			optFieldInitsReadOnly.Checked = true;
		}
		else if (Options.CPlusPlus.FieldInitializations == FieldInitializationMode.AllInstanceFields)
		{
			optFieldInitsAllFields.Checked = true;
		}
		else
		{
			optFieldInitsNone.Checked = true;
		}

		// Each one-to-one load here has a matching save in cmdOK_Click. A setting added on only
		// one side would show stale values or never be stored.
		chkCreateRealStringLiterals.Checked = Options.CPlusPlus.CreateRealStringLiterals;
		chkAllowNestedNamespacesInSingleNamespaceStatement.Checked = Options.CPlusPlus.AllowNestedNamespacesInSingleNamespaceStatement;
		chkConvertObjectInitializersToDesignatedInitializers.Checked = Options.Classes.ConvertObjectInitializersToDesignatedInitializers;
		chkCopyNonCodeFiles.Checked = Options.Conversion.CopyNonCodeFiles;
		chkBypassAssemblyResolutionDialogs.Checked = Options.Assemblies.BypassAssemblyResolutionDialogs;
		chkKeepNamesForPureVirtualParameters.Checked = Options.CPlusPlus.KeepNamesForPureVirtualParameters;
		chkPostfixSelfIncrement.Checked = Options.Source.PostfixSelfIncrement;
		chkInsertForLoopEndingConditionVariable.Checked = Options.Source.InsertForLoopEndingConditionVariable;
		chkAssumeOptionStrictOn.Checked = Options.Source.AssumeOptionStrictOn;
		chkAssumeOptionInferOn.Checked = Options.Source.AssumeOptionInferOn;
		chkUseSpacesInNestedGenericLists.Checked = Options.CPlusPlus.UseSpacesInNestedGenericLists;
		chkAddHelperClassesForExceptions.Checked = Options.CPlusPlus.AddHelperClassesForExceptions;
		chkFundamentalTypeParamsToConstReference.Checked = Options.CPlusPlus.FundamentalTypeParamsToConstReference;
		chkStringParamsToConstReference.Checked = Options.CPlusPlus.StringParamsToConstReference;
		chkConvertDisposableDisposeToDestructor.Checked = Options.Classes.ConvertDisposableDisposeToDestructor;
		chkGenerateCPlusMainFunction.Checked = Options.CPlusPlus.GenerateMainFunction;
		chkConvertAssemblyInfoAttributesToFields.Checked = Options.Assemblies.ConvertAssemblyInfoAttributesToFields;
	}

	[System.Diagnostics.DebuggerNonUserCode()]
	protected override void OnHelpButtonClicked(System.ComponentModel.CancelEventArgs e)
	{
		base.OnHelpButtonClicked(e);
		HelpViewer.ShowTopic("misc-options");
		// Cancelling stops the form's default help handling after the topic has been shown.
		e.Cancel = true;
	}

	private void cmdOK_Click(object sender, System.EventArgs e) {
		// Both tags are trimmed before checking. On failure the dialog stays open with focus on
		// the bad box and nothing in Options has been written yet.
		if (!Options.Conversion.IsValidConflictRenamingTag(txtConflictRenamingTag.Text.Trim()))
		{
			Messages.ShowWarning(this, "Enter a conflict renaming tag.");
			txtConflictRenamingTag.Focus();
			return;
		}

		// When the check returns false, the out flag picks the warning: identical to the conflict
		// tag, or otherwise invalid. Both tags and their prefix/suffix choices are stored together
		// only after both pass, so a valid conflict tag is not saved while the keyword tag is
		// rejected.
		if (Options.Keywords.IsValidKeywordRenamingTag(txtKeywordRenamingTag.Text.Trim(), txtConflictRenamingTag.Text.Trim(), out bool sameAsConflictTag))
		{
			Options.Conversion.ConflictRenamingTag = txtConflictRenamingTag.Text.Trim();
			Options.Conversion.ConflictRenamingIsSuffix = optConflictRenamingSuffix.Checked;
			Options.Keywords.KeywordRenamingTag = txtKeywordRenamingTag.Text.Trim();
			Options.Keywords.KeywordRenamingIsSuffix = optKeywordRenamingSuffix.Checked;
		}
		else if (!sameAsConflictTag)
		{
			Messages.ShowWarning(this, "Enter a keyword renaming tag.");
			txtKeywordRenamingTag.Focus();
			return;
		}
		else
		{
			Messages.ShowWarning(this, "The keyword renaming tag cannot be identical to the conflict renaming tag.");
			txtKeywordRenamingTag.Focus();
			return;
		}

		// Mirrors the constructor: while the raw-pointer checkboxes are disabled their unchecked
		// state must not overwrite the stored settings.
		if (!Options.CPlusPlus.UseSmartPointers)
		{
			Options.CPlusPlus.DestructorDeleteForClassMembers = chkDestructorDeleteForClassMembers.Checked;
			Options.CPlusPlus.AddDeleteForLocalVars = chkAddDeleteForLocalVars.Checked;
		}

		// If neither of the first two buttons is checked, the mode falls back to None.
		if (optFieldInitsReadOnly.Checked)
		{
			Options.CPlusPlus.FieldInitializations = FieldInitializationMode.ReadOnlyInstanceFields;
		}
		else if (optFieldInitsAllFields.Checked)
		{
			Options.CPlusPlus.FieldInitializations = FieldInitializationMode.AllInstanceFields;
		}
		else
		{
			Options.CPlusPlus.FieldInitializations = FieldInitializationMode.None;
		}

		Options.CPlusPlus.CreateRealStringLiterals = chkCreateRealStringLiterals.Checked;
		Options.CPlusPlus.AllowNestedNamespacesInSingleNamespaceStatement = chkAllowNestedNamespacesInSingleNamespaceStatement.Checked;
		Options.Classes.ConvertObjectInitializersToDesignatedInitializers = chkConvertObjectInitializersToDesignatedInitializers.Checked;
		Options.Conversion.CopyNonCodeFiles = chkCopyNonCodeFiles.Checked;
		Options.Assemblies.BypassAssemblyResolutionDialogs = chkBypassAssemblyResolutionDialogs.Checked;
		Options.CPlusPlus.KeepNamesForPureVirtualParameters = chkKeepNamesForPureVirtualParameters.Checked;
		Options.Source.PostfixSelfIncrement = chkPostfixSelfIncrement.Checked;
		Options.Source.InsertForLoopEndingConditionVariable = chkInsertForLoopEndingConditionVariable.Checked;
		Options.Source.AssumeOptionStrictOn = chkAssumeOptionStrictOn.Checked;
		Options.Source.AssumeOptionInferOn = chkAssumeOptionInferOn.Checked;
		Options.CPlusPlus.UseSpacesInNestedGenericLists = chkUseSpacesInNestedGenericLists.Checked;
		Options.CPlusPlus.AddHelperClassesForExceptions = chkAddHelperClassesForExceptions.Checked;
		Options.CPlusPlus.FundamentalTypeParamsToConstReference = chkFundamentalTypeParamsToConstReference.Checked;
		Options.CPlusPlus.StringParamsToConstReference = chkStringParamsToConstReference.Checked;
		Options.Classes.ConvertDisposableDisposeToDestructor = chkConvertDisposableDisposeToDestructor.Checked;
		Options.CPlusPlus.GenerateMainFunction = chkGenerateCPlusMainFunction.Checked;
		Options.Assemblies.ConvertAssemblyInfoAttributesToFields = chkConvertAssemblyInfoAttributesToFields.Checked;

		// cmdOK has no DialogResult in the designer, so the early returns above keep the dialog
		// open. The caller of ShowDialog sees OK only on this path.
		DialogResult = System.Windows.Forms.DialogResult.OK;
		Close();
	}

	private void cmdCancel_Click(object sender, System.EventArgs e) {
		// cmdCancel's designer DialogResult is Cancel, and the form's CancelButton is cmdCancel,
		// so Escape also ends here. No Options value is written on either path.
		Close();
	}

	[System.Diagnostics.DebuggerNonUserCode()]
	protected override void Dispose(bool disposing)
	{
		// Only a managed dispose releases the component container, and only when one exists. Base
		// disposal always runs afterwards.
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}
	private System.Windows.Forms.Button cmdCancel;
	private System.Windows.Forms.Button cmdOK;
	private System.Windows.Forms.Panel panel2;
	private System.Windows.Forms.CheckBox chkCopyNonCodeFiles;
	private System.Windows.Forms.CheckBox chkStringParamsToConstReference;
	private System.Windows.Forms.CheckBox chkFundamentalTypeParamsToConstReference;
	private System.Windows.Forms.CheckBox chkAddHelperClassesForExceptions;
	private System.Windows.Forms.CheckBox chkUseSpacesInNestedGenericLists;
	private System.Windows.Forms.CheckBox chkAssumeOptionInferOn;
	private System.Windows.Forms.CheckBox chkAssumeOptionStrictOn;
	private System.Windows.Forms.CheckBox chkKeepNamesForPureVirtualParameters;
	private System.Windows.Forms.CheckBox chkBypassAssemblyResolutionDialogs;
	private System.Windows.Forms.CheckBox chkInsertForLoopEndingConditionVariable;
	private System.Windows.Forms.CheckBox chkPostfixSelfIncrement;
	private System.Windows.Forms.GroupBox groupBox1;
	private System.Windows.Forms.RadioButton optConflictRenamingPrefix;
	private System.Windows.Forms.RadioButton optConflictRenamingSuffix;
	private System.Windows.Forms.TextBox txtConflictRenamingTag;
	private System.Windows.Forms.GroupBox groupBox4;
	private System.Windows.Forms.RadioButton optFieldInitsNone;
	private System.Windows.Forms.RadioButton optFieldInitsAllFields;
	private System.Windows.Forms.RadioButton optFieldInitsReadOnly;
	/// <summary>
	/// The constructor appends a note to this group box's caption when smart pointers are on, so
	/// the designer text is not the final caption in that case.
	/// </summary>
	private System.Windows.Forms.GroupBox grpRawPointerMemoryMgt;
	private System.Windows.Forms.CheckBox chkAddDeleteForLocalVars;
	private System.Windows.Forms.CheckBox chkDestructorDeleteForClassMembers;
	private System.Windows.Forms.GroupBox groupBox5;
	private System.Windows.Forms.RadioButton optKeywordRenamingPrefix;
	private System.Windows.Forms.RadioButton optKeywordRenamingSuffix;
	private System.Windows.Forms.TextBox txtKeywordRenamingTag;
	private System.Windows.Forms.CheckBox chkConvertDisposableDisposeToDestructor;
	private System.Windows.Forms.CheckBox chkGenerateCPlusMainFunction;
	private System.Windows.Forms.CheckBox chkConvertAssemblyInfoAttributesToFields;
	private System.Windows.Forms.CheckBox chkCreateRealStringLiterals;
	private System.Windows.Forms.CheckBox chkConvertObjectInitializersToDesignatedInitializers;
	/// <summary>
	/// Several checkboxes sit below the panel's 633-pixel height (up to y 805); the panel's
	/// AutoScroll makes them reachable by scrolling.
	/// </summary>
	private System.Windows.Forms.CheckBox chkAllowNestedNamespacesInSingleNamespaceStatement;

	//Required by the Windows Form Designer
	[System.Diagnostics.DebuggerStepThrough()]
	private void InitializeComponent()
	{
		this.cmdCancel = new System.Windows.Forms.Button();
		this.cmdOK = new System.Windows.Forms.Button();
		this.panel2 = new System.Windows.Forms.Panel();
		this.chkConvertAssemblyInfoAttributesToFields = new System.Windows.Forms.CheckBox();
		this.chkGenerateCPlusMainFunction = new System.Windows.Forms.CheckBox();
		this.chkConvertDisposableDisposeToDestructor = new System.Windows.Forms.CheckBox();
		this.groupBox4 = new System.Windows.Forms.GroupBox();
		this.optFieldInitsNone = new System.Windows.Forms.RadioButton();
		this.optFieldInitsAllFields = new System.Windows.Forms.RadioButton();
		this.optFieldInitsReadOnly = new System.Windows.Forms.RadioButton();
		this.grpRawPointerMemoryMgt = new System.Windows.Forms.GroupBox();
		this.chkAddDeleteForLocalVars = new System.Windows.Forms.CheckBox();
		this.chkDestructorDeleteForClassMembers = new System.Windows.Forms.CheckBox();
		this.groupBox5 = new System.Windows.Forms.GroupBox();
		this.optKeywordRenamingPrefix = new System.Windows.Forms.RadioButton();
		this.optKeywordRenamingSuffix = new System.Windows.Forms.RadioButton();
		this.txtKeywordRenamingTag = new System.Windows.Forms.TextBox();
		this.groupBox1 = new System.Windows.Forms.GroupBox();
		this.optConflictRenamingPrefix = new System.Windows.Forms.RadioButton();
		this.optConflictRenamingSuffix = new System.Windows.Forms.RadioButton();
		this.txtConflictRenamingTag = new System.Windows.Forms.TextBox();
		this.chkCopyNonCodeFiles = new System.Windows.Forms.CheckBox();
		this.chkStringParamsToConstReference = new System.Windows.Forms.CheckBox();
		this.chkFundamentalTypeParamsToConstReference = new System.Windows.Forms.CheckBox();
		this.chkAddHelperClassesForExceptions = new System.Windows.Forms.CheckBox();
		this.chkUseSpacesInNestedGenericLists = new System.Windows.Forms.CheckBox();
		this.chkAssumeOptionInferOn = new System.Windows.Forms.CheckBox();
		this.chkAssumeOptionStrictOn = new System.Windows.Forms.CheckBox();
		this.chkKeepNamesForPureVirtualParameters = new System.Windows.Forms.CheckBox();
		this.chkBypassAssemblyResolutionDialogs = new System.Windows.Forms.CheckBox();
		this.chkInsertForLoopEndingConditionVariable = new System.Windows.Forms.CheckBox();
		this.chkPostfixSelfIncrement = new System.Windows.Forms.CheckBox();
		this.chkCreateRealStringLiterals = new System.Windows.Forms.CheckBox();
		this.chkConvertObjectInitializersToDesignatedInitializers = new System.Windows.Forms.CheckBox();
		this.chkAllowNestedNamespacesInSingleNamespaceStatement = new System.Windows.Forms.CheckBox();
		this.panel2.SuspendLayout();
		this.groupBox4.SuspendLayout();
		this.grpRawPointerMemoryMgt.SuspendLayout();
		this.groupBox5.SuspendLayout();
		this.groupBox1.SuspendLayout();
		this.SuspendLayout();
		//
		//cmdCancel
		//
		this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.cmdCancel.Location = new System.Drawing.Point(637, 658);
		this.cmdCancel.Name = "cmdCancel";
		this.cmdCancel.Size = new System.Drawing.Size(90, 32);
		this.cmdCancel.TabIndex = 26;
		this.cmdCancel.Text = "Cancel";
		this.cmdCancel.UseVisualStyleBackColor = true;
		this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
		//
		//cmdOK
		//
		this.cmdOK.Location = new System.Drawing.Point(542, 658);
		this.cmdOK.Name = "cmdOK";
		this.cmdOK.Size = new System.Drawing.Size(90, 32);
		this.cmdOK.TabIndex = 25;
		this.cmdOK.Text = "OK";
		this.cmdOK.UseVisualStyleBackColor = true;
		this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
		//
		//panel2
		//
		this.panel2.AutoScroll = true;
		this.panel2.BackColor = System.Drawing.SystemColors.Window;
		this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.panel2.Controls.Add(this.chkCreateRealStringLiterals);
		this.panel2.Controls.Add(this.chkConvertObjectInitializersToDesignatedInitializers);
		this.panel2.Controls.Add(this.chkAllowNestedNamespacesInSingleNamespaceStatement);
		this.panel2.Controls.Add(this.chkConvertAssemblyInfoAttributesToFields);
		this.panel2.Controls.Add(this.chkGenerateCPlusMainFunction);
		this.panel2.Controls.Add(this.chkConvertDisposableDisposeToDestructor);
		this.panel2.Controls.Add(this.groupBox4);
		this.panel2.Controls.Add(this.grpRawPointerMemoryMgt);
		this.panel2.Controls.Add(this.groupBox5);
		this.panel2.Controls.Add(this.groupBox1);
		this.panel2.Controls.Add(this.chkCopyNonCodeFiles);
		this.panel2.Controls.Add(this.chkStringParamsToConstReference);
		this.panel2.Controls.Add(this.chkFundamentalTypeParamsToConstReference);
		this.panel2.Controls.Add(this.chkAddHelperClassesForExceptions);
		this.panel2.Controls.Add(this.chkUseSpacesInNestedGenericLists);
		this.panel2.Controls.Add(this.chkAssumeOptionInferOn);
		this.panel2.Controls.Add(this.chkAssumeOptionStrictOn);
		this.panel2.Controls.Add(this.chkKeepNamesForPureVirtualParameters);
		this.panel2.Controls.Add(this.chkBypassAssemblyResolutionDialogs);
		this.panel2.Controls.Add(this.chkInsertForLoopEndingConditionVariable);
		this.panel2.Controls.Add(this.chkPostfixSelfIncrement);
		this.panel2.Location = new System.Drawing.Point(15, 15);
		this.panel2.Name = "panel2";
		this.panel2.Size = new System.Drawing.Size(712, 633);
		this.panel2.TabIndex = 0;
		//
		//chkConvertAssemblyInfoAttributesToFields
		//
		this.chkConvertAssemblyInfoAttributesToFields.Location = new System.Drawing.Point(12, 805);
		this.chkConvertAssemblyInfoAttributesToFields.Name = "chkConvertAssemblyInfoAttributesToFields";
		this.chkConvertAssemblyInfoAttributesToFields.Size = new System.Drawing.Size(427, 24);
		this.chkConvertAssemblyInfoAttributesToFields.TabIndex = 49;
		this.chkConvertAssemblyInfoAttributesToFields.Text = "Convert AssemblyInfo attributes to fields";
		this.chkConvertAssemblyInfoAttributesToFields.UseVisualStyleBackColor = true;
		//
		//chkGenerateCPlusMainFunction
		//
		this.chkGenerateCPlusMainFunction.Location = new System.Drawing.Point(12, 780);
		this.chkGenerateCPlusMainFunction.Name = "chkGenerateCPlusMainFunction";
		this.chkGenerateCPlusMainFunction.Size = new System.Drawing.Size(660, 24);
		this.chkGenerateCPlusMainFunction.TabIndex = 48;
		this.chkGenerateCPlusMainFunction.Text = "Generate a C++ 'main' function to call the original 'Main' method, if found";
		this.chkGenerateCPlusMainFunction.UseVisualStyleBackColor = true;
		//
		//chkConvertDisposableDisposeToDestructor
		//
		this.chkConvertDisposableDisposeToDestructor.Location = new System.Drawing.Point(12, 755);
		this.chkConvertDisposableDisposeToDestructor.Name = "chkConvertDisposableDisposeToDestructor";
		this.chkConvertDisposableDisposeToDestructor.Size = new System.Drawing.Size(542, 24);
		this.chkConvertDisposableDisposeToDestructor.TabIndex = 47;
		this.chkConvertDisposableDisposeToDestructor.Text = "Convert System.IDisposable.Dispose methods to destructors";
		this.chkConvertDisposableDisposeToDestructor.UseVisualStyleBackColor = true;
		//
		//groupBox4
		//
		this.groupBox4.Controls.Add(this.optFieldInitsNone);
		this.groupBox4.Controls.Add(this.optFieldInitsAllFields);
		this.groupBox4.Controls.Add(this.optFieldInitsReadOnly);
		this.groupBox4.Location = new System.Drawing.Point(12, 271);
		this.groupBox4.Name = "groupBox4";
		this.groupBox4.Size = new System.Drawing.Size(665, 115);
		this.groupBox4.TabIndex = 4;
		this.groupBox4.TabStop = false;
		this.groupBox4.Text = "Field initializations in constructors";
		//
		//optFieldInitsNone
		//
		this.optFieldInitsNone.Location = new System.Drawing.Point(30, 80);
		this.optFieldInitsNone.Name = "optFieldInitsNone";
		this.optFieldInitsNone.Size = new System.Drawing.Size(601, 24);
		this.optFieldInitsNone.TabIndex = 2;
		this.optFieldInitsNone.Text = "Keep all instance field initializations within constructor body";
		this.optFieldInitsNone.UseVisualStyleBackColor = true;
		//
		//optFieldInitsAllFields
		//
		this.optFieldInitsAllFields.Location = new System.Drawing.Point(30, 55);
		this.optFieldInitsAllFields.Name = "optFieldInitsAllFields";
		this.optFieldInitsAllFields.Size = new System.Drawing.Size(601, 24);
		this.optFieldInitsAllFields.TabIndex = 1;
		this.optFieldInitsAllFields.Text = "Move all instance field initializations to constructor member init list";
		this.optFieldInitsAllFields.UseVisualStyleBackColor = true;
		//
		//optFieldInitsReadOnly
		//
		this.optFieldInitsReadOnly.Location = new System.Drawing.Point(30, 30);
		this.optFieldInitsReadOnly.Name = "optFieldInitsReadOnly";
		this.optFieldInitsReadOnly.Size = new System.Drawing.Size(629, 24);
		this.optFieldInitsReadOnly.TabIndex = 0;
		this.optFieldInitsReadOnly.Text = "Move ReadOnly instance field initializations to constructor member init list";
		this.optFieldInitsReadOnly.UseVisualStyleBackColor = true;
		//
		//grpRawPointerMemoryMgt
		//
		this.grpRawPointerMemoryMgt.Controls.Add(this.chkAddDeleteForLocalVars);
		this.grpRawPointerMemoryMgt.Controls.Add(this.chkDestructorDeleteForClassMembers);
		this.grpRawPointerMemoryMgt.Location = new System.Drawing.Point(12, 171);
		this.grpRawPointerMemoryMgt.Name = "grpRawPointerMemoryMgt";
		this.grpRawPointerMemoryMgt.Size = new System.Drawing.Size(568, 90);
		this.grpRawPointerMemoryMgt.TabIndex = 3;
		this.grpRawPointerMemoryMgt.TabStop = false;
		this.grpRawPointerMemoryMgt.Text = "Raw pointer memory management";
		//
		//chkAddDeleteForLocalVars
		//
		this.chkAddDeleteForLocalVars.Location = new System.Drawing.Point(30, 55);
		this.chkAddDeleteForLocalVars.Name = "chkAddDeleteForLocalVars";
		this.chkAddDeleteForLocalVars.Size = new System.Drawing.Size(532, 24);
		this.chkAddDeleteForLocalVars.TabIndex = 1;
		this.chkAddDeleteForLocalVars.Text = "Add 'delete' statements for local variables (with restrictions)";
		this.chkAddDeleteForLocalVars.UseVisualStyleBackColor = true;
		//
		//chkDestructorDeleteForClassMembers
		//
		this.chkDestructorDeleteForClassMembers.Location = new System.Drawing.Point(30, 30);
		this.chkDestructorDeleteForClassMembers.Name = "chkDestructorDeleteForClassMembers";
		this.chkDestructorDeleteForClassMembers.Size = new System.Drawing.Size(532, 24);
		this.chkDestructorDeleteForClassMembers.TabIndex = 0;
		this.chkDestructorDeleteForClassMembers.Text = "Add destructor 'delete' statements for class instance fields";
		this.chkDestructorDeleteForClassMembers.UseVisualStyleBackColor = true;
		//
		//groupBox5
		//
		this.groupBox5.Controls.Add(this.optKeywordRenamingPrefix);
		this.groupBox5.Controls.Add(this.optKeywordRenamingSuffix);
		this.groupBox5.Controls.Add(this.txtKeywordRenamingTag);
		this.groupBox5.Location = new System.Drawing.Point(12, 91);
		this.groupBox5.Name = "groupBox5";
		this.groupBox5.Size = new System.Drawing.Size(342, 70);
		this.groupBox5.TabIndex = 1;
		this.groupBox5.TabStop = false;
		this.groupBox5.Text = "Renaming tag for C++ keyword conflicts";
		//
		//optKeywordRenamingPrefix
		//
		this.optKeywordRenamingPrefix.Location = new System.Drawing.Point(239, 30);
		this.optKeywordRenamingPrefix.Name = "optKeywordRenamingPrefix";
		this.optKeywordRenamingPrefix.Size = new System.Drawing.Size(97, 24);
		this.optKeywordRenamingPrefix.TabIndex = 2;
		this.optKeywordRenamingPrefix.Text = "Prefix";
		this.optKeywordRenamingPrefix.UseVisualStyleBackColor = true;
		//
		//optKeywordRenamingSuffix
		//
		this.optKeywordRenamingSuffix.Checked = true;
		this.optKeywordRenamingSuffix.Location = new System.Drawing.Point(144, 30);
		this.optKeywordRenamingSuffix.Name = "optKeywordRenamingSuffix";
		this.optKeywordRenamingSuffix.Size = new System.Drawing.Size(87, 24);
		this.optKeywordRenamingSuffix.TabIndex = 1;
		this.optKeywordRenamingSuffix.TabStop = true;
		this.optKeywordRenamingSuffix.Text = "Suffix";
		this.optKeywordRenamingSuffix.UseVisualStyleBackColor = true;
		//
		//txtKeywordRenamingTag
		//
		this.txtKeywordRenamingTag.Location = new System.Drawing.Point(30, 30);
		this.txtKeywordRenamingTag.Name = "txtKeywordRenamingTag";
		this.txtKeywordRenamingTag.Size = new System.Drawing.Size(86, 22);
		this.txtKeywordRenamingTag.TabIndex = 0;
		//
		//groupBox1
		//
		this.groupBox1.Controls.Add(this.optConflictRenamingPrefix);
		this.groupBox1.Controls.Add(this.optConflictRenamingSuffix);
		this.groupBox1.Controls.Add(this.txtConflictRenamingTag);
		this.groupBox1.Location = new System.Drawing.Point(12, 12);
		this.groupBox1.Name = "groupBox1";
		this.groupBox1.Size = new System.Drawing.Size(342, 70);
		this.groupBox1.TabIndex = 0;
		this.groupBox1.TabStop = false;
		this.groupBox1.Text = "Renaming tag for code element conflicts";
		//
		//optConflictRenamingPrefix
		//
		this.optConflictRenamingPrefix.Location = new System.Drawing.Point(239, 30);
		this.optConflictRenamingPrefix.Name = "optConflictRenamingPrefix";
		this.optConflictRenamingPrefix.Size = new System.Drawing.Size(97, 24);
		this.optConflictRenamingPrefix.TabIndex = 2;
		this.optConflictRenamingPrefix.Text = "Prefix";
		this.optConflictRenamingPrefix.UseVisualStyleBackColor = true;
		//
		//optConflictRenamingSuffix
		//
		this.optConflictRenamingSuffix.Checked = true;
		this.optConflictRenamingSuffix.Location = new System.Drawing.Point(144, 30);
		this.optConflictRenamingSuffix.Name = "optConflictRenamingSuffix";
		this.optConflictRenamingSuffix.Size = new System.Drawing.Size(87, 24);
		this.optConflictRenamingSuffix.TabIndex = 1;
		this.optConflictRenamingSuffix.TabStop = true;
		this.optConflictRenamingSuffix.Text = "Suffix";
		this.optConflictRenamingSuffix.UseVisualStyleBackColor = true;
		//
		//txtConflictRenamingTag
		//
		this.txtConflictRenamingTag.Location = new System.Drawing.Point(30, 30);
		this.txtConflictRenamingTag.Name = "txtConflictRenamingTag";
		this.txtConflictRenamingTag.Size = new System.Drawing.Size(86, 22);
		this.txtConflictRenamingTag.TabIndex = 0;
		//
		//chkCopyNonCodeFiles
		//
		this.chkCopyNonCodeFiles.Location = new System.Drawing.Point(12, 480);
		this.chkCopyNonCodeFiles.Name = "chkCopyNonCodeFiles";
		this.chkCopyNonCodeFiles.Size = new System.Drawing.Size(489, 24);
		this.chkCopyNonCodeFiles.TabIndex = 32;
		this.chkCopyNonCodeFiles.Text = "Copy non-code files in project or folder conversions";
		this.chkCopyNonCodeFiles.UseVisualStyleBackColor = true;
		//
		//chkStringParamsToConstReference
		//
		this.chkStringParamsToConstReference.Location = new System.Drawing.Point(12, 730);
		this.chkStringParamsToConstReference.Name = "chkStringParamsToConstReference";
		this.chkStringParamsToConstReference.Size = new System.Drawing.Size(472, 24);
		this.chkStringParamsToConstReference.TabIndex = 46;
		this.chkStringParamsToConstReference.Text = "Convert string value parameters to const references";
		this.chkStringParamsToConstReference.UseVisualStyleBackColor = true;
		//
		//chkFundamentalTypeParamsToConstReference
		//
		this.chkFundamentalTypeParamsToConstReference.Location = new System.Drawing.Point(12, 705);
		this.chkFundamentalTypeParamsToConstReference.Name = "chkFundamentalTypeParamsToConstReference";
		this.chkFundamentalTypeParamsToConstReference.Size = new System.Drawing.Size(581, 24);
		this.chkFundamentalTypeParamsToConstReference.TabIndex = 45;
		this.chkFundamentalTypeParamsToConstReference.Text = "Convert fundamental type value parameters to const references";
		this.chkFundamentalTypeParamsToConstReference.UseVisualStyleBackColor = true;
		//
		//chkAddHelperClassesForExceptions
		//
		this.chkAddHelperClassesForExceptions.Location = new System.Drawing.Point(12, 680);
		this.chkAddHelperClassesForExceptions.Name = "chkAddHelperClassesForExceptions";
		this.chkAddHelperClassesForExceptions.Size = new System.Drawing.Size(427, 24);
		this.chkAddHelperClassesForExceptions.TabIndex = 43;
		this.chkAddHelperClassesForExceptions.Text = "Add helper classes for unconverted exceptions";
		this.chkAddHelperClassesForExceptions.UseVisualStyleBackColor = true;
		//
		//chkUseSpacesInNestedGenericLists
		//
		this.chkUseSpacesInNestedGenericLists.Location = new System.Drawing.Point(12, 655);
		this.chkUseSpacesInNestedGenericLists.Name = "chkUseSpacesInNestedGenericLists";
		this.chkUseSpacesInNestedGenericLists.Size = new System.Drawing.Size(477, 24);
		this.chkUseSpacesInNestedGenericLists.TabIndex = 41;
		this.chkUseSpacesInNestedGenericLists.Text = "Use spaces in nested template closing angle brackets";
		this.chkUseSpacesInNestedGenericLists.UseVisualStyleBackColor = true;
		//
		//chkAssumeOptionInferOn
		//
		this.chkAssumeOptionInferOn.Location = new System.Drawing.Point(12, 630);
		this.chkAssumeOptionInferOn.Name = "chkAssumeOptionInferOn";
		this.chkAssumeOptionInferOn.Size = new System.Drawing.Size(672, 24);
		this.chkAssumeOptionInferOn.TabIndex = 39;
		this.chkAssumeOptionInferOn.Text = "Assume 'Option Infer On' for snippets if no 'Option Infer' statement found";
		this.chkAssumeOptionInferOn.UseVisualStyleBackColor = true;
		//
		//chkAssumeOptionStrictOn
		//
		this.chkAssumeOptionStrictOn.Location = new System.Drawing.Point(12, 605);
		this.chkAssumeOptionStrictOn.Name = "chkAssumeOptionStrictOn";
		this.chkAssumeOptionStrictOn.Size = new System.Drawing.Size(672, 24);
		this.chkAssumeOptionStrictOn.TabIndex = 38;
		this.chkAssumeOptionStrictOn.Text = "Assume 'Option Strict On' for snippets if no 'Option Strict' statement found";
		this.chkAssumeOptionStrictOn.UseVisualStyleBackColor = true;
		//
		//chkKeepNamesForPureVirtualParameters
		//
		this.chkKeepNamesForPureVirtualParameters.Location = new System.Drawing.Point(12, 530);
		this.chkKeepNamesForPureVirtualParameters.Name = "chkKeepNamesForPureVirtualParameters";
		this.chkKeepNamesForPureVirtualParameters.Size = new System.Drawing.Size(427, 24);
		this.chkKeepNamesForPureVirtualParameters.TabIndex = 34;
		this.chkKeepNamesForPureVirtualParameters.Text = "Preserve names for pure virtual parameters";
		this.chkKeepNamesForPureVirtualParameters.UseVisualStyleBackColor = true;
		//
		//chkBypassAssemblyResolutionDialogs
		//
		this.chkBypassAssemblyResolutionDialogs.Location = new System.Drawing.Point(12, 505);
		this.chkBypassAssemblyResolutionDialogs.Name = "chkBypassAssemblyResolutionDialogs";
		this.chkBypassAssemblyResolutionDialogs.Size = new System.Drawing.Size(335, 24);
		this.chkBypassAssemblyResolutionDialogs.TabIndex = 33;
		this.chkBypassAssemblyResolutionDialogs.Text = "Bypass assembly resolution dialogs";
		this.chkBypassAssemblyResolutionDialogs.UseVisualStyleBackColor = true;
		//
		//chkInsertForLoopEndingConditionVariable
		//
		this.chkInsertForLoopEndingConditionVariable.Location = new System.Drawing.Point(12, 580);
		this.chkInsertForLoopEndingConditionVariable.Name = "chkInsertForLoopEndingConditionVariable";
		this.chkInsertForLoopEndingConditionVariable.Size = new System.Drawing.Size(672, 24);
		this.chkInsertForLoopEndingConditionVariable.TabIndex = 37;
		this.chkInsertForLoopEndingConditionVariable.Text = "Insert temporary variables for 'For' loop ending conditions that are not constant";
		this.chkInsertForLoopEndingConditionVariable.UseVisualStyleBackColor = true;
		//
		//chkPostfixSelfIncrement
		//
		this.chkPostfixSelfIncrement.Location = new System.Drawing.Point(12, 555);
		this.chkPostfixSelfIncrement.Name = "chkPostfixSelfIncrement";
		this.chkPostfixSelfIncrement.Size = new System.Drawing.Size(614, 24);
		this.chkPostfixSelfIncrement.TabIndex = 36;
		this.chkPostfixSelfIncrement.Text = "Use postfix operator where possible (e.g., i++ instead of i = i + 1)";
		this.chkPostfixSelfIncrement.UseVisualStyleBackColor = true;
		//
		//chkCreateRealStringLiterals
		//
		this.chkCreateRealStringLiterals.Location = new System.Drawing.Point(12, 405);
		this.chkCreateRealStringLiterals.Name = "chkCreateRealStringLiterals";
		this.chkCreateRealStringLiterals.Size = new System.Drawing.Size(427, 24);
		this.chkCreateRealStringLiterals.TabIndex = 5;
		this.chkCreateRealStringLiterals.Text = "Use 's' suffix for string literals (C++14)";
		this.chkCreateRealStringLiterals.UseVisualStyleBackColor = true;
		//
		//chkConvertObjectInitializersToDesignatedInitializers
		//
		this.chkConvertObjectInitializersToDesignatedInitializers.Location = new System.Drawing.Point(12, 455);
		this.chkConvertObjectInitializersToDesignatedInitializers.Name = "chkConvertObjectInitializersToDesignatedInitializers";
		this.chkConvertObjectInitializersToDesignatedInitializers.Size = new System.Drawing.Size(580, 24);
		this.chkConvertObjectInitializersToDesignatedInitializers.TabIndex = 7;
		this.chkConvertObjectInitializersToDesignatedInitializers.Text = "Convert object initializers to C++20 designated initializers";
		this.chkConvertObjectInitializersToDesignatedInitializers.UseVisualStyleBackColor = true;
		//
		//chkAllowNestedNamespacesInSingleNamespaceStatement
		//
		this.chkAllowNestedNamespacesInSingleNamespaceStatement.Location = new System.Drawing.Point(12, 430);
		this.chkAllowNestedNamespacesInSingleNamespaceStatement.Name = "chkAllowNestedNamespacesInSingleNamespaceStatement";
		this.chkAllowNestedNamespacesInSingleNamespaceStatement.Size = new System.Drawing.Size(580, 24);
		this.chkAllowNestedNamespacesInSingleNamespaceStatement.TabIndex = 6;
		this.chkAllowNestedNamespacesInSingleNamespaceStatement.Text = "Allow nested namespaces in single namespace statements (C++17)";
		this.chkAllowNestedNamespacesInSingleNamespaceStatement.UseVisualStyleBackColor = true;
		//
		//frmMiscOptions
		//
		this.AcceptButton = this.cmdOK;
		this.AutoScaleDimensions = new System.Drawing.SizeF(120.0f, 120.0f);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
		this.BackColor = System.Drawing.SystemColors.Control;
		this.CancelButton = this.cmdCancel;
		this.ClientSize = new System.Drawing.Size(742, 703);
		this.Controls.Add(this.panel2);
		this.Controls.Add(this.cmdCancel);
		this.Controls.Add(this.cmdOK);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
		this.HelpButton = true;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = "frmMiscOptions";
		this.ShowIcon = false;
		this.ShowInTaskbar = false;
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
		this.Text = "<set at runtime>";
		this.panel2.ResumeLayout(false);
		this.groupBox4.ResumeLayout(false);
		this.grpRawPointerMemoryMgt.ResumeLayout(false);
		this.groupBox5.ResumeLayout(false);
		this.groupBox5.PerformLayout();
		this.groupBox1.ResumeLayout(false);
		this.groupBox1.PerformLayout();
		this.ResumeLayout(false);

	}
}
