internal static partial class _g4177
{
	/// <summary>
	/// Marker text that _g4190 searches for and rebuilds operands around, and that _g4184 turns
	/// back into "/"; _g4190 also writes the marker as the literal " TangibleIntDiv ", so a change
	/// here needs that literal changed too.
	/// </summary>
	public const string _g4178 = "TangibleIntDiv";
	public const string _g4179 = "WithinLoop";
	/// <summary>
	/// A temporary string value used as a placeholder within the converted code.
	/// </summary>
	private const string _g4180 = "Convert.ToStringTemp";
	public const string _g4284 = "foo = new ";

    /// <summary>
    /// Converts each element of the brace-delimited initializer that starts at the given position, recursing into nested braces of array initializers.
    /// </summary>
    /// <param name="text"> The text holding the initializer. </param>
    /// <param name="context"> Passed to the converter used on each element; nothing is done when it is empty. </param>
    /// <param name="initializerType"> The kind of initializer. </param>
    /// <param name="openBracePos"> The zero-based position of the opening brace. </param>
    /// <param name="closeBracePos"> The zero-based position of the closing brace; updated when the text changes. </param>
    public static void _g4182(ref string text, string context, _g327 initializerType, int openBracePos, ref int closeBracePos)
	{
		if (context.Length == 0)
		{
			return;
		}

		// The text taken from the opening brace is compared at the end with the rebuilt
		// NewExpression, and text is rewritten only when the two differ.
		string ExpressionText = _g295.Copyright_LorriVik_g301(text, openBracePos);

		if (ExpressionText.Length > 0)
		{
			// Stays empty throughout and is passed to the converter constructor for every element.
			string NewExpressionText = "";
			string[] ExpressionElements = _g3810._g3854(ExpressionText, ',', false);
			string NewExpression = "";
			// Set when any element does not have the shape its initializer kind expects; the loop
			// stops at once and the check at the end then leaves text and closeBracePos untouched,
			// so a half-converted initializer is never written back.
			bool UnparsedExpression = false;
			for (int i = 0; i < ExpressionElements.Length; i++)
			{
				// Elements are rejoined with ", " whatever spacing they had, so "a,b ,c" comes
				// back as "a, b, c" when nothing else changes, which alone counts as a difference
				// at the end.
				if (i > 0)
				{
					NewExpression += ", ";
				}
				// Each element is trimmed before it is tested, so the checks on its first and last
				// character ignore surrounding whitespace.
				string CurrentExpressionStr = ExpressionElements[i].Trim();

				// Only array initializers take the recursive path, for elements that pass the
				// _g815._g818 check with '}'.
				if (initializerType == _g327.ArrayType && _g815._g818(CurrentExpressionStr, '}'))
				{
                    //We have an array of array type so do recursive processing.
                    int ClosingBracePos = (CurrentExpressionStr.Length - 1);
					// The element string itself becomes the text of the recursive call: its last
					// index is the closing position and _g295._g308 works back from it to the
					// opening position.
					int OpeningBracePos = _g295._g308(CurrentExpressionStr, ClosingBracePos);

					// When App._g79 is set the method returns at once, before anything is written
					// back, so text stays as it came in.
					if (App._g79)
					{
						return;
					}

					// The recursive call rewrites only the local element copy, which is then
					// appended as it came back, changed or not.
					_g4182(ref CurrentExpressionStr, context, initializerType, OpeningBracePos, ref ClosingBracePos);
					NewExpression += CurrentExpressionStr;
				}
				else
				{
					//If start of an unparsed expression then there's nothing to pass to the converter.
					if (initializerType == _g327.CollectionType && _g815._g817(CurrentExpressionStr, '{'))
					{
						UnparsedExpression = true;
						break;
					}

					// A dictionary element must pass both the '{' and the '}' checks; one failing
					// element leaves the whole initializer unconverted.
					if (initializerType == _g327.DictionaryType)
					{
						if (!_g815._g817(CurrentExpressionStr, '{') || !_g815._g818(CurrentExpressionStr, '}'))
						{
							UnparsedExpression = true;
							break;
						}
					}

					string[] ExpressionParts = null;

					string PartToConvert;
					// Collection and array elements are converted whole; a dictionary element has
					// its inner text split and only its second part converted, the first part
					// being kept.
					if (initializerType == _g327.CollectionType || initializerType == _g327.ArrayType)
					{
						PartToConvert = CurrentExpressionStr;
					}
					else
					{
						// Inner text of the element is taken from position 0 to its last index.
						string InnerText = _g295.Copyright_LorriVik_g301(CurrentExpressionStr, 0, CurrentExpressionStr.Length - 1);

						if (InnerText.Length > 0)
						{
							ExpressionParts = _g3810._g3854(InnerText, ',', false);
							// Exactly two parts are required; one part or three parts mark the
							// whole initializer as unparsed.
							if (ExpressionParts.Length == 2)
							{
								PartToConvert = ExpressionParts[1].Trim();
							}
							else
							{
								UnparsedExpression = true;
								break;
							}
						}
						else
						{
							UnparsedExpression = true;
							break;
						}
					}

					// A converter is built from context and NewExpressionText for each element,
					// and _g4664 rewrites PartToConvert in place.
					VBToCPlusConverter._g4645._g4663(context, NewExpressionText, "")._g4664(ref PartToConvert, "", false);

					if (initializerType == _g327.CollectionType || initializerType == _g327.ArrayType)
					{
						NewExpression += PartToConvert;
					}
					else
					{
						// Example: an element whose parts are " k" and "v" comes back as "{k,
						// v2}", where v2 is what the converter made of "v".
						NewExpression += "{" + ExpressionParts[0].Trim() + ", " + PartToConvert + "}";
					}
				}
			}

			// Writing back needs every element to have parsed and the rebuilt text to differ from
			// the original.
			if (!UnparsedExpression && NewExpression != ExpressionText)
			{
				// The replaced span starts just after the opening brace and is closeBracePos -
				// openBracePos - 1 characters long; with braces at 5 and 12 that is positions 6 to
				// 11.
				text = _g3810._g3850(text, openBracePos + 1, closeBracePos - openBracePos - 1, NewExpression);
				// The closing position is found again from openBracePos because the new elements
				// can be longer or shorter than the old ones; the caller's ref value then points
				// at the right brace.
				closeBracePos = _g295._g303(text, openBracePos);
			}
		}
	}

