internal static partial class Copyright_LorriVik_g4176
{
	/// <summary>
	/// Rewrites a case-clause line in place into target labels. isDefault is true only when the
	/// whole trimmed line equals _g3919._g3928, which becomes "default:". Otherwise the text after
	/// the first _g3919._g3927 match is split on commas, and each value gets its own "case ...:"
	/// label with the line's original indentation. selectStack is only read, through
	/// QualifyCaseValue, and only when App._g7 or App._g20 is set.
	/// </summary>
	public static void _g4210(ref string line, System.Collections.Generic.Stack<_g3750> selectStack, out bool isDefault)
	{
		// The comparison uses the trimmed text, so indentation or trailing spaces do not stop the
		// match.
		if (line.Trim() == _g3919._g3928)
		{
			isDefault = true;
			line = Copyright_LorriVik_g3806._g3848(line, _g3919._g3928, "default", false, false, true);
			// The colon is added after the replacement, so the label ends as "default:".
			line = line + ":";
			return;
		}

		// isDefault is an out parameter and must be assigned on every path, so it is set before
		// the non-default branches.
		isDefault = false;

		// This strips the " _g3992 =" part only when the line has an '=', matches "_g3927 _g3992
		// =" and has no comma. The two replacements handle the form with a space after '=' and the
		// form without one, leaving a single space in its place.
		if (line.IndexOf('=') > -1 && Copyright_LorriVik_g3806._g3830(line, 0, _g3919._g3927 + " " + _g3919._g3992 + " =", true, true, true) && line.IndexOf(',') == -1)
		{
			line = Copyright_LorriVik_g3806._g3848(line, " " + _g3919._g3992 + " = ", " ", false, false, true);
			line = Copyright_LorriVik_g3806._g3848(line, " " + _g3919._g3992 + " =", " ", false, false, true);
		}

		// The indentation is captured before the line is rebuilt, so every emitted label starts
		// with it.
		string indent = Copyright_LorriVik_g3806._g3824(line);

		int caseIndex = Copyright_LorriVik_g3806._g3853(line, _g3919._g3927, 0, true);
		// Everything after the keyword, trimmed, is treated as the list of case values.
		string caseValues = line.Substring(caseIndex + _g3919._g3927.Length).Trim();

		string[] values = Copyright_LorriVik_g3806.Copyright_LorriVik_g3851(caseValues, ',', true);

		// With one value the whole caseValues string is emitted, not values[0].
		if (values.Length == 1)
		{
			if (App._g7 || App._g20)
				QualifyCaseValue(ref caseValues, selectStack);

			line = indent + "case " + caseValues + ":";
		}
		else
		{
			// The line is rebuilt from empty. For example, with indent "    " and values "1, 2"
			// the result is "    case 1:\r\n    case 2:".
			line = "";

			for (int i = 0; i < values.Length; i++)
			{
				string value = values[i].Trim();

				if (App._g7 || App._g20)
					QualifyCaseValue(ref value, selectStack);

				line = line + indent + "case " + value + ":";

				// The CRLF goes only between labels, so the result has no trailing line break.
				if (i < values.Length - 1)
					line = line + "\r\n";
			}
		}
	}

	/// <summary>
	/// Prefixes value with "(" + _g3752 + ")" only if all of these hold: the innermost select
	/// (Peek) has a non-empty _g3752, value passes _g2658, and the text before its last dot passes
	/// _g142. In every other case value is left as it was. For example, with _g3752 "T", the value
	/// "A.B" becomes "(T)A.B".
	/// </summary>
	private static void QualifyCaseValue(ref string value, System.Collections.Generic.Stack<_g3750> selectStack)
	{
		if (selectStack.Count > 0)
		{
			_g3750 selectInfo = selectStack.Peek();

			if (selectInfo._g3752.Length > 0)
			{
				if (_g2653._g2658(value))
				{
					// lastDot > -1 requires at least one dot, and only the part before the last
					// one is tested; "A.B.C" tests "A.B".
					int lastDot = value.LastIndexOf('.');
					if (lastDot > -1 && Copyright_LorriVik_g1421._g142(value.Substring(0, lastDot)))
					{
						value = "(" + selectInfo._g3752 + ")" + value;
						return;
					}
				}
			}
		}
	}

