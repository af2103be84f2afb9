/*
 * Represents one closure or lambda statement and rewrites occurrences of a name, `this` or `base`
 * inside a converted code string. The constructor records the lambda flags and, when an original
 * class name is given, builds the _g4905 wrapper that _g918, _g857 and _g908 rely on. The entry
 * points _g4910, _g4913, _g4914, _g4915 and the looping rewrite method each locate an occurrence,
 * confirm it with the _g2770 matcher, and pass it to _g4917. _g4917 edits codeStr in place while
 * keeping firstCharIndex and endIndex on the same text. It converts call arguments through
 * ConvertClosureArguments, which can insert helper statements into codeStr. _g4909, _g4919 and
 * _g4920 retarget the closure to another class or to renamed types, changing the state those
 * rewrites read.
 */
#pragma warning disable 108

/// <summary>This class represents a closure lambda statement.</summary>
internal class _g4902 : _g913
{
	#region Fields

		/// <summary>
		/// Set only for lambda statements and otherwise false. When true, _g4917 skips the first
		/// _g4269 pass and the final _g2899 wrap, and applies a second _g4268 pass with fixed flags
		/// and the name-form swap instead.
		/// </summary>
		private readonly bool isReducedLambda;

		/// <summary>
		/// Also set only for lambda statements. When true, _g4910 and the looping rewrite do
		/// nothing, and _g4917 skips its _g4269 and _g2899 steps.
		/// </summary>
		private readonly bool skipsConversion;

		public readonly bool _g4903;

		/// <summary>
		/// This flag and the one below stay false unless isLambdaStatement is true. In _g4917 they
		/// decide which of the _g2683 and _g2686 name forms are produced.
		/// </summary>
		public readonly bool _g3670;

		public readonly bool Copyright_LorriVik_g3671;

		/// <summary>
		/// Empty when the constructor is told no statements preceded the declaration; otherwise a
		/// trimmed copy of App._g2 taken at construction.
		/// </summary>
		public readonly string _g4904;

	#endregion

	#region Properties

		/// <summary>
		/// Null unless origClsFullName was non-empty or _g4920 replaced it. _g918 reports whether
		/// it is set, and _g857, _g908 and several _g4917 branches read through it.
		/// </summary>
		public _g4943 _g4905 { get; private set; }

		public Copyright_LorriVik_g4986 Copyright_LorriVik_g4906 { get; private set; }

		/// <summary>
		/// When non-empty, _g4917's last step writes this text over the matched name in codeStr.
		/// </summary>
		public string _g4907 { get; private set; }

		/// <summary>
		/// Set only by the method below and never cleared here; passed as the last argument to
		/// every _g2770 matcher call in this class.
		/// </summary>
		public bool _g3705 { get; private set; }

		/// <summary>
		/// Holds the _g525 value that _g4909 replaced; empty until that runs.
		/// </summary>
		public string _g4908 { get; private set; } = "";

		#region StatementWithRef instance, casted as a GodClosureStatement

			public new _g4902 _g818
			{
				// Casting through object makes the compiler accept the conversion; at run time it
				// still fails unless the base value is null or a _g4902.
				get { return (_g4902)(object)base._g818; }
			}

		#endregion

		public override bool _g918
		{
			get { return _g4905 != null; }
		}

	#endregion

	#region Constructor

		/// <summary>
		/// Constructor for _g4902
		/// </summary>
		public _g4902(string fullMethodDeclaration, string closureParamDelimiter, string parentClass, string origClsFullName, string namespaceName, string varName, string varType, bool closureIsTypeSafe, bool isLambdaExpression, bool isLambdaStatement, bool isAnonymousMethod, bool isAssociateClosureNameWithEventInFile, bool isNewExpressionWithConstraint, bool containsWhile, bool isArrayLiteralWithConstraint, bool isAnAction, bool considerCoStatementsLast, bool isReducedLambda, bool skipsConversion, int indentLevel, int closureLevel, System.Collections.Generic.List<_g4789> statementTypes, bool shouldContainLocalBodyEnd, bool isAsync, Copyright_LorriVik_g4986 partReducedFromBody, string partReducedFromMethodName, bool isExtensionParameter, bool assumedNoStatementsBeforeFullMethodDeclarationInOriginalVb) : base(fullMethodDeclaration, containsWhile | isArrayLiteralWithConstraint | isNewExpressionWithConstraint, closureIsTypeSafe, isLambdaExpression, closureParamDelimiter, parentClass, isAnonymousMethod, isAssociateClosureNameWithEventInFile, isLambdaStatement, indentLevel, closureLevel, statementTypes, shouldContainLocalBodyEnd)
		{
			this._g4904 = assumedNoStatementsBeforeFullMethodDeclarationInOriginalVb ? "" : App._g2.Trim();
			this._g4903 = isExtensionParameter;

			if (isLambdaStatement)
			{
				this.Copyright_LorriVik_g3671 = considerCoStatementsLast;
				this._g3670 = isAnAction;
			}

			this.Copyright_LorriVik_g4906 = partReducedFromBody;
			this._g4907 = partReducedFromMethodName;

			if (isLambdaStatement)
			{
				this.isReducedLambda = isReducedLambda;
				this.skipsConversion = skipsConversion;
			}

			if (origClsFullName.Length > 0)
			{
				// The wrapper's _g814 is built from the same class name and variable name.
				this._g4905 = new _g4943(namespaceName, origClsFullName, varName,
					varType, false, false, false, false, new _g814(origClsFullName, varName), isAsync, false);
			}
		}

