using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Find and Find Again in one code box. The text searched for is shared by all boxes, so Find Again
/// in the other box looks for the same text.
/// </summary>
internal class CodeFinder
{
	private static string searchText = "";
	private readonly RichTextBox box;
	private readonly Form owner;

	public CodeFinder(RichTextBox box, Form owner)
	{
		this.box = box;
		this.owner = owner;
	}

	public static bool HasSearchText
	{
		get
		{
			return searchText.Length > 0;
		}
	}

	/// <summary>
	/// Asks for the text, proposing the selected text or else the last one, then finds it.
	/// </summary>
	public void Find(CodeSide side)
	{
		string title = side == CodeSide.OriginalCode ? "Find in Original Code" : "Find in Converted Code";
		using (FindDialog dialog = new FindDialog(title, box.SelectionLength > 0 ? box.SelectedText : searchText))
		{
			if (dialog.ShowDialog(owner) == DialogResult.OK && dialog.SearchText.Length > 0)
			{
				searchText = dialog.SearchText;
				FindAgain();
			}
		}
	}

	/// <summary>
	/// Selects the next match after the current selection, without regard to case, going round to
	/// the top when the end is reached.
	/// </summary>
	public void FindAgain()
	{
		int start = box.SelectionStart + box.SelectionLength;
		int index = -1;
		if (start < box.TextLength)
		{
			index = box.Find(searchText, start, RichTextBoxFinds.None);
		}
		if (index == -1)
		{
			index = box.Find(searchText, 0, RichTextBoxFinds.None);
		}
		if (index == -1)
		{
			UI.ShowInformation("The text \"" + searchText + "\" was not found.");
			return;
		}
		// Find selects the match itself, except under Mono.
		box.Select(index, searchText.Length);
		box.ScrollToCaret();
		box.Focus();
	}

	private class FindDialog : GradientBackgroundForm
	{
		private readonly TextBox txtSearch = new TextBox();

		public FindDialog(string title, string text)
		{
			Label label = new Label();
			Button cmdOK = new Button();
			Button cmdCancel = new Button();
			Text = title;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			MinimizeBox = false;
			MaximizeBox = false;
			ShowInTaskbar = false;
			ClientSize = new Size(360, 80);
			label.SetBounds(12, 15, 70, 20);
			label.Text = "Find what:";
			txtSearch.SetBounds(85, 12, 263, 20);
			txtSearch.Text = text;
			cmdOK.SetBounds(192, 45, 75, 23);
			cmdOK.Text = "Find";
			cmdOK.DialogResult = DialogResult.OK;
			cmdCancel.SetBounds(273, 45, 75, 23);
			cmdCancel.Text = "Cancel";
			cmdCancel.DialogResult = DialogResult.Cancel;
			Controls.AddRange(new Control[] {label, txtSearch, cmdOK, cmdCancel});
			AcceptButton = cmdOK;
			CancelButton = cmdCancel;
		}

		public string SearchText
		{
			get
			{
				return txtSearch.Text;
			}
		}
	}
}
