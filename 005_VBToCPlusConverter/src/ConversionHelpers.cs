/*
 * Rewrites VB-style source text on its way to C# or C++ output. The helpers turn array dimension
 * groups into bracket form, prefix With-block member references with the With name, add or remove
 * empty argument parentheses, build temporary-variable declarations, and strip Iterator and Async
 * modifiers. One helper expands a one-line auto property into a backing field and an explicit
 * Get/Set block inserted into the line list. Most helpers edit a string passed by ref and return
 * early, leaving it untouched, when a matching bracket cannot be found. The longer loops check
 * App.StopRequested so that a stop request can end them partway. StripOutMethodNameAndArgList
 * chains several of the others: it calls FixBracesWhenEnumObjectInitializer, then
 * RemoveEmptyInitializer, then ConvertParensToBrackets.
 */
using System;
using System.Collections.Generic;

internal static partial class ConversionHelpers
{
    /// <summary>
    /// Walks consecutive bracket groups in type, starting at startIndex and ending at the group
    /// whose closer is at endIndex. It rebuilds them as "[a, b][c]", passing each non-numeric
    /// length through AddCastIfNeeded with int as the target. A missing closer, an empty group or a
    /// gap between groups returns with type and endIndex unchanged.
    /// </summary>
    public static void GetArrayDimensions(ref string type, int dimensionCount, int startIndex, ref int endIndex)
    {
        // Set only when AddCastIfNeeded reports a change; if no portion changed, type is left
        // exactly as written even though dimensions was rebuilt.
        bool convertedMultidimensionalArray = false;
        string dimensions = "";
        int parenIndex = startIndex;
        while (true)
        {
            dimensions += "[";
            int closeParenIndex = Character_Conversions.FindMatchingParen(type, parenIndex);
            if (closeParenIndex == -1)
                return;
            string dimension = type.Substring(parenIndex + 1, closeParenIndex - parenIndex - 1).Trim();
            if (dimension.Length == 0)
                return;
            string dimensionLengths = "";
            // Lengths are rejoined with ", ", so "[a,b]" would become "[a, b]", but only when the
            // rewrite below is applied.
            foreach (string dimensionPortion in StringHelpers.Split(dimension, ',', false))
            {
                string portion = dimensionPortion.Trim();
                if (dimensionLengths.Length > 0)
                    dimensionLengths += ", ";

                // Numeric literals are already valid lengths and are copied without a cast.
                if (TypeHelpers.IsNumeric(portion))
                    dimensionLengths += portion;
                else
                {
                    if (CastHelpers.AddCastIfNeeded(ref portion, "int", VariableType.Int, false, false, false))
                        convertedMultidimensionalArray = true;

                    dimensionLengths += portion;
                }
            }
            dimensions += dimensionLengths;
            dimensions += "]";

            // Reaching endIndex ends the walk normally; any other character after a closer than
            // '[' means the span is not a plain bracket chain, so the method gives up.
            if (closeParenIndex == endIndex)
                break;
            else if (StringHelpers.CharAt(type, closeParenIndex + 1) != '[')
                return;
            else
                parenIndex = type.IndexOf('[', closeParenIndex + 1);
        }

        if (convertedMultidimensionalArray)
        {
            // The replaced span is inclusive of both ends; for startIndex 3 and endIndex 8 it
            // covers 6 characters. Casts change the length, so endIndex is recomputed for the
            // caller from the new text.
            type = StringHelpers.ReplaceRange(type, startIndex, 1 + endIndex - startIndex, dimensions);
            int unused;
            endIndex = Character_Conversions.FindEndOfArrayDimensions(type, startIndex, dimensionCount, out unused);
        }
    }

