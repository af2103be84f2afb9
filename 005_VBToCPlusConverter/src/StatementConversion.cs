/*
 * Rewrites single source lines in place, passed by ref, toward another syntax, with App._g19,
 * App._g7 and App._g20 choosing which output form is written. The rewrites include integer casts
 * around operands next to arithmetic or bitwise operators, access modifiers, default initializers,
 * explicit " * " between adjacent groups, char literals, CompareTo calls in place of string
 * relational comparisons, negated equality, and if/else-if/loop headers. The scanning loops check
 * App._g69 on each pass and return at once when it is set, so a line can come back only partly
 * rewritten. Methods that insert text before the operand span [startIndex, endIndex) shift both
 * indices by the inserted length, so the caller still points at the same operand.
 * ConvertWhileStatement ends by calling CheckLoopDeclarations, which writes notes to the shared
 * output builder and rewrites entries in the shared line list.
 */
using System;
using System.Collections.Generic;

internal static partial class StatementConversion
{

    /// <summary>
    /// Checks the left neighbour of the span [startIndex, endIndex) first, then the right
    /// neighbour, and makes at most one insertion before returning true. Under _g19 it wraps the
    /// operand as static_cast&lt;int&gt;(...), under _g7 it prefixes (int), and under _g20 it
    /// appends .getValue(). It returns false when no insertion is made, and line and the indices
    /// are then unchanged.
    /// </summary>
    public static bool CastEnumToInteger(ref string line, ref int startIndex, ref int endIndex)
    {
        // An operand followed directly by '.' (or, under _g19, also by ':') is never cast, so the
        // method returns false before looking at either side.
        if (App._g19)
        {
            if (endIndex < line.Length && (line[endIndex] == '.' || line[endIndex] == ':'))
                return false;
        }
        else if (endIndex < line.Length && line[endIndex] == '.')
            return false;
        if (startIndex > 0)
        {
            char leftChar = Copyright_LorriVik_g3806._g3870(line, startIndex - 1); // left character
            bool cast = false;
            bool castOnBothSides = false;
            // Both stay -1 unless the operand sits alone inside a parenthesised group. In that
            // case they hold the group's opening and closing indices, so the cast wraps the whole
            // group instead of the bare operand.
            int parenthesisToCastIndex = -1;
            int parenthesisIndexOfToCast = -1;

            // if the statement on the left is wrapped in parenthesis, check the statement on the other side of the left parenthesis
            if (leftChar == '(' && endIndex < line.Length)
            {
                char rightChar = Copyright_LorriVik_g3806._g3868(line, endIndex); // right character
                switch (rightChar)
                {
                    case ')':
                    case '|':
                    case '&':
                    case '^':
                    case '+':
                    case '-':
                        // leftChar is '(' here, so the nearest '(' at or before startIndex-1 is
                        // the group's opener; leftChar is then re-read from before that opener so
                        // the operator tests below see what precedes the group.
                        int statementToLeftIndex = line.LastIndexOf('(', startIndex - 1); // statement to left index
                        if (statementToLeftIndex > 0)
                        {
                            leftChar = Copyright_LorriVik_g3806._g3870(line, statementToLeftIndex - 1);
                            // The result of _g382._g390 is kept as the closing index, and the
                            // group is recorded only when that result is not -1.
                            int rightParenthesisIndex = _g382._g390(line, statementToLeftIndex); // right parenthesis index
                            if (rightParenthesisIndex > -1)
                            {
                                parenthesisToCastIndex = statementToLeftIndex;
                                parenthesisIndexOfToCast = rightParenthesisIndex;
                            }
                        }
                        break;
                }
            }

            // check for operators
            if (leftChar == '|' && !Copyright_LorriVik_g3806.Copyright_LorriVik_g3831(line, startIndex - 1, "||", true, true, true))
            {
                // bitwise OR operator
                int operatorIndex = line.LastIndexOf('|', startIndex - 1); // operator index
                // The cast is needed only when _g3382._g3433 accepts the trimmed text that
                // _g3148._g3213 yields for the operator position; the '&' and '^' branches repeat
                // this test.
                cast = _g3382._g3433(_g3148._g3213(line, operatorIndex, Copyright_LorriVik_g3146.None).Trim());
            }
            else if (leftChar == '&' && !Copyright_LorriVik_g3806.Copyright_LorriVik_g3831(line, startIndex - 1, "&&", true, true, true))
            {
                // bitwise AND operator
                int operatorIndex = line.LastIndexOf('&', startIndex - 1); // operator index
                cast = _g3382._g3433(_g3148._g3213(line, operatorIndex, Copyright_LorriVik_g3146.None).Trim());
            }
            else if (leftChar == '^')
            {
                // bitwise XOR operator
                int operatorIndex = line.LastIndexOf('^', startIndex - 1); // operator index
                cast = _g3382._g3433(_g3148._g3213(line, operatorIndex, Copyright_LorriVik_g3146.None).Trim());
            }
            else if (leftChar == '~')
            {
                // used to check a case like the following, where int is the enum's type: 
                // e2 = e1 | ~Days.None;
                int operatorIndex = line.LastIndexOf('~', startIndex - 1); // operator index
                // For '~' the code looks further left, past the '~' and any '(' and spaces, for a
                // bitwise operator. In "e2 = e1 | ~Days.None" the text before '~' ends in '|', so
                // the operand left of that '|' is tested.
                string stringBeforeOperator = line.Substring(0, operatorIndex).TrimEnd(); // string before operator
                if (_g933.Copyright_LorriVik_g936(stringBeforeOperator, '('))
                    stringBeforeOperator = stringBeforeOperator.TrimEnd(new char[]{'(', ' '});
                if (stringBeforeOperator[stringBeforeOperator.Length - 1] == '&' || stringBeforeOperator[stringBeforeOperator.Length - 1] == '|' || stringBeforeOperator[stringBeforeOperator.Length - 1] == '^')
                    cast = _g3382._g3433(_g3148._g3213(stringBeforeOperator, stringBeforeOperator.Length - 1, Copyright_LorriVik_g3146.None).Trim());
            }
            else if (leftChar == '=')
            {
                // year -= 2;
                // year = --2011;
                string stringBeforeEqualsSign = line.Substring(0, startIndex).TrimEnd(); // string before equals sign
                // Only comparison forms are examined here: the text before the operand must match
                // "==" or "!=" through _g933._g939.
                if (_g933._g939(stringBeforeEqualsSign, "==") || _g933._g939(stringBeforeEqualsSign, "!="))
                {
                    int equalsSignIndex = line.LastIndexOf('=', startIndex - 1); // equals sign index
                    // equalsSignIndex is the second character of "==" or "!=", so stepping back
                    // one puts the lookup on the operator's first character and the operand to its
                    // left is read whole.
                    int exludeRepeatingCharIndex = equalsSignIndex - 1; // exlude repeating char index
                    string stringToLeft = _g3148._g3213(line, exludeRepeatingCharIndex, Copyright_LorriVik_g3146.None).Trim(); // string to left
                    if (stringToLeft.Length > 0)
                    {
                        cast = _g3382._g3433(stringToLeft);
                        if (!cast) // "toggleBits[j] ^= 1;" doesn't need a cast, but "year -= 2;" needs a cast
                        {
                            // Fallback: after _g3148._g3222, a left side that splits into more
                            // than one piece on '+' or '-' is arithmetic, so the operand is cast
                            // anyway.
                            stringToLeft = _g3148._g3222(stringToLeft);
                            if (Copyright_LorriVik_g3806.Copyright_LorriVik_g3851(stringToLeft, '+', false).Length > 1 || Copyright_LorriVik_g3806.Copyright_LorriVik_g3851(stringToLeft, '-', false).Length > 1)
                                cast = true;
                        }
                    }
                }
            }

            // A leading '+', '-' or '/', or a _g4177 match ending just before the operand, forces
            // the cast with no further test.
            if (cast || castOnBothSides || leftChar == '+' || leftChar == '-' || leftChar == '/' || Copyright_LorriVik_g3806.Copyright_LorriVik_g3831(line, startIndex - 1, _g4177, true, true, true))
            {
                if (App._g19)
                {
                    // The ")" goes in first, at the later position, so the earlier insertion index
                    // is still valid. For "x + Days.Mon;" with start 4 and end 12 the result is "x
                    // + static_cast<int>(Days.Mon);", and the indices become 21 and 29.
                    if (parenthesisToCastIndex > -1)
                    {
                        line = line.Insert(parenthesisIndexOfToCast + 1, ")");
                        line = line.Insert(parenthesisToCastIndex, "static_cast<int>(");
                    }
                    else
                    {
                        line = line.Insert(endIndex, ")");
                        line = line.Insert(startIndex, "static_cast<int>(");
                    }
                    startIndex = startIndex + "static_cast<int>(".Length;
                    endIndex = endIndex + "static_cast<int>(".Length;
                }
                else if (App._g7)
                {
                    if (parenthesisToCastIndex > -1)
                        line = line.Insert(parenthesisToCastIndex, "(int)");
                    else
                        line = line.Insert(startIndex, "(int)");
                    // "(int)" is 5 characters long, so both indices move by 5 to keep marking the
                    // operand.
                    startIndex = startIndex + "(int)".Length;
                    endIndex = endIndex + "(int)".Length;
                }
                else if (App._g20)
                {
                    // Under _g20 the text is appended after the operand or group, so startIndex
                    // and endIndex keep their values.
                    if (parenthesisIndexOfToCast > -1)
                        line = line.Insert(parenthesisIndexOfToCast + 1, ".getValue()");
                    else
                        line = line.Insert(endIndex, ".getValue()");
                }
                return true;
            }
        }

        // The right-side pass mirrors the left one. It finds operators at or after endIndex and
        // uses _g3148._g3214 to read the text to their right.
        if (endIndex < line.Length)
        {
            char rightChar = Copyright_LorriVik_g3806._g3868(line, endIndex); // right character
            bool cast = false;
            bool castOnBothSides = false;
            if (rightChar == '|' && !Copyright_LorriVik_g3806._g3830(line, endIndex, "||", true, true, true))
            {
                // bitwise OR operator
                int operatorIndex = line.IndexOf('|', endIndex); // operator index
                cast = _g3382._g3433(_g3148._g3214(line, operatorIndex, Copyright_LorriVik_g3146.None).Trim());
            }
            else if (rightChar == '&' && !Copyright_LorriVik_g3806._g3830(line, endIndex, "&&", true, true, true))
            {
                // bitwise AND operator
                int operatorIndex = line.IndexOf('&', endIndex); // operator index
                cast = _g3382._g3433(_g3148._g3214(line, operatorIndex, Copyright_LorriVik_g3146.None).Trim());
            }
            else if (rightChar == '^')
            {
                // bitwise XOR operator
                int operatorIndex = line.IndexOf('^', endIndex); // operator index
                cast = _g3382._g3433(_g3148._g3214(line, operatorIndex, Copyright_LorriVik_g3146.None).Trim());
            }
            else if (rightChar == '=')
            {
                // year -= 2;
                // year = --2011;
                string stringAfterEqualsSign = line.Substring(endIndex).TrimStart(); // string after equals sign
                if (_g933._g937(stringAfterEqualsSign, "==") || _g933._g937(stringAfterEqualsSign, "!="))
                {
                    int equalsSignIndex = line.IndexOf('=', endIndex); // equals sign index
                    // IndexOf finds the first character of "==" or "!=", so +1 moves onto the
                    // second character before the right operand is read.
                    int exludeRepeatingCharIndex = equalsSignIndex + 1; // exlude repeating char index
                    string stringToRight = _g3148._g3214(line, exludeRepeatingCharIndex, Copyright_LorriVik_g3146.None).Trim(); // string to right
                    if (stringToRight.Length > 0)
                    {
                        // The right-side result goes into castOnBothSides, and either flag
                        // triggers the insertion below.
                        castOnBothSides = _g3382._g3433(stringToRight);
                        if (!castOnBothSides) // "toggleBits[j] ^= 1;" doesn't need a cast, but "year -= 2;" needs a cast
                        {
                            stringToRight = _g3148._g3222(stringToRight);
                            if (Copyright_LorriVik_g3806.Copyright_LorriVik_g3851(stringToRight, '+', false).Length > 1 || Copyright_LorriVik_g3806.Copyright_LorriVik_g3851(stringToRight, '-', false).Length > 1)
                                castOnBothSides = true;
                        }
                    }
                }
            }

            if (cast || castOnBothSides || rightChar == '+' || rightChar == '-' || rightChar == '/' || Copyright_LorriVik_g3806._g3830(line, endIndex, _g4177, true, true, true))
            {
                if (App._g19)
                {
                    // If the text ending just before the operand is already "(int)" or
                    // "static_cast<int>(", nothing is inserted and control falls through to return
                    // false.
                    if (!(startIndex > 0 && (Copyright_LorriVik_g3806.Copyright_LorriVik_g3831(line, startIndex - 1, "(int)", true, true, true) || Copyright_LorriVik_g3806.Copyright_LorriVik_g3831(line, startIndex - 1, "static_cast<int>(", true, true, true))))
                    {
                        line = line.Insert(endIndex, ")");
                        line = line.Insert(startIndex, "static_cast<int>(");
                        startIndex = startIndex + "static_cast<int>(".Length;
                        endIndex = endIndex + "static_cast<int>(".Length;
                        return true;
                    }
                }
                else if (App._g20)
                {
                    // _g20 also skips the insertion when ".getValue()" already follows the
                    // operand.
                    if (!(startIndex > 0 && Copyright_LorriVik_g3806.Copyright_LorriVik_g3831(line, startIndex - 1, "(int)", true, true, true)) && !Copyright_LorriVik_g3806._g3830(line, endIndex, ".getValue()", false, true, true))
                    {
                        line = line.Insert(endIndex, ".getValue()");
                        return true;
                    }
                }
                else if (App._g7)
                {
                    if (!(startIndex > 0 && Copyright_LorriVik_g3806.Copyright_LorriVik_g3831(line, startIndex - 1, "(int)", true, true, true)))
                    {
                        line = line.Insert(startIndex, "(int)");
                        startIndex = startIndex + "(int)".Length;
                        endIndex = endIndex + "(int)".Length;
                        return true;
                    }
                }
            }
        }
        // Reached when neither side asked for a cast, or when a cast was asked for but one was
        // already present.
        return false;
    }


