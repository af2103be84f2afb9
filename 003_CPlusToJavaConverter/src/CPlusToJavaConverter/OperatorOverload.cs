/*
 * Represents one overloaded operator of a converted class and rewrites a single line so that a use
 * of that operator on a given variable becomes a Java method call. The constructors fix the
 * operator, the replacement method name, and whether the call is static (Class.m(a, b)) or on the
 * instance (a.m(b)); cast overloads also keep the cast type text. ConvertOperatorUse inspects the
 * text around the variable's span, variableStart up to variableEnd. It handles casts, binary
 * operators with the variable on either side, prefix unary operators and postfix increment or
 * decrement, and relocates the variable after each rewrite so the caller's indices follow the new
 * text. Operator uses nested inside a newly built call are passed on to OperatorCallConverter.
 */
using System.Collections.Generic;

namespace CPlusToJavaConverter
{
    /// <summary>
    /// Describes an overloaded C++ operator and converts uses of it into Java method calls.
    /// </summary>
    internal class OperatorOverload
    {
        /// <summary>
        /// The cast type exactly as written, used to find the "(type)" text in the line. Only the
        /// cast constructor sets it.
        /// </summary>
        private readonly string castTypeName;

        /// <summary>
        /// The overloaded operator.
        /// </summary>
        public OperatorType Operator { get; private set; }

        /// <summary>
        /// Whether the replacement method is called on the class instead of on the operand.
        /// </summary>
        public bool IsStatic { get; private set; }

        /// <summary>
        /// The target type of a conversion operator.
        /// </summary>
        public ParsedType CastType { get; private set; }

        /// <summary>
        /// The name of the method that replaces the operator.
        /// </summary>
        public string MethodName { get; private set; }

        /// <summary>
        /// For a plain operator the method name comes from OperatorNames, and the call is always
        /// static.
        /// </summary>
        public OperatorOverload(OperatorType operatorType)
        {
            Operator = operatorType;
            MethodName = OperatorNames.GetMethodName(Operator);
            IsStatic = true;
        }

        /// <summary>
        /// For a conversion operator the method name is derived from the cast type. IsStatic stays
        /// false unless App.UseStaticCastMethods is set.
        /// </summary>
        public OperatorOverload(string castTypeName)
        {
            Operator = OperatorType.OpExplicitCast;
            MethodName = OperatorNames.GetCastMethodName(castTypeName);
            this.castTypeName = castTypeName;
            CastType = TypeHelper.ParseType(castTypeName);
            if (App.UseStaticCastMethods)
                IsStatic = true;
        }

        /// <summary>
        /// The caller supplies the method name and the static choice directly. CastType and the
        /// cast type text stay unset here.
        /// </summary>
        public OperatorOverload(OperatorType operatorType, string methodName, bool isStatic)
        {
            Operator = operatorType;
            MethodName = methodName;
            IsStatic = isStatic;
        }

        /// <summary>
        /// lineChanged stays false unless OperatorCallConverter sets it while converting operator
        /// uses nested in a newly built call.
        /// </summary>
        public void ConvertUse(ref string line, string className, string variableName, bool isStatementContext, out bool lineChanged,
                               List<OperatorOverload> overloads, List<string> linesToInsert, ref int lineIndex, ref int variableStart, ref int variableEnd)
        {
            ConvertOperatorUse(ref line, className, variableName, isStatementContext, out lineChanged, overloads, linesToInsert, ref lineIndex, ref variableStart, ref variableEnd);
        }

        /// <summary>
        /// Runs the same conversion outside statement context and discards lineChanged.
        /// </summary>
        public void ConvertUse(ref string line, string className, string variableName,
                               List<OperatorOverload> overloads, List<string> linesToInsert, ref int lineIndex, ref int variableStart, ref int variableEnd)
        {
            bool lineChanged;
            ConvertOperatorUse(ref line, className, variableName, false, out lineChanged, overloads, linesToInsert, ref lineIndex, ref variableStart, ref variableEnd);
        }

