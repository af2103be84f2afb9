/*
 * Rewrites a single VB source line, passed by reference, into the syntax of the current target
 * language, which the App flags select among C#, C++, Java and Python. The methods cover five
 * kinds of rewrite: property and indexer calls, character indexing, For headers, If operator
 * calls, and the right side of math assignments and comparisons. Each method scans the text with
 * StringHelper, BracketHelper and TextEditor and edits it in place. Most of them recompute their
 * positions after each edit. They share ConversionState.Symbols, add to Warnings, and end early,
 * keeping edits made so far, once App.Cancelled is set.
 */
using System;
using System.Collections.Generic;
using System.Text;

internal static partial class LogicalExpressionHelper
{
    /// <summary>
    /// Corrects method calls for special circumstances like indirect field
    /// access, method calls due to properties, methods with no arguments, etc.
    /// </summary>
    public static void CorrectMethodCall(ref string line, string name, ref int nameStart, ref int nameEnd, int maxArgs, int minArgs, string accessorName, bool checkDefault, bool keepName, bool extraOption, bool allowMoreArgs, bool keepAccessor)
    {
        // A name equal to TargetKeywords.SpecialMemberName that is directly followed by '(' is
        // left unchanged.
        if (name == TargetKeywords.SpecialMemberName && nameEnd < line.Length && StringHelper.NextNonSpaceChar(line, nameEnd) == '(')
            return;


        // When checkDefault is set, a "default" name that StringHelper.MatchesAt accepts at
        // nameStart with these flags ends the method without edits.
        if (checkDefault && name == "default")
        {
            if (StringHelper.MatchesAt(line, nameStart, "default", false, true, true))
                return;
        }

        // A name preceded by "new" is an object creation, not a call, so it is left as written.
        if (StringHelper.MatchesBefore(line, nameStart - 1, "new", true, true, true))
            return;

        // Stays -1 when the text has no ".accessorName" after the name; the Java/Python branch and
        // the final removal use -1 to mean "accessor not in the text yet".
        int accessorPos = -1;

        // Index of the '(' or '[' that opens the argument list; every path that continues sets it.
        int bracketPos = -1;

        // Two shapes are accepted, name.accessorName(args) and name(args), with '(' or '[' in
        // either; any other following character ends the method.
        if (line.IndexOf('.') > -1 && StringHelper.MatchesAt(line, nameEnd, "." + accessorName, false, false, false))
        {
            // Points at the '.' before accessorName. For "x.Item(3)" with name "x" at 0,
            // accessorPos is 1.
            accessorPos = nameStart + name.Length;
            if (accessorPos > 0)
            {
                // Looks past ".accessorName" to see whether an argument list follows it.
                char next = StringHelper.NextNonSpaceChar(line, accessorPos + ("." + accessorName).Length);
                if (next == '(')
                {
                    bracketPos = line.IndexOf('(', accessorPos);
                }
                else if (next == '[')
                {
                    bracketPos = line.IndexOf('[', accessorPos);
                }
                else
                {
                    return;
                }
            }
        }
        else
        {
            // No accessor in the text, so the bracket must follow the name directly, allowing
            // spaces.
            char next = StringHelper.NextNonSpaceChar(line, nameEnd);
            if (next == '(')
            {
                bracketPos = line.IndexOf('(', nameEnd);
            }
            else if (next == '[')
            {
                bracketPos = line.IndexOf('[', nameEnd);
            }
            else
            {
                return;
            }
        }

        if (nameStart > 0)
        {
            string before = line.Substring(0, nameStart);
            // A name preceded by either no-call prefix and a space is left alone.
            if (StringHelper.MatchesBefore(before, -1, VbKeywords.NoCallPrefix1 + " ", false, false, true) || StringHelper.MatchesBefore(before, -1, VbKeywords.NoCallPrefix2 + " ", false, false, true))
                return;
        }

        // closePos is the matching bracket, and args is the text between the two brackets.
        int closePos = BracketHelper.FindClosingBracket(line, bracketPos);
        string args = BracketHelper.GetBracketContents(line, bracketPos, closePos);

        // An empty argument list, or one starting with "Of " (generic type arguments), gets no
        // edits at all, since every rewrite below is inside this block.
        if (args.Length > 0 && !StringHelper.MatchesAt(args, 0, "Of ", false, false, true))
        {
            // The top-level comma count decides the number of arguments; it must be at least
            // minArgs and, unless allowMoreArgs is set, at most maxArgs.
            int argCount = StringHelper.SplitArguments(args, ',', false).Length;

            if (argCount < minArgs)
                return;
            if (argCount > maxArgs && !allowMoreArgs)
                return;

            if (App.IsJava || App.IsPython)
            {
                // Square brackets become parentheses. Each replacement swaps one character, so
                // closePos stays valid.
                if (line[bracketPos] == '[')
                {
                    line = TextEditor.ReplaceAt(line, bracketPos, '(');
                    line = TextEditor.ReplaceAt(line, closePos, ')');
                }

                // The accessor is inserted before the bracket, and both positions are moved. For
                // "x(3)" with accessorName "Item", bracketPos 1 becomes the '.' of "x.Item(3)",
                // and bracketPos becomes 6.
                if (accessorPos == -1)
                {
                    line = line.Insert(bracketPos, "." + accessorName);
                    accessorPos = bracketPos;
                    bracketPos = accessorPos + 1 + accessorName.Length;
                }

                string setterTarget,
                    setterValue;
                // An assignment to the property is turned into a "set" call by PropertyConverter.
                // Otherwise the accessor name is overwritten with "get", so "x.Item(3)" becomes
                // "x.get(3)".
                if (PropertyHelper.IsPropertyAssignment(line, accessorName, accessorPos + 1, out setterTarget, out setterValue))
                {
                    PropertyConverter.ConvertToSetter(ref line, accessorName, accessorPos + 1, setterValue, setterTarget, "set");
                }
                else
                {
                    string getter = "get";
                    line = TextEditor.ReplaceRange(line, accessorPos + 1, accessorName.Length, getter);
                }
            }
            else
            {
                // For the other targets, only a '(' argument list is passed to
                // ConvertParenthesesToBrackets with a count of 1; a '[' list is already in bracket
                // form.
                if (line[bracketPos] == '(')
                {
                    ConvertParenthesesToBrackets(ref line, bracketPos, 1);
                }

                // Converts chained index groups such as a(1)(2). Each pass types the expression
                // from nameStart to closePos. It stops when no further '(' or '[' follows, when
                // the type is unknown, or when the type does not fit.
                while (closePos + 1 < line.Length)
                {
                    if (App.Cancelled)
                        return;

                    char nextChar = StringHelper.NextNonSpaceChar(line, closePos + 1);
                    if (nextChar != '(' && nextChar != '[')
                        break;

                    int nextBracket = nextChar == '(' ? line.IndexOf('(', closePos + 1) : line.IndexOf('[', closePos + 1);

                    if (!ExpressionTypes.TryGetExpressionType(line.Substring(nameStart, 1 + closePos - nameStart), out string typeName, out string elementType, out string arraySuffix, false, false))
                        break;

                    if (arraySuffix.Length > 0)
                    {
                        if (line[nextBracket] == '(')
                        {
                            // Each ")(" in the array suffix adds one dimension, so a suffix
                            // containing one ")(" converts two bracket groups.
                            int dimensions = 1 + StringHelper.CountOccurrences(arraySuffix, ")(");
                            ConvertParenthesesToBrackets(ref line, nextBracket, dimensions);
                        }

                        // Moving closePos to the end of the group just handled lets the next pass
                        // type the longer expression and look past it.
                        closePos = BracketHelper.FindClosingBracket(line, nextBracket);
                    }
                    else
                    {
                        // Without an array suffix, indexing continues only when typeName matches
                        // the target name of elementType.
                        if (!TypeComparer.IsSameType(typeName, TypeNames.GetTargetTypeName(elementType)))
                            break;

                        if (line[nextBracket] == '(')
                        {
                            ConvertParenthesesToBrackets(ref line, nextBracket, 1);
                        }

                        closePos = BracketHelper.FindClosingBracket(line, nextBracket);
                    }
                }

                // With keepAccessor set, a missing ".accessorName" is inserted before the argument
                // list. Otherwise an accessor found in the text is removed together with its dot.
                if (keepAccessor)
                {
                    if (accessorPos == -1)
                        line = line.Insert(bracketPos, "." + accessorName);
                }
                else if (accessorPos > 0)
                {
                    line = line.Remove(accessorPos, accessorName.Length + 1);
                }
            }

            // If the text at nameStart matches name only under the looser MatchesAt flags, it is
            // overwritten with name, so the line carries name's exact spelling.
            if (!keepName && nameStart < line.Length && !StringHelper.MatchesAt(line, nameStart, name, false, true, true) && StringHelper.MatchesAt(line, nameStart, name, false, false, false))
            {
                line = TextEditor.ReplaceRange(line, nameStart, name.Length, name);
            }
        }
    }

