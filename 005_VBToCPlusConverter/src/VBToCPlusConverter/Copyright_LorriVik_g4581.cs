namespace VBToCPlusConverter;

using System.Collections.Generic;

/// <summary>
/// Static holder with a single method that is handed the table to fill; it keeps no state of its
/// own.
/// </summary>
internal static class Copyright_LorriVik_g4581
{
    /// <summary>
    /// The caller owns the dictionary and gets it back filled in place, with nothing returned. It
    /// must not be null and must not yet hold any key added below.
    /// </summary>
    public static void _g4582(Dictionary<_g362, _g363> messages)
    {
        // The four delegated registrations run before the local entries. If any of them registers
        // one of the keys below, the later Add throws rather than overwriting that entry.
        _g2697.Copyright_LorriVik_g2706(messages);
        Copyright_LorriVik_g971._g972(messages);
        Copyright_LorriVik_g1371._g972(messages);
        _g4145._g972(messages);

        // Each value is built with a target-typed new from three arguments: the text, a _g2696
        // category and a boolean flag. The flag differs between entries of the same category;
        // compare the false flag here with the true flag on the Async entry.
        messages.Add(_g362.NoEquivalentToXMLLiterals_VBToCPlus, new("C++ has no equivalent to VB's XML literals syntax:", Copyright_LorriVik_g2696.ToDo, false));
        // The product name is concatenated at run time, so this text is built each time the method
        // runs, not fixed at compile time.
        messages.Add(_g362.TupleVariable_VBToCPlus, new("Tuple variables are not converted by " + App.ProductName + ":", Copyright_LorriVik_g2696.ToDo, false));
        messages.Add(_g362.TupleReturningMethod_VBToCPlus, new("Methods returning tuples are not converted by " + App.ProductName + ":", Copyright_LorriVik_g2696.ToDo, false));
        messages.Add(_g362.NoEquivalentToAwait_VBToCPlus, new("There is no equivalent to 'Await' in C++:", Copyright_LorriVik_g2696.ToDo, false));
        messages.Add(_g362.NoEquivalentToAsync_VBToCPlus, new("There is no equivalent in C++ to the 'Async' keyword:", Copyright_LorriVik_g2696.ToDo, true));
        messages.Add(_g362.GenericCovarianceContravariance_VBToCPlus, new("C++ does not allow specifying covariance or contravariance in a generic type list:", Copyright_LorriVik_g2696.ToDo, true));
        messages.Add(_g362.CouldNotResolveNamedParameters_VBToCPlus, new(App.ProductName + " could not resolve the named parameters in the following line:", Copyright_LorriVik_g2696.ToDo, true));
        // The Note entries describe code that was rewritten, such as a parameterized property
        // split into two methods, rather than code left unconverted.
        messages.Add(_g362.ParameterizedPropertyDivideIntoTwoMethods_VBToCPlus, new("C++ does not support parameterized properties - the following property has been divided into two methods:", Copyright_LorriVik_g2696.Note, true));
        messages.Add(_g362.ParameterizedPropertyRewrittenAsFunction_VBToCPlus, new("C++ does not support parameterized properties - the following property has been rewritten as a function:", Copyright_LorriVik_g2696.Note, true));
        messages.Add(_g362.ParameterizedPropertyRewrittenAsSet_VBToCPlus, new("C++ does not support parameterized properties - the following property has been rewritten as a 'set' method:", Copyright_LorriVik_g2696.Note, true));
        messages.Add(_g362.MembersCannotBeNamedSameAsEnclosingType_VBToCPlus, new("This member was renamed since members cannot have the same name as their enclosing type in C++:", Copyright_LorriVik_g2696.Note, false));
        messages.Add(_g362.NoEquivalentToOverloadingExponentiationOperator_VBToCPlus, new("There is no equivalent to overloading the VB '^' operator in C++ (there is no exponentiation operator in C++):", Copyright_LorriVik_g2696.ToDo, false));
        messages.Add(_g362.NoEquivalentToOverloadingIntegerDivision_VBToCPlus, new("There is no equivalent to overloading the integer division operator in C++:", Copyright_LorriVik_g2696.ToDo, false));
        messages.Add(_g362.NoEquivalentToOverloadingLikeOperator_VBToCPlus, new("There is no equivalent to overloading the 'Like' operator in C++:", Copyright_LorriVik_g2696.ToDo, false));
        messages.Add(_g362.PassingConstantFunctionCallAsRefArg_VBToCPlus, new("C++ does not allow passing constants or function calls as 'ref' arguments:", Copyright_LorriVik_g2696.ToDo, false));
        messages.Add(_g362.NoEquivalentToTheGenericStructConstraint_VBToCPlus, new("There is no C++ template equivalent to the generic 'Structure' constraint:", Copyright_LorriVik_g2696.ToDo, true));
        // This Warning and the three that follow cover constructs emitted in a changed form, three
        // of them by way of a goto statement.
        messages.Add(_g362.ReadOnlyCollection_VBToCPlus, new("C++ has no equivalent to a 'ReadOnly' collection which allows modification of internal state:", Copyright_LorriVik_g2696.Warning, true));
        messages.Add(_g362.ExitTry_VBToCPlus, new("'Exit Try' statements have no equivalent in C++, so it has been replaced with a 'goto' statement:", Copyright_LorriVik_g2696.Warning, true));
        messages.Add(_g362.ExitStatementNotMatchingImmediatelyEnclosingBlock_VBToCPlus, new("Exit statements not matching the immediately enclosing block are converted using a 'goto' statement:", Copyright_LorriVik_g2696.Warning, true));
        messages.Add(_g362.ContinueStatementNotMatchingImmediatelyEnclosingBlock_VBToCPlus, new("Continue statements not matching the immediately enclosing block are converted using a 'goto' statement:", Copyright_LorriVik_g2696.Warning, true));
        messages.Add(_g362.CatchFilter_VBToCPlus, new("There is no C++ equivalent to catch filters:", Copyright_LorriVik_g2696.ToDo, false));
        messages.Add(_g362.NoEquivalentToAddHandler_VBToCPlus, new("C++ has no equivalent to 'AddHandler':", Copyright_LorriVik_g2696.ToDo, false));
        messages.Add(_g362.NoEquivalentToRemoveHandler_VBToCPlus, new("C++ has no equivalent to 'RemoveHandler':", Copyright_LorriVik_g2696.ToDo, false));
        messages.Add(_g362.NoEquivalentToStopStatement_VBToCPlus, new("C++ has no equivalent to the VB 'Stop' statement:", Copyright_LorriVik_g2696.ToDo, false));
        messages.Add(_g362.MultithreadLocking_VBToCPlus, new("Multithread locking is not converted to C++ unless you choose one of the options on the 'Modern C++ Options' dialog:", Copyright_LorriVik_g2696.ToDo, false));
        messages.Add(_g362.ComparisonInvolvingNullableTypeInstances_VBToCPlus, new("Comparisons involving nullable type instances will need to be rewritten since comparison rules are different between C++ optional and System.Nullable:", Copyright_LorriVik_g2696.ToDo, false));
        messages.Add(_g362.NoEquivalentToGetType_VBToCPlus, new("There is no C++ equivalent to the VB 'GetType' operator:", Copyright_LorriVik_g2696.ToDo, false));
        messages.Add(_g362.NoEvents_VBToCPlus, new("There is no direct equivalent to .NET events in C++:", Copyright_LorriVik_g2696.ToDo, false));
        messages.Add(_g362.PragmaWarning_VBToCPlus, new("C++ #pragma warning numbers are different from VB #Disable/Enable Warning numbers:", Copyright_LorriVik_g2696.ToDo, false));
        messages.Add(_g362.NoEquivalentToHandlesInCPlus_VBToCPlus, new("There is no direct equivalent to 'Handles' in C++:", Copyright_LorriVik_g2696.ToDo, true));
        messages.Add(_g362.DestructorButNoType_VBToCPlus, new("This method is a C++ destructor, but the class cannot be determined:", Copyright_LorriVik_g2696.ToDo, false));
        messages.Add(_g362.NoEquivalentToOverloadingIsTrueOperator_VBToCPlus, new("There is no equivalent to overloading the 'IsTrue' operator in C++:", Copyright_LorriVik_g2696.ToDo, false));
        messages.Add(_g362.NoEquivalentToOverloadingIsFalseOperator_VBToCPlus, new("There is no equivalent to overloading the 'IsFalse' operator in C++:", Copyright_LorriVik_g2696.ToDo, false));
        messages.Add(_g362.NoEquivalentToNonAliasedImportingOfType_VBToCPlus, new("The following line has been commented since there is no equivalent in C++ to VB's non-aliased importing of a type:", Copyright_LorriVik_g2696.Note, false));
        messages.Add(_g362.UsingBlockReplaced_VBToCPlus, new("The following 'Using' block is replaced by its C++ equivalent:", Copyright_LorriVik_g2696.Note, true));
        messages.Add(_g362.YieldKeyword_VBToCPlus, new("C++ has no equivalent to 'Yield':", Copyright_LorriVik_g2696.ToDo, false));
        messages.Add(_g362.OnErrorGoTo_VBToCPlus, new("'On Error GoTo' statements are not converted by " + App.ProductName + ":", Copyright_LorriVik_g2696.ToDo, false));
        messages.Add(_g362.CPlusHasNoDirectWayToResizeArray_VBToCPlus, new("C++ has no direct way to resize an array:", Copyright_LorriVik_g2696.ToDo, false));
        messages.Add(_g362.PartialMethods_VBToCPlus, new("C++ does not support 'partial' methods:", Copyright_LorriVik_g2696.ToDo, false));
        messages.Add(_g362.NoBaseClassDetermined_VBToCPlus, new("No base class can be determined:", Copyright_LorriVik_g2696.ToDo, false));
        // Every key used here must be a member of _g362, so a new message needs a matching member
        // there as well as a line in this method.
        messages.Add(_g362.NoCurrentClassDetermined_VBToCPlus, new("No current class can be determined:", Copyright_LorriVik_g2696.ToDo, false));
    }
}
