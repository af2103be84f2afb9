/*
 * Text-rewriting passes that each take one converted statement or expression string by reference
 * and edit it in place. Most passes scan forward from one past the previous match, often skipping
 * string literals, and stop early once App.HasShutdownStarted is set. Output differs by target
 * language through App.IsCSharpOutput, App.IsCPlusPlusOutput and App.IsJavaOutput.
 * ConvertBooleanExpression calls itself on sub-expressions, CorrectArrayConstruction calls itself
 * on nested brace initializers, and ConvertIntegerDivision replaces each IntegerDivisionMarker
 * placeholder with a real '/' operator.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using Extensions;

internal static partial class ToCPlusStatementConverter
{
	/// <summary>
	/// ConvertIntegerDivision finds this text outside literals and replaces each occurrence with
	/// "/", then converts the operands when needed.
	/// </summary>
	public const string IntegerDivisionMarker = "TangibleIntDiv";
	public const string WithinLoop = "WithinLoop";

	/// <summary>
	/// For each '.' outside literals, reads the complete name after it and looks it up in
	/// dllStructures. Each matching entry is tried in turn with RepairArguments and then
	/// RepairParameters. On the first success, argumentValuesString is inserted just inside the
	/// next '(' and a span at argumentSeparatorLastPosition is replaced by the entry's
	/// NewArgumentValues.
	/// </summary>
	public static void CorrectMethodInvocationArguments(ref string statement, bool convertedVBCodeHasChanged, Dictionary<string, List<AttributeInfoWithMemberName>> dllStructures)
	{

		// With no entries, no name can match, so the statement is returned before any scanning.
		if (dllStructures.Count == 0)
		{
			return;
		}

		int nextIdentifierPosition = -1;

		// Starting at the previous hit plus one visits each dot once; the initial -1 makes the
		// first search begin at index 0.
		while ((nextIdentifierPosition = StringHelpers.IndexOfOutsideLiterals(statement, '.', nextIdentifierPosition + 1)) > -1)
		{
			if (App.HasShutdownStarted)
			{
				return;
			}

			int identifierEnd = nextIdentifierPosition + 1;
			string identifier = LanguageConverter.GetCompleteName(statement, identifierEnd);

			List<AttributeInfoWithMemberName> matchingAttributes;
			// A dot followed by no identifier gives an empty name, and unknown names are skipped.
			if (identifier.Length == 0 || !dllStructures.TryGetValue(identifier, out matchingAttributes))
			{
				continue;
			}

			foreach (AttributeInfoWithMemberName attribute in matchingAttributes)
			{
				bool repairSuccessful = false;
				string argumentValuesString;
				int argumentSeparatorLastPosition;
				int argumentCount;
				string argumentValues;
				// Short-circuit evaluation means RepairParameters runs only when RepairArguments
				// succeeded, and it uses the argumentValuesString produced by that call.
				if (ArgumentHelpers.RepairArguments(statement, attribute.ParameterInfos, identifierEnd, attribute.Optional, out argumentValuesString, out argumentSeparatorLastPosition, out argumentCount, out argumentValues) && ArgumentHelpers.RepairParameters(statement, attribute.ParameterInfos, identifierEnd, Scope.Global, false, attribute.ParameterArray, attribute.MinimumArgumentCount, attribute.ParameterCount, argumentValuesString, TargetLanguage.Instance.GetEmptyStringLiteral(), attribute.Optional, convertedVBCodeHasChanged, ChangeType.UserCode, attribute.MemberType, attribute.MemberPrimitiveType, attribute.DimInfo, false, false))
				{
					repairSuccessful = true;

					int openParenthesisPosition = statement.IndexOf('(', identifierEnd);

					if (openParenthesisPosition > -1)
					{
						// Non-empty brackets get a separator, so "f(x)" becomes "f(" + values + ",
						// x)". Empty brackets "f()" become "f(" + values + ")".
						if (BracketHelpers.GetBracketContents(statement, openParenthesisPosition).Length > 0)
						{
							statement = statement.Insert(openParenthesisPosition + 1, argumentValuesString + ", ");
						}
						else
						{
							statement = statement.Insert(openParenthesisPosition + 1, argumentValuesString);
						}

						// This replacement of argumentValuesString.Length characters at
						// argumentSeparatorLastPosition happens after the insertion above has
						// lengthened the statement.
						statement = StringFunctions.ReplaceSubstring(statement, argumentSeparatorLastPosition, argumentValuesString.Length, attribute.NewArgumentValues);

						// Moves the next search start one further character along after the
						// statement has been lengthened.
						nextIdentifierPosition++;
					}
				}

				// Only the first entry whose repair succeeds is applied; later entries for the
				// same name are not tried.
				if (repairSuccessful)
				{
					break;
				}
			}
		}
	}

	/// <summary>
	/// Returns true when the expression was rewritten to a Boolean form, chosen by the type
	/// DataTypeHelpers.ExpressionIsTyped reports. Every path that returns false restores the text
	/// as it was passed in. When the Simplify option is on, the method does nothing.
	/// </summary>
	public static bool ConvertBooleanExpression(ref string expression)
	{
		if (VBasicToCPlusMigrationOptions.Simplify)
		{
			return false;
		}

		// A literal zero is false.
		if (expression.Trim() == "0")
		{
			expression = "false";
			return true;
		}

		// Any other numeric literal is true.
		if (LiteralHelpers.IsNumericLiteral(expression))
		{
			expression = "true";
			return true;
		}
		// Kept so that the failure paths below can undo any partial edits, such as stripped
		// parentheses.
		string savedExpression = expression;

		string returnType;
		string expressionSigil;
		string literalTypeCharacter;

		// Split the expression into the return type, expression sigil and literal type-character.
		if (DataTypeHelpers.ExpressionIsTyped(expression, out returnType, out expressionSigil, out literalTypeCharacter, false, false) && literalTypeCharacter.Length == 0)
		{
			CPlusBuiltInCompareConversionType returnTypeEnum = DataTypeHelpers.GetCPlusBuiltInDataType(returnType);
			if (returnTypeEnum == CPlusBuiltInCompareConversionType.Boolean)
			{
				// The expression is already Boolean, but each side of a logical operator may still need converting.

				bool wrappedInParentheses;
				// The outer parentheses are removed so that operators inside them count as top
				// level. They are put back only if something is rewritten.
				if (ExpressionHelpers.IsEnclosedWithinParentheses(expression))
				{
					expression = expression.Substring(1, expression.Length - 2);
					wrappedInParentheses = true;
				}
				else
				{
					wrappedInParentheses = false;
				}

				bool rewroteExpression = false;
				int boolOperatorPosition = -1;
				string boolOperator;

				// Finds the first top-level operator from _g4339, converts the text on each side
				// recursively and then breaks. Later operators sit in the second part and are
				// handled by that recursive call. For example, if the left side is an integer n,
				// it becomes "n != 0".
				while ((boolOperatorPosition = StringFunctions.IndexOfAnyText(expression, boolOperatorPosition + 1, _g4339, out boolOperator)) > 0)
				{
					// Ignore operators within brackets.

					if (BracketHelpers.GetBracketDepth(expression, boolOperatorPosition) != 0)
					{
						continue;
					}

					string firstPartOfExpression = expression.Substring(0, boolOperatorPosition).TrimEnd();
					bool convertedBool = ConvertBooleanExpression(ref firstPartOfExpression);

					if (convertedBool)
					{
						rewroteExpression = true;
					}

					// The second part starts two characters after the match, so it follows a
					// two-character operator.
					string secondPartOfExpression = expression.Substring(boolOperatorPosition + 2).TrimStart();
					convertedBool = ConvertBooleanExpression(ref secondPartOfExpression);

					if (convertedBool)
					{
						rewroteExpression = true;
					}

					// The expression is rebuilt only when either side changed, and the operator is
					// given single spaces around it.
					if (rewroteExpression)
					{
						expression = firstPartOfExpression + " " + boolOperator + " " + secondPartOfExpression;
					}

					break;
				}

				// A rewritten split returns here, so the negation handling below is reached only
				// when neither side needed converting.
				if (rewroteExpression)
				{
					if (wrappedInParentheses)
					{
						expression = '(' + expression + ')';
					}

					return rewroteExpression;
				}

				// Check to see if it is an inverted Boolean then convert correctly.
				if (StringHelpers.ContainsFrom(expression, 0, '!', true))
				{
					int exclamationPointPosition = expression.IndexOf('!');
					string expressionAfterExclamationPoint = expression.Substring(exclamationPointPosition + 1).TrimStart();

					if (ConvertBooleanExpression(ref expressionAfterExclamationPoint))
					{
						if (StringFunctions.ContainsText(expressionAfterExclamationPoint, "!= 0"))
						{
							int secondExclamationPointPosition = expressionAfterExclamationPoint.LastIndexOf('!');

							// Keeps everything before the last '!' of "!= 0" and appends "== 0",
							// so "n != 0" becomes "n == 0".
							expression = expressionAfterExclamationPoint.Substring(0, secondExclamationPointPosition) + "== 0";
						}
						else
						{
							// When the conversion did not produce a comparison with zero, the
							// negation is simply applied again to the converted text.
							expression = '!' + expressionAfterExclamationPoint;
						}

						if (wrappedInParentheses)
						{
							expression = '(' + expression + ')';
						}

						return true;
					}
				}
			}
			else if (returnTypeEnum == CPlusBuiltInCompareConversionType.Object || returnTypeEnum == CPlusBuiltInCompareConversionType.String)
			{
				// Object and String values get an explicit conversion in the form of each target
				// language.
				if (App.IsCSharpOutput)
				{
					// In C# there is no implicit conversion to Boolean.
					expression = "System.Convert.ToBoolean(" + expression + ')';
				}
				else if (App.IsCPlusPlusOutput)
				{
					expression = "static_cast<bool>(" + expression + ')';
				}
				else if (App.IsJavaOutput)
				{
					// In Java, a compound expression needs parentheses so that the cast applies to
					// all of it rather than its first operand.
					if (ExpressionHelpers.NeedsParentheses(expression))
					{
						expression = "(boolean)(" + expression + ')';
					}
					else
					{
						expression = "(boolean)" + expression;
					}
				}

				return true;
			}
			else if (DataTypeHelpers.IsNumericType(returnTypeEnum))
			{
				// Numeric values are compared with zero. Where NeedsParentheses says so, "a + b"
				// becomes "(a + b) != 0"; otherwise "a" becomes "a != 0".
				if (ExpressionHelpers.NeedsParentheses(expression))
				{
					expression = '(' + expression + ") != 0";
				}
				else
				{
					expression = expression + " != 0";
				}

				return true;
			}
			else if (returnTypeEnum == CPlusBuiltInCompareConversionType.Invalid)
			{
				// For an unrecognized type with a sigil, only an integral sigil is compared with
				// zero. Any other sigil restores the original text and reports no change.
				if (expressionSigil.Length > 0)
				{
					if (DataTypeHelpers.IsIntegral(returnType, expressionSigil))
					{
						if (ExpressionHelpers.NeedsParentheses(expression))
						{
							expression = '(' + expression + ") != 0";
						}
						else
						{
							expression = expression + " != 0";
						}
						return true;
					}
					else
					{
						expression = savedExpression;
						return false;
					}
				}
				else
				{
					// Without a sigil, only an enum runtime type is converted. Java enums compare
					// getValue() with zero, and other targets cast to int first. Other types fall
					// through to the restore below.
					if (RuntimeToCPlusMember.IsEnumRuntimeType(returnType))
					{
						if (App.IsJavaOutput)
						{
							if (ExpressionHelpers.NeedsParentheses(expression))
							{
								expression = '(' + expression + ").getValue() != 0";
							}
							else
							{
								expression = expression + ".getValue() != 0";
							}
						}
						else
						{
							if (ExpressionHelpers.NeedsParentheses(expression))
							{
								expression = "(int)(" + expression + ") != 0";
							}
							else
							{
								expression = "(int)" + expression + " != 0";
							}
						}

						return true;
					}
				}
			}
		}

		// Reached by every unconverted case, including unrecognized types that are not enums.
		expression = savedExpression;
		return false;
	}

	/// <summary>
	/// methodEnd is the position of the opening bracket whose contents are the element list, and
	/// statementLength is treated as the position of the matching close bracket. The elements are
	/// rebuilt one by one with their values converted. If the text changed, it replaces the old
	/// contents and statementLength is updated to the new close bracket position.
	/// </summary>
	public static void CorrectArrayConstruction(ref string Statement, string variableName, LiteralInitializationType declarationType, int methodEnd, ref int statementLength)
	{
		// Without a variable name there is nothing to pass to the ExpressionConverter, so nothing
		// is converted.
		if (variableName.Length == 0)
		{
			return;
		}

		string argumentList = BracketHelpers.GetBracketContents(Statement, methodEnd);

		if (argumentList.Length > 0)
		{
			// Stays empty, so each ExpressionConverter below gets no value type.
			string valueType = "";
			string[] arguments = StringHelpers.SplitString(argumentList, ',', false);

			string argumentListString = "";

			bool declarationIsInvalidToConvert = false;

			for (int index = 0; index < arguments.Length; index++)
			{

				// Elements are rejoined with ", " separators, so differences in spacing alone also
				// count as a change at the comparison below.
				if (index > 0)
				{
					argumentListString += ", ";
				}

				string argument = arguments[index].Trim();
				string[] dimensionInfo;
				string initializationValue;

				if ((declarationType == LiteralInitializationType.ArrayType) && StringFunctions.EndsWithCharacter(argument, '}'))
				{
					// For a nested array initializer, the range runs from the final '}' back to
					// its matching open bracket. The recursive call rewrites the element string
					// itself.
					int valueEndPosition = argument.Length - 1;
					int valueStartPosition = BracketHelpers.GetOpenBracketPosition(argument, valueEndPosition);

					if (App.HasShutdownStarted)
					{
						return;
					}

					CorrectArrayConstruction(ref argument, variableName, declarationType, valueStartPosition, ref valueEndPosition);

					argumentListString += argument;
				}
				else if (declarationType == LiteralInitializationType.None && StringFunctions.StartsWithCharacter(argument, '{'))
				{
					// A braced element in a plain list cannot be converted, so the whole list is
					// left unchanged.
					declarationIsInvalidToConvert = true;
					break;
				}
				else if (declarationType == LiteralInitializationType.DictionaryType && (!StringFunctions.StartsWithCharacter(argument, '{') || !StringFunctions.EndsWithCharacter(argument, '}')))
				{
					declarationIsInvalidToConvert = true;
					break;
				}
				else
				{
					dimensionInfo = null;

					if (declarationType == LiteralInitializationType.None || declarationType == LiteralInitializationType.ArrayType)
					{
						initializationValue = argument;
					}
					else
					{
						// Get the value between the {}.
						string dimensionInfoValue = BracketHelpers.GetBracketContents(argument, 0, argument.Length - 1);

						if (dimensionInfoValue.Length > 0)
						{
							dimensionInfo = StringHelpers.SplitString(dimensionInfoValue, ',', false);

							// A dictionary element must split into exactly a key and a value. For
							// "{1, x / 2}" the parts are "1" and " x / 2"; only the value is
							// converted, and the element is rebuilt as "{1, " + value + "}".
							if (dimensionInfo.Length == 2)
							{
								initializationValue = dimensionInfo[1].Trim();
							}
							else
							{
								declarationIsInvalidToConvert = true;
								break;
							}
						}
						else
						{
							declarationIsInvalidToConvert = true;
							break;
						}
					}

					// A new converter is made for each element, tied to the declared variable
					// name.
					ExpressionConverter valueConverter = new ExpressionConverter(variableName, valueType, "");
					valueConverter.ConvertExpression(ref initializationValue, false);

					if (declarationType == LiteralInitializationType.None || declarationType == LiteralInitializationType.ArrayType)
					{
						argumentListString += initializationValue;
					}
					else
					{
						argumentListString += '{' + dimensionInfo[0].Trim() + ", " + initializationValue + '}';
					}
				}
			}

			// A single invalid element leaves the statement unchanged.
			if (!declarationIsInvalidToConvert)
			{
				if (argumentListString != argumentList)
				{
					// Replaces the text strictly between the two brackets. With methodEnd 3 and
					// statementLength 10, the 6 characters at positions 4 to 9 are replaced, and
					// statementLength then becomes the new close bracket position.
					Statement = StringFunctions.ReplaceSubstring(Statement, methodEnd + 1, statementLength - methodEnd - 1, argumentListString);

					statementLength = BracketHelpers.GetCloseBracketPosition(Statement, methodEnd);
				}
			}
		}
	}

	/// <summary>
	/// Each "NameOf" identifier immediately followed by '(' with one non-empty argument is
	/// rewritten, unless a runtime, library or library member conversion is configured under that
	/// name. C# output only renames the keyword to "nameof". Other targets replace the whole call
	/// with a quoted string built by MakeIdentifierAStringLiteral.
	/// </summary>
	public static void CorrectNameOfExpressions(ref string statement)
	{
		// Without any '(', no call can be present.
		if (statement.IndexOf('(') == -1)
		{
			return;
		}

		int nameOfPosition = -1;
		const string nameOfExpression = "NameOf";

		while ((nameOfPosition = StringHelpers.GetIdentifierPosition(statement, nameOfExpression, nameOfPosition + 1, true)) > -1)
		{
			if (App.HasShutdownStarted)
			{
				return;
			}

			// The '(' must follow the name directly; a space between them means the name is not
			// treated as a call.
			if (StringHelpers.GetCharacterAtPosition(statement, nameOfPosition + nameOfExpression.Length) == '(')
			{
				int openParenthesisPosition = statement.IndexOf('(', nameOfPosition);
				int closeParenthesisPosition = BracketHelpers.GetCloseBracketPosition(statement, openParenthesisPosition);
				if (closeParenthesisPosition > -1)
				{
					// Get what is in the parentheses.
					string value = BracketHelpers.GetBracketContents(statement, openParenthesisPosition, closeParenthesisPosition);
					// Rejects empty parentheses and arguments that split into more than one part
					// on commas.
					if (value.Length > 0
						&& StringHelpers.SplitString(value, ',', false).Length == 1 && !ConversionSettings.Instance.ContainsRuntimeMemberConversion(nameOfExpression) && !ConversionSettings.Instance.ContainsLibraryConversion(nameOfExpression) && !ConversionSettings.Instance.ContainsLibraryMemberConversion(nameOfExpression))
					{

						if (App.IsCSharpOutput)
						{
							statement = StringFunctions.ReplaceSubstring(statement, nameOfPosition, nameOfExpression.Length, "nameof");
						}
						else
						{
							string literalValue = ExpressionHelpers.MakeIdentifierAStringLiteral(value);

							// If no literal text can be made from the argument, the call is left
							// as it is.
							if (literalValue.Length > 0)
							{
								// The span runs from the start of NameOf through the closing
								// parenthesis, so its length is closeParenthesisPosition -
								// nameOfPosition + 1.
								statement = StringFunctions.ReplaceSubstring(statement, nameOfPosition, closeParenthesisPosition - nameOfPosition + 1, '"' + literalValue + '"');
							}
						}
					}
				}
			}
		}
	}

	// A char initialized with Convert.ToChar can not be a constant, so "const" is removed or replaced by "static".
	public static void ConvertImplicitCharToArithmeticType(ref string statement, string variableName, ref int variableNameOpenPosition, ref int variableNameEndPosition)
	{
		// Only text after the variable name is searched for the conversion call.
		if (StringFunctions.IndexOfTextFrom(statement, "Convert.ToChar", variableNameEndPosition) > -1 || StringFunctions.IndexOfTextFrom(statement, "System.Convert.ToChar", variableNameEndPosition) > -1)
		{
			// Acts only when the name is directly preceded by "const" and the char type name.
			if ((variableNameOpenPosition > 0)
				&& StringHelpers.IsIdentifier(statement, variableNameOpenPosition - 1, "const " + DataTypeHelpers.GetDataTypeName(CPlusBuiltInCompareConversionType.Char), true, false, true))
			{
				int variableNamePosition = StringFunctions.LastIndexOfText(statement, "const", variableNameOpenPosition);

				// When only whitespace precedes "const", the keyword and its following space are
				// removed, and both positions move left by 6 ("const".Length + 1). Otherwise
				// "const" becomes "static", which is one character longer, so both positions move
				// right by 1.
				if (variableNamePosition == 0 || statement.Substring(0, variableNamePosition).Trim().Length == 0)
				{
					statement = statement.Remove(variableNamePosition, "const".Length + 1);
					variableNameOpenPosition = variableNameOpenPosition - ("const".Length + 1);
					variableNameEndPosition = variableNameOpenPosition + variableName.Length;
				}
				else
				{
					statement = StringFunctions.ReplaceSubstring(statement, variableNamePosition, "const".Length, "static");
					variableNameOpenPosition = variableNameOpenPosition + 1;
					variableNameEndPosition = variableNameOpenPosition + variableName.Length;
				}
			}
		}
	}

	/// <summary>
	/// Returns true when the statement was rewritten so that the declared name is assigned "new" +
	/// dataType + arrayBound. Any text between the first '(' after the name and the opening bracket
	/// of the last ')' is moved out as resizeStatement and re-attached after the name. The
	/// statement suffix is split off first and appended again at the end.
	/// </summary>
	public static bool ConvertNewArrayExpression(ref string statement, string declarationOrAssignment, int variableNamePosition, string dataType, string arrayBound)
	{
		if (StringHelpers.ContainsFrom(statement, 0, Configuration.NewInScopeKeyWord, true, false, true))
		{
			bool unconvertedExceptionNotEmitted = false;
			string resizeStatement = "";

			// Without any ')', nothing is changed and false is returned.
			int unconvertableBoundWarningPosition = statement.LastIndexOf(')');

			if (unconvertableBoundWarningPosition > -1)
			{
				// Kept so that the statement can be restored when the remaining text does not end
				// with the expected name.
				string keepStatement = statement;

				int lastPeriodPosition = statement.LastIndexOf('.');
				int parenthesisPosition;

				// If a '.' follows the variable name, the search for '(' starts from that last '.'
				// rather than from the name.
				if (lastPeriodPosition > variableNamePosition)
				{
					parenthesisPosition = statement.IndexOf('(', lastPeriodPosition);
				}
				else
				{
					parenthesisPosition = statement.IndexOf('(', variableNamePosition);
				}

				int lastOpenParenthesisPosition = BracketHelpers.GetOpenBracketPosition(statement, unconvertableBoundWarningPosition);

				// Only when text lies between the two parentheses is it removed here and recorded
				// in resizeStatement, with the flag set, for re-insertion later.
				if (parenthesisPosition > -1 && parenthesisPosition < lastOpenParenthesisPosition)
				{
					unconvertedExceptionNotEmitted = true;
					resizeStatement = statement.Substring(parenthesisPosition, lastOpenParenthesisPosition - parenthesisPosition);
					statement = statement.Substring(0, parenthesisPosition) + statement.Substring(lastOpenParenthesisPosition);
				}

				string statementSuffix;
				ExtractStatementSuffix(ref statement, out statementSuffix, declarationOrAssignment);

				// Do not use the open parenthesis position here.
				if (!StringHelpers.IsIdentifier(statement, statement.Length - 1, declarationOrAssignment, true, true, false))
				{
					// Assignment was incorrectly transplanted.
					statement = keepStatement;
					return false;
				}

				if (StringHelpers.ContainsFrom(statement, 0, Configuration.StaticInScopeKeyWord, true, false, true))
				{
					// If the static keyword of length k is found at position p, the declaration
					// starts at p + k + 1, just past the keyword and its space.
					int declarationStart = StringHelpers.GetIdentifierPosition(statement, Configuration.StaticInScopeKeyWord + " ", 0, true) + 1 + Configuration.StaticInScopeKeyWord.Length;
					string declaration = statement.Substring(declarationStart);
					if (unconvertedExceptionNotEmitted)
					{
						declaration += resizeStatement;
					}
					statement = statement.Substring(0, declarationStart) + declaration + statementSuffix;
					StringHelpers.CheckStatement(statement);
				}
				else
				{
					// In the non-static form, the new keyword and its space are removed. The name
					// is then replaced by itself followed by any moved text and the "= new" part.
					statement = StringHelpers.ReplaceWholeWord(statement, Configuration.NewInScopeKeyWord + " ", "", false, false, true);
					if (unconvertedExceptionNotEmitted)
					{
						statement = StringHelpers.ReplaceWholeWord(statement, declarationOrAssignment, declarationOrAssignment + resizeStatement + " = new " + dataType + arrayBound, false, false, false);
					}
					else
					{
						statement = StringHelpers.ReplaceWholeWord(statement, declarationOrAssignment, declarationOrAssignment + " = new " + dataType + arrayBound, false, false, false);
					}

					statement = statement + statementSuffix;
				}

				return true;
			}
		}

		return false;
	}

	// Wraps negative numbers in parentheses before a call to ToString(), such as -5.ToString() to (-5).ToString().
	public static void ParenthesizeNegativeNumbersBeforeToString(ref string statement)
	{
		// Quick pre-check: a negative literal before ".ToString()" needs a '-', a '.' and a '('.
		if (statement.IndexOf('-') > -1 && statement.IndexOf('.') > -1 && statement.IndexOf('(') > -1)
		{
			int toStringPosition = -1;

			while ((toStringPosition = StringHelpers.IndexOfOutsideLiterals(statement, ".ToString()", toStringPosition + 1, false, true)) > -1)
			{
				if (App.HasShutdownStarted)
				{
					return;
				}

				bool digitFound = false;

				// Walks back over digits from just before ".ToString()"; any non-digit stops the
				// walk, including the '.' of a decimal. For "x = -5.ToString()", position 5 holds
				// '5' and position 4 holds '-', which gives "x = (-5).ToString()".
				for (int position = toStringPosition - 1; position > 0; position--)
				{
					if (digitFound && statement[position] == '-')
					{
						// ')' is inserted first, at the later position, so the earlier insert of
						// '(' does not shift it. The search position then moves by 2 to pass both
						// added characters.
						statement = statement.Insert(toStringPosition, ")");
						statement = statement.Insert(position, "(");
						toStringPosition += 2;
						break;
					}

					if (!char.IsDigit(statement[position]))
					{
						break;
					}

					digitFound = true;
				}
			}
		}
	}

	/// <summary>
	/// Leaves the statement unchanged. It adds a single warning for the first "Await" used as an
	/// operator and then stops.
	/// </summary>
	public static void ReportAwaitUsage(ref string statement)
	{
		int awaitPosition = -1;

		while ((awaitPosition = StringHelpers.GetIdentifierPosition(statement, "Await", awaitPosition + 1, false)) > -1)
		{
			if (PositionHelpers.IsOperatorUsage(statement, awaitPosition))
			{
				ConversionWarnings.Add(WarningType.NoEquivalentToAwait);
				return;
			}
		}
	}

	/// <summary>
	/// Each marker becomes "/". If either operand has no known type or is typed Double, Float or
	/// Decimal, that operand is wrapped in the helper class's ToInt32 call with its outer
	/// parentheses stripped. For example, a double x divided by an integer-typed operand gives
	/// "&lt;helper&gt;::ToInt32(x) / " followed by that operand unchanged.
	/// </summary>
	public static void ConvertIntegerDivision(ref string statement)
	{
		int markerPosition = -1;

		while ((markerPosition = StringHelpers.IndexOfOutsideLiterals(statement, IntegerDivisionMarker, markerPosition + 1, false, true)) > -1)
		{
			if (App.HasShutdownStarted)
			{
				return;
			}

			// The marker is replaced first, so that the operand helpers below work around a real
			// '/' at markerPosition.
			statement = StringFunctions.ReplaceSubstring(statement, markerPosition, IntegerDivisionMarker.Length, "/");

			string leftOperand = ExpressionHelpers.GetLeftOperand(statement, markerPosition, OperandOptions.None).Trim();

			if (leftOperand.Length > 0)
			{
				string rightOperand = ExpressionHelpers.GetRightOperand(statement, markerPosition, OperandOptions.None).Trim();

				if (rightOperand.Length > 0)
				{
					string leftType;
					string leftSigil;
					string leftTypeCharacter;
					bool leftIsTyped = DataTypeHelpers.ExpressionIsTyped(leftOperand, out leftType, out leftSigil, out leftTypeCharacter, false, false);

					CPlusBuiltInCompareConversionType leftDataType;
					// An empty type name maps to None, which counts as not typed only through the
					// leftIsTyped flag.
					if (leftType.Length > 0)
					{
						leftDataType = DataTypeHelpers.GetCPlusBuiltInDataType(leftType);
					}
					else
					{
						leftDataType = CPlusBuiltInCompareConversionType.None;
					}

					string rightType;
					string rightSigil;
					string rightTypeCharacter;
					bool rightIsTyped = DataTypeHelpers.ExpressionIsTyped(rightOperand, out rightType, out rightSigil, out rightTypeCharacter, false, false);

					CPlusBuiltInCompareConversionType rightDataType;
					if (rightType.Length > 0)
					{
						rightDataType = DataTypeHelpers.GetCPlusBuiltInDataType(rightType);
					}
					else
					{
						rightDataType = CPlusBuiltInCompareConversionType.None;
					}

					// Operands of unknown or floating point type are converted to integers first.
					bool convertLeftOperand = !leftIsTyped || leftDataType == CPlusBuiltInCompareConversionType.Double || leftDataType == CPlusBuiltInCompareConversionType.Float || leftDataType == CPlusBuiltInCompareConversionType.Decimal;
					bool convertRightOperand = !rightIsTyped || rightDataType == CPlusBuiltInCompareConversionType.Double || rightDataType == CPlusBuiltInCompareConversionType.Float || rightDataType == CPlusBuiltInCompareConversionType.Decimal;

					if (convertLeftOperand || convertRightOperand)
					{
						// The rewritten span runs from the last occurrence of the left operand
						// before the operator to the end of the first occurrence of the right
						// operand after it. Spacing is normalized to " / ".
						int divisionStart = StringFunctions.LastIndexOfText(statement, leftOperand, markerPosition);
						int divisionEnd = StringFunctions.IndexOfTextFrom(statement, rightOperand, markerPosition) + rightOperand.Length;

						string newLeftOperand = convertLeftOperand ? DotNetToCPlusHelperClasses.FloatingPointToIntegerHelperClassName + "::ToInt32(" + ExpressionHelpers.StripParentheses(leftOperand) + ")" : leftOperand;
						string newRightOperand = convertRightOperand ? DotNetToCPlusHelperClasses.FloatingPointToIntegerHelperClassName + "::ToInt32(" + ExpressionHelpers.StripParentheses(rightOperand) + ")" : rightOperand;

						// Records that the helper class is used, since the rewritten text now
						// calls it.
						HelperClassTracker.Register(HelperClass.FloatingPointToIntegerHelper);
						statement = StringFunctions.ReplaceSubstring(statement, divisionStart, divisionEnd - divisionStart, newLeftOperand + " / " + newRightOperand);
					}
				}
			}
		}
	}

	// Division of two integer expressions is made floating point division, unless the target is integral.
	public static void ConvertDivisionToFloatingPoint(ref string statement, bool isAssignment)
	{
		// Each '/' outside literals is checked. Only a division of two integer expressions is
		// changed, and it is left alone when an '=' before it assigns to an integral type.
		int divisionPosition = -1;

		while ((divisionPosition = StringHelpers.IndexOfOutsideLiterals(statement, '/', divisionPosition + 1)) > -1)
		{
			if (App.HasShutdownStarted)
			{
				return;
			}

			// Ignore "/=".
			if (divisionPosition + 1 < statement.Length && statement[divisionPosition + 1] == '=')
			{
				continue;
			}

			if (PositionHelpers.IsWithinLiteralOrComment(statement, divisionPosition))
			{
				continue;
			}

			string leftOperand = ExpressionHelpers.GetLeftOperand(statement, divisionPosition, OperandOptions.None).Trim();

			if (leftOperand.Length == 0 || !DataTypeHelpers.IsIntegerExpression(leftOperand))
			{
				continue;
			}

			string rightOperand = ExpressionHelpers.GetRightOperand(statement, divisionPosition, OperandOptions.None).Trim();

			if (!DataTypeHelpers.IsIntegerExpression(rightOperand))
			{
				continue;
			}

			// Looks at the character before the left operand, skipping one unary minus, to detect
			// an assignment or initializer such as "y = -a / b".
			int leftOperandPosition = StringFunctions.LastIndexOfText(statement, leftOperand, divisionPosition);
			char precedingCharacter = StringHelpers.GetCharacterBeforePosition(statement, leftOperandPosition - 1);

			if (precedingCharacter == '-')
			{
				int minusPosition = statement.LastIndexOf('-', leftOperandPosition - 1);
				precedingCharacter = StringHelpers.GetCharacterBeforePosition(statement, minusPosition - 1);
			}

			CPlusBuiltInCompareConversionType targetType = CPlusBuiltInCompareConversionType.None;

			if (precedingCharacter == '=')
			{
				int equalsPosition = statement.LastIndexOf('=', leftOperandPosition);

				// For an assignment, the type comes from the complete name just before '='.
				// Otherwise all the text before '=' is treated as a declaration.
				if (isAssignment)
				{
					targetType = DataTypeHelpers.GetDeclaredDataType(LanguageConverter.GetCompleteNameBefore(statement, equalsPosition - 1));
				}
				else
				{
					targetType = DataTypeHelpers.GetDeclaredDataType(statement.Substring(0, equalsPosition).Trim());
				}

				if (DataTypeHelpers.IsIntegralType(targetType))
				{
					continue;
				}
			}

			// A plain integer literal as divisor gets a suffix: "a / 2" becomes "a / 2.0", or "a /
			// 2F" for a Float target. Literals with a '.' or a type character are left as they
			// are.
			if (LiteralHelpers.IsNumericLiteral(rightOperand) && !LiteralHelpers.HasTypeCharacter(rightOperand))
			{
				if (rightOperand.IndexOf('.') == -1)
				{
					int rightOperandPosition = StringFunctions.IndexOfTextFrom(statement, rightOperand, divisionPosition);

					if (targetType == CPlusBuiltInCompareConversionType.Float)
					{
						statement = statement.Insert(rightOperandPosition + rightOperand.Length, "F");
					}
					else
					{
						statement = statement.Insert(rightOperandPosition + rightOperand.Length, ".0");
					}
				}
			}
			else if (App.IsCPlusPlusOutput)
			{
				// The ')' goes after the right operand first, so the division position stays
				// valid. Then " static_cast<double>(" is inserted after '/'. "a / b" becomes "a /
				// static_cast<double>( b)", and the replace below tightens it to "a /
				// static_cast<double>(b)".
				int rightOperandPosition = StringFunctions.IndexOfTextFrom(statement, rightOperand, divisionPosition);
				statement = statement.Insert(rightOperandPosition + rightOperand.Length, ")");

				if (targetType == CPlusBuiltInCompareConversionType.Float)
				{
					statement = statement.Insert(divisionPosition + 1, " static_cast<float>(");
					statement = StringHelpers.ReplaceWholeWord(statement, " static_cast<float>( ", " static_cast<float>(", true, false, true);
				}
				else
				{
					statement = statement.Insert(divisionPosition + 1, " static_cast<double>(");
					statement = StringHelpers.ReplaceWholeWord(statement, " static_cast<double>( ", " static_cast<double>(", true, false, true);
				}
			}
			else if (targetType == CPlusBuiltInCompareConversionType.Float)
			{
				// Other targets get a C-style cast: "a / b" becomes "a / (float) b", then "a /
				// (float)b".
				statement = statement.Insert(divisionPosition + 1, " (float)");
				statement = StringHelpers.ReplaceWholeWord(statement, " (float) ", " (float)", true, false, true);
			}
			else
			{
				// For example, "a / b" becomes "a / (double) b" and then "a / (double)b".
				statement = statement.Insert(divisionPosition + 1, " (double)");
				statement = StringHelpers.ReplaceWholeWord(statement, " (double) ", " (double)", true, false, true);
			}
		}
	}

	/// <summary>
	/// Rewrites fixed whole-word member names to their other casing; the MDI names are checked only
	/// when "MDI" appears in the statement.
	/// </summary>
	public static void CorrectMemberNameCasing(ref string statement)
	{
		if (StringFunctions.IndexOfText(statement, "MDI") > -1)
		{
			statement = StringHelpers.ReplaceWholeWord(statement, "MDIParent", "MdiParent", true, false, false);
			statement = StringHelpers.ReplaceWholeWord(statement, "ActiveMDIChild", "ActiveMdiChild", true, false, false);
			statement = StringHelpers.ReplaceWholeWord(statement, "MDIList", "MdiList", true, false, false);
			statement = StringHelpers.ReplaceWholeWord(statement, "IsMDIContainer", "IsMdiContainer", true, false, false);
		}

		statement = StringHelpers.ReplaceWholeWord(statement, "FromARGB", "FromArgb", true, false, false);
	}

	public static void RemoveRedundantKeyword(ref string statement)
	{
		// Removes the keyword together with the space after it, wherever it occurs as a whole
		// word.
		statement = StringHelpers.ReplaceWholeWord(statement, Configuration.RedundantKeyWord + " ", "", true, false, true);
	}

	// An element of a char array compared with a one character string literal is compared with a char literal instead.
	public static void CorrectCharArrayComparisons(ref string statement)
	{
		if (App.IsCPlusPlusOutput)
		{
			// For C++ output, "->ToCharArray(" is turned into the '.' form so that the search
			// below finds it.
			statement = StringHelpers.ReplaceWholeWord(statement, "->ToCharArray(", ".ToCharArray(", true, false, true);
		}

		if (statement.IndexOf('(') == -1 || statement.IndexOf('.') == -1)
		{
			return;
		}

		int toCharArrayPosition = -1;

		while ((toCharArrayPosition = StringHelpers.IndexOfOutsideLiterals(statement, ".ToCharArray(", toCharArrayPosition + 1, true, false)) > -1)
		{
			if (App.HasShutdownStarted)
			{
				return;
			}

			int openParenthesisPosition = statement.IndexOf('(', toCharArrayPosition);
			int closeParenthesisPosition = BracketHelpers.GetCloseBracketPosition(statement, openParenthesisPosition);

			// Only an indexed result directly after the call, such as "s.ToCharArray()[0]", is
			// handled.
			if (closeParenthesisPosition != -1 && statement.Length > closeParenthesisPosition + 1 && statement[closeParenthesisPosition + 1] == '[')
			{
				int closeIndexPosition = BracketHelpers.GetCloseBracketPosition(statement, closeParenthesisPosition + 1);

				// With whitespace ignored, the index must be followed by == and an opening quote.
				if (statement.Length > closeIndexPosition + 1 && StringFunctions.StartsWithText(StringFunctions.RemoveWhitespace(statement.Substring(closeIndexPosition + 1)), "==\""))
				{
					int quotePosition = statement.IndexOf('"', closeIndexPosition);

					// A one-character literal not already followed by 'c' gets a 'c' after its
					// closing quote, so == "a" becomes == "a"c.
					if (quotePosition + 2 < statement.Length && statement[quotePosition + 2] == '"' && (quotePosition + 3 == statement.Length || statement[quotePosition + 3] != 'c'))
					{
						statement = statement.Insert(quotePosition + 3, "c");
					}
				}
			}
		}
	}

	/// <summary>
	/// Each "(Of" outside literals that has a matching close bracket is handed to
	/// GenericTypeConverter.ConvertGenericArguments, which rewrites the statement. The scan then
	/// continues one character past the previous match.
	/// </summary>
	public static void ConvertGenericTypeArguments(ref string statement)
	{
		if (statement.IndexOf('(') > -1)
		{
			int ofPosition = -1;

			while ((ofPosition = StringHelpers.IndexOfOutsideLiterals(statement, "(Of", ofPosition + 1, false, true)) > -1)
			{
				if (App.HasShutdownStarted)
				{
					return;
				}

				if (BracketHelpers.GetCloseBracketPosition(statement, ofPosition) > -1)
				{
					string typeArguments;
					string convertedTypeArguments;
					GenericTypeConverter.ConvertGenericArguments(ref statement, out typeArguments, out convertedTypeArguments, false, -1, -1);
				}
			}
		}
	}
}
