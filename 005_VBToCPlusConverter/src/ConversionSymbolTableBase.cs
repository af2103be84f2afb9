/*
 * Symbol-table layer over MemberRegistry that holds per-scope type parameters, scoped type names,
 * underscore prefixes, and lists of imports and aliases. Most entries are keyed or stamped by
 * ConversionState.Current at the moment of the call, so callers must set the current scope before
 * registering. Statements pass by ref through QualifyImportedMembers, QualifyImportedTypes,
 * ApplyAliases, ApplyImports and FixTypeNameCasing, each rewriting the text in place. ResetSymbols
 * empties all of this state. ImportLineCount and HasNamespaceImport prefer the values on
 * CurrentFile whenever it is not null.
 */
using System.Collections.Generic;

internal abstract class ConversionSymbolTableBase : MemberRegistry
{
	private bool hasNamespaceImport = false;
	private int importLineCount = 0;

	/// <summary>
	/// Clears every collection declared in this class and both counters, then delegates to
	/// ResetLocalTypeIdentifiersAndMembers for the base-class state.
	/// </summary>
	protected void ResetSymbols()
	{
		typeParametersByScope.Clear();
		hasNamespaceImport = false;
		importLineCount = 0;
		scopedTypeNames.Clear();
		scopeUnderscores.Clear();
		importedModules.Clear();
		importedNamespaces.Clear();
		importedTypes.Clear();
		namespaceAliases.Clear();
		typeAliases.Clear();
		staticImports.Clear();
		ResetLocalTypeIdentifiersAndMembers();
	}

	public void RemoveLocalObjectsFrom(int lineIndex)
	{
		for (int i = LocalObjects.Count - 1; i >= 0; i--)
			if (LocalObjects[i].LineIndex >= lineIndex)
				LocalObjects.RemoveAt(i);
	}

	/// <summary>
	/// Copies every type parameter registered under scopeName, except non-generic uses, into the
	/// current scope with the given constraint. Nothing happens if scopeName has no entry, and an
	/// equal entry already present in the current scope is not added again.
	/// </summary>
	public void AddConstraintType(string scopeName, string namespaceName, string qualifier, string typeName)
	{
		List<TypeParameterInfo> typeParameters;
		if (typeParametersByScope.TryGetValue(scopeName, out typeParameters))
		{
			var currentScope = ConversionState.Current.CurrentTypeIdentifierChain;
			// Enumerates a snapshot, because when scopeName equals the current scope the loop adds
			// to the very list it is reading.
			foreach (TypeParameterInfo typeParameter in new List<TypeParameterInfo>(typeParameters))
			{
				if (!typeParameter.IsNonGenericUse) // ignore non-generic use of the same type parameter
				{
					TypeParameterInfo updated = typeParameter.Copy;
					// Joins only the non-empty parts with dots: namespace "Sys", qualifier "",
					// type "IFoo" gives "Sys.IFoo".
					string constraintType = (namespaceName.Length > 0 ? namespaceName + "." : "") + (qualifier.Length > 0 ? qualifier + "." : "") + typeName;
					updated.SetConstraintType(constraintType);
					if (!typeParametersByScope.ContainsKey(currentScope))
						typeParametersByScope.Add(currentScope, new List<TypeParameterInfo>());
					if (!typeParametersByScope[currentScope].Contains(updated))
						typeParametersByScope[currentScope].Add(updated);
				}
			}
		}
	}

	/// <summary>
	/// For each key, every whole-word occurrence is replaced by its qualified name, unless the
	/// occurrence already sits inside a qualified name. The search resumes one character past the
	/// last hit, so it moves forward even when a hit is skipped.
	/// </summary>
	public void QualifyImportedMembers(ref string statement, Dictionary<string, string> qualifiedNames)
	{
		if (qualifiedNames.Count == 0)
			return;

		// don't fully qualify if in a using/Imports or namespace statement
		if (ImportStatementHelper.IsImportOrNamespaceStatement(statement))
			return;

		foreach (string key in qualifiedNames.Keys)
		{
			int position = -1;
			while ((position = WordSearch.IndexOfWord(statement, key, position + 1, true)) > -1)
			{
				// part of a namespace or namespace class
				if (NamespaceHelper.IsPartOfQualifiedName(statement, position, key, false))
					continue;

				statement = StringEdit.ReplaceAt(statement, position, key.Length, qualifiedNames[key]);
			}
		}
	}

