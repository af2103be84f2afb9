/// <summary>
/// Six enums name kinds of member, of type, of declaration scope and of C++ standard string, and
/// the block statements of Visual Basic and of C++.
/// </summary>
internal enum MemberCategory
{
	None,
	Fields,
	Methods,
	Properties
}

internal enum StringType
{
	StdString,
	StdWString,
	StdU16String,
	StdU32String
}

internal enum DeclarationScope
{
	Local,
	ClassLevel,
	Global
}

internal enum TypeKind
{
	ClassType,
	DotNetStructType,
	InterfaceType,
	EnumType,
	ModuleType,
	None
}

internal enum VBBlockType
{
	None,
	DoBlock,
	ForBlock,
	IfBlock,
	SelectBlock,
	TryBlock,
	WhileBlock,
	UsingBlock
}

internal enum CPlusBlockType
{
	NoBlock,
	IfBlock,
	ElseIfBlock,
	ForBlock,
	WhileBlock,
	DoWhileBlock,
	SwitchBlock,
	OtherBlock
}
