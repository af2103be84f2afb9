using System.Windows.Forms;

/// <summary>
/// Stretches or shrinks a ListView's columns to fill its width, keeping their shares of it.
/// </summary>
internal class ListViewColumnResizer
{
	private readonly ListView listView;

	public ListViewColumnResizer(ListView listView, Form form)
	{
		this.listView = listView;
	}

	/// <summary>
	/// For example, columns of 100 and 300 in a list 800 wide become 200 and 600.
	/// </summary>
	public void Resize()
	{
		int total = 0;
		foreach (ColumnHeader column in listView.Columns)
		{
			total += column.Width;
		}
		int available = listView.ClientSize.Width;
		if (total <= 0 || available <= 0)
		{
			return;
		}
		int used = 0;
		for (int index = 0; index < listView.Columns.Count; index++)
		{
			ColumnHeader column = listView.Columns[index];
			if (index == listView.Columns.Count - 1)
			{
				// The last column takes what rounding left over.
				column.Width = available - used;
			}
			else
			{
				column.Width = column.Width * available / total;
				used += column.Width;
			}
		}
	}
}
