using System.Windows.Forms;

/// <summary>
/// Shows the wait cursor between Add and Remove. Calls may nest; the cursor returns to normal at the
/// last Remove.
/// </summary>
internal static class WaitCursor
{
	private static int count;

	public static void Add()
	{
		count++;
		Cursor.Current = Cursors.WaitCursor;
	}

	public static void Remove()
	{
		count--;
		if (count <= 0)
		{
			count = 0;
			Cursor.Current = Cursors.Default;
		}
	}
}
