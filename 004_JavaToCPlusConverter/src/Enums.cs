/// <summary>
/// Declares the shared enumerations that classify source locations, scopes, brackets, types,
/// identifiers, conversion notes, precedence levels and other categories the converter works with.
/// None of the members set explicit values, so each enum counts up from zero in declaration order,
/// and its first member is what default(T) and an unassigned field hold. Where a None member
/// exists, it comes first in some enums (MemberCategory, PrimitiveType, FunctionalInterfaceType,
/// NameConflict) but last in others (BracketType, TypeKind, IdentifierKind, NamingCase). Code
/// testing for None must therefore compare against the member itself rather than against zero.
/// </summary>
internal enum SourceLocation
{
	SampleLocation,
	FileLocation
}

internal enum Scope
{
	Local,
	ClassLevel,
	Global
}

internal enum SnippetColorItem
{
	KeywordItems,
	TypeItems,
	CommentItems,
	PreprocessorTermItems,
	StringLiteralItems,
	IncludeFilesOrModuleNames
}

/// <summary>
/// HeaderState is 0, so a ParseState left unassigned starts in HeaderState.
/// </summary>
internal enum ParseState
{
	HeaderState,
	WaitingForClosingBrace
}

/// <summary>
/// None is 4 here, so default(BracketType) is Round, not None; a value meant to start as None must
/// be set explicitly.
/// </summary>
internal enum BracketType
{
	Round,
	Square,
	Curly,
	Angle,
	None
}

internal enum ScopeRelation
{
	SameScope,
	SecondIsOutsideOfFirst,
	SecondIsNestedWithinFirst
}

internal enum CollectionKind
{
	ListType,
	DictionaryType,
	ArrayType
}

internal enum CodeOrigin
{
	UserCode,
	CustomAssemblyCode,
	SystemAssemblyCode
}

/// <summary>
/// None is 0, so an unset MemberCategory reads as None.
/// </summary>
internal enum MemberCategory
{
	None,
	Fields,
	Methods,
	Properties
}

/// <summary>
/// Values run from None = 0 through Object = 18 in the order listed; inserting a member shifts
/// every later value.
/// </summary>
internal enum PrimitiveType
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

/// <summary>
/// None is 5 and ClassType is 0, so default(TypeKind) is ClassType.
/// </summary>
internal enum TypeKind
{
	ClassType,
	DotNetStructType,
	InterfaceType,
	EnumType,
	DelegateType,
	None
}

/// <summary>
/// None is 4, so default(IdentifierKind) is PrivateField.
/// </summary>
internal enum IdentifierKind
{
	PrivateField,
	NonPrivateField,
	Method,
	Local,
	None
}

internal enum CodeLanguage
{
	VBCode,
	CPlusCode,
	JavaCode,
	CSharpCode,
	PythonCode
}

