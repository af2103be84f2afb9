using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;

internal static partial class Copyright_LorriVik_g4176
{
	/// <summary>
	/// Handles three name lists in turn, each with its own rule about what may follow the member
	/// name; edits made for one list are seen by the scans of the next.
	/// </summary>
	public static void _g4247(ref string line)
	{
		// Every search pattern begins with '.', so a line without one cannot match and all three
		// scans are skipped.
		if (line.IndexOf('.') == -1)
		{
			return;
		}

		foreach (string methodNameInCode in _g3382.Copyright_LorriVik_g3421)
		{
			var start = -1;
			// The result of _g3852 is shifted by one so start points just past the dot; a -1
			// result gives 0 and ends the loop. Searching resumes at start + 1, so the same hit is
			// not found again. Example: line "a.Foo" with name "Foo" gives a hit at 1 and start 2.
			while ((start = 1 + Copyright_LorriVik_g3806._g3852(line, "." + methodNameInCode, start + 1, false, false)) > 0)
			{
				// Leaves any edits already made to line in place and abandons the remaining lists.
				if (App._g69)
				{
					return;
				}

				// First list: only uses not followed by '(' are handled. The length check keeps
				// the lookup from reading past the end of the line.
				if (start + methodNameInCode.Length != line.Length && Copyright_LorriVik_g3806._g3868(line, start + methodNameInCode.Length) == '(')
				{
					continue;
				}

				var qualifiedName = _g3148._g3238(line, start);
				if (qualifiedName.Length == 0 || Copyright_LorriVik_g1421._g142(qualifiedName))
				{
					continue;
				}

				// startIndex is where qualifiedName begins and endIndex is just after the member
				// name, so sourceString covers the whole access, e.g. "obj.Name".
				var startIndex = _g933._g944(line, qualifiedName, start);
				var endIndex = start + methodNameInCode.Length;

				var sourceString = line.Substring(startIndex, endIndex - startIndex);

				// The indices are passed by ref and line may change, but the while loop goes on
				// from the old start in the edited line.
				Copyright_LorriVik_g4246(ref line, sourceString, ref startIndex, ref endIndex);
			}
		}
		// Second list: the name must be called with a non-empty argument list.
		foreach (string methodNameInCode in _g3382._g3423)
		{
			var start = -1;
			while ((start = 1 + Copyright_LorriVik_g3806._g3852(line, "." + methodNameInCode, start + 1, false, false)) > 0)
			{
				if (App._g69)
				{
					return;
				}

				// Using >= here also skips a name that ends the line.
				if (start + methodNameInCode.Length >= line.Length || Copyright_LorriVik_g3806._g3868(line, start + methodNameInCode.Length) != '(')
				{
					continue;
				}

				var openParen = line.IndexOf('(', start + methodNameInCode.Length);
				var closeParen = _g382._g390(line, openParen);
				if (closeParen == -1)
				{
					// An unmatched '(' ends the whole method, not only this name.
					return;
				}

				// A call whose text between the parentheses is empty, such as "x.Name()", is left
				// to the third list.
				if (_g382._g388(line, openParen, closeParen).Length == 0)
				{
					continue;
				}

				var qualifiedName = _g3148._g3238(line, start);
				if (qualifiedName.Length == 0)
				{
					continue;
				}

				var startIndex = _g933._g944(line, qualifiedName, start);
				// endIndex is placed after the closing ')' so the argument list is part of the
				// rewritten span.
				var endIndex = closeParen + 1;

				var sourceString = line.Substring(startIndex, endIndex - startIndex);
				Copyright_LorriVik_g4246(ref line, sourceString, ref startIndex, ref endIndex);

				// When _g3184 accepts the span left by the first rewrite, it is widened by one
				// character on each side and rewritten once more.
				if (!_g3148._g3184(line, startIndex, endIndex))
				{
					continue;
				}

				endIndex++;
				startIndex--;
				sourceString = line.Substring(startIndex, endIndex - startIndex);

				Copyright_LorriVik_g4246(ref line, sourceString, ref startIndex, ref endIndex);
			}
		}
		// Third list: accepts both bare member access and calls with an empty "()"; calls with
		// arguments are skipped.
		foreach (string methodNameInCode in _g3382._g3422)
		{
			var start = -1;
			while ((start = 1 + Copyright_LorriVik_g3806._g3852(line, "." + methodNameInCode, start + 1, false, false)) > 0)
			{
				if (App._g69)
				{
					return;
				}

				string sourceString;
				int startIndex, endIndex;
				if (start + methodNameInCode.Length < line.Length && Copyright_LorriVik_g3806._g3868(line, start + methodNameInCode.Length) == '(')
				{
					var openParen = line.IndexOf('(', start + methodNameInCode.Length);
					var closeParen = _g382._g390(line, openParen);
					if (closeParen == -1)
					{
						return;
					}

					// openParen + 1 == closeParen holds only for an empty "()".
					if (closeParen != openParen + 1)
					{
						continue;
					}

					var qualifiedName = _g3148._g3238(line, start);
					if (qualifiedName.Length == 0 || Copyright_LorriVik_g1421._g142(qualifiedName))
					{
						continue;
					}

					startIndex = _g933._g944(line, qualifiedName, start);
					endIndex = closeParen + 1;
					sourceString = line.Substring(startIndex, endIndex - startIndex);
				}
				else
				{
					var qualifiedName = _g3148._g3238(line, start);
					if (qualifiedName.Length == 0)
					{
						continue;
					}

					startIndex = _g933._g944(line, qualifiedName, start);
					endIndex = start + methodNameInCode.Length;

					sourceString = line.Substring(startIndex, endIndex - startIndex);
				}

				Copyright_LorriVik_g4246(ref line, sourceString, ref startIndex, ref endIndex);

				if (!_g3148._g3184(line, startIndex, endIndex))
				{
					continue;
				}

				endIndex++;
				startIndex--;
				sourceString = line.Substring(startIndex, endIndex - startIndex);

				Copyright_LorriVik_g4246(ref line, sourceString, ref startIndex, ref endIndex);
			}
		}
	}

