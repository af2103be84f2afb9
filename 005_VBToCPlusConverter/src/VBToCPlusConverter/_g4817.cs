using System;

namespace VBToCPlusConverter
{
	/// <summary>
	/// Converts VB source to C++ source.
	/// </summary>
	internal static class _g4817
	{
		/// <summary>
		/// Marker text looked for in trailing comments; when a method, abstract method or interface
		/// method header's comment contains it, that comment is dropped instead of being reattached
		/// to the converted header.
		/// </summary>
		public const string _g4818 = "parameterized property set method";

		/// <summary>
		/// Converts VB source to C++ source.
		/// </summary>
		/// <param name="code"> The VB source as a string. </param>
		/// <returns> The C++ source as a string. </returns>
		public static string _g4853(string code, bool inMethodBody = true)
		{
			string cppCode;
			string headerCode;

			// Nested mode with a null parent makes _g4854 build a fresh pass whose in-body flag
			// comes from inMethodBody, and it skips the per-file reset and the final namespace
			// closing; the header output is discarded.
			_g4854(code, true, false, null, inMethodBody, false, out cppCode, out headerCode, "", "");
			return cppCode;
		}

		/// <summary>
		/// Converts VB source to C++ source and header text.
		/// </summary>
		public static void _g4854(string code, bool isNested, bool forFinalOutput, _g4819 parentPass, bool inMethodBody, bool headerEnabled, out string codeOutput, out string headerOutput, string filePath, string headerName)
		{
			// Both outputs start empty, so an early return when App._g79 is set leaves the caller
			// with empty strings rather than partial text.
			codeOutput = "";
			headerOutput = "";

			// Tick count captured only to report elapsed milliseconds through _g1248 at the end
			// when trackingTime is set.
			int startTime = Environment.TickCount;

			// writeHeader is a working copy that method, class and structure headers switch off
			// (for templates or under option _g1131 with _g4904) and later restore to
			// headerEnabled.
			bool writeHeader = headerEnabled;
			// memberIndent receives the _g3828 prefix of the last method header or Get/Set
			// accessor, and header-bound lines are adjusted with it by _g1026.
			string memberIndent = "";
			// Collects the names of classes, modules, structures, interfaces and delegates
			// declared in this text; delegates are qualified with the enclosing type name and a
			// dot, and the list is passed to _g1164 calls.
			var declaredTypes = new System.Collections.Generic.List<string>();

			// Two separate builders: pass._g4832 always points at the one currently receiving
			// output; WriteHeaderDeclaration switches it to sbHeader and the returnToCode step at
			// the loop end switches it back to sbCode.
			var sbCode = new System.Text.StringBuilder();
			var sbHeader = new System.Text.StringBuilder();
			// Set by reference inside _g1297._g1362 and passed to _g1165 when the include text is
			// built after the loop.
			bool extraIncludeNeeded = false;
			_g4819 pass;
			System.Text.StringBuilder originalContainer;
			// With a parent pass, block stacks, With targets and method state carry into the
			// fragment; the parent's current output builder is saved so it can be put back after
			// the loop.
			if (isNested && parentPass != null)
			{
				pass = parentPass;
				originalContainer = pass._g4832;
			}
			else
			{
				pass = new _g4819();
				pass._g4844 = inMethodBody;
				originalContainer = null;
			}

			// Every call writes into its own sbCode even when it shares the parent's pass, so a
			// recursive fragment returns only its own converted text.
			pass._g4832 = sbCode;
			// Parallel stacks of pass and type-state snapshots pushed at each #if, peeked at #else
			// or #elif and popped at #endif by TrackConditionalCompilation.
			var outerPasses = new System.Collections.Generic.Stack<_g4819>();
			var outerTypeStates = new System.Collections.Generic.Stack<_g4885>();
			// Header text held back by reference between WriteHeaderDeclaration (through _g1316)
			// and the returnToCode flush (through _g1317).
			string pendingHeaderText = "";
			// Passed by reference to _g4396; once it is set, the skip-block test is no longer
			// attempted for later lines.
			bool skipBlockStarted = false;
			// A List rather than an array because helpers insert generated lines after the cursor
			// and overwrite later lines with the "ignore" sentinel.
			var source = new System.Collections.Generic.List<string>(_g3810._g3830(code));

			// loc records each directive line (_g2917) and is handed to the _g1314, _g1315, _g1316
			// and _g1317 calls that wrap text written to the header.
			var loc = new Copyright_LorriVik_g2906();

			// DllImport-style lines consumed by _g1287 during the loop are collected here and
			// appended to the output after the loop by _g1309.
			var dllImportLines = new System.Collections.Generic.List<string>();

			// Only a top-level call resets the shared static state (_g4885, _g849) for the file; a
			// nested call runs in the middle of an outer conversion and must keep that state.
			if (!isNested)
			{
				_g4885._g4584._g768();
				_g4885._g4584._g770(filePath);
				_g849._g850();
				_g849._g140();
				_g849.Copyright_LorriVik_g851(pass._g4832, -1);
				if (App._g4)
				{
					TorbeLio._g3218();
				}
			}

			bool trackingTime = _g1248._g1260;

			// line survives between iterations, so at the top of each iteration it still holds the
			// previous line for the _g4822 bookkeeping below.
			string line = "";
			int sourceIndex = -1;
			// The index is pre-incremented inside the loop, so it starts at -1; Count is read
			// again each time because helpers insert lines. With 3 lines the body runs for indices
			// 0, 1 and 2.
			while (sourceIndex < source.Count - 1)
			{
				// App._g79 is polled on every line; when set, the conversion returns at once with
				// the outputs still empty.
				if (App._g79)
				{
					return;
				}

				// Per-line reset through _g2711, done only at top level or when producing final
				// output.
				if (!isNested || forFinalOutput)
				{
					_g2697.Copyright_LorriVik_g2711();
				}

				// Flags are reset on every line; helper methods set them and the tail of the loop
				// acts on them in a fixed order (semicolon, case break, closing, warnings, output,
				// brace).
				string comment = "";
				string templateParameters = "";
				string templateConstraints = "";
				string precedingLine = "";
				bool returnToCode = false;
				bool declareInHeader = false;
				bool classStarted = false;
				bool structureStarted = false;
				bool enumStarted = false;
				bool interfaceStarted = false;
				bool methodEnded = false;
				bool classEnded = false;
				bool structureEnded = false;
				bool interfaceEnded = false;
				bool openBrace = false;
				bool closingNeeded = false;
				bool needsSemicolon = false;
				bool caseBreakNeeded = false;
				string attributes = "";
				// Kind of block that this line closes, if any; it drives the two-step _g3682 and
				// _g3683 handling of the innermost block record after the line.
				_g3668 closedBlock = _g3668.None;
				bool isDeclaration = false;
				bool isGetter = false;
				bool isSetter = false;
				string lineAfterBrace = "";
				bool conditionalStatement = false;
				// Filled by the _g5052 lookups and finally consumed by _g717._g719 to rewrite the
				// line.
				var appliedAttributes = new System.Collections.Generic.List<_g709>();
				// Defaults to Other; stays Other for every line inside a method body because
				// classification is skipped there.
				var statementKind = Copyright_LorriVik_g4376.Other;

				try
				{
					// The previous line is saved into pass._g4822 unless it starts with '#',
					// starts with the comment marker checked through App, or is "ignore"; _g4822's
					// _g3828 prefix is later used for the brace that opens a type or a deferred
					// method body.
					if (line.Length > 0)
					{
						if (line.IndexOf('#') <= -1 || !_g3810._g3833(line, 0, '#', true))
						{
							if (line.IndexOf('/') <= -1 || !_g3810._g3833(line, 0, App.Copyright_LorriVik_g1, true, true, true))
							{
								if (line != "ignore")
								{
									pass._g4822 = line;
								}
							}
						}
					}

					sourceIndex = sourceIndex + 1;
					int currentIndex = sourceIndex;
					// Any trailing carriage return is removed so the comparisons and the "ignore"
					// check work on the bare text.
					line = source[sourceIndex].TrimEnd(new char[]{'\r'});
					// Lines that helpers replaced with the sentinel are skipped; because line
					// keeps the value "ignore", the next iteration does not store it into _g4822.
					if (line == "ignore")
					{
						continue;
					}

					// Only the top-level call publishes the current line in App._g3 (and App._g2
					// further down); nested fragments leave the outer line visible there for later
					// use, such as the Select warning and the Set accessor handling.
					if (!isNested)
					{
						App._g3 = line;
					}

					if (trackingTime)
					{
						_g1248._g1262(line, "MainPass", filePath, isNested);
					}

					if (!isNested || forFinalOutput)
					{
						_g3810._g3829 = _g3810._g3828(line);
					}

					// While a default namespace block is open, top-level non-blank lines get one
					// extra _g3894._g3902 so they sit inside its braces. Directive lines are left
					// alone, as are comment lines that carry '#', "ORIGINAL LINE: " or App._g68
					// after the marker, and the "Namespace Global" statements themselves.
					if (pass.Copyright_LorriVik_g4851 && !isNested && line.TrimStart().Length > 0)
					{
						if (line.IndexOf('#') <= -1 || !_g3810._g3833(line, 0, '#', true))
						{
							if (_g815._g817(line, '/') && _g815._g819(line, App._g9))
							{
								if (!_g3810._g3833(line.TrimStart(new char[]{'/'}), 0, '#', true) && !_g815._g819(line, App._g9 + "ORIGINAL LINE: ") && !_g815._g819(line, App._g9 + App._g68))
								{
									line = _g3894._g3902 + line;
								}
							}
							else if (_g815._g823(line, "Namespace Global") > -1)
							{
								if (!_g3810._g3832(line.TrimStart(), "Namespace Global") && !_g3810._g3833(line, 0, "Namespace Global.", true, true, false))
								{
									line = _g3894._g3902 + line;
								}
							}
							else
							{
								line = _g3894._g3902 + line;
							}
						}
					}

					if (line.Length > 0)
					{
						// When option _g1097 is off and a namespace is open, the line gets an
						// extra _g3881 prefix equal to the number of dot-separated parts in _g2893
						// minus _g2883; for "A.B.C" at _g2883 1 that is _g3881(2).
						if (!Options.Copyright_LorriVik_g1076._g1097 && _g4885._g4584._g2883 > 0)
						{
							// namespaces are not nested
							line = _g3810.Copyright_LorriVik_g3881(_g4885._g4584._g2893.Split(new char[]{'.'}).Length - _g4885._g4584._g2883) + line;
						}

						// Lines written while the output points at the header builder are adjusted
						// by _g1026 using memberIndent.
						if (writeHeader && pass._g4832 == sbHeader)
						{
							_g974.Copyright_LorriVik_g1026(ref line, memberIndent);
						}
					}

					// While a class, structure, interface or method header still waits for its
					// base list or opening brace, comment lines and blank lines are held back in
					// _g4848. They are written after the brace, so they never land between the
					// header and its base clause.
					if (pass._g4840 || pass.Copyright_LorriVik_g4841 || pass._g4842 || pass.Copyright_LorriVik_g4826.Copyright_LorriVik_g3611)
					{
						if (_g3810._g3833(line, 0, App._g9, true, true, true))
						{
							pass._g4848 = pass._g4848 + "\r\n" + line;
							continue;
						}

						if (line.Trim().Length == 0)
						{
							pass._g4848 += "\r\n";
							continue;
						}
					}

					// Under the method object's _g3633 mode, _g4549 may rewrite the line or tell
					// the loop to drop it.
					if (pass.Copyright_LorriVik_g4826._g3633)
					{
						bool skipLine;
						pass.Copyright_LorriVik_g4826._g4549(ref line, out skipLine);
						if (skipLine)
						{
							continue;
						}
					}

					// lineDone stops the remaining rewrites once a branch has produced final text;
					// the line itself is still emitted by the output tail.
					bool lineDone = false;

					// Comment lines get no semicolon and are adjusted by _g3885 with the option
					// width times the With depth.
					if (_g3810._g3833(line, 0, App._g9, true, true, true))
					{
						needsSemicolon = false;

						if (pass._g4829.Count > 0)
						{
							line = _g3810._g3885(line, Options._g874._g899 * pass._g4829.Count);
						}

						// A leading comment block recognised by _g2709 opens the default namespace
						// without extra indentation, while a "///" comment opens it with
						// indentation, so both end up inside the namespace.
						if (!pass._g4850 && _g2697._g2709(line, source, sourceIndex))
						{
							OpenDefaultNamespace(ref line, pass, false, writeHeader, sbHeader);
						}
						else if (_g815._g819(line, "///"))
						{
							OpenDefaultNamespace(ref line, pass, true, writeHeader, sbHeader);
						}
					}
					else
					{
						if (!isNested)
						{
							App._g2 = line;
						}

						// Blank lines skip all conversion and are emitted as they are, without a
						// semicolon.
						if (line.Trim().Length == 0)
						{
							needsSemicolon = false;
						}
						else
						{
							_g849._g178();

							// Any trailing comment is split off into comment, so the rewrites
							// below only see code; it is appended again when the line is written.
							Copyright_LorriVik_g3021._g3077(ref line, out comment);

							// A line at which _g4396 starts a skip block is dropped, and from then
							// on the test is no longer attempted.
							if (!skipBlockStarted && _g4378.Copyright_LorriVik_g4396(line, ref skipBlockStarted))
							{
								continue;
							}

							// Both member maps (_g5052, _g4583) get a first look at the raw line,
							// told whether the pass is inside a method body.
							_g5052._g4584._g183(ref line, pass._g4844);
							_g4583._g4584._g183(ref line, pass._g4844);

							_g4177._g4218(ref line);
							_g4177._g4222(ref line);

							// A line that is only "{", or that begins with '}', needs no
							// semicolon; every other line goes through _g4108 and needs one unless
							// the enum-body flag _g4843 is set.
							if (line.IndexOf('{') > -1 && line.Trim() == "{" || line.IndexOf('}') > -1 && _g3810._g3833(line, 0, '}', true))
							{
								needsSemicolon = false;
							}
							else
							{
								_g4078._g4108(ref line);

								if (pass._g4843)
								{
									needsSemicolon = false;
								}
								else
								{
									needsSemicolon = true;
								}

								// The three alias dictionaries filled from import statements by
								// _g4688 are applied here; the _g4156 calls near the end of the
								// line run over _g4824 and _g4823 again.
								_g5052._g4584._g4155(ref line, pass._g4823);
								_g5052._g4584._g4155(ref line, pass._g4824);
								_g5052._g4584._g4155(ref line, pass._g4825);

								// Lines beginning with "Imports " skip these member and type
								// replacements and reach ConvertImportsStatement unchanged.
								if (!_g3810._g3833(line, 0, "Imports ", true, true, true))
								{
									_g4480._g4503(ref line);
									MemberReplacements._g2692(ref line, source, sourceIndex);
									MemberReplacements.Copyright_LorriVik_g2691(ref line);
									TypeReplacements.Copyright_LorriVik_g841(ref line, false);
								}

								_g1297.Copyright_LorriVik_g1336(ref line);

								// A DllImport-style line taken by _g1287 is dropped here (it is
								// emitted after the loop); otherwise attributes are stripped into
								// attributes and pass._g4847 is set when one of them is DllImport.
								if (_g4378._g4402(line))
								{
									if (_g1264._g1287(line, filePath, dllImportLines))
									{
										continue;
									}

									bool attributesOnly;
									ExtractAttributes(ref line, out attributes, ref pass._g4847, ref needsSemicolon, out attributesOnly);
									if (attributesOnly)
									{
										lineDone = true;
									}
								}

								// ConvertPreprocessorDirective returns true for any line starting
								// with '#', and then no statement conversion runs; such a line is
								// still written by the output tail.
								if (!lineDone && !ConvertPreprocessorDirective(ref line, ref pass, sbHeader, source, sourceIndex, loc, outerPasses, outerTypeStates, writeHeader, ref needsSemicolon, ref comment))
								{
									// Exits, returns and throws are reported to _g5052 before
									// ConvertBlockKeyword rewrites the text, because the report
									// matches the keywords in their original form.
									HandleExitStatement(line, pass);

									bool blockHandled;
									bool lineFinished;
									// blockHandled means the line was a block keyword (End, Exit,
									// Else, Try and similar) and is excluded from general
									// conversion; lineFinished drops the line from the output.
									ConvertBlockKeyword(ref line, pass, out blockHandled, out lineFinished, sbCode, sbHeader, source, sourceIndex, ref currentIndex, out methodEnded, out classEnded, out structureEnded, out interfaceEnded, ref needsSemicolon, ref openBrace, ref closingNeeded, ref closedBlock, ref caseBreakNeeded, writeHeader, ref isGetter, ref isSetter, ref declareInHeader, ref memberIndent, ref returnToCode);

									if (lineFinished)
									{
										continue;
									}

									// Inside With blocks the line is adjusted by _g3885 for the
									// With depth, and non-keyword lines get the innermost With
									// target through _g4268.
									if (pass._g4829.Count > 0)
									{
										line = _g3810._g3885(line, Options._g874._g899 * pass._g4829.Count);

										if (!blockHandled)
										{
											_g4177._g4268(ref line, pass._g4829.Peek());
										}
									}

									// General conversion runs for ordinary lines, and also for
									// block-keyword lines while a method header's opening brace is
									// still deferred, so a header followed at once by End Sub
									// still reaches OpenMethodBody.
									if (!blockHandled || pass.Copyright_LorriVik_g4826.Copyright_LorriVik_g3611)
									{
										// After a method ends under option _g1133, header writing
										// is switched off for a type with _g4904 under option
										// _g1131; otherwise it goes back to headerEnabled, undoing
										// a template method's switch-off.
										if (methodEnded && Options.Copyright_LorriVik_g1076._g1133)
										{
											if (Options.Copyright_LorriVik_g1076.Copyright_LorriVik_g1131 && _g4885._g4584._g4904)
											{
												writeHeader = false;
											}
											else
											{
												writeHeader = headerEnabled;
											}
										}

										string originalLine;
										// originalLine (the result of _g4454) is only computed
										// outside method bodies and enums; when it is empty and
										// the current type is not an interface, _g4256 may fill it
										// in and change the line.
										if (pass._g4844 || pass._g4843)
										{
											originalLine = "";
										}
										else
										{
											originalLine = _g4378._g4454(line);
											if (originalLine.Length == 0 && _g4885._g4584._g2880 != _g332.InterfaceType)
											{
												_g4177.Copyright_LorriVik_g4256(ref line, ref originalLine);
											}
										}

										// While the method object's deferred-brace flag is set,
										// this line either starts the body or is a
										// constructor-chaining call that OpenMethodBody turns into
										// an initializer list; either way it ends this line's
										// processing.
										if (pass.Copyright_LorriVik_g4826.Copyright_LorriVik_g3611)
										{
											bool bodyOpened;
											OpenMethodBody(ref line, pass, sbHeader, source, sourceIndex, writeHeader, ref comment, out bodyOpened);
											if (bodyOpened)
											{
												continue;
											}
										}
										else if (pass._g4842)
										{
											bool inheritsHandled;
											ProcessInterfaceInherits(ref line, pass, source, sourceIndex, ref comment, out inheritsHandled);
											if (inheritsHandled)
											{
												continue;
											}
										}
										else if (pass._g4840 || pass.Copyright_LorriVik_g4841)
										{
											bool inheritsHandled;
											ProcessInheritsOrImplements(ref line, pass, source, sourceIndex, ref comment, out inheritsHandled);
											if (inheritsHandled)
											{
												continue;
											}
										}

										// Inside an enum body only the enum member rewrites run,
										// using the enum info that _g4707 stored in _g4652.
										if (pass._g4843 && line.Trim().Length > 0)
										{
											_g4177.Copyright_LorriVik_g4231(ref line, source, sourceIndex, pass._g4652);
											_g974._g1017(ref line);
										}
										else
										{
											bool interfaceMethodHandled = false;
											// Inside an interface type, lines classified as method
											// headers are turned into pure virtual declarations.
											if (_g4885._g4584._g2880 == _g332.InterfaceType && _g4378._g4407(line, originalLine, source, sourceIndex, true) == Copyright_LorriVik_g4376.MethodHeader)
											{
												statementKind = Copyright_LorriVik_g4376.MethodHeader;
												bool interfaceLineFinished;
												bool interfaceAborted;
												ConvertInterfaceMethodHeader(ref line, pass, source, ref currentIndex, isNested, filePath, writeHeader, pass._g4832 == sbHeader, ref needsSemicolon, ref comment, out templateParameters, out templateConstraints, out interfaceLineFinished, declaredTypes, out interfaceAborted);
												// An aborted signature conversion keeps the line as
												// it stands and stops further rewriting; a finished
												// one drops the line from the output.
												if (interfaceAborted)
												{
													lineDone = true;
												}
												else if (interfaceLineFinished)
												{
													continue;
												}

												interfaceMethodHandled = true;
											}

											if (!interfaceMethodHandled)
											{
												_g4177._g4244(ref line);
												Copyright_LorriVik_g4676._g4709(ref line, pass);
												_g4787._g4793(ref line, source, sourceIndex, pass);
												Copyright_LorriVik_g4676._g4710(ref line);

												// Inside a method body every line counts as Other,
												// so no statement there can reach the type, field or
												// method header cases below.
												if (pass._g4844)
												{
													statementKind = Copyright_LorriVik_g4376.Other;
												}
												else
												{
													statementKind = _g4378._g4407(line, originalLine, source, sourceIndex, false);
												}

												if (statementKind != Copyright_LorriVik_g4376.Other)
												{
													// Under the option checked here, an automatic
													// property is first expanded by _g4252, which can
													// change statementKind; originalLine is recomputed
													// because the text changed.
													if (statementKind == Copyright_LorriVik_g4376.AutomaticProperty && Options._g610.Copyright_LorriVik_g616)
													{
														_g4177._g4252(ref line, ref statementKind);
														originalLine = _g4378._g4454(line);
													}

													switch (statementKind)
													{
														// An automatic property is handled wholly by _g4276
														// (which may advance currentIndex) and the header
														// line itself is never written.
														case Copyright_LorriVik_g4376.AutomaticProperty:
															_g4177.Copyright_LorriVik_g4276(line, source, ref currentIndex);
															continue;

														// Abstract members get their signature converted
														// without a body; lineFinished drops the line, and
														// an abort leaves it as it is.
														case Copyright_LorriVik_g4376.AbstractMethodHeader:
														{
															bool abstractLineFinished;
															bool abstractAborted;
															ConvertAbstractMethodHeader(ref line, pass, source, ref currentIndex, originalLine, isNested, ref needsSemicolon, ref comment, out templateParameters, out templateConstraints, out abstractLineFinished, out abstractAborted);
															if (abstractLineFinished)
															{
																continue;
															}
															if (abstractAborted)
															{
																lineDone = true;
															}
															break;
														}

														// Delegates become std::function aliases; the
														// enclosing-type-qualified name is added to
														// declaredTypes.
														case Copyright_LorriVik_g4376.DelegateDeclaration:
														{
															bool delegateAborted;
															ConvertDelegateDeclaration(ref line, pass, sbHeader, isNested, originalLine, writeHeader, ref templateParameters, ref templateConstraints, declaredTypes, out delegateAborted);
															if (delegateAborted)
															{
																lineDone = true;
															}
															break;
														}

														// Older API declarations get a __declspec(dllimport)
														// prefix after the _g3828 prefix, and a DllImport
														// warning is written into the output; precedingLine
														// is reset, so nothing is written before this line.
														case Copyright_LorriVik_g4376.OlderStyleAPIDeclaration:
															Copyright_LorriVik_g4676._g4700(originalLine, ref line, out precedingLine);
															line = _g3810._g3828(line) + "__declspec(dllimport) " + line.TrimStart();
															_g2697._g2720(pass._g4832, _g362.DllImportConversion_DotNetToCPlus);
															precedingLine = "";
															break;

														case Copyright_LorriVik_g4376.MethodHeader:
														{
															// A comment holding the _g4818 marker is discarded
															// so it does not follow the converted header.
															if (comment.Contains(_g4818))
															{
																comment = "";
															}

															bool methodLineFinished;
															bool methodAborted;
															// Method headers may set declareInHeader,
															// memberIndent and openBrace, and may switch
															// writeHeader; a finished line is dropped and an
															// abort keeps it as it is.
															ConvertMethodHeader(ref line, pass, source, sourceIndex, ref currentIndex, ref attributes, originalLine, ref declareInHeader, ref memberIndent, ref needsSemicolon, ref openBrace, ref templateParameters, ref templateConstraints, isNested, ref writeHeader, headerEnabled, out methodLineFinished, out methodAborted);
															if (methodLineFinished)
															{
																continue;
															}
															if (methodAborted)
															{
																lineDone = true;
															}
															break;
														}

														// Classes and modules share one converter;
														// _g849._g140 runs first, and the type name is read
														// back from the type state that the converter just
														// pushed.
														case Copyright_LorriVik_g4376.ClassHeader:
														case Copyright_LorriVik_g4376.ModuleHeader:
															_g849._g140();
															ConvertClassOrModuleHeader(ref line, statementKind, pass, originalLine, sbHeader, source, sourceIndex, headerEnabled, ref writeHeader, ref classStarted, ref needsSemicolon);
															declaredTypes.Add(_g4885._g4584.Copyright_LorriVik_g2896);
															lineDone = true;
															break;

														case Copyright_LorriVik_g4376.StructureHeader:
															_g849._g140();
															ConvertStructureHeader(ref line, pass, originalLine, sbHeader, headerEnabled, ref writeHeader, ref structureStarted, ref needsSemicolon);
															declaredTypes.Add(_g4885._g4584.Copyright_LorriVik_g2896);
															lineDone = true;
															break;

														case Copyright_LorriVik_g4376.InterfaceHeader:
															ConvertInterfaceHeader(ref line, pass, sbHeader, originalLine, writeHeader, ref needsSemicolon, ref interfaceStarted);
															declaredTypes.Add(_g4885._g4584.Copyright_LorriVik_g2896);
															lineDone = true;
															break;

														// Enum headers open the default namespace if that
														// has not been decided yet, open a brace and set
														// enumStarted; an enum outside any type gets an
														// "export " prefix when modules (_g1144._g1150) are
														// on.
														case Copyright_LorriVik_g4376.EnumHeader:
															if (!pass._g4850)
															{
																OpenDefaultNamespace(ref line, pass, true, writeHeader, sbHeader);
															}

															enumStarted = true;
															Copyright_LorriVik_g4676._g4707(originalLine, ref line, _g4885._g4584._g2899, declaredTypes, out pass._g4652);
															openBrace = true;
															needsSemicolon = false;
															if (_g1144._g1150 && _g4885._g4584._g2879 == 0)
															{
																line = _g3810._g3828(line) + "export " + line.TrimStart();
															}

															lineDone = true;
															break;

														// Custom events produce a warning, and the header
														// through the matching end line is rewritten with
														// _g3065 by ConvertCustomEvent.
														case Copyright_LorriVik_g4376.CustomEvent:
															ConvertCustomEvent(ref line, source, sourceIndex);
															lineDone = true;
															break;

														// Event declarations are not converted: a warning is
														// raised and the line is replaced by its _g3065
														// form.
														case Copyright_LorriVik_g4376.EventDeclaration:
															_g2697._g2719(_g362.NoEvents_VBToCPlus);
															line = Copyright_LorriVik_g3021._g3065(line);
															lineDone = true;
															break;

														// Fields set isDeclaration so the later member
														// rewrites treat the line as a declaration.
														case Copyright_LorriVik_g4376.FieldDeclaration:
														{
															isDeclaration = true;
															bool fieldLineFinished;
															ConvertFieldDeclaration(ref line, pass, source, ref currentIndex, sbHeader, originalLine, writeHeader, loc, out fieldLineFinished);
															if (fieldLineFinished)
															{
																continue;
															}
															break;
														}

														// Imports statements may be removed entirely
														// (dropping the line) or become typedef or using
														// text.
														case Copyright_LorriVik_g4376.ImportsStatement:
														{
															bool importsLineFinished;
															ConvertImportsStatement(ref line, pass, writeHeader, sbHeader, loc, filePath, declaredTypes, ref needsSemicolon, out importsLineFinished);
															if (importsLineFinished)
															{
																continue;
															}
															lineDone = true;
															break;
														}

														// Namespace statements open brace blocks; dotted
														// names without option _g1097 are written out in
														// full and the line itself is dropped.
														case Copyright_LorriVik_g4376.NamespaceStatement:
														{
															bool namespaceLineFinished;
															ConvertNamespaceStatement(ref line, pass, writeHeader, sbHeader, ref openBrace, ref needsSemicolon, out namespaceLineFinished);
															if (namespaceLineFinished)
															{
																continue;
															}
															lineDone = true;
															break;
														}
													}
												}

												// Only lines that no header branch finished continue
												// to the statement rewrites.
												if (!lineDone)
												{
													if (statementKind == Copyright_LorriVik_g4376.Other || statementKind == Copyright_LorriVik_g4376.FieldDeclaration)
													{
														_g4177._g4183(ref line);
													}

													// Any Other statement sets the in-body flag, so the
													// lines after it are no longer classified as
													// declarations.
													if (statementKind == Copyright_LorriVik_g4376.Other)
													{
														pass._g4844 = true;

														// Local declarations pass through the _g5052 and
														// _g4583 declaration hooks before
														// ConvertLocalDeclaration; tuples and some static or
														// loop variables finish there.
														bool isLocalDeclaration = _g4378.Copyright_LorriVik_g4406(line);
														_g5052._g4584._g1307(ref line, isLocalDeclaration);
														_g5052._g4584._g182(ref line, isLocalDeclaration);
														_g4583._g4584._g182(ref line, isLocalDeclaration);

														if (isLocalDeclaration)
														{
															isDeclaration = true;
															bool declarationFinished;
															bool isTupleDeclaration;
															ConvertLocalDeclaration(ref line, pass, source, sourceIndex, ref currentIndex, writeHeader, out declarationFinished, out isTupleDeclaration);
															if (declarationFinished)
															{
																needsSemicolon = false;
																lineDone = true;
															}
														}

														if (!lineDone)
														{
															// The method object gets a look at the statement
															// together with the size of the _g4830 stack.
															pass.Copyright_LorriVik_g4826._g3650(ref line, source, sourceIndex, pass._g4830.Count);

															if (!isLocalDeclaration)
															{
																// Statement keywords are matched on the first word
																// against the keyword-constant class; each branch
																// pushes or pops block records and _g4820 scopes in
																// step with its closing keyword.
																string innerLine = line.TrimStart();
																string firstWord = _g2525._g2535(innerLine, 0);
																// This branch opens an IfBlock: the record is
																// pushed, the line is rewritten by _g4205, a _g4820
																// scope is pushed, and the tracker is told when it
																// is active; the brace is written after the line.
																if (firstWord == Copyright_LorriVik_g3921._g3988)
																{
																	pass.Copyright_LorriVik_g4831.Add(new _g3669(_g3668.IfBlock));
																	_g4177._g4205(ref line);
																	pass._g4820._g3699();
																	if (pass._g4838)
																	{
																		pass.Copyright_LorriVik_g4821._g3699(true);
																	}

																	conditionalStatement = true;
																	openBrace = true;
																	needsSemicolon = false;
																}
																else if (firstWord == Copyright_LorriVik_g3921.Copyright_LorriVik_g3946)
																{
																	_g4177.Copyright_LorriVik_g4206(ref line);
																	closingNeeded = true;
																	pass._g4820._g3700(pass._g4832);
																	pass._g4820._g3699();
																	if (pass._g4838)
																	{
																		pass.Copyright_LorriVik_g4821._g4134(false);
																	}

																	conditionalStatement = true;
																	openBrace = true;
																	needsSemicolon = false;
																}
																else if (firstWord == Copyright_LorriVik_g3921._g3982)
																{
																	if (_g3810._g3833(innerLine, 0, Copyright_LorriVik_g3921._g3983, false, false, true))
																	{
																		pass.Copyright_LorriVik_g4831.Add(new _g3669(_g3668.ForBlock));
																		pass._g4820._g3699();

																		string loopVariable;
																		bool loopVariableDeclared;
																		bool forEachFinished;
																		Copyright_LorriVik_g4676._g4699(ref line, pass, source, sourceIndex, out loopVariable, out loopVariableDeclared, out forEachFinished);
																		openBrace = true;
																		needsSemicolon = false;

																		pass.Copyright_LorriVik_g4826._g3653(loopVariableDeclared, loopVariable, source, sourceIndex, ref lineAfterBrace);

																		if (forEachFinished)
																		{
																			lineDone = true;
																		}
																	}
																	else
																	{
																		pass.Copyright_LorriVik_g4831.Add(new _g3669(_g3668.ForBlock));
																		pass._g4820._g3699();
																		string conditionSummary;
																		string initialExpression;
																		_g4177._g4229(ref line, pass._g4820._g3697, source, sourceIndex, pass._g4832, out conditionSummary, out initialExpression);
																		if (initialExpression.Length > 0)
																		{
																			_g4177._g4258(ref line, initialExpression, ref conditionSummary, source, sourceIndex, pass._g4832);
																		}

																		pass.Copyright_LorriVik_g4826._g3615.Push("ignore");
																		openBrace = true;
																		needsSemicolon = false;
																	}
																}
																else if (firstWord == Copyright_LorriVik_g3921._g4008)
																{
																	pass._g4820._g3700(pass._g4832);
																	line = _g3810._g3828(line) + "}";
																	closedBlock = _g3668.ForBlock;
																	pass.Copyright_LorriVik_g4826._g3615.Pop();
																	needsSemicolon = false;
																	lineDone = true;
																}
																else if (firstWord == Copyright_LorriVik_g3921._g4047)
																{
																	pass._g4820._g3699();
																	_g4177._g4209(ref line, source, sourceIndex, pass._g4832);
																	string conditionSummary;
																	_g974._g1067(line, out conditionSummary);
																	pass.Copyright_LorriVik_g4831.Add(new _g3669(_g3668.WhileBlock, conditionSummary));
																	conditionalStatement = true;
																	openBrace = true;
																	needsSemicolon = false;
																}
																else if (firstWord == Copyright_LorriVik_g3921._g3942)
																{
																	if (_g3810._g3833(innerLine, 0, Copyright_LorriVik_g3921._g3944, false, false, true) || _g3810._g3833(innerLine, 0, Copyright_LorriVik_g3921._g3943, false, false, true))
																	{
																		pass._g4820._g3699();
																		pass._g4827.Push(false);
																		_g4177._g4209(ref line, source, sourceIndex, pass._g4832);
																		string conditionSummary;
																		_g974._g1067(line, out conditionSummary);
																		_g3669 doLoop = new _g3669(_g3668.DoBlock, conditionSummary);
																		pass.Copyright_LorriVik_g4831.Add(doLoop);
																		conditionalStatement = true;
																		openBrace = true;
																		needsSemicolon = false;
																	}
																	else if (innerLine == Copyright_LorriVik_g3921._g3942)
																	{
																		pass._g4820._g3699();
																		pass.Copyright_LorriVik_g4831.Add(new _g3669(_g3668.DoBlock));
																		pass._g4827.Push(true);
																		line = _g3810.Copyright_LorriVik_g3851(line, Copyright_LorriVik_g3921._g3942, "do", false, false, true);
																		openBrace = true;
																		needsSemicolon = false;
																		lineDone = true;
																	}
																}
																else if (firstWord == Copyright_LorriVik_g3921._g3997)
																{
																	if (_g3810._g3833(innerLine, 0, Copyright_LorriVik_g3921._g3998, false, false, true))
																	{
																		_g4177._g4207(ref line);
																		if (pass._g4827.Count > 0)
																		{
																			pass._g4827.Pop();
																		}

																		conditionalStatement = true;
																		closedBlock = _g3668.DoBlock;
																	}
																	else if (_g3810._g3833(innerLine, 0, Copyright_LorriVik_g3921._g3999, false, false, true))
																	{
																		_g4177._g4208(ref line);
																		if (pass._g4827.Count > 0)
																		{
																			pass._g4827.Pop();
																		}

																		pass._g4820._g3700(pass._g4832);
																		conditionalStatement = true;
																		closedBlock = _g3668.DoBlock;
																	}
																	else if (innerLine == Copyright_LorriVik_g3921._g3997)
																	{
																		if (pass._g4827.Count > 0 && pass._g4827.Pop())
																		{
																			line = _g3810.Copyright_LorriVik_g3851(line, Copyright_LorriVik_g3921._g3997, "} while (true);", false, false, true);
																		}
																		else
																		{
																			line = _g3810.Copyright_LorriVik_g3851(line, Copyright_LorriVik_g3921._g3997, "}", false, false, true);
																		}
																		pass._g4820._g3700(pass._g4832);

																		closedBlock = _g3668.DoBlock;
																		needsSemicolon = false;
																		lineDone = true;
																	}
																}
																else if (firstWord == Copyright_LorriVik_g3921._g3929)
																{
																	bool caseFinished;
																	ConvertCaseStatement(ref line, pass, ref needsSemicolon, ref openBrace, ref closingNeeded, ref caseBreakNeeded, out caseFinished);
																	if (caseFinished)
																	{
																		lineDone = true;
																	}
																}
																else if (firstWord == "Select")
																{
																	pass._g4820._g3699();

																	needsSemicolon = false;

																	pass._g4834 = true;
																	bool convertedToSwitch;
																	_g4177.Copyright_LorriVik_g4241(ref line, source, sourceIndex, pass._g4828, pass._g4829, ref openBrace, out convertedToSwitch);
																	pass.Copyright_LorriVik_g4831.Add(new _g3669(_g3668.SelectBlock, convertedToSwitch));

																	// When _g4241 reports this flag, the line is either
																	// replaced by the _g3065 form of App._g2 with a
																	// one-time Select warning (when the _g2697 check
																	// passes) or dropped.
																	if (convertedToSwitch)
																	{
																		if (_g2697.Copyright_LorriVik_g2716(_g362.SelectCase_VBSource))
																		{
																			_g2697._g2719(_g362.SelectCase_VBSource);
																			line = Copyright_LorriVik_g3021._g3065(App._g2);
																			lineDone = true;
																		}
																		else
																		{
																			continue;
																		}
																	}
																}
																else if (firstWord == Copyright_LorriVik_g3921.Copyright_LorriVik_g3931)
																{
																	pass._g4820._g3700(pass._g4832);
																	pass._g4820._g3699();
																	Copyright_LorriVik_g4676._g4692(ref line, pass);
																	closingNeeded = true;
																	openBrace = true;
																	needsSemicolon = false;
																	if (pass._g4838)
																	{
																		pass.Copyright_LorriVik_g4821._g4134(false);
																	}
																}
																else if (firstWord == Copyright_LorriVik_g3921._g4042)
																{
																	line = _g3810.Copyright_LorriVik_g3851(line, Copyright_LorriVik_g3921._g4042, "throw", false, false, true);
																	if (pass._g4838)
																	{
																		pass.Copyright_LorriVik_g4821._g4133 = false;
																	}
																}
																else if (firstWord == Copyright_LorriVik_g3921._g4050)
																{
																	ConvertWithStatement(ref line, pass, source, sourceIndex, writeHeader);
																	continue;
																}
																else if (firstWord == Copyright_LorriVik_g3921.Copyright_LorriVik_g4026)
																{
																	line = _g3810.Copyright_LorriVik_g3851(line, Copyright_LorriVik_g3921.Copyright_LorriVik_g4026 + " ", "", false, false, true);
																}
																else if (_g3810._g3832(firstWord, Copyright_LorriVik_g3921._g4053))
																{
																	_g2697._g2719(_g362.YieldKeyword_VBToCPlus);
																}
																else if (firstWord == "Resume")
																{
																	line = _g3810.Copyright_LorriVik_g3851(line, "Resume ", "goto ", false, false, true);
																	lineDone = true;
																}
																else if (_g3810._g3833(innerLine, 0, "On Error GoTo", false, false, true))
																{
																	_g2697._g2719(_g362.OnErrorGoTo_VBToCPlus);
																	needsSemicolon = false;
																	lineDone = true;
																}
																else if (_g815._g818(innerLine, ':'))
																{
																	needsSemicolon = false;
																	lineDone = true;
																}
																else if (firstWord == "Call")
																{
																	line = _g3810._g3828(line) + innerLine.Substring("Call".Length).TrimStart();
																}
																else if (firstWord == Copyright_LorriVik_g3921._g4040)
																{
																	needsSemicolon = false;

																	if (Options.Copyright_LorriVik_g1076._g1093)
																	{
																		int start = _g3810.Copyright_LorriVik_g3856(line, "SyncLock", 0, true);
																		string lockExpression = line.Substring(start + "SyncLock".Length).Trim();
																		string spaces;
																		// A target of "this" is replaced by _g974's lock
																		// object name, or by "lock_object" when that is
																		// empty; this matches the "lock_object" field that
																		// ConvertClassOrModuleHeader can insert.
																		if (lockExpression == "this")
																		{
																			string lockObject = _g974.Copyright_LorriVik_g991;
																			if (lockObject.Length > 0)
																			{
																				lockExpression = lockObject;
																			}
																			else
																			{
																				lockExpression = "lock_object";
																			}
																		}

																		line = _g3810._g3828(line) + "{";

																		// The inserted lock line is indented two steps past
																		// the _g3828 prefix when writeHeader is set and one
																		// step otherwise.
																		if (writeHeader)
																		{
																			spaces = _g3810._g3828(line) + _g3894._g3902 + _g3894._g3902;
																		}
																		else
																		{
																			spaces = _g3810._g3828(line) + _g3894._g3902;
																		}

																		source.Insert(sourceIndex + 1, spaces + "std::scoped_lock<std::mutex> lock(" + lockExpression + ")");
																		lineDone = true;
																	}
																	else
																	{
																		_g2697._g2719(_g362.MultithreadLocking_VBToCPlus);
																	}
																}
																else if (firstWord == Copyright_LorriVik_g3921.Copyright_LorriVik_g4046)
																{
																	pass._g4820._g3699();

																	string usingDeclaration;
																	string usingSummary;
																	Copyright_LorriVik_g4676._g4689(ref line, out usingDeclaration, out usingSummary);
																	pass.Copyright_LorriVik_g4831.Add(new _g3669(_g3668.UsingBlock, usingSummary));

																	_g2697._g2712(pass._g4832);

																	if (usingDeclaration.Length > 0)
																	{
																		pass._g4832.Append(usingDeclaration);
																	}

																	continue;
																}
																else
																{
																	_g4078._g4097(ref line, source, ref currentIndex);
																}
															}

															// Two keyword constants trigger "no equivalent"
															// warnings for handler attachment and removal; the
															// line is still converted.
															if (!lineDone)
															{
																if (_g3810.Copyright_LorriVik_g3856(line, Copyright_LorriVik_g3921._g3922, 0, true) > -1)
																{
																	_g2697._g2719(_g362.NoEquivalentToAddHandler_VBToCPlus);
																}

																if (_g3810.Copyright_LorriVik_g3856(line, Copyright_LorriVik_g3921._g4030, 0, true) > -1)
																{
																	_g2697._g2719(_g362.NoEquivalentToRemoveHandler_VBToCPlus);
																}

																pass.Copyright_LorriVik_g4826._g3654(ref line);

																// _g1024 may finish the line on its own, without a
																// semicolon.
																if (_g974._g1024(ref line))
																{
																	needsSemicolon = false;
																	lineDone = true;
																}
																else
																{
																	// Inside a property setter, the setter's declared
																	// parameter name (or "Value" when none was recorded)
																	// is renamed to "value".
																	if (pass.Copyright_LorriVik_g4826._g3618)
																	{
																		if (pass.Copyright_LorriVik_g4826._g3619.Length > 0)
																		{
																			line = _g3810._g3852(line, pass.Copyright_LorriVik_g4826._g3619, "value", true, false);
																		}
																		else
																		{
																			line = _g3810._g3852(line, "Value", "value", true, true);
																		}
																	}

																	_g4177._g4189(ref line);
																}
															}
														}
													}

													if (!lineDone)
													{
														if (statementKind == Copyright_LorriVik_g4376.Other)
														{
															// Inside a With block the type state's _g4908 target
															// is applied to the line by _g462.
															string withTarget = _g4885._g4584._g4908;
															if (withTarget.Length > 0)
															{
																Copyright_LorriVik_g461._g462(ref line, withTarget);
															}

															// The member-access rewrites of _g1297 run only on
															// lines containing a dot, and _g1362 may set
															// extraIncludeNeeded.
															if (line.IndexOf('.') > -1)
															{
																_g1297._g1364(ref line, isDeclaration, pass._g4832);
																_g1297._g1362(ref line, pass._g4833, ref extraIncludeNeeded);
																_g1297._g1363(ref line);
																_g1297._g1330(ref line);
																_g1297._g1332(ref line);
																_g1297._g1329(ref line);
															}

															// Inside an operator method with a recorded
															// parameter name _g4543, that name is replaced by
															// "this"; ConvertMethodHeader also removes "static "
															// from such headers.
															if (pass.Copyright_LorriVik_g4826 != null && pass.Copyright_LorriVik_g4826._g3612 && pass.Copyright_LorriVik_g4826._g4543.Length > 0)
															{
																line = _g3810._g3852(line, pass.Copyright_LorriVik_g4826._g4543, "this", true, true);
															}

															// Lines inside structure types get the _g1013
															// rewrite.
															if (_g4885._g4584._g2880 == _g332.DotNetStructType)
															{
																_g974._g1013(ref line);
															}
														}

														// A return statement clears an active tracker's
														// _g4133 and is passed to the method object's
														// _g4548.
														if (statementKind == Copyright_LorriVik_g4376.Other && _g3810._g3833(line, 0, "return ", true, false, true))
														{
															if (pass._g4838)
															{
																pass.Copyright_LorriVik_g4821._g4133 = false;
															}

															if (pass.Copyright_LorriVik_g4826 != null)
															{
																pass.Copyright_LorriVik_g4826._g4548(ref line);
															}
														}

														// The main expression rewrites run only for
														// statements and fields; each dot, digit, brace or
														// parenthesis test is a cheap precheck before the
														// heavier rewrite.
														if (statementKind == Copyright_LorriVik_g4376.Other || statementKind == Copyright_LorriVik_g4376.FieldDeclaration)
														{
															_g1297.Copyright_LorriVik_g1361(ref line);
															Copyright_LorriVik_g4676._g4715(ref line, pass._g4832, pass, isNested);
															if (line.IndexOf('0') > -1)
															{
																_g4177.Copyright_LorriVik_g4261(ref line);
															}
															if (line.IndexOf('{') > -1)
															{
																Copyright_LorriVik_g4676._g4702(ref line, isDeclaration, pass.Copyright_LorriVik_g4826);
															}

															_g974._g1029(ref line);

															_g4177._g4232(ref line);
															_g4177._g4233(ref line);
														}

														// At top level every converted line is registered
														// through _g1164 with the file path and declared
														// types; nested fragments are skipped.
														if (!isNested)
														{
															Copyright_LorriVik_g1151._g1164(line, filePath, writeHeader, pass._g4832 == sbHeader, declaredTypes, statementKind == Copyright_LorriVik_g4376.MethodHeader);
														}

														_g4480._g707(ref line, isDeclaration);
														_g4290._g4323(ref line);
														if (statementKind == Copyright_LorriVik_g4376.Other || statementKind == Copyright_LorriVik_g4376.FieldDeclaration)
														{
															_g4290._g4332(ref line, statementKind, isDeclaration);
															_g3729._g3740(ref line, false);
															// Math::Floor is shortened to floor only when the
															// line already holds a ':' from scope conversion.
															if (line.IndexOf(':') > -1)
															{
																_g2759._g2773(ref line, "Math::Floor", "floor", 1);
															}

															// Inside a type, _g574 runs and the class name, base
															// type and With object are looked up from the type
															// state; outside a type all three are empty.
															if (_g4885._g4584._g2879 > 0)
															{
																_g4177._g574(ref line, false);
															}

															string containingClassName;
															string baseTypeName;
															string withObject;
															if (_g4885._g4584._g2879 > 0)
															{
																containingClassName = _g4885._g4584._g2887();
																baseTypeName = _g4885._g4584._g4907;
																withObject = _g4885._g4584._g4908;
															}
															else
															{
																containingClassName = "";
																baseTypeName = "";
																withObject = "";
															}

															// In classes whose base is Form or its qualified
															// name, DialogResult:: is fully qualified.
															if (line.IndexOf(':') > -1)
															{
																if (baseTypeName == "Form" || baseTypeName == "System.Windows.Forms.Form")
																{
																	line = _g3810._g3852(line, "DialogResult::", "System::Windows::Forms::DialogResult::", true, true);
																}
															}

															// The _g5052 member lookups run in order and may set
															// closingNeeded or add to appliedAttributes; _g5055
															// also gets the base type and With object.
															_g5052._g4584._g4972(ref line, pass._g4832, containingClassName, source, sourceIndex, isDeclaration, ref closingNeeded, needsSemicolon, appliedAttributes, pass);
															_g5052._g4584._g4973(ref line, pass._g4832, containingClassName, source, sourceIndex, isDeclaration, ref closingNeeded, needsSemicolon, appliedAttributes, pass);
															_g5052._g4584._g5055(ref line, pass._g4832, baseTypeName, withObject, containingClassName, source, sourceIndex, isDeclaration, ref closingNeeded, needsSemicolon, appliedAttributes, pass);

															if (line.IndexOf('.') > -1)
															{
																_g5052._g4584.Copyright_LorriVik_g5056(ref line, pass._g4832, containingClassName, source, sourceIndex, isDeclaration, ref closingNeeded, needsSemicolon, appliedAttributes, pass);
															}

															if (line.IndexOf('(') > -1)
															{
																Copyright_LorriVik_g4676.Copyright_LorriVik_g4691(ref line);
															}

															if (line.IndexOf('.') > -1)
															{
																_g4583._g4584._g179(ref line, isDeclaration, containingClassName);
															}

															Copyright_LorriVik_g4676._g4690(ref line);

															if (line.IndexOf('.') > -1)
															{
																_g4583._g4584._g4599(ref line, isDeclaration, containingClassName);

																if (line.IndexOf('(') > -1)
																{
																	_g4583._g4584._g4598(ref line, isDeclaration, containingClassName);
																}
															}

															if (line.IndexOf('(') > -1)
															{
																_g4583._g4584.Copyright_LorriVik_g4601(ref line, source, sourceIndex, pass, isDeclaration, containingClassName, ref closingNeeded, needsSemicolon);
															}

															if (line.IndexOf('.') > -1)
															{
																_g4583._g4584._g4600(ref line, pass._g4832, source, sourceIndex, isDeclaration, containingClassName, ref closingNeeded, needsSemicolon, pass);
															}
														}
													}
												}
											}

											if (!lineDone)
											{
												// Statement and field lines go through the _g4714,
												// _g4199 and conversion-helper rewrites; _g4703
												// below applies to every remaining kind.
												if (statementKind == Copyright_LorriVik_g4376.Other || statementKind == Copyright_LorriVik_g4376.FieldDeclaration)
												{
													if (line.IndexOf('.') > -1)
													{
														Copyright_LorriVik_g4676._g4714(ref line);
													}
													_g4177._g4199(ref line);
													Copyright_LorriVik_g4676.Copyright_LorriVik_g4701(ref line);
												}

												Copyright_LorriVik_g4676._g4703(ref line);

												if (statementKind == Copyright_LorriVik_g4376.Other || statementKind == Copyright_LorriVik_g4376.FieldDeclaration)
												{
													string containingClassName;
													if (_g4885._g4584._g2879 > 0)
													{
														containingClassName = _g4885._g4584._g2887();
													}
													else
													{
														containingClassName = "";
													}

													// Each of these _g5052 lookups may empty the line,
													// meaning the statement was consumed; the line is
													// then dropped without output.
													_g5052._g4584.Copyright_LorriVik_g5001(ref line, containingClassName, pass._g4832, source, sourceIndex, isDeclaration, ref closingNeeded, appliedAttributes, pass);
													if (line.Length == 0)
													{
														continue;
													}

													_g5052._g4584._g5002(ref line, containingClassName, pass._g4832, source, sourceIndex, isDeclaration, ref closingNeeded, appliedAttributes, pass);
													if (line.Length == 0)
													{
														continue;
													}

													if (line.IndexOf('.') > -1)
													{
														_g5052._g4584._g5067(ref line, containingClassName, pass._g4832, source, sourceIndex, isDeclaration, appliedAttributes, pass);
														if (line.Length == 0)
														{
															continue;
														}
													}

													if (statementKind == Copyright_LorriVik_g4376.Other)
													{
														_g5052._g4584._g5003(ref line, containingClassName, pass._g4832, source, sourceIndex, isDeclaration, ref closingNeeded, appliedAttributes, pass);
														if (line.Length == 0)
														{
															continue;
														}
													}

													// A line starting with one keyword constant gets a
													// warning that C++ has no direct way to resize an
													// array.
													if (_g3810._g3833(line, 0, Copyright_LorriVik_g3921._g4028, true, false, true))
													{
														_g2697._g2719(_g362.CPlusHasNoDirectWayToResizeArray_VBToCPlus);
													}

													if (line.IndexOf('(') > -1)
													{
														Copyright_LorriVik_g4676._g4685(ref line);
														Copyright_LorriVik_g4676.Copyright_LorriVik_g4711(ref line);
														_g4177._g4224(ref line);
													}

													// Conditional statements (if, while, do and similar)
													// get the _g4720 condition rewrite.
													if (conditionalStatement)
													{
														Copyright_LorriVik_g4676._g4720(ref line);
													}

													// Named-argument checks skip any line that _g819
													// matches against "foo = new ".
													if (line.IndexOf(':') > -1 && !_g815._g819(line, "foo = new "))
													{
														CheckNamedArguments(line);
													}

													if (line.IndexOf('_') > -1)
													{
														_g4177._g4239(ref line);
													}

													// Any occurrence of "Like" found by the search
													// triggers a warning; the line is left unchanged.
													if (_g3810.Copyright_LorriVik_g3856(line, "Like", 0, true) > -1)
													{
														_g2697._g2719(_g362.LikeOperator_VBSource);
													}

													if (line.IndexOf('(') > -1)
													{
														_g4177._g4195(ref line);
													}

													line = _g3810._g3852(line, "GoTo", "goto", false, true);

													_g4177._g4192(ref line);
													if (line.IndexOf('/') > -1)
													{
														_g4177.Copyright_LorriVik_g4191(ref line, isDeclaration);
													}

													_g4177._g4190(ref line);

													if (line.IndexOf('.') > -1)
													{
														// "Date." becomes "DateTime::" before the _g1308
														// date rewrite.
														line = _g3810._g3852(line, "Date.", "DateTime::", false, false);

														_g1297._g1308(ref line);
													}

													if (line.IndexOf('(') > -1)
													{
														_g4177._g4228(ref line);
													}

													if (line.IndexOf('.') > -1)
													{
														_g4177._g4249(ref line);
													}

													_g974.Copyright_LorriVik_g1016(ref line, source, sourceIndex);
													if (line.IndexOf('.') > -1)
													{
														_g974._g1017(ref line);
													}

													// Each "new " occurrence is examined in turn,
													// searching from one past the previous match; when
													// "new " is removed the next search starts just
													// after the removal point, so no occurrence is
													// skipped.
													int newKeywordStart = -1;
													string newKeyword = "new ";
													while ((newKeywordStart = _g3810.Copyright_LorriVik_g3856(line, newKeyword, newKeywordStart + 1, true)) > -1)
													{
														if (App._g79)
														{
															return;
														}

														string word = _g2525._g2535(line, newKeywordStart + newKeyword.Length);

														// "new With" is left untouched and the scan moves
														// on.
														if (word == "With")
														{
															continue;
														}

														int typeEnd = newKeywordStart + newKeyword.Length + word.Length;
														string templateTypeArguments = "";
														char nextCharacter = _g3810.Copyright_LorriVik_g3871(line, typeEnd);

														// For a generic type the template arguments are cut
														// out, and nextCharacter becomes the character after
														// the closing '>'; an "array" template keeps its
														// new.
														if (nextCharacter == '<')
														{
															if (word == "array")
															{
																continue;
															}
															int templateStart = line.IndexOf('<', typeEnd);
															int templateEnd = _g295._g324(line, templateStart);

															if (templateEnd > -1 && templateEnd + 1 < line.Length)
															{
																nextCharacter = _g3810.Copyright_LorriVik_g3871(line, templateEnd + 1);
																templateTypeArguments = line.Substring(templateStart, 1 + templateEnd - templateStart);
															}
														}

														// Every constructed type is registered with _g1163
														// together with its template argument count.
														Copyright_LorriVik_g1151._g1163(word, Copyright_LorriVik_g2496._g2505(templateTypeArguments));

														// Array or pointer allocations (followed by '[' or
														// '*') keep their new.
														if (nextCharacter == '[' || nextCharacter == '*')
														{
															continue;
														}

														// When _g377 handles a constructor call, "new " (the
														// keyword plus one space) is removed, leaving a
														// value construction.
														if (nextCharacter == '(')
														{
															int nextOpenParen = line.IndexOf('(', typeEnd);

															if (_g369._g377(ref line, word, newKeywordStart, ref nextOpenParen))
															{
																line = line.Remove(newKeywordStart, "new".Length + 1);
																continue;
															}
														}

														// In a throw statement the exception arguments may
														// be wrapped in wstring_to_string when the string
														// option is StdWString and _g3839 and _g3374 accept
														// the arguments; the StringHelper class is requested
														// for that.
														if (_g3810._g3833(line, 0, "throw", true, true, true))
														{
															int newWordEnd = newKeywordStart + "new".Length;

															string exception = _g2525._g2535(line, newWordEnd);
															if (exception.Length > 0)
															{
																int exceptionEnd = _g815._g824(line, exception, newWordEnd) + exception.Length;
																if (_g3810.Copyright_LorriVik_g3871(line, exceptionEnd) == '(')
																{
																	int argumentsBegin = line.IndexOf('(', exceptionEnd);
																	int argumentsEnd = _g295._g303(line, argumentsBegin);
																	if (argumentsEnd > -1)
																	{
																		string exceptionArguments = _g295.Copyright_LorriVik_g301(line, argumentsBegin, argumentsEnd);

																		_g369._g375(ref line, exception, pass._g4833, exceptionArguments);

																		if (Options.Copyright_LorriVik_g1076._g1074 == _g1074.StdWString && !_g3810._g3839(exceptionArguments) && _g3260._g3374(exceptionArguments))
																		{
																			argumentsBegin = line.IndexOf('(', newWordEnd);
																			argumentsEnd = _g295._g303(line, argumentsBegin);

																			_g4762._g4774(Copyright_LorriVik_g4761.StringHelper);
																			line = _g3810._g3850(line, argumentsBegin + 1, argumentsEnd - argumentsBegin - 1, DotNetToCPlusHelperClasses.StringHelperClassName + "::wstring_to_string(" + exceptionArguments + ")");
																		}
																	}
																}
															}

															// Without option _g1139 the thrown object is built
															// by value: "throw new Foo(x)" becomes "throw
															// Foo(x)".
															if (!Options.Copyright_LorriVik_g1076._g1139)
															{
																line = line.Remove(newKeywordStart, "new".Length + 1);
																continue;
															}
														}

														// Types accepted by _g5080._g5083 and not matched by
														// _g1264's check lose their "new ", so they are
														// built as values.
														if (_g5080._g5083(word) && !_g1264.Copyright_LorriVik_g161(word))
														{
															line = line.Remove(newKeywordStart, newKeyword.Length);
														}
													}

													_g1297._g1369(ref line);
												}

												// The pass's _g378 object records every finished
												// line; it is later passed to _g1165 to build
												// codeIncludes.
												pass._g4833.Copyright_LorriVik_g416(line);

												if (statementKind == Copyright_LorriVik_g4376.Other || statementKind == Copyright_LorriVik_g4376.FieldDeclaration)
												{
													_g1297.Copyright_LorriVik_g1346(ref line);
													_g4177._g4230(ref line);

													// Only top-level conversion runs _g1050, which gets
													// the deferred-brace flag _g4845.
													if (!isNested)
													{
														_g974._g1050(ref line, pass._g4845);
													}

													_g1297._g1365(ref line);
													_g1297.Copyright_LorriVik_g1366(ref line);
													_g1297._g1367(ref line);
												}

												// Inside a class named "Settings", member accesses
												// are switched to "->" and My::Settings is renamed
												// Properties::Settings.
												if (_g4885._g4584._g2879 > 0 && line.IndexOf(':') > -1 && _g4885._g4584._g2887() == "Settings")
												{
													line = _g3810.Copyright_LorriVik_g3851(line, "Application::SaveMySettingsOnExit", "Application->SaveMySettingsOnExit", true, false, false);
													line = _g3810.Copyright_LorriVik_g3851(line, "defaultInstance::Save", "defaultInstance->Save", true, false, false);
													line = _g3810.Copyright_LorriVik_g3851(line, "My::Settings", "Properties::Settings", true, false, false);
													line = _g3810.Copyright_LorriVik_g3851(line, "MyApplication::Application::Shutdown", "MyApplication::Application->Shutdown", true, false, false);
												}

												// Final rewrites for every kind: applied attributes,
												// the _g4824 and _g4823 alias dictionaries, and
												// _g1002.
												_g717._g719(ref line, appliedAttributes);
												_g5052._g4584.Copyright_LorriVik_g4156(ref line, pass._g4824);
												_g5052._g4584.Copyright_LorriVik_g4156(ref line, pass._g4823);
												_g974._g1002(ref line);
											}
										}
									}
								}
							}
						}
					}

					// Any template constraints make the _g378 object add either _g415 or _g412,
					// chosen by option _g1084; class and structure headers make the same choice.
					if (templateConstraints.Length > 0)
					{
						if (Options.Copyright_LorriVik_g1076._g1084)
						{
							pass._g4833._g415();
						}
						else
						{
							pass._g4833._g412();
						}
					}

					// Non-comment lines longer than one character get _g1025's final adjustment,
					// which may update _g4839 by reference.
					if (line.Trim().Length > 1 && !_g3810._g3833(line, 0, App._g9, true, true, true))
					{
						bool isTypeHeader = statementKind == Copyright_LorriVik_g4376.ClassHeader || statementKind == Copyright_LorriVik_g4376.ModuleHeader || statementKind == Copyright_LorriVik_g4376.StructureHeader || statementKind == Copyright_LorriVik_g4376.InterfaceHeader;
						_g974._g1025(ref line, _g4378._g4455(statementKind), isTypeHeader, statementKind == Copyright_LorriVik_g4376.DelegateDeclaration, isSetter || isGetter, false, pass._g4832, ref pass._g4839);
					}

					// A semicolon is added after trimming trailing spaces, unless the line already
					// ends with one.
					if (needsSemicolon && !_g815._g818(line, ';'))
					{
						line = line.TrimEnd() + ";";
					}

					// The case break is written before the line, using _g4822 (the previous code
					// line).
					if (caseBreakNeeded)
					{
						_g4177._g4275(pass._g4832, pass._g4822);
					}

					// _g4274 writes its closing text to the output before this line (for else,
					// catch and later case branches).
					if (closingNeeded)
					{
						_g4177._g4274(line, pass._g4832);
					}

					// Warnings gathered while converting this line are written before the line
					// itself.
					if (!isNested || forFinalOutput)
					{
						_g2697._g2712(pass._g4832);
					}

					// At most one warning is written per line, however many attributes _g4405
					// rejects.
					if (attributes.Length > 0)
					{
						bool attributeWarningAdded = false;
						foreach (string attribute in _g282._g284(attributes))
						{
							if (!_g4378._g4405(attribute, true) && !attributeWarningAdded)
							{
								attributeWarningAdded = true;
								_g2697._g2720(pass._g4832, _g362.NoEquivalentToAttributes_DotNetToCPlus);
							}
						}
					}

					// The innermost block record gets _g3682 before the closing line is appended
					// and _g3683 after it, so whatever each writes lands on its own side of that
					// line.
					if (pass.Copyright_LorriVik_g4831.Count > 0 && closedBlock != _g3668.None)
					{
						pass.Copyright_LorriVik_g4831[pass.Copyright_LorriVik_g4831.Count - 1]._g3682(line, pass._g4832, closedBlock);
					}

					// End lines for classes, structures and interfaces are not written here; their
					// "};" is written after the try block, once base-list and constructor text is
					// in place.
					if (!(classEnded || structureEnded || interfaceEnded))
					{
						if (precedingLine.Length > 0)
						{
							pass._g4832.Append("\r\n" + precedingLine);
						}

						// _g4794 may take over writing the line; otherwise the line is appended
						// with a CRLF separator, except as the very first text in the builder.
						if (!_g4787._g4794(ref line, pass._g4832, pass, writeHeader, memberIndent))
						{
							if (pass._g4832.Length == 0)
							{
								pass._g4832.Append(line);
							}
							else
							{
								pass._g4832.Append("\r\n" + line);
							}
						}

						// When a header copy follows, the line just written gets a ';' so it stays
						// a declaration; WriteHeaderDeclaration then writes a qualified copy to
						// the header builder.
						if (writeHeader && declareInHeader && !isNested)
						{
							pass._g4832.Append(";");
						}

						// Comments on type headers or deferred method headers are stashed in
						// _g4849 and written after the base clause or the deferred brace; other
						// comments are appended right away.
						if (comment.Length > 0)
						{
							if (classStarted || structureStarted || interfaceStarted || pass.Copyright_LorriVik_g4826.Copyright_LorriVik_g3611)
							{
								pass._g4849 = comment;
							}
							else
							{
								pass._g4832.Append(" " + App._g9 + comment);
							}
						}

						comment = "";
					}

					// Finally saves the tracker flag into the innermost block via _g3679 and
					// clears it; closing that block restores the saved flag here, unless an
					// enclosing TryBlock record still has _g3677 set.
					if (pass.Copyright_LorriVik_g4831.Count > 0 && closedBlock != _g3668.None)
					{
						_g3669 block = pass.Copyright_LorriVik_g4831[pass.Copyright_LorriVik_g4831.Count - 1];
						block._g3683(line, pass._g4832, closedBlock);
						pass.Copyright_LorriVik_g4831.RemoveAt(pass.Copyright_LorriVik_g4831.Count - 1);
						if (block._g3677 && !pass._g4838 && block._g3678)
						{
							bool insideTry = false;
							foreach (_g3669 outerBlock in pass.Copyright_LorriVik_g4831)
							{
								if (outerBlock._g3673 == _g3668.TryBlock && outerBlock._g3677)
								{
									insideTry = true;
									break;
								}
							}

							if (!insideTry)
							{
								pass._g4838 = block._g3678;
							}
						}
					}

					// WriteHeaderDeclaration points pass._g4832 at sbHeader, so the method body
					// lines that follow go there until a returnToCode switches back.
					if (writeHeader && declareInHeader && !isNested)
					{
						WriteHeaderDeclaration(ref line, pass, sbHeader, templateParameters, templateConstraints, ref pendingHeaderText, loc);
					}

					// The brace goes on its own line with the line's _g3828 prefix, followed by
					// lineAfterBrace (for example a for-each loop variable line), which is cleared
					// after use.
					if (openBrace)
					{
						pass._g4832.Append("\r\n" + _g3810._g3828(line) + "{");
						if (lineAfterBrace.Length > 0)
						{
							pass._g4832.Append("\r\n" + lineAfterBrace);
							lineAfterBrace = "";
						}
					}
				}
				catch (Exception e)
				{
					// Any exception while converting a line is reported into the output by _g2757,
					// and the loop goes on with the next line.
					_g2697._g2757(pass._g4832, isNested, e);
				}

				// When a class or structure ends, the in-body flag is cleared; a header still
				// waiting (a type with no members) first gets its body opened, then class-end text
				// or a structure default constructor, then "};" and the type state pop.
				if (classEnded || structureEnded)
				{
					pass._g4844 = false;

					_g849._g140();

					if (pass._g4840 || pass.Copyright_LorriVik_g4841)
					{
						OpenTypeBody(pass, _g3810._g3828(pass._g4822), source, sourceIndex);
					}

					if (classEnded)
					{
						WriteClassEnd(line, pass);
					}
					else if (structureEnded)
					{
						WriteStructureDefaultConstructor(line, pass);
					}

					pass._g4832.Append("\r\n" + _g3810._g3828(line) + "};");
					if (comment.Length > 0)
					{
						pass._g4832.Append(" " + App._g9 + comment);
					}

					// The type state is popped with _g2882; under option _g1131 header writing
					// then follows the new current type's _g4904 flag.
					_g4885._g4584._g2882();
					if (Options.Copyright_LorriVik_g1076.Copyright_LorriVik_g1131)
					{
						if (_g4885._g4584._g4904)
						{
							writeHeader = false;
						}
						else
						{
							writeHeader = headerEnabled;
						}
					}
				}
				else if (interfaceEnded)
				{
					// An interface that ends while its header is still open has its brace written
					// by ProcessInterfaceInherits before the "};".
					if (pass._g4842)
					{
						bool inheritsHandled;
						ProcessInterfaceInherits(ref line, pass, source, sourceIndex, ref comment, out inheritsHandled);
						if (inheritsHandled)
						{
							continue;
						}
					}

					_g4885._g4584._g2882();
					pass._g4832.Append("\r\n" + _g3810._g3828(line) + "};");
				}
				else if (methodEnded)
				{
					pass._g4844 = false;
					pass._g4845 = false;
					pass.Copyright_LorriVik_g4826 = new _g4540();
				}
				else if (enumStarted)
				{
					pass._g4843 = true;
				}
				else if (classStarted)
				{
					pass._g4840 = true;
				}
				else if (structureStarted)
				{
					pass.Copyright_LorriVik_g4841 = true;
				}
				else if (interfaceStarted)
				{
					pass._g4842 = true;
				}

				// After a method or accessor end, output switches back to sbCode and the held
				// header text is flushed through _g1317 and _g1315.
				if (writeHeader && !isNested)
				{
					if (returnToCode)
					{
						pass._g4832 = sbCode;

						_g1297._g1317(ref pendingHeaderText, sbCode, loc);
						_g1297._g1315(sbHeader, loc);
					}
				}
			}

			if (!isNested)
			{
				try
				{
					// An open default namespace gets its closing brace in both outputs; any
					// exception here is ignored.
					if (pass.Copyright_LorriVik_g4851)
					{
						pass._g4832.Append("\r\n}");
						if (writeHeader)
						{
							sbHeader.Append("\r\n}");
						}
					}
				}
				catch
				{
				}
			}

			// DllImport-style lines collected during the loop are appended only at top level.
			if (!isNested)
			{
				_g1297._g1309(dllImportLines, pass._g4832);
			}

			string codeIncludes = "";
			string headerIncludes = "";
			string namespaceText = "";
			if (!isNested)
			{
				// Include and namespace text are built only at top level; header includes are
				// skipped for a snippet (App._g4) whose header text is empty.
				codeIncludes = Copyright_LorriVik_g1151._g1165(headerName, pass._g4833, extraIncludeNeeded, writeHeader);
				namespaceText = Copyright_LorriVik_g1151._g1168(writeHeader);

				if (writeHeader)
				{
					if (!App._g4 || sbHeader.Length != 0)
					{
						headerIncludes = Copyright_LorriVik_g1151._g1167(filePath, headerName);
					}
				}
			}

			// A nested call restores the parent's output target, which was changed to this call's
			// sbCode at the start.
			if (isNested && parentPass != null && originalContainer != null)
			{
				pass._g4832 = originalContainer;
			}

			// When a prefix is added, leading CR and LF characters are removed from the body so
			// the body follows the prefix directly.
			if (headerIncludes.Length > 0)
			{
				headerOutput = headerIncludes + sbHeader.ToString().TrimStart(new char[]{'\r', '\n'});
			}
			else
			{
				headerOutput = sbHeader.ToString();
			}

			if (codeIncludes.Length > 0 || namespaceText.Length > 0)
			{
				codeOutput = codeIncludes + namespaceText + sbCode.ToString().TrimStart(new char[]{'\r', '\n'});
			}
			else
			{
				codeOutput = sbCode.ToString();
			}

			if (trackingTime)
			{
				_g1248.Copyright_LorriVik_g1261(filePath, Environment.TickCount - startTime, "MP");
			}
		}

