/*
 * Enums listing basic data types, comment kinds and naming conflicts; BasicType starts with None
 * at zero, so a default BasicType is None.
 */
using System;

internal enum BasicType
{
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

internal enum CommentKind
{
	Note,
	Warning,
	ToDo
}

internal enum NamingConflict
{
	None,
	MemberSameNameAsEnclosingType
}
