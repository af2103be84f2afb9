internal static partial class StatementConverter
{
    /// <summary>
    /// For every operator string in _g4223, a comparison against TargetSyntax.NullLiteral becomes a
    /// comparison against an empty string literal when the left side is typed String or ends in
    /// '$'. All other comparisons keep the null literal.
    /// </summary>
    private static void FixNullStringComparisons(ref string line)
    {
        // The scan runs only when the line holds '=' or '<', as a quick check before the
        // per-operator loop.
        if (line.IndexOf('=') > -1 || line.IndexOf('<') > -1)
        {
            foreach (string str in _g4223)
            {
                // Spellings with no space between the operator and the literal are first
                // normalized to "op null", so the search below looks for only one form and the
                // literal sits at a fixed offset from each match.
                line = TextUtility.ReplaceAll(line, str + TargetSyntax.NullLiteral, str + " " + TargetSyntax.NullLiteral, true, false, true);
                int startIndex = -1;
                // Each search resumes one past the previous match. A match rewritten to "" no
                // longer contains the null literal, so it is not found again.
                while ((startIndex = TextUtility.IndexOfCode(line, str + " " + TargetSyntax.NullLiteral, startIndex + 1, false, true)) > -1)
                {
                    // On cancellation the method returns with the line only partly rewritten.
                    if (App.CancelRequested)
                        return;
                    // The type test uses the expression just before the operator, as typed by
                    // SymbolInfo. Only a BasicType.String result triggers the swap.
                    string expression = ExpressionHelper.GetPrecedingExpression(line, startIndex, ExpressionScope.None);
                    // With no readable preceding expression, a '$' ending the text just before the
                    // match is enough to treat the left side as a string.
                    if (expression.Length > 0)
                    {
                        string str2 = SymbolInfo.GetExpressionType(expression, false);
                        // The literal is replaced starting at startIndex + 3, which is the
                        // operator length plus the inserted space when the operator is two
                        // characters long. Exactly NullLiteral.Length characters are overwritten.
                        if (str2.Length > 0 && SymbolInfo.GetBasicType(str2) == BasicType.String)
                            line = TextUtility.ReplaceAt(line, startIndex + 3, TargetSyntax.NullLiteral.Length, "\"\"");
                    }
                    else if (TextUtility.EndsWithAt(line, startIndex - 1, '$', true))
                        line = TextUtility.ReplaceAt(line, startIndex + 3, TargetSyntax.NullLiteral.Length, "\"\"");
                }
            }
        }
    }

    /// <summary>
    /// Rewrites a call-like access, name(args) or name.propertyName(args), into indexed form. For
    /// Java it becomes an explicit get call or a setter written by AccessorWriter; for other
    /// targets it uses square brackets, with the property name kept or dropped according to
    /// keepPropertyName. nameStart and nameEnd bound name within line. The line is left unchanged
    /// when the argument count falls outside minArguments to maxArguments (unless
    /// allowExtraArguments is set), or when the brackets are empty or hold an "Of " list.
    /// </summary>
    public static void ConvertIndexedPropertyAccess(ref string line, string name, ref int nameStart, ref int nameEnd, int maxArguments, int minArguments, string propertyName, bool allowDefaultKeyword, bool skipCaseRestore, bool reserved, bool allowExtraArguments, bool keepPropertyName)
    {
        // A self reference directly followed by '(' is left alone. So is the default keyword when
        // allowDefaultKeyword is set, and any name right after "new", which is a construction
        // rather than an index.
        if (name == TargetSyntax.SelfReference && nameEnd < line.Length && TextUtility.NextNonSpaceChar(line, nameEnd) == '(')
            return;
        if (allowDefaultKeyword && name == "default" && TextUtility.StartsWithAt(line, nameStart, "default", false, true, true))
            return;
        if (TextUtility.EndsWithAt(line, nameStart - 1, "new", true, true, true))
            return;
        // startIndex1 holds the dot before propertyName when it is written out, otherwise -1.
        // startIndex2 holds the opening bracket of the argument list.
        int startIndex1 = -1;
        int startIndex2 = -1;
        if (line.IndexOf('.') > -1 && TextUtility.StartsWithAt(line, nameEnd, "." + propertyName, false, false, false))
        {
            // With an explicit ".propertyName", the dot sits right after name, and the bracket
            // must follow the property name. Any other next character means this is not an indexed
            // call, so the method returns.
            startIndex1 = nameStart + name.Length;
            if (startIndex1 > 0)
            {
                char nextChar = TextUtility.NextNonSpaceChar(line, startIndex1 + ("." + propertyName).Length);
                if (nextChar == '(')
                    startIndex2 = line.IndexOf('(', startIndex1);
                else if (nextChar == '[')
                    startIndex2 = line.IndexOf('[', startIndex1);
                else
                    return;
            }
        }
        else
        {
            // Without the property name, the bracket must follow name, with only spaces allowed
            // between them.
            char nextChar = TextUtility.NextNonSpaceChar(line, nameEnd);
            if (nextChar == '(')
                startIndex2 = line.IndexOf('(', nameEnd);
            else if (nextChar == '[')
                startIndex2 = line.IndexOf('[', nameEnd);
            else
                return;
        }
        // A name right after Dim or ReDim is a declaration with bounds, not an access, so it is
        // skipped.
        if (nameStart > 0)
        {
            string str = line.Substring(0, nameStart);
            if (TextUtility.EndsWithAt(str, -1, SourceKeywords.Dim + " ", false, false, true) || TextUtility.EndsWithAt(str, -1, SourceKeywords.ReDim + " ", false, false, true))
                return;
        }
        int closeIndex = Brackets.FindClosing(line, startIndex2);
        string contents = Brackets.GetContents(line, startIndex2, closeIndex);
        // Empty parentheses and an "Of " generic list are not indexes, so the whole rewrite is
        // skipped for them.
        if (contents.Length > 0 && !TextUtility.StartsWithAt(contents, 0, "Of ", false, false, true))
        {
            // Arguments are counted by top-level commas. For example, "(i, j)" gives 2, which must
            // lie within the allowed range.
            int length = TextUtility.SplitArguments(contents, ',', false).Length;
            if (length < minArguments)
                return;
            if (length > maxArguments && !allowExtraArguments)
                return;
            if (App.TargetIsJava)
            {
                // Square brackets become round ones because Java calls the accessor as a method.
                // Each swap keeps the length, so closeIndex stays valid.
                if (line[startIndex2] == '[')
                {
                    line = TextUtility.ReplaceAt(line, startIndex2, 1, "(");
                    line = TextUtility.ReplaceAt(line, closeIndex, 1, ")");
                }
                // Worked example with propertyName "Item": "x(1)" becomes "x.Item(1)". startIndex1
                // then marks the inserted dot and startIndex2 the bracket after "Item".
                if (startIndex1 == -1)
                {
                    line = line.Insert(startIndex2, "." + propertyName);
                    startIndex1 = startIndex2;
                    startIndex2 = startIndex1 + 1 + propertyName.Length;
                }
                string target;
                string value;
                // If the access is the target of an assignment, AccessorWriter builds the set call
                // from the assigned value. Otherwise the property name is overwritten with "get",
                // so "x.Item(1)" ends as "x.get(1)".
                if (AssignmentAnalyzer.TryGetAssignment(line, propertyName, startIndex1 + 1, out target, out value))
                    AccessorWriter.WriteSetter(ref line, propertyName, startIndex1 + 1, value, target, "set");
                else
                {
                    string accessor = "get";
                    line = TextUtility.ReplaceAt(line, startIndex1 + 1, propertyName.Length, accessor);
                }
            }
            else
            {
                // The first argument group is squared before any chained groups are examined.
                if (line[startIndex2] == '(')
                    ConvertToSquareBrackets(ref line, startIndex2, 1);
                // Chained groups such as a(1)(2) are followed one at a time, for as long as the
                // next non-space character opens another bracket.
                while (closeIndex + 1 < line.Length)
                {
                    if (App.CancelRequested)
                        return;
                    char nextChar = TextUtility.NextNonSpaceChar(line, closeIndex + 1);
                    if (nextChar != '(' && nextChar != '[')
                        break;
                    int startIndex3;
                    if (nextChar == '(')
                        startIndex3 = line.IndexOf('(', closeIndex + 1);
                    else
                        startIndex3 = line.IndexOf('[', closeIndex + 1);
                    string referenceName;
                    string qualifier;
                    string indexers;
                    // The text from name through the current closing bracket is parsed as a
                    // reference. With indexers present, ConvertToSquareBrackets gets a count of
                    // one plus the number of ")(" joins in them.
                    if (!SymbolInfo.ParseReference(line.Substring(nameStart, 1 + closeIndex - nameStart), out referenceName, out qualifier, out indexers, false, false))
                        break;
                    if (indexers.Length > 0)
                    {
                        if (line[startIndex3] == '(')
                        {
                            int substringLength = 1 + TextUtility.CountOccurrences(indexers, ")(");
                            ConvertToSquareBrackets(ref line, startIndex3, substringLength);
                        }
                        closeIndex = Brackets.FindClosing(line, startIndex3);
                    }
                    else
                    {
                        // Without indexers, a further group is converted only when ArrayTracker
                        // knows the reference as an array. Anything else, such as a call on the
                        // result, ends the chain.
                        if (!ArrayTracker.IsArray(referenceName, TypeNameHelper.Normalize(qualifier)))
                            break;
                        if (line[startIndex3] == '(')
                            ConvertToSquareBrackets(ref line, startIndex3, 1);
                        closeIndex = Brackets.FindClosing(line, startIndex3);
                    }
                }
                // keepPropertyName adds ".propertyName" before the bracket when it was not
                // written. Otherwise an explicit ".propertyName" is removed, turning "x.Item[1]"
                // into "x[1]". The removal comes last because startIndex1 was measured before the
                // bracket changes, and those all lie after it.
                if (keepPropertyName)
                {
                    if (startIndex1 == -1)
                    {
                        line = line.Insert(startIndex2, "." + propertyName);
                    }
                }
                else if (startIndex1 > 0)
                    line = line.Remove(startIndex1, propertyName.Length + 1);
            }
            // When the two StartsWithAt tests on name, which differ only in their option flags,
            // disagree, name's own spelling is copied back over the text at nameStart.
            // skipCaseRestore turns this off.
            if (!skipCaseRestore && nameStart < line.Length && !TextUtility.StartsWithAt(line, nameStart, name, false, true, true) && TextUtility.StartsWithAt(line, nameStart, name, false, false, false))
                line = TextUtility.ReplaceAt(line, nameStart, name.Length, name);
        }
    }

    /// <summary>
    /// Turns character indexing into target syntax in four passes: ".Chars(i)" on an expression, a
    /// string literal followed by "(i)", and an index applied to the result of a listed string
    /// function, with or without arguments. Java gets ".charAt(i)" and other targets get "[i]".
    /// Every pass fires only for exactly one index argument.
    /// </summary>
    public static void ConvertCharacterIndexing(ref string line)
    {
        // Every pattern needs '(', so a line without one is returned unchanged.
        if (line.IndexOf('(') == -1)
            return;
        if (line.IndexOf('.') > -1)
        {
            int startIndex = -1;
            // The length check keeps the next search start inside the line.
            while (line.Length > startIndex + 1 && (startIndex = TextUtility.IndexOfCode(line, ".Chars", startIndex + 1, false, false)) > -1)
            {
                if (App.CancelRequested)
                    return;
                int startIndex2 = -1;
                if (TextUtility.NextNonSpaceChar(line, startIndex + ".Chars".Length) == '(')
                {
                    startIndex2 = line.IndexOf('(', startIndex);
                    int closeIndex = Brackets.FindClosing(line, startIndex2);
                    if (closeIndex > -1)
                    {
                        string contents = Brackets.GetContents(line, startIndex2, closeIndex);
                        if (contents.Length > 0 && TextUtility.SplitArguments(contents, ',', false).Length == 1)
                        {
                            // CastInserter wraps the expression that owns .Chars with the Char
                            // type name. The wrapping shifts the text, so ".Chars" and its '(' are
                            // found again, starting after the expression's new position.
                            string expression = ExpressionHelper.GetPrecedingExpression(line, startIndex, ExpressionScope.None);
                            if (expression.Length > 0)
                            {
                                // num is where the expression starts and endIndex is one past the
                                // closing bracket. Both are passed by ref to CastInserter.
                                int num = CaseInsensitive.LastIndexOf(line, expression, startIndex);
                                int endIndex = closeIndex + 1;
                                CastInserter caster = new CastInserter(SymbolInfo.GetTypeName(BasicType.Char), "", "");
                                caster.Apply(ref line, ref num, ref endIndex);
                                startIndex = CaseInsensitive.IndexOf(line, ".Chars", num + expression.Length);
                                startIndex2 = line.IndexOf('(', startIndex);
                            }
                            // For example, "s.Chars(0)" becomes "s.charAt(0)" for Java. Otherwise
                            // the bracket is squared before ".Chars" is removed, because
                            // startIndex2 lies beyond startIndex and would be stale if the removal
                            // came first; the result is "s[0]".
                            if (App.TargetIsJava)
                            {
                                line = TextUtility.ReplaceAt(line, startIndex, ".Chars".Length, ".charAt");
                            }
                            else
                            {
                                ConvertToSquareBrackets(ref line, startIndex2, 1);
                                line = line.Remove(startIndex, ".Chars".Length);
                            }
                        }
                    }
                }
            }
        }
        // A quote followed by '(' counts as the end of a string literal only when the position
        // after it is outside any literal. Then "abc"(1) becomes "abc".charAt(1) or "abc"[1].
        if (line.IndexOf('"') > -1)
        {
            int startIndex = -1;
            while ((startIndex = CaseInsensitive.IndexOf(line, "\"", startIndex + 1)) > -1)
            {
                if (App.CancelRequested)
                    return;
                if (TextUtility.NextNonSpaceChar(line, startIndex + "\"".Length) == '(')
                {
                    int num = startIndex + 1;
                    if (!TextUtility.IsInsideStringLiteral(line, num))
                    {
                        if (App.TargetIsJava)
                            line = line.Insert(num, ".charAt");
                        else
                            ConvertToSquareBrackets(ref line, num, 1);
                    }
                }
            }
        }
        // A name from ParameterlessStringFunctions must stand as its own word with empty
        // parentheses, followed at once by a one-argument group, as in Name()(2).
        foreach (string str in SymbolInfo.ParameterlessStringFunctions)
        {
            int startIndex = -1;
            while ((startIndex = TextUtility.IndexOfCode(line, str, startIndex + 1, false, false)) > -1)
            {
                if (App.CancelRequested)
                    return;
                if (TextUtility.NextNonSpaceChar(line, startIndex + str.Length) == '(' && IdentifierHelper.IsStandaloneWord(line, startIndex))
                {
                    int openIndex = line.IndexOf('(', startIndex);
                    if (Brackets.GetContents(line, openIndex).Length == 0)
                    {
                        int n = Brackets.FindClosing(line, openIndex);
                        if (n > -1 && n + 1 < line.Length && TextUtility.NextNonSpaceChar(line, n + 1) == '(')
                        {
                            int startIndex1 = line.IndexOf('(', n + 1);
                            string indexContents = Brackets.GetContents(line, startIndex1);
                            if (indexContents.Length > 0 && TextUtility.SplitArguments(indexContents, ',', false).Length == 1)
                            {
                                if (App.TargetIsJava)
                                    line = line.Insert(startIndex1, ".charAt");
                                else
                                    ConvertToSquareBrackets(ref line, startIndex1, 1);
                            }
                        }
                    }
                }
            }
        }
        // Functions that take arguments need a non-empty first group followed by a one-argument
        // index group, as in Name(s)(0). The charAt or bracket change applies to the second group.
        foreach (string str in SymbolInfo.StringFunctionsWithParameters)
        {
            int startIndex = -1;
            while ((startIndex = TextUtility.IndexOfCode(line, str, startIndex + 1, false, false)) > -1)
            {
                if (App.CancelRequested)
                    return;
                if (TextUtility.NextNonSpaceChar(line, startIndex + str.Length) == '(' && IdentifierHelper.IsStandaloneWord(line, startIndex))
                {
                    int openIndex = line.IndexOf('(', startIndex);
                    int n = Brackets.FindClosing(line, openIndex);
                    if (n > -1 && Brackets.GetContents(line, openIndex, n).Length > 0 && n > -1 && n + 1 < line.Length && TextUtility.NextNonSpaceChar(line, n + 1) == '(')
                    {
                        int startIndex1 = line.IndexOf('(', n + 1);
                        string indexContents = Brackets.GetContents(line, startIndex1);
                        if (indexContents.Length > 0 && TextUtility.SplitArguments(indexContents, ',', false).Length == 1)
                        {
                            if (App.TargetIsJava)
                                line = line.Insert(startIndex1, ".charAt");
                            else
                                ConvertToSquareBrackets(ref line, startIndex1, 1);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Rewrites a For ... To ... [Step ...] header into a C-style for header, then converts the
    /// loop body through ConvertLoopBody. typeName receives the declared-and-converted or looked-up
    /// type of the loop variable, which may be empty, and limit receives the converted limit
    /// expression. The comparison follows the sign of Step, or the order of numeric start and limit
    /// when that sign is unknown.
    /// </summary>
    public static void ConvertForLoop(ref string line, int lineIndex, System.Collections.Generic.List<string> lines, int index, System.Text.StringBuilder output, out string typeName, out string limit)
    {
        // startIndex1 marks For, startIndex2 the first '=', startIndex3 the To marker and
        // startIndex4 the Step marker or -1. The variable lies between For and '=', and the start
        // value between '=' and To.
        int startIndex1 = TextUtility.IndexOfKeyword(line, "For ", 0, true);
        int startIndex2 = line.IndexOf('=');
        int startIndex3 = TextUtility.IndexOfCode(line, " " + SourceKeywords.To + " ", 0, false, true);
        int startIndex4 = TextUtility.IndexOfCode(line, " " + SourceKeywords.Step + " ", 0, false, true);
        int substringLength1 = startIndex2 - (startIndex1 + SourceKeywords.For.Length);
        int substringLength2 = startIndex3 - (startIndex2 + 1);
        bool flag;
        bool inferType = false;
        string variable = line.Substring(startIndex1 + SourceKeywords.For.Length, substringLength1).Trim();
        string startValue = line.Substring(startIndex2 + 1, substringLength2).Trim();
        // An "As Type" clause is stripped from the variable part: the removed span covers the
        // space before As, As itself, one space and the type word. The variable is then declared
        // in the header and registered in Session.Symbols under the converted type.
        int asIndex = TextUtility.IndexOfCode(variable, SourceKeywords.As, 0, false, true);
        if (asIndex > 0)
        {
            string sourceType = IdentifierHelper.ReadWord(variable, asIndex + SourceKeywords.As.Length + 1);
            variable = variable.Remove(asIndex - 1, 2 + SourceKeywords.As.Length + sourceType.Length);
            flag = true;
            typeName = TypeNameConverter.Convert(sourceType);
            Session.Symbols.AddVariable(variable, lineIndex, typeName, sourceType, "", "", false, false, false, false, false, false, false, false, false, false);
        }
        else
        {
            // Without As, the type comes from Session.Symbols. An unknown type on a plain name
            // with no '.' makes the header declare the variable with auto, while a known variable
            // or member is assigned without a declaration.
            typeName = Session.Symbols.GetVariableType(variable);
            if (typeName.Length == 0 && variable.IndexOf('.') == -1)
                inferType = true;
            flag = false;
        }
        string str;
        // Only a Step found after To counts. The fixed offsets 3 and 5 are counted from each
        // marker's match, and Trim drops any leftover spaces.
        if (startIndex4 > startIndex3)
        {
            int substringLength3 = startIndex4 - (startIndex3 + 3);
            limit = line.Substring(startIndex3 + 3, substringLength3).Trim();
            str = line.Substring(startIndex4 + 5).Trim();
        }
        else
        {
            limit = line.Substring(startIndex3 + 3).Trim();
            str = "";
        }
        // Spaces up to the column of For keep the header at the original indentation.
        string str1 = "".PadLeft(startIndex1, ' ');
        string str2 = "";
        string str3;
        // A leading '-' means counting down: a step of 1 gives var--, other sizes give var -=
        // size, and the test becomes >=.
        if (str.Length > 0 && str[0] == '-')
        {
            str = str.TrimStart('-').Trim();
            if (str == "1")
                str2 = variable + "--";
            else
                str2 = variable + " -= " + str;
            str3 = " >= ";
        }
        else
        {
            str3 = " <= ";
            if (str.Length > 0)
            {
                str = str.TrimStart('+').Trim();
                // A step of 1, after any '+' is dropped, gives var++. A numeric literal or an
                // unqualified constant step is taken as positive.
                if (str == "1")
                    str2 = variable + "++";
                else
                {
                    str2 = variable + " += " + str;
                    bool flag1 = false;
                    bool isConstant = false;
                    if (NumericLiteral.IsNumber(str))
                    {
                        flag1 = true;
                    }
                    else
                    {
                        string referenceName;
                        string qualifier;
                        string indexers;
                        if (SymbolInfo.ParseReference(str, out referenceName, out qualifier, out indexers, false, false) && qualifier.Length == 0 && SymbolInfo.IsConstant(referenceName))
                            isConstant = true;
                    }
                    // For any other step the sign is unknown. If both bounds are Int literals, the
                    // direction comes from them, so For i = 10 To 1 Step n gives i >= 1 with i +=
                    // n. Otherwise a warning is recorded and <= is kept.
                    if (!flag1 && !isConstant)
                    {
                        BasicType startType;
                        BasicType limitType;
                        if (NumericLiteral.IsNumber(startValue, out startType) && NumericLiteral.IsNumber(limit, out limitType))
                        {
                            if (startType == BasicType.Int && limitType == BasicType.Int)
                            {
                                if (NumericLiteral.GetValue(startValue) > NumericLiteral.GetValue(limit))
                                    str3 = " >= ";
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
                str2 = variable + "++";
        }
        // A limit ending in "- 1" while counting up, or "+ 1" while counting down, is folded into
        // a strict test. "For i = 0 To n - 1" gives "i < n", and "To k + 1 Step -1" gives "i > k".
        // Only the last character and the non-space character before it are checked, so "n - 11"
        // is left as is.
        if (limit[limit.Length - 1] == '1')
        {
            if (str3 == " <= " && TextUtility.PreviousNonSpaceChar(limit, limit.Length - 2) == '-')
            {
                int num = limit.LastIndexOf('-');
                str3 = " < ";
                limit = limit.Substring(0, num).TrimEnd();
            }
            else if (str3 == " >= " && TextUtility.PreviousNonSpaceChar(limit, limit.Length - 2) == '+')
            {
                int num = limit.LastIndexOf('+');
                str3 = " > ";
                limit = limit.Substring(0, num).TrimEnd();
            }
        }
        // Conversion happens after the folding, so the "- 1" test sees the source text.
        limit = ExpressionHelper.ConvertExpression(limit);
        // A declared type is written with "." replaced by "::". For example, "For i As T = 1 To
        // 10" yields "for (T' i = 1; i <= 10; i++)", where T' is the converted type name.
        if (flag)
            line = str1 + "for (" + typeName.Replace(".", "::") + " " + variable + " = " + startValue + "; " + variable + str3 + limit + "; " + str2 + ")";
        else if (inferType)
            line = str1 + "for (auto " + variable + " = " + startValue + "; " + variable + str3 + limit + "; " + str2 + ")";
        else
            line = str1 + "for (" + variable + " = " + startValue + "; " + variable + str3 + limit + "; " + str2 + ")";
        // If no block end is found, the header is still rewritten but the body is not converted
        // here.
        int blockEnd = BlockFinder.FindBlockEnd(lines, index);
        if (blockEnd <= -1)
            return;
        ConvertLoopBody(line, lines, index, blockEnd, output);
    }

    /// <summary>
    /// Converts the If(...) operator into a conditional expression. Two arguments become "first !=
    /// null ? first : second", three become "cond ? a : b", and other counts are left as written.
    /// Lines without '(' or If, and lines where a symbol named If is defined, are returned
    /// unchanged.
    /// </summary>
    public static void ConvertIfOperator(ref string line)
    {
        if (line.IndexOf('(') == -1)
            return;
        if (TextUtility.IndexOfCode(line, SourceKeywords.If, 0, false, true) == -1)
            return;
        if (Session.Symbols.IsDefined(SourceKeywords.If))
            return;
        int startIndex1 = -1;
        // The search resumes one past each match, so an If nested in an argument is reached later
        // in the rewritten text.
        while (line.Length > startIndex1 + 1 && (startIndex1 = TextUtility.IndexOfKeyword(line, SourceKeywords.If, startIndex1 + 1, true)) > -1)
        {
            if (App.CancelRequested)
                return;
            // An If at the very start of the line, or right after "else", is a statement rather
            // than the operator, and is skipped.
            if (TextUtility.NextNonSpaceChar(line, startIndex1 + SourceKeywords.If.Length) == '(' && startIndex1 != 0 && line.Substring(0, startIndex1).Trim().Length != 0 && !(line.Substring(0, startIndex1).Trim() == "else"))
            {
                int startIndex2 = line.IndexOf('(', startIndex1);
                int closeIndex = Brackets.FindClosing(line, startIndex2);
                if (closeIndex == -1)
                    return;
                string contents = Brackets.GetContents(line, startIndex2, closeIndex);
                if (contents.Length != 0)
                {
                    string[] arguments = TextUtility.SplitArguments(contents, ',', false);
                    // flag asks for outer parentheses around the result. They are dropped when the
                    // If is the whole right side of a plain assignment ending the line, or when it
                    // alone fills an enclosing pair of parentheses. A plain assignment has an '='
                    // that is not part of == or !=, with only a trailing ';' allowed after the If.
                    bool flag = true;
                    if (startIndex1 > 0)
                    {
                        char previousChar = TextUtility.PreviousNonSpaceChar(line, startIndex1 - 1);
                        if (previousChar == '=')
                        {
                            int equalsIndex = line.LastIndexOf('=', startIndex1 - 1);
                            if (equalsIndex > 0 && line[equalsIndex - 1] != '=' && line[equalsIndex - 1] != '!' && closeIndex == line.TrimEnd(';').Length - 1)
                                flag = false;
                        }
                        else if (previousChar == '(')
                        {
                            int openIndex = line.LastIndexOf('(', startIndex1 - 1);
                            if (Brackets.FindClosing(line, openIndex) == closeIndex + 1)
                                flag = false;
                        }
                    }
                    string str1;
                    switch (arguments.Length)
                    {
                        case 2:
                            // The test is parenthesized when NeedsParentheses says so. The first
                            // argument is written twice, so "x = If(a, b)" becomes "x = a != null
                            // ? a : b", using the target's null literal.
                            if (ExpressionHelper.NeedsParentheses(arguments[0].Trim()))
                                str1 = (flag ? "(" : "") + "(" + arguments[0].Trim() + ") != " + TargetSyntax.NullLiteral + " ? " + arguments[0].Trim() + " : " + arguments[1].Trim() + (flag ? ")" : "");
                            else
                                str1 = (flag ? "(" : "") + arguments[0].Trim() + " != " + TargetSyntax.NullLiteral + " ? " + arguments[0].Trim() + " : " + arguments[1].Trim() + (flag ? ")" : "");
                            // The span from If through its closing bracket is replaced in a single
                            // step.
                            line = TextUtility.ReplaceAt(line, startIndex1, 1 + closeIndex - startIndex1, str1);
                            break;
                        case 3:
                            string conditional;
                            if (ExpressionHelper.NeedsParentheses(arguments[0].Trim()))
                                conditional = (flag ? "(" : "") + "(" + arguments[0].Trim() + ") ? " + arguments[1].Trim() + " : " + arguments[2].Trim() + (flag ? ")" : "");
                            else
                                conditional = (flag ? "(" : "") + arguments[0].Trim() + " ? " + arguments[1].Trim() + " : " + arguments[2].Trim() + (flag ? ")" : "");
                            line = TextUtility.ReplaceAt(line, startIndex1, 1 + closeIndex - startIndex1, conditional);
                            break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Converts one enum member line. With an initializer, the value runs through the literal,
    /// operator, power, bitwise and function conversions. Pow(2, n) is folded to a number, and an
    /// Asc or AscW call on a literal becomes a character literal. Java output takes the form
    /// Name(value) and other targets Name = value. A comma is added unless the next code line
    /// starts with End or there is no next code line.
    /// </summary>
    public static void ConvertEnumMember(ref string line, System.Collections.Generic.List<string> lines, int index, BasicType underlyingType)
    {
        int equalsIndex = line.IndexOf('=');
        if (equalsIndex > -1)
        {
            ConvertNumericLiterals(ref line);
            ExpressionConverter.ConvertOperators(ref line);
            ConvertPowerOperator(ref line);
            string str2;
            if (App.TargetIsJava)
                str2 = "Math.pow";
            else
                str2 = "System.Math.Pow";
            // Both Pow spellings contain '.', so a line without one cannot hold the call, and the
            // folding loop is skipped.
            if (line.IndexOf('.') > -1)
            {
                int startIndex = -1;
                while ((startIndex = TextUtility.IndexOfKeyword(line, str2, startIndex + 1, true)) > -1)
                {
                    if (App.CancelRequested)
                        return;
                    if (TextUtility.NextNonSpaceChar(line, startIndex + str2.Length) == '(')
                    {
                        int startIndex1 = line.IndexOf('(', startIndex);
                        int closeIndex = Brackets.FindClosing(line, startIndex1);
                        if (closeIndex > -1)
                        {
                            string contents = Brackets.GetContents(line, startIndex1, closeIndex);
                            if (contents.Length > 0)
                            {
                                string[] arguments = TextUtility.SplitArguments(contents, ',', false);
                                // Only powers of two with a numeric exponent are folded, so
                                // "System.Math.Pow(2, 4)" becomes "16". If the conversion throws,
                                // or the result is not an exact long, the call is kept.
                                if (arguments.Length == 2 && arguments[0].Trim() == "2")
                                {
                                    string str3 = arguments[1].Trim();
                                    if (NumericLiteral.IsNumber(str3))
                                    {
                                        try
                                        {
                                            double value = System.Math.Pow(2.0, System.Convert.ToDouble(str3));
                                            // Results must be at least 1 and below long.MaxValue,
                                            // so a negative exponent such as -1, which gives 0.5,
                                            // leaves the call in place.
                                            if (value >= 1 && value < long.MaxValue && value == System.Math.Floor(value))
                                                line = TextUtility.ReplaceAt(line, startIndex, 1 + closeIndex - startIndex, ((long)value).ToString());
                                        }
                                        catch
                                        {
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            ConvertBitwiseOperators(ref line);
            ExpressionConverter.ConvertFunctions(ref line);
            // The '=' is located again because the earlier conversions may have moved it.
            int startIndex2 = line.IndexOf('=');
            string str4 = line.Substring(startIndex2 + 1).Trim();
            // For example, Key = AscW("A") becomes Key = 'A', or Key('A') for Java. The call must
            // run to the end of the value, and a non-literal argument is copied as it stands.
            if (str4.IndexOf('(') > -1 && (CaseInsensitive.StartsWith(str4, "AscW(") || CaseInsensitive.StartsWith(str4, "Asc(")))
            {
                int index1 = str4.IndexOf('(');
                int closeIndex = Brackets.FindClosing(str4, index1);
                if (closeIndex > -1 && closeIndex == str4.Length - 1)
                {
                    string str5 = Brackets.GetContents(str4, index1, closeIndex);
                    if (TextUtility.IsStringLiteral(str5))
                        str5 = "'" + str5.Substring(1, str5.Length - 2) + "'";
                    if (App.TargetIsJava)
                        line = line.Substring(0, startIndex2).TrimEnd() + "(" + str5 + ")";
                    else
                        line = line.Substring(0, startIndex2).TrimEnd() + " = " + str5;
                }
            }
            else if (App.TargetIsJava)
                line = line.Substring(0, startIndex2).TrimEnd() + "(" + line.Substring(startIndex2 + 1).TrimStart() + ")";
        }
        // If the next code line begins with End, this member is the last one and gets no comma.
        int startIndex3 = ExpressionHelper.FindNextCodeLine(lines, index + 1, true);
        if (startIndex3 <= -1 || TextUtility.StartsWithAt(lines[startIndex3], 0, SourceKeywords.End, true, false, true))
            return;
        line = line + ",";
    }

    /// <summary>
    /// Rewrites comparison spellings: an '=' that AssignmentAnalyzer judges a comparison becomes
    /// "==", Is and IsNot become "==" and "!=", and &lt;&gt; or &gt;&lt; become "!=". The
    /// null-string fix runs in between.
    /// </summary>
    public static void ConvertComparisonOperators(ref string line)
    {
        if (line.IndexOf('=') > -1)
        {
            // num1 starts at -2 so the first search begins at index 0. Each later search starts
            // two past the last hit, which steps over the second '=' of a freshly written "==".
            int num1 = -2;
            int num2 = -1;
            do
            {
                int num3 = num1;
                num1 = TextUtility.IndexOfCode(line, '=', num3 + 2);
                if (num1 > 0)
                {
                    // num2 keeps the first '=' that is outside round and curly brackets, taken as
                    // the statement's assignment. IsComparison uses it to tell comparisons from
                    // that assignment.
                    if (num2 == -1 && !Brackets.IsEnclosedBy(line, num1, BracketKind.Curly) && !Brackets.IsEnclosedBy(line, num1, BracketKind.Round))
                        num2 = num1;
                    if (AssignmentAnalyzer.IsComparison(line, num1, num2))
                        line = TextUtility.ReplaceAt(line, num1, 1, "==");
                }
                if (App.CancelRequested)
                    return;
            }
            while (num1 > -1);
        }
        // This runs after '=' has become "==", so the null-literal scan sees the rewritten
        // operators.
        FixNullStringComparisons(ref line);
        line = TextUtility.ReplaceKeyword(line, SourceKeywords.IsNot, "!=", true, true);
        line = TextUtility.ReplaceKeyword(line, SourceKeywords.Is, "==", true, true);
        if (line.IndexOf('<') <= -1)
            return;
        // The spaced forms go first so " <>" keeps a single space, and the unspaced pass then adds
        // one. For example, "a <> b" becomes "a != b" and "a<>b" becomes "a !=b".
        line = TextUtility.ReplaceAll(line, " <>", " !=", true, true, true);
        line = TextUtility.ReplaceAll(line, "<>", " !=", true, true, true);
        line = TextUtility.ReplaceAll(line, " ><", " !=", true, true, true);
        line = TextUtility.ReplaceAll(line, "><", " !=", true, true, true);
    }
}