	public static void _g4183(ref string text)
	{
		//Replace NameOf with nameof or with a string literal of the name, unless NameOf is defined in the code.
		if (text.IndexOf('(') == -1)
		{
			return;
		}
		int NameOfPos = -1;
		// Each search starts one past the previous match, so every occurrence is visited even when
		// the text around it has changed.
		while ((NameOfPos = _g3810.Copyright_LorriVik_g3856(text, "NameOf", NameOfPos + 1, true)) > -1)
		{
			if (App._g79)
			{
				return;
			}

			if (_g3810.Copyright_LorriVik_g3871(text, NameOfPos + "NameOf".Length) == '(')
			{
				// The first '(' after the match is taken as the call's parenthesis, and
				// _g295._g303 finds its partner; -1 there skips this occurrence.
				int OpenParenPos = text.IndexOf('(', NameOfPos);

				int CloseParenPos = _g295._g303(text, OpenParenPos);

				if (CloseParenPos > -1)
				{
					string Argument = _g295.Copyright_LorriVik_g301(text, OpenParenPos, CloseParenPos);
					// The argument must be non-empty and give a single element when split on
					// commas; calls with several arguments are left alone.
					if (Argument.Length > 0 && _g3810._g3854(Argument, ',', false).Length == 1)
					{
							// All three _g5052._g4584 lookups must be false for "NameOf" before
							// anything is changed.
							if (_g5052._g4584._g2985("NameOf") == false && _g5052._g4584._g2970("NameOf") == false && _g5052._g4584._g2975("NameOf") == false)
							{

                                // When App._g12 is set only the six characters of the keyword are
                                // replaced and the argument stays as written.
                                if (App._g12)
				{
					//Can remain as nameof.
					text = _g3810._g3850(text, NameOfPos, "NameOf".Length, "nameof");
				}
								else
								{
									// The argument is reduced by _g3072 to the text that goes
									// between quotes.
									string NameText = Copyright_LorriVik_g3021._g3072(Argument);
									// An empty result leaves the call as it was.
									if (NameText.Length > 0)
									{
										// The replaced length runs from the keyword through the
										// closing parenthesis; with the keyword at 10 and the ')'
										// at 18 that is 1 + 18 - 10 = 9 characters.
										text = _g3810._g3850(text, NameOfPos, 1 + CloseParenPos - NameOfPos, "\"" + NameText + "\"");
									}
								}
							}
					}
				}
			}
		}

	}

	public static void _g4184(ref string text)
	{
		// Every marker becomes a plain "/" again; afterwards _g4190 can no longer find the
		// markers.
		text = _g3810.Copyright_LorriVik_g3851(text, _g4178, "/", true, false, true);
		text = _g3810.Copyright_LorriVik_g3851(text, "/ =", "/=", true, false, true); //Correct for above code accidentally putting in a space between the '/' and '='.
	}

	/// <summary>
	/// App._g23 is tested first, so its "::" form wins when App._g12 is also set.
	/// </summary>
	private static string _g4185
	{
		get
		{
            if (App._g23)
            {
                return "Convert::ToChar";
            }
            else if (App._g12)
			{
				return "System.Convert.ToChar";
			}
			else
			{
				return "Convert.ToChar";
			}
		}
	}
    /// <summary>
    /// Acts only when the _g4185 text occurs at or after nameEndPos, the name is not at position 0
    /// and "const" plus the char type keyword matches just before the name; namePos and nameEndPos
    /// are adjusted so the caller can keep using them on the changed text.
    /// </summary>
    public static void Copyright_LorriVik_g4186(ref string text, string name, ref int namePos, ref int nameEndPos)
	{

		//Need to convert a 'const' to a 'static' when surrounding a 'Convert.ToChar'.

		if (_g815._g824(text, _g4185, nameEndPos) > -1 && namePos > 0 && _g3810._g3834(text, namePos - 1, ("const " + _g3260._g3400(Copyright_LorriVik_g331.Char)), true, false, true))
		{
			int PossibleVariableOrFieldTerminationPosition = _g815.Copyright_LorriVik_g826(text, "const", namePos);

			//When 'const' starts the statement just remove it, otherwise replace it with 'static'.
			if (PossibleVariableOrFieldTerminationPosition == 0 || text.Substring(0, PossibleVariableOrFieldTerminationPosition).Trim().Length == 0)
			{
				// Six characters are removed, "const" and the space after it.
				text = text.Remove(PossibleVariableOrFieldTerminationPosition, ("const".Length + 1)); //Remove the space after const as well.
				// Example: in "const char c" the name is at 11; after the removal the text is
				// "char c" and the name is at 11 - 6 = 5.
				namePos = namePos - ("const".Length + 1);
				nameEndPos = namePos + name.Length;
			}
			else
			{
				// "static" is one character longer than "const", so the name moves right by one.
				text = _g3810._g3850(text, PossibleVariableOrFieldTerminationPosition, "const".Length, "static");
				namePos = namePos + 1;
				nameEndPos = namePos + name.Length;
			}
		}
	}