	/// <summary>
	/// Leaves enum statements untouched, and namespace statements too for C-family targets. For a
	/// class, interface, or (C-family only) struct declaration, only the text after the declared
	/// name is rewritten, and the method returns before the general loop. Every other statement
	/// goes through the general loop.
	/// </summary>
	public void QualifyImportedTypes(ref string statement, Dictionary<string, string> qualifiedNames)
	{
		if (qualifiedNames.Count == 0)
			return;

		// don't fully qualify if the statement is a namespace statement
		if (App.IsCFamilyTarget && WordSearch.IndexOfWord(statement, "namespace", 0, true) > -1)
			return;

		if (WordSearch.IndexOfWord(statement, "enum", 0, true) > -1)
			return;

		string VBTypeKeyword = "";
		int typeKeywordPosition = WordSearch.IndexOfWord(statement, "class", 0, true);
		if (typeKeywordPosition > -1)
			VBTypeKeyword = "class";
		else
		{
			typeKeywordPosition = WordSearch.IndexOfWord(statement, "interface", 0, true);
			if (typeKeywordPosition > -1)
				VBTypeKeyword = "interface";
			else if (App.IsCFamilyTarget)
			{
				typeKeywordPosition = WordSearch.IndexOfWord(statement, "struct", 0, true);
				if (typeKeywordPosition > -1)
					VBTypeKeyword = "struct";
			}
		}

		if (typeKeywordPosition > -1)
		{
			int position = typeKeywordPosition + VBTypeKeyword.Length;
			if (position < statement.Length)
			{
				string word = WordReader.NextWord(statement, position);
				if (word.Length > 0)
				{
					// The header is cut just after the word read following the keyword. For "class
					// Foo : Bar" the header is "class Foo" and only " : Bar" is rewritten, so the
					// declared name itself never changes.
					int startOfTargetStatement = StringEdit.IndexOf(statement, word, position) + word.Length;
					if (startOfTargetStatement < statement.Length)
					{
						string typeNameStatement = statement.Substring(0, startOfTargetStatement);
						string restOfStatement = statement.Substring(startOfTargetStatement);
						foreach (string key in qualifiedNames.Keys)
						{
							restOfStatement = WordSearch.ReplaceWord(restOfStatement, qualifiedNames[key], key, true, true);
							// C++ output spells qualifiers with "::", so a second pass runs with
							// the dots replaced.
							if (App.IsCppTarget)
								restOfStatement = WordSearch.ReplaceWord(restOfStatement, qualifiedNames[key].Replace(".", "::"), key, true, true);
						}
						statement = typeNameStatement + restOfStatement;
					}
				}
			}

			return;
		}

		foreach (string key in qualifiedNames.Keys)
		{
			// Entries whose qualified name matches Microsoft.VisualBasic at position 0 are skipped
			// entirely.
			if (WordSearch.MatchesAt(qualifiedNames[key], 0, "Microsoft.VisualBasic", false, false, false))
				continue;


			string namespaceAndTypeStatement = qualifiedNames[key];
			TypeNameAdjuster.Adjust(ref namespaceAndTypeStatement);

			if (App.IsCppTarget)
			{
				statement = WordSearch.ReplaceWord(statement, namespaceAndTypeStatement.Replace(".", "::"), key, true, true);

				// also handle namespaces without a corresponding using/Import
				namespaceAndTypeStatement = NamespaceText.StripImportedNamespace(namespaceAndTypeStatement);
				// A second pass uses the name with its imported namespace stripped by
				// NamespaceText, so references that were written without the import are handled
				// too.
				statement = WordSearch.ReplaceWord(statement, namespaceAndTypeStatement.Replace(".", "::"), key, true, true);
			}
			else
			{
				statement = WordSearch.ReplaceWord(statement, namespaceAndTypeStatement, key, true, true);

				// also handle namespaces without a corresponding using/Import
				namespaceAndTypeStatement = NamespaceText.StripImportedNamespace(namespaceAndTypeStatement);
				statement = WordSearch.ReplaceWord(statement, namespaceAndTypeStatement, key, true, true);
			}
		}
	}

