/*
 * Rewrites a recognized formatting call or append call inside a line of source text, editing its
 * argument list in place through a ref string. The constructor fixes the method names, argument
 * limits and per-argument specs, and builds one results object that is passed to the parser on
 * each TryConvertFormatCall. Both public entry points check the call's shape and then pass the
 * work to ConvertArguments. ConvertArguments splits the argument list outside brackets, formats
 * each argument by its spec, and may rewrite a related assignment through ConvertObjectFormatting.
 * Callers learn of success from the bool return; edits to other lines are signalled through the
 * codeChanged flag and the import state.
 */
using System.Collections.Generic;
using System.Text;

internal class FormattedCallConverter
{

	/// <summary>
	/// Passed unchanged to FormatCallParser.TryParse.
	/// </summary>
	private readonly int matchOptions;
	private readonly bool isStatic;
    /// <summary>
    /// Set only by EnableObjectFormatting and never cleared. It gates the object-limit check for
    /// append calls and is also passed to the parser.
    /// </summary>
    public bool ObjectFormattingEnabled { get; private set; }
	private readonly bool allowNestedCalls;
	private readonly string appendMethodName;
	/// <summary>
	/// When true, every argument at or after targetArgumentIndex is formatted with the target
	/// argument's spec instead of its own.
	/// </summary>
	private readonly bool formatTrailingArguments;

	public readonly string ownerName;
	public readonly bool isExtensionMethod;
	public readonly int maxArguments;
	public readonly List<ArgumentSpec> argumentSpecs;
	public readonly string methodName;

	public readonly int targetArgumentIndex; // argument position (0-based) of the object to add to

	// Results variable
	public readonly FormatCallResults results;

	public FormattedCallConverter(string methodName, string appendMethodName, string ownerName, int matchOptions, bool isStatic, bool isExtensionMethod, bool allowNestedCalls, int maxArguments, int targetArgumentIndex, List<ArgumentSpec> argumentSpecs, bool formatTrailingArguments)
	{
		this.methodName = methodName;
		this.appendMethodName = appendMethodName;
		this.ownerName = ownerName;
		this.matchOptions = matchOptions;
		this.isStatic = isStatic;
		this.isExtensionMethod = isExtensionMethod;
		this.allowNestedCalls = allowNestedCalls;
		this.maxArguments = maxArguments;
		this.targetArgumentIndex = targetArgumentIndex;
		this.argumentSpecs = argumentSpecs;
		this.formatTrailingArguments = formatTrailingArguments;

		// The fourth flag is true exactly when maxArguments is positive, so a limit of 0 passes
		// false.
		results = new FormatCallResults(this.isStatic, false, false, (this.maxArguments > 0) ? true : false, this.maxArguments, this.targetArgumentIndex, formatTrailingArguments, this.isExtensionMethod); // maxArguments=number of real arguments
	}
	public void EnableObjectFormatting()
	{
		ObjectFormattingEnabled = true;
	}

