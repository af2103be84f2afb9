namespace PhaseOne
{
	/// <summary>
	/// The kind of type a symbol represents.
	/// </summary>
	public enum SymbolType
	{
		ClassType,
		DotNetStructType,
		InterfaceType,
		EnumType,
		Module,
		/// <summary>
		/// None is last, so default(SymbolType) is ClassType, not None.
		/// </summary>
		None
	}

	/// <summary>
	/// Where is the data defined that uses this type?
	/// </summary>
	internal enum UsedByType
	{
		Field,
		Method,
		Local,
		/// <summary>
		/// None is last here too, so an unset UsedByType reads as Field.
		/// </summary>
		None
	}
}