	/// <summary>
	/// Derives a signature from an inline Sub or Function declaration. The first '(' and its
	/// closing parenthesis bound the parameter list. If that parenthesis is the last character, or
	/// no As follows it, the return type is "Object". Otherwise the text after As, cut before any
	/// Implements, is used: "Function F(x) As Integer Implements I.F" yields "Integer".
	/// </summary>
	public void RegisterInlineMethod(string statement, string methodName)
	{
		int indexOfOpenParenthesis = statement.IndexOf('(');
		int endSubOrFunction = BracketMatcher.FindClosingParenthesis(statement, indexOfOpenParenthesis);

		ParameterListParser.Parse(statement, true, out _, out int parameterCount, out int paramsArrayIndex, out _, out bool hasOptionalParameter);

		string declaredReturnType;
		// Sub case
		if (endSubOrFunction == statement.Length - 1)
			declaredReturnType = "Object";
		else // inline Function methods (or, Property accessors, but those are filtered out elsewhere prior to this method call)
		{
			int returnPosition = WordSearch.IndexOfWord(statement, Keywords.As, endSubOrFunction + 1, true);
			if (returnPosition > -1)
			{
				string returnText = statement.Substring(returnPosition + Keywords.As.Length).Trim();
				int position = WordSearch.IndexOfWord(returnText, Keywords.Implements, 0, true);
				if (position > -1)
					declaredReturnType = returnText.Substring(0, position).Trim();
				else
					declaredReturnType = returnText; // a grammar error, but handle this case anyway
			}
			else
				declaredReturnType = "Object";
		}

		AddMethodSignature(parameterCount, paramsArrayIndex, methodName, declaredReturnType, hasOptionalParameter);
	}

	/// <summary>
	/// Appends to the current scope's list, creating the list on first use. Unlike
	/// AddConstraintType, duplicate names are not checked here.
	/// </summary>
	public void AddTypeParameter(string name, string constraintNamespace, string constraintQualifier, string constraintType, string defaultType, bool isNonGenericUse, bool hasStructConstraint, bool hasClassConstraint, bool hasNewConstraint, bool isVariant)
	{
		var currentScope = ConversionState.Current.CurrentTypeIdentifierChain;
		if (typeParametersByScope.TryGetValue(currentScope, out var typeParameters))
			typeParameters.Add(new TypeParameterInfo(name, constraintNamespace, constraintQualifier, constraintType, defaultType, isNonGenericUse, hasStructConstraint, hasClassConstraint, hasNewConstraint, isVariant));
		else
		{
			typeParametersByScope.Add(currentScope, new List<TypeParameterInfo>());
			typeParametersByScope[currentScope].Add(new TypeParameterInfo(name, constraintNamespace, constraintQualifier, constraintType, defaultType, isNonGenericUse, hasStructConstraint, hasClassConstraint, hasNewConstraint, isVariant));
		}
	}

	public bool IsStructConstrainedTypeParameter(string name)
	{
		if (typeParametersByScope.Count == 0)
			return false;

		// Splits at the last dot: "Outer.T" gives qualifier "Outer" and identifier "T", while a
		// bare "T" has an empty qualifier.
		int positionOfLastDot = name.LastIndexOf('.');
		string qualifier;
		string identifier;
		if (positionOfLastDot > -1)
		{
			qualifier = name.Substring(0, positionOfLastDot);
			identifier = name.Substring(positionOfLastDot + 1);
		}
		else
		{
			qualifier = "";
			identifier = name;
		}

		// An empty or "this" qualifier is looked up only in the current scope. Any other qualifier
		// is looked up in every scope whose key passes IsSubNamespaceOfOrEqual against it. The
		// first match found decides the result.
		bool unQualified = qualifier.Length == 0 || qualifier == "this";
		foreach (string key in typeParametersByScope.Keys)
		{
			if (unQualified)
			{ // only check the current scope
				if (key != ConversionState.Current.CurrentTypeIdentifierChain)
					continue;
				if (ContainsTypeParameter(identifier, typeParametersByScope[ConversionState.Current.CurrentTypeIdentifierChain], out var pair))
					return pair.HasStructConstraint;
			}
			else
				if (ContainsTypeParameter(identifier, typeParametersByScope[key], out var pair) && NamespaceHelper.IsSubNamespaceOfOrEqual(qualifier, key))
					return pair.HasStructConstraint;
		}

		return false;
	}

