using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;

internal static partial class Copyright_LorriVik_g4176
{
	/// <summary>
	/// Rewrites the line in five stages, in this order: the _g3919._g4050 token becomes ^, the
	/// _g3922 and _g4013 tokens become &amp;&amp; or &amp; and || or | based on operand types, the
	/// _g4014 and _g3923 tokens become || and &amp;&amp;, the _g4007 token becomes ~ or !, and !(x
	/// == value) patterns become x != value. Each stage rescans the string left by the one before.
	/// </summary>
	public static void Copyright_LorriVik_g4231(ref string line)
	{
		// Every search starts at the previous position plus one, so -1 makes the first scan begin
		// at index 0.
		int xorPosition = -1;

		while ((xorPosition = Copyright_LorriVik_g3806._g3852(line, _g3919._g4050, xorPosition + 1, false, true)) > -1)
		{
			if (App._g69)
			{
				return;
			}

			// Once the token is replaced, xorPosition is the index of the new ^, and the operand
			// searches below start from that index.
			line = Copyright_LorriVik_g3806._g3847(line, xorPosition, _g3919._g4050.Length, "^");

			// The operand is cut at LogicalOrHigher precedence, so only lower-precedence content
			// gets parenthesized when _g3223 asks for it.
			var leftOperand = _g3148._g3213(line, xorPosition, Copyright_LorriVik_g3146.LogicalOrHigher);

			if (_g3148._g3223(leftOperand))
			{
				var leftStart = _g933._g944(line, leftOperand, xorPosition);

				line = line.Insert(leftStart + leftOperand.Length, ")");

				line = line.Insert(leftStart, "(");

				// Both parentheses are inserted before the operator, so its index moves right by
				// exactly 2. For example, "a + b ^ c" becomes "(a + b) ^ c" and the ^ moves from 6
				// to 8.
				xorPosition = xorPosition + 2;
			}

			// The right operand is parenthesized after the operator, so xorPosition needs no
			// further adjustment before the next search.
			var rightOperand = _g3148._g3214(line, xorPosition, Copyright_LorriVik_g3146.LogicalOrHigher);

			if (_g3148._g3223(rightOperand))
			{
				var rightStart = _g933._g942(line, rightOperand, xorPosition);

				line = line.Insert(rightStart + rightOperand.Length, ")");

				line = line.Insert(rightStart, "(");
			}
		}

		// Pass 1 handles the _g3922 token (&& or &) and pass 2 the _g4013 token (|| or |). Each
		// pass scans the whole line from the start.
		for (var pass = 1; pass <= 2; pass++)
		{
			string s;

			if (pass == 1)
			{
				s = _g3919._g3922;
			}
			else
			{
				s = _g3919._g4013;
			}

			var keywordPosition = -1;

			while ((keywordPosition = Copyright_LorriVik_g3806._g3853(line, s, keywordPosition + 1, true)) > -1)
			{
				if (App._g69)
				{
					return;
				}

				// On a line starting with '#', the logical form is used without any operand type
				// check.
				if (Copyright_LorriVik_g3806._g3830(line, 0, '#', true))
				{
					if (s == _g3919._g3922)
					{
						line = Copyright_LorriVik_g3806._g3847(line, keywordPosition, s.Length, "&&");
					}
					else if (s == _g3919._g4013)
					{
						line = Copyright_LorriVik_g3806._g3847(line, keywordPosition, s.Length, "||");
					}
				}
				else
				{
					var isLogical = false;

					var leftOperand = _g3148._g3213(line, keywordPosition, Copyright_LorriVik_g3146.None).Trim();

					string leftSuffix, leftType, leftRank;
					if (leftOperand.Length > 0 && _g3382.Copyright_LorriVik_g156(leftOperand, out leftType, out leftRank, out leftSuffix, false, false) && _g3382._g3495(leftType, leftRank))
					{
						isLogical = true;
					}

					var rightOperand = _g3148._g3214(line, keywordPosition + s.Length, Copyright_LorriVik_g3146.None);

					string rightType, rightRank, rightSuffix;
					// When the right operand resolves to an accepted type, its result replaces the
					// left one completely. It can therefore turn isLogical false, through the
					// _g3120 or _g4622 checks, even when the left operand matched. When the right
					// operand does not resolve, the left decision stands.
					if (rightOperand.Length > 0 && _g3382.Copyright_LorriVik_g156(rightOperand.Trim(), out rightType, out rightRank, out rightSuffix, false, false) && _g3382._g3495(rightType, rightRank))
					{
						isLogical = !_g4987._g4604._g3120(rightOperand) && !_g4603._g4604._g4622(rightOperand);
					}

					if (s == _g3919._g3922)
					{
						if (isLogical)
						{
							line = Copyright_LorriVik_g3806._g3847(line, keywordPosition, s.Length, "&&");
						}
						else
						{
							line = Copyright_LorriVik_g3806._g3847(line, keywordPosition, s.Length, "&");

							// Under App._g19 the single & is padded with spaces. The right side is
							// padded first so that an inserted space there does not move
							// keywordPosition before the left side is checked.
							if (App._g19)
							{
								if (keywordPosition + 1 < line.Length && line[keywordPosition + 1] != ' ')
								{
									line = line.Insert(keywordPosition + 1, " ");
								}

								if (line[keywordPosition - 1] != ' ')
								{
									line = line.Insert(keywordPosition, " ");
								}
							}
						}
					}
					else if (s == _g3919._g4013)
					{
						if (isLogical)
						{
							line = Copyright_LorriVik_g3806._g3847(line, keywordPosition, s.Length, "||");
						}
						else
						{
							line = Copyright_LorriVik_g3806._g3847(line, keywordPosition, s.Length, "|");
						}
					}
				}
			}
		}

		// These two tokens are replaced unconditionally, after the type-dependent passes, with no
		// operand analysis.
		line = Copyright_LorriVik_g3806._g3849(line, _g3919._g4014, "||", true, true);

		line = Copyright_LorriVik_g3806._g3849(line, _g3919._g3923, "&&", true, true);

		var notPosition = -1;

		// The length guard ends the scan once the previous match sits at the last character, so
		// the next start index cannot pass the end.
		while (line.Length > notPosition + 1 && (notPosition = Copyright_LorriVik_g3806._g3853(line, _g3919._g4007, notPosition + 1, true)) > -1)
		{
			if (App._g69)
			{
				return;
			}

			bool useBitwise = false;
			// afterNot skips the token plus one following character. remainder drops trailing ')'
			// so a closing parenthesis does not hide the text checked below.
			var afterNot = notPosition + _g3919._g4007.Length + 1;
			var remainder = line.Substring(afterNot).TrimEnd(new char[] {')'});

			// When the line contains "from" or "aggregate" and the text after the token contains
			// "select", the token becomes "!" without any operand analysis.
			if ((Copyright_LorriVik_g3806._g3853(line, "from", 0, false) > -1 || Copyright_LorriVik_g3806._g3853(line, "aggregate", 0, false) > -1) && Copyright_LorriVik_g3806._g3853(remainder, "select", 0, false) > -1)
			{
				line = Copyright_LorriVik_g3806._g3847(line, notPosition, _g3919._g4007.Length, "!");
			}
			else
			{
				// The operand is bounded at EqualityOrHigher precedence and searched from the last
				// character of the token.
				var operand = _g3148._g3214(line, notPosition + _g3919._g4007.Length - 1, Copyright_LorriVik_g3146.EqualityOrHigher);

				if (operand.Length > 0)
				{
					var operandStart = _g933._g942(line, operand, notPosition + _g3919._g4007.Length);

					if (_g2914.Copyright_LorriVik_g2916(operand))
					{
						useBitwise = true;
					}
					else if (Copyright_LorriVik_g4376.Copyright_LorriVik_g161(operand))
					{
						useBitwise = true;
					}
					else
					{
						string operandType, operandRank, operandSuffix;
						if (_g3382.Copyright_LorriVik_g156(operand, out operandType, out operandRank, out operandSuffix, false, false))
						{
							if (_g3382._g3494(operandType, operandRank) || Copyright_LorriVik_g4376.Copyright_LorriVik_g4451(operandType, operandRank) || operandType == "BigInteger" || _g933._g939(operandType, ".BigInteger"))
							{
								useBitwise = true;
							}
						}
					}

					// The operand lies after notPosition, so rewriting it first still leaves
					// notPosition pointing at the token that is replaced next.
					if (_g3148._g3223(operand))
					{
						line = Copyright_LorriVik_g3806._g3847(line, operandStart, operand.Length, "(" + operand.Trim() + ")");
					}
				}

				if (useBitwise)
				{
					line = Copyright_LorriVik_g3806._g3847(line, notPosition, _g3919._g4007.Length, "~");
				}
				else
				{
					line = Copyright_LorriVik_g3806._g3847(line, notPosition, _g3919._g4007.Length, "!");
				}
			}
		}

		// This stage runs only when some '!' exists in the line.
		if (line.IndexOf('!') > -1)
		{
			var notParenPosition = -1;

			// "! (" is reduced to "!(" so the single search below catches both spellings.
			line = Copyright_LorriVik_g3806._g3848(line, "! (", "!(", true, false, true);

			while ((notParenPosition = Copyright_LorriVik_g3806._g3852(line, "!(", notParenPosition + 1, false, true)) > -1)
			{
				if (App._g69)
				{
					return;
				}

				var openParen = line.IndexOf('(', notParenPosition);

				// _g390 pairs the parenthesis with its closing partner. A result of -1 leaves this
				// match untouched and the scan moves on.
				var closeParen = _g382._g390(line, openParen);

				if (closeParen > -1)
				{
					var inner = _g382._g388(line, openParen, closeParen);

					if (Copyright_LorriVik_g3806.Copyright_LorriVik_g3831(inner, -1, _g3919._g3992 + " " + Copyright_LorriVik_g2726._g2769, false, false, true) || Copyright_LorriVik_g3806.Copyright_LorriVik_g3831(inner, -1, "== " + Copyright_LorriVik_g2726._g2769, false, false, true))
					{
						// The comparison is located again in the full line, searching from
						// closeParen. If the _g3992 form is not found, or is found before
						// openParen, the == form is tried instead.
						var comparisonPosition = Copyright_LorriVik_g3806.Copyright_LorriVik_g3856(line, _g3919._g3992 + " " + Copyright_LorriVik_g2726._g2769, closeParen, true);

						if (comparisonPosition == -1 || comparisonPosition < openParen)
						{
							comparisonPosition = Copyright_LorriVik_g3806.Copyright_LorriVik_g3856(line, "== " + Copyright_LorriVik_g2726._g2769, closeParen, true);
						}

						// The rewrite happens only when the text between the open parenthesis and
						// the comparison is a single word, so !(x == v) qualifies but !(a + b ==
						// v) does not.
						if (line.Substring(openParen + 1, comparisonPosition - (openParen + 1)).Trim().IndexOf(' ') == -1)
						{
							line = Copyright_LorriVik_g3806._g3847(line, comparisonPosition, 1 + (_g3919._g3992 + " " + Copyright_LorriVik_g2726._g2769).Length, "!= " + Copyright_LorriVik_g2726._g2769);
							// The comparison lies to the right of "!(", so replacing it first
							// keeps notParenPosition valid for this removal.
							line = line.Remove(notParenPosition, "!(".Length);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Shortens self-assignments. x = x &amp; y or x = x | y becomes a compound assignment. When
	/// the Options._g4134._g4140 flag is set, x = x + 1; and x += 1; (and their minus forms) become
	/// x++; or x--;. Lines with no '=' are left unchanged.
	/// </summary>
	public static void _g4232(ref string line)
	{
		var equalsPosition = Copyright_LorriVik_g3806._g3852(line, '=', 0);

		if (equalsPosition == -1)
		{
			return;
		}

		if (line.IndexOf('&') > -1 || line.IndexOf('|') > -1)
		{
			var target = line.Substring(0, equalsPosition).Trim();

			var value = line.Substring(equalsPosition + 1).Trim();

			// For "a = a & b;", target is "a" and value is "a & b;". op must come out as & for the
			// rewrite, and the line becomes the _g3824 prefix plus "a &= b;".
			if (_g933._g937(value, target))
			{
				char op = Copyright_LorriVik_g3806._g3868(value, target.Length);

				if (op == '&' || op == '|')
				{
					var opPosition = value.IndexOf(op, target.Length);

					// A doubled operator such as && or || is excluded, so only the single bitwise
					// forms become compound assignments.
					if (opPosition + 1 < value.Length && Copyright_LorriVik_g3806._g3868(value, opPosition + 1) != op)
					{
						var rest = value.Substring(opPosition + 1).TrimStart();

						line = Copyright_LorriVik_g3806._g3824(line) + target + " " + op + "= " + rest;

						return;
					}
				}
			}
		}

		if (Options._g4134._g4140 && line.IndexOf('1') > -1)
		{
			if (line.IndexOf('+') > -1 || line.IndexOf('-') > -1)
			{
				// "1 ;" is collapsed to "1;" so the exact "1;" comparisons below can match.
				line = Copyright_LorriVik_g3806._g3848(line, "1 ;", "1;", false, false, true);

				var incrementTarget = line.Substring(0, equalsPosition).Trim();

				var incrementValue = line.Substring(equalsPosition + 1).Trim();

				if (_g933._g937(incrementValue, incrementTarget))
				{
					char incrementOp = Copyright_LorriVik_g3806._g3868(incrementValue, incrementTarget.Length);

					if (incrementOp == '+' || incrementOp == '-')
					{
						var incrementOpPosition = Copyright_LorriVik_g3806._g3852(incrementValue, incrementOp, incrementTarget.Length);

						if (incrementOpPosition > -1)
						{
							// For "i = i + 1;", the text after '+' trims to "1;", and the line
							// becomes "i++;" after the _g3824 prefix. Any other right-hand side
							// leaves the line unchanged.
							if (incrementValue.Substring(incrementOpPosition + 1).Trim() == "1;")
							{
								line = Copyright_LorriVik_g3806._g3824(line) + incrementTarget + incrementOp + incrementOp + ";";
							}

							// Once an operator is found after the target, the method returns even
							// without a rewrite, so the += and -= forms below are not tried for
							// that line.
							return;
						}
					}
				}

				// This handles lines already in compound form. _g934(line) is tested for "+=1;" or
				// "-=1;". The line is then cut at the operator, and its trailing whitespace is
				// trimmed (TrimEnd with an empty array trims whitespace), so "count += 1;" becomes
				// "count++;".
				if (_g933._g939(line, "1;"))
				{
					if (Copyright_LorriVik_g3806.Copyright_LorriVik_g3831(_g933._g934(line), -1, "+=1;", false, false, true))
					{
						var plusPosition = Copyright_LorriVik_g3806.Copyright_LorriVik_g3856(line, "+=", -1, true);

						line = line.Substring(0, plusPosition).TrimEnd(new char[] {}) + "++;";
					}
					else if (Copyright_LorriVik_g3806.Copyright_LorriVik_g3831(_g933._g934(line), -1, "-=1;", false, false, true))
					{
						var minusPosition = Copyright_LorriVik_g3806.Copyright_LorriVik_g3856(line, "-=", -1, true);

						line = line.Substring(0, minusPosition).TrimEnd(new char[] {}) + "--;";
					}
				}
			}
		}
	}

	/// <summary>
	/// Replaces a leading access modifier with public. "protected internal" is tested before
	/// "internal" and "protected" so the two-word modifier is replaced as a whole instead of
	/// yielding "public internal".
	/// </summary>
	public static void _g4233(ref string line)
	{
		if (Copyright_LorriVik_g3806._g3830(line, 0, "private", true, false, true))
		{
			line = Copyright_LorriVik_g3806._g3849(line, "private ", "public ", false, true);
		}
		else if (Copyright_LorriVik_g3806._g3830(line, 0, "protected internal", true, false, true))
		{
			line = Copyright_LorriVik_g3806._g3849(line, "protected internal ", "public ", false, true);
		}
		else if (Copyright_LorriVik_g3806._g3830(line, 0, "internal", true, false, true))
		{
			line = Copyright_LorriVik_g3806._g3849(line, "internal ", "public ", false, true);
		}
		else if (Copyright_LorriVik_g3806._g3830(line, 0, "protected", true, false, true))
		{
			line = Copyright_LorriVik_g3806._g3849(line, "protected ", "public ", false, true);
		}
	}

	/// <summary>
	/// Adds static to a declaration. With prependStatic, "static " goes right after the _g3824
	/// prefix. Otherwise it follows a leading public, private, or internal (internal only when
	/// App._g19 is off). A line with none of these is left unchanged.
	/// </summary>
	public static void _g4234(ref string line, bool prependStatic)
	{
		if (prependStatic)
		{
			line = Copyright_LorriVik_g3806._g3824(line) + "static " + line.TrimStart(new char[] {});
		}
		else if (Copyright_LorriVik_g3806._g3830(line, 0, "public", true, false, true))
		{
			line = Copyright_LorriVik_g3806._g3849(line, "public ", "public static ", false, true);
		}
		else if (Copyright_LorriVik_g3806._g3830(line, 0, "private", true, false, true))
		{
			line = Copyright_LorriVik_g3806._g3849(line, "private ", "private static ", false, true);
		}
		else if (!App._g19 && Copyright_LorriVik_g3806._g3830(line, 0, "internal", true, false, true))
		{
			line = Copyright_LorriVik_g3806._g3849(line, "internal ", "internal static ", false, true);
		}
	}

	/// <summary>
	/// Inserts "(castType)" before the value assigned at position. This happens only when the
	/// value's resolved type has no suffix, its rank count equals rank (an empty rank counts as 0),
	/// and _g3483 matches its type against typeName.
	/// </summary>
	public static void _g4235(ref string line, string typeName, int rank, string castType, int position)
	{
		if (typeName.Length > 0 && position < line.Length && Copyright_LorriVik_g3806._g3868(line, position) == '=')
		{
			var equalsPosition = line.IndexOf('=', position);

			// A second '=' means this is an == comparison, not an assignment, so nothing is cast.
			if (Copyright_LorriVik_g3806._g3868(line, equalsPosition + 1) != '=')
			{
				var value = _g3148._g3214(line, equalsPosition, Copyright_LorriVik_g3146.None).Trim();

				if (value.Length > 0)
				{
					var valueStart = _g933._g942(line, value, equalsPosition);

					if (App._g7)
					{
						var valueEnd = valueStart + value.Length;

						// Under App._g7, a value followed by the _g3924 keyword is left without a
						// cast.
						if (Copyright_LorriVik_g3806._g3830(line, valueEnd, _g3919._g3924 + " ", true, false, true))
						{
							return;
						}
					}

					string valueType, valueRank, valueSuffix;

					if (_g3382.Copyright_LorriVik_g156(value, out valueType, out valueRank, out valueSuffix, false, false) && valueSuffix.Length == 0)
					{
						if ((valueRank.Length > 0 ? _g2625._g2634(valueRank) : 0) == rank && _g3382._g3483(valueType, typeName))
						{
							line = line.Insert(valueStart, "(" + castType + ")");

							return;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Adds casts around a name occupying line[start..end). A value read from the name and assigned
	/// to a differently typed target gets a cast to the target's type. A value assigned to the name
	/// gets "(typeName)" unless either conversion check accepts it. Nothing changes when
	/// _g307._g314 is set.
	/// </summary>
	public static void Copyright_LorriVik_g4236(ref string line, string typeName, string name, ref int start, ref int end)
	{
		if (_g307._g314)
		{
			return;
		}

		// The character before start must be a single '=', not part of == or !=, meaning the name
		// is the source of an assignment.
		if (start > 0 && Copyright_LorriVik_g3806._g3870(line, start - 1) == '=' && !Copyright_LorriVik_g3806.Copyright_LorriVik_g3831(line, start - 1, "==", true, true, true) && !Copyright_LorriVik_g3806.Copyright_LorriVik_g3831(line, start - 1, "!=", true, true, true))
		{
			// end == line.Length is tested first so line[end] is never read past the end. A
			// following '.' means a member is being accessed, so no cast is added.
			if (end == line.Length || line[end] != '.')
			{
				var equalsPosition = line.LastIndexOf('=', start - 1);

				string targetType, targetRank, targetSuffix;
				// The cast is skipped when the target's type equals typeName or when _g3453
				// classes it as Object.
				if (_g3382.Copyright_LorriVik_g156(_g3148._g3213(line, equalsPosition, Copyright_LorriVik_g3146.None).Trim(), out targetType, out targetRank, out targetSuffix, false, false) && targetType != typeName && _g3382._g3453(targetType) != _g419.Object)
				{
					var cast = "(" + targetType + ")";
					line = line.Insert(start, cast);

					// start and end move by the cast's length so the caller's span still covers
					// the name. For example, "(Foo)" moves a start of 10 to 15.
					start = start + cast.Length;

					end = end + cast.Length;
				}
			}
		}

		if (end < line.Length && Copyright_LorriVik_g3806._g3868(line, end) == '=')
		{
			var assignPosition = line.IndexOf('=', end);

			// The assigned value is the rest of the line with the trailing ';' removed.
			var value = line.Substring(assignPosition + 1).Trim().TrimEnd(new char[] {';'});

			string valueType, valueRank, valueSuffix;
			if (_g3382.Copyright_LorriVik_g156(value, out valueType, out valueRank, out valueSuffix, false, false) && valueType != typeName)
			{
				var rank = valueRank.Length > 0 ? _g2625._g2634(valueRank) : 0;

				// The cast is inserted only when neither _g4987._g4604 nor _g4603._g4604 accepts
				// the conversion from valueType at this rank to typeName.
				if (!_g4987._g4604.Copyright_LorriVik_g151(valueType, rank, typeName) && !_g4603._g4604.Copyright_LorriVik_g151(valueType, rank, typeName))
				{
					var valueStart = _g933._g942(line, value, assignPosition + 1);

					line = line.Insert(valueStart, "(" + typeName + ")");
				}
			}
		}
	}

	/// <summary>
	/// Turns calls such as Money.op_Addition(a, b) into operator expressions. The arguments are
	/// rewritten to "a + b" and the "Money.op_Addition" prefix is removed, giving "(a + b)".
	/// op_Implicit calls become a cast, and op_Explicit is only recorded through _g2834.
	/// </summary>
	public static void _g4237(ref string line)
	{
		if (line.IndexOf('(') == -1 || line.IndexOf('_') == -1)
		{
			return;
		}

		var position = -1;

		while (line.Length > position && (position = Copyright_LorriVik_g3806._g3852(line, "op_", position + 1, true, false)) > -1)
		{
			if (App._g69)
			{
				return;
			}

			var openParen = line.IndexOf('(', position);

			// A match with no '(' after it ends the whole scan, not just this match.
			if (openParen == -1)
			{
				return;
			}

			var operatorName = line.Substring(position, openParen - position).Trim();

			if (Copyright_LorriVik_g3806._g3829(operatorName, "op_Explicit"))
			{
				_g2834._g2857(_g448.OpExplicit);

				continue;
			}

			// The type name is read starting two characters before the match, that is, before the
			// '.' joining it to the operator name.
			var typeName = _g2653._g2660(line, position - 2);

			if (typeName.Length == 0)
			{
				continue;
			}

			if (Copyright_LorriVik_g3806._g3829(operatorName, "op_Implicit"))
			{
				var conversionType = Copyright_LorriVik_g5011._g5015(typeName);

				// The argument parentheses are kept, so T.op_Implicit(v) becomes
				// (conversionType)(v).
				line = Copyright_LorriVik_g3806._g3848(line, typeName + "." + operatorName, "(" + conversionType + ")", true, false, false);
			}
			else
			{
				var closeParen = _g382._g390(line, openParen);

				if (closeParen == -1)
				{
					return;
				}

				var arguments = _g382._g388(line, openParen, closeParen);

				if (arguments.Length == 0)
				{
					continue;
				}

				// Arguments are split on ','. Each case builds an expression only when the count
				// of parts matches the operator's arity. Otherwise expression stays empty and the
				// call is left as written.
				var parts = Copyright_LorriVik_g3806.Copyright_LorriVik_g3851(arguments, ',', false);

				var expression = "";

				switch (operatorName)
				{
					case "op_Addition":
						if (parts.Length == 2)
						{
							expression = parts[0].Trim() + " + " + parts[1].Trim();
						}
						break;
					case "op_BitwiseAnd":
						if (parts.Length == 2)
						{
							expression = parts[0].Trim() + " & " + parts[1].Trim();
						}
						break;
					case "op_BitwiseOr":
						if (parts.Length == 2)
						{
							expression = parts[0].Trim() + " | " + parts[1].Trim();
						}
						break;
					case "op_Decrement":
						if (parts.Length == 1)
						{
							expression = parts[0].Trim() + "--";
						}
						break;
					case "op_Division":
						if (parts.Length == 2)
						{
							expression = parts[0].Trim() + " / " + parts[1].Trim();
						}
						break;
					case "op_Equality":
						if (parts.Length == 2)
						{
							expression = parts[0].Trim() + " == " + parts[1].Trim();
						}
						break;
					case "op_ExclusiveOr":
						if (parts.Length == 2)
						{
							expression = parts[0].Trim() + " ^ " + parts[1].Trim();
						}
						break;
					case "op_False":
						if (parts.Length == 1)
						{
							expression = parts[0].Trim() + " == false";
						}
						break;
					case "op_GreaterThan":
						if (parts.Length == 2)
						{
							expression = parts[0].Trim() + " > " + parts[1].Trim();
						}
						break;
					case "op_GreaterThanOrEqual":
						if (parts.Length == 2)
						{
							expression = parts[0].Trim() + " >= " + parts[1].Trim();
						}
						break;
					case "op_Increment":
						if (parts.Length == 1)
						{
							expression = parts[0].Trim() + "++";
						}
						break;
					case "op_Inequality":
						if (parts.Length == 2)
						{
							expression = parts[0].Trim() + " != " + parts[1].Trim();
						}
						break;
					case "op_LessThan":
						if (parts.Length == 2)
						{
							expression = parts[0].Trim() + " < " + parts[1].Trim();
						}
						break;
					case "op_LessThanOrEqual":
						if (parts.Length == 2)
						{
							expression = parts[0].Trim() + " <= " + parts[1].Trim();
						}
						break;
					case "op_LogicalNot":
						if (parts.Length == 1)
						{
							expression = " ! " + parts[0].Trim();
						}
						break;
					case "op_Modulus":
						if (parts.Length == 2)
						{
							expression = parts[0].Trim() + " % " + parts[1].Trim();
						}
						break;
					case "op_Multiply":
						if (parts.Length == 2)
						{
							expression = parts[0].Trim() + " * " + parts[1].Trim();
						}
						break;
					case "op_OnesComplement":
						if (parts.Length == 1)
						{
							expression = "~" + parts[0].Trim();
						}
						break;
					case "op_Subtraction":
						if (parts.Length == 2)
						{
							expression = parts[0].Trim() + " - " + parts[1].Trim();
						}
						break;
					case "op_True":
						if (parts.Length == 1)
						{
							expression = parts[0].Trim() + " == true";
						}
						break;
					case "op_UnaryNegation":
						if (parts.Length == 1)
						{
							expression = "-" + parts[0].Trim();
						}
						break;
					case "op_UnaryPlus":
						if (parts.Length == 1)
						{
							expression = "+" + parts[0].Trim();
						}
						break;
				}

				if (expression.Length > 0)
				{
					// The argument text is replaced before the prefix is removed, because removing
					// the prefix first would shift openParen and closeParen.
					line = Copyright_LorriVik_g3806._g3847(line, openParen + 1, closeParen - openParen - 1, expression);

					line = Copyright_LorriVik_g3806._g3848(line, typeName + "." + operatorName, "", false, false, false);
				}
			}
		}
	}

	/// <summary>
	/// Prepares a statement that starts with the _g3919._g4048 keyword. The expression is unwrapped
	/// and given "()" after new where needed. If its block holds more than one statement, a
	/// variable named by _g3888._g3908 is chosen, typed when the type resolves, and registered in
	/// scope.
	/// </summary>
	public static void _g4238(ref string line, int scope, List<string> lines, int index, StringBuilder output, out string expression, out string variableName, out string variableType)
	{
		variableName = "";

		variableType = "";

		// The trimmed line is assumed to begin with the keyword, since exactly that many
		// characters are cut off.
		expression = line.Trim().Substring(_g3919._g4048.Length).Trim();

		if (_g3148.Copyright_LorriVik_g3221(expression))
		{
			expression = expression.Substring(1, expression.Length - 2).Trim();

			line = Copyright_LorriVik_g3806._g3824(line) + _g3919._g4048 + " " + expression;
		}

		// "()" is added to both expression and line when a new is found outside round parentheses
		// and the expression does not already end with ')'.
		if (!_g933.Copyright_LorriVik_g936(expression, ')'))
		{
			var newPosition = Copyright_LorriVik_g3806._g3853(expression, "new", 0, true);

			if (newPosition > -1 && !_g382.Copyright_LorriVik_g401(expression, newPosition, _g380.Round))
			{
				expression = expression + "()";

				line = line + "()";
			}
		}

		int endIndex;

		if (_g4485.Copyright_LorriVik_g541(lines, _g3919._g3965, _g418.Local, index, true, false, out endIndex, ""))
		{
			var statementCount = 0;

			for (var lineIndex = index + 1; lineIndex < endIndex; lineIndex++)
			{
				string text = lines[lineIndex].Trim();

				// Blank lines and lines starting with "//" are not counted as statements.
				if (text.Length > 0 && !_g933._g937(text, "//"))
				{
					statementCount++;
				}
			}

			if (statementCount == 1)
			{
				return;
			}

			string typeName = "";
			string typeRank = "";
			string typeSuffix = "";
			var isItemAccess = false;

			if (_g933.Copyright_LorriVik_g936(expression, ')'))
			{
				// The open parenthesis matching the final ')' is found so a ".Item(...)" access
				// can be recognised. Such an access counts as a reference, just as a non-empty
				// _g3132 result does.
				var openParen = _g382._g395(expression, expression.Length - 1);
				if (openParen > -1 && Copyright_LorriVik_g3806.Copyright_LorriVik_g3831(expression, openParen - 1, ".Item", true, true, true))
				{
					isItemAccess = true;
				}
			}

			var isReference = isItemAccess || _g4987._g4604._g3132(expression).Length > 0;
			if (!isReference && _g3382.Copyright_LorriVik_g156(expression, out typeName, out typeRank, out typeSuffix, false, false))
			{
				variableType = typeName + typeRank + typeSuffix;
			}

			if (typeName.Length > 0 || !isReference)
			{
				variableName = _g3888._g3908;

				if (App._g19 && typeName.Length == 0)
				{
					_g2834._g2857(_g2833.ToDo, "The return type of the " + variableName + " variable must be corrected.");

					_g2834._g2862();

					_g2834._g2850(output);
				}

				if (typeName.Length > 0)
				{
					_g4987._g4604.Copyright_LorriVik_g4996(variableName, scope, typeName, typeName, typeRank, typeSuffix, false, false, false, false, false, false, false, false, false, false);
				}
			}
		}
	}

	/// <summary>
	/// Converts a select-style statement. It either prepares an if-chain (selector, temporary,
	/// re-indented cases) or rewrites the line as a switch whose type or enum is noted. In both
	/// cases it pushes a _g3750 describing the block onto blocks. isSwitch is only ever set true
	/// here.
	/// </summary>
	public static void _g4239(ref string line, List<string> lines, int index, Stack<_g3750> blocks, Stack<string> contexts, ref bool isSwitch, out bool isIfChain)
	{
		if (!Copyright_LorriVik_g3806._g3830(line, 0, _g3919._g4030, true, false, true))
		{
			line = Copyright_LorriVik_g3806._g3848(line, "Select", _g3919._g4030, false, false, true);
		}

		string expression;
		bool isComplex;
		Copyright_LorriVik_g4376.Copyright_LorriVik_g4401(line, lines, index, out expression, out isIfChain, out isComplex);

		string selector = "";
		string indent = "";
		string typeName = "";
		string enumName = "";
		bool isElementEnum = false;

		if (isIfChain)
		{
			if (contexts.Count > 0)
			{
				Copyright_LorriVik_g4266(ref expression, contexts.Peek());
			}

			string indentation;
			if (App._g20)
			{
				indentation = Copyright_LorriVik_g3806._g3824(lines[index]);
			}
			else
			{
				indentation = Copyright_LorriVik_g3806._g3824(line);
			}

			// An expression ending in "()" or accepted by _g3120 is stored in a temporary declared
			// on a new line after index, so it is evaluated only once.
			if (_g933._g939(expression, "()") || _g4987._g4604._g3120(expression))
			{
				var tempName = _g3888._g3908;
				var declaration = indentation + _g3919._g3939 + " " + tempName + " = " + expression;
				// The declaration is inserted before the end and case lookups below, so those
				// scans see the shifted list, and the line at index + 1 becomes this declaration.
				lines.Insert(index + 1, declaration);
				selector = tempName;
			}
			else
			{
				selector = expression;
			}

			indent = Copyright_LorriVik_g3806._g3824(line);

			var endIndex = _g4485._g4504(lines, index);

			if (endIndex > -1 && _g4485.Copyright_LorriVik_g541(lines, _g3919._g3927 + " ", _g418.Local, index + 1, false, true, out var caseIndex, ""))
			{
				var caseIndent = Copyright_LorriVik_g3806._g3824(lines[caseIndex]);

				// When the first case line is indented deeper than the statement, every line up to
				// the block end has caseIndent replaced with the statement's indentation, pulling
				// the cases out one level.
				if (caseIndent.Length > indentation.Length)
				{
					for (var lineIndex = index + 1; lineIndex < endIndex; lineIndex++)
					{
						var text = lines[lineIndex];
						text = Copyright_LorriVik_g3806._g3880(text, caseIndent, indentation);
						lines[lineIndex] = text;
					}
				}
			}

		}
		else
		{
			// Parentheses are added only when _g3221 does not find the expression already wrapped.
			if (_g3148.Copyright_LorriVik_g3221(expression))
			{
				line = Copyright_LorriVik_g3806._g3824(line) + "switch " + expression;
			}
			else
			{
				line = Copyright_LorriVik_g3806._g3824(line) + "switch (" + expression + ")";
			}

			if (_g3382.Copyright_LorriVik_g156(expression, out var expressionType, out var expressionRank, out var expressionSuffix, false, false))
			{
				if (_g3382._g3494(expressionType, expressionRank))
				{
					typeName = expressionType + expressionRank;
				}
				else if (expressionRank.Length > 0 && _g3382._g3489(expressionType))
				{
					// For a ranked type that _g3489 accepts, the element type inside the rank
					// brackets is checked as an enum instead of the collection type itself.
					string elementType = _g382._g388(expressionRank, 0);
					if (Copyright_LorriVik_g1421._g142(elementType))
					{
						enumName = elementType;
						isElementEnum = true;
					}
				}
				else if (Copyright_LorriVik_g1421._g142(expressionType))
				{
					enumName = expressionType;
				}
			}

			isSwitch = true;
		}

		bool hasCaseElse = false;

		// The next line found by _g3203 from index + 1 decides hasCaseElse. It is true when that
		// line starts with the _g3957 keyword.
		var nextIndex = _g3148._g3203(lines, index + 1, true);

		if (nextIndex > -1 && Copyright_LorriVik_g3806._g3830(lines[nextIndex], 0, _g3919._g3957, true, false, true))
		{
			hasCaseElse = true;
		}

		_g3750 block = new _g3750(isIfChain, isComplex, selector, indent, typeName, enumName, isElementEnum, hasCaseElse);

		blocks.Push(block);
	}
}
