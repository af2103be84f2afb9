/*
 * Fills a caller-supplied dictionary with the text, severity and flag of each comment kind the VB
 * converter can attach to its output. The 24 messages are built when the method runs, so they
 * embed whatever App.TargetLanguageName and App.ProductName hold at that moment. The dictionary is
 * only written to here; reading and emitting the comments is left to its owner.
 */
using System;
using System.Collections.Generic;

internal static class VBConversionCommentTexts
{
	/// <summary>
	/// Dictionary.Add throws ArgumentException on a repeated key, so this must run once per
	/// dictionary, and the dictionary must not already hold any of these kinds. Each entry's
	/// severity separates Notes that explain a change, Warnings where behaviour may differ, and
	/// Tasks that need manual conversion.
	/// </summary>
	public static void AddVBComments(Dictionary<CommentKind, ConversionComment> comments)
	{
		comments.Add(CommentKind.ForEachVariablesOnlyDeclaredInHeader, new ConversionComment("Commented this declaration since looping variables in 'foreach' loops are declared in the 'foreach' header in " + App.TargetLanguageName + ":", CommentSeverity.Note, false));
		comments.Add(CommentKind.SelectCase, new ConversionComment("The following VB 'Select Case' included either a non-ordinal switch expression or non-ordinal, range-type, or non-constant 'Case' expressions and was converted to " + App.TargetLanguageName + " 'if-else' logic:", CommentSeverity.Note, false));
		comments.Add(CommentKind.OpExplicit, new ConversionComment("Occurrences of 'op_Explicit' must be converted manually:", CommentSeverity.Task, false));
		comments.Add(CommentKind.ConstructorButNoType, new ConversionComment("This method is a constructor, but no class name was found:", CommentSeverity.Task, false));
		comments.Add(CommentKind.LikeOperator, new ConversionComment("There is no equivalent in " + App.TargetLanguageName + " to the VB 'Like' operator:", CommentSeverity.Task, false));
		// Boolean casts are split by target: signed or floating-point targets get a Note, and
		// unsigned targets (next entry) get a Warning. Both carry a true flag.
		comments.Add(CommentKind.CastOfBooleanToSignedIntegerOrFloatingPoint, new ConversionComment("Casts of Boolean values in VB to signed integer types or floating point types yield -1 for True and 0 for False:", CommentSeverity.Note, true));
		comments.Add(CommentKind.CastOfBooleanToUnsignedInteger, new ConversionComment("Casts of Boolean values in VB to unsigned integer types yield the unsigned max value for True and 0 for False:", CommentSeverity.Warning, true));
		comments.Add(CommentKind.StringLiteralCloseNotFound, new ConversionComment("The end of a string literal in the following statement was not found:", CommentSeverity.Task, false));
		comments.Add(CommentKind.CTypeTargetIsGenericTypeParameter, new ConversionComment("Casting to a generic type parameter may result in a runtime exception:", CommentSeverity.Warning, true));
		comments.Add(CommentKind.TargetLanguageDoesNotAllowImportingXMLNamespaces, new ConversionComment(App.TargetLanguageName + " does not allow importing XML namespaces:", CommentSeverity.Task, false));
		comments.Add(CommentKind.CallToVBErrFunction, new ConversionComment("Calls to the VB 'Err' function are not converted by " + App.ProductName + ":", CommentSeverity.Task, false));
		comments.Add(CommentKind.ExceptionVariablesOnlyDeclaredInCatch, new ConversionComment("Commented this declaration since exception variables are declared in the 'catch' statement in " + App.TargetLanguageName + ":", CommentSeverity.Note, false));
		comments.Add(CommentKind.AppConvertsFromVBDotNetNotVB6, new ConversionComment(App.ProductName + " converts from VB(.NET), not VB6:", CommentSeverity.Warning, false));
		// The step-direction and For-loop ending texts both concern VB For semantics; only the
		// step case is a Warning with a true flag.
		comments.Add(CommentKind.StepIncrementNotConfirmedPositiveOrNegative, new ConversionComment("The step increment was not confirmed to be either positive or negative - confirm that the stopping condition is appropriate:", CommentSeverity.Warning, true));
		comments.Add(CommentKind.NoEquivalentToVBImplicitOnceOnlyVariableInitializationWithinLoops, new ConversionComment("There is no " + App.TargetLanguageName + " equivalent to VB's implicit 'once only' variable initialization within loops, so the following variable declaration has been placed prior to the loop:", CommentSeverity.Note, false));
		comments.Add(CommentKind.OnErrorResumeNextStatementNotConverted, new ConversionComment("The 'On Error Resume Next' statement is not converted by " + App.ProductName + ":", CommentSeverity.Task, false));
		comments.Add(CommentKind.OnErrorGotoNegativeOneNotConverted, new ConversionComment("The 'On Error GoTo -1' statement is not converted by " + App.ProductName + ":", CommentSeverity.Task, false));
		comments.Add(CommentKind.ResumeNextStatementNotConverted, new ConversionComment("The 'Resume Next' statement is not converted by " + App.ProductName + ":", CommentSeverity.Task, false));
		comments.Add(CommentKind.ResumeStatementNotConverted, new ConversionComment("The simple 'Resume' statement is not converted by " + App.ProductName + ":", CommentSeverity.Task, false));
		comments.Add(CommentKind.ReDimCouldNotBeResolved, new ConversionComment("The following 'ReDim' could not be resolved. A possible reason may be that the object of the ReDim was not declared as an array:", CommentSeverity.Task, false));
		comments.Add(CommentKind.ExitSelectMustBeManuallyConverted, new ConversionComment("The following 'Exit Select' statement must be manually converted since the original 'Select' statement was not converted to a " + App.TargetLanguageName + " 'switch' statement:", CommentSeverity.Task, false));
		comments.Add(CommentKind.InsertedReturnStatement, new ConversionComment("Inserted the following 'return' since all code paths must return a value in " + App.TargetLanguageName + ":", CommentSeverity.Note, false));
		// The "..." inside this message is part of the stored text itself.
		comments.Add(CommentKind.ForLoopEndingConditionTempVarCreated, new ConversionComment("The ending condition of VB 'For' loops is tested only on entry to the loop. " + App.ProductName + " has created a temporary variable in order to use the initial value of ... for every iteration:", CommentSeverity.Note, false));
		comments.Add(CommentKind.MyClassKeyword, new ConversionComment(App.TargetLanguageName + " does not have an equivalent to VB's 'MyClass' keyword:", CommentSeverity.Task, true));
	}
}