		/// <summary>
		/// Final pass over converted C++ text, applying the remaining line level replacements.
		/// </summary>
		public static string _g4855(string code, bool isCppFile, string filePath, bool noLineLimit = false)
		{
			// The final pass works on the converted text: it splits it into lines, rewrites each
			// line, and builds the result before adding the file-level prefixes.
			int startTime = Environment.TickCount;

			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			var source = new System.Collections.Generic.List<string>(_g3810._g3830(code));

			int lineCount = 0;

			// Set at the first access label (public:, protected: or private:) and cleared at the
			// next line starting with '{'; while set, the _g1062 rewrite is skipped.
			bool inAccessSection = false;
			bool trackingTime = _g1248._g1260;

			int sourceIndex = -1;
			while (sourceIndex < source.Count - 1)
			{
				if (App._g79)
				{
					return "";
				}

				sourceIndex = sourceIndex + 1;
				int currentIndex = sourceIndex;
				string line = source[sourceIndex].TrimEnd(new char[]{'\r'});

				// Lines marked "ignore" (for example the line pulled forward by the template
				// handling) are dropped.
				if (line == "ignore")
				{
					continue;
				}

				if (trackingTime)
				{
					_g1248._g1262(line, "FinalPass", filePath, false);
				}
				_g2697.Copyright_LorriVik_g2711();

				string comment = "";

				bool isNamespaceLine = false;

				try
				{
					TorbeLio._g3214(ref line);

					bool isComment;
					// A commented-out static_assert is restored: its leading slashes are removed
					// while the _g3828 prefix stays.
					if (_g3810._g3833(line, 0, App._g9, true, true, true))
					{
						if (_g3810._g3833(line, 0, App._g9 + "static_assert", true, true, true))
						{
							line = _g3810._g3828(line) + line.TrimStart().TrimStart(new char[]{'/'});
						}

						isComment = true;
					}
					else
					{
						isComment = false;

						if (!inAccessSection && line.IndexOf(':') > -1 && (_g3810._g3833(line, 0, "public:", true, true, true) || _g3810._g3833(line, 0, "protected:", true, true, true) || _g3810._g3833(line, 0, "private:", true, true, true)))
						{
							inAccessSection = true;
						}
						else if (inAccessSection && _g3810._g3833(line, 0, '{', true))
						{
							inAccessSection = false;
						}

						// Only lines with at least two non-blank characters that are not #include
						// directives get the rewrites; App._g2 records the current line.
						if (line.Trim().Length >= 2 && !_g3810._g3833(line, 0, "#include ", true, true, true))
						{
							App._g2 = line;

							if (line.IndexOf('#') <= -1 || !_g3810._g3833(line, 0, '#', true))
							{
								// When App._g0 is set and noLineLimit is false, every counted line
								// is checked by App._g70; a true result stops the pass and the
								// remaining lines are left out.
								if (!noLineLimit && App._g0)
								{
									if (App._g70(lineCount = lineCount + 1, sb))
									{
										break;
									}
								}

								// The trailing comment is split off; _g974._g1035 may then adjust
								// the line and the comment together.
								Copyright_LorriVik_g3021._g3077(ref line, out comment);
								if (comment.Length > 0)
								{
									_g974._g1035(ref line, source, sourceIndex, ref comment);
								}

								// Unless option _g612 is set, IDisposable names become Disposable,
								// which matches the DisposableInterface helper that
								// ProcessInheritsOrImplements requests.
								if (!Options._g610._g612)
								{
									line = _g3810._g3852(line, "System::IDisposable", "Disposable", true, true);
									line = _g3810._g3852(line, "IDisposable", "Disposable", true, true);
								}

								// A namespace line with a brace skips most rewrites and the _g1205
								// formatting calls.
								if (_g815._g819(line, "namespace ") && line.IndexOf('{') > -1)
								{
									isNamespaceLine = true;
								}
								else
								{
									// _g3068 may consume the line (and move currentIndex), in
									// which case nothing is written.
									if (Copyright_LorriVik_g3021._g3068(line, source, ref currentIndex, comment))
									{
										continue;
									}

									// When a "template" line is followed by a line that _g1012
									// accepts, that following line is appended to the result at
									// once, ahead of the template line, and its source slot is set
									// to "ignore".
									if (_g3810._g3833(line, 0, "template", true, false, true) && sourceIndex + 1 < source.Count && _g974._g1012(source[sourceIndex + 1]))
									{
										string templateLine = source[sourceIndex + 1].TrimEnd(new char[]{'\r'});
										templateLine = _g3810._g3882(templateLine);
										sb.Append("\r\n" + templateLine);
										source[sourceIndex + 1] = "ignore";
									}

									_g4290._g4334(ref line);

									_g4177._g4184(ref line);
									_g4177._g4188(ref line);
									_g4177._g4195(ref line);
									_g4177._g4200(ref line);
									_g4177._g4203(ref line);
									_g4177._g4194(ref line);
									_g4177._g4193(ref line);

									line = _g3810._g3852(line, "DialogResult::OK", "System::Windows::Forms::DialogResult::OK", true, false);
									line = _g3810._g3852(line, "Microsoft::VisualBasic::MsgBoxResult", "DialogResult", true, false);

									_g974._g1005(ref line);

									// _g2818 is called with each marker pair: seven markers map to
									// empty text, while L maps to LL, UI to U and UL to ULL.
									_g2783._g2818(ref line, "SB", "");
									_g2783._g2818(ref line, "UB", "");
									_g2783._g2818(ref line, "D", "");
									_g2783._g2818(ref line, "R", "");
									_g2783._g2818(ref line, "S", "");
									_g2783._g2818(ref line, "I", "");
									_g2783._g2818(ref line, "L", "LL");
									_g2783._g2818(ref line, "UI", "U");
									_g2783._g2818(ref line, "US", "");
									_g2783._g2818(ref line, "UL", "ULL");

									Copyright_LorriVik_g3021._g3052(ref line);

									// A label line followed by a line starting with '}' gets " ;",
									// because a C++ label must be followed by a statement.
									if (_g815._g818(line, ':'))
									{
										int nextLineIndex = Copyright_LorriVik_g3021.Copyright_LorriVik_g3081(source, sourceIndex + 1);
										if (nextLineIndex > -1 && _g3810._g3833(source[nextLineIndex], 0, '}', true))
										{
											line += " ;";
										}
									}

									_g4177._g4234(ref line);
									_g1297._g1057(ref line, source, sourceIndex);
									_g974._g1057(ref line);
									_g974._g1058(ref line);
									_g974._g1060(ref line);

									_g974._g1063(ref line, source, sourceIndex);
									_g1297.Copyright_LorriVik_g1351(ref line, source, sourceIndex);
									_g1297._g1350(ref line, source, sourceIndex);

									// Earlier rewrites can set the line to "ignore", and it is
									// then dropped.
									if (line == "ignore")
									{
										continue;
									}

									_g974._g1049(ref line);
									_g974._g1047(ref line);
									_g974.Copyright_LorriVik_g1056(ref line);

									// When option _g1111 is set for a .cpp file, "std::"
									// qualifiers are removed here and "using namespace std;" is
									// inserted at the top after the loop.
									if (isCppFile && Options.Copyright_LorriVik_g1076.Copyright_LorriVik_g1111)
									{
										line = _g3810._g3852(line, "std::", "", true, true);
									}

									_g2598._g2632(ref line);

									_g1297._g1347(ref line, source, sourceIndex);
									if (!inAccessSection)
									{
										_g974._g1062(ref line);
									}

									// Namespace lines are kept out of _g1238 and _g1220, the two
									// _g1205 formatting calls.
									if (!isNamespaceLine)
									{
										Options._g1205._g1238(ref line);
									}

									Options._g874._g969(ref line, source, sourceIndex);
									_g4177.Copyright_LorriVik_g4201(ref line);
									_g4177._g4262(ref line);

									if (!isNamespaceLine)
									{
										Options._g1205._g1220(ref line, source, sourceIndex, false);
									}

									// _g3117 gets '_' together with either a single quote or '\0',
									// chosen by option _g1137.
									if (Options.Copyright_LorriVik_g1076._g1137)
									{
										Copyright_LorriVik_g3021._g3117(ref line, '_', '\'');
									}
									else
									{
										Copyright_LorriVik_g3021._g3117(ref line, '_', '\0');
									}

									// Member replacements run last, and pending warnings are
									// flushed to the result before the line is appended.
									MemberReplacements.Copyright_LorriVik_g2681(ref line);
									_g2697._g2712(sb);
								}
							}
						}
					}

					Copyright_LorriVik_g4676._g4684(ref line);

					// The length test is a cheap precheck before "TangibleGlobalScope::" is
					// replaced with "::".
					if (line.IndexOf(':') > -1 && line.Length > "TangibleGlobalScope".Length)
					{
						line = _g3810._g3852(line, "TangibleGlobalScope::", "::", true, true);
					}

					// Comment lines get only the comment-specific formatting (_g1237, _g1048,
					// _g2905).
					if (isComment)
					{
						line = Options._g1205._g1237(line);
						_g974._g1048(ref line);
						_g2900._g2905(ref line, ref comment);
					}

					line = _g3810._g3882(line);

					if (!isComment && Options._g1205._g1213 && !isNamespaceLine)
					{
						Options._g1205._g1214(line, source, sourceIndex);
					}

					// _g1221 receives sourceIndex by reference and can consume this line (and move
					// past following lines), in which case nothing is appended.
					if (!isComment && !isNamespaceLine && !_g3810._g3833(line, 0, '#', true))
					{
						bool lineConsumed;
						Options._g1205.Copyright_LorriVik_g1221(ref line, source, ref sourceIndex, out lineConsumed);
						if (lineConsumed)
						{
							continue;
						}
					}

					// Lines are joined with CRLF and the trailing comment is re-attached after a
					// space, formatted by _g1237.
					if (sb.Length == 0)
					{
						sb.Append(line);
					}
					else
					{
						sb.Append("\r\n" + line);
					}

					if (comment.Length > 0)
					{
						sb.Append(" " + Options._g1205._g1237(App._g9 + comment));
					}
				}
				catch
				{
					_g2697._g2758(sb);
				}
			}

			// Outside snippet mode the result always ends with CRLF.
			if (!App._g4 && !_g815.Copyright_LorriVik_g821(sb.ToString(), "\r\n"))
			{
				sb.Append("\r\n");
			}

			// Temporary "TangibleTempFlag_" markers left by earlier steps are removed from the
			// whole text.
			sb.Replace("TangibleTempFlag_", "");

			if (isCppFile && Options.Copyright_LorriVik_g1076.Copyright_LorriVik_g1111)
			{
				sb.Insert(0, "using namespace std;\r\n\r\n");
			}

			string result = sb.ToString();

			// StringReplacements runs over the whole result text before the option prefixes are
			// added.
			StringReplacements.Copyright_LorriVik_g3806(ref result);

			if (trackingTime)
			{
				_g1248.Copyright_LorriVik_g1261(filePath, Environment.TickCount - startTime, "FP");
			}

			if (!isCppFile && Options._g874._g879.Length > 0)
			{
				result = Options._g874._g879 + result;
			}
			else if (isCppFile && Options._g874.Copyright_LorriVik_g881.Length > 0)
			{
				result = Options._g874.Copyright_LorriVik_g881 + result;
			}

			if (_g1144._g1150)
			{
				if (App._g4)
				{
					if (_g815._g824(result, "export class ") == -1)
					{
						result = "//" + Options._g874._g889 + _g974._g1043 + "\r\n\r\n" + result;
					}
					result = "export module snippet;\r\n\r\n" + result;
				}
				else
				{
					result = "export module " + _g1372.Copyright_LorriVik_g1381(filePath) + ";\r\n\r\n" + result;
				}
			}
			else if (!App._g4 && !isCppFile)
			{
				if (Options.Copyright_LorriVik_g1076.Copyright_LorriVik_g1121)
				{
					result = "#pragma once\r\n\r\n" + result;
				}
				else
				{
					result = _g974._g1004(result, filePath);
				}
			}

			return result;
		}