	#endregion

	#region Methods

		public override bool _g857(string codeStr, bool use2NewLines, out string symbol, out string varUsingItsType, out string newKeywordStr, bool alwaysUseNew = false)
		{
			// Delegates to _g4905, so it needs _g918 to be true; _g908 below has the same
			// requirement.
			return _g4905._g857(codeStr, use2NewLines, out symbol, out varUsingItsType, out newKeywordStr, alwaysUseNew);
		}

		public override bool _g908(string varNameOrThis, out string baseClassName, out string typeModifier, out string objName, bool dynamicDispatch = false)
		{
			return _g4905._g908(varNameOrThis, out baseClassName, out typeModifier, out objName, dynamicDispatch);
		}

		public void Copyright_LorriVik_g3706()
		{
			this._g3705 = true;
		}

		public void _g4909(string classFullName, string parentRootNamespace, string thisClassOrStruct)
		{
			// The old class name is kept in _g4908 before being overwritten, and _g907 is
			// recomputed from thisClassOrStruct, so later matches use the new class.
			this._g4908 = this._g525;
			this._g525 = classFullName;

			this._g907 = _g2625._g2634(thisClassOrStruct);

			this._g914.Copyright_LorriVik_g436(parentRootNamespace);

			// When the shared _g4604 instance's _g3003 accepts classFullName, _g914 is also told
			// to run _g435.
			if (Copyright_LorriVik_g4861._g4604._g3003(classFullName))
			{
				this._g914._g435();
			}
		}

		public bool _g4910(ref string codeStr, ref int firstCharIndex, System.Text.StringBuilder output, string indentStr, System.Collections.Generic.List<string> varTypes, int varTypesIndex, bool isFirstIdentifierWithinStatement, ref bool globalVarNeedsNew, bool isParentClassOrStruct, _g4793._g4794 statementType)
		{
			// Because && short-circuits, _g4917 edits codeStr only after the matcher confirms the
			// name at firstCharIndex at global level. The check after it can still return false
			// when the _g426 flag and the wrapper's _g4971 flag are both set, with codeStr already
			// rewritten.
			if (!this._g425 && !this.skipsConversion &&
			this._g519.Length > 0 &&
			_g2770.Copyright_LorriVik_g2776(codeStr, this.Copyright_LorriVik_g701, firstCharIndex,
				_g418.Global, this._g427, this._g525, this._g907, this.Copyright_LorriVik_g906,
				out string symbol, out string newType, indentStr, out int oldStartIndex, out int endIndex,
				this._g914, this._g4905 != null && this._g4905.Copyright_LorriVik_g4971,
				isFirstIdentifierWithinStatement, Copyright_LorriVik_g416.UserCode, this._g917, this._g915, this._g3705) &&
			this._g4917(ref codeStr, ref oldStartIndex, ref firstCharIndex, ref endIndex, this.Copyright_LorriVik_g701, symbol, newType, output,
				varTypes, varTypesIndex, ref globalVarNeedsNew, isParentClassOrStruct, statementType))
			{
				if (!this.Copyright_LorriVik_g426 || !this._g4905.Copyright_LorriVik_g4971)
				{
					return true;
				}
			}

			return false;
		}

		public void Copyright_LorriVik_g4911(ref string codeStr, System.Text.StringBuilder output, string indentStr, System.Collections.Generic.List<string> varTypes, int varTypesIndex, bool isParentClassOrStruct, ref bool globalVarNeedsNew, bool isFirstIdentifierWithinStatement, _g4793._g4794 statementType)
		{
			// Runs the looping class-level rewrite for the base variable name, but only when _g425
			// is not set.
			if (!this._g425)
			{
				this.Copyright_LorriVik_g4916(ref codeStr, this.Copyright_LorriVik_g701, _g418.ClassLevel, indentStr, isParentClassOrStruct, output, varTypes, varTypesIndex, ref globalVarNeedsNew, isFirstIdentifierWithinStatement, statementType);
			}
		}

		public void _g4912(ref string codeStr, System.Text.StringBuilder output, string indentStr, string parentClass, System.Collections.Generic.List<string> varTypes, int varTypesIndex, bool isParentClassOrStruct, ref bool globalVarNeedsNew, bool isFirstIdentifierWithinStatement, _g4793._g4794 statementType)
		{
			if (this._g425)
			{
				return;
			}

			// With _g427 set, occurrences are rewritten at class level. Otherwise, if _g904 or
			// _g905 is set, they are rewritten at global level with parentClass passed in the
			// indent position. With none of these flags set, nothing changes.
			if (this._g427)
			{
				this.Copyright_LorriVik_g4916(ref codeStr, this.Copyright_LorriVik_g701, _g418.ClassLevel, indentStr, isParentClassOrStruct, output, varTypes, varTypesIndex, ref globalVarNeedsNew, isFirstIdentifierWithinStatement, statementType);
			}
			else if (this._g904 || this._g905)
			{
				this.Copyright_LorriVik_g4916(ref codeStr, this.Copyright_LorriVik_g701, _g418.Global, parentClass, isParentClassOrStruct, output, varTypes, varTypesIndex, ref globalVarNeedsNew, isFirstIdentifierWithinStatement, statementType);
			}
		}

