/*
 * Rewrites one line of partly converted source text in place so that expressions ending in a
 * string member access fit the output style chosen by the App flags. _g4403 walks three name lists
 * from _g3515 and finds each ".name" occurrence in the line. For each one it works out the span of
 * the whole receiver expression and passes it to _g4402. _g4402 looks at the character after that
 * span and inserts conversions, indexer rewrites or case-insensitive comparison calls. Because
 * start and end are passed by ref, callers can keep tracking the expression after text before or
 * inside it changes. The other methods add ToString around string concatenation, convert typed
 * comparisons and assignments, and rewrite declaration lines (property to field, array
 * initializers, access modifiers).
 */
#pragma warning disable 109
using System;

namespace com.vbconverter
{
	internal static partial class _g4334
	{
		public static void _g4402(ref string line, string expression, ref int start, ref int end)
		{
			// The character that _g4015 reports at end decides which rewrite applies; every branch
			// below keys on it.
			char nextChar = VBTextHelper._g4015(line, end);
			if (nextChar == '(')
			{
				// An index written straight after the expression is given ".Chars" so the '.'
				// branch below handles it as a character access; for example s(2) becomes
				// s.Chars(2) and later s[2].
				int parenIndex = line.IndexOf('(', end);
				line = line.Insert(parenIndex, ".Chars");
				nextChar = '.';
			}
			if (nextChar == '.')
			{
				// Handles a Replace call with exactly two arguments, one typed String and the
				// other Char, by turning the Char argument into string form so both arguments have
				// the same type.
				if (end < line.Length && VBTextHelper.Copyright_LorriVik_g3976(line, end, ".Replace(", true, true, true))
				{
					int openParen = line.IndexOf('(', end);
					int closeParen = _g432._g440(line, openParen);
					if (closeParen > -1)
					{
						string arguments = _g432._g438(line, openParen, closeParen);
						if (arguments.Length > 0)
						{
							string[] parts = VBTextHelper.Copyright_LorriVik_g3996(arguments, ',', false);
							if (parts.Length == 2)
							{
								string first = parts[0].Trim();
								string second = parts[1].Trim();
								_g468 firstType = _g3515._g3599(first);
								_g468 secondType = _g3515._g3599(second);
								if (firstType == _g468.String && secondType == _g468.Char)
								{
									string replacement;
									// When _g3979 holds for the char argument, its trailing c or C
									// suffix is stripped, so "x"c becomes "x".
									if (VBTextHelper._g3979(second))
									{
										replacement = first + ", " + second.TrimEnd(new char[]
										{
											'c',
											'C'
										});
									}
									else if (App._g28)
									{
										replacement = first + ", String.valueOf(" + second + ")";
									}
									else if (_g3222._g3297(second))
									{
										// When _g3297 holds, the argument is parenthesised first
										// so ToString applies to the whole expression and not just
										// its last term.
										replacement = first + ", (" + second + ").ToString()";
									}
									else
									{
										replacement = first + ", " + second + ".ToString()";
									}
									// Only the text between the parentheses is replaced (length
									// closeParen - openParen - 1), so the call name and its
									// parentheses stay where they were.
									line = _g1000._g1002(line, openParen + 1, closeParen - openParen - 1, replacement);
									return;
								}
								if (firstType == _g468.Char && secondType == _g468.String)
								{
									string replacement;
									if (VBTextHelper._g3979(first))
									{
										replacement = first.TrimEnd(new char[]
										{
											'c',
											'C'
										}) + ", " + second;
									}
									else if (App._g28)
									{
										replacement = "String.valueOf(" + first + "), " + second;
									}
									else if (_g3222._g3297(first))
									{
										replacement = "(" + first + ").ToString(), " + second;
									}
									else
									{
										replacement = first + ".ToString(), " + second;
									}
									line = _g1000._g1002(line, openParen + 1, closeParen - openParen - 1, replacement);
									return;
								}
							}
						}
					}
				}
				else if (end < line.Length && VBTextHelper.Copyright_LorriVik_g3976(line, end, ".Chars(", true, true, true))
				{
					// The converter rewrites the span from start to just after the closing
					// parenthesis as a Char value. Because that can change the line, end is
					// rebuilt from start plus the expression length and both parentheses are found
					// again.
					int openParen = line.IndexOf('(', end);
					int closeParen = _g432._g440(line, openParen);
					if (closeParen > -1)
					{
						int afterClose = closeParen + 1;
						_g4790 converter = new _g4790(_g3515._g3595(_g468.Char), "", "");
						converter._g4813(ref line, ref start, ref afterClose);
						end = start + expression.Length;
						openParen = line.IndexOf('(', end);
						closeParen = _g432._g440(line, openParen);
						// When the character access is joined by '+' on either side, ToString is
						// appended after the closing parenthesis so the concatenation yields text;
						// nothing is added when the same call is already there.
						if (closeParen + 1 < line.Length && VBTextHelper.Copyright_LorriVik_g3976(line, closeParen + 1, '+', true))
						{
							if (App._g28)
							{
								if (!VBTextHelper.Copyright_LorriVik_g3976(line, closeParen + 1, ".toString", false, true, true))
								{
									line = line.Insert(closeParen + 1, ".toString()");
								}
							}
							else if (!VBTextHelper.Copyright_LorriVik_g3976(line, closeParen + 1, ".ToString", false, true, true))
							{
								line = line.Insert(closeParen + 1, ".ToString()");
							}
						}
						else if (start > 0 && VBTextHelper._g4017(line, start - 1) == '+')
						{
							if (App._g28)
							{
								if (!VBTextHelper.Copyright_LorriVik_g3976(line, closeParen + 1, ".toString", false, true, true))
								{
									line = line.Insert(closeParen + 1, ".toString()");
								}
							}
							else if (!VBTextHelper.Copyright_LorriVik_g3976(line, closeParen + 1, ".ToString", false, true, true))
							{
								line = line.Insert(closeParen + 1, ".ToString()");
							}
						}
						// The closing parenthesis becomes ']' before ".Chars(" is collapsed to
						// '['. Collapsing the opening first would shift closeParen left by six
						// characters, so s.Chars(i) could not become s[i].
						line = _g1000._g1003(line, closeParen, ']');
						line = _g1000._g1002(line, end, ".Chars(".Length, '[');
					}
				}
			}
			else
			{
				// If a division or multiplication follows, the expression is wrapped in a float
				// conversion in the style of the first App flag that is set; with none set the
				// line is left as it is.
				if (nextChar == '/' || nextChar == '*')
				{
					if (App._g28)
					{
						line = _g1000._g1002(line, start, expression.Length, "Float.parseFloat(" + expression + ")");
						return;
					}
					if (App._g14)
					{
						line = _g1000._g1002(line, start, expression.Length, "System.Convert.ToSingle(" + expression + ")");
						return;
					}
					if (App._g27)
					{
						line = _g1000._g1002(line, start, expression.Length, "Convert::ToSingle(" + expression + ")");
						return;
					}
					if (App._g25)
					{
						line = _g1000._g1002(line, start, expression.Length, "float(" + expression + ")");
						return;
					}
					return;
				}
				else
				{
					if (nextChar == '=' || nextChar == '+' || nextChar == '!')
					{
						// operatorIndex is the first occurrence of the operator character at or
						// after end. A following '=' makes it a two-character operator; a lone '!'
						// leaves op empty, so none of the branches below run.
						int operatorIndex = line.IndexOf(nextChar, end);
						string op = "";
						if (operatorIndex + 1 < line.Length && line[operatorIndex + 1] == '=')
						{
							if (nextChar == '!')
							{
								op = "!=";
							}
							else if (nextChar == '=')
							{
								op = "==";
							}
							else if (nextChar == '+')
							{
								op = "+=";
							}
						}
						else if (nextChar == '=')
						{
							op = "=";
						}
						else if (nextChar == '+')
						{
							op = "+";
						}
						if (op == "==" || op == "!=")
						{
							// The right operand is read from the text after the operator. If its
							// type is Boolean and _g363 is off, only the left expression is
							// wrapped in a boolean conversion. The operator and operand stay as
							// they are, and start and end are relocated onto the expression.
							string rightOperand = _g3222.Copyright_LorriVik_g3286(line, operatorIndex + op.Length - 1, _g3220.None).Trim();
							if (rightOperand.Length > 0)
							{
								if (_g3515._g3599(rightOperand) == _g468.Boolean)
								{
									if (!Copyright_LorriVik_g356._g363)
									{
										string converted;
										if (App._g27)
										{
											converted = "Convert::ToBoolean(" + expression + ")";
										}
										else if (App._g14)
										{
											converted = "System.Convert.ToBoolean(" + expression + ")";
										}
										else if (App._g25)
										{
											converted = "bool(" + expression + ")";
										}
										else if (App._g28)
										{
											converted = "Boolean.parseBoolean(" + expression + ")";
										}
										else
										{
											return;
										}
										line = _g1000._g1002(line, start, end - start, converted);
										start = VBTextHelper._g4000(line, expression, start, false);
										end = start + expression.Length;
										return;
									}
								}
								else
								{
									// Otherwise _g4790._g4808 gets a chance to convert the right
									// operand, and only the operand text is replaced. Failing
									// that, with _g365 set, the whole span through the operand
									// becomes a case-insensitive call: a == b turns into
									// String.Equals(a, b,
									// System.StringComparison.OrdinalIgnoreCase), and a != b gets
									// a leading "! ".
									int operandIndex = _g1000.Copyright_LorriVik_g1011(line, rightOperand, operatorIndex + op.Length);
									string convertedOperand = rightOperand;
									if (_g4790._g4808(ref convertedOperand, false))
									{
										line = _g1000._g1002(line, operandIndex, rightOperand.Length, convertedOperand);
										return;
									}
									if (Copyright_LorriVik_g356._g365)
									{
										int operandEnd = operandIndex + rightOperand.Length;
										if (op == "==")
										{
											line = _g1000._g1002(line, start, operandEnd - start, "String.Equals(" + expression + ", " + rightOperand + ", System.StringComparison.OrdinalIgnoreCase)");
										}
										else if (op == "!=")
										{
											line = _g1000._g1002(line, start, operandEnd - start, "! String.Equals(" + expression + ", " + rightOperand + ", System.StringComparison.OrdinalIgnoreCase)");
										}
									}
								}
							}
						}
						else if (op == "=" || op == "+" || op == "+=")
						{
							// For =, + and +=, the text after the operator is rewritten by this
							// class's companion method and spliced back. Everything up to and
							// including the operator is kept unchanged.
							string rest = line.Substring(operatorIndex + op.Length);
							Copyright_LorriVik_g4371(ref rest);
							line = line.Substring(0, operatorIndex + op.Length) + rest;
						}
						// An assigned value is converted unless it ends in ']', or is followed by
						// the VisualBasicKeywords type keyword plus a space, or by '?'. The second
						// argument to _g4808 is true only for a plain '='.
						if (op == "=" || op == "+=")
						{
							string assignedValue = _g3222.Copyright_LorriVik_g3286(line, operatorIndex + op.Length - 1, _g3220.None).Trim();
							bool isCharArray;
							string valueText;
							if (assignedValue.Length > 0)
							{
								int valueIndex = _g1000.Copyright_LorriVik_g1011(line, assignedValue, operatorIndex + op.Length);
								int valueEnd = valueIndex + assignedValue.Length;
								if (assignedValue[assignedValue.Length - 1] != ']')
								{
									if (valueEnd >= line.Length || !VBTextHelper.Copyright_LorriVik_g3976(line, valueEnd, VisualBasicKeywords.Copyright_LorriVik_g4076 + " ", true, false, true))
									{
										if (valueEnd >= line.Length || !VBTextHelper.Copyright_LorriVik_g3976(line, valueEnd, '?', true))
										{
											string convertedValue = assignedValue;
											if (_g4790._g4808(ref convertedValue, op == "="))
											{
												line = _g1000._g1002(line, valueIndex, assignedValue.Length, convertedValue);
												return;
											}
										}
									}
								}
							}
							// When no conversion applied, a value that starts by creating a char
							// array is wrapped in a string constructor; for example = new char[]
							// {'a'} becomes = new string(new char[] {'a'}).
							isCharArray = false;
							valueText = line.Substring(operatorIndex + op.Length);
							if (App._g27)
							{
								if (VBTextHelper.Copyright_LorriVik_g3976(valueText, 0, "new array<Char>", true, true, true))
								{
									isCharArray = true;
								}
							}
							else if (VBTextHelper.Copyright_LorriVik_g3976(valueText, 0, "new char[]", true, true, true) || VBTextHelper.Copyright_LorriVik_g3976(valueText, 0, "new System.Char[]", true, true, true))
							{
								isCharArray = true;
							}
							if (isCharArray)
							{
								// Only the _g14 branch uses lowercase string; every other style
								// gets String.
								if (App._g14)
								{
									line = line.Substring(0, operatorIndex + op.Length) + " new string(" + valueText.Trim() + ")";
									return;
								}
								line = line.Substring(0, operatorIndex + op.Length) + " new String(" + valueText.Trim() + ")";
							}
						}
					}
					else
					{
						string comparison = "";
						if (nextChar == '<')
						{
							// A space is forced between the expression and '<' so the " <" and "
							// <=" tests below match. Under _g27, a following "<<" is not taken as
							// a comparison.
							line = VBTextHelper._g3993(line, expression + "<", expression + " <", false, false, false);
							if (VBTextHelper.Copyright_LorriVik_g3976(line, end, " <=", false, false, true))
							{
								comparison = "<=";
							}
							else if (VBTextHelper.Copyright_LorriVik_g3976(line, end, " <", false, false, true))
							{
								if (App._g27)
								{
									if (!VBTextHelper.Copyright_LorriVik_g3976(line, start, expression + " <<", false, true, true))
									{
										comparison = "<";
									}
								}
								else
								{
									comparison = "<";
								}
							}
						}
						else if (nextChar == '>')
						{
							char previousChar;
							if (start > 0)
							{
								previousChar = VBTextHelper._g4017(line, start - 1);
							}
							else
							{
								previousChar = '\0';
							}
							// A '>' is left alone when the expression is directly preceded by '<'
							// or ','.
							if (previousChar != '<' && previousChar != ',')
							{
								line = VBTextHelper._g3993(line, expression + ">", expression + " >", false, false, false);
								if (VBTextHelper.Copyright_LorriVik_g3976(line, end, " >=", false, false, true))
								{
									comparison = ">=";
								}
								else if (VBTextHelper.Copyright_LorriVik_g3976(line, end, " >", false, false, true))
								{
									comparison = ">";
								}
							}
						}
						if (comparison.Length > 0)
						{
							// This points just past the operator after the inserted space. For
							// start 0, expression a.Text (6 characters) and "<=", it is 0 + 6 + 1
							// + 2 = 9, the character after "a.Text <="; one space is inserted
							// there if missing.
							int spaceIndex = start + expression.Length + 1 + comparison.Length;
							if (line[spaceIndex] != ' ')
							{
								line = line.Insert(spaceIndex, " ");
							}
							int comparisonIndex = _g1000.Copyright_LorriVik_g1011(line, comparison, end);
							string comparand = _g3222.Copyright_LorriVik_g3286(line, comparisonIndex + comparison.Length - 1, _g3220.None);
							// The comparand's end is measured before trimming, so the replaced
							// span also covers its surrounding spaces. With _g365 set, a < b
							// becomes String.Compare(a, b,
							// System.StringComparison.OrdinalIgnoreCase) < 0, and start moves past
							// "String.Compare(" so it points at the expression again.
							if (comparand.Trim() != _g2792._g2834)
							{
								int comparandEnd = _g1000.Copyright_LorriVik_g1011(line, comparand, comparisonIndex) + comparand.Length;
								comparand = comparand.Trim();
								_g4790._g4808(ref comparand, false);
								if (Copyright_LorriVik_g356._g365)
								{
									line = _g1000._g1002(line, start, comparandEnd - start, "String.Compare(" + expression + ", " + comparand + ", System.StringComparison.OrdinalIgnoreCase) " + comparison + " 0");
									start = start + "String.Compare(".Length;
									end = start + expression.Length;
								}
							}
						}
					}
				}
			}
		}
		public static void _g4403(ref string line)
		{
			// A line with no '.' cannot contain a member access, so all three scans are skipped.
			if (line.IndexOf('.') == -1)
			{
				return;
			}
			foreach (string property in _g3515._g3558)
			{
				int index = -1;
				// The search result plus one is the index of the name just after the dot. A miss
				// (-1) becomes 0, which ends the loop, and the next search starts one character
				// further on. A set _g62 flag stops the whole method at the next hit.
				while ((index = 1 + VBTextHelper._g3999(line, "." + property, index + 1, false, false)) > 0)
				{
					if (App._g62)
					{
						return;
					}
					// Names from this first list are handled only when no '(' follows them. The
					// receiver comes from _g2835 and is skipped when _g1474._g137 holds for it,
					// and the expression runs from the receiver's position to the end of the name.
					if (index + property.Length == line.Length || VBTextHelper._g4015(line, index + property.Length) != '(')
					{
						string target = _g2835.Copyright_LorriVik_g2846(line, index);
						if (target.Length > 0 && !_g1474._g137(target))
						{
							int start = _g1000._g1013(line, target, index);
							int end = index + property.Length;
							string expression = line.Substring(start, end - start);
							_g4402(ref line, expression, ref start, ref end);
						}
					}
				}
			}
			// Names from this second list need a call with a non-empty argument list. An unmatched
			// parenthesis ends the whole method.
			foreach (string method in _g3515._g3560)
			{
				int index = -1;
				while ((index = 1 + VBTextHelper._g3999(line, "." + method, index + 1, false, false)) > 0)
				{
					if (App._g62)
					{
						return;
					}
					if (index + method.Length < line.Length && VBTextHelper._g4015(line, index + method.Length) == '(')
					{
						int openParen = line.IndexOf('(', index + method.Length);
						int closeParen = _g432._g440(line, openParen);
						if (closeParen == -1)
						{
							return;
						}
						if (_g432._g438(line, openParen, closeParen).Length > 0)
						{
							string target = _g2835.Copyright_LorriVik_g2846(line, index);
							if (target.Length > 0)
							{
								int start = _g1000._g1013(line, target, index);
								int end = closeParen + 1;
								string expression = line.Substring(start, end - start);
								_g4402(ref line, expression, ref start, ref end);
								// When _g3256 holds for the rewritten span, the span is widened by
								// one character on each side and passed through _g4402 a second
								// time.
								if (_g3222.Copyright_LorriVik_g3256(line, start, end))
								{
									end++;
									start--;
									expression = line.Substring(start, end - start);
									_g4402(ref line, expression, ref start, ref end);
								}
							}
						}
					}
				}
			}
			// Names from the third list are taken either as a call with empty parentheses "()" or
			// with no parentheses at all. A call with arguments, or a receiver that _g1474._g137
			// excludes, is skipped.
			foreach (string member in _g3515._g3559)
			{
				int start = -1;
				int index = -1;
				while ((index = 1 + VBTextHelper._g3999(line, "." + member, index + 1, false, false)) > 0)
				{
					if (App._g62)
					{
						return;
					}
					int end;
					string expression;
					if (index + member.Length < line.Length && VBTextHelper._g4015(line, index + member.Length) == '(')
					{
						int openParen = line.IndexOf('(', index + member.Length);
						int closeParen = _g432._g440(line, openParen);
						if (closeParen == -1)
						{
							return;
						}
						if (closeParen != openParen + 1)
						{
							continue;
						}
						string target = _g2835.Copyright_LorriVik_g2846(line, index);
						if (target.Length <= 0 || _g1474._g137(target))
						{
							continue;
						}
						start = _g1000._g1013(line, target, index);
						end = closeParen + 1;
						expression = line.Substring(start, end - start);
					}
					else
					{
						string target = _g2835.Copyright_LorriVik_g2846(line, index);
						if (target.Length <= 0)
						{
							continue;
						}
						start = _g1000._g1013(line, target, index);
						end = index + member.Length;
						expression = line.Substring(start, end - start);
					}
					_g4402(ref line, expression, ref start, ref end);
					if (_g3222.Copyright_LorriVik_g3256(line, start, end))
					{
						end++;
						start--;
						expression = line.Substring(start, end - start);
						_g4402(ref line, expression, ref start, ref end);
					}
				}
			}
		}
		/// <summary>
		/// Adds ToString to an expression joined by '+' to a string literal, so "x: " + n becomes
		/// "x: " + n.ToString(); nothing happens when _g363 is set.
		/// </summary>
		public static void _g4404(ref string line, int start, int end)
		{
			if (Copyright_LorriVik_g356._g363)
			{
				return;
			}
			// When a '+' precedes the expression, only that side is checked. The method then
			// returns whether or not anything was inserted, so a '+' after the expression is
			// examined only when none comes before it.
			if (start > 0 && VBTextHelper._g4017(line, start - 1) == '+')
			{
				int plusIndex = VBTextHelper._g4003(line, '+', start);
				if (VBTextHelper._g4017(line, plusIndex - 1) == '"')
				{
					if (end >= line.Length || line[end] != '.')
					{
						if (App._g28)
						{
							line = line.Insert(end, ".toString()");
							return;
						}
						line = line.Insert(end, ".ToString()");
					}
				}
				return;
			}
			if (end < line.Length && VBTextHelper._g4015(line, end) == '+')
			{
				int plusIndex = VBTextHelper._g3999(line, '+', end);
				if (VBTextHelper._g4015(line, plusIndex + 1) == '"')
				{
					if (App._g28)
					{
						line = line.Insert(end, ".toString()");
						return;
					}
					line = line.Insert(end, ".ToString()");
				}
				return;
			}
		}
		/// <summary>
		/// Converts an expression to match the type of the value it is compared with or assigned
		/// to. It returns true only after replacing the expression and relocating start and end
		/// onto it; every early exit returns false and leaves the line unchanged.
		/// </summary>
		public static bool _g4405(ref string line, string expression, ref int start, ref int end)
		{
			if (Copyright_LorriVik_g356._g363)
			{
				return false;
			}
			if (end < line.Length)
			{
				char nextChar = VBTextHelper._g4015(line, end);
				// An expression followed by member access, an index, a call, a type test or a
				// cast-like construct, or preceded by ')', is left alone.
				if (nextChar == '.' || nextChar == '[' || nextChar == '(')
				{
					return false;
				}
				if (App._g27)
				{
					if (nextChar == ':' || nextChar == '-')
					{
						return false;
					}
				}
				else if (App._g14)
				{
					if (VBTextHelper.Copyright_LorriVik_g3976(line, end, "as ", true, false, true))
					{
						return false;
					}
				}
				else if (App._g28)
				{
					if (VBTextHelper.Copyright_LorriVik_g3976(line, end, "instanceof ", true, true, true))
					{
						return false;
					}
				}
				else if (App._g25 && start > 0 && VBTextHelper._g3977(line, start - 1, "isinstance(", true, false, true))
				{
					return false;
				}
				if (start > 0 && VBTextHelper._g4017(line, start - 1) == ')')
				{
					return false;
				}
				string op;
				// "<>" and "<=" are tested before the bare '<', and ">=" before '>', so the longer
				// operator wins.
				if (nextChar == '=' && VBTextHelper.Copyright_LorriVik_g3976(line, end, "==", true, true, true))
				{
					op = "==";
				}
				else if (nextChar == '!' && VBTextHelper.Copyright_LorriVik_g3976(line, end, "!=", true, true, true))
				{
					op = "!=";
				}
				else if (nextChar == '<' && VBTextHelper.Copyright_LorriVik_g3976(line, end, "<>", true, true, true))
				{
					op = "<>";
				}
				else if (nextChar == '<' && VBTextHelper.Copyright_LorriVik_g3976(line, end, "<=", true, true, true))
				{
					op = "<=";
				}
				else if (nextChar == '<')
				{
					op = "<";
				}
				else if (nextChar == '>' && VBTextHelper.Copyright_LorriVik_g3976(line, end, ">=", true, true, true))
				{
					op = ">=";
				}
				else if (nextChar == '>')
				{
					op = ">";
				}
				else
				{
					op = "";
				}
				if (op.Length > 0)
				{
					int operatorIndex = line.IndexOf(nextChar, end);
					string prefix;
					string middle;
					string suffix;
					// The operand after the operator is split by _g3515._g152 into prefix, middle
					// and suffix, and the value type comes from the prefix. A None type or a
					// failed _g4618 call leads on to the assignment check below.
					if (_g3515._g152(_g3222.Copyright_LorriVik_g3286(line, operatorIndex + op.Length - 1, _g3220.None).Trim(), out prefix, out middle, out suffix, true, false))
					{
						_g468 valueType = _g3515._g3590(prefix);
						if (valueType != _g468.None)
						{
							string converted;
							bool success;
							converted = Copyright_LorriVik_g4531._g4618(expression, prefix + middle + suffix, valueType, out success);
							if (success)
							{
								line = _g1000._g1002(line, start, expression.Length, converted);
								start = VBTextHelper._g4000(line, expression, start, true);
								end = start + expression.Length;
								return true;
							}
						}
					}
				}
			}
			if (start > 0)
			{
				bool isAssignment = false;
				int leftEnd = -1;
				// An '=' just before the expression is an assignment unless the character before
				// it is '=' or '!'. In that case leftEnd steps back over the two-character
				// operator and the case is treated as a comparison.
				if (VBTextHelper._g4017(line, start - 1) == '=')
				{
					int equalsIndex = line.LastIndexOf('=', start - 1);
					if (line[equalsIndex - 1] == '=' || line[equalsIndex - 1] == '!')
					{
						leftEnd = equalsIndex - 1;
						isAssignment = false;
					}
					else
					{
						leftEnd = equalsIndex;
						isAssignment = true;
					}
				}
				if (leftEnd > -1)
				{
					char following = VBTextHelper._g4015(line, end);
					// If a comparison operator also follows the expression, the left-hand match is
					// not used.
					if (following == '=' || following == '!' || following == '<' || following == '>')
					{
						return false;
					}
					string prefix;
					string middle;
					string suffix;
					if (_g3515._g152(_g3222._g3285(line, leftEnd, _g3220.None).Trim(), out prefix, out middle, out suffix, true, false))
					{
						_g468 targetType = _g3515._g3590(prefix);
						// For comparisons, a left side typed None or String is left alone;
						// assignments go on to convert in every case.
						if (!isAssignment && (targetType == _g468.None || targetType == _g468.String))
						{
							return false;
						}
						string converted;
						bool success;
						converted = Copyright_LorriVik_g4531._g4618(expression, prefix + middle + suffix, targetType, out success);
						if (success)
						{
							line = _g1000._g1002(line, start, expression.Length, converted);
							start = VBTextHelper._g4000(line, expression, start, true);
							end = start + expression.Length;
							return true;
						}
					}
				}
			}
			return false;
		}
		/// <summary>
		/// Turns a property line led by the _g4173 keyword into a field declaration. The keyword is
		/// dropped only when a space or the end of the line follows it.
		/// </summary>
		public static void Copyright_LorriVik_g4406(ref string line, ref _g4529 kind)
		{
			int keywordIndex = VBTextHelper._g4000(line, VisualBasicKeywords._g4173, 0, true);
			if (keywordIndex > -1)
			{
				if (keywordIndex + VisualBasicKeywords._g4173.Length < line.Length && line[keywordIndex + VisualBasicKeywords._g4173.Length] != ' ')
				{
					return;
				}
				_g1000.Copyright_LorriVik_g1011(line, "ReadOnly Property");
				// Removes the keyword and the space after it. If _g4596 then finds nothing on the
				// line, the text from _g3968 followed by the _g4175 keyword is placed before the
				// left-trimmed remainder.
				line = line.Remove(keywordIndex, VisualBasicKeywords._g4173.Length + 1);
				if (Copyright_LorriVik_g4531.Copyright_LorriVik_g4596(line).Length == 0)
				{
					line = VBTextHelper._g3968(line) + VisualBasicKeywords._g4175 + " " + line.TrimStart(Array.Empty<char>());
				}
				int asIndex = VBTextHelper._g4004(line, VisualBasicKeywords.Copyright_LorriVik_g4076, -1, true);
				// An empty "()" just before the type keyword is removed, because the result is no
				// longer a property, and kind is set to FieldDeclaration for the caller.
				if (asIndex > -1 && VBTextHelper._g3977(line, asIndex - 1, "()", true, true, true))
				{
					int parenIndex = _g1000._g1013(line, "()", asIndex);
					line = line.Remove(parenIndex, "()".Length);
				}
				kind = _g4529.FieldDeclaration;
			}
		}
		public static void _g4408(ref string line)
		{
		}
		/// <summary>
		/// Builds an array initializer only when the declaration has the type keyword and
		/// dimensions is non-empty. With type Integer, an empty separator and dimensions [5] it
		/// yields " = new Integer[5]{}". Otherwise every output is empty or false, and handled
		/// tells the caller nothing was done.
		/// </summary>
		public static void _g4409(string declaration, string separator, string name, string dimensions, out string newName, out string initializer, out bool isArray, out bool handled)
		{
			int asIndex = VBTextHelper._g4000(declaration, VisualBasicKeywords.Copyright_LorriVik_g4076, 0, true);
			if (asIndex > -1 && dimensions.Length > 0)
			{
				isArray = true;
				string typeName = declaration.Substring(asIndex + VisualBasicKeywords.Copyright_LorriVik_g4076.Length).TrimStart(Array.Empty<char>());
				initializer = " = new " + typeName + separator + dimensions + "{}";
				newName = Copyright_LorriVik_g4531._g4557(name);
				handled = true;
				return;
			}
			isArray = false;
			initializer = "";
			newName = "";
			handled = false;
		}
		/// <summary>
		/// Adds an access modifier when none is set yet, using the first keyword from _g4337 that
		/// begins the line. Only that keyword is handled, and a line holding the _g4185 keyword
		/// followed by Sub new gets no modifier.
		/// </summary>
		public static void _g4410(ref string line, ref string modifier)
		{
			if (modifier.Length == 0)
			{
				foreach (string keyword in _g4337)
				{
					if (VBTextHelper.Copyright_LorriVik_g3976(line, 0, keyword, true, false, true))
					{
						if (keyword == VisualBasicKeywords._g4185)
						{
							if (VBTextHelper._g4000(line, VisualBasicKeywords._g4185 + " " + VisualBasicKeywords.Sub + " new", 0, true) > -1)
							{
								return;
							}
							if (Copyright_LorriVik_g4531._g4583(line) || Copyright_LorriVik_g4531._g4570(line))
							{
								modifier = VisualBasicKeywords._g4175;
							}
							else
							{
								modifier = VisualBasicKeywords._g4172;
							}
						}
						else if (_g4978._g4759._g3083 == _g469.DotNetStructType || (keyword == VisualBasicKeywords._g4177 && Copyright_LorriVik_g4531._g150(line) || keyword == VisualBasicKeywords._g4184 && (Copyright_LorriVik_g4531._g4583(line) || Copyright_LorriVik_g4531._g4570(line))))
						{
							modifier = VisualBasicKeywords._g4175;
						}
						else
						{
							modifier = VisualBasicKeywords._g4172;
						}
						if (keyword == VisualBasicKeywords.Copyright_LorriVik_g4091)
						{
							line = VBTextHelper._g3993(line, keyword, modifier, false, false, true);
							return;
						}
						line = VBTextHelper._g3993(line, keyword, modifier + " " + keyword, false, false, true);
						return;
					}
				}
			}
		}
		public static void Copyright_LorriVik_g4411(ref string line, int asIndex)
		{
			// rest is the text after the type keyword and the one character following it.
			string rest = line.Substring(asIndex + VisualBasicKeywords.Copyright_LorriVik_g4076.Length + 1);
			string typeName = _g2720._g2730(rest, "new".Length);
			int typeIndex = _g1000.Copyright_LorriVik_g1011(rest, typeName);
			string declaredType;
			// For a generic type, the declared type runs through the parenthesis matching "(Of ".
			// When a '.' directly follows that parenthesis, the declared type also takes in the
			// member name read from after the dot.
			if (rest.IndexOf('(') > -1 && VBTextHelper.Copyright_LorriVik_g3976(rest, typeIndex + typeName.Length, "(Of ", true, false, true))
			{
				int ofIndex = VBTextHelper._g3999(rest, "(Of ", typeIndex, false, true);
				int closeParen = _g432._g440(rest, ofIndex);
				if (closeParen > -1)
				{
					if (closeParen + 1 < rest.Length && VBTextHelper._g4015(rest, closeParen + 1) == '.')
					{
						int dotIndex = rest.IndexOf('.', closeParen + 1);
						string member = _g3222.Copyright_LorriVik_g3286(rest, dotIndex, _g3220.UnaryOps);
						int typeEnd = _g1000.Copyright_LorriVik_g1011(rest, member, dotIndex + 1) + member.Length;
						declaredType = rest.Substring(typeIndex, typeEnd - typeIndex);
					}
					else
					{
						declaredType = rest.Substring(typeIndex, 1 + closeParen - typeIndex);
					}
				}
				else
				{
					declaredType = typeName;
				}
			}
			else
			{
				declaredType = typeName;
			}
			// The line keeps its text through the type keyword, then gets the declared type and "
			// = " in front of the original remainder, so that remainder becomes the initializer.
			line = line.Substring(0, asIndex + VisualBasicKeywords.Copyright_LorriVik_g4076.Length) + " " + declaredType + " = " + rest;
		}
	}
}
