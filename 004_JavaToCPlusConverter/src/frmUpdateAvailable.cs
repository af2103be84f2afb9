using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Premium Edition: points to the download page for the newest version.
/// </summary>
internal class frmUpdateAvailable : GradientBackgroundForm
{
	private Label lblMessage;
	private Button cmdDownload;
	private Button cmdClose;

	public frmUpdateAvailable()
	{
		InitializeComponent();
		Text = "Install the Newest Version";
		lblMessage.Text = "Version " + App.Version + " of " + App.ProductName + " is installed. The newest version can be downloaded from our web site.";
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
		this.cmdDownload.Text = "&Download";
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