	/// <summary>
	/// Splits the line on '+' and strips trailing c/C characters from each term _g3833 accepts. It
	/// then rejoins the terms, trimmed, with exactly " + " between them, so the original spacing
	/// around each '+' is not kept.
	/// </summary>
	public static void _g4212(ref string line)
	{
		string[] terms = Copyright_LorriVik_g3806.Copyright_LorriVik_g3851(line, '+', false);
		string joined = "";
		for (int i = 0; i < terms.Length; i++)
		{
			if (Copyright_LorriVik_g3806._g3833(terms[i].Trim()))
			{
				// TrimEnd removes every trailing 'c' or 'C' and stops at the first other
				// character. So a term such as "a"c becomes "a".
				terms[i] = Copyright_LorriVik_g3806._g3824(terms[i]) + terms[i].Trim().TrimEnd(new char[] { 'c', 'C' });
			}

			if (i > 0)
				joined = joined + " + ";

			joined = joined + terms[i].Trim();
		}
		line = joined;
	}

	/// <summary>
	/// Rewrites each backslash operator to " TangibleIntDiv ", except backslashes _g3859 flags.
	/// Before each rewrite it wraps the left and right operands in parentheses when _g3223 says
	/// they need it, then runs _g3855 on the result.
	/// </summary>
	public static void _g4213(ref string line)
	{
		int position = -1;

		while ((position = line.IndexOf('\\', position + 1)) > 0) // > 0 because shouldn't be at the first index
		{
			// App._g69 is checked on every pass, and the method returns with the line possibly
			// only partly rewritten.
			if (App._g69)
				return;

			if (!Copyright_LorriVik_g3806._g3859(line, position))
			{
				if (_g2653._g2659(line, position - 1) == _g3919.Copyright_LorriVik_g4011)
				{
					_g2834._g2857(_g448.NoEquivalentToOverloadingIntegerDivision);
					break;
				}

				// The right operand is handled first: wrapping it inserts text only after
				// position, so position stays valid for the left-operand search.
				string rightOperand = _g3148._g3214(line, position, Copyright_LorriVik_g3146.MultiplicativeOrHigher);
				if (rightOperand.Length > 0 && _g3148._g3223(rightOperand))
				{
					int rightStart = _g933._g942(line, rightOperand, position);
					line = Copyright_LorriVik_g3806._g3847(line, rightStart, rightOperand.Length, '(' + rightOperand + ')');
				}

				string leftOperand = _g3148._g3213(line, position, Copyright_LorriVik_g3146.MultiplicativeOrHigher);
				if (leftOperand.Length > 0 && _g3148._g3223(leftOperand))
				{
					int leftStart = _g933._g944(line, leftOperand, position);
					line = Copyright_LorriVik_g3806._g3847(line, leftStart, leftOperand.Length, '(' + leftOperand + ')');
					// Wrapping the left operand inserts '(' before the backslash and shifts it one
					// place right, so the backslash is found again from the end of the old operand
					// text.
					position = line.IndexOf('\\', leftStart + leftOperand.Length);
				}

				// The compound form "\=" becomes an assignment that repeats the left operand. For
				// example, "x\=2" becomes "x = x TangibleIntDiv 2", apart from spacing, before the
				// _g3855 pass.
				if (Copyright_LorriVik_g3806._g3868(line, position + 1) == '=')
				{
					line = Copyright_LorriVik_g3806._g3847(line, position, "\\=".Length, " = " + leftOperand + " TangibleIntDiv ");
				}
				else
					line = Copyright_LorriVik_g3806._g3847(line, position, 1, " TangibleIntDiv ");

				Copyright_LorriVik_g3806._g3855(ref line);
			}
		}
	}

