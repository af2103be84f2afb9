/*
 * Finds option captions across every dialog in OptionDialog.OptionDialogNames, matching the search
 * text case-insensitively, and opens the chosen dialog at the option found. To scan, each dialog
 * is created and disposed without being shown. GetOptions collects its option controls
 * depth-first, and a match is stored as a FoundOption holding the dialog name and the index in
 * that list. Opening creates the dialog again and passes that index. The index only points at the
 * same control if both creations build the same control tree.
 */
using System.Collections.Generic;
using System.Windows.Forms;

/// <summary>
/// Find in Option Dialogs: lists the options of every option dialog whose caption contains the
/// search text, and opens the dialog of a found option with that option selected. The names of
/// the dialogs closed with OK are in SelectedOptionDialogNames, so their changes can be applied.
/// </summary>
internal class OptionSearchDialog : GradientBackgroundForm
{
    private System.Windows.Forms.TextBox txtSearch;
    private System.Windows.Forms.Button cmdFind;
    private System.Windows.Forms.ListBox lstResults;
    private System.Windows.Forms.Button cmdOpen;
    private System.Windows.Forms.Button cmdClose;

    /// <summary>
    /// Grows only in cmdOpen_Click and is never cleared, so it gathers names over the life of this
    /// form.
    /// </summary>
    private readonly List<string> selectedOptionDialogNames = new List<string>();

    public OptionSearchDialog() : base()
    {
        this.InitializeComponent();
        Text = "Find in Option Dialogs";
    }

    /// <summary>
    /// Each name is listed once, in the order the dialogs were first closed with OK.
    /// </summary>
    public List<string> SelectedOptionDialogNames
    {
        get { return selectedOptionDialogNames; }
    }

    /// <summary>
    /// The controls of a dialog that show an option, in control order. OptionDialog.Create counts
    /// its option index in this list.
    /// </summary>
    public static List<Control> GetOptions(Control dialog)
    {
        List<Control> options = new List<Control>();
        foreach (Control control in dialog.Controls)
        {
            // A GroupBox is added before its children, so a group at index 0 is followed by its
            // check boxes at 1 and 2. A container that is not an option, such as a Panel, adds
            // only its children.
            if (control is CheckBox || control is RadioButton || control is Label || control is GroupBox)
                options.Add(control);
            options.AddRange(GetOptions(control));
        }
        return options;
    }

    private void cmdFind_Click(object sender, System.EventArgs e)
    {
        lstResults.Items.Clear();
        // The list is cleared first, so an empty or whitespace-only search leaves it empty.
        string searchText = txtSearch.Text.Trim();
        if (searchText.Length == 0)
            return;

        foreach (string optionDialogName in OptionDialog.OptionDialogNames)
        {
            // The using block disposes the dialog once its captions are read.
            using (Form dialog = OptionDialog.Create(optionDialogName, -1))
            {
                List<Control> options = GetOptions(dialog);
                for (int i = 0; i < options.Count; i++)
                {
                    // '&' only marks the access key in a caption ("&&" shows one '&').
                    string caption = options[i].Text.Replace("&&", "\0").Replace("&", "").Replace("\0", "&");
                    // An ordinal case-insensitive substring match: "tabs" finds "Convert &Tabs",
                    // whose caption reads "Convert Tabs".
                    if (caption.IndexOf(searchText, System.StringComparison.OrdinalIgnoreCase) >= 0)
                        lstResults.Items.Add(new FoundOption(optionDialogName, i, caption));
                }
            }
        }

        // Selecting the first result lets Open work without a click in the list.
        if (lstResults.Items.Count > 0)
            lstResults.SelectedIndex = 0;
    }

