internal partial class frmMiscOptions
{
    /// <summary>
    /// Holds designer-managed components; Dispose releases it only when it is non-null and
    /// disposing is true.
    /// </summary>
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Button cmdCancel;
    private System.Windows.Forms.Button cmdOK;
    /// <summary>
    /// Scrollable window-coloured panel that holds every option control. It is 633 pixels tall, but
    /// its children reach down to about y = 1115 (the ignore-imports label at 1081 plus 34), so the
    /// user must scroll to see the lower check boxes.
    /// </summary>
    private System.Windows.Forms.Panel panel2;
    private System.Windows.Forms.CheckBox chkConvertDigitSeparators;
    private System.Windows.Forms.CheckBox chkStringParamsToConstReference;
    private System.Windows.Forms.CheckBox chkFundamentalTypeParamsToConstReference;
    private System.Windows.Forms.CheckBox chkAssumeImportJavaUtilForSnippetConversions;
    private System.Windows.Forms.CheckBox chkAddUsingNamespaceStd;
    private System.Windows.Forms.CheckBox chkAddHelperClassesForExceptions;
    private System.Windows.Forms.CheckBox chkFunctionalInterfacesToFunctionPointers;
    private System.Windows.Forms.CheckBox chkUseSpacesInNestedGenericLists;
    private System.Windows.Forms.CheckBox chkConvertArraysToVectors;
    private System.Windows.Forms.CheckBox chkKeepNamesForPureVirtualParameters;
    /// <summary>
    /// Group of field-initialization radios; the constructor checks one of them from the stored
    /// setting and cmdOK_Click maps the checked one back.
    /// </summary>
    private System.Windows.Forms.GroupBox groupBox4;
    /// <summary>
    /// Fallback choice: the constructor checks it for any stored value other than the two
    /// move-to-init-list modes, and cmdOK_Click writes None whenever neither of the other two is
    /// checked.
    /// </summary>
    private System.Windows.Forms.RadioButton optFieldInitsNone;
    private System.Windows.Forms.RadioButton optFieldInitsAllFields;
    private System.Windows.Forms.RadioButton optFieldInitsReadOnly;
    /// <summary>
    /// Its caption gets a note appended, and both of its check boxes are disabled, when smart
    /// pointers are the selected option.
    /// </summary>
    private System.Windows.Forms.GroupBox grpRawPointerMemoryMgt;
    private System.Windows.Forms.CheckBox chkAddDeleteForLocalVars;
    private System.Windows.Forms.CheckBox chkDestructorDeleteForClassMembers;
    private System.Windows.Forms.GroupBox groupBox3;
    /// <summary>
    /// The four string radios share one group box, so checking one clears the others.
    /// </summary>
    private System.Windows.Forms.RadioButton optNarrowCharacters;
    private System.Windows.Forms.RadioButton optWideCharacters;
    private System.Windows.Forms.GroupBox groupBox5;
    /// <summary>
    /// The keyword prefix/suffix pair shares a group box with the tag text box; the designer checks
    /// Suffix, and the constructor then overrides it from the options.
    /// </summary>
    private System.Windows.Forms.RadioButton optKeywordRenamingPrefix;
    private System.Windows.Forms.RadioButton optKeywordRenamingSuffix;
    private System.Windows.Forms.TextBox txtKeywordRenamingTag;
    private System.Windows.Forms.GroupBox groupBox1;
    /// <summary>
    /// Same layout as the keyword group: two radios and the tag text box, with Suffix checked by
    /// the designer before the stored option is applied.
    /// </summary>
    private System.Windows.Forms.RadioButton optConflictRenamingPrefix;
    private System.Windows.Forms.RadioButton optConflictRenamingSuffix;
    private System.Windows.Forms.TextBox txtConflictRenamingTag;
    private System.Windows.Forms.GroupBox groupBox2;
    /// <summary>
    /// Exactly one of these three radios is read in cmdOK_Click, with Remove used as the fallback
    /// when neither of the other two is checked.
    /// </summary>
    private System.Windows.Forms.RadioButton optThrowsRemove;
    private System.Windows.Forms.RadioButton optNoExceptFalse;
    private System.Windows.Forms.RadioButton optLegacyThrow;
    /// <summary>
    /// Semicolon-delimited import prefixes, as the label says; cmdOK_Click stores the text trimmed
    /// but does not split it.
    /// </summary>
    private System.Windows.Forms.TextBox txtIgnoreImports;
    private System.Windows.Forms.Label lblIgnoreImports;
    private System.Windows.Forms.CheckBox chkConvertCloseableCloseToDestructor;
    private System.Windows.Forms.RadioButton optU16Characters;
    private System.Windows.Forms.RadioButton optU32Characters;
    private System.Windows.Forms.CheckBox chkGenerateCPlusMainFunction;
    private System.Windows.Forms.CheckBox chkCopyNonCodeFilesInFolderConversions;
    private System.Windows.Forms.CheckBox chkAssumeImportJavaUtilStreamForSnippetConversions;
    private System.Windows.Forms.CheckBox chkAssumeImportJavaUtilFunctionForSnippetConversions;
    private System.Windows.Forms.CheckBox chkAssumeImportJavaUtilConcurrentForSnippetConversions;

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
// When disposing is false the call comes from the finalizer, so managed objects are not touched.
if (disposing && components != null)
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
cmdCancel = new System.Windows.Forms.Button();
cmdOK = new System.Windows.Forms.Button();
panel2 = new System.Windows.Forms.Panel();
chkAssumeImportJavaUtilStreamForSnippetConversions = new System.Windows.Forms.CheckBox();
chkAssumeImportJavaUtilFunctionForSnippetConversions = new System.Windows.Forms.CheckBox();
chkAssumeImportJavaUtilConcurrentForSnippetConversions = new System.Windows.Forms.CheckBox();
chkCopyNonCodeFilesInFolderConversions = new System.Windows.Forms.CheckBox();
chkGenerateCPlusMainFunction = new System.Windows.Forms.CheckBox();
chkConvertCloseableCloseToDestructor = new System.Windows.Forms.CheckBox();
txtIgnoreImports = new System.Windows.Forms.TextBox();
lblIgnoreImports = new System.Windows.Forms.Label();
groupBox2 = new System.Windows.Forms.GroupBox();
optThrowsRemove = new System.Windows.Forms.RadioButton();
optNoExceptFalse = new System.Windows.Forms.RadioButton();
optLegacyThrow = new System.Windows.Forms.RadioButton();
groupBox5 = new System.Windows.Forms.GroupBox();
optKeywordRenamingPrefix = new System.Windows.Forms.RadioButton();
optKeywordRenamingSuffix = new System.Windows.Forms.RadioButton();
txtKeywordRenamingTag = new System.Windows.Forms.TextBox();
groupBox1 = new System.Windows.Forms.GroupBox();
optConflictRenamingPrefix = new System.Windows.Forms.RadioButton();
optConflictRenamingSuffix = new System.Windows.Forms.RadioButton();
txtConflictRenamingTag = new System.Windows.Forms.TextBox();
groupBox4 = new System.Windows.Forms.GroupBox();
optFieldInitsNone = new System.Windows.Forms.RadioButton();
optFieldInitsAllFields = new System.Windows.Forms.RadioButton();
optFieldInitsReadOnly = new System.Windows.Forms.RadioButton();
grpRawPointerMemoryMgt = new System.Windows.Forms.GroupBox();
chkAddDeleteForLocalVars = new System.Windows.Forms.CheckBox();
chkDestructorDeleteForClassMembers = new System.Windows.Forms.CheckBox();
groupBox3 = new System.Windows.Forms.GroupBox();
optU32Characters = new System.Windows.Forms.RadioButton();
optU16Characters = new System.Windows.Forms.RadioButton();
optNarrowCharacters = new System.Windows.Forms.RadioButton();
optWideCharacters = new System.Windows.Forms.RadioButton();
chkConvertDigitSeparators = new System.Windows.Forms.CheckBox();
chkStringParamsToConstReference = new System.Windows.Forms.CheckBox();
chkFundamentalTypeParamsToConstReference = new System.Windows.Forms.CheckBox();
chkAssumeImportJavaUtilForSnippetConversions = new System.Windows.Forms.CheckBox();
chkAddUsingNamespaceStd = new System.Windows.Forms.CheckBox();
chkAddHelperClassesForExceptions = new System.Windows.Forms.CheckBox();
chkFunctionalInterfacesToFunctionPointers = new System.Windows.Forms.CheckBox();
chkUseSpacesInNestedGenericLists = new System.Windows.Forms.CheckBox();
chkConvertArraysToVectors = new System.Windows.Forms.CheckBox();
chkKeepNamesForPureVirtualParameters = new System.Windows.Forms.CheckBox();
panel2.SuspendLayout();
groupBox2.SuspendLayout();
groupBox5.SuspendLayout();
groupBox1.SuspendLayout();
groupBox4.SuspendLayout();
grpRawPointerMemoryMgt.SuspendLayout();
groupBox3.SuspendLayout();
this.SuspendLayout();
// 
// cmdCancel
// 
cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
cmdCancel.Location = new System.Drawing.Point(741, 658);
cmdCancel.Name = "cmdCancel";
cmdCancel.Size = new System.Drawing.Size(90, 32);
cmdCancel.TabIndex = 3;
cmdCancel.Text = "Cancel";
cmdCancel.UseVisualStyleBackColor = true;
cmdCancel.Click += new System.EventHandler(cmdCancel_Click);
// 
// cmdOK
// 
cmdOK.Location = new System.Drawing.Point(646, 658);
cmdOK.Name = "cmdOK";
cmdOK.Size = new System.Drawing.Size(90, 32);
cmdOK.TabIndex = 2;
cmdOK.Text = "OK";
cmdOK.UseVisualStyleBackColor = true;
cmdOK.Click += new System.EventHandler(cmdOK_Click);
// 
// panel2
// 
panel2.AutoScroll = true;
panel2.BackColor = System.Drawing.SystemColors.Window;
panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
panel2.Controls.Add(chkAssumeImportJavaUtilStreamForSnippetConversions);
panel2.Controls.Add(chkAssumeImportJavaUtilFunctionForSnippetConversions);
panel2.Controls.Add(chkAssumeImportJavaUtilConcurrentForSnippetConversions);
panel2.Controls.Add(chkCopyNonCodeFilesInFolderConversions);
panel2.Controls.Add(chkGenerateCPlusMainFunction);
panel2.Controls.Add(chkConvertCloseableCloseToDestructor);
panel2.Controls.Add(txtIgnoreImports);
panel2.Controls.Add(lblIgnoreImports);
panel2.Controls.Add(groupBox2);
panel2.Controls.Add(groupBox5);
panel2.Controls.Add(groupBox1);
panel2.Controls.Add(groupBox4);
panel2.Controls.Add(grpRawPointerMemoryMgt);
panel2.Controls.Add(groupBox3);
panel2.Controls.Add(chkConvertDigitSeparators);
panel2.Controls.Add(chkStringParamsToConstReference);
panel2.Controls.Add(chkFundamentalTypeParamsToConstReference);
panel2.Controls.Add(chkAssumeImportJavaUtilForSnippetConversions);
panel2.Controls.Add(chkAddUsingNamespaceStd);
panel2.Controls.Add(chkAddHelperClassesForExceptions);
panel2.Controls.Add(chkFunctionalInterfacesToFunctionPointers);
panel2.Controls.Add(chkUseSpacesInNestedGenericLists);
panel2.Controls.Add(chkConvertArraysToVectors);
panel2.Controls.Add(chkKeepNamesForPureVirtualParameters);
panel2.Location = new System.Drawing.Point(15, 15);
panel2.Name = "panel2";
panel2.Size = new System.Drawing.Size(816, 633);
panel2.TabIndex = 0;
// 
// chkAssumeImportJavaUtilStreamForSnippetConversions
// 
chkAssumeImportJavaUtilStreamForSnippetConversions.Location = new System.Drawing.Point(12, 921);
chkAssumeImportJavaUtilStreamForSnippetConversions.Name = "chkAssumeImportJavaUtilStreamForSnippetConversions";
chkAssumeImportJavaUtilStreamForSnippetConversions.Size = new System.Drawing.Size(605, 24);
chkAssumeImportJavaUtilStreamForSnippetConversions.TabIndex = 44;
chkAssumeImportJavaUtilStreamForSnippetConversions.Text = "Assume 'import java.util.stream.*' for snippet conversions";
chkAssumeImportJavaUtilStreamForSnippetConversions.UseVisualStyleBackColor = true;
// 
// chkAssumeImportJavaUtilFunctionForSnippetConversions
// 
chkAssumeImportJavaUtilFunctionForSnippetConversions.Location = new System.Drawing.Point(12, 896);
chkAssumeImportJavaUtilFunctionForSnippetConversions.Name = "chkAssumeImportJavaUtilFunctionForSnippetConversions";
chkAssumeImportJavaUtilFunctionForSnippetConversions.Size = new System.Drawing.Size(605, 24);
chkAssumeImportJavaUtilFunctionForSnippetConversions.TabIndex = 43;
chkAssumeImportJavaUtilFunctionForSnippetConversions.Text = "Assume 'import java.util.function.*' for snippet conversions";
chkAssumeImportJavaUtilFunctionForSnippetConversions.UseVisualStyleBackColor = true;
// 
// chkAssumeImportJavaUtilConcurrentForSnippetConversions
// 
chkAssumeImportJavaUtilConcurrentForSnippetConversions.Location = new System.Drawing.Point(12, 871);
chkAssumeImportJavaUtilConcurrentForSnippetConversions.Name = "chkAssumeImportJavaUtilConcurrentForSnippetConversions";
chkAssumeImportJavaUtilConcurrentForSnippetConversions.Size = new System.Drawing.Size(605, 24);
chkAssumeImportJavaUtilConcurrentForSnippetConversions.TabIndex = 42;
chkAssumeImportJavaUtilConcurrentForSnippetConversions.Text = "Assume 'import java.util.concurrent.*' for snippet conversions";
chkAssumeImportJavaUtilConcurrentForSnippetConversions.UseVisualStyleBackColor = true;
// 
// chkCopyNonCodeFilesInFolderConversions
// 
chkCopyNonCodeFilesInFolderConversions.Location = new System.Drawing.Point(12, 671);
chkCopyNonCodeFilesInFolderConversions.Name = "chkCopyNonCodeFilesInFolderConversions";
chkCopyNonCodeFilesInFolderConversions.Size = new System.Drawing.Size(381, 24);
chkCopyNonCodeFilesInFolderConversions.TabIndex = 6;
chkCopyNonCodeFilesInFolderConversions.Text = "Copy non-code files in folder conversions";
chkCopyNonCodeFilesInFolderConversions.UseVisualStyleBackColor = true;
// 
// chkGenerateCPlusMainFunction
// 
chkGenerateCPlusMainFunction.Location = new System.Drawing.Point(12, 1046);
chkGenerateCPlusMainFunction.Name = "chkGenerateCPlusMainFunction";
chkGenerateCPlusMainFunction.Size = new System.Drawing.Size(644, 24);
chkGenerateCPlusMainFunction.TabIndex = 49;
chkGenerateCPlusMainFunction.Text = "Generate a C++ 'main' function to call the original 'main' method, if found";
chkGenerateCPlusMainFunction.UseVisualStyleBackColor = true;
// 
// chkConvertCloseableCloseToDestructor
// 
chkConvertCloseableCloseToDestructor.Location = new System.Drawing.Point(12, 1021);
chkConvertCloseableCloseToDestructor.Name = "chkConvertCloseableCloseToDestructor";
chkConvertCloseableCloseToDestructor.Size = new System.Drawing.Size(542, 24);
chkConvertCloseableCloseToDestructor.TabIndex = 48;
chkConvertCloseableCloseToDestructor.Text = "Convert java.io.Closeable.close methods to destructors";
chkConvertCloseableCloseToDestructor.UseVisualStyleBackColor = true;
// 
// txtIgnoreImports
// 
txtIgnoreImports.Location = new System.Drawing.Point(608, 1079);
txtIgnoreImports.Name = "txtIgnoreImports";
txtIgnoreImports.Size = new System.Drawing.Size(175, 22);
txtIgnoreImports.TabIndex = 51;
// 
// lblIgnoreImports
// 
lblIgnoreImports.Location = new System.Drawing.Point(14, 1081);
lblIgnoreImports.Name = "lblIgnoreImports";
lblIgnoreImports.Size = new System.Drawing.Size(590, 34);
lblIgnoreImports.TabIndex = 50;
lblIgnoreImports.Text = "Omit conversion of 'import' statements starting with (delimit with semi-colons):";
// 
// groupBox2
// 
groupBox2.Controls.Add(optThrowsRemove);
groupBox2.Controls.Add(optNoExceptFalse);
groupBox2.Controls.Add(optLegacyThrow);
groupBox2.Location = new System.Drawing.Point(12, 318);
groupBox2.Name = "groupBox2";
groupBox2.Size = new System.Drawing.Size(392, 115);
groupBox2.TabIndex = 3;
groupBox2.TabStop = false;
groupBox2.Text = "Conversion of method \'throws\' clause";
// 
// optThrowsRemove
// 
optThrowsRemove.Location = new System.Drawing.Point(30, 30);
optThrowsRemove.Name = "optThrowsRemove";
optThrowsRemove.Size = new System.Drawing.Size(168, 24);
optThrowsRemove.TabIndex = 0;
optThrowsRemove.Text = "Remove";
optThrowsRemove.UseVisualStyleBackColor = true;
// 
// optNoExceptFalse
// 
optNoExceptFalse.Location = new System.Drawing.Point(30, 55);
optNoExceptFalse.Name = "optNoExceptFalse";
optNoExceptFalse.Size = new System.Drawing.Size(221, 24);
optNoExceptFalse.TabIndex = 1;
optNoExceptFalse.Text = "noexcept(false)";
optNoExceptFalse.UseVisualStyleBackColor = true;
// 
// optLegacyThrow
// 
optLegacyThrow.Location = new System.Drawing.Point(30, 80);
optLegacyThrow.Name = "optLegacyThrow";
optLegacyThrow.Size = new System.Drawing.Size(351, 24);
optLegacyThrow.TabIndex = 2;
optLegacyThrow.Text = "Legacy C++ \'throw\' (deprecated)";
optLegacyThrow.UseVisualStyleBackColor = true;
// 
// groupBox5
// 
groupBox5.Controls.Add(optKeywordRenamingPrefix);
groupBox5.Controls.Add(optKeywordRenamingSuffix);
groupBox5.Controls.Add(txtKeywordRenamingTag);
groupBox5.Location = new System.Drawing.Point(12, 91);
groupBox5.Name = "groupBox5";
groupBox5.Size = new System.Drawing.Size(342, 65);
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
optKeywordRenamingSuffix.Checked = true;
optKeywordRenamingSuffix.Location = new System.Drawing.Point(144, 30);
optKeywordRenamingSuffix.Name = "optKeywordRenamingSuffix";
optKeywordRenamingSuffix.Size = new System.Drawing.Size(87, 24);
optKeywordRenamingSuffix.TabIndex = 1;
optKeywordRenamingSuffix.TabStop = true;
optKeywordRenamingSuffix.Text = "Suffix";
optKeywordRenamingSuffix.UseVisualStyleBackColor = true;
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
groupBox1.Controls.Add(optConflictRenamingPrefix);
groupBox1.Controls.Add(optConflictRenamingSuffix);
groupBox1.Controls.Add(txtConflictRenamingTag);
groupBox1.Location = new System.Drawing.Point(12, 12);
groupBox1.Name = "groupBox1";
groupBox1.Size = new System.Drawing.Size(342, 65);
groupBox1.TabIndex = 0;
groupBox1.TabStop = false;
groupBox1.Text = "Renaming tag for code element conflicts";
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
// groupBox4
// 
groupBox4.Controls.Add(optFieldInitsNone);
groupBox4.Controls.Add(optFieldInitsAllFields);
groupBox4.Controls.Add(optFieldInitsReadOnly);
groupBox4.Location = new System.Drawing.Point(12, 543);
groupBox4.Name = "groupBox4";
groupBox4.Size = new System.Drawing.Size(665, 115);
groupBox4.TabIndex = 5;
groupBox4.TabStop = false;
groupBox4.Text = "Field initializations in constructors";
// 
// optFieldInitsNone
// 
optFieldInitsNone.Location = new System.Drawing.Point(30, 80);
optFieldInitsNone.Name = "optFieldInitsNone";
optFieldInitsNone.Size = new System.Drawing.Size(601, 24);
optFieldInitsNone.TabIndex = 2;
optFieldInitsNone.Text = "Keep all instance field initializations within constructor body";
optFieldInitsNone.UseVisualStyleBackColor = true;
// 
// optFieldInitsAllFields
// 
optFieldInitsAllFields.Location = new System.Drawing.Point(30, 55);
optFieldInitsAllFields.Name = "optFieldInitsAllFields";
optFieldInitsAllFields.Size = new System.Drawing.Size(629, 24);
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
optFieldInitsReadOnly.Text = "Move final instance field initializations to constructor member init list";
optFieldInitsReadOnly.UseVisualStyleBackColor = true;
// 
// grpRawPointerMemoryMgt
// 
grpRawPointerMemoryMgt.Controls.Add(chkAddDeleteForLocalVars);
grpRawPointerMemoryMgt.Controls.Add(chkDestructorDeleteForClassMembers);
grpRawPointerMemoryMgt.Location = new System.Drawing.Point(12, 443);
grpRawPointerMemoryMgt.Name = "grpRawPointerMemoryMgt";
grpRawPointerMemoryMgt.Size = new System.Drawing.Size(568, 90);
grpRawPointerMemoryMgt.TabIndex = 4;
grpRawPointerMemoryMgt.TabStop = false;
grpRawPointerMemoryMgt.Text = "Raw pointer memory management";
// 
// chkAddDeleteForLocalVars
// 
chkAddDeleteForLocalVars.Location = new System.Drawing.Point(30, 55);
chkAddDeleteForLocalVars.Name = "chkAddDeleteForLocalVars";
chkAddDeleteForLocalVars.Size = new System.Drawing.Size(532, 24);
chkAddDeleteForLocalVars.TabIndex = 1;
chkAddDeleteForLocalVars.Text = "Add \'delete\' statements for local variables (with restrictions)";
chkAddDeleteForLocalVars.UseVisualStyleBackColor = true;
// 
// chkDestructorDeleteForClassMembers
// 
chkDestructorDeleteForClassMembers.Location = new System.Drawing.Point(30, 30);
chkDestructorDeleteForClassMembers.Name = "chkDestructorDeleteForClassMembers";
chkDestructorDeleteForClassMembers.Size = new System.Drawing.Size(532, 24);
chkDestructorDeleteForClassMembers.TabIndex = 0;
chkDestructorDeleteForClassMembers.Text = "Add destructor \'delete\' statements for class instance fields";
chkDestructorDeleteForClassMembers.UseVisualStyleBackColor = true;
// 
// groupBox3
// 
groupBox3.Controls.Add(optU32Characters);
groupBox3.Controls.Add(optU16Characters);
groupBox3.Controls.Add(optNarrowCharacters);
groupBox3.Controls.Add(optWideCharacters);
groupBox3.Location = new System.Drawing.Point(12, 170);
groupBox3.Name = "groupBox3";
groupBox3.Size = new System.Drawing.Size(342, 140);
groupBox3.TabIndex = 2;
groupBox3.TabStop = false;
groupBox3.Text = "String && character conversion";
// 
// optU32Characters
// 
optU32Characters.Location = new System.Drawing.Point(30, 105);
optU32Characters.Name = "optU32Characters";
optU32Characters.Size = new System.Drawing.Size(271, 24);
optU32Characters.TabIndex = 3;
optU32Characters.Text = "std::u32string && char32_t";
optU32Characters.UseVisualStyleBackColor = true;
// 
// optU16Characters
// 
optU16Characters.Location = new System.Drawing.Point(30, 80);
optU16Characters.Name = "optU16Characters";
optU16Characters.Size = new System.Drawing.Size(271, 24);
optU16Characters.TabIndex = 2;
optU16Characters.Text = "std::u16string && char16_t";
optU16Characters.UseVisualStyleBackColor = true;
// 
// optNarrowCharacters
// 
optNarrowCharacters.Location = new System.Drawing.Point(30, 55);
optNarrowCharacters.Name = "optNarrowCharacters";
optNarrowCharacters.Size = new System.Drawing.Size(271, 24);
optNarrowCharacters.TabIndex = 1;
optNarrowCharacters.Text = "std::string && char";
optNarrowCharacters.UseVisualStyleBackColor = true;
// 
// optWideCharacters
// 
optWideCharacters.Location = new System.Drawing.Point(30, 30);
optWideCharacters.Name = "optWideCharacters";
optWideCharacters.Size = new System.Drawing.Size(271, 24);
optWideCharacters.TabIndex = 0;
optWideCharacters.Text = "std::wstring && wchar_t";
optWideCharacters.UseVisualStyleBackColor = true;
// 
// chkConvertDigitSeparators
// 
chkConvertDigitSeparators.Location = new System.Drawing.Point(12, 996);
chkConvertDigitSeparators.Name = "chkConvertDigitSeparators";
chkConvertDigitSeparators.Size = new System.Drawing.Size(472, 24);
chkConvertDigitSeparators.TabIndex = 47;
chkConvertDigitSeparators.Text = "Convert digit separators to C++14 digit separators";
chkConvertDigitSeparators.UseVisualStyleBackColor = true;
// 
// chkStringParamsToConstReference
// 
chkStringParamsToConstReference.Location = new System.Drawing.Point(12, 971);
chkStringParamsToConstReference.Name = "chkStringParamsToConstReference";
chkStringParamsToConstReference.Size = new System.Drawing.Size(472, 24);
chkStringParamsToConstReference.TabIndex = 46;
chkStringParamsToConstReference.Text = "Convert string parameters to const references";
chkStringParamsToConstReference.UseVisualStyleBackColor = true;
// 
// chkFundamentalTypeParamsToConstReference
// 
chkFundamentalTypeParamsToConstReference.Location = new System.Drawing.Point(12, 946);
chkFundamentalTypeParamsToConstReference.Name = "chkFundamentalTypeParamsToConstReference";
chkFundamentalTypeParamsToConstReference.Size = new System.Drawing.Size(581, 24);
chkFundamentalTypeParamsToConstReference.TabIndex = 45;
chkFundamentalTypeParamsToConstReference.Text = "Convert fundamental type parameters to const references";
chkFundamentalTypeParamsToConstReference.UseVisualStyleBackColor = true;
// 
// chkAssumeImportJavaUtilForSnippetConversions
// 
chkAssumeImportJavaUtilForSnippetConversions.Location = new System.Drawing.Point(12, 846);
chkAssumeImportJavaUtilForSnippetConversions.Name = "chkAssumeImportJavaUtilForSnippetConversions";
chkAssumeImportJavaUtilForSnippetConversions.Size = new System.Drawing.Size(493, 24);
chkAssumeImportJavaUtilForSnippetConversions.TabIndex = 41;
chkAssumeImportJavaUtilForSnippetConversions.Text = "Assume \'import java.util.*\' for snippet conversions";
chkAssumeImportJavaUtilForSnippetConversions.UseVisualStyleBackColor = true;
// 
// chkAddUsingNamespaceStd
// 
chkAddUsingNamespaceStd.Location = new System.Drawing.Point(12, 821);
chkAddUsingNamespaceStd.Name = "chkAddUsingNamespaceStd";
chkAddUsingNamespaceStd.Size = new System.Drawing.Size(484, 24);
chkAddUsingNamespaceStd.TabIndex = 40;
chkAddUsingNamespaceStd.Text = "Add \'using namespace std\' to implementation files";
chkAddUsingNamespaceStd.UseVisualStyleBackColor = true;
// 
// chkAddHelperClassesForExceptions
// 
chkAddHelperClassesForExceptions.Location = new System.Drawing.Point(12, 796);
chkAddHelperClassesForExceptions.Name = "chkAddHelperClassesForExceptions";
chkAddHelperClassesForExceptions.Size = new System.Drawing.Size(427, 24);
chkAddHelperClassesForExceptions.TabIndex = 39;
chkAddHelperClassesForExceptions.Text = "Add helper classes for unconverted exceptions";
chkAddHelperClassesForExceptions.UseVisualStyleBackColor = true;
// 
// chkFunctionalInterfacesToFunctionPointers
// 
chkFunctionalInterfacesToFunctionPointers.Location = new System.Drawing.Point(12, 771);
chkFunctionalInterfacesToFunctionPointers.Name = "chkFunctionalInterfacesToFunctionPointers";
chkFunctionalInterfacesToFunctionPointers.Size = new System.Drawing.Size(484, 24);
chkFunctionalInterfacesToFunctionPointers.TabIndex = 37;
chkFunctionalInterfacesToFunctionPointers.Text = "Convert Java functional interfaces to C++ function pointers";
chkFunctionalInterfacesToFunctionPointers.UseVisualStyleBackColor = true;
// 
// chkUseSpacesInNestedGenericLists
// 
chkUseSpacesInNestedGenericLists.Location = new System.Drawing.Point(12, 721);
chkUseSpacesInNestedGenericLists.Name = "chkUseSpacesInNestedGenericLists";
chkUseSpacesInNestedGenericLists.Size = new System.Drawing.Size(470, 24);
chkUseSpacesInNestedGenericLists.TabIndex = 35;
chkUseSpacesInNestedGenericLists.Text = "Use spaces in nested template closing angle brackets";
chkUseSpacesInNestedGenericLists.UseVisualStyleBackColor = true;
// 
// chkConvertArraysToVectors
// 
chkConvertArraysToVectors.Location = new System.Drawing.Point(12, 696);
chkConvertArraysToVectors.Name = "chkConvertArraysToVectors";
chkConvertArraysToVectors.Size = new System.Drawing.Size(326, 24);
chkConvertArraysToVectors.TabIndex = 34;
chkConvertArraysToVectors.Text = "Convert arrays to std::vector";
chkConvertArraysToVectors.UseVisualStyleBackColor = true;
// 
// chkKeepNamesForPureVirtualParameters
// 
chkKeepNamesForPureVirtualParameters.Location = new System.Drawing.Point(12, 746);
chkKeepNamesForPureVirtualParameters.Name = "chkKeepNamesForPureVirtualParameters";
chkKeepNamesForPureVirtualParameters.Size = new System.Drawing.Size(460, 24);
chkKeepNamesForPureVirtualParameters.TabIndex = 36;
chkKeepNamesForPureVirtualParameters.Text = "Preserve names for pure virtual parameters";
chkKeepNamesForPureVirtualParameters.UseVisualStyleBackColor = true;
// 
// frmMiscOptions
// 
this.AcceptButton = cmdOK;
this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
this.BackColor = System.Drawing.SystemColors.Control;
this.CancelButton = cmdCancel;
this.ClientSize = new System.Drawing.Size(846, 703);
this.Controls.Add(panel2);
this.Controls.Add(cmdCancel);
this.Controls.Add(cmdOK);
this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
this.HelpButton = true;
this.MaximizeBox = false;
this.MinimizeBox = false;
this.Name = "frmMiscOptions";
this.ShowIcon = false;
this.ShowInTaskbar = false;
this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
this.Text = "<set at runtime>";
panel2.ResumeLayout(false);
panel2.PerformLayout();
groupBox2.ResumeLayout(false);
groupBox5.ResumeLayout(false);
groupBox5.PerformLayout();
groupBox1.ResumeLayout(false);
groupBox1.PerformLayout();
groupBox4.ResumeLayout(false);
grpRawPointerMemoryMgt.ResumeLayout(false);
groupBox3.ResumeLayout(false);
this.ResumeLayout(false);
    }

    #endregion
}
