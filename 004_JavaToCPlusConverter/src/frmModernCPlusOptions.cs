/// <summary>
/// Shows the modern C++ conversion switches as check boxes. The constructor copies each value from
/// Options.CppOptions, plus one from Options.JavaToCPlusOptions, and relabels several boxes for the
/// source language that App reports. cmdOK_Click then writes every box back in the same pairing, so
/// Cancel, Escape and the title-bar close leave Options unchanged. The designated-initializer box
/// is never loaded or saved; the constructor hides it and gives its slot to the wrapper-type box.
/// The help button opens the matching help topic.
/// </summary>
internal class frmModernCPlusOptions : GradientBackgroundForm
{
    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.Button cmdCancel;
    private System.Windows.Forms.Button cmdOK;
    private System.Windows.Forms.Panel panel1;
    private System.Windows.Forms.CheckBox chkUseMapContains;
    private System.Windows.Forms.CheckBox chkConvertConstraintsUsingConcepts;
    private System.Windows.Forms.CheckBox chkStdFormat;
    private System.Windows.Forms.CheckBox chkFixedWidthIntegerTypes;
    private System.Windows.Forms.CheckBox chkJavaWrapperTypesToOptional;
    private System.Windows.Forms.CheckBox chkStdOptional;
    private System.Windows.Forms.CheckBox chkStdScopedLock;
    private System.Windows.Forms.CheckBox chkSmartPointers;
    private System.Windows.Forms.CheckBox chkConvertObjectToStdAny;
    private System.Windows.Forms.CheckBox chkSimpleStringLiteralConcatenation;
    /// <summary>
    /// Only its position is used: the constructor hides it, and it is neither read from nor written
    /// to Options.
    /// </summary>
    private System.Windows.Forms.CheckBox chkConvertObjectInitializersToDesignatedInitializers;
    private System.Windows.Forms.CheckBox chkAllowNestedNamespacesInSingleNamespaceStatement;

    public frmModernCPlusOptions() : base()
    {

        this.InitializeComponent();

        Text = "Modern C++ Options";

        chkFixedWidthIntegerTypes.Checked = Options.CppOptions.ConvertToStdIntTypes;

        chkStdFormat.Checked = Options.CppOptions.ConvertToStdFormat;

        // The branches test C#, then VB, then Java. If none of them holds, the designer's
        // placeholder text stays on the box.
        if (App.IsCSharp)
        {
            chkStdFormat.Text = "Convert string.Format to C++20 std::format";
        }
        else if (App.IsVB)
        {
            chkStdFormat.Text = "Convert String.Format to C++20 std::format";
        }
        else if (App.IsJava)
        {
            chkStdFormat.Text = "Convert String.format to C++20 std::format";
        }

        chkAllowNestedNamespacesInSingleNamespaceStatement.Checked = Options.CppOptions.AllowNestedNamespaceInSingleStatement;

        chkSimpleStringLiteralConcatenation.Checked = Options.CppOptions.AllowSimpleStringLiteralConcatenation;

        chkConvertObjectToStdAny.Checked = Options.CppOptions.ConvertObjectToStdAny;

        // The else branch gives the System.Object wording to C#, to VB and to any other source
        // language alike.
        if (App.IsJava)
            chkConvertObjectToStdAny.Text = "Convert java.lang.Object to std::any (C++17)";
        else
            chkConvertObjectToStdAny.Text = "Convert System.Object to std::any (C++17)";

        chkSmartPointers.Checked = Options.CppOptions.UseStdSmartPointers;

        chkStdScopedLock.Checked = Options.CppOptions.ConvertToStdScopedLock;
        // Unlike the std::any label, this chain has no fallback, so the placeholder text remains
        // when no language flag is set.
        if (App.IsJava)
            chkStdScopedLock.Text = "Convert 'synchronized' blocks to std::scoped_lock (C++17)";
        else if (App.IsCSharp)
            chkStdScopedLock.Text = "Convert 'lock' blocks to std::scoped_lock (C++17)";
        else if (App.IsVB)
            chkStdScopedLock.Text = "Convert 'SyncLock' blocks to std::scoped_lock (C++17)";

        chkStdOptional.Checked = Options.CppOptions.UseStdOptional;

        if (App.IsJava)
            chkStdOptional.Text = "Convert java.util.Optional to std::optional (C++17)";
        else
            chkStdOptional.Text = "Convert System.Nullable to std::optional (C++17)";

        chkConvertConstraintsUsingConcepts.Checked = Options.CppOptions.ConvertConstraintsUsingConcepts;
        // The C# and VB wording mentions the 'new' constraint, while the Java wording names only
        // base-class constraints.
        if (App.IsCSharp)
            chkConvertConstraintsUsingConcepts.Text = "Convert base class and 'new' generic constraints using C++20 concepts";
        else if (App.IsVB)
            chkConvertConstraintsUsingConcepts.Text = "Convert base class and 'New' generic constraints using C++20 concepts";
        else if (App.IsJava)
            chkConvertConstraintsUsingConcepts.Text = "Convert base class generic constraints using C++20 concepts";

        chkUseMapContains.Checked = Options.CppOptions.UseMapContainsMethod;

        chkConvertObjectInitializersToDesignatedInitializers.Visible = false;
        // This box is read and saved here for every source language, but its value lives under
        // Options.JavaToCPlusOptions rather than Options.CppOptions.
        chkJavaWrapperTypesToOptional.Checked = Options.JavaToCPlusOptions.UseStdOptionalForWrapperTypes;
        // The hidden box sits at Top 263 and the wrapper box at 287, so moving the wrapper box up
        // to 263 closes the gap the hidden box leaves.
        chkJavaWrapperTypesToOptional.Top = chkConvertObjectInitializersToDesignatedInitializers.Top;
    }