    /// <summary>
    /// Inserts withName before each member access that starts with a bare dot. With withName "obj",
    /// ".Name = .Value + 1" becomes "obj.Name = obj.Value + 1". A second pass also qualifies
    /// standalone string indexers such as ["key"].
    /// </summary>
    public static void QualifyWithBlockMembers(ref string expression, string withName)
    {
        bool addedLeadingSpace = false;
        // The search loop only accepts dots at index above 0, and the switch reads the character
        // before the dot. The temporary space gives a leading dot such a character and is removed
        // at the end.
        if (TextHelpers.StartsWith(expression, '.'))
        {
            expression = " " + expression;
            addedLeadingSpace = true;
        }

        int index = -1;
        while ((index = StringHelpers.Find(expression, '.', index + 1)) > 0)
        {
            if (App.StopRequested)
                return;

            // A dot followed by a digit is a decimal literal such as ".5" and is not qualified.
            if (index + 1 >= expression.Length || !char.IsDigit(expression[index + 1]))
            {
                bool insideInitializer = false;
                // Dots inside a brace initializer that follows the From keyword belong to the
                // collection's items, so the scan jumps to the closing brace and skips them all.
                if (Character_Conversions.BetweenSpecificCharTypes(expression, index, BracketType.Curly))
                {
                    int openBraceIndex = Character_Conversions.FindEnclosingOpener(expression, index, BracketType.Curly);
                    if (openBraceIndex > -1 && StringHelpers.PrecededBySpecificWord(expression, openBraceIndex - 1, Keywords.From, true, false, true))
                    {
                        int closeBraceIndex = Character_Conversions.FindMatchingParen(expression, openBraceIndex);
                        if (closeBraceIndex > -1)
                        {
                            insideInitializer = true;
                            index = closeBraceIndex;
                        }
                    }
                }
                if (!insideInitializer)
                {
                    // Only a dot after a space, operator or opening bracket starts a With
                    // reference; a dot after a letter, digit, ')' or ']' is member access on
                    // something else and stays.
                    switch (expression[index - 1])
                    {
                        case ' ':
                        case '!':
                        case '&':
                        case '(':
                        case '*':
                        case '+':
                        case ',':
                        case '-':
                        case '/':
                        case '<':
                        case '=':
                        case '>':
                        case '[':
                        case '^':
                        case '{':
                        case '|':
                        case '~':
                            {
                                expression = expression.Insert(index, withName);
                                // Moves past the inserted name so the next search starts after
                                // this same dot instead of finding it again.
                                index = index + withName.Length;
                                break;
                            }
                    }
                }
            }
        }

        // The indexer pass runs only when the text has both a '[' and a quote, since both are
        // needed for a ["key"] form.
        if (expression.IndexOf('[') > -1 && expression.IndexOf('"') > -1)
        {
            int stringMarkerIndex = -1;
            while ((stringMarkerIndex = StringHelpers.Find(expression, "[\"", stringMarkerIndex + 1, false, true)) > -1)
            {
                if (App.StopRequested)
                    return;
                char previousChar = StringHelpers.SafeCharAt(expression, stringMarkerIndex - 1);
                // A '["' not preceded by an identifier character opens a bare indexer, so "
                // [\"k\"]" becomes " obj[\"k\"]"; after a name it indexes that name and is left
                // alone.
                if (!Tokenization.IsLetterChar(previousChar) && !char.IsDigit(previousChar) && previousChar != '_')
                {
                    expression = expression.Insert(stringMarkerIndex, withName);
                    stringMarkerIndex = stringMarkerIndex + withName.Length;
                }
            }
        }

        // Drops the space added above; the inserted withName starts at index 1 and so survives the
        // cut.
        if (addedLeadingSpace)
            expression = expression.Substring(1);
    }

    /// <summary>
    /// Turns the parenthesis pair at openParenIndex, and each pair directly following it, into
    /// brackets: "a(1)(2)" becomes "a[1][2]". Each replacement swaps one character for one, so
    /// stored indexes stay valid.
    /// </summary>
    public static void ConvertParensToBrackets(ref string expression, int openParenIndex)
    {
        if (openParenIndex == -1)
            return;

        int closingParenIndex = Character_Conversions.FindMatchingParen(expression, openParenIndex);
        if (closingParenIndex == -1)
            return;

        expression = StringHelpers.ReplaceRange(expression, openParenIndex, 1, "[");
        expression = StringHelpers.ReplaceRange(expression, closingParenIndex, 1, "]");

        while (true)
        {
            if (App.StopRequested)
                return;

            // The chain ends at the end of the text or at any character other than '(' right after
            // the last closer.
            if (expression.Length <= closingParenIndex + 1 || StringHelpers.CharAt(expression, closingParenIndex + 1) != '(')
                return;

            // This finds the '(' at closingParenIndex + 1, the one just checked.
            int nextOpenParenIndex = expression.IndexOf('(', closingParenIndex + 1);
            closingParenIndex = Character_Conversions.FindMatchingParen(expression, nextOpenParenIndex);
            expression = StringHelpers.ReplaceRange(expression, nextOpenParenIndex, 1, "[");
            expression = StringHelpers.ReplaceRange(expression, closingParenIndex, 1, "]");
        }
    }

    /// <summary>
    /// Same conversion, but it stops after dimensionCount groups: "a(1)(2)(3)" with a count of 2
    /// gives "a[1][2](3)". A count of 1 or less converts only the first pair.
    /// </summary>
    public static void ConvertParensToBrackets(ref string expression, int openParenIndex, int dimensionCount)
    {
        if (openParenIndex == -1)
            return;

        int closingParenIndex = Character_Conversions.FindMatchingParen(expression, openParenIndex);
        expression = StringHelpers.ReplaceRange(expression, openParenIndex, 1, "[");
        expression = StringHelpers.ReplaceRange(expression, closingParenIndex, 1, "]");

        int convertedCount = 1;
        if (dimensionCount > 1)
        {
            do
            {
                if (App.StopRequested)
                    return;

                if (expression.Length <= closingParenIndex + 1 || StringHelpers.CharAt(expression, closingParenIndex + 1) != '(')
                    return;

                int nextOpenParenIndex = expression.IndexOf('(', closingParenIndex + 1);
                closingParenIndex = Character_Conversions.FindMatchingParen(expression, nextOpenParenIndex);
                expression = StringHelpers.ReplaceRange(expression, nextOpenParenIndex, 1, "[");
                expression = StringHelpers.ReplaceRange(expression, closingParenIndex, 1, "]");
                convertedCount++;
            } while (convertedCount != dimensionCount);
        }
    }