	/// <summary>
	/// Looks only at the current scope's own list and ignores enclosing scopes.
	/// </summary>
	public bool IsTypeParameterInCurrentScope(string name)
	{
		if (typeParametersByScope.Count > 0)
		{
			var currentScope = ConversionState.Current.CurrentTypeIdentifierChain;
			if (typeParametersByScope.TryGetValue(currentScope, out var types))
				if (ContainsTypeParameter(name, types))
					return true;
		}

		return false;
	}

	/// <summary>
	/// Checks each chain listed by ConversionState in order and stops at the first scope that
	/// declares the name.
	/// </summary>
	public bool IsTypeParameterInScope(string name)
	{
		if (typeParametersByScope.Count > 0)
		{
			// iterate in correct order - parents first
			foreach (string scopeName in ConversionState.Current.TypeIdentifierChains)
			{
				if (typeParametersByScope.TryGetValue(scopeName, out var types))
					if (ContainsTypeParameter(name, types))
						return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Linear search by exact, case-sensitive Name equality.
	/// </summary>
	public bool ContainsTypeParameter(string name, List<TypeParameterInfo> typeParameters)
	{
		foreach (var pair in typeParameters)
			if (pair.Name == name)
				return true;
		return false;
	}

	private bool ContainsTypeParameter(string name, List<TypeParameterInfo> typeParameters, out TypeParameterInfo found)
	{
		foreach (var pair in typeParameters)
			if (pair.Name == name)
			{
				found = pair;
				return true;
			}
		found = null;
		return false;
	}

	/// <summary>
	/// True only when the registry knows the type and its Kind is DotNetStructType.
	/// </summary>
	public bool IsDotNetStruct(string typeName)
	{
		return TryGetType(typeName, out var pair) && pair.Kind == TypeKind.DotNetStructType;
	}

	/// <summary>
	/// Groups type names under the current scope, creating the list on first use; duplicates are
	/// kept.
	/// </summary>
	public void AddScopedTypeName(string typeName)
	{
		var currentScope = ConversionState.Current.CurrentTypeIdentifierChain;
		if (scopedTypeNames.TryGetValue(currentScope, out var types))
			types.Add(typeName);
		else
		{
			scopedTypeNames.Add(currentScope, new List<string>());
			scopedTypeNames[currentScope].Add(typeName);
		}
	}

	public bool TryGetScopedTypeNames(string scopeName, out List<string> typeNames)
	{
		// NamespaceHelper resolves the scope; a null result becomes false.
		typeNames = NamespaceHelper.FindInScope(scopeName, scopedTypeNames);
		return typeNames != null;
	}

	/// <summary>
	/// Removes only the first object whose name matches according to IsSameIdentifier.
	/// </summary>
	public void RemoveLocalObject(string name)
	{
		for (int i = 0; i < LocalObjects.Count; i++)
			if (WordSearch.IsSameIdentifier(LocalObjects[i].Name, name))
			{
				LocalObjects.RemoveAt(i);
				return;
			}
	}

	public void IncrementImportLineCount()
	{
		importLineCount++;
	}

	/// <summary>
	/// The local counter, advanced by IncrementImportLineCount, is used only when there is no
	/// current file.
	/// </summary>
	public int ImportLineCount
	{
		get
		{
			var currentFile = CurrentFile;
			return currentFile != null ? currentFile.ImportLineCount : importLineCount;
		}
	}

	public void SetHasNamespaceImport()
	{
		hasNamespaceImport = true;
	}

	public bool HasNamespaceImport
	{
		get
		{
			var currentFile = CurrentFile;
			return currentFile != null ? currentFile.HasNamespaceImport : hasNamespaceImport;
		}
	}

	/// <summary>
	/// Only the first registration for a scope is stored; later calls for the same scope are
	/// ignored. The repeat unit from ImportsParser is repeated once per underscore counted in the
	/// remaining text, and zero times when that text is empty.
	/// </summary>
	public void RegisterScopeUnderscores(string statement)
	{
		var currentScope = ConversionState.Current.CurrentTypeIdentifierChain;

		if (!scopeUnderscores.ContainsKey(currentScope))
		{
			ImportsParser.Split(statement, out string repeatUnit, out string tmpStatement);
			int numUnderscoresAfterImports = tmpStatement.Length > 0 ? NamespaceText.UnderscoreCount(tmpStatement) : 0;
			string underscores = NamespaceHelper.Repeat(repeatUnit, numUnderscoresAfterImports);
			scopeUnderscores.Add(currentScope, underscores);
		}
	}

	/// <summary>
	/// Tries an exact scope match first, then the first registered scope that passes
	/// IsSubNamespaceOfOrEqual, and returns "" when none does.
	/// </summary>
	public string GetScopeUnderscores(string scopeName)
	{
		if (scopeUnderscores.TryGetValue(scopeName, out string value))
			return value;

		foreach (string registeredScope in scopeUnderscores.Keys)
			if (NamespaceHelper.IsSubNamespaceOfOrEqual(scopeName, registeredScope))
				return scopeUnderscores[registeredScope];
		return "";
	}


	/// <summary>
	/// This method and the three Add methods below stamp each record with the scope info current at
	/// the time of the call.
	/// </summary>
	public void AddImportedType(string name, string qualifiedName)
	{
		importedTypes.Add(new ImportedMemberInfo(name, qualifiedName, ConversionState.Current.CurrentScopeInfo));
	}

	public void AddImportedNamespace(string name, string qualifiedName)
	{
		importedNamespaces.Add(new ImportedMemberInfo(name, qualifiedName, ConversionState.Current.CurrentScopeInfo));
	}

	public void AddStaticImport(string name, string qualifiedName)
	{
		staticImports.Add(new ImportedMemberInfo(name, qualifiedName, ConversionState.Current.CurrentScopeInfo));
	}

	public void AddImportedModule(string name, string qualifiedName)
	{
		importedModules.Add(new ImportedMemberInfo(name, qualifiedName, ConversionState.Current.CurrentScopeInfo));
	}

	public void AddTypeAlias(string alias, string qualifiedName, string typeArguments)
	{
		// The boolean records whether any type arguments were given, not the arguments themselves.
		typeAliases.Add(new ImportedMemberInfo(alias, qualifiedName, ConversionState.Current.CurrentScopeInfo, typeArguments.Length > 0));
	}

	public void AddNamespaceAlias(string alias, string qualifiedName, int startLine, int endLine, bool isGlobal, bool isType, bool isGeneric, bool isNested)
	{
		namespaceAliases.Add(new ImportedMemberInfo(alias, qualifiedName, ConversionState.Current.CurrentScopeInfo, startLine, endLine, isGlobal, isType, isGeneric, isNested));
	}

	public void ApplyAliases(ref string statement, bool isDeclaration)
	{
		if (namespaceAliases.Count > 0 || typeAliases.Count > 0)
			ImportWriter.ApplyAliases(namespaceAliases, typeAliases, ref statement, isDeclaration);
	}

	/// <summary>
	/// Static imports reach ImportWriter only for C-family targets; other targets receive null in
	/// their place.
	/// </summary>
	public void ApplyImports(ref string statement, bool isDeclaration)
	{
		if (App.IsCFamilyTarget)
		{
			if (importedTypes.Count > 0 || importedNamespaces.Count > 0 || importedModules.Count > 0 || staticImports.Count > 0)
				ImportWriter.ApplyImports(importedTypes, importedNamespaces, importedModules, staticImports, ref statement, isDeclaration);
		}
		else if (importedTypes.Count > 0 || importedNamespaces.Count > 0 || importedModules.Count > 0)
			ImportWriter.ApplyImports(importedTypes, importedNamespaces, importedModules, null, ref statement, isDeclaration);
	}

	/// <summary>
	/// Rewrites occurrences of known type names in the registered spelling, skipping any that
	/// already match the key exactly. A case-sensitive target makes the method return at the first
	/// occurrence found. An occurrence is replaced only when its qualifier.key form falls within a
	/// registered symbol's namespace and it is not part of a longer qualified name.
	/// </summary>
	public void FixTypeNameCasing(ref string statement)
	{
		foreach (string key in TypesByName.Keys)
		{
			int position = -1;
			while ((position = WordSearch.IndexOfIdentifier(statement, key, position + 1, false, false)) > -1)
			{
				if (App.IsCaseSensitiveTarget)
					return; // case sensitive - nothing to do

				string objectName = statement.Substring(position, key.Length);
				if (key == objectName)
					continue;

				// build the full string
				string fullString;
				int fullStringPosition;
				if (WordReader.IsPrecededByDot(statement, position))
				{
					string word = QualifierReader.PrecedingQualifier(statement, position);
					fullString = word + '.' + key;
					fullStringPosition = StringEdit.LastIndexOfBefore(statement, word, position);
				}
				else
				{
					fullString = key;
					fullStringPosition = position;
				}

				foreach (SymbolInfo element in TypesByName[key])
				{
					if (NamespaceHelper.IsSubNamespaceOfOrEqual(fullString, element.Namespace))
					{
						if (NamespaceHelper.IsPartOfQualifiedName(statement, fullStringPosition, key, false))
							continue;

						statement = StringEdit.ReplaceAt(statement, position, key.Length, key);
					}
				}
			}
		}
	}

	/// <summary>
	/// With a depth-0 item that is not yet updated, the first object of the same name at positive
	/// depth marks the item itself. With any other depth, the first depth-0 object of the same name
	/// is marked instead. An already-updated depth-0 item leaves everything unchanged.
	/// </summary>
	protected void MarkMatchingLocalObjectUpdated(List<LocalObjectItem> localObjects, LocalObjectItem item)
	{
		foreach (var objectItem in localObjects)
		{
			if (item.ScopeDepth == 0)
			{
				if (item.IsUpdated || objectItem.ScopeDepth <= 0) // item hasn't been updated, or in an empty scope
					continue;
				if (objectItem.Name == item.Name)
				{
					item.MarkUpdated();
					return;
				}
			}
			else if (objectItem.ScopeDepth == 0 && objectItem.Name == item.Name)
			{
				objectItem.MarkUpdated();
				return;
			}
		}
	}

	/// <summary>
	/// Scope keys in this and the next two dictionaries are type identifier chains from
	/// ConversionState.
	/// </summary>
	protected readonly Dictionary<string, List<TypeParameterInfo>> typeParametersByScope = new Dictionary<string, List<TypeParameterInfo>>(); // scope / type parameters
	private readonly Dictionary<string, List<string>> scopedTypeNames = new Dictionary<string, List<string>>();
	private readonly Dictionary<string, string> scopeUnderscores = new Dictionary<string, string>(); // scope name / underscores
	private readonly List<ImportedMemberInfo> importedModules = new List<ImportedMemberInfo>();
	private readonly List<ImportedMemberInfo> importedNamespaces = new List<ImportedMemberInfo>();
	private readonly List<ImportedMemberInfo> importedTypes = new List<ImportedMemberInfo>();
	private readonly List<ImportedMemberInfo> namespaceAliases = new List<ImportedMemberInfo>();
	private readonly List<ImportedMemberInfo> typeAliases = new List<ImportedMemberInfo>();
	private readonly List<ImportedMemberInfo> staticImports = new List<ImportedMemberInfo>();
}
