using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Free Edition: points to the web site, which tells what is new in the newest version.
/// </summary>
internal class frmWhatsNew : GradientBackgroundForm
{
	private Label lblMessage;
	private Button cmdWebSite;
	private Button cmdClose;

	public frmWhatsNew()
	{
		InitializeComponent();
		Text = "What's New";
		lblMessage.Text = "This is the Free Edition of " + App.ProductName + ", version " + App.Version + ". What is new in the newest version is on our web site.";
	}

	private void cmdWebSite_Click(object sender, System.EventArgs e)
	{
		ElvaLin.ProductWebSite.OpenWebPage(ElvaLin.ProductWebSite.WebSitePageForDownloads);
		Close();
	}

	private void InitializeComponent()
	{
		this.lblMessage = new Label();
		this.cmdWebSite = new Button();
		this.cmdClose = new Button();
		this.SuspendLayout();
		this.lblMessage.SetBounds(12, 12, 376, 60);
		this.cmdWebSite.SetBounds(232, 85, 75, 23);
		this.cmdWebSite.Text = "&Web Site";
		this.cmdWebSite.Click += new System.EventHandler(this.cmdWebSite_Click);
		this.cmdClose.SetBounds(313, 85, 75, 23);
		this.cmdClose.Text = "Close";
		this.cmdClose.DialogResult = DialogResult.Cancel;
		this.AcceptButton = this.cmdWebSite;
		this.CancelButton = this.cmdClose;
		this.ClientSize = new Size(400, 120);
		this.Controls.AddRange(new Control[] {this.lblMessage, this.cmdWebSite, this.cmdClose});
		this.FormBorderStyle = FormBorderStyle.FixedDialog;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.ShowInTaskbar = false;
		this.StartPosition = FormStartPosition.CenterParent;
		this.ResumeLayout(false);
	}
}
