using System.Drawing;
using System.Windows.Forms;

partial class MaxFilesForm
{
    private Label label1;
    private Button cmdOK;

    private void InitializeComponent()
    {
        this.label1 = new Label();
        this.cmdOK = new Button();
        this.SuspendLayout();
        this.label1.SetBounds(12, 12, 376, 60);
        this.cmdOK.SetBounds(313, 85, 75, 23);
        this.cmdOK.Text = "OK";
        this.cmdOK.DialogResult = DialogResult.OK;
        this.AcceptButton = this.cmdOK;
        this.ClientSize = new Size(400, 120);
        this.Controls.AddRange(new Control[] {this.label1, this.cmdOK});
        this.FormBorderStyle = FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.ShowInTaskbar = false;
        this.StartPosition = FormStartPosition.CenterParent;
        this.Text = App.ProductName;
        this.ResumeLayout(false);
    }
}
