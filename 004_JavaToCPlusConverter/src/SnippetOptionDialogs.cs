/*
 * Two fixed-size dialogs edit the look of snippets. Each holds its edits in its own fields and
 * writes them only in cmdOK_Click, so Cancel or Escape closes without storing anything.
 * frmSnippetFonts keeps a font only when one is chosen. frmSnippetColors copies one colour for
 * each SnippetColorItem value into a dictionary, draws each as a swatch, and stores them all on
 * OK.
 */
using System.Collections.Generic;
using System.Windows.Forms;

/// <summary>
/// Snippet Fonts: the fonts of the snippet source and converted code boxes. A font chosen here is
/// saved only on OK; a box whose font is not chosen keeps its font.
/// </summary>
internal class frmSnippetFonts : GradientBackgroundForm
{
    private System.Windows.Forms.Label lblSourceFont;
    private System.Windows.Forms.Button cmdSourceFont;
    private System.Windows.Forms.Label lblTargetFont;
    private System.Windows.Forms.Button cmdTargetFont;
    private System.Windows.Forms.Button cmdOK;
    private System.Windows.Forms.Button cmdCancel;

    // Null until a font is chosen here.
    private System.Drawing.Font sourceFont;
    private System.Drawing.Font targetFont;

    public frmSnippetFonts() : base()
    {
        this.InitializeComponent();
        Text = "Snippet Fonts";
        // Must follow InitializeComponent, which creates the labels it fills.
        ShowFonts();
    }

    private void ShowFonts()
    {
        // A font chosen here comes first, then the saved one. If both are null the label reads
        // "default font".
        lblSourceFont.Text = App.SourceLanguageName + " code: " + FontName(sourceFont ?? UI.SnippetSourceFont);
        lblTargetFont.Text = App.TargetLanguageName + " code: " + FontName(targetFont ?? UI.SnippetTargetFont);
    }

    /// <summary>
    /// No saved font means the code box keeps the font it was designed with.
    /// </summary>
    private static string FontName(System.Drawing.Font font)
    {
        if (font == null)
            return "default font";
        // Gives text such as "Consolas, 10 pt".
        return font.Name + ", " + font.SizeInPoints + " pt";
    }

    private void cmdSourceFont_Click(object sender, System.EventArgs e)
    {
        // The picker starts from the pending or saved font. A null result leaves the pending
        // choice as it was.
        System.Drawing.Font font = UI.SelectFont(sourceFont ?? UI.SnippetSourceFont, this);
        if (font != null)
        {
            sourceFont = font;
            ShowFonts();
        }
    }

    private void cmdTargetFont_Click(object sender, System.EventArgs e)
    {
        System.Drawing.Font font = UI.SelectFont(targetFont ?? UI.SnippetTargetFont, this);
        if (font != null)
        {
            targetFont = font;
            ShowFonts();
        }
    }

    private void cmdOK_Click(object sender, System.EventArgs e)
    {
        // A box whose font was not chosen keeps its saved font.
        if (sourceFont != null)
            UI.SaveSnippetSourceFont(sourceFont);
        if (targetFont != null)
            UI.SaveSnippetTargetFont(targetFont);

        // Setting OK lets the caller's ShowDialog tell saving from cancelling.
        DialogResult = System.Windows.Forms.DialogResult.OK;
        Close();
    }

    private void cmdCancel_Click(object sender, System.EventArgs e)
    {
        // cmdCancel.DialogResult is already Cancel, and nothing is stored.
        Close();
    }

