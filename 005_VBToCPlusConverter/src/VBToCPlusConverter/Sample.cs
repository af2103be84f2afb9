/*
 * Enumerates the conversion samples, one member per language topic such as arrays, loops, literals
 * and unmanaged DLL access.
 */
namespace VBToCPlusConverter
{
    internal enum Sample
    {
        ArrayBasic,
        ArrayBoundQueries,
        ArrayReDim,
        AssignmentVsEquality,
        AttributesSample,
        ClassLevelDeclarations,
        Collections,
        ConditionalCompilation,
        Enums,
        EventsAndDelegates,
        ForLoops,
        FunctionReturnStatements,
        GarbageInput,
        GenericClasses,
        GenericMethods,
        IfElse,
        IIf,
        InheritanceKeywords,
        Interfaces,
        LineContinuations,
        LocalDeclarations,
        Locking,
        LogicalExpressions,
        ModulePrefixing,
        MultiStatementLines,
        NamedArguments,
        OperatorOverloading,
        OptionalParameters,
        ParameterizedPropertiesSample,
        Properties,
        SelectCaseSample,
        StringFunctions,
        StringLiterals,
        TryCatchFinally,
        TypeCasting,
        UnmanagedDLLAccess,
        WhileLoops,
        /// <summary>
        /// EOF sits last, after the alphabetically ordered samples; values count up from zero in
        /// declared order, so inserting a sample shifts every later value, including EOF.
        /// </summary>
        EOF
    }
}
