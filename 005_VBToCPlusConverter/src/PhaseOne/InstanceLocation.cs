namespace PhaseOne
{
	/// <summary>
	/// This enum is used to determine what code blocks syntax nodes are contained within
	/// or are part of (if they are themselves a block node).
	///</summary>
	internal enum InstanceLocation
	{
		/// <summary>
		/// NoBlock is first, so an unset InstanceLocation is NoBlock.
		/// </summary>
		NoBlock,
		IfBlock,
		ElseIfBlock,
		ForBlock,
		WhileBlock,
		DoWhileBlock,
		SwitchBlock,
		OtherBlock
	}
}
