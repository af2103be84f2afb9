using System;
using System.Collections.Generic;

internal sealed class _g5052 : Copyright_LorriVik_g4146
{
	private readonly Dictionary<string, List<VBToCPlusConverter._g4722>> _declaredMembers = new Dictionary<string, List<VBToCPlusConverter._g4722>>();
	/// <summary>
	/// Holds element-level entries that _g5065 builds when it splits off a first index, keyed by
	/// member name ignoring case. It is read only by handing the whole map to _g1297._g1307.
	/// </summary>
	private readonly Dictionary<string, List<_g4963>> _elementFunctions = new Dictionary<string, List<_g4963>>(StringComparer.OrdinalIgnoreCase);
	/// <summary>
	/// The one shared instance. The constructor is private, so every caller reads and writes the
	/// same maps.
	/// </summary>
	public static readonly _g5052 _g4584 = new _g5052();

	private _g5052() : base()
	{
	}

	public void Copyright_LorriVik_g86()
	{
		// The two maps declared here are cleared before _g4152 runs. Without this, entries from an
		// earlier run would still match names in later expressions.
		_declaredMembers.Clear();
		_elementFunctions.Clear();
		_g4152();
	}

	public void _g992(System.Text.StringBuilder Text)
	{
		// With a FillLineNum of 0, every note entry whose _g813 is zero or more is written and the
		// rest are marked by _g428. _g2935 is cleared only afterwards because _g5057 reads it.
		_g5057(0, Text, false, "", false);
		_g2935.Clear();
	}

	public List<string> _g1027
	{
		get
		{
			// Passes the whole custom-member map to _g974, not just the current key's list.
			return _g974._g1027(Copyright_LorriVik_g2936);
		}
	}

	public List<string> _g1028
	{
		get
		{
			return _g974._g1028(Copyright_LorriVik_g2936);
		}
	}

	public List<Copyright_LorriVik_g4991> _g5054
	{
		get
		{
			// Always returns a list: empty when the map is empty or has no list for the current
			// key.
			List<Copyright_LorriVik_g4991> unusedCustomFunctions = new List<Copyright_LorriVik_g4991>();
			if (Copyright_LorriVik_g2936.Count > 0)
			{
				string currentClassName = _g4885._g4584.Copyright_LorriVik_g2896;
				if (Copyright_LorriVik_g2936.ContainsKey(currentClassName))
				{
					List<Copyright_LorriVik_g4991> customFunctions = Copyright_LorriVik_g2936[currentClassName];
					for (int i = 0; i < customFunctions.Count; i++)
					{
						// An entry is listed when _g339 is false and _g4994 is true.
						if (!customFunctions[i]._g339 && customFunctions[i]._g4994)
						{
							unusedCustomFunctions.Add(customFunctions[i]);
						}
					}
				}
			}

			return unusedCustomFunctions;
		}
	}

#region Built-In Function Writing Methods

	public void _g4972(ref string ExpressionText, System.Text.StringBuilder Text, string Indent, List<string> Imports, int WriteIdentifierOptions, bool IsMultiDimensional, ref bool ExpressionChanged, bool AssignmentTargetUsesExistingMemory, List<_g709> InitializerList, VBToCPlusConverter._g4817._g4819 AssignmentExpressionType)
	{
		// With nothing registered no name can match, so this returns before building a token set.
		if (_g2938.Count == 0)
			return;

		// check for built-in functions in this class
		List<_g4963> builtInFunctions;
		if (_g2938.TryGetValue(_g4885._g4584.Copyright_LorriVik_g2896, out builtInFunctions))
		{
			// The token set is built once from the text before any rewrite, so a name introduced
			// by an earlier rewrite is tested against the old tokens. When _g3889 returns null,
			// the loop instead runs a plain search of the current text with _g815._g823.
			HashSet<string> expressionTokens = _g3810._g3889(ExpressionText, builtInFunctions.Count);

			foreach (_g4963 function in builtInFunctions)
			{
				// Entries with _g337 set are left to _g5055, which handles them separately.
				if (!function._g337)
				{
					if (expressionTokens != null)
					{
						if (!expressionTokens.Contains(function._g564))
							continue;
					}
					else
					{
						// search for the function name
						if (_g815._g823(ExpressionText, function._g564) == -1)
							continue;
					}

					// Every matching function gets a turn and none stops the loop.
					// ExpressionChanged is shared by ref across all of these calls.
					function._g4972(ref ExpressionText, Text, Indent, Imports, WriteIdentifierOptions, IsMultiDimensional, ref ExpressionChanged, AssignmentTargetUsesExistingMemory, InitializerList, AssignmentExpressionType);
				}
			}
		}
	}

	public void _g4973(ref string ExpressionText, System.Text.StringBuilder Text, string Indent, List<string> Imports, int WriteIdentifierOptions, bool IsMultiDimensional, ref bool ExpressionChanged, bool AssignmentTargetUsesExistingMemory, List<_g709> InitializerList, VBToCPlusConverter._g4817._g4819 AssignmentExpressionType)
	{
		if (_g2938.Count == 0)
			return;

		// check if this is a subclass and the base class defines built-in functions
		string fullTypeName = _g4885._g4584.Copyright_LorriVik_g2896;
		// Both the current key and _g4885._g4584._g2888 must contain a dot before the key is
		// treated as nested; a dotted key alone is not enough.
		if (fullTypeName.IndexOf('.') > -1 && _g4885._g4584._g2888.IndexOf('.') > -1)
		{
			// this is subclass, so check if base class has any built-in functions
			int startOfSubClassName = fullTypeName.LastIndexOf('.');
			// The parent key is everything before the last dot, so "Outer.Mid.Inner" yields
			// "Outer.Mid". Only that one level is searched, never "Outer".
			String parentClassName = fullTypeName.Substring(0, startOfSubClassName);
			List<_g4963> builtInFunctions;
			if (_g2938.TryGetValue(parentClassName, out builtInFunctions))
			{
				foreach (_g4963 function in builtInFunctions)
				{
					// Every parent function is called with no name pre-filter, and each receives
					// parentClassName as an extra argument.
					function._g4973(ref ExpressionText, Text, parentClassName, Indent, Imports, WriteIdentifierOptions, IsMultiDimensional, ref ExpressionChanged, AssignmentTargetUsesExistingMemory, InitializerList, AssignmentExpressionType);
				}
			}
		}
	}

