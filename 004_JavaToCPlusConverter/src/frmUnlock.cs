/*
 * Trims the entered name and code before checking them, so stray spaces do not make a valid code
 * fail. A rejected code keeps the dialog open, shows a red message and returns focus to the code
 * box; Cancel or Escape closes without saving.
 */
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Takes the registration name and code for the Premium Edition. OK closes the dialog only when the
/// licence check accepts the code; the code is then stored.
/// </summary>
internal class frmUnlock : GradientBackgroundForm
{
	private Label lblName;
	private TextBox txtName;
	private Label lblCode;
	private TextBox txtCode;
	private Label lblMessage;
	private Button cmdOK;
	private Button cmdCancel;

	public frmUnlock()
	{
		InitializeComponent();
		Text = "Unlock the Premium Edition of " + App.ProductName;
	}

	private void cmdOK_Click(object sender, System.EventArgs e)
	{
		string name = txtName.Text.Trim();
		string code = txtCode.Text.Trim();
		if (App.IsValidRegCode(code, name))
		{
			App.SaveRegistrationData(code, name);
			DialogResult = DialogResult.OK;
		}
		else
		{
			lblMessage.Text = "The registration code is not valid.";
			txtCode.Focus();
		}
	}

	private void InitializeComponent()
	{
		this.lblName = new Label();
		this.txtName = new TextBox();
		this.lblCode = new Label();
		this.txtCode = new TextBox();
		this.lblMessage = new Label();
		this.cmdOK = new Button();
		this.cmdCancel = new Button();
		this.SuspendLayout();
		this.lblName.SetBounds(12, 15, 110, 20);
		this.lblName.Text = "&Name:";
		this.txtName.SetBounds(125, 12, 263, 20);
		this.lblCode.SetBounds(12, 45, 110, 20);
		this.lblCode.Text = "&Registration code:";
		this.txtCode.SetBounds(125, 42, 263, 20);
		this.lblMessage.SetBounds(12, 75, 376, 20);
		this.lblMessage.ForeColor = Color.DarkRed;
		this.cmdOK.SetBounds(232, 105, 75, 23);
		this.cmdOK.Text = "OK";
		this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
		this.cmdCancel.SetBounds(313, 105, 75, 23);
		this.cmdCancel.Text = "Cancel";
		this.cmdCancel.DialogResult = DialogResult.Cancel;
		this.AcceptButton = this.cmdOK;
		this.CancelButton = this.cmdCancel;
		this.ClientSize = new Size(400, 140);
		this.Controls.AddRange(new Control[] {this.lblName, this.txtName, this.lblCode, this.txtCode, this.lblMessage, this.cmdOK, this.cmdCancel});
		this.FormBorderStyle = FormBorderStyle.FixedDialog;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.ShowInTaskbar = false;
		this.StartPosition = FormStartPosition.CenterParent;
		this.ResumeLayout(false);
	}
}
