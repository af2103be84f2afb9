using System;
using System.Collections.Generic;

internal static class CollectionCopier
{
	/// <summary>
	/// Returns a new stack holding the same items in the same order (the top stays on top). Each
	/// item is copied with copyItem, or taken as it is when copyItem is null.
	/// </summary>
	public static Stack<T> Copy<T>(Stack<T> source, Func<T, T> copyItem)
	{
		T[] items = source.ToArray(); // top first
		Stack<T> copy = new Stack<T>(items.Length);
		for (int i = items.Length - 1; i >= 0; i--)
			copy.Push(copyItem == null ? items[i] : copyItem(items[i]));
		return copy;
	}
}
