/// <summary>
/// Classifies identifiers as private or non-private field, method, local, or none.
/// </summary>
internal enum IdentifierKind
{
	PrivateField,
	NonPrivateField,
	Method,
	Local,
	None
}