		public bool _g4913(ref string codeStr, int firstCharIndex, System.Text.StringBuilder output, string indentStr, System.Collections.Generic.List<string> varTypes, int varTypesIndex, bool isParentClassOrStruct, ref bool globalVarNeedsNew, bool isFirstIdentifierWithinStatement, _g4793._g4794 statementType)
		{
			// Single-shot rewrite of `this`: it matches only at the given firstCharIndex and does
			// not search further.
			if (_g2770.Copyright_LorriVik_g2776(codeStr, "this", firstCharIndex,
					_g418.ClassLevel, this._g427, this._g525, this._g907, this.Copyright_LorriVik_g906,
					out string symbol, out string newType, indentStr, out int oldStartIndex, out int endIndex,
					this._g914, false, isParentClassOrStruct, Copyright_LorriVik_g416.UserCode, this._g917, this._g915, this._g3705) &&
				this._g4917(ref codeStr, ref oldStartIndex, ref firstCharIndex, ref endIndex, "this", symbol, newType, output,
					varTypes, varTypesIndex, ref globalVarNeedsNew, isFirstIdentifierWithinStatement, statementType))
			{
				return true;
			}

			return false;
		}

		public bool _g4914(ref string codeStr, int firstCharIndex, System.Text.StringBuilder output, string parentRootNamespace, string parentClassFullName, string indentStr, System.Collections.Generic.List<string> varTypes, int varTypesIndex, bool isParentClassOrStruct, ref bool globalVarNeedsNew, bool isStaticMenberVar, _g4793._g4794 statementType)
		{
			// Rewrites `base` only when this closure's current class (_g525) equals
			// parentClassFullName, so after _g4909 retargets the closure the outcome follows the
			// new class.
			if (this._g525 == parentClassFullName &&
				_g2770.Copyright_LorriVik_g2776(codeStr, "base", firstCharIndex,
					_g418.ClassLevel, this._g427, this._g525, this._g907, this.Copyright_LorriVik_g906, out string symbol, out string newType,
				indentStr, out int oldStartIndex, out int endIndex, this._g914, false,
				isParentClassOrStruct, Copyright_LorriVik_g416.UserCode, this._g917, this._g915, this._g3705) &&
				this._g4917(ref codeStr, ref oldStartIndex, ref firstCharIndex, ref endIndex, "base", symbol, newType, output,
					varTypes, varTypesIndex, ref globalVarNeedsNew, isStaticMenberVar, statementType))
			{
				return true;
			}

			return false;
		}

		public bool _g4915(ref string codeStr, System.Text.StringBuilder output, string IDorParentClass, int wordSpotterStartIndex, string indentStr, System.Collections.Generic.List<string> varTypes, int varTypesIndex, bool isParentClassOrStruct, ref bool globalVarNeedsNew, bool isAnnotation, _g4793._g4794 statementType)
		{
			// Requires _g425 to be set, the opposite of _g4910. The position comes from searching
			// for IDorParentClass starting at wordSpotterStartIndex.
			if (this._g425 && this._g519.Length > 0)
			{
				int firstCharIndex = Copyright_LorriVik_g3806._g3852(codeStr, IDorParentClass,
					wordSpotterStartIndex, false, true);

				if (_g2770.Copyright_LorriVik_g2776(codeStr, IDorParentClass, firstCharIndex,
						_g418.ClassLevel, this._g427, this._g525, this._g907, this.Copyright_LorriVik_g906, out string symbol, out string newType,
					indentStr, out int oldStartIndex, out int endIndex, this._g914, false,
					isParentClassOrStruct, Copyright_LorriVik_g416.UserCode, this._g917, this._g915, this._g3705) &&
					this._g4917(ref codeStr, ref oldStartIndex, ref firstCharIndex, ref endIndex, IDorParentClass, symbol, newType, output,
						varTypes, varTypesIndex, ref globalVarNeedsNew, isAnnotation, statementType))
				{
					return true;
				}
			}

			return false;
		}

		public void Copyright_LorriVik_g4916(ref string codeStr, string varNameKeyword, _g418 varLevel, string indentStr, bool isParentClassOrStruct, System.Text.StringBuilder output, System.Collections.Generic.List<string> varTypes, int varTypesIndex, ref bool globalVarNeedsNew, bool isFirstIdentifierWithinStatement, _g4793._g4794 statementType)
		{
			if (this.skipsConversion)
			{
				return;
			}

			// Starting at -1 makes the first search begin at index 0. Each later search starts one
			// past the last hit, which _g4917 may have shifted by ref after editing codeStr.
			int firstCharIndex = -1;

			// Case sensitivity of the search is decided once for this name by _g4092.
			bool matchCase = _g4077._g4092(varNameKeyword);

			while ((firstCharIndex = Copyright_LorriVik_g3806._g3852(codeStr, varNameKeyword,
				firstCharIndex + 1, false, matchCase)) > -1)
			{
				// Checked on every hit; when App._g69 is set the loop stops, and codeStr keeps any
				// rewrites already made.
				if (App._g69)
				{
					return;
				}

				if (_g2770.Copyright_LorriVik_g2776(codeStr, varNameKeyword, firstCharIndex, varLevel, this._g427,
					this._g525, this._g907, this.Copyright_LorriVik_g906,
					out string symbol, out string newType, indentStr,
					out int oldStartIndex, out int endIndex, this._g914, this._g4905 != null && this._g4905.Copyright_LorriVik_g4971,
					isParentClassOrStruct, Copyright_LorriVik_g416.UserCode, this._g917, this._g915, this._g3705))
				{
					this._g4917(ref codeStr, ref oldStartIndex, ref firstCharIndex, ref endIndex, varNameKeyword, symbol,
						newType, output, varTypes, varTypesIndex, ref globalVarNeedsNew, isFirstIdentifierWithinStatement, statementType);

					// If the match produced no symbol at class level and the name still sits at
					// firstCharIndex, the occurrence is handed to _g4987._g4604._g5000 as well.
					if (symbol.Length == 0 && varLevel == _g418.ClassLevel && firstCharIndex < codeStr.Length &&
						Copyright_LorriVik_g3806._g3830(codeStr, firstCharIndex, varNameKeyword, false, false, false))
					{
						_g4987._g4604._g5000(ref codeStr, firstCharIndex, indentStr, output, varTypes, varTypesIndex, isParentClassOrStruct, ref globalVarNeedsNew, statementType);
					}
				}
			}
		}