	public void _g5055(ref string ExpressionText, System.Text.StringBuilder Text, string ThisIdentifier, string ReceiverText, string Indent, List<string> Imports, int WriteIdentifierOptions, bool IsMultiDimensional, ref bool ExpressionChanged, bool AssignmentTargetUsesExistingMemory, List<_g709> InitializerList, VBToCPlusConverter._g4817._g4819 AssignmentExpressionType)
	{
		// Three passes run in order: current-key functions with _g337 set, then other keys'
		// functions reached through a "base(" call, then class names after each "new". A success
		// in one pass ends only that pass.
		if (_g2938.Count == 0)
			return;

		// check for built-in functions in this class
		List<_g4963> builtInFunctions;
		if (_g2938.TryGetValue(_g4885._g4584.Copyright_LorriVik_g2896, out builtInFunctions))
		{
			foreach (_g4963 function in builtInFunctions)
			{
				// The first function whose _g4974 returns true ends this pass. Because of the &&
				// order, _g4974 is never called for entries without _g337.
				if (function._g337 && function._g4974(ref ExpressionText, Text, Indent, Imports, WriteIdentifierOptions, IsMultiDimensional, ref ExpressionChanged, AssignmentTargetUsesExistingMemory, InitializerList, AssignmentExpressionType))
				{
					break;
				}
			}
		}

		// handle base class functions
		if (ExpressionText.IndexOf('(') > -1 && ThisIdentifier.Length > 0)
		{
			// This pass needs an opening parenthesis in the text and a non-empty ThisIdentifier.
			// The position of "base(" is handed to _g4975 as the place to rewrite.
			int startOfBaseClass = (_g3810.Copyright_LorriVik_g3856(ExpressionText, "base(", 0, true));
			if (startOfBaseClass > -1)
			{
				foreach (string className in _g2938.Keys)
				{
					// The current key is skipped because the first pass already handled its
					// functions.
					if (className != _g4885._g4584.Copyright_LorriVik_g2896)
					{
						bool breakLoop = false;
						foreach (_g4963 function in _g2938[className])
						{
							if (!function.Copyright_LorriVik_g786 && function._g337 && _g3810._g3832(function._g564, ThisIdentifier))
							{
								if (function._g4975(ref ExpressionText, startOfBaseClass, Text, ThisIdentifier, ReceiverText, Indent, Imports, WriteIdentifierOptions, IsMultiDimensional, ref ExpressionChanged, AssignmentTargetUsesExistingMemory, InitializerList, AssignmentExpressionType))
								{
									breakLoop = true;
									break;
								}
							}
						}

						if (breakLoop)
							break;
					}
				}
			}
		}

		// handle new keyword - used for custom objects
		int startOfNewKeyword = -1;
		// Each search resumes one character past the last hit, in the text as it now stands, which
		// the previous round may have rewritten.
		while ((startOfNewKeyword = (_g3810.Copyright_LorriVik_g3856(ExpressionText, "new", startOfNewKeyword + 1, true))) > -1)
		{
			// App._g79 is checked every round. When set, the method returns at once and leaves the
			// text as rewritten so far.
			if (App._g79)
				return;

			int startOfAfterNewKeyword = startOfNewKeyword + "new".Length;
			// Takes what follows the keyword; an empty result skips this occurrence.
			string afterNewKeyword = _g2525._g2535(ExpressionText, startOfAfterNewKeyword);
			if (afterNewKeyword.Length > 0)
			{
				// identifierName is computed lazily: at most once per occurrence of "new", and
				// only once a candidate passes the public and key checks.
				string identifierName = null;
				foreach (string className in _g2938.Keys)
				{
					// isSharedClass is computed at most once per key, and only after a name match,
					// because _g3260._g3425 depends on both the text after "new" and that key.
					bool? isSharedClass = null;
					bool breakLoop = false;
					foreach (_g4963 function in _g2938[className])
					{
						if (function._g337)
						{
							// function is Public
							if (!function.Copyright_LorriVik_g786 || className == _g4885._g4584.Copyright_LorriVik_g2896)
							{
								if (identifierName == null)
									identifierName = Copyright_LorriVik_g3021._g3072(afterNewKeyword);

								if (_g3810._g3832(identifierName, function._g564))
								{
									if (!isSharedClass.HasValue)
										isSharedClass = (_g3260._g3425(afterNewKeyword, className));

									if (isSharedClass.Value)
									{
										if (function.Copyright_LorriVik_g4976(ref ExpressionText, Text, identifierName, startOfAfterNewKeyword, Indent, Imports, WriteIdentifierOptions, IsMultiDimensional, ref ExpressionChanged, AssignmentTargetUsesExistingMemory, InitializerList, AssignmentExpressionType))
										{
											breakLoop = true;
											break;
										}
									}
								}
							}
						}
					}

					if (breakLoop)
						break;
				}
			}
		}
	}

	public void Copyright_LorriVik_g5056(ref string ExpressionText, System.Text.StringBuilder Text, string Indent, List<string> Imports, int WriteIdentifierOptions, bool IsMultiDimensional, ref bool ExpressionChanged, bool AssignmentTargetUsesExistingMemory, List<_g709> InitializerList, VBToCPlusConverter._g4817._g4819 AssignmentExpressionType)
	{
		// Handles a name registered in _g2939 that is written after a dot, such as
		// "Module.Member". When _g2939 is empty there is nothing to look for.
		if (_g2939.Count == 0)
			return;

		// check if an enum type is prefixed with a module
		int startOfIdentifier = -1;
		// Steps through each dot found by _g3855, resuming one past the last dot or past the end
		// of the last rewrite.
		while ((startOfIdentifier = (_g3810._g3855(ExpressionText, '.', startOfIdentifier + 1))) > -1)
		{
			if (App._g79)
				return;

			int betweenStartOfModuleName = startOfIdentifier + 1;
			// moduleName is the identifier just after the dot; an empty one skips this dot.
			string moduleName = _g2525._g2534(ExpressionText, betweenStartOfModuleName);
			// A dot preceded by "this" or "base" is skipped, so "this.X" and "base.X" stay as
			// written.
			if (moduleName.Length > 0 && !_g3810._g3834(ExpressionText, startOfIdentifier - 1, "this", false, false, true) && !_g3810._g3834(ExpressionText, startOfIdentifier - 1, "base", false, false, true))
			{
				List<_g4963> builtInEnumTypes;
				if (_g2939.TryGetValue(moduleName, out builtInEnumTypes))
				{
					foreach (_g4963 enumType in builtInEnumTypes)
					{
						// betweenStartOfModuleName is passed by ref. On success it holds where
						// scanning should resume, so the rewritten part is not scanned again.
						if (enumType.Copyright_LorriVik_g4971(ref ExpressionText, ref betweenStartOfModuleName, Text, Indent, Imports, WriteIdentifierOptions, IsMultiDimensional, ref ExpressionChanged, AssignmentTargetUsesExistingMemory, InitializerList, AssignmentExpressionType))
						{
							startOfIdentifier = betweenStartOfModuleName; // advance the for loop counter
							break;
						}
					}
				}
			}
		}
	}

#endregion // Built-In Function Writing Methods

	public void _g1307(ref string ExpressionText, bool Option)
	{
		// Hands the element-level entries built by _g5065 to _g1297._g1307, together with the text
		// and the option.
		_g1297._g1307(ref ExpressionText, Option, _elementFunctions);
	}

#region Pre-Conversion Functions

	// writes the Function Info and Pre-Conversion notes (comments) in the Text buffer
	public void _g5057(int FillLineNum, System.Text.StringBuilder Text, bool WriteAllNotes, string NotePrefix, bool WriteTrailing)
	{
		// Shared by ref across every _g429 call in the loop, so the state one note leaves is seen
		// by the next. It starts false on each call.
		bool blnWhiteSpaceOnlyBetweenNoteAndCommandText = false;

		// Walks _g2935 from the last added entry to the first. Entries with a null _g4998 are
		// skipped.
		for (int i = _g2935.Count - 1; i >= 0; i--)
		{
			if (_g2935[i]._g4998 != null)
			{
				if (WriteAllNotes)
				{
					// With WriteAllNotes the line filter is ignored and WriteTrailing is forced to
					// false.
					_g2935[i]._g4998._g429(Text, _g2935[i]._g564, _g2935[i]._g399.Copyright_LorriVik_g3251, ref blnWhiteSpaceOnlyBetweenNoteAndCommandText, WriteAllNotes, NotePrefix, false, FillLineNum);
				}
				else if (_g2935[i]._g813 >= FillLineNum)
				{
					// Otherwise only entries at or after FillLineNum are written, using the
					// caller's WriteTrailing. For example, with FillLineNum 10, an entry at 12 is
					// written and one at 7 goes to _g428.
					_g2935[i]._g4998._g429(Text, _g2935[i]._g564, _g2935[i]._g399.Copyright_LorriVik_g3251, ref blnWhiteSpaceOnlyBetweenNoteAndCommandText, WriteAllNotes, NotePrefix, WriteTrailing, FillLineNum);
				}
				else
					// mark the command as non converted since it is before the filled lines
					_g2935[i]._g4998._g428();
			}
		}
	}

#endregion // Pre-Conversion Functions