		/// <summary>
		/// Converts a Sub, Function, Property or Operator header. It creates a fresh method object,
		/// converts the signature through _g4554, decides on header writing, template prefix and
		/// brace handling, and can insert Dispose lines or reorder property accessors in the source
		/// ahead of the cursor.
		/// </summary>
		private static void ConvertMethodHeader(ref string line, _g4819 pass, System.Collections.Generic.List<string> source, int sourceIndex, ref int currentIndex, ref string attributes, string originalLine, ref bool declareInHeader, ref string memberIndent, ref bool needsSemicolon, ref bool openBrace, ref string templateParameters, ref string templateConstraints, bool isNested, ref bool writeHeader, bool headerEnabled, out bool lineFinished, out bool conversionAborted)
		{
			lineFinished = false;
			conversionAborted = false;

			// _g3698 resets the scope tracker at the start of each method, unlike _g3699, which
			// pushes nested scopes.
			pass._g4820._g3698();
			pass._g4844 = true;
			// A partial-method keyword only triggers a warning.
			if (_g3810.Copyright_LorriVik_g3856(line, Copyright_LorriVik_g3921.Copyright_LorriVik_g4021, 0, true) > -1)
			{
				_g2697._g2719(_g362.PartialMethods_VBToCPlus);
			}

			// Every later line of this method reads the new method object; OpenMethodBody and the
			// method-end branch depend on it.
			pass.Copyright_LorriVik_g4826 = new _g4540();

			// A DllImport method has no body, so its header keeps a terminating semicolon.
			if (pass._g4847)
			{
				needsSemicolon = true;
			}
			else
			{
				needsSemicolon = false;
			}

			pass.Copyright_LorriVik_g4826._g3647(ref line, isNested);

			bool isOverride;
			pass.Copyright_LorriVik_g4826._g3649(ref line, out isOverride);

			bool hasHandles;
			string precedingSpaces;
			_g4177.Copyright_LorriVik_g4281(ref line, out hasHandles, out precedingSpaces);

			bool isFinalizer;
			string finalizerHeader = "Protected Overrides Sub Finalize";
			// A finalizer header is renamed with a warning and skips signature conversion and the
			// template and override handling in the else branch.
			if (_g3810._g3855(line, finalizerHeader, 0, false, false) > -1)
			{
				isFinalizer = true;

				_g2697._g2719(_g362.Finalizer_CPlusTarget);

				line = _g3810.Copyright_LorriVik_g3851(line, finalizerHeader, "private void Finalize", false, false, false);
			}
			else
			{
				isFinalizer = false;

				_g4177._g4287(ref line, false);

				_g4885._g4584._g780(line);
				pass.Copyright_LorriVik_g4826._g4554(originalLine, ref line, false, _g4885._g4584.Copyright_LorriVik_g771, _g4885._g4584._g2880 == _g332.DotNetStructType, true, out templateParameters, out templateConstraints, _g4885._g4584._g2887(), false, _g4885._g4584.Copyright_LorriVik_g4906, source, sourceIndex, out conversionAborted);

				// Under option _g1133, generic methods are not written to the header, and neither
				// are methods of a _g4904 type under option _g1131; the end-of-method branch
				// restores the flag.
				if (Options.Copyright_LorriVik_g1076._g1133)
				{
					if (templateParameters.Length > 0)
					{
						writeHeader = false;
					}
					else if (Options.Copyright_LorriVik_g1076.Copyright_LorriVik_g1131 && _g4885._g4584._g4904)
					{
						writeHeader = false;
					}
					else
					{
						writeHeader = headerEnabled;
					}
				}

				// Overrides get " override" appended, unless the converted line holds '~' (a
				// destructor).
				if (isOverride && line.IndexOf('~') == -1)
				{
					line = line + " override";
				}

				// On abort the in-body flag is cleared, so the lines that follow are not treated
				// as this method's body.
				if (conversionAborted)
				{
					pass._g4844 = false;
					return;
				}

				int yieldIndex;
				int endGetIndex;
				int endSetIndex;
				int setIndex;

				if (pass.Copyright_LorriVik_g4826._g4560 && _g4504._g4519(source, sourceIndex) > -1 && _g4504._g453(source, "End Get", _g330.Local, sourceIndex + 1, true, false, out endGetIndex, "") && _g4504._g453(source, "End Set", _g330.Local, sourceIndex + 1, true, false, out endSetIndex, "") && endSetIndex < endGetIndex && _g4504._g453(source, "Set", _g330.Local, sourceIndex + 1, false, true, out setIndex, ""))
				{
					var setterLines = new System.Collections.Generic.List<string>();
					for (int i = setIndex; i <= endSetIndex; i++)
					{
						setterLines.Add(source[i]);
						source[i] = "ignore";
					}
					source.InsertRange(endGetIndex + 1, setterLines);
				}

				// When the deferred-brace flag and _g339 are both set, _g1046 handles the whole
				// member; the line is dropped and the flag is cleared.
				if (pass.Copyright_LorriVik_g4826.Copyright_LorriVik_g3611 && pass.Copyright_LorriVik_g4826._g339)
				{
					_g974.Copyright_LorriVik_g1046(line, source, sourceIndex);
					pass._g4844 = false;
					pass.Copyright_LorriVik_g4826._g3637(false);
					lineFinished = true;
					return;
				}

				// A DllImport method gets the __declspec(dllimport) prefix, a warning, and its
				// attributes written before it in their _g3065 form; attributes is then cleared so
				// the loop writes no second attribute warning.
				if (pass._g4847)
				{
					line = _g3810._g3828(line) + "__declspec(dllimport) " + line.TrimStart();

					_g2697._g2720(pass._g4832, _g362.DllImportConversion_DotNetToCPlus);
					pass._g4832.Append("\r\n" + Copyright_LorriVik_g3021._g3065(attributes.TrimStart()));

					attributes = "";
				}

				if (pass.Copyright_LorriVik_g4826._g3612 && pass.Copyright_LorriVik_g4826._g4543.Length > 0)
				{
					line = _g3810._g3852(line, "static ", "", false, true);
				}

				// A method with _g336 set and no "yield" found in its body activates the tracker
				// (_g4838 and a new _g4128); Get accessors make the same choice.
				if (pass.Copyright_LorriVik_g4826.Copyright_LorriVik_g336 && !_g4504._g453(source, "yield", _g330.Local, sourceIndex, false, true, out yieldIndex, ""))
				{
					pass._g4838 = true;
					pass.Copyright_LorriVik_g4821 = new _g4128();
				}

				// The template prefix is written to the output before the header line itself.
				AppendTemplatePrefix(pass._g4832, templateParameters, templateConstraints, _g3810._g3828(line));
			}

			// Only members without _g338 and without DllImport get a header copy; memberIndent
			// records this header's _g3828 prefix.
			if (!pass.Copyright_LorriVik_g4826._g338 && !pass._g4847)
			{
				declareInHeader = true;

				memberIndent = _g3810._g3828(line);
			}

			// With a deferred brace, _g4845 stays set until the method ends, and the next line is
			// handed to OpenMethodBody; otherwise the brace is written after the header.
			if (pass.Copyright_LorriVik_g4826.Copyright_LorriVik_g3611)
			{
				pass._g4845 = true;
				bool unused;
				pass.Copyright_LorriVik_g4826._g3648(ref line, out unused);
			}
			else if (!pass._g4847)
			{
				openBrace = true;
			}

			// For a parameterless Dispose, when _g974._g998 and _g987 are set, each delete line in
			// _g5070 is inserted after the header unless the body already calls Dispose on that
			// pointer. For "delete m_p;" the pointer is "m_p", and "m_p.Dispose()" in the body
			// suppresses it.
			if (!pass.Copyright_LorriVik_g4826.Copyright_LorriVik_g3611 && _g974._g998 && _g974._g987 && pass.Copyright_LorriVik_g4826._g3609 == "Dispose" && pass.Copyright_LorriVik_g4826._g4545.Trim().Length == 0)
			{
				string disposeIndent = _g3810._g3828(line) + _g3894._g3902;

				int insertIndex = sourceIndex;
				System.Collections.Generic.List<string> deletedPointerLines = _g5052._g4584._g5070;
				if (deletedPointerLines != null)
				{
					int disposeBodyEnd = _g4504._g4519(source, sourceIndex);
					if (disposeBodyEnd > -1)
					{
						var existingDisposeCalls = new System.Collections.Generic.List<string>();

						_g4504.Copyright_LorriVik_g4531(source, ".Dispose()", sourceIndex + 1, disposeBodyEnd - 1, false, false, existingDisposeCalls);
						for (int i = 0; i < existingDisposeCalls.Count; i++)
						{
							existingDisposeCalls[i] = existingDisposeCalls[i].Trim();
						}

						foreach (string deletedPointerLine in deletedPointerLines)
						{
							int index = _g3810.Copyright_LorriVik_g3856(deletedPointerLine, "delete", 0, true);
							string deletedPointer = deletedPointerLine.Substring(index + "delete".Length).Trim().TrimEnd(new char[]{';'});
							if (!existingDisposeCalls.Contains(deletedPointer + ".Dispose()"))
							{
								insertIndex = insertIndex + 1;
								// insertIndex increases by one per insertion, so the inserted
								// lines keep their order and are converted later as ordinary body
								// lines.
								source.Insert(insertIndex, disposeIndent + deletedPointerLine);
							}
						}
					}
				}
			}

			if (!_g4885._g4584._g4902 && _g974._g988(pass._g4832, ref pass._g4839, _g3810._g3828(line)))
			{
				_g4885._g4584._g4903();
			}

			if (!_g4885._g4584._g4902)
			{
				_g4885._g4584._g4903();
			}

			// Members with _g336 or with the method object's flag for this call go through _g3643
			// with the next line's _g3880 value.
			if (pass.Copyright_LorriVik_g4826.Copyright_LorriVik_g336 || pass.Copyright_LorriVik_g4826.Copyright_LorriVik_g3631)
			{
				pass.Copyright_LorriVik_g4826._g3643(source, sourceIndex, ref currentIndex, _g3810._g3880(source, sourceIndex + 1));
			}

			if (hasHandles)
			{
				_g2697._g2719(_g362.NoEquivalentToHandlesInCPlus_VBToCPlus);
			}

			// In _g3633 mode, a named property's name is replaced by its _g2558 form, checking
			// "Name Name", then "Name *Name", then any occurrence; the other kind (_g3632) drops
			// the header line.
			if (pass.Copyright_LorriVik_g4826._g3633)
			{
				pass.Copyright_LorriVik_g4826._g4562(line);

				string propertyName = pass.Copyright_LorriVik_g4826._g3609;
				if (pass.Copyright_LorriVik_g4826.Copyright_LorriVik_g3631)
				{
					if (_g3810.Copyright_LorriVik_g3856(line, propertyName + " " + propertyName, 0, true) > -1)
					{
						line = _g3810._g3852(line, propertyName + " " + propertyName, propertyName + " " + _g2539._g2558(propertyName), false, true);
					}
					else if (_g3810.Copyright_LorriVik_g3856(line, propertyName + " *" + propertyName, 0, true) > -1)
					{
						line = _g3810._g3852(line, propertyName + " *" + propertyName, propertyName + " *" + _g2539._g2558(propertyName), false, true);
					}
					else
					{
						line = _g3810._g3852(line, propertyName, _g2539._g2558(propertyName), false, true);
					}
				}
				else if (pass.Copyright_LorriVik_g4826._g3632)
				{
					line = "ignore";
					_g2697._g2712(pass._g4832);
					lineFinished = true;
					return;
				}
			}

			// Overrides outside deferred-brace headers and finalizers are checked against the
			// renamed-member table, when one exists.
			if (!pass.Copyright_LorriVik_g4826.Copyright_LorriVik_g3611 && !isFinalizer && isOverride)
			{
				_g4963 renamedMembers = _g5052._g4584.Copyright_LorriVik_g2981;
				if (renamedMembers != null)
				{
					pass.Copyright_LorriVik_g4826._g4555(ref line, pass._g4832, renamedMembers._g567, renamedMembers.Copyright_LorriVik_g796, pass);
				}
			}

			// The return type is run through _g848 and stored back on the method object for later
			// return handling.
			if (!pass.Copyright_LorriVik_g4826.Copyright_LorriVik_g3611 && !isFinalizer)
			{
				string returnType = pass.Copyright_LorriVik_g4826._g3609;
				TypeReplacements._g848(ref line, ref returnType, pass.Copyright_LorriVik_g4826._g3630);
				pass.Copyright_LorriVik_g4826.Copyright_LorriVik_g3636(returnType);
			}

			if (Options._g610._g614)
			{
				_g1297._g1324(ref line, source, sourceIndex);
			}
		}