    /// <summary>
    /// Only leading spaces count as indentation, because TrimStart is limited to ' '; a
    /// tab-indented line gets "public " at position 0.
    /// </summary>
    public static void AddPublicModifier(ref string line)
    {
        // insert "public " after the indentation
        int startIndex = line.Length - line.TrimStart(new char[]{' '}).Length;
        line = line.Insert(startIndex, "public ");
    }

    public static void AddAccessModifier(ref string line, bool isPrivate)
    {
        // insert the access modifier after the indentation
        int startIndex = line.Length - line.TrimStart(new char[]{' '}).Length;
        // A private member becomes "private " under _g19 and "internal " otherwise; a non-private
        // member always gets "public ".
        if (isPrivate)
        {
            if (App._g19)
                line = line.Insert(startIndex, "private ");
            else
                line = line.Insert(startIndex, "internal ");
        }
        else
            line = line.Insert(startIndex, "public ");
    }

    public static void AddDefaultInitializer(ref string line)
    {
        if (Copyright_LorriVik_g3806._g3830(line, 0, _g3919._g3967, true, false, true))
        {
            line = Copyright_LorriVik_g3806._g3848(line, _g3919._g3967 + " ", "", false, false, true);
            string[] splitString = Copyright_LorriVik_g3806.Copyright_LorriVik_g3851(line, ',', false); // split string
            // A single declaration gets " = " plus _g2769 appended with no semicolon. Several
            // declarations are re-emitted one per line, each ending in ";" and joined by CRLF, so
            // "a, b" becomes two lines.
            if (splitString.Length == 1)
                line = line + " = " + Copyright_LorriVik_g2726._g2769;
            else
            {
                // multiple declarations on the same line
                string emptyString = Copyright_LorriVik_g3806._g3824(line); // empty string
                // The indentation is captured before line is cleared, because every rebuilt
                // declaration is prefixed with it.
                line = "";
                for (int i = 0; i < splitString.Length; i++)
                {
                    if (i > 0)
                        line = line + "\r\n";
                    line = line + emptyString + splitString[i].Trim() + " = " + Copyright_LorriVik_g2726._g2769 + ";";
                }
            }
        }
    }