	public static bool _g4187(ref string text, string arrayName, int namePos, string typeName, string typeSuffix)
	{
		if (_g3810._g3833(text, 0, Copyright_LorriVik_g3921._g4028, true, false, true))
		{
			bool SquarePortionPresentForClone = false;
			string strSquarePortionForClone = "";
			int PosClosingParen = text.LastIndexOf(')');
			if (PosClosingParen > -1)
			{
				string OriginalText = text;
				// When the last '.' lies after the name, the '(' is looked for from that dot,
				// otherwise from the name.
				int PosClone = text.LastIndexOf('.');
				int PosOpenParen;
				if (PosClone > namePos)
				{
					PosOpenParen = text.IndexOf('(', PosClone);
				}
				else
				{
					PosOpenParen = text.IndexOf('(', namePos);
				}
				int PosClosingSquareBracket;
				// _g295._g308 works back from the last ')'; when the '(' lies before that
				// position, the span between them is cut out and kept in strSquarePortionForClone,
				// to be put back after the name later.
				PosClosingSquareBracket = _g295._g308(text, PosClosingParen);

				if (PosOpenParen > -1 && PosOpenParen < PosClosingSquareBracket)
				{
					SquarePortionPresentForClone = true;
					strSquarePortionForClone = text.Substring(PosOpenParen, PosClosingSquareBracket - PosOpenParen);
					// Example: with the '(' at 8 and the position from _g308 at 15, characters 8
					// to 14 are moved out of text.
					text = text.Substring(0, PosOpenParen) + text.Substring(PosClosingSquareBracket);
				}

				string TheExpression;
				// _g4278 rewrites text and gives back the size expression that both output forms
				// use.
				_g4278(ref text, out TheExpression, arrayName);

				// If text no longer ends with the array name, the original text is restored and
				// nothing further is done.
				if (_g3810._g3834(text, text.Length - 1, arrayName, true, true, false) == false)
				{
					text = OriginalText; // revert.
					return false;
				}

				// NewType is used for the App._g23 output and decides whether that output can use
				// a single resize call.
				string NewType = _g974._g1014(typeName, TheExpression, typeSuffix, _g974._g1010(typeName, false));

				if (_g3810._g3833(text, 0, Copyright_LorriVik_g3921._g4029, true, false, true))
				{
					// The index just past the marker and its following space: the marker found at
					// 4 with a length of 8 gives 4 + 1 + 8 = 13.
					int AfterPreserveSpot = _g3810.Copyright_LorriVik_g3856(text, Copyright_LorriVik_g3921._g4029 + " ", 0, true) + 1 + Copyright_LorriVik_g3921._g4029.Length;

					string ArrayToBePreserved = text.Substring(AfterPreserveSpot);
					string strLeadingWhitespace;
					if (SquarePortionPresentForClone)
					{
						ArrayToBePreserved += strSquarePortionForClone;

						// For App._g23 the expression is cut after the position _g295._g303 finds
						// from its first character.
						if (App._g23)
						{
                            int posTypeEnd = _g295._g303(TheExpression, 0);
							TheExpression = TheExpression.Substring(0, posTypeEnd + 1);
						}
					}
					strLeadingWhitespace = _g3810._g3828(text);
					if (App._g12)
					{

						string LengthExpressions = _g4378._g4414(TheExpression);
						// A single length with no cut-out span needs only one System.Array.Resize
						// call, with the expression's first and last characters stripped.
						if (LengthExpressions.IndexOf(',') == -1 && SquarePortionPresentForClone == false)
						{
							text = strLeadingWhitespace + "System.Array.Resize(ref " + ArrayToBePreserved + ", " + TheExpression.Substring(1, TheExpression.Length - 2) + ")";
						}
						else
						{

							string TempArray1Dim = _g3894.Copyright_LorriVik_g3911; //A reserved variable name that will not collide with developer defined names.

							// Each time a temporary array is emitted, _g2697._g2719 records the
							// BlockReproducesReDimPreserve_VBSource note.
							_g2697._g2719(_g362.BlockReproducesReDimPreserve_VBSource);

							text = strLeadingWhitespace + typeName + typeSuffix + LengthExpressions + " " + TempArray1Dim + " = new " + typeName + typeSuffix + TheExpression + ";";
							text += "\r\n" + strLeadingWhitespace + "if (" + ArrayToBePreserved + " != null)";
							// The dimension count is one more than the number of commas, so one
							// comma gives two dimensions.
							int Dimensions = (1 + _g3810._g3869(LengthExpressions, ','));
							if (Dimensions == 1)
							{
								text += "\r\n" + strLeadingWhitespace + _g3894._g3902 + "System.Array.Copy(" + ArrayToBePreserved + ", " + TempArray1Dim + ", System.Math.Min(" + ArrayToBePreserved + ".Length, " + TempArray1Dim + ".Length));";
							}
							else
							{
								text += "\r\n" + strLeadingWhitespace + "{";

								string IndicesOfElement = "[";

								string strNestedWhitespace = strLeadingWhitespace;
								// Each dimension opens one nested loop one indent unit deeper; the
								// innermost loop is bounded by CopyLength, the smaller of the two
								// arrays' lengths in the last dimension, and assigns element by
								// element.
								for (int i = 0; i < Dimensions; i++)
								{
									strNestedWhitespace += _g3894._g3902;
									if (i == 0)
									{
										IndicesOfElement += "Dimension" + i;
									}
									else
									{
										IndicesOfElement += ", Dimension" + i;
									}

									if (i == Dimensions - 1)
									{
										text += "\r\n" + strNestedWhitespace + "int CopyLength = System.Math.Min(" + ArrayToBePreserved + ".GetLength(" + i + "), " + TempArray1Dim + ".GetLength(" + i + "));";

										text += "\r\n" + strNestedWhitespace + "for (int Dimension" + i + " = 0; Dimension" + i + " < CopyLength; Dimension" + i + "++)";
										text += "\r\n" + strNestedWhitespace + "{";

										IndicesOfElement += "]";

										strNestedWhitespace += _g3894._g3902;
										text += "\r\n" + strNestedWhitespace + TempArray1Dim + IndicesOfElement + " = " + ArrayToBePreserved + IndicesOfElement + ";";

									}
									else
									{
										text += "\r\n" + strNestedWhitespace + "for (int Dimension" + i + " = 0; Dimension" + i + " < " + ArrayToBePreserved + ".GetLength(" + i + "); Dimension" + i + "++)";
										text += "\r\n" + strNestedWhitespace + "{";
									}
								}
								// One closing brace is written for each loop, stepping the indent
								// back a unit at a time and never below an empty string.
								for (int i = Dimensions - 1; i >= 0; i--)
								{
									if (strNestedWhitespace.Length - _g3894._g3902.Length > 0)
									{
										strNestedWhitespace = strNestedWhitespace.Substring(0, strNestedWhitespace.Length - _g3894._g3902.Length);
									}
									else
									{
										strNestedWhitespace = "";
									}
									text += "\r\n" + strNestedWhitespace + "}";
								}
								text += "\r\n" + strLeadingWhitespace + "}";
							}
							// After the copy the temporary array takes the place of the original.
							text += "\r\n" + strLeadingWhitespace + ArrayToBePreserved + " = " + TempArray1Dim;
						}
					}
					else if (App._g24)
					{
						string LengthExpressions = _g4378._g4414(TheExpression);
						int Dimensions = (1 + _g3810._g3869(LengthExpressions, ','));
						// The App._g24 output handles one dimension only; for more, text is
						// restored and false returned.
						if (Dimensions > 1)
						{
							text = OriginalText; // revert.
							return false;
						}
						string TempArray1Dim = _g3894.Copyright_LorriVik_g3911; //A reserved variable name that will not collide with developer defined names.

						_g2697._g2719(_g362.BlockReproducesReDimPreserve_VBSource);

						text = strLeadingWhitespace + typeName + typeSuffix + LengthExpressions + " " + TempArray1Dim + " = new " + typeName + typeSuffix + TheExpression + ";";
						text += "\r\n" + strLeadingWhitespace + "if (" + ArrayToBePreserved + " != null)";
						if (Dimensions == 1)
						{
							// A single System.arraycopy moves as many elements as the shorter of
							// the two arrays holds.
							text += "\r\n" + strLeadingWhitespace + _g3894._g3902 + "System.arraycopy(" + ArrayToBePreserved + ", 0, " + TempArray1Dim + ", 0, Math.min(" + ArrayToBePreserved + ".length, " + TempArray1Dim + ".length));";
						}
						text += "\r\n" + strLeadingWhitespace + ArrayToBePreserved + " = " + TempArray1Dim;
					}
					else if (App._g23)
					{
						string sizeExpression = TheExpression.Substring(1, TheExpression.Length - 2);
						// Array::Resize is used only with no cut-out span and no comma in NewType.
						if (SquarePortionPresentForClone == false && NewType.IndexOf(',') == -1)
						{
							text = strLeadingWhitespace + "Array::Resize(" + ArrayToBePreserved + ", " + sizeExpression + ")";
						}
						else
						{
							string TempArray1Dim = _g3894.Copyright_LorriVik_g3911; //A reserved variable name that will not collide with developer defined names.

							_g2697._g2719(_g362.BlockReproducesReDimPreserve_VBSource);

							text = strLeadingWhitespace + NewType + _g974._g1009("*") + TempArray1Dim + " = new " + NewType + "(" + sizeExpression + ");";
							text += "\r\n" + strLeadingWhitespace + "if (" + ArrayToBePreserved + " != nullptr)";
							int Dimensions;
							// Dimensions is 1 with a cut-out span; otherwise it is the number
							// between the last comma and NewType's final character, so an ending
							// of ", 3" plus one closing character gives 3, and a non-numeric piece
							// makes Convert.ToInt32 throw.
							if (SquarePortionPresentForClone)
							{
								Dimensions = 1;
							}
							else
							{
								int lastCommaPos = _g3810._g3859(NewType, ',', -1);
								int closingPos = NewType.Length - 1;
								Dimensions = System.Convert.ToInt32(NewType.Substring(lastCommaPos + 1, closingPos - lastCommaPos - 1).Trim());
							}
							// Same copy layout as the App._g12 output above, written with "::" and
							// "->" member access.
							if (Dimensions == 1)
							{
								text += "\r\n" + strLeadingWhitespace + _g3894._g3902 + "Array::Copy(" + ArrayToBePreserved + ", " + TempArray1Dim + ", Math::Min(" + ArrayToBePreserved + "->Length, " + TempArray1Dim + "->Length));";
							}
							else
							{
								text += "\r\n" + strLeadingWhitespace + "{";

								string IndicesOfElement = "[";

								string strNestedWhitespace = strLeadingWhitespace;
								for (int i = 0; i < Dimensions; i++)
								{
									strNestedWhitespace += _g3894._g3902;
									if (i == 0)
									{
										IndicesOfElement += "Dimension" + i;
									}
									else
									{
										IndicesOfElement += ", Dimension" + i;
									}

									if (i == Dimensions - 1)
									{
										text += "\r\n" + strNestedWhitespace + "int CopyLength = Math::Min(" + ArrayToBePreserved + "->GetLength(" + i + "), " + TempArray1Dim + "->GetLength(" + i + "));";

										text += "\r\n" + strNestedWhitespace + "for (int Dimension" + i + " = 0; Dimension" + i + " < CopyLength; Dimension" + i + "++)";
										text += "\r\n" + strNestedWhitespace + "{";

										IndicesOfElement += "]";

										strNestedWhitespace += _g3894._g3902;
										text += "\r\n" + strNestedWhitespace + TempArray1Dim + IndicesOfElement + " = " + ArrayToBePreserved + IndicesOfElement + ";";

									}
									else
									{
										text += "\r\n" + strNestedWhitespace + "for (int Dimension" + i + " = 0; Dimension" + i + " < " + ArrayToBePreserved + "->GetLength(" + i + "); Dimension" + i + "++)";
										text += "\r\n" + strNestedWhitespace + "{";
									}
								}
								for (int i = Dimensions - 1; i >= 0; i--)
								{
									if (strNestedWhitespace.Length - _g3894._g3902.Length > 0)
									{
										strNestedWhitespace = strNestedWhitespace.Substring(0, strNestedWhitespace.Length - _g3894._g3902.Length);
									}
									else
									{
										strNestedWhitespace = "";
									}
									text += "\r\n" + strNestedWhitespace + "}";
								}
								text += "\r\n" + strLeadingWhitespace + "}";
							}
							text += "\r\n" + strLeadingWhitespace + ArrayToBePreserved + " = " + TempArray1Dim;
						}
					}
				}
				else
				{
					//Change the ReDim into just a standard declaration.
					text = _g3810.Copyright_LorriVik_g3851(text, Copyright_LorriVik_g3921._g4028 + " ", "", false, false, true);
					// The App._g23 form appends the size in parentheses without the outer
					// brackets; other outputs append the size expression as it is, and both put
					// any cut-out span back right after the name.
					if (App._g23)
					{
						if (SquarePortionPresentForClone)
						{
							text = _g3810.Copyright_LorriVik_g3851(text, arrayName, arrayName + strSquarePortionForClone + " = new " + NewType, false, false, false);
						}
						else
						{
							text = _g3810.Copyright_LorriVik_g3851(text, arrayName, arrayName + " = new " + NewType, false, false, false);
						}
						text += "(" + TheExpression.Substring(1, TheExpression.Length - 2) + ")"; // without curly brackets
					}
					else
					{
						if (SquarePortionPresentForClone)
						{
							text = _g3810.Copyright_LorriVik_g3851(text, arrayName, arrayName + strSquarePortionForClone + " = new " + typeName + typeSuffix, false, false, false);
						}
						else
						{
							text = _g3810.Copyright_LorriVik_g3851(text, arrayName, arrayName + " = new " + typeName + typeSuffix, false, false, false);
						}
						text += TheExpression;
					}
				}

				return true;

			}

		}

		// Reached when text does not start with the _g4028 marker or has no ')'.
		return false;
	}

