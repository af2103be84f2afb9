using System.Windows.Forms;

/// <summary>
/// A dialog's position and size, kept between sessions under the dialog's class name.
/// </summary>
internal static class FormGeometry
{
	public static void Save(Form form)
	{
		if (form.WindowState != FormWindowState.Normal)
		{
			return;
		}
		string name = form.GetType().Name;
		TorbeLio.SetInt(name + " Left", form.Left);
		TorbeLio.SetInt(name + " Top", form.Top);
		TorbeLio.SetInt(name + " Width", form.Width);
		TorbeLio.SetInt(name + " Height", form.Height);
	}

	/// <summary>
	/// Called before the dialog is shown. Leaves the designer placement when nothing was saved.
	/// </summary>
	public static void Restore(Form form)
	{
		string name = form.GetType().Name;
		int width = TorbeLio.GetInt(name + " Width", 0);
		int height = TorbeLio.GetInt(name + " Height", 0);
		if (width > 0 && height > 0)
		{
			form.StartPosition = FormStartPosition.Manual;
			form.Bounds = new System.Drawing.Rectangle(TorbeLio.GetInt(name + " Left", 0), TorbeLio.GetInt(name + " Top", 0), width, height);
		}
	}
}
