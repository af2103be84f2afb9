/*
 * Rewrites one line of partly translated VB source at a time into C#, Java or C++/CLI form by
 * editing the string in place. It covers casts, lambda headers and their return types, Select Case
 * branches, comparisons with the empty string, and the uses of a string variable. Each method
 * takes the line by ref and finds positions with the CodeText, Brackets and ExpressionParser
 * helpers. It chooses between rewrites using types inferred by TypeInference and the App target
 * flags. The loops search again after each edit and stop early when App.CancelRequested is set.
 */
using System;
using System.Collections.Generic;

static partial class Copyright_LorriVik_g4176
{

    /// <summary>
    /// Replaces the inclusive span start..end of line with a cast built from typeName and
    /// expression. For example, typeName "int" with expression "a + b", followed by '+', becomes
    /// "((int)(a + b))" if "a + b" counts as compound. If the same cast ends the line, it becomes
    /// "(int)(a + b)".
    /// </summary>
    private static void ConvertCast(ref string line, string typeName, string expression, int start, int end, bool ignoreParentheses)
    {
        NormalizeTypeName(ref typeName);
        var arraySuffix = "";
        // A parenthesized part of the type name is read as array bounds and appended after the
        // base name. When ignoreParentheses is true, that part stays inside typeName.
        if (typeName.IndexOf('(') > -1 && !ignoreParentheses) {
            int parenIndex = typeName.IndexOf('(');
            arraySuffix = ExpressionParser.ConvertArrayBounds(typeName.Substring(parenIndex));
            typeName = typeName.Substring(0, parenIndex).Trim();
        }

        bool addOuterParentheses = true;
        bool wrapExpression = false;
        bool atLineEnd;
        // A cast that ends the line needs no outer parentheses. Setting atLineEnd also skips the
        // later search for a following parenthesis.
        if (end == line.Length - 1) {
            addOuterParentheses = false;
            atLineEnd = true;
        } else {
            atLineEnd = false;
            char nextChar = '\0';
            nextChar = CodeText.NextNonSpaceChar(line, end + 1);
            // These followers end an operand, so the cast can stand bare. Any other follower, such
            // as '.' or '+', keeps the outer parentheses so that follower applies to the whole
            // cast.
            if (nextChar == ',' || nextChar == ')' || nextChar == ']' || nextChar == '=' || nextChar == '!')
                addOuterParentheses = false;
        }

        // For C#, a leading AddressOf plus one space is dropped, so the cast applies to the method
        // name itself.
        if (App.TargetIsCSharp && CodeText.MatchesAt(expression, 0, VbKeywords.AddressOf + " ", false, false, true))
            expression = expression.Substring(VbKeywords.AddressOf.Length + 1);

        bool convertToInt = false;
        // A compound expression is always put in parentheses so the cast covers all of it. For an
        // integral C# target, a string-typed expression also goes through Convert.ToInt32. An
        // empty inferred type leaves convertToInt false.
        if (ExpressionParser.IsCompoundExpression(expression)) {
            if (App.TargetIsCSharp && TypeNames.IsIntegralType(typeName)) {
                string expressionType = TypeInference.TypeOfExpression(expression, false);
                if (expressionType.Length > 0)
                    convertToInt = TypeInference.ToBasicType(expressionType) == BasicType.String;
            }

            wrapExpression = true;
        } else if (App.TargetIsCSharp && TypeNames.IsIntegralType(typeName)) {
            if (TypeInference.ToBasicType(TypeInference.TypeOfExpression(expression, false)) == BasicType.String) {
                convertToInt = true;
                wrapExpression = true;
            } else if (StringUtils.StartsWithChar(expression, '-')) {
                wrapExpression = true;
            }
        }

        string result = "";
        if (addOuterParentheses)
            result = "(";

        result += "(" + typeName + arraySuffix + ")";

        // convertToInt is only set together with wrapExpression, so the Convert call always gets
        // parentheses, as in "(int)System.Convert.ToInt32(s)".
        if (convertToInt) {
            if (App.TargetIsCSharp)
                result += "System.Convert.ToInt32";
            else if (App.TargetIsJava)
                result += "Convert.ToInt32";
        }

        if (wrapExpression)
            result = result + "(" + expression + ")";
        else
            result += expression;

        if (addOuterParentheses)
            result += ")";

        // When a '(' in code follows the cast, the text between end and that '(' is checked. If
        // that text is more than spaces and ')', and the base type is known with its generic
        // argument count or carries an array suffix, that parenthesis is passed to
        // RemoveParentheses. This happens before the final replacement, which still uses start and
        // end; both lie before parenIndex.
        if (!atLineEnd) {
            int parenIndex = CodeText.IndexOfCode(line, '(', end + 1);
            if (parenIndex > -1 && !CodeText.ContainsOnly(line.Substring(end, parenIndex - end), " )")) {
                string baseName;
                int genericArity;
                // For "Dictionary<string, int>", the base name is "Dictionary" and the count comes
                // from "<string, int>". If the '<' has no matching '>', the count stays 0.
                int angleIndex = typeName.IndexOf('<');
                if (angleIndex > -1) {
                    baseName = typeName.Substring(0, angleIndex).TrimEnd();
                    if (Brackets.MatchingAngleClose(typeName, angleIndex) > -1) {
                        string genericPart = typeName.Substring(angleIndex);
                        genericArity = genericPart.Length > 0 ? GenericNames.ArgumentCount(genericPart) : 0;
                    } else
                        genericArity = 0;
                } else {
                    genericArity = 0;
                    baseName = typeName;
                }

                if (TypeNames.IsKnownType(baseName, genericArity) || arraySuffix.Length > 0)
                    RemoveParentheses(ref line, parenIndex, 1);
            }
        }

        // The replaced length is end - start + 1 because end points at the last character of the
        // cast, not past it.
        line = CodeText.ReplaceRange(line, start, end - start + 1, result);
    }

