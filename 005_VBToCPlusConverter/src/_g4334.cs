/*
 * Rewrites pieces of VB source text into the target language's syntax. It moves simple
 * declarations out of loop bodies and turns Case lines into case labels. It removes trailing 'c'
 * or 'C' from some '+' terms, and replaces integer division, Mod, conversion functions,
 * System.Convert calls, the _g4087 keyword and DirectCast. Most methods take the line by ref and
 * scan it with an index that restarts just past each match, so every rewrite must leave earlier
 * positions intact or search again. Each while-loop scan returns as soon as App._g62 is set, and
 * App._g14, _g25, _g27 and _g28 choose between output forms.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
internal static partial class _g4334
{
	/// <summary>
	/// Scans the lines strictly between loopStartIndex and loopEndIndex, tracking nesting so that
	/// only declarations directly inside this loop are moved. depth starts at 1 for the loop
	/// itself, and the keyword tests below raise or lower it. A declaration inside a nested block
	/// (depth 2 or more) therefore stays put. A moved declaration is converted and appended to
	/// declarations, on a new line with loopLine's indentation, and its original line becomes
	/// _g328._g339 of it.
	/// </summary>
	public static void _g4367(string loopLine, List<string> lines, int loopStartIndex, int loopEndIndex, StringBuilder declarations)
	{
		int depth = 1;

		for (int i = loopStartIndex + 1; i < loopEndIndex; i++)
		{
			// Blank lines, and lines that pass _g1000.ElvaLin_g1006 with "//", are skipped and
			// never change depth.
			string line = lines[i].Trim();

			if (line.Length > 0 && !_g1000.ElvaLin_g1006(line, "//"))
			{

				// The tests that raise depth include a trailing space, while the lowering ones
				// (_g4158, ElvaLin_g4116, _g4147) do not. Because this is an else-if chain, a line
				// that matches any keyword test is never offered for hoisting.
				if (ElvaLin_g3946.ElvaLin_g3976(line, 0, ElvaLin_g4071._g4132 + " ", false, false, true))
				{
					++depth;
				}
				else if (ElvaLin_g3946.ElvaLin_g3976(line, 0, ElvaLin_g4071._g4133 + " ", false, false, true))
				{
					++depth;
				}
				else if (ElvaLin_g3946.ElvaLin_g3976(line, 0, ElvaLin_g4071._g4158, false, false, true))
				{
					--depth;
				}
				else if (ElvaLin_g3946.ElvaLin_g3976(line, 0, ElvaLin_g4071._g4197 + " ", false, false, true))
				{
					++depth;
				}
				else if (ElvaLin_g3946.ElvaLin_g3976(line, 0, ElvaLin_g4071.ElvaLin_g4116, false, false, true))
				{
					--depth;
				}
				else if (ElvaLin_g3946.ElvaLin_g3976(line, 0, ElvaLin_g4071._g4094 + " ", false, false, true))
				{
					++depth;
				}
				else if (ElvaLin_g3946.ElvaLin_g3976(line, 0, ElvaLin_g4071._g4093 + " ", false, false, true))
				{
					++depth;
				}
				else if (ElvaLin_g3946.ElvaLin_g3976(line, 0, ElvaLin_g4071._g4147, false, false, true))
				{
					--depth;
				}
				else if (depth == 1 && _g4368(line, lines, i))
				{
					string declaration = _g4909.ElvaLin_g4946(line, true, null, false).Trim();
					// A notice is added once for each moved declaration, before that declaration's
					// text is appended.
					ElvaLin_g2911._g2935(declarations, _g503.NoEquivalentToVBImplicitOnceOnlyVariableInitializationWithinLoops);
					declarations.Append("\r\n" + ElvaLin_g3946._g3968(loopLine) + declaration);
					lines[i] = _g328._g339(lines[i]);
				}
			}
		}
	}

	/// <summary>
	/// Accepts only a line with no '=' and no '(' that matches ElvaLin_g4091 plus a space at index
	/// 0 and does not contain "As new". Any line with an initializer or parentheses is therefore
	/// rejected. It also needs a non-empty variable name from ElvaLin_g4531._g4543.
	/// </summary>
	private static bool _g4368(string line, List<string> lines, int lineIndex)
	{
		if (line.IndexOf('=') == -1 && line.IndexOf('(') == -1 && ElvaLin_g3946.ElvaLin_g3976(line, 0, ElvaLin_g4071.ElvaLin_g4091 + " ", false, false, true) && ElvaLin_g3946._g4000(line, "As new", 0, true) == -1)
		{
			string variableName = ElvaLin_g4531._g4543(line);

			if (variableName.Length > 0)
			{
				// The following line is located by _g3222._g3275 from lineIndex + 1. When none is
				// found (-1), the declaration can be moved.
				int nextIndex = _g3222._g3275(lines, lineIndex + 1, true);
				if (nextIndex > -1)
				{
					string nextLine = lines[nextIndex].TrimStart();
					// Returns false when the next line assigns the variable, as "x = 1" or "x=1"
					// for a variable x, or matches _g4132 or _g4133 followed by the name. Any
					// other next line gives true.
					if (_g1000.ElvaLin_g1006(nextLine, variableName + " =") || _g1000.ElvaLin_g1006(nextLine, variableName + "="))
					{
						return false;
					}
					if (ElvaLin_g3946.ElvaLin_g3976(nextLine, 0, ElvaLin_g4071._g4132 + " " + variableName, false, false, true))
					{
						return false;
					}
					if (ElvaLin_g3946.ElvaLin_g3976(nextLine, 0, ElvaLin_g4071._g4133 + " " + variableName, false, false, true))
					{
						return false;
					}
					return true;
				}
				else
				{
					return true;
				}
			}
		}
		return false;
	}

	public static void _g4369(ref string line, Stack<_g3904> selectStack, out bool isCaseElse)
	{
		// A line whose trimmed text equals _g4080 becomes "case other:" under App._g25 and
		// "default:" otherwise. isCaseElse reports that this branch was taken.
		if (line.Trim() == ElvaLin_g4071._g4080)
		{
			isCaseElse = true;

			if (App._g25)
			{
				line = ElvaLin_g3946._g3993(line, ElvaLin_g4071._g4080, "case other", false, false, true);
			}
			else
			{
				line = ElvaLin_g3946._g3993(line, ElvaLin_g4071._g4080, "default", false, false, true);
			}

			line = line + ":";
		}
		else
		{
			isCaseElse = false;

			// When the line has an '=', matches _g4079 + ' ' + _g4144 + " =" and has no comma, the
			// " _g4144 =" text collapses to one space. The form with a trailing space is tried
			// first so that no double space is left.
			if (line.IndexOf('=') > -1 && ElvaLin_g3946.ElvaLin_g3976(line, 0, ElvaLin_g4071._g4079 + ' ' + ElvaLin_g4071._g4144 + " =", true, true, true) && line.IndexOf(',') == -1)
			{
				line = ElvaLin_g3946._g3993(line, " " + ElvaLin_g4071._g4144 + " = ", " ", false, false, true);
				line = ElvaLin_g3946._g3993(line, " " + ElvaLin_g4071._g4144 + " =", " ", false, false, true);
			}

			string indent = ElvaLin_g3946._g3968(line);

			// Everything after the _g4079 keyword is the value list, trimmed and split on commas
			// by ElvaLin_g3996.
			int caseIndex = ElvaLin_g3946._g4000(line, ElvaLin_g4071._g4079, 0, true);

			string caseValues = line.Substring(caseIndex + ElvaLin_g4071._g4079.Length).Trim();
			string[] values = ElvaLin_g3946.ElvaLin_g3996(caseValues, ',', true);

			// A single value gives one label, "case v:", at the original indentation. The cast
			// from _g4370 is applied only when App._g14 or App._g28 is set.
			if (values.Length == 1)
			{
				if (App._g14 || App._g28)
				{
					_g4370(ref caseValues, selectStack);
				}

				line = indent + "case " + caseValues + ":";
			}
			else
			{
				// With several values under App._g25, "a, b, c" becomes one label, "case a | b |
				// c:". Otherwise each value gets its own indented "case v:" line, joined by \r\n
				// with no break after the last one.
				line = "";

				for (int i = 0; i < values.Length; ++i)
				{
					string value = values[i].Trim();

					if (App._g14 || App._g28)
					{
						_g4370(ref value, selectStack);
					}

					if (App._g25)
					{
						if (i == 0)
						{
							line = indent + "case " + value;
						}
						else
						{
							line = line + " | " + value;
						}
					}
					else
					{
						line = line + indent + "case " + value + ":";

						if (i < values.Length - 1)
						{
							line = line + "\r\n";
						}
					}
				}

				if (App._g25)
				{
					line = line + ":";
				}
			}
		}
	}

	/// <summary>
	/// Adds a cast prefix to a case value when the enclosing select (top of the stack) has a
	/// non-empty ElvaLin_g3906, the value passes _g2725, and the text before its last dot passes
	/// _g137. For example, "X.Y" becomes "(T)X.Y", where T is the value of ElvaLin_g3906. An empty
	/// stack leaves the value unchanged.
	/// </summary>
	private static void _g4370(ref string caseValue, Stack<_g3904> selectStack)
	{
		if (selectStack.Count > 0)
		{
			_g3904 selectInfo = selectStack.Peek();

			if (selectInfo.ElvaLin_g3906.Length > 0)
			{
				if (_g2720._g2725(caseValue))
				{
					int dotIndex = caseValue.LastIndexOf('.');

					if (dotIndex > -1 && _g1474._g137(caseValue.Substring(0, dotIndex)))
					{
						caseValue = "(" + selectInfo.ElvaLin_g3906 + ")" + caseValue;
					}
				}
			}
		}
	}

	/// <summary>
	/// Splits the expression on '+'. Each trimmed term accepted by ElvaLin_g3946._g3979 loses every
	/// trailing 'c' or 'C'. All terms are trimmed and rejoined with " + ", so spacing around '+' is
	/// normalized. For example, terms "a"c and "b"C give "a" + "b" when both pass _g3979. One
	/// leading space is put back when _g1000._g1004 reports one on the original expression.
	/// </summary>
	public static void ElvaLin_g4371(ref string expression)
	{
		string[] terms = ElvaLin_g3946.ElvaLin_g3996(expression, '+', false);
		string result = "";

		for (int i = 0; i < terms.Length; ++i)
		{
			if (ElvaLin_g3946._g3979(terms[i].Trim()))
			{
				terms[i] = ElvaLin_g3946._g3968(terms[i]) + terms[i].Trim().TrimEnd('c', 'C');
			}

			if (i > 0)
			{
				result += " + ";
			}

			result += terms[i].Trim();
		}

		if (_g1000._g1004(expression, ' '))
		{
			expression = " " + result;
		}
		else
		{
			expression = result;
		}
	}

	/// <summary>
	/// Rewrites each integer-division backslash into the ValvaLia operator. The loop condition is
	/// "&gt; 0", so a backslash at index 0 is never handled.
	/// </summary>
	public static void _g4372(ref string line)
	{
		int slashIndex = -1;

		// Each pass searches from one past the previous backslash. A backslash for which
		// ElvaLin_g3946.ElvaLin_g4006 is true is passed over unchanged.
		while ((slashIndex = line.IndexOf('\\', slashIndex + 1)) > 0)
		{
			if (App._g62)
			{
				return;
			}

			if (!ElvaLin_g3946.ElvaLin_g4006(line, slashIndex))
			{
				// When the character read by _g2720.ElvaLin_g2726 just before the backslash equals
				// _g4163, a notice is added and the method stops, keeping rewrites already made.
				if (_g2720.ElvaLin_g2726(line, slashIndex - 1) == ElvaLin_g4071._g4163)
				{
					ElvaLin_g2911._g2934(_g503.NoEquivalentToOverloadingIntegerDivision);
					return;
				}

				// The right operand is wrapped first: it lies after the backslash, so adding
				// parentheses there leaves slashIndex valid. Both operands are taken at
				// MultiplicativeOrHigher precedence and wrapped only when _g3222._g3297 asks for
				// it.
				string rightOperand = _g3222.ElvaLin_g3286(line, slashIndex, _g3220.MultiplicativeOrHigher);

				if (rightOperand.Length > 0 && _g3222._g3297(rightOperand))
				{
					int rightIndex = _g1000.ElvaLin_g1011(line, rightOperand, slashIndex);
					line = _g1000._g1002(line, rightIndex, rightOperand.Length, '(' + rightOperand + ')');
				}

				string leftOperand = _g3222._g3285(line, slashIndex, _g3220.MultiplicativeOrHigher);

				if (leftOperand.Length > 0 && _g3222._g3297(leftOperand))
				{
					int leftIndex = _g1000._g1013(line, leftOperand, slashIndex);
					line = _g1000._g1002(line, leftIndex, leftOperand.Length, '(' + leftOperand + ')');
					// Wrapping the left operand inserts a '(' before the backslash and shifts it
					// right. Its position is therefore searched for again from the old end of the
					// operand text, which still lies before it.
					slashIndex = line.IndexOf('\\', leftIndex + leftOperand.Length);
				}

				// A compound "\=" is expanded with the left operand repeated. For example, "a \=
				// b" becomes "a  = a ValvaLia  b".
				if (ElvaLin_g3946._g4015(line, slashIndex + 1) == '=')
				{
					line = _g1000._g1002(line, slashIndex, "\\=".Length, " = " + leftOperand + " ValvaLia ");
				}
				else
				{
					// A lone backslash, one character, becomes " ValvaLia ". The line then goes
					// through ElvaLin_g3946._g4002 before the next search.
					line = _g1000._g1003(line, slashIndex, " ValvaLia ");
				}

				ElvaLin_g3946._g4002(ref line);
			}
		}
	}

	/// <summary>
	/// Replaces each " Mod " with " % " the same way as the backslash rewrite. Operands are taken
	/// at VBIntegerDivisionOrHigher precedence. The right one is wrapped first because that keeps
	/// modIndex valid, and wrapping the left one forces a fresh search. For example, "x = a Mod b"
	/// becomes "x = a % b" when neither operand needs parentheses.
	/// </summary>
	public static void _g4373(ref string line)
	{
		int modIndex = -1;

		while ((modIndex = ElvaLin_g3946._g4000(line, " Mod ", modIndex + 1, true)) > -1)
		{
			if (App._g62)
			{
				return;
			}

			// The right operand is read from the trailing space of " Mod ", at modIndex + 4.
			string rightOperand = _g3222.ElvaLin_g3286(line, modIndex + " Mod ".Length - 1, _g3220.VBIntegerDivisionOrHigher);

			if (rightOperand.Length > 0 && _g3222._g3297(rightOperand))
			{
				int rightIndex = _g1000.ElvaLin_g1011(line, rightOperand, modIndex);
				line = _g1000._g1002(line, rightIndex, rightOperand.Length, '(' + rightOperand + ')');
			}

			string leftOperand = _g3222._g3285(line, modIndex, _g3220.VBIntegerDivisionOrHigher);

			if (leftOperand.Length > 0 && _g3222._g3297(leftOperand))
			{
				int leftIndex = _g1000._g1013(line, leftOperand, modIndex);
				line = _g1000._g1002(line, leftIndex, leftOperand.Length, '(' + leftOperand + ')');
				modIndex = ElvaLin_g3946._g4000(line, " Mod ", leftIndex + leftOperand.Length, true);
			}

			// The five characters of " Mod " become the three of " % ". The next search starts one
			// past modIndex, inside the new text.
			line = _g1000._g1002(line, modIndex, " Mod ".Length, " % ");

			ElvaLin_g3946._g4002(ref line);
		}
	}

	/// <summary>
	/// Rewrites calls to each function named in _g4374 whose name is directly followed by '('. The
	/// first rule that applies ends handling of that occurrence via continue. The rules run in
	/// order: a _g2792._g2834 argument, CBool of 0 or 1, a cast allowed by the argument type's
	/// _g5039 list, numeric casts, Boolean arguments, CStr cases, a quoted number with a trailing
	/// minus, and finally a rename. Finding no matching ')' ends the whole method and leaves later
	/// functions untouched.
	/// </summary>
	public static void _g4375(ref string line)
	{
		if (line.IndexOf('(') == -1)
		{
			return;
		}

		foreach (string function in _g4374)
		{
			int functionIndex = -1;

			while ((functionIndex = ElvaLin_g3946._g4000(line, function, functionIndex + 1, true)) > -1)
			{
				if (App._g62)
				{
					return;
				}

				if (ElvaLin_g3946._g4015(line, functionIndex + function.Length) == '(')
				{
					int openIndex = line.IndexOf('(', functionIndex);

					int closeIndex = _g432._g440(line, openIndex);

					if (closeIndex == -1)
					{
						return;
					}

					// Recorded before any rewrite. When ')' is followed by '.', the numeric cast
					// below gets an extra pair of parentheses so that the member access applies to
					// the cast result.
					bool followedByMemberAccess = closeIndex + 1 < line.Length && line[closeIndex + 1] == '.';

					string argument = _g432._g438(line, openIndex, closeIndex);

					// An empty argument list, as in "CInt()", is left as written.
					if (argument.Length == 0)
					{
						continue;
					}

					// Under App._g14, a _g2792._g2834 argument becomes "default(T)", with T from
					// ElvaLin_g4676 for the function. Otherwise it becomes _g1199._g1274's text
					// for the mapped native type, and nothing changes when no target type is
					// found.
					if (argument == _g2792._g2834)
					{
						if (App._g14)
						{
							string targetType = _g4643.ElvaLin_g4676(function);
							line = _g1000._g1002(line, functionIndex, 1 + closeIndex - functionIndex, "default(" + targetType + ")");
						}
						else
						{
							string targetType = _g4643.ElvaLin_g4676(function);

							if (targetType.Length > 0)
							{
								string nativeType = _g5123._g5127(targetType);

								line = _g1000._g1002(line, functionIndex, 1 + closeIndex - functionIndex, _g1199._g1274(_g3515._g3590(nativeType)));
							}
						}

						continue;
					}

// Check for CBool conversion of an argument of "1" or "0":
					if (function == "CBool")
					{
						if (argument == "0" || argument == "\"0\"")
						{
							line = _g1000._g1002(line, functionIndex, 1 + closeIndex - functionIndex, "false");
							continue;
						}

						if (argument == "1" || argument == "\"1\"")
						{
							line = _g1000._g1002(line, functionIndex, 1 + closeIndex - functionIndex, "true");
							continue;
						}
					}

					string typeName, genericPart, arrayPart;

					_g468 argumentType;

					// When parsing fails the type is _g468.None. genericPart and arrayPart, read
					// by later tests, are still assigned because they are out parameters.
					if (_g3515._g152(argument, out typeName, out genericPart, out arrayPart, false, false))
					{
						argumentType = _g3515._g3590(typeName);
					}
					else
					{
						argumentType = _g468.None;
					}

					// Applies when the argument type is unrecognised (value 0) and the function
					// has a nonzero _g4677 value. Type info is then looked up by typeName and
					// generic arity. If its _g5039 list contains the native target type, the call
					// becomes "static_cast<T>(arg)".
					if (argumentType == 0)
					{
						if (_g4643._g4677(function) != 0)
						{
							int typeArity = (genericPart.Length > 0) ? _g2692.ElvaLin_g2701(genericPart) : 0;

							_g5033 typeInfo = _g5099._g4759._g3149(typeName, typeArity);

							if (typeInfo != null && typeInfo._g5039 != null && typeInfo._g5039.Count > 0)
							{
								string nativeTarget = _g5123._g5127(_g4643.ElvaLin_g4676(function));

								if (typeInfo._g5039.Contains(nativeTarget))
								{
									line = _g1000._g1002(line, functionIndex, 1 + closeIndex - functionIndex, "static_cast<" + nativeTarget + ">(" + argument + ")");

									continue;
								}
							}
						}
					}

					switch (function)
					{
					// Numeric casts need an argument with no generic or array part. Under App._g27
					// only the function name is replaced by static_cast<T>, reusing the existing
					// "(arg)". Otherwise the result is "((T)arg)" when a '.' follows, "(T)(arg)"
					// when _g3297 asks for parentheses, and "(T)arg" in all other cases.
					case "CSByte":
					case "CShort":
					case "CByte":
					case "CUInt":
					case "CULng":
					case "CUShort":
					case "CInt":
					case "CLng":
					case "CDec":
					case "CDbl":
					case "CSng":
						if (genericPart.Length == 0 && arrayPart.Length == 0)
						{
							if (_g3515.ElvaLin_g3576(argumentType))
							{
								string castType = _g5123._g5127(_g4643.ElvaLin_g4676(function));

								if (App._g27)
								{
									line = _g1000._g1002(line, functionIndex, openIndex - functionIndex, "static_cast<" + castType + ">");
									continue;
								}
								else if (followedByMemberAccess)
								{
									line = _g1000._g1002(line, functionIndex, 1 + closeIndex - functionIndex, "((" + castType + ")" + argument + ")");
									continue;
								}
								else if (_g3222._g3297(argument))
								{
									line = _g1000._g1002(line, functionIndex, 1 + closeIndex - functionIndex, "(" + castType + ")(" + argument + ")");
									continue;
								}
								else
								{
									line = _g1000._g1002(line, functionIndex, 1 + closeIndex - functionIndex, "(" + castType + ")" + argument);
									continue;
								}
							}
							else if (argumentType == _g468.Double || argumentType == _g468.Float || argumentType == _g468.Decimal)
							{
								// For a Double, Float or Decimal argument only CDbl, CSng and CDec
								// produce a cast. The integer functions just have their name
								// replaced by ElvaLin_g4531._g4555, keeping the argument list.
								if (function == "CDbl" || function == "CSng" || function == "CDec")
								{
									string castType = _g5123._g5127(_g4643.ElvaLin_g4676(function));

									if (App._g27)
									{
										line = _g1000._g1002(line, functionIndex, openIndex - functionIndex, "static_cast<" + castType + ">");
										continue;
									}
									else if (followedByMemberAccess)
									{
										line = _g1000._g1002(line, functionIndex, 1 + closeIndex - functionIndex, "((" + castType + ")" + argument + ")");
										continue;
									}
									else if (_g3222._g3297(argument))
									{
										line = _g1000._g1002(line, functionIndex, 1 + closeIndex - functionIndex, "(" + castType + ")(" + argument + ")");
										continue;
									}
									else
									{
										line = _g1000._g1002(line, functionIndex, 1 + closeIndex - functionIndex, "(" + castType + ")" + argument);
										continue;
									}
								}
								else
								{
									line = _g1000._g1002(line, functionIndex, function.Length, ElvaLin_g4531._g4555(function));
									continue;
								}
							}
							else if (typeName == "BigInteger" || typeName == "System.Numerics.BigInteger")
							{
								// A BigInteger argument, with or without the System.Numerics
								// prefix, gets a static_cast or a plain "(T)arg" cast. Any other
								// argument type leaves the switch for the rules below.
								string castType = _g5123._g5127(_g4643.ElvaLin_g4676(function));

								if (App._g27)
								{
									line = _g1000._g1002(line, functionIndex, openIndex - functionIndex, "static_cast<" + castType + ">");
									continue;
								}
								else
								{
									line = _g1000._g1002(line, functionIndex, 1 + closeIndex - functionIndex, "(" + castType + ")" + argument);
									continue;
								}
							}
						}

						break;
					}

					// A Boolean converted to a signed or floating-point type becomes "(arg ? -1 :
					// 0)", matching VB, where True converts to -1, and a notice is added. For
					// unsigned targets the true value is the target's maximum, spelled per output
					// flag. If none of App._g14, _g28 or _g27 is set, the text stays as it was but
					// the notice is still added.
					if (genericPart.Length == 0 && arrayPart.Length == 0 && argumentType == _g468.Boolean)
					{
						if (function == "CShort" || function == "CInt" || function == "CLng" || function == "CDec" || function == "CSByte" || function == "CDbl" || function == "CSng")
						{
							line = _g1000._g1002(line, functionIndex, 1 + closeIndex - functionIndex, "(" + argument + " ? -1 : 0)");
							ElvaLin_g2911._g2934(_g503.CastOfBooleanToSignedIntegerOrFloatingPoint);
							continue;
						}

						if (function == "CUShort")
						{
							if (App._g14)
							{
								line = _g1000._g1002(line, functionIndex, 1 + closeIndex - functionIndex, "(" + argument + " ? ushort.MaxValue : 0)");
							}
							else if (App._g28)
							{
								line = _g1000._g1002(line, functionIndex, 1 + closeIndex - functionIndex, "(" + argument + " ? Short.MAX_VALUE : 0)");
							}
							else if (App._g27)
							{
								line = _g1000._g1002(line, functionIndex, 1 + closeIndex - functionIndex, "(" + argument + " ? std::numeric_limits<unsigned short>::max() : 0)");
							}
							ElvaLin_g2911._g2934(_g503.CastOfBooleanToUnsignedInteger);
							continue;
						}

						if (function == "CUInt")
						{
							if (App._g14)
							{
								line = _g1000._g1002(line, functionIndex, 1 + closeIndex - functionIndex, "(" + argument + " ? uint.MaxValue : 0)");
							}
							else if (App._g28)
							{
								line = _g1000._g1002(line, functionIndex, 1 + closeIndex - functionIndex, "(" + argument + " ? Integer.MAX_VALUE : 0)");
							}
							else if (App._g27)
							{
								line = _g1000._g1002(line, functionIndex, 1 + closeIndex - functionIndex, "(" + argument + " ? std::numeric_limits<unsigned int>::max() : 0)");
							}
							ElvaLin_g2911._g2934(_g503.CastOfBooleanToUnsignedInteger);
							continue;
						}

						if (function == "CULng")
						{
							if (App._g14)
							{
								line = _g1000._g1002(line, functionIndex, 1 + closeIndex - functionIndex, "(" + argument + " ? ulong.MaxValue : 0)");
							}
							else if (App._g28)
							{
								line = _g1000._g1002(line, functionIndex, 1 + closeIndex - functionIndex, "(" + argument + " ? Long.MAX_VALUE : 0)");
							}
							else if (App._g27)
							{
								line = _g1000._g1002(line, functionIndex, 1 + closeIndex - functionIndex, "(" + argument + " ? std::numeric_limits<unsigned long long>::max() : 0)");
							}
							ElvaLin_g2911._g2934(_g503.CastOfBooleanToUnsignedInteger);
							continue;
						}

						if (function == "CByte")
						{
							if (App._g14)
							{
								line = _g1000._g1002(line, functionIndex, 1 + closeIndex - functionIndex, "(" + argument + " ? byte.MaxValue : 0)");
							}
							else if (App._g28)
							{
								line = _g1000._g1002(line, functionIndex, 1 + closeIndex - functionIndex, "(" + argument + " ? Byte.MAX_VALUE : 0)");
							}
							else if (App._g27)
							{
								line = _g1000._g1002(line, functionIndex, 1 + closeIndex - functionIndex, "(" + argument + " ? std::numeric_limits<unsigned char>::max() : 0)");
							}
							ElvaLin_g2911._g2934(_g503.CastOfBooleanToUnsignedInteger);
							continue;
						}
					}

					// Under App._g14, CStr of a type accepted by _g3515._g3584 becomes a ToString
					// call, with the argument in parentheses when _g3297 asks. Otherwise, under
					// App._g14, _g28 or _g25, an Object argument is guarded: _g2792._g2834 passes
					// through as is, and any other value goes to the _g4555 conversion.
					if (function == "CStr" && genericPart.Length == 0 && arrayPart.Length == 0)
					{
						if (App._g14 && _g3515._g3584(argumentType))
						{
							if (_g3222._g3297(argument))
							{
								line = _g1000._g1002(line, functionIndex, 1 + closeIndex - functionIndex, "(" + argument + ").ToString()");
								continue;
							}

							line = _g1000._g1002(line, functionIndex, 1 + closeIndex - functionIndex, argument + ".ToString()");
							continue;
						}
						else if (App._g14 || App._g28 || App._g25)
						{
							if (argumentType == _g468.Object)
							{
								line = _g1000._g1002(line, functionIndex, 1 + closeIndex - functionIndex, "(" + argument + " == " + _g2792._g2834 + " ? " + _g2792._g2834 + " : " + ElvaLin_g4531._g4555(function) + "(" + argument + "))");

								continue;
							}
						}
					}

					string conversion = "";

					switch (function)
					{
					case "CDbl":
					case "CSng":
					case "CInt":
					case "CLng":
					case "CByte":
					case "CUInt":
					case "CULng":
					case "CSByte":
					case "CShort":
					case "CUShort":
						// An argument that passes ElvaLin_g3981 and _g1000._g1008 with -\" is
						// rebuilt with the minus first. For "5-" with its quotes (length 4),
						// Substring(1, 1) gives digits 5. When _g2988 accepts them, the argument
						// becomes "-5" and the function is renamed with _g4554.
						if (argument.Length > 1 && ElvaLin_g3946.ElvaLin_g3981(argument) && _g1000._g1008(argument, "-\""))
						{
							string digits = argument.Substring(1, argument.Length - 3);

							if (ElvaLin_g2986._g2988(digits))
							{
								argument = "\"-" + digits + "\"";

								line = _g1000._g1002(line, functionIndex, 1 + closeIndex - functionIndex, ElvaLin_g4531._g4554(function) + "(" + argument + ")");

								continue;
							}
						}
						break;
					}

					if (conversion.Length == 0)
					{
						// The fallback picks _g4554 when the function is not CStr and the argument
						// passes _g3515._g3567, and _g4555 otherwise.
						if (function != "CStr" && _g3515._g3567(argument))
						{
							conversion = ElvaLin_g4531._g4554(function);
						}
						else
						{
							conversion = ElvaLin_g4531._g4555(function);
						}
					}

					if (conversion.Length > 0)
					{
						// CChar of an argument accepted by _g3979 drops the call and keeps only
						// the argument. A "c" is added unless _g3977 matches "c" at position -1.
						// Other CChar arguments keep the argument list and only the name is
						// replaced.
						if (function == "CChar")
						{
							if (ElvaLin_g3946._g3979(argument))
							{
								if (ElvaLin_g3946._g3977(argument, -1, "c", false, false, false))
								{
									line = _g1000._g1002(line, functionIndex, 1 + closeIndex - functionIndex, argument);
								}
								else
								{
									line = _g1000._g1002(line, functionIndex, 1 + closeIndex - functionIndex, argument + "c");
								}
							}
							else
							{
								line = _g1000._g1002(line, functionIndex, function.Length, conversion);
							}
						}
						else if (conversion == "System.Convert.ToString")
						{
							// When ElvaLin_g4531.ElvaLin_g136 accepts the argument, the whole call
							// becomes "((int)arg).ToString()". Otherwise only the function name is
							// swapped.
							if (ElvaLin_g4531.ElvaLin_g136(argument))
							{
								line = _g1000._g1002(line, functionIndex, 1 + closeIndex - functionIndex, "((int)" + argument + ").ToString()");
							}
							else
							{
								line = _g1000._g1002(line, functionIndex, function.Length, "System.Convert.ToString");
							}
						}
						else
						{
							line = _g1000._g1002(line, functionIndex, function.Length, conversion);
						}
					}
				}
			}
		}

		return;
	}

	/// <summary>
	/// Handles System.Convert calls for each method in ElvaLin_g4376 that has a non-empty
	/// replacement from ElvaLin_g4531.ElvaLin_g4556. Under App._g25 the call wrapper is removed,
	/// leaving the bare argument. Otherwise an argument accepted by _g2720._g2725 is written
	/// straight after the replacement without parentheses. One accepted by ElvaLin_g2986._g2990 is
	/// left bare, and any other keeps its parentheses after the replacement.
	/// </summary>
	private static void _g4377(ref string line)
	{
		if (line.IndexOf('(') == -1)
		{
			return;
		}

		foreach (string method in ElvaLin_g4376)
		{
			string qualifiedMethod = "System.Convert." + method;

			int methodIndex = -1;

			while ((methodIndex = ElvaLin_g3946._g4000(line, qualifiedMethod, methodIndex + 1, false)) > -1)
			{
				if (App._g62)
				{
					return;
				}

				if (ElvaLin_g3946._g4015(line, methodIndex + qualifiedMethod.Length) == '(')
				{
					string replacement = ElvaLin_g4531.ElvaLin_g4556(method);

					if (replacement.Length > 0)
					{
						int openIndex = methodIndex + qualifiedMethod.Length;

						int closeIndex = _g432._g440(line, openIndex);

						if (closeIndex > -1)
						{
							if (App._g25)
							{
								// The ')' is removed before the method name because it lies later
								// in the line. Removing the name first would shift closeIndex, and
								// the wrong character would be deleted.
								line = line.Remove(closeIndex, 1);

								line = line.Remove(methodIndex, qualifiedMethod.Length + 1);
							}
							else
							{
								string argument = _g432._g438(line, openIndex, closeIndex);

								if (_g2720._g2725(argument))
								{
									line = line.Remove(closeIndex, 1);

									line = _g1000._g1002(line, methodIndex, qualifiedMethod.Length + 1, replacement);
								}
								else if (ElvaLin_g2986._g2990(argument))
								{
									line = line.Remove(closeIndex, 1);

									line = line.Remove(methodIndex, qualifiedMethod.Length + 1);
								}
								else
								{
									line = _g1000._g1002(line, methodIndex, qualifiedMethod.Length + 1, replacement + "(");
								}
							}
						}
					}
				}
			}
		}

		return;
	}

	/// <summary>
	/// Rewrites each _g4087 call that has exactly two comma-separated arguments, an expression and
	/// a target type. Calls with an empty list or another argument count are skipped. A target for
	/// which _g882 reports _g772 or _g883 at 0 or above adds a notice but is still converted.
	/// </summary>
	public static void _g4378(ref string line)
	{
		if (line.IndexOf('(') == -1)
		{
			return;
		}

		int castIndex = -1;

		while ((castIndex = ElvaLin_g3946._g4000(line, ElvaLin_g4071._g4087, castIndex + 1, true)) > -1)
		{
			if (App._g62)
			{
				return;
			}

			if (ElvaLin_g3946._g4015(line, castIndex + ElvaLin_g4071._g4087.Length) == '(')
			{
				int openIndex = castIndex + ElvaLin_g4071._g4087.Length;

				int closeIndex = _g432._g440(line, openIndex);

				string arguments = _g432._g438(line, openIndex, closeIndex);

				if (arguments.Length == 0)
				{
					continue;
				}

				string[] parts = ElvaLin_g3946.ElvaLin_g3996(arguments, ',', false);

				if (parts.Length == 2)
				{
					string expression = parts[0].Trim();

					string targetType = parts[1].Trim();

					_g882 typeInfo = new _g882(targetType, "");

					if (typeInfo._g772 > -1 || typeInfo._g883 > -1)
					{
						ElvaLin_g2911._g2934(_g503.CTypeTargetIsGenericTypeParameter);
					}

					// Under App._g14, a _g2792._g2834 expression becomes "default(T)". Otherwise
					// VB type arguments are split off, so "List(Of Integer)" gives base "List" and
					// "(Of Integer)", and both go to _g1199._g1274.
					if (expression == _g2792._g2834)
					{
						if (App._g14)
						{
							line = _g1000._g1002(line, castIndex, 1 + closeIndex - castIndex, "default(" + targetType + ")");
						}
						else
						{
							string baseType, typeArguments;

							int typeArgumentsIndex = ElvaLin_g3946._g3999(targetType, "(Of ", 0, false, true);

							if (typeArgumentsIndex > -1)
							{
								typeArguments = targetType.Substring(typeArgumentsIndex);

								baseType = targetType.Substring(0, typeArgumentsIndex).TrimEnd();
							}
							else
							{
								typeArguments = "";

								baseType = targetType;
							}

							line = _g1000._g1002(line, castIndex, 1 + closeIndex - castIndex, _g1199._g1274(baseType, typeArguments, false));
						}
					}
					else
					{
						string conversion;

						// Under App._g27, any "::" in the target type becomes '.' before
						// ElvaLin_g4531._g4553 looks up a conversion.
						if (App._g27)
						{
							conversion = ElvaLin_g4531._g4553(targetType.Replace("::", "."));
						}
						else
						{
							conversion = ElvaLin_g4531._g4553(targetType);
						}

						if (conversion.Length > 0)
						{
							// The argument list is cut down to the expression before the keyword
							// is replaced. That edit starts after openIndex, so castIndex and
							// openIndex stay valid for the second edit. With no conversion found,
							// the rewrite is left to _g4814._g4830, which receives the call's
							// bounds.
							line = _g1000._g1002(line, openIndex + 1, closeIndex - openIndex - 1, expression);

							line = _g1000._g1002(line, castIndex, ElvaLin_g4071._g4087.Length, conversion);
						}
						else
						{
							_g4814._g4830(ref line, targetType, expression, castIndex, closeIndex);
						}
					}
				}
			}
		}

		return;
	}
	/// <summary>
	/// Passes every DirectCast call with exactly two arguments to _g4814._g4830, along with the
	/// expression, the target type and the call's start and ')' positions. The next search starts
	/// one past castIndex in the line that call leaves.
	/// </summary>
	public static void _g4379(ref string line)
	{
		if (line.IndexOf('(') == -1)
		{
			return;
		}

		int castIndex = -1;

		while ((castIndex = ElvaLin_g3946._g4000(line, "DirectCast", castIndex + 1, true)) > -1)
		{
			if (App._g62)
			{
				return;
			}

			if (ElvaLin_g3946._g4015(line, castIndex + "DirectCast".Length) == '(')
			{
				int openIndex = castIndex + "DirectCast".Length;

				int closeIndex = _g432._g440(line, openIndex);

				string arguments = _g432._g438(line, openIndex, closeIndex);

				if (arguments.Length == 0)
				{
					continue;
				}

				string[] parts = ElvaLin_g3946.ElvaLin_g3996(arguments, ',', false);

				if (parts.Length == 2)
				{
					string expression = parts[0].Trim();

					string targetType = parts[1].Trim();

					_g4814._g4830(ref line, targetType, expression, castIndex, closeIndex);
				}
			}
		}

		return;
	}

	/// <summary>
	/// Runs only when the line contains '=' or '&lt;'. For each operator in _g4380, the text
	/// operator + _g2792._g2834 first gets a separating space. Then, in each "operator K"
	/// occurrence (K being _g2792._g2834), K becomes an empty string literal "" when the left
	/// operand's type, inferred by _g3515._g3163, is String.
	/// </summary>
	private static void ElvaLin_g4381(ref string line)
	{
		if (line.IndexOf('=') > -1 || line.IndexOf('<') > -1)
		{
			foreach (string comparisonOperator in _g4380)
			{
				line = ElvaLin_g3946._g3993(line, comparisonOperator + _g2792._g2834, comparisonOperator + ' ' + _g2792._g2834, true, false, true);

				int operatorIndex = -1;

				while ((operatorIndex = ElvaLin_g3946._g3999(line, comparisonOperator + ' ' + _g2792._g2834, operatorIndex + 1, false, true)) > -1)
				{

					if (App._g62)
					{
						return;
					}
					// When no left operand is found, the empty-string replacement is still made if
					// ElvaLin_g3946._g3977 matches '$' just before the operator.
					string leftOperand = _g3222._g3285(line, operatorIndex, _g3220.None);

					if (leftOperand.Length > 0)
					{
						string operandType = _g3515._g3163(leftOperand, false);

						if (operandType.Length > 0 && _g3515._g3590(operandType) == _g468.String)
						{
							line = _g1000._g1002(line, operatorIndex + 3, _g2792._g2834.Length, "\"\"");
						}
					}
					else if (ElvaLin_g3946._g3977(line, operatorIndex - 1, '$', true))
					{
						line = _g1000._g1002(line, operatorIndex + 3, _g2792._g2834.Length, "\"\"");
					}
				}
			}
		}
	}
}
