/*
 * Shows the agreement text, read-only, in a resizable window that OK, Enter or Escape closes.
 */
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Shows the license agreement (Help menu).
/// </summary>
internal class frmLicenseAgreement : GradientBackgroundForm
{
	private TextBox txtAgreement;
	private Button cmdOK;

	public frmLicenseAgreement(bool readOnly)
	{
		InitializeComponent();
		Text = App.ProductName + " License Agreement";
		txtAgreement.Text = AgreementText;
	}

	/// <summary>
	/// The agreement's wording is not part of this build's sources, so only its title is shown.
	/// </summary>
	public static string AgreementText
	{
		get
		{
			// frmLicenseAcceptance reads this property too, so both dialogs show identical text.
			return App.ProductName + " License Agreement\r\n\r\nThe text of the license agreement is not included in this build.";
		}
	}

	private void InitializeComponent()
	{
		this.txtAgreement = new TextBox();
		this.cmdOK = new Button();
		this.SuspendLayout();
		this.txtAgreement.Multiline = true;
		this.txtAgreement.ReadOnly = true;
		this.txtAgreement.ScrollBars = ScrollBars.Vertical;
		this.txtAgreement.SetBounds(12, 12, 476, 300);
		this.txtAgreement.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
		this.cmdOK.SetBounds(413, 325, 75, 23);
		this.cmdOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		this.cmdOK.Text = "OK";
		this.cmdOK.DialogResult = DialogResult.OK;
		this.AcceptButton = this.cmdOK;
		this.CancelButton = this.cmdOK;
		this.ClientSize = new Size(500, 360);
		this.Controls.AddRange(new Control[] {this.txtAgreement, this.cmdOK});
		this.MinimizeBox = false;
		this.ShowInTaskbar = false;
		this.StartPosition = FormStartPosition.CenterParent;
		this.ResumeLayout(false);
	}
}