    /// <summary>
    /// Decides where "()" belongs after name, which starts at index, and reports the choice through
    /// found. The text is changed only when the point is the end of the expression, where "()" is
    /// appended, or when insertMidExpression allows an insert inside it. For "x = Foo" with name
    /// "Foo" at 4, endIndex 7 equals the length and the result is "x = Foo()".
    /// </summary>
    public static void InsertMissingParens(ref string expression, out bool found, string name, int index, bool checkArguments, bool insertMidExpression, bool skipArgumentCheck)
    {
        found = false;
        int insertIndex = -1;
        int endIndex = index + name.Length;
        if (endIndex == expression.Length)
        {
            found = true;
            insertIndex = expression.Length;
        }
        else
        {
            char nextChar = StringHelpers.CharAt(expression, endIndex);
            char parenOrQMark = '\0';
            int endParen = -1;
            // Generic angle arguments follow the name. If they are unmatched, "()" goes right
            // after the name only in mid-expression mode; otherwise the method gives up. If they
            // close at the end of the text, "()" is appended; otherwise the character after '>'
            // decides.
            if (nextChar == '<')
            {
                int bracketIndex = expression.IndexOf('<', endIndex);
                int endBracketIndex = Character_Conversions.FindMatchingAngleBracket(expression, bracketIndex);
                if (endBracketIndex == -1)
                {
                    if (insertMidExpression)
                    {
                        found = true;
                        insertIndex = endIndex;
                    }
                    else
                        return;
                }
                else if (endBracketIndex == expression.Length - 1)
                {
                    found = true;
                    insertIndex = expression.Length;
                }
                else
                {
                    parenOrQMark = StringHelpers.CharAt(expression, endBracketIndex + 1);
                    // The character at endBracketIndex + 1 is the one searched for, so endParen is
                    // that same position.
                    endParen = expression.IndexOf(parenOrQMark, endBracketIndex + 1);
                }
            }
            else if (nextChar == '(')
            {
                // A VB "(Of T)" type-argument group is handled like angle brackets: the character
                // after its closer decides.
                if (StringHelpers.MatchesAt(expression, endIndex, "(Of ", true, false, true))
                {
                    int openParenIndex = expression.IndexOf('(', endIndex);
                    int closeParenIndex = Character_Conversions.FindMatchingParen(expression, openParenIndex);
                    if (closeParenIndex == -1)
                        return;

                    if (closeParenIndex == expression.Length - 1)
                    {
                        found = true;
                        insertIndex = expression.Length;
                    }
                    else
                    {
                        parenOrQMark = StringHelpers.CharAt(expression, closeParenIndex + 1);
                        endParen = expression.IndexOf(parenOrQMark, closeParenIndex + 1);
                    }
                }
                else
                {
                    // A plain '(' directly after the name: endParen is endIndex itself.
                    parenOrQMark = nextChar;
                    endParen = expression.IndexOf(nextChar, endIndex);
                }
            }
            else
            {
                found = true;
                insertIndex = endIndex;
            }

            // Existing parentheses normally mean no insertion. The exception, when argument
            // checking applies, is one non-empty argument whose token is a class type or String.
            // That is treated as a constructor argument, and "()" goes before it, so "Foo(s)" can
            // become "Foo()(s)".
            if (parenOrQMark == '(')
            {
                if (checkArguments && !skipArgumentCheck && endParen + 1 < expression.Length && StringHelpers.CharAt(expression, endParen + 1) != ')')
                {
                    string argList = Character_Conversions.InsideParens(expression, endParen);
                    if (argList.Length > 0)
                    {
                        // A single argument of a class type or string is taken as a constructor argument.
                        string[] args = StringHelpers.Split(argList, ',', false);
                        if (args.Length == 1)
                        {
                            VariableType token = TypeHelpers.MatchToken(args[0].Trim());
                            if (TypeHelpers.IsClassType(token) || token == VariableType.String)
                            {
                                found = true;
                                insertIndex = endParen;
                            }
                        }
                    }
                    else
                        return;
                }
            }
            else if (found == false)
            {
                found = true;
                insertIndex = endParen;
            }
        }

        if (found)
        {
            // Appending at the end happens whether or not insertMidExpression is set.
            if (insertIndex == expression.Length)
            {
                expression = expression + "()";
                return;
            }
            if (insertMidExpression)
                expression = expression.Insert(insertIndex, "()");
        }
    }