	/// <summary>
	/// adds a declaration to the custom preconversion functions list
	/// </summary>
	public void _g5058(VBToCPlusConverter._g4797 declaration, string AltMemberName, bool TypeIsPending)
	{
		// Builds a function entry from a declaration and files it under the current key. It is
		// also listed by name in _g2939 unless _g787 is set, and registered with the filter in
		// _g2949 when _g4799 is set.
		string moduleName;
		string vbType;
		string vb6Type;
		string vb6TypeDimension;
		string cplusType;
		if (declaration.Copyright_LorriVik_g336)
		{
			vbType = declaration._g4812._g3259;
			vb6Type = declaration._g4812._g585;
			if (declaration.Copyright_LorriVik_g4811 > -1)
			{
				// the Function is an enum
				string enumTypeName = _g4885._g4584._g777(declaration.Copyright_LorriVik_g4811);
				if (enumTypeName.Length > 0)
				{
					// we know the Function type, so use it
					Copyright_LorriVik_g3021._g3062(enumTypeName, out moduleName, out vbType, out vb6TypeDimension);
					// A known name is split by _g3062 into module, type and dimension. That
					// settles the type, so TypeIsPending is cleared even if the caller set it.
					TypeIsPending = false;
					vb6Type = vbType;
					VBToCPlusConverter.Copyright_LorriVik_g4676._g4703(ref vb6Type);
				}
				else
				{
					moduleName = declaration._g4812._g3257;
					vbType = "";
					vb6Type = "";
					vb6TypeDimension = "";
				}
			}
			else
			{
				// type is not enum, so use it
				moduleName = declaration._g4812._g3257;
				vbType = declaration._g4812._g3259;
				vb6Type = declaration._g4812._g585;
				vb6TypeDimension = declaration._g4812._g353;
			}
		}
		else
		{
			moduleName = "";
			vbType = "";
			vb6Type = "";
			vb6TypeDimension = "";
		}

		// cplusType is derived by _g5084 from moduleName alone, whichever branch set it.
		cplusType = VBToCPlusConverter._g5080._g5084(moduleName);

		// get nested indexes types if explicit
		List<_g4813> nestedIndexInformation;
		// A null list stays null. Otherwise each entry returned by _g688 goes into a new list, and
		// an entry whose _g745._g685 is a valid index gets its type reset through _g4815 from the
		// name _g777 returns.
		if (declaration.Copyright_LorriVik_g796 == null)
		{
			nestedIndexInformation = null;
		}
		else
		{
			nestedIndexInformation = new List<_g4813>();
			foreach (_g4813 indexInformation in declaration.Copyright_LorriVik_g796)
			{
				// copy info
				_g4813 indexInformationCopy = indexInformation._g688;

				// update type, if enum
				if (indexInformationCopy._g745._g685 > -1)
				{
					string enumTypeName = _g4885._g4584._g777(indexInformationCopy._g745._g685);
					if (enumTypeName.Length > 0)
					{
						// we know the enum type name, so use it
						string moduleName_2;
						string vbType_2;
						string vb6TypeDimension_2;
						Copyright_LorriVik_g3021._g3062(enumTypeName, out moduleName_2, out vbType_2, out vb6TypeDimension_2);
						indexInformationCopy._g4815(VBToCPlusConverter._g5080._g5084(moduleName_2), Copyright_LorriVik_g2496._g2510(vbType_2), Copyright_LorriVik_g3021._g3103(vb6TypeDimension_2));
					}
				}

				nestedIndexInformation.Add(indexInformationCopy);
			}
		}

		string vb6TextNoComments = _g4885._g4584.Copyright_LorriVik_g2896;
		_g4963 function = new _g4963(declaration._g4798, AltMemberName, cplusType, moduleName, vbType, vb6TypeDimension, false, declaration._g4802, false, declaration.Copyright_LorriVik_g336, false, declaration._g4799, false, false, false, false, false, false, declaration._g567, declaration._g342, nestedIndexInformation, false, TypeIsPending, Copyright_LorriVik_g5051.None, "", false, false, true);
		function._g794(declaration._g437);

		// A new key gets an empty list. For an existing list, MarkConflictingUnspecifiedFunction
		// runs first and may mark either the new function or one same-named entry already listed.
		if (!_g2938.ContainsKey(vb6TextNoComments))
		{
			_g2938.Add(vb6TextNoComments, new List<_g4963>());
		}
		else
		{
			// check for Unspecified built-in functions that conflict with this Specified function
			MarkConflictingUnspecifiedFunction(_g2938[vb6TextNoComments], function);
		}

		_g2938[vb6TextNoComments].Add(function);

		if (!function._g787)
		{
			List<_g4963> tempVar;
			if (_g2939.TryGetValue(declaration._g4798, out tempVar))
			{
				tempVar.Add(function);
			}
			else
			{
				_g2939.Add(declaration._g4798, new List<_g4963>(new _g4963[] {function}));
			}
		}

		if (declaration._g4799)
		{
			_g4982 tempVar2 = _g2949;
			if (tempVar2 != null)
				tempVar2._g279(declaration._g4798, declaration.Copyright_LorriVik_g336, declaration._g567, declaration._g342, declaration.Copyright_LorriVik_g336 && declaration._g4812.Copyright_LorriVik_g3251, _g328.CustomAssemblyCode);
		}
	}

	/// <summary>
	/// adds a declaration to the custom preconversion functions list
	/// </summary>
	public void _g5059(VBToCPlusConverter._g4797 declaration, string AltMemberName, bool TypeIsPending)
	{
		string moduleName;
		string vbType;
		string vb6Type;
		string vb6TypeDimension;
		// Unlike _g5058, the declaration's type is always read. MarkConflictingUnspecifiedFunction
		// is never run here, so no same-named entry is marked, and registration goes through
		// _g280.
		if (declaration.Copyright_LorriVik_g4811 > -1)
		{
			// the variable is an enum
			string enumTypeName = _g4885._g4584._g777(declaration.Copyright_LorriVik_g4811);
			if (enumTypeName.Length > 0)
			{
				// we know the variable type, so use it
				Copyright_LorriVik_g3021._g3062(enumTypeName, out moduleName, out vbType, out vb6TypeDimension);
				TypeIsPending = false;
				vb6Type = vbType;
				VBToCPlusConverter.Copyright_LorriVik_g4676._g4703(ref vb6Type);
			}
			else
			{
				moduleName = declaration._g4812._g3257;
				vbType = "";
				vb6Type = "";
				vb6TypeDimension = "";
			}
		}
		else
		{
			moduleName = declaration._g4812._g3257;
			vbType = declaration._g4812._g3259;
			vb6Type = declaration._g4812._g585;
			vb6TypeDimension = declaration._g4812._g353;
		}

		string cplusType = VBToCPlusConverter._g5080._g5084(moduleName);

		// Compared with _g5058, the ninth flag is true, _g4804 and _g4805 are passed, and both
		// counts are 0 with null index data.
		_g4963 engineFunction = new _g4963(declaration._g4798, AltMemberName, cplusType, moduleName, vbType, vb6TypeDimension, false, declaration._g4802, true, false, false, declaration._g4799, false, false, declaration._g4804, declaration._g4805, false, false, 0, 0, null, false, TypeIsPending, Copyright_LorriVik_g5051.None, "", false, false, true);
		engineFunction._g794(declaration._g437);

		string vb6TextNoComments = _g4885._g4584.Copyright_LorriVik_g2896;
		if (!_g2938.ContainsKey(vb6TextNoComments))
		{
			_g2938.Add(vb6TextNoComments, new List<_g4963>());
		}

		_g2938[vb6TextNoComments].Add(engineFunction);

		if (!engineFunction._g787)
		{
			List<_g4963> tempVar;
			if (_g2939.TryGetValue(declaration._g4798, out tempVar))
			{
				tempVar.Add(engineFunction);
			}
			else
			{
				_g2939.Add(declaration._g4798, new List<_g4963>(new _g4963[] {engineFunction}));
			}
		}

		if (declaration._g4799)
		{
			_g4982 tempVar2 = _g2949;
			if (tempVar2 != null)
				tempVar2._g280(declaration._g4798, declaration._g4812.Copyright_LorriVik_g3251, _g328.CustomAssemblyCode);
		}
	}

