/*
 * Builds the lookup table from message key to the text, severity and flag of each issue that
 * C#-to-C++ conversion can report. Shared messages come first from the general, common, VB and C#
 * helpers, and the C#-to-C++ entries are then added on top. Every entry goes in through
 * Dictionary.Add, so the table must be filled only once. No helper may register a key that another
 * helper, or this method, also registers. Some texts embed App.ProductName, which is read at the
 * moment the table is built.
 */
using System.Collections.Generic;

namespace CSharpToCPlusConverter
{
    static class CodeConverterLanguagesMessages
    {
        /// <summary>
        /// Fills the caller's dictionary in place and returns nothing; the caller keeps it and
        /// reads messages from it by key. Calling this twice on the same dictionary throws
        /// ArgumentException at the first repeated key, because Dictionary.Add rejects duplicates
        /// instead of overwriting them.
        /// </summary>
        public static void AddKeyMessages(Dictionary<CSToCPlusMessageKeys, WarningAndConversionIssueMessage> keyToMessage)
        {
            // These four calls run in a fixed order, and each adds its own keys. Because all of
            // them use Add, a key shared by two of them makes the second insertion throw. The
            // C#-to-C++ keys below must also be absent from all four.
            ConversionIssueMessages.AddGeneralMessages(keyToMessage);
            CodeConverterCommonMessages.AddKeyMessages(keyToMessage);
            CodeConverterVbMessages.AddKeyMessages(keyToMessage);
            CodeConverterCsMessages.AddKeyMessages(keyToMessage);

            keyToMessage.Add(CSToCPlusMessageKeys.NoEquivalentToTheGenericStructConstraint_CSharpToCPlus, new WarningAndConversionIssueMessage(
                    "There is no C++ template equivalent to the generic 'struct' constraint:",
                    ConversionIssueSeverity.ToDo, true));
            // This is one of only three Warning entries here. The other two are private protected
            // access and the constructor declared outside its class, and all three set the flag to
            // true.
            keyToMessage.Add(CSToCPlusMessageKeys.ReadOnlyCollection_CSharpToCPlus, new WarningAndConversionIssueMessage(
                    "C++ has no equivalent to a 'readonly' collection which allows modification of internal state:",
                    ConversionIssueSeverity.Warning, true));
            // The text refers the user to the 'Modern C++ Options' dialog; this entry only stores
            // that text and checks no option.
            keyToMessage.Add(CSToCPlusMessageKeys.MultithreadLocking_CSharpToCPlus, new WarningAndConversionIssueMessage(
                    "Multithread locking is not converted to C++ unless you choose one of the options on the 'Modern C++ Options' dialog:",
                    ConversionIssueSeverity.ToDo, false));
            // App.ProductName is concatenated when the table is built, so the stored text keeps
            // the product name in effect at that moment. The tuple-variable,
            // tuple-returning-method and named-parameter entries are built the same way.
            keyToMessage.Add(CSToCPlusMessageKeys.SwitchExpressionNotConverted_CSharpToCPlus, new WarningAndConversionIssueMessage("The following 'switch expression' was not converted by " + App.ProductName + ":",
                    ConversionIssueSeverity.ToDo, false));
            keyToMessage.Add(CSToCPlusMessageKeys.EndOfCheckedBlock_CSharpToCPlus, new WarningAndConversionIssueMessage("End of the original C# 'checked' block.",
                    ConversionIssueSeverity.ToDo, false));
            keyToMessage.Add(CSToCPlusMessageKeys.EndOfUnCheckedBlock_CSharpToCPlus, new WarningAndConversionIssueMessage("End of the original C# 'unchecked' block.",
                    ConversionIssueSeverity.ToDo, false));
            keyToMessage.Add(CSToCPlusMessageKeys.EndOfFixedBlock_CSharpToCPlus, new WarningAndConversionIssueMessage("End of the original C# 'fixed' block.",
                    ConversionIssueSeverity.Note, false));
            keyToMessage.Add(CSToCPlusMessageKeys.PrivateProtectedAccess_CSharpToCPlus, new WarningAndConversionIssueMessage(
                    "C++ has no equivalent to C# 'private protected' access:",
                    ConversionIssueSeverity.Warning, true));
            keyToMessage.Add(CSToCPlusMessageKeys.TupleVariable_CSharpToCPlus, new WarningAndConversionIssueMessage("Tuple variables are not converted by " + App.ProductName + ":",
                    ConversionIssueSeverity.ToDo, false));
            keyToMessage.Add(CSToCPlusMessageKeys.TupleReturningMethod_CSharpToCPlus, new WarningAndConversionIssueMessage("Methods returning tuples are not converted by " + App.ProductName + ":",
                    ConversionIssueSeverity.ToDo, false));
            keyToMessage.Add(CSToCPlusMessageKeys.GenericCovarianceContravariance_CSharpToCPlus, new WarningAndConversionIssueMessage(
                    "C++ does not allow specifying covariance or contravariance in a generic type list:",
                    ConversionIssueSeverity.ToDo, true));
            keyToMessage.Add(CSToCPlusMessageKeys.NoEquivalentToAwait_CSharpToCPlus, new WarningAndConversionIssueMessage(
                    "There is no equivalent to 'await' in C++:",
                    ConversionIssueSeverity.ToDo, false));
            keyToMessage.Add(CSToCPlusMessageKeys.NoEquivalentToAsync_CSharpToCPlus, new WarningAndConversionIssueMessage(
                    "There is no equivalent in C++ to the 'async' keyword:",
                    ConversionIssueSeverity.ToDo, true));
            keyToMessage.Add(CSToCPlusMessageKeys.MultipleUsesOfIncrementOrDecrementOperatorsOnProperties_CSharpToCPlus, new WarningAndConversionIssueMessage(
                    "Multiple uses of increment or decrement operators on properties must be converted manually:",
                    ConversionIssueSeverity.ToDo, false));
            keyToMessage.Add(CSToCPlusMessageKeys.IncrementOrDecrementOperatorsOnPropertiesWithinControlStatements_CSharpToCPlus, new WarningAndConversionIssueMessage(
                    "Increment or decrement operators on properties within some control statements must be converted manually:",
                    ConversionIssueSeverity.ToDo, false));
            keyToMessage.Add(CSToCPlusMessageKeys.CatchFilter_CSharpToCPlus, new WarningAndConversionIssueMessage(
                    "Catch filters are not available in C++:",
                    ConversionIssueSeverity.ToDo, false));
            keyToMessage.Add(CSToCPlusMessageKeys.ComparisonInvolvingNullableTypeInstances_CSharpToCPlus, new WarningAndConversionIssueMessage(
                    "Comparisons involving nullable type instances will need to be rewritten since comparison rules are different between C++ optional and System.Nullable:",
                    ConversionIssueSeverity.ToDo, false));
            keyToMessage.Add(CSToCPlusMessageKeys.NoEquivalentToTypeOf_CSharpToCPlus, new WarningAndConversionIssueMessage(
                    "There is no C++ equivalent to the C# 'typeof' operator:",
                    ConversionIssueSeverity.ToDo, false));
            // Note severity appears on four entries in this method: the fixed-block end marker,
            // this decomposition declaration, the replaced 'using' block and the string switch
            // rewritten as if-else.
            keyToMessage.Add(CSToCPlusMessageKeys.DecompositionDeclarationRequiresCPlus17_CSharpToCPlus, new WarningAndConversionIssueMessage(
                    "The following 'decomposition declaration' requires C++17:",
                    ConversionIssueSeverity.Note, true));
            keyToMessage.Add(CSToCPlusMessageKeys.NoEquivalentToVolatileVariables_CSharpToCPlus, new WarningAndConversionIssueMessage(
                    "'volatile' has a different meaning in C++:",
                    ConversionIssueSeverity.ToDo, true));
            keyToMessage.Add(CSToCPlusMessageKeys.EventCannotBeConvertedToCPlus_CSharpToCPlus, new WarningAndConversionIssueMessage(
                    "This event cannot be converted to C++:",
                    ConversionIssueSeverity.ToDo, false));
            keyToMessage.Add(CSToCPlusMessageKeys.PragmaWarning_CSharpToCPlus, new WarningAndConversionIssueMessage(
                    "C++ #pragma warning numbers are different from C# #pragma warning numbers:",
                    ConversionIssueSeverity.ToDo, false));
            keyToMessage.Add(CSToCPlusMessageKeys.DynamicKeyword_CSharpToCPlus, new WarningAndConversionIssueMessage(
                    "There is no C++ equivalent to the C# 'dynamic' keyword:",
                    ConversionIssueSeverity.ToDo, false));
            keyToMessage.Add(CSToCPlusMessageKeys.UsingBlockReplaced_CSharpToCPlus, new WarningAndConversionIssueMessage(
                    "The following 'using' block is replaced by its C++ equivalent:",
                    ConversionIssueSeverity.Note, true));
            keyToMessage.Add(CSToCPlusMessageKeys.DestructorOutsideOfClass_CSharpToCPlus, new WarningAndConversionIssueMessage(
                    "This method is a C++ destructor, but the class cannot be determined:",
                    ConversionIssueSeverity.ToDo, false));
            keyToMessage.Add(CSToCPlusMessageKeys.ConstructorOutsideOfClass_CSharpToCPlus, new WarningAndConversionIssueMessage(
                    "The following constructor is declared outside of its associated class:",
                    ConversionIssueSeverity.Warning, true));
            // Overloading 'true' and overloading 'false' are kept as two keys with identical
            // severity and flag, differing only in the operator named in the text.
            keyToMessage.Add(CSToCPlusMessageKeys.NoEquivalentToOverloadingTrueOperator_CSharpToCPlus, new WarningAndConversionIssueMessage(
                    "There is no equivalent to overloading the 'true' operator in C++:",
                    ConversionIssueSeverity.ToDo, false));
            keyToMessage.Add(CSToCPlusMessageKeys.NoEquivalentToOverloadingFalseOperator_CSharpToCPlus, new WarningAndConversionIssueMessage(
                    "There is no equivalent to overloading the 'false' operator in C++:",
                    ConversionIssueSeverity.ToDo, false));
            keyToMessage.Add(CSToCPlusMessageKeys.NoBaseClassDetermined_CSharpToCPlus, new WarningAndConversionIssueMessage(
                    "No base class can be determined:",
                    ConversionIssueSeverity.ToDo, false));
            keyToMessage.Add(CSToCPlusMessageKeys.NoCurrentClassDetermined_CSharpToCPlus, new WarningAndConversionIssueMessage(
                    "No current class can be determined:",
                    ConversionIssueSeverity.ToDo, false));
            keyToMessage.Add(CSToCPlusMessageKeys.ArgListKeyword_CSharpToCPlus, new WarningAndConversionIssueMessage(
                    "There is no equivalent to the undocumented C# '__arglist' keyword in C++:",
                    ConversionIssueSeverity.ToDo, false));
            keyToMessage.Add(CSToCPlusMessageKeys.CouldNotResolveNamedParameters_CSharpToCPlus, new WarningAndConversionIssueMessage(
                    App.ProductName + " could not resolve the named parameters in the following line:",
                    ConversionIssueSeverity.ToDo, true));
            keyToMessage.Add(CSToCPlusMessageKeys.LambdaExpressionsCouldNotBeConverted_CSharpToCPlus, new WarningAndConversionIssueMessage(
                    "The following lambda expression could not be converted:",
                    ConversionIssueSeverity.ToDo, false));
            keyToMessage.Add(CSToCPlusMessageKeys.NoFixedBlockEquivalent_CSharpToCPlus, new WarningAndConversionIssueMessage(
                    "There is no direct C++ equivalent to 'fixed' blocks, but the 'pin_ptr' keyword may be helpful:",
                    ConversionIssueSeverity.ToDo, false));
            keyToMessage.Add(CSToCPlusMessageKeys.NoExternAlias_CSharpToCPlus, new WarningAndConversionIssueMessage(
                    "There is no equivalent to 'extern alias' in C++:",
                    ConversionIssueSeverity.ToDo, false));
            keyToMessage.Add(CSToCPlusMessageKeys.PartialMethods_CSharpToCPlus, new WarningAndConversionIssueMessage(
                    "C++ does not support 'partial' methods:",
                    ConversionIssueSeverity.ToDo, false));
            keyToMessage.Add(CSToCPlusMessageKeys.SwitchOnString_CSharpToCPlus, new WarningAndConversionIssueMessage(
                    "The following 'switch' operated on a string and was converted to C++ 'if-else' logic:",
                    ConversionIssueSeverity.Note, false));
            keyToMessage.Add(CSToCPlusMessageKeys.StackAllocKeyword_CSharpToCPlus, new WarningAndConversionIssueMessage(
                    "There is no equivalent to 'stackalloc' in C++:",
                    ConversionIssueSeverity.ToDo, false));
            keyToMessage.Add(CSToCPlusMessageKeys.YieldKeyword_CSharpToCPlus, new WarningAndConversionIssueMessage(
                    "C++ does not have an equivalent to the C# 'yield' keyword:",
                    ConversionIssueSeverity.ToDo, false));
            keyToMessage.Add(CSToCPlusMessageKeys.UsingStaticCannotBeConverted_CSharpToCPlus, new WarningAndConversionIssueMessage(
                    "The C# 'using static' statement  cannot be converted to C++:",
                    ConversionIssueSeverity.ToDo, false));
        }
    }
}