    private void InitializeComponent()
    {
        lblSourceFont = new System.Windows.Forms.Label();
        cmdSourceFont = new System.Windows.Forms.Button();
        lblTargetFont = new System.Windows.Forms.Label();
        cmdTargetFont = new System.Windows.Forms.Button();
        cmdOK = new System.Windows.Forms.Button();
        cmdCancel = new System.Windows.Forms.Button();
        this.SuspendLayout();
        // 
        // lblSourceFont
        // 
        lblSourceFont.AutoEllipsis = true;
        lblSourceFont.Location = new System.Drawing.Point(12, 18);
        lblSourceFont.Name = "lblSourceFont";
        lblSourceFont.Size = new System.Drawing.Size(320, 24);
        lblSourceFont.TabIndex = 0;
        // 
        // cmdSourceFont
        // 
        cmdSourceFont.Location = new System.Drawing.Point(338, 12);
        cmdSourceFont.Name = "cmdSourceFont";
        cmdSourceFont.Size = new System.Drawing.Size(90, 32);
        cmdSourceFont.TabIndex = 1;
        cmdSourceFont.Text = "&Source...";
        cmdSourceFont.UseVisualStyleBackColor = true;
        cmdSourceFont.Click += new System.EventHandler(cmdSourceFont_Click);
        // 
        // lblTargetFont
        // 
        lblTargetFont.AutoEllipsis = true;
        lblTargetFont.Location = new System.Drawing.Point(12, 58);
        lblTargetFont.Name = "lblTargetFont";
        lblTargetFont.Size = new System.Drawing.Size(320, 24);
        lblTargetFont.TabIndex = 2;
        // 
        // cmdTargetFont
        // 
        cmdTargetFont.Location = new System.Drawing.Point(338, 52);
        cmdTargetFont.Name = "cmdTargetFont";
        cmdTargetFont.Size = new System.Drawing.Size(90, 32);
        cmdTargetFont.TabIndex = 3;
        cmdTargetFont.Text = "&Target...";
        cmdTargetFont.UseVisualStyleBackColor = true;
        cmdTargetFont.Click += new System.EventHandler(cmdTargetFont_Click);
        // 
        // cmdOK
        // 
        cmdOK.Location = new System.Drawing.Point(242, 100);
        cmdOK.Name = "cmdOK";
        cmdOK.Size = new System.Drawing.Size(90, 32);
        cmdOK.TabIndex = 4;
        cmdOK.Text = "OK";
        cmdOK.UseVisualStyleBackColor = true;
        cmdOK.Click += new System.EventHandler(cmdOK_Click);
        // 
        // cmdCancel
        // 
        cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        cmdCancel.Location = new System.Drawing.Point(338, 100);
        cmdCancel.Name = "cmdCancel";
        cmdCancel.Size = new System.Drawing.Size(90, 32);
        cmdCancel.TabIndex = 5;
        cmdCancel.Text = "Cancel";
        cmdCancel.UseVisualStyleBackColor = true;
        cmdCancel.Click += new System.EventHandler(cmdCancel_Click);
        // 
        // frmSnippetFonts
        // 
        AcceptButton = cmdOK;
        CancelButton = cmdCancel;
        ClientSize = new System.Drawing.Size(440, 144);
        Controls.Add(lblSourceFont);
        Controls.Add(cmdSourceFont);
        Controls.Add(lblTargetFont);
        Controls.Add(cmdTargetFont);
        Controls.Add(cmdOK);
        Controls.Add(cmdCancel);
        FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        MaximizeBox = false;
        MinimizeBox = false;
        Name = "frmSnippetFonts";
        ShowIcon = false;
        ShowInTaskbar = false;
        StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        this.ResumeLayout(false);
    }
}

/// <summary>
/// Snippet Syntax Coloring: the colour of each kind of item in converted snippets. Colours chosen
/// here are stored only on OK.
/// </summary>
internal class frmSnippetColors : GradientBackgroundForm
{
    private System.Windows.Forms.ListBox lstItems;
    private System.Windows.Forms.Button cmdColor;
    private System.Windows.Forms.Button cmdDefault;
    private System.Windows.Forms.Button cmdOK;
    private System.Windows.Forms.Button cmdCancel;

    /// <summary>
    /// A working copy of the stored colours, edited by the buttons and written back only on OK.
    /// </summary>
    private readonly Dictionary<SnippetColorItem, System.Drawing.Color> colors = new Dictionary<SnippetColorItem, System.Drawing.Color>();

    public frmSnippetColors() : base()
    {
        this.InitializeComponent();
        Text = "Snippet Syntax Coloring";

        foreach (SnippetColorItem item in System.Enum.GetValues(typeof(SnippetColorItem)))
        {
            // The list items are the enum values themselves, and the draw and click handlers cast
            // them back to look up this dictionary.
            colors.Add(item, TorbeLio.GetSnippetColor(item));
            lstItems.Items.Add(item);
        }
        // Every handler below reads SelectedItem, which this selection provides.
        lstItems.SelectedIndex = 0;
    }

    private void lstItems_DrawItem(object sender, DrawItemEventArgs e)
    {
        // Index is -1 when the list has no items, and then nothing is drawn.
        if (e.Index < 0)
            return;
        e.DrawBackground();
        SnippetColorItem item = (SnippetColorItem)lstItems.Items[e.Index];
        using (System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(colors[item]))
        {
            // The swatch is 30 px wide and inset by 2 px, so with ItemHeight 24 it is 20 px tall.
            // The text starts at 38, which leaves a 6 px gap after it.
            e.Graphics.FillRectangle(brush, e.Bounds.Left + 2, e.Bounds.Top + 2, 30, e.Bounds.Height - 4);
        }
        TextRenderer.DrawText(e.Graphics, item.ToString(), e.Font, new System.Drawing.Point(e.Bounds.Left + 38, e.Bounds.Top + 2), e.ForeColor);
        e.DrawFocusRectangle();
    }

