/*
 * Moves Java lambda bodies out of a line during conversion and later puts them back as C++
 * lambdas. reformatLambdaExpressions finds each "->" arrow and cuts out the brace-delimited body,
 * taken from the same line or from the following lines of the list (which it removes). It replaces
 * the body with a numbered token and stores the body lines in a static dictionary keyed by that
 * token. expandLambdaExpressions later finds those tokens, rewrites the arrow and parameters
 * before each one into a "[&] (...)" form, runs each stored body through
 * BlockConversion.convertBlock, and writes the line and the bodies to the result. A token stays
 * registered until it is expanded or until Reset clears the dictionary and the counter together.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace JavaToCPlusConverter
{
	/// <summary>
	/// Holds the token table shared by the cut-out and expand passes, so both must run against the
	/// same static state.
	/// </summary>
	internal static class LambdaFunctions
	{
		/// <summary>
		/// Tokens are this prefix plus the counter, e.g. "TangibleLambdaToken3";
		/// expandLambdaExpressions finds them again as whole words.
		/// </summary>
		public const string LAMBDA_TOKEN_PREFIX = "TangibleLambdaToken";

		/// <summary>
		/// Token to stored body lines. Dictionary.Add throws on a repeated token, which is why the
		/// counter is only ever reset together with this table.
		/// </summary>
		private static readonly Dictionary<string, List<string>> tempLambdaExpressions = new Dictionary<string, List<string>>();
		/// <summary>
		/// Incremented before each token is built, so the first token is numbered 1.
		/// </summary>
		private static int numLambdaTokens = 0;

		/// <summary>
		/// Clears the counter and the table together so that renumbered tokens cannot collide with
		/// entries that were never expanded.
		/// </summary>
		public static void Reset()
		{
			numLambdaTokens = 0;
			tempLambdaExpressions.Clear();
		}

		/// <summary>
		/// Rewrites line in place and may remove lines after currentLineCount from lines when the
		/// body spans several lines; it calls itself on body lines so that nested lambdas are
		/// collapsed first.
		/// </summary>
		public static void reformatLambdaExpressions(ref string line, List<string> lines, int currentLineCount, ref int blockDepth, BlockConversion.TempConversionData tempConversionData)
		{
			string lambdaArrow = "->";
			int arrowIndex = -1;
			// Each search starts after the previous arrow; the replacements happen after the
			// arrow, so earlier indices stay valid.
			while ((arrowIndex = StringFunctions.IndexOf(line, lambdaArrow, arrowIndex + 1, false, true)) > -1)
			{
				int leftBraceIndex = arrowIndex + lambdaArrow.Length;
				// The arrow is the last non-blank text, so the body must be found on the following
				// lines.
				bool lambdaBodyMissing = leftBraceIndex == line.TrimEnd().Length;
				// The body opens with '{' on this same line.
				bool multiLineLambda = !lambdaBodyMissing && leftBraceIndex < line.Length && line.Substring(leftBraceIndex).TrimStart().StartsWith("{", StringComparison.Ordinal);

				// On cancellation it returns at once, leaving any tokens already substituted in
				// place.
				if (App.IsCancelled)
				{
					return;
				}

				if (multiLineLambda)
				{
					// temporarily remove the current block
					int rightBraceIndex = line.IndexOf('{', leftBraceIndex);
					// rightBraceIndex is the '{' position. If there is no matching '}' on this
					// line, nothing is replaced and the scan moves to the next arrow.
					int rightIndex = BraceFunctions.findRightMatchingBrace(line, rightBraceIndex);
					if (rightIndex > -1)
					{
						numLambdaTokens++;
						string lambdaToken = LAMBDA_TOKEN_PREFIX + numLambdaTokens.ToString();
						string lambdaBody = line.Substring(rightBraceIndex + 1, rightIndex - rightBraceIndex - 1).Trim();
						// e.g. "f(x -> { g(x); });" becomes "f(x -> TangibleLambdaToken1);" with
						// the body "g(x);" kept.
						line = StringFunctions.replace(line, rightBraceIndex, 1 + rightIndex - rightBraceIndex, lambdaToken);
						InitializerConversions.convertAbbreviatedObjectInitializers(ref lambdaBody);

						int lastDelim;
						// May append a terminating semicolon so that the body converts as
						// statements.
						lambdaBody = StatementFunctions.addSemicolonIfNeeded(lambdaBody, out lastDelim, true, false, "", true);

						List<string> lstFunctionLines = new List<string>(StringFunctions.Split(lambdaBody));

						List<string> lambdaLines = new List<string>();
						// The stored body is rewrapped in braces at the statement's indentation,
						// with each body line indented one more level.
						string tabString = StringFunctions.GetLeadingTabsAndSpaces(line);
						lambdaLines.Add(tabString + '{');
						foreach (string s in lstFunctionLines)
						{
							lambdaLines.Add(tabString + Indentation.INDENT_STRING + s);
						}
						lambdaLines.Add(tabString + '}');

						tempLambdaExpressions.Add(lambdaToken, lambdaLines);
					}
				}
				else if (lambdaBodyMissing)
				{
					// need to move lines up until the block is converted and the open curly brace is found,
					// and then until the closing curly brace is found - then need to remove those lines from
					// the main collection of lines and save in the temp dictionary

					List<string> tempLambdaLines = new List<string>();
					string expandedBlockContents = "";
					bool openBraceFound = false;

					// Walks the following lines until the brace block closes; lines before the
					// opening '{' are stored unchanged.
					for (int v = currentLineCount + 1; v < lines.Count; v++)
					{
						string currentLine = lines[v].TrimEnd();

						// search for open curly brace
						if (!openBraceFound && StringFunctions.StartsWith(currentLine, 0, '{', true))
						{
							openBraceFound = true;
						}

						if (openBraceFound)
						{
							// Blank lines, conversion-note lines, '#' lines and "ignore" lines are
							// stored as they are and are not counted toward brace matching.
							if (currentLine.Length > 0 && !StringFunctions.StartsWith(currentLine, 0, App.LAMBDA_CONVERSION_NOTE, true, true, true) && currentLine.TrimStart()[0] != '#' && currentLine != "ignore")
							{
								// first extract the single-line exception conversion comment from the line
								string commentString;
								// The trailing comment is removed so that braces inside it cannot
								// affect matching; it is reattached after the
								// SINGLE_LINE_EXCEPTION_CONVERSION marker.
								LineFunctions.extractCommentString(ref currentLine, out commentString);
								if (App.IsCancelled)
								{
									return;
								}

								ConversionDatabase.Instance.convertComments(ref currentLine, tempConversionData.BlockCommentConversions);
								ConversionDatabase.Instance.convertComments(ref currentLine, tempConversionData.LineCommentConversions);

								ConversionTransforms.convertArrayCreationExpressions(ref currentLine, lines, v);
								// Nested lambdas are collapsed to tokens before matching so that
								// their braces do not end this block early; this call may remove
								// lines after v.
								reformatLambdaExpressions(ref currentLine, lines, v, ref blockDepth, tempConversionData);

								int oldLstFunctionLinesCount = expandedBlockContents.Length;
								// Lines are concatenated without separators, and the match is
								// searched from the first '{' in the accumulated text.
								expandedBlockContents += currentLine;
								int rightBraceIndex = expandedBlockContents.IndexOf('{');
								int rightIndex = BraceFunctions.findRightMatchingBrace(expandedBlockContents, rightBraceIndex);

								if (rightIndex > -1)
								{
									// remove the current block from the main collection of lines
									numLambdaTokens++;
									string lambdaToken = LAMBDA_TOKEN_PREFIX + numLambdaTokens.ToString();
									// Converts the match position into an index within
									// currentLine, i.e. the closing '}'. E.g. previous length 20,
									// rightIndex 20 gives 0 for a line "});".
									int lambdaBodyStartIndex = rightIndex - oldLstFunctionLinesCount;
									if (lambdaBodyStartIndex + 1 < currentLine.Length)
									{
										// Whatever follows the closing brace, e.g. ");", stays
										// with the statement after the token.
										line = line + " " + lambdaToken + currentLine.Substring(lambdaBodyStartIndex + 1);
									}
									else
									{
										line = line + " " + lambdaToken;
									}

									// The statement is still open, so following lines are pulled
									// onto it until one ends with ';'.
									if (!BlockFunctions.endsWithOpenBrace(line) && !StringHelper.EndsWith(line, ';'))
									{
										// append the following lines until the statement ends
										for (int w = v + 1; w < lines.Count;)
										{
											string appendLine = lines[w].TrimEnd();

											string appendCommentString;
											LineFunctions.extractCommentString(ref appendLine, out appendCommentString);
											if (App.IsCancelled)
											{
												return;
											}

											ConversionTransforms.convertArrayCreationExpressions(ref appendLine, lines, w);
											reformatLambdaExpressions(ref appendLine, lines, w, ref blockDepth, tempConversionData);

											line = line + appendLine.TrimStart();
											lines.RemoveAt(w);

											// Only the comment of the line that ends the statement
											// is reattached.
											if (StringHelper.EndsWith(appendLine, ';'))
											{
												if (appendCommentString.Length > 0)
												{
													line = line + " " + App.SINGLE_LINE_EXCEPTION_CONVERSION + appendCommentString;
												}
												break;
											}
										}
									}

									// remove the lambda block lines following the current line from the main collection

									for (int w = v; w >= currentLineCount + 1; w--)
									{
										lines.RemoveAt(w);
									}

									// add it to the dictionary
									if (commentString.Length > 0)
									{
										// The last stored line is currentLine up to and including
										// the closing '}'.
										tempLambdaLines.Add(currentLine.Substring(0, lambdaBodyStartIndex + 1) + " " + App.SINGLE_LINE_EXCEPTION_CONVERSION + commentString);
									}
									else
									{
										tempLambdaLines.Add(currentLine.Substring(0, lambdaBodyStartIndex + 1));
									}

									tempLambdaExpressions.Add(lambdaToken, tempLambdaLines);

									// Stops scanning once the block is stored. If no match is ever
									// found, lines and the dictionary are left unchanged.
									break;
								}
								else
								{
									if (commentString.Length > 0)
									{
										tempLambdaLines.Add(currentLine + " " + App.SINGLE_LINE_EXCEPTION_CONVERSION + commentString);
									}
									else
									{
										tempLambdaLines.Add(currentLine);
									}
								}
							}
							else
							{
								tempLambdaLines.Add(currentLine);
							}
						}
						else
						{
							tempLambdaLines.Add(currentLine);
						}
					}
				}
			}
		}

		/// <summary>
		/// Replaces tokens in line with their converted bodies. It returns true only if at least
		/// one token was expanded, in which case the remaining line and the bodies are appended to
		/// result as separate CRLF-prefixed lines. It returns false on cancellation, an empty word,
		/// or a token not in the table.
		/// </summary>
		public static bool expandLambdaExpressions(ref string line, StringBuilder result, BlockConversion.TempConversionData tempConversionData, bool isJavaLambda, string sourceFileName)
		{
			Stack<List<string>> expandedExpressions = null;
			int tokenIndex;

			// Works from the rightmost token leftward, so the text after each token belongs to
			// that token's body.
			while ((tokenIndex = StringHelper.LastIndexOf(line, LAMBDA_TOKEN_PREFIX, line.Length - 1)) > -1)
			{
				if (App.IsCancelled)
				{
					return false;
				}

				string lambdaToken = WordFunctions.GetWordAt(line, tokenIndex);

				if (lambdaToken.Length == 0)
				{
					return false;
				}

				if (!tempLambdaExpressions.ContainsKey(lambdaToken))
				{
					return false;
				}

				string lineNoToken;
				int lambdaTokenEnd = tokenIndex + lambdaToken.Length;
				if (lambdaTokenEnd < line.Length)
				{
					lineNoToken = line.Substring(lambdaTokenEnd);
				}
				else
				{
					lineNoToken = "";
				}
				// The line is cut at the token; the text after it is kept in lineNoToken.
				line = line.Substring(0, tokenIndex).TrimEnd();

				List<string> tempLambdaLines = tempLambdaExpressions[lambdaToken];
				expandLambdaArrow(ref line, tempConversionData, tempLambdaLines);

				bool setLambdaBody;
				// Only the outermost expansion sets IsLambdaBody, and only that call clears it, so
				// nested expansions keep the flag set.
				if (tempConversionData.IsLambdaBody)
				{
					setLambdaBody = false;
				}
				else
				{
					tempConversionData.IsLambdaBody = true;
					setLambdaBody = true;
				}

				convertUpdaterExceptionLines(tempLambdaLines, tempConversionData, isJavaLambda, sourceFileName);

				if (lineNoToken.Length > 0)
				{
					// E.g. for "f(T1, T2);" the body of T2 gets ");" and the body of T1 gets ",".
					tempLambdaLines[tempLambdaLines.Count - 1] += lineNoToken;
				}

				if (setLambdaBody)
				{
					tempConversionData.IsLambdaBody = false;
				}

				if (expandedExpressions == null)
				{
					expandedExpressions = new Stack<List<string>>();
				}

				// Bodies are pushed rightmost first, so popping restores left-to-right order:
				// "f(", body of T1 plus ",", body of T2 plus ");".
				expandedExpressions.Push(tempLambdaLines);

				// don't need it anymore
				tempLambdaExpressions.Remove(lambdaToken);
			}

			if (expandedExpressions != null)
			{
				if (line.Length > 0)
				{
					result.Append("\r\n" + line);
				}

				while (expandedExpressions.Count > 0)
				{
					List<string> tempLambdaLines = expandedExpressions.Pop();

					for (int j = 0; j < tempLambdaLines.Count; j++)
					{
						result.Append("\r\n" + tempLambdaLines[j]);
					}
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// Returns true when the "=&gt;" before the token was rewritten, and false when there is no
		/// "=&gt;" or the ')' has no match.
		/// </summary>
		private static bool expandLambdaArrow(ref string line, BlockConversion.TempConversionData tempConversionData, List<string> tempLambdaLines)
		{
			if (StringHelper.Contains(line, "=>"))
			{
				bool changed = false;
				int arrowIndex = StringHelper.LastIndexOf(line, "=>");
				if (StringFunctions.previousCharAt(line, arrowIndex - 1) == ')')
				{
					// e.g. "r = (a, b) =>" becomes "r = [&] (" plus the expanded parameters plus
					// ")". The arrow and anything after it are dropped, and the expanded
					// declaration is recorded in HoldLambdaToken.
					int lastIndex = line.LastIndexOf(')');
					int leftBraceIndex = BraceFunctions.findLeftMatchingBrace(line, lastIndex);
					if (leftBraceIndex > -1)
					{
						string declarationExpression = BraceFunctions.getWithinRange(line, leftBraceIndex);
						string after = "";
						string declarationString = ConversionTransforms.expandParameters(declarationExpression, out _, false, false, "", ref after, true, true, tempConversionData.TangibleConvertedMethodTokens.Count, false, null);
						tempConversionData.HoldLambdaToken.Add(declarationString);
						line = line.Substring(0, leftBraceIndex) + "[&] (" + declarationString + ")";
						changed = true;
					}
				}
				else
				{
					// A single untyped parameter, e.g. "c = s =>" becomes "c = [&] (std::any s)"
					// or the void-pointer form, depending on the option.
					string singleParameter = WordFunctions.GetWordToLeft(line, arrowIndex - 1);
					int wordIndex = StringHelper.LastIndexOf(line, singleParameter, arrowIndex);
					if (Options.CppOptions.ConvertObjectToStdAny)
					{
						line = line.Substring(0, wordIndex) + "[&] (std::any " + singleParameter + ")";
					}
					else
					{
						line = line.Substring(0, wordIndex) + "[&] (void" + Globals.getPointerSymbol("*") + singleParameter + ")";
					}
					changed = true;
				}

				if (changed)
				{
					int ampersandIndex = StringHelper.LastIndexOf(line, "[&]");
					if (StringFunctions.previousCharAt(line, ampersandIndex - 1) == '=')
					{
						int equalIndex = line.LastIndexOf('=', ampersandIndex - 1);
						char prevChar = StringFunctions.previousCharAt(line, equalIndex - 1);
						// Only a plain assignment qualifies, not "==" or "!=".
						if (prevChar != '=' && prevChar != '!')
						{
							string candidateWord = WordFunctions.GetWordToLeft(line.Substring(0, equalIndex).TrimEnd(), -1);
							if (candidateWord.Length > 0)
							{
								// Parameters are retyped only when the word before '=' is known
								// with a delegate return type.
								ConversionSpecifics funcSpec = ConversionDatabase.Instance.findFunctionSpecifics(candidateWord);
								if (funcSpec != null && funcSpec.returnTypeInfo.isDelegateType)
								{
									int rightBracketIndex = line.IndexOf(']', equalIndex + 1);
									if (rightBracketIndex + 1 < line.Length && StringFunctions.charAt(line, rightBracketIndex + 1) == '(')
									{
										int parametersLeft = line.IndexOf('(', rightBracketIndex + 1);
										int parametersRight = BraceFunctions.findRightMatchingBrace(line, parametersLeft);
										if (parametersRight > -1)
										{
											string capturedParameters = BraceFunctions.getWithinRange(line, parametersLeft, parametersRight);
											if (capturedParameters.Length > 0)
											{
												List<string> parameterTypes = new List<string>();

												string delegateVariableInfo = funcSpec.returnTypeInfo.typeName;
												bool firstParamTypeSameAsDelegateReturnType;

												string[] parameters = StringFunctions.Split(capturedParameters, ',', false);
												firstParamTypeSameAsDelegateReturnType = funcSpec.returnTypeInfo.firstGenericArgument;

												// Parameter types come from the parenthesised list
												// at the end of the delegate's type name, with
												// trailing '*' and spaces trimmed, e.g. "int*, Foo*"
												// gives "int" and "Foo".
												string noFunctionNameTypeInfo = BraceFunctions.getWithinRange(delegateVariableInfo, 0, delegateVariableInfo.Length - 1);
												if (StringHelper.EndsWith(noFunctionNameTypeInfo, ')'))
												{
													int openParenIndex = BraceFunctions.findLeftMatchingBrace(noFunctionNameTypeInfo, noFunctionNameTypeInfo.Length - 1);
													if (openParenIndex > -1)
													{
														string funcDeclarationParameters = BraceFunctions.getWithinRange(noFunctionNameTypeInfo, openParenIndex, noFunctionNameTypeInfo.Length - 1);
														if (funcDeclarationParameters.Length > 0)
														{
															string[] funcParameters = StringFunctions.Split(funcDeclarationParameters, ',', false);

															for (int p = 0; p < funcParameters.Length; p++)
															{
																parameterTypes.Add(funcParameters[p].Trim().TrimEnd('*', ' '));
															}
														}
													}
												}

												if (parameterTypes.Count > 0)
												{
													string finalParameters = "";
													for (int p = 0; p < parameters.Length; p++)
													{
														if (p > 0)
														{
															finalParameters += ", ";
														}

														string finalParameterString = parameters[p].Trim();

														// A "std::any s" or "void* s" parameter takes the
														// delegate's type at the same position, e.g. "int
														// s"; any other parameter is kept as written.
														if (StringHelper.StartsWith(finalParameterString, "std::any"))
														{
															string leftover = finalParameterString.Substring(8).TrimStart();
															finalParameters += parameterTypes[p] + " " + leftover;
														}
														else
														{
															string finalParameterLower = StringHelper.ToLower(finalParameterString);

															if (StringHelper.StartsWith(finalParameterLower, "void*") || StringHelper.StartsWith(finalParameterLower, "Object*") || StringHelper.StartsWith(finalParameterLower, "object*"))
															{
																int starIndex2 = finalParameterString.IndexOf('*');
																string leftover = finalParameterString.Substring(starIndex2 + 1).Trim();
																finalParameters += parameterTypes[p] + " " + leftover;
															}
															else
															{
																finalParameters += finalParameterString;
															}
														}
													}

													line = StringFunctions.replace(line, parametersLeft + 1, parametersRight - parametersLeft - 1, finalParameters);
												}

												// this block will modify the lambda return if necessary
												if (firstParamTypeSameAsDelegateReturnType && tempLambdaLines != null && StringFunctions.StartsWith(tempLambdaLines[0], 0, '{', true))
												{
													int returnIndex = LineHelper.NextCodeLine(tempLambdaLines, 1);
													if (returnIndex > -1)
													{
														int closingBraceIndex = LineHelper.NextCodeLine(tempLambdaLines, returnIndex + 1);
														if (closingBraceIndex > -1)
														{
															if (StringFunctions.StartsWith(tempLambdaLines[closingBraceIndex], 0, '}', true) && !StringFunctions.StartsWith(tempLambdaLines[returnIndex], 0, "return", true, true, true))
															{
																tempLambdaLines[returnIndex] = StringFunctions.GetLeadingTabsAndSpaces(tempLambdaLines[returnIndex]) + "return " + tempLambdaLines[returnIndex].TrimStart();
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
					}
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Converts the stored body lines in place so that the list already pushed by the caller
		/// holds the converted text.
		/// </summary>
		private static void convertUpdaterExceptionLines(List<string> functionLines, BlockConversion.TempConversionData tempConversionData, bool isJavaLambda, string sourceFileName)
		{
			// Marks nested conversion for the duration of the call; the finally block clears the
			// mark even if convertBlock throws.
			tempConversionData.insideLambdaExpressionConversion = true;
			try
			{
				string updaterExceptionString = "";
				string convertedString, unusedString;

				for (int s = 0; s < functionLines.Count; s++)
				{
					string functionLine = functionLines[s];

					if (isJavaLambda)
					{
						// Lines of Java lambdas pass through
						// Globals.TryConvertMethodCallsToMethodPointers before joining.
						Globals.TryConvertMethodCallsToMethodPointers(ref functionLine, sourceFileName);
					}

					if (s > 0)
					{
						updaterExceptionString += "\r\n";
					}

					updaterExceptionString += functionLine;
				}

				// ConversionState is reset before the body is converted as a separate block.
				ConversionState.reset();
				BlockConversion.convertBlock(updaterExceptionString, true, true, tempConversionData, tempConversionData.IsLambdaBody, false, out convertedString, out unusedString, "", "");
				updaterExceptionString = convertedString;
				functionLines.Clear();
				// The list is cleared and refilled rather than replaced, so every reference to it
				// sees the converted lines.
				functionLines.AddRange(StringFunctions.Split(updaterExceptionString));
			}
			finally
			{
				tempConversionData.insideLambdaExpressionConversion = false;
			}
		}
	}
}
