/*
 * Shows a modal message with an OK button that closes itself when a timer fires, unless the user
 * closes it first.
 */
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// A message that closes by itself after a few seconds if OK is not clicked first.
/// </summary>
internal static class AutoClosingMessageBox
{
	private const int DisplayMilliseconds = 5000;

	public static void Show(Form owner, string message)
	{
		// Each using disposes the dialog, its controls and the timer after ShowDialog returns.
		using (Form box = new Form())
		using (Label label = new Label())
		using (Button ok = new Button())
		using (Timer timer = new Timer())
		{
			box.Text = App.ProductName;
			box.FormBorderStyle = FormBorderStyle.FixedDialog;
			box.StartPosition = FormStartPosition.CenterParent;
			box.MinimizeBox = false;
			box.MaximizeBox = false;
			box.ShowInTaskbar = false;
			box.ClientSize = new Size(360, 110);
			label.SetBounds(12, 12, 336, 50);
			label.Text = message;
			ok.SetBounds(273, 75, 75, 23);
			ok.Text = "OK";
			// Setting DialogResult lets a click close the modal dialog without a Click handler.
			ok.DialogResult = DialogResult.OK;
			box.Controls.Add(label);
			box.Controls.Add(ok);
			box.AcceptButton = ok;
			timer.Interval = DisplayMilliseconds;
			// The tick fires on the UI thread, so Close ends ShowDialog directly.
			timer.Tick += (sender, e) => box.Close();
			timer.Start();
			box.ShowDialog(owner);
		}
	}
}