	/// <summary>
	/// adds a declaration to the custom preconversion variables list
	/// </summary>
	public void _g5060(VBToCPlusConverter._g4797 declaration, string AltMemberName, bool TypeIsPending)
	{
		string moduleName;
		string vbType;
		string vb6Type;
		string vb6TypeDimension;
		// The entry is built through _g5063, which already files it under the current key and,
		// when it is not protected, under its name in _g2937. The adds below check Contains first,
		// so the entry is not listed twice.
		if (declaration.Copyright_LorriVik_g4811 > -1)
		{
			// the variable is an enum
			string enumTypeName = _g4885._g4584._g777(declaration.Copyright_LorriVik_g4811);
			if (enumTypeName.Length > 0)
			{
				// we know the variable type, so use it
				Copyright_LorriVik_g3021._g3062(enumTypeName, out moduleName, out vbType, out vb6TypeDimension);
				TypeIsPending = false;
				vb6Type = vbType;
				VBToCPlusConverter.Copyright_LorriVik_g4676._g4703(ref vb6Type);
			}
			else
			{
				moduleName = declaration._g4812._g3257;
				vbType = "";
				vb6Type = "";
				vb6TypeDimension = "";
			}
		}
		else
		{
			moduleName = declaration._g4812._g3257;
			vbType = declaration._g4812._g3259;
			vb6Type = declaration._g4812._g585;
			vb6TypeDimension = declaration._g4812._g353;
		}

		string cplusType = VBToCPlusConverter._g5080._g5084(moduleName);

		// Access is "protected" or "public" and never "private", so _g5063 never treats this entry
		// as private. IsShared is false, and the entry counts as an array when vb6TypeDimension is
		// non-empty.
		Copyright_LorriVik_g4991 function = _g5063(declaration._g4798, AltMemberName, declaration._g4802 ? "protected" : "public", cplusType, moduleName, vbType, vb6TypeDimension, false, declaration._g4799, false, (vb6TypeDimension.Length > 0), false, declaration._g4802, false, TypeIsPending);
		function._g794(declaration._g437);

		string className = _g4885._g4584.Copyright_LorriVik_g2896;

		List<Copyright_LorriVik_g4991> tempVar2;
		if (Copyright_LorriVik_g2936.TryGetValue(className, out tempVar2))
		{
			if (!tempVar2.Contains(function))
				tempVar2.Add(function);
		}
		else
		{
			Copyright_LorriVik_g2936.Add(className, new List<Copyright_LorriVik_g4991>(new Copyright_LorriVik_g4991[] {function}));
		}

		// A public non-protected variable was already added to _g2937 by _g5063, so it is added
		// here only when not already present.
		if (!function._g787)
		{
			List<Copyright_LorriVik_g4991> tempVar;
			if (_g2937.TryGetValue(declaration._g4798, out tempVar))
			{
				if (!tempVar.Contains(function))
					tempVar.Add(function);
			}
			else
			{
				_g2937.Add(declaration._g4798, new List<Copyright_LorriVik_g4991>(new Copyright_LorriVik_g4991[] {function}));
			}
		}

		if (declaration._g4799)
		{
			_g4982 tempVar3 = _g2949;
			if (tempVar3 != null)
				tempVar3.Copyright_LorriVik_g281(declaration._g4798, declaration._g4812.Copyright_LorriVik_g3251, _g328.CustomAssemblyCode);
		}
	}

	public void Copyright_LorriVik_g5061(Copyright_LorriVik_g591 function, string usercodeFilename)
	{
		// Forwards the function's name and two of its fields to _g4158 with the current key and
		// all five flags false.
		_g4158(function._g564, usercodeFilename, _g4885._g4584.Copyright_LorriVik_g2896, function._g593, function._g594, false, false, false, false, false);
	}

	public Copyright_LorriVik_g4991 _g5062(string MemberName, int LineIndex, string PrimitiveType, string TypeName, string VbType, string TypeDimension, bool IsArray, bool IssueRenameNote, bool IsByRef, bool IsOptional, bool IsParamArray, bool IsWithEvents, bool IsReadOnly, bool TypeIsPending, bool IsImplicit, bool IsLoopVariable, bool RegisterName)
	{
		// An empty name returns null with nothing registered, so callers must handle null.
		if (MemberName.Length == 0)
			return null;

		// With RegisterName, the name is first recorded with _g974._g993.
		if (RegisterName)
			_g974._g993(MemberName);

		Copyright_LorriVik_g4991 function;
		string renameAnnotation;

		Copyright_LorriVik_g5051 renameNoteStatus = Copyright_LorriVik_g5051.None;
		renameAnnotation = Options._g874._g910(MemberName, "", renameNoteStatus != Copyright_LorriVik_g5051.None);
		if (renameNoteStatus != Copyright_LorriVik_g5051.None)
			_g5069(MemberName, renameNoteStatus);

		function = new Copyright_LorriVik_g4991(MemberName, "", false, false, PrimitiveType, VbType, TypeDimension, false, false, false, IsArray, IssueRenameNote, false, IsWithEvents, IsByRef, IsOptional, IsParamArray, TypeName, IsReadOnly, TypeIsPending, IsImplicit, false, renameNoteStatus, renameAnnotation, IsLoopVariable, LineIndex, RegisterName);

		// When _g2970 reports the name, _g4165 is called with it before the entry joins the scope
		// list.
		if (_g2970(MemberName))
			_g4165(MemberName);

		// The entry goes into _g2935, the list that _g5003, _g5068 and _g5057 read and _g992
		// clears.
		_g2935.Add(function);

		return function;
	}

