/*
 * Turns Select Case headers, Case lines and a few related constructs into target-language text,
 * choosing the output syntax from the App._g14, App._g25 and App._g28 flags and stopping loops
 * early when App._g62 is set. The Select handler either writes a switch or match header or
 * prepares an if-chain. Either way it pushes a _g3904 record onto context._g4919, and _g4400 later
 * reads its _g3909 prefix and _g3908 compared value to turn each Case line into an if, else if,
 * elif or else branch. The other methods rewrite single lines in place: one strips a clause after
 * a keyword's parameter list, one turns keyword-plus-parameters into arrow syntax, and one
 * replaces comparisons with the empty string.
 */
using System;
using System.Collections.Generic;

internal static partial class _g4334
{
	/// <summary>
	/// Handles a Select header. A parser helper decides through convertToIf whether the block
	/// becomes an if-chain or a switch. The method always ends by pushing one record for the
	/// following Case lines.
	/// </summary>
	public static void Copyright_LorriVik_g4396(ref string line, List<string> lines, int lineIndex, _g4909._g4910 context, ref bool switchOpened, out bool convertToIf)
	{
		if (!VBTextHelper.Copyright_LorriVik_g3976(line, 0, VisualBasicKeywords._g4182, true, false, true))
			line = VBTextHelper._g3993(line, "Select", VisualBasicKeywords._g4182, false, false, true);

		string selectExpression;
		bool selectFlag;
		Copyright_LorriVik_g4531.Copyright_LorriVik_g4561(line, lines, lineIndex, out selectExpression, out convertToIf, out selectFlag);
		string selectVariable = "";
		string indentation = "";
		string combinedName = "";
		string identifierName = "";
		bool fromArgument = false;
		bool nextLineMatches;
		int nextIndex;
		_g3904 selectInfo;

		if (convertToIf)
		{
			// With an entry on context._g4920 the expression is adjusted against the top item; an
			// empty stack leaves it as parsed.
			if (context._g4920.Count > 0)
				_g4422(ref selectExpression, context._g4920.Peek());

			string blockIndentation;

			// Under App._g28 the indentation is read from the untouched entry in lines rather than
			// from the possibly rewritten line.
			if (App._g28)
				blockIndentation = VBTextHelper._g3968(lines[lineIndex]);
			else
				blockIndentation = VBTextHelper._g3968(line);

			if (App._g25)
				selectVariable = selectExpression;
			else if (_g1000._g1008(selectExpression, "()") || _g5099._g4759._g3194(selectExpression))
			{
				string tempVariable = _g4035._g4060;
				string declarationLine = blockIndentation + VisualBasicKeywords.Copyright_LorriVik_g4091 + " " + tempVariable + " = " + selectExpression;
				lines.Insert(lineIndex + 1, declarationLine);

				selectVariable = tempVariable;
			}
			else
				selectVariable = selectExpression;

			indentation = VBTextHelper._g3968(line);
			// _g4663 returns -1 when no block end is found, and then nothing is re-indented.
			int blockEnd = _g4643._g4663(lines, lineIndex);

			if (blockEnd > -1)
			{
				int caseIndex;

				// The first case line after the header shows the indentation the case lines
				// currently use.
				if (_g4643._g597(lines, VisualBasicKeywords._g4079 + " ", Scope.Local, lineIndex + 1, false, true, out caseIndex, ""))
				{
					string caseIndentation = VBTextHelper._g3968(lines[caseIndex]);

					// Only when case lines sit deeper than the header are the lines between header
					// and block end shifted, swapping the case indentation for the header's, so
					// the if-chain lines up at the header's level.
					if (caseIndentation.Length > blockIndentation.Length)
						for (int index = lineIndex + 1; index < blockEnd; index++)
						{
							string current = lines[index];
							current = VBTextHelper._g4027(current, caseIndentation, blockIndentation);

							lines[index] = current;
						}
				}
			}
		}
		else
		{
			// The header takes one of three forms: a match line ending in a colon under _g25, a
			// switch without added parentheses when _g3295 accepts the expression, and otherwise a
			// switch with parentheses.
			if (App._g25)
				line = VBTextHelper._g3968(line) + "match " + selectExpression + ":";
			else if (_g3222._g3295(selectExpression))
				line = VBTextHelper._g3968(line) + "switch " + selectExpression;
			else
				line = VBTextHelper._g3968(line) + "switch (" + selectExpression + ")";

			// When the expression splits into two parts, the record gets one name. It is the
			// joined parts when _g3642 accepts them, the first argument of the right part when the
			// left passes _g3637 (marked by fromArgument), or else the left part.
			if (_g3515._g152(selectExpression, out string leftPart, out string rightPart, out _, false, false))
			{
				if (_g3515._g3642(leftPart, rightPart))
					combinedName = leftPart + rightPart;
				else if (rightPart.Length > 0 && _g3515._g3637(leftPart))
				{
					string argument = _g432._g438(rightPart, 0);

					if (_g1474._g137(argument))
					{
						identifierName = argument;
						fromArgument = true;
					}
				}
				else if (_g1474._g137(leftPart))
					identifierName = leftPart;
			}

			// Only this path sets the flag; the if-chain path leaves the caller's value as it was.
			switchOpened = true;
		}

		nextLineMatches = false;
		// A -1 result from the search leaves nextLineMatches false.
		nextIndex = _g3222._g3275(lines, lineIndex + 1, true);

		if (nextIndex > -1 && VBTextHelper.Copyright_LorriVik_g3976(lines[nextIndex], 0, VisualBasicKeywords._g4109, true, false, true))
			nextLineMatches = true;

		selectInfo = new _g3904(convertToIf, selectFlag, selectVariable, indentation, combinedName, identifierName, fromArgument, nextLineMatches);
		// Nothing in this method pops the record.
		context._g4919.Push(selectInfo);
	}