    /// <summary>
    /// Writes back exactly the eleven values the constructor loaded, with no validation. Unlike the
    /// message dialog, this form restores and saves no geometry.
    /// </summary>
    private void cmdOK_Click(object sender, System.EventArgs e)
    {

        Options.CppOptions.ConvertToStdIntTypes = chkFixedWidthIntegerTypes.Checked;

        Options.CppOptions.ConvertToStdFormat = chkStdFormat.Checked;

        Options.CppOptions.AllowNestedNamespaceInSingleStatement = chkAllowNestedNamespacesInSingleNamespaceStatement.Checked;

        Options.CppOptions.AllowSimpleStringLiteralConcatenation = chkSimpleStringLiteralConcatenation.Checked;

        Options.CppOptions.ConvertObjectToStdAny = chkConvertObjectToStdAny.Checked;

        Options.CppOptions.UseStdSmartPointers = chkSmartPointers.Checked;

        Options.CppOptions.ConvertToStdScopedLock = chkStdScopedLock.Checked;

        Options.CppOptions.UseStdOptional = chkStdOptional.Checked;

        Options.CppOptions.ConvertConstraintsUsingConcepts = chkConvertConstraintsUsingConcepts.Checked;

        Options.CppOptions.UseMapContainsMethod = chkUseMapContains.Checked;

        Options.JavaToCPlusOptions.UseStdOptionalForWrapperTypes = chkJavaWrapperTypesToOptional.Checked;

        // Setting DialogResult before Close lets the caller detect OK. Cancel relies on the Cancel
        // result that the designer gives cmdCancel.
        DialogResult = System.Windows.Forms.DialogResult.OK;
        Close();
    }

    private void cmdCancel_Click(object sender, System.EventArgs e)
    {
        Close();
    }

    protected override void OnHelpButtonClicked(System.ComponentModel.CancelEventArgs e)
    {
        base.OnHelpButtonClicked(e);
        App.ShowHelp("modern-c++-options");
        // Cancelling the event stops the base form's default help handling after the topic is
        // shown.
        e.Cancel = true;
    }