    /// <summary>
    /// Deletes an empty "()" that sits directly after delim at index: "a.b().c" with delim "b" at 2
    /// checks position 3 and becomes "a.b.c". The removed length is 1 + close - parenIndex, which
    /// is 2 here.
    /// </summary>
    public static void RemoveEmptyParens(ref string expression, string delim, int index)
    {
        int parenIndex = index + delim.Length;
        if (parenIndex < expression.Length && StringHelpers.CharAt(expression, parenIndex) == '(')
        {
            int openParenIndex = expression.IndexOf('(', parenIndex);
            if (StringHelpers.CharAt(expression, openParenIndex + 1) == ')')
            {
                int closeParenIndex = expression.IndexOf(')', openParenIndex + 1);
                expression = expression.Remove(parenIndex, 1 + closeParenIndex - parenIndex);
            }
        }
    }
    /// <summary>
    /// Same removal, and it also reports the spot where the parentheses were through lastIndex so
    /// the caller can resume scanning there; lastIndex is untouched when nothing is removed.
    /// </summary>
    public static void RemoveEmptyParens(ref string expression, string delim, int index, ref int lastIndex)
    {
        int parenIndex = index + delim.Length;
        if (parenIndex < expression.Length && StringHelpers.CharAt(expression, parenIndex) == '(')
        {
            int openParenIndex = expression.IndexOf('(', parenIndex);
            if (StringHelpers.CharAt(expression, openParenIndex + 1) == ')')
            {
                int closeParenIndex = expression.IndexOf(')', openParenIndex + 1);
                expression = expression.Remove(parenIndex, 1 + closeParenIndex - parenIndex);
                lastIndex = parenIndex;
            }
        }
    }

    /// <summary>
    /// Builds a declaration line in the Keywords syntax for the variable named by
    /// Formatting.TempVariableName. For C#, it uses the element type when asked, leaves out the
    /// type when a suffix, const or static is involved, and otherwise writes the full type. C++
    /// gets the full type. For any other target, declaration stays "" while tempName is still set.
    /// </summary>
    public static void DeclareTemporary(string inputLine, string type, string typeSuffix, string nameSuffix, string initialValue, bool useElementType, DeclarationModifiers modifiers, out string declaration, out string tempName)
    {
        declaration = "";
        tempName = "";

        // The default-value marker becomes "new " plus the full type and "()" for object types, or
        // "0" for numeric types. For any other type the marker itself is passed on to
        // ConvertInitialValue.
        if (initialValue == Declarations.DefaultValueMarker)
        {
            if (TypeChecks.IsObjectType(type))
                initialValue = "new " + type + typeSuffix + nameSuffix + "()";
            else if (TypeChecks.IsNumericType(type))
                initialValue = "0";
        }

        tempName = Formatting.TempVariableName;
        initialValue = ExpressionConversion.ConvertInitialValue(initialValue);

        if (App.TargetCSharp)
        {
            if (useElementType)
            {
                declaration = Keywords.Dim + " " + tempName + nameSuffix + " " + Keywords.As + " " + TypeHelpers.GetElementType(type, 0) + typeSuffix + " = " + initialValue;
                return;
            }
            // With suffixes or const/static modifiers, the type is left out and only the
            // initializer's value is given.
            if (typeSuffix.Length > 0 || nameSuffix.Length > 0 || modifiers.IsConst || modifiers.IsStatic)
            {
                declaration = Keywords.Dim + " " + tempName + " = " + initialValue;
                return;
            }
            declaration = Keywords.Dim + " " + tempName + nameSuffix + " " + Keywords.As + " " + type + typeSuffix + " = " + initialValue;
            return;
        }

        if (App.TargetCpp)
            declaration = Keywords.Dim + " " + tempName + nameSuffix + " " + Keywords.As + " " + type + typeSuffix + " = " + initialValue;
    }

    /// <summary>
    /// Variant without an initializer: the type and suffixes only, with no " = " part.
    /// </summary>
    public static void DeclareTemporary(string inputLine, string type, string typeSuffix, string nameSuffix, out string declaration, out string tempName)
    {
        tempName = Formatting.TempVariableName;
        declaration = Keywords.Dim + " " + tempName + nameSuffix + " " + Keywords.As + " " + type + typeSuffix;
    }

    /// <summary>
    /// Appends a closing brace on a new line at inputLine's indentation; when inputLine is itself
    /// just "}", the new brace goes one Formatting.Indent deeper.
    /// </summary>
    public static void AppendClosingBrace(string inputLine, System.Text.StringBuilder modifiedBody)
    {
        if (inputLine.Trim() == "}")
        {
            modifiedBody.Append("\r\n" + StringHelpers.GetIndentation(inputLine) + Formatting.Indent + "}");
            return;
        }
        modifiedBody.Append("\r\n" + StringHelpers.GetIndentation(inputLine) + "}");
    }