	/// <summary>
	/// For each keyword in _g4397 followed by a parenthesised list, this removes a clause that
	/// starts with the _g4076 keyword right after the closing parenthesis, then trims trailing
	/// spaces. A line without '(' returns at once.
	/// </summary>
	public static void _g4398(ref string line)
	{
		if (line.IndexOf('(') == -1)
			return;

		foreach (string keyword in _g4397)
		{
			int position = -1;

			// Each search restarts one past the previous hit, so the loop ends once the keyword is
			// no longer found.
			while ((position = VBTextHelper._g4000(line, keyword, position + 1, true)) > -1)
			{
				if (App._g62)
					return;

				if (VBTextHelper._g4015(line, position + keyword.Length) != '(')
					continue;

				int openParen = line.IndexOf('(', position);
				int closeParen = _g432._g440(line, openParen);

				// The clause must start right after the close parenthesis, and that parenthesis
				// must not be the line's last character.
				if (closeParen > -1 && closeParen < line.Length - 1 && VBTextHelper.Copyright_LorriVik_g3976(line, closeParen + 1, VisualBasicKeywords.Copyright_LorriVik_g4076 + " ", true, false, true))
				{
					int clauseStart = VBTextHelper._g3999(line, VisualBasicKeywords.Copyright_LorriVik_g4076, closeParen, false, true);
					string clauseText = _g3222.Copyright_LorriVik_g3286(line, clauseStart + VisualBasicKeywords.Copyright_LorriVik_g4076.Length, _g3220.None);
					// clauseEnd is the index of the clause text's last character, so Remove takes
					// keyword through clause end inclusive; clauseStart 10 and clauseEnd 19 remove
					// 10 characters.
					int clauseEnd = _g1000.Copyright_LorriVik_g1011(line, clauseText, clauseStart + VisualBasicKeywords.Copyright_LorriVik_g4076.Length) + clauseText.Length - 1;

					line = line.Remove(clauseStart, 1 + clauseEnd - clauseStart).TrimEnd();
				}
			}
		}
	}