    protected override void Dispose(bool disposing)
    {
        // components is disposed only when disposing and non-null, while the child controls are
        // released through base.Dispose.
        if (disposing && components != null)
            components.Dispose();
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        cmdCancel = new System.Windows.Forms.Button();
        cmdOK = new System.Windows.Forms.Button();
        panel1 = new System.Windows.Forms.Panel();
        chkUseMapContains = new System.Windows.Forms.CheckBox();
        chkConvertConstraintsUsingConcepts = new System.Windows.Forms.CheckBox();
        chkStdFormat = new System.Windows.Forms.CheckBox();
        chkFixedWidthIntegerTypes = new System.Windows.Forms.CheckBox();
        chkJavaWrapperTypesToOptional = new System.Windows.Forms.CheckBox();
        chkStdOptional = new System.Windows.Forms.CheckBox();
        chkStdScopedLock = new System.Windows.Forms.CheckBox();
        chkSmartPointers = new System.Windows.Forms.CheckBox();
        chkConvertObjectToStdAny = new System.Windows.Forms.CheckBox();
        chkSimpleStringLiteralConcatenation = new System.Windows.Forms.CheckBox();
        chkConvertObjectInitializersToDesignatedInitializers = new System.Windows.Forms.CheckBox();
        chkAllowNestedNamespacesInSingleNamespaceStatement = new System.Windows.Forms.CheckBox();
        panel1.SuspendLayout();
        this.SuspendLayout();
        // 
        // cmdCancel
        // 
        cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        cmdCancel.Location = new System.Drawing.Point(561, 336);
        cmdCancel.Name = "cmdCancel";
        cmdCancel.Size = new System.Drawing.Size(90, 32);
        cmdCancel.TabIndex = 2;
        cmdCancel.Text = "Cancel";
        cmdCancel.UseVisualStyleBackColor = true;
        cmdCancel.Click += new System.EventHandler(cmdCancel_Click);
        // 
        // cmdOK
        // 
        cmdOK.Location = new System.Drawing.Point(466, 336);
        cmdOK.Name = "cmdOK";
        cmdOK.Size = new System.Drawing.Size(90, 32);
        cmdOK.TabIndex = 1;
        cmdOK.Text = "OK";
        cmdOK.UseVisualStyleBackColor = true;
        cmdOK.Click += new System.EventHandler(cmdOK_Click);
        // 
        // panel1
        // 
        panel1.BackColor = System.Drawing.SystemColors.Window;
        panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        panel1.Controls.Add(chkUseMapContains);
        panel1.Controls.Add(chkConvertConstraintsUsingConcepts);
        panel1.Controls.Add(chkStdFormat);
        panel1.Controls.Add(chkFixedWidthIntegerTypes);
        panel1.Controls.Add(chkJavaWrapperTypesToOptional);
        panel1.Controls.Add(chkStdOptional);
        panel1.Controls.Add(chkStdScopedLock);
        panel1.Controls.Add(chkSmartPointers);
        panel1.Controls.Add(chkConvertObjectToStdAny);
        panel1.Controls.Add(chkSimpleStringLiteralConcatenation);
        panel1.Controls.Add(chkConvertObjectInitializersToDesignatedInitializers);
        panel1.Controls.Add(chkAllowNestedNamespacesInSingleNamespaceStatement);
        panel1.Location = new System.Drawing.Point(15, 15);
        panel1.Name = "panel1";
        panel1.Size = new System.Drawing.Size(636, 310);
        panel1.TabIndex = 0;
        // 
        // chkUseMapContains
        // 
        chkUseMapContains.Location = new System.Drawing.Point(12, 237);
        chkUseMapContains.Name = "chkUseMapContains";
        chkUseMapContains.Size = new System.Drawing.Size(565, 24);
        chkUseMapContains.TabIndex = 10;
        chkUseMapContains.Text = "Use std::map && std::unordered_map \'contains\' method (C++20)";
        chkUseMapContains.UseVisualStyleBackColor = true;
        // 
        // chkConvertConstraintsUsingConcepts
        // 
        chkConvertConstraintsUsingConcepts.Location = new System.Drawing.Point(12, 212);
        chkConvertConstraintsUsingConcepts.Name = "chkConvertConstraintsUsingConcepts";
        chkConvertConstraintsUsingConcepts.Size = new System.Drawing.Size(616, 24);
        chkConvertConstraintsUsingConcepts.TabIndex = 9;
        chkConvertConstraintsUsingConcepts.Text = "<concepts - set at runtime>";
        chkConvertConstraintsUsingConcepts.UseVisualStyleBackColor = true;
        // 
        // chkStdFormat
        // 
        chkStdFormat.Location = new System.Drawing.Point(12, 37);
        chkStdFormat.Name = "chkStdFormat";
        chkStdFormat.Size = new System.Drawing.Size(592, 24);
        chkStdFormat.TabIndex = 1;
        chkStdFormat.Text = "<std::format - set at runtime>";
        chkStdFormat.UseVisualStyleBackColor = true;
        // 
        // chkFixedWidthIntegerTypes
        // 
        chkFixedWidthIntegerTypes.Location = new System.Drawing.Point(12, 12);
        chkFixedWidthIntegerTypes.Name = "chkFixedWidthIntegerTypes";
        chkFixedWidthIntegerTypes.Size = new System.Drawing.Size(592, 24);
        chkFixedWidthIntegerTypes.TabIndex = 0;
        chkFixedWidthIntegerTypes.Text = "Convert to fixed-width integer types (C++11)";
        chkFixedWidthIntegerTypes.UseVisualStyleBackColor = true;
        // 
        // chkJavaWrapperTypesToOptional
        // 
        chkJavaWrapperTypesToOptional.Location = new System.Drawing.Point(12, 287);
        chkJavaWrapperTypesToOptional.Name = "chkJavaWrapperTypesToOptional";
        chkJavaWrapperTypesToOptional.Size = new System.Drawing.Size(616, 24);
        chkJavaWrapperTypesToOptional.TabIndex = 12;
        chkJavaWrapperTypesToOptional.Text = "Convert wrapper types (Integer, Boolean, etc.) to std::optional (C++17)";
        chkJavaWrapperTypesToOptional.UseVisualStyleBackColor = true;
        // 
        // chkStdOptional
        // 
        chkStdOptional.Location = new System.Drawing.Point(12, 187);
        chkStdOptional.Name = "chkStdOptional";
        chkStdOptional.Size = new System.Drawing.Size(565, 24);
        chkStdOptional.TabIndex = 8;
        chkStdOptional.Text = "<optional - set at runtime>";
        chkStdOptional.UseVisualStyleBackColor = true;
        // 
        // chkStdScopedLock
        // 
        chkStdScopedLock.Location = new System.Drawing.Point(12, 162);
        chkStdScopedLock.Name = "chkStdScopedLock";
        chkStdScopedLock.Size = new System.Drawing.Size(565, 24);
        chkStdScopedLock.TabIndex = 7;
        chkStdScopedLock.Text = "<locking - set at runtime>";
        chkStdScopedLock.UseVisualStyleBackColor = true;
        // 
        // chkSmartPointers
        // 
        chkSmartPointers.Location = new System.Drawing.Point(12, 137);
        chkSmartPointers.Name = "chkSmartPointers";
        chkSmartPointers.Size = new System.Drawing.Size(494, 24);
        chkSmartPointers.TabIndex = 6;
        chkSmartPointers.Text = "Convert to \'smart\' pointers via C++11 std::shared_ptr";
        chkSmartPointers.UseVisualStyleBackColor = true;
        // 
        // chkConvertObjectToStdAny
        // 
        chkConvertObjectToStdAny.Location = new System.Drawing.Point(12, 112);
        chkConvertObjectToStdAny.Name = "chkConvertObjectToStdAny";
        chkConvertObjectToStdAny.Size = new System.Drawing.Size(427, 24);
        chkConvertObjectToStdAny.TabIndex = 5;
        chkConvertObjectToStdAny.Text = "<object - set at runtime>";
        chkConvertObjectToStdAny.UseVisualStyleBackColor = true;
        // 
        // chkSimpleStringLiteralConcatenation
        // 
        chkSimpleStringLiteralConcatenation.Location = new System.Drawing.Point(12, 87);
        chkSimpleStringLiteralConcatenation.Name = "chkSimpleStringLiteralConcatenation";
        chkSimpleStringLiteralConcatenation.Size = new System.Drawing.Size(482, 24);
        chkSimpleStringLiteralConcatenation.TabIndex = 3;
        chkSimpleStringLiteralConcatenation.Text = "Allow simple string literal concatenation (C++14)";
        chkSimpleStringLiteralConcatenation.UseVisualStyleBackColor = true;
        // 
        // chkConvertObjectInitializersToDesignatedInitializers
        // 
        chkConvertObjectInitializersToDesignatedInitializers.Location = new System.Drawing.Point(12, 263);
        chkConvertObjectInitializersToDesignatedInitializers.Name = "chkConvertObjectInitializersToDesignatedInitializers";
        chkConvertObjectInitializersToDesignatedInitializers.Size = new System.Drawing.Size(580, 24);
        chkConvertObjectInitializersToDesignatedInitializers.TabIndex = 11;
        chkConvertObjectInitializersToDesignatedInitializers.Text = "Convert object initializers to C++20 designated initializers";
        chkConvertObjectInitializersToDesignatedInitializers.UseVisualStyleBackColor = true;
        // 
        // chkAllowNestedNamespacesInSingleNamespaceStatement
        // 
        chkAllowNestedNamespacesInSingleNamespaceStatement.Location = new System.Drawing.Point(12, 62);
        chkAllowNestedNamespacesInSingleNamespaceStatement.Name = "chkAllowNestedNamespacesInSingleNamespaceStatement";
        chkAllowNestedNamespacesInSingleNamespaceStatement.Size = new System.Drawing.Size(580, 24);
        chkAllowNestedNamespacesInSingleNamespaceStatement.TabIndex = 2;
        chkAllowNestedNamespacesInSingleNamespaceStatement.Text = "Allow nested namespaces in single namespace statements (C++17)";
        chkAllowNestedNamespacesInSingleNamespaceStatement.UseVisualStyleBackColor = true;
        //
        // frmModernCPlusOptions
        //
        AcceptButton = cmdOK;
        AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
        AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        BackColor = System.Drawing.SystemColors.Control;
        CancelButton = cmdCancel;
        ClientSize = new System.Drawing.Size(664, 381);
        Controls.Add(panel1);
        Controls.Add(cmdCancel);
        Controls.Add(cmdOK);
        FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        HelpButton = true;
        MaximizeBox = false;
        MinimizeBox = false;
        Name = "frmModernCPlusOptions";
        ShowIcon = false;
        ShowInTaskbar = false;
        StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        Text = "<set at runtime>";
        panel1.ResumeLayout(false);
        this.ResumeLayout(false);
    }
}