	public Copyright_LorriVik_g4991 _g5063(string MemberName, string AltMemberName, string AccessLevelAndOtherKeywords, string PrimitiveType, string TypeName, string VbType, string TypeDimension, bool IsShared, bool IssueRenameNote, bool IsConstant, bool IsArray, bool IsWithEvents, bool IsProtectedMember, bool IsReadOnly, bool TypeIsPending)
	{
		if (MemberName.Length == 0)
			return null;

		// Only the exact string "private" marks a member private; any other text, even text
		// containing "private", counts as not private.
		bool isPrivate = (AccessLevelAndOtherKeywords == "private");

		Copyright_LorriVik_g5051 renameNoteStatus = Copyright_LorriVik_g5051.None;

		// C++ members cannot have the same name as their enclosing type
		if (MemberName.TrimStart(new char[] {'@'}) == AltMemberName.TrimStart(new char[] {'@'}))
			renameNoteStatus = Copyright_LorriVik_g5051.MemberSameNameAsEnclosingType;

		string renameAnnotation = Options._g874.Copyright_LorriVik_g911(MemberName, "", isPrivate, renameNoteStatus != Copyright_LorriVik_g5051.None);

		Copyright_LorriVik_g4991 function = new Copyright_LorriVik_g4991(MemberName, AltMemberName, true, isPrivate, PrimitiveType, VbType, TypeDimension, IsShared, IssueRenameNote, IsConstant, IsArray, false, IsProtectedMember, IsWithEvents, false, false, false, TypeName, IsReadOnly, TypeIsPending, false, false, renameNoteStatus, renameAnnotation, false, 0, false);

		string fileName = _g4885._g4584.Copyright_LorriVik_g2896;

		List<Copyright_LorriVik_g4991> tempVar2;
		// Every call appends under the current key with no duplicate check; _g5060 does its own
		// Contains check after this.
		if (Copyright_LorriVik_g2936.TryGetValue(fileName, out tempVar2))
		{
			tempVar2.Add(function);
		}
		else
		{
			Copyright_LorriVik_g2936.Add(fileName, new List<Copyright_LorriVik_g4991>(new Copyright_LorriVik_g4991[] {function}));
		}

		// Only members that are neither private nor protected reach _g2937. A shared one is left
		// out when _g815._g819 finds "protected" in its keywords.
		if (!isPrivate && !IsProtectedMember)
		{
			if (!IsShared || !_g815._g819(AccessLevelAndOtherKeywords, "protected"))
			{
				List<Copyright_LorriVik_g4991> tempVar;
				if (_g2937.TryGetValue(MemberName, out tempVar))
				{
					tempVar.Add(function);
				}
				else
				{
					_g2937.Add(MemberName, new List<Copyright_LorriVik_g4991>(new Copyright_LorriVik_g4991[] {function}));
				}
			}
		}

		return function;
	}

	/// <summary>
	/// adds custom variable (unconverted) to the PreConvertedTypes list
	/// </summary>
	public void _g5064(string memberName, string usercodeFilename)
	{
		// An empty name returns before anything is registered.
		if (memberName.Length == 0)
			return;

		// If _g2952 returns a filter for the file with 0, that filter records the name under
		// UserCode.
		_g4982 filter = _g2952(usercodeFilename, 0);
		if (filter != null)
			filter.Copyright_LorriVik_g281(memberName, false, _g328.UserCode);

		// The entry uses usercodeFilename as its alternate name, primitive type and type name. It
		// is keyed by the file name rather than the current key, and both adds below append with
		// no duplicate check.
		Copyright_LorriVik_g4991 function = new Copyright_LorriVik_g4991(memberName, usercodeFilename, false, false, usercodeFilename, "", "", false, true, false, false, false, false, false, false, false, false, usercodeFilename, true, false, false, true, Copyright_LorriVik_g5051.None, "", false, 0, false);

		List<Copyright_LorriVik_g4991> tempVar2;
		if (Copyright_LorriVik_g2936.TryGetValue(usercodeFilename, out tempVar2))
		{
			tempVar2.Add(function);
		}
		else
		{
			Copyright_LorriVik_g2936.Add(usercodeFilename, new List<Copyright_LorriVik_g4991>(new Copyright_LorriVik_g4991[] {function}));
		}

		List<Copyright_LorriVik_g4991> tempVar;
		if (_g2937.TryGetValue(memberName, out tempVar))
		{
			tempVar.Add(function);
		}
		else
		{
			_g2937.Add(memberName, new List<Copyright_LorriVik_g4991>(new Copyright_LorriVik_g4991[] {function}));
		}
	}