		public bool _g4917(ref string codeStr, ref int oldStartIndex, ref int firstCharIndex, ref int endIndex, string varNameKeyword, string symbol, string newType, System.Text.StringBuilder output, System.Collections.Generic.List<string> varTypes, int varTypesIndex, ref bool globalVarNeedsNew, bool isParentClassOrStruct, _g4793._g4794 statementType)
		{
			string newStatementStr;

			// The first pass depends on mode. The _g426 flag, without a reduced lambda or skipped
			// conversion, uses _g4269. Otherwise a closure without _g425 and with _g430 of 0 uses
			// _g4268. endIndex advances by 2 whenever _g4268 reports it added code.
			if (this.Copyright_LorriVik_g426 && !this.isReducedLambda && !this.skipsConversion)
			{
				Copyright_LorriVik_g4176._g4269(ref codeStr, varNameKeyword, firstCharIndex, ref endIndex);
			}
			else if (!this._g425 && this._g430 == 0)
			{
				Copyright_LorriVik_g4176._g4268(ref codeStr, out bool addedClosureCode, varNameKeyword, firstCharIndex, this._g4905 != null && (this._g4905._g3375 || this._g4905._g3377), this._g424, this._g704 > 0 && this._g430 == 0);

				if (addedClosureCode)
				{
					endIndex += 2;
				}
			}

			// Argument conversion runs only for a positive _g704. Its early returns of false can
			// leave codeStr already changed by the pass above.
			if (this._g704 > 0)
			{
				int codestrPriorLength = codeStr.Length;
				// endIndex follows any length change; for example, a 10-character codeStr growing
				// to 13 moves it right by 3.
				if (_g4690.Copyright_LorriVik_g4731(ref codeStr, out string _,
					out string _, false, firstCharIndex, firstCharIndex + varNameKeyword.Length + 1))
				{
					endIndex += codeStr.Length - codestrPriorLength;
				}

				if (this.isReducedLambda && this._g430 == 0)
				{
					Copyright_LorriVik_g4176._g4268(ref codeStr, out bool addedCode, varNameKeyword, firstCharIndex, this._g4905 != null && (this._g4905._g3375 || this._g4905._g3377), true, true);

					if (addedCode)
					{
						endIndex += 2;
					}
				}

				// Find the opening parenthesis after the name and its matching close; if either is
				// missing, the occurrence is given up with false.
				int parenInfoStartIndex = _g3148._g3187(codeStr, firstCharIndex, varNameKeyword, out string preWhiteSpace3);

				if (parenInfoStartIndex == -1)
				{
					return false;
				}

				int parenInfoEndIndex = _g382._g390(codeStr, parenInfoStartIndex);

				if (parenInfoEndIndex == -1)
				{
					return false;
				}

				// Text starting just after '(' up to the matching ')'; an empty list such as `()`
				// skips argument conversion.
				string fullCallParenStr =
					_g382._g387(codeStr, parenInfoStartIndex, parenInfoEndIndex);

				if (fullCallParenStr.Length > 0)
				{
					newStatementStr = this.ConvertClosureArguments(ref codeStr, fullCallParenStr,
						this._g914.Copyright_LorriVik_g431, output, varTypes, varTypesIndex, symbol, newType,
						out bool hadParseError, out bool statementEndedWithReturnOrContinue, out bool allCallParameterAreInvalidSpecialExpressions, ref globalVarNeedsNew, isParentClassOrStruct);

					// These statement-type updates happen before the error check below, so they
					// stay in effect even when the method then returns false.
					if (statementEndedWithReturnOrContinue)
					{
						statementType._g4795._g3738();

						if (statementType._g4813)
						{
							statementType.Copyright_LorriVik_g4796._g4132(true);
							statementType.Copyright_LorriVik_g4796._g3738(true);
						}
					}

					if (newStatementStr.Length == 0 || hadParseError)
					{
						return false;
					}

					// The conversion may have inserted statements into codeStr, so the name is
					// searched again from index 0 without case matching. The parenthesis start and
					// endIndex are then recomputed from that first occurrence.
					if (statementEndedWithReturnOrContinue || allCallParameterAreInvalidSpecialExpressions)
					{
						firstCharIndex = Copyright_LorriVik_g3806._g3852(codeStr, varNameKeyword,
							0, false, false);

						if (firstCharIndex == -1)
						{
							return false;
						}

						parenInfoStartIndex = _g3148._g3187(codeStr, firstCharIndex, varNameKeyword, out _);

						if (parenInfoStartIndex == -1)
						{
							return false;
						}

						endIndex = _g382._g390(codeStr, parenInfoStartIndex) + 1;
					}

					// Splice the converted list over the old one just after '('. For example,
					// replacing `a, b` (4 chars) with `x, y, z` (7) moves endIndex right by 3.
					codeStr = Copyright_LorriVik_g3806._g3847(codeStr, parenInfoStartIndex + 1, fullCallParenStr.Length, newStatementStr);
					endIndex += newStatementStr.Length - fullCallParenStr.Length;
				}

				if (this.isReducedLambda)
				{
					// For a reduced lambda the name is swapped for a derived form. If _g4444
					// succeeds and the _g3671 flag is set, _g2900 writes the _g2686 form.
					// Otherwise, if _g3670 is set and the name does not start with "get", the
					// _g2683 form replaces it directly. parenInfoStartIndex, endIndex and
					// varNameKeyword all take the length difference, so later checks look for the
					// new name.
					if (Copyright_LorriVik_g4376._g4444(codeStr, varNameKeyword,
							firstCharIndex, out string retrievedClosureParamDelimiter, out string retrievedCodeStr))
					{
						if (this.Copyright_LorriVik_g3671)
						{
							string KEYWORDisAlwaysGet = Copyright_LorriVik_g2666.Copyright_LorriVik_g2686(varNameKeyword);
							_g2890._g2900(ref codeStr, varNameKeyword, firstCharIndex, retrievedCodeStr, retrievedClosureParamDelimiter, KEYWORDisAlwaysGet);
							parenInfoStartIndex += KEYWORDisAlwaysGet.Length - varNameKeyword.Length;
							endIndex += KEYWORDisAlwaysGet.Length - varNameKeyword.Length;
							varNameKeyword = KEYWORDisAlwaysGet;
						}
					}
					else if (this._g3670 && !Copyright_LorriVik_g3806._g3830(varNameKeyword, 0, "get", false, false, false))
					{
						string KEYWORDisAlwaysSet = Copyright_LorriVik_g2666._g2683(varNameKeyword);
						codeStr = Copyright_LorriVik_g3806._g3847(codeStr, firstCharIndex, varNameKeyword.Length, KEYWORDisAlwaysSet);
						parenInfoStartIndex += KEYWORDisAlwaysSet.Length - varNameKeyword.Length;
						endIndex += KEYWORDisAlwaysSet.Length - varNameKeyword.Length;
						varNameKeyword = KEYWORDisAlwaysSet;
					}
				}

				// With _g424 set and no type from the matcher, the type is inferred from the
				// argument text.
				if (this._g424 && newType.Length == 0 && fullCallParenStr.Length > 0)
				{
					newType = _g2625._g2628(fullCallParenStr, this._g917);
				}
			}

			// _g4982 on the wrapper may shift the occurrence. firstCharIndex moves by the same
			// amount as oldStartIndex so it keeps pointing at the name.
			if (this._g424 || (this.Copyright_LorriVik_g426 && this._g3670))
			{
				if (firstCharIndex < codeStr.Length &&
					Copyright_LorriVik_g3806._g3830(codeStr, firstCharIndex, varNameKeyword, false, false, false))
				{
					int priorOldStartIndex = oldStartIndex;
					this._g4905._g4982(ref codeStr, symbol, ref oldStartIndex,
						ref endIndex, newType, varTypes, varTypesIndex, output);

					firstCharIndex += oldStartIndex - priorOldStartIndex;
				}
			}

			// Where the two _g3830 checks disagree (a match with the trailing flags false but not
			// with them true), the span is overwritten with varNameKeyword, so that spot holds
			// exactly that string.
			if (firstCharIndex < codeStr.Length &&
				!Copyright_LorriVik_g3806._g3830(codeStr, firstCharIndex, varNameKeyword, false, true, true) &&
				Copyright_LorriVik_g3806._g3830(codeStr, firstCharIndex, varNameKeyword, false, false, false))
			{
				codeStr = Copyright_LorriVik_g3806._g3847(codeStr, firstCharIndex,
					varNameKeyword.Length, varNameKeyword);
			}

			// Final wrap for the _g426 flag. It is skipped for reduced or skipped conversions,
			// when option _g762 is on, or when the name is no longer at firstCharIndex. The
			// wrapper's _g4970 blocks it unless option _g755 is set, and _g3376 limits it to spots
			// _g647 accepts.
			if (this.Copyright_LorriVik_g426 && !this.isReducedLambda && !this.skipsConversion &&
				!Options._g745._g762 &&
				firstCharIndex < codeStr.Length &&
				Copyright_LorriVik_g3806._g3830(codeStr, firstCharIndex, varNameKeyword, false, false, false))
			{
				if (!this._g4905._g4970 || Options._g745._g755)
				{
					if (!this._g4905.Copyright_LorriVik_g3376 ||
						_g642._g647(codeStr, varNameKeyword, firstCharIndex))
					{
						string getCodeStr;
						// Each added string is empty unless its flag is set: _g3670 for the _g2683
						// form, the _g3671 flag for the _g2686 form.
						if (this._g3670)
						{
							getCodeStr = Copyright_LorriVik_g2666._g2683(varNameKeyword);
						}
						else
						{
							getCodeStr = "";
						}

						string setAndCloseCodeStr;
						if (this.Copyright_LorriVik_g3671)
						{
							setAndCloseCodeStr = Copyright_LorriVik_g2666.Copyright_LorriVik_g2686(varNameKeyword);
						}
						else
						{
							setAndCloseCodeStr = "";
						}

						_g2890._g2899(ref codeStr, varNameKeyword, setAndCloseCodeStr, getCodeStr, firstCharIndex);
					}
				}
			}

			// Runs after all other edits, so earlier position checks still compare against
			// varNameKeyword.
			if (!this._g425 && this._g4907.Length > 0 &&
			firstCharIndex < codeStr.Length &&
			Copyright_LorriVik_g3806._g3830(codeStr, firstCharIndex, varNameKeyword, false, false, false))
			{
				codeStr = Copyright_LorriVik_g3806._g3847(codeStr, firstCharIndex, varNameKeyword.Length, this._g4907);
			}

			return true;
		}