		/// <summary>
		/// Converts a class or module header. It opens the default namespace if needed, registers
		/// the new type state (name, generics, kind, partial flag), writes any template prefix, and
		/// sets classStarted so the next line can extend the base list.
		/// </summary>
		private static void ConvertClassOrModuleHeader(ref string line, Copyright_LorriVik_g4376 statementKind, _g4819 pass, string originalLine, System.Text.StringBuilder sbHeader, System.Collections.Generic.List<string> source, int sourceIndex, bool headerEnabled, ref bool writeHeader, ref bool classStarted, ref bool needsSemicolon)
		{
			// _g4839 is cleared at every type header, so a value recorded in one type does not
			// carry into the next.
			pass._g4839 = "";
			// A MySettings type is renamed Settings, which the Settings-specific rewrites in the
			// main loop look for.
			line = _g3810._g3852(line, Copyright_LorriVik_g3921._g3932 + " MySettings", Copyright_LorriVik_g3921._g3932 + " Settings", false, true);
			if (!pass._g4850)
			{
				OpenDefaultNamespace(ref line, pass, true, writeHeader, sbHeader);
			}

			classStarted = true;

			string typeName;
			if (statementKind == Copyright_LorriVik_g4376.ClassHeader)
			{
				typeName = _g4378._g4458(line);
			}
			else
			{
				typeName = _g4378._g4459(line);
			}

			bool nested = _g4885._g4584._g2899;
			int typeParameterCount;
			System.Collections.Generic.List<string> typeParameters;
			System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> typeConstraints;
			Copyright_LorriVik_g2496._g2520(line, out typeParameters, out typeConstraints);
			if (typeParameters != null)
			{
				typeParameterCount = typeParameters.Count;
			}
			else
			{
				typeParameterCount = 0;
			}

			// " As new" constraints or any type constraints make the _g378 object add either _g415
			// or _g412, chosen by option _g1084.
			if (line.Contains(" As new") || typeConstraints != null && typeConstraints.Count > 0)
			{
				if (Options.Copyright_LorriVik_g1076._g1084)
				{
					pass._g4833._g415();
				}
				else
				{
					pass._g4833._g412();
				}
			}

			bool isPartial = _g3810.Copyright_LorriVik_g3856(line, Copyright_LorriVik_g3921.Copyright_LorriVik_g4011, 0, true) > -1;

			Copyright_LorriVik_g4676.Copyright_LorriVik_g4706(statementKind, originalLine, ref line, nested);
			string templateParameters;
			string templateConstraints;

			// Only headers containing "Of" produce template text; the line is then trimmed at the
			// end.
			if (_g3810.Copyright_LorriVik_g3856(line, "Of", 0, true) > -1)
			{
				Copyright_LorriVik_g4676._g4687(ref line, out templateParameters, out templateConstraints);
				line = line.TrimEnd();
			}
			else
			{
				templateParameters = "";
				templateConstraints = "";
			}

			// Registering the type state must come before the export check (_g2879) and before the
			// caller reads the declared name back for declaredTypes.
			_g4885._g4584._g4899(typeName, typeParameters, typeConstraints, _g332.ClassType, typeParameterCount, statementKind == Copyright_LorriVik_g4376.ModuleHeader, isPartial, templateParameters, templateConstraints, _g3810._g3828(line));

			bool emptyTemplate;
			_g1297._g1319(ref line, out emptyTemplate);
			// When _g1319 reports an empty template, "template<>" is written instead of the
			// prefix; templated types are not written to the header under option _g1131.
			if (templateParameters.Length > 0 || emptyTemplate)
			{
				if (emptyTemplate)
				{
					pass._g4832.Append("\r\n" + _g3810._g3828(line) + "template<>");
				}
				else
				{
					AppendTemplatePrefix(pass._g4832, templateParameters, templateConstraints, _g3810._g3828(line));
				}
				if (Options.Copyright_LorriVik_g1076.Copyright_LorriVik_g1131)
				{
					writeHeader = false;
				}
			}
			else if (Options.Copyright_LorriVik_g1076.Copyright_LorriVik_g1131)
			{
				if (_g4885._g4584._g4904)
				{
					writeHeader = false;
				}
				else
				{
					writeHeader = headerEnabled;
				}
			}

			TypeReplacements._g845(typeName, Copyright_LorriVik_g2496._g2497(typeParameters));

			needsSemicolon = false;

			// When the class info has _g4984 and no lock object name exists yet, a blank line is
			// inserted at the next index _g3081 finds; under option _g1093 the lock_object field
			// line is inserted at the same index, so it ends up above the blank line.
			_g4982 classInformation = _g5052._g4584._g2949;
			if (classInformation != null && classInformation._g4984)
			{
				int insertIndex = Copyright_LorriVik_g3021.Copyright_LorriVik_g3081(source, sourceIndex + 1);
				if (insertIndex > -1 && _g974.Copyright_LorriVik_g991.Length == 0)
				{
					source.Insert(insertIndex, "");
					if (Options.Copyright_LorriVik_g1076._g1093)
					{
						source.Insert(insertIndex, _g3810._g3828(line) + _g3894._g3902 + "Private lock_object As std::mutex");
					}
				}
			}

			// With modules on, only an outermost type (_g2879 of 1 after registration) gets the
			// "export " prefix.
			if (_g1144._g1150 && _g4885._g4584._g2879 == 1)
			{
				line = _g3810._g3828(line) + "export " + line.TrimStart();
			}
		}

