/// <summary>
/// Dialog for the note, warning and to-do prefixes and for which conversion messages are shown.
/// Changes reach Options and TorbeLio only through OK.
/// </summary>
internal class frmMessageActivation : GradientBackgroundForm
{
    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.Panel panel1;
    private System.Windows.Forms.CheckedListBox MessageList;
    private System.Windows.Forms.Label label3;
    private System.Windows.Forms.TextBox txtToDoPrefix;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.TextBox txtWarningPrefix;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.TextBox txtNotePrefix;
    private System.Windows.Forms.Button cmdMessagesDisplayNone;
    private System.Windows.Forms.Button cmdMessagesDisplayAll;
    private System.Windows.Forms.Button cmdCancel;
    private System.Windows.Forms.Button cmdOK;

    public frmMessageActivation() : base()
    {

        this.InitializeComponent();

        Text = "Conversion Message Options";

        // Restores the saved size and position; FormGeometry.Save in OnFormClosing writes them
        // back when the form closes.
        FormGeometry.Restore(this);

        txtNotePrefix.Text = Options.Messages.NotePrefix;
        txtNotePrefix.SelectionStart = 0;

        txtWarningPrefix.Text = Options.Messages.WarningPrefix;
        txtToDoPrefix.Text = Options.Messages.ToDoPrefix;

        // Each pair from ConversionMessages.All supplies the message as Value and its Id as Key,
        // and the starting check state comes from ConversionMessages.IsEnabled for that Id. A
        // checked entry means the message is shown, and the list holds that choice until OK.
        foreach (var m in ConversionMessages.All)
            MessageList.Items.Add(new MessageItem(m.Value, m.Key), ConversionMessages.IsEnabled(m.Key));

        // Sorting compares the items' display text, which MessageItem.ToString takes from the
        // message, so the order follows the message wording rather than the Id.
        MessageList.Sorted = true;
    }

    private void cmdMessagesDisplayAll_Click(object sender, System.EventArgs e)
    {
        // Rebuilds the list with every item checked instead of toggling the existing items. The
        // prefixes are left as typed, and nothing is stored until OK.
        MessageList.Items.Clear();
        foreach (var m in ConversionMessages.All)
            MessageList.Items.Add(new MessageItem(m.Value, m.Key), true);

        MessageList.Sorted = true;
    }

    private void cmdMessagesDisplayNone_Click(object sender, System.EventArgs e)
    {
        MessageList.Items.Clear();
        foreach (var m in ConversionMessages.All)
            MessageList.Items.Add(new MessageItem(m.Value, m.Key), false);

        MessageList.Sorted = true;
    }

    private void cmdOK_Click(object sender, System.EventArgs e)
    {
        Options.Messages.NotePrefix = txtNotePrefix.Text;
        Options.Messages.WarningPrefix = txtWarningPrefix.Text;
        Options.Messages.ToDoPrefix = txtToDoPrefix.Text;

        // A checked message has its stored setting removed rather than set to true, so only
        // unchecked messages leave an entry. Unchecking one stores false under GetSettingName(Id),
        // and checking it again on a later OK deletes that entry.
        foreach (MessageItem b in MessageList.Items)
        {
            // MessageItem does not override Equals, so Contains matches by reference against the
            // same item instances the list holds.
            if (MessageList.CheckedItems.Contains(b))
                TorbeLio.RemoveSetting(ConversionMessage.GetSettingName(b.Id));
            else
                TorbeLio.SetBool(ConversionMessage.GetSettingName(b.Id), false);
        }

        DialogResult = System.Windows.Forms.DialogResult.OK;
        Close();
    }

    private void cmdCancel_Click(object sender, System.EventArgs e)
    {
        Close();
    }

    /// <summary>
    /// Runs on OK, Cancel and the title-bar close alike, so the geometry is saved even when edits
    /// are discarded.
    /// </summary>
    protected override void OnFormClosing(System.Windows.Forms.FormClosingEventArgs e)
    {
        base.OnFormClosing(e);
        FormGeometry.Save(this);
    }

