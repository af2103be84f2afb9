using System;
using System.ComponentModel;
using System.Windows.Forms;

partial class FrmMiscOptions
{
	private System.ComponentModel.IContainer components;

	private System.Windows.Forms.Button cmdCancel;
	private System.Windows.Forms.Button cmdOK;
	private System.Windows.Forms.Panel panel2;
	private System.Windows.Forms.CheckBox chkStringParamsToConstReference;
	private System.Windows.Forms.CheckBox chkFundamentalTypeParamsToConstReference;
	private System.Windows.Forms.CheckBox chkAddUsingNamespaceStd;
	private System.Windows.Forms.CheckBox chkAddHelperClassesForExceptions;
	private System.Windows.Forms.CheckBox chkUseSpacesInNestedGenericLists;
	private System.Windows.Forms.CheckBox chkConvertArraysToVectors;
	private System.Windows.Forms.CheckBox chkCopyNonCodeFiles;
	private System.Windows.Forms.CheckBox chkKeepNamesForPureVirtualParameters;
	private System.Windows.Forms.CheckBox chkBypassAssemblyResolutionDialogs;
	private System.Windows.Forms.GroupBox groupBox3;
	private System.Windows.Forms.RadioButton optKeywordRenamingPrefix;
	private System.Windows.Forms.RadioButton optKeywordRenamingSuffix;
	private System.Windows.Forms.TextBox txtKeywordRenamingTag;
	private System.Windows.Forms.RadioButton optFieldInitsNone;
	private System.Windows.Forms.RadioButton optFieldInitsAllFields;
	private System.Windows.Forms.RadioButton optFieldInitsReadOnly;
	private System.Windows.Forms.GroupBox groupBox4;
	private System.Windows.Forms.CheckBox chkConvertEvents;
	private System.Windows.Forms.CheckBox chkConvertDisposableDisposeToDestructor;
	private System.Windows.Forms.GroupBox grpRawPointerMemoryMgt;
	private System.Windows.Forms.CheckBox chkDestructorDeleteForClassMembers;
	private System.Windows.Forms.CheckBox chkAddDeleteForLocalVars;
	private System.Windows.Forms.GroupBox groupBox1;
	private System.Windows.Forms.RadioButton optU32Characters;
	private System.Windows.Forms.RadioButton optU16Characters;
	private System.Windows.Forms.RadioButton optNarrowCharacters;
	private System.Windows.Forms.RadioButton optWideCharacters;
	private System.Windows.Forms.CheckBox chkGenerateCPlusMainFunction;
	private System.Windows.Forms.CheckBox chkConvertAssemblyInfoAttributesToFields;

	/// <summary> 
	/// Clean up any resources being used.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		if (disposing && (components != null))
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	#region Windows Form Designer generated code

