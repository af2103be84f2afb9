/*
 * Rewrites single lines of converted VB code in place: each method takes the line by ref and swaps
 * VB operator keywords, operator-method calls, access and static modifiers, and With headers for
 * target-language forms. Most rewrites find an operand with CSUtil.GetLeftExpr or GetRightExpr,
 * ask TypeResolver for its type, and use that type to pick a logical, bitwise or cast form. Type
 * knowledge comes from the shared LocalDeclarations and MemberDeclarations instances.
 * ConvertWithStatement adds its temporary variable to LocalDeclarations so later lines can resolve
 * it. The search loops check App.CancelledByUser on each pass and return at once, which can leave
 * the line partly rewritten.
 */
using System;
using System.Collections.Generic;
using System.Text;

internal static partial class Declaration
{
    /// <summary>
    /// Converts Xor, And, Or, OrElse, AndAlso and Not in one line, then turns negated null checks
    /// into != comparisons. The passes run in a fixed order: the Or pass still looks for the
    /// literal word AndAlso, so OrElse and AndAlso are replaced only after it.
    /// </summary>
    public static void ConvertLogicalOperators(ref string result)
    {
        // Each search index starts at -1 so that the first search begins at position 0; later
        // searches resume one past the last match.
        int xorIndex = -1;
        int andIndex, orIndex, notIndex;

        //Convert Xor to ^ and group logical operands on either side.
        while ((xorIndex = StringHelper.IndexOfText(result, Common.XorKeyword, xorIndex + 1, false, true)) > -1)
        {
            if (App.CancelledByUser)
                return;

            // The keyword is replaced before its operands are measured, so xorIndex now points at
            // the single ^ character.
            result = TextUtil.ReplaceAt(result, xorIndex, Common.XorKeyword.Length, "^");

            string leftSide = CSUtil.GetLeftExpr(result, xorIndex, OperatorPrecedence.BitwiseAndLogicalOrHigher);
            string rightSide;
            // VB Xor binds more loosely than And and Or, but ^ binds more tightly than &&, || and
            // |. An operand holding one of those words is therefore wrapped in parentheses to keep
            // the VB grouping once the words are converted.
            if (StringHelper.IndexOfKeyword(leftSide, "And", 0, true) > -1 || StringHelper.IndexOfKeyword(leftSide, "AndAlso", 0, true) > -1 || StringHelper.IndexOfKeyword(leftSide, "Or", 0, true) > -1 || StringHelper.IndexOfKeyword(leftSide, "OrElse", 0, true) > -1)
            {
                int leftIndex = TextUtil.LastIndexOfBefore(result, leftSide, xorIndex);
                result = result.Insert(leftIndex + leftSide.Length, ")");
                result = result.Insert(leftIndex, "(");
                // Both parentheses were inserted at or before the ^, so it has moved two
                // characters to the right.
                xorIndex += 2;
            }

            // The right operand is measured only after the left grouping, because that grouping
            // shifts the ^ position used here.
            rightSide = CSUtil.GetRightExpr(result, xorIndex, OperatorPrecedence.BitwiseAndLogicalOrHigher);
            if (StringHelper.IndexOfKeyword(rightSide, "And", 0, true) > -1 || StringHelper.IndexOfKeyword(rightSide, "AndAlso", 0, true) > -1 || StringHelper.IndexOfKeyword(rightSide, "Or", 0, true) > -1 || StringHelper.IndexOfKeyword(rightSide, "OrElse", 0, true) > -1)
            {
                // Parentheses on the right follow the ^, so xorIndex needs no adjustment here.
                int rightIndex = TextUtil.IndexOfAfter(result, rightSide, xorIndex);
                result = result.Insert(rightIndex + rightSide.Length, ")");
                result = result.Insert(rightIndex, "(");
            }
        }

        //Convert And to && or &.
        andIndex = -1;
        // Each And becomes && when an operand resolves to Boolean, otherwise &.
        while ((andIndex = StringHelper.IndexOfKeyword(result, "And", andIndex + 1, true)) > -1)
        {
            if (App.CancelledByUser)
                return;

            //Preprocessor directives always use the logical operator.
            if (StringHelper.PrefixedBy(result, 0, '#', true))
                result = TextUtil.ReplaceAt(result, andIndex, "And".Length, "&&");
            else
            {
                bool isLogical = false;
                // The left operand's type is tried first; an empty or unresolvable operand leaves
                // isLogical false.
                string leftSide = CSUtil.GetLeftExpr(result, andIndex, OperatorPrecedence.BitwiseAndLogicalOrHigher).Trim();
                string rightSide;
                string leftType, leftArray, leftSuffix;
                if (leftSide.Length > 0 && TypeResolver.TryGetType(leftSide, out leftType, out leftArray, out leftSuffix, false, false) && TypeResolver.IsBoolean(leftType, leftArray))
                    isLogical = true;

                rightSide = CSUtil.GetRightExpr(result, andIndex + "And".Length, OperatorPrecedence.BitwiseAndLogicalOrHigher);
                string rightType, rightArray, rightSuffix;
                // A Boolean right operand overrides the left-side result. It gives && only when it
                // is not a method call, so a Boolean call still gets &, which evaluates both sides
                // as VB And does.
                if (rightSide.Length > 0 && TypeResolver.TryGetType(rightSide.Trim(), out rightType, out rightArray, out rightSuffix, false, false) && TypeResolver.IsBoolean(rightType, rightArray))
                    isLogical = !LocalDeclarations.Instance.IsMethodCall(rightSide) && !MemberDeclarations.Instance.IsMethodCall(rightSide);

                if (isLogical)
                    result = TextUtil.ReplaceAt(result, andIndex, "And".Length, "&&");
                else
                {
                    result = TextUtil.ReplaceAt(result, andIndex, "And".Length, "&");
                    // For C++ output the single & is padded with a space on each side. The space
                    // after it is inserted first, so andIndex still points at the & when the space
                    // before it is checked.
                    if (App.IsCppTarget)
                    {
                        if (andIndex + 1 < result.Length && result[andIndex + 1] != ' ')
                            result = result.Insert(andIndex + 1, " ");
                        if (result[andIndex - 1] != ' ')
                            result = result.Insert(andIndex, " ");
                    }
                }
            }
        }

        //Convert Or to || or |.
        orIndex = -1;
        // Or gets the same type test as And: || when an operand is Boolean (with the same
        // method-call rule on the right), otherwise |.
        while ((orIndex = StringHelper.IndexOfKeyword(result, "Or", orIndex + 1, true)) > -1)
        {
            if (App.CancelledByUser)
                return;

            if (StringHelper.PrefixedBy(result, 0, '#', true))
                result = TextUtil.ReplaceAt(result, orIndex, "Or".Length, "||");
            else
            {
                // Both operands are taken before the keyword is replaced, so leftSide and
                // rightSide still hold unconverted words such as AndAlso.
                string leftSide = CSUtil.GetLeftExpr(result, orIndex, OperatorPrecedence.BitwiseAndLogicalOrHigher).Trim();
                string rightSide = CSUtil.GetRightExpr(result, orIndex + "Or".Length, OperatorPrecedence.BitwiseAndLogicalOrHigher);
                bool isLogical = false;

                string leftType, leftArray, leftSuffix;
                if (leftSide.Length > 0 && TypeResolver.TryGetType(leftSide, out leftType, out leftArray, out leftSuffix, false, false) && TypeResolver.IsBoolean(leftType, leftArray))
                    isLogical = true;

                string rightType, rightArray, rightSuffix;
                if (rightSide.Length > 0 && TypeResolver.TryGetType(rightSide.Trim(), out rightType, out rightArray, out rightSuffix, false, false) && TypeResolver.IsBoolean(rightType, rightArray))
                    isLogical = !LocalDeclarations.Instance.IsMethodCall(rightSide) && !MemberDeclarations.Instance.IsMethodCall(rightSide);

                if (isLogical)
                    result = TextUtil.ReplaceAt(result, orIndex, "Or".Length, "||");
                else
                    result = TextUtil.ReplaceAt(result, orIndex, "Or".Length, "|");

                //Group AndAlso operands next to the Or.
                if (StringHelper.IndexOfKeyword(leftSide, "AndAlso", 0, true) > -1)
                {
                    int leftIndex = TextUtil.LastIndexOfBefore(result, leftSide, orIndex);
                    result = result.Insert(leftIndex + leftSide.Length, ")");
                    result = result.Insert(leftIndex, "(");
                    // The two inserted parentheses precede the operator, so orIndex moves two
                    // characters to stay on it.
                    orIndex += 2;
                }

                if (StringHelper.IndexOfKeyword(rightSide, "AndAlso", 0, true) > -1)
                {
                    int rightIndex = TextUtil.IndexOfAfter(result, rightSide, orIndex);
                    result = result.Insert(rightIndex + rightSide.Length, ")");
                    result = result.Insert(rightIndex, "(");
                }
            }
        }

        // These two words are replaced only now because the And and Or passes above test their
        // operands for the literal AndAlso.
        result = StringHelper.replaceToken(result, Common.OrElseKeyword, "||", true, true);
        result = StringHelper.replaceToken(result, Common.AndAlsoKeyword, "&&", true, true);

        //Convert Not to ~ for numeric operands and to ! otherwise.
        notIndex = -1;
        // Not becomes ~ for numeric, enum or BigInteger operands and ! otherwise. The length guard
        // stops the search once the index reaches the end of the line.
        while (result.Length > notIndex + 1 && (notIndex = StringHelper.IndexOfKeyword(result, Common.NotKeyword, notIndex + 1, true)) > -1)
        {
            if (App.CancelledByUser)
                return;

            bool isBitwise = false;
            // The extra 1 skips the character after Not, normally the separating space, before the
            // rest of the line is examined.
            int afterNotIndex = notIndex + Common.NotKeyword.Length + 1;
            string remainder = result.Substring(afterNotIndex).TrimEnd(new char[] { ')' });

            // Inside a query expression (a from or aggregate keyword in the line and select after
            // the Not), the operand is not analysed and the Not is always logical.
            if ((StringHelper.IndexOfKeyword(result, "from", 0, false) > -1 || StringHelper.IndexOfKeyword(result, "aggregate", 0, false) > -1) && StringHelper.IndexOfKeyword(remainder, "select", 0, false) > -1)
                result = TextUtil.ReplaceAt(result, notIndex, Common.NotKeyword.Length, "!");
            else
            {
                // The operand is read with equality precedence because VB Not binds more loosely
                // than =, so Not a = b negates the whole comparison.
                string operand = CSUtil.GetRightExpr(result, notIndex + Common.NotKeyword.Length - 1, OperatorPrecedence.EqualityOrHigher);
                if (operand.Length > 0)
                {
                    // The operand's position is found after the keyword so it can be parenthesized
                    // in place.
                    int operandIndex = TextUtil.IndexOfAfter(result, operand, notIndex + Common.NotKeyword.Length);

                    // A numeric literal or an enum value is enough to choose the bitwise ~ without
                    // a type lookup.
                    if (NumberHelper.IsNumericLiteral(operand))
                        isBitwise = true;
                    else if (EnumHelper.IsEnumValue(operand))
                        isBitwise = true;
                    else
                    {
                        string operandType, operandArray, operandSuffix;
                        if (TypeResolver.TryGetType(operand, out operandType, out operandArray, out operandSuffix, false, false))
                        {
                            // Integral types, enum types and BigInteger, bare or
                            // namespace-qualified, are treated as bitwise operands.
                            if (TypeResolver.IsIntegral(operandType, operandArray) || EnumHelper.IsEnumType(operandType, operandArray) || operandType == "BigInteger" || TextUtil.EndsWith(operandType, ".BigInteger"))
                                isBitwise = true;
                        }
                    }

                    // A compound operand is parenthesized so the single-character operator applies
                    // to the whole expression; a = b becomes (a = b). This insertion lies after
                    // notIndex, so the replacement below still hits the keyword.
                    if (CSUtil.IsCompoundExpression(operand))
                        result = TextUtil.ReplaceAt(result, operandIndex, operand.Length, "(" + operand.Trim() + ")");
                }

                if (isBitwise)
                    result = TextUtil.ReplaceAt(result, notIndex, Common.NotKeyword.Length, "~");
                else
                    result = TextUtil.ReplaceAt(result, notIndex, Common.NotKeyword.Length, "!");
            }
        }

        //Convert negated null checks to inequality with null.
        if (result.IndexOf('!') > -1)
        {
            int negationIndex = -1;
            // Removing a space after ! lets one search pattern find every negated group.
            result = StringHelper.replaceText(result, "! (", "!(", true, false, true);
            while ((negationIndex = StringHelper.IndexOfText(result, "!(", negationIndex + 1, false, true)) > -1)
            {
                if (App.CancelledByUser)
                    return;

                int leftParenIndex = result.IndexOf('(', negationIndex);
                // A group without a matching right paren is left unchanged.
                int rightParenIndex = ParenHelper.GetRightParen(result, leftParenIndex);
                if (rightParenIndex > -1)
                {
                    string inner = ParenHelper.GetInnerText(result, leftParenIndex, rightParenIndex);
                    // Only groups whose inner text ends in an Is-null or ==-null check are
                    // candidates.
                    if (StringHelper.SuffixedBy(inner, -1, Common.IsKeyword + " " + TargetLanguage.NullLiteral, false, false, true) || StringHelper.SuffixedBy(inner, -1, "== " + TargetLanguage.NullLiteral, false, false, true))
                    {
                        // The Is form is searched first; if it is missing or lies before the
                        // group's opening paren, the == form is used instead.
                        int nullCheckIndex = StringHelper.LastIndexOfKeyword(result, Common.IsKeyword + " " + TargetLanguage.NullLiteral, rightParenIndex, true);
                        if (nullCheckIndex == -1 || nullCheckIndex < leftParenIndex)
                            nullCheckIndex = StringHelper.LastIndexOfKeyword(result, "== " + TargetLanguage.NullLiteral, rightParenIndex, true);

                        // The rewrite is applied only when the tested operand is a single token
                        // with no space. !(a.b == null) qualifies; !(a + b == null) does not.
                        if (result.Substring(leftParenIndex + 1, nullCheckIndex - (leftParenIndex + 1)).Trim().IndexOf(' ') == -1)
                        {
                            // The replaced span is one character longer than Is plus the null
                            // literal. For a check that ends the group, this takes in the closing
                            // paren as well.
                            result = TextUtil.ReplaceAt(result, nullCheckIndex, 1 + (Common.IsKeyword + " " + TargetLanguage.NullLiteral).Length, "!= " + TargetLanguage.NullLiteral);
                            // Dropping the leading !( completes the change. With a null literal of
                            // null, !(x == null) ends as x != null.
                            result = result.Remove(negationIndex, "!(".Length);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Shortens assignments whose right side repeats the target. x = x &amp; y becomes x &amp;= y,
    /// and x = x + 1; becomes x++; when that option is on.
    /// </summary>
    public static void ConvertOperators(ref string result)
    {
        // The first = splits the line into target and value; a line with no = is not an assignment
        // and is left alone.
        int tempIndex = StringHelper.IndexOfText(result, '=', 0);

        if (tempIndex == -1)
            return;

        // The compound & or | form is tried only when one of those characters appears in the line.
        if (result.IndexOf('&') > -1 || result.IndexOf('|') > -1)
        {
            string tempLeft = result.Substring(0, tempIndex).Trim();
            string tempRight = result.Substring(tempIndex + 1).Trim();

            //Check that the right side starts with the left side.
            if (TextUtil.StartsWith(tempRight, tempLeft))
            {
                //Check the operator that follows the left side.
                char operType = StringHelper.GetNextToken(tempRight, tempLeft.Length);

                // Example: in "flags = flags | mask;" tempLeft is flags and the next token after
                // it is |, so this branch is taken.
                if (operType == '&' || operType == '|')
                {
                    // pos1 is the first operator character after the repeated target; for the
                    // example above it is 6.
                    int pos1 = tempRight.IndexOf(operType, tempLeft.Length);

                    //Make sure it's not the first character of a '&&' or '||'.
                    if (pos1 + 1 < tempRight.Length)
                    {
                        // A doubled character means && or ||, which has no compound-assignment
                        // form, so the line is left unchanged.
                        if (StringHelper.GetNextToken(tempRight, pos1 + 1) != operType)
                        {
                            string newRight = tempRight.Substring(pos1 + 1).TrimStart();
                            // The original indentation is kept, and the rest of the line is
                            // rebuilt from the target and the value. A value holding an operator
                            // that binds looser than operType is left as a plain assignment.
                            if (newRight.IndexOfAny(operType == '&' ? new char[] { '|', '^', '?' } : new char[] { '?' }) == -1 && newRight.IndexOf("&&") == -1 && newRight.IndexOf("||") == -1)
                            {
                                // For the example, the line becomes flags |= mask; with the
                                // original indentation kept.
                                result = StringHelper.getLeadingSpaceIndentString(result) + tempLeft + " " + operType + "= " + newRight;
                                return;
                            }
                        }
                    }
                }
            }
        }

        //Change increments and decrements by one to the increment and decrement operators.
        if (!App.IsPythonTarget && Options.Instance.UsePostIncrementDecrement && result.IndexOf('1') > -1)
        {
            // The increment rewrite also needs a + or - and relies on the statement ending with a
            // semicolon, which is why Python output is excluded above.
            if (result.IndexOf('+') > -1 || result.IndexOf('-') > -1)
            {
                //Remove spaces before a semicolon.
                result = StringHelper.replaceText(result, "1 ;", "1;", false, false, true);

                // In "count += 1;" the first = belongs to +=, so tempLeft is "count +" and the
                // starts-with test fails. That line falls through to the += check below.
                string tempLeft = result.Substring(0, tempIndex).Trim();
                string tempRight = result.Substring(tempIndex + 1).Trim();

                //Check that the right side starts with the left side.
                if (TextUtil.StartsWith(tempRight, tempLeft))
                {
                    //Check the operator that follows the left side.
                    char operType = StringHelper.GetNextToken(tempRight, tempLeft.Length);

                    if (operType == '+' || operType == '-')
                    {
                        int pos1 = StringHelper.IndexOfText(tempRight, operType, tempLeft.Length);
                        if (pos1 > -1)
                        {
                            // Only a step of exactly 1 is rewritten; x = x + 1; becomes x++;.
                            if (tempRight.Substring(pos1 + 1).Trim() == "1;")
                                result = StringHelper.getLeadingSpaceIndentString(result) + tempLeft + operType + operType + ";";

                            // Once an operator follows the repeated target, the method stops even
                            // when the step is not 1. x = x + 2; is left unchanged and never
                            // reaches the += check.
                            return;
                        }
                    }
                }

                //Determine Increment.
                if (TextUtil.EndsWith(result, "1;"))
                {
                    // Whitespace is removed before testing, so "count += 1;" and "count+=1;" both
                    // match.
                    if (StringHelper.SuffixedBy(TextUtil.RemoveWhitespace(result), -1, "+=1;", false, false, true))
                    {
                        int opIndex = StringHelper.LastIndexOfKeyword(result, "+=", -1, true);
                        // Everything before the last += is kept, trailing spaces trimmed, so "
                        // count += 1;" becomes "  count++;".
                        result = result.Substring(0, opIndex).TrimEnd() + "++;";
                    }
                    else if (StringHelper.SuffixedBy(TextUtil.RemoveWhitespace(result), -1, "-=1;", false, false, true))
                    {
                        int opIndex = StringHelper.LastIndexOfKeyword(result, "-=", -1, true);
                        result = result.Substring(0, opIndex).TrimEnd() + "--;";
                    }
                }
            }
        }
    }

    /// <summary>
    /// Changes a leading access modifier to public. protected internal is tested before protected
    /// so it is replaced as one unit rather than leaving internal behind; only the first matching
    /// branch runs.
    /// </summary>
    public static void ConvertAccessors(ref string result)
    {
        if (StringHelper.PrefixedBy(result, 0, "private", true, false, true))
            result = StringHelper.replaceToken(result, "private ", "public ", false, true);
        else if (StringHelper.PrefixedBy(result, 0, "protected internal", true, false, true))
            result = StringHelper.replaceToken(result, "protected internal ", "public ", false, true);
        else if (StringHelper.PrefixedBy(result, 0, "internal", true, false, true))
            result = StringHelper.replaceToken(result, "internal ", "public ", false, true);
        else if (StringHelper.PrefixedBy(result, 0, "protected", true, false, true))
            result = StringHelper.replaceToken(result, "protected ", "public ", false, true);
    }

    /// <summary>
    /// When isStatic is true, static is placed before the line's text after its indentation.
    /// Otherwise static is inserted after a leading public or private, or after internal unless the
    /// target is C++.
    /// </summary>
    public static void ConvertStaticTo(ref string result, bool isStatic)
    {
        if (isStatic)
            result = StringHelper.getLeadingSpaceIndentString(result) + "static " + result.TrimStart();
        else if (StringHelper.PrefixedBy(result, 0, "public", true, false, true))
            result = StringHelper.replaceToken(result, "public ", "public static ", false, true);
        else if (StringHelper.PrefixedBy(result, 0, "private", true, false, true))
            result = StringHelper.replaceToken(result, "private ", "private static ", false, true);
        else if (!App.IsCppTarget && StringHelper.PrefixedBy(result, 0, "internal", true, false, true))
            result = StringHelper.replaceToken(result, "internal ", "internal static ", false, true);
    }

    /// <summary>
    /// Inserts a cast to castType before the value assigned at assignTokenIndex when the value's
    /// type needs one for varType. The value must not already be followed by an As conversion, and
    /// its array rank must match arrayRank.
    /// </summary>
    public static void CastAssignedValue(ref string result, string varType, int arrayRank, string castType, int assignTokenIndex)
    {
        // The next token after assignTokenIndex must be =, and an empty varType disables the cast.
        if (varType.Length > 0 && assignTokenIndex < result.Length && StringHelper.GetNextToken(result, assignTokenIndex) == '=')
        {
            int resultAsgnIndex = result.IndexOf('=', assignTokenIndex);

            // A second = means an == comparison rather than an assignment, so nothing is cast.
            if (StringHelper.GetNextToken(result, resultAsgnIndex + 1) != '=')
            {
                string rightExpr = CSUtil.GetRightExpr(result, resultAsgnIndex, OperatorPrecedence.None).Trim();

                if (rightExpr.Length > 0)
                {
                    int rightSideStartIndex = TextUtil.IndexOfAfter(result, rightExpr, resultAsgnIndex);
                    string rightType, rightArray, rightSuffix;

                    // With the as operator in use, a value already followed by As is converted by
                    // that operator and gets no extra cast.
                    if (App.UseAsOperator)
                    {
                        int rightSideEndIndex = rightSideStartIndex + rightExpr.Length;
                        if (StringHelper.PrefixedBy(result, rightSideEndIndex, Common.AsKeyword + " ", true, false, true))
                            return;
                    }

                    // Values whose resolved type carries a suffix are left uncast.
                    if (TypeResolver.TryGetType(rightExpr, out rightType, out rightArray, out rightSuffix, false, false) && rightSuffix.Length == 0)
                    {
                        // A scalar has rank 0, so a cast happens only when both sides are scalars
                        // or arrays of the same rank and TypeResolver reports that a cast is
                        // required.
                        if ((rightArray.Length > 0 ? ArrayHelper.GetRank(rightArray) : 0) == arrayRank && TypeResolver.RequiresCast(rightType, varType))
                        {
                            result = result.Insert(rightSideStartIndex, "(" + castType + ")");
                            return;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// startIndex and endIndex mark an occurrence of the variable in result. Casts are added on
    /// whichever side of an assignment it sits, and both indexes are shifted so they keep marking
    /// the variable.
    /// </summary>
    public static void CastAssignmentOperands(ref string result, string varType, string typeSuffix, string varName, ref int startIndex, ref int endIndex)
    {
        // A global flag turns off all cast insertion here.
        if (ConversionFlags.SkipCasts)
            return;

        //The variable is assigned to another variable: cast it to that variable's type.
        if (startIndex > 0 && StringHelper.GetPreviousToken(result, startIndex - 1) == '=' && !StringHelper.SuffixedBy(result, startIndex - 1, "==", true, true, true) && !StringHelper.SuffixedBy(result, startIndex - 1, "!=", true, true, true))
        {
            // A variable followed by a dot is the start of a member access; a cast inserted there
            // would apply to the variable instead of the member, so it is skipped.
            if (endIndex == result.Length || result[endIndex] != '.')
            {
                // The nearest = before the variable is the assignment it is the value of; the text
                // left of that = gives the target type.
                int assignIndex = result.LastIndexOf('=', startIndex - 1);
                string leftType, leftArray, leftSuffix;
                // No cast is added when the types match or when the target's type category is
                // Object.
                if (TypeResolver.TryGetType(CSUtil.GetLeftExpr(result, assignIndex, OperatorPrecedence.None).Trim(), out leftType, out leftArray, out leftSuffix, false, false) && leftType != varType && TypeResolver.GetCategory(leftType) != TypeCategory.Object)
                {
                    string cast = "(" + leftType + ")";
                    result = result.Insert(startIndex, cast);
                    // Both indexes move by the cast's length so the caller's markers still cover
                    // the variable after the insertion.
                    startIndex = startIndex + cast.Length;
                    endIndex = endIndex + cast.Length;
                }
            }
        }

        //The variable is assigned a value: cast the value to the variable's type.
        if (endIndex < result.Length && StringHelper.GetNextToken(result, endIndex) == '=')
        {
            // The variable is now the target: its value is read after the next = and cast to
            // varType plus typeSuffix.
            int assignIndex = result.IndexOf('=', endIndex);
            string rightExpr = CSUtil.GetRightExpr(result, assignIndex, OperatorPrecedence.None).Trim();
            string rightType, rightArray, rightSuffix;
            if (TypeResolver.TryGetType(rightExpr, out rightType, out rightArray, out rightSuffix, false, false) && rightType != varType)
            {
                int rightRank = rightArray.Length > 0 ? ArrayHelper.GetRank(rightArray) : 0;
                // The cast is skipped when either the local or the member declaration table
                // reports a conversion from the value's type and rank to varType.
                if (!LocalDeclarations.Instance.HasConversion(rightType, rightRank, varType) && !MemberDeclarations.Instance.HasConversion(rightType, rightRank, varType))
                {
                    // The value is located after the = so the cast lands directly before it.
                    int rightIndex = TextUtil.IndexOfAfter(result, rightExpr, assignIndex + 1);
                    result = result.Insert(rightIndex, "(" + varType + typeSuffix + ")");
                }
            }
        }
    }

    /// <summary>
    /// Turns explicit operator-method calls such as Money.op_Addition(a, b) into the operator form
    /// (a + b). op_Implicit becomes a cast, and op_Explicit is only reported as unsupported.
    /// </summary>
    public static void ConvertExplicitWrapMethods(ref string result)
    {
        // Lines without both a ( and an _ cannot hold such a call and are skipped cheaply.
        if (result.IndexOf('(') == -1 || result.IndexOf('_') == -1)
            return;

        int methodOpIndex = -1;
        // The op_ search resumes one past each match, so a call left unchanged is not examined
        // again.
        while (result.Length > methodOpIndex && (methodOpIndex = StringHelper.IndexOfText(result, "op_", methodOpIndex + 1, true, false)) > -1)
        {
            if (App.CancelledByUser)
                return;

            // Without any ( after op_ no further call can follow, so the whole method stops.
            int indexOfLeftMethodParen = result.IndexOf('(', methodOpIndex);
            if (indexOfLeftMethodParen == -1)
                return;

            // opToken is the method name from op_ up to its argument list, e.g. op_Addition.
            string opToken = result.Substring(methodOpIndex, indexOfLeftMethodParen - methodOpIndex).Trim();

            if (StringHelper.PrefixedBy(opToken, "op_Explicit"))
            {
                Annotations.AddTask(UnsupportedFeature.OpExplicit);
                continue;
            }

            // The owning type name is read from just before the dot that precedes op_. A call with
            // no recognisable type is skipped.
            string eqType = TypeNameFinder.FindEqualityType(result, methodOpIndex - 2);
            if (eqType.Length == 0)
                continue;

            if (StringHelper.PrefixedBy(opToken, "op_Implicit"))
            {
                string endType = TypeConverter.ConvertType(eqType);
                string filler = "." + opToken;
                // Type.op_Implicit is replaced by a cast to the converted type, so
                // Foo.op_Implicit(x) becomes (T)(x), where T is TypeConverter's name for Foo.
                result = StringHelper.replaceText(result, eqType + filler, "(" + endType + ")", true, false, false);
            }
            else
            {
                // An unmatched parenthesis ends the method, leaving the line as it is.
                int opEndIndex = ParenHelper.GetRightParen(result, indexOfLeftMethodParen);
                if (opEndIndex == -1)
                    return;

                //Get the arguments of the operator method.
                string methodArgs = ParenHelper.GetInnerText(result, indexOfLeftMethodParen, opEndIndex);

                if (methodArgs.Length != 0)
                {
                    // Arguments are split on top-level commas. Each case below checks the argument
                    // count, and a wrong count leaves returnResult empty so the call is kept.
                    string[] braceSeparArray = StringHelper.SplitArguments(methodArgs, ',', false);
                    string returnResult = "";
                    switch (opToken)
                    {
                        case "op_Addition":
                            if (braceSeparArray.Length == 2)
                                returnResult = braceSeparArray[0].Trim() + " + " + braceSeparArray[1].Trim();
                            break;
                        case "op_BitwiseAnd":
                            if (braceSeparArray.Length == 2)
                                returnResult = braceSeparArray[0].Trim() + " & " + braceSeparArray[1].Trim();
                            break;
                        case "op_BitwiseOr":
                            if (braceSeparArray.Length == 2)
                                returnResult = braceSeparArray[0].Trim() + " | " + braceSeparArray[1].Trim();
                            break;
                        case "op_Decrement":
                            // Unary operators take one argument; Python output gets -= 1 instead
                            // of --, since Python has no decrement operator.
                            if (braceSeparArray.Length == 1)
                            {
                                if (App.IsPythonTarget)
                                    returnResult = braceSeparArray[0].Trim() + " -= 1";
                                else
                                    returnResult = braceSeparArray[0].Trim() + "--";
                            }
                            break;
                        case "op_Division":
                            if (braceSeparArray.Length == 2)
                                returnResult = braceSeparArray[0].Trim() + " / " + braceSeparArray[1].Trim();
                            break;
                        case "op_Equality":
                            if (braceSeparArray.Length == 2)
                                returnResult = braceSeparArray[0].Trim() + " == " + braceSeparArray[1].Trim();
                            break;
                        case "op_ExclusiveOr":
                            if (braceSeparArray.Length == 2)
                                returnResult = braceSeparArray[0].Trim() + " ^ " + braceSeparArray[1].Trim();
                            break;
                        case "op_False":
                            if (braceSeparArray.Length == 1)
                                returnResult = braceSeparArray[0].Trim() + " == false";
                            break;
                        case "op_GreaterThan":
                            if (braceSeparArray.Length == 2)
                                returnResult = braceSeparArray[0].Trim() + " > " + braceSeparArray[1].Trim();
                            break;
                        case "op_GreaterThanOrEqual":
                            if (braceSeparArray.Length == 2)
                                returnResult = braceSeparArray[0].Trim() + " >= " + braceSeparArray[1].Trim();
                            break;
                        case "op_Increment":
                            if (braceSeparArray.Length == 1)
                            {
                                if (App.IsPythonTarget)
                                    returnResult = braceSeparArray[0].Trim() + " += 1";
                                else
                                    returnResult = braceSeparArray[0].Trim() + "++";
                            }
                            break;
                        case "op_Inequality":
                            if (braceSeparArray.Length == 2)
                                returnResult = braceSeparArray[0].Trim() + " != " + braceSeparArray[1].Trim();
                            break;
                        case "op_LessThan":
                            if (braceSeparArray.Length == 2)
                                returnResult = braceSeparArray[0].Trim() + " < " + braceSeparArray[1].Trim();
                            break;
                        case "op_LessThanOrEqual":
                            if (braceSeparArray.Length == 2)
                                returnResult = braceSeparArray[0].Trim() + " <= " + braceSeparArray[1].Trim();
                            break;
                        // Python has no ! operator, so a logical not is written as not(...) there.
                        case "op_LogicalNot":
                            if (braceSeparArray.Length == 1)
                            {
                                if (App.IsPythonTarget)
                                    returnResult = "not(" + braceSeparArray[0].Trim() + ")";
                                else
                                    returnResult = " ! " + braceSeparArray[0].Trim();
                            }
                            break;
                        case "op_Modulus":
                            if (braceSeparArray.Length == 2)
                                returnResult = braceSeparArray[0].Trim() + " % " + braceSeparArray[1].Trim();
                            break;
                        case "op_Multiply":
                            if (braceSeparArray.Length == 2)
                                returnResult = braceSeparArray[0].Trim() + " * " + braceSeparArray[1].Trim();
                            break;
                        case "op_OnesComplement":
                            if (braceSeparArray.Length == 1)
                                returnResult = "~" + braceSeparArray[0].Trim();
                            break;
                        case "op_Subtraction":
                            if (braceSeparArray.Length == 2)
                                returnResult = braceSeparArray[0].Trim() + " - " + braceSeparArray[1].Trim();
                            break;
                        case "op_True":
                            if (braceSeparArray.Length == 1)
                                returnResult = braceSeparArray[0].Trim() + " == true";
                            break;
                        case "op_UnaryNegation":
                            if (braceSeparArray.Length == 1)
                                returnResult = "-" + braceSeparArray[0].Trim();
                            break;
                        case "op_UnaryPlus":
                            if (braceSeparArray.Length == 1)
                                returnResult = "+" + braceSeparArray[0].Trim();
                            break;
                        default:
                            break;
                    }

                    // An unknown operator name or a wrong argument count produces no text, and the
                    // call is left as written.
                    if (returnResult.Length > 0)
                    {
                        // The replacement runs from the type name through the call's closing
                        // paren. Money.op_Addition(a, b) becomes (a + b), and the parentheses keep
                        // the result a single operand.
                        int leftDotIndex = StringHelper.LastIndexOfToken(result, eqType, methodOpIndex, true);
                        result = TextUtil.ReplaceAt(result, leftDotIndex, 1 + opEndIndex - leftDotIndex, "(" + returnResult + ")");
                    }
                }
            }
        }
    }

    /// <summary>
    /// Prepare a With statement and, where needed, the temporary variable that holds its object.
    /// </summary>
    public static void ConvertWithStatement(ref string result, int scopeLevel, List<string> locals, int localsInd, StringBuilder output, out string withObject, out string withVariable, out string withType)
    {
        withVariable = "";
        withType = "";
        // withObject is everything after the With keyword on the trimmed line.
        withObject = result.Trim().Substring(Common.WithKeyword.Length).Trim();

        // Outer parentheses are dropped and the line is rebuilt with its indentation, so result
        // and withObject stay in step.
        if (CSUtil.IsWrappedInParens(withObject))
        {
            withObject = withObject.Substring(1, withObject.Length - 2).Trim();
            result = StringHelper.getLeadingSpaceIndentString(result) + Common.WithKeyword + " " + withObject;
        }

        int endWithIndex;

        //Object creation without arguments gets empty parentheses.
        if (!TextUtil.EndsWith(withObject, ')'))
        {
            // A new expression at the top level without a trailing ) gets an empty argument list,
            // added to both the object text and the line.
            int newIndex = StringHelper.IndexOfKeyword(withObject, "new", 0, true);
            if (newIndex > -1 && !ParenHelper.IsInsideBrackets(withObject, newIndex, BracketKind.Round))
            {
                withObject = withObject + "()";
                result = result + "()";
            }
        }

        // Without a matching End With in locals, only withObject is produced and both withVariable
        // and withType stay empty.
        if (BlockFinder.FindBlockEnd(locals, Common.EndWithKeyword, Scope.Local, localsInd, true, false, out endWithIndex, ""))
        {
            int statementCount = 0;
            string typeName, arrayPart, typeSuffix;
            bool isCall, isIndexer;

            // Blank lines and lines starting with // between the With and its End With are not
            // counted.
            for (int lineIndex = localsInd + 1; lineIndex < endWithIndex; lineIndex++)
            {
                string line = locals[lineIndex].Trim();
                if (line.Length > 0 && !TextUtil.StartsWith(line, "//"))
                    statementCount++;
            }

            //A block with a single statement needs no temporary variable.
            if (statementCount == 1)
                return;

            // These defaults stay in place when the object is a call, because the type lookup
            // below is skipped for calls.
            typeName = "";
            arrayPart = "";
            typeSuffix = "";
            isIndexer = false;

            // An object ending in .Item(...) is an indexer access and is treated like a method
            // call.
            if (TextUtil.EndsWith(withObject, ')'))
            {
                int leftParenIndex = ParenHelper.GetLeftParen(withObject, withObject.Length - 1);
                if (leftParenIndex > -1 && StringHelper.SuffixedBy(withObject, leftParenIndex - 1, ".Item", true, true, true))
                    isIndexer = true;
            }

            // A name reported by GetMethodName also marks the object as a call.
            isCall = isIndexer || LocalDeclarations.Instance.GetMethodName(withObject).Length > 0;

            // withType is the resolved type plus its array part and suffix, and is filled only for
            // objects that are not calls.
            if (!isCall && TypeResolver.TryGetType(withObject, out typeName, out arrayPart, out typeSuffix, false, false))
                withType = typeName + arrayPart + typeSuffix;

            // typeName can be non-empty only when the object is not a call, so the temporary
            // variable is created exactly for objects that are not calls.
            if (typeName.Length > 0 || !isCall)
            {
                withVariable = TempNames.WithBlockVariable;

                // For C++ output with an unresolved type, a task note is committed and written to
                // output right away, ahead of the converted With line.
                if (App.IsCppTarget && typeName.Length == 0)
                {
                    Annotations.AddTask(AnnotationKind.Task, "The return type of the " + withVariable + " variable must be corrected.");
                    Annotations.Commit();
                    Annotations.WriteTo(output);
                }

                // Registering the temporary with its resolved type lets later lines in the block
                // resolve member accesses through it.
                if (typeName.Length > 0)
                    LocalDeclarations.Instance.AddVariable(withVariable, scopeLevel, typeName, typeName, arrayPart, typeSuffix, false, false, false, false, false, false, false, false, false, false);
            }
        }
    }
}
