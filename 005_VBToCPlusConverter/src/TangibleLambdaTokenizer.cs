/*
 * Extracts the bodies of multi-line lambdas from a list of source lines, stores them under
 * generated placeholder tokens, and later expands each token back into converted lambda text.
 * RecordLambda scans forward from a header line that IsLambdaStatement accepts, recursing for
 * nested lambdas. It then removes the body lines and appends a token to the header.
 * RecordStatement stores a ready-made statement list under a token in the same way.
 * AddLambdaStatements later finds tokens in a line, rewrites the header through RemoveAssignment,
 * converts the body through ConvertLambdaLines and writes the header plus the bodies to the
 * output. The token counter and the token-to-lines dictionary are static and shared across calls
 * until Reset clears them.
 */
using System.Collections.Generic;
using System.Text;
using tangible_csharp;

internal static class TangibleLambdaTokenizer
{
    /// <summary>
    /// Prefix of every placeholder; the counter value is appended to it, so the first token after
    /// Reset ends in 1 and the next one ends in 2.
    /// </summary>
    public const string TangibleLambdaToken = "TangibleLambdaToken";
    /// <summary>
    /// Maps each placeholder token to the lines it stands for; entries are added when a lambda is
    /// recorded and removed when AddLambdaStatements expands them, so each token is expanded at
    /// most once.
    /// </summary>
    private static readonly Dictionary<string, List<string>> CheckedAndConvertedLambdas = new Dictionary<string, List<string>>();
    /// <summary>
    /// Shared by RecordStatement and RecordLambda so that the tokens from both stay distinct within
    /// one run; only Reset sets it back to zero.
    /// </summary>
    private static int savedLambdaCounter = 0;

    /// <summary>
    /// Clears the counter and the stored lambdas so that tokens from an earlier run can't be
    /// matched or numbered again.
    /// </summary>
    public static void Reset()
    {
        savedLambdaCounter = 0;
        CheckedAndConvertedLambdas.Clear();
    }

    /// <summary>
    /// Stores the given statement lines under a fresh token and hands the token back for the caller
    /// to place in its text.
    /// </summary>
    public static void RecordStatement(List<string> statement, out string token)
    {
        ++savedLambdaCounter;
        token = TangibleLambdaToken + savedLambdaCounter.ToString();
        // The counter has just grown, so the key is new unless a token with that number is still
        // stored; in that case the earlier entry is kept and the new statement is not stored.
        if (!CheckedAndConvertedLambdas.ContainsKey(token))
            CheckedAndConvertedLambdas.Add(token, statement);
    }