	public static void _g4188(ref string text)
	{
		//Wrap negative numeric literals followed by ".ToString()" in parentheses.
		if (text.IndexOf('-') > -1 && text.IndexOf('.') > -1 && text.IndexOf('(') > -1)
		{
			int ToStringPos = -1;
			while ((ToStringPos = _g3810._g3855(text, ".ToString()", ToStringPos + 1, false, true)) > -1)
			{
				if (App._g79)
				{
					return;
				}

				bool Started = false;
				// Scans left from just before ".ToString()": digits set Started, any other
				// character stops the scan, and a '-' seen after at least one digit gets the
				// number wrapped; "x = -5.ToString()" becomes "x = (-5).ToString()".
				for (int i = ToStringPos - 1; i > 0; i--)
				{
					if (Started && text[i] == '-')
					{
						// The ')' goes in first because it lies to the right of i, so inserting it
						// leaves i valid for the '('.
						text = text.Insert(ToStringPos, ")");
						text = text.Insert(i, "(");
						// The two inserted characters push ".ToString()" two places right, so the
						// next search starts past this match.
						ToStringPos += 2;
						break;
					}
					else if (char.IsDigit(text[i]) == false)
					{
						break;
					}
					else
					{
						Started = true;
					}
				}
			}
		}
	}

