/*
 * Scans VB source line by line, lifts each class, structure or interface declaration that
 * qualifies out of the text, and files it in interfaceNameToInterface under a name that includes
 * its enclosing names. Preamble lines collected before the first module or type, and comment lines
 * found after that, are handed to the stored _g780 together with the type's header, base
 * declaration, constraints and body lines. A stack of enclosing names is pushed for each module
 * header and popped at each end line, so a nested type gets a dotted key. The remaining text
 * replaces code only if at least one type was lifted and some type code stays behind.
 */
using System;

public static class TypeDeclarationExtractor
{
    /// <summary>
    /// Moves a cursor through allLines. When a qualifying type header appears, an inner scan finds
    /// the matching end line and the cursor jumps there, so the header, body and end line never
    /// reach convertedCode. Every other line, including module headers and end lines, is appended
    /// back with its trailing comment restored. interfaceFound reports that a type was lifted, and
    /// unableToConvert reports that types were lifted but no type code remains.
    /// </summary>
    public static void ExtractTypeDeclarations(ref string code, string filePath, System.Text.Encoding encoding, System.Collections.Generic.Dictionary<string, _g780> interfaceNameToInterface,
        System.Collections.Generic.HashSet<string> fullyQualifiedTypeNames, out bool interfaceFound, out bool unableToConvert)
    {
        interfaceFound = false;
        unableToConvert = false;
        bool interfaceStillExists = false;
        var convertedCode = new System.Text.StringBuilder();
        string postStatementComments = "";
        // Entries may still end in '\r'; each iteration trims it before matching.
        System.Collections.Generic.List<string> allLines = new System.Collections.Generic.List<string>(VBTextHelper._g3972(code));

        System.Collections.Generic.List<string>
                                  beforeInterfaceCommentLines = new System.Collections.Generic.List<string>();
        System.Collections.Generic.List<string>
                                  insideInterfaceCommentLines = new System.Collections.Generic.List<string>();
        System.Collections.Generic.Stack<string>
                                  enclosingNamespaceAndClassNameStack =
                                       new System.Collections.Generic.Stack<string>();
        // A non-empty _g5004._g4759._g732 seeds the stack, so it is part of the input that
        // _g3222._g3307 receives for every type.
        if (_g5004._g4759._g732.Length > 0)
        {
            enclosingNamespaceAndClassNameStack.Push(_g5004._g4759._g732);
        }

        // Set at the first module header, type header or matching _g4531 header and never cleared
        // afterward; from then on, comment lines go to the inside list rather than the preamble
        // list.
        bool lineCommented = false;
        // Starts at -1 because the loop increments first. After a lifted type it is set to that
        // type's end line, which the next increment steps past.
        int lineNumber = -1;

        while (lineNumber < allLines.Count - 1)
        {
            // Stops at once with code unchanged; interfaceFound keeps whatever value it had
            // reached.
            if (App._g62)
                return;
            lineNumber++;

            string line = allLines[lineNumber].TrimEnd('\r');
            bool isStatement = true;
            if (lineCommented)
            {
                // Comment lines go to the inside list. A blank line joins only after a comment is
                // already there, so leading blanks are left out of the list but still copied to
                // the output.
                if (VBTextHelper.Copyright_LorriVik_g3976(line, 0, _g328._g330, true, true,
                                                                          true))
                {
                    insideInterfaceCommentLines.Add(line);
                    isStatement = false;
                }
                else if (line.Trim().Length == 0)
                {
                    if (insideInterfaceCommentLines.Count > 0)
                        insideInterfaceCommentLines.Add(line);
                    isStatement = false;
                }
            }
            else if (VBTextHelper.Copyright_LorriVik_g3976(line, 0, VisualBasicKeywords._g4140 + " ", true,
                                                                     false, false))
            {
                beforeInterfaceCommentLines.Add(line);
                isStatement = false;
            }
            else if (VBTextHelper.Copyright_LorriVik_g3976(line, 0, _g328._g330, true, true, true))
            {
                beforeInterfaceCommentLines.Add(line);
                isStatement = false;
            }
            else if (line.Trim().Length == 0)
            {
                beforeInterfaceCommentLines.Add(line);
                isStatement = false;
            }

            if (isStatement)
            {
                // The trailing comment is moved out of line into postStatementComments, so the
                // header tests below see only code; it is written back after the line.
                _g328._g337(ref line, out postStatementComments);

                if (line.Trim() == VisualBasicKeywords.Copyright_LorriVik_g4106)
                {
                    if (enclosingNamespaceAndClassNameStack.Count > 0)
                    {
                        // The Count check keeps an end line with no matching push from throwing on
                        // an empty Stack.Pop.
                        enclosingNamespaceAndClassNameStack.Pop();
                    }
                }
                else if (Copyright_LorriVik_g4531._g4573(line) || Copyright_LorriVik_g4531.
                                           Copyright_LorriVik_g4566(line) ||
                                        Copyright_LorriVik_g4531._g4564(line))
                {
                    // These headers stay in the output and count as remaining type code, which
                    // decides at the end whether code is rewritten.
                    interfaceStillExists = true;
                    lineCommented = true;
                }
                else if (VBTextHelper.Copyright_LorriVik_g3976(line, 0,
                                       VisualBasicKeywords._g4155 + " ", true, false, true))
                {
                    // A module header stays in the output but pushes its name, so types inside it
                    // get a qualified key.
                    lineCommented = true;
                    string enclosingModuleName = Copyright_LorriVik_g4531._g4610(line);
                    enclosingNamespaceAndClassNameStack.Push(enclosingModuleName);
                }
                else
                {
                    bool classType = false;
                    bool structType = false;
                    bool interfaceType = false;
                    if (Copyright_LorriVik_g4531._g4563(line)) // class
                    {
                        classType = true;
                    }
                    else if (Copyright_LorriVik_g4531._g4565(line)) // struct
                    {
                        structType = true;
                    }
                    else if (Copyright_LorriVik_g4531._g4567(line)) // interface
                    {
                        interfaceType = true;
                    }

                    if (classType || structType || interfaceType)
                    {
                        lineCommented = true;

                        string enclosingClassName = _g3222._g3307(enclosingNamespaceAndClassNameStack);
                        string typeName;
                        _g469 typeToConvert;
                        if (classType)
                        {
                            typeName = Copyright_LorriVik_g4531._g4599(line);
                            typeToConvert = _g469.ClassType;
                        }
                        else if (structType)
                        {
                            typeName = Copyright_LorriVik_g4531._g4574(line);
                            typeToConvert = _g469.DotNetStructType;
                        }
                        else
                        {
                            typeName = Copyright_LorriVik_g4531._g4575(line);
                            typeToConvert = _g469.InterfaceType;
                        }

                        string nameOfTypeWithMethodsToConvert;
                        // Example: enclosingClassName M and typeName C give the key M.C; at top
                        // level the key is just C.
                        if (enclosingClassName.Length > 0)
                        {
                            nameOfTypeWithMethodsToConvert = enclosingClassName + "." + typeName;
                        }
                        else
                        {
                            nameOfTypeWithMethodsToConvert = typeName;
                        }
                        // A type is lifted when its header contains _g4171 or its qualified name
                        // is in fullyQualifiedTypeNames; otherwise it stays in the text.
                        if (VBTextHelper._g4000(line, VisualBasicKeywords.Copyright_LorriVik_g4171, 0, true) > -1 || (fullyQualifiedTypeNames != null
                                 && fullyQualifiedTypeNames.Contains(nameOfTypeWithMethodsToConvert)))
                        {
                            string accessSpecifierAndOtherInfo;
                            if (enclosingClassName.Length > 0)
                            {
                                nameOfTypeWithMethodsToConvert = enclosingClassName + "." + typeName;
                            }
                            else
                            {
                                nameOfTypeWithMethodsToConvert = typeName;
                            }


                            // For a generic header, the (Of ...) text is cut out into
                            // genericTypeParameters, and the text before it becomes
                            // accessSpecifierAndOtherInfo. The key gets a suffix from the number
                            // of comma-separated pieces in the type parameter text: " - generic"
                            // for one piece and, for example, " - generic 2" for two. Generic and
                            // non-generic types of one name therefore get separate entries.
                            int indexOfGenericTypeParameters = VBTextHelper._g3999(line, "(Of", 0, false, true);
                            string genericTypeParameters;
                            if (indexOfGenericTypeParameters > -1)
                            {
                                int indexOfClosingParenthesisOfOf =
                                                 _g432._g440(line,
                                                                                indexOfGenericTypeParameters);
                                // The length 1 + close - open keeps both parentheses: with open at
                                // 7 and close at 16, 10 characters are taken.
                                genericTypeParameters = line.Substring(indexOfGenericTypeParameters,
                                           1 + indexOfClosingParenthesisOfOf - indexOfGenericTypeParameters);
                                accessSpecifierAndOtherInfo = line.Substring(0, indexOfGenericTypeParameters).TrimEnd();
                                string typeParameters = _g432._g437(genericTypeParameters,
                                                            indexOfGenericTypeParameters, indexOfClosingParenthesisOfOf);
                                int numberOfTypeParameters =
                                         VBTextHelper.Copyright_LorriVik_g3996(typeParameters, ',', false).Length;
                                if (numberOfTypeParameters == 1)
                                    nameOfTypeWithMethodsToConvert += " - generic";
                                else
                                    nameOfTypeWithMethodsToConvert +=
                                        " - generic " + numberOfTypeParameters.ToString();
                            }
                            else
                            {
                                genericTypeParameters = "";
                                accessSpecifierAndOtherInfo = line;
                            }


                            // State for the forward scan: the base line, the constraint text, the
                            // end line index (-1 until it is found), the body lines, two flags,
                            // and a depth counter for nested types of the same kind.
                            string baseTypeDeclaration = "";
                            string typeConstraints = "";
                            int lineIndexOfClosingParenthesisOfType = -1;
                            System.Collections.Generic.List<string>
                                            insideTypeLinesForConversion = new System.Collections.Generic.List<string>();
                            bool foundBaseOrConstraint = false;
                            bool foundImplementation = false;
                            int nestingLevel = 0;
                            // Starts on the line after the header. Every line up to the end line
                            // goes into the body except the base and constraint lines, which the
                            // continue statements skip; the end line itself is not added. Without
                            // a matching end line, the rest of the file becomes the body.
                            for (int lineNumberInner = lineNumber + 1; lineNumberInner < allLines.Count; lineNumberInner++)
                            {
                                // A trimmed copy with its comment removed is used only for
                                // matching; the untrimmed original line is what gets stored.
                                string lineInner = allLines[lineNumberInner].TrimEnd();
                                if (lineInner.Length > 0 && !VBTextHelper.
                                              Copyright_LorriVik_g3976(lineInner, 0, _g328._g330,
                                                           true, true, true))
                                {
                                    string temp;
                                    _g328._g337(ref lineInner, out temp);

                                    // The first _g4142 line becomes the base declaration through
                                    // _g2720._g2727. A _g4139 line is still read after it, but
                                    // once either has been seen, any later code line not starting
                                    // with '#' sets both flags, and neither kind is recognised
                                    // again.
                                    if (!foundBaseOrConstraint && VBTextHelper.Copyright_LorriVik_g3976(lineInner, 0,
                                                                      VisualBasicKeywords._g4142, true, false, true))
                                    {
                                        baseTypeDeclaration = _g2720._g2727(lineInner, -1);
                                        foundBaseOrConstraint = true;
                                        continue;
                                    }
                                    else if (!foundImplementation && VBTextHelper.Copyright_LorriVik_g3976(lineInner,
                                                        0, VisualBasicKeywords._g4139, true, false, true))
                                    {
                                        // Keeps the text after the _g4139 keyword, with leading
                                        // space trimmed.
                                        typeConstraints = lineInner.TrimStart().Substring(VisualBasicKeywords._g4139.Length).TrimStart();
                                        foundImplementation = true;
                                        foundBaseOrConstraint = true;
                                        continue;
                                    }
                                    else if ((foundImplementation || foundBaseOrConstraint)
                                             && !VBTextHelper.Copyright_LorriVik_g3976(lineInner, 0, '#', true))
                                    {
                                        foundImplementation = true;
                                        foundBaseOrConstraint = true;
                                    }

                                    // Depth is counted only for headers of the outer type's own
                                    // kind, so an end line of a different kind never closes it.
                                    // Example: class A contains class B; B's header raises the
                                    // depth to 1, B's end line lowers it to 0, and A's end line
                                    // then stops the scan.
                                    if (typeToConvert == _g469.ClassType)
                                    {
                                        if (Copyright_LorriVik_g4531._g4563(lineInner))
                                        {
                                            nestingLevel++;
                                        }
                                        else if (VBTextHelper.Copyright_LorriVik_g3976(lineInner, 0, VisualBasicKeywords._g4097, true, false, true))
                                        {
                                            if (nestingLevel == 0)
                                            {
                                                lineIndexOfClosingParenthesisOfType = lineNumberInner;
                                                break;
                                            }
                                            else
                                            {
                                                nestingLevel--;
                                            }
                                        }
                                    }
                                    else if (typeToConvert == _g469.DotNetStructType)
                                    {
                                        if (Copyright_LorriVik_g4531._g4565(lineInner))
                                        {
                                            nestingLevel++;
                                        }
                                        else if (VBTextHelper.Copyright_LorriVik_g3976(lineInner, 0, VisualBasicKeywords._g4112, true, false, true))
                                        {
                                            if (nestingLevel == 0)
                                            {
                                                lineIndexOfClosingParenthesisOfType = lineNumberInner;
                                                break;
                                            }
                                            else
                                            {
                                                nestingLevel--;
                                            }
                                        }
                                    }
                                    else if (typeToConvert == _g469.InterfaceType)
                                    {
                                        if (Copyright_LorriVik_g4531._g4567(lineInner))
                                        {
                                            nestingLevel++;
                                        }
                                        else if (VBTextHelper.Copyright_LorriVik_g3976(lineInner, 0, VisualBasicKeywords._g4104, true, false, true))
                                        {
                                            if (nestingLevel == 0)
                                            {
                                                lineIndexOfClosingParenthesisOfType = lineNumberInner;
                                                break;
                                            }
                                            else
                                            {
                                                nestingLevel--;
                                            }
                                        }
                                    }
                                }

                                insideTypeLinesForConversion.Add(allLines[lineNumberInner]);
                            }

                            if (interfaceNameToInterface.ContainsKey(nameOfTypeWithMethodsToConvert))
                            {
                                // The type was declared before, so this declaration is merged into it.
                                interfaceNameToInterface[nameOfTypeWithMethodsToConvert].
                                                _g794(accessSpecifierAndOtherInfo, genericTypeParameters, "",
                                                             beforeInterfaceCommentLines, insideInterfaceCommentLines,
                                                             baseTypeDeclaration, typeConstraints,
                                                             insideTypeLinesForConversion);
                            }
                            else
                            {
                                // A new entry also gets the source file's directory, the encoding
                                // and the current enclosing-name stack.
                                string sourceDirectory = System.IO.Path.GetDirectoryName(filePath);

                                interfaceNameToInterface.Add(nameOfTypeWithMethodsToConvert,
                                             new _g780(typeToConvert, accessSpecifierAndOtherInfo,
                                                                genericTypeParameters, "", beforeInterfaceCommentLines,
                                                                insideInterfaceCommentLines, baseTypeDeclaration,
                                                                typeConstraints, insideTypeLinesForConversion,
                                                                enclosingNamespaceAndClassNameStack, sourceDirectory,
                                                                encoding));
                            }
                            // Emptied so that the next type collects its own inside comments.
                            insideInterfaceCommentLines.Clear();
                            insideTypeLinesForConversion.Clear();
                            // Move to the closing line of this type, or to the end when there is none.
                            lineNumber = lineIndexOfClosingParenthesisOfType == -1
                                ? allLines.Count - 1
                                : lineIndexOfClosingParenthesisOfType;

                            interfaceFound = true;
                            // Skips the append below, so none of the lifted type's lines reach
                            // convertedCode.
                            continue;
                        }

                        // A type that is not lifted stays in the text and counts as remaining type
                        // code.
                        interfaceStillExists = true;
                    }
                }
            }

            if (lineNumber == 0)
            {
                convertedCode.Append(line);
            }
            else
            {
                convertedCode.Append(Environment.NewLine + line);
            }


            // The removed trailing comment goes back after the line, preceded by a space and
            // _g328._g330, and is then cleared so it is not repeated on the next line.
            if (postStatementComments.Length > 0)
            {
                convertedCode.Append(" " + _g328._g330 + postStatementComments);
                postStatementComments = "";
            }
        }

        // code is replaced only when a type was lifted and some type code remains. If every type
        // was lifted, unableToConvert is set and code is left as passed in.
        if (interfaceFound)
        {
            if (interfaceStillExists)
            {
                code = convertedCode.ToString();
            }
            else
            {
                unableToConvert = true;
            }
        }
    }
}