    /// <summary>
    /// Decides whether a line opens a multi-line lambda: it must end with a parenthesized list that
    /// is preceded by the Function or Sub constant, but not by their End forms. The outputs say
    /// which terminator closes the body and whether the FunctionKeyword constant sits directly
    /// before the parentheses.
    /// </summary>
    public static bool IsLambdaStatement(string line, out bool ends_with_curly_bracket, out bool ends_with_semicolon, out bool has_attribute_suffix)
    {
        ends_with_curly_bracket = false;
        ends_with_semicolon = false;
        has_attribute_suffix = false;

        if (line.EndsWith(")"))
        {
            // Requiring pos > 0 rejects a line with unmatched parentheses and a line that is
            // nothing but one parenthesized group.
            int pos = Statements.FindMatchingOpenParenthesis(line, line.Length - 1);
            if (pos > 0)
            {
                string beforeParenthesis = line.Substring(0, pos).TrimEnd();

                // Checking that the text doesn't end with the End form keeps a closing line from
                // being read as a new lambda header.
                ends_with_curly_bracket = TextHelper.EndsWithAt(beforeParenthesis, -1, Constants.Function, false, false, true) && !TextHelper.EndsWithAt(beforeParenthesis, -1, Constants.EndFunction, false, false, true);
                // Only tested when the Function case failed, so at most one of the two flags is
                // set.
                ends_with_semicolon = !ends_with_curly_bracket && TextHelper.EndsWithAt(beforeParenthesis, -1, Constants.Sub, false, false, true) && !TextHelper.EndsWithAt(beforeParenthesis, -1, Constants.EndSub, false, false, true);

                if (ends_with_curly_bracket || ends_with_semicolon)
                {
                    // Tested against the whole line ending at pos - 1, with matching flags that
                    // differ from the two tests above.
                    has_attribute_suffix = TextHelper.EndsWithAt(line, pos - 1, Constants.FunctionKeyword, true, false, true);
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// If the line at index i opens a lambda, collects the lines after it up to the matching End
    /// line and stores them under a new token appended to line. It also removes those lines from
    /// lines. When no terminator is found, the lines stay in place and nothing is stored.
    /// </summary>
    public static void RecordLambda(ref string line, List<string> lines, int i, LineConverter.ConversionState state)
    {
        bool ends_with_curly_bracket;
        bool ends_with_semicolon;
        bool has_attribute_suffix;
        if (IsLambdaStatement(line, out ends_with_curly_bracket, out ends_with_semicolon, out has_attribute_suffix))
        {
            List<string> statement = new List<string>();

            // One entry is pushed for each recognized header; ConvertLambdaLines pops one after it
            // converts a body.
            state.LambdaTerminationStack1.Push(new StackTypeBool(has_attribute_suffix));

            // The loop bound is read again on each pass because nested calls remove lines from the
            // list.
            for (int j = i + 1; j < lines.Count; j++)
            {
                string line2 = lines[j].TrimEnd();

                // Blank lines, comment lines, lines whose first non-blank character is '#', and
                // the literal "ignore" go into the body untouched and can't end it.
                if (line2.Length > 0 && !TextHelper.StartsWithAt(line2, 0, Convert_Assignments.CommentPrefix, true, true, true) && line2.TrimStart()[0] != '#' && line2 != "ignore")
                {
                    string assignmentStr;
                    // Any assignment embedded in the line is split off into assignmentStr and
                    // attached again after the statement separator when the line is stored in the
                    // body.
                    Convert_Assignments.GetEmbeddedAssignments(ref line2, out assignmentStr);
                    ExpressionsConverter.PreconvertExpression(ref line2);
                    Literals.GetLambdaEmbeddedStatements(ref line2, state);
                    // Stops without recording anything when a helper has reported an error; the
                    // push onto the termination stack above stays in place.
                    if (App.HadError)
                        return;
                    // Handles a nested lambda that starts on this body line first. It consumes its
                    // own lines up to its End line, so that line can't be taken as the outer
                    // terminator, and line2 then carries the nested token.
                    RecordLambda(ref line2, lines, j, state);
                    Literals.ConvertLambdaEmbeddedStatements(ref line2);

                    bool is_lambda_statement = false;
                    string lambda_token = "";
                    string trimmed = line2.TrimStart();
                    // The terminator must match the header kind: an End Function line for a
                    // Function lambda and an End Sub line for a Sub lambda. A line of the other
                    // kind is stored as an ordinary body line.
                    if (ends_with_curly_bracket && TextHelper.StartsWithAt(trimmed, 0, Constants.EndFunction, false, false, true))
                    {
                        is_lambda_statement = true;
                        // Whatever follows the End keyword on the same line, such as the closing
                        // parentheses of an enclosing call, is kept and appended after the token
                        // so that the header line still carries it.
                        if (trimmed.Length > Constants.EndFunction.Length)
                            lambda_token = trimmed.Substring(Constants.EndFunction.Length);
                    }
                    else if (ends_with_semicolon && TextHelper.StartsWithAt(trimmed, 0, Constants.EndSub, false, false, true))
                    {
                        is_lambda_statement = true;
                        if (trimmed.Length > Constants.EndSub.Length)
                            lambda_token = trimmed.Substring(Constants.EndSub.Length);
                    }
                    
                    if (is_lambda_statement)
                    {
                        ++savedLambdaCounter;
                        string token = TangibleLambdaToken + savedLambdaCounter.ToString();
                        // With the counter at 3, the header gains " TangibleLambdaToken3",
                        // followed by any text kept from the End line.
                        line = line + " " + token;
                        if (lambda_token.Length > 0)
                            line = line + lambda_token;
                        // Removes the body and the End line, from j back down to i + 1; removing
                        // the later lines first keeps the earlier indices valid.
                        for (int n = j; n >= i + 1; n--)
                            lines.RemoveAt(n);
                        // The stored body excludes both the header and the End line.
                        CheckedAndConvertedLambdas.Add(token, statement);
                        return;
                    }
                    else if (assignmentStr.Length > 0)
                        statement.Add(line2 + " " + Convert_Assignments.StatementSeparator + assignmentStr);
                    else
                        statement.Add(line2);
                }
                else
                    statement.Add(line2);
            }
        }
    }

    /// <summary>
    /// Expands every token found in line. The header before each token is rewritten, and its body
    /// is converted and wrapped in braces with the header's indentation. The header and the bodies
    /// are then appended to convertedLines, each preceded by a CRLF. Returns false when no token is
    /// present, a token is unknown, or an error was reported.
    /// </summary>
    public static bool AddLambdaStatements(ref string line, StringBuilder convertedLines, LineConverter.ConversionState state, bool convertNamespaces, string defaultNamespace)
    {
        Stack<List<string>> lambdaStack = null;

        int token_pos;
        // Tokens are taken from the right end of the line, and each is cut off together with
        // everything after it, so the loop ends when no token text remains.
        while ((token_pos = StringHelperClass.LastIndexOfOrdinal(line, TangibleLambdaToken, line.Length - 1)) > -1)
        {
            if (App.HadError)
                return false;

            // The identifier includes the counter digits, such as TangibleLambdaToken12, so tokens
            // whose numbers share leading digits, like 1 and 12, stay apart.
            string token = TangibleIdentifiers.GetIdentifier(line, token_pos);
            if (token.Length == 0)
                return false;

            if (!CheckedAndConvertedLambdas.ContainsKey(token))
                return false;

            // Holds the text after the token, such as a terminator or the trailing parentheses
            // kept by RecordLambda; it is attached to the closing brace below.
            string semicolon;
            int pos_after_id = token_pos + token.Length;
            if (pos_after_id < line.Length)
                semicolon = line.Substring(pos_after_id);
            else
                semicolon = "";
            line = line.Substring(0, token_pos).TrimEnd();
            List<string> lambdaLines = CheckedAndConvertedLambdas[token];

            // Rewrites the parameter part of the header in line and can add a return to the stored
            // body.
            RemoveAssignment(ref line, state, lambdaLines);

            bool saveSetIsLambdaReissueable;
            // Sets the flag only when it wasn't already on and clears it again afterwards, so a
            // nested expansion leaves an outer setting in place.
            if (state.IsLambdaReissueable)
                saveSetIsLambdaReissueable = false;
            else
            {
                state.IsLambdaReissueable = true;
                saveSetIsLambdaReissueable = true;
            }

            ConvertLambdaLines(lambdaLines, state, convertNamespaces, defaultNamespace);

            string padding = TextHelper.GetLeadingWhitespace(line);
            // The braces take the header's indentation so that the body lines up under it.
            lambdaLines.Insert(0, padding + "{");
            lambdaLines.Add(padding + "}");
            if (semicolon.Length > 0)
                lambdaLines[lambdaLines.Count - 1] += semicolon;
            if (saveSetIsLambdaReissueable)
                state.IsLambdaReissueable = false;
            if (lambdaStack == null)
                lambdaStack = new Stack<List<string>>();
            // Bodies are pushed while the line is walked right to left, so popping below emits the
            // leftmost lambda's body first.
            lambdaStack.Push(lambdaLines);
            CheckedAndConvertedLambdas.Remove(token);
        }

        if (lambdaStack != null)
        {
            // The remaining header text is written before the bodies and is skipped when nothing
            // of it is left.
            if (line.Length > 0)
                convertedLines.Append("\r\n" + line);
            while (lambdaStack.Count > 0)
            {
                List<string> lambdaLines3 = lambdaStack.Pop();
                for (int j = 0; j < lambdaLines3.Count; j++)
                    convertedLines.Append("\r\n" + lambdaLines3[j]);
            }
            return true;
        }

        return false;
    }

    /// <summary>
    /// Turns the lambda header at the end of line into a capture-by-reference lambda. A
    /// parenthesized parameter list goes through Literals.ConvertLambdaParameters, and a single
    /// bare parameter gets std::any or a void pointer type according to the options. The text from
    /// the parameters onward, including the arrow, is replaced. Returns true when the header was
    /// rewritten.
    /// </summary>
    private static bool RemoveAssignment(ref string line, LineConverter.ConversionState state, List<string> lambdaLines)
    {
        if (StringHelperClass.ContainsOrdinal(line, "=>"))
        {
            bool changedLine = false;
            int lambda_pos = StringHelperClass.LastIndexOfOrdinal(line, "=>");
            if (TextHelper.PreviousNonSpaceChar(line, lambda_pos - 1) == ')') // parenthesized parameters
            {
                // Takes the last ')' in the line as the end of the parameter list.
                int closeParen = line.LastIndexOf(')');
                int openParen = Statements.FindMatchingOpenParenthesis(line, closeParen);
                if (openParen > -1)
                {
                    string lambda_attributes = Statements.GetExpressionInParentheses(line, openParen);
                    List<string> parameterNames = new List<string>();
                    bool lambda_is_void;
                    string lambda_attributesStr = Literals.ConvertLambdaParameters(lambda_attributes, out lambda_is_void, true, false, parameterNames, false, false);
                    // Each converted parameter list is also recorded in the state's specifier
                    // list.
                    state.LambdaSpecifiers.Add(lambda_attributesStr);
                    line = line.Substring(0, openParen) + "[&] (" + lambda_attributesStr + ")";
                    changedLine = true;
                }
            }
            else // single parameter
            {
                // For "x => ...", the identifier before the arrow is x, and the line from x onward
                // becomes "[&] (std::any x)" when the shared pointer option is on.
                string lambda_id = TangibleIdentifiers.GetIdentifierBeforeIndex(line, lambda_pos - 1);
                int pos_of_lambda_id = StringHelperClass.LastIndexOfOrdinal(line, lambda_id, lambda_pos);
                if (Options.Current.LambdaImplicitSharedPointerConversion)
                    line = line.Substring(0, pos_of_lambda_id) + "[&] (std::any " + lambda_id + ")";
                else
                    line = line.Substring(0, pos_of_lambda_id) + "[&] (void" + TypeConverter.PointerString("*") + lambda_id + ")";
                changedLine = true;
            }
            if (changedLine)
            {
                // The follow-up below applies only when '=' directly precedes the capture. A '='
                // or '!' before that sign marks a comparison, and the follow-up is then skipped.
                int idx = StringHelperClass.LastIndexOfOrdinal(line, "[&]");
                if (TextHelper.PreviousNonSpaceChar(line, idx - 1) == '=')
                {
                    int prev_idx = line.LastIndexOf('=', idx - 1);
                    char prev_char = TextHelper.PreviousNonSpaceChar(line, prev_idx - 1);
                    if (prev_char != '=' && prev_char != '!')
                    {
                        string lvalue = TangibleIdentifiers.GetIdentifierBeforeIndex(line.Substring(0, prev_idx).TrimEnd(), -1);
                        if (lvalue.Length > 0)
                        {
                            // Only a variable that the scope tracker already knows, and whose type
                            // is a standard function, gets its lambda parameter types refined.
                            VariableUse id = ScopeTracker.Current.FindVariable(lvalue);
                            if (id != null && id.VariableType.IsStandardFunctionReturning)
                            {
                                int close_bracket = line.IndexOf(']', prev_idx + 1);
                                if (close_bracket + 1 < line.Length && TextHelper.NextNonSpaceChar(line, close_bracket + 1) == '(')
                                {
                                    int open = line.IndexOf('(', close_bracket + 1);
                                    int close = Statements.FindMatchingClosedParenthesis(line, open);
                                    if (close > -1)
                                    {
                                        string fnDecl = Statements.GetExpressionInParentheses(line, open, close);
                                        if (fnDecl.Length > 0)
                                        {
                                            List<string> capture_types = new List<string>();
                                            string block_type = id.VariableType.StandardFunctionTemplateArguments;
                                            string[] fn_decl_params = TextHelper.SplitArguments(fnDecl, ',', false);
                                            FnDecl decl;
                                            if (id.VariableType.GetStandardFunctionDeclaration(out decl))
                                            {
                                                // Parameter types are derived only when the written
                                                // parameter count lies between the declaration's
                                                // minimum and maximum.
                                                if (decl.Max >= fn_decl_params.Length && decl.Min <= fn_decl_params.Length)
                                                {
                                                    int templateArgCount = MakeLambdaArgs.CountTemplateArguments(block_type);
                                                    // The template arguments of the variable's type are
                                                    // mapped onto the declaration's template parameters
                                                    // only when both have the same count.
                                                    bool matchTemplateParameters = block_type.Length > 0 && templateArgCount == decl.TemplateParameterCount;
                                                    List<string> templateParameters, templateArguments;
                                                    if (matchTemplateParameters)
                                                    {
                                                        templateParameters = MakeLambdaArgs.SplitTemplateArguments(decl.TemplateParameters);
                                                        templateArguments = MakeLambdaArgs.SplitTemplateArguments(block_type);
                                                    }
                                                    else
                                                    {
                                                        templateParameters = null;
                                                        templateArguments = null;
                                                    }

                                                    for (int j = 0; j < decl.Params.Count; j++)
                                                    {
                                                        int paramIndex, nestedIndex;
                                                        // A parameter whose type is a template parameter
                                                        // takes the matching argument, with trailing '*' and
                                                        // spaces removed. One that nests a template
                                                        // parameter takes its base type with the argument in
                                                        // angle brackets. Otherwise the declared base type
                                                        // and suffix are used.
                                                        if (matchTemplateParameters && MakeLambdaArgs.FindTemplateParameter(templateParameters, decl.Params[j].BaseType, decl.Params[j].Suffix, out paramIndex, out nestedIndex))
                                                        {
                                                            if (paramIndex > -1)
                                                                capture_types.Add(templateArguments[paramIndex].TrimEnd('*', ' '));
                                                            else if (nestedIndex > -1)
                                                                capture_types.Add(decl.Params[j].BaseType + "<" + templateArguments[nestedIndex].TrimEnd('*', ' ') + ">");
                                                        }
                                                        else
                                                            capture_types.Add(decl.Params[j].BaseType + decl.Params[j].Suffix);
                                                    }
                                                }
                                                // For example, with capture_types ["int"] and the
                                                // parameters "std::any x", the list becomes "int x".
                                                // A "void* y" parameter is retyped the same way, and
                                                // other parameters are copied unchanged.
                                                if (capture_types.Count > 0)
                                                {
                                                    string newParams = "";
                                                    for (int k = 0; k < fn_decl_params.Length; k++)
                                                    {
                                                        if (k > 0)
                                                            newParams += ", ";
                                                        string param = fn_decl_params[k].Trim();
                                                        if (StringHelperClass.StartsWithOrdinal(param, "std::any"))
                                                        {
                                                            string paramName = param.Substring("std::any".Length).TrimStart();
                                                            newParams = newParams + capture_types[k] + " " + paramName;
                                                        }
                                                        else
                                                        {
                                                            string compactParam = StringHelperClass.RemoveWhitespace(param);
                                                            if (StringHelperClass.StartsWithOrdinal(compactParam, "void*") || StringHelperClass.StartsWithOrdinal(compactParam, "Object*") || StringHelperClass.StartsWithOrdinal(compactParam, "object*"))
                                                            {
                                                                int star = param.IndexOf('*');
                                                                string paramName = param.Substring(star + 1).Trim();
                                                                newParams = newParams + capture_types[k] + " " + paramName;
                                                            }
                                                            else
                                                                newParams += param;
                                                        }
                                                    }
                                                    // Replaces only the text between the parentheses and
                                                    // leaves the capture and the rest of the line as
                                                    // they were.
                                                    line = StringHelperClass.ReplaceRange(line, open + 1, close - open - 1, newParams);
                                                }
                                                // When the function type returns a value and the
                                                // body is a single line between braces, as located
                                                // through Lambdas.EndOfLineAt, that line gets
                                                // "return " unless it already starts with it.
                                                if (decl.HasReturnValue && lambdaLines != null && TextHelper.StartsWithAt(lambdaLines[0], 0, '{', true))
                                                {
                                                    int open_line = Lambdas.EndOfLineAt(lambdaLines, 1, true);
                                                    if (open_line > -1)
                                                    {
                                                        int close_line = Lambdas.EndOfLineAt(lambdaLines, open_line + 1, true);
                                                        if (close_line > -1 && TextHelper.StartsWithAt(lambdaLines[close_line], 0, '}', true) && !TextHelper.StartsWithAt(lambdaLines[open_line], 0, "return", true, true, true))
                                                            lambdaLines[open_line] = TextHelper.GetLeadingWhitespace(lambdaLines[open_line]) + "return " + lambdaLines[open_line].TrimStart();
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // Reported as changed whenever the header was rewritten, whether or not the
                // assignment follow-up altered anything.
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Converts the stored body in place. It joins the lines into one CRLF-separated string, runs
    /// the line converter over it in lambda mode, and replaces the list contents with the resulting
    /// lines. The list object that AddLambdaStatements holds therefore stays the same.
    /// </summary>
    private static void ConvertLambdaLines(List<string> lambdaLines, LineConverter.ConversionState state, bool convertNamespaces, string defaultNamespace)
    {
        state.IsConvertingLambdaStatements = true;
        // The logger is cleared first so that only messages from this body are appended at the
        // end.
        state.LambdaLogger.Clear();
        try
        {
            string stringToConvert = "";
            for (int j = 0; j < lambdaLines.Count; j++)
            {
                string ll = lambdaLines[j];
                if (convertNamespaces)
                    TypeConverter.ConvertNamespaces(ref ll, defaultNamespace);
                if (j > 0)
                    stringToConvert += "\r\n";
                stringToConvert += ll;
            }

            // Assigned-variable tracking restarts for the body, so assignments seen in the
            // enclosing code don't carry into it.
            AssignmentTracker.ClearAssignedVars();

            // Leading line breaks are stripped and trailing whitespace is trimmed, so the braces
            // the caller adds sit directly around the converted text.
            stringToConvert = LineConverter.ConvertLines(stringToConvert, state.IsLambdaReissueable, state, true).TrimEnd().TrimStart('\n', '\r');

            // Pops the entry that RecordLambda pushed for this header; the count check avoids
            // popping an empty stack, for example for a body stored through RecordStatement.
            if (state.LambdaTerminationStack1.Count > 0)
                state.LambdaTerminationStack1.Pop();

            lambdaLines.Clear();
            lambdaLines.AddRange(TextHelper.SplitLines(stringToConvert));
        }
        finally
        {
            // Runs even when the conversion throws, so the mode flag is reset and any collected
            // trace output is still added to the body as one extra element.
            state.IsConvertingLambdaStatements = false;
            StringBuilder traceAndLog = new StringBuilder();
            state.LambdaLogger.AddTraceAndLog(traceAndLog);
            if (traceAndLog.Length > 0)
                lambdaLines.Add(traceAndLog.ToString());
        }
    }
}