	/// <summary>
	/// adds a built-in function or member declaration to the built-in functions lists
	/// </summary>
	public void _g5065(string DeclarationKeyword, string MemberName, string EnclosingTypeName, string DeclarationText, bool IsInherited, bool IsOverloaded, bool IsDefaultMember, bool SplitFirstIndex, bool UseEnclosingTypeAsKey)
	{
		if (MemberName.Length == 0)
			return;

		// An inherited declaration that _g4378._g4445 excludes is dropped entirely. A
		// non-inherited excluded one is still registered, with its excluded flag set.
		bool isExcluded = _g4378._g4445(DeclarationText);
		if (IsInherited && isExcluded)
			return;

		bool isFirstKeyword = (DeclarationKeyword == Copyright_LorriVik_g3921._g4022);
		// isSecondKeyword can be true only when isFirstKeyword is false. containsKeyword is never
		// set for first-keyword or excluded declarations.
		bool isSecondKeyword = !isFirstKeyword && DeclarationKeyword == Copyright_LorriVik_g3921._g4024;
		bool isFunction = _g4378._g173(DeclarationText);
		bool isStatic = _g4378._g4425(DeclarationText);
		bool isProperty = _g4378.Copyright_LorriVik_g4426(DeclarationText);
		bool containsKeyword = !isFirstKeyword && !isExcluded && _g3810.Copyright_LorriVik_g3856(DeclarationText, Copyright_LorriVik_g3921._g4003, 0, true) > -1;

		Copyright_LorriVik_g5051 renameNoteStatus = Copyright_LorriVik_g5051.None;
		// Inherited members never get the same-name note. For others, leading '@' is ignored, so
		// "@Size" inside "Size" is flagged.
		if (!IsInherited && MemberName.TrimStart(new char[] {'@'}) == EnclosingTypeName.TrimStart(new char[] {'@'}))
			renameNoteStatus = Copyright_LorriVik_g5051.MemberSameNameAsEnclosingType;

		bool lacksFirstModifier;
		bool lacksSecondModifier;
		if (isFunction)
		{
			lacksFirstModifier = _g3810.Copyright_LorriVik_g3856(DeclarationText, Copyright_LorriVik_g3921.Copyright_LorriVik_g4051, 0, true) == -1;
			lacksSecondModifier = _g3810.Copyright_LorriVik_g3856(DeclarationText, Copyright_LorriVik_g3921._g4027, 0, true) == -1;
		}
		else
		{
			lacksFirstModifier = false;
			lacksSecondModifier = false;
		}

		string cplusType;
		string typeName;
		string typePrefix = "";
		string vbType = "";
		string typeDimension = "";
		if (isProperty || isFunction)
		{
			bool isInvalidType;
			string declaredType = _g4378._g4435(DeclarationText, out isInvalidType);
			// An invalid declared type stops registration, with nothing added to any map.
			if (isInvalidType)
				return;

			// A missing type defaults to "Object", written as std::any when option _g1099 is on.
			if (declaredType.Length == 0)
			{
				typeName = "Object";
				if (Options.Copyright_LorriVik_g1076._g1099)
					cplusType = "std::any";
				else
					cplusType = "Object";
			}
			else
			{
				// _g4717 sets typePrefix and vbType and may rewrite declaredType. When _g815._g818
				// matches ')', _g4278 yields typeDimension and may rewrite declaredType again
				// before cplusType is derived.
				VBToCPlusConverter.Copyright_LorriVik_g4676._g4717(ref declaredType, out typePrefix, out vbType, true, -1, -1);
				if (_g815._g818(declaredType, ')'))
					_g4177._g4278(ref declaredType, out typeDimension, "");

				typeName = declaredType;
				cplusType = VBToCPlusConverter._g5080._g5084(typeName);
			}
		}
		else
		{
			// Members that are neither functions nor properties get empty type names.
			typeName = "";
			cplusType = "";
		}

		bool isArray = false;
		int arrayRank = 0;
		int indexCount = 0;
		List<_g4813> nestedIndexInformation = null;
		string firstIndexType = "";
		string firstIndexDimension = "";
		string firstIndexText = "";
		bool isJagged = false;
		// Array and index data are parsed only for non-empty text. SplitFirstIndex needs at least
		// one parsed index entry, because entry [0] is read here and the list is copied below.
		if (DeclarationText.Length > 0)
		{
			Copyright_LorriVik_g3701.Copyright_LorriVik_g3706(DeclarationText, isFunction, out isArray, out arrayRank, out indexCount, out nestedIndexInformation, out isJagged);
			if (SplitFirstIndex)
			{
				firstIndexType = nestedIndexInformation[0].Copyright_LorriVik_g351;
				firstIndexDimension = nestedIndexInformation[0]._g353;
				firstIndexText = nestedIndexInformation[0]._g742;
			}
		}

		string renameAnnotation;
		// Arrays get no rename annotation. Others ask _g909, passing whether a same-name note is
		// pending.
		if (isArray)
			renameAnnotation = "";
		else
			renameAnnotation = Options._g874._g909(MemberName, "", renameNoteStatus != Copyright_LorriVik_g5051.None);

		_g4963 function = new _g4963(MemberName, EnclosingTypeName, cplusType, typeName, vbType, typeDimension, isFirstKeyword, isSecondKeyword, isFunction, isProperty, IsInherited, isExcluded, IsOverloaded, IsDefaultMember, lacksFirstModifier, lacksSecondModifier, isArray, isStatic, arrayRank, indexCount, nestedIndexInformation, isJagged, false, renameNoteStatus, renameAnnotation, UseEnclosingTypeAsKey, containsKeyword, false);
		// _g728._g729 receives the new entry and the whole _g2938 map before the entry is listed
		// under its key below.
		_g728._g729(function, _g2938);

		if (SplitFirstIndex)
		{
			// The element entry is the member seen one index in: its enclosing type is the first
			// index's type, rank and index count drop by one, and its index list is the rest. For
			// example, rank 2 with entries [A, B] gives rank 1 with [B] and first-index data from
			// A.
			List<_g4813> remainingIndexInformation = new List<_g4813>();
			remainingIndexInformation.AddRange(nestedIndexInformation);
			remainingIndexInformation.RemoveAt(0);

			_g4963 elementFunction = new _g4963(MemberName, nestedIndexInformation[0].Copyright_LorriVik_g351, cplusType, typeName, vbType, typeDimension, isFirstKeyword, isSecondKeyword, isFunction, isProperty, false, false, IsOverloaded, IsDefaultMember, lacksFirstModifier, lacksSecondModifier, isArray, isStatic, arrayRank - 1, indexCount - 1, remainingIndexInformation, false, false, renameNoteStatus, renameAnnotation, false, containsKeyword, false);
			elementFunction._g4970(firstIndexType, firstIndexDimension, firstIndexText);

			List<_g4963> elementFunctions;
			if (_elementFunctions.TryGetValue(MemberName, out elementFunctions))
			{
				elementFunctions.Add(elementFunction);
			}
			else
			{
				_elementFunctions.Add(MemberName, new List<_g4963>(new _g4963[] {elementFunction}));
			}
		}

		string className;
		// UseEnclosingTypeAsKey files the entry under its own enclosing type instead of the
		// current key.
		if (UseEnclosingTypeAsKey)
			className = EnclosingTypeName;
		else
			className = _g4885._g4584.Copyright_LorriVik_g2896;

		if (!_g2938.ContainsKey(className))
		{
			_g2938.Add(className, new List<_g4963>());
		}
		else
		{
			MarkConflictingUnspecifiedFunction(_g2938[className], function);
		}

		_g2938[className].Add(function);

		// First-keyword entries and entries with _g787 set stay out of the by-name map _g2939.
		if (!isFirstKeyword && !function._g787)
		{
			List<_g4963> tempVar;
			if (_g2939.TryGetValue(MemberName, out tempVar))
			{
				tempVar.Add(function);
			}
			else
			{
				_g2939.Add(MemberName, new List<_g4963>(new _g4963[] {function}));
			}
		}
	}

#region Custom Function Preconversion Member Functions

	public void Copyright_LorriVik_g5001(ref string ExpressionText, string Indent, System.Text.StringBuilder Text, List<string> Imports, int WriteIdentifierOptions, bool IsMultiDimensional, ref bool ExpressionChanged, List<_g709> InitializerList, VBToCPlusConverter._g4817._g4819 AssignmentExpressionType)
	{
		// Follows the same scheme as _g4972, but for custom functions of the current key and
		// without the _g337 filter: the token set is built once, a substring search is the
		// fallback when it is null, and each match rewrites the text in turn.
		if (Copyright_LorriVik_g2936.Count == 0)
			return;

		// check for custom functions in this class
		List<Copyright_LorriVik_g4991> customFunctions;
		if (Copyright_LorriVik_g2936.TryGetValue(_g4885._g4584.Copyright_LorriVik_g2896, out customFunctions))
		{
			HashSet<string> expressionTokens = _g3810._g3889(ExpressionText, customFunctions.Count);

			foreach (Copyright_LorriVik_g4991 function in customFunctions)
			{
				if (expressionTokens != null)
				{
					if (!expressionTokens.Contains(function._g564))
						continue;
				}
				else
				{
					// search for the function name
					if (_g815._g823(ExpressionText, function._g564) == -1)
						continue;
				}

				function.Copyright_LorriVik_g5001(ref ExpressionText, Indent, Text, Imports, WriteIdentifierOptions, IsMultiDimensional, ref ExpressionChanged, InitializerList, AssignmentExpressionType);
			}
		}
	}

	// write custom preconversion functions in class scope
	public void Copyright_LorriVik_g5066(ref string ExpressionText, int Index, string Indent, System.Text.StringBuilder Text, List<string> Imports, int WriteIdentifierOptions, bool IsMultiDimensional, ref bool ExpressionChanged, VBToCPlusConverter._g4817._g4819 AssignmentExpressionType)
	{
		// Only an entry named exactly "this" is used, and only the first one found.
		if (Copyright_LorriVik_g2936.Count == 0)
			return;

		List<Copyright_LorriVik_g4991> customFunctions;
		if (Copyright_LorriVik_g2936.TryGetValue(_g4885._g4584.Copyright_LorriVik_g2896, out customFunctions))
		{
			foreach (Copyright_LorriVik_g4991 function in customFunctions)
			{
				if (function._g564 == "this")
				{
					// write the "this." prefix
					ExpressionText = ExpressionText.Insert(Index, "this.");
					// A "this." prefix is inserted at Index so the entry can rewrite the qualified
					// form. If the prefix is still at Index afterwards it is removed again; for
					// example, "x" becomes "this.x" and returns to "x" when the entry leaves it
					// untouched.
					function.Copyright_LorriVik_g5001(ref ExpressionText, Indent, Text, Imports, WriteIdentifierOptions, IsMultiDimensional, ref ExpressionChanged, null, AssignmentExpressionType);
					// _g3833 is consulted only while Index still lies inside the text, which the
					// rewrite may have shortened.
					if (Index < ExpressionText.Length && _g3810._g3833(ExpressionText, Index, "this.", false, true, true))
					{
						ExpressionText = ExpressionText.Remove(Index, ("this.").Length);
						break;
					}

					break;
				}
			}
		}
	}

