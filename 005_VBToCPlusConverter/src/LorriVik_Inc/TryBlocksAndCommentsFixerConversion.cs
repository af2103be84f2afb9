/*
 * Fills a caller-supplied dictionary with one IssueDefinition per IssueKey: message text, an
 * IssueAnnotationType and a boolean flag. Four other registries run first on the same dictionary,
 * then the remaining entries are added one by one. Dictionary.Add throws ArgumentException when a
 * key is already present, so each key must be added exactly once across all these registrations,
 * and a second call on the same dictionary throws at its first repeated key. Messages built with
 * App.ProductName capture the name in effect when this method runs.
 */
using System;
using System.Collections.Generic;

using LorriVik;

namespace LorriVik_Inc
{
    internal static class TryBlocksAndCommentsFixerConversion
    {
        /// <summary>
        /// The dictionary must not yet contain any key added here or by the four delegated
        /// registries. Their order decides which Add fails first if a key is repeated.
        /// </summary>
        public static void RegisterIssues(Dictionary<IssueKey, IssueDefinition> customizedIssueInfo)
        {
            // Tuple resolves to a type of this program with a RegisterTupleIssues method, not to
            // System.Tuple, which has none.
            Tuple.RegisterTupleIssues(customizedIssueInfo);
            Lambdas_And_LINQ_Expressions.Register(customizedIssueInfo);
            Comments.Register(customizedIssueInfo);
            Other_Language_Features.Register(customizedIssueInfo);

            // Across this method, entries whose text says a construct has no equivalent or is not
            // converted use Task. The four entries describing an edit already made to the output
            // (a ReDim Preserve block, a renamed member, a commented import, a replaced Using
            // block) use Note. The read-only collection entry and the three goto-replacement
            // entries use Warning.
            customizedIssueInfo.Add(IssueKey.NoEquivalentToObjectInitializers, new IssueDefinition(@"There is no direct C++ equivalent to VB object initializers:", IssueAnnotationType.Task, false));

            // Typed Note because the text introduces a block already generated in the output, not
            // a construct left unconverted.
            customizedIssueInfo.Add(IssueKey.BlockReproducesReDimPreserve, new IssueDefinition(@"The following block reproduces what 'ReDim Preserve' does behind the scenes in VB:", IssueAnnotationType.Note, true));

            customizedIssueInfo.Add(IssueKey.NoEquivalentToXMLLiterals, new IssueDefinition(@"C++ has no equivalent to VB's XML literals syntax:", IssueAnnotationType.Task, false));

            // tuples
            customizedIssueInfo.Add(IssueKey.TupleVariable, new IssueDefinition(@"Tuple variables are not converted by " + App.ProductName + @":", IssueAnnotationType.Task, false));
            // These tuple keys are added after Tuple.RegisterTupleIssues has run on the same
            // dictionary, so that call must not add any of them or this Add throws. The product
            // name is joined into the text at this moment.
            customizedIssueInfo.Add(IssueKey.TupleField, new IssueDefinition(@"Tuple fields are not converted by " + App.ProductName + @":", IssueAnnotationType.Task, false));
            // Among the four tuple entries, only TupleParameter passes true as the third argument.
            customizedIssueInfo.Add(IssueKey.TupleParameter, new IssueDefinition(@"Tuple parameters are not converted by " + App.ProductName + @":", IssueAnnotationType.Task, true));
            customizedIssueInfo.Add(IssueKey.TupleReturningMethod, new IssueDefinition(@"Methods returning tuples are not converted by " + App.ProductName + @":", IssueAnnotationType.Task, false));

            // async-await
            customizedIssueInfo.Add(IssueKey.NoEquivalentToAwait, new IssueDefinition(@"There is no equivalent to 'Await' in C++:", IssueAnnotationType.Task, false));
            // The two async-await entries differ in the third argument: true for Async, false for
            // Await.
            customizedIssueInfo.Add(IssueKey.NoEquivalentToAsync, new IssueDefinition(@"There is no equivalent in C++ to the 'Async' keyword:", IssueAnnotationType.Task, true));

            // generic contravariance and covariance
            customizedIssueInfo.Add(IssueKey.GenericCovarianceContravariance, new IssueDefinition(@"C++ does not allow specifying covariance or contravariance in a generic type list:", IssueAnnotationType.Task, true));

            // named parameters
            customizedIssueInfo.Add(IssueKey.CouldNotResolveNamedParameters, new IssueDefinition(App.ProductName + @" could not resolve the named parameters in the following line:", IssueAnnotationType.Task, true));

            // Typed Note since the text reports a rename already applied to the member.
            customizedIssueInfo.Add(IssueKey.MembersCannotBeNamedSameAsEnclosingType, new IssueDefinition(@"This member was renamed since members cannot have the same name as their enclosing type in C++:", IssueAnnotationType.Note, false));

            // The three operator-overloading entries (exponentiation, integer division, Like) all
            // use Task with false.
            customizedIssueInfo.Add(IssueKey.NoEquivalentToOverloadingExponentiationOperator, new IssueDefinition(@"There is no equivalent to overloading the VB '^' operator in C++ (there is no exponentiation operator in C++):", IssueAnnotationType.Task, false));
            customizedIssueInfo.Add(IssueKey.NoEquivalentToOverloadingIntegerDivision, new IssueDefinition(@"There is no equivalent to overloading the integer division operator in C++:", IssueAnnotationType.Task, false));
            customizedIssueInfo.Add(IssueKey.NoEquivalentToOverloadingLikeOperator, new IssueDefinition(@"There is no equivalent to overloading the 'Like' operator in C++:", IssueAnnotationType.Task, false));

            customizedIssueInfo.Add(IssueKey.PassingConstantFunctionCallAsRefArg, new IssueDefinition(@"C++ does not allow passing constants or function calls as 'ref' arguments:", IssueAnnotationType.Task, false));

            customizedIssueInfo.Add(IssueKey.NoEquivalentToTheGenericStructConstraint, new IssueDefinition(@"There is no C++ template equivalent to the generic 'Structure' constraint:", IssueAnnotationType.Task, true));

            // The first Warning entry. Unlike most Task entries, it passes true.
            customizedIssueInfo.Add(IssueKey.ReadOnlyCollection, new IssueDefinition(@"C++ has no equivalent to a 'ReadOnly' collection which allows modification of internal state:", IssueAnnotationType.Warning, true));

            // ExitTry and the two entries after it all describe a goto inserted in place of the
            // original statement, and all three use Warning with true.
            customizedIssueInfo.Add(IssueKey.ExitTry, new IssueDefinition(@"'Exit Try' statements have no equivalent in C++, so it has been replaced with a 'goto' statement:", IssueAnnotationType.Warning, true));

            customizedIssueInfo.Add(IssueKey.ExitStatementNotMatchingImmediatelyEnclosingBlock, new IssueDefinition(@"Exit statements not matching the immediately enclosing block are converted using a 'goto' statement:", IssueAnnotationType.Warning, true));

            customizedIssueInfo.Add(IssueKey.ContinueStatementNotMatchingImmediatelyEnclosingBlock, new IssueDefinition(@"Continue statements not matching the immediately enclosing block are converted using a 'goto' statement:", IssueAnnotationType.Warning, true));

            // Catch filters and the AddHandler, RemoveHandler and Stop entries that follow are all
            // Task entries with false.
            customizedIssueInfo.Add(IssueKey.CatchFilter, new IssueDefinition(@"There is no C++ equivalent to catch filters:", IssueAnnotationType.Task, false));

            customizedIssueInfo.Add(IssueKey.NoEquivalentToAddHandler, new IssueDefinition(@"C++ has no equivalent to 'AddHandler':", IssueAnnotationType.Task, false));
            customizedIssueInfo.Add(IssueKey.NoEquivalentToRemoveHandler, new IssueDefinition(@"C++ has no equivalent to 'RemoveHandler':", IssueAnnotationType.Task, false));
            customizedIssueInfo.Add(IssueKey.NoEquivalentToStopStatement, new IssueDefinition(@"C++ has no equivalent to the VB 'Stop' statement:", IssueAnnotationType.Task, false));

            // The text directs the user to the Standard Library Options dialog as the way to get
            // locking converted.
            customizedIssueInfo.Add(IssueKey.MultithreadLocking, new IssueDefinition(@"Multithread locking is not converted to C++ unless you choose one of the options on the 'Standard Library Options' dialog:", IssueAnnotationType.Task, false));

            customizedIssueInfo.Add(IssueKey.ComparisonInvolvingNullableTypeInstances, new IssueDefinition(@"Comparisons involving nullable type instances will need to be rewritten since comparison rules are different between C++ optional and System.Nullable:", IssueAnnotationType.Task, false));

            customizedIssueInfo.Add(IssueKey.NoEquivalentToGetType, new IssueDefinition(@"There is no C++ equivalent to the VB 'GetType' operator:", IssueAnnotationType.Task, false));

            customizedIssueInfo.Add(IssueKey.NoEvents, new IssueDefinition(@"There is no direct equivalent to .NET events in C++:", IssueAnnotationType.Task, false));
            customizedIssueInfo.Add(IssueKey.PragmaWarning, new IssueDefinition(@"C++ #pragma warning numbers are different from VB #Disable/Enable Warning numbers:", IssueAnnotationType.Task, false));

            // Of the four entries in this group, only Handles passes true.
            customizedIssueInfo.Add(IssueKey.NoEquivalentToHandlesInCPlus, new IssueDefinition(@"There is no direct equivalent to 'Handles' in C++:", IssueAnnotationType.Task, true));
            customizedIssueInfo.Add(IssueKey.DestructorButNoType, new IssueDefinition(@"This method is a C++ destructor, but the class cannot be determined:", IssueAnnotationType.Task, false));
            customizedIssueInfo.Add(IssueKey.NoEquivalentToOverloadingIsTrueOperator, new IssueDefinition(@"There is no equivalent to overloading the 'IsTrue' operator in C++:", IssueAnnotationType.Task, false));
            customizedIssueInfo.Add(IssueKey.NoEquivalentToOverloadingIsFalseOperator, new IssueDefinition(@"There is no equivalent to overloading the 'IsFalse' operator in C++:", IssueAnnotationType.Task, false));

            // Typed Note because the text reports a line already commented out.
            customizedIssueInfo.Add(IssueKey.NoEquivalentToNonAliasedImportingOfType, new IssueDefinition(@"The following line has been commented since there is no equivalent in C++ to VB's non-aliased importing of a type:", IssueAnnotationType.Note, false));

            // Note with true, like the ReDim Preserve entry, since both introduce code already
            // rewritten.
            customizedIssueInfo.Add(IssueKey.UsingBlockReplaced, new IssueDefinition(@"The following 'Using' block is replaced by its C++ equivalent:", IssueAnnotationType.Note, true));

            customizedIssueInfo.Add(IssueKey.YieldKeyword, new IssueDefinition(@"C++ has no equivalent to 'Yield':", IssueAnnotationType.Task, false));

            // Another message that embeds App.ProductName at registration time.
            customizedIssueInfo.Add(IssueKey.OnErrorGoTo, new IssueDefinition(@"'On Error GoTo' statements are not converted by " + App.ProductName + @":", IssueAnnotationType.Task, false));
            customizedIssueInfo.Add(IssueKey.CPlusHasNoDirectWayToResizeArray, new IssueDefinition(@"C++ has no direct way to resize an array:", IssueAnnotationType.Task, false));
            customizedIssueInfo.Add(IssueKey.PartialMethods, new IssueDefinition(@"C++ does not support 'partial' methods:", IssueAnnotationType.Task, false));
            customizedIssueInfo.Add(IssueKey.NoBaseClassDetermined, new IssueDefinition(@"No base class can be determined:", IssueAnnotationType.Task, false));
            // The last key added here. Any registry run later on the same dictionary must avoid
            // every key above, or its Add throws.
            customizedIssueInfo.Add(IssueKey.NoCurrentClassDetermined, new IssueDefinition(@"No current class can be determined:", IssueAnnotationType.Task, false));
        }
    }
}