    /// <summary>
    /// Appends "break;" at the line's indentation unless the line is empty or begins with break,
    /// return, continue, throw or goto, each of which already leaves the block.
    /// </summary>
    public static void AddBreakIfNeeded(System.Text.StringBuilder modifiedBody, string modifiedInputLine)
    {
        if (modifiedInputLine.Length > 0
            && !StringHelpers.MatchesAt(modifiedInputLine, 0, "break", true, false, true)
            && !StringHelpers.MatchesAt(modifiedInputLine, 0, "return", true, false, true)
            && !StringHelpers.MatchesAt(modifiedInputLine, 0, "continue", true, false, true)
            && !StringHelpers.MatchesAt(modifiedInputLine, 0, "throw", true, false, true)
            && !StringHelpers.MatchesAt(modifiedInputLine, 0, "goto", true, false, true))
        {
            modifiedBody.Append("\r\n" + StringHelpers.GetIndentation(modifiedInputLine) + "break;");
        }
    }

    /// <summary>
    /// Expands a one-line auto property into a private backing field "_" + name plus an explicit
    /// property block. The lines are inserted into inputLines after index, and the original line at
    /// index is left in place. On return, index points at the inserted EndProperty line.
    /// </summary>
    public static void ExpandAutoProperty(string inputLine, List<string> inputLines, ref int index)
    {
        string implementsClause;
        // An Implements clause is cut off so that type parsing stops before it, then reattached to
        // the property line.
        int implementsIndex = StringHelpers.IndexOfWord(inputLine, Keywords.Implements, 0, true);
        if (implementsIndex > -1)
        {
            implementsClause = inputLine.Substring(implementsIndex);
            inputLine = inputLine.Substring(0, implementsIndex).TrimEnd(Array.Empty<char>());
        }
        else
        {
            implementsClause = "";
        }

        string initialValue = "";
        // An '=' outside braces starts an initializer, which moves to the backing field; an '='
        // inside braces is part of a brace initializer and is not a split point.
        int find = inputLine.IndexOf('=');
        if (find > -1 && !Character_Conversions.BetweenSpecificCharTypes(inputLine, find, BracketType.Curly))
        {
            initialValue = " " + inputLine.Substring(find);
            inputLine = inputLine.Substring(0, find).TrimEnd(Array.Empty<char>());
        }
        else
        {
            // For the "As New T(...)" form, the initializer becomes " = " plus the text after "As
            // ", and the property type becomes T's first word plus any "(Of ...)" group.
            int newPos = StringHelpers.Find(inputLine, " As new ", 0, false, true);
            if (newPos > -1)
            {
                initialValue = " = " + inputLine.Substring(newPos + (" " + Keywords.As + " ").Length);
                string classType = inputLine.Substring(newPos + (Keywords.As + " new ").Length).Trim();

                string firstType = Tokenization.FirstWord(classType, 0);
                int classEndIndex = TextHelpers.IndexOf(classType, firstType) + firstType.Length;
                string newClass = "";
                if (classEndIndex < inputLine.Length && StringHelpers.MatchesAt(classType, classEndIndex, "(Of ", true, true, true))
                {
                    int openParenIndex = classType.IndexOf('(', classEndIndex);
                    int closeParenIndex = Character_Conversions.FindMatchingParen(classType, openParenIndex);
                    if (closeParenIndex > -1)
                    {
                        newClass = classType.Substring(openParenIndex, 1 + closeParenIndex - openParenIndex);

                        // If the initializer ends with the type-argument group, "()" is added so
                        // that it reads as a constructor call, for example "List(Of Integer)()".
                        if (TextHelpers.EndsWith(initialValue, newClass))
                            initialValue = initialValue + "()";
                    }
                }
                inputLine = inputLine.Substring(0, newPos) + " " + Keywords.As + " " + firstType + newClass;
            }
        }

        // A property without WriteOnly gets a getter, and one without ReadOnly gets a setter; a
        // plain property gets both.
        bool hasGetter = StringHelpers.IndexOfWord(inputLine, Keywords.WriteOnly, 0, true) == -1;
        bool hasSetter = StringHelpers.IndexOfWord(inputLine, Keywords.ReadOnly, 0, true) == -1;

        int start = StringHelpers.IndexOfWord(inputLine, Keywords.Property, 0, true);
        string propName = Tokenization.WordAt(inputLine, start + Keywords.Property.Length);

        string backingStoreVariable = "_" + propName;
        int typeIndex = StringHelpers.IndexOfWord(inputLine, Keywords.As, start, true);
        string type = inputLine.Substring(typeIndex + Keywords.As.Length).Trim();
        bool isShared = StringHelpers.IndexOfWord(inputLine, Keywords.Shared, 0, true) > -1;
        // Every inserted line uses StringHelpers.CurrentIndent rather than the indentation of the
        // original line.
        string line = StringHelpers.CurrentIndent;

        if (implementsClause.Length > 0)
            inputLine = inputLine + " " + implementsClause;

        // Each insert first increments index, so the field, header, accessors and end line appear
        // in order right after the original line.
        index = index + 1;
        inputLines.Insert(index, line + Keywords.Private + " " + (isShared ? Keywords.Shared + " " : "") + backingStoreVariable + " " + Keywords.As + " " + type + initialValue);
        index = index + 1;
        inputLines.Insert(index, line + inputLine.TrimStart(Array.Empty<char>()));

        if (hasGetter)
        {
            index = index + 1;
            inputLines.Insert(index, line + Formatting.Indent + Keywords.Get);
            index = index + 1;
            inputLines.Insert(index, line + Formatting.Indent + Formatting.Indent + "return " + backingStoreVariable);
            index = index + 1;
            inputLines.Insert(index, line + Formatting.Indent + Keywords.EndGet);
        }

        if (hasSetter)
        {
            index = index + 1;
            inputLines.Insert(index, line + Formatting.Indent + Keywords.Set + "(ByVal Value As " + type + ")");
            index = index + 1;
            inputLines.Insert(index, line + Formatting.Indent + Formatting.Indent + backingStoreVariable + " = Value");
            index = index + 1;
            inputLines.Insert(index, line + Formatting.Indent + Keywords.EndSet);
        }

        index = index + 1;
        inputLines.Insert(index, line + Keywords.EndProperty);
    }