    protected override void OnHelpButtonClicked(System.ComponentModel.CancelEventArgs e)
    {
        base.OnHelpButtonClicked(e);
        App.ShowHelp("conversion-message-options");
        // Cancelling the event stops the base form's default help handling after the topic is
        // shown.
        e.Cancel = true;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
            components.Dispose();
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        cmdCancel = new System.Windows.Forms.Button();
        cmdOK = new System.Windows.Forms.Button();
        panel1 = new System.Windows.Forms.Panel();
        MessageList = new System.Windows.Forms.CheckedListBox();
        label3 = new System.Windows.Forms.Label();
        txtToDoPrefix = new System.Windows.Forms.TextBox();
        label2 = new System.Windows.Forms.Label();
        txtWarningPrefix = new System.Windows.Forms.TextBox();
        label1 = new System.Windows.Forms.Label();
        txtNotePrefix = new System.Windows.Forms.TextBox();
        cmdMessagesDisplayNone = new System.Windows.Forms.Button();
        cmdMessagesDisplayAll = new System.Windows.Forms.Button();
        panel1.SuspendLayout();
        this.SuspendLayout();
        // 
        // cmdCancel
        // 
        cmdCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        cmdCancel.Location = new System.Drawing.Point(558, 389);
        cmdCancel.Name = "cmdCancel";
        cmdCancel.Size = new System.Drawing.Size(90, 32);
        cmdCancel.TabIndex = 12;
        cmdCancel.Text = "Cancel";
        cmdCancel.UseVisualStyleBackColor = true;
        cmdCancel.Click += new System.EventHandler(cmdCancel_Click);
        // 
        // cmdOK
        // 
        cmdOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        cmdOK.Location = new System.Drawing.Point(463, 389);
        cmdOK.Name = "cmdOK";
        cmdOK.Size = new System.Drawing.Size(90, 32);
        cmdOK.TabIndex = 11;
        cmdOK.Text = "OK";
        cmdOK.UseVisualStyleBackColor = true;
        cmdOK.Click += new System.EventHandler(cmdOK_Click);
        // 
        // panel1
        // 
        panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
        panel1.BackColor = System.Drawing.SystemColors.Window;
        panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        panel1.Controls.Add(MessageList);
        panel1.Controls.Add(label3);
        panel1.Controls.Add(txtToDoPrefix);
        panel1.Controls.Add(label2);
        panel1.Controls.Add(txtWarningPrefix);
        panel1.Controls.Add(label1);
        panel1.Controls.Add(txtNotePrefix);
        panel1.Controls.Add(cmdMessagesDisplayNone);
        panel1.Controls.Add(cmdMessagesDisplayAll);
        panel1.Location = new System.Drawing.Point(15, 15);
        panel1.Name = "panel1";
        panel1.Size = new System.Drawing.Size(633, 363);
        panel1.TabIndex = 0;
        // 
        // MessageList
        // 
        MessageList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
        MessageList.CheckOnClick = true;
        MessageList.FormattingEnabled = true;
        MessageList.Location = new System.Drawing.Point(12, 119);
        MessageList.Name = "MessageList";
        MessageList.Size = new System.Drawing.Size(608, 191);
        MessageList.TabIndex = 16;
        // 
        // label3
        // 
        label3.Location = new System.Drawing.Point(12, 82);
        label3.Name = "label3";
        label3.Size = new System.Drawing.Size(152, 20);
        label3.TabIndex = 14;
        label3.Text = "ToDo prefix:";
        // 
        // txtToDoPrefix
        // 
        txtToDoPrefix.Location = new System.Drawing.Point(170, 80);
        txtToDoPrefix.Name = "txtToDoPrefix";
        txtToDoPrefix.Size = new System.Drawing.Size(281, 22);
        txtToDoPrefix.TabIndex = 15;
        // 
        // label2
        // 
        label2.Location = new System.Drawing.Point(12, 48);
        label2.Name = "label2";
        label2.Size = new System.Drawing.Size(152, 20);
        label2.TabIndex = 12;
        label2.Text = "Warning prefix:";
        // 
        // txtWarningPrefix
        // 
        txtWarningPrefix.Location = new System.Drawing.Point(170, 46);
        txtWarningPrefix.Name = "txtWarningPrefix";
        txtWarningPrefix.Size = new System.Drawing.Size(281, 22);
        txtWarningPrefix.TabIndex = 13;
        // 
        // label1
        // 
        label1.Location = new System.Drawing.Point(12, 14);
        label1.Name = "label1";
        label1.Size = new System.Drawing.Size(152, 20);
        label1.TabIndex = 10;
        label1.Text = "Note prefix:";
        // 
        // txtNotePrefix
        // 
        txtNotePrefix.Location = new System.Drawing.Point(170, 12);
        txtNotePrefix.Name = "txtNotePrefix";
        txtNotePrefix.Size = new System.Drawing.Size(281, 22);
        txtNotePrefix.TabIndex = 11;
        // 
        // cmdMessagesDisplayNone
        // 
        cmdMessagesDisplayNone.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
        cmdMessagesDisplayNone.Location = new System.Drawing.Point(137, 318);
        cmdMessagesDisplayNone.Name = "cmdMessagesDisplayNone";
        cmdMessagesDisplayNone.Size = new System.Drawing.Size(120, 32);
        cmdMessagesDisplayNone.TabIndex = 18;
        cmdMessagesDisplayNone.Text = "Select &None";
        cmdMessagesDisplayNone.UseVisualStyleBackColor = true;
        cmdMessagesDisplayNone.Click += new System.EventHandler(cmdMessagesDisplayNone_Click);
        // 
        // cmdMessagesDisplayAll
        // 
        cmdMessagesDisplayAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
        cmdMessagesDisplayAll.Location = new System.Drawing.Point(12, 318);
        cmdMessagesDisplayAll.Name = "cmdMessagesDisplayAll";
        cmdMessagesDisplayAll.Size = new System.Drawing.Size(120, 32);
        cmdMessagesDisplayAll.TabIndex = 17;
        cmdMessagesDisplayAll.Text = "Select &All";
        cmdMessagesDisplayAll.UseVisualStyleBackColor = true;
        cmdMessagesDisplayAll.Click += new System.EventHandler(cmdMessagesDisplayAll_Click);
        //
        // frmMessageActivation
        //
        AcceptButton = cmdOK;
        AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
        AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        BackColor = System.Drawing.SystemColors.Control;
        CancelButton = cmdCancel;
        ClientSize = new System.Drawing.Size(662, 432);
        Controls.Add(panel1);
        Controls.Add(cmdCancel);
        Controls.Add(cmdOK);
        HelpButton = true;
        MaximizeBox = false;
        MinimizeBox = false;
        MinimumSize = new System.Drawing.Size(501, 400);
        Name = "frmMessageActivation";
        ShowIcon = false;
        ShowInTaskbar = false;
        StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        Text = "<set at runtime>";
        panel1.ResumeLayout(false);
        panel1.PerformLayout();
        this.ResumeLayout(false);
    }

    private class MessageItem
    {
        public ConversionMessage Message { get; private set; }

        public ConversionNoteType Id { get; private set; }

        public MessageItem(ConversionMessage message, ConversionNoteType id)
        {
            Message = message;
            Id = id;
        }

        public override string ToString()
        {
            return Message.ToString();
        }
    }
}