	// write custom preconversion functions in child scope
	public void _g5002(ref string ExpressionText, string Indent, System.Text.StringBuilder Text, List<string> Imports, int WriteIdentifierOptions, bool IsMultiDimensional, ref bool ExpressionChanged, List<_g709> InitializerList, VBToCPlusConverter._g4817._g4819 AssignmentExpressionType)
	{
		// Mirrors _g4973 for custom functions: the same dotted-key test, the parent key taken as
		// everything before the last dot, and every parent entry called with parentClassName.
		if (Copyright_LorriVik_g2936.Count == 0)
			return;

		// check if this is a subclass and the base class defines custom preconversion functions
		string fullTypeName = _g4885._g4584.Copyright_LorriVik_g2896;
		if (fullTypeName.IndexOf('.') > -1 && _g4885._g4584._g2888.IndexOf('.') > -1)
		{
			// this is subclass, so check if base class has any custom preconversion functions
			int startOfSubClassName = fullTypeName.LastIndexOf('.');
			String parentClassName = fullTypeName.Substring(0, startOfSubClassName);
			List<Copyright_LorriVik_g4991> customFunctions;
			if (Copyright_LorriVik_g2936.TryGetValue(parentClassName, out customFunctions))
			{
				foreach (Copyright_LorriVik_g4991 function in customFunctions)
				{
					function._g5002(ref ExpressionText, parentClassName, Indent, Text, Imports, WriteIdentifierOptions, IsMultiDimensional, ref ExpressionChanged, InitializerList, AssignmentExpressionType);
				}
			}
		}
	}

#endregion // Custom Function Preconversion Member Functions

#region Custom Variable Preconversion Member Functions

	public void _g5003(ref string ExpressionText, string Indent, System.Text.StringBuilder Text, List<string> Imports, int WriteIdentifierOptions, bool IsMultiDimensional, ref bool ExpressionChanged, List<_g709> InitializerList, VBToCPlusConverter._g4817._g4819 AssignmentExpressionType)
	{
		// Works on the scope list _g2935 rather than a per-class map, using the same one-time
		// token set and fallback search as _g4972.
		if (_g2935.Count == 0)
			return;

		HashSet<string> expressionTokens = _g3810._g3889(ExpressionText, _g2935.Count);

		foreach (Copyright_LorriVik_g4991 function in _g2935)
		{
			if (expressionTokens != null)
			{
				if (!expressionTokens.Contains(function._g564))
					continue;
			}
			else
			{
				// search for the function name
				if (_g815._g823(ExpressionText, function._g564) == -1)
					continue;
			}

			function._g5003(ref ExpressionText, Indent, Text, Imports, WriteIdentifierOptions, IsMultiDimensional, ref ExpressionChanged, InitializerList, AssignmentExpressionType);
		}
	}

	public void _g5067(ref string ExpressionText, string Indent, System.Text.StringBuilder Text, List<string> Imports, int WriteIdentifierOptions, bool IsMultiDimensional, List<_g709> InitializerList, VBToCPlusConverter._g4817._g4819 AssignmentExpressionType)
	{
		if (_g2937.Count == 0)
			return;

		// check if a custom member defining type is prefixed with a module
		int startOfIdentifier = -1;
		while ((startOfIdentifier = (_g3810._g3855(ExpressionText, '.', startOfIdentifier + 1))) > -1)
		{
			if (App._g79)
				return;

			int betweenStartOfModuleName = startOfIdentifier + 1;
			string moduleName = _g2525._g2534(ExpressionText, betweenStartOfModuleName);
			if (moduleName.Length > 0 && !_g3810._g3834(ExpressionText, startOfIdentifier - 1, "this", false, false, true) && !_g3810._g3834(ExpressionText, startOfIdentifier - 1, "base", false, false, true))
			{
				List<Copyright_LorriVik_g4991> customMemberDefiningType;
				if (_g2937.TryGetValue(moduleName, out customMemberDefiningType))
				{
					foreach (Copyright_LorriVik_g4991 definingType in customMemberDefiningType)
					{
						if (definingType._g5000(ref ExpressionText, ref betweenStartOfModuleName, Indent, Text, Imports, WriteIdentifierOptions, IsMultiDimensional, InitializerList, AssignmentExpressionType))
						{
							startOfIdentifier = betweenStartOfModuleName; // advance the for loop counter
							break;
						}
					}
				}
			}
		}
	}

	public bool _g5068(string memberName)
	{
		// The first entry in _g2935 with an exactly equal name decides, so among duplicates the
		// earliest added wins. No match gives false.
		foreach (Copyright_LorriVik_g4991 customFunction in _g2935)
		{
			if (customFunction._g564 == memberName)
				return customFunction._g4993;
		}

		return false;
	}

#endregion // Custom Variable Preconversion Member Functions

	public void _g5069(string memberName, Copyright_LorriVik_g5051 renameNoteStatus)
	{
		// Only MemberSameNameAsEnclosingType raises a message, through _g2697._g2719; any other
		// status does nothing.
		if (renameNoteStatus == Copyright_LorriVik_g5051.MemberSameNameAsEnclosingType)
		{
			_g2697._g2719(_g362.MembersCannotBeNamedSameAsEnclosingType_VBToCPlus);
		}
	}

	public List<string> _g5070
	{
		get
		{
			// Returns null rather than an empty list when the map is empty or has no list for the
			// current key, so callers must tell the two cases apart.
			if (Copyright_LorriVik_g2936.Count == 0)
				return null;

			string currentClassName = _g4885._g4584.Copyright_LorriVik_g2896;
			if (Copyright_LorriVik_g2936.ContainsKey(currentClassName))
			{
				List<string> destructorStatements = new List<string>();
				foreach (Copyright_LorriVik_g4991 variable in Copyright_LorriVik_g2936[currentClassName])
				{
					// Skips entries with _g339 set, the names "this" and "base", and entries with
					// anything in _g789.
					if (!variable._g339 && variable._g564 != "this" && variable._g564 != "base" && variable._g789.Count == 0)
					{
						// Arrays get "delete[]" unless option _g1127 is on. Others get "delete"
						// only when _g974._g1010 returns text for their type. The renamed name
						// _g4965 is used when set; for example, array "buf" renamed "buf_" gives
						// "delete[] buf_;".
						if (variable._g399.Copyright_LorriVik_g3251)
						{
							// array
							if (!Options.Copyright_LorriVik_g1076._g1127)
							{
								// Both the renamed form and the original name form end with ';'.
								if (variable._g4965.Length > 0)
									destructorStatements.Add("delete[] " + variable._g4965 + ";");
								else
									destructorStatements.Add("delete[] " + variable._g564 + ";");
							}
						}
						else if (_g974._g1010(variable._g399.Copyright_LorriVik_g351, false).Length > 0)
						{
							if (variable._g4965.Length > 0)
								destructorStatements.Add("delete " + variable._g4965 + ";");
							else
								destructorStatements.Add("delete " + variable._g564 + ";");
						}
					}
				}

				return destructorStatements;
			}

			return null;
		}
	}

#region Informational Functions

	public List<string> Copyright_LorriVik_g5071(string usercodeFilename)
	{
		// Uses the one-argument _g2952 and returns that filter's _g4988 list itself, or null when
		// there is no filter.
		_g4982 filter = _g2952(usercodeFilename);
		if (filter != null)
		{
			return filter._g4988;
		}

		return null;
	}

	public int _g5072(string memberName)
	{
		List<_g4982> Filters;
		// The lookup key is normalized by _g3072, but each filter's _g270 is compared with
		// memberName as given. The highest _g269 wins: matches with 2 and 5 give 5, and no match
		// gives -1.
		if (_g185.TryGetValue(Copyright_LorriVik_g3021._g3072(memberName), out Filters))
		{
			int modKey = -1;
			foreach (_g4982 filter in Filters)
			{
				if (filter._g270 == memberName && filter._g269 > modKey)
				{
					modKey = filter._g269;
				}
			}
			return modKey;
		}
		return -1;
	}

