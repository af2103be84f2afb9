/*
 * Fills the labels with the product name, version, edition and company, showing the registration
 * name instead of "Free Edition" for a registered copy. Passing false turns the dialog into a
 * borderless, screen-centred window with the OK button hidden.
 */
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// The About box (aboutBox true, with OK) or, without border and button, the splash screen shown
/// while the main window starts.
/// </summary>
internal class frmAbout : GradientBackgroundForm
{
	private Label lblProduct;
	private Label lblVersion;
	private Label lblEdition;
	private Label lblCopyright;
	private Button cmdOK;

	public frmAbout(bool aboutBox)
	{
		InitializeComponent();

		Text = "About " + App.ProductName;
		lblProduct.Text = App.ProductName;
		lblVersion.Text = "Version " + App.Version;
		// The edition line holds either the free-edition text or the registered owner's name,
		// never both.
		if (App.IsFreeEdition)
		{
			lblEdition.Text = "Free Edition";
		}
		else
		{
			lblEdition.Text = "Registered to " + App.RegistrationName;
		}
		lblCopyright.Text = "Copyright © " + App.CompanyName;

		if (!aboutBox)
		{
			FormBorderStyle = FormBorderStyle.None;
			StartPosition = FormStartPosition.CenterScreen;
			cmdOK.Visible = false;
		}
	}

	private void InitializeComponent()
	{
		this.lblProduct = new Label();
		this.lblVersion = new Label();
		this.lblEdition = new Label();
		this.lblCopyright = new Label();
		this.cmdOK = new Button();
		this.SuspendLayout();
		this.lblProduct.SetBounds(20, 20, 340, 25);
		this.lblVersion.SetBounds(20, 55, 340, 20);
		this.lblEdition.SetBounds(20, 80, 340, 20);
		this.lblCopyright.SetBounds(20, 105, 340, 20);
		this.cmdOK.SetBounds(285, 140, 75, 23);
		this.cmdOK.Text = "OK";
		this.cmdOK.DialogResult = DialogResult.OK;
		this.AcceptButton = this.cmdOK;
		this.CancelButton = this.cmdOK;
		this.ClientSize = new Size(380, 180);
		this.Controls.AddRange(new Control[] {this.lblProduct, this.lblVersion, this.lblEdition, this.lblCopyright, this.cmdOK});
		this.FormBorderStyle = FormBorderStyle.FixedDialog;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.ShowInTaskbar = false;
		this.StartPosition = FormStartPosition.CenterParent;
		this.ResumeLayout(false);
	}
}
