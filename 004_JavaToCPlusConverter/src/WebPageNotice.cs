/*
 * A fixed dialog whose title, message and first button's caption the subclass passes in. That
 * button, also triggered by Enter, opens the download page and closes the dialog; the other
 * button, or Escape, just closes it.
 */
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// A notice with a button that opens the web site's download page: the newest version (frmUpdateAvailable)
/// or what is new in it (frmWhatsNew).
/// </summary>
internal class WebPageNotice : GradientBackgroundForm
{
	private Label lblMessage;
	private Button cmdDownload;
	private Button cmdClose;

	protected WebPageNotice(string title, string message, string buttonText)
	{
		InitializeComponent();
		Text = title;
		lblMessage.Text = message;
		cmdDownload.Text = buttonText;
	}

	private void cmdDownload_Click(object sender, System.EventArgs e)
	{
		ElvaLin.ProductWebSite.OpenWebPage(ElvaLin.ProductWebSite.WebSitePageForDownloads);
		Close();
	}

	private void InitializeComponent()
	{
		this.lblMessage = new Label();
		this.cmdDownload = new Button();
		this.cmdClose = new Button();
		this.SuspendLayout();
		this.lblMessage.SetBounds(12, 12, 376, 60);
		this.cmdDownload.SetBounds(232, 85, 75, 23);
		this.cmdDownload.Click += new System.EventHandler(this.cmdDownload_Click);
		this.cmdClose.SetBounds(313, 85, 75, 23);
		this.cmdClose.Text = "Close";
		this.cmdClose.DialogResult = DialogResult.Cancel;
		this.AcceptButton = this.cmdDownload;
		this.CancelButton = this.cmdClose;
		this.ClientSize = new Size(400, 120);
		this.Controls.AddRange(new Control[] {this.lblMessage, this.cmdDownload, this.cmdClose});
		this.FormBorderStyle = FormBorderStyle.FixedDialog;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.ShowInTaskbar = false;
		this.StartPosition = FormStartPosition.CenterParent;
		this.ResumeLayout(false);
	}
}