	/// <summary>
	/// Appends ".toString()" (when App._g20) or ".ToString()" at endIndex when the span is joined
	/// by '+' to a string literal. Example: in "\"Count: \" + n" the left test finds the literal,
	/// giving "n.ToString()". Nothing happens when _g307._g314 is set.
	/// </summary>
	public static void _g4248(ref string line, int startIndex, int endIndex)
	{
		if (_g307._g314)
		{
			return;
		}

		// Left side: a '+' before startIndex whose preceding character is '"'. A span already
		// followed by '.' is left as it is.
		if (startIndex > 0 && Copyright_LorriVik_g3806._g3870(line, startIndex - 1) == '+')
		{
			int open = Copyright_LorriVik_g3806.Copyright_LorriVik_g3856(line, '+', startIndex);

			if (Copyright_LorriVik_g3806._g3870(line, open - 1) == '"')
			{
				if (endIndex >= line.Length || line[endIndex] != '.')
				{
					if (App._g20)
					{
						line = line.Insert(endIndex, ".toString()");
					}
					else
					{
						line = line.Insert(endIndex, ".ToString()");
					}
				}
			}
		}
		else
		{
			// Right side: a '+' after endIndex followed by '"'; this branch is reached only when
			// no '+' precedes the span.
			if (endIndex < line.Length && Copyright_LorriVik_g3806._g3868(line, endIndex) == '+')
			{
				int close = Copyright_LorriVik_g3806._g3852(line, '+', endIndex);

				if (Copyright_LorriVik_g3806._g3868(line, close + 1) == '"')
				{
					if (App._g20)
					{
						line = line.Insert(endIndex, ".toString()");
					}
					else
					{
						line = line.Insert(endIndex, ".ToString()");
					}
				}
			}
		}
	}