	public void _g5073(string Declaration, string MemberName, string PrimitiveType, int ArrayDimensions, bool IsArray, int VariableTokenStart, int FunctionArgumentStart, List<_g4813> NestedIndexInformation)
	{
		// The member type comes from _g4378._g4437. The record's key is "Class.Member" when the
		// current key is non-empty and the bare name otherwise; for example, key "A" and member
		// "Count" give "A.Count".
		string memberType = _g4378._g4437(Declaration);
		string className = _g4885._g4584.Copyright_LorriVik_g2896;

		string modKeyName;
		if (className.Length > 0)
			modKeyName = className + "." + MemberName;
		else
			modKeyName = MemberName;

		VBToCPlusConverter._g4722 custom = new VBToCPlusConverter._g4722(modKeyName, ArrayDimensions, IsArray, memberType, VariableTokenStart, FunctionArgumentStart, NestedIndexInformation);
		List<VBToCPlusConverter._g4722> tempVar;
		// The record is stored under the bare MemberName, so _g5075 finds it without the class
		// prefix.
		if (_declaredMembers.TryGetValue(MemberName, out tempVar))
		{
			tempVar.Add(custom);
		}
		else
		{
			// create a new list
			_declaredMembers.Add(MemberName, new List<VBToCPlusConverter._g4722>());
			_declaredMembers[MemberName].Add(custom);
		}
	}

	public void _g5074(string Declaration, string MemberName, string AccessLevel, string PrimitiveType, string vb6TypeDimension, int VariableTokenStart, int FunctionArgumentStart, List<_g4813> NestedIndexInformation)
	{
		// Works like _g5073, but passes 0 and false for the array data and passes vb6TypeDimension
		// where _g5073 passes the member type. Nothing is recorded when Declaration is empty.
		string className = _g4885._g4584.Copyright_LorriVik_g2896;

		string modKeyName;
		if (className.Length > 0)
			modKeyName = className + "." + MemberName;
		else
			modKeyName = MemberName;

		VBToCPlusConverter._g4722 custom = new VBToCPlusConverter._g4722(modKeyName, 0, false, vb6TypeDimension, VariableTokenStart, FunctionArgumentStart, NestedIndexInformation);
		if (Declaration.Length > 0)
		{
			List<VBToCPlusConverter._g4722> tempVar;
			if (_declaredMembers.TryGetValue(MemberName, out tempVar))
			{
				tempVar.Add(custom);
			}
			else
			{
				// create a new list
				_declaredMembers.Add(MemberName, new List<VBToCPlusConverter._g4722>());
				_declaredMembers[MemberName].Add(custom);
			}
		}
	}

	public VBToCPlusConverter._g4722 _g5075(string memberName, int VariableTokenStart)
	{
		string memberNameWithoutAtChar = Copyright_LorriVik_g3021._g3072(memberName);

		List<VBToCPlusConverter._g4722> variables;
		if (_declaredMembers.TryGetValue(memberNameWithoutAtChar, out variables))
		{
			VBToCPlusConverter._g4722 variable = _g3260.Copyright_LorriVik_g3421(memberName, VariableTokenStart, variables);
			if (variable != null)
			{
				return variable;
			}
		}

		return null;
	}

	public bool Copyright_LorriVik_g5076(string memberName, int VariableTokenStart)
	{
		string primitiveType;
		// Overload for callers that only need the yes/no answer.
		return Copyright_LorriVik_g5076(memberName, VariableTokenStart, out primitiveType);
	}

	public bool Copyright_LorriVik_g5076(string memberName, int VariableTokenStart, out string outPrimitiveType)
	{
		VBToCPlusConverter._g4722 variable = _g5075(memberName, VariableTokenStart);
		if (variable != null)
		{
			// The record's _g270 is returned as the primitive type. On a miss the output is the
			// empty string, never null.
			outPrimitiveType = variable._g270;
			return true;
		}
		else
		{
			outPrimitiveType = "";
		}

		return false;
	}

	public VBToCPlusConverter._g4722 _g5077(string memberName, int VariableTokenStart)
	{
		// Performs the same lookup as _g5075 under another name.
		return _g5075(memberName, VariableTokenStart);
	}

	public bool Copyright_LorriVik_g181(string memberName, out bool IsCustomFunction, out bool HasReturnType, out bool IsProperty, out bool ReturnsArray, out bool IsArrayElementAccess)
	{
		// All outputs are cleared first, so a false return leaves every one of them false.
		IsCustomFunction = false;
		HasReturnType = false;
		IsProperty = false;
		ReturnsArray = false;
		IsArrayElementAccess = false;

		bool isFound;
		bool inputIsArray;

		// check for user custom functions
		Copyright_LorriVik_g4991 userFunction = _g3017(memberName, out isFound, out inputIsArray);
		if (userFunction != null)
		{
			IsCustomFunction = true;
			// Element access means the caller's input is indexed while the found member's type is
			// not an array.
			IsArrayElementAccess = (inputIsArray && !userFunction._g399.Copyright_LorriVik_g3251);
			return true;
		}

		// check for preconverted functions
		_g4963 builtInFunction = Copyright_LorriVik_g3016(memberName, true, out isFound, out inputIsArray);
		if (builtInFunction != null)
		{
			HasReturnType = builtInFunction.Copyright_LorriVik_g336;
			IsProperty = builtInFunction._g338;
			ReturnsArray = builtInFunction._g3632;
			IsArrayElementAccess = (inputIsArray && !builtInFunction._g399.Copyright_LorriVik_g3251);
			return true;
		}
		return false;
	}

	public bool _g5078(string memberName, out string renamedName, out Copyright_LorriVik_g5051 renameNoteStatus)
	{
		// Looks the name up with _g2974. The rename status is copied even when the renamed name is
		// empty, but the result is true only when _g4965 is non-empty.
		Copyright_LorriVik_g4991 customFunction = _g2974(memberName);
		if (customFunction != null)
		{
			renameNoteStatus = customFunction._g4964;
			renamedName = customFunction._g4965;
			return (renamedName.Length > 0);
		}
		else
		{
			// custom function not found
			renameNoteStatus = Copyright_LorriVik_g5051.None;
		}

		renamedName = "";

		return false;
	}

	public bool _g2982(out string renamedName, out Copyright_LorriVik_g5051 renameNoteStatus)
	{
		_g4963 builtInFunction = Copyright_LorriVik_g2981;
		if (builtInFunction != null)
		{
			if (builtInFunction._g4965.Length > 0)
			{
				renamedName = builtInFunction._g4965;
				renameNoteStatus = builtInFunction._g4964;
				return true;
			}
		}

		renamedName = "";
		renameNoteStatus = Copyright_LorriVik_g5051.None;

		return false;
	}

#endregion // Informational Functions

#region Helper Functions

	private void MarkConflictingUnspecifiedFunction(List<_g4963> FunctionList, _g4963 UnspecifiedFunction)
	{
		foreach (_g4963 destFunction in FunctionList)
		{
			if (UnspecifiedFunction._g567 == 0)
			{
				// check to make sure this is not a base class function being invoked
				if (!(UnspecifiedFunction.Copyright_LorriVik_g3666) && destFunction._g567 > 0 && destFunction._g564 == UnspecifiedFunction._g564)
				{
					UnspecifiedFunction._g3667();
					break;
				}
			}
			else if (destFunction._g567 == 0 && destFunction._g564 == UnspecifiedFunction._g564)
			{
				destFunction._g3667();
				break;
			}
		}
	}

#endregion // Helper Functions
}