		/// <summary>
		/// Structure counterpart of the class header path: the same namespace, generic, template
		/// and export handling, registered as a DotNetStructType that is neither a module nor
		/// partial.
		/// </summary>
		private static void ConvertStructureHeader(ref string line, _g4819 pass, string originalLine, System.Text.StringBuilder sbHeader, bool headerEnabled, ref bool writeHeader, ref bool structureStarted, ref bool needsSemicolon)
		{
			pass._g4839 = "";
			if (!pass._g4850)
			{
				OpenDefaultNamespace(ref line, pass, true, writeHeader, sbHeader);
			}

			structureStarted = true;

			string typeName = _g4378.Copyright_LorriVik_g4431(line);

			System.Collections.Generic.List<string> typeParameters;
			System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> typeConstraints;
			Copyright_LorriVik_g2496._g2520(line, out typeParameters, out typeConstraints);
			int typeParameterCount;
			if (typeParameters != null)
			{
				typeParameterCount = typeParameters.Count;
			}
			else
			{
				typeParameterCount = 0;
			}

			if (typeConstraints != null && typeConstraints.Count > 0)
			{
				if (Options.Copyright_LorriVik_g1076._g1084)
				{
					pass._g4833._g415();
				}
				else
				{
					pass._g4833._g412();
				}
			}

			Copyright_LorriVik_g4676._g4705(originalLine, ref line);
			string templateParameters;
			string templateConstraints;
			if (_g3810.Copyright_LorriVik_g3856(line, "Of", 0, true) > -1)
			{
				Copyright_LorriVik_g4676._g4687(ref line, out templateParameters, out templateConstraints);
				line = line.TrimEnd();
			}
			else
			{
				templateParameters = "";
				templateConstraints = "";
			}
			_g4885._g4584._g4899(typeName, typeParameters, typeConstraints, _g332.DotNetStructType, typeParameterCount, false, false, templateParameters, templateConstraints, _g3810._g3828(line));

			if (templateParameters.Length > 0)
			{
				AppendTemplatePrefix(pass._g4832, templateParameters, templateConstraints, _g3810._g3828(line));
				if (Options.Copyright_LorriVik_g1076.Copyright_LorriVik_g1131)
				{
					writeHeader = false;
				}
			}
			else if (Options.Copyright_LorriVik_g1076.Copyright_LorriVik_g1131)
			{
				if (_g4885._g4584._g4904)
				{
					writeHeader = false;
				}
				else
				{
					writeHeader = headerEnabled;
				}
			}

			needsSemicolon = false;

			if (_g1144._g1150 && _g4885._g4584._g2879 == 1)
			{
				line = _g3810._g3828(line) + "export " + line.TrimStart();
			}
		}

		/// <summary>
		/// Strips attributes from the line, flags DllImport attributes, and finishes lines that
		/// held nothing but attributes.
		/// </summary>
		private static void ExtractAttributes(ref string line, out string attributes, ref bool isDllImport, ref bool needsSemicolon, out bool lineFinished)
		{
			lineFinished = false;

			_g4177._g4283(ref line, out attributes);
			if (_g3810._g3855(attributes, "DLLIMPORT", 0, false, false) > -1 || _g3810._g3855(attributes, "DLLIMPORTATTRIBUTE", 0, false, false) > -1)
			{
				isDllImport = true;
			}
			// An attribute-only line is finished: assembly-level attributes are dropped with a
			// warning, and any other attribute text becomes the line itself.
			if (line.Trim().Length == 0)
			{
				if (_g3810._g3833(_g815.Copyright_LorriVik_g816(attributes), 0, "[assembly:", false, false, false))
				{
					_g2697._g2719(_g362.NoEquivalentToAttributes_DotNetToCPlus);
					needsSemicolon = false;
				}
				else
				{
					line = attributes;
					needsSemicolon = false;
				}

				attributes = "";
				lineFinished = true;
			}
		}

		/// <summary>
		/// Handles the first line after a header whose brace was deferred. It turns a base, this or
		/// MyClass constructor call into a C++ initializer list, merges member initializers, then
		/// writes the brace and the held-back lines.
		/// </summary>
		private static void OpenMethodBody(ref string line, _g4819 pass, System.Text.StringBuilder sbHeader, System.Collections.Generic.List<string> source, int sourceIndex, bool writeHeader, ref string comment, out bool lineFinished)
		{
			lineFinished = false;
			// The deferred-brace state is updated through _g3637(false), the same call the
			// method-end branch makes before writing a deferred brace.
			pass.Copyright_LorriVik_g4826._g3637(false);

			bool isConstructorCall;
			string initializer = "";
			bool isThisCall = false;
			var warnings = new System.Collections.Generic.List<_g362>();

			int baseIndex;
			int thisIndex;
			int myClassIndex;
			if (_g4378.Copyright_LorriVik_g4466(line, out baseIndex, out thisIndex, out myClassIndex))
			{
				isConstructorCall = true;

				bool isBaseCall = false;
				bool baseClassKnown = false;
				bool currentClassKnown = false;
				string target = "";
				if (baseIndex > -1)
				{
					isBaseCall = true;
					baseClassKnown = _g4885._g4584._g2879 > 0 && _g4885._g4584._g4907.Length > 0;
					target = _g3810.Copyright_LorriVik_g3851(line.Trim(), "base.new", "base", false, false, false);
				}
				else if (thisIndex > -1 || myClassIndex > -1)
				{
					isThisCall = true;
					currentClassKnown = _g4885._g4584._g2887().Length > 0;
					if (thisIndex > -1)
					{
						target = _g3810.Copyright_LorriVik_g3851(line.Trim(), "this.new", "this", false, false, false);
					}
					else if (myClassIndex > -1)
					{
						target = _g3810.Copyright_LorriVik_g3851(line.Trim(), "MyClass.new", "this", false, false, false);
					}
				}

				// A call target without a closing parenthesis gets "()", so "base.new" becomes
				// "base" and then "base()".
				if (!_g815._g818(target, ')'))
				{
					target += "()";
				}

				// The call is converted through a nested _g4854 call that shares this pass; the
				// trailing semicolon is removed because the result is used as an initializer.
				if (target != "this()")
				{
					string convertedCode;
					string convertedHeader;
					_g4854(target, true, false, pass, pass._g4844, false, out convertedCode, out convertedHeader, "", "");
					target = convertedCode.Trim().TrimEnd(new char[]{';'});
				}

				if (isThisCall)
				{
					// When the this-call target starts with the class name followed by '[', that
					// bracket pair becomes parentheses, so "Foo[1, 2]" gives "Foo(1, 2)".
					if (_g815._g819(target, _g4885._g4584._g2887() + "[") || _g815._g819(target, _g4885._g4584._g2887() + " ["))
					{
						int bracketIndex = target.IndexOf('[');
						int bracketEnd = _g295._g303(target, bracketIndex);
						if (bracketEnd > -1)
						{
							target = _g3810._g3850(target, bracketIndex, 1, "(");
							target = _g3810._g3850(target, bracketEnd, 1, ")");
						}
					}
				}

				// "base(" is replaced by the base class name _g774 and "this(" by the current
				// class name, after a leading '*' is removed; when the name is unknown a warning
				// is added instead.
				if (isBaseCall)
				{
					if (baseClassKnown)
					{
						if (_g3810._g3833(target, 0, "*base", true, true, true))
						{
							target = target.TrimStart(new char[]{'*'});
						}

						target = _g3810.Copyright_LorriVik_g3851(target, "base(", _g4885._g4584._g774 + "(", false, false, true);
						target = _g3810.Copyright_LorriVik_g3851(target, "base (", _g4885._g4584._g774 + "(", false, false, true);
					}
				}
				else if (isThisCall)
				{
					if (currentClassKnown)
					{
						if (_g3810._g3833(target, 0, "*this", true, true, true))
						{
							target = target.TrimStart(new char[]{'*'});
						}

						target = _g3810.Copyright_LorriVik_g3851(target, "this(", _g4885._g4584._g2887() + "(", false, false, true);
						target = _g3810.Copyright_LorriVik_g3851(target, "this (", _g4885._g4584._g2887() + "(", false, false, true);
					}
				}

				// When the line before is a directive, the initializer starts on its own line, so
				// it does not trail the directive.
				if (sourceIndex > 0 && _g3810._g3833(source[sourceIndex - 1], 0, '#', true))
				{
					initializer = "\r\n" + _g3810._g3828(line) + " : " + target;
				}
				else
				{
					initializer = " : " + target;
				}

				if (isBaseCall && !baseClassKnown)
				{
					warnings.Add(_g362.NoBaseClassDetermined_VBToCPlus);
				}
				else if (isThisCall && !currentClassKnown)
				{
					warnings.Add(_g362.NoCurrentClassDetermined_VBToCPlus);
				}
			}
			else
			{
				isConstructorCall = false;
			}

			if (!pass.Copyright_LorriVik_g4826._g339)
			{
				int bodyEnd = _g4504._g4519(source, sourceIndex);
				if (bodyEnd > -1)
				{
					string memberInitializers;
					_g974._g1020(ref line, source, sourceIndex, bodyEnd, out memberInitializers);
					// Member initializers are merged into the list except for this-delegation,
					// because C++ does not allow a delegating constructor to initialize other
					// members.
					if (memberInitializers.Length > 0 && !isThisCall)
					{
						if (initializer.Length > 0)
						{
							initializer = initializer + ", " + memberInitializers;
						}
						else
						{
							initializer = initializer + " : " + memberInitializers;
						}
					}

					if (line == "ignore")
					{
						lineFinished = true;
					}
				}
			}

			pass.Copyright_LorriVik_g4826._g4552(isThisCall, ref initializer);

			if (initializer.Length > 0)
			{
				pass._g4832.Append(initializer);
			}

			if (warnings.Count > 0)
			{
				foreach (_g362 warning in warnings)
				{
					_g2697._g2720(pass._g4832, warning);
				}
			}

			// A constructor-call line is dropped after its initializer is written; the brace is
			// deferred again via _g3637(true) when the next line is a directive.
			if (isConstructorCall)
			{
				if (pass._g4849.Length > 0)
				{
					pass._g4832.Append(" //" + pass._g4849);
					pass._g4849 = "";
				}

				if (comment.Length > 0)
				{
					pass._g4832.Append(" //" + comment);
					comment = "";
				}

				int nextLineIndex = Copyright_LorriVik_g3021.Copyright_LorriVik_g3081(source, sourceIndex + 1);
				if (nextLineIndex > -1 && _g3810._g3833(source[nextLineIndex], 0, '#', true))
				{
					pass.Copyright_LorriVik_g4826._g3637(true);
				}
				else
				{
					pass._g4832.Append("\r\n" + _g3810._g3828(pass._g4822) + "{");
				}
				pass._g4832.Append(pass._g4848);
				pass._g4848 = "";

				line = "ignore";
				lineFinished = true;
				return;
			}

			if (pass._g4849.Length > 0)
			{
				pass._g4832.Append(" //" + pass._g4849);
				pass._g4849 = "";
			}

			if (comment.Length > 0)
			{
				pass._g4832.Append(" //" + comment);
				comment = "";
			}

			// A brace bound for the header is prefixed by _g1320 inside a namespace; otherwise the
			// brace takes the _g3828 prefix of _g4822.
			if (writeHeader && pass._g4832 == sbHeader)
			{
				if (_g4885._g4584._g2883 > 0 || pass.Copyright_LorriVik_g4851)
				{
					pass._g4832.Append("\r\n" + _g1297._g1320 + "{");
				}
				else
				{
					pass._g4832.Append("\r\n{");
				}
			}
			else
			{
				pass._g4832.Append("\r\n" + _g3810._g3828(pass._g4822) + "{");
			}

			pass._g4832.Append(pass._g4848);
			pass._g4848 = "";
		}

		/// <summary>
		/// While an interface header is open, each base-type line adds a base to the clause; the
		/// first other line writes the brace and the held-back lines.
		/// </summary>
		private static void ProcessInterfaceInherits(ref string line, _g4819 pass, System.Collections.Generic.List<string> source, int sourceIndex, ref string comment, out bool lineFinished)
		{
			lineFinished = false;
			if (_g3810._g3833(line, 0, Copyright_LorriVik_g3921._g3992, true, false, true))
			{
				// A blank line right after a base line is marked "ignore" so no gap appears inside
				// the header.
				if (sourceIndex + 1 < source.Count && source[sourceIndex + 1].Trim().Length == 0)
				{
					source[sourceIndex + 1] = "ignore";
				}

				string baseType = _g3810.Copyright_LorriVik_g3851(line.Trim(), Copyright_LorriVik_g3921._g3992 + " ", "", false, false, true);
				Copyright_LorriVik_g4676._g4703(ref baseType);
				string parameterList;
				string withoutTemplateTypes;
				Copyright_LorriVik_g4676._g4717(ref baseType, out parameterList, out withoutTemplateTypes, false, -1, -1);

				string baseClause;
				// _g4910 selects the separator: the first base gets " : " and later ones ", ", so
				// two lines give " : A, B".
				if (_g4885._g4584._g4910)
				{
					baseClause = ", " + baseType.Replace(".", "::");
				}
				else
				{
					baseClause = " : " + baseType.Replace(".", "::");
				}

				if (sourceIndex > 0 && _g3810._g3833(source[sourceIndex - 1], 0, '#', true))
				{
					pass._g4832.Append("\r\n" + _g3810._g3828(line) + baseClause);
				}
				else
				{
					pass._g4832.Append(baseClause);
				}

				_g4885._g4584._g4910 = true;
				line = "ignore";
				lineFinished = true;
				return;
			}

			// The first other line resets the separator flag and closes the header, with the
			// stashed and current comments before the brace.
			_g4885._g4584._g4910 = false;

			if (pass._g4849.Length > 0)
			{
				pass._g4832.Append(" //" + pass._g4849);
				pass._g4849 = "";
			}

			if (comment.Length > 0)
			{
				pass._g4832.Append(" //" + comment);
				comment = "";
			}

			pass._g4832.Append("\r\n" + _g3810._g3828(pass._g4822) + "{");
			pass._g4842 = false;
			pass._g4832.Append(pass._g4848);
			pass._g4848 = "";
		}

		/// <summary>
		/// Handles base and implemented-type lines for an open class or structure; structures
		/// accept only the _g3989 list, because the base-type keyword needs the class flag.
		/// </summary>
		private static void ProcessInheritsOrImplements(ref string line, _g4819 pass, System.Collections.Generic.List<string> source, int sourceIndex, ref string comment, out bool lineFinished)
		{
			lineFinished = false;
			if (_g3810._g3833(line, 0, Copyright_LorriVik_g3921._g3989, true, false, true) || pass._g4840 && _g3810._g3833(line, 0, Copyright_LorriVik_g3921._g3992, true, false, true))
			{
				if (sourceIndex + 1 < source.Count && source[sourceIndex + 1].Trim().Length == 0)
				{
					source[sourceIndex + 1] = "ignore";
				}

				string keyword = "";
				if (_g3810._g3833(line, 0, Copyright_LorriVik_g3921._g3989, true, false, true))
				{
					keyword = Copyright_LorriVik_g3921._g3989;
				}
				else
				{
					keyword = Copyright_LorriVik_g3921._g3992;
				}

				string baseTypes = _g3810.Copyright_LorriVik_g3851(line.Trim(), keyword + " ", "", false, false, true);

				// A base equal to _g2890 makes _g1034 adjust the comment.
				if (baseTypes.Length > 0 && _g4885._g4584._g2890 == baseTypes)
				{
					_g974._g1034(ref comment);
				}

				if (baseTypes == "Form" && _g3260._g3425("Form", "System.Windows.Forms.Form"))
				{
					baseTypes = "System.Windows.Forms.Form";
				}

				Copyright_LorriVik_g4676._g4703(ref baseTypes);

				string parameterList;
				string withoutTemplateTypes;
				Copyright_LorriVik_g4676._g4717(ref baseTypes, out parameterList, out withoutTemplateTypes, false, -1, -1);

				string baseList = "";

				if (keyword == Copyright_LorriVik_g3921._g3992)
				{
					baseList = baseTypes;

					string name;
					string typeArguments;
					_g4378._g4478(line, out name, out typeArguments);
					int typeArgumentCount = Copyright_LorriVik_g2496._g2505(typeArguments);
					Copyright_LorriVik_g1151._g1163(name, typeArgumentCount);

					// Inside a type, the base is registered; _g4900 records whether its qualified
					// name starts with "std::", which later decides how enable_shared_from_this is
					// added.
					if (_g4885._g4584._g2879 > 0)
					{
						string qualifiedName = _g5080._g5084(name);
						_g4885._g4584._g4900 = _g815._g819(qualifiedName, "std::");
						_g4885._g4584._g773(name, typeArguments);
						_g4885._g4584._g782(name, typeArgumentCount);

						string typeArgumentList;
						if (typeArguments.Length > 0)
						{
							typeArgumentList = Copyright_LorriVik_g2496._g2510(typeArguments);
						}
						else
						{
							typeArgumentList = "";
						}
						TypeReplacements._g845(name, typeArgumentList);
					}
				}
				else
				{
					var implementedTypes = new System.Collections.Generic.List<string>();
					// Implemented types are split on commas; IDisposable is dropped under option
					// _g612, otherwise it is normalised and the DisposableInterface helper is
					// requested.
					foreach (string implemented in _g3810._g3854(baseTypes, ',', false))
					{
						string trimmedImplemented = implemented.Trim();
						if (trimmedImplemented == "IDisposable" || trimmedImplemented == "System.IDisposable")
						{
							if (Options._g610._g612)
							{
								continue;
							}
							trimmedImplemented = "IDisposable";

							_g4762._g4774(Copyright_LorriVik_g4761.DisposableInterface);
						}

						if (baseList.Length > 0)
						{
							baseList += ", ";
						}

						baseList += trimmedImplemented;
						implementedTypes.Add(trimmedImplemented);
					}

					_g4885._g4584._g779(implementedTypes);

					TypeReplacements._g847(implementedTypes);
				}

				if (baseList.Length > 0)
				{
					string baseClause;
					// The type state's clause flag gives the first clause " : " and later clauses
					// ", ", so separate lines join into one base list.
					if (_g4885._g4584.Copyright_LorriVik_g4911)
					{
						baseClause = ", " + baseList.Replace(".", "::");
					}
					else
					{
						baseClause = " : " + baseList.Replace(".", "::");
					}

					if (sourceIndex > 0 && _g3810._g3833(source[sourceIndex - 1], 0, '#', true))
					{
						pass._g4832.Append("\r\n" + _g3810._g3828(line) + baseClause);
					}
					else
					{
						pass._g4832.Append(baseClause);
					}

					if (comment.Length > 0)
					{
						pass._g4832.Append(" " + App._g9 + comment);
					}

					_g4885._g4584.Copyright_LorriVik_g4911 = true;
				}

				line = "ignore";
				lineFinished = true;
				return;
			}

			// Any line that is not a base or implemented-type line closes the header and opens the
			// body.
			OpenTypeBody(pass, _g3810._g3828(pass._g4822), source, sourceIndex);
		}