    /// <summary>
    /// Removes an empty brace pair, "{}" or one containing only spaces, found from startIndex,
    /// along with a space just before it. "New Foo() {}" becomes "New Foo()". It is kept when it is
    /// a value after '=', ',', '(' or '[', when it sits inside parentheses opened before it, or,
    /// for C++, when it follows '&gt;'.
    /// </summary>
    public static void RemoveEmptyInitializer(ref string expression, int startIndex)
    {
        int index = StringHelpers.Find(expression, '{', startIndex);
        if (index == -1)
            return;
        int parenIndex = expression.IndexOf('(', startIndex);
        if (parenIndex > -1 && parenIndex < index)
        {
            int closingParenIndex = Character_Conversions.FindMatchingParen(expression, parenIndex);
            if (closingParenIndex > -1 && closingParenIndex > index)
                return;
        }

        char previousChar = StringHelpers.SafeCharAt(expression, index - 1);
        if (previousChar == '=' || previousChar == ',' || previousChar == '(' || previousChar == '[')
            return;

        int endBraceIndex = Character_Conversions.FindMatchingParen(expression, index);
        if (endBraceIndex == -1)
            return;

        string insideBraces = expression.Substring(index, 1 + endBraceIndex - index);

        if (StringHelpers.HasCharsOutsideSet(insideBraces, "{} "))
            return;

        if (App.TargetCpp && previousChar == '>')
            return;

        // Braces glued to a closer get special handling. If the argument list before the braces is
        // empty or only commas and comes after another empty group, nothing is removed. C++ keeps
        // such braces, while C# fills the list with zeros first.
        if (previousChar == ')' || previousChar == ']')
        {
            int bracketIndex;
            int lastParen;

            if (previousChar == ')')
            {
                bracketIndex = expression.LastIndexOf(')', index);
                lastParen = Character_Conversions.FindMatchingReverseParen(expression, bracketIndex);
            }
            else
            {
                bracketIndex = expression.LastIndexOf(']', index);
                lastParen = Character_Conversions.FindMatchingReverseParen(expression, bracketIndex);
            }

            if (lastParen > -1)
            {
                string argumentList = TextHelpers.Trim(Character_Conversions.Between(expression, lastParen, bracketIndex));
                if (argumentList.Length == 0 || !StringHelpers.HasCharsOutsideSet(argumentList, ","))
                {
                    char beforeOpening = StringHelpers.SafeCharAt(expression, lastParen - 1);
                    if (beforeOpening == ']')
                    {
                        int openBracketIndex = Character_Conversions.FindMatchingReverseBracket(expression, lastParen - 1);
                        int closingBracketIndex = Character_Conversions.FindMatchingParen(expression, openBracketIndex);
                        if (Character_Conversions.InsideParens(expression, openBracketIndex, closingBracketIndex).Length == 0)
                            return;
                    }
                    else if (beforeOpening == ')')
                    {
                        int openParenIndex = Character_Conversions.FindMatchingReverseBracket(expression, lastParen - 1);
                        int closingParenIndex = Character_Conversions.FindMatchingParen(expression, openParenIndex);
                        if (Character_Conversions.InsideParens(expression, openParenIndex, closingParenIndex).Length == 0)
                            return;
                    }
                    else
                    {
                        if (App.TargetCpp)
                            return;

                        // One more dimension than commas: "(,)" holds 2 dimensions and becomes
                        // "(0, 0)", so "New Integer(,){}" ends as "New Integer(0, 0)".
                        int dimensionCount = 1 + StringHelpers.CountOf(argumentList, ',');

                        string defaultArgument;
                        if (dimensionCount > 1)
                        {
                            defaultArgument = StringHelpers.Repeat(dimensionCount - 1, "0, ");
                            defaultArgument = defaultArgument + "0";
                        }
                        else
                            defaultArgument = "0";

                        expression = StringHelpers.ReplaceRange(expression, lastParen + 1, bracketIndex - lastParen - 1, defaultArgument);

                        // The zero fill changed the length, so the brace is searched for again
                        // from lastParen.
                        index = StringHelpers.Find(expression, '{', lastParen);
                    }
                }
            }
        }

        expression = expression.Remove(index, insideBraces.Length);

        if (expression[index - 1] == ' ')
            expression = expression.Remove(index - 1, 1);
    }

