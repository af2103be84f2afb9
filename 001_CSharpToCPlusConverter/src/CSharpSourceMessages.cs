/*
 * Registers the converter's messages for C# source constructs that have no direct equivalent in
 * the target language or that the product does not convert. Each entry pairs a
 * LocalizableMessageID with a LocalizableMessageData holding the text, a WarningType and a boolean
 * flag. Callers pass in a shared dictionary, and this code only adds to it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Win32;

/// <summary>
/// Static with no fields, so it keeps no state of its own between calls.
/// </summary>
internal static class CSharpSourceMessages
{
/// <summary>
/// Uses Dictionary.Add, which throws ArgumentException on a key that is already present. A second
/// call on the same dictionary, or a dictionary that already holds any of these IDs, fails at the
/// first duplicate, and entries added before that point stay in it.
/// </summary>
public static void AddCSharpSourceMessages(Dictionary<LocalizableMessageID, LocalizableMessageData> LocalizableMessages)
{
	// The texts join App.TargetLanguage or App.ProductName when this method runs. A later change
	// to either value does not update messages that are already stored.
	LocalizableMessages.Add(LocalizableMessageID.LambdaReturnType_CSharpSource, new LocalizableMessageData("Explicit lambda expression return types have no equivalent in " + App.TargetLanguage + ":", WarningType.Warning, true));
	LocalizableMessages.Add(LocalizableMessageID.ExpressionLambdaAttributes_CSharpSource, new LocalizableMessageData("Attributes on lambda expressions have no equivalent in " + App.TargetLanguage + ":", WarningType.Warning, true));
	LocalizableMessages.Add(LocalizableMessageID.DeconstructionDeclarations_CSharpSource, new LocalizableMessageData(App.TargetLanguage + " has no equivalent to C# deconstruction declarations:", WarningType.ToDo, false));
	LocalizableMessages.Add(LocalizableMessageID.DeconstructionAssignments_CSharpSource, new LocalizableMessageData(App.TargetLanguage + " has no equivalent to the C# deconstruction assignments:", WarningType.ToDo, false));
	LocalizableMessages.Add(LocalizableMessageID.CoalesceOperator_CSharpSource, new LocalizableMessageData(App.TargetLanguage + " has no equivalent to the C# '??' operator:", WarningType.ToDo, false));
	// This entry and the next differ only in the keyword named and the ID, and share the same type
	// and flag.
	LocalizableMessages.Add(LocalizableMessageID.NoEquivalentToChecked_CSharpSource, new LocalizableMessageData("There is no " + App.TargetLanguage + " equivalent to 'checked' in this context:", WarningType.ToDo, true));
	LocalizableMessages.Add(LocalizableMessageID.NoEquivalentToUnchecked_CSharpSource, new LocalizableMessageData("There is no " + App.TargetLanguage + " equivalent to 'unchecked' in this context:", WarningType.ToDo, true));
	// From here, several texts name App.ProductName rather than App.TargetLanguage, since they
	// report constructs the product skips rather than ones the target language lacks.
	LocalizableMessages.Add(LocalizableMessageID.CSharpUnsafeCode_CSharpSource, new LocalizableMessageData("C# 'unsafe' code is not converted by " + App.ProductName + ":", WarningType.ToDo, false));
	LocalizableMessages.Add(LocalizableMessageID.RecordsNotConverted_CSharpSource, new LocalizableMessageData("C# 'records' are not converted by " + App.ProductName + ":", WarningType.ToDo, false));
	LocalizableMessages.Add(LocalizableMessageID.WithExpressions_CSharpSource, new LocalizableMessageData("C# 'with expressions' are not converted by " + App.ProductName + ":", WarningType.ToDo, false));
	LocalizableMessages.Add(LocalizableMessageID.NullForgivingOperator_CSharpSource, new LocalizableMessageData("There is no " + App.TargetLanguage + " equivalent to the C# 'null-forgiving operator':", WarningType.ToDo, true));
	LocalizableMessages.Add(LocalizableMessageID.NullableReferenceType_CSharpSource, new LocalizableMessageData("Nullable reference types have no equivalent in " + App.TargetLanguage + ":", WarningType.Warning, true));
	LocalizableMessages.Add(LocalizableMessageID.SwitchOnTuplePattern_CSharpSource, new LocalizableMessageData("'switch tuple patterns' are not converted by " + App.ProductName + ":", WarningType.ToDo, false));
	LocalizableMessages.Add(LocalizableMessageID.RefReturnLocalOrMethodCall_CSharpSource, new LocalizableMessageData("'ref locals' are not converted by " + App.ProductName + ":", WarningType.ToDo, true));
	LocalizableMessages.Add(LocalizableMessageID.RefReturnMethod_CSharpSource, new LocalizableMessageData("'ref return' methods are not converted by " + App.ProductName + ":", WarningType.ToDo, false));
	LocalizableMessages.Add(LocalizableMessageID.ThrowExpression_CSharpSource, new LocalizableMessageData("Throw expressions are not converted by " + App.ProductName + ":", WarningType.ToDo, true));
	LocalizableMessages.Add(LocalizableMessageID.LocalFunction_CSharpSource, new LocalizableMessageData("Local functions are not converted by " + App.ProductName + ":", WarningType.ToDo, false));
	LocalizableMessages.Add(LocalizableMessageID.CaseWhenClause_CSharpSource, new LocalizableMessageData(App.TargetLanguage + " has no equivalent to the C# 'when' clause in 'case' statements:", WarningType.ToDo, true));
	LocalizableMessages.Add(LocalizableMessageID.CasePatternVariable_CSharpSource, new LocalizableMessageData(App.TargetLanguage + " has no equivalent to C# pattern variables in 'case' statements:", WarningType.ToDo, true));
	LocalizableMessages.Add(LocalizableMessageID.IsOperatorPatternVariable_CSharpSource, new LocalizableMessageData(App.TargetLanguage + " has no equivalent to C# pattern variables in 'is' expressions:", WarningType.ToDo, true));
	// The last two entries are both Warnings with the flag set to true and differ only in the
	// struct kind.
	LocalizableMessages.Add(LocalizableMessageID.ReadOnlyStruct_CSharpSource, new LocalizableMessageData(App.TargetLanguage + " has no equivalent to the C# readonly struct:", WarningType.Warning, true));
	LocalizableMessages.Add(LocalizableMessageID.RefStruct_CSharpSource, new LocalizableMessageData(App.TargetLanguage + " has no equivalent to the C# ref struct:", WarningType.Warning, true));
}
}