	/// <summary>
	/// Rewrites each " Mod " to " % ". It uses the same operand-wrapping steps as _g4213, but with
	/// the VBIntegerDivisionOrHigher precedence level and no compound-assignment form.
	/// </summary>
	public static void _g4214(ref string line)
	{
		int position = -1;

		while ((position = Copyright_LorriVik_g3806._g3853(line, " Mod ", position + 1, true)) > -1)
		{
			if (App._g69)
				return;

			// position + " Mod ".Length - 1 is the trailing space of the match, so the
			// right-operand search starts at the end of the keyword.
			string rightOperand = _g3148._g3214(line, position + " Mod ".Length - 1, Copyright_LorriVik_g3146.VBIntegerDivisionOrHigher);
			if (rightOperand.Length > 0 && _g3148._g3223(rightOperand))
			{
				int rightStart = _g933._g942(line, rightOperand, position);
				line = Copyright_LorriVik_g3806._g3847(line, rightStart, rightOperand.Length, '(' + rightOperand + ')');
			}

			string leftOperand = _g3148._g3213(line, position, Copyright_LorriVik_g3146.VBIntegerDivisionOrHigher);
			if (leftOperand.Length > 0 && _g3148._g3223(leftOperand))
			{
				int leftStart = _g933._g944(line, leftOperand, position);
				line = Copyright_LorriVik_g3806._g3847(line, leftStart, leftOperand.Length, '(' + leftOperand + ')');
				position = Copyright_LorriVik_g3806._g3853(line, " Mod ", leftStart + leftOperand.Length, true); // has already changed
			}

			// The five characters " Mod " become " % ", so "a Mod b" becomes "a % b".
			line = Copyright_LorriVik_g3806._g3847(line, position, " Mod ".Length, " % ");
			Copyright_LorriVik_g3806._g3855(ref line);
		}
	}