    /// <summary>
    /// Two passes: the first puts an operator between ")(" pairs, the second after "this" followed
    /// by "(". Each insertion is made through _g4267 at the index of the '(' with count 1.
    /// </summary>
    public static void InsertImplicitMultiplication(ref string line)
    {
        if (line.IndexOf('(') == -1)
            return;

        // ")(" -> ") * ("
        int openParenthesisIndex = -1;
        // Each match index is the ')' of a ")(" pair, and the search resumes one past it, so text
        // inserted by _g4267 is scanned from there.
        while ((openParenthesisIndex = Copyright_LorriVik_g3806._g3852(line, ")(", openParenthesisIndex + 1, false, true)) > -1)
        {
            if (App._g69)
                return;
            // The index returned by _g382._g395 for that ')' is where the word check happens: the
            // character and word ending just before it decide whether the group follows a name or
            // a digit.
            int closeParenthesisIndex = _g382._g395(line, openParenthesisIndex); // close parenthesis index
            if (closeParenthesisIndex > 0)
            {
                char doesNotEndInParenthesis = Copyright_LorriVik_g3806._g3870(line, closeParenthesisIndex - 1); // does not end in parenthesis
                if (Copyright_LorriVik_g3806._g3870(line, openParenthesisIndex - 1) == '}' || _g2653.Copyright_LorriVik_g2656(doesNotEndInParenthesis) || Char.IsDigit(doesNotEndInParenthesis))
                {
                    // i.e. "recordToChange)(" -> "recordToChange) * (" or "foo(1)(" -> "foo(1) * ("
                    string lastWord = _g2653._g2659(line, closeParenthesisIndex - 1); // last word
                    // The change is made only when lastWord passes every exclusion: the _g2726
                    // word lists, which depend on the App flags, "__identifier", and
                    // _g3919._g3983.
                    if (!Copyright_LorriVik_g2726.Copyright_LorriVik_g2756(lastWord))
                        if (!App._g7 || !Copyright_LorriVik_g2726._g2750(lastWord))
                            if (!(App._g19 || App._g20) || !Copyright_LorriVik_g2726._g2747(lastWord))
                                if (!App.Copyright_LorriVik_g26 || lastWord != "__identifier") // i.e. "catch (Exception __identifier)(" shouldn't be changed
                                    if (lastWord != _g3919._g3983)
                                        _g4267(ref line, openParenthesisIndex + 1, 1);
                }
            }
        }

        // "this(" -> "this * ("
        int meIndex = -1; // me index
        // Every "this" followed directly by '(' gets the insertion unless it is a
        // constructor-chaining form.
        while ((meIndex = Copyright_LorriVik_g3806._g3853(line, "this", meIndex + 1, true)) > -1)
        {
            if (App._g69)
                return;
            if (Copyright_LorriVik_g3806._g3868(line, meIndex + "this".Length) == '(')
            {
                if (App._g20)
                {
                    // Under _g20, a line starting "this(" whose first paren closes at Length-2 is
                    // skipped. In "this(10);" (length 9) the ')' is at 7.
                    if (Copyright_LorriVik_g3806._g3830(line, 0, "this(", true, true, true))
                    {
                        // i.e. "this(" shouldn't be changed in "public foo() : this(10) { }"
                        int firstParenthesisIndex = line.IndexOf('('); // first parenthesis index
                        if (_g382._g390(line, firstParenthesisIndex) == line.Length - 2)
                            continue;
                    }
                }
                else
                {
                    // Elsewhere "this" is skipped when _g3870 reports ':' before it, as in ":
                    // this(10)".
                    if (Copyright_LorriVik_g3806._g3870(line, meIndex - 1) == ':')
                        continue;
                }
                int argumentsIndex = meIndex + "this".Length; // arguments index
                _g4267(ref line, argumentsIndex, 1);
            }
        }
    }


