/// <summary>
/// Selects read-only instance fields, all instance fields, or none.
/// </summary>
internal enum InstanceFieldSelection
{
	ReadOnlyInstanceFields,
	AllInstanceFields,
	None
}