	/// <summary>
	/// Required method for Designer support - do not modify
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent()
	{
        this.cmdCancel = new System.Windows.Forms.Button();
        this.cmdOK = new System.Windows.Forms.Button();
        this.panel2 = new System.Windows.Forms.Panel();
        this.chkConvertAssemblyInfoAttributesToFields = new System.Windows.Forms.CheckBox();
        this.chkGenerateCPlusMainFunction = new System.Windows.Forms.CheckBox();
        this.chkConvertEvents = new System.Windows.Forms.CheckBox();
        this.groupBox4 = new System.Windows.Forms.GroupBox();
        this.optFieldInitsNone = new System.Windows.Forms.RadioButton();
        this.optFieldInitsAllFields = new System.Windows.Forms.RadioButton();
        this.optFieldInitsReadOnly = new System.Windows.Forms.RadioButton();
        this.grpRawPointerMemoryMgt = new System.Windows.Forms.GroupBox();
        this.chkAddDeleteForLocalVars = new System.Windows.Forms.CheckBox();
        this.chkDestructorDeleteForClassMembers = new System.Windows.Forms.CheckBox();
        this.groupBox1 = new System.Windows.Forms.GroupBox();
        this.optU32Characters = new System.Windows.Forms.RadioButton();
        this.optU16Characters = new System.Windows.Forms.RadioButton();
        this.optNarrowCharacters = new System.Windows.Forms.RadioButton();
        this.optWideCharacters = new System.Windows.Forms.RadioButton();
        this.groupBox3 = new System.Windows.Forms.GroupBox();
        this.optKeywordRenamingPrefix = new System.Windows.Forms.RadioButton();
        this.optKeywordRenamingSuffix = new System.Windows.Forms.RadioButton();
        this.txtKeywordRenamingTag = new System.Windows.Forms.TextBox();
        this.chkStringParamsToConstReference = new System.Windows.Forms.CheckBox();
        this.chkFundamentalTypeParamsToConstReference = new System.Windows.Forms.CheckBox();
        this.chkAddUsingNamespaceStd = new System.Windows.Forms.CheckBox();
        this.chkConvertDisposableDisposeToDestructor = new System.Windows.Forms.CheckBox();
        this.chkAddHelperClassesForExceptions = new System.Windows.Forms.CheckBox();
        this.chkUseSpacesInNestedGenericLists = new System.Windows.Forms.CheckBox();
        this.chkConvertArraysToVectors = new System.Windows.Forms.CheckBox();
        this.chkCopyNonCodeFiles = new System.Windows.Forms.CheckBox();
        this.chkKeepNamesForPureVirtualParameters = new System.Windows.Forms.CheckBox();
        this.chkBypassAssemblyResolutionDialogs = new System.Windows.Forms.CheckBox();
        this.panel2.SuspendLayout();
        this.groupBox4.SuspendLayout();
        this.grpRawPointerMemoryMgt.SuspendLayout();
        this.groupBox1.SuspendLayout();
        this.groupBox3.SuspendLayout();
        this.SuspendLayout();
        // 
        // cmdCancel
        // 
        this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.cmdCancel.Location = new System.Drawing.Point(637, 658);
        this.cmdCancel.Name = "cmdCancel";
        this.cmdCancel.Size = new System.Drawing.Size(90, 32);
        this.cmdCancel.TabIndex = 22;
        this.cmdCancel.Text = "Cancel";
        this.cmdCancel.UseVisualStyleBackColor = true;
        this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
        // 
        // cmdOK
        // 
        this.cmdOK.Location = new System.Drawing.Point(542, 658);
        this.cmdOK.Name = "cmdOK";
        this.cmdOK.Size = new System.Drawing.Size(90, 32);
        this.cmdOK.TabIndex = 21;
        this.cmdOK.Text = "OK";
        this.cmdOK.UseVisualStyleBackColor = true;
        this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
        // 
        // panel2
        // 
        this.panel2.AutoScroll = true;
        this.panel2.BackColor = System.Drawing.SystemColors.Window;
        this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.panel2.Controls.Add(this.chkConvertAssemblyInfoAttributesToFields);
        this.panel2.Controls.Add(this.chkGenerateCPlusMainFunction);
        this.panel2.Controls.Add(this.chkConvertDisposableDisposeToDestructor);
        this.panel2.Controls.Add(this.groupBox4);
        this.panel2.Controls.Add(this.grpRawPointerMemoryMgt);
        this.panel2.Controls.Add(this.groupBox1);
        this.panel2.Controls.Add(this.groupBox3);
        this.panel2.Controls.Add(this.chkStringParamsToConstReference);
        this.panel2.Controls.Add(this.chkFundamentalTypeParamsToConstReference);
        this.panel2.Controls.Add(this.chkAddUsingNamespaceStd);
        this.panel2.Controls.Add(this.chkConvertEvents);
        this.panel2.Controls.Add(this.chkAddHelperClassesForExceptions);
        this.panel2.Controls.Add(this.chkUseSpacesInNestedGenericLists);
        this.panel2.Controls.Add(this.chkConvertArraysToVectors);
        this.panel2.Controls.Add(this.chkCopyNonCodeFiles);
        this.panel2.Controls.Add(this.chkKeepNamesForPureVirtualParameters);
        this.panel2.Controls.Add(this.chkBypassAssemblyResolutionDialogs);
        this.panel2.Location = new System.Drawing.Point(15, 15);
        this.panel2.Name = "panel2";
        this.panel2.Size = new System.Drawing.Size(712, 633);
        this.panel2.TabIndex = 0;
        // 
        // chkConvertAssemblyInfoAttributesToFields
        // 
        this.chkConvertAssemblyInfoAttributesToFields.Location = new System.Drawing.Point(12, 767);
        this.chkConvertAssemblyInfoAttributesToFields.Name = "chkConvertAssemblyInfoAttributesToFields";
        this.chkConvertAssemblyInfoAttributesToFields.Size = new System.Drawing.Size(427, 24);
        this.chkConvertAssemblyInfoAttributesToFields.TabIndex = 42;
        this.chkConvertAssemblyInfoAttributesToFields.Text = "Convert AssemblyInfo attributes to fields";
        this.chkConvertAssemblyInfoAttributesToFields.UseVisualStyleBackColor = true;
        // 
        // chkGenerateCPlusMainFunction
        // 
        this.chkGenerateCPlusMainFunction.Location = new System.Drawing.Point(12, 742);
        this.chkGenerateCPlusMainFunction.Name = "chkGenerateCPlusMainFunction";
        this.chkGenerateCPlusMainFunction.Size = new System.Drawing.Size(662, 24);
        this.chkGenerateCPlusMainFunction.TabIndex = 41;
        this.chkGenerateCPlusMainFunction.Text = "Generate a C++ \'main\' function to call the original \'Main\' method, if found";
        this.chkGenerateCPlusMainFunction.UseVisualStyleBackColor = true;
        // 
        // chkConvertEvents
        // 
        this.chkConvertEvents.Location = new System.Drawing.Point(12, 692);
        this.chkConvertEvents.Name = "chkConvertEvents";
        this.chkConvertEvents.Size = new System.Drawing.Size(381, 24);
        this.chkConvertEvents.TabIndex = 39;
        this.chkConvertEvents.Text = "Convert events using a helper class";
        this.chkConvertEvents.UseVisualStyleBackColor = true;
        // 
        // groupBox4
        // 
        this.groupBox4.Controls.Add(this.optFieldInitsNone);
        this.groupBox4.Controls.Add(this.optFieldInitsAllFields);
        this.groupBox4.Controls.Add(this.optFieldInitsReadOnly);
        this.groupBox4.Location = new System.Drawing.Point(12, 340);
        this.groupBox4.Name = "groupBox4";
        this.groupBox4.Size = new System.Drawing.Size(665, 115);
        this.groupBox4.TabIndex = 3;
        this.groupBox4.TabStop = false;
        this.groupBox4.Text = "Field initializations in constructors";
        // 
        // optFieldInitsNone
        // 
        this.optFieldInitsNone.Location = new System.Drawing.Point(30, 80);
        this.optFieldInitsNone.Name = "optFieldInitsNone";
        this.optFieldInitsNone.Size = new System.Drawing.Size(601, 24);
        this.optFieldInitsNone.TabIndex = 2;
        this.optFieldInitsNone.Text = "Keep all instance field initializations within constructor body";
        this.optFieldInitsNone.UseVisualStyleBackColor = true;
        // 
        // optFieldInitsAllFields
        // 
        this.optFieldInitsAllFields.Location = new System.Drawing.Point(30, 55);
        this.optFieldInitsAllFields.Name = "optFieldInitsAllFields";
        this.optFieldInitsAllFields.Size = new System.Drawing.Size(601, 24);
        this.optFieldInitsAllFields.TabIndex = 1;
        this.optFieldInitsAllFields.Text = "Move all instance field initializations to constructor member init list";
        this.optFieldInitsAllFields.UseVisualStyleBackColor = true;
        // 
        // optFieldInitsReadOnly
        // 
        this.optFieldInitsReadOnly.Location = new System.Drawing.Point(30, 30);
        this.optFieldInitsReadOnly.Name = "optFieldInitsReadOnly";
        this.optFieldInitsReadOnly.Size = new System.Drawing.Size(629, 24);
        this.optFieldInitsReadOnly.TabIndex = 0;
        this.optFieldInitsReadOnly.Text = "Move readonly instance field initializations to constructor member init list";
        this.optFieldInitsReadOnly.UseVisualStyleBackColor = true;
        // 
        // grpRawPointerMemoryMgt
        // 
        this.grpRawPointerMemoryMgt.Controls.Add(this.chkAddDeleteForLocalVars);
        this.grpRawPointerMemoryMgt.Controls.Add(this.chkDestructorDeleteForClassMembers);
        this.grpRawPointerMemoryMgt.Location = new System.Drawing.Point(12, 240);
        this.grpRawPointerMemoryMgt.Name = "grpRawPointerMemoryMgt";
        this.grpRawPointerMemoryMgt.Size = new System.Drawing.Size(568, 90);
        this.grpRawPointerMemoryMgt.TabIndex = 2;
        this.grpRawPointerMemoryMgt.TabStop = false;
        this.grpRawPointerMemoryMgt.Text = "Raw pointer memory management";
        // 
        // chkAddDeleteForLocalVars
        // 
        this.chkAddDeleteForLocalVars.Location = new System.Drawing.Point(30, 55);
        this.chkAddDeleteForLocalVars.Name = "chkAddDeleteForLocalVars";
        this.chkAddDeleteForLocalVars.Size = new System.Drawing.Size(532, 24);
        this.chkAddDeleteForLocalVars.TabIndex = 1;
        this.chkAddDeleteForLocalVars.Text = "Add \'delete\' statements for local variables (with restrictions)";
        this.chkAddDeleteForLocalVars.UseVisualStyleBackColor = true;
        // 
        // chkDestructorDeleteForClassMembers
        // 
        this.chkDestructorDeleteForClassMembers.Location = new System.Drawing.Point(30, 30);
        this.chkDestructorDeleteForClassMembers.Name = "chkDestructorDeleteForClassMembers";
        this.chkDestructorDeleteForClassMembers.Size = new System.Drawing.Size(532, 24);
        this.chkDestructorDeleteForClassMembers.TabIndex = 0;
        this.chkDestructorDeleteForClassMembers.Text = "Add destructor \'delete\' statements for class instance fields";
        this.chkDestructorDeleteForClassMembers.UseVisualStyleBackColor = true;
        // 
        // groupBox1
        // 
        this.groupBox1.Controls.Add(this.optU32Characters);
        this.groupBox1.Controls.Add(this.optU16Characters);
        this.groupBox1.Controls.Add(this.optNarrowCharacters);
        this.groupBox1.Controls.Add(this.optWideCharacters);
        this.groupBox1.Location = new System.Drawing.Point(12, 91);
        this.groupBox1.Name = "groupBox1";
        this.groupBox1.Size = new System.Drawing.Size(342, 140);
        this.groupBox1.TabIndex = 1;
        this.groupBox1.TabStop = false;
        this.groupBox1.Text = "String && character conversion";
        // 
        // optU32Characters
        // 
        this.optU32Characters.Location = new System.Drawing.Point(30, 105);
        this.optU32Characters.Name = "optU32Characters";
        this.optU32Characters.Size = new System.Drawing.Size(271, 24);
        this.optU32Characters.TabIndex = 3;
        this.optU32Characters.Text = "std::u32string && char32_t";
        this.optU32Characters.UseVisualStyleBackColor = true;
        // 
        // optU16Characters
        // 
        this.optU16Characters.Location = new System.Drawing.Point(30, 80);
        this.optU16Characters.Name = "optU16Characters";
        this.optU16Characters.Size = new System.Drawing.Size(271, 24);
        this.optU16Characters.TabIndex = 2;
        this.optU16Characters.Text = "std::u16string && char16_t";
        this.optU16Characters.UseVisualStyleBackColor = true;
        // 
        // optNarrowCharacters
        // 
        this.optNarrowCharacters.Location = new System.Drawing.Point(30, 55);
        this.optNarrowCharacters.Name = "optNarrowCharacters";
        this.optNarrowCharacters.Size = new System.Drawing.Size(271, 24);
        this.optNarrowCharacters.TabIndex = 1;
        this.optNarrowCharacters.Text = "std::string && char";
        this.optNarrowCharacters.UseVisualStyleBackColor = true;
        // 
        // optWideCharacters
        // 
        this.optWideCharacters.Location = new System.Drawing.Point(30, 30);
        this.optWideCharacters.Name = "optWideCharacters";
        this.optWideCharacters.Size = new System.Drawing.Size(271, 24);
        this.optWideCharacters.TabIndex = 0;
        this.optWideCharacters.Text = "std::wstring && wchar_t";
        this.optWideCharacters.UseVisualStyleBackColor = true;
        // 
        // groupBox3
        // 
        this.groupBox3.Controls.Add(this.optKeywordRenamingPrefix);
        this.groupBox3.Controls.Add(this.optKeywordRenamingSuffix);
        this.groupBox3.Controls.Add(this.txtKeywordRenamingTag);
        this.groupBox3.Location = new System.Drawing.Point(12, 12);
        this.groupBox3.Name = "groupBox3";
        this.groupBox3.Size = new System.Drawing.Size(342, 70);
        this.groupBox3.TabIndex = 0;
        this.groupBox3.TabStop = false;
        this.groupBox3.Text = "Renaming tag for C++ keyword conflicts";
        // 
        // optKeywordRenamingPrefix
        // 
        this.optKeywordRenamingPrefix.Location = new System.Drawing.Point(239, 30);
        this.optKeywordRenamingPrefix.Name = "optKeywordRenamingPrefix";
        this.optKeywordRenamingPrefix.Size = new System.Drawing.Size(97, 24);
        this.optKeywordRenamingPrefix.TabIndex = 2;
        this.optKeywordRenamingPrefix.Text = "Prefix";
        this.optKeywordRenamingPrefix.UseVisualStyleBackColor = true;
        // 
        // optKeywordRenamingSuffix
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
        // txtKeywordRenamingTag
        // 
        this.txtKeywordRenamingTag.Location = new System.Drawing.Point(30, 30);
        this.txtKeywordRenamingTag.Name = "txtKeywordRenamingTag";
        this.txtKeywordRenamingTag.Size = new System.Drawing.Size(86, 22);
        this.txtKeywordRenamingTag.TabIndex = 0;
        // 
        // chkStringParamsToConstReference
        // 
        this.chkStringParamsToConstReference.Location = new System.Drawing.Point(12, 667);
        this.chkStringParamsToConstReference.Name = "chkStringParamsToConstReference";
        this.chkStringParamsToConstReference.Size = new System.Drawing.Size(500, 24);
        this.chkStringParamsToConstReference.TabIndex = 38;
        this.chkStringParamsToConstReference.Text = "Convert string value parameters to const references";
        this.chkStringParamsToConstReference.UseVisualStyleBackColor = true;
        // 
        // chkFundamentalTypeParamsToConstReference
        // 
        this.chkFundamentalTypeParamsToConstReference.Location = new System.Drawing.Point(12, 642);
        this.chkFundamentalTypeParamsToConstReference.Name = "chkFundamentalTypeParamsToConstReference";
        this.chkFundamentalTypeParamsToConstReference.Size = new System.Drawing.Size(604, 24);
        this.chkFundamentalTypeParamsToConstReference.TabIndex = 37;
        this.chkFundamentalTypeParamsToConstReference.Text = "Convert fundamental type value parameters to const references";
        this.chkFundamentalTypeParamsToConstReference.UseVisualStyleBackColor = true;
        // 
        // chkAddUsingNamespaceStd
        // 
        this.chkAddUsingNamespaceStd.Location = new System.Drawing.Point(12, 617);
        this.chkAddUsingNamespaceStd.Name = "chkAddUsingNamespaceStd";
        this.chkAddUsingNamespaceStd.Size = new System.Drawing.Size(477, 24);
        this.chkAddUsingNamespaceStd.TabIndex = 36;
        this.chkAddUsingNamespaceStd.Text = "Add \'using namespace std\' to implementation files";
        this.chkAddUsingNamespaceStd.UseVisualStyleBackColor = true;
        // 
        // chkConvertDisposableDisposeToDestructor
        // 
        this.chkConvertDisposableDisposeToDestructor.Location = new System.Drawing.Point(12, 717);
        this.chkConvertDisposableDisposeToDestructor.Name = "chkConvertDisposableDisposeToDestructor";
        this.chkConvertDisposableDisposeToDestructor.Size = new System.Drawing.Size(542, 24);
        this.chkConvertDisposableDisposeToDestructor.TabIndex = 40;
        this.chkConvertDisposableDisposeToDestructor.Text = "Convert System.IDisposable.Dispose methods to destructors";
        this.chkConvertDisposableDisposeToDestructor.UseVisualStyleBackColor = true;
        // 
        // chkAddHelperClassesForExceptions
        // 
        this.chkAddHelperClassesForExceptions.Location = new System.Drawing.Point(12, 592);
        this.chkAddHelperClassesForExceptions.Name = "chkAddHelperClassesForExceptions";
        this.chkAddHelperClassesForExceptions.Size = new System.Drawing.Size(427, 24);
        this.chkAddHelperClassesForExceptions.TabIndex = 35;
        this.chkAddHelperClassesForExceptions.Text = "Add helper classes for unconverted exceptions";
        this.chkAddHelperClassesForExceptions.UseVisualStyleBackColor = true;
        // 
        // chkUseSpacesInNestedGenericLists
        // 
        this.chkUseSpacesInNestedGenericLists.Location = new System.Drawing.Point(12, 567);
        this.chkUseSpacesInNestedGenericLists.Name = "chkUseSpacesInNestedGenericLists";
        this.chkUseSpacesInNestedGenericLists.Size = new System.Drawing.Size(512, 24);
        this.chkUseSpacesInNestedGenericLists.TabIndex = 33;
        this.chkUseSpacesInNestedGenericLists.Text = "Use spaces in nested template closing angle brackets";
        this.chkUseSpacesInNestedGenericLists.UseVisualStyleBackColor = true;
        // 
        // chkConvertArraysToVectors
        // 
        this.chkConvertArraysToVectors.Location = new System.Drawing.Point(12, 542);
        this.chkConvertArraysToVectors.Name = "chkConvertArraysToVectors";
        this.chkConvertArraysToVectors.Size = new System.Drawing.Size(353, 24);
        this.chkConvertArraysToVectors.TabIndex = 32;
        this.chkConvertArraysToVectors.Text = "Convert arrays to std::vector";
        this.chkConvertArraysToVectors.UseVisualStyleBackColor = true;
        // 
        // chkCopyNonCodeFiles
        // 
        this.chkCopyNonCodeFiles.Location = new System.Drawing.Point(12, 467);
        this.chkCopyNonCodeFiles.Name = "chkCopyNonCodeFiles";
        this.chkCopyNonCodeFiles.Size = new System.Drawing.Size(500, 24);
        this.chkCopyNonCodeFiles.TabIndex = 28;
        this.chkCopyNonCodeFiles.Text = "Copy non-code files in project or folder conversions";
        this.chkCopyNonCodeFiles.UseVisualStyleBackColor = true;
        // 
        // chkKeepNamesForPureVirtualParameters
        // 
        this.chkKeepNamesForPureVirtualParameters.Location = new System.Drawing.Point(12, 517);
        this.chkKeepNamesForPureVirtualParameters.Name = "chkKeepNamesForPureVirtualParameters";
        this.chkKeepNamesForPureVirtualParameters.Size = new System.Drawing.Size(427, 24);
        this.chkKeepNamesForPureVirtualParameters.TabIndex = 30;
        this.chkKeepNamesForPureVirtualParameters.Text = "Preserve names for pure virtual parameters";
        this.chkKeepNamesForPureVirtualParameters.UseVisualStyleBackColor = true;
        // 
        // chkBypassAssemblyResolutionDialogs
        // 
        this.chkBypassAssemblyResolutionDialogs.Location = new System.Drawing.Point(12, 492);
        this.chkBypassAssemblyResolutionDialogs.Name = "chkBypassAssemblyResolutionDialogs";
        this.chkBypassAssemblyResolutionDialogs.Size = new System.Drawing.Size(361, 24);
        this.chkBypassAssemblyResolutionDialogs.TabIndex = 29;
        this.chkBypassAssemblyResolutionDialogs.Text = "Bypass assembly resolution dialogs";
        this.chkBypassAssemblyResolutionDialogs.UseVisualStyleBackColor = true;
        // 
        // FrmMiscOptions
        // 
        this.AcceptButton = this.cmdOK;
        this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        this.BackColor = System.Drawing.SystemColors.Control;
        this.CancelButton = this.cmdCancel;
        this.ClientSize = new System.Drawing.Size(741, 703);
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
        this.groupBox1.ResumeLayout(false);
        this.groupBox3.ResumeLayout(false);
        this.groupBox3.PerformLayout();
        this.ResumeLayout(false);

    }

	#endregion
}