    /// <summary>
    /// The first pass rewrites suffixed char literals. The second pass turns single-quoted literals
    /// next to a string concatenation into double-quoted strings.
    /// </summary>
    public static void ConvertCharLiterals(ref string line)
    {
        // convert apostrophes in char literals to inner single quotes
        int literalIndex = -1;
        // The search runs on a copy with '"' replaced by '\''. The replacement keeps the length,
        // so indices found in the copy are valid in line, and both quote styles followed by 'c'
        // match.
        while ((literalIndex = Copyright_LorriVik_g3806._g3852(line.Replace('"', '\''), "'c", literalIndex + 1, true, false)) > -1)
        {
            if (App._g69)
                return;
            if (!Copyright_LorriVik_g3806._g3859(line, literalIndex + 1))
            {
                int firstApostropheIndex = Copyright_LorriVik_g3806.Copyright_LorriVik_g3846(line, literalIndex); // first apostrophe index
                if (firstApostropheIndex > -1)
                {
                    // literalIndex is the closing quote, so the span runs from the first quote
                    // through the 'c'. For "'"c with first at 0 and literalIndex 2 the length is
                    // 4, the inner text is "'", and it is written as '\''.
                    int charLiteralLength = 2 + literalIndex - firstApostropheIndex; // char literal length
                    string literalCharacter = line.Substring(firstApostropheIndex + 1, charLiteralLength - 3); // literal character
                    if (literalCharacter == "'")
                        literalCharacter = "\\'";
                    line = Copyright_LorriVik_g3806._g3847(line, firstApostropheIndex, charLiteralLength, "'" + literalCharacter + "'");
                }
            }
        }

        // "+'v'" -> "+\"v\"" and "'v'+" -> "\"v\"+"
        int apostropheIndex = -1;
        while ((apostropheIndex = Copyright_LorriVik_g3806._g3852(line, '\'', apostropheIndex + 1)) > -1)
        {
            if (App._g69)
                return;
            int apostropheIndex2; // another apostrophe index
            // A closing apostrophe two characters later marks a plain literal like 'v'; three
            // characters later, with a backslash first, marks an escaped one like '\''.
            if (apostropheIndex + 2 < line.Length && line[apostropheIndex + 2] == '\'' && line[apostropheIndex + 1] != '\\')
                apostropheIndex2 = apostropheIndex + 2;
            else if (apostropheIndex + 3 < line.Length && line[apostropheIndex + 3] == '\'' && line[apostropheIndex + 1] == '\\')
                apostropheIndex2 = apostropheIndex + 3;
            else
                apostropheIndex2 = -1;
            if (apostropheIndex2 > -1)
            {
                // i.e. 'v' or '\''
                if (_g933._g939(_g933._g934(line.Substring(0, apostropheIndex)), "\"+") || _g933._g937(_g933._g934(line.Substring(apostropheIndex2 + 1)), "+\"")) // i.e. "v" + 'v'
                {
                    line = Copyright_LorriVik_g3806._g3847(line, apostropheIndex, 1, "\"");
                    line = Copyright_LorriVik_g3806._g3847(line, apostropheIndex2, 1, "\"");
                }
                // The scan resumes past the closing apostrophe so that quote is not read as a new
                // opener.
                apostropheIndex = apostropheIndex2;
            }
            else
                return;
        }

    }