		private string ConvertClosureArguments(ref string codeStr, string varsAndColumnLineCharIndexesStr, bool wrapsTrailingArguments, System.Text.StringBuilder output, System.Collections.Generic.List<string> varTypes, int varTypesIndex, string symbol, string newType, out bool hadParseError, out bool statementEndedWithReturnOrContinue, out bool allCallParameterAreInvalidSpecialExpressions, ref bool globalVarNeedsNew, bool explicitTypes)
		{
			// Returns the rewritten arguments joined with ", ", or an empty string on a parse
			// error. Along the way codeStr can gain helper statements, and the out flags tell
			// _g4917 whether codeStr must be searched again.
			hadParseError = false;
			statementEndedWithReturnOrContinue = false;
			allCallParameterAreInvalidSpecialExpressions = false;

			System.Collections.Generic.List<int> overloadAmbiguityCharIndexList_NotApplicable;
			// Normalizes the argument text in place before it is split on commas.
			_g3740._g3742(ref varsAndColumnLineCharIndexesStr, this._g704, this._g917, out overloadAmbiguityCharIndexList_NotApplicable,
				out hadParseError);

			if (hadParseError)
			{
				return "";
			}

			string[] varsColumnLineCharIndexesNotYetDeclaredStrArray =
				Copyright_LorriVik_g3806.Copyright_LorriVik_g3851(varsAndColumnLineCharIndexesStr, ',', false);

			// The extra declaration check runs only when _g704 exceeds _g430.
			if (this._g704 > this._g430)
			{
				bool calledTargetVarHasMissingVarDeclaration = false;

				_g3740.Copyright_LorriVik_g3741(this._g917,
					varsColumnLineCharIndexesNotYetDeclaredStrArray, ref calledTargetVarHasMissingVarDeclaration,
					out hadParseError);

				if (hadParseError)
				{
					return "";
				}
			}

			string trimmedVarDeclarationSplitByCommaStrs = "";

			for (int i = 0; i < varsColumnLineCharIndexesNotYetDeclaredStrArray.Length; ++i)
			{
				if (i > 0)
				{
					trimmedVarDeclarationSplitByCommaStrs += ", ";
				}

				varsColumnLineCharIndexesNotYetDeclaredStrArray[i] = varsColumnLineCharIndexesNotYetDeclaredStrArray[i].Trim();

				// At position _g704 - 1, with the _g914 flag set, all remaining arguments are
				// folded into one list and the loop ends. They are wrapped when there are more
				// arguments than _g704, or exactly _g704 with the last one not parsed as an array
				// or std::vector type. For example, _g704 = 2 and `a, b, c` gives `a,
				// std::vector<T> { b, c }`, or `a, new T[] {b, c }` without option _g1293, where T
				// is _g917[1]._g365.
				if (this._g914.Copyright_LorriVik_g431 && i == this._g704 - 1)
				{
					bool addedToSelfClosingTag = false;
					_g4664 initVarDeclaration;

					if (varsColumnLineCharIndexesNotYetDeclaredStrArray.Length > this._g704)
					{
						addedToSelfClosingTag = true;
					}
					else if (varsColumnLineCharIndexesNotYetDeclaredStrArray.Length == this._g704)
					{
						if (_g3382.Copyright_LorriVik_g156(varsColumnLineCharIndexesNotYetDeclaredStrArray[i],
							out string typeName, out string _, out string bracketsForArrays, false, false))
						{
							if (bracketsForArrays.Length == 0 && typeName != "array" && typeName != "std::vector")
							{
								addedToSelfClosingTag = true;
							}
						}
						else
						{
							addedToSelfClosingTag = true;
						}
					}

					if (addedToSelfClosingTag)
					{
						if (Options._g1238._g1293)
						{
							trimmedVarDeclarationSplitByCommaStrs += "std::vector<" + this._g917[i]._g365 + "> { ";
						}
						else
						{
							trimmedVarDeclarationSplitByCommaStrs += "new " + this._g917[i]._g365 + "[] {";
						}
					}

					// The declaration is built from element i, the same element the wrapper type
					// comes from; both index into _g917.
					initVarDeclaration = new _g4664(this._g917[i]._g365, this._g917[i]._g367, "");

					// Each folded argument passes through _g4679 of the declaration built from
					// entry i before it is appended. Folded arguments skip the per-argument
					// handling below.
					for (int j = i; j < varsColumnLineCharIndexesNotYetDeclaredStrArray.Length; ++j)
					{
						if (j > i)
						{
							trimmedVarDeclarationSplitByCommaStrs += ", ";
						}

						string varsColumnLineCharIndexTrimmed =
							varsColumnLineCharIndexesNotYetDeclaredStrArray[j].Trim();

						initVarDeclaration._g4679(ref varsColumnLineCharIndexTrimmed, false);
						trimmedVarDeclarationSplitByCommaStrs += varsColumnLineCharIndexTrimmed;
					}

					if (!addedToSelfClosingTag)
					{
						break;
					}
					else
					{
						trimmedVarDeclarationSplitByCommaStrs += " }";

						break;
					}
				}

				string originalArgStr = varsColumnLineCharIndexesNotYetDeclaredStrArray[i];

				string t_line_num;
				string t_char_index;

				// _g4792 maps entry i using the matcher's symbol and newType. When it reports a
				// replacement, the line and character values come from its parsed parts; otherwise
				// they come from the entry's own _g873 and _g872.
				_g4664 currVarLevelName = this._g917[i]._g4792(symbol, newType, out bool nameFoundAndReplaced);
				string t_name = "";
				string t_col_num = "";
				string t_line_char_index = "";
				if (currVarLevelName != null)
				{
					currVarLevelName._g370(out t_name,
						out t_col_num, out t_line_char_index);
				}

				if (nameFoundAndReplaced)
				{
					t_line_num = _g2625._g2638(t_col_num);
					t_char_index = _g3148._g3224(t_line_char_index);
				}
				else
				{
					t_line_num = this._g917[i]._g873;
					t_char_index = this._g917[i]._g872;
				}

				// Entries without _g868 or _g869 are only rewritten through _g4679. Entries with
				// either flag take the method-call path below, which is skipped for a _g425
				// closure.
				if (currVarLevelName != null && !this._g917[i]._g868 && !this._g917[i]._g869)
				{
					currVarLevelName._g4679(ref varsColumnLineCharIndexesNotYetDeclaredStrArray[i],
						false);
				}

				if (this._g917[i]._g868 || this._g917[i]._g869)
				{
					if (!this._g425)
					{
						Copyright_LorriVik_g4376._g4447(codeStr,
							originalArgStr,
							out bool addedBrackets, out bool isMethodCall,
							out bool isMethodCallInSpot, out bool methodCallEndedWithSemiColon, out _g3147 callType, explicitTypes);

						if (isMethodCall)
						{
							// With option _g762 on, a trailing `()` that the analysis added is
							// removed again.
							if (addedBrackets && _g933._g939(varsColumnLineCharIndexesNotYetDeclaredStrArray[i], "()") &&
							Options._g745._g762)
							{
								varsColumnLineCharIndexesNotYetDeclaredStrArray[i] =
									varsColumnLineCharIndexesNotYetDeclaredStrArray[i].Substring(0,
									varsColumnLineCharIndexesNotYetDeclaredStrArray[i].Length - 2);
							}

							string newMethodCallStatement;
							string newArgumentStr;
							// _g868 entries use _g4270, which also takes the semicolon result and
							// _g864; the other flag uses _g4271.
							if (this._g917[i]._g868)
							{
								Copyright_LorriVik_g4176._g4270(
									this._g917[i].Copyright_LorriVik_g701,
									t_name, t_line_num, t_char_index,
									varsColumnLineCharIndexesNotYetDeclaredStrArray[i], methodCallEndedWithSemiColon,
									this._g917[i]._g864, out newMethodCallStatement, out newArgumentStr);
							}
							else
							{
								Copyright_LorriVik_g4176.Copyright_LorriVik_g4271(
									this._g917[i].Copyright_LorriVik_g701,
									t_name, t_line_num, t_char_index, out newMethodCallStatement, out newArgumentStr);
							}

							newMethodCallStatement = _g4793._g4829(newMethodCallStatement,
								true, null, false);

							// The argument becomes newArgumentStr. _g3233 inserts the generated
							// call statement into codeStr and may report that it ended with return
							// or continue.
							varsColumnLineCharIndexesNotYetDeclaredStrArray[i] =
								newArgumentStr;

							_g3148._g3233(ref codeStr, callType, output, newMethodCallStatement, varTypes, varTypesIndex,
								ref globalVarNeedsNew, ref statementEndedWithReturnOrContinue, "");

							// For a call in place, an assignment `target = newArgumentStr` is
							// added. The target is originalArgStr. When brackets were added and
							// option _g762 is off, the target is that text minus its last call
							// parentheses and minus a get_, get or Get prefix on its last dotted
							// segment.
							if (isMethodCallInSpot)
							{
								string stringToCheckKeywordNewAlongWith;

								if (addedBrackets && !Options._g745._g762)
								{
									// Don't include the brackets.
									string varsColumnLineCharIndexesNotYetDeclaredStrArrayPriorString = "";
									int lastIndexOfModOp;

									if (_g933.Copyright_LorriVik_g936(originalArgStr, ')'))
									{
										int indexOfLastOpenParen =
											_g382._g395(originalArgStr, originalArgStr.Length - 1);

										if (indexOfLastOpenParen > -1)
										{
											varsColumnLineCharIndexesNotYetDeclaredStrArrayPriorString =
												originalArgStr.Substring(0, indexOfLastOpenParen);
										}
									}
									else
									{
										varsColumnLineCharIndexesNotYetDeclaredStrArrayPriorString =
											originalArgStr;
									}

									lastIndexOfModOp =
										varsColumnLineCharIndexesNotYetDeclaredStrArrayPriorString.LastIndexOf(
										'.');

									string previousIDString;
									string endString;

									if (lastIndexOfModOp == -1)
									{
										previousIDString =
											varsColumnLineCharIndexesNotYetDeclaredStrArrayPriorString;
										endString = "";
									}
									else
									{
										previousIDString =
											varsColumnLineCharIndexesNotYetDeclaredStrArrayPriorString.Substring(
											lastIndexOfModOp + 1);

										endString =
											varsColumnLineCharIndexesNotYetDeclaredStrArrayPriorString.Substring(
											0, lastIndexOfModOp + 1);
									}

									// get_ is tested before get so the whole prefix goes:
									// `obj.get_Name()` becomes prior `obj.get_Name`, split at the
									// last '.' into `obj.` and `get_Name`, giving `obj.Name`.
									if (_g933._g937(previousIDString, "get_"))
									{
										stringToCheckKeywordNewAlongWith = endString +
											previousIDString.Substring("get_".Length);
									}
									else if (_g933._g937(previousIDString, "get"))
									{
										stringToCheckKeywordNewAlongWith = endString +
											previousIDString.Substring("get".Length);
									}
									else if (_g933._g937(previousIDString, "Get"))
									{
										stringToCheckKeywordNewAlongWith = endString +
											previousIDString.Substring("Get".Length);
									}
									else
									{
										stringToCheckKeywordNewAlongWith = endString + previousIDString;
									}
								}
								else
								{
									stringToCheckKeywordNewAlongWith = originalArgStr;
								}

								_g3148._g3235(ref codeStr, callType,
									varTypes, varTypesIndex,
									stringToCheckKeywordNewAlongWith +
									" = " + newArgumentStr,
									ref allCallParameterAreInvalidSpecialExpressions, true);
							}
						}
					}
				}

				// Arguments that were not folded are appended here after any rewrites above.
				trimmedVarDeclarationSplitByCommaStrs +=
					varsColumnLineCharIndexesNotYetDeclaredStrArray[i];
			}

			return trimmedVarDeclarationSplitByCommaStrs;
		}