	public static bool _g4249(ref string line, string text, ref int startIndex, ref int endIndex)
	{
		if (_g307._g314)
		{
			return false;
		}

		if (endIndex < line.Length)
		{
			char c = Copyright_LorriVik_g3806._g3868(line, endIndex);
			// A following '.', '[' or '(' means the span continues as a larger expression, so
			// nothing is rewritten.
			if (c == '.' || c == '[' || c == '(')
			{
				return false;
			}

			// Further stop characters or words depend on which of App._g19, App._g7 or App._g20 is
			// set; only the first one set is checked.
			if (App._g19)
			{
				if (c == ':' || c == '-')
				{
					return false;
				}
			}
			else if (App._g7)
			{
				if (Copyright_LorriVik_g3806._g3830(line, endIndex, "as ", true, false, true))
				{
					return false;
				}
			}
			else if (App._g20)
			{
				if (Copyright_LorriVik_g3806._g3830(line, endIndex, "instanceof ", true, true, true))
				{
					return false;
				}
			}

			// A ')' just before the span also blocks the rewrite.
			if (startIndex > 0 && Copyright_LorriVik_g3806._g3870(line, startIndex - 1) == ')')
			{
				return false;
			}

			string op;
			// Two-character operators are tested before single ones ("<>" and "<=" before "<",
			// ">=" before ">"), so the operand is read after the whole operator. Example: for "x
			// <= 5", op is "<=" and the operand starts after its second character.
			if (c == '=' && Copyright_LorriVik_g3806._g3830(line, endIndex, "==", true, true, true))
			{
				op = "==";
			}
			else if (c == '!' && Copyright_LorriVik_g3806._g3830(line, endIndex, "!=", true, true, true))
			{
				op = "!=";
			}
			else if (c == '<' && Copyright_LorriVik_g3806._g3830(line, endIndex, "<>", true, true, true))
			{
				op = "<>";
			}
			else if (c == '<' && Copyright_LorriVik_g3806._g3830(line, endIndex, "<=", true, true, true))
			{
				op = "<=";
			}
			else if (c == '<')
			{
				op = "<";
			}
			else if (c == '>' && Copyright_LorriVik_g3806._g3830(line, endIndex, ">=", true, true, true))
			{
				op = ">=";
			}
			else if (c == '>')
			{
				op = ">";
			}
			else
			{
				op = "";
			}

			if (op.Length > 0)
			{
				var opIndex = line.IndexOf(c, endIndex);

				if (_g3382.Copyright_LorriVik_g156(_g3148._g3214(line, opIndex + op.Length - 1, Copyright_LorriVik_g3146.None).Trim(),
					out var optionalPrefix, out var expression, out var optionalPostfix, true, false))
				{
					var dataType = _g3382._g3453(optionalPrefix);
					if (dataType != _g419.None)
					{
						string newPostfix;
						bool _;
						newPostfix = Copyright_LorriVik_g4376._g4459(text, optionalPrefix + expression + optionalPostfix, dataType, out _);

						if (_)
						{
							// _g3847 replaces text.Length characters at startIndex with
							// newPostfix; text is then searched again from the old startIndex to
							// reset both indices.
							line = Copyright_LorriVik_g3806._g3847(line, startIndex, text.Length, newPostfix);
							startIndex = Copyright_LorriVik_g3806._g3853(line, text, startIndex, true);
							endIndex = startIndex + text.Length;
							return true;
						}
					}
				}
			}
		}

		// Second chance: an '=' directly before the span, whether comparison or assignment.
		if (startIndex > 0)
		{
			var reverseOp = false;
			var opIndex = -1;
			if (Copyright_LorriVik_g3806._g3870(line, startIndex - 1) == '=')
			{
				// The character before the last '=' tells "==" or "!=" from assignment. For "a ==
				// b", opIndex points at the first '='; for "a = b" it is the '=' itself and
				// reverseOp becomes true.
				var opFinder = line.LastIndexOf('=', startIndex - 1);
				if (line[opFinder - 1] == '=' || line[opFinder - 1] == '!') // '==' or '!='
				{
					opIndex = opFinder - 1;
					reverseOp = false;
				}
				else // assignment =
				{
					opIndex = opFinder;
					reverseOp = true;
				}
			}

			if (opIndex > -1)
			{
				char charAfter = Copyright_LorriVik_g3806._g3868(line, endIndex);
				// If a comparison operator also follows the span, the left-side rule does not
				// apply.
				if (charAfter == '=' || charAfter == '!' || charAfter == '<' || charAfter == '>')
				{
					return false;
				}

				if (_g3382.Copyright_LorriVik_g156(_g3148._g3213(line, opIndex, Copyright_LorriVik_g3146.None).Trim(), out var leftOptionalPrefix, out var leftExpression, out var leftOptionalPostfix, true, false))
				{
					var leftDataType = _g3382._g3453(leftOptionalPrefix);
					// Assignments try the rewrite whatever the left type, even None; "==" and "!="
					// only when the left type is known and not _g419.String.
					if (reverseOp || (leftDataType != _g419.None && leftDataType != _g419.String))
					{
						string newLeftPostfix;
						bool _;
						newLeftPostfix = Copyright_LorriVik_g4376._g4459(text, leftOptionalPrefix + leftExpression + leftOptionalPostfix, leftDataType, out _);

						if (_)
						{
							line = Copyright_LorriVik_g3806._g3847(line, startIndex, text.Length, newLeftPostfix);
							startIndex = Copyright_LorriVik_g3806._g3853(line, text, startIndex, true);
							endIndex = startIndex + text.Length;

							return true;
						}
					}
				}
			}
		}

		return false;
	}

