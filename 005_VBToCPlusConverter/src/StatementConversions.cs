/*
 * Rewrites one VB statement, held in a string passed by ref, into text for the target language
 * chosen by the App.targetCPP, App.targetCS and App.targetJava flags. Each public method looks for
 * one construct: initializer lists, NameOf, const Char declarations, ReDim and ReDim Preserve,
 * negated literals before ToString, Await, integer division, integer-by-integer division, MDI
 * names, ToCharArray comparisons, AddressOf, "(Of" generics and member calls. It splices the
 * replacement text into the string in place. The scanning loops resume at currPos + 1 after each
 * edit and return early once App.stopConversion is set. Beyond the string, the methods read
 * ConversionState.CurrentScope and record side effects through ConversionNotes and
 * HelperClassUsage.
 */
using System;
using System.Collections.Generic;

internal static partial class StatementConversions
{
    /// <summary>
    /// Token that ConvertIntDiv searches for and turns into "/" with operands made integral.
    /// </summary>
    public const string IntDivMarker = "TangibleIntDiv";
    public const string WithinLoop = "WithinLoop";
    private const string ConvertToStringTemp = "Convert.ToStringTemp";
    public const string PlaceholderNewAssignment = "foo = new ";

    /// <summary>
    /// Converts each element of the brace initializer whose opening brace is at initPos, for an
    /// array, multi-dimension array or dictionary named variableName. semicolonPos marks the end of
    /// the replaced span on entry and is recomputed as the initializer's closing position after a
    /// rewrite. One element that cannot be converted leaves the whole initializer unchanged.
    /// </summary>
    public static void ConvertNamedDimensionArrayInitializations(ref string mainBlockStr, string variableName, VariableType varType, int initPos, ref int semicolonPos)
    {
        // With no variable name nothing is converted.
        if (variableName.Length == 0)
            return;

        // assignment is the text between the braces, used for the final comparison and split into
        // elements.
        string assignment = BlockUtilities.GetBlockContents(mainBlockStr, initPos);

        if (assignment.Length > 0)
        {
            string newAssignment = "";
            string[] values = StringUtilities.TrySplit(assignment, ',', false);
            string value = "";
            bool unConvertible = false;
            for (int i = 0; i < values.Length; i++)
            {
                // Elements are rejoined with ", " whatever the source spacing, so "1,2" becomes
                // "1, 2", differs from assignment and is written back even if no element itself
                // changed.
                if (i > 0)
                    value += ", ";
                string value2 = values[i].Trim();

                // A nested "{...}" row of a multi-dimension array is converted by recursion:
                // startPos is its closing brace, startPos2 the matching opening brace, and value2
                // is rewritten in place before being appended as is.
                if (varType == VariableType.ArrayType && value2.EndsWith("}"))
                {
                    int startPos = value2.Length - 1;
                    int startPos2 = BlockUtilities.GetBlockStartPos(value2, startPos);
                    if (App.stopConversion)
                        return;
                    ConvertNamedDimensionArrayInitializations(ref value2, variableName, varType, startPos2, ref startPos);

                    value += value2;
                    continue;
                }
                else if (varType == VariableType.SingleDimensionArrayType && value2.StartsWith("{"))
                {
                    unConvertible = true;
                    break;
                }
                else if (varType == VariableType.DictionaryType && (!value2.StartsWith("{") || !value2.EndsWith("}")))
                {
                    unConvertible = true;
                    break;
                }

                string[] keyValue = null; // for Dictionary
                string initVal;
                if (varType == VariableType.SingleDimensionArrayType || varType == VariableType.ArrayType)
                    initVal = value2;
                else // Dictionary
                {
                    // Takes the text inside the pair's braces; only a split into exactly two parts
                    // is accepted, and only the value part is converted while the key is kept
                    // trimmed.
                    string dictValue = BlockUtilities.GetBlockContents(value2, 0, value2.Length - 1);
                    if (dictValue.Length > 0)
                    {
                        keyValue = StringUtilities.TrySplit(dictValue, ',', false);
                        if (keyValue.Length == 2)
                            initVal = keyValue[1].Trim();
                        else
                        {
                            unConvertible = true;
                            break;
                        }
                    }
                    else
                    {
                        unConvertible = true;
                        break;
                    }
                }

                // A fresh converter with an empty assignment text is built for each element, so no
                // state carries from one element to the next.
                ExpressionConverter converter = new ExpressionConverter(variableName, newAssignment, "");
                converter.ConvertExpression(ref initVal, false);
                if (varType == VariableType.SingleDimensionArrayType || varType == VariableType.ArrayType)
                    value += initVal;
                else // Dictionary
                    value = value + "{" + keyValue[0].Trim() + ", " + initVal + "}";
            }

            // Nothing is written back when any element failed or the rebuilt text equals the
            // original contents.
            if (!unConvertible && value != assignment)
            {
                // Replaces only the characters after the opening brace and before semicolonPos, so
                // the braces and any later text survive.
                mainBlockStr = StringUtilities.ReplaceExprStr(mainBlockStr, initPos + 1, semicolonPos - initPos - 1, value);
                semicolonPos = BlockUtilities.GetBlockEndPos(mainBlockStr, initPos);
            }
        }
    }

