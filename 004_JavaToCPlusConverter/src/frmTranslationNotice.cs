/*
 * A fixed dialog with one message naming the product, saying that its interface and help are
 * English only and that comments pass through unchanged; OK or Enter closes it.
 */
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Tells users whose system language is not English that the program is in English. Shown once.
/// </summary>
internal class frmTranslationNotice : GradientBackgroundForm
{
	private Label lblNotice;
	private Button cmdOK;

	public frmTranslationNotice(bool firstRun)
	{
		InitializeComponent();
		Text = App.ProductName;
		lblNotice.Text = "The user interface, the messages and the help of " + App.ProductName + " are in English only. Comments in your code are converted as they are, without translation.";
	}

	private void InitializeComponent()
	{
		this.lblNotice = new Label();
		this.cmdOK = new Button();
		this.SuspendLayout();
		this.lblNotice.SetBounds(12, 12, 376, 60);
		this.cmdOK.SetBounds(313, 85, 75, 23);
		this.cmdOK.Text = "OK";
		this.cmdOK.DialogResult = DialogResult.OK;
		this.AcceptButton = this.cmdOK;
		this.ClientSize = new Size(400, 120);
		this.Controls.AddRange(new Control[] {this.lblNotice, this.cmdOK});
		this.FormBorderStyle = FormBorderStyle.FixedDialog;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.ShowInTaskbar = false;
		this.StartPosition = FormStartPosition.CenterParent;
		this.ResumeLayout(false);
	}
}