		public void _g4919(System.Collections.Generic.List<string> oldVarTypes, System.Collections.Generic.List<string> newVarTypes)
		{
			// Does nothing for a null or empty _g917, or when the two lists are null or differ in
			// length. Otherwise each entry whose _g365 equals an old type is updated from the
			// paired new type string, which _g3189 splits into name, column and line-character
			// parts; only the first matching old type is used. The list is then rebuilt from each
			// entry's _g818.
			if (this._g917 == null || this._g917.Count == 0)
			{
				return;
			}

			if (oldVarTypes != null && newVarTypes != null && oldVarTypes.Count == newVarTypes.Count)
			{
				System.Collections.Generic.List<_g4789> newStatementTypes =
					new System.Collections.Generic.List<_g4789>();

				for (int i = 0; i < this._g917.Count; i++)
				{
					_g4789 statementType = this._g917[i]._g818;
					newStatementTypes.Add(statementType);

					for (int j = 0; j < oldVarTypes.Count; j++)
					{
						if (this._g917[i]._g365 == oldVarTypes[j])
						{
							_g3148._g3189(newVarTypes[j], out string t_name, out string t_col_num, out string t_line_char_index);

							string currVarLevelName;

							if (t_col_num.Length > 0)
							{
								currVarLevelName = _g2625._g2639(t_col_num);
							}
							else
							{
								currVarLevelName = "";
							}

							string et_char_index = _g3148._g3225(t_line_char_index);

							statementType.Copyright_LorriVik_g4791(
								Copyright_LorriVik_g5011._g5015(t_name), currVarLevelName, et_char_index);

							break;
						}
					}
				}

				this._g917 = newStatementTypes;
			}
		}

		public void _g4920(System.Collections.Generic.List<string> oldVarTypes, System.Collections.Generic.List<string> newVarTypes)
		{
			// Same pairing as _g4919 but for the wrapper: on the first old type equal to
			// _g4905._g365, a new _g4943 built from the paired new type replaces it. It reads
			// _g4905 first, so _g4905 must be set; differing list lengths change nothing.
			if (oldVarTypes != null && newVarTypes != null && oldVarTypes.Count == newVarTypes.Count)
			{
				for (int i = 0; i < oldVarTypes.Count; i++)
				{
					if (this._g4905._g365 == oldVarTypes[i])
					{
						_g3148._g3189(newVarTypes[i], out string t_name, out string t_col_num, out string t_line_char_index);

						string readdedMemberVariableName =
							Copyright_LorriVik_g5011._g5015(t_name);

						// Adjusts the column and line-character values in place before they go
						// into the new wrapper.
						_g4485._g4492(ref t_col_num,
							ref t_line_char_index);

						this._g4905 = new _g4943(t_name, readdedMemberVariableName, t_col_num, t_line_char_index, false, false, false, false,
							new _g814(), false, false);

						return;
					}
				}
			}
		}

	#endregion
}