		/// <summary>
		/// Converts an interface member into a public declaration. Plain members become "public
		/// virtual … = 0;", while templated ones lose virtual because C++ member templates cannot
		/// be virtual.
		/// </summary>
		private static void ConvertInterfaceMethodHeader(ref string line, _g4819 pass, System.Collections.Generic.List<string> source, ref int currentIndex, bool isNested, string filePath, bool writeHeader, bool inHeader, ref bool needsSemicolon, ref string comment, out string templateParameters, out string templateConstraints, out bool lineFinished, System.Collections.Generic.List<string> declaredTypes, out bool conversionAborted)
		{
			lineFinished = false;
			if (comment.Contains(_g4818))
			{
				comment = "";
			}

			var methodHeader = new _g4540();
			methodHeader._g3647(ref line, isNested);

			_g4885._g4584._g780(line);
			methodHeader._g4554("", ref line, true, false, _g4885._g4584._g2880 == _g332.DotNetStructType, false, out templateParameters, out templateConstraints, _g4885._g4584._g2887(), false, false, null, -1, out conversionAborted);
			// _g780 is called before the signature conversion and _g769 after it, in the same
			// order as the abstract and delegate paths.
			_g4885._g4584._g769();

			if (conversionAborted)
			{
				return;
			}

			AppendTemplatePrefix(pass._g4832, templateParameters, templateConstraints, _g3810._g3828(line));

			if (methodHeader._g338 && !methodHeader._g3633)
			{
				needsSemicolon = false;
			}

			if (methodHeader._g3633)
			{
				methodHeader._g4562(line);

				if (methodHeader.Copyright_LorriVik_g3631)
				{
					line = _g3810._g3852(line, methodHeader._g3609, _g2539._g2558(methodHeader._g3609), false, true);
				}

				if (methodHeader._g3632)
				{
					methodHeader._g4550(line, source, ref currentIndex, true);
					if (!methodHeader.Copyright_LorriVik_g3631)
					{
						line = "ignore";
						_g2697._g2712(pass._g4832);
						lineFinished = true;
						return;
					}
				}
			}

			if (templateParameters.Length == 0)
			{
				// The trailing ';' is trimmed before " = 0;" is added, so "int Count();" becomes
				// "public virtual int Count() = 0;".
				line = _g3810._g3828(line) + "public virtual " + line.TrimStart().TrimEnd(new char[]{';'});
			}
			else
			{
				line = _g3810._g3828(line) + "public " + line.TrimStart().TrimEnd(new char[]{';'});
			}

			if (!methodHeader._g338)
			{
				line = line + " = 0;";
			}

			if (!isNested)
			{
				Copyright_LorriVik_g1151._g1164(line, filePath, writeHeader, inHeader, declaredTypes, true);
			}
		}

		/// <summary>
		/// Interface counterpart of the class header path, registering an InterfaceType; _g4708
		/// produces the name-based template text.
		/// </summary>
		private static void ConvertInterfaceHeader(ref string line, _g4819 pass, System.Text.StringBuilder sbHeader, string originalLine, bool writeHeader, ref bool needsSemicolon, ref bool interfaceStarted)
		{
			pass._g4839 = "";
			if (!pass._g4850)
			{
				OpenDefaultNamespace(ref line, pass, true, writeHeader, sbHeader);
			}

			interfaceStarted = true;

			string typeName = _g4378._g4432(line);

			System.Collections.Generic.List<string> typeParameters;
			System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> typeConstraints;
			Copyright_LorriVik_g2496._g2520(line, out typeParameters, out typeConstraints);
			int typeParameterCount;
			if (typeParameters != null)
			{
				typeParameterCount = typeParameters.Count;
			}
			else
			{
				typeParameterCount = 0;
			}

			if (typeConstraints != null && typeConstraints.Count > 0)
			{
				if (Options.Copyright_LorriVik_g1076._g1084)
				{
					pass._g4833._g415();
				}
				else
				{
					pass._g4833._g412();
				}
			}

			string templateParameters;
			string templateConstraints;

			Copyright_LorriVik_g4676._g4708(typeName, originalLine, ref line, out templateParameters, out templateConstraints);

			_g4885._g4584._g4899(typeName, typeParameters, typeConstraints, _g332.InterfaceType, typeParameterCount, false, false, templateParameters, templateConstraints, _g3810._g3828(line));

			if (templateParameters.Length > 0)
			{
				AppendTemplatePrefix(pass._g4832, templateParameters, templateConstraints, _g3810._g3828(line));
			}

			needsSemicolon = false;
			if (_g1144._g1150 && _g4885._g4584._g2879 == 1)
			{
				line = _g3810._g3828(line) + "export " + line.TrimStart();
			}
		}

		/// <summary>
		/// Converts an abstract member header without a body, with the same property handling as
		/// interface members and an override rename check.
		/// </summary>
		private static void ConvertAbstractMethodHeader(ref string line, _g4819 pass, System.Collections.Generic.List<string> source, ref int currentIndex, string originalLine, bool isNested, ref bool needsSemicolon, ref string comment, out string templateParameters, out string templateConstraints, out bool lineFinished, out bool conversionAborted)
		{
			lineFinished = false;

			if (comment.Contains(_g4818))
			{
				comment = "";
			}

			var methodHeader = new _g4540();
			methodHeader._g3647(ref line, isNested);
			bool isOverride;
			methodHeader._g3649(ref line, out isOverride);
			_g4885._g4584._g780(line);
			methodHeader._g4554(originalLine, ref line, false, false, _g4885._g4584._g2880 == _g332.DotNetStructType, false, out templateParameters, out templateConstraints, _g4885._g4584._g2887(), false, false, null, -1, out conversionAborted);
			_g4885._g4584._g769();
			if (conversionAborted)
			{
				return;
			}

			AppendTemplatePrefix(pass._g4832, templateParameters, templateConstraints, _g3810._g3828(line));

			if (methodHeader._g338 && !methodHeader._g3633)
			{
				needsSemicolon = false;
			}

			if (methodHeader._g3633)
			{
				methodHeader._g4562(line);

				if (methodHeader.Copyright_LorriVik_g3631)
				{
					line = _g3810._g3852(line, methodHeader._g3609, _g2539._g2558(methodHeader._g3609), false, true);
				}

				if (methodHeader._g3632)
				{
					methodHeader._g4550(line, source, ref currentIndex, false);
					if (!methodHeader.Copyright_LorriVik_g3631)
					{
						line = "ignore";
						_g2697._g2712(pass._g4832);
						lineFinished = true;
						return;
					}
				}
			}

			if (isOverride)
			{
				_g4963 renamedMembers = _g5052._g4584.Copyright_LorriVik_g2981;
				if (renamedMembers != null)
				{
					methodHeader._g4555(ref line, pass._g4832, renamedMembers._g567, renamedMembers.Copyright_LorriVik_g796, pass);
				}
			}
		}

		/// <summary>
		/// Decides once per conversion whether to open the default namespace; it is skipped after a
		/// Global namespace statement (_g4852) and only opens when _g4915 has a name.
		/// </summary>
		private static void OpenDefaultNamespace(ref string line, _g4819 pass, bool indentLine, bool writeHeader, System.Text.StringBuilder sbHeader)
		{
			if (pass._g4852)
			{
				return;
			}

			if (_g4915._g4584._g3767.Length > 0)
			{
				string namespaceLine = "namespace " + _g4915._g4584._g3767;

				// The output is made to end with CRLF first, so the namespace line follows a blank
				// line.
				if (!_g815.Copyright_LorriVik_g821(pass._g4832.ToString(), "\r\n"))
				{
					pass._g4832.Append("\r\n");
				}

				pass._g4832.Append("\r\n" + namespaceLine + "\r\n{");
				if (indentLine)
				{
					line = _g3894._g3902 + line;
				}

				if (writeHeader)
				{
					sbHeader.Append("\r\n\r\nnamespace " + _g4915._g4584._g3767 + "\r\n{");
				}

				// The open flag makes later top-level lines indented and makes the main method
				// close the namespace after the loop.
				pass.Copyright_LorriVik_g4851 = true;
				_g4885._g4584._g2884(_g4915._g4584._g3767);
			}
			else
			{
				pass.Copyright_LorriVik_g4851 = false;
			}
			pass._g4850 = true;
		}

		/// <summary>
		/// Custom events raise a warning; when _g4520 finds the end line, every line from the
		/// header through it is replaced by its _g3065 form.
		/// </summary>
		private static void ConvertCustomEvent(ref string line, System.Collections.Generic.List<string> source, int sourceIndex)
		{
			_g2697._g2719(_g362.NoEvents_VBToCPlus);
			int endEventLine = _g4504._g4520(source, sourceIndex);
			if (endEventLine > -1)
			{
				line = Copyright_LorriVik_g3021._g3065(line);
				for (int i = sourceIndex + 1; i <= endEventLine; i++)
				{
					source[i] = Copyright_LorriVik_g3021._g3065(source[i]);
				}
			}
		}

		/// <summary>
		/// Handles namespace statements. Global forms close any default namespace and block it from
		/// reopening; dotted names become nested blocks (or a "::" name under option _g1097), and
		/// every name is pushed on the type state.
		/// </summary>
		private static void ConvertNamespaceStatement(ref string line, _g4819 pass, bool writeHeader, System.Text.StringBuilder sbHeader, ref bool openBrace, ref bool needsSemicolon, out bool lineFinished)
		{
			lineFinished = false;
			string namespaceName = _g4378._g4470(line);
			string trackedName = namespaceName;
			if (_g815._g819(trackedName, "Global.") || trackedName == "Global")
			{
				// A Global statement closes an open default namespace in both outputs; a bare
				// "Global" line is then dropped, while "Global.X" continues as X.
				if (pass.Copyright_LorriVik_g4851)
				{
					pass._g4832.Append("\r\n}\r\n");
					if (writeHeader)
					{
						sbHeader.Append("\r\n}\r\n");
					}

					pass.Copyright_LorriVik_g4851 = false;
					_g4885._g4584._g2885();
				}

				pass._g4852 = true;
				pass._g4850 = false;
				if (_g815._g819(namespaceName, "Global."))
				{
					trackedName = trackedName.Substring("Global.".Length);
					namespaceName = namespaceName.Substring("Global.".Length);
					line = _g3810._g3852(line, "Global.", "", false, false);
				}
				else
				{
					lineFinished = true;
					return;
				}
			}
			else if (!pass._g4850)
			{
				OpenDefaultNamespace(ref line, pass, true, writeHeader, sbHeader);
			}

			_g4885._g4584._g2884(trackedName);

			if (namespaceName.IndexOf('.') > -1)
			{
				if (Options.Copyright_LorriVik_g1076._g1097)
				{
					line = line.Replace(".", "::");
				}
				else
				{
					// Without option _g1097, "A.B" is written as "namespace A {" and then, one
					// _g3881 step further in, "namespace B {"; the End Namespace branch writes the
					// extra closing braces.
					string[] namespaceParts = namespaceName.Split(new char[]{'.'});
					for (int i = 0; i < namespaceParts.Length; i++)
					{
						string tabs = "";
						if (i > 0)
						{
							tabs = _g3810.Copyright_LorriVik_g3881(i);
						}
						string entry = tabs + _g3810._g3828(line) + "namespace " + namespaceParts[i].Trim() + "\r\n" + tabs + _g3810._g3828(line) + "{";
						pass._g4832.Append("\r\n" + entry);
						if (writeHeader)
						{
							sbHeader.Append("\r\n" + entry);
						}
					}
					lineFinished = true;
					return;
				}
			}

			line = _g3810.Copyright_LorriVik_g3851(line, "Namespace ", "namespace ", false, false, true);

			if (writeHeader)
			{
				string spacing;
				// At namespace depth 1 the header gets a blank line before the namespace line;
				// deeper levels get a single line break.
				if (_g4885._g4584._g2883 > 1)
				{
					spacing = "\r\n";
				}
				else
				{
					spacing = "\r\n\r\n";
				}

				sbHeader.Append(spacing + line + "\r\n" + _g3810._g3828(line) + "{");
			}

			openBrace = true;
			needsSemicolon = false;
		}

		/// <summary>
		/// Turns a delegate declaration into a std::function alias. For a converted signature "int
		/// F(int x)", removing the name and replacing the keyword gives "using F =
		/// std::function&lt;int (int x)&gt;;".
		/// </summary>
		private static void ConvertDelegateDeclaration(ref string line, _g4819 pass, System.Text.StringBuilder sbHeader, bool isNested, string originalLine, bool writeHeader, ref string templateParameters, ref string templateConstraints, System.Collections.Generic.List<string> declaredTypes, out bool conversionAborted)
		{
			if (!pass._g4850)
			{
				OpenDefaultNamespace(ref line, pass, true, writeHeader, sbHeader);
			}

			string delegateName = _g4378.Copyright_LorriVik_g4436(line);

			declaredTypes.Add((_g4885._g4584.Copyright_LorriVik_g2896.Length > 0 ? _g4885._g4584.Copyright_LorriVik_g2896 + "." : "") + delegateName);

			var methodHeader = new _g4540();
			methodHeader._g3647(ref line, isNested);
			_g4885._g4584._g780(line);
			methodHeader._g4554(originalLine, ref line, false, false, _g4885._g4584._g2880 == _g332.DotNetStructType, false, out templateParameters, out templateConstraints, _g4885._g4584._g2887(), true, _g4885._g4584.Copyright_LorriVik_g4906, null, -1, out conversionAborted);
			_g4885._g4584._g769();
			if (conversionAborted)
			{
				return;
			}

			int parenIndex = line.IndexOf('(');
			if (parenIndex > -1)
			{
				// Only the occurrence of the delegate name that _g826 finds relative to the first
				// '(' is removed.
				int nameIndex = _g815.Copyright_LorriVik_g826(line, delegateName, parenIndex);
				line = line.Remove(nameIndex, delegateName.Length);
			}

			line = _g3810._g3852(line, Copyright_LorriVik_g3921._g3940 + " ", "using " + delegateName + " = std::function<", false, true);
			line = line.TrimEnd() + ">;";

			AppendTemplatePrefix(pass._g4832, templateParameters, templateConstraints, _g3810._g3828(line));
		}

		/// <summary>
		/// Converts a field declaration; an extra line split off by _g4096 is inserted right after
		/// the current line, and header declarations are written between _g1314 and _g1315.
		/// </summary>
		private static void ConvertFieldDeclaration(ref string line, _g4819 pass, System.Collections.Generic.List<string> source, ref int currentIndex, System.Text.StringBuilder sbHeader, string originalLine, bool writeHeader, Copyright_LorriVik_g2906 loc, out bool lineFinished)
		{
			lineFinished = false;
			string extraLine;
			_g4078.Copyright_LorriVik_g4096(originalLine, ref line, out extraLine);
			if (extraLine.Length > 0)
			{
				// currentIndex is advanced before inserting, so later insertions go after this
				// extra line rather than ahead of it.
				currentIndex = currentIndex + 1;
				source.Insert(currentIndex, extraLine);
			}

			string className = _g4885._g4584._g2887();

			string qualifier;
			string headerDeclaration;
			string resolvedType;
			bool unused;
			Copyright_LorriVik_g4676._g4694(originalLine, ref line, pass, _g4885._g4584._g2880 == _g332.DotNetStructType, _g4885._g4584.Copyright_LorriVik_g771, out qualifier, className, false, writeHeader, out headerDeclaration, source, currentIndex, false, out resolvedType, out unused);
			if (writeHeader && headerDeclaration.Length > 0)
			{
				// The header gets a line break first unless its text already ends with ';'.
				if (!_g815._g818(sbHeader.ToString(), ';'))
				{
					sbHeader.Append("\r\n");
				}

				_g1297._g1314(sbHeader, loc);
				sbHeader.Append("\r\n" + headerDeclaration);
				_g1297._g1315(sbHeader, loc);
			}

			_g5052._g4584._g182(ref line, true);
			_g4583._g4584._g182(ref line, true);
		}

		/// <summary>
		/// Converts a local declaration. Tuple declarations only get a warning; static and loop
		/// variables may be taken over by the method object's _g3652 or _g3655.
		/// </summary>
		private static void ConvertLocalDeclaration(ref string line, _g4819 pass, System.Collections.Generic.List<string> source, int sourceIndex, ref int currentIndex, bool writeHeader, out bool lineFinished, out bool isTupleDeclaration)
		{
			lineFinished = false;
			isTupleDeclaration = false;
			string declarationKeyword;
			bool isStatic;
			bool isLoopVariable;
			bool isExecutable;
			_g4378.Copyright_LorriVik_g4416(line, out declarationKeyword, out isStatic, out isLoopVariable, out isExecutable);

			string extraLine;
			_g4078.Copyright_LorriVik_g4096(declarationKeyword, ref line, out extraLine);
			if (extraLine.Length > 0)
			{
				currentIndex = currentIndex + 1;
				source.Insert(currentIndex, extraLine);
			}

			if (_g3810.Copyright_LorriVik_g3856(line, Copyright_LorriVik_g3921.Copyright_LorriVik_g3926 + " (", 0, true) > -1 || _g3810.Copyright_LorriVik_g3856(line, Copyright_LorriVik_g3921.Copyright_LorriVik_g3926 + "(", 0, true) > -1)
			{
				isTupleDeclaration = true;
				_g2697._g2719(_g362.TupleVariable_VBToCPlus);
				lineFinished = true;
				return;
			}

			if (isStatic || isLoopVariable)
			{
				string variableName;
				string variableType;
				Copyright_LorriVik_g4676._g4693(ref line, pass, out variableName, source, sourceIndex, out variableType);
				if (_g4378._g4460(variableName, source, sourceIndex))
				{
					pass.Copyright_LorriVik_g4826._g3652(ref line, variableName);
					lineFinished = true;
					return;
				}

				if (_g4378.Copyright_LorriVik_g4461(variableName, source, sourceIndex))
				{
					bool staticHandled;
					pass.Copyright_LorriVik_g4826._g3655(ref line, variableName, source, sourceIndex, "", out staticHandled);
					if (staticHandled)
					{
						lineFinished = true;
						return;
					}
				}
			}
			else if (isExecutable)
			{
				string variableName;
				string variableType;
				Copyright_LorriVik_g4676._g4693(ref line, pass, out variableName, source, sourceIndex, out variableType);
			}
		}

		/// <summary>
		/// Converts a Case line against the innermost Select state. The switch form opens a brace
		/// and closes the previous case only after the first case; the if-chain form adds a break,
		/// and under _g3718 a closing and a brace.
		/// </summary>
		private static void ConvertCaseStatement(ref string line, _g4819 pass, ref bool needsSemicolon, ref bool openBrace, ref bool closingNeeded, ref bool caseBreakNeeded, out bool lineFinished)
		{
			lineFinished = false;

			bool caseHandled;
			if (pass._g4828.Count > 0)
			{
				if (pass._g4828.Peek()._g3717)
				{
					if (_g2697.Copyright_LorriVik_g2716(_g362.SelectCase_VBSource))
					{
						_g2697._g2724();
					}

					_g4177.Copyright_LorriVik_g4246(ref line, pass._g4828.Peek()._g3715, pass._g4834, pass._g4828.Peek().Copyright_LorriVik_g3716, out caseHandled);
					// When the switch-form rewrite empties the line, the line becomes the state's
					// stored prefix plus "{" and is finished here.
					if (line.Length == 0)
					{
						line = pass._g4828.Peek().Copyright_LorriVik_g3716 + "{";
						needsSemicolon = false;
						lineFinished = true;
						return;
					}

					openBrace = true;

					if (!pass._g4834)
					{
						closingNeeded = true;
					}
				}
				else
				{
					_g4177._g4212(ref line, pass._g4828, out caseHandled);
					if (!pass._g4834)
					{
						caseBreakNeeded = true;
						if (pass._g4828.Count > 0 && pass._g4828.Peek()._g3718)
						{
							closingNeeded = true;
						}
					}

					if (pass._g4828.Count > 0 && pass._g4828.Peek()._g3718)
					{
						openBrace = true;
					}
				}
			}
			else
			{
				caseHandled = false;
			}

			// An active tracker gets _g3699 for the first case and _g4134 for later ones.
			if (pass._g4838)
			{
				if (pass._g4834)
				{
					pass.Copyright_LorriVik_g4821._g3699(true);
				}
				else
				{
					pass.Copyright_LorriVik_g4821._g4134(caseHandled);
				}
			}

			needsSemicolon = false;
			// _g4834 is cleared here, so every case after the first closes its predecessor.
			pass._g4834 = false;

			if (caseHandled)
			{
				lineFinished = true;
				return;
			}
		}

		/// <summary>
		/// Writes the header copy of the member just emitted. It points output at the header
		/// builder and qualifies the name: destructors are prefixed, "operator" is qualified, and
		/// other members get the qualifier before the name in front of the last parenthesis pair.
		/// </summary>
		private static void WriteHeaderDeclaration(ref string line, _g4819 pass, System.Text.StringBuilder sbHeader, string templateParameters, string templateConstraints, ref string pendingHeaderText, Copyright_LorriVik_g2906 loc)
		{
			pass._g4832 = sbHeader;

			line = line.TrimStart();

			_g974._g999(ref line);

			string classQualifier = _g4885._g4584._g4905;

			if (_g815._g817(line, '~'))
			{
				line = classQualifier + line;
			}
			else if (pass.Copyright_LorriVik_g4826._g3612)
			{
				line = _g3810._g3852(line, "operator", classQualifier + "operator", false, false);
			}
			else
			{
				if (!pass.Copyright_LorriVik_g4826.Copyright_LorriVik_g3611)
				{
					_g974.Copyright_LorriVik_g1006(ref line);

					line = _g3810.Copyright_LorriVik_g3851(line, "My::Settings", "Properties::Settings", true, false, false);
				}

				// Property members extend the qualifier with "Indexer::" or the property name;
				// members with _g339 also get "static " when they lack it.
				if (pass.Copyright_LorriVik_g4826._g338)
				{
					if (pass.Copyright_LorriVik_g4826._g4559)
					{
						classQualifier += "Indexer::";
					}
					else
					{
						classQualifier = classQualifier + pass.Copyright_LorriVik_g4826._g3609 + "::";
					}

					if (pass.Copyright_LorriVik_g4826._g339 && _g3810.Copyright_LorriVik_g3856(line, "static", 0, true) == -1)
					{
						line = "static " + line;
					}
				}

				int lastParenthesisIndex;
				// When the line ends in "]]", the last ')' is searched before the attribute's
				// opening bracket, so attribute arguments are not taken for the parameter list.
				if (_g815.Copyright_LorriVik_g821(line, "]]"))
				{
					int attributeStart = _g295._g313(line, line.Length - 1);
					if (attributeStart > -1)
					{
						lastParenthesisIndex = line.LastIndexOf(')', attributeStart - 1);
					}
					else
					{
						lastParenthesisIndex = line.LastIndexOf(')');
					}
				}
				else
				{
					lastParenthesisIndex = line.LastIndexOf(')');
				}

				if (lastParenthesisIndex > -1)
				{
					int openingParenthesisIndex = _g295._g308(line, lastParenthesisIndex);
					if (openingParenthesisIndex > -1)
					{
						_g1297._g1318(ref line, openingParenthesisIndex);

						// The word before the '(' gets the qualifier, so "void Run()" with "Foo::"
						// becomes "void Foo::Run()".
						string memberName = _g2525._g2532(line, openingParenthesisIndex - 1);
						line = _g3810._g3852(line, memberName + "(", classQualifier + memberName + "(", false, true);
					}
				}

				if (pass.Copyright_LorriVik_g4826._g3608 != null && pass.Copyright_LorriVik_g4826._g3608.Count > 0)
				{
					int defaultValueIndex = line.LastIndexOf('=');
					if (defaultValueIndex > -1)
					{
						line = line.Substring(0, defaultValueIndex).TrimEnd();
					}
				}
			}

			sbHeader.Append("\r\n");
			_g1297.Copyright_LorriVik_g1316(ref pendingHeaderText, sbHeader, loc);

			// The enclosing class's template prefix is written before the member's own, as C++
			// needs both lines for an out-of-class member template definition.
			if (_g4885._g4584._g2879 > 0 && _g4885._g4584.Copyright_LorriVik_g4901.Length > 0)
			{
				AppendTemplatePrefix(sbHeader, _g4885._g4584.Copyright_LorriVik_g4901, _g4885._g4584._g4913, "");
			}

			if (templateParameters.Length > 0)
			{
				AppendTemplatePrefix(sbHeader, templateParameters, templateConstraints, "");
			}

			_g2697._g2712(sbHeader);

			// Inside a namespace the line is prefixed with _g1320.
			if (_g4885._g4584._g2883 > 0 || pass.Copyright_LorriVik_g4851)
			{
				line = _g1297._g1320 + line;
				sbHeader.Append("\r\n" + line);
				return;
			}

			sbHeader.Append("\r\n" + line);
		}

