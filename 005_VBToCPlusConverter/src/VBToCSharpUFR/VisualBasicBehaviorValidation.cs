/*
 * Rewrites a single translated line, passed by ref, so that Visual Basic behaviour carries over
 * into the target language chosen by the App flags (C++, C#, Java or Python). Each method finds
 * positions in the line with StringHelper, Expressions and MiscellaneousHelper lookups, then
 * inserts or replaces text at those positions. The rewrites cover integer casts around a span,
 * access modifiers, parentheses after call expressions, character and string quoting, string
 * comparisons through CompareTo, negated comparisons, and the headers of If, ElseIf, Do/Loop While
 * and While/Until statements. Methods that take location and index by ref move them forward by the
 * length of any text inserted before them, so a caller scanning the line can carry on from the
 * same logical spot. Loops that may run many times check App.HasTimedOut and return early, leaving
 * the line partly rewritten.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

namespace VBToCSharpUFR
{
    internal static partial class VisualBasicBehaviorValidation
    {
        /// <summary>
        /// Looks at the characters just before location and just after index to decide whether the
        /// span between them must be forced to an integer result. If so, it inserts the wrapper for
        /// the target language and returns true; otherwise the line is left as it was and false is
        /// returned. The first pass checks the left neighbour and the second pass checks the right
        /// neighbour, and the second pass only runs when the first inserted nothing.
        /// </summary>
        public static bool AddIntDivNode(ref string csFixedLine, ref int location, ref int index)
        {
            // A '.' right after the span (or ':' for C++) means the span is followed by a member
            // or scope access, so no cast is added and the method stops at once.
            if (App.isCPlusPlus)
            {
                if ((index < csFixedLine.Length) && ((csFixedLine[index] == '.') || (csFixedLine[index] == ':')))
                    return false;
            }
            else
            {
                if ((index < csFixedLine.Length) && (csFixedLine[index] == '.'))
                    return false;
            }

            // The left-neighbour pass needs at least one character before location, because it
            // reads location - 1.
            if (location > 0)
            {
                char beforeNode = StringHelper.CharAtOrBefore(csFixedLine, location - 1);
                bool isLogicalExpression = false;
                bool isComparisonExpression = false;

                // These stay -1 unless the span is the whole content of a parenthesised group.
                // When they are set, the wrapper goes around that group instead of around the
                // span.
                int startParenLocation = -1;
                int endParenLocation = -1;

                // Example: in "x+(a/b)" with the span "a/b", the character before is '(' and the
                // one after is ')'. The search then steps out to the '+' in front of the '(', and
                // the parenthesised group becomes the range to wrap.
                if ((beforeNode == '(') && (index < csFixedLine.Length))
                {
                    char afterNode = StringHelper.CharAtLocation(csFixedLine, index);

                    if ((afterNode == ')') || (afterNode == '|') || (afterNode == '&') || (afterNode == '^') || (afterNode == '+') || (afterNode == '-'))
                    {
                        int parenLocation = csFixedLine.LastIndexOf('(', location - 1);

                        // When the '(' is at position 0 there is nothing outside it to test, so
                        // beforeNode stays '(' and none of the later branches match on it.
                        if (parenLocation > 0)
                        {
                            beforeNode = StringHelper.CharAtOrBefore(csFixedLine, parenLocation - 1);

                            // If no matching close is found, beforeNode has still been replaced by
                            // the outer character, but the span itself, not the group, is what
                            // gets wrapped.
                            int parenEndLoc = MiscellaneousHelper.GetExpressionBlockEnd(csFixedLine, parenLocation);

                            if (parenEndLoc > -1)
                            {
                                startParenLocation = parenLocation;
                                endParenLocation = parenEndLoc;
                            }
                        }
                    }
                }

                // A single '|' is a bitwise-or. The span counts as part of a logical expression
                // only when the operand on the far side of that '|' passes
                // ReservedKeywords.IsBoolKeyword. The '||' form is excluded here.
                if ((beforeNode == '|') && !StringHelper.EndsAt(csFixedLine, location - 1, "||", true, true, true))
                {
                    int beforeIndex = csFixedLine.LastIndexOf('|', location - 1);

                    isLogicalExpression = ReservedKeywords.IsBoolKeyword(Expressions.GetOperandBefore(csFixedLine, beforeIndex, OperandOptions.None).Trim());
                }
                else if ((beforeNode == '&') && !StringHelper.EndsAt(csFixedLine, location - 1, "&&", true, true, true))
                {
                    int beforeIndex = csFixedLine.LastIndexOf('&', location - 1);

                    isLogicalExpression = ReservedKeywords.IsBoolKeyword(Expressions.GetOperandBefore(csFixedLine, beforeIndex, OperandOptions.None).Trim());
                }
                else if (beforeNode == '^')
                {
                    int beforeIndex = csFixedLine.LastIndexOf('^', location - 1);

                    isLogicalExpression = ReservedKeywords.IsBoolKeyword(Expressions.GetOperandBefore(csFixedLine, beforeIndex, OperandOptions.None).Trim());
                }
                else if (beforeNode == '~')
                {
                    // For '~', the search looks further left, past the '~' and any '(' before it,
                    // for a bitwise operator. It then tests the operand in front of that operator
                    // in the same way as the cases above.
                    int beforeIndex = csFixedLine.LastIndexOf('~', location - 1);
                    string before = csFixedLine.Substring(0, beforeIndex).TrimEnd();

                    // TrimEnd strips every trailing '(' and space, so "a & ((~" reduces to "a &"
                    // before the operator check.
                    if (before.EndsWith("("))
                        before = before.TrimEnd(new char[] { '(', ' ' });

                    if ((before.Length > 0) && ((before[before.Length - 1] == '&') || (before[before.Length - 1] == '|') || (before[before.Length - 1] == '^')))
                    {
                        isLogicalExpression = ReservedKeywords.IsBoolKeyword(Expressions.GetOperandBefore(before, before.Length - 1, OperandOptions.None).Trim());
                    }
                }
                else if (beforeNode == '=')
                {
                    // Only "==" or "!=" ending just before location counts here. A lone '=' sets
                    // neither flag, so an assignment falls through to the plain-operator test
                    // below.
                    string asstr = csFixedLine.Substring(0, location).TrimEnd();

                    if (asstr.EndsWith("==") || asstr.EndsWith("!="))
                    {
                        // The search point is one place left of the last '=' found before
                        // location, so GetOperandBefore starts from the first character of the
                        // two-character operator.
                        int parenLocation = csFixedLine.LastIndexOf('=', location - 1) - 1;
                        string beforeIndex = Expressions.GetOperandBefore(csFixedLine, parenLocation, OperandOptions.None).Trim();

                        if (beforeIndex.Length > 0)
                        {
                            isComparisonExpression = ReservedKeywords.IsBoolKeyword(beforeIndex);

                            if (!isComparisonExpression)
                            {
                                beforeIndex = Expressions.RemoveWhiteSpace(beforeIndex);

                                // A left operand that holds arithmetic also counts as a
                                // comparison. For example, "a+1" split on '+' gives more than one
                                // piece, so "a+1 == span" gets the cast.
                                if ((StringHelper.Split(beforeIndex, '+', false).Length > 1) || (StringHelper.Split(beforeIndex, '-', false).Length > 1))
                                    isComparisonExpression = true;
                            }
                        }
                    }
                }

                // Besides the logical and comparison cases, a cast is needed whenever the span
                // directly follows '+', '-', '/' or the TangibleIntDiv text.
                if ((isLogicalExpression || isComparisonExpression) || ((beforeNode == '+') || (beforeNode == '-') || (beforeNode == '/')
                    || StringHelper.EndsAt(csFixedLine, location - 1, TangibleIntDiv, true, true, true)))
                {
                    if (App.isCPlusPlus)
                    {
                        // In both branches the ")" is inserted first, at the later position. This
                        // way the earlier start position is still correct when the prefix goes in.
                        if (startParenLocation > -1)
                        {
                            csFixedLine = csFixedLine.Insert(endParenLocation + 1, ")");
                            csFixedLine = csFixedLine.Insert(startParenLocation, "static_cast<int>(");
                        }
                        else
                        {
                            csFixedLine = csFixedLine.Insert(index, ")");
                            csFixedLine = csFixedLine.Insert(location, "static_cast<int>(");
                        }

                        // Both positions move by the prefix length because the prefix is inserted
                        // at or before location. After this, index sits on the inserted ")" in the
                        // unwidened case.
                        location += "static_cast<int>(".Length;
                        index += "static_cast<int>(".Length;
                    }
                    else if (App.isCSharp)
                    {
                        // C# needs only the "(int)" prefix with no closing text, so only the start
                        // position is used.
                        if (startParenLocation > -1)
                        {
                            csFixedLine = csFixedLine.Insert(startParenLocation, "(int)");
                        }
                        else
                        {
                            csFixedLine = csFixedLine.Insert(location, "(int)");
                        }

                        location += "(int)".Length;
                        index += "(int)".Length;
                    }
                    else if (App.isJava)
                    {
                        // Java appends ".getValue()" after the span or the group. Nothing is
                        // inserted before location, so location and index keep their values.
                        if (endParenLocation > -1)
                        {
                            csFixedLine = csFixedLine.Insert(endParenLocation + 1, ".getValue()");
                        }
                        else
                        {
                            csFixedLine = csFixedLine.Insert(index, ".getValue()");
                        }
                    }
                    else if (App.isPython) 
                    {
                        // Python uses the same insertion order and position updates as the C++
                        // branch, with "int(" as the prefix.
                        if (startParenLocation > -1)
                        {
                            csFixedLine = csFixedLine.Insert(endParenLocation + 1, ")");
                            csFixedLine = csFixedLine.Insert(startParenLocation, "int(");
                        }
                        else
                        {
                            csFixedLine = csFixedLine.Insert(index, ")");
                            csFixedLine = csFixedLine.Insert(location, "int(");
                        }

                        location += "int(".Length;
                        index += "int(".Length;
                    }

                    return true;
                }
            }

            // The right-neighbour pass is reached when location is 0 or when the left neighbour
            // called for no cast. It never widens to a parenthesised group.
            if (index < csFixedLine.Length)
            {
                char afterNode = StringHelper.CharAtLocation(csFixedLine, index);
                bool isLogicalExpression = false;
                bool isComparisonExpression = false;

                // Mirrors the left-hand logic for the operator after the span, testing the operand
                // that follows the single '|' with IsBoolKeyword. There is no '~' case in this
                // pass.
                if ((afterNode == '|') && !StringHelper.StartsAt(csFixedLine, index, "||", true, true, true))
                {
                    int btwnIndex = csFixedLine.IndexOf('|', index);

                    isLogicalExpression = ReservedKeywords.IsBoolKeyword(Expressions.GetOperandAfter(csFixedLine, btwnIndex, OperandOptions.None).Trim());
                }
                else if ((afterNode == '&') && !StringHelper.StartsAt(csFixedLine, index, "&&", true, true, true))
                {
                    int btwnIndex = csFixedLine.IndexOf('&', index);

                    isLogicalExpression = ReservedKeywords.IsBoolKeyword(Expressions.GetOperandAfter(csFixedLine, btwnIndex, OperandOptions.None).Trim());
                }
                else if (afterNode == '^')
                {
                    int btwnIndex = csFixedLine.IndexOf('^', index);

                    isLogicalExpression = ReservedKeywords.IsBoolKeyword(Expressions.GetOperandAfter(csFixedLine, btwnIndex, OperandOptions.None).Trim());
                }
                else if (afterNode == '=')
                {
                    string asstr = csFixedLine.Substring(index).TrimStart();

                    if (asstr.StartsWith("==") || asstr.StartsWith("!="))
                    {
                        // The operand search starts one past the first '=' at or after index,
                        // which is the second character of "==".
                        int btwnIndex = csFixedLine.IndexOf('=', index) + 1;
                        string afterIndex = Expressions.GetOperandAfter(csFixedLine, btwnIndex, OperandOptions.None).Trim();

                        if (afterIndex.Length > 0)
                        {
                            isComparisonExpression = ReservedKeywords.IsBoolKeyword(afterIndex);

                            if (!isComparisonExpression)
                            {
                                afterIndex = Expressions.RemoveWhiteSpace(afterIndex);

                                // As on the left side, a right operand containing '+' or '-' once
                                // whitespace is removed, such as "b-2", makes the expression count
                                // as a comparison.
                                if ((StringHelper.Split(afterIndex, '+', false).Length > 1) || (StringHelper.Split(afterIndex, '-', false).Length > 1))
                                    isComparisonExpression = true;
                            }
                        }
                    }
                }

                // Same trigger set as the first pass, mirrored: the span is directly followed by
                // '+', '-', '/' or the TangibleIntDiv text.
                if ((isLogicalExpression || isComparisonExpression) || ((afterNode == '+') || (afterNode == '-') || (afterNode == '/')
                    || StringHelper.StartsAt(csFixedLine, index, TangibleIntDiv, true, true, true)))
                {
                    if (App.isCPlusPlus)
                    {
                        // Insertion happens when the span is at the line start or is not preceded
                        // by "(int)". It also happens when the preceding text ends with
                        // "static_cast<int>(". Like the first pass, ")" is inserted before the
                        // prefix so location stays valid.
                        if ((location <= 0) || !StringHelper.EndsAt(csFixedLine, location - 1, "(int)", true, true, true) || 
                                StringHelper.EndsAt(csFixedLine, location - 1, "static_cast<int>(", true, true, true))
                        {
                            csFixedLine = csFixedLine.Insert(index, ")");
                            csFixedLine = csFixedLine.Insert(location, "static_cast<int>(");

                            location += "static_cast<int>(".Length;
                            index += "static_cast<int>(".Length;

                            return true;
                        }
                    }
                    else if (App.isCSharp)
                    {
                        // The C# cast is skipped when "(int)" already ends just before location,
                        // so a span is not cast twice.
                        if ((location <= 0) || !StringHelper.EndsAt(csFixedLine, location - 1, "(int)", true, true, true))
                        {
                            csFixedLine = csFixedLine.Insert(location, "(int)");

                            location += "(int)".Length;
                            index += "(int)".Length;

                            return true;
                        }
                    }
                    else if (App.isJava)
                    {
                        // Java also skips the insertion when ".getValue()" already starts at
                        // index, which is the case after the Java branch of the first pass has run
                        // on the same span.
                        if (((location <= 0) || !StringHelper.EndsAt(csFixedLine, location - 1, "(int)", true, true, true)) &&
                                !StringHelper.StartsAt(csFixedLine, index, ".getValue()", false, true, true))
                        {
                            csFixedLine = csFixedLine.Insert(index, ".getValue()");

                            return true;
                        }
                    }
                    else if (App.isPython)
                    {
                        // The guard mirrors the C++ one, with "int(" as the already-wrapped prefix
                        // that still allows insertion.
                        if ((location <= 0) || (!StringHelper.EndsAt(csFixedLine, location - 1, "(int)", true, true, true)) ||
                            StringHelper.EndsAt(csFixedLine, location - 1, "int(", true, true, true))
                        {
                            csFixedLine = csFixedLine.Insert(index, ")");
                            csFixedLine = csFixedLine.Insert(location, "int(");

                            location += "int(".Length;
                            index += "int(".Length;

                            return true;
                        }
                    }
                }
            }

            // Reached when neither neighbour requires a cast, or when a guard above blocked a
            // duplicate insertion.
            return false;
        }

        /// <summary>
        /// Inserts "public " after the leading indentation. Only spaces are counted, so for "
        /// void F()" x is 4 and the result is "    public void F()". A tab indent gives x = 0.
        /// </summary>
        public static void ModifyMethodDeclaration(ref string csFixedLine)
        {
            int x = csFixedLine.Length - csFixedLine.TrimStart(' ').Length;

            csFixedLine = csFixedLine.Insert(x, "public ");
        }

        /// <summary>
        /// Outside a module every declaration becomes public. Inside a module, C++ gets "private "
        /// and every other target gets "internal ". The text goes after the leading spaces, counted
        /// as in ModifyMethodDeclaration.
        /// </summary>
        public static void ModifyVarStatement(ref string csFixedLine, bool isModule)
        {
            int x = csFixedLine.Length - csFixedLine.TrimStart(' ').Length;

            if (!isModule)
            {
                csFixedLine = csFixedLine.Insert(x, "public ");
            }
            else if (App.isCPlusPlus)
            {
                csFixedLine = csFixedLine.Insert(x, "private ");
            }
            else
            {
                csFixedLine = csFixedLine.Insert(x, "internal ");
            }
        }

        /// <summary>
        /// Acts only on lines starting with VBtoCSBase.varStatement. It removes that keyword and
        /// the space after it, then turns each declarator into an assignment from
        /// LanguageKeywords.newKeyword.
        /// </summary>
        public static void RemoveVarStatement(ref string csFixedLine)
        {
            if (StringHelper.StartsAt(csFixedLine, 0, VBtoCSBase.varStatement, true, false, true))
            {
                csFixedLine = StringHelper.Remove(csFixedLine, VBtoCSBase.varStatement + " ", "", false, false, true);

                string[] varDeclares = StringHelper.Split(csFixedLine, ',', false);

                // A single declarator stays on the original line with " = " and the new keyword
                // appended, and no ';' is added here.
                if (varDeclares.Length == 1)
                {
                    csFixedLine = csFixedLine + " = " + LanguageKeywords.newKeyword;

                    return;
                }

                // The indentation is read after the keyword is removed, and each declarator is
                // then repeated on its own line with that indentation. For example, "a, b" becomes
                // "a = " + newKeyword + ";", then "\r\n", then "b = " + newKeyword + ";".
                string startingWhiteSpace = StringHelper.ReturnWhiteSpaceBeforeTextStarts(csFixedLine);

                csFixedLine = "";

                for (int i = 0; i < varDeclares.Length; i++)
                {
                    if (i > 0)
                        csFixedLine = csFixedLine + "\r\n";

                    csFixedLine = csFixedLine + startingWhiteSpace + varDeclares[i].Trim() + " = " + LanguageKeywords.newKeyword + ";";
                }
            }
        }

        /// <summary>
        /// Two passes call InsertOperator: once at the '(' of each ")(" sequence that follows a
        /// call-like expression, and once right after each whole word "this" that is directly
        /// followed by '('.
        /// </summary>
        public static void EnforceMethodInvocationParentheses(ref string csFixedLine)
        {
            // Both patterns need a '(', so a line without one is returned unchanged right away.
            if (csFixedLine.IndexOf('(') == -1)
                return;

            int previntIndex = -1;

            // Each search restarts one past the previous hit. Because InsertOperator can lengthen
            // the line, later hits are found in the updated text.
            while ((previntIndex = StringHelper.IndexOfVariableAndOr(csFixedLine, ")(", previntIndex + 1, false, true)) > -1)
            {
                if (App.HasTimedOut)
                    return;

                int beginMethodInvocation = MiscellaneousHelper.GetMethodStart(csFixedLine, previntIndex);

                if (beginMethodInvocation > 0)
                {
                    char charBeforeLine = StringHelper.CharAtOrBefore(csFixedLine, beginMethodInvocation - 1);

                    // The expression must be preceded by an identifier character or a digit, or
                    // the ')' must be preceded by '}'. This keeps out cases such as a
                    // parenthesised expression standing alone after an operator.
                    if ((StringHelper.CharAtOrBefore(csFixedLine, previntIndex - 1) == '}') ||
                            Variable.IsVariableChar(charBeforeLine) || Char.IsDigit(charBeforeLine))
                    {
                        // The word in front of the expression is checked so that C keywords, and
                        // operator-bearing words (prefix test for C#, contains test for C++, Java
                        // and Python), do not trigger an insertion.
                        string statementStr = Variable.GetStringStartsAtIndex(csFixedLine, beginMethodInvocation - 1);

                        if (!LanguageKeywords.IsCKeyword(statementStr))
                        {
                            if ((!App.isCSharp || !LanguageKeywords.StartsWithCOperator(statementStr)) &&
                                    ((!App.isCPlusPlus && !App.isJava && !App.isPython) || !LanguageKeywords.ContainsCOperator(statementStr)))
                            {
                                // For C++, "__identifier" followed by a parenthesised name is left
                                // alone, and so is the void keyword in every language.
                                if (!App.isCPlusPlus || (statementStr != "__identifier"))
                                {
                                    if (statementStr != VBtoCSBase.voidKeyword)
                                    {
                                        InsertOperator(ref csFixedLine, previntIndex + 1, 1);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            previntIndex = -1;

            while ((previntIndex = StringHelper.IndexOfWholeWord(csFixedLine, "this", previntIndex + 1, true)) > -1)
            {
                if (App.HasTimedOut)
                    return;

                if (StringHelper.CharAtLocation(csFixedLine, previntIndex + "this".Length) == '(')
                {
                    if (App.isJava)
                    {
                        // In Java, a constructor chain such as "this(a, b);" that fills the whole
                        // line, with its closing parenthesis second to last, is left as is.
                        if (StringHelper.StartsAt(csFixedLine, 0, "this(", true, true, true) &&
                            (MiscellaneousHelper.GetExpressionBlockEnd(csFixedLine, csFixedLine.IndexOf('(')) == csFixedLine.Length - 2))
                        {
                            continue;
                        }
                    }
                    else if (StringHelper.CharAtOrBefore(csFixedLine, previntIndex - 1) == ':') // means this is a this() constructor
                    {
                        continue;
                    }

                    // The position right after "this" is where the '(' begins, and that is where
                    // InsertOperator is applied.
                    int end = previntIndex + "this".Length;

                    InsertOperator(ref csFixedLine, end, 1);
                }
            }
        }

        /// <summary>
        /// First rewrites Visual Basic character literals such as "a"c into single-quoted form.
        /// Then, for each single-quoted literal that sits next to a '+' string concatenation, it
        /// switches the quotes to double quotes.
        /// </summary>
        public static void EnforceApostropheUse(ref string csFixedLine)
        {
            int previndex = -1;

            // The search runs on a copy in which every double quote is replaced by an apostrophe.
            // A character-for-character replace keeps every position the same as in csFixedLine,
            // so the "a"c form can be found as "'c".
            while ((previndex = StringHelper.IndexOfVariableAndOr(csFixedLine.Replace('\"', '\''), "'c", previndex + 1, true, false)) > -1)
            {
                if (App.HasTimedOut)
                    return;

                // Matches inside a string literal are skipped, so text such as "it's cold" is not
                // treated as a literal.
                if (!StringHelper.IsInString(csFixedLine, previndex + 1))
                {
                    int blockStart = StringHelper.CharLoc(csFixedLine, previndex);

                    if (blockStart > -1)
                    {
                        // Example: in x = "a"c the opening quote is at 4 and previndex is 6. So
                        // length is 2 + 6 - 4 = 4, character is Substring(5, 1) = "a", and the
                        // four characters "a"c become 'a'.
                        int length = (2 + previndex) - blockStart; // a character followed by an apostrophe and 'c'
                        string character = csFixedLine.Substring(blockStart + 1, length - 3);

                        if (character == "'")
                        {
                            character = "\\'"; // apostrophes have to be escaped when being placed in single quotes
                        }

                        csFixedLine = StringFunctions.Replace(csFixedLine, blockStart, length, "\'" + character + "\'");
                    }
                }
            }

            previndex = -1;

            // Second pass: each apostrophe is taken as the opening of a single-quoted literal.
            while ((previndex = StringHelper.IndexOfVariableAndOr(csFixedLine, '\'', previndex + 1)) > -1)
            {
                if (App.HasTimedOut)
                    return;

                int index_of_end_paren;

                // A literal is either one plain character between quotes, with its closing quote
                // two places on, or a backslash escape, with its closing quote three places on.
                if ((previndex + 2 < csFixedLine.Length) && (csFixedLine[previndex + 2] == '\'') && (csFixedLine[previndex + 1] != '\\'))
                {
                    index_of_end_paren = previndex + 2;
                }
                else if ((previndex + 3 < csFixedLine.Length) && (csFixedLine[previndex + 3] == '\''))
                {
                    // At the first apostrophe that fits neither form, the whole method returns, so
                    // literals later in the line are not examined.
                    if (csFixedLine[previndex + 1] == '\\')
                    {
                        index_of_end_paren = previndex + 3;
                    }
                    else
                        return;
                }
                else return;

                // Whitespace is removed before the checks, so "ab" + 'c' is detected by the prefix
                // ending in "+ and becomes "ab" + "c". The same applies to a literal followed by +
                // and a double-quoted string.
                if (StringFunctions.EndsWith(StringFunctions.RemoveAllWhiteSpace(csFixedLine.Substring(0, previndex)), "\"+") ||
                        StringFunctions.StartsWith(StringFunctions.RemoveAllWhiteSpace(csFixedLine.Substring(index_of_end_paren + 1)), "+\""))
                {
                    csFixedLine = StringFunctions.Replace(csFixedLine, previndex, 1, "\"");
                    csFixedLine = StringFunctions.Replace(csFixedLine, index_of_end_paren, 1, "\"");
                }

                // Continuing after the closing quote keeps that quote from being read as the start
                // of the next literal.
                previndex = index_of_end_paren;
            }
        }

        /// <summary>
        /// Rewrites a relational comparison against a double-quoted string into a CompareTo call
        /// compared with 0. For example, in C#, s &gt; "b" becomes s.CompareTo("b") &gt; 0. Lines
        /// without a double quote, or without '&lt;' and '&gt;', cannot match and return at once.
        /// </summary>
        public static void EnforceSpaceBetweenTokens_Char_String(ref string csFixedLine)
        {
            if (csFixedLine.IndexOf('\"') == -1)
                return;

            if ((csFixedLine.IndexOf('>') == -1) && (csFixedLine.IndexOf('<') == -1))
                return;

            for (int compLocCount = 0; compLocCount < ComparisonLocations.Length; compLocCount++)
            {
                // First normalises operator + quote into operator + space + quote, so the search
                // below only has to match one spacing.
                csFixedLine = StringHelper.Remove(csFixedLine, ComparisonLocations[compLocCount] + "\"", ComparisonLocations[compLocCount] + " \"", true, false, true);

                int previndex = -1;

                // The loop requires a match index above 0, so a match at the very start of the
                // line ends the search for that operator.
                while ((previndex = StringHelper.IndexOfVariableAndOr(csFixedLine, ComparisonLocations[compLocCount] + " \"", previndex + 1, false, true)) > 0)
                {
                    if (App.HasTimedOut)
                        return;

                    char charBeforeString = StringHelper.CharAtOrBefore(csFixedLine, previndex - 1);

                    // Skipped matches leave the line unchanged, and the next search starts one
                    // character further on.
                    if ((charBeforeString == '=') && ComparisonLocations[compLocCount] == ">")
                        continue;

                    if (charBeforeString == '\"') // for cases like "" >
                        continue;

                    // For C++, a '<' preceded by another '<' belongs to a shift or stream
                    // operator, not a comparison.
                    if (App.isCPlusPlus && 
                        ComparisonLocations[compLocCount] == "<" && 
                        csFixedLine[previndex - 1] == '<') // shift left operator
                        continue;

                    // The right operand is read from the last character of the operator. The
                    // replaced range runs from the separator before the left operand to the end of
                    // the right operand, so the whole comparison is rebuilt.
                    string compOperand = Expressions.GetOperandAfter(csFixedLine, previndex + ComparisonLocations[compLocCount].Length - 1, OperandOptions.None);

                    int end = StringFunctions.NextIndexOfSeparatorAfterText(csFixedLine, compOperand, previndex) + compOperand.Length;
                    string beginningText = Expressions.GetOperandBefore(csFixedLine, previndex, OperandOptions.None).Trim();

                    int start = StringFunctions.IndexOfSeparatorBeforeText(csFixedLine, beginningText, previndex);

                    // C++ uses "->CompareTo", Java uses "compareTo" and C# uses "CompareTo". With
                    // any other target, such as Python, the line is not rewritten, and previndex
                    // moves on one character at a time.
                    if (App.isCPlusPlus)
                    {
                        csFixedLine = StringFunctions.Replace(csFixedLine, start, end - start, beginningText + "->CompareTo(" + compOperand + ") " + ComparisonLocations[compLocCount] + " 0");
                    }
                    else if (App.isJava)
                    {
                        csFixedLine = StringFunctions.Replace(csFixedLine, start, end - start, beginningText + ".compareTo(" + compOperand + ") " + ComparisonLocations[compLocCount] + " 0");
                    }
                    else if (App.isCSharp)
                    {
                        csFixedLine = StringFunctions.Replace(csFixedLine, start, end - start, beginningText + ".CompareTo(" + compOperand + ") " + ComparisonLocations[compLocCount] + " 0");
                    }
                }
            }
        }

        /// <summary>
        /// Overwrites the two characters at index with "==", then wraps the text from location
        /// through the operand after the operator in "! (" and ")". For example, if location is at
        /// 'a' and index is at the two-character operator in "a XX b", the result is "! (a == b)".
        /// The ")" is inserted first so location is still valid, and both positions then move by
        /// three.
        /// </summary>
        public static void EnforceNegationWithParentheses(ref string csFixedLine, ref int location, ref int index)
        {
            csFixedLine = StringFunctions.Replace(csFixedLine, index, 2, "==");

            string combinedToComplimentStr = Expressions.GetOperandAfter(csFixedLine, index + 1, OperandOptions.None).Trim();
            int combinedToComplimentStrIndex = StringFunctions.NextIndexOfSeparatorAfterText(csFixedLine, combinedToComplimentStr, index) + combinedToComplimentStr.Length;

            csFixedLine = csFixedLine.Insert(combinedToComplimentStrIndex, ")");

            csFixedLine = csFixedLine.Insert(location, "! (");

            location += "! (".Length;
            index += "! (".Length;
        }

        /// <summary>
        /// RemoveDoubleParentheses runs first so the parenthesised test below sees the condition in
        /// its reduced form. The keyword is cut by length from the trimmed line, which assumes the
        /// line begins with VBtoCSBase.ifKeyword after its indentation.
        /// </summary>
        public static void ModifyIfStatement(ref string csFixedLine)
        {
            RemoveDoubleParentheses(ref csFixedLine);

            // Python gets "if condition:" with the original indentation, after the condition
            // passes through Expressions.RemoveWhiteSpace.
            if (App.isPython)
            {
                string condition1 = csFixedLine.Trim().Substring(VBtoCSBase.ifKeyword.Length).TrimStart();

                condition1 = Expressions.RemoveWhiteSpace(condition1);

                csFixedLine = StringHelper.ReturnWhiteSpaceBeforeTextStarts(csFixedLine) + "if " + condition1 + ":";
            }
            else
            {
                // A condition already in parentheses only needs the keyword swapped for "if".
                // Otherwise "if (" replaces the keyword and ")" is appended.
                if (Expressions.IsEnclosedInParentheses(csFixedLine.Trim().Substring(VBtoCSBase.ifKeyword.Length).TrimStart()))
                {
                    csFixedLine = StringHelper.Remove(csFixedLine, VBtoCSBase.ifKeyword, "if", false, false, true);
                }
                else
                {
                    if (StringHelper.StartsAt(csFixedLine, 0, VBtoCSBase.ifKeyword + " ", true, false, true))
                    {
                        csFixedLine = StringHelper.Remove(csFixedLine, VBtoCSBase.ifKeyword + " ", "if (", false, false, true);
                    }
                    else if (csFixedLine.IndexOf('(') > -1 && StringHelper.StartsAt(csFixedLine, 0, VBtoCSBase.ifKeyword + "(", true, false, true))
                    {
                        csFixedLine = StringHelper.Remove(csFixedLine, VBtoCSBase.ifKeyword, "if (", false, false, true);
                    }

                    // The closing ")" is appended even when neither keyword form above matched.
                    csFixedLine = csFixedLine + ")";
                }
            }
        }

        /// <summary>
        /// Same scheme as ModifyIfStatement, with "elif" for Python and "else if" elsewhere. For
        /// non-Python targets, nothing changes unless the line starts with
        /// VBtoCSBase.elseIfKeyword.
        /// </summary>
        public static void ModifyElseIfStatement(ref string csFixedLine)
        {
            RemoveDoubleParentheses(ref csFixedLine);

            if (App.isPython)
            {
                string condition1 = csFixedLine.Trim().Substring(VBtoCSBase.elseIfKeyword.Length).TrimStart();

                condition1 = Expressions.RemoveWhiteSpace(condition1);

                csFixedLine = StringHelper.ReturnWhiteSpaceBeforeTextStarts(csFixedLine) + "elif " + condition1 + ":";
            }
            else
            {
                if (StringHelper.StartsAt(csFixedLine, 0, VBtoCSBase.elseIfKeyword, true, false, true))
                {
                    if (Expressions.IsEnclosedInParentheses(csFixedLine.Trim().Substring(VBtoCSBase.elseIfKeyword.Length).TrimStart()))
                    {
                        csFixedLine = StringHelper.Remove(csFixedLine, VBtoCSBase.elseIfKeyword, "else if", false, false, true);
                    }
                    else
                    {
                        if (StringHelper.StartsAt(csFixedLine, 0, VBtoCSBase.elseIfKeyword + " ", true, false, true))
                        {
                            csFixedLine = StringHelper.Remove(csFixedLine, VBtoCSBase.elseIfKeyword + " ", "else if (", false, false, true);
                        }
                        else if (csFixedLine.IndexOf('(') > -1 && StringHelper.StartsAt(csFixedLine, 0, VBtoCSBase.elseIfKeyword + "(", true, false, true))
                        {
                            csFixedLine = StringHelper.Remove(csFixedLine, VBtoCSBase.elseIfKeyword, "else if (", false, false, true);
                        }

                        csFixedLine = csFixedLine + ")";
                    }
                }
            }
        }

        /// <summary>
        /// Turns the Do/Loop While form into a closing brace followed by a while clause that
        /// contains VBtoCSBase.testingKeyword. The condition text is cut from the trimmed line by
        /// the keyword's length.
        /// </summary>
        public static void ModifyDoWhileLoopStatement(ref string csFixedLine)
        {
            string condition1 = csFixedLine.Trim().Substring(VBtoCSBase.doWhileLoopKeyword1.Length).TrimStart();

            if (Expressions.IsEnclosedInParentheses(condition1))
            {
                // Only one of these two replacements can match: the first handles a space after
                // the keyword and the second handles a '(' directly after it.
                csFixedLine = StringHelper.Remove(csFixedLine, VBtoCSBase.doWhileLoopKeyword1 + " ", "} while ( " + VBtoCSBase.testingKeyword + " ", false, false, true);
                csFixedLine = StringHelper.Remove(csFixedLine, VBtoCSBase.doWhileLoopKeyword1 + "(", "} while ( " + VBtoCSBase.testingKeyword + " (", false, false, true);
                csFixedLine = csFixedLine + ")";
            }
            else if (Expressions.ContainsSeparators(condition1))
            {
                // A condition that contains separators gets its own opening parenthesis, which is
                // why two closing parentheses are appended here.
                csFixedLine = StringHelper.Remove(csFixedLine, VBtoCSBase.doWhileLoopKeyword1 + " ", "} while ( " + VBtoCSBase.testingKeyword + " (", false, false, true);
                csFixedLine = csFixedLine + "))";
            }
            else
            {
                csFixedLine = StringHelper.Remove(csFixedLine, VBtoCSBase.doWhileLoopKeyword1 + " ", "} while ( " + VBtoCSBase.testingKeyword + " ", false, false, true);
                csFixedLine = csFixedLine + ")";
            }
        }

        /// <summary>
        /// Produces "} while" so the loop condition closes the preceding block. An unparenthesised
        /// condition is wrapped in "(" and ")".
        /// </summary>
        public static void ModifyLoopWhileStatement(ref string csFixedLine)
        {
            string condition1 = csFixedLine.Trim().Substring(VBtoCSBase.loopWhileKeyword1.Length).TrimStart();

            if (Expressions.IsEnclosedInParentheses(condition1))
            {
                csFixedLine = StringHelper.Remove(csFixedLine, VBtoCSBase.loopWhileKeyword1 + " ", "} while ", false, false, true);
                csFixedLine = StringHelper.Remove(csFixedLine, VBtoCSBase.loopWhileKeyword1 + "(", "} while(", false, false, true);
            }
            else
            {
                csFixedLine = StringHelper.Remove(csFixedLine, VBtoCSBase.loopWhileKeyword1 + " ", "} while (", false, false, true);
                csFixedLine = csFixedLine + ")";
            }
        }

        /// <summary>
        /// Rewrites the header that starts with VBtoCSBase.whileKeyword, untilKeyword or
        /// whileNotKeyword, testing them in that order. It then calls AddMissingBrace when
        /// Blocks.GetLocationOfEndBlock finds the end of the block that the entry at _i opens.
        /// </summary>
        public static void ModifyWhileLoopStatement(ref string csFixedLine, List<string> _nestedKeywords, int _i, StringBuilder _block)
        {
            if (StringHelper.StartsAt(csFixedLine, 0, VBtoCSBase.whileKeyword, true, false, true))
            {
                bool conditionIsParenthesized = Expressions.IsEnclosedInParentheses(csFixedLine.Trim().Substring(VBtoCSBase.whileKeyword.Length).TrimStart());

                if (App.isPython)
                {
                    if (conditionIsParenthesized)
                    {
                        // For Python the condition is taken from the first '(' to its matching
                        // close. If no match is found, the line is left unchanged.
                        int parenLocation = csFixedLine.IndexOf('(');
                        int index_of_end_paren = MiscellaneousHelper.GetExpressionBlockEnd(csFixedLine, parenLocation);

                        if (index_of_end_paren > -1)
                        {
                            csFixedLine = StringHelper.ReturnWhiteSpaceBeforeTextStarts(csFixedLine) + "while " + MiscellaneousHelper.Substring(csFixedLine, parenLocation, index_of_end_paren) + ":";
                        }
                    }
                    else
                    {
                        csFixedLine = StringHelper.Remove(csFixedLine, VBtoCSBase.whileKeyword + " ", "while ", false, false, true) + ":";
                    }
                }
                else if (conditionIsParenthesized)
                {
                    csFixedLine = StringHelper.Remove(csFixedLine, VBtoCSBase.whileKeyword, "while", false, false, true);
                }
                else
                {
                    csFixedLine = StringHelper.Remove(csFixedLine, VBtoCSBase.whileKeyword + " ", "while (", false, false, true) + ")";
                }
            }
            else if (StringHelper.StartsAt(csFixedLine, 0, VBtoCSBase.untilKeyword, true, false, true))
            {
                bool conditionIsParenthesized = Expressions.IsEnclosedInParentheses(csFixedLine.Trim().Substring(VBtoCSBase.untilKeyword.Length).TrimStart());

                if (App.isPython)
                {
                    if (conditionIsParenthesized)
                    {
                        int parenLocation = csFixedLine.IndexOf('(');
                        int index_of_end_paren = MiscellaneousHelper.GetExpressionBlockEnd(csFixedLine, parenLocation);

                        if (index_of_end_paren > -1)
                        {
                            csFixedLine = StringHelper.ReturnWhiteSpaceBeforeTextStarts(csFixedLine) + "while " + MiscellaneousHelper.Substring(csFixedLine, parenLocation, index_of_end_paren) + ":";
                        }
                    }
                    else
                    {
                        csFixedLine = StringHelper.Remove(csFixedLine, VBtoCSBase.untilKeyword + " ", "while ", false, false, true) + ":";
                    }
                }
                else if (conditionIsParenthesized)
                {
                    csFixedLine = StringHelper.Remove(csFixedLine, VBtoCSBase.untilKeyword, "while", false, false, true);
                }
                else
                {
                    csFixedLine = StringHelper.Remove(csFixedLine, VBtoCSBase.untilKeyword + " ", "while (", false, false, true) + ")";
                }
            }
            else if (StringHelper.StartsAt(csFixedLine, 0, VBtoCSBase.whileNotKeyword, true, false, true))
            {
                bool conditionIsParenthesized = Expressions.IsEnclosedInParentheses(csFixedLine.Trim().Substring(VBtoCSBase.whileNotKeyword.Length).TrimStart());

                if (App.isPython)
                {
                    if (conditionIsParenthesized)
                    {
                        int parenLocation = csFixedLine.IndexOf('(');
                        int index_of_end_paren = MiscellaneousHelper.GetExpressionBlockEnd(csFixedLine, parenLocation);

                        if (index_of_end_paren > -1)
                        {
                            // For Python, the negated form wraps the condition in "not(" and "):".
                            // The other targets insert VBtoCSBase.testingKeyword after "while ( "
                            // instead.
                            csFixedLine = StringHelper.ReturnWhiteSpaceBeforeTextStarts(csFixedLine) + "while not(" + MiscellaneousHelper.Substring(csFixedLine, parenLocation, index_of_end_paren) + "):";
                        }
                    }
                    else
                    {
                        csFixedLine = StringHelper.Remove(csFixedLine, VBtoCSBase.whileNotKeyword + " ", "while not(", false, false, true) + "):";
                    }
                }
                else if (conditionIsParenthesized)
                {
                    csFixedLine = StringHelper.Remove(csFixedLine, VBtoCSBase.whileNotKeyword + " ", "while ( " + VBtoCSBase.testingKeyword + " ", false, false, true);
                    csFixedLine = StringHelper.Remove(csFixedLine, VBtoCSBase.whileNotKeyword + "(", "while ( " + VBtoCSBase.testingKeyword + " (", false, false, true);
                    csFixedLine = csFixedLine + ")";
                }
                else
                {
                    csFixedLine = StringHelper.Remove(csFixedLine, VBtoCSBase.whileNotKeyword + " ", "while ( " + VBtoCSBase.testingKeyword + " ", false, false, true) + ")";
                }
            }

            // This runs for every line, including lines where no keyword above matched and nothing
            // was rewritten.
            int endBlockLocation = Blocks.GetLocationOfEndBlock(_nestedKeywords, _i);

            if (endBlockLocation > -1)
            {
                AddMissingBrace(csFixedLine, _nestedKeywords, _i, endBlockLocation, _block);
            }
        }
    }
}