    private void cmdOpen_Click(object sender, System.EventArgs e)
    {
        // Double-clicking the list also runs this handler, and with no selection the cast gives
        // null.
        FoundOption found = lstResults.SelectedItem as FoundOption;
        if (found == null)
            return;

        using (Form dialog = OptionDialog.Create(found.OptionDialogName, found.OptionIndex))
        {
            // Cancel adds nothing. The Contains check keeps a dialog closed with OK twice at one
            // entry.
            if (dialog.ShowDialog(this) == DialogResult.OK && !selectedOptionDialogNames.Contains(found.OptionDialogName))
                selectedOptionDialogNames.Add(found.OptionDialogName);
        }
    }

    private void cmdClose_Click(object sender, System.EventArgs e)
    {
        Close();
    }

    private void InitializeComponent()
    {
        txtSearch = new System.Windows.Forms.TextBox();
        cmdFind = new System.Windows.Forms.Button();
        lstResults = new System.Windows.Forms.ListBox();
        cmdOpen = new System.Windows.Forms.Button();
        cmdClose = new System.Windows.Forms.Button();
        this.SuspendLayout();
        // 
        // txtSearch
        // 
        txtSearch.Location = new System.Drawing.Point(12, 14);
        txtSearch.Name = "txtSearch";
        txtSearch.Size = new System.Drawing.Size(440, 27);
        txtSearch.TabIndex = 0;
        // 
        // cmdFind
        // 
        cmdFind.Location = new System.Drawing.Point(462, 12);
        cmdFind.Name = "cmdFind";
        cmdFind.Size = new System.Drawing.Size(90, 32);
        cmdFind.TabIndex = 1;
        cmdFind.Text = "&Find";
        cmdFind.UseVisualStyleBackColor = true;
        cmdFind.Click += new System.EventHandler(cmdFind_Click);
        // 
        // lstResults
        // 
        lstResults.IntegralHeight = false;
        lstResults.Location = new System.Drawing.Point(12, 52);
        lstResults.Name = "lstResults";
        lstResults.Size = new System.Drawing.Size(540, 260);
        lstResults.TabIndex = 2;
        lstResults.DoubleClick += new System.EventHandler(cmdOpen_Click);
        // 
        // cmdOpen
        // 
        cmdOpen.Location = new System.Drawing.Point(366, 322);
        cmdOpen.Name = "cmdOpen";
        cmdOpen.Size = new System.Drawing.Size(90, 32);
        cmdOpen.TabIndex = 3;
        cmdOpen.Text = "&Open";
        cmdOpen.UseVisualStyleBackColor = true;
        cmdOpen.Click += new System.EventHandler(cmdOpen_Click);
        // 
        // cmdClose
        // 
        cmdClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        cmdClose.Location = new System.Drawing.Point(462, 322);
        cmdClose.Name = "cmdClose";
        cmdClose.Size = new System.Drawing.Size(90, 32);
        cmdClose.TabIndex = 4;
        cmdClose.Text = "Close";
        cmdClose.UseVisualStyleBackColor = true;
        cmdClose.Click += new System.EventHandler(cmdClose_Click);
        // 
        // OptionSearchDialog
        // 
        AcceptButton = cmdFind;
        CancelButton = cmdClose;
        ClientSize = new System.Drawing.Size(564, 366);
        Controls.Add(txtSearch);
        Controls.Add(cmdFind);
        Controls.Add(lstResults);
        Controls.Add(cmdOpen);
        Controls.Add(cmdClose);
        FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        MaximizeBox = false;
        MinimizeBox = false;
        Name = "OptionSearchDialog";
        ShowIcon = false;
        ShowInTaskbar = false;
        StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    /// <summary>
    /// ListBox shows each result through ToString, as "dialog name: caption".
    /// </summary>
    private class FoundOption
    {
        public string OptionDialogName { get; private set; }
        public int OptionIndex { get; private set; }
        private readonly string caption;

        public FoundOption(string optionDialogName, int optionIndex, string caption)
        {
            OptionDialogName = optionDialogName;
            OptionIndex = optionIndex;
            this.caption = caption;
        }

        public override string ToString()
        {
            return OptionDialogName + ": " + caption;
        }
    }
}