		/// <summary>
		/// Opens a With block; when _g4240 supplies a temporary identifier, an assignment to it is
		/// converted and written as a declaration, and the identifier replaces the expression as
		/// the With target.
		/// </summary>
		private static void ConvertWithStatement(ref string line, _g4819 pass, System.Collections.Generic.List<string> source, int sourceIndex, bool writeHeader)
		{
			string withExpression;
			string identifier;
			string className;
			_g4177._g4240(ref line, pass._g4820._g3697, source, sourceIndex, pass._g4832, out withExpression, out identifier, out className);

			if (identifier.Length > 0)
			{
				string assignment = identifier + " = " + withExpression;
				string convertedCode;
				string convertedHeader;
				// The assignment is converted by a separate nested call with no parent pass,
				// treated as inside a method body.
				_g4854(assignment, true, false, null, true, writeHeader, out convertedCode, out convertedHeader, "", "");
				assignment = convertedCode.Trim();
				if (string.IsNullOrEmpty(className))
				{
					pass._g4832.Append("\r\n" + _g3810._g3828(line) + "Object" + _g974._g1009("*") + assignment);
				}
				else
				{
					// With a known class name, the declaration is a value when _g5083 accepts the
					// type and uses _g1009("*") otherwise; with no class name the type is written
					// as Object.
					pass._g4832.Append("\r\n" + _g3810._g3828(line) + className + (_g5080._g5083(className) ? " " : _g974._g1009("*")) + assignment);
				}
				withExpression = identifier;
			}
			// The target is pushed for later lines and popped at End With; the With line itself is
			// dropped.
			pass._g4829.Push(withExpression);
			line = "ignore";
		}

		/// <summary>
		/// Converts an Imports statement through _g4688, which can remove it and fills the pass's
		/// alias dictionaries; the result may also be written to the header.
		/// </summary>
		private static void ConvertImportsStatement(ref string line, _g4819 pass, bool writeHeader, System.Text.StringBuilder sbHeader, Copyright_LorriVik_g2906 loc, string filePath, System.Collections.Generic.List<string> declaredTypes, ref bool needsSemicolon, out bool lineFinished)
		{
			lineFinished = false;
			bool removed;
			string originalStatement;
			string precedingSpaces;
			bool registerUsing;
			string extraOutput;
			Copyright_LorriVik_g4676._g4688(ref line, out removed, out originalStatement, pass._g4823, pass._g4824, pass._g4825, out precedingSpaces, out registerUsing, out extraOutput);
			if (removed)
			{
				lineFinished = true;
				return;
			}
			if (originalStatement.Length > 0)
			{
				// A typedef result needs a semicolon, while a result turned into a comment does
				// not.
				if (_g3810._g3833(line, 0, "typedef ", true, true, true))
				{
					needsSemicolon = true;
				}
				else if (_g3810._g3833(line, 0, App._g9, true, true, true))
				{
					needsSemicolon = false;
				}

				// When _g1368 matches the line or its extra output, the line is dropped.
				if (_g1297._g1368(line) || _g1297._g1368(extraOutput))
				{
					lineFinished = true;
					return;
				}

				if (registerUsing)
				{
					Copyright_LorriVik_g1151._g1164(line, filePath, writeHeader, pass._g4832 == sbHeader, declaredTypes, false);
				}
			}

			if (writeHeader && !_g3810._g3833(line, 0, App._g9, true, true, true))
			{
				_g1297._g1314(sbHeader, loc);
				sbHeader.Append("\r\n" + line + (needsSemicolon ? ";" : ""));
				_g1297._g1315(sbHeader, loc);
			}

			if (extraOutput.Length > 0)
			{
				pass._g4832.Append("\r\n" + extraOutput);

				if (writeHeader)
				{
					sbHeader.Append("\r\n" + extraOutput);
				}
			}

			if (_g3810._g3833(line, 0, App._g9, true, true, true))
			{
				needsSemicolon = false;
			}
		}

		/// <summary>
		/// Writes text at a class end. Under option _g1139, for a type inside another with a base
		/// that is not std-derived, _g1051 writes extra members and the _g378 object adds _g413;
		/// _g3739 always runs.
		/// </summary>
		private static void WriteClassEnd(string line, _g4819 pass)
		{
			string className = _g4885._g4584._g2887();
			if (className.Length == 0)
			{
				className = "<missing class>";
			}

			if (Options.Copyright_LorriVik_g1076._g1139 && _g4885._g4584._g2879 > 0 && _g4885._g4584._g774.Length > 0 && !_g4885._g4584._g4900)
			{
				pass._g4833._g413();

				string baseClassName = _g4885._g4584._g774;
				_g974.Copyright_LorriVik_g1051(_g4885._g4584._g4909, pass._g4832, className, baseClassName);
			}

			_g3729._g3739(pass._g4832, _g3810._g3828(line));
		}

		/// <summary>
		/// When a structure has members (_g4167 above zero) and _g4169 is not set, a default
		/// constructor is written from each member's default value. For members x with "0" and p
		/// with nullptr under option _g1139, the result is "S() : x(0)" with an empty body; with no
		/// initializers left it is "S() = default;".
		/// </summary>
		private static void WriteStructureDefaultConstructor(string line, _g4819 pass)
		{
			if (_g5052._g4584._g4167 > 0 && !_g5052._g4584._g4169)
			{
				System.Collections.Generic.List<Copyright_LorriVik_g4991> members = _g5052._g4584._g5054;
				string initializers = "";
				foreach (Copyright_LorriVik_g4991 member in members)
				{
					string defaultValue = _g974.Copyright_LorriVik_g1041(member._g399.Copyright_LorriVik_g351, member._g399._g585, false);
					if (defaultValue == "nullptr" && Options.Copyright_LorriVik_g1076._g1139)
					{
						continue;
					}

					if (initializers.Length > 0)
					{
						initializers += ", ";
					}
					initializers = initializers + member._g564 + "(" + defaultValue + ")";
				}
				if (initializers.Length > 0)
				{
					pass._g4832.Append("\r\n\r\n" + _g3810._g3828(line) + _g3894._g3902 + _g4885._g4584._g2887() + "() : " + initializers + "\r\n" + _g3810._g3828(line) + _g3894._g3902 + "{\r\n" + _g3810._g3828(line) + _g3894._g3902 + "}");
					return;
				}

				pass._g4832.Append("\r\n\r\n" + _g3810._g3828(line) + _g3894._g3902 + _g4885._g4584._g2887() + "() = default;");
			}
		}

		/// <summary>
		/// Returns true for any line starting with '#'. It may open a pending type or interface
		/// body or the default namespace, opens a deferred method body at #if, and tracks the
		/// conditional state.
		/// </summary>
		private static bool ConvertPreprocessorDirective(ref string line, ref _g4819 pass, System.Text.StringBuilder sbHeader, System.Collections.Generic.List<string> source, int sourceIndex, Copyright_LorriVik_g2906 loc, System.Collections.Generic.Stack<_g4819> outerPasses, System.Collections.Generic.Stack<_g4885> outerTypeStates, bool writeHeader, ref bool needsSemicolon, ref string comment)
		{
			if (line.IndexOf('#') > -1 && _g3810._g3833(line, 0, '#', true))
			{
				needsSemicolon = false;

				string directive = line.Trim();

				bool isRegion = _g815._g819(directive, "#pragma region") || _g815._g819(directive, "#pragma endregion");
				if (!isRegion && !_g815._g819(directive, "#define"))
				{
					_g4177._g4233(ref line);
				}

				loc._g2917(line);

				bool openTypeBody = false;

				if (pass._g4840 || pass.Copyright_LorriVik_g4841 || pass._g4842)
				{
					// A directive other than #endif, #else or #elif ends an open type header when
					// the next line is not a base or implemented-type line; an interface gets its
					// brace here, while classes and structures use OpenTypeBody.
					if (!_g815._g819(directive, "#endif") && !_g815._g819(directive, "#else") && !_g815._g819(directive, "#elif"))
					{
						int nextIndex = Copyright_LorriVik_g3021._g3083(source, sourceIndex, true);
						if (nextIndex > -1 && !_g3810._g3833(source[nextIndex], 0, Copyright_LorriVik_g3921._g3989, true, false, true) && !_g3810._g3833(source[nextIndex], 0, Copyright_LorriVik_g3921._g3992, true, false, true))
						{
							if (pass._g4842)
							{
								pass._g4832.Append("\r\n" + _g3810._g3828(pass._g4822) + "{");
								pass._g4842 = false;
								_g4885._g4584._g4910 = false;
							}
							else
							{
								openTypeBody = true;
							}
						}
					}
				}

				if (openTypeBody)
				{
					OpenTypeBody(pass, _g3810._g3828(pass._g4822), source, sourceIndex);
				}

				if (!pass._g4850 && !isRegion)
				{
					OpenDefaultNamespace(ref line, pass, false, writeHeader, sbHeader);
				}

				// An #if right after a header whose brace is deferred opens the body at once,
				// unless the next line is a constructor call.
				if (pass.Copyright_LorriVik_g4826.Copyright_LorriVik_g3611 && _g3810._g3833(line, 0, "#if", true, true, true))
				{
					int nextIndex = Copyright_LorriVik_g3021._g3083(source, sourceIndex + 1, true);
					if (nextIndex > -1 && !_g4378.Copyright_LorriVik_g4466(source[nextIndex]))
					{
						string nextLine = source[nextIndex];
						bool unused;
						OpenMethodBody(ref nextLine, pass, sbHeader, source, nextIndex, writeHeader, ref comment, out unused);
					}
				}

				TrackConditionalCompilation(line.Trim(), source, sourceIndex, outerPasses, ref pass, outerTypeStates);

				return true;
			}
			return false;
		}

		/// <summary>
		/// Sorts a line into block keywords with _g4476 (told whether the pass is in a body) and
		/// applies each keyword's rewrite and state change; None leaves blockHandled false.
		/// </summary>
		private static void ConvertBlockKeyword(ref string line, _g4819 pass, out bool blockHandled, out bool lineFinished, System.Text.StringBuilder sbCode, System.Text.StringBuilder sbHeader, System.Collections.Generic.List<string> source, int sourceIndex, ref int currentIndex, out bool methodEnded, out bool classEnded, out bool structureEnded, out bool interfaceEnded, ref bool needsSemicolon, ref bool openBrace, ref bool closingNeeded, ref _g3668 closedBlock, ref bool caseBreakNeeded, bool writeHeader, ref bool isGetter, ref bool isSetter, ref bool declareInHeader, ref string memberIndent, ref bool returnToCode)
		{
			lineFinished = false;
			methodEnded = false;
			classEnded = false;
			structureEnded = false;
			interfaceEnded = false;
			_g4377 keyword = _g4378.Copyright_LorriVik_g4476(line, pass._g4844);
			if (keyword == _g4377.None)
			{
				blockHandled = false;
				return;
			}

			blockHandled = true;
			switch (keyword)
			{
				default:
					return;

				case _g4377.ExitFunction:
				case _g4377.ExitOperator:
				case _g4377.ExitProperty:
				case _g4377.ExitSub:
				case _g4377.Return:
					// Exits and returns become "yield break" when the top _g4830 entry has _g3710;
					// otherwise the method object rewrites them.
					if (pass._g4830.Count > 0 && pass._g4830.Peek()._g3710)
					{
						line = _g3810._g3828(line) + "yield break";
						return;
					}

					pass.Copyright_LorriVik_g4826.Copyright_LorriVik_g4551(ref line, pass);
					return;

				case _g4377.EndIf:
					needsSemicolon = false;
					line = _g3810._g3828(line) + "}";
					closedBlock = _g3668.IfBlock;
					pass._g4820._g3700(pass._g4832);
					if (pass._g4838)
					{
						pass.Copyright_LorriVik_g4821._g4135();
					}
					return;

				case _g4377.Else:
					line = _g3810._g3828(line) + "else";
					openBrace = true;
					closingNeeded = true;
					needsSemicolon = false;
					pass._g4820._g3700(pass._g4832);
					pass._g4820._g3699();
					if (pass._g4838)
					{
						pass.Copyright_LorriVik_g4821._g4134(true);
					}
					return;

				case _g4377.Copyright_LorriVik_g4876:
					classEnded = true;
					needsSemicolon = false;
					// At a class or structure end, _g988 may trigger the type state's one-time
					// _g4903, guarded by _g4902.
					if (!_g4885._g4584._g4902 && _g974._g988(pass._g4832, ref pass._g4839, _g3810._g3828(line) + _g3894._g3902))
					{
						_g4885._g4584._g4903();
					}

					pass._g4839 = "";
					return;

				case _g4377._g4877:
					structureEnded = true;
					needsSemicolon = false;
					if (!_g4885._g4584._g4902 && _g974._g988(pass._g4832, ref pass._g4839, _g3810._g3828(line) + _g3894._g3902))
					{
						_g4885._g4584._g4903();
					}

					pass._g4839 = "";
					return;

				case _g4377.EndInterface:
					interfaceEnded = true;
					needsSemicolon = false;
					return;

				case _g4377.EndEnum:
					needsSemicolon = false;
					line = _g3810._g3828(line) + "};";
					pass._g4843 = false;
					return;

				case _g4377.EndModule:
					classEnded = true;
					needsSemicolon = false;
					line = _g3810._g3828(line) + "};";
					return;

				case _g4377.EndNamespace:
					needsSemicolon = false;
					line = _g3810._g3828(line) + "}";

					// At namespace depth 0 the closing line is dropped and the Global flag
					// cleared.
					if (_g4885._g4584._g2883 == 0)
					{
						lineFinished = true;
						pass._g4852 = false;
						return;
					}

					// Without option _g1097, the extra braces for the remaining dotted parts are
					// written before this line, with decreasing _g3881 prefixes, in both outputs.
					if (!Options.Copyright_LorriVik_g1076._g1097 && _g4885._g4584._g2883 < _g4885._g4584._g2893.Split(new char[]{'.'}).Length)
					{
						int closeNests = _g3810._g3869(_g4885._g4584._g2892(), '.');
						string closeSpaces = _g3810.Copyright_LorriVik_g3881(closeNests);
						if (_g815._g819(line, closeSpaces))
						{
							line = line.Substring(closeSpaces.Length);
						}

						for (int closeIndex = 1; closeIndex <= closeNests; closeIndex++)
						{
							string closeBrace = _g3810.Copyright_LorriVik_g3881(1 + closeNests - closeIndex) + _g3810._g3828(line) + "}";
							pass._g4832.Append("\r\n" + closeBrace);
							if (writeHeader)
							{
								sbHeader.Append("\r\n" + closeBrace);
							}
						}
					}

					if (writeHeader)
					{
						sbHeader.Append("\r\n" + line);
					}

					_g4885._g4584._g2885();
					if (pass._g4852 && _g4885._g4584._g2883 == 0)
					{
						pass._g4852 = false;
					}
					return;

				case _g4377.EndCustomEvent:
				case _g4377.EndFunction:
				case _g4377.EndOperator:
				case _g4377.EndProperty:
				case _g4377.EndSub:
					// A member end resets the exit and continue counters and _g4837; every kind
					// except End Property asks the loop to switch back to code output.
					methodEnded = true;
					needsSemicolon = false;
					line = _g3810._g3828(line) + "}";
					_g849.Copyright_LorriVik_g851(pass._g4832, -1);
					pass._g4835 = 0;
					pass.Copyright_LorriVik_g4836 = 0;
					pass._g4837 = false;
					if (keyword != _g4377.EndProperty)
					{
						returnToCode = true;
					}

					_g4885._g4584._g769();

					// A DllImport method's end line is dropped and its flags are cleared.
					if (pass._g4847)
					{
						line = "ignore";
						pass._g4847 = false;
						pass._g4844 = false;
						lineFinished = true;
						return;
					}

					// A brace that is still deferred (an empty body) is written now, after the
					// _g4547 initializer and the stashed comment.
					if (pass.Copyright_LorriVik_g4826.Copyright_LorriVik_g3611)
					{
						pass.Copyright_LorriVik_g4826._g3637(false);
						if (pass.Copyright_LorriVik_g4826._g4547.Length > 0)
						{
							pass._g4832.Append(" : " + pass.Copyright_LorriVik_g4826._g4547);
						}
						if (pass._g4849.Length > 0)
						{
							pass._g4832.Append(" " + App._g9 + pass._g4849);
							pass._g4849 = "";
						}

						pass._g4832.Append("\r\n" + _g3810._g3828(pass._g4822) + "{");
						pass._g4832.Append(pass._g4848);
						pass._g4848 = "";
					}

					// In _g3633 mode the method object's _g4550 handles the end; the kind without
					// the named-property flag gets a fresh method object and its end line is
					// dropped.
					if (pass.Copyright_LorriVik_g4826._g3633)
					{
						pass.Copyright_LorriVik_g4826._g4550(line, source, ref currentIndex, false);
						pass._g4844 = false;
						if (!pass.Copyright_LorriVik_g4826.Copyright_LorriVik_g3631)
						{
							pass.Copyright_LorriVik_g4826 = new _g4540();
							line = "ignore";
							lineFinished = true;
							return;
						}
					}

					if (pass.Copyright_LorriVik_g4826.Copyright_LorriVik_g336 && keyword == _g4377.EndFunction || pass.Copyright_LorriVik_g4826._g3612 && keyword == _g4377.EndOperator)
					{
						pass.Copyright_LorriVik_g4826._g3642(pass.Copyright_LorriVik_g4821, ref pass._g4838, pass._g4822, pass._g4832, false);
					}
					return;

				case _g4377.Get:
				case _g4377.Set:
					// Accessors count as bodies: the scope resets, the line is marked for header
					// writing, and the Get/Set keyword is rewritten with any access modifier
					// mapped by _g4784.
					pass._g4844 = true;
					pass._g4820._g3698();
					isGetter = keyword == _g4377.Get;
					isSetter = keyword == _g4377.Set;
					declareInHeader = true;
					memberIndent = _g3810._g3828(line);
					if (keyword == _g4377.Get)
					{
						string trimmedLine = line.Trim();
						int yieldIndex;
						if (trimmedLine == Copyright_LorriVik_g3921.Copyright_LorriVik_g3986)
						{
							line = _g3810._g3828(line) + "get";
						}
						else
						{
							string accessModifier = _g4378._g4454(trimmedLine);
							if (accessModifier.Length > 0 && _g3810._g3833(trimmedLine, 0, accessModifier + " " + Copyright_LorriVik_g3921.Copyright_LorriVik_g3986, false, false, true))
							{
								line = _g3810.Copyright_LorriVik_g3851(line, accessModifier, _g4782._g4784(accessModifier), false, false, false);
								line = _g3810.Copyright_LorriVik_g3851(line, Copyright_LorriVik_g3921.Copyright_LorriVik_g3986, "get", false, false, true);
							}
						}

						openBrace = true;
						needsSemicolon = false;
						pass.Copyright_LorriVik_g4826._g3640(_g3810._g3828(line).Length);
						if (pass.Copyright_LorriVik_g4826._g3613.Length > 0)
						{
							// Text held in the method object's _g3613 is inserted as the next
							// source line, one _g3902 step in.
							currentIndex = currentIndex + 1;
							source.Insert(currentIndex, _g3894._g3902 + pass.Copyright_LorriVik_g4826._g3613);
						}

						if (!_g4504._g453(source, Copyright_LorriVik_g3921._g4053, _g330.Local, sourceIndex, false, true, out yieldIndex, ""))
						{
							pass._g4838 = true;
							pass.Copyright_LorriVik_g4821 = new _g4128();
						}

						if (pass.Copyright_LorriVik_g4826._g3620.Length > 0)
						{
							// A return variable name found by _g1011 is remembered through _g4837;
							// when none is found, _g4839 is used if a name was seen earlier.
							string returnVariable = _g974.Copyright_LorriVik_g1011(line);
							if (returnVariable.Length == 0)
							{
								if (pass._g4837)
								{
									returnVariable = pass._g4839;
								}
							}
							else
							{
								pass._g4837 = true;
							}

							if (!pass.Copyright_LorriVik_g4826._g3633)
							{
								pass.Copyright_LorriVik_g4826.Copyright_LorriVik_g4556(ref line, returnVariable);
							}
						}
					}
					else if (keyword == _g4377.Set)
					{
						string trimmedLine = line.Trim();
						if (_g3810._g3833(trimmedLine, 0, Copyright_LorriVik_g3921._g4025 + " " + Copyright_LorriVik_g3921._g4033, false, false, true))
						{
							line = _g3810.Copyright_LorriVik_g3851(line, Copyright_LorriVik_g3921._g4025, "public", false, false, true);
						}
						else
						{
							string accessModifier = _g4378._g4454(trimmedLine);
							if (accessModifier.Length > 0 && _g3810._g3833(trimmedLine, 0, accessModifier + " " + Copyright_LorriVik_g3921._g4033, false, false, true))
							{
								line = _g3810.Copyright_LorriVik_g3851(line, accessModifier, _g4782._g4784(accessModifier), false, false, false);
							}
						}

						// The setter's value parameter is read before the line is cut right after
						// the Set keyword, which drops the parameter list.
						string valueParameter = _g4378.Copyright_LorriVik_g4451(line);
						int setIndex = _g3810._g3855(line, Copyright_LorriVik_g3921._g4033, 0, false, true);
						line = line.Substring(0, setIndex + Copyright_LorriVik_g3921._g4033.Length);
						line = _g3810.Copyright_LorriVik_g3851(line, Copyright_LorriVik_g3921._g4033, "set", false, false, true);
						openBrace = true;
						needsSemicolon = false;
						pass.Copyright_LorriVik_g4826._g3638(_g3810._g3828(line).Length, _g4378._g4454(App._g2), valueParameter);
						if (pass.Copyright_LorriVik_g4826._g3620.Length > 0)
						{
							string returnVariable = _g974.Copyright_LorriVik_g1011(line);
							if (returnVariable.Length == 0)
							{
								if (pass._g4837)
								{
									returnVariable = pass._g4839;
								}
							}
							else
							{
								pass._g4837 = true;
							}

							if (!pass.Copyright_LorriVik_g4826._g3633)
							{
								pass.Copyright_LorriVik_g4826._g4557(ref line, returnVariable);
							}

							// The setter's "value" is registered with _g5052 using the property
							// type data stored on the method object.
							_g5052._g4584._g5062("value", pass._g4820._g3697, pass.Copyright_LorriVik_g4826._g3620, pass.Copyright_LorriVik_g4826.Copyright_LorriVik_g4561, pass.Copyright_LorriVik_g4826._g3628, pass.Copyright_LorriVik_g4826._g3629, pass.Copyright_LorriVik_g4826._g3629.Length > 0, false, false, false, false, false, false, false, false, false, false);
						}
					}

					// In _g3633 mode accessor lines are dropped and no brace is opened.
					if (pass.Copyright_LorriVik_g4826._g3633)
					{
						openBrace = false;
						line = "ignore";
						lineFinished = true;
					}
					return;

				case _g4377.EndGet:
				case _g4377.EndSet:
					needsSemicolon = false;
					line = _g3810._g3828(line) + "}";
					returnToCode = true;
					// End Get may finish iterator handling through _g3642; both end lines notify
					// the method object and switch back to code output.
					if (keyword == _g4377.EndGet)
					{
						if (pass.Copyright_LorriVik_g4826._g3617)
						{
							pass.Copyright_LorriVik_g4826._g3642(pass.Copyright_LorriVik_g4821, ref pass._g4838, pass._g4822, pass._g4832, false);
						}
						pass.Copyright_LorriVik_g4826.Copyright_LorriVik_g3641();
					}
					else if (keyword == _g4377.EndSet)
					{
						pass.Copyright_LorriVik_g4826._g3639();
					}

					if (pass.Copyright_LorriVik_g4826._g3633)
					{
						openBrace = false;
						line = "ignore";
						lineFinished = true;
					}
					return;

				case _g4377.EndAddHandler:
				case _g4377.EndRemoveHandler:
					needsSemicolon = false;
					line = _g3810._g3828(line) + "}";
					return;

				case _g4377.End:
					line = _g3810._g3828(line) + "exit(1)";
					return;

				// End Try closes the scope; the tracker is told when it is active, or when the
				// innermost block record has both _g3677 and _g3678 set.
				case _g4377.EndTry:
					needsSemicolon = false;
					line = _g3810._g3828(line) + "}";
					pass._g4820._g3700(pass._g4832);
					if (pass._g4838)
					{
						pass.Copyright_LorriVik_g4821._g4135();
					}
					else if (pass.Copyright_LorriVik_g4831.Count > 0)
					{
						_g3669 tryBlock = pass.Copyright_LorriVik_g4831[pass.Copyright_LorriVik_g4831.Count - 1];
						if (tryBlock._g3677 && tryBlock._g3678)
						{
							pass.Copyright_LorriVik_g4821._g4135();
						}
					}
					closedBlock = _g3668.TryBlock;
					return;

				case _g4377.EndWhile:
					needsSemicolon = false;
					line = _g3810._g3828(line) + "}";
					pass._g4820._g3700(pass._g4832);
					closedBlock = _g3668.WhileBlock;
					return;

				case _g4377.ExitFor:
					// _g4288 may write a labelled exit that uses the counter for nested loops;
					// otherwise a plain "break" is written.
					if (!_g4177._g4288(ref line, ref pass._g4835, pass.Copyright_LorriVik_g4831, _g3668.ForBlock, Copyright_LorriVik_g3921._g3973))
					{
						line = _g3810._g3828(line) + "break";
					}
					return;

				case _g4377.ExitDo:
					if (!_g4177._g4288(ref line, ref pass._g4835, pass.Copyright_LorriVik_g4831, _g3668.DoBlock, Copyright_LorriVik_g3921._g3972))
					{
						line = _g3810._g3828(line) + "break";
					}
					return;

				case _g4377.ExitWhile:
					if (!_g4177._g4288(ref line, ref pass._g4835, pass.Copyright_LorriVik_g4831, _g3668.WhileBlock, Copyright_LorriVik_g3921._g3980))
					{
						line = _g3810._g3828(line) + "break";
					}
					return;

				case _g4377.ExitTry:
					if (!_g4177._g4288(ref line, ref pass._g4835, pass.Copyright_LorriVik_g4831, _g3668.TryBlock, Copyright_LorriVik_g3921._g3979))
					{
						line = _g3810._g3828(line) + "break";
					}
					return;

				case _g4377.ExitSelect:
					// In switch form, an exit right before another case or end line is dropped;
					// anywhere else it only gets a warning.
					if (pass._g4828.Count > 0 && pass._g4828.Peek()._g3717)
					{
						int nextIndex = Copyright_LorriVik_g3021._g3083(source, sourceIndex + 1, true);
						if (nextIndex > -1)
						{
							if (_g3810._g3833(source[nextIndex], 0, Copyright_LorriVik_g3921._g3929, true, false, true) || _g3810._g3833(source[nextIndex], 0, Copyright_LorriVik_g3921._g3930, true, false, true) || _g3810._g3833(source[nextIndex], 0, Copyright_LorriVik_g3921._g3959, true, false, true))
							{
								lineFinished = true;
								return;
							}
						}

						_g2697._g2719(_g362.ExitSelectMustBeManuallyConverted_VBSource);
						return;
					}

					if (!_g4177._g4288(ref line, ref pass._g4835, pass.Copyright_LorriVik_g4831, _g3668.SelectBlock, Copyright_LorriVik_g3921._g3977))
					{
						line = _g3810.Copyright_LorriVik_g3851(line, Copyright_LorriVik_g3921._g3977, "break", false, false, true);
					}
					return;

				case _g4377.ContinueFor:
					if (!_g4177._g4289(ref line, ref pass.Copyright_LorriVik_g4836, pass.Copyright_LorriVik_g4831, _g3668.ForBlock, Copyright_LorriVik_g3921._g3935))
					{
						line = _g3810._g3828(line) + "continue";
					}
					return;

				case _g4377.ContinueDo:
					if (!_g4177._g4289(ref line, ref pass.Copyright_LorriVik_g4836, pass.Copyright_LorriVik_g4831, _g3668.DoBlock, Copyright_LorriVik_g3921._g3934))
					{
						line = _g3810._g3828(line) + "continue";
					}
					return;

				case _g4377.ContinueWhile:
					if (!_g4177._g4289(ref line, ref pass.Copyright_LorriVik_g4836, pass.Copyright_LorriVik_g4831, _g3668.WhileBlock, Copyright_LorriVik_g3921.Copyright_LorriVik_g3936))
					{
						line = _g3810._g3828(line) + "continue";
					}
					return;

				case _g4377.Stop:
					_g2697._g2719(_g362.NoEquivalentToStopStatement_VBToCPlus);
					return;

				case _g4377.Resume:
					_g2697._g2719(_g362.ResumeStatementNotConverted_VBSource);
					needsSemicolon = false;
					return;

				case _g4377.ResumeNext:
					_g2697._g2719(_g362.ResumeNextStatementNotConverted_VBSource);
					needsSemicolon = false;
					return;

				case _g4377.OnErrorResumeNext:
					_g2697._g2719(_g362.OnErrorResumeNextStatementNotConverted_VBSource);
					needsSemicolon = false;
					return;

				case _g4377.OnErrorGotoMinusOne:
					_g2697._g2719(_g362.OnErrorGotoNegativeOneNotConverted_VBSource);
					needsSemicolon = false;
					return;

				case _g4377.EndSelect:
					needsSemicolon = false;
					line = _g3810._g3828(line) + "}";
					closedBlock = _g3668.SelectBlock;
					if (pass._g4828.Count > 0)
					{
						// Unless the Select state has _g3719, the scope closes (and an active
						// tracker is told); the if-chain form adds a case break and possibly a
						// closing before the state is popped.
						if (!pass._g4828.Peek()._g3719)
						{
							pass._g4820._g3700(pass._g4832);
							if (pass._g4838)
							{
								pass.Copyright_LorriVik_g4821._g4135();
							}
						}
						if (!pass._g4828.Peek()._g3717)
						{
							if (!pass._g4828.Peek()._g3719)
							{
								caseBreakNeeded = true;
							}
							if (pass._g4828.Peek()._g3718)
							{
								closingNeeded = true;
							}
						}
						pass._g4828.Pop();
					}
					return;

				case _g4377.EndUsing:
					needsSemicolon = false;
					line = _g3810._g3828(line) + "}";
					pass._g4820._g3700(pass._g4832);
					closedBlock = _g3668.UsingBlock;
					return;

				case _g4377.EndWith:
					if (pass._g4829.Count > 0)
					{
						pass._g4829.Pop();
					}
					line = "ignore";
					lineFinished = true;
					return;

				// Under option _g1093 the end of a lock block becomes "}", closing the brace the
				// SyncLock branch wrote; otherwise the line gets no semicolon.
				case _g4377.EndSyncLock:
					if (Options.Copyright_LorriVik_g1076._g1093)
					{
						line = _g3810._g3828(line) + "}";
					}

					needsSemicolon = false;
					return;

				// Try pushes a TryBlock record that End Try and Finally use, and marks the pass as
				// in a body.
				case _g4377.Try:
					line = _g3810._g3828(line) + "try";
					openBrace = true;
					needsSemicolon = false;
					pass._g4844 = true;
					pass._g4820._g3699();
					if (pass._g4838)
					{
						pass.Copyright_LorriVik_g4821._g3699(false);
					}
					pass.Copyright_LorriVik_g4831.Add(new _g3669(_g3668.TryBlock));
					return;

				// Finally stores the tracker flag into the innermost block with _g3679 and clears
				// it; closing the block puts it back.
				case _g4377.Finally:
					line = _g3810._g3828(line) + "finally";
					closingNeeded = true;
					openBrace = true;
					needsSemicolon = false;
					if (pass.Copyright_LorriVik_g4831.Count > 0)
					{
						pass.Copyright_LorriVik_g4831[pass.Copyright_LorriVik_g4831.Count - 1]._g3679(pass._g4838);
					}
					pass._g4838 = false;
					pass._g4820._g3700(pass._g4832);
					pass._g4820._g3699();
					return;
			}
		}

