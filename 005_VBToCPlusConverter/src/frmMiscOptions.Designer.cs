using System.ComponentModel;
using System.Windows.Forms;

partial class frmMiscOptions
{

    /// <summary>
    /// Disposes the designer component container only on explicit disposal, then lets the base form
    /// release its own resources.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
            components.Dispose();
        base.Dispose(disposing);
    }

    /// <summary>
    /// Radio Checked defaults set here are overwritten by the constructor. Some controls sit below
    /// the panel's 633-pixel height, for example the module extension box at y 719, so the panel's
    /// AutoScroll keeps them reachable.
    /// </summary>
    private void InitializeComponent()
    {
        cmdCancel = new System.Windows.Forms.Button();
        cmdOK = new System.Windows.Forms.Button();
        panel2 = new System.Windows.Forms.Panel();
        txtModuleExtension = new System.Windows.Forms.TextBox();
        lblModuleExtension = new System.Windows.Forms.Label();
        this.chkCreateRealStringLiterals = new System.Windows.Forms.CheckBox();
        chkConvertObjectInitializersToDesignatedInitializers = new System.Windows.Forms.CheckBox();
        chkConvertAssemblyInfoAttributesToFields = new System.Windows.Forms.CheckBox();
        chkGenerateCPlusMainFunction = new System.Windows.Forms.CheckBox();
        chkConvertDisposableDisposeToDestructor = new System.Windows.Forms.CheckBox();
        groupBox4 = new System.Windows.Forms.GroupBox();
        this.optFieldInitsNone = new System.Windows.Forms.RadioButton();
        optFieldInitsAllFields = new System.Windows.Forms.RadioButton();
        optFieldInitsReadOnly = new System.Windows.Forms.RadioButton();
        groupBox5 = new System.Windows.Forms.GroupBox();
        optKeywordRenamingPrefix = new System.Windows.Forms.RadioButton();
        this.optKeywordRenamingSuffix = new System.Windows.Forms.RadioButton();
        txtKeywordRenamingTag = new System.Windows.Forms.TextBox();
        this.groupBox1 = new System.Windows.Forms.GroupBox();
        optConflictRenamingPrefix = new System.Windows.Forms.RadioButton();
        optConflictRenamingSuffix = new System.Windows.Forms.RadioButton();
        txtConflictRenamingTag = new System.Windows.Forms.TextBox();
        this.chkCopyNonCodeFiles = new System.Windows.Forms.CheckBox();
        chkStringParamsToConstReference = new System.Windows.Forms.CheckBox();
        chkFundamentalTypeParamsToConstReference = new System.Windows.Forms.CheckBox();
        chkAddHelperClassesForExceptions = new System.Windows.Forms.CheckBox();
        chkUseSpacesInNestedGenericLists = new System.Windows.Forms.CheckBox();
        this.chkAssumeOptionInferOn = new System.Windows.Forms.CheckBox();
        chkAssumeOptionStrictOn = new System.Windows.Forms.CheckBox();
        chkKeepNamesForPureVirtualParameters = new System.Windows.Forms.CheckBox();
        chkBypassAssemblyResolutionDialogs = new System.Windows.Forms.CheckBox();
        chkInsertForLoopEndingConditionVariable = new System.Windows.Forms.CheckBox();
        this.chkPostfixSelfIncrement = new System.Windows.Forms.CheckBox();
        panel2.SuspendLayout();
        groupBox4.SuspendLayout();
        groupBox5.SuspendLayout();
        this.groupBox1.SuspendLayout();
        this.SuspendLayout();
        // 
        // cmdCancel
        // 
        cmdCancel.DialogResult = DialogResult.Cancel;
        cmdCancel.Location = new System.Drawing.Point(627, 658);
        cmdCancel.Name = "cmdCancel";
        cmdCancel.Size = new System.Drawing.Size(100, 32);
        cmdCancel.TabIndex = 26;
        cmdCancel.Text = "Cancel";
        cmdCancel.UseVisualStyleBackColor = true;
        cmdCancel.Click += cmdCancel_Click;
        // 
        // cmdOK
        // 
        cmdOK.Location = new System.Drawing.Point(522, 658);
        cmdOK.Name = "cmdOK";
        cmdOK.Size = new System.Drawing.Size(100, 32);
        cmdOK.TabIndex = 25;
        cmdOK.Text = "OK";
        cmdOK.UseVisualStyleBackColor = true;
        cmdOK.Click += cmdOK_Click;
        // 
        // panel2
        // 
        panel2.AutoScroll = true;
        panel2.BackColor = System.Drawing.SystemColors.Window;
        panel2.BorderStyle = BorderStyle.FixedSingle;
        panel2.Controls.Add(txtModuleExtension);
        panel2.Controls.Add(lblModuleExtension);
        panel2.Controls.Add(this.chkCreateRealStringLiterals);
        panel2.Controls.Add(chkConvertObjectInitializersToDesignatedInitializers);
        panel2.Controls.Add(chkConvertAssemblyInfoAttributesToFields);
        panel2.Controls.Add(chkGenerateCPlusMainFunction);
        panel2.Controls.Add(chkConvertDisposableDisposeToDestructor);
        panel2.Controls.Add(groupBox4);
        panel2.Controls.Add(groupBox5);
        panel2.Controls.Add(this.groupBox1);
        panel2.Controls.Add(this.chkCopyNonCodeFiles);
        panel2.Controls.Add(chkStringParamsToConstReference);
        panel2.Controls.Add(chkFundamentalTypeParamsToConstReference);
        panel2.Controls.Add(chkAddHelperClassesForExceptions);
        panel2.Controls.Add(chkUseSpacesInNestedGenericLists);
        panel2.Controls.Add(this.chkAssumeOptionInferOn);
        panel2.Controls.Add(chkAssumeOptionStrictOn);
        panel2.Controls.Add(chkKeepNamesForPureVirtualParameters);
        panel2.Controls.Add(chkBypassAssemblyResolutionDialogs);
        panel2.Controls.Add(chkInsertForLoopEndingConditionVariable);
        panel2.Controls.Add(this.chkPostfixSelfIncrement);
        panel2.Location = new System.Drawing.Point(15, 15);
        panel2.Name = "panel2";
        panel2.Size = new System.Drawing.Size(712, 633);
        panel2.TabIndex = 0;
        // 
        // txtModuleExtension
        // 
        txtModuleExtension.Location = new System.Drawing.Point(503, 719);
        txtModuleExtension.Name = "txtModuleExtension";
        txtModuleExtension.Size = new System.Drawing.Size(175, 22);
        txtModuleExtension.TabIndex = 65;
        // 
        // lblModuleExtension
        // 
        lblModuleExtension.Location = new System.Drawing.Point(12, 721);
        lblModuleExtension.Name = "lblModuleExtension";
        lblModuleExtension.Size = new System.Drawing.Size(282, 32);
        lblModuleExtension.TabIndex = 64;
        lblModuleExtension.Text = "C++20 module file extension";
        // 
        // chkCreateRealStringLiterals
        // 
        this.chkCreateRealStringLiterals.Location = new System.Drawing.Point(12, 309);
        this.chkCreateRealStringLiterals.Name = "chkCreateRealStringLiterals";
        this.chkCreateRealStringLiterals.Size = new System.Drawing.Size(427, 24);
        this.chkCreateRealStringLiterals.TabIndex = 5;
        this.chkCreateRealStringLiterals.Text = "Use 's' suffix for string literals (C++14)";
        this.chkCreateRealStringLiterals.UseVisualStyleBackColor = true;
        // 
        // chkConvertObjectInitializersToDesignatedInitializers
        // 
        chkConvertObjectInitializersToDesignatedInitializers.Location = new System.Drawing.Point(12, 334);
        chkConvertObjectInitializersToDesignatedInitializers.Name = "chkConvertObjectInitializersToDesignatedInitializers";
        chkConvertObjectInitializersToDesignatedInitializers.Size = new System.Drawing.Size(580, 24);
        chkConvertObjectInitializersToDesignatedInitializers.TabIndex = 7;
        chkConvertObjectInitializersToDesignatedInitializers.Text = "Convert object initializers to C++20 designated initializers";
        chkConvertObjectInitializersToDesignatedInitializers.UseVisualStyleBackColor = true;
        // 
        // chkConvertAssemblyInfoAttributesToFields
        // 
        chkConvertAssemblyInfoAttributesToFields.Location = new System.Drawing.Point(12, 684);
        chkConvertAssemblyInfoAttributesToFields.Name = "chkConvertAssemblyInfoAttributesToFields";
        chkConvertAssemblyInfoAttributesToFields.Size = new System.Drawing.Size(427, 24);
        chkConvertAssemblyInfoAttributesToFields.TabIndex = 49;
        chkConvertAssemblyInfoAttributesToFields.Text = "Convert AssemblyInfo attributes to fields";
        chkConvertAssemblyInfoAttributesToFields.UseVisualStyleBackColor = true;
        // 
        // chkGenerateCPlusMainFunction
        // 
        chkGenerateCPlusMainFunction.Location = new System.Drawing.Point(12, 659);
        chkGenerateCPlusMainFunction.Name = "chkGenerateCPlusMainFunction";
        chkGenerateCPlusMainFunction.Size = new System.Drawing.Size(660, 24);
        chkGenerateCPlusMainFunction.TabIndex = 48;
        chkGenerateCPlusMainFunction.Text = "Generate a C++ 'main' function to call the original 'Main' method, if found";
        chkGenerateCPlusMainFunction.UseVisualStyleBackColor = true;
        // 
        // chkConvertDisposableDisposeToDestructor
        // 
        chkConvertDisposableDisposeToDestructor.Location = new System.Drawing.Point(12, 634);
        chkConvertDisposableDisposeToDestructor.Name = "chkConvertDisposableDisposeToDestructor";
        chkConvertDisposableDisposeToDestructor.Size = new System.Drawing.Size(542, 24);
        chkConvertDisposableDisposeToDestructor.TabIndex = 47;
        chkConvertDisposableDisposeToDestructor.Text = "Convert System.IDisposable.Dispose methods to destructors";
        chkConvertDisposableDisposeToDestructor.UseVisualStyleBackColor = true;
        // 
        // groupBox4
        // 
        groupBox4.Controls.Add(this.optFieldInitsNone);
        groupBox4.Controls.Add(optFieldInitsAllFields);
        groupBox4.Controls.Add(optFieldInitsReadOnly);
        groupBox4.Location = new System.Drawing.Point(12, 175);
        groupBox4.Name = "groupBox4";
        groupBox4.Size = new System.Drawing.Size(665, 115);
        groupBox4.TabIndex = 4;
        groupBox4.TabStop = false;
        groupBox4.Text = "Field initializations in constructors";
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
        optFieldInitsAllFields.Location = new System.Drawing.Point(30, 55);
        optFieldInitsAllFields.Name = "optFieldInitsAllFields";
        optFieldInitsAllFields.Size = new System.Drawing.Size(601, 24);
        optFieldInitsAllFields.TabIndex = 1;
        optFieldInitsAllFields.Text = "Move all instance field initializations to constructor member init list";
        optFieldInitsAllFields.UseVisualStyleBackColor = true;
        // 
        // optFieldInitsReadOnly
        // 
        optFieldInitsReadOnly.Location = new System.Drawing.Point(30, 30);
        optFieldInitsReadOnly.Name = "optFieldInitsReadOnly";
        optFieldInitsReadOnly.Size = new System.Drawing.Size(629, 24);
        optFieldInitsReadOnly.TabIndex = 0;
        optFieldInitsReadOnly.Text = "Move ReadOnly instance field initializations to constructor member init list";
        optFieldInitsReadOnly.UseVisualStyleBackColor = true;
        // 
        // groupBox5
        // 
        groupBox5.Controls.Add(optKeywordRenamingPrefix);
        groupBox5.Controls.Add(this.optKeywordRenamingSuffix);
        groupBox5.Controls.Add(txtKeywordRenamingTag);
        groupBox5.Location = new System.Drawing.Point(12, 93);
        groupBox5.Name = "groupBox5";
        groupBox5.Size = new System.Drawing.Size(342, 70);
        groupBox5.TabIndex = 1;
        groupBox5.TabStop = false;
        groupBox5.Text = "Renaming tag for C++ keyword conflicts";
        // 
        // optKeywordRenamingPrefix
        // 
        optKeywordRenamingPrefix.Location = new System.Drawing.Point(239, 30);
        optKeywordRenamingPrefix.Name = "optKeywordRenamingPrefix";
        optKeywordRenamingPrefix.Size = new System.Drawing.Size(97, 24);
        optKeywordRenamingPrefix.TabIndex = 2;
        optKeywordRenamingPrefix.Text = "Prefix";
        optKeywordRenamingPrefix.UseVisualStyleBackColor = true;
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
        txtKeywordRenamingTag.Location = new System.Drawing.Point(30, 30);
        txtKeywordRenamingTag.Name = "txtKeywordRenamingTag";
        txtKeywordRenamingTag.Size = new System.Drawing.Size(86, 22);
        txtKeywordRenamingTag.TabIndex = 0;
        // 
        // groupBox1
        // 
        this.groupBox1.Controls.Add(optConflictRenamingPrefix);
        this.groupBox1.Controls.Add(optConflictRenamingSuffix);
        this.groupBox1.Controls.Add(txtConflictRenamingTag);
        this.groupBox1.Location = new System.Drawing.Point(12, 12);
        this.groupBox1.Name = "groupBox1";
        this.groupBox1.Size = new System.Drawing.Size(342, 70);
        this.groupBox1.TabIndex = 0;
        this.groupBox1.TabStop = false;
        this.groupBox1.Text = "Renaming tag for code element conflicts";
        // 
        // optConflictRenamingPrefix
        // 
        optConflictRenamingPrefix.Location = new System.Drawing.Point(239, 30);
        optConflictRenamingPrefix.Name = "optConflictRenamingPrefix";
        optConflictRenamingPrefix.Size = new System.Drawing.Size(97, 24);
        optConflictRenamingPrefix.TabIndex = 2;
        optConflictRenamingPrefix.Text = "Prefix";
        optConflictRenamingPrefix.UseVisualStyleBackColor = true;
        // 
        // optConflictRenamingSuffix
        // 
        optConflictRenamingSuffix.Checked = true;
        optConflictRenamingSuffix.Location = new System.Drawing.Point(144, 30);
        optConflictRenamingSuffix.Name = "optConflictRenamingSuffix";
        optConflictRenamingSuffix.Size = new System.Drawing.Size(87, 24);
        optConflictRenamingSuffix.TabIndex = 1;
        optConflictRenamingSuffix.TabStop = true;
        optConflictRenamingSuffix.Text = "Suffix";
        optConflictRenamingSuffix.UseVisualStyleBackColor = true;
        // 
        // txtConflictRenamingTag
        // 
        txtConflictRenamingTag.Location = new System.Drawing.Point(30, 30);
        txtConflictRenamingTag.Name = "txtConflictRenamingTag";
        txtConflictRenamingTag.Size = new System.Drawing.Size(86, 22);
        txtConflictRenamingTag.TabIndex = 0;
        // 
        // chkCopyNonCodeFiles
        // 
        this.chkCopyNonCodeFiles.Location = new System.Drawing.Point(12, 359);
        this.chkCopyNonCodeFiles.Name = "chkCopyNonCodeFiles";
        this.chkCopyNonCodeFiles.Size = new System.Drawing.Size(489, 24);
        this.chkCopyNonCodeFiles.TabIndex = 32;
        this.chkCopyNonCodeFiles.Text = "Copy non-code files in project or folder conversions";
        this.chkCopyNonCodeFiles.UseVisualStyleBackColor = true;
        // 
        // chkStringParamsToConstReference
        // 
        chkStringParamsToConstReference.Location = new System.Drawing.Point(12, 609);
        chkStringParamsToConstReference.Name = "chkStringParamsToConstReference";
        chkStringParamsToConstReference.Size = new System.Drawing.Size(472, 24);
        chkStringParamsToConstReference.TabIndex = 46;
        chkStringParamsToConstReference.Text = "Convert string value parameters to const references";
        chkStringParamsToConstReference.UseVisualStyleBackColor = true;
        // 
        // chkFundamentalTypeParamsToConstReference
        // 
        chkFundamentalTypeParamsToConstReference.Location = new System.Drawing.Point(12, 584);
        chkFundamentalTypeParamsToConstReference.Name = "chkFundamentalTypeParamsToConstReference";
        chkFundamentalTypeParamsToConstReference.Size = new System.Drawing.Size(581, 24);
        chkFundamentalTypeParamsToConstReference.TabIndex = 45;
        chkFundamentalTypeParamsToConstReference.Text = "Convert fundamental type value parameters to const references";
        chkFundamentalTypeParamsToConstReference.UseVisualStyleBackColor = true;
        // 
        // chkAddHelperClassesForExceptions
        // 
        chkAddHelperClassesForExceptions.Location = new System.Drawing.Point(12, 559);
        chkAddHelperClassesForExceptions.Name = "chkAddHelperClassesForExceptions";
        chkAddHelperClassesForExceptions.Size = new System.Drawing.Size(427, 24);
        chkAddHelperClassesForExceptions.TabIndex = 43;
        chkAddHelperClassesForExceptions.Text = "Add helper classes for unconverted exceptions";
        chkAddHelperClassesForExceptions.UseVisualStyleBackColor = true;
        // 
        // chkUseSpacesInNestedGenericLists
        // 
        chkUseSpacesInNestedGenericLists.Location = new System.Drawing.Point(12, 534);
        chkUseSpacesInNestedGenericLists.Name = "chkUseSpacesInNestedGenericLists";
        chkUseSpacesInNestedGenericLists.Size = new System.Drawing.Size(477, 24);
        chkUseSpacesInNestedGenericLists.TabIndex = 41;
        chkUseSpacesInNestedGenericLists.Text = "Use spaces in nested template closing angle brackets";
        chkUseSpacesInNestedGenericLists.UseVisualStyleBackColor = true;
        // 
        // chkAssumeOptionInferOn
        // 
        this.chkAssumeOptionInferOn.Location = new System.Drawing.Point(12, 509);
        this.chkAssumeOptionInferOn.Name = "chkAssumeOptionInferOn";
        this.chkAssumeOptionInferOn.Size = new System.Drawing.Size(672, 24);
        this.chkAssumeOptionInferOn.TabIndex = 39;
        this.chkAssumeOptionInferOn.Text = "Assume 'Option Infer On' for snippets if no 'Option Infer' statement found";
        this.chkAssumeOptionInferOn.UseVisualStyleBackColor = true;
        // 
        // chkAssumeOptionStrictOn
        // 
        chkAssumeOptionStrictOn.Location = new System.Drawing.Point(12, 484);
        chkAssumeOptionStrictOn.Name = "chkAssumeOptionStrictOn";
        chkAssumeOptionStrictOn.Size = new System.Drawing.Size(672, 24);
        chkAssumeOptionStrictOn.TabIndex = 38;
        chkAssumeOptionStrictOn.Text = "Assume 'Option Strict On' for snippets if no 'Option Strict' statement found";
        chkAssumeOptionStrictOn.UseVisualStyleBackColor = true;
        // 
        // chkKeepNamesForPureVirtualParameters
        // 
        chkKeepNamesForPureVirtualParameters.Location = new System.Drawing.Point(12, 409);
        chkKeepNamesForPureVirtualParameters.Name = "chkKeepNamesForPureVirtualParameters";
        chkKeepNamesForPureVirtualParameters.Size = new System.Drawing.Size(427, 24);
        chkKeepNamesForPureVirtualParameters.TabIndex = 34;
        chkKeepNamesForPureVirtualParameters.Text = "Preserve names for pure virtual parameters";
        chkKeepNamesForPureVirtualParameters.UseVisualStyleBackColor = true;
        // 
        // chkBypassAssemblyResolutionDialogs
        // 
        chkBypassAssemblyResolutionDialogs.Location = new System.Drawing.Point(12, 384);
        chkBypassAssemblyResolutionDialogs.Name = "chkBypassAssemblyResolutionDialogs";
        chkBypassAssemblyResolutionDialogs.Size = new System.Drawing.Size(335, 24);
        chkBypassAssemblyResolutionDialogs.TabIndex = 33;
        chkBypassAssemblyResolutionDialogs.Text = "Bypass assembly resolution dialogs";
        chkBypassAssemblyResolutionDialogs.UseVisualStyleBackColor = true;
        // 
        // chkInsertForLoopEndingConditionVariable
        // 
        chkInsertForLoopEndingConditionVariable.Location = new System.Drawing.Point(12, 459);
        chkInsertForLoopEndingConditionVariable.Name = "chkInsertForLoopEndingConditionVariable";
        chkInsertForLoopEndingConditionVariable.Size = new System.Drawing.Size(672, 24);
        chkInsertForLoopEndingConditionVariable.TabIndex = 37;
        chkInsertForLoopEndingConditionVariable.Text = "Insert temporary variables for 'For' loop ending conditions that are not constant";
        chkInsertForLoopEndingConditionVariable.UseVisualStyleBackColor = true;
        // 
        // chkPostfixSelfIncrement
        // 
        this.chkPostfixSelfIncrement.Location = new System.Drawing.Point(12, 434);
        this.chkPostfixSelfIncrement.Name = "chkPostfixSelfIncrement";
        this.chkPostfixSelfIncrement.Size = new System.Drawing.Size(614, 24);
        this.chkPostfixSelfIncrement.TabIndex = 36;
        this.chkPostfixSelfIncrement.Text = "Use postfix operator where possible (e.g., i++ instead of i = i + 1)";
        this.chkPostfixSelfIncrement.UseVisualStyleBackColor = true;
        // 
        // frmMiscOptions
        // 
        this.AcceptButton = cmdOK;
        this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
        this.AutoScaleMode = AutoScaleMode.Dpi;
        this.CancelButton = cmdCancel;
        this.ClientSize = new System.Drawing.Size(742, 703);
        this.Controls.Add(panel2);
        this.Controls.Add(cmdCancel);
        this.Controls.Add(cmdOK);
        this.FormBorderStyle = FormBorderStyle.FixedDialog;
        this.HelpButton = true;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "frmMiscOptions";
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.StartPosition = FormStartPosition.CenterScreen;
        this.Text = "<set at runtime>";
        panel2.ResumeLayout(false);
        panel2.PerformLayout();
        groupBox4.ResumeLayout(false);
        groupBox5.ResumeLayout(false);
        groupBox5.PerformLayout();
        this.groupBox1.ResumeLayout(false);
        this.groupBox1.PerformLayout();
        this.ResumeLayout(false);

    }

    /// <summary>
    /// Stays null unless components are added to it. Dispose checks for that.
    /// </summary>
    private IContainer components;
    private Button cmdCancel;
    private Button cmdOK;
    private Panel panel2;
    private CheckBox chkCopyNonCodeFiles;
    private CheckBox chkStringParamsToConstReference;
    private CheckBox chkFundamentalTypeParamsToConstReference;
    private CheckBox chkAddHelperClassesForExceptions;
    private CheckBox chkUseSpacesInNestedGenericLists;
    private CheckBox chkAssumeOptionInferOn;
    private CheckBox chkAssumeOptionStrictOn;
    private CheckBox chkKeepNamesForPureVirtualParameters;
    private CheckBox chkBypassAssemblyResolutionDialogs;
    private CheckBox chkInsertForLoopEndingConditionVariable;
    private CheckBox chkPostfixSelfIncrement;
    private GroupBox groupBox1;
    private RadioButton optConflictRenamingPrefix;
    private RadioButton optConflictRenamingSuffix;
    private TextBox txtConflictRenamingTag;
    private GroupBox groupBox4;
    private RadioButton optFieldInitsNone;
    private RadioButton optFieldInitsAllFields;
    private RadioButton optFieldInitsReadOnly;
    private GroupBox groupBox5;
    private RadioButton optKeywordRenamingPrefix;
    private RadioButton optKeywordRenamingSuffix;
    private TextBox txtKeywordRenamingTag;
    private CheckBox chkConvertDisposableDisposeToDestructor;
    private CheckBox chkGenerateCPlusMainFunction;
    private CheckBox chkConvertAssemblyInfoAttributesToFields;
    private CheckBox chkCreateRealStringLiterals;
    private CheckBox chkConvertObjectInitializersToDesignatedInitializers;
    private TextBox txtModuleExtension;
    private Label lblModuleExtension;
}