	public static void _g4189(ref string text)
	{
		int AwaitPosition = -1;

		while ((AwaitPosition = _g3810.Copyright_LorriVik_g3856(text, "Await", AwaitPosition + 1, false)) > -1)
		{
            // Text is left unchanged; the first "Await" for which _g4378._g4472 is true records
            // the note once and the search stops.
            if (_g4378._g4472(text, AwaitPosition))
            {
                _g2697._g2719(_g362.NoEquivalentToAwait_VBToCPlus);
                break;
            }
		}
	}

	/// <summary>
	/// Converts floating-point operands of the integer division marker into integers.
	/// </summary>
	/// <param name="text"></param>
	public static void _g4190(ref string text)
	{
		int DivPos = -1;
		while ((DivPos = _g3810._g3855(text, _g4178, DivPos + 1, false, true)) > -1)
		{
			if (App._g79)
			{
				return;
			}

			// A marker followed by '=' is skipped; a marker at the very end of text is still
			// processed.
			if (DivPos + _g4178.Length >= text.Length || _g3810.Copyright_LorriVik_g3871(text, DivPos + _g4178.Length) != '=')
			{
				// Both operands around the marker must be non-empty, or the marker is left as it
				// is.
				string ParameterA = Copyright_LorriVik_g3021.Copyright_LorriVik_g3091(text, DivPos, _g3019.None).Trim();
				if (ParameterA.Length > 0)
				{
					string ParameterB = Copyright_LorriVik_g3021._g3092(text, DivPos + _g4178.Length, _g3019.None).Trim();
					if (ParameterB.Length > 0)
					{
						string arg1_Typed_Text;
						string NastyTail1a;
						string NastyTail1b;
						bool NaryIsDefined;
						NaryIsDefined = _g3260._g175(ParameterA, out arg1_Typed_Text, out NastyTail1a, out NastyTail1b, false, false);

						Copyright_LorriVik_g331 ParameterATypeChar;
						if (arg1_Typed_Text.Length > 0)
						{
								ParameterATypeChar = _g3260.Copyright_LorriVik_g3396(arg1_Typed_Text);
		}
						else
						{
								ParameterATypeChar = Copyright_LorriVik_g331.None;
						}

						string arg2_Typed_Text;
						string NastyTail2a;
						string NastyTail2b;
						bool NbryIsDefined;
						NbryIsDefined = _g3260._g175(ParameterB, out arg2_Typed_Text, out NastyTail2a, out NastyTail2b, false, false);

						Copyright_LorriVik_g331 ParameterBTypeChar;
						if (arg2_Typed_Text.Length > 0)
						{
								ParameterBTypeChar = _g3260.Copyright_LorriVik_g3396(arg2_Typed_Text);
						}
						else
						{
								ParameterBTypeChar = Copyright_LorriVik_g331.None;
						}
						// An operand counts as floating-point when _g175 returned false for it or
						// its type is Double, Float or Decimal.
						bool FloatingPointA = !NaryIsDefined || ParameterATypeChar == Copyright_LorriVik_g331.Double || ParameterATypeChar == Copyright_LorriVik_g331.Float || ParameterATypeChar == Copyright_LorriVik_g331.Decimal;
						bool FloatingPointB = !NbryIsDefined || ParameterBTypeChar == Copyright_LorriVik_g331.Double || ParameterBTypeChar == Copyright_LorriVik_g331.Float || ParameterBTypeChar == Copyright_LorriVik_g331.Decimal;
                        if (FloatingPointA || FloatingPointB)
                        {
							// TermPos1 is where the left operand starts and TermPos2 where the
							// right one ends, so the whole division is replaced.
							int TermPos1 = _g815.Copyright_LorriVik_g826(text, ParameterA, DivPos);
							int TermPos2 = _g815._g824(text, ParameterB, DivPos + _g4178.Length) + ParameterB.Length;

							// Only floating-point operands are wrapped; with a Double left side
							// and an int right side, "a TangibleIntDiv b" becomes the helper's
							// ToInt32 of a, then the marker, then b.
							string NewText = (FloatingPointA ? DotNetToCPlusHelperClasses.FloatingPointToIntegerHelperClassName + "::ToInt32(" + Copyright_LorriVik_g3021._g3100(ParameterA) + ")" : ParameterA) + " TangibleIntDiv " + (FloatingPointB ? DotNetToCPlusHelperClasses.FloatingPointToIntegerHelperClassName + "::ToInt32(" + Copyright_LorriVik_g3021._g3100(ParameterB) + ")" : ParameterB);

							// The helper class is registered so its definition is emitted with the
							// output.
							VBToCPlusConverter._g4762._g4774(VBToCPlusConverter.Copyright_LorriVik_g4761.FloatingPointToIntegerHelper);

							text = _g3810._g3850(text, TermPos1, TermPos2 - TermPos1, NewText);

							// The search is moved to the marker inside the new text, and the loop
							// then searches from one past it, so the rewritten division is not
							// processed again.
							DivPos = _g3810._g3855(text, _g4178, DivPos + 1, false, true);

						}

					}

				}

			}

		}

	}

