/*
 * Tracks a boolean across nested blocks. Apply locks the value at the current depth when it is
 * true, and otherwise resets it to true. While locked, the Value setter and EnterBlock change
 * nothing until ExitBlock leaves the locked depth. A stack records, for each block entered while
 * unlocked, whether leaving that block restores true.
 */
using System.Collections.Generic;

internal sealed class BlockBooleanTracker
{
	private int depth = 0;
	private bool value;
	private int lockedDepth;
	private Stack<bool> overridableDepths = new Stack<bool>();

	public BlockBooleanTracker()
	{
		value = true; // default value
		lockedDepth = -1;
	}

	public BlockBooleanTracker Copy
	{
		get
		{
			// MemberwiseClone shares the stack reference with this instance, so the clone is given
			// the stack returned by CollectionCopier instead.
			BlockBooleanTracker clone = (BlockBooleanTracker)this.MemberwiseClone();
			clone.overridableDepths = CollectionCopier.Copy<bool>(overridableDepths, null);
			return clone;
		}
	}

	public bool Value
	{
		get
		{
			return value;
		}
		set
		{
			if (lockedDepth == -1)
				this.value = value;
		}
	}

	public void Apply(bool overriddenByNext)
	{
		if (lockedDepth == -1)
		{
			if (value)
				lockedDepth = depth;
			else
				value = true;

			if (overriddenByNext && overridableDepths.Count > 0 && overridableDepths.Peek())
			{
				overridableDepths.Pop();
				overridableDepths.Push(false);
			}
		}
	}

	public void EnterBlock(bool overridable)
	{
		depth++;
		if (lockedDepth == -1)
		{
			value = true;
			overridableDepths.Push(overridable);
		}
	}

	public void ExitBlock()
	{
		if (lockedDepth == depth)
			lockedDepth = -1; // disable the runtime depth

		if (lockedDepth == -1 && overridableDepths.Count > 0 && overridableDepths.Pop())
			value = true;

		if (depth > 0)
			depth--;
	}
}