	public static void _g4250(ref string line, ref _g4374 declarationKind)
	{
		var readOnlyIndex = Copyright_LorriVik_g3806._g3853(line, _g3919.Copyright_LorriVik_g4021, 0, true);
		if (readOnlyIndex > -1)
		{
			// Only a following space makes the match a separate keyword; a match at the very end
			// of the line passes this test.
			if (readOnlyIndex + _g3919.Copyright_LorriVik_g4021.Length < line.Length && line[readOnlyIndex + _g3919.Copyright_LorriVik_g4021.Length] != ' ') // 'Readonly' is part of variable name
			{
				return;
			}

			// Tested before the removal below, which would break the phrase.
			bool isReadOnlyProperty = _g933._g942(line, "ReadOnly Property") > -1;

			// The + 1 also removes the space after the keyword.
			line = line.Remove(readOnlyIndex, _g3919.Copyright_LorriVik_g4021.Length + 1);

			var accessMod = Copyright_LorriVik_g4376.Copyright_LorriVik_g4436(line);
			if (accessMod.Length == 0)
			{
				line = Copyright_LorriVik_g3806._g3824(line) + _g3919._g4023 + " " + line.TrimStart(null);
				accessMod = _g3919._g4023;
			}

			var sharedIndex = Copyright_LorriVik_g3806._g3857(line, _g3919._g3924, -1, true);

			if (sharedIndex > -1 && Copyright_LorriVik_g3806.Copyright_LorriVik_g3831(line, sharedIndex - 1, "()", true, true, true))
			{
				var emptyParenIndex = _g933._g944(line, "()", sharedIndex);
				line = line.Remove(emptyParenIndex, "()".Length);
			}

			declarationKind = _g4374.FieldDeclaration;

			if (isReadOnlyProperty)
			{
				// For the "ReadOnly Property" form, " ReadOnly" is put back right after the access
				// modifier.
				line = Copyright_LorriVik_g3806._g3849(line, accessMod, accessMod + " ReadOnly", false, true);
			}
		}
	}

	public static void _g4252(ref string line)
	{
	}

	/// <summary>
	/// When _g3924 occurs in line and initializerArgs is non-empty, the text after the match
	/// becomes a "new" expression. Example: text "Foo", suffix "" and initializerArgs "()" give " =
	/// new Foo(){}". Otherwise every out value is empty or false.
	/// </summary>
	public static void _g4253(string line, string suffix, string typeText, string initializerArgs, out string declaredType, out string initializer, out bool hasInitializer, out bool isHandled)
	{
		var sharedIndex = Copyright_LorriVik_g3806._g3853(line, _g3919._g3924, 0, true);
		if (sharedIndex > -1 && initializerArgs.Length > 0)
		{
			hasInitializer = true;

			var extractedType = line.Substring(sharedIndex + _g3919._g3924.Length).TrimStart(null);
			initializer = " = new " + extractedType + suffix + initializerArgs + "{}";
			declaredType = Copyright_LorriVik_g4376._g4397(typeText);
			isHandled = true;
		}
		else
		{
			hasInitializer = false;
			initializer = "";
			declaredType = "";
			isHandled = false;
		}
	}

	/// <summary>
	/// Runs only when accessModifier is empty. The first modifier in _g4180 matched at the line
	/// start decides, and the break makes at most one replacement.
	/// </summary>
	public static void _g4254(ref string line, ref string accessModifier)
	{
		if (accessModifier.Length == 0)
		{
			foreach (string modifier in _g4180)
			{
				if (Copyright_LorriVik_g3806._g3830(line, 0, modifier, true, false, true))
				{
					if (modifier == _g3919._g4033)
					{
						// This pattern is treated as part of a name, so the line is left
						// unchanged.
						if (Copyright_LorriVik_g3806._g3853(line, _g3919._g4033 + " " + _g3919._g4037 + " new", 0, true) > -1) // part of method name or variable name
						{
							break;
						}
						else if (Copyright_LorriVik_g4376._g4423(line) || (Copyright_LorriVik_g4376._g4410(line)))
						{
							accessModifier = _g3919._g4023;
						}
						else
						{
							accessModifier = _g3919._g4020;
						}
					}
					else if (Copyright_LorriVik_g4861._g4604.Copyright_LorriVik_g3011 == _g420.DotNetStructType || (modifier == _g3919._g4025 && (Copyright_LorriVik_g4376._g154(line)) || modifier == _g3919._g4032 && ((Copyright_LorriVik_g4376._g4423(line)) || (Copyright_LorriVik_g4376._g4410(line)))))
					{
						accessModifier = _g3919._g4023;
					}
					else
					{
						accessModifier = _g3919._g4020;
					}

					// For _g3939 the word itself is replaced by the access modifier; for others
					// the modifier is put in front of the word.
					if (modifier == _g3919._g3939) // Function declaration
					{
						line = Copyright_LorriVik_g3806._g3848(line, modifier, accessModifier, false, false, true);
					}
					else
					{
						line = Copyright_LorriVik_g3806._g3848(line, modifier, accessModifier + " " + modifier, false, false, true);
					}

					break;
				}
			}
		}
	}