	/// <summary>
	/// For each name in _g4215 that is followed by '(', this replaces the call with the target
	/// form. Which form depends on the argument's inferred type, its literal value and the App
	/// output flags. Each branch that finishes a rewrite uses continue, so the search resumes at
	/// position + 1, inside the new text.
	/// </summary>
	public static void Copyright_LorriVik_g4216(ref string line)
	{
		if (line.IndexOf('(') == -1)
			return;

		foreach (string function in _g4215)
		{
			int position = -1;

			while ((position = Copyright_LorriVik_g3806._g3853(line, function, position + 1, true)) > -1)
			{
				if (App._g69)
					return;

				if (Copyright_LorriVik_g3806._g3868(line, position + function.Length) == '(')
				{
					int openParen = line.IndexOf('(', position);
					int closeParen = _g382._g390(line, openParen);
					// An unmatched parenthesis stops the whole method, not just the current name,
					// so later names in _g4215 are not processed.
					if (closeParen == -1)
						return;

					// This is taken before any rewrite. When the call is followed by '.', the cast
					// is wrapped in an extra pair of parentheses so the member access applies to
					// the converted value, e.g. "((T)x).Y".
					bool followedByDot = closeParen + 1 < line.Length && line[closeParen + 1] == '.';

					string argument = _g382._g388(line, openParen, closeParen);
					// An empty argument list is left as it is, and the search moves past it.
					if (argument.Length == 0)
						continue;

					if (argument == Copyright_LorriVik_g2726._g2769)
					{
						if (App._g7)
						{
							string typeName = _g4485._g4517(function);
							line = Copyright_LorriVik_g3806._g3847(line, position, 1 + closeParen - position, "default(" + typeName + ")");
						}
						else
						{
							string netTypeName = _g4485._g4517(function);
							if (netTypeName.Length > 0)
							{
								string targetTypeName = Copyright_LorriVik_g5011._g5015(netTypeName);
								line = Copyright_LorriVik_g3806._g3847(line, position, 1 + closeParen - position, _g1127._g1202(_g3382._g3453(targetTypeName)));
							}
						}
					}
					else
					{
						if (function == "CBool")
						{
							// CBool of the literal 0 or 1, bare or quoted, becomes the constant
							// false or true directly.
							if (argument == "0" || argument == "\"0\"")
							{
								line = Copyright_LorriVik_g3806._g3847(line, position, 1 + closeParen - position, "false");
								continue;
							}
							else if (argument == "1" || argument == "\"1\"")
							{
								line = Copyright_LorriVik_g3806._g3847(line, position, 1 + closeParen - position, "true");
								continue;
							}
						}

						string argumentType;
						string genericPart;
						string arrayPart;
						_g419 argumentKind;

						// If type inference fails, the kind is None. The out strings are still
						// assigned, and the later checks read them.
						if (_g3382.Copyright_LorriVik_g156(argument, out argumentType, out genericPart, out arrayPart, false, false))
						{
							argumentKind = _g3382._g3453(argumentType);
						}
						else
							argumentKind = _g419.None;

						int genericCount;
						Copyright_LorriVik_g4921 typeInfo;
						string enumTargetType;
						if (argumentKind == _g419.None && _g4485._g4518(function) != _g4778.Undefined) // see if it's an enum implicitly converted to its underlying type
						{
							// genericCount is 0 when there is no generic part. It is passed with
							// the type name so that the lookup can match generic arity.
							genericCount = genericPart.Length > 0 ? _g2625._g2634(genericPart) : 0;

							typeInfo = _g4987._g4604._g3077(argumentType, genericCount);
							// The enum cast is emitted only when the looked-up type's _g4927
							// collection contains the mapped target type name.
							if (typeInfo != null && typeInfo._g4927 != null && typeInfo._g4927.Count > 0)
							{
								enumTargetType = Copyright_LorriVik_g5011._g5015(_g4485._g4517(function));

								if (typeInfo._g4927.Contains(enumTargetType))
								{
									line = Copyright_LorriVik_g3806._g3847(line, position, 1 + closeParen - position, "static_cast<" + enumTargetType + ">(" + argument + ')');
									continue;
								}
							}
						}

						switch (function)
						{
							case "CSByte":
							case "CByte":
							case "CShort":
							case "CUShort":
							case "CInt":
							case "CUInt":
							case "CLng":
							case "CULng":
							case "CDec":
							case "CDbl":
							case "CSng":
							{
								if (genericPart.Length == 0 && arrayPart.Length == 0) // ignore array versions
								{
									// There are four output shapes for a kind accepted by _g3439.
									// With App._g19 only the name is replaced, giving
									// "static_cast<T>(x)". Before a '.' the result is "((T)x)".
									// When _g3223 flags the argument it is "(T)(x)". Otherwise it
									// is "(T)x".
									if (_g3382._g3439(argumentKind))
									{
										string castType = Copyright_LorriVik_g5011._g5015(_g4485._g4517(function));

										if (App._g19)
										{
											line = Copyright_LorriVik_g3806._g3847(line, position, openParen - position, "static_cast<" + castType + ">");
										}
										else if (followedByDot)
										{
											line = Copyright_LorriVik_g3806._g3847(line, position, 1 + closeParen - position, "((" + castType + ')' + argument + ')');
										}
										else if (_g3148._g3223(argument))
										{
											line = Copyright_LorriVik_g3806._g3847(line, position, 1 + closeParen - position, '(' + castType + ")(" + argument + ')');
										}
										else
										{
											line = Copyright_LorriVik_g3806._g3847(line, position, 1 + closeParen - position, '(' + castType + ')' + argument);
										}
										continue;
									}
									else if (argumentKind == _g419.Double || argumentKind == _g419.Float || argumentKind == _g419.Decimal)
									{
										// Only CDbl, CSng and CDec get a cast for a floating-point
										// argument.
										if (function == "CDbl" || function == "CSng" || function == "CDec")
										{
											string castType = Copyright_LorriVik_g5011._g5015(_g4485._g4517(function));
											if (App._g19)
											{
												line = Copyright_LorriVik_g3806._g3847(line, position, openParen - position, "static_cast<" + castType + ">");
											}
											else if (followedByDot)
											{
												line = Copyright_LorriVik_g3806._g3847(line, position, 1 + closeParen - position, "((" + castType + ')' + argument + ')');
											}
											else if (_g3148._g3223(argument))
											{
												line = Copyright_LorriVik_g3806._g3847(line, position, 1 + closeParen - position, '(' + castType + ")(" + argument + ')');
											}
											else
											{
												line = Copyright_LorriVik_g3806._g3847(line, position, 1 + closeParen - position, '(' + castType + ')' + argument);
											}
											continue;
										}

										// Any other function with a floating-point argument keeps
										// its argument list. Only its name is swapped for the
										// _g4395 mapping.
										line = Copyright_LorriVik_g3806._g3847(line, position, function.Length, Copyright_LorriVik_g4376._g4395(function));
										continue;
									}
									else if (argumentType == "BigInteger" || argumentType == "System.Numerics.BigInteger")
									{
										string castType = Copyright_LorriVik_g5011._g5015(_g4485._g4517(function));
										if (App._g19)
										{
											line = Copyright_LorriVik_g3806._g3847(line, position, openParen - position, "static_cast<" + castType + ">");
										}
										else
											line = Copyright_LorriVik_g3806._g3847(line, position, 1 + closeParen - position, '(' + castType + ')' + argument);
										continue;
									}
								}

								// Falling out of the switch lets the Boolean, CStr and general
								// conversion steps below handle the call.
								break;
							}
						}

						if (genericPart.Length == 0 && arrayPart.Length == 0 && argumentKind == _g419.Boolean)
						{
							// Signed and floating-point targets map True to -1, following the
							// Visual Basic convention, and a
							// CastOfBooleanToSignedIntegerOrFloatingPoint notice is logged.
							if (function == "CShort" || function == "CInt" || function == "CLng" || function == "CDec" || function == "CSByte" || function == "CDbl" || function == "CSng")
							{
								line = Copyright_LorriVik_g3806._g3847(line, position, 1 + closeParen - position, "(" + argument + " ? -1 : 0)");
								_g2834._g2857(_g448.CastOfBooleanToSignedIntegerOrFloatingPoint);
								continue;
							}
							else if (function == "CUShort")
							{
								// Unsigned targets map True to the maximum-value expression of the
								// selected output. If none of App._g7, _g20 or _g19 is set, the
								// line is left unchanged here, but the notice is still logged.
								if (App._g7)
								{
									line = Copyright_LorriVik_g3806._g3847(line, position, 1 + closeParen - position, "(" + argument + " ? ushort.MaxValue : 0)");
								}
								else if (App._g20)
								{
									line = Copyright_LorriVik_g3806._g3847(line, position, 1 + closeParen - position, "(" + argument + " ? Short.MAX_VALUE : 0)");
								}
								else if (App._g19)
								{
									line = Copyright_LorriVik_g3806._g3847(line, position, 1 + closeParen - position, "(" + argument + " ? std::numeric_limits<unsigned short>::max() : 0)");
								}
								_g2834._g2857(_g448.CastOfBooleanToUnsignedInteger);
								continue;
							}
							else if (function == "CUInt")
							{
								if (App._g7)
								{
									line = Copyright_LorriVik_g3806._g3847(line, position, 1 + closeParen - position, "(" + argument + " ? uint.MaxValue : 0)");
								}
								else if (App._g20)
								{
									line = Copyright_LorriVik_g3806._g3847(line, position, 1 + closeParen - position, "(" + argument + " ? Integer.MAX_VALUE : 0)");
								}
								else if (App._g19)
								{
									line = Copyright_LorriVik_g3806._g3847(line, position, 1 + closeParen - position, "(" + argument + " ? std::numeric_limits<unsigned int>::max() : 0)");
								}
								_g2834._g2857(_g448.CastOfBooleanToUnsignedInteger);
								continue;
							}
							else if (function == "CULng")
							{
								if (App._g7)
								{
									line = Copyright_LorriVik_g3806._g3847(line, position, 1 + closeParen - position, "(" + argument + " ? ulong.MaxValue : 0)");
								}
								else if (App._g20)
								{
									line = Copyright_LorriVik_g3806._g3847(line, position, 1 + closeParen - position, "(" + argument + " ? Long.MAX_VALUE : 0)");
								}
								else if (App._g19)
								{
									line = Copyright_LorriVik_g3806._g3847(line, position, 1 + closeParen - position, "(" + argument + " ? std::numeric_limits<unsigned long long>::max() : 0)");
								}
								_g2834._g2857(_g448.CastOfBooleanToUnsignedInteger);
								continue;
							}
							else if (function == "CByte")
							{
								if (App._g7)
								{
									line = Copyright_LorriVik_g3806._g3847(line, position, 1 + closeParen - position, "(" + argument + " ? byte.MaxValue : 0)");
								}
								else if (App._g20)
								{
									line = Copyright_LorriVik_g3806._g3847(line, position, 1 + closeParen - position, "(" + argument + " ? Byte.MAX_VALUE : 0)");
								}
								else if (App._g19)
								{
									line = Copyright_LorriVik_g3806._g3847(line, position, 1 + closeParen - position, "(" + argument + " ? std::numeric_limits<unsigned char>::max() : 0)");
								}
								_g2834._g2857(_g448.CastOfBooleanToUnsignedInteger);
								continue;
							}
						}

						if (function == "CStr" && genericPart.Length == 0 && arrayPart.Length == 0) // ignore array versions
						{
							// With App._g7 and a kind accepted by _g3447, CStr becomes a ToString
							// call. The argument is parenthesised first when _g3223 flags it.
							if (App._g7 && _g3382._g3447(argumentKind))
							{
								if (_g3148._g3223(argument))
									line = Copyright_LorriVik_g3806._g3847(line, position, 1 + closeParen - position, '(' + argument + ").ToString()");
								else
									line = Copyright_LorriVik_g3806._g3847(line, position, 1 + closeParen - position, argument + ".ToString()");
								continue;
							}

							if (App._g7 || App._g20)
							{
								if (argumentKind == _g419.Object)
								{
									line = Copyright_LorriVik_g3806._g3847(line, position, 1 + closeParen - position, '(' + argument + " == " + Copyright_LorriVik_g2726._g2769 + " ? " + Copyright_LorriVik_g2726._g2769 + " : " + Copyright_LorriVik_g4376._g4395(function) + '(' + argument + "))");
									continue;
								}
							}
						}

						// conversion is still empty after the switch below, which only returns
						// early; it is filled in afterwards.
						string conversion = "";

						switch (function)
						{
							case "CSByte":
							case "CByte":
							case "CShort":
							case "CUShort":
							case "CInt":
							case "CUInt":
							case "CLng":
							case "CULng":
							case "CDbl":
							case "CSng":
							{
								if (argument.Length > 1 && Copyright_LorriVik_g3806._g3835(argument) && _g933._g939(argument, "-\""))
								{
									// If the checks pass, the first character and the last two are
									// dropped. For example, an argument "12-" gives digits 12, and
									// the literal is rebuilt as "-12" and passed to the _g4394
									// mapping.
									string digits = argument.Substring(1, argument.Length - 3);
									if (_g2914.Copyright_LorriVik_g2916(digits))
									{
										argument = "\"-" + digits + '"';

										line = Copyright_LorriVik_g3806._g3847(line, position, 1 + closeParen - position, Copyright_LorriVik_g4376._g4394(function) + '(' + argument + ')');
										continue;
									}
								}

								break;
							}
						}

						if (conversion.Length == 0)
						{
							// The _g4394 mapping is used when _g3430 accepts the argument, except
							// for CStr. Every other case uses _g4395.
							if (function != "CStr" && _g3382._g3430(argument))
								conversion = Copyright_LorriVik_g4376._g4394(function);
							else
								conversion = Copyright_LorriVik_g4376._g4395(function);
						}

						if (conversion.Length > 0)
						{
							if (function == "CChar")
							{
								if (Copyright_LorriVik_g3806._g3833(argument))
								{
									if (Copyright_LorriVik_g3806.Copyright_LorriVik_g3831(argument, -1, "c", false, false, false))
										line = Copyright_LorriVik_g3806._g3847(line, position, 1 + closeParen - position, argument);
									else
										line = Copyright_LorriVik_g3806._g3847(line, position, 1 + closeParen - position, argument + 'c');
								}
								else
								{
									line = Copyright_LorriVik_g3806._g3847(line, position, function.Length, conversion);
								}
							}
							else if (conversion == "Convert.ToString" || conversion == "System.Convert.ToString")
							{
								// A Convert.ToString mapping is written as the _g4179 marker,
								// which _g4220 later resolves once it can see the argument.
								line = Copyright_LorriVik_g3806._g3847(line, position, function.Length, _g4179);
							}
							else
							{
								// Only the function name is replaced; the parenthesised argument
								// stays as it was.
								line = Copyright_LorriVik_g3806._g3847(line, position, function.Length, conversion);
							}
						}
					}
				}
			}
		}
	}

