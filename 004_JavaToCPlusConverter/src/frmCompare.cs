/*
 * Lists the given source and output paths in two drop-down lists and shows each chosen file
 * read-only in one half of a split view. Choosing a source selects the first output whose name
 * without extension matches, ignoring case, and that selection loads the output through its own
 * handler. A path that no longer exists shows as empty text.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

/// <summary>
/// Shows an original source file beside its converted output. Picking a source file also picks the
/// first output file of the same name (e.g. "Shape.java" picks "Shape.h"); any output file can be
/// picked on the right.
/// </summary>
internal class frmCompare : GradientBackgroundForm
{
	private readonly List<string> targetFiles;
	private SplitContainer splitContainer;
	private ComboBox cboSourceFile;
	private RichTextBox txtSource;
	private ComboBox cboTargetFile;
	private RichTextBox txtTarget;
	private Button cmdClose;

	public frmCompare(List<string> sourceFiles, List<string> targetFiles)
	{
		this.targetFiles = targetFiles;
		InitializeComponent();
		Text = "Compare Converted Code to Original Code";
		cboSourceFile.Items.AddRange(sourceFiles.ToArray());
		cboTargetFile.Items.AddRange(targetFiles.ToArray());
		if (cboSourceFile.Items.Count > 0)
		{
			// Setting the index raises SelectedIndexChanged, so the first source and its matching
			// output are already shown when the form opens.
			cboSourceFile.SelectedIndex = 0;
		}
	}

	private void cboSourceFile_SelectedIndexChanged(object sender, System.EventArgs e)
	{
		string sourceFile = cboSourceFile.SelectedItem.ToString();
		txtSource.Text = ReadFile(sourceFile);
		string name = Path.GetFileNameWithoutExtension(sourceFile);
		int index = targetFiles.FindIndex(file => string.Equals(Path.GetFileNameWithoutExtension(file), name, System.StringComparison.OrdinalIgnoreCase));
		if (index > -1)
		{
			cboTargetFile.SelectedIndex = index;
		}
		else
		{
			// The target handler ignores index -1 and loads nothing, so the old output text has to
			// be cleared here.
			cboTargetFile.SelectedIndex = -1;
			txtTarget.Clear();
		}
	}

	private void cboTargetFile_SelectedIndexChanged(object sender, System.EventArgs e)
	{
		if (cboTargetFile.SelectedIndex > -1)
		{
			txtTarget.Text = ReadFile(cboTargetFile.SelectedItem.ToString());
		}
	}

	private static string ReadFile(string path)
	{
		string text = "";
		if (File.Exists(path))
		{
			FileUtility.ReadFile(path, out text);
		}
		return text;
	}

	private void InitializeComponent()
	{
		this.splitContainer = new SplitContainer();
		this.cboSourceFile = new ComboBox();
		this.txtSource = new RichTextBox();
		this.cboTargetFile = new ComboBox();
		this.txtTarget = new RichTextBox();
		this.cmdClose = new Button();
		this.splitContainer.Panel1.SuspendLayout();
		this.splitContainer.Panel2.SuspendLayout();
		this.splitContainer.SuspendLayout();
		this.SuspendLayout();
		this.splitContainer.SetBounds(12, 12, 876, 500);
		this.splitContainer.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
		this.splitContainer.SplitterDistance = 436;
		this.splitContainer.Panel1.Controls.Add(this.txtSource);
		this.splitContainer.Panel1.Controls.Add(this.cboSourceFile);
		this.splitContainer.Panel2.Controls.Add(this.txtTarget);
		this.splitContainer.Panel2.Controls.Add(this.cboTargetFile);
		this.cboSourceFile.Dock = DockStyle.Top;
		this.cboSourceFile.DropDownStyle = ComboBoxStyle.DropDownList;
		this.cboSourceFile.SelectedIndexChanged += new System.EventHandler(this.cboSourceFile_SelectedIndexChanged);
		this.txtSource.Dock = DockStyle.Fill;
		this.txtSource.ReadOnly = true;
		this.txtSource.WordWrap = false;
		this.cboTargetFile.Dock = DockStyle.Top;
		this.cboTargetFile.DropDownStyle = ComboBoxStyle.DropDownList;
		this.cboTargetFile.SelectedIndexChanged += new System.EventHandler(this.cboTargetFile_SelectedIndexChanged);
		this.txtTarget.Dock = DockStyle.Fill;
		this.txtTarget.ReadOnly = true;
		this.txtTarget.WordWrap = false;
		this.cmdClose.SetBounds(813, 525, 75, 23);
		this.cmdClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		this.cmdClose.Text = "Close";
		this.cmdClose.DialogResult = DialogResult.Cancel;
		this.CancelButton = this.cmdClose;
		this.ClientSize = new Size(900, 560);
		this.Controls.Add(this.splitContainer);
		this.Controls.Add(this.cmdClose);
		this.MinimizeBox = false;
		this.ShowInTaskbar = false;
		this.StartPosition = FormStartPosition.CenterParent;
		this.splitContainer.Panel1.ResumeLayout(false);
		this.splitContainer.Panel2.ResumeLayout(false);
		this.splitContainer.ResumeLayout(false);
		this.ResumeLayout(false);
	}
}