	/// <summary>
	/// Rebuilds the line as the text up to the end of the _g3924 match at dimIndex, then " name =
	/// ", then the whole rest of the statement.
	/// </summary>
	public static void _g4255(ref string line, int dimIndex)
	{
		// The + 1 skips the character after the matched keyword.
		string dimStatement = line.Substring(dimIndex + _g3919._g3924.Length + 1);
		var firstVarName = _g2653._g2663(dimStatement, "new".Length);
		var varNameIndex = _g933._g942(dimStatement, firstVarName);

		string newVarName;
		// A name followed by "(Of " is extended up to its closing parenthesis, plus a dotted
		// identifier after it if one follows.
		if (dimStatement.IndexOf('(') > -1 && Copyright_LorriVik_g3806._g3830(dimStatement, varNameIndex + firstVarName.Length, "(Of ", true, false, true))
		{
			var openParen = Copyright_LorriVik_g3806._g3852(dimStatement, "(Of ", varNameIndex, false, true);
			var closeParen = _g382._g390(dimStatement, openParen);
			if (closeParen > -1)
			{
				if (closeParen + 1 < dimStatement.Length && Copyright_LorriVik_g3806._g3868(dimStatement, closeParen + 1) == '.')
				{
					var dot = dimStatement.IndexOf('.', closeParen + 1);
					var identifier = _g3148._g3214(dimStatement, dot, Copyright_LorriVik_g3146.UnaryOps);
					var endIndex = _g933._g942(dimStatement, identifier, dot + 1) + identifier.Length;

					newVarName = dimStatement.Substring(varNameIndex, endIndex - varNameIndex);
				}
				else
				{
					newVarName = dimStatement.Substring(varNameIndex, (1 + closeParen) - varNameIndex);
				}
			}
			else
			{
				newVarName = firstVarName;
			}
		}
		else
		{
			newVarName = firstVarName;
		}

		line = line.Substring(0, dimIndex + _g3919._g3924.Length) + " " + newVarName + " = " + dimStatement;
	}

	/// <summary>
	/// Copies a loop end condition into a temp variable when _g4257 reports it may change. varName
	/// is replaced in line by _g3888._g3908, and declarations are appended to outputText, each
	/// after "\r\n" and the _g3824 text.
	/// </summary>
	public static void Copyright_LorriVik_g4256(ref string line, string varName, ref string varType, List<string> orderedLineList, int startLinePos, StringBuilder outputText)
	{
		// The whole feature is controlled by Options._g4134._g4142.
		if (!Options._g4134._g4142)
		{
			return;
		}

		if (_g4257(orderedLineList, varName, startLinePos))
		{
			_g2834._g2858(outputText, _g448.ForLoopEndingConditionTempVarCreated, varName);

			bool isArrayLength = Copyright_LorriVik_g3806._g3830(varName, 0, _g3919.Copyright_LorriVik_g3986, false, false, true);

			string declarationStatement;
			if (isArrayLength)
			{
				declarationStatement = "x = " + varName;
			}
			else
			{
				declarationStatement = varName;
			}
			declarationStatement = _g4793._g4829(declarationStatement, true, null, false);

			string newVarName;
			if (isArrayLength)
			{
				int assignSignPos = declarationStatement.IndexOf('=');
				declarationStatement = declarationStatement.Substring(assignSignPos + 1).TrimStart(null);
			}

			newVarName = _g3888._g3908;

			if (varType.Length == 0)
			{
				// An empty varType defaults to "int".
				varType = "int";
			}

			line = Copyright_LorriVik_g3806._g3848(line, varName, newVarName, true, false, false); // Reassign loop ending condition to the temp variable

			string[] decls = Copyright_LorriVik_g3806.Copyright_LorriVik_g3826(declarationStatement.Trim());
			for (int i = 0; i < decls.Length; i++)
			{
				string decl = decls[i].Trim();
				string newLine;
				if (i == 1 || (i == 0 && decls.Length == 1))
				{
					newLine = Copyright_LorriVik_g3806._g3824(line) + varType + " " + newVarName + " = " + decl;
				}
				else
				{
					newLine = Copyright_LorriVik_g3806._g3824(line) + decl;
				}
				outputText.Append("\r\n" + newLine); // Add new variable declaration before For loop
			}
		}
	}