	private static void _g4218(ref string line)
	{
		if (line.IndexOf('(') == -1)
			return;

		foreach (string function in _g4217)
		{
			string qualifiedName;

			if (App._g7)
				qualifiedName = "System.Convert." + function; // avoid conflicts with types named Convert
			else
				qualifiedName = "Convert." + function;

			int position = -1;

			while ((position = Copyright_LorriVik_g3806._g3853(line, qualifiedName, position + 1, false)) > -1)
			{
				if (App._g69)
					return;

				if (Copyright_LorriVik_g3806._g3868(line, position + qualifiedName.Length) == '(')
				{
					string replacement = Copyright_LorriVik_g4376.Copyright_LorriVik_g4396(function);

					if (replacement.Length > 0)
					{
						int openParen = position + qualifiedName.Length;
						int closeParen = _g382._g390(line, openParen);

						if (closeParen > -1)
						{
							string argument = _g382._g388(line, openParen, closeParen);

							if (_g2653._g2658(argument))
							{
								// The closing parenthesis is removed first because it lies after
								// position. Removing it does not shift the start offset used in
								// the next step, so "Convert.X(a)" becomes the replacement
								// followed directly by "a".
								line = line.Remove(closeParen, 1);
								line = Copyright_LorriVik_g3806._g3847(line, position, qualifiedName.Length + 1, replacement);
							}
							else if (_g2914._g2918(argument))
							{
								line = line.Remove(closeParen, 1); // remove last paren
								// When _g2918 accepts the argument, both the name with its '(' and
								// the closing ')' are dropped, leaving only the bare argument.
								line = line.Remove(position, qualifiedName.Length + 1);
							}
							else
								line = Copyright_LorriVik_g3806._g3847(line, position, qualifiedName.Length + 1, replacement + '(');
						}
					}
				}
			}
		}
	}

