/// <summary>
/// Enumerations with no explicit values, so each member is numbered by its position from 0, and
/// inserting or reordering members changes the numbers of the members after it.
/// </summary>
internal enum ScopeRelation
{
	SameScope,
	SecondIsOutsideOfFirst,
	SecondIsNestedWithinFirst
}

internal enum CodeOrigin
{
	UserCode,
	CustomAssemblyCode,
	SystemAssemblyCode
}

public enum CodeLanguage
{
	VBCode,
	CPlusCode,
	JavaCode,
	CSharpCode,
	PythonCode,
	FooCode
}

public enum Sample
{
	Arrays,
	AssignmentVsEquality,
	Collections,
	ConditionalCompilation,
	EventsAndDelegates,
	ForLoops,
	GarbageInput,
	GenericClasses,
	GenericMethods,
	IfElse,
	Inheritance,
	Interfaces,
	LegacyFunctionReturnStyle,
	LineContinuations,
	Modules,
	NamedArguments,
	OperatorOverloading,
	OptionalParameters,
	Properties,
	SelectCase,
	StringFunctions,
	StringLiterals,
	TryCatchFinally,
	TypeCasting,
	UnmanagedDLLAccess,
	WhileLoops,
	/// <summary>
	/// As the last member, EOF has the value 26, the number of samples before it, so it can bound a
	/// loop over them.
	/// </summary>
	EOF
}

public enum SnippetColorItem
{
	KeywordItems,
	TypeItems,
	CommentItems,
	PreprocessorTermItems,
	StringLiteralItems,
	IncludeFilesOrModuleNames
}

internal enum CollectionTypeKind
{
	GenericList,
	DictionaryType,
	DictionaryKeyCollectionType,
	DictionaryValueCollectionType,
	OtherType
}

public enum CPlusStringType
{
	StdString,
	StdWString,
	StdU8String,
	StdU16String,
	StdU32String
}

public enum InstanceFieldOption
{
	ReadOnlyInstanceFields,
	AllInstanceFields,
	/// <summary>
	/// Here None is last (2), so a default InstanceFieldOption is ReadOnlyInstanceFields, not None;
	/// the same holds for NamingCase, IndexedObjectKind and BracketType.
	/// </summary>
	None
}

public enum DotNetFrameworkOrCore
{
	DotNetFramework,
	DotNetCore
}

internal enum SourceLocation
{
	SampleLocation,
	TestLocation,
	FileLocation
}

public enum NamingCase
{
	LowerCamelCase,
	UpperCamelCase,
	SnakeCase,
	AllCaps,
	None
}

internal enum IndexedObjectKind
{
	ArrayObjectType,
	GenericTypeWithIndexer,
	NonGenericTypeWithIndexer,
	None
}

internal enum CodeSide
{
	OriginalCode,
	ConvertedCode
}

internal enum BracketType
{
	Round,
	Square,
	Curly,
	Angle,
	None
}

internal enum CollectionKind
{
	ListType,
	DictionaryType,
	ArrayType
}

internal enum MemberCategory
{
	None,
	Fields,
	Methods,
	Properties
}

public enum PrimitiveType
{
	/// <summary>
	/// None is 0, so a default PrimitiveType value means no primitive type, as with MemberCategory
	/// and NameConflict.
	/// </summary>
	None,
	Int,
	Long,
	Short,
	Byte,
	SByte,
	Double,
	Float,
	Decimal,
	Char,
	String,
	Boolean,
	UnsignedInt,
	UnsignedLong,
	UnsignedShort,
	IntPtr,
	UIntPtr,
	Date,
	Object
}

internal enum NameConflict
{
	None,
	MemberSameNameAsEnclosingType
}

public enum ConditionalRegionHandling
{
	CommentRegion,
	RemoveRegion,
	ConvertToVisualCPlusFormat,
	ConvertToIfNDefBlock
}