    /// <summary>
    /// Rewrites single-argument NameOf(...) calls. For C# only the keyword is renamed to nameof and
    /// the argument is kept. For other targets the whole call through its closing parenthesis
    /// becomes a quoted string of the name taken from the argument.
    /// </summary>
    public static void ConvertNameOf(ref string mainBlockStr)
    {
        // A statement without '(' cannot hold a call, so it is skipped without scanning.
        if (mainBlockStr.IndexOf('(') == -1)
            return;

        int currPos = -1;
        while ((currPos = StringUtilities.FindIdentifier(mainBlockStr, "NameOf", currPos + 1, true)) > -1)
        {
            if (App.stopConversion)
                return;

            // NameOf that is not followed by '(' as its next non-blank character is left
            // untouched.
            if (StringUtilities.GetNextNonBlankChar(mainBlockStr, currPos + "NameOf".Length) == '(')
            {
                // Because the next non-blank character is '(', the first '(' after currPos is that
                // call's own parenthesis.
                int openParenPos = mainBlockStr.IndexOf('(', currPos);

                int closeParenPos = BlockUtilities.GetBlockEndPos(mainBlockStr, openParenPos);
                // An unbalanced call, where no closing parenthesis is found, is skipped.
                if (closeParenPos > -1)
                {
                    string paramStr = BlockUtilities.GetBlockContents(mainBlockStr, openParenPos, closeParenPos);
                    if (paramStr.Length > 0 && StringUtilities.TrySplit(paramStr, ',', false).Length == 1)
                    {
                        // A local variable, declared or in use, that is named NameOf keeps its
                        // name and is not treated as the operator.
                        if (!ConversionState.CurrentScope.IsVariableName("NameOf") && !ConversionState.CurrentScope.MainStrHasVariable("NameOf") && !ConversionState.CurrentScope.DeclarationHasVariable("NameOf"))
                        {
                            if (App.targetCS)
                                mainBlockStr = StringUtilities.ReplaceExprStr(mainBlockStr, currPos, "NameOf".Length, "nameof");
                            else
                            {
                                string paramName = ExpressionUtilities.GetNameFromExpression(paramStr);
                                // When no name can be taken from the argument, the call stays as
                                // written.
                                if (paramName.Length > 0)
                                    mainBlockStr = StringUtilities.ReplaceExprStr(mainBlockStr, currPos, (1 + closeParenPos - currPos), "\"" + paramName + "\"");
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Spelling of the ToChar call for the current target: scope operator for C++, fully qualified
    /// for C#, plain otherwise.
    /// </summary>
    private static string ConvertToCharFunctionName
    {
        get
        {
            if (App.targetCPP)
                return "Convert::ToChar";
            if (App.targetCS)
                return "System.Convert.ToChar";
            return "Convert.ToChar";
        }
    }

    /// <summary>
    /// When the initializer from exprStartPos calls the ToChar function, drops or changes a leading
    /// "const &lt;char type&gt;" on the declaration. equalsPos and exprStartPos are shifted to
    /// match the edited text.
    /// </summary>
    public static void ConvertConstCharValues(ref string mainBlockStr, string varName, ref int equalsPos, ref int exprStartPos)
    {
        if (StringHelper.IndexOfWholeWord(mainBlockStr, ConvertToCharFunctionName, exprStartPos) > -1)
        {
            // Requires an equals sign past position 0 with "const" plus the target char type name
            // directly before the variable.
            if (equalsPos > 0 && StringUtilities.IdentifierPrecedes(mainBlockStr, equalsPos - 1, "const " + TypeUtilities.ConvertSimpleTypeName(SimpleType.Char), true, false, true))
            {
                int constPos = StringHelper.RevIndexOfWholeWord(mainBlockStr, "const", equalsPos);

                // When only whitespace precedes const, "const " (6 characters) is removed; an
                // equals sign at 13 moves back to 7.
                if (constPos == 0 || mainBlockStr.Substring(0, constPos).Trim().Length == 0)
                {
                    mainBlockStr = mainBlockStr.Remove(constPos, "const".Length + 1);
                    equalsPos = equalsPos - ("const".Length + 1);
                    exprStartPos = equalsPos + varName.Length;
                }
                else
                {
                    mainBlockStr = StringUtilities.ReplaceExprStr(mainBlockStr, constPos, "const".Length, "static");
                    equalsPos = (equalsPos + 1);
                    exprStartPos = equalsPos + varName.Length;
                }
            }

        }
    }

    /// <summary>
    /// Turns a ReDim or ReDim Preserve statement for varName into target code built from typeName
    /// and brackets. Returns true when mainBlockStr was rewritten. Returns false with the original
    /// text restored when the statement does not fit or the target cannot express it.
    /// </summary>
    public static bool ConvertReDimStatement(ref string mainBlockStr, string varName, int currPos, string typeName, string brackets)
    {
        if (StringUtilities.IdentifierFollows(mainBlockStr, 0, Keywords.ReDim, true, false, true))
        {
            bool appendClassParens = false;
            string className = "";
            // Without any ')' there are no bounds, and the method reports no conversion.
            int parenPos = mainBlockStr.LastIndexOf(')');
            if (parenPos > -1)
            {
                // Copy kept so every declined path can restore the statement exactly.
                string mainBlockStrSave = mainBlockStr;
                int separatorPos = mainBlockStr.LastIndexOf('.');

                int blockStart;
                // The search for the first '(' starts after the last '.' when that dot lies past
                // currPos, so qualifier text before it is not mistaken for a parameter list.
                if (separatorPos > currPos)
                    blockStart = mainBlockStr.IndexOf('(', separatorPos);
                else
                    blockStart = mainBlockStr.IndexOf('(', currPos);
                int lastBlockStart = BlockUtilities.GetBlockStartPos(mainBlockStr, parenPos);
                // An earlier parenthesised segment before the last block is cut out into className
                // and re-attached after varName later, leaving only the bounds block for
                // ExtractArrayBounds.
                if (blockStart > -1 && blockStart < lastBlockStart)
                {
                    appendClassParens = true;
                    className = mainBlockStr.Substring(blockStart, lastBlockStart - blockStart);
                    mainBlockStr = mainBlockStr.Substring(0, blockStart) + mainBlockStr.Substring(lastBlockStart);
                }

                string className2;
                // Pulls the bounds into className2; the rest of the statement must then end with
                // varName.
                ExtractArrayBounds(ref mainBlockStr, out className2, varName);

                if (!StringUtilities.IdentifierPrecedes(mainBlockStr, mainBlockStr.Length - 1, varName, true, true, false))
                {
                    // Statement does not end with the variable after extraction, so it is not a
                    // form handled here.
                    mainBlockStr = mainBlockStrSave;
                    return false;
                }
                else if (StringUtilities.IdentifierFollows(mainBlockStr, 0, Keywords.ReDimPreserve, true, false, true))
                {
                    // idPos skips the keyword and its following space, so redimArgStr is the array
                    // expression being resized.
                    int idPos = StringUtilities.FindIdentifier(mainBlockStr, Keywords.ReDimPreserve + " ", 0, true) + 1 + Keywords.ReDimPreserve.Length;
                    string redimArgStr = mainBlockStr.Substring(idPos);
                    if (appendClassParens)
                        redimArgStr += className;
                    string prefixStr = StringUtilities.GetIndentation(mainBlockStr);
                    if (App.targetCS)
                    {
                        string type = ConverterUtilities.StripPlaceHolder(className2);
                        // One dimension without a cut-out segment maps to System.Array.Resize,
                        // passing the bounds text without its first and last characters.
                        if (type.IndexOf(',') == -1 && !appendClassParens)
                            mainBlockStr = prefixStr + "System.Array.Resize(ref " + redimArgStr + ", " + className2.Substring(1, className2.Length - 2) + ")";
                        else
                        {
                            // Otherwise a temp array of the new size is created, the old contents
                            // are copied over when the old array is not null, and the temp is
                            // assigned back; an incomplete-conversion note is reported.
                            string tempVarName = TargetCodeSettings.TempArrayVarName;
                            ConversionNotes.ReportIncompleteConversion(IncompleteConversion.BlockReproducesReDimPreserve);
                            mainBlockStr = prefixStr + typeName + brackets + type + " " + tempVarName + " = new " + typeName + brackets + className2 + ";";
                            mainBlockStr = mainBlockStr + "\r\n" + prefixStr + "if (" + redimArgStr + " != null)";
                            // Dimension count is commas in the stripped type plus one, so one
                            // comma gives 2 dimensions.
                            int dims = 1 + StringUtilities.CountChar(type, ',');
                            if (dims == 1)
                            {
                                mainBlockStr = mainBlockStr + "\r\n" + prefixStr + "{";
                                mainBlockStr = mainBlockStr + "\r\n" + prefixStr + TargetCodeSettings.IndentOneTab + "System.Array.Copy(" + redimArgStr + ", " + tempVarName + ", System.Math.Min(" + redimArgStr + ".Length, " + tempVarName + ".Length));";
                                mainBlockStr = mainBlockStr + "\r\n" + prefixStr + "}";
                            }
                            else // multi-dimension ReDim Preserve
                            {
                                mainBlockStr = mainBlockStr + "\r\n" + prefixStr + "{";
                                string endIndices = "[";
                                string loopIndent = prefixStr;
                                // With dims 2 this emits: for Dimension0 below old.GetLength(0),
                                // then CopyLength = min of both GetLength(1), then for Dimension1
                                // below CopyLength, temp[Dimension0, Dimension1] = old[Dimension0,
                                // Dimension1]. Each level adds one tab of indentation.
                                for (int i = 0; i < dims; i++)
                                {
                                    loopIndent += TargetCodeSettings.IndentOneTab;
                                    if (i == 0)
                                        endIndices = endIndices + "Dimension" + i.ToString();
                                    else
                                        endIndices = endIndices + ", Dimension" + i.ToString();
                                    if (i == dims - 1)
                                    {
                                        mainBlockStr = mainBlockStr + "\r\n" + loopIndent + "int CopyLength = System.Math.Min(" + redimArgStr + ".GetLength(" + i.ToString() + "), " + tempVarName + ".GetLength(" + i.ToString() + "));";
                                        mainBlockStr = mainBlockStr + "\r\n" + loopIndent + "for (int Dimension" + i.ToString() + " = 0; Dimension" + i.ToString() + " < CopyLength" + "; Dimension" + i.ToString() + "++)";
                                        mainBlockStr = mainBlockStr + "\r\n" + loopIndent + "{";
                                        endIndices += "]";
                                        loopIndent += TargetCodeSettings.IndentOneTab;
                                        mainBlockStr = mainBlockStr + "\r\n" + loopIndent + tempVarName + endIndices + " = " + redimArgStr + endIndices + ";";
                                    }
                                    else
                                    {
                                        mainBlockStr = mainBlockStr + "\r\n" + loopIndent + "for (int Dimension" + i.ToString() + " = 0; Dimension" + i.ToString() + " < " + redimArgStr + ".GetLength(" + i.ToString() + "); " + "Dimension" + i.ToString() + "++)";
                                        mainBlockStr = mainBlockStr + "\r\n" + loopIndent + "{";
                                    }
                                }
                                // Closes each opened loop, removing one tab per level and never
                                // going below an empty indent.
                                for (int i = dims - 1; i >= 0; i--)
                                {
                                    if (loopIndent.Length - TargetCodeSettings.IndentOneTab.Length > 0)
                                        loopIndent = loopIndent.Substring(0, loopIndent.Length - TargetCodeSettings.IndentOneTab.Length);
                                    else
                                        loopIndent = "";
                                    mainBlockStr = mainBlockStr + "\r\n" + loopIndent + "}";
                                }
                                mainBlockStr = mainBlockStr + "\r\n" + prefixStr + "}";
                            }
                            mainBlockStr = mainBlockStr + "\r\n" + prefixStr + redimArgStr + " = " + tempVarName;
                        }
                    }
                    else if (App.targetJava)
                    {
                        string type = ConverterUtilities.StripPlaceHolder(className2);
                        // More than one dimension is declined for Java, restoring the original
                        // statement.
                        if (1 + StringUtilities.CountChar(type, ',') > 1)
                        {
                            mainBlockStr = mainBlockStrSave;
                            return false; // multi-dimension resize not possible
                        }
                        string tempVarName = TargetCodeSettings.TempArrayVarName;

                        ConversionNotes.ReportIncompleteConversion(IncompleteConversion.BlockReproducesReDimPreserve);
                        // Single-dimension Java form: new temp array, System.arraycopy of the
                        // shorter length when the old array is not null, then reassignment.
                        mainBlockStr = prefixStr + typeName + brackets + type + " " + tempVarName + " = new " + typeName + brackets + className2 + ";";
                        mainBlockStr = mainBlockStr + "\r\n" + prefixStr + "if (" + redimArgStr + " != null)";
                        mainBlockStr = mainBlockStr + "\r\n" + prefixStr + "{";
                        mainBlockStr = mainBlockStr + "\r\n" + prefixStr + TargetCodeSettings.IndentOneTab + "System.arraycopy(" + redimArgStr + ", 0, " + tempVarName + ", 0, Math.min(" + redimArgStr + ".length, " + tempVarName + ".length));";
                        mainBlockStr = mainBlockStr + "\r\n" + prefixStr + "}";
                        mainBlockStr = mainBlockStr + "\r\n" + prefixStr + redimArgStr + " = " + tempVarName;
                    }
                    else
                    {
                        mainBlockStr = mainBlockStrSave;
                        return false;
                    }
                }
                else // ReDim
                {
                    // Plain ReDim: the keyword is dropped, varName becomes "varName = new typeName
                    // brackets", and the extracted bounds are appended at the end.
                    mainBlockStr = StringUtilities.ReplaceIdentifier(mainBlockStr, Keywords.ReDim + " ", "", false, false, true);
                    if (appendClassParens)
                        mainBlockStr = StringUtilities.ReplaceIdentifier(mainBlockStr, varName, varName + className + " = new " + typeName + brackets, false, false, false);
                    else
                        mainBlockStr = StringUtilities.ReplaceIdentifier(mainBlockStr, varName, varName + " = new " + typeName + brackets, false, false, false);
                    mainBlockStr = mainBlockStr + className2;
                }
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Wraps a negated integer literal that is directly followed by ".ToString()" in parentheses,
    /// so "x = -5.ToString()" becomes "x = (-5).ToString()". The quick check needs '-', '.' and '('
    /// to be present before any scan.
    /// </summary>
    public static void ConvertExpressionsWithNegativeNumberToStringCall(ref string mainBlockStr)
    {
        if (mainBlockStr.IndexOf('-') > -1 && mainBlockStr.IndexOf('.') > -1 && mainBlockStr.IndexOf('(') > -1)
        {
            int currPos = -1;
            while ((currPos = StringUtilities.FindInCode(mainBlockStr, ".ToString()", currPos + 1, false, true)) > -1)
            {
                if (App.stopConversion)
                    return;

                bool digitFound = false;
                // Walks back over the digits before ".ToString()"; the first non-digit stops the
                // scan unless it is a '-' after at least one digit. Scanning stops above index 0,
                // so a '-' at the very start is not examined.
                for (int pos = currPos - 1; pos > 0; pos--)
                {
                    if (digitFound)
                    {
                        if (mainBlockStr[pos] == '-')
                        {
                            // The ')' is inserted first at the later position so the earlier '('
                            // position stays valid; currPos then advances by 2 past the two
                            // inserted characters.
                            mainBlockStr = mainBlockStr.Insert(currPos, ")");
                            mainBlockStr = mainBlockStr.Insert(pos, "(");
                            currPos = currPos + 2;
                            break;
                        }
                    }
                    if (char.IsDigit(mainBlockStr[pos]))
                        digitFound = true;
                    else
                        break;
                }
            }
        }
    }
    /// <summary>
    /// Reports at most one NoEquivalentToAwait note per call, at the first Await found in a context
    /// judged incompatible; the string itself is not changed.
    /// </summary>
    public static void ReportIncompatibleAwait(ref string mainBlockStr)
    {
        int currPos = -1;
        while ((currPos = StringUtilities.FindIdentifier(mainBlockStr, "Await", currPos + 1, false)) > -1)
        {
            if (ConverterUtilities.AwaitIsInIncompatibleCode(mainBlockStr, currPos))
            {
                ConversionNotes.ReportIncompleteConversion(IncompleteConversion.NoEquivalentToAwait);
                break;
            }
        }
    }
    /// <summary>
    /// Replaces each IntDivMarker with "/". Any operand that is untyped or Double, Float or Decimal
    /// is wrapped in the floating-point helper's ToInt32 and the helper's use is recorded. With x
    /// untyped and 2 typed as an integer, the result is "Helper::ToInt32(x) / 2".
    /// </summary>
    public static void ConvertIntDiv(ref string mainBlockStr)
    {
        int currPos = -1;
        while ((currPos = StringUtilities.FindInCode(mainBlockStr, IntDivMarker, currPos + 1, false, true)) > -1)
        {
            if (App.stopConversion)
                return;
            mainBlockStr = StringUtilities.ReplaceExprStr(mainBlockStr, currPos, IntDivMarker.Length, "/");
            // Operands are read around currPos after the marker has been turned into "/"; an empty
            // operand on either side leaves the bare "/".
            string arg1 = ExpressionUtilities.GetLeftOperand(mainBlockStr, currPos, OperandStopFlags.None).Trim();
            if (arg1.Length > 0)
            {
                string arg2 = ExpressionUtilities.GetRightOperand(mainBlockStr, currPos, OperandStopFlags.None).Trim();
                if (arg2.Length > 0)
                {
                    string arg1TypeName, arg1TypeParams, arg1VarNameOrLitVal;
                    bool arg1Okay = TypeUtilities.ValueIsTyped(arg1, out arg1TypeName, out arg1TypeParams, out arg1VarNameOrLitVal, false, false);
                    SimpleType arg1Type;
                    if (arg1TypeName.Length > 0)
                        arg1Type = TypeUtilities.ConvertToSimpleType(arg1TypeName);
                    else
                        arg1Type = SimpleType.None;

                    string arg2TypeName, arg2TypeParams, arg2VarNameOrLitVal;
                    bool arg2Okay = TypeUtilities.ValueIsTyped(arg2, out arg2TypeName, out arg2TypeParams, out arg2VarNameOrLitVal, false, false);
                    SimpleType arg2Type;
                    if (arg2TypeName.Length > 0)
                        arg2Type = TypeUtilities.ConvertToSimpleType(arg2TypeName);
                    else
                        arg2Type = SimpleType.None;

                    // An operand whose type cannot be determined is treated as real, so it gets
                    // wrapped too.
                    bool arg1IsRealValue = !arg1Okay || arg1Type == SimpleType.Double || arg1Type == SimpleType.Float || arg1Type == SimpleType.Decimal;
                    bool arg2IsRealValue = !arg2Okay || arg2Type == SimpleType.Double || arg2Type == SimpleType.Float || arg2Type == SimpleType.Decimal;

                    if (arg1IsRealValue || arg2IsRealValue)
                    {
                        // The span from the left operand's start to the right operand's end, found
                        // as whole words near currPos, is replaced by the rebuilt division.
                        int arg1StartPos = StringHelper.RevIndexOfWholeWord(mainBlockStr, arg1, currPos);
                        int arg2EndPos = StringHelper.IndexOfWholeWord(mainBlockStr, arg2, currPos) + arg2.Length;
                        string divExpr = (arg1IsRealValue ? DotNetToCPlusHelperClasses.FloatingPointToIntegerHelperClassName + "::ToInt32(" + ExpressionUtilities.FormFunctionArgument(arg1) + ")" : arg1)
                            + " / " + (arg2IsRealValue ? DotNetToCPlusHelperClasses.FloatingPointToIntegerHelperClassName + "::ToInt32(" + ExpressionUtilities.FormFunctionArgument(arg2) + ")" : arg2);

                        HelperClassUsage.ReportUse(HelperClass.FloatingPointToIntegerHelper);
                        mainBlockStr = StringUtilities.ReplaceExprStr(mainBlockStr, arg1StartPos, arg2EndPos - arg1StartPos, divExpr);
                    }
                }
            }
        }
    }

    /// <summary>
    /// For each "/" in code, outside strings and not part of "/=", where both operands are integer
    /// values, makes the division yield a floating-point result. A numeric literal divisor gets
    /// ".0", or "F" for a Float destination. Any other divisor is cast, with static_cast for C++ or
    /// a C-style cast otherwise. operatorMode takes the destination as the rightmost identifier
    /// before '=' instead of the whole left side.
    /// </summary>
    public static void ConvertExplicitFloatValues(ref string mainBlockStr, bool operatorMode)
    {
        int currPos = -1;
        while ((currPos = StringUtilities.FindInCode(mainBlockStr, '/', currPos + 1)) > -1)
        {
            if (App.stopConversion)
                return;

            int nextPos = currPos + 1;
            if (nextPos >= mainBlockStr.Length || mainBlockStr[nextPos] != '=')
            {
                bool inStringValue = ConverterUtilities.IsInStringValue(mainBlockStr, currPos);
                if (!inStringValue)
                {
                    string arg1 = ExpressionUtilities.GetLeftOperand(mainBlockStr, currPos, OperandStopFlags.None).Trim();

                    if (arg1.Length > 0 && TypeUtilities.IsIntegerValue(arg1))
                    {
                        string arg2 = ExpressionUtilities.GetRightOperand(mainBlockStr, currPos, OperandStopFlags.None).Trim();

                        if (TypeUtilities.IsIntegerValue(arg2))
                        {
                            int arg1Pos = StringHelper.RevIndexOfWholeWord(mainBlockStr, arg1, currPos);
                            char opCharBefore = StringUtilities.GetPrevNonBlankChar(mainBlockStr, arg1Pos - 1);
                            // For "= -a / b" the '-' is skipped so the '=' before it is still
                            // found.
                            if (opCharBefore == '-') // get another place back
                            {
                                int prevOpCharPos = mainBlockStr.LastIndexOf('-', arg1Pos - 1);
                                opCharBefore = StringUtilities.GetPrevNonBlankChar(mainBlockStr, prevOpCharPos - 1);
                            }
                            SimpleType destType = SimpleType.None;
                            if (opCharBefore == '=')
                            {
                                int equalsPos = mainBlockStr.LastIndexOf('=', arg1Pos);
                                if (operatorMode)
                                {
                                    destType = TypeUtilities.GetSimpleTypeOfExpression(IdentifierUtilities.RightmostIdentifier(mainBlockStr, equalsPos - 1));
                                }
                                else
                                {
                                    string leftSide = mainBlockStr.Substring(0, equalsPos).Trim();
                                    destType = TypeUtilities.GetSimpleTypeOfExpression(leftSide);
                                }
                                // Assignment to an integer-typed destination keeps integer
                                // division, and the loop moves on.
                                if (TypeUtilities.IsIntegerType(destType))
                                    continue;
                            }
                            if (LiteralUtilities.IsNumericLiteral(arg2) && !LiteralUtilities.IsNonDecimalLiteral(arg2))
                            {
                                // A decimal literal that already has a '.' needs nothing; hex and
                                // other non-decimal literals take the cast paths below.
                                if (arg2.IndexOf('.') == -1)
                                {
                                    int val2EndPos = StringHelper.IndexOfWholeWord(mainBlockStr, arg2, currPos) + arg2.Length;
                                    if (destType == SimpleType.Float)
                                        mainBlockStr = mainBlockStr.Insert(val2EndPos, "F");
                                    else
                                        mainBlockStr = mainBlockStr.Insert(val2EndPos, ".0");
                                }
                            }
                            else if (App.targetCPP)
                            {
                                // The closing ')' is inserted after the divisor first so currPos
                                // stays valid. The cast opener then goes right after '/', and a
                                // doubled space is collapsed: "a / b" becomes "a /
                                // static_cast<double>(b)".
                                int val2EndPos = StringHelper.IndexOfWholeWord(mainBlockStr, arg2, currPos) + arg2.Length;
                                mainBlockStr = mainBlockStr.Insert(val2EndPos, ")");
                                if (destType == SimpleType.Float)
                                {
                                    mainBlockStr = mainBlockStr.Insert(currPos + 1, " static_cast<float>(");
                                    mainBlockStr = StringUtilities.ReplaceIdentifier(mainBlockStr, " static_cast<float>( ", " static_cast<float>(", true, false, true);
                                }
                                else
                                {
                                    mainBlockStr = mainBlockStr.Insert(currPos + 1, " static_cast<double>(");
                                    mainBlockStr = StringUtilities.ReplaceIdentifier(mainBlockStr, " static_cast<double>( ", " static_cast<double>(", true, false, true);
                                }
                            }
                            else
                            {
                                // Other targets get a prefix cast with the space after it
                                // collapsed: "a / b" becomes "a / (double)b".
                                if (destType == SimpleType.Float)
                                {
                                    mainBlockStr = mainBlockStr.Insert(currPos + 1, " (float)");
                                    mainBlockStr = StringUtilities.ReplaceIdentifier(mainBlockStr, " (float) ", " (float)", true, false, true);
                                }
                                else
                                {
                                    mainBlockStr = mainBlockStr.Insert(currPos + 1, " (double)");
                                    mainBlockStr = StringUtilities.ReplaceIdentifier(mainBlockStr, " (double) ", " (double)", true, false, true);
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Renames the MDI-related identifiers to their Mdi spelling only when "MDI" text appears
    /// anywhere, while FromARGB is renamed to FromArgb on every call.
    /// </summary>
    public static void ConvertMDIIdentifiers(ref string mainBlockStr)
    {
        if (StringHelper.IndexOfText(mainBlockStr, "MDI") > -1)
        {
            mainBlockStr = StringUtilities.ReplaceIdentifier(mainBlockStr, "MDIParent", "MdiParent", true, false, false);
            mainBlockStr = StringUtilities.ReplaceIdentifier(mainBlockStr, "ActiveMDIChild", "ActiveMdiChild", true, false, false);
            mainBlockStr = StringUtilities.ReplaceIdentifier(mainBlockStr, "MDIList", "MdiList", true, false, false);
            mainBlockStr = StringUtilities.ReplaceIdentifier(mainBlockStr, "IsMDIContainer", "IsMdiContainer", true, false, false);
        }

        mainBlockStr = StringUtilities.ReplaceIdentifier(mainBlockStr, "FromARGB", "FromArgb", true, false, false);
    }

    /// <summary>
    /// Drops the AddressOf keyword and its trailing space, leaving only the target expression.
    /// </summary>
    public static void ConvertAddressOfExpressions(ref string mainBlockStr)
    {
        mainBlockStr = StringUtilities.ReplaceIdentifier(mainBlockStr, Keywords.AddressOf + " ", "", true, false, true);
    }

    /// <summary>
    /// For C++, "-&gt;ToCharArray(" is first changed to ".ToCharArray(". Then, where a ToCharArray
    /// call is indexed and compared with =="x", a 'c' is appended after the one-character string
    /// literal unless one is already there. So s.ToCharArray()[0] =="a" ends as =="a"c.
    /// </summary>
    public static void ConvertArrayToStringCalls(ref string mainBlockStr)
    {
        if (App.targetCPP)
            mainBlockStr = StringUtilities.ReplaceIdentifier(mainBlockStr, "->ToCharArray(", ".ToCharArray(", true, false, true);

        if (mainBlockStr.IndexOf('(') == -1 || mainBlockStr.IndexOf('.') == -1)
            return;

        int currPos = -1;
        while ((currPos = StringUtilities.FindInCode(mainBlockStr, ".ToCharArray(", currPos + 1, true, false)) > -1)
        {
            if (App.stopConversion)
                return;

            int openParenPos = mainBlockStr.IndexOf('(', currPos);
            int closeParenPos = BlockUtilities.GetBlockEndPos(mainBlockStr, openParenPos);
            // Only a call whose closing ')' is immediately followed by '[' is examined.
            if (closeParenPos != -1 && mainBlockStr.Length > closeParenPos + 1 && mainBlockStr[closeParenPos + 1] == '[')
            {
                int startOfIndexerPos = BlockUtilities.GetBlockEndPos(mainBlockStr, closeParenPos + 1);
                // The text after the indexer, with leading blanks trimmed, must begin with =="
                // exactly, with no space between == and the quote.
                if (mainBlockStr.Length > startOfIndexerPos + 1 && StringHelper.StartsWith(StringHelper.TrimStart(mainBlockStr.Substring(startOfIndexerPos + 1)), "==\""))
                {
                    int endOfStrLit = mainBlockStr.IndexOf('"', startOfIndexerPos);
                    // endOfStrLit is the opening quote; a closing quote two characters later means
                    // exactly one character sits between the quotes.
                    if (endOfStrLit + 2 < mainBlockStr.Length && mainBlockStr[endOfStrLit + 2] == '"')
                    {
                        if (endOfStrLit + 3 == mainBlockStr.Length || mainBlockStr[endOfStrLit + 3] != 'c')
                            mainBlockStr = mainBlockStr.Insert(endOfStrLit + 3, "c");
                    }
                }
            }
        }
    }

    /// <summary>
    /// For each "(Of" whose parenthesis block closes, passes the whole statement to
    /// GenericTypeConverter.ConvertGenericTypeToTargetType and discards the original type name and
    /// parameters it returns.
    /// </summary>
    public static void GenerateTargetMapForGenericTypes(ref string mainBlockStr)
    {
        if (mainBlockStr.IndexOf('(') > -1)
        {
            int currPos = -1;
            while ((currPos = StringUtilities.FindInCode(mainBlockStr, "(Of", currPos + 1, false, true)) > -1)
            {
                if (App.stopConversion)
                    return;

                if (BlockUtilities.GetBlockEndPos(mainBlockStr, currPos) > -1)
                {
                    string origTypeName, origTypeParams;
                    GenericTypeConverter.ConvertGenericTypeToTargetType(ref mainBlockStr, out origTypeName, out origTypeParams, false, -1, -1);
                }
            }
        }
    }

    /// <summary>
    /// Offers the member access to each converter in list order and returns true at the first one
    /// that rewrites it. A statement without '.', an endPos not inside the string, or a null or
    /// empty list gives false without any attempt.
    /// </summary>
    public static bool TryConvert(ref string mainBlockStr, string identifier, string qualifier, List<MemberConverter> converters, int startPos, int endPos)
    {
        if (mainBlockStr.IndexOf('.') == -1)
            return false;

        if (endPos < mainBlockStr.Length && converters != null && converters.Count > 0)
        {
            foreach (MemberConverter converter in converters)
            {
                if (converter.TryConvert(ref mainBlockStr, identifier, startPos, endPos, qualifier))
                    return true;
            }
        }
        return false;
    }
}
