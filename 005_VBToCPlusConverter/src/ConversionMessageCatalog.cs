/*
 * Fills a caller-owned dictionary keyed by MessageKind with the text, severity and boolean flag of
 * each conversion message. It first delegates to four helper catalogs and then adds the remaining
 * kinds directly. The dictionary is only added to, never cleared or read here. Because
 * Dictionary.Add is used throughout, the method can run only once per dictionary: a second call,
 * or a kind the helpers already added, throws ArgumentException and leaves the entries added
 * before it in place.
 */
using System;
using System.Collections.Generic;

internal static class ConversionMessageCatalog
{
    /// <summary>
    /// Adds conversion messages not yet seen above to the list of possible remaining issues.
    /// </summary>
    public static void AddMessages(Dictionary<MessageKind, ConversionMessage> messages)
    {
        // Helpers are called in a fixed order, and the first one to add a given kind wins. Any
        // later Add of that kind throws instead of overwriting it.
        CommonMessages.AddMessages(messages);
        ExpressionMessages.AddMessages(messages);
        StatementMessages.AddMessages(messages);
        DeclarationMessages.AddMessages(messages);

        messages.Add(MessageKind.NoEquivalentToXMLLiterals, new ConversionMessage("C++ has no equivalent to VB's XML literals syntax:", MessageSeverity.ToDo, false));
        // App.ProductName is read and concatenated at the moment AddMessages runs. The stored
        // string is immutable, so a later change to App.ProductName does not alter entries already
        // built; the same holds for the other entries that include it.
        messages.Add(MessageKind.TupleVariable, new ConversionMessage("Tuple variables are not converted by " + App.ProductName + ":", MessageSeverity.ToDo, false));
        messages.Add(MessageKind.TupleReturningMethod, new ConversionMessage("Methods returning tuples are not converted by " + App.ProductName + ":", MessageSeverity.ToDo, false));
        messages.Add(MessageKind.NoEquivalentToAwait, new ConversionMessage("There is no equivalent to 'Await' in C++:", MessageSeverity.ToDo, false));
        messages.Add(MessageKind.NoEquivalentToAsync, new ConversionMessage("There is no equivalent in C++ to the 'Async' keyword:", MessageSeverity.ToDo, true));
        messages.Add(MessageKind.GenericCovarianceContravariance, new ConversionMessage("C++ does not allow specifying covariance or contravariance in a generic type list:", MessageSeverity.ToDo, true));
        messages.Add(MessageKind.CouldNotResolveNamedParameters, new ConversionMessage(App.ProductName + " could not resolve the named parameters in the following line:", MessageSeverity.ToDo, true));
        // This is one of three Note entries, together with the non-aliased import and Using block
        // messages. Their texts report a change the converter made, such as renaming, commenting
        // out or replacing code, rather than work left to do.
        messages.Add(MessageKind.MembersCannotBeNamedSameAsEnclosingType, new ConversionMessage("This member was renamed since members cannot have the same name as their enclosing type in C++:", MessageSeverity.Note, false));
        messages.Add(MessageKind.NoEquivalentToOverloadingExponentiationOperator, new ConversionMessage("There is no equivalent to overloading the VB '^' operator in C++ (there is no exponentiation operator in C++):", MessageSeverity.ToDo, false));
        messages.Add(MessageKind.NoEquivalentToOverloadingIntegerDivision, new ConversionMessage("There is no equivalent to overloading the integer division operator in C++:", MessageSeverity.ToDo, false));
        messages.Add(MessageKind.NoEquivalentToOverloadingLikeOperator, new ConversionMessage("There is no equivalent to overloading the 'Like' operator in C++:", MessageSeverity.ToDo, false));
        messages.Add(MessageKind.PassingConstantFunctionCallAsRefArg, new ConversionMessage("C++ does not allow passing constants or function calls as 'ref' arguments:", MessageSeverity.ToDo, false));
        messages.Add(MessageKind.NoEquivalentToTheGenericStructConstraint, new ConversionMessage("There is no C++ template equivalent to the generic 'Structure' constraint:", MessageSeverity.ToDo, true));
        // The Warning entries, from here through the Continue statement message, describe code
        // that was converted but differs from the VB original. Three of them report jumps emitted
        // as goto statements.
        messages.Add(MessageKind.ReadOnlyCollection, new ConversionMessage("C++ has no equivalent to a 'ReadOnly' collection which allows modification of internal state:", MessageSeverity.Warning, true));
        messages.Add(MessageKind.ExitTry, new ConversionMessage("'Exit Try' statements have no equivalent in C++, so it has been replaced with a 'goto' statement:", MessageSeverity.Warning, true));
        messages.Add(MessageKind.ExitStatementNotMatchingImmediatelyEnclosingBlock, new ConversionMessage("Exit statements not matching the immediately enclosing block are converted using a 'goto' statement:", MessageSeverity.Warning, true));
        messages.Add(MessageKind.ContinueStatementNotMatchingImmediatelyEnclosingBlock, new ConversionMessage("Continue statements not matching the immediately enclosing block are converted using a 'goto' statement:", MessageSeverity.Warning, true));
        messages.Add(MessageKind.CatchFilter, new ConversionMessage("There is no C++ equivalent to catch filters:", MessageSeverity.ToDo, false));
        messages.Add(MessageKind.NoEquivalentToAddHandler, new ConversionMessage("C++ has no equivalent to 'AddHandler':", MessageSeverity.ToDo, false));
        messages.Add(MessageKind.NoEquivalentToRemoveHandler, new ConversionMessage("C++ has no equivalent to 'RemoveHandler':", MessageSeverity.ToDo, false));
        messages.Add(MessageKind.NoEquivalentToStopStatement, new ConversionMessage("C++ has no equivalent to the VB 'Stop' statement:", MessageSeverity.ToDo, false));
        // The text tells the user that locking conversion depends on options chosen in the
        // 'Standard Library Options' dialog.
        messages.Add(MessageKind.MultithreadLocking, new ConversionMessage("Multithread locking is not converted to C++ unless you choose one of the options on the 'Standard Library Options' dialog:", MessageSeverity.ToDo, false));
        messages.Add(MessageKind.ComparisonInvolvingNullableTypeInstances, new ConversionMessage("Comparisons involving nullable type instances will need to be rewritten since comparison rules are different between C++ optional and System.Nullable:", MessageSeverity.ToDo, false));
        messages.Add(MessageKind.NoEquivalentToGetType, new ConversionMessage("There is no C++ equivalent to the VB 'GetType' operator:", MessageSeverity.ToDo, false));
        messages.Add(MessageKind.NoEvents, new ConversionMessage("There is no direct equivalent to .NET events in C++:", MessageSeverity.ToDo, false));
        messages.Add(MessageKind.PragmaWarning, new ConversionMessage("C++ #pragma warning numbers are different from VB #Disable/Enable Warning numbers:", MessageSeverity.ToDo, false));
        messages.Add(MessageKind.NoEquivalentToHandlesInCPlus, new ConversionMessage("There is no direct equivalent to 'Handles' in C++:", MessageSeverity.ToDo, true));
        messages.Add(MessageKind.DestructorButNoType, new ConversionMessage("This method is a C++ destructor, but the class cannot be determined:", MessageSeverity.ToDo, false));
        messages.Add(MessageKind.NoEquivalentToOverloadingIsTrueOperator, new ConversionMessage("There is no equivalent to overloading the 'IsTrue' operator in C++:", MessageSeverity.ToDo, false));
        messages.Add(MessageKind.NoEquivalentToOverloadingIsFalseOperator, new ConversionMessage("There is no equivalent to overloading the 'IsFalse' operator in C++:", MessageSeverity.ToDo, false));
        messages.Add(MessageKind.NoEquivalentToNonAliasedImportingOfType, new ConversionMessage("The following line has been commented since there is no equivalent in C++ to VB's non-aliased importing of a type:", MessageSeverity.Note, false));
        messages.Add(MessageKind.UsingBlockReplaced, new ConversionMessage("The following 'Using' block is replaced by its C++ equivalent:", MessageSeverity.Note, true));
        messages.Add(MessageKind.YieldKeyword, new ConversionMessage("C++ has no equivalent to 'Yield':", MessageSeverity.ToDo, false));
        messages.Add(MessageKind.OnErrorGoTo, new ConversionMessage("'On Error GoTo' statements are not converted by " + App.ProductName + ":", MessageSeverity.ToDo, false));
        messages.Add(MessageKind.CPlusHasNoDirectWayToResizeArray, new ConversionMessage("C++ has no direct way to resize an array:", MessageSeverity.ToDo, false));
        messages.Add(MessageKind.PartialMethods, new ConversionMessage("C++ does not support 'partial' methods:", MessageSeverity.ToDo, false));
        messages.Add(MessageKind.NoBaseClassDetermined, new ConversionMessage("No base class can be determined:", MessageSeverity.ToDo, false));
        messages.Add(MessageKind.NoCurrentClassDetermined, new ConversionMessage("No current class can be determined:", MessageSeverity.ToDo, false));
    } // AddMessages
} // ConversionMessageCatalog