    public static void Copyright_LorriVik_g4191(ref string text, bool parseAssignmentTarget)
	{
		//Make divisions floating-point by marking an operand as floating-point, unless the result is assigned to an integer.
		int DivPos = -1;
		// Every '/' is visited, each search starting one past the previous match.
		while ((DivPos = _g3810._g3855(text, '/', DivPos + 1)) > -1)
		{
			if (App._g79)
			{
				return;
			}

			if (DivPos + 1 >= text.Length || text[DivPos + 1] != '=') //Ignore '/=' compound assignment operator.
			{
                // A '/' for which _g4378._g4448 is true is left alone.
                if (_g4378._g4448(text, DivPos) == false)
                {
                    string ParameterA = Copyright_LorriVik_g3021.Copyright_LorriVik_g3091(text, DivPos, _g3019.None).Trim();
                    // Both operands must pass _g3260._g3377 before either is changed.
                    if (ParameterA.Length > 0 && _g3260._g3377(ParameterA))
                    {
                        string ParameterB = Copyright_LorriVik_g3021._g3092(text, DivPos, _g3019.None).Trim();
                        if (_g3260._g3377(ParameterB))
                        {
                            int TermPos1 = _g815.Copyright_LorriVik_g826(text, ParameterA, DivPos);
                            // With a unary minus before the left operand, the character before
                            // that minus decides whether the division follows an '='.
                            char OpChar = _g3810._g3873(text, TermPos1 - 1);

                            //Also check when the '-' unary operator is used.
                            if (OpChar == '-')
                            {
                                int MinusPos = text.LastIndexOf('-', TermPos1 - 1);
                                OpChar = _g3810._g3873(text, MinusPos - 1);
                            }

                            Copyright_LorriVik_g331 AssignmentVariableType = Copyright_LorriVik_g331.None;

                            if (OpChar == '=') //When the result is assigned to an integer ... STOP.
                            {
                                int AssignmentOpPos = text.LastIndexOf('=', TermPos1);
                                if (parseAssignmentTarget)
                                {
                                    AssignmentVariableType = _g3260._g3404(_g2525.Copyright_LorriVik_g2531(text, AssignmentOpPos - 1));
                                }
                                else
                                {
                                    AssignmentVariableType = _g3260._g3404(text.Substring(0, AssignmentOpPos).Trim());
                                }

                                // When _g3383 accepts the target type, this '/' is left as it is
                                // and the search moves on.
                                if (_g3260._g3383(AssignmentVariableType))
                                {
                                    continue;
                                }
                            }

                            // A literal right operand without '.' gets a suffix instead of a cast:
                            // "x = a / 2" becomes "x = a / 2.0", or "a / 2F" for a Float target.
                            if (_g2783._g2787(ParameterB) && !_g2783._g2840(ParameterB))
                            {
                                if (ParameterB.IndexOf('.') == -1)
                                {
                                    int TermPos2 = _g815._g824(text, ParameterB, DivPos);

                                    if (AssignmentVariableType == Copyright_LorriVik_g331.Float)
                                    {
                                        text = text.Insert(TermPos2 + ParameterB.Length, "F"); //If the check above say's it has no '.' then it's an integer literal.
                                    }
                                    else
                                    {
                                        text = text.Insert(TermPos2 + ParameterB.Length, ".0"); //If the check above say's it has no '.' then it's an integer literal.
                                    }
                                }
                            }
                            else
                            {
                                if (App._g23)
                                {
                                    // The ')' goes in after the right operand first, so the insert
                                    // at DivPos + 1 does not move TermPos2.
                                    int TermPos2 = _g815._g824(text, ParameterB, DivPos);
                                    text = text.Insert(TermPos2 + ParameterB.Length, ")");

                                    if (AssignmentVariableType == Copyright_LorriVik_g331.Float)
                                    {
                                        text = text.Insert(DivPos + 1, " static_cast<float>(");
                                        // The replacement drops the space between the cast's '('
                                        // and an operand that had a leading space.
                                        text = _g3810.Copyright_LorriVik_g3851(text, " static_cast<float>( ", " static_cast<float>(", true, false, true);
                                    }
                                    else
                                    {
                                        text = text.Insert(DivPos + 1, " static_cast<double>(");
                                        text = _g3810.Copyright_LorriVik_g3851(text, " static_cast<double>( ", " static_cast<double>(", true, false, true);
                                    }
                                }
                                else if (AssignmentVariableType == Copyright_LorriVik_g331.Float)
                                {
                                    // Example: "a / b" first becomes "a / (float) b", and the
                                    // replacement then gives "a / (float)b".
                                    text = text.Insert(DivPos + 1, " (float)");
                                    text = _g3810.Copyright_LorriVik_g3851(text, " (float) ", " (float)", true, false, true);
                                }
                                else
                                {
                                    text = text.Insert(DivPos + 1, " (double)");
                                    text = _g3810.Copyright_LorriVik_g3851(text, " (double) ", " (double)", true, false, true);
                                }
                            }
                        }
                    }
                }
			}
		}
	}