    private void cmdColor_Click(object sender, System.EventArgs e)
    {
        SnippetColorItem item = (SnippetColorItem)lstItems.SelectedItem;
        using (ColorDialog colorDialog = new ColorDialog())
        {
            colorDialog.Color = colors[item];
            if (colorDialog.ShowDialog(this) == DialogResult.OK)
            {
                colors[item] = colorDialog.Color;
                // Changing the dictionary does not repaint owner-drawn items, so the list is
                // invalidated to show the new swatch.
                lstItems.Invalidate();
            }
        }
    }

    private void cmdDefault_Click(object sender, System.EventArgs e)
    {
        SnippetColorItem item = (SnippetColorItem)lstItems.SelectedItem;
        // Only the pending colour is reset, and it is stored on OK like any other.
        colors[item] = TorbeLio.GetDefaultSnippetColor(item);
        lstItems.Invalidate();
    }

    private void cmdOK_Click(object sender, System.EventArgs e)
    {
        // Every colour is written, changed or not.
        foreach (KeyValuePair<SnippetColorItem, System.Drawing.Color> color in colors)
            TorbeLio.SetSnippetColor(color.Key, color.Value);

        DialogResult = System.Windows.Forms.DialogResult.OK;
        Close();
    }

    private void cmdCancel_Click(object sender, System.EventArgs e)
    {
        Close();
    }

    private void InitializeComponent()
    {
        lstItems = new System.Windows.Forms.ListBox();
        cmdColor = new System.Windows.Forms.Button();
        cmdDefault = new System.Windows.Forms.Button();
        cmdOK = new System.Windows.Forms.Button();
        cmdCancel = new System.Windows.Forms.Button();
        this.SuspendLayout();
        // 
        // lstItems
        // 
        lstItems.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
        lstItems.IntegralHeight = false;
        lstItems.ItemHeight = 24;
        lstItems.Location = new System.Drawing.Point(12, 12);
        lstItems.Name = "lstItems";
        lstItems.Size = new System.Drawing.Size(320, 160);
        lstItems.TabIndex = 0;
        lstItems.DrawItem += new System.Windows.Forms.DrawItemEventHandler(lstItems_DrawItem);
        lstItems.DoubleClick += new System.EventHandler(cmdColor_Click);
        // 
        // cmdColor
        // 
        cmdColor.Location = new System.Drawing.Point(338, 12);
        cmdColor.Name = "cmdColor";
        cmdColor.Size = new System.Drawing.Size(90, 32);
        cmdColor.TabIndex = 1;
        cmdColor.Text = "&Color...";
        cmdColor.UseVisualStyleBackColor = true;
        cmdColor.Click += new System.EventHandler(cmdColor_Click);
        // 
        // cmdDefault
        // 
        cmdDefault.Location = new System.Drawing.Point(338, 50);
        cmdDefault.Name = "cmdDefault";
        cmdDefault.Size = new System.Drawing.Size(90, 32);
        cmdDefault.TabIndex = 2;
        cmdDefault.Text = "&Default";
        cmdDefault.UseVisualStyleBackColor = true;
        cmdDefault.Click += new System.EventHandler(cmdDefault_Click);
        // 
        // cmdOK
        // 
        cmdOK.Location = new System.Drawing.Point(242, 184);
        cmdOK.Name = "cmdOK";
        cmdOK.Size = new System.Drawing.Size(90, 32);
        cmdOK.TabIndex = 3;
        cmdOK.Text = "OK";
        cmdOK.UseVisualStyleBackColor = true;
        cmdOK.Click += new System.EventHandler(cmdOK_Click);
        // 
        // cmdCancel
        // 
        cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        cmdCancel.Location = new System.Drawing.Point(338, 184);
        cmdCancel.Name = "cmdCancel";
        cmdCancel.Size = new System.Drawing.Size(90, 32);
        cmdCancel.TabIndex = 4;
        cmdCancel.Text = "Cancel";
        cmdCancel.UseVisualStyleBackColor = true;
        cmdCancel.Click += new System.EventHandler(cmdCancel_Click);
        // 
        // frmSnippetColors
        // 
        AcceptButton = cmdOK;
        CancelButton = cmdCancel;
        ClientSize = new System.Drawing.Size(440, 228);
        Controls.Add(lstItems);
        Controls.Add(cmdColor);
        Controls.Add(cmdDefault);
        Controls.Add(cmdOK);
        Controls.Add(cmdCancel);
        FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        MaximizeBox = false;
        MinimizeBox = false;
        Name = "frmSnippetColors";
        ShowIcon = false;
        ShowInTaskbar = false;
        StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        this.ResumeLayout(false);
    }
}
