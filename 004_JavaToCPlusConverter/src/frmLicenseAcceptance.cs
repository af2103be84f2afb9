/*
 * Shows the agreement in a read-only box under an introduction worded for start-up or for
 * installing the newest version. Accept sets the acceptance option and closes with OK; Decline or
 * Escape closes with Cancel and leaves the option as it was.
 */
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Asks the user to accept the license agreement, at start-up or before installing the newest
/// version. Accepting is recorded in the options.
/// </summary>
internal class frmLicenseAcceptance : GradientBackgroundForm
{
	private Label lblIntroduction;
	private TextBox txtAgreement;
	private Button cmdAccept;
	private Button cmdDecline;

	public frmLicenseAcceptance(bool atStartup)
	{
		InitializeComponent();
		Text = App.ProductName + " License Agreement";
		if (atStartup)
		{
			lblIntroduction.Text = "Please read and accept the license agreement of " + App.ProductName + ".";
		}
		else
		{
			lblIntroduction.Text = "Please read and accept the license agreement before installing the newest version of " + App.ProductName + ".";
		}
		txtAgreement.Text = frmLicenseAgreement.AgreementText;
	}

	private void cmdAccept_Click(object sender, System.EventArgs e)
	{
		Options.Current.LicenseAgreementAccepted = true;
		// Setting DialogResult closes a modal dialog, so the option is set before the form returns
		// OK.
		DialogResult = DialogResult.OK;
	}

	private void InitializeComponent()
	{
		this.lblIntroduction = new Label();
		this.txtAgreement = new TextBox();
		this.cmdAccept = new Button();
		this.cmdDecline = new Button();
		this.SuspendLayout();
		this.lblIntroduction.SetBounds(12, 12, 476, 35);
		this.txtAgreement.Multiline = true;
		this.txtAgreement.ReadOnly = true;
		this.txtAgreement.ScrollBars = ScrollBars.Vertical;
		this.txtAgreement.SetBounds(12, 50, 476, 262);
		this.cmdAccept.SetBounds(332, 325, 75, 23);
		this.cmdAccept.Text = "&Accept";
		this.cmdAccept.Click += new System.EventHandler(this.cmdAccept_Click);
		this.cmdDecline.SetBounds(413, 325, 75, 23);
		this.cmdDecline.Text = "&Decline";
		this.cmdDecline.DialogResult = DialogResult.Cancel;
		this.CancelButton = this.cmdDecline;
		this.ClientSize = new Size(500, 360);
		this.Controls.AddRange(new Control[] {this.lblIntroduction, this.txtAgreement, this.cmdAccept, this.cmdDecline});
		this.FormBorderStyle = FormBorderStyle.FixedDialog;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.ShowInTaskbar = false;
		this.StartPosition = FormStartPosition.CenterParent;
		this.ResumeLayout(false);
	}
}