	public static void _g4192(ref string text)
	{
        // The four MDI member spellings are corrected only when _g815._g823 finds "MDI";
        // "FromARGB" is corrected in every case.
        if (_g815._g823(text, "MDI") > -1)
		{
			text = _g3810.Copyright_LorriVik_g3851(text, "MDIParent", "MdiParent", true, false, false);
			text = _g3810.Copyright_LorriVik_g3851(text, "ActiveMDIChild", "ActiveMdiChild", true, false, false);
			text = _g3810.Copyright_LorriVik_g3851(text, "MDIList", "MdiList", true, false, false);
			text = _g3810.Copyright_LorriVik_g3851(text, "IsMDIContainer", "IsMdiContainer", true, false, false);
		}
		text = _g3810.Copyright_LorriVik_g3851(text, "FromARGB", "FromArgb", true, false, false);
	}

	public static void _g4193(ref string text)
	{
		text = _g3810.Copyright_LorriVik_g3851(text, Copyright_LorriVik_g3921._g3923 + " ", "", true, false, true); //Remove 'Local'.
	}

	public static void _g4194(ref string text)
	{
		//When an element of a ToCharArray() result is compared with a one-character string, make that string a character literal.

        if (App._g23)
        {
            // For App._g23 the "->" form is first turned into ".ToCharArray(", so the search below
            // finds both forms.
            text = _g3810.Copyright_LorriVik_g3851(text, "->ToCharArray(", ".ToCharArray(", true, false, true);
        }

        if (text.IndexOf('(') == -1 || text.IndexOf('.') == -1)
		{
			return;
		}

		int i = -1;
		while ((i = _g3810._g3855(text, ".ToCharArray(", i + 1, true, false)) > -1)
		{
			if (App._g79)
			{
				return;
			}

			int OpenParenPos;
			OpenParenPos = text.IndexOf('(', i);

			int ClosingParenPos;
			ClosingParenPos = _g295._g303(text, OpenParenPos);

			if (ClosingParenPos != -1)
			{
				// Only a '[' directly after the closing parenthesis counts as element access.
				if (text.Length > ClosingParenPos + 1 && text[ClosingParenPos + 1] == '[')
				{
					int CloseBraceToLeft;
					CloseBraceToLeft = _g295._g303(text, ClosingParenPos + 1);
					if (text.Length > CloseBraceToLeft + 1 && _g815._g819(_g815.Copyright_LorriVik_g816(text.Substring(CloseBraceToLeft + 1)), "==\"")) //skip whitespace and check
					{
						int FirstQuotePos;
						FirstQuotePos = text.IndexOf('"', CloseBraceToLeft);
						// A quote two places after the first means exactly one character between
						// them; a 'c' is appended unless one is already there, so
						// arr.ToCharArray()[0] == "a" becomes == "a"c.
						if (FirstQuotePos + 2 < text.Length && text[FirstQuotePos + 2] == '"' && (FirstQuotePos + 3 == text.Length || text[FirstQuotePos + 3] != 'c'))
						{
							text = text.Insert(FirstQuotePos + 3, "c");
						}
					}
				}
			}
		}
	}