		/// <summary>
		/// Warns once when any ":=" that _g302 finds inside round brackets is present; the line
		/// itself is not changed.
		/// </summary>
		private static void CheckNamedArguments(string line)
		{
			int index = -1;
			while ((index = _g3810._g3855(line, ":=", index + 1, false, true)) > -1)
			{
				if (App._g79)
				{
					return;
				}

				if (_g295._g302(line, index, _g293.Round) != -1)
				{
					_g2697._g2719(_g362.CouldNotResolveNamedParameters_VBToCPlus);
					return;
				}
			}
		}

		/// <summary>
		/// Keeps #if branches consistent: at #if a deep copy of the pass and type state is pushed
		/// (or nulls, so #endif pops stay balanced), and each #else or #elif restarts from a fresh
		/// copy of that snapshot.
		/// </summary>
		private static void TrackConditionalCompilation(string directive, System.Collections.Generic.List<string> source, int sourceIndex, System.Collections.Generic.Stack<_g4819> outerPasses, ref _g4819 pass, System.Collections.Generic.Stack<_g4885> outerTypeStates)
		{
			if (_g815._g819(directive, "#if"))
			{
				if (Copyright_LorriVik_g3021._g3079(source, sourceIndex + 1))
				{
					outerPasses.Push(pass._g688);
					outerTypeStates.Push(_g4885._g4584._g688);
					return;
				}
				outerPasses.Push(null);
				outerTypeStates.Push(null);
				return;
			}

			if (_g815._g819(directive, "#else") || _g815._g819(directive, "#elif"))
			{
				if (outerPasses.Count > 0 && outerPasses.Peek() != null)
				{
					// A copy of the snapshot is taken rather than the snapshot itself, so the next
					// branch can start from the same state again.
					pass = outerPasses.Peek()._g688;
				}
				if (outerTypeStates.Count > 0 && outerTypeStates.Peek() != null)
				{
					_g4885._g4584 = outerTypeStates.Peek()._g688;
					return;
				}
			}
			else if (_g815._g819(directive, "#endif"))
			{
				if (outerPasses.Count > 0)
				{
					outerPasses.Pop();
				}

				if (outerTypeStates.Count > 0)
				{
					outerTypeStates.Pop();
				}
			}
		}

		/// <summary>
		/// Reports exits to _g5052._g5057: returns and throws with the _g4820 depth and any
		/// returned or thrown expression, and loop exits and continues with the depth of the
		/// innermost matching block.
		/// </summary>
		private static void HandleExitStatement(string line, _g4819 pass)
		{
			string trimmedLine = line.Trim();
			if (trimmedLine == "return" || trimmedLine == Copyright_LorriVik_g3921._g3978 || trimmedLine == Copyright_LorriVik_g3921._g3974 || trimmedLine == Copyright_LorriVik_g3921._g3975 || trimmedLine == Copyright_LorriVik_g3921.Copyright_LorriVik_g3976)
			{
				_g5052._g4584._g5057(pass._g4820._g3697, pass._g4832, !pass.Copyright_LorriVik_g4846, "", false);
				return;
			}

			if (_g3810._g3833(trimmedLine, 0, "return", false, false, true))
			{
				string returned = trimmedLine.Substring("return".Length).TrimStart();
				_g5052._g4584._g5057(pass._g4820._g3697, pass._g4832, !pass.Copyright_LorriVik_g4846, returned, false);
				return;
			}

			if (trimmedLine == Copyright_LorriVik_g3921._g4042)
			{
				_g5052._g4584._g5057(pass._g4820._g3697, pass._g4832, !pass.Copyright_LorriVik_g4846, "", false);
				return;
			}

			if (_g3810._g3833(trimmedLine, 0, Copyright_LorriVik_g3921._g4042, false, false, true))
			{
				string thrown = trimmedLine.Substring(Copyright_LorriVik_g3921._g4042.Length).TrimStart();
				_g5052._g4584._g5057(pass._g4820._g3697, pass._g4832, !pass.Copyright_LorriVik_g4846, thrown, false);
				return;
			}

			if (trimmedLine == Copyright_LorriVik_g3921._g3972 || trimmedLine == Copyright_LorriVik_g3921._g3973 || trimmedLine == Copyright_LorriVik_g3921._g3980 || trimmedLine == Copyright_LorriVik_g3921._g3934 || trimmedLine == Copyright_LorriVik_g3921._g3935 || trimmedLine == Copyright_LorriVik_g3921.Copyright_LorriVik_g3936)
			{
				// The block list is searched from the innermost record outward; with records [If,
				// For, If] and a for-exit, j is 1 and depth 2 is reported.
				for (int j = pass.Copyright_LorriVik_g4831.Count - 1; j >= 0; j--)
				{
					_g3669 block = pass.Copyright_LorriVik_g4831[j];
					if (block._g3673 == _g3668.DoBlock && trimmedLine == Copyright_LorriVik_g3921._g3972 || block._g3673 == _g3668.DoBlock && trimmedLine == Copyright_LorriVik_g3921._g3934 || block._g3673 == _g3668.ForBlock && trimmedLine == Copyright_LorriVik_g3921._g3973 || block._g3673 == _g3668.ForBlock && trimmedLine == Copyright_LorriVik_g3921._g3935 || block._g3673 == _g3668.WhileBlock && trimmedLine == Copyright_LorriVik_g3921._g3980 || block._g3673 == _g3668.WhileBlock && trimmedLine == Copyright_LorriVik_g3921.Copyright_LorriVik_g3936)
					{
						_g5052._g4584._g5057(j + 1, pass._g4832, false, "", true);
						return;
					}
				}
			}
		}

		/// <summary>
		/// Closes a class or structure header and writes its brace. Under option _g1139 it adds
		/// std::enable_shared_from_this: after ", " when a base list exists and _g4900 is set, or
		/// with " : " when there is none.
		/// </summary>
		private static void OpenTypeBody(_g4819 pass, string indent, System.Collections.Generic.List<string> source, int sourceIndex)
		{
			if (Options.Copyright_LorriVik_g1076._g1139)
			{
				if (_g4885._g4584.Copyright_LorriVik_g4911)
				{
					if (_g4885._g4584._g4900)
					{
						// "typename " is removed from the stored template parameter text, so
						// "<typename T>" gives Foo<T>.
						pass._g4832.Append(", std::enable_shared_from_this<" + _g4885._g4584._g2887() + _g4885._g4584.Copyright_LorriVik_g4901.Replace("typename ", "") + ">");
						pass._g4833._g413();
					}
				}
				else
				{
					pass._g4832.Append(" : std::enable_shared_from_this<" + _g4885._g4584._g2887() + _g4885._g4584.Copyright_LorriVik_g4901.Replace("typename ", "") + ">");
					pass._g4833._g413();
				}
			}

			// The header flags and the clause flag are cleared, then the stashed comment, the
			// brace and the held-back lines are written in that order.
			pass._g4840 = false;
			pass.Copyright_LorriVik_g4841 = false;

			_g4885._g4584.Copyright_LorriVik_g4911 = false;

			if (pass._g4849.Length > 0)
			{
				pass._g4832.Append(" " + App._g9 + pass._g4849);
				pass._g4849 = "";
			}

			pass._g4832.Append("\r\n" + indent + "{");
			pass._g4832.Append(pass._g4848);
			pass._g4848 = "";
		}

		/// <summary>
		/// Writes "template" plus the parameters and any constraints on a new line with the given
		/// prefix; "&lt;typename T&gt;" gives "template&lt;typename T&gt;", and empty parameters
		/// write nothing.
		/// </summary>
		private static void AppendTemplatePrefix(System.Text.StringBuilder sb, string templateParameters, string templateConstraints, string precedingSpaces)
		{
			if (templateParameters.Length > 0)
			{
				sb.Append("\r\n" + precedingSpaces + "template" + templateParameters);
				if (templateConstraints.Length > 0)
				{
					sb.Append(templateConstraints);
				}
			}
		}

		/// <summary>
		/// Mutable state for one conversion, shared by all helper methods and by nested conversions
		/// given a parent pass.
		/// </summary>
		internal class _g4819
		{
			/// <summary>
			/// Current output builder; it switches between the code and header builders and is
			/// temporarily set to a nested call's own builder.
			/// </summary>
			public System.Text.StringBuilder _g4832;
			public _g378 _g4833 = new _g378();
			/// <summary>
			/// One entry per open Do loop: true for a header without a condition, so its bare
			/// closing line becomes "} while (true);".
			/// </summary>
			public System.Collections.Generic.Stack<bool> _g4827 = new System.Collections.Generic.Stack<bool>();
			/// <summary>
			/// Scope tracker: _g3698 resets it per method, _g3699 pushes, _g3700 pops with output,
			/// and _g3697 gives the depth passed to _g5057.
			/// </summary>
			public Copyright_LorriVik_g3696 _g4820 = new Copyright_LorriVik_g3696();
			/// <summary>
			/// True between a Select and its first Case.
			/// </summary>
			public bool _g4834;
			/// <summary>
			/// Counters for exits and continues, passed by reference to _g4288 and _g4289 and reset
			/// at each member end.
			/// </summary>
			public int _g4835;
			public int Copyright_LorriVik_g4836;
			public bool _g4837;
			public _g4128 Copyright_LorriVik_g4821 = new _g4128();
			/// <summary>
			/// Whether the _g4128 tracker above is active; set for members and Get accessors
			/// without yield, and saved and restored around Finally blocks.
			/// </summary>
			public bool _g4838;
			/// <summary>
			/// Text cleared at type headers and ends and passed by reference to _g988 and _g1025;
			/// accessors can also read it as a return variable name.
			/// </summary>
			public string _g4839 = "";
			/// <summary>
			/// Class, structure and interface header flags: a header was written and still waits
			/// for its base list or brace.
			/// </summary>
			public bool _g4840;
			public bool Copyright_LorriVik_g4841;
			public bool _g4842;
			/// <summary>
			/// Enum body flag, set after an enum header and cleared at End Enum.
			/// </summary>
			public bool _g4843;
			/// <summary>
			/// In-body flag: it stops statement classification and is cleared at member and type
			/// ends.
			/// </summary>
			public bool _g4844;
			/// <summary>
			/// Deferred-brace flag for the current method, cleared at method end.
			/// </summary>
			public bool _g4845;
			public bool Copyright_LorriVik_g4846;
			public Copyright_LorriVik_g331 _g4652;
			/// <summary>
			/// Set when a DllImport attribute precedes a method and cleared at that method's end.
			/// </summary>
			public bool _g4847;
			/// <summary>
			/// Comment and blank lines held back while a header waits, written right after its
			/// brace.
			/// </summary>
			public string _g4848 = "";
			/// <summary>
			/// Comment stashed from a header line, written after the base clause or the deferred
			/// brace.
			/// </summary>
			public string _g4849 = "";
			/// <summary>
			/// Default-namespace decision made; set by OpenDefaultNamespace whether or not a
			/// namespace was opened.
			/// </summary>
			public bool _g4850;
			public bool Copyright_LorriVik_g4851;
			/// <summary>
			/// Set by a Global namespace statement so the default namespace is not opened; cleared
			/// when the namespace depth returns to 0.
			/// </summary>
			public bool _g4852;
			/// <summary>
			/// Last code line, whose _g3828 prefix places the braces of types and deferred method
			/// bodies.
			/// </summary>
			public string _g4822 = "";
			/// <summary>
			/// Alias dictionaries filled by import statements and applied to later lines in both
			/// directions.
			/// </summary>
			public System.Collections.Generic.Dictionary<string, string> _g4823 = new System.Collections.Generic.Dictionary<string, string>();
			public System.Collections.Generic.Dictionary<string, string> _g4824 = new System.Collections.Generic.Dictionary<string, string>();
			public System.Collections.Generic.Dictionary<string, string> _g4825 = new System.Collections.Generic.Dictionary<string, string>();
			public _g4540 Copyright_LorriVik_g4826 = new _g4540();
			public System.Collections.Generic.Stack<Copyright_LorriVik_g3711> _g4828 = new System.Collections.Generic.Stack<Copyright_LorriVik_g3711>();
			/// <summary>
			/// With targets, innermost on top; the depth also drives the indentation adjustment.
			/// </summary>
			public System.Collections.Generic.Stack<string> _g4829 = new System.Collections.Generic.Stack<string>();
			public System.Collections.Generic.Stack<_g3709> _g4830 = new System.Collections.Generic.Stack<_g3709>();
			/// <summary>
			/// Open block records, innermost last; closing branches call _g3682 and _g3683 on the
			/// last one and then remove it.
			/// </summary>
			public System.Collections.Generic.List<_g3669> Copyright_LorriVik_g4831 = new System.Collections.Generic.List<_g3669>();

			/// <summary>
			/// Snapshot for conditional compilation: MemberwiseClone is shallow, so the tracker,
			/// method object, stacks and block list are copied separately, while the output
			/// builders, the _g378 object, _g4820 and the dictionaries stay shared with the
			/// original.
			/// </summary>
			public _g4819 _g688
			{
				get
				{
					var result = (_g4819)MemberwiseClone();
					if (Copyright_LorriVik_g4821 != null)
					{
						result.Copyright_LorriVik_g4821 = Copyright_LorriVik_g4821._g688;
					}

					if (Copyright_LorriVik_g4826 != null)
					{
						result.Copyright_LorriVik_g4826 = Copyright_LorriVik_g4826._g688;
					}

					result._g4828 = Copyright_LorriVik_g856._g688<Copyright_LorriVik_g3711>(_g4828, c => c._g688);
					result.Copyright_LorriVik_g4831 = Copyright_LorriVik_g856._g688<_g3669>(Copyright_LorriVik_g4831, c => c._g688);
					result._g4829 = Copyright_LorriVik_g856._g688<string>(_g4829, null);
					result._g4827 = Copyright_LorriVik_g856._g688<bool>(_g4827, null);
					result._g4830 = Copyright_LorriVik_g856._g688<_g3709>(_g4830, null);
					return result;
				}
			}
		}
	}
}
