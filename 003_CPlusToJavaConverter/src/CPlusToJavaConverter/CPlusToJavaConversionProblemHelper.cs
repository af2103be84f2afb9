/*
 * Fills a caller-supplied dictionary with the Java-specific conversion problem descriptions. Each
 * entry is keyed by its problem type and carries message text, a severity and a boolean flag.
 * Initialize1 expects a dictionary that holds none of these keys yet, because Dictionary.Add
 * throws ArgumentException on a duplicate key. The right-shift-not-replaced text is also a public
 * property, so it can be read without the dictionary.
 */
using System.Diagnostics.CodeAnalysis;

namespace CPlusToJavaConverter
{
    /// <summary>
    /// Defines the conversion problem descriptions specific to Java output.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1020:AvoidNamespacesWithFewTypes")]
    [SuppressMessage("Microsoft.Design", "CA1052:StaticHolderTypesShouldBeSealed")]
    internal static class CPlusToJavaConversionProblemHelper
    {
        /// <summary>
        /// Adds ten entries in order. If the dictionary already holds any of these keys, such as on
        /// a second call, Add throws at that entry and the entries after it are not added.
        /// </summary>
        public static void Initialize1(System.Collections.Generic.Dictionary<CSharpConversionProblemType, CSharpConversionProblemDescription> cpToCSlist)
        {
            cpToCSlist.Add(CSharpConversionProblemType.MainMethodReturnsInteger_JavaTarget, new CSharpConversionProblemDescription("This 'main' method returns 'int', which is not allowed in Java:", CSharpConversionProblemSeverity.ToDo, false));
            cpToCSlist.Add(CSharpConversionProblemType.InstantiationOfArrayOfGenericTypeParamConverted_JavaTarget, new CSharpConversionProblemDescription("Java does not allow direct instantiation of arrays of generic type parameters:", CSharpConversionProblemSeverity.Warning, true));
            cpToCSlist.Add(CSharpConversionProblemType.ArithmeticOperationInvolvingNullableTypeInstances_JavaTarget, new CSharpConversionProblemDescription("Arithmetic operations involving nullable type instances are not converted to null-value logic:", CSharpConversionProblemSeverity.ToDo, false));
            cpToCSlist.Add(CSharpConversionProblemType.BitwiseOperationInvolvingNullableTypeInstances_JavaTarget, new CSharpConversionProblemDescription("Bitwise operations involving nullable type instances are not converted to null-value logic:", CSharpConversionProblemSeverity.ToDo, false));
            cpToCSlist.Add(CSharpConversionProblemType.UnsignedType_JavaTarget, new CSharpConversionProblemDescription("Unsigned integer types have no direct equivalent in Java:", CSharpConversionProblemSeverity.Warning, true));
            // This entry and the next form a pair: this one covers a left operand known to have
            // been unsigned, the next one an operand not confirmed unsigned. Both are warnings.
            cpToCSlist.Add(CSharpConversionProblemType.RightShiftReplaced_JavaTarget, new CSharpConversionProblemDescription("The right shift operator was replaced by Java's logical right shift operator since the left operand was originally of an unsigned type, but you should confirm this replacement:", CSharpConversionProblemSeverity.Warning, false));
            // Takes its text from RightShiftNotReplacedMessage instead of a literal, so the
            // dictionary entry and direct readers of the property see identical wording.
            cpToCSlist.Add(CSharpConversionProblemType.RightShiftNotReplaced_JavaTarget, new CSharpConversionProblemDescription(RightShiftNotReplacedMessage, CSharpConversionProblemSeverity.Warning, false));

            // The message starts with an ellipsis, so the keyword itself is not part of the stored
            // description.
            cpToCSlist.Add(CSharpConversionProblemType.KeywordSoChangeName_JavaTarget, new CSharpConversionProblemDescription("... is a keyword in Java. Change the name:", CSharpConversionProblemSeverity.ToDo, false));

            cpToCSlist.Add(CSharpConversionProblemType.NoPreprocessor_JavaTarget, new CSharpConversionProblemDescription("There is no preprocessor in Java:", CSharpConversionProblemSeverity.ToDo, false));

            cpToCSlist.Add(CSharpConversionProblemType.FollowingPackageShouldBeSavedToSeparateFile_JavaTarget, new CSharpConversionProblemDescription("The following package should be saved to a separate file:", CSharpConversionProblemSeverity.ToDo, false));
        }

        /// <summary>
        /// The message given when a right shift was not replaced by Java's logical right shift.
        /// </summary>
        public static string RightShiftNotReplacedMessage
        {
            // Returns the same literal on every call; editing it changes the text of the
            // dictionary entry added in Initialize1.
            get
            {
                return "The right shift operator was not replaced by Java's logical right shift operator since the left operand was not confirmed to be of an unsigned type, but you should review whether the logical right shift operator (>>>) is more appropriate:";
            }
        }
    }
}