	public static void _g4195(ref string text)
	{
		//Convert generic type argument lists written as '(Of ...)'.

        if (text.IndexOf('(') > -1)
		{
			int i = -1;
			while ((i = _g3810._g3855(text, "(Of", i + 1, false, true)) > -1)
			{
				if (App._g79)
				{
					return;
				}

				// Each "(Of" whose partner is found by _g295._g303 triggers _g4717 on the whole
				// text; the next search starts one past this match.
				if (_g295._g303(text, i) > -1)
				{
					string LeftPortion;
					string RightPortion;

					VBToCPlusConverter.Copyright_LorriVik_g4676._g4717(ref text, out LeftPortion, out RightPortion, false, -1, -1);
				}
			}
		}
	}

	/// <summary>
	/// Tries the handlers in list order and returns true at the first one that reports success; a
	/// text without '.', a null or empty list, or an endPos not below the text length all return
	/// false.
	/// </summary>
	public static bool _g2932(ref string text, string memberName, string qualifier, System.Collections.Generic.List<_g2923> handlers, int startPos, int endPos)
	{
		if (text.IndexOf('.') == -1)
		{
			return false;
		}
		if (endPos < text.Length && handlers?.Count > 0)
		{
			foreach (var FbPair in handlers)
			{
				// The handler's method takes qualifier last, after startPos and endPos.
				if (FbPair._g2932(ref text, memberName, startPos, endPos, qualifier))
				{
					return true;
				}
			}
		}
		return false;
	}

}