/// <summary>
/// Apart from InvalidSyntax (value 0), every member name ends in _CPlusTarget, _JavaSource or
/// _JavaToCPlus, and the members with each suffix are listed together in that order.
/// </summary>
internal enum ConversionNoteType
{
	InvalidSyntax,
	StringFormatGreaterThanThreeDataArguments_CPlusTarget,
	NoCallToBaseClassDestructor_CPlusTarget,
	FormatSpecifierIsNotConverted_CPlusTarget,
	ForwardClassDeclarations_CPlusTarget,
	NoDeleteSinceAssignedToUnknown_CPlusTarget,
	NoDeleteSinceAssignedToField_CPlusTarget,
	NoDeleteSinceAssignedToParameter_CPlusTarget,
	NoDeleteSinceAssignedToOuterScopeVariable_CPlusTarget,
	NoDeleteSinceUsedInReturnOrThrowStatement_CPlusTarget,
	NoDeleteSincePassedToMethod_CPlusTarget,
	StandardExceptionConstructorRequiresAnArgument_CPlusTarget,
	StandardExceptionConstructorRequiresOnlyOneArgument_CPlusTarget,
	RectangularVectorInitialization_CPlusTarget,
	ClassFieldInitializationWithoutSuggestion_CPlusTarget,
	ClassFieldInitializationWithSuggestion_CPlusTarget,
	ArrayConvertedToPointer_CPlusTarget,
	Finalizer_CPlusTarget,
	NoEquivalentToFinallyClause_CPlusTarget,
	CantUseSharedThisPointerInConstructor_CPlusTarget,
	ThisUsedInAnonymousInnerClass_JavaSource,
	Strictfp_JavaSource,
	AnonymousInnerClassCouldNotBeConverted_JavaSource,
	OriginalVariableMarkedFinal_JavaSource,
	TypesWithinEnumsAreNotConverted_JavaSource,
	GenericSuperConstraint_JavaSource,
	StaticInitializerButNoClass_JavaSource,
	FinalCatchParameter_JavaSource,
	EnumMemberValueSpecificClassBody_JavaSource,
	EnumMemberLambdaInConstructorCall_JavaSource,
	MethodReferenceConstructorSyntax_JavaToCPlus,
	MethodReferenceArbitraryObjectSyntax_JavaToCPlus,
	WildcardGenericsInConstructorParametersSimplified_JavaToCPlus,
	RectangularArrayInitialization_JavaToCPlus,
	IteratorContext_JavaToCPlus,
	SwitchOnString_JavaToCPlus,
	JavaFormatSpecifierCannotBeConverted_JavaToCPlus,
	MostJavaAnnotationsWillNotHaveDirectEquivalents_JavaToCPlus,
	WildcardGenerics_JavaToCPlus,
	MultiCatch_JavaToCPlus,
	NonOrdinalEnumValueConstruction_JavaToCPlus,
	EnumField_JavaToCPlus,
	EnumMethod_JavaToCPlus,
	SwitchExpressionNotConverted_JavaToCPlus,
	NoEquivalentToThisGenericConstraint_JavaToCPlus,
	NoEquivalentToCompareParameterOfSort_JavaToCPlus,
	ReadOnlyCollection_JavaToCPlus,
	AnnotationDefinitions_JavaToCPlus,
	MembersCannotBeNamedSameAsEnclosingType_JavaToCPlus,
	FieldCannotBeNamedSameAsMethod_JavaToCPlus,
	NoEquivalentToClassMethod_JavaToCPlus,
	StringCaseInsensitiveMethodsNotConverted_JavaToCPlus,
	ImplicitTyping_JavaToCPlus,
	OnlySingleArgumentParseAndValueOfMethodsConverted_JavaToCPlus,
	JavaCollectionRemoveObjectMethodNotConverted_JavaToCPlus,
	NoEquivalentToVolatileVariables_JavaToCPlus,
	TryWithResourcesBlockReplaced_JavaToCPlus,
	ConstructorOutsideOfClass_JavaToCPlus,
	DestructorOutsideOfClass_JavaToCPlus,
	NoEquivalentForToString_JavaToCPlus,
	NoEquivalentForStringInsertUnlessAssigningToString_JavaToCPlus,
	NoEquivalentToJavaStringMethod_JavaToCPlus,
	JavaNativeDeclarationConvertedViaDeclspec_JavaToCPlus,
	ReplaceUnknownWithDllName_JavaToCPlus,
	ImportStaticCannotBeConverted_JavaToCPlus,
	LocalClasses_JavaToCPlus,
	MultithreadLocking_JavaToCPlus,
	NoCurrentClassCanBeDetermined_JavaToCPlus,
	NoBaseClassCanBeDetermined_JavaToCPlus,
	InitializerBlock_JavaToCPlus,
	ImplementedInterfaceNotConverted_JavaToCPlus,
	CaseFallThrough_JavaToCPlus,
	LabeledBreakOrContinue_JavaToCPlus,
	StringSwitchNotConverted_JavaToCPlus,
	LockOnThisObject_JavaToCPlus,
	DeclarationNotConverted_JavaToCPlus
}