	/// <summary>
	/// Returns true when the end condition should be copied into a temp variable, false when the
	/// loop body ends with no sign of a change.
	/// </summary>
	private static bool _g4257(List<string> lines, string endCondition, int startLine)
	{
		if (_g3148._g3174(endCondition))
		{
			return false;
		}

		int dotLength;
		// The first of ".Count", ".Length", ".GetUpperBound" or ".GetLength" found marks where the
		// variable name ends.
		if (endCondition.IndexOf('.') > -1)
		{
			dotLength = Copyright_LorriVik_g3806._g3852(endCondition, ".Count", 0, false, true);
			if (dotLength == -1)
			{
				dotLength = Copyright_LorriVik_g3806._g3852(endCondition, ".Length", 0, false, true);
			}
			if (dotLength == -1)
			{
				dotLength = Copyright_LorriVik_g3806._g3852(endCondition, ".GetUpperBound", 0, false, true);
			}
			if (dotLength == -1)
			{
				dotLength = Copyright_LorriVik_g3806._g3852(endCondition, ".GetLength", 0, false, true);
			}
		}
		else
		{
			dotLength = -1;
		}

		string varName;
		if (dotLength > -1)
		{
			varName = _g3148._g3213(endCondition, dotLength, Copyright_LorriVik_g3146.None).Trim(); // e.g. 'arrayName'
		}
		else if (_g933._g937(endCondition, "UBound("))
		{
			int openParen = endCondition.IndexOf('(');
			string argString = _g382._g388(endCondition, openParen);
			if (argString.Length > 0)
			{
				varName = Copyright_LorriVik_g3806.Copyright_LorriVik_g3851(argString, ',', false)[0].Trim(); // e.g. 'UBound(arrayName, 1)'
			}
			else
			{
				varName = endCondition;
			}
		}
		else
		{
			varName = endCondition;
		}

		// A name that _g2658 rejects is treated as needing a temp at once.
		if (!_g2653._g2658(varName))
		{
			return true;
		}

		Stack<string> varNames = null;
		// depth starts at 1 for the loop itself; nested openings raise it, closings lower it, and
		// reaching 0 means the loop ended without a change.
		int depth = 1;
		for (int i = startLine + 1; i < lines.Count; i++) // Following lines
		{
			string line = lines[i].Trim();
			if (line.Length == 0 || _g933._g937(line, Copyright_LorriVik_g281._g282))
			{
				continue;
			}

			if (Copyright_LorriVik_g3806._g3830(line, 0, _g3919._g3980, false, false, true))
			{
				depth++;
			}
			else if (Copyright_LorriVik_g3806._g3830(line, 0, _g3919.Copyright_LorriVik_g4006, false, false, true))
			{
				depth--;

				if (depth == 0)
				{
					return false;
				}

				continue;
			}

			Copyright_LorriVik_g281._g288(ref line, out var _); // remove comment
			// A line accepted by _g4509 stops the scan with false; _g4519 then updates varNames
			// from the line.
			if (_g4485._g4509(line, varNames != null))
			{
				return false;
			}

			_g4485._g4519(line, ref varNames, out bool _);

			int varNameIndex = Copyright_LorriVik_g3806._g3853(line, varName, 0, true);
			if (varNameIndex > -1)
			{
				// Any member access on the variable counts as a possible change.
				if (_g933._g937(line, varName + "."))
				{
					return true;
				}
				else if (_g382.Copyright_LorriVik_g401(line, varNameIndex, _g380.Round))
				{
					char precedingChar = Copyright_LorriVik_g3806._g3870(line, varNameIndex - 1);
					if (precedingChar == '(' || precedingChar == ',')
					{
						char followingChar = Copyright_LorriVik_g3806._g3868(line, varNameIndex + varName.Length);
						if (followingChar == ',' || followingChar == ')')
						{
							int funcOpenParen = _g382._g389(line, varNameIndex, _g380.Round);
							if (funcOpenParen > -1)
							{
								string potentialFuncName = _g2653._g2660(line, funcOpenParen - 1);
								if (potentialFuncName.Length > 0 && !_g4485._g4489(potentialFuncName) && !_g4485._g4494(potentialFuncName))
								{
									return true; // Maybe passed byRef
								}
							}
						}
					}
				}
				else if (line.IndexOf('=') > -1)
				{
					string stmtStart = _g933._g934(line);
					// Plain and compound assignments at the statement start count as a change.
					if (Copyright_LorriVik_g3806._g3830(stmtStart, 0, varName + "=", false, false, true) || Copyright_LorriVik_g3806._g3830(stmtStart, 0, varName + "+=", false, false, true) || Copyright_LorriVik_g3806._g3830(stmtStart, 0, varName + "-=", false, false, true) || Copyright_LorriVik_g3806._g3830(stmtStart, 0, varName + "*=", false, false, true) || Copyright_LorriVik_g3806._g3830(stmtStart, 0, varName + "/=", false, false, true))
					{
						return true; // Reassignment
					}
				}
			}
		}

		return false;
	}