        private void ConvertOperatorUse(ref string line, string className, string variableName, bool isStatementContext, out bool lineChanged,
                                        List<OperatorOverload> overloads, List<string> linesToInsert, ref int lineIndex, ref int variableStart, ref int variableEnd)
        {
            // Assigned first because the out parameter must be set on every return path, and most
            // paths never reach OperatorCallConverter.
            lineChanged = false;

            // When instance operator methods are enabled, these operators are left as written.
            // Addition, division, bitwise and logical and/or, casts and unary operators still go
            // on.
            if (App.UseInstanceOperatorMethods)
            {
                switch (Operator)
                {
                    case OperatorType.OpEquality:
                    case OperatorType.OpExclusiveOr:
                    case OperatorType.OpGreaterThan:
                    case OperatorType.OpGreaterThanOrEqual:
                    case OperatorType.OpInequality:
                    case OperatorType.OpLeftShift:
                    case OperatorType.OpLessThan:
                    case OperatorType.OpLessThanOrEqual:
                    case OperatorType.OpModulus:
                    case OperatorType.OpMultiply:
                    case OperatorType.OpRightShift:
                    case OperatorType.OpSubtraction:
                        return;
                }
            }

            // A cast is rewritten only when "(type)" directly precedes the variable. The replaced
            // span runs from the cast's opening parenthesis to variableEnd, so "(T)x" becomes
            // "x.M()" or "C.M(x)", where M is MethodName and C is the class name.
            if (Operator == OperatorType.OpExplicitCast)
            {
                // variableStart must be positive so that variableStart - 1 is a valid index; a
                // variable at the start of the line cannot have a cast before it.
                if (variableStart > 0)
                {
                    string cast = "(" + castTypeName + ")";
                    if (CSharpCode.PrecedesAt(line, variableStart - 1, cast, true, true, true))
                    {
                        // Searching backwards from just before the variable finds the nearest cast
                        // text, the one PrecedesAt matched.
                        int castStart = TextSearch.LastIndexOf(line, cast, variableStart - 1);
                        // The instance form is used when instance operator methods are enabled,
                        // even for a static cast overload.
                        if (App.UseInstanceOperatorMethods || !IsStatic)
                        {
                            line = CSharpCode.ReplaceAt(line, castStart, variableEnd - castStart, variableName + "." + MethodName + "()");
                            return;
                        }
                        line = CSharpCode.ReplaceAt(line, castStart, variableEnd - castStart, className + "." + MethodName + "(" + variableName + ")");
                    }
                }
                return;
            }

            // operatorText is the symbol searched for in the line. methodName is MethodName after
            // MethodNames.Adjust for this class, and it may differ from it.
            string operatorText = OperatorNames.GetOperatorSymbol(Operator);
            string methodName = MethodNames.Adjust(MethodName, className);

            switch (Operator)
            {
                case OperatorType.OpAddition:
                case OperatorType.OpBitwiseAnd:
                case OperatorType.OpBitwiseOr:
                case OperatorType.OpLogicalAnd_CPlusToJava:
                case OperatorType.OpLogicalOr_CPlusToJava:
                case OperatorType.OpDivision:
                case OperatorType.OpEquality:
                case OperatorType.OpExclusiveOr:
                case OperatorType.OpGreaterThan:
                case OperatorType.OpGreaterThanOrEqual:
                case OperatorType.OpInequality:
                case OperatorType.OpLeftShift:
                case OperatorType.OpLessThan:
                case OperatorType.OpLessThanOrEqual:
                case OperatorType.OpModulus:
                case OperatorType.OpMultiply:
                case OperatorType.OpRightShift:
                case OperatorType.OpSubtraction:
                {
                    // the variable is the left operand:
                    if (CSharpCode.FollowsAt(line, variableEnd, operatorText, true, true, true))
                    {
                        // The operator symbol follows the variable, so the variable is the left
                        // operand. convertRight is cleared below when the symbol is only the start
                        // of a longer operator.
                        bool convertRight = true;
                        switch (Operator)
                        {
                            case OperatorType.OpAddition:
                            case OperatorType.OpBitwiseAnd:
                            case OperatorType.OpBitwiseOr:
                            case OperatorType.OpLogicalAnd_CPlusToJava:
                            case OperatorType.OpLogicalOr_CPlusToJava:
                            case OperatorType.OpDivision:
                            case OperatorType.OpExclusiveOr:
                            case OperatorType.OpLeftShift:
                            case OperatorType.OpModulus:
                            case OperatorType.OpMultiply:
                            case OperatorType.OpRightShift:
                            case OperatorType.OpSubtraction:
                                // For arithmetic, bitwise, logical and shift operators,
                                // ExpressionHelper first tries to handle a compound assignment
                                // such as x += y. If it succeeds, the conversion ends; comparisons
                                // and equality skip this step.
                                if (ExpressionHelper.TryConvertCompoundAssignment(ref line, variableName, operatorText, variableEnd))
                                    return;
                                break;
                        }

                        // The longer symbols begin with the same character, so '>' would also
                        // match the start of '>>' or '>='. These checks keep x >> y and x >= y
                        // from being taken as x > y; the same is done for '<' with '<<', '<=' and
                        // '<>', for '+' with '++' and for '-' with '--'.
                        if (convertRight && Operator == OperatorType.OpGreaterThan)
                        {
                            if (CSharpCode.FollowsAt(line, variableEnd, ">>", true, true, true) || CSharpCode.FollowsAt(line, variableEnd, ">=", true, true, true))
                                convertRight = false;
                        }
                        else if (convertRight && Operator == OperatorType.OpLessThan)
                        {
                            if (CSharpCode.FollowsAt(line, variableEnd, "<<", true, true, true) || CSharpCode.FollowsAt(line, variableEnd, "<=", true, true, true) ||
                                CSharpCode.FollowsAt(line, variableEnd, "<>", true, true, true))
                                convertRight = false;
                        }
                        else if (convertRight && Operator == OperatorType.OpAddition)
                        {
                            if (CSharpCode.FollowsAt(line, variableEnd, "++", true, true, true))
                                convertRight = false;
                        }
                        else if (convertRight && Operator == OperatorType.OpSubtraction && CSharpCode.FollowsAt(line, variableEnd, "--", true, true, true))
                            convertRight = false;

                        if (convertRight)
                        {
                            // operandStart is the first index after the operator symbol. The
                            // symbol is searched from variableEnd, so whitespace before the
                            // operator is skipped.
                            int operandStart = TextSearch.IndexOf(line, operatorText, variableEnd) + operatorText.Length;
                            bool dereferenced;
                            // A leading '*' dereference on the right operand is deleted from the
                            // line. The dereferenced flag drives the parenthesis handling below.
                            if (operandStart < line.Length && CSharpCode.NextNonWhitespaceChar(line, operandStart) == '*')
                            {
                                int starIndex = line.IndexOf('*', operandStart);
                                line = line.Remove(starIndex, 1);
                                dereferenced = true;
                            }
                            else
                                dereferenced = false;

                            // Reads the whole right operand. If the operator is '+' and the
                            // operand is a string expression, the line is left as plain
                            // concatenation.
                            string operand = ExpressionHelper.GetExpressionAfter(line, operandStart - 1, ExpressionOptions.None);
                            if (Operator == OperatorType.OpAddition && TypeHelper.IsStringExpression(operand.Trim()))
                                return;

                            if (operand.Length > 0)
                            {
                                // After a '*' is removed, parentheses wrapping the operand, as in
                                // x == *(p), are removed from both the operand and the line. This
                                // happens only when the matched pair spans the whole trimmed
                                // operand; for "(p)" the span is 1 + 2 = 3, which equals its
                                // length.
                                if (dereferenced && CSharpCode.FollowsAt(operand, 0, '(', true) && CSharpCode.PrecedesAt(operand, -1, ')', true))
                                {
                                    int openParen = line.IndexOf('(', operandStart - 1);
                                    int closeParen = Brackets.FindMatchingParenthesis(line, openParen);
                                    if (1 + closeParen - openParen == operand.Trim().Length)
                                    {
                                        int operandOpenParen = operand.IndexOf('(');
                                        int operandCloseParen = operand.LastIndexOf(')');
                                        // The closing parenthesis is removed before the opening
                                        // one so that the earlier index is not shifted by the
                                        // first removal; the same order is used in the line.
                                        operand = operand.Remove(operandCloseParen, 1);
                                        operand = operand.Remove(operandOpenParen, 1);
                                        line = line.Remove(closeParen, 1);
                                        line = line.Remove(openParen, 1);
                                    }
                                }

                                // A comparison with null stays an ordinary Java reference
                                // comparison and is not turned into a call.
                                if ((Operator == OperatorType.OpEquality || Operator == OperatorType.OpInequality) && operand.Trim() == "null")
                                    return;

                                // operandEnd is inclusive: it is the last character of the
                                // operand. The replaced length, 1 + operandEnd - variableStart,
                                // covers the variable, the operator and the operand; for example,
                                // a variable at 4 and an operand ending at 10 gives 7.
                                int operandEnd = TextSearch.IndexOf(line, operand, operandStart) + operand.Length - 1;
                                string call;
                                // Static gives C.m(a, b); instance gives a.m(b), where a is the
                                // variable and b is the trimmed operand.
                                if (IsStatic)
                                    call = className + "." + methodName + "(" + variableName + ", " + operand.Trim() + ")";
                                else
                                    call = variableName + "." + methodName + "(" + operand.Trim() + ")";

                                line = CSharpCode.ReplaceAt(line, variableStart, 1 + operandEnd - variableStart, call);
                                // If a stop was raised during the replacement, work ends here with
                                // the indices not yet updated.
                                if (App.STOP_PROCESSING_CURRENT_FILE)
                                    return;

                                // callStart and callEnd bound the new call so that
                                // OperatorCallConverter can convert further operator uses inside
                                // it. If that moves callStart, variableStart is shifted by the
                                // same amount.
                                int callStart = variableStart;
                                int callEnd = variableStart + call.Length;
                                int originalCallStart = callStart;
                                OperatorCallConverter.ConvertOperatorCalls(ref line, call, className, overloads, linesToInsert, isStatementContext, out lineChanged, ref lineIndex, ref callStart, ref callEnd);
                                if (originalCallStart != callStart)
                                    variableStart += callStart - originalCallStart;

                                int previousStart = variableStart;
                                // Finds the variable again from its old start. If it does not
                                // occur at or after that point, the last occurrence before it is
                                // taken, and variableEnd is recomputed from the name's length.
                                variableStart = CSharpCode.GetStringIndex(line, variableName, variableStart, true);
                                if (variableStart == -1)
                                    variableStart = CSharpCode.GetLastStringIndex(line, variableName, previousStart, true);
                                variableEnd = variableStart + variableName.Length;
                            }
                        }
                    }

                    // the variable is the right operand:
                    if (variableStart <= 0 || !CSharpCode.PrecedesAt(line, variableStart - 1, operatorText, true, true, true) || !IsStatic)
                        return;

                    // Reached only when the operator symbol directly precedes the variable and the
                    // overload is static. This also runs after a left-operand rewrite, using the
                    // updated indices.
                    bool convertLeft = true;
                    // A '(', '.' or '[' after the variable means it is only the start of a call, a
                    // member access or an index, so the left side is not folded in.
                    if (variableEnd < line.Length)
                    {
                        char next = CSharpCode.NextNonWhitespaceChar(line, variableEnd);
                        if (next == '(' || next == '.' || next == '[')
                            convertLeft = false;
                    }

                    // These are the same longer-symbol checks as above, looking backwards; for
                    // example, a '>' just before the variable may be the end of '>>' or '>='.
                    if (convertLeft && Operator == OperatorType.OpGreaterThan)
                    {
                        if (CSharpCode.PrecedesAt(line, variableStart - 1, ">>", true, true, true) || CSharpCode.PrecedesAt(line, variableStart - 1, ">=", true, true, true))
                            convertLeft = false;
                    }
                    else if (convertLeft && Operator == OperatorType.OpLessThan)
                    {
                        if (CSharpCode.PrecedesAt(line, variableStart - 1, "<<", true, true, true) || CSharpCode.PrecedesAt(line, variableStart - 1, "<=", true, true, true) ||
                            CSharpCode.PrecedesAt(line, variableStart - 1, "<>", true, true, true))
                            convertLeft = false;
                    }
                    else if (convertLeft && Operator == OperatorType.OpAddition)
                    {
                        if (CSharpCode.PrecedesAt(line, variableStart - 1, "++", true, true, true))
                            convertLeft = false;
                    }
                    else if (convertLeft && Operator == OperatorType.OpSubtraction && CSharpCode.PrecedesAt(line, variableStart - 1, "--", true, true, true))
                        convertLeft = false;

                    if (!convertLeft)
                        return;

                    // operatorStart is the nearest operator symbol before the variable, and the
                    // left operand is the expression that ends just before it.
                    int operatorStart = TextSearch.LastIndexOf(line, operatorText, variableStart - 1);
                    string leftOperand = ExpressionHelper.GetExpressionBefore(line, operatorStart, ExpressionOptions.None);
                    // String concatenation, an empty left operand and comparisons with null all
                    // leave the line unchanged.
                    if ((Operator == OperatorType.OpAddition && TypeHelper.IsStringExpression(leftOperand.Trim())) || leftOperand.Length <= 0 ||
                        ((Operator == OperatorType.OpEquality || Operator == OperatorType.OpInequality) && leftOperand.Trim() == "null"))
                        return;

                    // The replacement spans from the start of the left operand to the end of the
                    // variable, so "a * x" becomes C.m(a, x).
                    int leftStart = TextSearch.LastIndexOf(line, leftOperand, variableStart);
                    int rightEnd = variableStart + variableName.Length;
                    string leftCall = className + "." + methodName + "(" + leftOperand.Trim() + ", " + variableName + ")";

                    line = CSharpCode.ReplaceAt(line, leftStart, rightEnd - leftStart, leftCall);
                    if (App.STOP_PROCESSING_CURRENT_FILE)
                        return;

                    int leftCallStart = leftStart;
                    int leftCallEnd = leftStart + leftCall.Length;
                    OperatorCallConverter.ConvertOperatorCalls(ref line, leftCall, className, overloads, linesToInsert, isStatementContext, out lineChanged, ref lineIndex, ref leftCallStart, ref leftCallEnd);

                    // The search starts at leftStart, where the new call begins, because the
                    // variable now sits inside the call's argument list.
                    variableStart = CSharpCode.GetStringIndex(line, variableName, leftStart, true);
                    if (variableStart == -1)
                        variableStart = CSharpCode.GetLastStringIndex(line, variableName, leftStart, true);
                    variableEnd = variableStart + variableName.Length;
                    return;
                }
                // Unary operators go on to the prefix and postfix handling below; any other
                // operator type returns unchanged.
                case OperatorType.OpDecrement:
                case OperatorType.OpIncrement:
                case OperatorType.OpLogicalNot:
                case OperatorType.OpOnesComplement:
                case OperatorType.OpUnaryNegation:
                case OperatorType.OpUnaryPlus:
                    break;
                default:
                    return;
            }

            // prefix use of a unary operator:
            if (CSharpCode.PrecedesAt(line, variableStart - 1, operatorText, true, true, true))
            {
                // This is a prefix use, since the symbol directly precedes the variable. If '.' or
                // '[' follows the variable, the operator applies to a member or element, so
                // nothing changes.
                char next = CSharpCode.NextNonWhitespaceChar(line, variableEnd);
                if (next == '.' || next == '[')
                    return;

                // A '+' just before the variable may end a '++', and a '-' may end a '--'; those
                // are left for the increment and decrement overloads.
                if (Operator == OperatorType.OpUnaryPlus)
                {
                    if (CSharpCode.PrecedesAt(line, variableStart - 1, "++", true, true, true))
                        return;
                }
                else if (Operator == OperatorType.OpUnaryNegation && CSharpCode.PrecedesAt(line, variableStart - 1, "--", true, true, true))
                    return;

                int prefixStart = TextSearch.LastIndexOf(line, operatorText, variableStart);
                // For '-' and '+', a preceding letter, digit, '_', ')' or ']' marks a binary use
                // such as a - x, so the line is left alone. A symbol at index 0 is always treated
                // as prefix.
                if (Operator == OperatorType.OpUnaryNegation || Operator == OperatorType.OpUnaryPlus)
                {
                    if (prefixStart > 0)
                    {
                        char previous = CSharpCode.PreviousNonWhitespaceChar(line, prefixStart - 1);
                        if (WordHelper.IsLetter(previous) || char.IsDigit(previous) || previous == '_' || previous == ')' || previous == ']')
                            return;
                    }
                }

                if (IsStatic)
                    line = CSharpCode.ReplaceAt(line, prefixStart, variableEnd - prefixStart, className + "." + methodName + "(" + variableName + ")");
                else
                    line = CSharpCode.ReplaceAt(line, prefixStart, variableEnd - prefixStart, variableName + "." + methodName + "()");

                // prefixStart is where the new call begins, so searching from it finds the
                // variable inside that call.
                variableStart = CSharpCode.GetStringIndex(line, variableName, prefixStart, true);
                variableEnd = variableStart + variableName.Length;
                return;
            }
            else if (App.ConvertIncrementOperators || App.UseInstanceOperatorMethods)
            {
                // postfix increment or decrement:
                if (Operator == OperatorType.OpDecrement || Operator == OperatorType.OpIncrement)
                {
                    // Postfix handling runs only when increment conversion or instance operator
                    // methods are enabled. It also needs linesToInsert, because a postfix inside a
                    // larger statement is moved to a new line.
                    if (CSharpCode.FollowsAt(line, variableEnd, operatorText, true, true, true) && linesToInsert != null)
                    {
                        int postfixStart = TextSearch.IndexOf(line, operatorText, variableEnd);
                        // If removing the postfix symbol leaves only the variable and an optional
                        // ';', the line is a bare statement. It is rewritten as a single call with
                        // the line's indentation kept; for example, "    x++;" becomes "
                        // C.m(x);".
                        if (line.Remove(postfixStart, operatorText.Length).Trim().TrimEnd(';') == variableName)
                        {
                            if (IsStatic)
                            {
                                line = CSharpCode.GetIndentation(line) + className + "." + methodName + "(" + variableName + ");";
                                variableStart = CSharpCode.GetStringIndex(line, variableName, variableStart, true);
                                variableEnd = variableStart + variableName.Length;
                                return;
                            }
                            line = CSharpCode.GetIndentation(line) + variableName + "." + methodName + "();";
                            return;
                        }

                        // In a for header, a postfix preceded by ';' is the update clause and is
                        // replaced in place, so "...; x++)" becomes "...; C.m(x))".
                        if (CSharpCode.FollowsAt(line, 0, "for", true, false, true) && CSharpCode.PreviousNonWhitespaceChar(line, variableStart - 1) == ';')
                        {
                            int postfixEnd = postfixStart + operatorText.Length;
                            if (IsStatic)
                            {
                                line = CSharpCode.ReplaceAt(line, variableStart, postfixEnd - variableStart, className + "." + methodName + "(" + variableName + ")");
                                variableStart = CSharpCode.GetStringIndex(line, variableName, variableStart, true);
                                variableEnd = variableStart + variableName.Length;
                                return;
                            }
                            line = CSharpCode.ReplaceAt(line, variableStart, postfixEnd - variableStart, variableName + "." + methodName + "()");
                            return;
                        }

                        string trimmedLine = line.TrimStart();
                        // A postfix anywhere else in an if, else if, while or for line is not
                        // moved; a conversion problem is recorded instead.
                        if (CSharpCode.FollowsAt(trimmedLine, 0, "if", false, false, true) || CSharpCode.FollowsAt(trimmedLine, 0, "else if", false, false, true) ||
                            CSharpCode.FollowsAt(trimmedLine, 0, "while", false, false, true) || CSharpCode.FollowsAt(trimmedLine, 0, "for", false, false, true))
                        {
                            ConversionProblems.Add(CSharpConversionProblemType.CallsToPostIncrementAndPostIncrementInControlStatements_CPlusToJava);
                            return;
                        }

                        // Otherwise the symbol is deleted from the line and a separate call
                        // statement is inserted at lineIndex + 1, and the advanced lineIndex goes
                        // back to the caller. For example, with lineIndex 5, "y = x++;" becomes "y
                        // = x;" and the call is inserted at index 6.
                        lineIndex = lineIndex + 1;
                        int insertAt = lineIndex;
                        line = line.Remove(postfixStart, operatorText.Length);
                        string statement;
                        // The inserted statement uses CSharpCode.Indentation, not the current
                        // line's indentation.
                        if (IsStatic)
                            statement = CSharpCode.Indentation + className + "." + methodName + "(" + variableName + ");";
                        else
                            statement = CSharpCode.Indentation + variableName + "." + methodName + "();";
                        linesToInsert.Insert(insertAt, statement);
                    }
                }
            }
        }
    }
}
