/// <summary>
/// Enums for indexed object types, scope relations and operator precedence tiers.
/// </summary>
internal enum IndexedObjectType
{
	ArrayObjectType,
	GenericTypeWithIndexer,
	NonGenericTypeWithIndexer,
	None
}

internal enum ScopeRelation
{
	SameScope,
	SecondIsOutsideOfFirst,
	SecondIsNestedWithinFirst
}

/// <summary>
/// Values rise in declared order, UnaryOps 0 through None 10.
/// </summary>
internal enum OperatorPrecedence
{
	UnaryOps,
	MultiplicativeOrHigher,
	VBIntegerDivisionOrHigher,
	VBModulusOrHigher,
	AdditiveOrHigher,
	BitShiftsOrHigher,
	RelationalOrHigher,
	EqualityOrHigher,
	BitwiseOrHigher,
	LogicalOrHigher,
	None
}
