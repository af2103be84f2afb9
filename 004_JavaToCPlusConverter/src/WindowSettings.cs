using System.Windows.Forms;

/// <summary>
/// The main window's normal bounds and state, kept between sessions. The bounds saved are the
/// normal ones, so a window closed maximized reopens maximized and restores to its earlier size.
/// </summary>
internal static class WindowSettings
{
	private const string LeftKey = "Main Window Left";
	private const string TopKey = "Main Window Top";
	private const string WidthKey = "Main Window Width";
	private const string HeightKey = "Main Window Height";
	private const string StateKey = "Main Window State";

	public static void Save(Form form, FormWindowState windowState, int left, int top, int width, int height)
	{
		TorbeLio.SetInt(LeftKey, left);
		TorbeLio.SetInt(TopKey, top);
		TorbeLio.SetInt(WidthKey, width);
		TorbeLio.SetInt(HeightKey, height);
		TorbeLio.SetInt(StateKey, (int)windowState);
	}

	/// <summary>
	/// Leaves the designer placement when nothing has been saved yet.
	/// </summary>
	public static void Restore(Form form)
	{
		int width = TorbeLio.GetInt(WidthKey, 0);
		int height = TorbeLio.GetInt(HeightKey, 0);
		if (width > 0 && height > 0)
		{
			form.Bounds = new System.Drawing.Rectangle(TorbeLio.GetInt(LeftKey, form.Left), TorbeLio.GetInt(TopKey, form.Top), width, height);
		}
		if ((FormWindowState)TorbeLio.GetInt(StateKey, (int)FormWindowState.Normal) == FormWindowState.Maximized)
		{
			form.WindowState = FormWindowState.Maximized;
		}
	}
}
