/*
 * Fills the controls from the current Options values when constructed, and writes them back only
 * when OK is clicked and both renaming tags are valid. Each checkbox maps to one boolean option,
 * and each radio group maps to one option value, in matching pairs between the constructor and
 * cmdOK_Click. If validation fails, the handler returns before any option is written, so Options
 * is unchanged and the dialog stays open. Cancel closes without touching Options. Whether the two
 * raw-pointer boxes are loaded and saved depends on Options.Cpp.UseSmartPointers.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace VBToCppConverter
{
	internal partial class MiscOptionsForm : DialogFormBase
	{
			public MiscOptionsForm()
			{
				// InitializeComponent must run first because it creates every control that the
				// lines below assign to.
				InitializeComponent();
				Text = "Miscellaneous Options";
				txtConflictRenamingTag.Text = Options.Common.ConflictRenamingTag;
				txtConflictRenamingTag.SelectionStart = 0;
				// Radio buttons in one group box clear each other, so checking Prefix also
				// unchecks the Suffix button that the designer checks by default.
				if (Options.Common.ConflictRenamingUseSuffix)
				{
					optConflictRenamingSuffix.Checked = true;
				} else
				{
					optConflictRenamingPrefix.Checked = true;
				}
				txtKeywordRenamingTag.Text = Options.KeywordRenaming.Tag;
				if ((Options.KeywordRenaming.UseSuffix))
				{
					optKeywordRenamingSuffix.Checked = true;
				} else
				{
					optKeywordRenamingPrefix.Checked = true;
				}
				// If StringType matches none of the four values, no radio is checked. cmdOK_Click
				// then leaves StringType as it was.
				if (Options.Cpp.StringType == CppStringType.StdWString)
				{
					optWideCharacters.Checked = true;
				} else if (Options.Cpp.StringType == CppStringType.StdString)
				{
					optNarrowCharacters.Checked = true;
				} else if (Options.Cpp.StringType == CppStringType.StdU16String)
				{
					optU16Characters.Checked = true;
				} else if (Options.Cpp.StringType == CppStringType.StdU32String)
				{
					optU32Characters.Checked = true;
				}
				// Any value other than ReadOnlyInstanceFields or AllInstanceFields selects the
				// None radio, so saving turns such a value into FieldInitializationOption.None.
				if (Options.Cpp.FieldInitializations == FieldInitializationOption.ReadOnlyInstanceFields)
				{
					optFieldInitsReadOnly.Checked = true;
				} else if (Options.Cpp.FieldInitializations == FieldInitializationOption.AllInstanceFields)
				{
					optFieldInitsAllFields.Checked = true;
				} else
				{
					optFieldInitsNone.Checked = true;
				}
				if (Options.Cpp.UseSmartPointers)
				{
					// The two raw-pointer boxes are disabled and keep their designer default of
					// unchecked. cmdOK_Click does not save them while smart pointers are selected.
					grpRawPointerMemoryMgt.Text += " (not applicable since you have selected smart pointers)";
					chkDestructorDeleteForClassMembers.Enabled = false;
					chkAddDeleteForLocalVars.Enabled = false;
				} else
				{
					chkDestructorDeleteForClassMembers.Checked = Options.Cpp.DestructorDeleteForClassMembers;
					chkAddDeleteForLocalVars.Checked = (Options.Cpp.AddDeleteForLocalVariables);
				}
				// Each line pairs one checkbox with one option, and cmdOK_Click writes the same
				// pairs back, so an option added here needs its matching line there.
				chkCopyNonCodeFiles.Checked = Options.Common.CopyNonCodeFiles;
				chkBypassAssemblyResolutionDialogs.Checked = Options.Project.BypassAssemblyResolutionDialogs;
				chkKeepNamesForPureVirtualParameters.Checked = (Options.Cpp.KeepNamesForPureVirtualParameters);
				chkPostfixSelfIncrement.Checked = (Options.VB.PostfixSelfIncrement);
				chkInsertForLoopEndingConditionVariable.Checked = (Options.VB.InsertForLoopEndingConditionVariable);
				chkAssumeOptionStrictOn.Checked = (Options.VB.AssumeOptionStrictOn);
				chkAssumeOptionInferOn.Checked = (Options.VB.AssumeOptionInferOn);
				chkConvertArraysToVectors.Checked = (Options.Cpp.ConvertArraysToVectors);
				chkUseSpacesInNestedGenericLists.Checked = (Options.Cpp.UseSpacesInNestedTemplates);
				chkAddHelperClassesForExceptions.Checked = (Options.Cpp.AddHelperClassesForExceptions);
				chkAddUsingNamespaceStd.Checked = (Options.Cpp.AddUsingNamespaceStd);
				chkFundamentalTypeParamsToConstReference.Checked = (Options.Cpp.FundamentalTypeParamsToConstReference);
				chkStringParamsToConstReference.Checked = (Options.Cpp.StringParamsToConstReference);
				chkConvertDisposableDisposeToDestructor.Checked = Options.Destructors.ConvertDisposeToDestructor;
				chkGenerateCPlusMainFunction.Checked = Options.Cpp.GenerateMainFunction;
				chkConvertAssemblyInfoAttributesToFields.Checked = Options.Project.ConvertAssemblyInfoAttributesToFields;
			}

			protected override void OnHelpButtonClicked(CancelEventArgs e)
			{
				base.OnHelpButtonClicked(e);
				App.ShowHelp("misc-options");
				// Setting Cancel stops Windows Forms from switching to its context-help cursor
				// mode, so the click only opens the help topic.
				e.Cancel = true;
			}

			private void cmdOK_Click(System.Object sender, System.EventArgs e)
			{
				// The tag is checked after trimming, and the trimmed form is what gets stored. For
				// example, " _x " is validated and saved as "_x".
				if (!Options.Common.IsValidConflictRenamingTag(txtConflictRenamingTag.Text.Trim()))
				{
					MessageDialogs.Show(this, "Enter a conflict renaming tag.");
					txtConflictRenamingTag.Focus();
					return;
				}
				bool matchesConflictTag;
				// Both trimmed tags are passed so IsValidTag can reject a keyword tag equal to the
				// conflict tag. On failure, matchesConflictTag picks which message to show. The
				// tag and prefix/suffix options are written only after both checks pass.
				if (Options.KeywordRenaming.IsValidTag(txtKeywordRenamingTag.Text.Trim(), txtConflictRenamingTag.Text.Trim(), out matchesConflictTag))
				{
					Options.Common.ConflictRenamingTag = txtConflictRenamingTag.Text.Trim();
					Options.Common.ConflictRenamingUseSuffix = optConflictRenamingSuffix.Checked;
					Options.KeywordRenaming.Tag = txtKeywordRenamingTag.Text.Trim();
					Options.KeywordRenaming.UseSuffix = (optKeywordRenamingSuffix.Checked);
				} else
				{
					if (matchesConflictTag)
					{
						MessageDialogs.Show(this, "The keyword renaming tag cannot be identical to the conflict renaming tag.");
						txtKeywordRenamingTag.Focus();
						return;
					} else
					{
						MessageDialogs.Show(this, "Enter a keyword renaming tag.");
						txtKeywordRenamingTag.Focus();
						return;
					}
				}
				// If no string radio is checked, none of these branches runs and StringType keeps
				// its previous value.
				if (optWideCharacters.Checked)
				{
					Options.Cpp.StringType = CppStringType.StdWString;
				} else if (optNarrowCharacters.Checked)
				{
					Options.Cpp.StringType = CppStringType.StdString;
				} else if (optU16Characters.Checked)
				{
					Options.Cpp.StringType = CppStringType.StdU16String;
				} else if (optU32Characters.Checked)
				{
					Options.Cpp.StringType = CppStringType.StdU32String;
				}
				// The last branch catches the case where neither of the first two radios is
				// checked, so this option is always assigned.
				if (optFieldInitsReadOnly.Checked)
				{
					Options.Cpp.FieldInitializations = FieldInitializationOption.ReadOnlyInstanceFields;
				} else if (optFieldInitsAllFields.Checked)
				{
					Options.Cpp.FieldInitializations = FieldInitializationOption.AllInstanceFields;
				} else
				{
					Options.Cpp.FieldInitializations = FieldInitializationOption.None;
				}
				if (!Options.Cpp.UseSmartPointers)
				{
					Options.Cpp.DestructorDeleteForClassMembers = chkDestructorDeleteForClassMembers.Checked;
					Options.Cpp.AddDeleteForLocalVariables = chkAddDeleteForLocalVars.Checked;
				}
				Options.Common.CopyNonCodeFiles = chkCopyNonCodeFiles.Checked;
				Options.Project.BypassAssemblyResolutionDialogs = chkBypassAssemblyResolutionDialogs.Checked;
				Options.Cpp.KeepNamesForPureVirtualParameters = chkKeepNamesForPureVirtualParameters.Checked;
				Options.VB.PostfixSelfIncrement = chkPostfixSelfIncrement.Checked;
				Options.VB.InsertForLoopEndingConditionVariable = chkInsertForLoopEndingConditionVariable.Checked;
				Options.VB.AssumeOptionStrictOn = chkAssumeOptionStrictOn.Checked;
				Options.VB.AssumeOptionInferOn = chkAssumeOptionInferOn.Checked;
				Options.Cpp.ConvertArraysToVectors = chkConvertArraysToVectors.Checked;
				Options.Cpp.UseSpacesInNestedTemplates = chkUseSpacesInNestedGenericLists.Checked;
				Options.Cpp.AddHelperClassesForExceptions = chkAddHelperClassesForExceptions.Checked;
				Options.Cpp.AddUsingNamespaceStd = chkAddUsingNamespaceStd.Checked;
				Options.Cpp.FundamentalTypeParamsToConstReference = chkFundamentalTypeParamsToConstReference.Checked;
				Options.Cpp.StringParamsToConstReference = chkStringParamsToConstReference.Checked;
				Options.Destructors.ConvertDisposeToDestructor = chkConvertDisposableDisposeToDestructor.Checked;
				Options.Cpp.GenerateMainFunction = chkGenerateCPlusMainFunction.Checked;
				Options.Project.ConvertAssemblyInfoAttributesToFields = chkConvertAssemblyInfoAttributesToFields.Checked;
				// The designer gives cmdOK no DialogResult, so the early returns above keep the
				// form open. Setting OK here before Close is what lets a ShowDialog caller see
				// success.
				DialogResult = DialogResult.OK;
				Close();
			}

			private void cmdCancel_Click(System.Object sender, System.EventArgs e)
			{
				// Nothing is written to Options. The designer gives this button
				// DialogResult.Cancel, so a ShowDialog caller receives Cancel.
				Close();
			}

	}

}
