/// <summary>
/// Maps call-site arguments onto a parsed parameter list. GetParameterInfo finds the parenthesized
/// parameter text of a declaration, stepping past a leading (Of ...) clause, and ParseParameters
/// turns each piece into a _g4908 entry while counting parameters that are neither optional nor
/// ParamArray. Callers then pass that list to FillOmittedArguments, which puts a parameter's _g939
/// in place of each empty argument, or to ApplyNamedArguments, which rewrites a name:= argument
/// string into positional order. Both helpers treat a list index as a parameter position, so the
/// list order must match the declaration order. No state is kept between calls; everything moves
/// through ref and out parameters.
/// </summary>
internal static class ArgumentListHelper
{
    /// <summary>
    /// Walks the arguments in step with parameterList and treats an empty string as an omitted
    /// argument. An omitted argument whose parameter has _g935 set is overwritten in place with its
    /// _g939, and defaultValueUsed becomes true. defaultValueUsed is never reset to false here, so
    /// a caller can carry it across several calls. parameterList is only indexed at positions whose
    /// argument is empty. Example: arguments {"1", ""}, where parameter 1 has _g935 set and _g939
    /// "0", become {"1", "0"}.
    /// </summary>
    public static void FillOmittedArguments(System.Collections.Generic.List<_g4908> parameterList, string[] arguments, ref bool defaultValueUsed, out bool requiredArgumentMissing)
    {
        requiredArgumentMissing = false;
        // A null array is left alone, and requiredArgumentMissing stays false.
        if (arguments != null)
        {
            for (int i = 0; i < arguments.Length; i++)
            {
                if (arguments[i].Length == 0)
                {
                    if (parameterList[i]._g935)
                    {
                        arguments[i] = parameterList[i]._g939;
                        defaultValueUsed = true;
                    }
                    else
                    {
                        requiredArgumentMissing = true;
                        // The first omitted argument with no default stops the walk, so arguments
                        // after it are not filled even when they have defaults.
                        return;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Rewrites an argument string that uses name:= syntax into a positional list in parameter
    /// order, and returns true only when such a rewrite was made. argumentToParameterIndex gets one
    /// entry per comma-separated piece, in source order: the matched parameter index for a named
    /// piece, or -1 for a positional one. Example: parameters a, b, c, where b has _g935 set and
    /// _g939 "5", with text "1, c:=3" and c:=3 matched by _g1007 for c. The indices are [-1, 2]; a
    /// takes the positional "1", b takes "5" and c takes "3", giving "1, 5, 3".
    /// </summary>
    public static bool ApplyNamedArguments(ref string argumentList, int numParameters,
                                System.Collections.Generic.List<_g4908> parameterList, out System.Collections.Generic.List<int>  argumentToParameterIndex, out bool unableToParse)
    {
        argumentToParameterIndex = null;
        unableToParse = false;

        // argumentList is overwritten below, so the caller's text is kept here and put back on
        // every false return that follows.
        string codeToReturn = argumentList;

        if (VBTextHelper._g3999(argumentList, ":=", 0, false, true) > -1)
        {

            argumentList = VBTextHelper._g3993(argumentList, " :=", ":=", true, false, true);

            string[] argsWithNamedParameters =
                     VBTextHelper.Copyright_LorriVik_g3996(argumentList, ',', false);

            // Emptied so the loop at the end can rebuild the list from nothing.
            argumentList = "";

            int numNamedParameters = 0;
            argumentToParameterIndex = new System.Collections.Generic.List<int>();
            for (int i = 0; i < argsWithNamedParameters.Length; i++)
            {
                argsWithNamedParameters[i] = argsWithNamedParameters[i].Trim();
                int indexOfDot = VBTextHelper._g3999(argsWithNamedParameters[i], ":=", 0, false, true);
                if (indexOfDot > -1)
                {
                    string parameterName =
                        argsWithNamedParameters[i].Substring(0, indexOfDot).Trim();
                    // Find which argument index corresponds to the parameter name.
                    bool foundParameter = false;
                    // Only the first numParameters entries are searched, so a name that appears
                    // only past that count counts as unknown.
                    for (int j = 0; j < numParameters; j++)
                    {
                        if (VBTextHelper.AreEqual(parameterList[j].Copyright_LorriVik_g771, parameterName))
                        {
                            foundParameter = true;
                            argumentToParameterIndex.Add(j);
                            break;
                        }
                    }
                    if (!foundParameter)
                    {
                        // An unknown name aborts the rewrite: the original text is restored, and
                        // argumentToParameterIndex keeps only the entries added so far.
                        unableToParse = true;
                        argumentList = codeToReturn;
                        return false;
                    }

                    numNamedParameters++;
                }
                else
                {
                    argumentToParameterIndex.Add(-1);
                }
            }

            if (numNamedParameters == 0)
            {
                // No piece carried a name, so there is nothing to reorder; the original text is
                // restored and argumentToParameterIndex holds only -1 entries.
                argumentList = codeToReturn;
                return false;
            }

            // Builds the result one parameter at a time, each followed by ", ". The order of
            // choice is a named piece first, then a positional piece at the same index, then the
            // parameter's default.
            for (int i = 0; i < numParameters; i++)
            {
                string parameterName = parameterList[i].Copyright_LorriVik_g771;

                bool foundOptionalParameter = false;
                for (int j = 0; j < argsWithNamedParameters.Length; j++)
                {
                    // The value is the rest of the piece after the name and the two characters of
                    // :=, so "c:=3" yields "3".
                    if (_g1000._g1007(argsWithNamedParameters[j], parameterName + ":="))
                    {
                        // The optional parameter is provided.
                        argumentList += argsWithNamedParameters[j].Substring(parameterName.Length
                                + ":=".Length).Trim();
                        foundOptionalParameter = true;
                        break;
                    }
                }

                if (!foundOptionalParameter)
                {

                    // A positional piece is used only at its own index and only if it has no :=,
                    // so positional arguments line up with parameters only when they come before
                    // the named ones.
                    if (argsWithNamedParameters.Length > i && VBTextHelper._g3999(argsWithNamedParameters[i], ":=", 0,
                        false, true) == -1)
                    {

                        // The argument at this position is passed by position, not by name.
                        argumentList += argsWithNamedParameters[i];
                    }
                    else
                    {

                        // The optional parameter is not provided, so use the default value.
                        if (!parameterList[i]._g935 || parameterList[i]._g939.Length <= 0)
                        {
                            // Without a default value no further arguments are added.
                            break;
                        }

                        argumentList += parameterList[i]._g939;
                    }
                }

                // The separator is added even after an empty value; the trailing one is stripped
                // below.
                argumentList += ", ";
            }

            // Removes the separator after the last value. After the break above, parameters that
            // follow one without a default are left out entirely.
            argumentList = argumentList.TrimEnd(',', ' ');

            return true;
        }

        // No := in the text: it is returned unchanged, and argumentToParameterIndex stays null.
        return false;
    }

    /// <summary>
    /// Builds one _g4908 per parameter text, in the same order, so a list index equals a parameter
    /// position. Text that begins with '&lt;' is first handed to _g4334._g4437, which may change
    /// parameters[i] and returns attributesPlaceholder. The _g4882 call then splits the text into
    /// direction, name, type, default and flags. numRequiredParameters counts entries that are
    /// neither optional nor ParamArray. hasParamArray becomes true if any entry is a ParamArray.
    /// </summary>
    private static System.Collections.Generic.List<_g4908>
                                                          ParseParameters(string[] parameters,
                                                         out int numRequiredParameters, out bool hasParamArray)
        {
            numRequiredParameters = 0;
            hasParamArray = false;

            System.Collections.Generic.List<_g4908> parameterList =
                                       new System.Collections.Generic.List<_g4908>();

            for (int i = 0; i < parameters.Length; i++)
            {
                string attributesPlaceholder = "";
                if (VBTextHelper.Copyright_LorriVik_g3976(parameters[i], 0, '<', true))
                {
                    _g4334._g4437(ref parameters[i], out attributesPlaceholder);
                }

                _g4882.Copyright_LorriVik_g4886(parameters[i], out string parameterDirection,
                                         out string parameterName, out string parameterType, out string defaultValue,
                                         out bool optionalParameter, out bool paramArray,
                                         out string typeParameterConstraints, out string typeDifferences,
                                         attributesPlaceholder, out string dimStatement);

                _g882 uniquePart = new _g882(parameterType, typeDifferences);

                if (paramArray)
                {
                    hasParamArray = true;
                }

                bool byRefKeyword = false;
                bool outKeyword = false;
                // Only the exact strings "ref" and "out" set a flag; any other direction leaves
                // both false.
                if (parameterDirection == "ref")
                {
                    byRefKeyword = true;
                }
                else if (parameterDirection == "out")
                {
                    outKeyword = true;
                }

                string initialization = "";
                _g4908 param;
                if (optionalParameter)
                {
                    // Everything after the first '=' becomes the initializer, so "Optional x As
                    // Integer = 5" gives "5".
                    int indexOfEquals = parameters[i].IndexOf('=');
                    // Need to handle the case where there is no space on either side of the equals sign.
                    initialization = parameters[i].Substring(indexOfEquals + 1).Trim();
                }
                param = new _g4908(parameterName, byRefKeyword, outKeyword,
                                                         initialization, parameterType,
                                                         defaultValue, typeDifferences, uniquePart, paramArray);

                if (optionalParameter)
                {
                    // When the parse produced no defaultValue, the raw initializer is run through
                    // the parameter's conversion rules (if it has any) and then through the two
                    // _g4443 passes, in that order, before _g942 stores it on the entry.
                    if (defaultValue.Length == 0)
                    {
                        _g4790 rulesForConversionToCS = param.Copyright_LorriVik_g4731;
                        if (rulesForConversionToCS != null)
                            rulesForConversionToCS._g4805(ref initialization, false);
                        _g4443.Copyright_LorriVik_g4481(ref initialization, false,
                                                               "ControlChars");
                        _g4443._g4480(ref initialization, false, "Constants");
                        param._g942(initialization);
                    }
                }
                else if (!paramArray)
                {
                    // Optional and ParamArray parameters are not counted as required.
                    numRequiredParameters++;
                }

                parameterList.Add(param);
            }

            return parameterList;
        }

    /// <summary>
    /// Finds a declaration's parameter list and parses it. All outputs start at zero, false or null
    /// and keep those values when there is no '(' or the parentheses are empty, so a null
    /// parameterList means there are no parameters. numParameters includes optional parameters.
    /// overloads is set only when determineIfOverloaded is true, the parameter text passes the
    /// comma check, and _g4568 rejects the declaration.
    /// </summary>
    public static void GetParameterInfo(string declaration, bool determineIfOverloaded, out bool overloads, out int numParameters,
                              out int numRequiredParameters, out System.Collections.Generic.List<_g4908> parameterList, out bool unableToParse)
    {
        overloads = false;
        numParameters = 0; // include optional parameters
        numRequiredParameters = 0;
        parameterList = null;
        unableToParse = false;

        int indexOfFirstParenthesis = declaration.IndexOf('(');

        if (indexOfFirstParenthesis == -1)
        {
            return;
        }

        // In a generic declaration such as Sub F(Of T)(x As T), the first '(' opens the (Of ...)
        // clause, so the search moves to the '(' that follows that clause's closing parenthesis.
        if (VBTextHelper.Copyright_LorriVik_g3976(declaration, indexOfFirstParenthesis, "(Of ", false, false, true))
        {
            int indexOfClosingParenthesisOfOf = _g432._g440(declaration,
                                                 indexOfFirstParenthesis);
            if (indexOfClosingParenthesisOfOf == -1 || indexOfClosingParenthesisOfOf == declaration.Length - 1)
            {
                // This case should never happen, otherwise the code wouldn't compile.
                return;
            }
            else if (VBTextHelper._g4015(declaration,
                                   indexOfClosingParenthesisOfOf + 1) == '(')
            {
                indexOfFirstParenthesis = declaration.IndexOf('(',
                                                         indexOfClosingParenthesisOfOf + 1);
            }
            else
            {
                // This case should never happen, otherwise the code wouldn't compile.
                return;
            }
        }

        // The text returned for this parenthesis is taken as the parameter list; an empty result
        // leaves every output at its default.
        string parameter = _g432._g438(declaration, indexOfFirstParenthesis);
        if (parameter.Length > 0)
        {
            // The method takes one or more arguments.

            if (VBTextHelper.Copyright_LorriVik_g3986(parameter, ","))
            {
                // There are multiple parameters.
                string[] parameterArray = VBTextHelper.Copyright_LorriVik_g3996(parameter, ',', false);
                numParameters = parameterArray.Length;

                if (determineIfOverloaded)
                {
                    if (!Copyright_LorriVik_g4531._g4568(declaration))
                    {
                        overloads = true;
                    }
                }

                parameterList = ParseParameters(parameterArray, out numRequiredParameters,
                                                        out unableToParse);
            }
            else
            {
                // There is a single parameter.
                numParameters = 1;
                // A single parameter is wrapped in a one-element array so that it goes through the
                // same parser as a list.
                parameterList = ParseParameters(new string[] { parameter }, out numRequiredParameters,
                                                        out unableToParse);
            }
        }
    }
}