	/// <summary>
	/// Tightens spacing around parentheses and commas, then calls _g4259. Example: "Foo (a, )"
	/// becomes "Foo(a,)".
	/// </summary>
	public static void _g4258(ref string line)
	{
		if (line.IndexOf('(') > -1)
		{
			if (line.IndexOf(',') > -1)
			{
				line = Copyright_LorriVik_g3806._g3848(line, "(, ", "(,", true, true, true);
				line = Copyright_LorriVik_g3806._g3848(line, "( ,", "(,", true, true, true);
				line = Copyright_LorriVik_g3806._g3848(line, ", )", ",)", true, true, true);
				line = Copyright_LorriVik_g3806._g3848(line, " ,)", ",)", true, true, true);
				line = Copyright_LorriVik_g3806._g3848(line, ", ,", ",,", true, true, true);
			}
			// Removing " (" also turns "= (" into "=(", so the next lines put the space back after
			// "=", "As" and "Of".
			line = Copyright_LorriVik_g3806._g3848(line, " (", "(", true, true, true);
			line = Copyright_LorriVik_g3806._g3848(line, "=(", "= (", true, true, true);
			line = Copyright_LorriVik_g3806._g3848(line, "As(", "As (", true, false, true);
			line = Copyright_LorriVik_g3806._g3848(line, "Of(", "Of (", true, false, true);
		}
		_g4259(ref line);
	}

	public static void _g4259(ref string line)
	{
		if (line.IndexOf('0') > -1 && _g933._g942(line, _g3919.Copyright_LorriVik_g4041) > -1)
		{
			line = Copyright_LorriVik_g3806._g3848(line, "0 " + _g3919.Copyright_LorriVik_g4041 + " ", "", true, false, true);
			line = Copyright_LorriVik_g3806._g3848(line, "0 " + _g3919.Copyright_LorriVik_g4041 + "(", "(", true, false, true);
			line = Copyright_LorriVik_g3806._g3848(line, "0I " + _g3919.Copyright_LorriVik_g4041 + " ", "", true, false, false);
			line = Copyright_LorriVik_g3806._g3848(line, "0I " + _g3919.Copyright_LorriVik_g4041 + "(", "(", true, false, false);
		}
	}

	/// <summary>
	/// Walks backwards from the end of the line, replacing each doubled quote with an escaped quote
	/// when it sits between single quotes or _g3859 accepts its position.
	/// </summary>
	public static void _g4260(ref string line)
	{
		if (line.IndexOf('"') == -1)
		{
			return;
		}

		var quoteIndex = line.Length - 1;
		while ((quoteIndex = _g933._g944(line, "\"\"", quoteIndex)) > 0)
		{
			if (App._g69)
			{
				return;
			}

			if (quoteIndex + 2 < line.Length && line[quoteIndex - 1] == '\'' && line[quoteIndex + 2] == '\'' || Copyright_LorriVik_g3806._g3859(line, quoteIndex))
			{
				line = Copyright_LorriVik_g3806._g3847(line, quoteIndex, 2, "\\\""); // Replace "" with \" within strings
			}
		}
	}

	private static void Copyright_LorriVik_g4261(ref string line)
	{
		if (Copyright_LorriVik_g3806.Copyright_LorriVik_g3831(line, -1, " " + _g3919._g4039, false, false, true))
		{
			line = Copyright_LorriVik_g3806._g3848(line, " " + _g3919._g4039, "", false, false, true);
		}
		else if (line.IndexOf(')') > -1 && Copyright_LorriVik_g3806.Copyright_LorriVik_g3831(line, -1, ")" + _g3919._g4039, false, false, true))
		{
			line = Copyright_LorriVik_g3806._g3848(line, ")" + _g3919._g4039, ")", false, false, true);
		}
	}