/// <summary>
/// None is last (4), so default(NamingCase) is LowerCamelCase.
/// </summary>
internal enum NamingCase
{
	LowerCamelCase,
	UpperCamelCase,
	SnakeCase,
	AllCaps,
	None
}

internal enum DocCommentTag
{
	DocNone,
	DocSummary,
	DocParameter,
	DocException,
	DocThrows,
	DocReturns,
	DocSeeAlso,
	DocDeprecated
}

/// <summary>
/// Only the first four members carry a _JavaToCSharp or _JavaToPython suffix; None_JavaToCSharp, at
/// 0, is the default.
/// </summary>
internal enum ReferenceContext
{
	None_JavaToCSharp,
	FieldInitializers_JavaToCSharp,
	None_JavaToPython,
	FieldInitializers_JavaToPython,
	TypesAndStaticMembers,
	BaseClasses,
	Members,
	BaseInterfaceMembers,
	BaseClassMembers
}

internal enum DeclarationLineType
{
	Other,
	AbstractMethodHeader,
	APIDeclaration,
	MethodHeader,
	ClassHeader,
	InterfaceHeader,
	EnumHeader,
	AnnotationType,
	FieldDeclaration,
	ImportStatement,
	PackageStatement
}

internal enum FunctionalInterfaceType
{
	None,
	Consumer,
	BiConsumer,
	IntConsumer,
	DoubleConsumer,
	LongConsumer,
	ObjIntConsumer,
	ObjDoubleConsumer,
	ObjLongConsumer,
	Predicate,
	BiPredicate,
	IntPredicate,
	DoublePredicate,
	LongPredicate,
	Supplier,
	LongSupplier,
	DoubleSupplier,
	BooleanSupplier,
	IntSupplier,
	BinaryOperator,
	UnaryOperator,
	DoubleBinaryOperator,
	DoubleUnaryOperator,
	IntBinaryOperator,
	IntUnaryOperator,
	LongBinaryOperator,
	LongUnaryOperator,
	Function,
	BiFunction,
	IntFunction,
	DoubleFunction,
	LongFunction,
	DoubleToIntFunction,
	DoubleToLongFunction,
	IntToDoubleFunction,
	IntToLongFunction,
	LongToDoubleFunction,
	LongToIntFunction,
	ToDoubleBiFunction,
	ToDoubleFunction,
	ToIntBiFunction,
	ToIntFunction,
	ToLongBiFunction,
	ToLongFunction
}

internal enum CommentKind
{
	Note,
	Warning,
	ToDo
}

/// <summary>
/// Values rise from UnaryOps = 0 through LogicalOrHigher = 9 to None = 10 in the listed order, so
/// comparing two levels as integers follows this listing, with None above all others.
/// </summary>
internal enum PrecedenceLevel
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

internal enum StatementBlockKind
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

/// <summary>
/// None is 3, so default(IndexerTargetType) is ArrayObjectType.
/// </summary>
internal enum IndexerTargetType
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

/// <summary>
/// JavaToCPlusOptions maps these exact member names to their values and defaults to "RemoveClause",
/// so renaming a member also means updating that map.
/// </summary>
internal enum ThrowsClauseConversion
{
	LegacyThrow,
	NoExcept,
	RemoveClause
}

internal enum NameConflict
{
	None,
	MemberSameNameAsEnclosingType,
	FieldSameNameAsClassMethod
}

internal enum CollectionTypeKind
{
	GenericList,
	DictionaryType,
	DictionaryKeyCollectionType,
	DictionaryValueCollectionType,
	OtherType
}

internal enum CPlusStringType
{
	StdString,
	StdWString,
	StdU16String,
	StdU32String,
	StdU8String
}

/// <summary>
/// None is 2, so default(InstanceFieldInitialization) is ReadOnlyInstanceFields.
/// </summary>
internal enum InstanceFieldInitialization
{
	ReadOnlyInstanceFields,
	AllInstanceFields,
	None
}
