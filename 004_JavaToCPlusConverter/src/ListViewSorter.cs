using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;

/// <summary>
/// Orders a ListView's rows by one column: as numbers or dates in the columns named for them, else
/// as text without regard to case.
/// </summary>
internal class ListViewSorter : IComparer
{
	private readonly ListView listView;
	private readonly List<int> numberColumns;
	private readonly List<int> dateColumns;
	private int sortColumn;

	public ListViewSorter(ListView listView, List<int> numberColumns, List<int> dateColumns)
	{
		this.listView = listView;
		this.numberColumns = numberColumns ?? new List<int>();
		this.dateColumns = dateColumns ?? new List<int>();
	}

	/// <summary>
	/// True when the rows are in descending order.
	/// </summary>
	public bool SortOrder { get; private set; }

	/// <summary>
	/// Sorts by the column. A click on the column already sorted by (toggle) reverses the order; a
	/// click on another column sorts it ascending.
	/// </summary>
	public void Sort(int column, bool descending, bool toggle)
	{
		if (toggle)
		{
			SortOrder = column == sortColumn && !SortOrder;
		}
		else
		{
			SortOrder = descending;
		}
		sortColumn = column;
		listView.Sort();
	}

	public int Compare(object x, object y)
	{
		string first = ColumnText((ListViewItem)x);
		string second = ColumnText((ListViewItem)y);
		int result;
		double firstNumber, secondNumber;
		DateTime firstDate, secondDate;
		if (numberColumns.Contains(sortColumn) && double.TryParse(first, out firstNumber) && double.TryParse(second, out secondNumber))
		{
			result = firstNumber.CompareTo(secondNumber);
		}
		else if (dateColumns.Contains(sortColumn) && DateTime.TryParse(first, out firstDate) && DateTime.TryParse(second, out secondDate))
		{
			result = firstDate.CompareTo(secondDate);
		}
		else
		{
			result = string.Compare(first, second, true, CultureInfo.CurrentCulture);
		}
		return SortOrder ? -result : result;
	}

	private string ColumnText(ListViewItem item)
	{
		if (sortColumn < item.SubItems.Count)
		{
			return item.SubItems[sortColumn].Text;
		}
		return "";
	}
}