	public static void _g4220(ref string line)
	{
		// Both passes need a '(', and the first rewrite produces a '.', so a line lacking either
		// is returned unchanged.
		if (line.IndexOf('(') == -1 || line.IndexOf('.') == -1)
			return;

		int position = -1;

		while ((position = Copyright_LorriVik_g3806._g3853(line, _g4179, position + 1, true)) > -1)
		{
			if (App._g69)
				return;

			if (Copyright_LorriVik_g3806._g3868(line, position + _g4179.Length) == '(')
			{
				int openParen = line.IndexOf('(', position);
				int closeParen = _g382._g390(line, openParen);

				if (closeParen > -1)
				{
					string argument = _g382._g388(line, openParen, closeParen);
					if (Copyright_LorriVik_g4376.Copyright_LorriVik_g161(argument))
						line = Copyright_LorriVik_g3806._g3847(line, position, 1 + closeParen - position, "((int)" + argument + ").ToString()");
					else if (App._g7)
						line = Copyright_LorriVik_g3806._g3847(line, position, _g4179.Length, "System.Convert.ToString"); // avoid conflicts with types named Convert
					else
						line = Copyright_LorriVik_g3806._g3847(line, position, _g4179.Length, "Convert.ToString");
				}
			}
		}

		foreach (string createName in _g4219)
		{
			int createPosition = -1;

			while ((createPosition = Copyright_LorriVik_g3806._g3853(line, createName, createPosition + 1, true)) > -1)
			{
				if (App._g69)
					return;

				if (Copyright_LorriVik_g3806._g3868(line, createPosition + createName.Length) == '(')
				{
					int openParen = line.IndexOf('(', createPosition);
					int closeParen = _g382._g390(line, openParen);

					string argumentType, genericPart, arrayPart;

					// Only the name is replaced, keeping the argument list. An unmatched
					// parenthesis or any other argument type leaves the call alone.
					if (closeParen > -1 && _g3382.Copyright_LorriVik_g156(_g382._g388(line, openParen, closeParen), out argumentType, out genericPart, out arrayPart, false, false) && _g3382._g3453(argumentType) == _g419.Char && arrayPart.Length > 0)
					{
						if (App._g7)
							line = Copyright_LorriVik_g3806._g3847(line, createPosition, createName.Length, "new string");
						else
							line = Copyright_LorriVik_g3806._g3847(line, createPosition, createName.Length, "new String");
					}
				}
			}
		}
	}

