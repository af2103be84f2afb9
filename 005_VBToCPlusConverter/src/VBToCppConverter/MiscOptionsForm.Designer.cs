using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace VBToCppConverter
{

	internal partial class MiscOptionsForm : DialogFormBase
	{
			//Form overrides dispose to clean up the component list.
			protected override void Dispose(bool disposing)
			{
				if (disposing && components != null)
				{
					(components).Dispose();
				}
				base.Dispose(disposing);
			}

			private void InitializeComponent()
			{
				cmdCancel = new Button();
				cmdOK = new Button();
				panel2 = new Panel();
				chkConvertAssemblyInfoAttributesToFields = new CheckBox();
				chkGenerateCPlusMainFunction = new CheckBox();
				chkConvertDisposableDisposeToDestructor = new CheckBox();
				groupBox4 = new GroupBox();
				optFieldInitsNone = new RadioButton();
				optFieldInitsAllFields = new RadioButton();
				optFieldInitsReadOnly = new RadioButton();
				grpRawPointerMemoryMgt = new GroupBox();
				chkAddDeleteForLocalVars = new CheckBox();
				chkDestructorDeleteForClassMembers = new CheckBox();
				groupBox3 = new GroupBox();
				optU32Characters = new RadioButton();
				optU16Characters = new RadioButton();
				optNarrowCharacters = new RadioButton();
				optWideCharacters = new RadioButton();
				groupBox5 = new GroupBox();
				optKeywordRenamingPrefix = new RadioButton();
				optKeywordRenamingSuffix = new RadioButton();
				txtKeywordRenamingTag = new TextBox();
				groupBox1 = new GroupBox();
				optConflictRenamingPrefix = new RadioButton();
				optConflictRenamingSuffix = new RadioButton();
				txtConflictRenamingTag = new TextBox();
				chkCopyNonCodeFiles = new CheckBox();
				chkStringParamsToConstReference = new CheckBox();
				chkFundamentalTypeParamsToConstReference = new CheckBox();
				chkAddUsingNamespaceStd = new CheckBox();
				chkAddHelperClassesForExceptions = new CheckBox();
				chkUseSpacesInNestedGenericLists = new CheckBox();
				chkConvertArraysToVectors = new CheckBox();
				chkAssumeOptionInferOn = new CheckBox();
				chkAssumeOptionStrictOn = new CheckBox();
				chkKeepNamesForPureVirtualParameters = new CheckBox();
				chkBypassAssemblyResolutionDialogs = new CheckBox();
				chkInsertForLoopEndingConditionVariable = new CheckBox();
				chkPostfixSelfIncrement = new CheckBox();
				panel2.SuspendLayout();
				groupBox4.SuspendLayout();
				grpRawPointerMemoryMgt.SuspendLayout();
				groupBox3.SuspendLayout();
				groupBox5.SuspendLayout();
				groupBox1.SuspendLayout();
				SuspendLayout();
				//
				//cmdCancel
				//
				cmdCancel.DialogResult = DialogResult.Cancel;
				cmdCancel.Location = new Point(637, 658);
				cmdCancel.Name = "cmdCancel";
				cmdCancel.Size = new Size(90, 32);
				cmdCancel.TabIndex = 26;
				cmdCancel.Text = "Cancel";
				cmdCancel.UseVisualStyleBackColor = true;
				cmdCancel.Click += new EventHandler(cmdCancel_Click);
				//
				//cmdOK
				//
				cmdOK.Location = new Point(542, 658);
				cmdOK.Name = "cmdOK";
				cmdOK.Size = new Size(90, 32);
				cmdOK.TabIndex = 25;
				cmdOK.Text = "OK";
				cmdOK.UseVisualStyleBackColor = true;
				cmdOK.Click += new EventHandler(cmdOK_Click);
				//
				//panel2
				//
				panel2.AutoScroll = true;
				panel2.BackColor = SystemColors.Window;
				panel2.BorderStyle = BorderStyle.FixedSingle;
				panel2.Controls.Add(chkConvertAssemblyInfoAttributesToFields);
				panel2.Controls.Add(chkGenerateCPlusMainFunction);
				panel2.Controls.Add(chkConvertDisposableDisposeToDestructor);
				panel2.Controls.Add(groupBox4);
				panel2.Controls.Add(grpRawPointerMemoryMgt);
				panel2.Controls.Add(groupBox3);
				panel2.Controls.Add(groupBox5);
				panel2.Controls.Add(groupBox1);
				panel2.Controls.Add(chkCopyNonCodeFiles);
				panel2.Controls.Add(chkStringParamsToConstReference);
				panel2.Controls.Add(chkFundamentalTypeParamsToConstReference);
				panel2.Controls.Add(chkAddUsingNamespaceStd);
				panel2.Controls.Add(chkAddHelperClassesForExceptions);
				panel2.Controls.Add(chkUseSpacesInNestedGenericLists);
				panel2.Controls.Add(chkConvertArraysToVectors);
				panel2.Controls.Add(chkAssumeOptionInferOn);
				panel2.Controls.Add(chkAssumeOptionStrictOn);
				panel2.Controls.Add(chkKeepNamesForPureVirtualParameters);
				panel2.Controls.Add(chkBypassAssemblyResolutionDialogs);
				panel2.Controls.Add(chkInsertForLoopEndingConditionVariable);
				panel2.Controls.Add(chkPostfixSelfIncrement);
				panel2.Location = new Point(15, 15);
				panel2.Name = "panel2";
				panel2.Size = new Size(712, 633);
				panel2.TabIndex = 0;
				//
				//chkConvertAssemblyInfoAttributesToFields
				//
				chkConvertAssemblyInfoAttributesToFields.Location = new Point(12, 922);
				chkConvertAssemblyInfoAttributesToFields.Name = "chkConvertAssemblyInfoAttributesToFields";
				chkConvertAssemblyInfoAttributesToFields.Size = new Size(427, 24);
				chkConvertAssemblyInfoAttributesToFields.TabIndex = 49;
				chkConvertAssemblyInfoAttributesToFields.Text = "Convert AssemblyInfo attributes to fields";
				chkConvertAssemblyInfoAttributesToFields.UseVisualStyleBackColor = true;
				//
				//chkGenerateCPlusMainFunction
				//
				chkGenerateCPlusMainFunction.Location = new Point(12, 897);
				chkGenerateCPlusMainFunction.Name = "chkGenerateCPlusMainFunction";
				chkGenerateCPlusMainFunction.Size = new Size(660, 24);
				chkGenerateCPlusMainFunction.TabIndex = 48;
				chkGenerateCPlusMainFunction.Text = "Generate a C++ 'main' function to call the original 'Main' method, if found";
				chkGenerateCPlusMainFunction.UseVisualStyleBackColor = true;
				//
				//chkConvertDisposableDisposeToDestructor
				//
				chkConvertDisposableDisposeToDestructor.Location = new Point(12, 872);
				chkConvertDisposableDisposeToDestructor.Name = "chkConvertDisposableDisposeToDestructor";
				chkConvertDisposableDisposeToDestructor.Size = new Size(542, 24);
				chkConvertDisposableDisposeToDestructor.TabIndex = 47;
				chkConvertDisposableDisposeToDestructor.Text = "Convert System.IDisposable.Dispose methods to destructors";
				chkConvertDisposableDisposeToDestructor.UseVisualStyleBackColor = true;
				//
				//groupBox4
				//
				groupBox4.Controls.Add(optFieldInitsNone);
				groupBox4.Controls.Add(optFieldInitsAllFields);
				groupBox4.Controls.Add(optFieldInitsReadOnly);
				groupBox4.Location = new Point(12, 419);
				groupBox4.Name = "groupBox4";
				groupBox4.Size = new Size(665, 115);
				groupBox4.TabIndex = 4;
				groupBox4.TabStop = false;
				groupBox4.Text = "Field initializations in constructors";
				//
				//optFieldInitsNone
				//
				optFieldInitsNone.Location = new Point(30, 80);
				optFieldInitsNone.Name = "optFieldInitsNone";
				optFieldInitsNone.Size = new Size(601, 24);
				optFieldInitsNone.TabIndex = 2;
				optFieldInitsNone.Text = "Keep all instance field initializations within constructor body";
				optFieldInitsNone.UseVisualStyleBackColor = true;
				//
				//optFieldInitsAllFields
				//
				optFieldInitsAllFields.Location = new Point(30, 55);
				optFieldInitsAllFields.Name = "optFieldInitsAllFields";
				optFieldInitsAllFields.Size = new Size(601, 24);
				optFieldInitsAllFields.TabIndex = 1;
				optFieldInitsAllFields.Text = "Move all instance field initializations to constructor member init list";
				optFieldInitsAllFields.UseVisualStyleBackColor = true;
				//
				//optFieldInitsReadOnly
				//
				optFieldInitsReadOnly.Location = new Point(30, 30);
				optFieldInitsReadOnly.Name = "optFieldInitsReadOnly";
				optFieldInitsReadOnly.Size = new Size(629, 24);
				optFieldInitsReadOnly.TabIndex = 0;
				optFieldInitsReadOnly.Text = "Move ReadOnly instance field initializations to constructor member init list";
				optFieldInitsReadOnly.UseVisualStyleBackColor = true;
				//
				//grpRawPointerMemoryMgt
				//
				grpRawPointerMemoryMgt.Controls.Add(chkAddDeleteForLocalVars);
				grpRawPointerMemoryMgt.Controls.Add(chkDestructorDeleteForClassMembers);
				grpRawPointerMemoryMgt.Location = new Point(12, 319);
				grpRawPointerMemoryMgt.Name = "grpRawPointerMemoryMgt";
				grpRawPointerMemoryMgt.Size = new Size(568, 90);
				grpRawPointerMemoryMgt.TabIndex = 3;
				grpRawPointerMemoryMgt.TabStop = false;
				grpRawPointerMemoryMgt.Text = "Raw pointer memory management";
				//
				//chkAddDeleteForLocalVars
				//
				chkAddDeleteForLocalVars.Location = new Point(30, 55);
				chkAddDeleteForLocalVars.Name = "chkAddDeleteForLocalVars";
				chkAddDeleteForLocalVars.Size = new Size(532, 24);
				chkAddDeleteForLocalVars.TabIndex = 1;
				chkAddDeleteForLocalVars.Text = "Add 'delete' statements for local variables (with restrictions)";
				chkAddDeleteForLocalVars.UseVisualStyleBackColor = true;
				//
				//chkDestructorDeleteForClassMembers
				//
				chkDestructorDeleteForClassMembers.Location = new Point(30, 30);
				chkDestructorDeleteForClassMembers.Name = "chkDestructorDeleteForClassMembers";
				chkDestructorDeleteForClassMembers.Size = new Size(532, 24);
				chkDestructorDeleteForClassMembers.TabIndex = 0;
				chkDestructorDeleteForClassMembers.Text = "Add destructor 'delete' statements for class instance fields";
				chkDestructorDeleteForClassMembers.UseVisualStyleBackColor = true;
				//
				//groupBox3
				//
				groupBox3.Controls.Add(optU32Characters);
				groupBox3.Controls.Add(optU16Characters);
				groupBox3.Controls.Add(optNarrowCharacters);
				groupBox3.Controls.Add(optWideCharacters);
				groupBox3.Location = new Point(12, 170);
				groupBox3.Name = "groupBox3";
				groupBox3.Size = new Size(342, 140);
				groupBox3.TabIndex = 2;
				groupBox3.TabStop = false;
				groupBox3.Text = "String && character conversion";
				//
				//optU32Characters
				//
				optU32Characters.Location = new Point(30, 105);
				optU32Characters.Name = "optU32Characters";
				optU32Characters.Size = new Size(271, 24);
				optU32Characters.TabIndex = 3;
				optU32Characters.Text = "std::u32string && char32_t";
				optU32Characters.UseVisualStyleBackColor = true;
				//
				//optU16Characters
				//
				optU16Characters.Location = new Point(30, 80);
				optU16Characters.Name = "optU16Characters";
				optU16Characters.Size = new Size(271, 24);
				optU16Characters.TabIndex = 2;
				optU16Characters.Text = "std::u16string && char16_t";
				optU16Characters.UseVisualStyleBackColor = true;
				//
				//optNarrowCharacters
				//
				optNarrowCharacters.Location = new Point(30, 55);
				optNarrowCharacters.Name = "optNarrowCharacters";
				optNarrowCharacters.Size = new Size(271, 24);
				optNarrowCharacters.TabIndex = 1;
				optNarrowCharacters.Text = "std::string && char";
				optNarrowCharacters.UseVisualStyleBackColor = true;
				//
				//optWideCharacters
				//
				optWideCharacters.Location = new Point(30, 30);
				optWideCharacters.Name = "optWideCharacters";
				optWideCharacters.Size = new Size(271, 24);
				optWideCharacters.TabIndex = 0;
				optWideCharacters.Text = "std::wstring && wchar_t";
				optWideCharacters.UseVisualStyleBackColor = true;
				//
				//groupBox5
				//
				groupBox5.Controls.Add(optKeywordRenamingPrefix);
				groupBox5.Controls.Add(optKeywordRenamingSuffix);
				groupBox5.Controls.Add(txtKeywordRenamingTag);
				groupBox5.Location = new Point(12, 91);
				groupBox5.Name = "groupBox5";
				groupBox5.Size = new Size(342, 70);
				groupBox5.TabIndex = 1;
				groupBox5.TabStop = false;
				groupBox5.Text = "Renaming tag for C++ keyword conflicts";
				//
				//optKeywordRenamingPrefix
				//
				optKeywordRenamingPrefix.Location = new Point(239, 30);
				optKeywordRenamingPrefix.Name = "optKeywordRenamingPrefix";
				optKeywordRenamingPrefix.Size = new Size(97, 24);
				optKeywordRenamingPrefix.TabIndex = 2;
				optKeywordRenamingPrefix.Text = "Prefix";
				optKeywordRenamingPrefix.UseVisualStyleBackColor = true;
				//
				//optKeywordRenamingSuffix
				//
				optKeywordRenamingSuffix.Checked = true;
				optKeywordRenamingSuffix.Location = new Point(144, 30);
				optKeywordRenamingSuffix.Name = "optKeywordRenamingSuffix";
				optKeywordRenamingSuffix.Size = new Size(87, 24);
				optKeywordRenamingSuffix.TabIndex = 1;
				optKeywordRenamingSuffix.TabStop = true;
				optKeywordRenamingSuffix.Text = "Suffix";
				optKeywordRenamingSuffix.UseVisualStyleBackColor = true;
				//
				//txtKeywordRenamingTag
				//
				txtKeywordRenamingTag.Location = new Point(30, 30);
				txtKeywordRenamingTag.Name = "txtKeywordRenamingTag";
				txtKeywordRenamingTag.Size = new Size(86, 22);
				txtKeywordRenamingTag.TabIndex = 0;
				//
				//groupBox1
				//
				groupBox1.Controls.Add(optConflictRenamingPrefix);
				groupBox1.Controls.Add(optConflictRenamingSuffix);
				groupBox1.Controls.Add(txtConflictRenamingTag);
				groupBox1.Location = new Point(12, 12);
				groupBox1.Name = "groupBox1";
				groupBox1.Size = new Size(342, 70);
				groupBox1.TabIndex = 0;
				groupBox1.TabStop = false;
				groupBox1.Text = "Renaming tag for code element conflicts";
				//
				//optConflictRenamingPrefix
				//
				optConflictRenamingPrefix.Location = new Point(239, 30);
				optConflictRenamingPrefix.Name = "optConflictRenamingPrefix";
				optConflictRenamingPrefix.Size = new Size(97, 24);
				optConflictRenamingPrefix.TabIndex = 2;
				optConflictRenamingPrefix.Text = "Prefix";
				optConflictRenamingPrefix.UseVisualStyleBackColor = true;
				//
				//optConflictRenamingSuffix
				//
				optConflictRenamingSuffix.Checked = true;
				optConflictRenamingSuffix.Location = new Point(144, 30);
				optConflictRenamingSuffix.Name = "optConflictRenamingSuffix";
				optConflictRenamingSuffix.Size = new Size(87, 24);
				optConflictRenamingSuffix.TabIndex = 1;
				optConflictRenamingSuffix.TabStop = true;
				optConflictRenamingSuffix.Text = "Suffix";
				optConflictRenamingSuffix.UseVisualStyleBackColor = true;
				//
				//txtConflictRenamingTag
				//
				txtConflictRenamingTag.Location = new Point(30, 30);
				txtConflictRenamingTag.Name = "txtConflictRenamingTag";
				txtConflictRenamingTag.Size = new Size(86, 22);
				txtConflictRenamingTag.TabIndex = 0;
				//
				//chkCopyNonCodeFiles
				//
				chkCopyNonCodeFiles.Location = new Point(12, 547);
				chkCopyNonCodeFiles.Name = "chkCopyNonCodeFiles";
				chkCopyNonCodeFiles.Size = new Size(489, 24);
				chkCopyNonCodeFiles.TabIndex = 32;
				chkCopyNonCodeFiles.Text = "Copy non-code files in project or folder conversions";
				chkCopyNonCodeFiles.UseVisualStyleBackColor = true;
				//
				//chkStringParamsToConstReference
				//
				chkStringParamsToConstReference.Location = new Point(12, 847);
				chkStringParamsToConstReference.Name = "chkStringParamsToConstReference";
				chkStringParamsToConstReference.Size = new Size(472, 24);
				chkStringParamsToConstReference.TabIndex = 46;
				chkStringParamsToConstReference.Text = "Convert string value parameters to const references";
				chkStringParamsToConstReference.UseVisualStyleBackColor = true;
				//
				//chkFundamentalTypeParamsToConstReference
				//
				chkFundamentalTypeParamsToConstReference.Location = new Point(12, 822);
				chkFundamentalTypeParamsToConstReference.Name = "chkFundamentalTypeParamsToConstReference";
				chkFundamentalTypeParamsToConstReference.Size = new Size(581, 24);
				chkFundamentalTypeParamsToConstReference.TabIndex = 45;
				chkFundamentalTypeParamsToConstReference.Text = "Convert fundamental type value parameters to const references";
				chkFundamentalTypeParamsToConstReference.UseVisualStyleBackColor = true;
				//
				//chkAddUsingNamespaceStd
				//
				chkAddUsingNamespaceStd.Location = new Point(12, 797);
				chkAddUsingNamespaceStd.Name = "chkAddUsingNamespaceStd";
				chkAddUsingNamespaceStd.Size = new Size(518, 24);
				chkAddUsingNamespaceStd.TabIndex = 44;
				chkAddUsingNamespaceStd.Text = "Add 'using namespace std' to implementation files";
				chkAddUsingNamespaceStd.UseVisualStyleBackColor = true;
				//
				//chkAddHelperClassesForExceptions
				//
				chkAddHelperClassesForExceptions.Location = new Point(12, 772);
				chkAddHelperClassesForExceptions.Name = "chkAddHelperClassesForExceptions";
				chkAddHelperClassesForExceptions.Size = new Size(427, 24);
				chkAddHelperClassesForExceptions.TabIndex = 43;
				chkAddHelperClassesForExceptions.Text = "Add helper classes for unconverted exceptions";
				chkAddHelperClassesForExceptions.UseVisualStyleBackColor = true;
				//
				//chkUseSpacesInNestedGenericLists
				//
				chkUseSpacesInNestedGenericLists.Location = new Point(12, 747);
				chkUseSpacesInNestedGenericLists.Name = "chkUseSpacesInNestedGenericLists";
				chkUseSpacesInNestedGenericLists.Size = new Size(477, 24);
				chkUseSpacesInNestedGenericLists.TabIndex = 41;
				chkUseSpacesInNestedGenericLists.Text = "Use spaces in nested template closing angle brackets";
				chkUseSpacesInNestedGenericLists.UseVisualStyleBackColor = true;
				//
				//chkConvertArraysToVectors
				//
				chkConvertArraysToVectors.Location = new Point(12, 722);
				chkConvertArraysToVectors.Name = "chkConvertArraysToVectors";
				chkConvertArraysToVectors.Size = new Size(353, 24);
				chkConvertArraysToVectors.TabIndex = 40;
				chkConvertArraysToVectors.Text = "Convert arrays to std::vector";
				chkConvertArraysToVectors.UseVisualStyleBackColor = true;
				//
				//chkAssumeOptionInferOn
				//
				chkAssumeOptionInferOn.Location = new Point(12, 697);
				chkAssumeOptionInferOn.Name = "chkAssumeOptionInferOn";
				chkAssumeOptionInferOn.Size = new Size(672, 24);
				chkAssumeOptionInferOn.TabIndex = 39;
				chkAssumeOptionInferOn.Text = "Assume 'Option Infer On' for snippets if no 'Option Infer' statement found";
				chkAssumeOptionInferOn.UseVisualStyleBackColor = true;
				//
				//chkAssumeOptionStrictOn
				//
				chkAssumeOptionStrictOn.Location = new Point(12, 672);
				chkAssumeOptionStrictOn.Name = "chkAssumeOptionStrictOn";
				chkAssumeOptionStrictOn.Size = new Size(672, 24);
				chkAssumeOptionStrictOn.TabIndex = 38;
				chkAssumeOptionStrictOn.Text = "Assume 'Option Strict On' for snippets if no 'Option Strict' statement found";
				chkAssumeOptionStrictOn.UseVisualStyleBackColor = true;
				//
				//chkKeepNamesForPureVirtualParameters
				//
				chkKeepNamesForPureVirtualParameters.Location = new Point(12, 597);
				chkKeepNamesForPureVirtualParameters.Name = "chkKeepNamesForPureVirtualParameters";
				chkKeepNamesForPureVirtualParameters.Size = new Size(427, 24);
				chkKeepNamesForPureVirtualParameters.TabIndex = 34;
				chkKeepNamesForPureVirtualParameters.Text = "Preserve names for pure virtual parameters";
				chkKeepNamesForPureVirtualParameters.UseVisualStyleBackColor = true;
				//
				//chkBypassAssemblyResolutionDialogs
				//
				chkBypassAssemblyResolutionDialogs.Location = new Point(12, 572);
				chkBypassAssemblyResolutionDialogs.Name = "chkBypassAssemblyResolutionDialogs";
				chkBypassAssemblyResolutionDialogs.Size = new Size(335, 24);
				chkBypassAssemblyResolutionDialogs.TabIndex = 33;
				chkBypassAssemblyResolutionDialogs.Text = "Bypass assembly resolution dialogs";
				chkBypassAssemblyResolutionDialogs.UseVisualStyleBackColor = true;
				//
				//chkInsertForLoopEndingConditionVariable
				//
				chkInsertForLoopEndingConditionVariable.Location = new Point(12, 647);
				chkInsertForLoopEndingConditionVariable.Name = "chkInsertForLoopEndingConditionVariable";
				chkInsertForLoopEndingConditionVariable.Size = new Size(672, 24);
				chkInsertForLoopEndingConditionVariable.TabIndex = 37;
				chkInsertForLoopEndingConditionVariable.Text = "Insert temporary variables for 'For' loop ending conditions that are not constant";
				chkInsertForLoopEndingConditionVariable.UseVisualStyleBackColor = true;
				//
				//chkPostfixSelfIncrement
				//
				chkPostfixSelfIncrement.Location = new Point(12, 622);
				chkPostfixSelfIncrement.Name = "chkPostfixSelfIncrement";
				chkPostfixSelfIncrement.Size = new Size(614, 24);
				chkPostfixSelfIncrement.TabIndex = 36;
				chkPostfixSelfIncrement.Text = "Use postfix operator where possible (e.g., i++ instead of i = i + 1)";
				chkPostfixSelfIncrement.UseVisualStyleBackColor = true;
				//
				//frmMiscOptions
				//
				AcceptButton = cmdOK;
				AutoScaleDimensions = new SizeF(120.0f, 120.0f);
				AutoScaleMode = AutoScaleMode.Dpi;
				BackColor = SystemColors.Control;
				CancelButton = cmdCancel;
				ClientSize = new Size(742, 703);
				Controls.Add(panel2);
				Controls.Add(cmdCancel);
				Controls.Add(cmdOK);
				FormBorderStyle = FormBorderStyle.FixedDialog;
				HelpButton = true;
				MaximizeBox = false;
				MinimizeBox = false;
				this.Name = "frmMiscOptions";
				ShowIcon = false;
				ShowInTaskbar = false;
				StartPosition = FormStartPosition.CenterScreen;
				this.Text = "<set at runtime>";
				panel2.ResumeLayout(false);
				groupBox4.ResumeLayout(false);
				grpRawPointerMemoryMgt.ResumeLayout(false);
				groupBox3.ResumeLayout(false);
				groupBox5.ResumeLayout(false);
				groupBox5.PerformLayout();
				groupBox1.ResumeLayout(false);
				groupBox1.PerformLayout();
				ResumeLayout(false);
			}

			private IContainer components;
			private Button cmdCancel;
			private Button cmdOK;
			private Panel panel2;
			private CheckBox chkCopyNonCodeFiles;
			private CheckBox chkStringParamsToConstReference;
			private CheckBox chkFundamentalTypeParamsToConstReference;
			private CheckBox chkAddUsingNamespaceStd;
			private CheckBox chkAddHelperClassesForExceptions;
			private CheckBox chkUseSpacesInNestedGenericLists;
			private CheckBox chkConvertArraysToVectors;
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
			private GroupBox grpRawPointerMemoryMgt;
			private CheckBox chkAddDeleteForLocalVars;
			private CheckBox chkDestructorDeleteForClassMembers;
			private GroupBox groupBox3;
			private RadioButton optNarrowCharacters;
			private RadioButton optWideCharacters;
			private GroupBox groupBox5;
			private RadioButton optKeywordRenamingPrefix;
			private RadioButton optKeywordRenamingSuffix;
			private TextBox txtKeywordRenamingTag;
			private CheckBox chkConvertDisposableDisposeToDestructor;
			private RadioButton optU16Characters;
			private RadioButton optU32Characters;
			private CheckBox chkGenerateCPlusMainFunction;
			private CheckBox chkConvertAssemblyInfoAttributesToFields;

	}

}