	/// <summary>
	/// Folds comparisons with False and True. Example: "If x &lt;&gt; False Then" becomes "If x =
	/// True Then" and then "If x Then".
	/// </summary>
	public static void _g4262(ref string line)
	{
		if (line.IndexOf('<') > -1 && _g933._g942(line, "False") > -1)
		{
			line = Copyright_LorriVik_g3806._g3848(line, "<>False", "= True", true, false, true);
			line = Copyright_LorriVik_g3806._g3848(line, "<> False", "= True", true, false, true);
			if (line.IndexOf('"') > -1)
			{
				line = Copyright_LorriVik_g3806._g3848(line, "<>\"False\"", "= True", true, false, true);
				line = Copyright_LorriVik_g3806._g3848(line, "<> \"False\"", "= True", true, false, true);
			}
		}

		// Every pattern below contains '=', so a line without one is done.
		if (line.IndexOf('=') == -1)
		{
			return;
		}

		if (_g933._g942(line, "True") > -1)
		{
			line = Copyright_LorriVik_g3806._g3848(line, " = True", "", true, false, true);
			line = Copyright_LorriVik_g3806._g3848(line, "= True", "", true, false, true);
			line = Copyright_LorriVik_g3806._g3848(line, " =True", "", true, false, true);
			line = Copyright_LorriVik_g3806._g3848(line, "=True", "", true, false, true);

			if (line.IndexOf('"') > -1)
			{
				line = Copyright_LorriVik_g3806._g3848(line, " = \"True\"", "", true, false, true);
				line = Copyright_LorriVik_g3806._g3848(line, "= \"True\"", "", true, false, true);
				line = Copyright_LorriVik_g3806._g3848(line, " =\"True\"", "", true, false, true);
				line = Copyright_LorriVik_g3806._g3848(line, "=\"True\"", "", true, false, true);
			}
		}
	}

	/// <summary>
	/// Rewrites comparisons with False as negation. Example: "If x = False Then" becomes "If ! x
	/// Then" with a double space left inside. Lines with "&lt;&gt; True" first become "= False".
	/// </summary>
	public static void _g4263(ref string line)
	{
		if (line.IndexOf('<') > -1 && _g933._g942(line, "True") > -1)
		{
			line = Copyright_LorriVik_g3806._g3848(line, "<>True", "= False", true, false, true);
			line = Copyright_LorriVik_g3806._g3848(line, "<> True", "= False", true, false, true);
			if (line.IndexOf('"') > -1)
			{
				line = Copyright_LorriVik_g3806._g3848(line, "<>\"True\"", "= False", true, false, true);
				line = Copyright_LorriVik_g3806._g3848(line, "<> \"True\"", "= False", true, false, true);
			}
		}

		if (line.IndexOf('=') == -1)
		{
			return;
		}

		if (_g933._g942(line, "False") > -1)
		{
			// Spellings are first made the same ("= False") so the loop below needs only one
			// pattern.
			line = Copyright_LorriVik_g3806._g3848(line, "=False", "= False", true, false, true);
			if (line.IndexOf('"') > -1)
			{
				line = Copyright_LorriVik_g3806._g3848(line, "=\"False\"", "= False", true, false, true);
				line = Copyright_LorriVik_g3806._g3848(line, "= \"False\"", "= False", true, false, true);
			}

			int equalsFalseIndex = -1;
			while ((equalsFalseIndex = Copyright_LorriVik_g3806._g3852(line, "= False", equalsFalseIndex + 1, false, true)) > -1)
			{
				if (App._g69)
				{
					return;
				}

				// When _g2660 finds no expression before the match, "= False" is left in place and
				// the search moves on.
				var expr = _g2653._g2660(line, equalsFalseIndex - 1);
				if (expr.Length > 0)
				{
					int startIndex = _g933._g944(line, expr, equalsFalseIndex);
					// The removal comes first; the insertion point lies left of it, so it is still
					// valid afterwards.
					line = line.Remove(equalsFalseIndex, "= False".Length);
					line = line.Insert(startIndex, "! ");
				}
			}
		}

		// Drops trailing whitespace that a removal at the end of the line can leave.
		line = line.TrimEnd(null);
	}

	/// <summary>
	/// Keeps only the text before the first '=', with trailing spaces trimmed. Example: "Dim x As
	/// Integer = 5" becomes "Dim x As Integer"; a line without '=' is unchanged.
	/// </summary>
	public static void _g4264(ref string line)
	{
		var equalsIndex = line.IndexOf('=');
		if (equalsIndex > -1)
		{
			line = line.Substring(0, equalsIndex).TrimEnd(null);
		}
	}
}