    /// <summary>
    /// Corrects conversion for String.Chars function.
    /// </summary>
    public static void ConvertCharsAccess(ref string line)
    {
        // Every rewrite below needs an opening parenthesis, so a line without one is returned as
        // is.
        if (line.IndexOf('(') == -1)
            return;

        if (line.IndexOf('.') > -1)
        {
            int pos = -1;

            // Finds each ".Chars" token. A match counts only when a single-argument call follows.
            while (line.Length > pos + 1 && (pos = StringHelper.IndexOfToken(line, ".Chars", pos + 1, false, false)) > -1)
            {
                if (App.Cancelled)
                    return;

                int openPos = -1;

                if (StringHelper.NextNonSpaceChar(line, pos + ".Chars".Length) == '(')
                {
                    openPos = line.IndexOf('(', pos);
                    int closePos = BracketHelper.FindClosingBracket(line, openPos);

                    if (closePos > -1)
                    {
                        string args = BracketHelper.GetBracketContents(line, openPos, closePos);
                        if (args.Length > 0 && StringHelper.SplitArguments(args, ',', false).Length == 1)
                        {
                            // A non-empty qualifier (the expression before ".Chars") is wrapped in
                            // a Char cast by CastConverter. That changes the line, so pos and
                            // openPos are searched again starting after the qualifier.
                            string qualifier = ExpressionParser.GetQualifier(line, pos, QualifierOptions.None);
                            if (qualifier.Length > 0)
                            {
                                int qualifierStart = TextEditor.LastIndexOfBefore(line, qualifier, pos);
                                int end = closePos + 1;
                                CastConverter converter = new CastConverter(ExpressionTypes.GetTypeName(DataKind.Char), "", "");

                                converter
                                .ConvertRange(ref line, ref qualifierStart, ref end);

                                pos = TextEditor.IndexOfOutsideStrings(line, ".Chars", qualifierStart + qualifier.Length);
                                openPos = line.IndexOf('(', pos);
                            }

                            // Java gets s.charAt(i). Other targets convert the parentheses first
                            // and then drop ".Chars"; removing first would shift openPos six
                            // characters to the left.
                            if (App.IsJava)
                            {
                                line = TextEditor.ReplaceRange(line, pos, ".Chars".Length, ".charAt");
                            }
                            else
                            {
                                ConvertParenthesesToBrackets(ref line, openPos, 1);
                                line = line.Remove(pos, ".Chars".Length);
                            }
                        }
                    }
                }
            }
        }

        // Handles a string literal indexed directly, as in "abc"(1): a quote that is followed by
        // '(' and not inside a literal closes the string.
        if (line.IndexOf('"') > -1)
        {
            int quotePos = -1;

            while ((quotePos = TextEditor.IndexOfOutsideStrings(line, "\"", quotePos + 1)) > -1)
            {
                if (App.Cancelled)
                    return;

                if (StringHelper.NextNonSpaceChar(line, quotePos + "\"".Length) == '(')
                {
                    // openPos is the character right after the quote, so the rewrite lands there
                    // only when no spaces come before the '('.
                    int openPos = quotePos + 1;

                    if (!StringHelper.IsInsideStringLiteral(line, openPos))
                    {
                        if (App.IsJava)
                        {
                            line = line.Insert(openPos, ".charAt");
                        }
                        else
                        {
                            ConvertParenthesesToBrackets(ref line, openPos, 1);
                        }
                    }
                }
            }
        }

        // A parameterless string function that is called with "()" and then indexed with one
        // argument, such as f()(2), becomes f().charAt(2) in Java or bracket indexing otherwise.
        // IsStartOfIdentifier stops matches inside longer names.
        foreach (string function in ExpressionTypes.ParameterlessStringFunctions)
        {
            int pos = -1;

            while ((pos = StringHelper.IndexOfToken(line, function, pos + 1, false, false)) > -1)
            {
                if (App.Cancelled)
                    return;

                if (StringHelper.NextNonSpaceChar(line, pos + function.Length) == '(' && TokenHelper.IsStartOfIdentifier(line, pos))
                {
                    int openPos = line.IndexOf('(', pos);

                    if (BracketHelper.GetBracketContents(line, openPos).Length == 0)
                    {
                        int closePos = BracketHelper.FindClosingBracket(line, openPos);
                        if (closePos > -1 && closePos + 1 < line.Length && StringHelper.NextNonSpaceChar(line, closePos + 1) == '(')
                        {
                            int indexPos = line.IndexOf('(', closePos + 1);
                            string index = BracketHelper.GetBracketContents(line, indexPos);
                            if (index.Length > 0 && StringHelper.SplitArguments(index, ',', false).Length == 1)
                            {
                                if (App.IsJava)
                                {
                                    line = line.Insert(indexPos, ".charAt");
                                }
                                else
                                {
                                    ConvertParenthesesToBrackets(ref line, indexPos, 1);
                                }
                            }
                        }
                    }
                }
            }
        }

        // Same rewrite for string functions that take arguments, as in f(x)(2). The call's own
        // argument list must not be empty.
        foreach (string function in ExpressionTypes.StringFunctionsWithArguments)
        {
            int pos = -1;

            while ((pos = StringHelper.IndexOfToken(line, function, pos + 1, false, false)) > -1)
            {
                if (App.Cancelled)
                    return;

                if (StringHelper.NextNonSpaceChar(line, pos + function.Length) == '(' && TokenHelper.IsStartOfIdentifier(line, pos))
                {
                    int openPos = line.IndexOf('(', pos);
                    int closePos = BracketHelper.FindClosingBracket(line, openPos);

                    if (closePos > -1 && BracketHelper.GetBracketContents(line, openPos, closePos).Length > 0)
                    {
                        if (closePos > -1 && closePos + 1 < line.Length && StringHelper.NextNonSpaceChar(line, closePos + 1) == '(')
                        {
                            int indexPos = line.IndexOf('(', closePos + 1);
                            string index = BracketHelper.GetBracketContents(line, indexPos);
                            if (index.Length > 0 && StringHelper.SplitArguments(index, ',', false).Length == 1)
                            {
                                if (App.IsJava)
                                {
                                    line = line.Insert(indexPos, ".charAt");
                                }
                                else
                                {
                                    ConvertParenthesesToBrackets(ref line, indexPos, 1);
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Extracts For parameters and determines whether it is to be a 'for' loop.
    /// </summary>
    public static void ConvertForLoop(ref string line, int lineIndex, List<string> lines, int index, StringBuilder output, out string counterType, out string endValue)
    {
        // Get Start and End (required parameters).
        int forPos = StringHelper.IndexOfWord(line, "For ", 0, true);
        // All positions come from the original line. For "For i = 1 To 10 Step 2", equalsPos is 6,
        // toPos is 9 and stepPos is 15, which gives counter "i" and start "1".
        int equalsPos = line.IndexOf('=');
        int toPos = StringHelper.IndexOfToken(line, " " + VbKeywords.ToKeyword + " ", 0, false, true);
        int stepPos = StringHelper.IndexOfToken(line, " " + VbKeywords.StepKeyword + " ", 0, false, true);

        int counterLength = equalsPos - (forPos + VbKeywords.ForKeyword.Length);
        int startLength = toPos - (equalsPos + 1);

        bool newVariable = false;
        bool isVariant = false;
        string counter = line.Substring(forPos + VbKeywords.ForKeyword.Length, counterLength).Trim();
        string start = line.Substring(equalsPos + 1, startLength).Trim();

        // A counter declared inline, such as "i As Integer", is cut back to "i". The remove starts
        // at the space before the As keyword and spans that space, the keyword, one more space and
        // the type name. The mapped type is registered in the symbol table under lineIndex.
        int asPos = StringHelper.IndexOfToken(counter, VbKeywords.AsKeyword, 0, false, true);

        if (asPos > 0)
        {
            string variableType = TokenHelper.ReadTypeName(counter, asPos + VbKeywords.AsKeyword.Length + 1);

            counter = counter.Remove(asPos - 1, 2 + VbKeywords.AsKeyword.Length + variableType.Length);

            newVariable = true;

            counterType = TypeMapper.MapType(variableType);

            ConversionState.Symbols.AddVariable(counter, lineIndex, counterType, variableType, "", "", false, false, false, false, false, false, false, false, false, false);
        }
        else
        {
            // An existing counter takes its recorded type. A counter with no known type and no dot
            // is written with "auto " in the header.
            counterType = ConversionState.Symbols.GetVariableType(counter);

            if (counterType.Length == 0 && counter.IndexOf('.') == -1)
                isVariant = true;
        }

        string step;

        if (stepPos > toPos)
        {
            // The offsets skip the space before the To keyword plus two characters, and the space
            // before the Step keyword plus four. In the example above, endValue is "10" and step
            // is "2".
            int endLength = stepPos - (toPos + 3);

            endValue = line.Substring(toPos + 3, endLength).Trim();

            step = line.Substring(stepPos + 5).Trim();
        }
        else
        {
            endValue = line.Substring(toPos + 3).Trim();
            step = "";
        }

        string indent = "".PadLeft(forPos, ' ');

        string increment = "";
        string comparison;

        // A negative step counts down: "-1" becomes "i--" and "-2" becomes "i -= 2", both with
        // ">=".
        if (step.Length > 0 && step[0] == '-')
        {
            comparison = " >= ";

            if (step == "-1")
            {
                increment = counter + "--";
            }
            else
            {
                increment = counter + " -= " + step.TrimStart('-', ' ');

                DataKind startKind, endKind;

                if (NumberHelper.IsNumeric(start, out startKind) && NumberHelper.IsNumeric(endValue, out endKind) && startKind == DataKind.Int && endKind == DataKind.Int)
                {
                    // A literal negative step keeps ">=" (zero runs when start is below the end);
                    // a negated non-literal step ("-k") takes its direction from the bounds.
                    if (!NumberHelper.IsNumeric(step.TrimStart('-', ' ')) && NumberHelper.ParseNumber(start) < NumberHelper.ParseNumber(endValue))
                        comparison = " <= ";
                }
            }
        }
        else
        {
            // A missing or positive step counts up with "<=". A step of "1" or no step gives
            // "i++", and any other step gives "i += step".
            comparison = " <= ";

            if (step.Length > 0)
            {
                step = step.TrimStart('+', ' ');
                if (step == "1")
                {
                    increment = counter + "++";
                }
                else
                {
                    increment = counter + " += " + step;

                    bool numericStep = false;
                    bool integerStep = false;

                    // A literal step, or one typed as an integer with an empty stepSuffix, is
                    // taken as positive without further checks.
                    if (NumberHelper.IsNumeric(step))
                    {
                        numericStep = true;
                    }
                    else if (ExpressionTypes.TryGetExpressionType(step, out string stepType, out string stepSuffix, out string stepElement, false, false) && stepSuffix.Length == 0 && ExpressionTypes.IsIntegerType(stepType))
                    {
                        integerStep = true;
                    }

                    // For any other step, the direction comes from integer literal bounds. "For i
                    // = 10 To 1 Step k" gets ">=". Non-literal or non-integer bounds keep "<=" and
                    // add a warning.
                    if (!numericStep && !integerStep)
                    {
                        DataKind startKind, endKind;

                        if (NumberHelper.IsNumeric(start, out startKind) && NumberHelper.IsNumeric(endValue, out endKind))
                        {
                            if (startKind == DataKind.Int && endKind == DataKind.Int)
                            {
                                if (NumberHelper.ParseNumber(start) > NumberHelper.ParseNumber(endValue))
                                    comparison = " >= ";
                            }
                            else
                                Warnings.Add(WarningKind.StepIncrementNotConfirmedPositiveOrNegative);
                        }
                        else
                            Warnings.Add(WarningKind.StepIncrementNotConfirmedPositiveOrNegative);
                    }
                }
            }
            else
            {
                increment = counter + "++";
            }
        }

        // An end value ending in "- 1" under "<=" becomes a strict "<" without the subtraction,
        // and "+ 1" under ">=" becomes ">". For example, "Len(s) - 1" gives "i < Len(s)".
        char lastChar = endValue[endValue.Length - 1];

        if (lastChar == '1')
        {
            if (comparison == " <= " && StringHelper.PreviousNonSpaceChar(endValue, endValue.Length - 2) == '-')
            {
                var signPos = endValue.LastIndexOf('-');

                if (comparison == " <= ")
                {
                    comparison = " < ";
                    endValue = endValue.Substring(0, signPos).TrimEnd();
                }
            }
            else if (comparison == " >= " && StringHelper.PreviousNonSpaceChar(endValue, endValue.Length - 2) == '+')
            {
                var signPos = endValue.LastIndexOf('+');

                if (comparison == " >= ")
                {
                    comparison = " > ";
                    endValue = endValue.Substring(0, signPos).TrimEnd();
                }
            }
        }

        endValue = ExpressionParser.SimplifyExpression(endValue);

        // The header keeps the original indent. A new counter's type has '.' replaced by "::", and
        // the adjusted endValue is also returned through the out parameter.
        line = indent + "for (";

        if (isVariant)
            line += "auto ";

        if (newVariable)
            line += counterType.Replace(".", "::") + " ";

        line += counter + " = " + start + "; " + counter + comparison + endValue + "; " + increment + ")";

        // The header and its body are handed to HandleLoopBody only when FindBlockEnd finds the
        // end of the block. Otherwise nothing is written to output, and line holds only the
        // header.
        int blockEnd = BlockHelper.FindBlockEnd(lines, index);
        if (blockEnd > -1)
        {
            HandleLoopBody(line, lines, index, blockEnd, output);
        }

    }
    /// <summary>
    /// Handles conversion of If operator calls.
    /// </summary>
    public static void ConvertIfOperator(ref string line)
    {
        // Quick exits: no parenthesis, no If token, or a declared symbol named If, which would
        // make If(...) a call to that symbol.
        if (line.IndexOf('(') == -1)
            return;

        if (StringHelper.IndexOfToken(line, VbKeywords.IfKeyword, 0, false, true) == -1)
            return;

        if (ConversionState.Symbols.IsDeclared(VbKeywords.IfKeyword))
            return;

        int pos = -1;

        while (line.Length > pos + 1 && (pos = StringHelper.IndexOfWord(line, VbKeywords.IfKeyword, pos + 1, true)) > -1)
        {
            if (App.Cancelled)
                return;

            // Only an If directly followed by '(' can be the operator.
            if (StringHelper.NextNonSpaceChar(line, pos + VbKeywords.IfKeyword.Length) != '(')
            {
                pos++;
                continue;
            }
            else
            {
                // An If at the start of the line or after "else" is a statement, not the operator,
                // so it is skipped.
                if (pos == 0 || line.Substring(0, pos).Trim().Length == 0 || line.Substring(0, pos).Trim() == "else")
                {
                    pos++;
                    continue;
                }
            }

            int openPos = line.IndexOf('(', pos);
            int closePos = BracketHelper.FindClosingBracket(line, openPos);

            // An unbalanced parenthesis stops the whole scan.
            if (closePos == -1)
                return;

            string args = BracketHelper.GetBracketContents(line, openPos, closePos);

            if (args.Length == 0)
            {
                pos++;
                continue;
            }

            string[] parts = StringHelper.SplitArguments(args, ',', false);

            // Parentheses wrap the result unless the call is the whole right side of a plain '='
            // (not "==" or "!=") and ends the line, ignoring a trailing ';', or unless it is the
            // only content of an enclosing pair of parentheses.
            bool wrap = true;

            if (pos > 0)
            {
                char previous = StringHelper.PreviousNonSpaceChar(line, pos - 1);

                if (previous == '=')
                {
                    int equalsPos = line.LastIndexOf('=', pos - 1);
                    if (equalsPos > 0 && line[equalsPos - 1] != '=' && line[equalsPos - 1] != '!' && closePos == line.TrimEnd(';').Length - 1)
                    {
                        wrap = false;
                    }
                }
                else if (previous == '(')
                {
                    int outerOpen = line.LastIndexOf('(', pos - 1);
                    if (BracketHelper.FindClosingBracket(line, outerOpen) == closePos + 1)
                    {
                        wrap = false;
                    }
                }
            }

            // With two arguments, If(a, b) becomes a test of a against TargetKeywords.NullLiteral
            // that yields a or b, so a appears twice in the output. A value that needs parentheses
            // gets them in the test.
            if (parts.Length == 2)
            {
                string value = parts[0].Trim(),
                    fallback = parts[1].Trim();

                string replacement;

                if (ExpressionParser.NeedsParentheses(value))
                    replacement = (wrap ? "(" : "") + "(" + value + ") != " + TargetKeywords.NullLiteral + " ? " + value + " : " + fallback + (wrap ? ")" : "");
                else
                    replacement = (wrap ? "(" : "") + value + " != " + TargetKeywords.NullLiteral + " ? " + value + " : " + fallback + (wrap ? ")" : "");

                line = TextEditor.ReplaceRange(line, pos, 1 + closePos - pos, replacement);

                continue;
            }
            else if (parts.Length == 3)
            {
                if (line.Substring(0, pos).Trim().Length == 0)
                {
                    string temp = null;

                    if (App.IsCSharp)
                        temp = "var " + TempNames.ConditionalResult;
                    else if (App.IsCpp)
                        temp = "auto " + TempNames.ConditionalResult;
                    else if (App.IsJava)
                        temp = "Object " + TempNames.ConditionalResult;
                    else if (App.IsPython)
                        temp = TempNames.ConditionalResult;

                    if (temp != null)
                        line = StringHelper.LeadingWhitespace(line) + temp + " = " + line.TrimStart();

                    pos = StringHelper.IndexOfWord(line, VbKeywords.IfKeyword + "(", pos + 1, true);
                    openPos = pos + VbKeywords.IfKeyword.Length;
                    closePos = BracketHelper.FindClosingBracket(line, openPos);
                }

                string conditional;

                // With three arguments, Python gets "b if c else d" and the other targets get "c ?
                // b : d". "y = If(n > 0, 1, 2)" ends the line after a plain '=', so it is not
                // wrapped.
                if (App.IsPython)
                {
                    if (ExpressionParser.NeedsParentheses(parts[0].Trim()))
                        conditional = (wrap ? "(" : "") + parts[1].Trim() + " if (" + parts[0].Trim() + ") else " + parts[2].Trim() + (wrap ? ")" : "");
                    else
                        conditional = (wrap ? "(" : "") + parts[1].Trim() + " if " + parts[0].Trim() + " else " + parts[2].Trim() + (wrap ? ")" : "");
                }
                else
                {
                    if (ExpressionParser.NeedsParentheses(parts[0].Trim()))
                        conditional = (wrap ? "(" : "") + "(" + parts[0].Trim() + ") ? " + parts[1].Trim() + " : " + parts[2].Trim() + (wrap ? ")" : "");
                    else
                        conditional = (wrap ? "(" : "") + parts[0].Trim() + " ? " + parts[1].Trim() + " : " + parts[2].Trim() + (wrap ? ")" : "");
                }

                line = TextEditor.ReplaceRange(line, pos, 1 + closePos - pos, conditional);
            }
        }
    }

    /// <summary>
    /// Completes conversion for math functions.
    /// </summary>
    public static void CompleteMathConversion(ref string line, List<string> lines, int index, DataKind kind)
    {
        // Only assignment lines are rewritten. Keyword and power operators and math functions are
        // converted first, so any powName calls they produce are visible to the folding below.
        int equalsPos = line.IndexOf('=');

        if (equalsPos > -1)
        {
            ConvertOperatorKeywords(ref line);

            OperatorConverter.ConvertPowerOperator(ref line);

            ConvertMathFunctions(ref line);

            string powName;

            if (App.IsJava)
                powName = "Math.pow";
            else
                powName = "System.Math.Pow";

            if (line.IndexOf('.') > -1)
            {
                int pos = -1;

                while ((pos = StringHelper.IndexOfWord(line, powName, pos + 1, true)) > -1)
                {
                    if (App.Cancelled)
                        return;

                    if (StringHelper.NextNonSpaceChar(line, pos + powName.Length) == '(')
                    {
                        int openPos = line.IndexOf('(', pos);
                        int closePos = BracketHelper.FindClosingBracket(line, openPos);

                        if (closePos > -1)
                        {
                            string args = BracketHelper.GetBracketContents(line, openPos, closePos);
                            if (args.Length > 0)
                            {
                                string[] parts = StringHelper.SplitArguments(args, ',', false);
                                if (parts.Length == 2)
                                {
                                    string baseValue = parts[0].Trim();
                                    if (baseValue == "2")
                                    {
                                        string exponent = parts[1].Trim();
                                        if (NumberHelper.IsNumeric(exponent))
                                        {
                                            try
                                            {
                                                // A call to powName with base 2 and a numeric
                                                // exponent is folded to an integer literal, so an
                                                // exponent of 10 gives 1024. A failed conversion,
                                                // or a result that is not an exact long, leaves
                                                // the call in place.
                                                double value = Math.Pow(2, Convert.ToDouble(exponent));
                                                // Exponents 0 to 62 pass. Exponent 63 gives 2^63,
                                                // which is not below long.MaxValue once both are
                                                // doubles. Exponents of 0.5 or -1 fail the floor or
                                                // ">= 1" check.
                                                if (value >= 1 && value < long.MaxValue && value == Math.Floor(value))
                                                {
                                                    long result = (long)value;
                                                    line = TextEditor.ReplaceRange(line, pos, 1 + closePos - pos, result.ToString());
                                                }
                                            }
                                            catch { }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            ConvertConversionFunctions(ref line);

            OperatorConverter.ConvertArithmeticOperators(ref line);

            // The earlier conversions moved text, so the '=' is found again before the right side
            // is read.
            equalsPos = line.IndexOf('=');
            string valueText = line.Substring(equalsPos + 1).Trim();

            // A right side that is exactly one Asc or AscW call is replaced by its argument, and a
            // quoted one-string argument becomes a character literal. For example, c = Asc("A")
            // gives c = 'A', or c('A') in Java.
            if (valueText.IndexOf('(') > -1 && (TextEditor.StartsWithText(valueText, "AscW(") || TextEditor.StartsWithText(valueText, "Asc(")))
            {
                int open = valueText.IndexOf('(');
                int close = BracketHelper.FindClosingBracket(valueText, open);

                if (close > -1 && close == valueText.Length - 1)
                {
                    string args = BracketHelper.GetBracketContents(valueText, open, close);
                    if (StringHelper.IsQuotedString(args))
                        args = "'" + args.Substring(1, args.Length - 2) + "'";

                    if (App.IsJava)
                    {
                        line = line.Substring(0, equalsPos).TrimEnd() + "(" + args + ")";
                    }
                    else
                    {
                        line = line.Substring(0, equalsPos).TrimEnd() + " = " + args;
                    }
                }
            }
            else if (App.IsJava)
                line = line.Substring(0, equalsPos).TrimEnd() + "(" + line.Substring(equalsPos + 1).TrimStart() + ")";
        }

        // Runs even on lines without '='. A comma is appended when another code line follows and
        // does not begin with VbKeywords.EndKeyword, so the line just before End gets none.
        int nextLine = ExpressionParser.NextCodeLine(lines, index + 1, true);

        if (nextLine > -1 && !StringHelper.MatchesAt(lines[nextLine], 0, VbKeywords.EndKeyword, true, false, true))
        {
            line = line + ",";
        }
    }

    /// <summary>
    /// Changes the equals sign to '==' where handling check for equality
    /// instead of assignment.
    /// </summary>
    public static void ConvertEqualityOperators(ref string line)
    {
        if (line.IndexOf('=') > -1)
        {
            // pos starts at -2 so that the first search begins at index 0. Each later search
            // starts two past the last '=', which also steps over a "==" just written there.
            int pos = -2;
            int assignPos = -1;

            do
            {
                int previous = pos;
                pos = StringHelper.IndexOfToken(line, '=', previous + 2);

                if (pos > 0)
                {
                    // The first '=' outside curly and round brackets is recorded once as the
                    // assignment. IsEqualityComparison compares every '=' against it. An '=' at
                    // index 0 is never changed.
                    if (assignPos == -1 && !BracketHelper.IsInsideBrackets(line, pos, BracketKind.Curly) && !BracketHelper.IsInsideBrackets(line, pos, BracketKind.Round))
                        assignPos = pos;

                    if (PropertyHelper.IsEqualityComparison(line, pos, assignPos))
                    {
                        line = TextEditor.ReplaceAt(line, pos, "==");
                    }
                }

                if (App.Cancelled)
                    return;
            } while (pos > -1);
        }

        // After logical operators are converted, the IsNot keyword becomes "!=" and the Is keyword
        // becomes "==", matched as whole words.
        ConvertLogicalOperators(ref line);
        line = StringHelper.ReplaceWord(line, VbKeywords.IsNotKeyword, "!=", true, true);
        line = StringHelper.ReplaceWord(line, VbKeywords.IsKeyword, "==", true, true);

        if (line.IndexOf('<') > -1)
        {
            // Both "<>" and "><" become "!=". The spaced forms are replaced first, so " <>" gains
            // no extra space, while "a<>b" becomes "a !=b".
            line = StringHelper.ReplaceToken(line, " <>", " !=", true, true, true);
            line = StringHelper.ReplaceToken(line, "<>", " !=", true, true, true);
            line = StringHelper.ReplaceToken(line, " ><", " !=", true, true, true);
            line = StringHelper.ReplaceToken(line, "><", " !=", true, true, true);
        }
    }
}