	/// <summary>
	/// Rewrites each keyword from _g4397 followed by a parameter list into arrow form: '(params)
	/// =&gt; ' for _g14 or _g25 output and '(params) -&gt; ' for _g28. Other outputs leave the span
	/// unchanged. For the Function keyword it then doubles an '=' that follows the body's first
	/// operand.
	/// </summary>
	public static void _g4399(ref string line, List<string> lines, int lineIndex)
	{
		if (line.IndexOf('(') == -1)
			return;

		foreach (string keyword in _g4397)
		{
			int position = -1;

			while ((position = VBTextHelper._g4000(line, keyword, position + 1, true)) > -1)
			{
				if (App._g62)
					return;

				if (VBTextHelper._g4015(line, position + keyword.Length) != '(')
					continue;

				int openParen = line.IndexOf('(', position);
				int closeParen = _g432._g440(line, openParen);

				if (closeParen <= -1)
					continue;

				// When the _g4146 check succeeds just before '(', "Iterator" is removed. The three
				// indices move back by its 8 characters so they still mark the keyword and
				// parentheses.
				if (VBTextHelper._g3977(line, openParen - 1, VisualBasicKeywords.Copyright_LorriVik_g4146, true, false, true))
				{
					int iteratorStart = VBTextHelper._g4004(line, "Iterator", openParen, true);
					line = line.Remove(iteratorStart, "Iterator".Length);

					position -= "Iterator".Length;
					openParen -= "Iterator".Length;
					closeParen -= "Iterator".Length;
				}

				string parameters = _g432._g438(line, openParen, closeParen);

				// The replaced span runs from the keyword through the close parenthesis, 1 +
				// closeParen - position characters, so the keyword itself is dropped.
				if (App._g14 || App._g25)
					line = _g1000._g1002(line, position, 1 + closeParen - position, "(" + parameters + ") => ");
				else if (App._g28)
					line = _g1000._g1002(line, position, 1 + closeParen - position, "(" + parameters + ") -> ");

				VBTextHelper._g4002(ref line);

				if (keyword == VisualBasicKeywords.Function)
				{
					int bodyStart;

					if (App._g14 || App._g25)
						bodyStart = _g1000.Copyright_LorriVik_g1011(line, "=>", position) + "=>".Length;
					else if (App._g28)
						bodyStart = _g1000.Copyright_LorriVik_g1011(line, "->", position) + "->".Length;
					else
						return;

					string firstOperand = _g2720._g2730(line, bodyStart);

					if (firstOperand.Length > 0)
					{
						int operandEnd = _g1000.Copyright_LorriVik_g1011(line, firstOperand, bodyStart) + firstOperand.Length;

						// Only an '=' found right after the first operand is handed to _g1003 with
						// "=="; other '=' signs in the body stay as they are.
						if (VBTextHelper._g4015(line, operandEnd) == '=')
						{
							int equalsIndex = line.IndexOf('=', operandEnd);
							line = _g1000._g1003(line, equalsIndex, "==");
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Turns one Case line into an if-chain branch. The first case opens with 'if' and later ones
	/// with 'else if' or 'elif'. Comma-separated conditions are joined with '||', each wrapped in
	/// parentheses when there are several.
	/// </summary>
	public static void _g4400(ref string line, _g3904 selectInfo, bool isFirstCase, out bool isElse)
	{
		isElse = false;
		string[] conditions = VBTextHelper.Copyright_LorriVik_g3996(line, ',', true);
		string result;

		if (isFirstCase)
		{
			if (App._g25)
				result = selectInfo._g3909 + "if ";
			else
				result = selectInfo._g3909 + "if (";
		}
		else
		{
			// Only later cases are checked for the bare else keyword; isElse tells the caller the
			// branch has no condition.
			if (line.Trim() == VisualBasicKeywords._g4080)
			{
				isElse = true;

				if (App._g25)
					line = selectInfo._g3909 + "else:";
				else
					line = selectInfo._g3909 + "else";

				return;
			}

			if (App._g25)
				result = selectInfo._g3909 + "elif ";
			else
				result = selectInfo._g3909 + "else if (";
		}

		for (int index = 0; index < conditions.Length; index++)
		{
			string condition = conditions[index];

			if (index == 0)
			{
				// The case keyword is stripped only from the first condition, whether a space or
				// '(' follows; the '(' is kept.
				condition = VBTextHelper._g3993(condition, VisualBasicKeywords._g4079 + " ", "", false, false, true);
				condition = VBTextHelper._g3993(condition, VisualBasicKeywords._g4079 + "(", "(", false, false, true);
			}

			condition = condition.Trim();

			if (index > 0)
				result += " || ";

			if (conditions.Length > 1)
				result += "(";

			// rangeIndex must be above 0, so text must precede the spaced range keyword. Example:
			// with _g3909 as P, _g3908 as v and conditions '1 <range keyword> 5' and '9', a first
			// case yields P + 'if ((v >= 1 && v <= 5) || (v == 9))'.
			int rangeIndex = VBTextHelper._g3999(condition, " " + VisualBasicKeywords._g4193 + " ", 0, false, true);

			if (rangeIndex > 0)
			{
				string lowerBound = condition.Substring(0, rangeIndex).Trim();
				string upperBound = condition.Substring(rangeIndex + VisualBasicKeywords._g4193.Length + 1).Trim();

				result = result + selectInfo._g3908 + " >= " + lowerBound + " && " + selectInfo._g3908 + " <= " + upperBound;
			}
			else if (VBTextHelper.Copyright_LorriVik_g3976(condition, 0, VisualBasicKeywords._g4144, false, false, true))
			{
				string comparison;

				// Operators are tested longest first so '<>' and '<=' are not taken as '<', nor
				// '>=' as '>'. The operator is emitted as found.
				if (_g1000.Copyright_LorriVik_g1011(condition, "<>") > -1)
					comparison = "<>";
				else if (_g1000.Copyright_LorriVik_g1011(condition, "<=") > -1)
					comparison = "<=";
				else if (condition.IndexOf('<') > -1)
					comparison = "<";
				else if (_g1000.Copyright_LorriVik_g1011(condition, ">=") > -1)
					comparison = ">=";
				else if (condition.IndexOf('>') > -1)
					comparison = ">";
				else if (condition.IndexOf('=') > -1)
					comparison = "=";
				else
					comparison = "";

				string operand;

				// The operand is read after the keyword, one more character and the operator. With
				// no operator, the keyword itself becomes the comparison.
				if (comparison.Length == 0)
				{
					operand = condition.Substring(1 + VisualBasicKeywords._g4144.Length).Trim();
					comparison = VisualBasicKeywords._g4144;
				}
				else
					operand = condition.Substring(1 + VisualBasicKeywords._g4144.Length + comparison.Length).Trim();

				result = result + selectInfo._g3908 + " " + comparison + " " + operand;
			}
			else if (_g1000.Copyright_LorriVik_g1006(condition, "<>") || _g1000.Copyright_LorriVik_g1006(condition, "<=") || _g1000.Copyright_LorriVik_g1006(condition, "<") || _g1000.Copyright_LorriVik_g1006(condition, ">=") || _g1000.Copyright_LorriVik_g1006(condition, ">") || _g1000.Copyright_LorriVik_g1006(condition, "="))
				result = result + selectInfo._g3908 + " " + condition;
			else if (VBTextHelper._g3999(condition, '=', 0) > -1 || VBTextHelper._g3999(condition, '<', 0) > -1 || VBTextHelper._g3999(condition, '>', 0) > -1 || VBTextHelper._g4000(condition, VisualBasicKeywords._g4145, 0, true) > -1 || VBTextHelper._g4000(condition, VisualBasicKeywords._g4144, 0, true) > -1)
				result = result + selectInfo._g3908 + " == (" + condition + ")";
			else
			{
				// A plain value is parenthesised only when it holds keyword _g4074, _g4165 or
				// _g4202 and _g1004 returns false for '('.
				if (!_g1000._g1004(condition, '('))
					if (VBTextHelper._g4000(condition, VisualBasicKeywords._g4074, 0, true) > -1 || VBTextHelper._g4000(condition, VisualBasicKeywords._g4165, 0, true) > -1 || VBTextHelper._g4000(condition, VisualBasicKeywords._g4202, 0, true) > -1)
						condition = "(" + condition + ")";

				result = result + selectInfo._g3908 + " == " + condition;
			}

			if (conditions.Length > 1)
				result += ")";
		}

		// The closing character balances the opener: ':' for 'if ' or 'elif ', ')' for 'if (' or
		// 'else if ('.
		if (App._g25)
			line = result + ":";
		else
			line = result + ")";
	}

	/// <summary>
	/// Rewrites empty-string comparisons. String.Empty and .Equals forms are first normalised to
	/// '== ""' or '!= ""'. Each match whose operand resolves through _g3163 and _g3590 to String is
	/// then replaced by an IsNullOrEmpty call, its negation, or a None-or-length test.
	/// </summary>
	public static void Copyright_LorriVik_g4401(ref string line)
	{
		if (line.IndexOf('=') == -1)
			return;

		if (line.IndexOf('.') > -1)
		{
			if (_g1000._g1010(line, "Empty") > -1)
			{
				line = VBTextHelper._g3993(line, "System.String.Empty", "String.Empty", true, false, false);
				line = VBTextHelper._g3993(line, "== String.Empty", "== \"\"", true, false, false);
				line = VBTextHelper._g3993(line, "==String.Empty", "== \"\"", true, false, false);
				line = VBTextHelper._g3993(line, "!= String.Empty", "!= \"\"", true, false, false);
				line = VBTextHelper._g3993(line, "!=String.Empty", "!= \"\"", true, false, false);
				line = VBTextHelper._g3993(line, ".Equals(String.Empty)", " == \"\"", true, false, false);
			}

			line = VBTextHelper._g3993(line, ".Equals(\"\")", " == \"\"", true, false, false);
		}

		if (line.IndexOf('"') == -1)
			return;

		line = VBTextHelper._g3993(line, "==\"\"", "== \"\"", true, false, true);
		int equalsIndex = -1;

		while ((equalsIndex = VBTextHelper._g3999(line, "== \"\"", equalsIndex + 1, false, true)) > -1)
		{
			if (App._g62)
				return;

			// A match followed by a third quote belongs to a literal that starts with a quote, not
			// to an empty string, so it is skipped.
			if (_g1000.Copyright_LorriVik_g1011(line, "== \"\"\"", equalsIndex) > -1)
				continue;

			string operand = _g3222._g3285(line, equalsIndex, _g3220.None).Trim();

			if (operand.Length == 0)
				continue;

			string operandType = _g3515._g3163(operand, false);

			if (operandType.Length <= 0 || _g3515._g3590(operandType) != _g468.String)
				continue;

			// A space is inserted before '==' when missing so the text operand + ' == ""' has a
			// known length; equalsIndex moves with it.
			if (line[equalsIndex - 1] != ' ')
			{
				line = line.Insert(equalsIndex, " ");
				equalsIndex++;
			}

			string comparison = operand + " == \"\"";
			// _g1013 locates the operand before the match, and exactly the comparison's length is
			// replaced. With none of the three flags set, the line stays unchanged.
			int operandStart = _g1000._g1013(line, operand, equalsIndex);

			if (App._g14)
				line = _g1000._g1002(line, operandStart, comparison.Length, "string.IsNullOrEmpty(" + operand + ")");
			else if (App._g28)
				line = _g1000._g1002(line, operandStart, comparison.Length, "String.IsNullOrEmpty(" + operand + ")");
			else if (App._g25)
				line = _g1000._g1002(line, operandStart, comparison.Length, operand + " is None or len(" + operand + ") == 0");
		}

		line = VBTextHelper._g3993(line, "!=\"\"", "!= \"\"", true, true, true);
		int notEqualsIndex = -1;

		// This pass mirrors the '==' pass, but its replacement starts with ' ! ' and _g4002 runs
		// on the line after each match.
		while ((notEqualsIndex = VBTextHelper._g3999(line, "!= \"\"", notEqualsIndex + 1, true, true)) > -1)
		{
			if (App._g62)
				return;

			if (_g1000.Copyright_LorriVik_g1011(line, "!= \"\"\"", notEqualsIndex) > -1)
				continue;

			string operand = _g3222._g3285(line, notEqualsIndex, _g3220.None).Trim();

			if (operand.Length == 0)
				continue;

			string operandType = _g3515._g3163(operand, false);

			if (operandType.Length <= 0 || _g3515._g3590(operandType) != _g468.String)
				continue;

			if (line[notEqualsIndex - 1] != ' ')
			{
				line = line.Insert(notEqualsIndex, " ");
				notEqualsIndex++;
			}

			string comparison = operand + " != \"\"";
			int operandStart = _g1000._g1013(line, operand, notEqualsIndex);

			if (App._g14)
				line = _g1000._g1002(line, operandStart, comparison.Length, " ! string.IsNullOrEmpty(" + operand + ")");
			else if (App._g28)
				line = _g1000._g1002(line, operandStart, comparison.Length, " ! String.IsNullOrEmpty(" + operand + ")");
			else if (App._g25)
				line = _g1000._g1002(line, operandStart, comparison.Length, operand + " is not None and len(" + operand + ") > 0");

			VBTextHelper._g4002(ref line);
		}
	}
}
