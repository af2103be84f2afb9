/// <summary>
/// Declares the enumerations and one interface that the VB-to-C++ converter uses to label comments,
/// operator precedence levels, enclosing block kinds, resolution passes, classified source lines,
/// keyword statements, helper classes and conversion notes. None of these enums sets explicit
/// values, so each member's underlying integer is its position counted from zero. Any code that
/// compares, stores or casts these values therefore depends on the declared order. CommentCategory
/// itself has three members: Note, Warning and Task.
/// </summary>
public enum CommentCategory
{
	Note,
	Warning,
	Task
}

/// <summary>
/// Levels run from UnaryOps through BitwiseAndLogicalOrHigher, with None last at value 9, and each
/// level's value is one more than the level before it. The VB-specific integer-division and modulus
/// levels sit between the multiplicative and additive levels.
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
	BitwiseAndLogicalOrHigher,
	None
}

/// <summary>
/// None is member 0, so a default-initialized field of this type reads as None rather than as any
/// block kind.
/// </summary>
internal enum EnclosingBlockType
{
	None,
	DoBlock,
	ForBlock,
	IfBlock,
	SelectBlock,
	TryBlock,
	WhileBlock,
	UsingBlock,
	SyncLockBlock
}

/// <summary>
/// A read-only pair of an integer Index and a string Name; implementers expose no setters through
/// this interface.
/// </summary>
internal interface INamedItem
{
	int Index { get; }
	string Name { get; }
}

/// <summary>
/// Four passes with values 0 to 3 in declared order. The first pass groups types, indexers, statics
/// and members of assembly base classes, while members of user base classes come last.
/// </summary>
internal enum ResolutionPass
{
	TypesIndexersStaticsAndAssemblyBaseClassMembers,
	BaseClasses,
	Members,
	UserBaseClassMembers
}

/// <summary>
/// Other is value 0, so a default-initialized LineType is Other; the remaining members distinguish
/// the declaration and header forms a line can take.
/// </summary>
internal enum LineType
{
	Other,
	AbstractMethodHeader,
	DelegateDeclaration,
	OlderStyleAPIDeclaration,
	MethodHeader,
	AutomaticProperty,
	ClassHeader,
	StructureHeader,
	ModuleHeader,
	InterfaceHeader,
	EnumHeader,
	CustomEvent,
	EventDeclaration,
	FieldDeclaration,
	ImportsStatement,
	NamespaceStatement
}

/// <summary>
/// None is value 0. The End, Exit and Continue members each pair a keyword with the block it closes
/// or leaves, as in ExitDo or EndSelect.
/// </summary>
internal enum KeywordStatement
{
	None,
	ContinueFor,
	ContinueDo,
	ContinueWhile,
	Else,
	End,
	EndAddHandler,
	EndClass,
	EndCustomEvent,
	EndEnum,
	EndFunction,
	EndGet,
	EndIf,
	EndInterface,
	EndModule,
	EndNamespace,
	EndOperator,
	EndProperty,
	EndRemoveHandler,
	EndSelect,
	EndSet,
	EndStructure,
	EndSub,
	EndTry,
	EndUsing,
	EndWhile,
	EndWith,
	EndSyncLock,
	ExitDo,
	ExitFor,
	ExitFunction,
	ExitOperator,
	ExitProperty,
	ExitSelect,
	ExitSub,
	ExitTry,
	ExitWhile,
	Finally,
	Get,
	OnErrorGotoMinusOne,
	OnErrorResumeNext,
	Resume,
	ResumeNext,
	Return,
	Set,
	Stop,
	Try
}

/// <summary>
/// None at value 0 stands for no helper; each of the other ten members names one helper.
/// </summary>
internal enum HelperClass
{
	None,
	StringHelper,
	StringBuilderHelper,
	FileSystem,
	ExceptionHelper,
	FloatingPointToIntegerHelper,
	BankersRounding,
	VectorHelper,
	MainFunction,
	DisposableInterface,
	ConversionHelper
}

