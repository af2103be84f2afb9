/*
 * Edits the C++ standard library conversion settings held in Options.CppOptions and
 * Options.StandardLibrary. The constructor copies the current settings into the controls and sets
 * labels that depend on the source language. OK writes every control back and closes with
 * DialogResult.OK, while Cancel closes without writing anything. The help button opens a help
 * topic instead of entering context-help mode.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

    internal class frmDotNetToStandardLibraryOptions : GradientBackgroundForm {
        private System.ComponentModel.IContainer components;
        private Button cmdCancel;
        private Button cmdOK;
        private Panel panel1;
        private CheckBox chkUseMapContains;
        private CheckBox chkConvertConstraintsUsingConcepts;
        private CheckBox chkFixedWidthIntegerTypes;
        private CheckBox chkStdScopedLock;
        private CheckBox chkConvertObjectToStdAny;
        private CheckBox chkUseStringStartsWithEndsWithMethods;
        private GroupBox groupBox1;
        private RadioButton optU32Characters;
        private RadioButton optU16Characters;
        private RadioButton optNarrowCharacters;
        private RadioButton optWideCharacters;
        private CheckBox chkConvertArraysToVectors;
        private CheckBox chkNumbersHeader;
        private RadioButton optU8Characters;
        private CheckBox chkUseStringContainsMethod;

        public frmDotNetToStandardLibraryOptions() {
            InitializeComponent();

            // Replaces the designer placeholder caption.
            Text = "Standard Library Options";

            // If the stored string type matches none of these five, no radio button starts
            // checked. If the user picks none, cmdOK_Click leaves StringConversion unchanged.
            if (Options.CppOptions.StringConversion == CPlusStringType.StdWString)
                optWideCharacters.Checked = true;
            else if (Options.CppOptions.StringConversion == CPlusStringType.StdString)
                optNarrowCharacters.Checked = true;
            else if (Options.CppOptions.StringConversion == CPlusStringType.StdU8String)
                optU8Characters.Checked = true;
            else if (Options.CppOptions.StringConversion == CPlusStringType.StdU16String)
                optU16Characters.Checked = true;
            else if (Options.CppOptions.StringConversion == CPlusStringType.StdU32String)
                optU32Characters.Checked = true;

            chkConvertArraysToVectors.Checked = Options.CppOptions.ConvertArraysToVectors;

            chkFixedWidthIntegerTypes.Checked = Options.CppOptions.ConvertToStdIntTypes;
            chkConvertObjectToStdAny.Checked = Options.CppOptions.ConvertObjectToStdAny;
            chkStdScopedLock.Checked = Options.CppOptions.ConvertToStdScopedLock;
            // Both labels are filled in here by source language. For any other language, the
            // designer placeholder text remains visible.
            if (App.IsCSharp)
                chkStdScopedLock.Text = "Convert \'lock\' blocks to std::scoped_lock (C++17)";
            else if (App.IsVB)
                chkStdScopedLock.Text = "Convert \'SyncLock\' blocks to std::scoped_lock (C++17)";
            chkConvertConstraintsUsingConcepts.Checked = Options.CppOptions.ConvertConstraintsUsingConcepts;
            if (App.IsCSharp)
                chkConvertConstraintsUsingConcepts.Text = "Convert base class and \'new\' generic constraints using C++20 concepts";
            else if (App.IsVB)
                chkConvertConstraintsUsingConcepts.Text = "Convert base class and \'New\' generic constraints using C++20 concepts";
            chkUseMapContains.Checked = Options.CppOptions.UseMapContainsMethod;
            chkUseStringStartsWithEndsWithMethods.Checked = Options.StandardLibrary.UseStringStartsWithEndsWith;
            chkNumbersHeader.Checked = Options.StandardLibrary.UseNumbersHeader;
            chkUseStringContainsMethod.Checked = Options.StandardLibrary.UseStringContains;
        }

        /// <summary>
        /// Writes every control back to the Options objects before closing, so the values are
        /// already stored when the caller sees DialogResult.OK.
        /// </summary>
        private void cmdOK_Click(object sender, EventArgs e) {
            // The radio buttons share groupBox1 and exclude each other, so at most one branch
            // applies.
            if (optWideCharacters.Checked)
                Options.CppOptions.StringConversion = CPlusStringType.StdWString;
            else if (optNarrowCharacters.Checked)
                Options.CppOptions.StringConversion = CPlusStringType.StdString;
            else if (optU8Characters.Checked)
                Options.CppOptions.StringConversion = CPlusStringType.StdU8String;
            else if (optU16Characters.Checked)
                Options.CppOptions.StringConversion = CPlusStringType.StdU16String;
            else if (optU32Characters.Checked)
                Options.CppOptions.StringConversion = CPlusStringType.StdU32String;

            Options.CppOptions.ConvertArraysToVectors = chkConvertArraysToVectors.Checked;

            Options.CppOptions.ConvertToStdIntTypes = chkFixedWidthIntegerTypes.Checked;
            Options.CppOptions.ConvertObjectToStdAny = chkConvertObjectToStdAny.Checked;
            Options.CppOptions.ConvertToStdScopedLock = chkStdScopedLock.Checked;
            Options.CppOptions.ConvertConstraintsUsingConcepts = chkConvertConstraintsUsingConcepts.Checked;
            Options.CppOptions.UseMapContainsMethod = chkUseMapContains.Checked;
            Options.StandardLibrary.UseStringStartsWithEndsWith = chkUseStringStartsWithEndsWithMethods.Checked;
            Options.StandardLibrary.UseNumbersHeader = chkNumbersHeader.Checked;
            Options.StandardLibrary.UseStringContains = chkUseStringContainsMethod.Checked;

            // Marks the dialog as accepted; a modal dialog closed with no result set reports
            // Cancel instead.
            DialogResult = DialogResult.OK;
            Close();
        }
        /// <summary>
        /// Nothing is written back, so changes made in the dialog are discarded.
        /// </summary>
        private void cmdCancel_Click(object sender, EventArgs e) {
            Close();
        }

        /// <summary>
        /// Shows this dialog's help topic. Setting Cancel keeps the form from switching to the
        /// question-mark context-help cursor.
        /// </summary>
        protected override void OnHelpButtonClicked(System.ComponentModel.CancelEventArgs e) {
            base.OnHelpButtonClicked(e);

            App.ShowHelp("standard-library-options");
            e.Cancel = true;
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout builds the OK and Cancel buttons and a bordered panel holding the
        /// checkboxes and the string-type group. It also sets placeholder texts that the
        /// constructor replaces. AcceptButton and CancelButton map Enter and Esc to OK and Cancel.
        /// A doubled ampersand in a label shows as a single one.
        /// </summary>
        private void InitializeComponent() {
            cmdCancel = new Button();
            cmdOK = new Button();
            panel1 = new Panel();
            chkUseStringContainsMethod = new CheckBox();
            chkNumbersHeader = new CheckBox();
            chkConvertArraysToVectors = new CheckBox();
            groupBox1 = new GroupBox();
            optU8Characters = new RadioButton();
            optU32Characters = new RadioButton();
            optU16Characters = new RadioButton();
            optNarrowCharacters = new RadioButton();
            optWideCharacters = new RadioButton();
            chkUseStringStartsWithEndsWithMethods = new CheckBox();
            chkUseMapContains = new CheckBox();
            chkConvertConstraintsUsingConcepts = new CheckBox();
            chkFixedWidthIntegerTypes = new CheckBox();
            chkStdScopedLock = new CheckBox();
            chkConvertObjectToStdAny = new CheckBox();
            panel1.SuspendLayout();
            groupBox1.SuspendLayout();
            SuspendLayout();
            //
            // cmdCancel
            //
            cmdCancel.DialogResult = DialogResult.Cancel;
            cmdCancel.Location = new Point(552, 457);
            cmdCancel.Name = "cmdCancel";
            cmdCancel.Size = new Size(100, 32);
            cmdCancel.TabIndex = 2;
            cmdCancel.Text = "Cancel";
            cmdCancel.UseVisualStyleBackColor = true;
            cmdCancel.Click += new EventHandler(cmdCancel_Click);
            //
            // cmdOK
            //
            cmdOK.Location = new Point(447, 457);
            cmdOK.Name = "cmdOK";
            cmdOK.Size = new Size(100, 32);
            cmdOK.TabIndex = 1;
            cmdOK.Text = "OK";
            cmdOK.UseVisualStyleBackColor = true;
            cmdOK.Click += new EventHandler(cmdOK_Click);
            //
            // panel1
            //
            panel1.BackColor = SystemColors.Window;
            panel1.BorderStyle = BorderStyle.FixedSingle;
            panel1.Controls.Add(chkUseStringContainsMethod);
            panel1.Controls.Add(chkNumbersHeader);
            panel1.Controls.Add(chkConvertArraysToVectors);
            panel1.Controls.Add(groupBox1);
            panel1.Controls.Add(chkUseStringStartsWithEndsWithMethods);
            panel1.Controls.Add(chkUseMapContains);
            panel1.Controls.Add(chkConvertConstraintsUsingConcepts);
            panel1.Controls.Add(chkFixedWidthIntegerTypes);
            panel1.Controls.Add(chkStdScopedLock);
            panel1.Controls.Add(chkConvertObjectToStdAny);
            panel1.Location = new Point(15, 15);
            panel1.Name = "panel1";
            panel1.Size = new Size(636, 432);
            panel1.TabIndex = 0;
            //
            // chkUseStringContainsMethod
            //
            chkUseStringContainsMethod.Location = new Point(12, 396);
            chkUseStringContainsMethod.Name = "chkUseStringContainsMethod";
            chkUseStringContainsMethod.Size = new Size(386, 24);
            chkUseStringContainsMethod.TabIndex = 14;
            chkUseStringContainsMethod.Text = "Use the std::string 'contains' method (C++ 23)";
            chkUseStringContainsMethod.UseVisualStyleBackColor = true;
            //
            // chkNumbersHeader
            //
            chkNumbersHeader.Location = new Point(12, 371);
            chkNumbersHeader.Name = "chkNumbersHeader";
            chkNumbersHeader.Size = new Size(509, 24);
            chkNumbersHeader.TabIndex = 13;
            chkNumbersHeader.Text = "Convert Math.E and Math.PI using numbers header (C++20)";
            chkNumbersHeader.UseVisualStyleBackColor = true;
            //
            // chkConvertArraysToVectors
            //
            chkConvertArraysToVectors.Location = new Point(12, 196);
            chkConvertArraysToVectors.Name = "chkConvertArraysToVectors";
            chkConvertArraysToVectors.Size = new Size(353, 24);
            chkConvertArraysToVectors.TabIndex = 1;
            chkConvertArraysToVectors.Text = "Convert arrays to std::vector";
            chkConvertArraysToVectors.UseVisualStyleBackColor = true;
            //
            // groupBox1
            //
            groupBox1.Controls.Add(optU8Characters);
            groupBox1.Controls.Add(optU32Characters);
            groupBox1.Controls.Add(optU16Characters);
            groupBox1.Controls.Add(optNarrowCharacters);
            groupBox1.Controls.Add(optWideCharacters);
            groupBox1.Location = new Point(12, 12);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new Size(342, 165);
            groupBox1.TabIndex = 0;
            groupBox1.TabStop = false;
            groupBox1.Text = "String && character conversion";
            //
            // optU8Characters
            //
            optU8Characters.Location = new Point(30, 80);
            optU8Characters.Name = "optU8Characters";
            optU8Characters.Size = new Size(271, 24);
            optU8Characters.TabIndex = 2;
            optU8Characters.Text = "std::u8string && char8_t";
            optU8Characters.UseVisualStyleBackColor = true;
            //
            // optU32Characters
            //
            optU32Characters.Location = new Point(30, 130);
            optU32Characters.Name = "optU32Characters";
            optU32Characters.Size = new Size(271, 24);
            optU32Characters.TabIndex = 4;
            optU32Characters.Text = "std::u32string && char32_t";
            optU32Characters.UseVisualStyleBackColor = true;
            //
            // optU16Characters
            //
            optU16Characters.Location = new Point(30, 105);
            optU16Characters.Name = "optU16Characters";
            optU16Characters.Size = new Size(271, 24);
            optU16Characters.TabIndex = 3;
            optU16Characters.Text = "std::u16string && char16_t";
            optU16Characters.UseVisualStyleBackColor = true;
            //
            // optNarrowCharacters
            //
            optNarrowCharacters.Location = new Point(30, 55);
            optNarrowCharacters.Name = "optNarrowCharacters";
            optNarrowCharacters.Size = new Size(271, 24);
            optNarrowCharacters.TabIndex = 1;
            optNarrowCharacters.Text = "std::string && char";
            optNarrowCharacters.UseVisualStyleBackColor = true;
            //
            // optWideCharacters
            //
            optWideCharacters.Location = new Point(30, 30);
            optWideCharacters.Name = "optWideCharacters";
            optWideCharacters.Size = new Size(271, 24);
            optWideCharacters.TabIndex = 0;
            optWideCharacters.Text = "std::wstring && wchar_t";
            optWideCharacters.UseVisualStyleBackColor = true;
            //
            // chkUseStringStartsWithEndsWithMethods
            //
            chkUseStringStartsWithEndsWithMethods.Location = new Point(12, 346);
            chkUseStringStartsWithEndsWithMethods.Name = "chkUseStringStartsWithEndsWithMethods";
            chkUseStringStartsWithEndsWithMethods.Size = new Size(565, 24);
            chkUseStringStartsWithEndsWithMethods.TabIndex = 11;
            chkUseStringStartsWithEndsWithMethods.Text = "Use std::string 'starts_with' and 'ends_with' methods (C++20)";
            chkUseStringStartsWithEndsWithMethods.UseVisualStyleBackColor = true;
            //
            // chkUseMapContains
            //
            chkUseMapContains.Location = new Point(12, 321);
            chkUseMapContains.Name = "chkUseMapContains";
            chkUseMapContains.Size = new Size(565, 24);
            chkUseMapContains.TabIndex = 10;
            chkUseMapContains.Text = "Use std::map and std::unordered_map 'contains' method (C++20)";
            chkUseMapContains.UseVisualStyleBackColor = true;
            //
            // chkConvertConstraintsUsingConcepts
            //
            chkConvertConstraintsUsingConcepts.Location = new Point(12, 296);
            chkConvertConstraintsUsingConcepts.Name = "chkConvertConstraintsUsingConcepts";
            chkConvertConstraintsUsingConcepts.Size = new Size(616, 24);
            chkConvertConstraintsUsingConcepts.TabIndex = 9;
            chkConvertConstraintsUsingConcepts.Text = "<concepts - set at runtime>";
            chkConvertConstraintsUsingConcepts.UseVisualStyleBackColor = true;
            //
            // chkFixedWidthIntegerTypes
            //
            chkFixedWidthIntegerTypes.Location = new Point(12, 221);
            chkFixedWidthIntegerTypes.Name = "chkFixedWidthIntegerTypes";
            chkFixedWidthIntegerTypes.Size = new Size(592, 24);
            chkFixedWidthIntegerTypes.TabIndex = 2;
            chkFixedWidthIntegerTypes.Text = "Convert to fixed-width integer types";
            chkFixedWidthIntegerTypes.UseVisualStyleBackColor = true;
            //
            // chkStdScopedLock
            //
            chkStdScopedLock.Location = new Point(12, 271);
            chkStdScopedLock.Name = "chkStdScopedLock";
            chkStdScopedLock.Size = new Size(565, 24);
            chkStdScopedLock.TabIndex = 7;
            chkStdScopedLock.Text = "<locking - set at runtime>";
            chkStdScopedLock.UseVisualStyleBackColor = true;
            //
            // chkConvertObjectToStdAny
            //
            chkConvertObjectToStdAny.Location = new Point(12, 246);
            chkConvertObjectToStdAny.Name = "chkConvertObjectToStdAny";
            chkConvertObjectToStdAny.Size = new Size(427, 24);
            chkConvertObjectToStdAny.TabIndex = 5;
            chkConvertObjectToStdAny.Text = "Convert System.Object to std::any (C++17)";
            chkConvertObjectToStdAny.UseVisualStyleBackColor = true;
            //
            // frmDotNetToStandardLibraryOptions
            //
            AcceptButton = cmdOK;
            AutoScaleDimensions = new SizeF(120f, 120f);
            AutoScaleMode = AutoScaleMode.Dpi;
            CancelButton = cmdCancel;
            ClientSize = new Size(664, 503);
            Controls.Add(panel1);
            Controls.Add(cmdCancel);
            Controls.Add(cmdOK);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            HelpButton = true;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmDotNetToStandardLibraryOptions";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "<set at runtime>";
            panel1.ResumeLayout(false);
            groupBox1.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
