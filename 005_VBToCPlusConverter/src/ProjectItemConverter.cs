internal static partial class ProjectItemConverter
{
    /// <summary>
    /// Expands a one-line VB auto-property into a private backing field, the property line and
    /// explicit Get/Set blocks. These are inserted after the entry at lineIndex, and lineIndex ends
    /// on the inserted End Property line. The backing field gets any initializer and the property
    /// line keeps any trailing comment. A read/write property adds nine lines: field, property,
    /// three per accessor, and End Property.
    /// </summary>
    public static void ExpandAutoProperty(string line, System.Collections.Generic.List<string> lines, ref int lineIndex)
    {
        string s;

        // The comment text is split off here so it cannot be read as part of the initializer or
        // the data type. It is re-attached to the property line further down, not to the backing
        // field.
        int tempStart = TextSearch.IndexOfKeyword(line, VbKeywords.CommentMarker, 0, true);
        if (tempStart > -1)
        {
            // remove the end-of-line comment so it is placed separately
            s = line.Substring(tempStart);
            line = line.Substring(0, tempStart).TrimEnd();
        }
        else
        {
            s = "";
        }

        string s1 = "";
        // The initializer starts at the first '='. An '=' inside curly braces, such as in an array
        // literal, is not taken. For example, "Property Count As Integer = 5" gives s1 = " = 5"
        // and leaves "Property Count As Integer".
        int i = line.IndexOf('=');
        // Search for the initializer of the property
        if (i > -1 && !String_Functions.IsInsideBrackets(line, i, BracketType.Curly))
        {
            s1 = " " + line.Substring(i);
            line = line.Substring(0, i).TrimEnd();
        }
        else
        {
            // look for a VB "As New" and convert it to an initializer
            int asNewLoc = TextSearch.IndexOfCode(line, " As new ", 0, false, true);
            if (asNewLoc > -1)
            {
                // s1 takes everything after " As ", so it keeps the "New" keyword and any
                // constructor arguments, which then go to the backing field declaration.
                s1 = " = " + line.Substring(asNewLoc + (" " + VbKeywords.As + " ").Length);

                string tempClass = line.Substring(asNewLoc + (VbKeywords.As + " new ").Length).Trim();
                // tempClass is the text after "As New", and tempStart2 is the position just past
                // the type name inside it. The type-argument check starts from there.
                string tempConstructorName = IdentifierParser.GetTypeName(tempClass, 0); // constructor name
                int tempStart2 = StringHelper.IndexOfOrdinal(tempClass, tempConstructorName) + tempConstructorName.Length;

                string tempParameters = "";
                // When "(Of " directly follows the type name, that whole bracket group is kept as
                // part of the declared type.
                if (tempStart2 < line.Length && TextSearch.MatchesAt(tempClass, tempStart2, "(Of ", true, true, true))
                {
                    // type arguments, like this:   Dim x As New A(Of B)()
                    int tempStart3 = tempClass.IndexOf('(', tempStart2);
                    int tempEnd = String_Functions.FindClosingBracket(tempClass, tempStart3);
                    if (tempEnd > -1)
                    {
                        tempParameters = tempClass.Substring(tempStart3, 1 + tempEnd - tempStart3);
                        // If the initializer ends with the type-argument group, it has no
                        // constructor argument list, so "()" is appended to make it a constructor
                        // call. For example, "New List(Of String)" becomes "New List(Of
                        // String)()".
                        if (StringHelper.EndsWithOrdinal(s1, tempParameters))
                        {
                            s1 += "()";
                        }
                    }
                }

                // The declaration keeps only a plain As clause with the type name and type
                // arguments. Constructor arguments survive only in s1.
                line = line.Substring(0, asNewLoc) + " " + VbKeywords.As + " " + tempConstructorName + tempParameters;
            }
        }

        // WriteOnly suppresses the getter and ReadOnly suppresses the setter. Each keyword is
        // searched anywhere on the remaining line.
        bool addGetter = TextSearch.IndexOfKeyword(line, VbKeywords.WriteOnly, 0, true) == -1;
        bool addSetter = TextSearch.IndexOfKeyword(line, VbKeywords.ReadOnly, 0, true) == -1;
        int loc1 = TextSearch.IndexOfKeyword(line, VbKeywords.Property, 0, true);
        // The property name is the identifier after the Property keyword, and the backing field is
        // that name with an underscore prefix.
        string varName = IdentifierParser.GetIdentifier(line, loc1 + VbKeywords.Property.Length);
        string varName1 = "_" + varName;
        int loc3 = TextSearch.IndexOfKeyword(line, VbKeywords.As, loc1, true);

        string tempDataType;
        // A property with no As clause is typed Object.
        if (loc3 == -1)
        {
            tempDataType = "Object";
        }
        else
        {
            // The type is everything after As. The initializer and the comment were already
            // removed, so they are not part of it.
            tempDataType = line.Substring(loc3 + VbKeywords.As.Length).Trim();
        }

        // A Shared property gets a Shared backing field, so both exist at the same level.
        bool shared = TextSearch.IndexOfKeyword(line, VbKeywords.Shared, 0, true) > -1;

        // CurrentIndent is read here so every inserted line lines up with the converted property.
        string tempIndent = TextSearch.CurrentIndent; // to indent the lines the same as the converted property

        if (s.Length > 0)
        {
            line = line + " " + s;
        }

        // Each insert is preceded by an increment, so the new lines follow one another in order
        // after the original entry.
        lineIndex++;
        lines.Insert(lineIndex, $"{tempIndent}{VbKeywords.Private} {(shared ? $"{VbKeywords.Shared} " : "")}{varName1} {VbKeywords.As} {tempDataType}{s1}");
        lineIndex++;
        lines.Insert(lineIndex, $"{tempIndent}{line.TrimStart()}");

        if (addGetter)
        {
            lineIndex++;
            lines.Insert(lineIndex, $"{tempIndent}{Formatting.Indent}{VbKeywords.Get}");
            lineIndex++;
            // For Python the backing field is reached through a "this." prefix; other targets use
            // the bare field name.
            if (App.TargetPython)
            {
                lines.Insert(lineIndex, $"{tempIndent}{Formatting.Indent}{Formatting.Indent}return this.{varName1}");
            }
            else
            {
                lines.Insert(lineIndex, $"{tempIndent}{Formatting.Indent}{Formatting.Indent}return {varName1}");
            }
            lineIndex++;
            lines.Insert(lineIndex, $"{tempIndent}{Formatting.Indent}{VbKeywords.EndGet}");
        }
        if (addSetter)
        {
            lineIndex++;
            // The setter parameter is named Value and has the property's data type, so the
            // assignment below type-checks against the field.
            lines.Insert(lineIndex, $"{tempIndent}{Formatting.Indent}{VbKeywords.Set}(ByVal Value As {tempDataType})");
            lineIndex++;
            if (App.TargetPython)
            {
                lines.Insert(lineIndex, $"{tempIndent}{Formatting.Indent}{Formatting.Indent}this.{varName1} = Value");
            }
            else
            {
                lines.Insert(lineIndex, $"{tempIndent}{Formatting.Indent}{Formatting.Indent}{varName1} = Value");
            }
            lineIndex++;
            lines.Insert(lineIndex, $"{tempIndent}{Formatting.Indent}{VbKeywords.EndSet}");
        }

        lineIndex++;
        lines.Insert(lineIndex, $"{tempIndent}{VbKeywords.EndProperty}");
    }

    /// <summary>
    /// Removes a brace group that follows position on the line. It leaves array literals, argument
    /// values and empty-looking groups in place. In some cases it also rewrites the bound list in
    /// front of the braces to zeros. The line is changed only when every check below passes.
    /// </summary>
    public static void RemoveBraceInitializer(ref string line, int position)
    {
        // Nothing is done unless the next non-space character after position is '{'. The length
        // check keeps the scan from starting past the end of the line.
        if (position == line.Length || TextSearch.NextNonSpaceChar(line, position) != '{')
        {
            return;
        }

        // the location of the open brace
        int tempStart = TextSearch.IndexOfCode(line, '{', position);
        if (tempStart == -1)
        {
            return;
        }

        // leave braces inside parentheses alone
        int tempStart2 = line.IndexOf('(', position);
        // If a '(' before the brace closes after it, the brace sits inside an argument list and is
        // kept.
        if (tempStart2 > -1 && tempStart2 < tempStart)
        {
            int tempEnd = String_Functions.FindClosingBracket(line, tempStart2);
            if (tempEnd > -1 && tempEnd > tempStart)
            {
                return;
            }
        }

        // The character before the brace decides its role. After '=', ',', '(' or '[' the braces
        // form a value, so they stay.
        char tempChar = TextSearch.PreviousNonSpaceChar(line, tempStart - 1);
        if (tempChar == '=' || tempChar == ',' || tempChar == '(' || tempChar == '[')
        {
            // array initializer or argument - do not remove the braces
            return;
        }

        int tempEnd2 = String_Functions.FindClosingBracket(line, tempStart); //end of the initializer

        if (tempEnd2 == -1)
        {
            return;
        }

        string tempString = line.Substring(tempStart, 1 + tempEnd2 - tempStart);
        // A group that MatchesCharacters accepts against the set "{} " is left in place.
        if (TextSearch.MatchesCharacters(tempString, "{} "))
        {
            return;
        }

        // For C++, braces right after a closing '>' (after template arguments) are kept.
        if (App.TargetCpp && tempChar == '>')
        {
            return;
        }

        // When the brace follows a ')' or ']' group, that group is the bound list of the created
        // object or array. Whether it holds any values decides what happens next.
        if (tempChar == ')' || tempChar == ']')
        {
            int tempStart3;
            int tempEnd3;
            if (tempChar == ')')
            {
                tempEnd3 = line.LastIndexOf(')', tempStart);
                tempStart3 = String_Functions.FindOpeningBracket(line, tempEnd3);
            }
            else
            {
                tempEnd3 = line.LastIndexOf(']', tempStart);
                tempStart3 = String_Functions.FindOpeningBracket(line, tempEnd3);
            }
            if (tempStart3 > -1)
            {
                // Spaces are removed before the check, so "( , )" is seen as ",". A bound list
                // that is empty, or not made of commas only, has real bounds.
                string tempString2 = StringHelper.RemoveSpaces(String_Functions.GetInnerText(line, tempStart3, tempEnd3));
                if (tempString2.Length == 0 || !TextSearch.MatchesCharacters(tempString2, ","))
                {
                    char tempChar1 = TextSearch.PreviousNonSpaceChar(line, tempStart3 - 1);
                    // If another bracket group comes right before the bound list and has an empty
                    // argument list, the braces are kept.
                    if (tempChar1 == ']')
                    {
                        int tempStart4 = String_Functions.FindEnclosingParenthesis(line, line.LastIndexOf(']', tempStart3 - 1));
                        int tempEnd4 = String_Functions.FindClosingBracket(line, tempStart4);
                        // When the bound list follows another bracket group and that group has an
                        // empty argument list, the braces are kept.
                        if (String_Functions.GetTrimmedInnerText(line, tempStart4, tempEnd4).Length == 0) // empty argument list
                        {
                            return;
                        }
                    }
                    else if (tempChar1 == ')')
                    {
                        int tempStart4 = String_Functions.FindEnclosingParenthesis(line, line.LastIndexOf(')', tempStart3 - 1));
                        int tempEnd4 = String_Functions.FindClosingBracket(line, tempStart4);
                        if (String_Functions.GetTrimmedInnerText(line, tempStart4, tempEnd4).Length == 0) // empty argument list
                        {
                            return;
                        }
                    }
                    else
                    {
                        // For C++ a lone bound list with values keeps its braces. For other
                        // targets the bounds are replaced with zeros, one per dimension.
                        if (App.TargetCpp)
                        {
                            return;
                        }
                        // There is one dimension per comma plus one. For example, "(a, b)" has one
                        // comma, so s is "0, 0", and "New Integer(2) {1, 2, 3}" becomes "New
                        // Integer(0)".
                        int tempStart5 = 1 + TextSearch.CountChar(tempString2, ',');
                        string s;
                        if (tempStart5 > 1)
                        {
                            s = TextSearch.Repeat(tempStart5 - 1, "0, ");
                            s += "0";
                        }
                        else
                        {
                            s = "0";
                        }

                        line = StringHelper.ReplaceRange(line, tempStart3 + 1, tempEnd3 - tempStart3 - 1, s);
                        // Replacing the bounds changes the line length, so the brace position is
                        // found again before removal.
                        tempStart = TextSearch.IndexOfCode(line, '{', tempStart3);
                    }
                }
            }
        }

        // The whole brace group is removed, and then one space directly before it, so no trailing
        // gap is left where it was.
        line = line.Remove(tempStart, tempString.Length);
        if (line[tempStart - 1] == ' ')
        {
            line = line.Remove(tempStart - 1, 1);
        }

    }

    /// <summary>
    /// Cuts the trailing parenthesized groups off a declaration line and returns them in
    /// parameters. When the converted text fits the bracket-group check below, each group is
    /// rebuilt as square-bracket specifiers. A trailing brace initializer is first passed to
    /// RemoveBraceInitializer. If braces remain, their contents are hidden during the search and
    /// put back afterwards. parameters is empty when the line has no '(' or no ')' after keyword.
    /// </summary>
    public static void ExtractAttributeParameters(ref string line, out string parameters, string keyword)
    {
        parameters = "";

        if (line.IndexOf('(') == -1)
        {
            return; // there are no parentheses
        }

        PrepareAttributeLine(ref line);

        string tempString2;
        bool block;
        // The brace group is offered to RemoveBraceInitializer first. Only braces that it keeps
        // are then emptied below.
        if (StringHelper.EndsWithChar(line, '}'))
        {
            int i = String_Functions.FindOpeningBracket(line, line.Length - 1);
            if (i > -1)
            {
                RemoveBraceInitializer(ref line, i);
            }

        }

        if (StringHelper.EndsWithChar(line, '}'))
        {
            //remove the content of the braces so that it is not included in the parameters
            block = true;
            // The brace contents are moved into tempString2, leaving "{}" so that parentheses
            // inside the initializer are not taken as bounds. They are restored by replacing "{}"
            // before every return after this point.
            int i = line.Length - 1;
            int tempStart2 = String_Functions.FindOpeningBracket(line, i);
            int tempLength = i - (tempStart2 + 1);
            tempString2 = line.Substring(tempStart2 + 1, tempLength);
            line = line.Remove(tempStart2 + 1, tempLength);
        }
        else
        {
            block = false;
            tempString2 = "";
        }

        int tempStart = 0;
        if (keyword.Length > 0)
        {
            // With a keyword, the parameter group must close after that keyword. With no keyword
            // the search starts at zero.
            tempStart = TextSearch.IndexOfCode(line, keyword, 0, false, false);
        }

        int tempEnd = line.LastIndexOf(')');
        if (tempEnd == -1 || tempEnd < tempStart)
        {
            parameters = "";
        }
        else
        {
            int tempStart3 = -1;
            int i = tempEnd;
            bool continueProcess = true;
            // The loop walks left over directly adjacent groups, so "x(3)(4)" yields "(3)(4)".
            // When SkipArrayRankArguments is set it returns at once, leaving parameters empty and
            // the line's parentheses in place.
            while (continueProcess)
            {
                if (App.SkipArrayRankArguments)
                {
                    if (block)
                    {
                        line = line.Replace("{}", "{" + tempString2 + "}");
                    }
                    return;
                }

                tempStart3 = String_Functions.FindOpeningBracket(line, i);

                if (line[tempStart3 - 1] == ')')
                {
                    i = tempStart3 - 1; // include a directly preceding parenthesized group
                }
                else
                {
                    continueProcess = false;
                }

            }

            parameters = line.Substring(tempStart3, 1 + tempEnd - tempStart3);
            // The groups are cut out of the line and then converted separately by
            // ConvertArgumentList.
            line = line.Remove(tempStart3, parameters.Length);

            ConvertArgumentList(ref parameters, 0); // convert the parameters
            // When MatchesCharacters accepts the converted text against "[] ,", it is split into
            // its square-bracket groups and each group is rebuilt.
            if (TextSearch.MatchesCharacters(parameters, "[] ,"))
            {
                // list of array specifiers
                System.Collections.Generic.List<string> tempStringList = String_Functions.SplitBracketGroups(parameters, BracketType.Square);
                parameters = "";
                for (i = 0; i < tempStringList.Count; i++)
                {
                    parameters += "[";
                    string tempString = tempStringList[i].Trim();
                    // The outer brackets of each group are stripped. An empty group is emitted as
                    // "[]".
                    string tempString2b = tempString.Substring(1, tempString.Length - 2).Trim();
                    if (tempString2b.Length > 0)
                    {
                        string[] tempStringArray = TextSearch.SplitOutsideBrackets(tempString2b, ',', false);
                        if (tempStringArray.Length == 1)
                        {
                            // A single specifier is converted as an expression. An enum-valued
                            // result gets an (int) cast so it can serve as a size.
                            string convertedSpecifier = ExpressionConverter.Convert(tempString2b);
                            if (EnumInfo.IsEnumExpression(convertedSpecifier))
                            {
                                convertedSpecifier = $"(int){convertedSpecifier}";
                            }

                            parameters += convertedSpecifier;
                        }
                        else
                        {
                            // With several specifiers, empty entries still emit their comma, so
                            // rank is kept. For example, "[,]" stays "[,]" and "[a, ]" becomes
                            // "[a,]". Non-empty entries after the first get ", " spacing.
                            for (int j = 0; j < tempStringArray.Length; j++)
                            {
                                if (j > 0)
                                {
                                    parameters += ",";
                                }

                                string tempString3 = tempStringArray[j].Trim();
                                if (tempString3.Length > 0)
                                {
                                    if (j > 0)
                                    {
                                        parameters += " ";
                                    }

                                    string convertedSpecifier = ExpressionConverter.Convert(tempString3);
                                    if (EnumInfo.IsEnumExpression(convertedSpecifier))
                                    {
                                        convertedSpecifier = $"(int){convertedSpecifier}";
                                    }

                                    parameters += convertedSpecifier;
                                }
                            }

                        }
                    }

                    parameters += "]";
                }

            }

        }

        if (block)
        {
            line = line.Replace("{}", "{" + tempString2 + "}");
        }
    }

    /// <summary>
    /// Removes the Iterator modifier and returns true only when it did so. The word is left alone
    /// when the next character is not a space, when it appears after the first '(' (inside a
    /// parameter list), when it is directly followed by '(', or when it follows As (used as a type
    /// name).
    /// </summary>
    public static bool RemoveIteratorKeyword(ref string line)
    {
        // remove the Iterator modifier
        int tempStart2 = TextSearch.IndexOfKeyword(line, "Iterator", 0, false);
        if (tempStart2 > -1)
        {
            if (tempStart2 + "Iterator".Length < line.Length && line[tempStart2 + "Iterator".Length] != ' ')
            {
                return false;
            }

            int i = line.IndexOf('(');
            if (i > -1)
            {
                if (tempStart2 > i)
                {
                    return false;
                }
                if (TextSearch.NextNonSpaceChar(line, tempStart2 + "Iterator".Length) == '(')
                {
                    return false;
                }
            }

            if (tempStart2 > 0 && TextSearch.MatchesBefore(line, tempStart2 - 1, VbKeywords.As, true, false, true))
            {
                return false;
            }

            // The word and the one character after it are removed; the check above has shown that
            // character to be a space.
            line = line.Remove(tempStart2, "Iterator".Length + " ".Length);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Applies the same position rules as RemoveIteratorKeyword to the Async modifier, but has no
    /// following-space check and no return value. Each removal is reported as NoEquivalentToAsync,
    /// since the modifier is dropped rather than converted.
    /// </summary>
    public static void RemoveAsyncKeyword(ref string line)
    {
        // remove the Async modifier
        int tempStart2 = TextSearch.IndexOfKeyword(line, "Async", 0, false);
        if (tempStart2 > -1)
        {
            int i = line.IndexOf('(');
            if (i > -1)
            {
                if (tempStart2 > i)
                {
                    return;
                }
                if (TextSearch.NextNonSpaceChar(line, tempStart2 + "Async".Length) == '(')
                {
                    return;
                }
            }

            if (tempStart2 > 0 && TextSearch.MatchesBefore(line, tempStart2 - 1, VbKeywords.As, true, false, true))
            {
                return;
            }

            line = line.Remove(tempStart2, "Async ".Length);
            Error_Display_Class.ReportIssue(ConversionIssue.NoEquivalentToAsync);
        }
    }

    /// <summary>
    /// Splits a trailing Handles clause off a declaration line. For example, "Sub A() Handles
    /// B.Click" leaves "Sub A()" and gives handledEvents "B.Click". The test is i &gt; 0, so a
    /// Handles keyword at position zero is not split off.
    /// </summary>
    public static void ExtractHandlesClause(ref string line, out bool hasHandles, out string handledEvents)
    {
        // split off the Handles clause of the line
        int i = TextSearch.IndexOfKeyword(line, VbKeywords.Handles, 0, true);
        if (i > 0)
        {
            handledEvents = line.Substring(i + VbKeywords.Handles.Length).TrimStart();
            line = line.Substring(0, i).TrimEnd(' ');
            hasHandles = true;
        }
        else
        {
            hasHandles = false;
            handledEvents = "";
        }
    }

    /// <summary>
    /// When a later local line assigns variableName, the later uses are redirected to a copy. The
    /// occurrences are renamed to variableName + "Copy", and a Dim of the copy, initialized from
    /// the original, is inserted right after lineIndex. If no such assignment is found the list is
    /// unchanged.
    /// </summary>
    public static void AddCopyVariable(string line, System.Collections.Generic.List<string> lines, int lineIndex, string variableName, string typeName, string arrayBounds, string typeArguments)
    {
        int i;
        // Both "name =" and "name=" are searched because assignments may be written with or
        // without a space.
        if (LineSearch.FindLine(lines, $"{variableName} =", Scope.Local, lineIndex + 1, false, true, out i, "") || LineSearch.FindLine(lines, $"{variableName}=", Scope.Local, lineIndex + 1, false, true, out i, ""))
        {
            int tempStart2 = LineSearch.FindBlockEnd(lines, lineIndex);
            if (tempStart2 == -1)
            {
                // Without a found block end, the last line index is used instead. The renaming
                // loop stops before that index.
                tempStart2 = lines.Count - 1;
            }

            string tempString = $"{variableName}Copy";
            for (int j = lineIndex + 1; j < tempStart2; j++)
            {
                string tempString2 = lines[j];
                tempString2 = TextSearch.ReplaceWord(tempString2, variableName, tempString, true, false); //rename this to avoid name collisions
                lines[j] = tempString2;
            }

            // The insert comes after the renaming, so the right-hand side of this new line keeps
            // the original name. For example: "Dim countCopy As Integer = count", indented one
            // level past line.
            lines.Insert(lineIndex + 1, $"{TextSearch.GetIndent(line)}{Formatting.Indent}{VbKeywords.Dim} {tempString} {VbKeywords.As} {typeName}{ArrayBounds.Format(arrayBounds)}{TypeArguments.Format(typeArguments)} = {variableName}");
        }
    }

    /// <summary>
    /// Takes the attribute blocks off line via AttributeParser and returns them in attributes as
    /// bracketed lists. For example, two blocks give "[A, B][C]". A block whose attributes are all
    /// dropped produces nothing.
    /// </summary>
    public static void ConvertAttributes(ref string line, out string attributes)
    {
        attributes = "";
        System.Collections.Generic.List<string> tempStringList;
        AttributeParser.SplitAttributes(ref line, out tempStringList);

        foreach (string tempString in tempStringList)
        {
            // The block's outer delimiters are stripped, and an empty block is skipped.
            string tempString2 = tempString.Substring(1, tempString.Length - 2).Trim();
            if (tempString2.Length == 0)
            {
                continue;
            }

            // Assembly-target spelling is normalized only when the block has a ':' target
            // separator.
            int i = tempString2.IndexOf(':');
            if (i > -1)
            {
                tempString2 = TextSearch.ReplaceWord(tempString2, "assembly: GUID", "assembly: Guid", false, false);
                tempString2 = TextSearch.ReplaceWord(tempString2, "Assembly:", "assembly:", false, false);
                tempString2 = TextSearch.ReplaceWord(tempString2, "Assembly:", "", true, true);
            }

            tempString2 = TextSearch.ReplaceWord(tempString2, "DebuggerHidden()", "System.Diagnostics.DebuggerHidden()", false, false);

            string tempString3 = "";

            // Attributes are split on commas outside brackets, so commas inside argument lists do
            // not split an attribute.
            foreach (string temp in TextSearch.SplitOutsideBrackets(tempString2, ',', false))
            {
                string tempString4 = temp.Trim();
                // Any attribute containing HideModuleName, matched case-insensitively, is dropped.
                if (StringHelper.IndexOfIgnoreCase(tempString4, "HideModuleName") > -1)
                {
                    continue;
                } // HideModuleName is not supported

                // With PreserveAttributes set, each attribute is passed through as written apart
                // from the replacements above.
                if (!App.PreserveAttributes)
                {
                    ConvertAttribute(ref tempString4);
                }

                if (tempString3.Length > 0)
                {
                    tempString3 += ", ";
                }

                tempString3 += tempString4;
            }

            if (tempString3.Length > 0)
            {
                attributes += "[" + tempString3 + "]";
            }
        }

    }

    /// <summary>
    /// Converts one attribute. Named arguments are moved after the positional ones and converted
    /// through StatementConverter. An "assembly:" or "return:" target is detached, and the
    /// "Attribute" suffix is handled so the name converts as a class. If the argument parenthesis
    /// never closes, the attribute is returned unchanged.
    /// </summary>
    public static void ConvertAttribute(ref string attribute)
    {
        // named arguments are collected and placed after the positional arguments
        string tempString = "";

        int i = attribute.IndexOf('(');
        int tempEnd;
        if (i > -1)
        {
            tempEnd = String_Functions.FindClosingBracket(attribute, i);
            if (tempEnd > -1)
            {
                string tempString2 = String_Functions.GetTrimmedInnerText(attribute, i, tempEnd);
                if (tempString2.Length > 0)
                {
                    string[] tempStringArray = TextSearch.SplitOutsideBrackets(tempString2, ',', false);
                    attribute = attribute.Substring(0, i);
                    string tempString3 = "";
                    bool firstAttributeInitializerFound = false;
                    for (int j = 0; j < tempStringArray.Length; j++)
                    {
                        string tempString4 = tempStringArray[j].Trim();
                        // Once one ":=" argument is found, it and every later argument count as
                        // named, even without ":=".
                        if (firstAttributeInitializerFound || TextSearch.IndexOfCode(tempString4, ":=", 0, false, true) > -1)
                        {
                            if (tempString.Length > 0)
                            {
                                tempString += ", ";
                            }

                            // For example, "IsError:=True" becomes "IsError=True" before it is
                            // converted as a statement.
                            tempString4 = TextSearch.ReplaceCode(tempString4, ":=", "=", false, false, true);
                            int tempStart2 = tempString4.IndexOf('=');
                            // An argument without '=' is left as it is. A keyword used as a
                            // property name gets '@' so the result is a valid identifier.
                            if (tempStart2 > -1 && ReservedWords.IsKeyword(tempString4.Substring(0, tempStart2)))
                            {
                                tempString4 = $"@{tempString4}";
                            }

                            // The named argument is converted as an assignment statement, and the
                            // trailing ';' is dropped.
                            tempString4 = StatementConverter.ConvertStatement(tempString4, true, null, false).TrimEnd(';');
                            tempString += tempString4;
                            firstAttributeInitializerFound = true;
                        }
                        else
                        {
                            if (tempString3.Length > 0)
                            {
                                tempString3 += ", ";
                            }

                            tempString3 += tempString4;
                        }
                    }

                    // Only the positional arguments stay in the parentheses. The named ones are
                    // added back after the name conversion.
                    attribute += "(" + tempString3 + ")";
                }

            }
            else
            {
                return; // compile error
            }

        }

        // check for an attribute target
        string tempString5;
        // Only the "assembly:" and "return:" targets are detached; they are put back at the end as
        // "target: ".
        if (StringHelper.StartsWithOrdinal(attribute, "assembly:") || StringHelper.StartsWithOrdinal(attribute, "return:"))
        {
            i = attribute.IndexOf(':');
            tempString5 = attribute.Substring(0, i);
            attribute = attribute.Substring(i + 1).TrimStart(); // remove the attribute target
        }
        else
        {
            tempString5 = "";
        }

        // remove the global namespace qualifier
        bool globalNamespaceQualifierDoesNotAllowGenerics;
        // The global-scope qualifier prefix is taken off before conversion. The flag records this
        // so the prefix can be restored below.
        if (StringHelper.StartsWithOrdinal(attribute, "TangibleGlobalScope."))
        {
            globalNamespaceQualifierDoesNotAllowGenerics = true;
            attribute = attribute.Substring("TangibleGlobalScope.".Length); //remove the qualifier
        }
        else
        {
            globalNamespaceQualifierDoesNotAllowGenerics = false;
        }

        // add "Attribute" to the attribute name if it isn't already present
        bool needToAddAttribute = false;
        i = attribute.IndexOf('(');
        bool noInitializers;
        // The suffix is added so the conversion below sees a full class name. For example,
        // "Serializable" becomes "SerializableAttribute".
        if (i == -1) // no parentheses
        {
            noInitializers = true;
            if (!StringHelper.EndsWithOrdinal(attribute, "Attribute"))
            {
                needToAddAttribute = true;
                attribute += "Attribute";
            }
        }
        else
        {
            noInitializers = false;
            string originalName = attribute.Substring(0, i).TrimEnd();
            if (!StringHelper.EndsWithOrdinal(originalName, "Attribute"))
            {
                needToAddAttribute = true;
                attribute = originalName + "Attribute" + attribute.Substring(i);
            }
        }

        // The attribute is wrapped as "attribute_conversion_prefix = new ..." so
        // StatementConverter handles it as an object creation. The wrapper is stripped again
        // afterwards.
        attribute = StatementConverter.ConvertStatement($"attribute_conversion_prefix = new {attribute}", true, null, false).TrimEnd(';');
        if (StringHelper.StartsWithOrdinal(attribute, "attribute_conversion_prefix = new "))
        {
            attribute = attribute.Substring("attribute_conversion_prefix = new ".Length);
        }
        else if (Options.Current.UseSharedPointers && StringHelper.StartsWithOrdinal(attribute, "attribute_conversion_prefix = std::make_shared<")) //C++
        {
            int tempStart2 = attribute.IndexOf('<');
            int tempEnd2 = String_Functions.FindClosingAngleBracket(attribute, tempStart2);
            if (tempEnd2 > -1 && TextSearch.NextNonSpaceChar(attribute, tempEnd2 + 1) == '(') // attribute arguments
            {
                // replace std::make_shared with the name and arguments
                int tempStart3 = attribute.IndexOf('(', tempEnd2 + 1);
                int tempEnd3 = String_Functions.FindClosingBracket(attribute, tempStart3);
                if (tempEnd3 > -1)
                {
                    attribute = String_Functions.GetTrimmedInnerText(attribute, tempStart2, tempEnd2) + attribute.Substring(tempStart3, 1 + tempEnd3 - tempStart3);
                }

            }
        }

        i = attribute.IndexOf('(');
        if (i > -1) //there are parameters
        {
            // When parentheses are present, a suffix that this method added is removed again. For
            // example, if conversion gives "SerializableAttribute()", it becomes "Serializable()",
            // and then "Serializable" because there were no initializers.
            if (needToAddAttribute)
            {
                string tempString6 = attribute.Substring(0, i).TrimEnd();
                if (StringHelper.EndsWithOrdinal(tempString6, "Attribute"))
                {
                    attribute = tempString6.Substring(0, tempString6.Length - "Attribute".Length) + attribute.Substring(i); // remove the added "Attribute"
                }
            }

            if (noInitializers && StringHelper.EndsWithOrdinal(attribute, "()"))
            {
                attribute = attribute.Substring(0, attribute.Length - "()".Length);
            } // remove empty parentheses that the conversion added

            if (globalNamespaceQualifierDoesNotAllowGenerics)
            {
                attribute = "TangibleGlobalScope." + attribute; // restore the qualifier
            }

            // The named arguments go just before the closing parenthesis. They are preceded by ",
            // " only when positional arguments are already there.
            if (tempString.Length > 0)
            {
                i = attribute.IndexOf('(');
                tempEnd = String_Functions.FindClosingBracket(attribute, i);
                if (tempEnd > -1)
                {
                    if (TextSearch.PreviousNonSpaceChar(attribute, tempEnd - 1) == '(')
                    {
                        attribute = attribute.Insert(tempEnd, tempString); // no positional arguments
                    }
                    else
                    {
                        attribute = attribute.Insert(tempEnd, $", {tempString}");
                    }

                }

            } // add the named arguments

        }

        attribute = $"{(tempString5.Length > 0 ? $"{tempString5}: " : "")}{attribute}"; // attribute target
    }

    /// <summary>
    /// Adds a comparison or ".GetValueOrDefault()" after the expression between start and end when
    /// it is joined to a following or preceding &amp;&amp; or || operator. For C# the text added is
    /// " == true"; for other targets it is ".GetValueOrDefault()".
    /// </summary>
    public static void AddBooleanConversion(ref string line, int start, int end)
    {
        if (end < line.Length)
        {
            // This handles a following operator. The insertion goes at end, before the operator.
            if (TextSearch.MatchesAt(line, end, "&&", true, true, true) || TextSearch.MatchesAt(line, end, "||", true, true, true)) //a following logical operator
            {
                if (App.TargetCSharp)
                {
                    line = line.Insert(end, " == true");
                }
                else
                {
                    line = line.Insert(end, ".GetValueOrDefault()");
                }

            }

        }

        // This handles a preceding operator. The ".GetValueOrDefault" check keeps the first step's
        // insertion from being added a second time.
        if (start > 0 && !TextSearch.MatchesAt(line, end, ".GetValueOrDefault", false, false, false))
        {
            // a preceding logical operator
            if (TextSearch.MatchesBefore(line, start - 1, "&&", true, true, true) || TextSearch.MatchesBefore(line, start - 1, "||", true, true, true))
            {
                if (App.TargetCSharp)
                {
                    // For C#, the insertion is skipped when the next character is '!', '=' or '.',
                    // since the expression is already compared or accessed. This also skips " ==
                    // true" added by the first step. For example, "a && b" with b at the end
                    // becomes "a && b == true".
                    switch (TextSearch.NextNonSpaceChar(line, end))
                    {
                        case '!':
                        case '=':
                        case '.':
                            break;

                        default:
                            line = line.Insert(end, " == true");
                            break;
                    }

                }
                else
                {
                    line = line.Insert(end, ".GetValueOrDefault()");
                }

            }

        }

    }

    /// <summary>
    /// Rewrites each name in _g1475 that is followed by '(' using that same spelling. With
    /// memberCallsOnly, only calls after '.' (or '-&gt;' for C++) are touched. Otherwise the name
    /// is matched as a word. Lines without '(' return at once, and targets other than C# and C++
    /// are left unchanged.
    /// </summary>
    public static void NormalizeMethodNameCase(ref string line, bool memberCallsOnly)
    {
        if (line.IndexOf('(') == -1)
        {
            return; // no method call
        }

        // When memberCallsOnly is set and the line has no '.', the member-call replacement is
        // skipped.
        bool memberAccess = line.IndexOf('.') > -1;

        if (App.TargetCSharp)
        {
            foreach (string tempString in _g1475)
            {
                if (memberCallsOnly)
                {
                    if (memberAccess)
                    {
                        line = TextSearch.ReplaceCode(line, $".{tempString}(", $".{tempString}(", false, false, false);
                    }

                }
                else
                {
                    line = TextSearch.ReplaceWord(line, $"{tempString}(", $"{tempString}(", false, false);
                }

            }

        }
        else if (App.TargetCpp)
        {
            // The cheap '-' test is checked before the substring search for "->".
            bool pointerMemberAccess = line.IndexOf('-') > -1 && StringHelper.IndexOfOrdinal(line, "->") > -1;

            foreach (string tempString in _g1475)
            {
                if (memberCallsOnly)
                {
                    if (memberAccess)
                    {
                        line = TextSearch.ReplaceCode(line, $".{tempString}(", $".{tempString}(", false, false, false);
                    }

                    if (pointerMemberAccess)
                    {
                        line = TextSearch.ReplaceCode(line, $"->{tempString}(", $"->{tempString}(", false, false, false);
                    }

                }
                else
                {
                    line = TextSearch.ReplaceWord(line, $"{tempString}(", $"{tempString}(", false, false);
                }

            }

        }
    }

    /// <summary>
    /// Rewrites an Exit statement as a jump to an exit label when the target block is not the
    /// innermost loop or Select. It returns true when the statement was handled and false when the
    /// line is left unchanged. With no open blocks it returns false.
    /// </summary>
    public static bool ConvertExitStatement(ref string line, StatementConverter.ConversionState state, BlockType blockType, string statement)
    {
        if (state.Blocks.Count > 0)
        {
            if (blockType == BlockType.TryBlock)
            {
                Error_Display_Class.ReportIssue(ConversionIssue.ExitTry);
                // For Python, an Exit Try is reported and counted as handled without changing the
                // line.
                if (App.TargetPython)
                {
                    return true;
                }

            }
            else
            {
                // The scan goes from the innermost block outwards. Reaching the target type first
                // means no label is needed, so it returns false. A For/Do/While block or, outside
                // Python, a Select that is not inside a loop stops the scan and forces a label.
                // For example, Exit For inside a Do that is inside a For needs a label.
                for (int counter = state.Blocks.Count - 1; counter >= 0; counter--)
                {
                    BlockInfo block = state.Blocks[counter];
                    if (block.Type == blockType)
                    {
                        return false;
                    }

                    if (block.Type == BlockType.ForBlock || block.Type == BlockType.DoBlock || block.Type == BlockType.WhileBlock || (!App.TargetPython && block.Type == BlockType.SelectBlock && !block.IsInsideLoop))
                    {
                        break;
                    }

                }

                Error_Display_Class.ReportIssue(ConversionIssue.ExitStatementNotMatchingImmediatelyEnclosingBlock);
                // For Python the mismatch is only reported, and the line is left unchanged.
                if (App.TargetPython)
                {
                    return true;
                }

            }

            int tempLabel = 0;
            // The nearest block of the target type gets an exit label numbered from the shared
            // ExitLabelCounter. If none is found, the label number stays 0.
            for (int i = state.Blocks.Count - 1; i >= 0; i--)
            {
                BlockInfo block = state.Blocks[i];
                if (block.Type == blockType)
                {
                    block.AssignExitLabel(ref state.ExitLabelCounter);
                    tempLabel = block.ExitLabel;
                    break;
                }

            }

            // Java uses a labeled break; other targets use goto. For example, with label 2, C#
            // gets "goto ExitLabel2".
            if (App.TargetJava)
            {
                line = TextSearch.ReplaceCode(line, statement, $"break ExitLabel{tempLabel}", false, false, true);
            }
            else
            {
                line = TextSearch.ReplaceCode(line, statement, $"goto ExitLabel{tempLabel}", false, false, true);
            }

            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Rewrites a Continue statement as a jump to a continue label, following the same scheme as
    /// ConvertExitStatement. Here only For/Do/While blocks stop the scan, and Select blocks are
    /// passed over. It returns false when the nearest enclosing loop is the target or when no
    /// blocks are open.
    /// </summary>
    public static bool ConvertContinueStatement(ref string line, StatementConverter.ConversionState state, BlockType blockType, string statement)
    {
        if (state.Blocks.Count > 0)
        {
            for (int counter = state.Blocks.Count - 1; counter >= 0; counter--)
            {
                BlockInfo block = state.Blocks[counter];
                if (block.Type == blockType)
                {
                    return false;
                }

                if (block.Type == BlockType.ForBlock || block.Type == BlockType.DoBlock || block.Type == BlockType.WhileBlock)
                {
                    break;
                }

            }

            Error_Display_Class.ReportIssue(ConversionIssue.ContinueStatementNotMatchingImmediatelyEnclosingBlock);

            // For Python the mismatch is only reported, and true is returned with the line
            // unchanged.
            if (App.TargetPython)
            {
                return true;
            }

            int tempLabel = 0;
            // The label number comes from the shared ContinueLabelCounter. Java gets "continue
            // ContinueLabelN" and other targets get "goto ContinueLabelN".
            for (int i = state.Blocks.Count - 1; i >= 0; i--)
            {
                BlockInfo block = state.Blocks[i];
                if (block.Type == blockType)
                {
                    block.AssignContinueLabel(ref state.ContinueLabelCounter);
                    tempLabel = block.ContinueLabel;
                    break;
                }

            }

            if (App.TargetJava)
            {
                line = TextSearch.ReplaceCode(line, statement, $"continue ContinueLabel{tempLabel}", false, false, true);
            }
            else
            {
                line = TextSearch.ReplaceCode(line, statement, $"goto ContinueLabel{tempLabel}", false, false, true);
            }

            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Runs the session's line converters in list order, so each sees the previous one's output. A
    /// null list leaves the line unchanged.
    /// </summary>
    public static void ApplyLineConverters(ref string line, bool memberCallsOnly)
    {
        if (ConversionSession.Current.LineConverters == null)
        {
            return;
        }

        foreach (LineConverter converter in ConversionSession.Current.LineConverters)
        {
            converter.Convert(ref line, memberCallsOnly);
        }
    }
}