    // Converts comparisons of strings with relational operators to CompareTo calls.
    public static void ConvertStringComparisons(ref string line)
    {
        // Lines without a double quote or without '<'/'>' cannot hold a string comparison and
        // return unchanged.
        if (line.IndexOf('"') == -1)
            return;
        if (line.IndexOf('>') == -1 && line.IndexOf('<') == -1)
            return;

        for (int i = 0; i < _g4200.Length; i++)
        {
            // An operator written directly before a quote first gets a space, so the search
            // pattern operator + " \"" finds both spellings.
            line = Copyright_LorriVik_g3806._g3848(line, _g4200[i] + "\"", _g4200[i] + " \"", true, false, true);
            int comparisonIndex = -1; // comparison index
            // The test is > 0, so a match at index 0 is never rewritten; replaced text ends in
            // operator + " 0", so it is not found again.
            while ((comparisonIndex = Copyright_LorriVik_g3806._g3852(line, _g4200[i] + " \"", comparisonIndex + 1, false, true)) > 0)
            {
                if (App._g69)
                    return;
                char leftChar = Copyright_LorriVik_g3806._g3870(line, comparisonIndex - 1); // left character
                // A ">" with '=' before it is skipped, as is any operator right after a '"'
                // character.
                if (leftChar != '=' || _g4200[i] != ">")
                {
                    if (leftChar != '"')
                    {
                        if (!(App._g19 && _g4200[i] == "<" && line[comparisonIndex - 1] == '<')) // i.e. i << 1 != 0)
                        {
                            // The span from the start of the left operand to the end of the right
                            // operand is replaced. With an entry "<" under _g7, name < "m" becomes
                            // name.CompareTo("m") < 0.
                            string rightString = _g3148._g3214(line, comparisonIndex + _g4200[i].Length - 1, Copyright_LorriVik_g3146.None); // right string
                            int end = _g933._g942(line, rightString, comparisonIndex) + rightString.Length; // end
                            string leftString = _g3148._g3213(line, comparisonIndex, Copyright_LorriVik_g3146.None).Trim(); // left string
                            int start = _g933._g944(line, leftString, comparisonIndex); // start
                            if (App._g19)
                                line = Copyright_LorriVik_g3806._g3847(line, start, end - start, leftString + "->CompareTo(" + rightString + ") " + _g4200[i] + " 0");
                            else if (App._g20)
                                line = Copyright_LorriVik_g3806._g3847(line, start, end - start, leftString + ".compareTo(" + rightString + ") " + _g4200[i] + " 0");
                            else if (App._g7)
                                line = Copyright_LorriVik_g3806._g3847(line, start, end - start, leftString + ".CompareTo(" + rightString + ") " + _g4200[i] + " 0");
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// endIndex must point at "!=". Replacing it with "==" keeps the length, so the indices stay
    /// valid. For "a != b" with start 0 and end 2 the result is "! (a == b)", with start 3 and end
    /// 5.
    /// </summary>
    public static void NegateEqualityComparison(ref string line, ref int startIndex, ref int endIndex)
    {
        // i.e. convert "a != b" to "! (a == b)"
        line = Copyright_LorriVik_g3806._g3847(line, endIndex, 2, "==");
        string stringAfterOperator = _g3148._g3214(line, endIndex + 1, Copyright_LorriVik_g3146.None).Trim(); // string after operator
        int endOfComparisonIndex = _g933._g942(line, stringAfterOperator, endIndex) + stringAfterOperator.Length; // end index
        // The ")" is inserted first, after the right operand, so startIndex is still correct for
        // the "! (" insertion.
        line = line.Insert(endOfComparisonIndex, ")");
        line = line.Insert(startIndex, "! (");
        startIndex = startIndex + "! (".Length;
        endIndex = endIndex + "! (".Length;
    }

    public static void ConvertIfCondition(ref string line)
    {
        Copyright_LorriVik_g4261(ref line);
        if (_g3148.Copyright_LorriVik_g3221(line.Trim().Substring(_g3919.Copyright_LorriVik_g3986.Length).TrimStart()))
            line = Copyright_LorriVik_g3806._g3848(line, _g3919.Copyright_LorriVik_g3986, "if", false, false, true);
        else
        {
            if (Copyright_LorriVik_g3806._g3830(line, 0, _g3919.Copyright_LorriVik_g3986 + " ", true, false, true))
                line = Copyright_LorriVik_g3806._g3848(line, _g3919.Copyright_LorriVik_g3986 + " ", "if (", false, false, true);
            else if (line.IndexOf('(') > -1 && Copyright_LorriVik_g3806._g3830(line, 0, _g3919.Copyright_LorriVik_g3986 + "(", true, false, true))
                line = Copyright_LorriVik_g3806._g3848(line, _g3919.Copyright_LorriVik_g3986, "if (", false, false, true);
            line = line + ")";
        }
    }

    public static void ConvertElseIfCondition(ref string line)
    {
        Copyright_LorriVik_g4261(ref line);
        // Unlike ConvertIfCondition, nothing changes unless the line starts with _g3919._g3944.
        if (Copyright_LorriVik_g3806._g3830(line, 0, _g3919._g3944, true, false, true))
        {
            if (_g3148.Copyright_LorriVik_g3221(line.Trim().Substring(_g3919._g3944.Length).TrimStart()))
                line = Copyright_LorriVik_g3806._g3848(line, _g3919._g3944, "else if", false, false, true);
            else
            {
                if (Copyright_LorriVik_g3806._g3830(line, 0, _g3919._g3944 + " ", true, false, true))
                    line = Copyright_LorriVik_g3806._g3848(line, _g3919._g3944 + " ", "else if (", false, false, true);
                else if (line.IndexOf('(') > -1 && Copyright_LorriVik_g3806._g3830(line, 0, _g3919._g3944 + "(", true, false, true))
                    line = Copyright_LorriVik_g3806._g3848(line, _g3919._g3944, "else if (", false, false, true);
                line = line + ")";
            }
        }
    }

    public static void ConvertLoopUntil(ref string line)
    {
        string loopCondition = line.Trim().Substring(_g3919.Copyright_LorriVik_g3996.Length).TrimStart(); // loop condition
        if (_g3148.Copyright_LorriVik_g3221(loopCondition))
        {
            line = Copyright_LorriVik_g3806._g3848(line, _g3919.Copyright_LorriVik_g3996 + " ", "} while ( " + _g3919._g4007 + " ", false, false, true);
            // The second replacement handles the keyword written directly before "(" with no
            // space.
            line = Copyright_LorriVik_g3806._g3848(line, _g3919.Copyright_LorriVik_g3996 + "(", "} while ( " + _g3919._g4007 + " (", false, false, true);
            line = line + ")";
        }
        else if (_g3148._g3223(loopCondition))
        {
            // For conditions accepted by _g3148._g3223, the condition is wrapped in its own "(" as
            // well, so two closing parentheses are appended.
            line = Copyright_LorriVik_g3806._g3848(line, _g3919.Copyright_LorriVik_g3996 + " ", "} while ( " + _g3919._g4007 + " (", false, false, true);
            line = line + "))";
        }
        else
        {
            line = Copyright_LorriVik_g3806._g3848(line, _g3919.Copyright_LorriVik_g3996 + " ", "} while ( " + _g3919._g4007 + " ", false, false, true);
            line = line + ")";
        }
    }

    public static void ConvertLoopWhile(ref string line)
    {
        if (_g3148.Copyright_LorriVik_g3221(line.Trim().Substring(_g3919._g3997.Length).TrimStart()))
        {
            line = Copyright_LorriVik_g3806._g3848(line, _g3919._g3997 + " ", "} while ", false, false, true);
            line = Copyright_LorriVik_g3806._g3848(line, _g3919._g3997 + "(", "} while(", false, false, true);
        }
        else
        {
            line = Copyright_LorriVik_g3806._g3848(line, _g3919._g3997 + " ", "} while (", false, false, true);
            line = line + ")";
        }
    }

    public static void ConvertWhileStatement(ref string line, List<string> lines, int lineIndex, System.Text.StringBuilder output)
    {
        bool parenthesisIsAfterWhile = false; // parenthesis is after while
        if (Copyright_LorriVik_g3806._g3830(line, 0, _g3919._g3942, true, false, true))
        {
            parenthesisIsAfterWhile = _g3148.Copyright_LorriVik_g3221(line.Trim().Substring(_g3919._g3942.Length).TrimStart());
            if (parenthesisIsAfterWhile)
                line = Copyright_LorriVik_g3806._g3848(line, _g3919._g3942, "while", false, false, true);
            else
                line = Copyright_LorriVik_g3806._g3848(line, _g3919._g3942 + " ", "while (", false, false, true);
        }
        else if (Copyright_LorriVik_g3806._g3830(line, 0, _g3919._g4045, true, false, true))
        {
            parenthesisIsAfterWhile = _g3148.Copyright_LorriVik_g3221(line.Trim().Substring(_g3919._g4045.Length).TrimStart());
            if (parenthesisIsAfterWhile)
                line = Copyright_LorriVik_g3806._g3848(line, _g3919._g4045, "while", false, false, true);
            else
                line = Copyright_LorriVik_g3806._g3848(line, _g3919._g4045 + " ", "while (", false, false, true);
        }
        else if (Copyright_LorriVik_g3806._g3830(line, 0, _g3919.Copyright_LorriVik_g3941, true, false, true))
        {
            string loopCondition = line.Trim().Substring(_g3919.Copyright_LorriVik_g3941.Length).TrimStart(); // loop condition
            parenthesisIsAfterWhile = _g3148.Copyright_LorriVik_g3221(loopCondition);
            if (parenthesisIsAfterWhile)
            {
                line = Copyright_LorriVik_g3806._g3848(line, _g3919.Copyright_LorriVik_g3941 + " ", "while ( " + _g3919._g4007 + " ", false, false, true);
                line = Copyright_LorriVik_g3806._g3848(line, _g3919.Copyright_LorriVik_g3941 + "(", "while ( " + _g3919._g4007 + " (", false, false, true);
                line = line + ")";
            }
            else if (_g3148._g3223(loopCondition))
            {
                // This branch and the else below match the literal text "Do Until " rather than
                // the _g3919 field.
                line = Copyright_LorriVik_g3806._g3848(line, "Do Until ", "while ( " + _g3919._g4007 + " (", false, false, true);
                line = line + ")";
            }
            else
                line = Copyright_LorriVik_g3806._g3848(line, "Do Until ", "while ( " + _g3919._g4007 + " ", false, false, true);
        }
        if (!parenthesisIsAfterWhile)
            line = line + ")";

        // notify user if a variable declared in the loop relies on once-only initialization
        int nextIndex = _g4485.Copyright_LorriVik_g4506(lines, lineIndex); // next index
        if (nextIndex > -1)
            CheckLoopDeclarations(line, lines, lineIndex, nextIndex, output);
    }

    /// <summary>
    /// Scans body lines strictly between lineIndex and loopEndIndex. Level starts at 1 and rises or
    /// falls on nested block keywords, so only declarations directly in this loop's body are
    /// checked.
    /// </summary>
    public static void CheckLoopDeclarations(string line, List<string> lines, int lineIndex, int loopEndIndex, System.Text.StringBuilder output)
    {
        // notify user if a variable declared in the loop relies on once-only initialization
        int level = 1;
        for (int i = lineIndex + 1; i < loopEndIndex; i++)
        {
            string currentLine = lines[i].Trim(); // line
            // Blank lines and lines matching "//" through _g933._g937 are skipped without changing
            // the level.
            if (currentLine.Length > 0 && !_g933._g937(currentLine, "//"))
            {
                // increment level
                if (Copyright_LorriVik_g3806._g3830(currentLine, 0, _g3919._g3980 + " ", false, false, true))
                    level = level + 1;
                else if (Copyright_LorriVik_g3806._g3830(currentLine, 0, _g3919.Copyright_LorriVik_g3981 + " ", false, false, true))
                    level = level + 1;
                else if (Copyright_LorriVik_g3806._g3830(currentLine, 0, _g3919.Copyright_LorriVik_g4006, false, false, true))
                    level = level - 1;
                else if (Copyright_LorriVik_g3806._g3830(currentLine, 0, _g3919._g4045 + " ", false, false, true))
                    level = level + 1;
                else if (Copyright_LorriVik_g3806._g3830(currentLine, 0, _g3919._g3964, false, false, true))
                    level = level - 1;
                else if (Copyright_LorriVik_g3806._g3830(currentLine, 0, _g3919._g3942 + " ", false, false, true))
                    level = level + 1;
                else if (Copyright_LorriVik_g3806._g3830(currentLine, 0, _g3919.Copyright_LorriVik_g3941 + " ", false, false, true))
                    level = level + 1;
                else if (Copyright_LorriVik_g3806._g3830(currentLine, 0, _g3919._g3995, false, false, true))
                    level = level - 1;
                else if (level == 1 && IsUninitializedDeclaration(currentLine, lines, i))
                {
                    // replace the observed variable
                    string replacementDeclaration = _g4793._g4829(currentLine, true, null, false).Trim(); // replacement declaration
                    _g2834._g2858(output, _g448.NoEquivalentToVBImplicitOnceOnlyVariableInitializationWithinLoops);
                    output.Append("\r\n" + Copyright_LorriVik_g3806._g3824(line) + replacementDeclaration);
                    lines[i] = Copyright_LorriVik_g281._g290(lines[i]);
                }
            }
        }
    }

    /// <summary>
    /// A candidate has no '=', no '(', starts with _g3919._g3939 plus a space, and contains no "As
    /// new". An empty name from _g4385 gives false.
    /// </summary>
    private static bool IsUninitializedDeclaration(string line, List<string> lines, int lineIndex)
    {
        if (line.IndexOf('=') == -1 && line.IndexOf('(') == -1 && Copyright_LorriVik_g3806._g3830(line, 0, _g3919._g3939 + " ", false, false, true) && Copyright_LorriVik_g3806._g3853(line, "As new", 0, true) == -1)
        {
            string observedVariableName = Copyright_LorriVik_g4376._g4385(line); // observed variable name
            if (observedVariableName.Length > 0)
            {
                int nextLineIndex = _g3148._g3203(lines, lineIndex + 1, true); // next line index
                if (nextLineIndex > -1)
                {
                    string nextLine = lines[nextLineIndex].TrimStart(); // next line
                    if (_g933._g937(nextLine, observedVariableName + " =") || _g933._g937(nextLine, observedVariableName + "="))
                        return false;
                    if (Copyright_LorriVik_g3806._g3830(nextLine, 0, _g3919._g3980 + " " + observedVariableName, false, false, true))
                        return false;
                    if (Copyright_LorriVik_g3806._g3830(nextLine, 0, _g3919.Copyright_LorriVik_g3981 + " " + observedVariableName, false, false, true))
                        return false;
                    return true;
                }
                return true;
            }
        }
        return false;
    }

}