    /// <summary>
    /// Cuts the trailing chain of parenthesis groups out of expression into args and turns it into
    /// brackets, converting each dimension expression. "New Integer(n)(2)" leaves "New Integer" and
    /// args "[n][2]", with "(int)" put before n's converted text when RequiresIntCast says so.
    /// </summary>
    public static void StripOutMethodNameAndArgList(ref string expression, out string args, string identifier)
    {
        args = "";
        if (expression.IndexOf('(') == -1)
            return;

        FixBracesWhenEnumObjectInitializer(ref expression);

        RemoveEmptyInitializer(ref expression, 0);

        string make_braces;
        bool buildingBraces;

        // When the expression ends in a brace initializer, its contents are cut out so that its
        // parentheses cannot be mistaken for the argument chain, leaving "{}" to be refilled at
        // the end.
        if (TextHelpers.EndsWith(expression, '}'))
        {
            buildingBraces = true;
            int endParenIndex = expression.Length - 1;
            int openParenIndex = Character_Conversions.FindMatchingReverseParen(expression, endParenIndex);
            int length = endParenIndex - (openParenIndex + 1);
            make_braces = expression.Substring(openParenIndex + 1, length);
            expression = expression.Remove(openParenIndex + 1, length);
        }
        else
        {
            buildingBraces = false;
            make_braces = "";
        }

        int startIndex = 0;
        // A closer that comes before identifier belongs to something earlier, so no args are
        // taken.
        if (identifier.Length > 0)
        {
            startIndex = StringHelpers.Find(expression, identifier, 0, false, false);
        }
        int closeParenIndex = expression.LastIndexOf(')');
        if (closeParenIndex == -1 || closeParenIndex < startIndex)
        {
            args = "";
        }
        else
        {
            int argStartIndex = -1;
            int last_argIndex = closeParenIndex;
            bool buildingArgs = true;
            // Walks backward over adjacent groups such as "(a)(b)(c)" until the character before
            // an opening paren is not ')'.
            while (buildingArgs)
            {
                if (App.StopRequested)
                    return;
                argStartIndex = Character_Conversions.FindMatchingReverseParen(expression, last_argIndex);
                if (expression[argStartIndex - 1] == ')')
                    last_argIndex = argStartIndex - 1;
                else
                    buildingArgs = false;
            }
            args = expression.Substring(argStartIndex, 1 + closeParenIndex - argStartIndex);
            expression = expression.Remove(argStartIndex, args.Length);
            ConvertParensToBrackets(ref args, 0);

            // Args made only of brackets, spaces and commas, such as "[]" or "[,]", have nothing
            // to convert and are kept as is.
            if (StringHelpers.HasCharsOutsideSet(args, "[] ,"))
            {
                List<string> brackets = Character_Conversions.GetCharacterMatchSplit(args, BracketType.Square);
                args = "";
                for (int i = 0; i < brackets.Count; i++)
                {
                    args = args + "[";
                    string bracket = brackets[i].Trim();
                    string dimension = bracket.Substring(1, bracket.Length - 2).Trim();
                    if (dimension.Length > 0)
                    {
                        string[] dimensions = StringHelpers.Split(dimension, ',', false);
                        if (dimensions.Length == 1)
                        {
                            string num = ExpressionConverter.ConvertExpression(dimension);
                            if (Numerics.RequiresIntCast(num))
                                num = "(int)" + num;
                            args = args + num;
                        }
                        else
                        {
                            // Empty dimensions keep their commas: "[,b]" is rebuilt as "[, b]",
                            // because the comma is added for j 1 and the space only before a
                            // non-empty entry.
                            for (int j = 0; j < dimensions.Length; j++)
                            {
                                if (j > 0)
                                    args = args + ",";
                                string s = dimensions[j].Trim();
                                if (s.Length > 0)
                                {
                                    if (j > 0)
                                        args = args + " ";
                                    string num = ExpressionConverter.ConvertExpression(s);
                                    if (Numerics.RequiresIntCast(num))
                                        num = "(int)" + num;
                                    args = args + num;
                                }
                            }
                        }
                    }
                    args = args + "]";
                }
            }
        }

        if (buildingBraces)
            expression = expression.Replace("{}", "{" + make_braces + "}");
    }

