/// <summary>
/// Enums for collection kinds, naming-case styles and list or dictionary enumerable kinds.
/// </summary>
internal enum CollectionKind
{
	ListType,
	DictionaryType,
	ArrayType
}

internal enum NamingCase
{
	LowerCamelCase,
	UpperCamelCase,
	SnakeCase,
	AllCaps,
	None
}

internal enum EnumerableKind
{
	GenericList,
	DictionaryType,
	DictionaryKeyCollectionType,
	DictionaryValueCollectionType,
	OtherType
}