    public static void RemoveLambdaReturnTypes(ref string line)
    {
        // Without a '(', no lambda parameter list can be present, so the keyword scan is skipped.
        if (line.IndexOf('(') == -1)
            return;
        foreach (string keyword in Copyright_LorriVik_g4241) {
            int keywordIndex = -1;
            // Each search resumes one past the previous hit; starting from -1, the first search
            // begins at 0.
            while ((keywordIndex = CodeText.IndexOfWord(line, keyword, keywordIndex + 1, true)) > -1) {
                if (App.CancelRequested)
                    return;

                if (CodeText.NextNonSpaceChar(line, keywordIndex + keyword.Length) == '(') {
                    int openIndex = line.IndexOf('(', keywordIndex);
                    int closeIndex = Brackets.MatchingClose(line, openIndex);
                    // Requiring closeIndex < line.Length - 1 ensures there is text after ')'
                    // before "As " is matched there.
                    if (closeIndex > -1 && closeIndex < line.Length - 1 && CodeText.MatchesAt(line, closeIndex + 1, VbKeywords.As + " ", true, false, true)) {
                        int asIndex = CodeText.IndexOfCode(line, VbKeywords.As, closeIndex, false, true);
                        string returnType = ExpressionParser.ExpressionAfter(line, asIndex + VbKeywords.As.Length, ExpressionOptions.None);
                        // ExpressionAfter returns text, not a position, so the return type is
                        // located again after As to find its last character. The removal then runs
                        // from As through that character.
                        int returnTypeEnd = StringUtils.IndexOfText(line, returnType, asIndex + VbKeywords.As.Length) + returnType.Length - 1;
                        line = line.Remove(asIndex, 1 + returnTypeEnd - asIndex).TrimEnd();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Turns a keyword with its parameter list into a lambda head: "(params) =&gt; " for C# or
    /// "(params) -&gt; " for Java, dropping the keyword. For the Function keyword, a body of the
    /// form "identifier =" has its '=' doubled. For example, "Function(x) x = 5" becomes "(x) =&gt;
    /// x == 5" in C#.
    /// </summary>
    public static void ConvertLambdas(ref string line, List<string> localNames, int lineIndex)
    {
        if (line.IndexOf('(') == -1)
            return;
        foreach (string keyword in Copyright_LorriVik_g4241) {
            int keywordIndex = -1;
            while ((keywordIndex = CodeText.IndexOfWord(line, keyword, keywordIndex + 1, true)) > -1) {
                if (App.CancelRequested)
                    return;

                if (CodeText.NextNonSpaceChar(line, keywordIndex + keyword.Length) == '(') {
                    int openIndex = line.IndexOf('(', keywordIndex);
                    int closeIndex = Brackets.MatchingClose(line, openIndex);
                    if (closeIndex > -1) {
                        // When Iterator comes before the parameter list, it is removed. The three
                        // saved indexes are shifted back by its length so they still point at the
                        // same characters.
                        if (CodeText.PrecededByWord(line, openIndex - 1, VbKeywords.Iterator, true, false, true)) {
                            int iteratorIndex = CodeText.LastIndexOfWord(line, "Iterator", openIndex, true);
                            line = line.Remove(iteratorIndex, "Iterator".Length);
                            keywordIndex -= "Iterator".Length;
                            openIndex -= "Iterator".Length;
                            closeIndex -= "Iterator".Length;
                        }

                        string parameters = Brackets.Contents(line, openIndex, closeIndex);
                        // The span from the keyword through ')' is replaced, so the next search in
                        // this loop no longer finds this keyword.
                        if (App.TargetIsCSharp)
                            line = CodeText.ReplaceRange(line, keywordIndex, 1 + closeIndex - keywordIndex, "(" + parameters + ") => ");
                        else if (App.TargetIsJava)
                            line = CodeText.ReplaceRange(line, keywordIndex, 1 + closeIndex - keywordIndex, "(" + parameters + ") -> ");
                        CodeText.NormalizeSpacing(ref line);
                        // In a Function lambda the body is a value, so a bare '=' right after the
                        // first identifier is a VB comparison and becomes '=='. The arrow is
                        // searched from keywordIndex because the new head starts there.
                        if (keyword == VbKeywords.Function) {
                            int bodyStart;
                            if (App.TargetIsCSharp)
                                bodyStart = StringUtils.IndexOfText(line, "=>", keywordIndex) + "=>".Length;
                            else
                                bodyStart = StringUtils.IndexOfText(line, "->", keywordIndex) + "->".Length;
                            string identifier = Identifiers.IdentifierAfter(line, bodyStart);
                            if (identifier.Length > 0) {
                                int identifierEnd = StringUtils.IndexOfText(line, identifier, bodyStart) + identifier.Length;
                                if (CodeText.NextNonSpaceChar(line, identifierEnd) == '=') {
                                    int equalsIndex = line.IndexOf('=', identifierEnd);
                                    line = CodeText.ReplaceRange(line, equalsIndex, 1, "==");
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Builds one if or else-if header from a Case line. The values are split on commas outside
    /// brackets, each is tested against selectExpression, and the tests are joined with "||", with
    /// each test parenthesized when there are several. For example, "Case 1 To 3, 7" on a later
    /// case gives "else if ((n &gt;= 1 &amp;&amp; n &lt;= 3) || (n == 7))".
    /// </summary>
    public static void ConvertCaseToIf(ref string line, string selectExpression, bool isFirstCase, string indent, out bool isElse)
    {
        isElse = false;

        string[] caseValues = CodeText.SplitOutsideBrackets(line, ',', true);
        string condition;
        if (isFirstCase)
            condition = indent + "if (";
        else {
            // Case Else is recognized only on a non-first case, and only when the trimmed line
            // equals VbKeywords.CaseElse exactly. It becomes a bare "else" and sets isElse so the
            // caller knows no condition was produced.
            if (line.Trim() == VbKeywords.CaseElse) {
                isElse = true;
                line = indent + "else";
                return;
            }

            condition = indent + "else if (";
        }

        for (int valueIndex = 0; valueIndex <= caseValues.Length - 1; valueIndex++) {
            string caseValue = caseValues[valueIndex];
            // Only the first value carries the Case keyword. Both "Case x" and "Case(x)" are
            // stripped, and the second form keeps its parenthesis.
            if (valueIndex == 0) {
                caseValue = CodeText.ReplaceCode(caseValue, VbKeywords.Case + " ", "", false, false, true);
                caseValue = CodeText.ReplaceCode(caseValue, VbKeywords.Case + "(", "(", false, false, true);
            }

            caseValue = caseValue.Trim();

            if (valueIndex > 0)
                condition += " || ";
            if (caseValues.Length > 1)
                condition += "(";

            // The check is toIndex > 0 rather than >= 0 because a range needs a lower bound before
            // " To ".
            int toIndex = CodeText.IndexOfCode(caseValue, " " + VbKeywords.To + " ", 0, false, true);
            if (toIndex > 0) {
                string lowerBound = caseValue.Substring(0, toIndex).Trim();
                string upperBound = caseValue.Substring(toIndex + VbKeywords.To.Length + 1).Trim();
                condition += selectExpression + " >= " + lowerBound + " && " + selectExpression + " <= " + upperBound;
            } else if (CodeText.MatchesAt(caseValue, 0, VbKeywords.Is, false, false, true)) {
                string comparisonOperator;
                if (StringUtils.IndexOfText(caseValue, "<>") > -1)
                    comparisonOperator = "<>";
                else if (StringUtils.IndexOfText(caseValue, "<=") > -1)
                    comparisonOperator = "<=";
                else if (caseValue.IndexOf('<') > -1)
                    comparisonOperator = "<";
                else if (StringUtils.IndexOfText(caseValue, ">=") > -1)
                    comparisonOperator = ">=";
                else if (caseValue.IndexOf('>') > -1)
                    comparisonOperator = ">";
                else if (caseValue.IndexOf('=') > -1)
                    comparisonOperator = "=";
                else
                    comparisonOperator = "";

                string operand;
                if (comparisonOperator.Length == 0) {
                    operand = caseValue.Substring(1 + VbKeywords.Is.Length).Trim();
                    comparisonOperator = VbKeywords.Is;
                } else
                    operand = caseValue.Substring(1 + VbKeywords.Is.Length + comparisonOperator.Length).Trim();

                condition += selectExpression + " " + comparisonOperator + " " + operand;
            } else if (StringUtils.StartsWithText(caseValue, "<>") || StringUtils.StartsWithText(caseValue, "<=") || StringUtils.StartsWithText(caseValue, "<") || StringUtils.StartsWithText(caseValue, ">=") || StringUtils.StartsWithText(caseValue, ">") || StringUtils.StartsWithText(caseValue, "="))
                condition = condition + selectExpression + " " + caseValue;
            else if (CodeText.IndexOfCode(caseValue, '=', 0) > -1 || CodeText.IndexOfCode(caseValue, '<', 0) > -1 || CodeText.IndexOfCode(caseValue, '>', 0) > -1 || CodeText.IndexOfWord(caseValue, VbKeywords.IsNot, 0, true) > -1 || CodeText.IndexOfWord(caseValue, VbKeywords.Is, 0, true) > -1)
                condition = condition + selectExpression + " == (" + caseValue + ")";
            else {
                // A plain value is compared directly. An unparenthesized value containing And, Or
                // or Xor is wrapped so that all of it is the right operand, for example "n == (a
                // Or b)".
                if (!StringUtils.StartsWithChar(caseValue, '(')) {
                    if (CodeText.IndexOfWord(caseValue, VbKeywords.And, 0, true) > -1 || CodeText.IndexOfWord(caseValue, VbKeywords.Or, 0, true) > -1 || CodeText.IndexOfWord(caseValue, VbKeywords.Xor, 0, true) > -1)
                        caseValue = "(" + caseValue + ")";
                }

                condition = condition + selectExpression + " == " + caseValue;
            }

            if (caseValues.Length > 1)
                condition += ")";
        }

        // The closing parenthesis matches the "if (" or "else if (" opener.
        line = condition + ")";
    }

    /// <summary>
    /// Rewrites comparisons with "" into IsNullOrEmpty calls when the left operand is inferred as a
    /// string. For example, in C#, 's == ""' becomes "string.IsNullOrEmpty(s)" and 's != ""'
    /// becomes "! string.IsNullOrEmpty(s)". String.Empty and .Equals forms are first reduced to the
    /// == and != forms.
    /// </summary>
    public static void ConvertEmptyStringComparisons(ref string line)
    {
        // A line with no '=' is returned unchanged, including any .Equals form on it.
        if (line.IndexOf('=') == -1)
            return;

        // The String.Empty forms need a '.' and the word Empty. System.String.Empty is shortened
        // first so the following patterns also catch it.
        if (line.IndexOf('.') > -1) {
            if (StringUtils.IndexOfIgnoreCase(line, "Empty") > -1) {
                line = CodeText.ReplaceCode(line, "System.String.Empty", "String.Empty", true, false, false);
                line = CodeText.ReplaceCode(line, "== String.Empty", "== \"\"", true, false, false);
                line = CodeText.ReplaceCode(line, "==String.Empty", "== \"\"", true, false, false);
                line = CodeText.ReplaceCode(line, "!= String.Empty", "!= \"\"", true, false, false);
                line = CodeText.ReplaceCode(line, "!=String.Empty", "!= \"\"", true, false, false);
                line = CodeText.ReplaceCode(line, ".Equals(String.Empty)", " == \"\"", true, false, false);
            }

            line = CodeText.ReplaceCode(line, ".Equals(\"\")", " == \"\"", true, false, false);
        }

        // After these reductions, a line without a quote has no "" literal to convert.
        if (line.IndexOf('"') == -1)
            return;

        line = CodeText.ReplaceCode(line, "==\"\"", "== \"\"", true, false, true);
        int equalsIndex = -1;
        while ((equalsIndex = CodeText.IndexOfCode(line, "== \"\"", equalsIndex + 1, false, true)) > -1) {
            if (App.CancelRequested)
                return;

            // A third quote means the two quotes open a longer literal rather than forming an
            // empty one, so that match is skipped.
            if (StringUtils.IndexOfText(line, "== \"\"\"", equalsIndex) <= -1) {
                // The comparison is kept unless the text before == is non-empty and its inferred
                // type is known and string.
                string operand = ExpressionParser.ExpressionBefore(line, equalsIndex, ExpressionOptions.None).Trim();
                if (operand.Length > 0) {
                    string operandType = TypeInference.TypeOfExpression(operand, false);
                    if (operandType.Length > 0 && TypeInference.ToBasicType(operandType) == BasicType.String) {
                        // The operand is non-empty, so equalsIndex is at least 1 here. The
                        // inserted space makes operand + ' == ""' match the line exactly, and
                        // equalsIndex moves with the shifted text.
                        if (line[equalsIndex - 1] != ' ') {
                            line = line.Insert(equalsIndex, " ");
                            equalsIndex++;
                        }

                        string comparison = operand + " == \"\"";
                        // Searching back from the operator finds where the operand starts. The
                        // replaced length covers the operand, the operator and the quotes.
                        int operandIndex = StringUtils.LastIndexOfText(line, operand, equalsIndex);
                        if (App.TargetIsCSharp)
                            line = CodeText.ReplaceRange(line, operandIndex, comparison.Length, "string.IsNullOrEmpty(" + operand + ")");
                        else if (App.TargetIsJava)
                            line = CodeText.ReplaceRange(line, operandIndex, comparison.Length, "String.IsNullOrEmpty(" + operand + ")");
                    }
                }
            }
        }

        // The same scan is repeated for "!=". The result starts with " ! ", and NormalizeSpacing
        // then tidies the spaces around it.
        line = CodeText.ReplaceCode(line, "!=\"\"", "!= \"\"", true, true, true);
        int notEqualsIndex = -1;
        while ((notEqualsIndex = CodeText.IndexOfCode(line, "!= \"\"", notEqualsIndex + 1, true, true)) > -1) {
            if (App.CancelRequested)
                return;

            if (StringUtils.IndexOfText(line, "!= \"\"\"", notEqualsIndex) <= -1) {
                string operand = ExpressionParser.ExpressionBefore(line, notEqualsIndex, ExpressionOptions.None).Trim();
                if (operand.Length > 0) {
                    string operandType = TypeInference.TypeOfExpression(operand, false);
                    if (operandType.Length > 0 && TypeInference.ToBasicType(operandType) == BasicType.String) {
                        if (line[notEqualsIndex - 1] != ' ') {
                            line = line.Insert(notEqualsIndex, " ");
                            notEqualsIndex++;
                        }

                        string comparison = operand + " != \"\"";
                        int operandIndex = StringUtils.LastIndexOfText(line, operand, notEqualsIndex);
                        if (App.TargetIsCSharp)
                            line = CodeText.ReplaceRange(line, operandIndex, comparison.Length, " ! string.IsNullOrEmpty(" + operand + ")");
                        else if (App.TargetIsJava)
                            line = CodeText.ReplaceRange(line, operandIndex, comparison.Length, " ! String.IsNullOrEmpty(" + operand + ")");
                        CodeText.NormalizeSpacing(ref line);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Adjusts a use of the string variable name, which spans start up to end, exclusive, according
    /// to the first non-space character after it. The cases are character indexing, Replace with
    /// mixed char and string arguments, arithmetic, comparisons, assignments and ordering tests.
    /// When the name moves inside a new call, start and end are updated so the caller's position
    /// stays on the variable.
    /// </summary>
    public static void ConvertStringVariableUsage(ref string line, string name, ref int start, ref int end)
    {
        char nextChar = CodeText.NextNonSpaceChar(line, end);
        // "s(i)" is read as character indexing. Inserting ".Chars" sends it into the ".Chars("
        // branch below.
        if (nextChar == '(') {
            int parenIndex = line.IndexOf('(', end);
            line = line.Insert(parenIndex, ".Chars");
            nextChar = '.';
        }

        if (nextChar == '.') {
            // When Replace has one string and one char argument, the char argument is made a
            // string. A char literal loses its trailing c or C, Java uses String.valueOf, and
            // other targets use ToString(), with compound expressions in parentheses. For example,
            // s.Replace("ab", ch) becomes s.Replace("ab", ch.ToString()).
            if (end < line.Length && CodeText.MatchesAt(line, end, ".Replace(", true, true, true)) {
                int openIndex = line.IndexOf('(', end);
                int closeIndex = Brackets.MatchingClose(line, openIndex);
                if (closeIndex > -1) {
                    string argumentText = Brackets.Contents(line, openIndex, closeIndex);
                    if (argumentText.Length > 0) {
                        string[] arguments = CodeText.SplitOutsideBrackets(argumentText, ',', false);
                        if (arguments.Length == 2) {
                            string oldValue = arguments[0].Trim();
                            string newValue = arguments[1].Trim();

                            BasicType oldValueType = TypeInference.BasicTypeOfExpression(oldValue);
                            BasicType newValueType = TypeInference.BasicTypeOfExpression(newValue);

                            if (oldValueType == BasicType.String && newValueType == BasicType.Char) {
                                string newArguments;
                                if (CodeText.IsCharLiteral(newValue))
                                    newArguments = oldValue + ", " + newValue.TrimEnd(new char[] {
                                        'c',
                                        'C'
                                    });
                                else if (App.TargetIsJava)
                                    newArguments = oldValue + ", String.valueOf(" + newValue + ")";
                                else if (ExpressionParser.IsCompoundExpression(newValue))
                                    newArguments = oldValue + ", (" + newValue + ").ToString()";
                                else
                                    newArguments = oldValue + ", " + newValue + ".ToString()";
                                line = CodeText.ReplaceRange(line, openIndex + 1, closeIndex - openIndex - 1, newArguments);
                                return;
                            } else if (oldValueType == BasicType.Char && newValueType == BasicType.String) {
                                string newArguments;
                                if (CodeText.IsCharLiteral(oldValue))
                                    newArguments = oldValue.TrimEnd(new char[] {
                                        'c',
                                        'C'
                                    }) + ", " + newValue;
                                else if (App.TargetIsJava)
                                    newArguments = "String.valueOf(" + oldValue + "), " + newValue;
                                else if (ExpressionParser.IsCompoundExpression(oldValue))
                                    newArguments = "(" + oldValue + ").ToString(), " + newValue;
                                else
                                    newArguments = oldValue + ".ToString(), " + newValue;
                                line = CodeText.ReplaceRange(line, openIndex + 1, closeIndex - openIndex - 1, newArguments);
                                return;
                            }
                        }
                    }
                }
            } else if (end < line.Length && CodeText.MatchesAt(line, end, ".Chars(", true, true, true)) {
                int openIndex = line.IndexOf('(', end);
                int closeIndex = Brackets.MatchingClose(line, openIndex);
                if (closeIndex > -1) {
                    int afterClose = closeIndex + 1;
                    CharLiteralConverter converter = new CharLiteralConverter(TypeInference.TypeNameOf(BasicType.Char), "", "");
                    converter.ConvertIndexer(ref line, ref start, ref afterClose);
                    end = start + name.Length;
                    openIndex = line.IndexOf('(', end);
                    closeIndex = Brackets.MatchingClose(line, openIndex);
                    // Next to '+', the character is concatenated, so ToString() or toString() is
                    // appended unless already present. The edits then run right to left, first the
                    // insertion, then ')' to ']', then ".Chars(" to '[', so earlier indexes stay
                    // valid. For example, "s.Chars(i) + t" becomes "s[i].ToString() + t".
                    if (closeIndex + 1 < line.Length && CodeText.MatchesAt(line, closeIndex + 1, '+', true)) {
                        if (App.TargetIsJava) {
                            if (!CodeText.MatchesAt(line, closeIndex + 1, ".toString", false, true, true))
                                line = line.Insert(closeIndex + 1, ".toString()");
                        } else if (!CodeText.MatchesAt(line, closeIndex + 1, ".ToString", false, true, true))
                            line = line.Insert(closeIndex + 1, ".ToString()");
                    } else if (start > 0 && CodeText.PreviousNonSpaceChar(line, start - 1) == '+') {
                        if (App.TargetIsJava) {
                            if (!CodeText.MatchesAt(line, closeIndex + 1, ".toString", false, true, true))
                                line = line.Insert(closeIndex + 1, ".toString()");
                        } else if (!CodeText.MatchesAt(line, closeIndex + 1, ".ToString", false, true, true))
                            line = line.Insert(closeIndex + 1, ".ToString()");
                    }

                    line = CodeText.ReplaceRange(line, closeIndex, 1, "]");
                    line = CodeText.ReplaceRange(line, end, ".Chars(".Length, "[");
                    return;
                }
            }
        } else if (nextChar == '/' || nextChar == '*') {
            if (App.TargetIsJava) {
                line = CodeText.ReplaceRange(line, start, name.Length, "Float.parseFloat(" + name + ")");
                return;
            } else if (App.TargetIsCSharp) {
                line = CodeText.ReplaceRange(line, start, name.Length, "System.Convert.ToSingle(" + name + ")");
                return;
            } else if (App.TargetIsCppCli) {
                line = CodeText.ReplaceRange(line, start, name.Length, "Convert::ToSingle(" + name + ")");
                return;
            }

        } else if (nextChar == '=' || nextChar == '+' || nextChar == '!') {
            // The operator is read from nextChar and whether '=' follows it. A '!' without a
            // following '=' leaves op empty, and nothing is changed.
            int operatorIndex = line.IndexOf(nextChar, end);
            string op = "";
            if (operatorIndex + 1 < line.Length && line[operatorIndex + 1] == '=') {
                if (nextChar == '!')
                    op = "!=";
                else if (nextChar == '=')
                    op = "==";
                else if (nextChar == '+')
                    op = "+=";
            } else if (nextChar == '=')
                op = "=";
            else if (nextChar == '+')
                op = "+";

            if (op == "==" || op == "!=") {
                // The other operand is read from the last character of the operator onward.
                string otherOperand = ExpressionParser.ExpressionAfter(line, operatorIndex + op.Length - 1, ExpressionOptions.None).Trim();

                if (otherOperand.Length > 0) {
                    // When the other side is Boolean and Option Strict is off, only the name is
                    // replaced by a target boolean conversion of it.
                    if (TypeInference.BasicTypeOfExpression(otherOperand) == BasicType.Boolean) {
                        if (!ConversionOptions.OptionStrict) {
                            string converted;
                            if (App.TargetIsCppCli)
                                converted = "Convert::ToBoolean(" + name + ")";
                            else if (App.TargetIsCSharp)
                                converted = "System.Convert.ToBoolean(" + name + ")";
                            else if (App.TargetIsJava)
                                converted = "Boolean.parseBoolean(" + name + ")";
                            else
                                converted = "Convert.ToBoolean(" + name + ")";
                            // After the rewrite, start and end are moved onto the name inside the
                            // conversion call so the caller's position stays on the variable.
                            line = CodeText.ReplaceRange(line, start, end - start, converted);
                            start = CodeText.IndexOfWord(line, name, start, false);
                            end = start + name.Length;
                            return;
                        }
                    } else {
                        // Otherwise a char-literal operand is converted in place. Failing that,
                        // with CompareText the whole comparison becomes String.Equals(name, other,
                        // System.StringComparison.OrdinalIgnoreCase), negated for "!=".
                        int otherOperandIndex = StringUtils.IndexOfText(line, otherOperand, operatorIndex + op.Length);
                        string convertedOperand = otherOperand;
                        if (CharLiteralConverter.TryConvert(ref convertedOperand, false, false)) {
                            line = CodeText.ReplaceRange(line, otherOperandIndex, otherOperand.Length, convertedOperand);
                            return;
                        } else if (ConversionOptions.CompareText) {
                            int otherOperandEnd = otherOperandIndex + otherOperand.Length;
                            if (op == "==")
                                line = CodeText.ReplaceRange(line, start, otherOperandEnd - start, "String.Equals(" + name + ", " + otherOperand + ", System.StringComparison.OrdinalIgnoreCase)");
                            else if (op == "!=")
                                line = CodeText.ReplaceRange(line, start, otherOperandEnd - start, "! String.Equals(" + name + ", " + otherOperand + ", System.StringComparison.OrdinalIgnoreCase)");
                        }
                    }
                }
            } else if (op == "=" || op == "+" || op == "+=") {
                // For "=", "+" and "+=", the whole rest of the line after the operator is passed
                // through ConvertStringOperand and put back.
                string rightSide = line.Substring(operatorIndex + op.Length);
                ConvertStringOperand(ref rightSide);
                line = line.Substring(0, operatorIndex + op.Length) + rightSide;
            }

            if (op == "=" || op == "+=") {
                string assignedExpression = ExpressionParser.ExpressionAfter(line, operatorIndex + op.Length - 1, ExpressionOptions.None).Trim();
                if (assignedExpression.Length > 0) {
                    int assignedIndex = StringUtils.IndexOfText(line, assignedExpression, operatorIndex + op.Length);
                    int assignedEnd = assignedIndex + assignedExpression.Length;
                    // The expression is skipped if it ends in ']' or is followed by "As " or '?'.
                    // Because && binds tighter than ||, the end-of-line test alone is enough to
                    // allow the conversion.
                    if (assignedExpression[assignedExpression.Length - 1] != ']' && (assignedEnd >= line.Length || !CodeText.MatchesAt(line, assignedEnd, VbKeywords.As + " ", true, false, true) && !CodeText.MatchesAt(line, assignedEnd, '?', true))) {
                        string convertedExpression = assignedExpression;
                        // The two flags tell TryConvert whether the assignment is a plain "=" or
                        // an append with "+=".
                        if (CharLiteralConverter.TryConvert(ref convertedExpression, op == "=", op == "+=")) {
                            line = CodeText.ReplaceRange(line, assignedIndex, assignedExpression.Length, convertedExpression);
                            return;
                        }
                    }
                }

                // A char array assigned to the string is wrapped in a string constructor. For
                // example, 's = new char[] {...}' becomes 's = new string(new char[] {...})' in
                // C#. For C++/CLI the array is recognized by "new array<Char>".
                bool isCharArray = false;
                string assignedValue = line.Substring(operatorIndex + op.Length);
                if (App.TargetIsCppCli)
                    isCharArray = CodeText.MatchesAt(assignedValue, 0, "new array<Char>", true, true, true);
                else
                    isCharArray = CodeText.MatchesAt(assignedValue, 0, "new char[]", true, true, true) || CodeText.MatchesAt(assignedValue, 0, "new System.Char[]", true, true, true);
                if (isCharArray) {
                    if (App.TargetIsCSharp)
                        line = line.Substring(0, operatorIndex + op.Length) + " new string(" + assignedValue.Trim() + ")";
                    else
                        line = line.Substring(0, operatorIndex + op.Length) + " new String(" + assignedValue.Trim() + ")";
                    return;
                }
            }
        } else {
            // Before '<' or '>', a space is put between the name and the operator so the operator
            // can be matched at end. For C++/CLI, "<<" is not a comparison.
            string comparisonOperator = "";
            if (nextChar == '<') {
                line = CodeText.ReplaceCode(line, name + "<", name + " <", false, false, false);
                if (CodeText.MatchesAt(line, end, " <=", false, false, true))
                    comparisonOperator = "<=";
                else if (CodeText.MatchesAt(line, end, " <", false, false, true)) {
                    if (App.TargetIsCppCli) {
                        if (!CodeText.MatchesAt(line, start, name + " <<", false, true, true))
                            comparisonOperator = "<";
                    } else
                        comparisonOperator = "<";
                }
            } else if (nextChar == '>') {
                char previousChar;
                if (start > 0)
                    previousChar = CodeText.PreviousNonSpaceChar(line, start - 1);
                else
                    previousChar = '\0';
                // A '<' or ',' before the name suggests it sits inside angle brackets, so a
                // following '>' is not treated as a comparison.
                if (previousChar != '<' && previousChar != ',') {
                    line = CodeText.ReplaceCode(line, name + ">", name + " >", false, false, false);
                    if (CodeText.MatchesAt(line, end, " >=", false, false, true))
                        comparisonOperator = ">=";
                    else if (CodeText.MatchesAt(line, end, " >", false, false, true))
                        comparisonOperator = ">";
                }
            }

            if (comparisonOperator.Length > 0) {
                // afterOperator points just past "name <=", which assumes end equals start +
                // name.Length. For "s <=t" with start 0, it is 0 + 1 + 1 + 2 = 4, which is 't', so
                // a space is inserted to give "s <= t".
                int afterOperator = start + name.Length + 1 + comparisonOperator.Length;
                if (line[afterOperator] != ' ')
                    line = line.Insert(afterOperator, " ");
                int operatorIndex = StringUtils.IndexOfText(line, comparisonOperator, end);
                string otherOperand = ExpressionParser.ExpressionAfter(line, operatorIndex + comparisonOperator.Length - 1, ExpressionOptions.None);
                // A comparison with the target's null keyword is left unchanged. With CompareText,
                // the comparison becomes String.Compare(name, other,
                // System.StringComparison.OrdinalIgnoreCase) followed by the operator and 0. start
                // then moves past "String.Compare(" so it points at the name again.
                if (otherOperand.Trim() != TargetKeywords.Null) {
                    int otherOperandEnd = StringUtils.IndexOfText(line, otherOperand, operatorIndex) + otherOperand.Length;
                    otherOperand = otherOperand.Trim();
                    CharLiteralConverter.TryConvert(ref otherOperand, false, false);
                    if (ConversionOptions.CompareText) {
                        line = CodeText.ReplaceRange(line, start, otherOperandEnd - start, "String.Compare(" + name + ", " + otherOperand + ", System.StringComparison.OrdinalIgnoreCase) " + comparisonOperator + " 0");
                        start += "String.Compare(".Length;
                        end = start + name.Length;
                    }
                }
            }
        }
    }
}