    /// <summary>
    /// Removes a leading Iterator modifier plus the character after it, 9 characters in all, and
    /// returns true only when that removal happened.
    /// </summary>
    public static bool RemoveIteratorModifier(ref string statement)
    {
        int index = StringHelpers.IndexOfWord(statement, "Iterator", 0, false);
        if (index > -1)
        {
            // Only a standalone word counts: text such as "Iterator(" or any character other than
            // a space after it means this is not the modifier.
            if (index + "Iterator".Length < statement.Length && statement[index + "Iterator".Length] != ' ')
                return false;

            int openParenIndex = statement.IndexOf('(');
            if (openParenIndex > -1)
            {
                // An occurrence inside the parameter list, or one followed by '(', is a name or a
                // call rather than a modifier.
                if (index > openParenIndex)
                    return false;
                if (StringHelpers.CharAt(statement, index + "Iterator".Length) == '(')
                    return false;
            }

            // After As, the word names a type and is kept.
            if (index > 0 && StringHelpers.PrecededBySpecificWord(statement, index - 1, Keywords.As, true, false, true))
                return false;

            statement = statement.Remove(index, "Iterator".Length + " ".Length);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Removes "Async " under the same rules as RemoveIteratorModifier, except that the next
    /// character is not checked for a space, and logs a warning each time it removes it.
    /// </summary>
    public static void RemoveAsyncModifier(ref string statement)
    {
        int index = StringHelpers.IndexOfWord(statement, "Async", 0, false);
        if (index > -1)
        {
            int openParenIndex = statement.IndexOf('(');
            if (openParenIndex > -1)
            {
                if (index > openParenIndex)
                    return;
                if (StringHelpers.CharAt(statement, index + "Async".Length) == '(')
                    return;
            }
            if (index > 0 && StringHelpers.PrecededBySpecificWord(statement, index - 1, Keywords.As, true, false, true))
                return;
            statement = statement.Remove(index, "Async ".Length);
            Logger.Warning(LoggerText.NoEquivalentToAsync);
        }
    }

    /// <summary>
    /// Splits "If x Then y" at the Then keyword into statement "If x" and newStatement "y". A Then
    /// at position 0 is not split, and a trailing Then still reports a split, with newStatement "".
    /// </summary>
    public static void SplitSingleLineStatement(ref string statement, out bool wasSplit, out string newStatement)
    {
        int index = StringHelpers.IndexOfWord(statement, Keywords.Then, 0, true);
        if (index > 0)
        {
            newStatement = statement.Substring(index + Keywords.Then.Length).TrimStart(Array.Empty<char>());
            statement = statement.Substring(0, index).TrimEnd(new char[] { ' ' });
            wasSplit = true;
            return;
        }
        wasSplit = false;
        newStatement = "";
    }

    /// <summary>
    /// If the parameter is assigned in the local scope after lineIndex, either as "p =" or "p=",
    /// each whole-word use up to the end of the block is renamed to p + "Copy". Then "Dim pCopy As
    /// type = p" is inserted one indent deeper than inputLine.
    /// </summary>
    public static void CopyReassignedParameter(string inputLine, List<string> inputLines, int lineIndex, string parameterName, string type, string typeArguments, string arraySuffix)
    {
        int foundIndex;
        if (CodeBlocks.ContainsInScope(inputLines, parameterName + " =", SearchScope.Local, lineIndex + 1, false, true, out foundIndex, "")
            || CodeBlocks.ContainsInScope(inputLines, parameterName + "=", SearchScope.Local, lineIndex + 1, false, true, out foundIndex, ""))
        {
            int endIndex = CodeBlocks.FindEndOfBlock(inputLines, lineIndex);
            // A block end that cannot be found extends the renaming to the last line; the loop
            // stops before endIndex, so the end line itself is not renamed.
            if (endIndex == -1)
                endIndex = inputLines.Count - 1;

            string copyName = parameterName + "Copy";
            for (int i = lineIndex + 1; i < endIndex; i++)
            {
                string line = inputLines[i];
                line = StringHelpers.ReplaceWord(line, parameterName, copyName, true, false);
                inputLines[i] = line;
            }

            // The copy line is inserted after renaming, so its "= parameterName" keeps the
            // original parameter name.
            inputLines.Insert(lineIndex + 1, StringHelpers.GetIndentation(inputLine) + Formatting.Indent + Keywords.Dim + " " + copyName + " " + Keywords.As + " " + type + Generics.FormatTypeArguments(typeArguments) + ExpressionConversion.FormatArrayRank(arraySuffix) + " = " + parameterName);
        }
    }
}