	/// <summary>
	/// Converts only when the qualifier matches ownerName and the argument list is non-empty. The
	/// count must lie between targetArgumentIndex and maxArguments inclusive: with a maximum of 3
	/// and a target of 1, counts 1 to 3 pass and 4 fails.
	/// </summary>
	public bool TryConvertAppend(ref string code, int position, string qualifier, int argumentsStart, StringBuilder output, List<string> lines, int lineIndex, ref bool codeChanged, bool inExpression, ConversionContext.ImportState imports)
	{
		if (TextUtil.NamesMatch(qualifier, ownerName))
		{
			string argumentList = ParenUtil.GetArgumentList(code, argumentsStart);
			if (argumentList.Length > 0) // don't convert empty Append()
			{
				// Commas inside brackets are not counted, so "f(a, b), c" gives 2.
				int argCount = StringUtil.SplitOutsideBrackets(argumentList, ',', false).Length;
                if (argCount <= maxArguments && !(argCount < targetArgumentIndex) && ConvertArguments(ref code, "", true, position, output, lines, lineIndex, ref codeChanged, inExpression, imports))
                    return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Converts only when the parser accepts the call and yields a non-empty format string.
	/// isFormatArgument chooses Format over Value mode.
	/// </summary>
	public bool TryConvertFormatCall(ref string code, int position, string qualifier, bool isStatement, StringBuilder output, List<string> lines, int lineIndex, bool isFormatArgument, ref bool codeChanged, bool inExpression, ConversionContext.ImportState imports)
	{
        string formatString, converted;
        int paramListStart, paramListEnd;
        
		if (FormatCallParser.TryParse(code, methodName, position, CallScope.Global, isExtensionMethod, ownerName, matchOptions, null, out formatString, out converted, qualifier, out paramListStart, out paramListEnd, results, allowNestedCalls, isStatement, isFormatArgument ? ArgumentMode.Format : ArgumentMode.Value, argumentSpecs, ObjectFormattingEnabled, false))
        {
            if (formatString.Length == 0)
                return false;

            if (ConvertArguments(ref code, formatString, false, position, output, lines, lineIndex, ref codeChanged, inExpression, imports))
                return true;
		}
		return false;
	}

	/// <summary>
	/// Locates the call, splits and formats its arguments, and writes the rebuilt list back over
	/// the original span. It returns false when the call or its arguments cannot be handled.
	/// </summary>
	private bool ConvertArguments(ref string code, string formatString, bool useAppendName, int position, StringBuilder output, List<string> lines, int lineIndex, ref bool codeChanged, bool inExpression, ConversionContext.ImportState imports)
	{
		string callName;
		if (useAppendName)
		{
			callName = appendMethodName;
		}
		else
		{
			callName = methodName;
		}
		if (argumentSpecs == null)
		    return false;

        int labelRight;
        string labelRightStr;
        // labelRight marks where the argument list is read from. The returned text is later handed
        // to CreateFormatter.
        labelRight = CodeScanner.FindCallEnd(code, position, callName, out labelRightStr);
        if (labelRight == -1)
            return false;

		string labelOrigVal = code;

		string convertedParams = ParenUtil.GetArgumentList(code, labelRight);
        // Length is taken before flag extraction may rewrite convertedParams, so the final
        // replacement removes the original span.
        int paramsLength = convertedParams.Length;

		List<int> argsWithFormattingFlags;
		bool isUnhandled1;
		// May rewrite convertedParams in place; an unhandled case aborts before any change to
		// code.
		FormattingArgs.ExtractFormattingFlags(ref convertedParams, maxArguments, argumentSpecs, out argsWithFormattingFlags, out isUnhandled1);
		if (isUnhandled1)
			return false;

		string[] args;
		// A blank list leaves args null, which ends in false below once the complex check has run.
		if (convertedParams.Trim().Length > 0)
		{
			args = StringUtil.SplitOutsideBrackets(convertedParams, ',', false);
			for (int i = 0; i < args.Length; i++)
			{
				args[i] = args[i].Trim();
			}
		}
		else
			args = null;

		if (useAppendName && maxArguments > 0 && args != null && ObjectFormattingEnabled)
		{
			// Don't convert if object to add formatting to exceeds the maximum number of object formattings allowed
			if (ObjectFormatting.ExceedsLimit(args, maxArguments, results, argumentSpecs))
			{
				code = labelOrigVal; // restore
				return false;
			}
		}

		bool argsChanged = false;
		bool hasComplexFormatting = false;
		// The complex-formatting check runs only when the target index is below the maximum.
		if (maxArguments > targetArgumentIndex)
		{
			bool isUnhandled2;
			FormattingArgs.CheckComplexFormatting(argumentSpecs, args, ref argsChanged, out isUnhandled2);
			if (isUnhandled2)
			{
				code = labelOrigVal; // restore
				return false;
			}

			if (argsChanged)
			{
				hasComplexFormatting = true;
			}
		}

        if (args == null)
            return false;

		bool methodReplaced = false;

		if (convertedParams.Length > 0 || hasComplexFormatting)
		{
			for (int i = 0; i < args.Length; i++)
			{
				// In trailing mode, a last argument at the target index that carries a trailing
				// comment is left as it is.
				if (formatTrailingArguments)
				{
					bool isBlankArg = false;

					if (i == targetArgumentIndex &&
						i == args.Length - 1 &&
						TextUtil.SplitTrailingComment(args[i], out _, out _, out string commentText1, false, false) &&
						commentText1.Length > 0)
					{
						isBlankArg = true;
					}

					if (i >= targetArgumentIndex)
					{
						if (isBlankArg ||
							args[i] == null ||
							!new ArgumentFormatter(argumentSpecs[targetArgumentIndex].ObjectText, argumentSpecs[targetArgumentIndex].FormatText, "").TryFormat(ref args[i], false))
						{
							continue;
						}

						argsChanged = true;
						continue;
					}
				}

				// Other arguments use their own spec, so argumentSpecs needs an entry for each
				// argument index reached here.
				ArgumentFormatter t_arg = argumentSpecs[i].CreateFormatter(formatString, labelRightStr, out bool isMsgBoxWithButtonsArg);

				// Object and nested specs skip plain formatting and are handled in the block
				// below.
				if (t_arg != null && args[i] != null && !argumentSpecs[i].IsObjectFormat && !argumentSpecs[i].IsNestedFormat &&
					t_arg.TryFormat(ref args[i], false))
				{
					argsChanged = true;
				}

				if (argumentSpecs[i].IsObjectFormat ||
					argumentSpecs[i].IsNestedFormat)
				{
					string t_objStr, t_formatStr, t_arrLiteral;
					// For a message-box-with-buttons argument the parts come from the formatter;
					// otherwise they come from the spec.
					if (isMsgBoxWithButtonsArg)
                    {
						t_arg.GetParts(out t_objStr, out t_formatStr, out t_arrLiteral);
					}
					else
					{
						t_objStr = argumentSpecs[i].ObjectText;
						t_formatStr = argumentSpecs[i].FormatText;
						t_arrLiteral = argumentSpecs[i].ArrayLiteral;
					}

					bool assignmentReplaced;

					ConvertObjectFormatting(ref code, argumentSpecs[i].TargetMethodName,
						t_objStr, t_formatStr, t_arrLiteral,
						ref args[i], argumentSpecs[i].IsObjectFormat, argumentSpecs[i].IsNestedFormat, output, lines, lineIndex, ref argsChanged, out methodReplaced, out assignmentReplaced,
						ref codeChanged, inExpression, argumentSpecs[i].OutputKind);

					// A replaced method marks the primary import used and makes the secondary
					// import, if any, required and used.
					if (methodReplaced)
					{
						imports.Primary.MarkUsed();
						if (imports.HasSecondary)
						{
							imports.Secondary.SetRequired(true);
							imports.Secondary.MarkUsed(true);
						}
					}

					// Once code is edited, position is found again by searching from the start of
					// code for the first occurrence of callName, and labelRight is recomputed from
					// it.
					if (methodReplaced || assignmentReplaced)
					{
						// reset positions because code may have changed

						if ((position = StringUtil.FindIdentifier(code, callName, 0, false, false)) == -1)
							return false;
						labelRight = CodeScanner.FindCallEnd(code, position, callName);
					}
				}
			}
		}

		if (argsChanged)
		{
			// Trimmed arguments are joined with ", ", so ["a", "b"] becomes "a, b".
			string convertedParams2 = "";
			for (int i = 0; i < args.Length; i++)
			{
				convertedParams2 += args[i];
				if (i < args.Length - 1) convertedParams2 += ", ";
			}
			code = StringUtil.ReplaceRange(code, labelRight + 1, paramsLength,
				convertedParams2);

			// restore the method name if its position no longer matches
			if (CodeSearch.FindNameAt(code, callName, position) != position)
			{
				code = StringUtil.ReplaceRange(code, position, callName.Length, callName);
			}
		}

		// Once arguments exist, this returns true even if no argument changed.
		return true;
	}
	/// <summary>
	/// Checks whether the argument is involved in an assignment in code. If it is, it builds a
	/// replacement method and output text, puts that text in the argument, and replaces the method
	/// call and optionally the assignment. argsChanged is set to true whether or not an assignment
	/// was found.
	/// </summary>
	private void ConvertObjectFormatting(ref string code, string targetMethodName, string objectText, string formatText, string arrayLiteral, ref string argument, bool isObjectFormat, bool isNestedFormat, StringBuilder output, List<string> lines, int lineIndex, ref bool argsChanged, out bool methodReplaced, out bool assignmentReplaced, ref bool codeChanged, bool inExpression, OutputKind outputKind)
	{
		methodReplaced = false;
		assignmentReplaced = false;

		string originalArgument = argument; // save copy

        AssignmentAnalyzer.Analyze(code, originalArgument, out bool isCall, out bool isAssignment, out bool replaceAssignment, out bool isDeclared, out AssignmentInfo assignment, inExpression);

        if (isAssignment)
        {
            // A call argument such as "GetName()" becomes "GetName".
            if (isCall && CodeSearch.EndsWith(argument, "()"))
            {
                argument = argument.Substring(0, argument.Length - "()".Length);
            }

            string t_strAfterPeriodLower = FormatStringUtil.Normalize(formatText);

            string t_formatString = CodeScanner.UnwrapArrayLiteral(arrayLiteral);

            string stringBuilderMethod, outText;
            if (isObjectFormat)
                MethodRewriter.RewriteWithTarget(targetMethodName, objectText, t_strAfterPeriodLower, t_formatString, argument.Trim(), isDeclared, outputKind,
                    out stringBuilderMethod, out outText);
            else
                MethodRewriter.Rewrite(targetMethodName, objectText, t_strAfterPeriodLower, t_formatString, out stringBuilderMethod, out outText);

            stringBuilderMethod = ConversionContext.AdjustIdentifier(stringBuilderMethod, true, null, false);

            argument = outText;

            CodeScanner.ReplaceMethodCall(ref code, assignment, output, stringBuilderMethod, lines, lineIndex, ref codeChanged, ref methodReplaced, "");

            if (replaceAssignment)
            {
                // Uses the untrimmed original argument, so "x" with output "y" gives "x = y".
                CodeScanner.ReplaceAssignment(ref code, assignment, lines, lineIndex, originalArgument + " = " + outText, ref assignmentReplaced, true);
            }
        }

        argsChanged = true;
    }
}