/// <summary>
/// This enum is public and its values count up from 0, so inserting a member anywhere but the end
/// shifts the numeric value of every later member.
/// </summary>
public enum ConversionNote
{
	InvalidSyntax,
	ReferenceEqualsNotConverted,
	NoEquivalentToCompareParameterOfSort,
	CouldNotConfirmAliasAsNamespaceOrType,
	NoEquivalentToGetLowerBoundForVector,
	OperatorsOnlyConvertedIfFirstParameterTypeIsEnclosingType,
	ContractsConverted,
	NoEquivalentToAttributes,
	StringCompareNotConverted,
	StringEqualsNotConverted,
	CannotSpecifySeparateIndexerSetLogic,
	NoEquivalentToConvertClassMethod,
	NoEquivalentToToString,
	NoEquivalentForStringInsertUnlessAssigningToString,
	NoEquivalentForStringRemoveUnlessAssigningToString,
	NoEquivalentToDotNetStringMethod,
	NoGarbageCollector,
	DllImportConversion,
	ArrayUpperBound,
	ArrayLowerBound,
	CPlusCastOperatorsMustConvertFromEnclosingTypeToAnotherType,
	NoCallToBaseClassDestructor,
	FormatSpecifierIsNotConverted,
	ForwardClassDeclarations,
	NoDeleteSinceAssignedToUnknown,
	NoDeleteSinceAssignedToField,
	NoDeleteSinceAssignedToParameter,
	NoDeleteSinceAssignedToOuterScopeVariable,
	NoDeleteSinceUsedInReturnOrThrowStatement,
	NoDeleteSincePassedToMethod,
	StandardExceptionConstructorRequiresAnArgument,
	StandardExceptionConstructorRequiresOnlyOneArgument,
	RectangularVectorInitialization,
	ArrayConvertedToPointer,
	Finalizer,
	NoEquivalentToFinallyClause,
	CantUseSharedThisPointerInConstructor,
	OpExplicit,
	ConstructorButNoType,
	LikeOperator,
	CastOfBooleanToSignedIntegerOrFloatingPoint,
	CastOfBooleanToUnsignedInteger,
	StringLiteralCloseNotFound,
	CTypeTargetIsGenericTypeParameter,
	TargetLanguageDoesNotAllowImportingXMLNamespaces,
	CallToVBErrFunction,
	ExceptionVariablesOnlyDeclaredInCatch,
	AppConvertsFromVBDotNetNotVB6,
	StepIncrementNotConfirmedPositiveOrNegative,
	NoEquivalentToVBImplicitOnceOnlyVariableInitializationWithinLoops,
	ResumeStatementNotConverted,
	ResumeNextStatementNotConverted,
	OnErrorResumeNextStatementNotConverted,
	OnErrorGotoNegativeOneNotConverted,
	ReDimCouldNotBeResolved,
	ExitSelectMustBeManuallyConverted,
	InsertedReturnStatement,
	ForLoopEndingConditionTempVarCreated,
	MyClassKeyword,
	NoEquivalentToObjectInitializers,
	SelectCase,
	ForEachVariablesOnlyDeclaredInHeader,
	BlockReproducesReDimPreserve,
	MembersCannotBeNamedSameAsEnclosingType,
	NoEquivalentToOverloadingExponentiationOperator,
	NoEquivalentToOverloadingIntegerDivision,
	NoEquivalentToOverloadingLikeOperator,
	PassingConstantFunctionCallAsRefArg,
	ContinueStatementNotMatchingImmediatelyEnclosingBlock,
	ExitStatementNotMatchingImmediatelyEnclosingBlock,
	ExitTry,
	CatchFilter,
	PragmaWarning,
	NoEquivalentToTheGenericStructConstraint,
	ReadOnlyCollection,
	ComparisonInvolvingNullableTypeInstances,
	NoEquivalentToXMLLiterals,
	TupleVariable,
	TupleField,
	TupleParameter,
	TupleReturningMethod,
	CouldNotResolveNamedParameters,
	NoEquivalentToAwait,
	NoEquivalentToAsync,
	NoEquivalentToGetType,
	NoEquivalentToHandlesInCPlus,
	CPlusHasNoDirectWayToResizeArray,
	NoEquivalentToAddHandler,
	NoEquivalentToRemoveHandler,
	NoEquivalentToStopStatement,
	NoEvents,
	GenericCovarianceContravariance,
	DestructorButNoType,
	NoEquivalentToOverloadingIsTrueOperator,
	NoEquivalentToOverloadingIsFalseOperator,
	NoEquivalentToNonAliasedImportingOfType,
	UsingBlockReplaced,
	YieldKeyword,
	OnErrorGoTo,
	MultithreadLocking,
	PartialMethods,
	NoBaseClassDetermined,
	NoCurrentClassDetermined
}