	/// <summary>
	/// Rewrites each _g3919._g3935 call that has exactly two top-level comma-separated arguments,
	/// an expression and a target type. It produces a default value, a mapped conversion call, or a
	/// delegation to _g4690._g4240.
	/// </summary>
	public static void Copyright_LorriVik_g4221(ref string line)
	{
		if (line.IndexOf('(') == -1)
			return;

		int position = -1;
		while ((position = Copyright_LorriVik_g3806._g3853(line, _g3919._g3935, position + 1, true)) > -1)
		{
			if (App._g69)
				return;

			if (Copyright_LorriVik_g3806._g3868(line, position + _g3919._g3935.Length) == '(')
			{
				int openParen = position + _g3919._g3935.Length;
				int closeParen = _g382._g390(line, openParen);
				string arguments = _g382._g388(line, openParen, closeParen);

				if (arguments.Length != 0)
				{
					string[] parts = Copyright_LorriVik_g3806.Copyright_LorriVik_g3851(arguments, ',', false);
					if (parts.Length == 2)
					{
						string expression = parts[0].Trim();
						string targetType = parts[1].Trim();

						var typeNameInfo = new _g814(targetType, "");
						// A CTypeTargetIsGenericTypeParameter notice is logged when _g814 reports
						// _g702 or _g815 above -1. The conversion still goes ahead.
						if (typeNameInfo._g702 > -1 || typeNameInfo._g815 > -1)
							_g2834._g2857(_g448.CTypeTargetIsGenericTypeParameter);

						string conversion;

						if (expression == Copyright_LorriVik_g2726._g2769)
						{
							if (App._g7)
							{
								line = Copyright_LorriVik_g3806._g3847(line, position, 1 + closeParen - position, "default(" + targetType + ')');
							}
							else
							{
								string baseName, genericArgs;
								// For outputs other than App._g7, the type is split at "(Of ". For
								// example, "List(Of X)" gives baseName "List" and genericArgs "(Of
								// X)". Without "(Of " the whole name is the base and the generic
								// part is empty.
								int genericStart = Copyright_LorriVik_g3806._g3852(targetType, "(Of ", 0, false, true);
								if (genericStart > -1)
								{
									genericArgs = targetType.Substring(genericStart);
									baseName = targetType.Substring(0, genericStart).TrimEnd();
								}
								else
								{
									genericArgs = "";
									baseName = targetType;
								}

								line = Copyright_LorriVik_g3806._g3847(line, position, 1 + closeParen - position, _g1127._g1202(baseName, genericArgs, false));
							}
						}
						else
						{
							if (App._g19)
							{
								conversion = Copyright_LorriVik_g4376._g4393(targetType.Replace("::", ".")); // could be fully qualified C++/CX type name, use . too
							}
							else
								conversion = Copyright_LorriVik_g4376._g4393(targetType);

							if (conversion.Length > 0)
							{
								// The argument list is reduced to just the expression before the
								// name is replaced. Doing it the other way round would shift
								// openParen and closeParen.
								line = Copyright_LorriVik_g3806._g3847(line, openParen + 1, closeParen - openParen - 1, expression);
								line = Copyright_LorriVik_g3806._g3847(line, position, _g3919._g3935.Length, conversion);
							}
							else
							{
								// Targets with no mapped conversion are handed to _g4690._g4240
								// together with the expression and the span of the call.
								_g4690._g4240(ref line, targetType, expression, position, closeParen);
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Passes each DirectCast call that has exactly two top-level arguments to _g4690._g4240, with
	/// the expression, target type and the span of the call. Other argument counts are left
	/// unchanged.
	/// </summary>
	public static void _g4222(ref string line)
	{
		if (line.IndexOf('(') == -1)
			return;

		int position = -1;

		while ((position = Copyright_LorriVik_g3806._g3853(line, "DirectCast", position + 1, true)) > -1)
		{
			if (App._g69)
				return;

			if (Copyright_LorriVik_g3806._g3868(line, position + "DirectCast".Length) == '(')
			{
				int openParen = position + "DirectCast".Length;
				int closeParen = _g382._g390(line, openParen);
				string arguments = _g382._g388(line, openParen, closeParen);

				if (arguments.Length != 0)
				{
					string[] parts = Copyright_LorriVik_g3806.Copyright_LorriVik_g3851(arguments, ',', false);
					if (parts.Length == 2)
					{
						string expression = parts[0].Trim();
						string targetType = parts[1].Trim();

						_g4690._g4240(ref line, targetType, expression, position, closeParen);
					}
				}
			}
		}
	}
}
