/*
 * Dialog showing the file-limit message; it refuses to close unless DialogResult is OK.
 */
using System.Windows.Forms;

partial class MaxFilesForm : Form
{
    public MaxFilesForm(string message)
    {
        InitializeComponent();
        FormClosing += (sender, e) => { if (DialogResult != DialogResult.OK) e.Cancel = true; };
        label1.Text = message;
    }
}
