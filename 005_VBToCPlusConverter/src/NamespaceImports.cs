/*
 * Keeps a table of known namespaces and their types, records which namespaces and types the
 * converted VB code imports, and rewrites code text using what was recorded. AddType fills the
 * known-namespace table. AddImport first tidies a name, then decides whether it is a namespace or
 * a type, and stores it as a namespace import or as a TypeImport. ConvertTypeReferences and
 * ConvertMemberReferences then apply the stored TypeImports to code in the order they were added.
 * All state is static and shared; Clear empties the import collections but keeps known namespaces
 * and the child-namespace cache.
 */
#pragma warning disable
internal static class NamespaceImports
{
	public static void Clear()
	{
		partialNamespaces.Clear();
		importedNamespaces.Clear();
		typeImports.Clear();
		typeImportNamespaces.Clear();
	}

	/// <summary>
	/// Removes every known namespace whose name does not start, ignoring case, with one of the four
	/// framework prefixes. Names are collected first, because removing keys from the dictionary
	/// while enumerating it would throw. The child cache is cleared in every case, since its
	/// entries may refer to namespaces that were removed.
	/// </summary>
	public static void RemoveProjectNamespaces()
	{
		if (knownNamespaces.Count > 0)
		{
			var projectNamespaces = new System.Collections.Generic.HashSet<string>();

			foreach (var namespaceName in knownNamespaces.Keys)
			{
				if (!StringHelper.StartsWithIgnoreCase(namespaceName, "System") && !StringHelper.StartsWithIgnoreCase(namespaceName, "Microsoft.Win32") && !StringHelper.StartsWithIgnoreCase(namespaceName, "Microsoft.VisualBasic") && !StringHelper.StartsWithIgnoreCase(namespaceName, "Microsoft.SqlServer"))
				{
					projectNamespaces.Add(namespaceName);
				}
			}

			foreach (var namespaceName in projectNamespaces)
			{
				knownNamespaces.Remove(namespaceName);
			}
		}

		childNamespaceCache.Clear();
	}

	public static System.Collections.Generic.List<string> ImportedNamespaces
	{
		get
		{
			return importedNamespaces;
		}
	}

	/// <summary>
	/// A name also matches when it is known with "System." in front, so "IO" matches "System.IO".
	/// For C++ output, "::" separators are changed to dots before the case-sensitive lookup.
	/// </summary>
	public static bool IsNamespace(string name)
	{
		if (App.IsCppOutput)
		{
			return knownNamespaces.ContainsKey(name.Replace("::", ".")) || knownNamespaces.ContainsKey("System." + name.Replace("::", "."));
		}
		else
		{
			return knownNamespaces.ContainsKey(name) || knownNamespaces.ContainsKey("System." + name);
		}
	}

	/// <summary>
	/// A linear scan that matches a full name or its trailing dotted segments: "Generic" and
	/// "Collections.Generic" both match "System.Collections.Generic".
	/// </summary>
	public static bool IsKnownNamespaceName(string name)
	{
		foreach (var namespaceName in knownNamespaces.Keys)
		{
			if (namespaceName == name || StringHelper.EndsWithOrdinal(namespaceName, "." + name))
			{
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Null or empty namespaces are ignored. Duplicate types and references are skipped inside
	/// NamespaceInfo.
	/// </summary>
	public static void AddType(string namespaceName, string typeName, string referenceName)
	{
		if (namespaceName == null || namespaceName.Length == 0)
		{
			return;
		}

		NamespaceInfo existingInfo;

		if (knownNamespaces.TryGetValue(namespaceName, out existingInfo))
		{
			existingInfo.AddType(typeName);
			existingInfo.AddReference(referenceName);
		}
		else
		{
			var newInfo = new NamespaceInfo();
			newInfo.AddType(typeName);
			newInfo.AddReference(referenceName);

			knownNamespaces.Add(namespaceName, newInfo);
		}
	}

	/// <summary>
	/// Also tries the "Attribute" suffix, so "Serializable" is found when only
	/// "SerializableAttribute" is registered.
	/// </summary>
	private static bool NamespaceContainsType(string typeName, string namespaceName)
	{
		if (knownNamespaces.ContainsKey(namespaceName))
		{
			if (knownNamespaces[namespaceName].ContainsType(typeName) || knownNamespaces[namespaceName].ContainsType(typeName + "Attribute"))
			{
				return true;
			}
		}

		return false;
	}

	public static void ConvertTypeReferences(ref string code, bool qualified)
	{
		for (int index = 0; index < typeImports.Count; index++)
		{
			typeImports[index].ConvertTypeReferences(ref code, qualified);
		}
	}

	public static void ConvertMemberReferences(ref string code)
	{
		for (int index = 0; index < typeImports.Count; index++)
		{
			typeImports[index].ConvertMemberReferences(ref code);
		}
	}

	/// <summary>
	/// Looks in project types first, then framework type members, then framework base-type members,
	/// and returns null if none of them match. An empty namespace gives the bare type name as the
	/// lookup key.
	/// </summary>
	private static System.Collections.Generic.List<string> GetMemberMappings(string namespaceName, int typeArgumentCount, string typeName)
	{
		System.Collections.Generic.List<string> members;

		string fullName = (namespaceName.Length > 0 ? namespaceName + "." : "") + typeName;

		if (ProjectTypes.Instance.TryGetMembers(fullName, out members))
		{
			return members;
		}
		else if (FrameworkTypes.Instance.TryGetTypeMembers(fullName, typeArgumentCount, out members))
		{
			return members;
		}
		else if (FrameworkTypes.Instance.TryGetBaseTypeMembers(fullName, typeArgumentCount, out members))
		{
			return members;
		}
		else
		{
			return null;
		}
	}

	/// <summary>
	/// Takes the first match in dictionary order. A name equal to a known namespace, ignoring case,
	/// gets that namespace's stored casing. A name with no dots that is the first segment of a
	/// known namespace also gets the stored casing: "system" with "System.IO" known becomes
	/// "System". If nothing matches, the name stays as it is.
	/// </summary>
	private static void NormalizeNamespace(ref string name)
	{
		foreach (var namespaceName in knownNamespaces.Keys)
		{
			if (CodeText.EqualsIgnoreCase(namespaceName, name))
			{
				name = namespaceName;
				return;
			}
			else if (name.IndexOf('.') == -1 && StringHelper.StartsWithOrdinal(namespaceName, name + "."))
			{
				int dotIndex = namespaceName.IndexOf('.');
				name = namespaceName.Substring(0, dotIndex);
				return;
			}
		}
	}

	/// <summary>
	/// With checkOnly set, nothing is added to the import lists, but TryAddTypeImport may still
	/// append a TypeImport, created with the checkOnly flag. isImported reports that the name or
	/// its namespace had already been recorded.
	/// </summary>
	public static void AddImport(ref string name, bool checkOnly, out bool isImported, out bool isNamespace, out bool isTypeImport, out string typeNamespace)
	{
		isImported = false;
		isTypeImport = false;
		typeNamespace = "";

		NormalizeNamespace(ref name);

		string baseName, typeArguments;
		// Splits off generic arguments: "List(Of Integer)" gives baseName "List" and typeArguments
		// "(Of Integer)". Parentheses without "(Of " leave the name whole.
		if (name.IndexOf('(') > -1)
		{
			int genericIndex = CodeText.IndexOfOutsideLiterals(name, "(Of ", 0, false, true);
			if (genericIndex > -1)
			{
				typeArguments = name.Substring(genericIndex);
				baseName = name.Substring(0, genericIndex).TrimEnd();
			}
			else
			{
				typeArguments = "";
				baseName = name;
			}
		}
		else
		{
			typeArguments = "";
			baseName = name;
		}

		isNamespace = IsNamespace(name);

		if (!isNamespace)
		{
			isTypeImport = TryAddTypeImport(baseName, typeArguments, checkOnly, out typeNamespace);
		}

		if (!checkOnly)
		{
			if (isTypeImport)
			{
				// The type's namespace goes into both lists. Listing it in typeImportNamespaces
				// means a later import of that namespace is reported as already imported. Types in
				// the global namespace (empty name) are not recorded.
				if (importedNamespaces.Contains(typeNamespace))
				{
					isImported = true;
				}
				else if (typeNamespace.Length > 0)
				{
					importedNamespaces.Add(typeNamespace);
					typeImportNamespaces.Add(typeNamespace);
				}
			}
			else
			{
				if (typeImportNamespaces.Contains(name))
				{
					isImported = true;
				}
				else if (importedNamespaces.Contains(name))
				{
					isImported = true;
				}
				else
				{
					// A new namespace import also registers its children as short names for
					// ExpandPartialNamespaces.
					importedNamespaces.Add(name);
					AddChildNamespaces(name);
				}
			}
		}
	}

	/// <summary>
	/// Maps each child suffix to its full name. Importing "System" with
	/// "System.Collections.Generic" known maps "Collections.Generic" to
	/// "System.Collections.Generic". If two parents share a suffix, the first one registered keeps
	/// it.
	/// </summary>
	public static void AddChildNamespaces(string namespaceName)
	{
		System.Collections.Generic.HashSet<string> cachedChildren;

		if (childNamespaceCache.TryGetValue(namespaceName, out cachedChildren))
		{
			foreach (var childName in cachedChildren)
			{
				if (!partialNamespaces.ContainsKey(childName))
				{
					string fullName = namespaceName + "." + childName;
					partialNamespaces.Add(childName, fullName);
				}
			}
		}
		else
		{
			foreach (var knownName in knownNamespaces.Keys)
			{
				if (App.IsCancelled)
				{
					break;
				}

				if (StringHelper.StartsWithOrdinal(knownName, namespaceName))
				{
					int prefixLength = namespaceName.Length;
					// Requires a dot right after the prefix, so "SystemX" is not treated as a
					// child of "System".
					if (prefixLength < knownName.Length && knownName[prefixLength] == '.')
					{
						string childName = knownName.Substring(namespaceName.Length + 1);

						if (!partialNamespaces.ContainsKey(childName))
						{
							string fullName = namespaceName + "." + childName;
							partialNamespaces.Add(childName, fullName);

							// Only children added in this scan go into the cache. A cancelled scan
							// leaves a partial cache entry that later calls will replay.
							if (!childNamespaceCache.ContainsKey(namespaceName))
							{
								childNamespaceCache.Add(namespaceName, new System.Collections.Generic.HashSet<string>());
							}
							childNamespaceCache[namespaceName].Add(childName);
						}
					}
				}
			}
		}
	}

	public static bool IsImported(string namespaceName)
	{
		return importedNamespaces.Contains(namespaceName);
	}

	/// <summary>
	/// Tries the longest namespace prefix first. For "System.Collections.Generic.List" it tries
	/// "System.Collections.Generic", then "System.Collections", then "System", and stops at the
	/// first known namespace that contains the rest of the name as a type.
	/// </summary>
	private static bool TryAddTypeImport(string qualifiedName, string typeArguments, bool checkOnly, out string namespaceName)
	{
		namespaceName = "";

		bool found = false;
		bool namespaceKnown = false;

		int dotIndex = qualifiedName.Length;
		while ((dotIndex = qualifiedName.LastIndexOf('.', dotIndex - 1)) > -1)
		{
			if (App.IsCancelled)
			{
				return false;
			}

			string candidateNamespace = qualifiedName.Substring(0, dotIndex);

			NormalizeNamespace(ref candidateNamespace);

			NamespaceInfo info;
			if (knownNamespaces.TryGetValue(candidateNamespace, out info))
			{
				namespaceKnown = true;
				string typeName = qualifiedName.Substring(dotIndex + 1);
				if (info.ContainsType(typeName))
				{
					found = true;
					namespaceName = candidateNamespace;

					// Replaces the written spelling with the casing stored when the type was
					// registered.
					typeName = info.GetTypeName(typeName);

					int typeArgumentCount = typeArguments.Length > 0 ? GenericTypes.GetTypeArgumentCount(typeArguments) : 0;
					var typeImport = new TypeImport(typeName, typeArguments, TypeMappings.GetMappedTypeName(candidateNamespace, typeArgumentCount, typeName), GetMemberMappings(candidateNamespace, typeArgumentCount, typeName), candidateNamespace, checkOnly);

					// A type with no type or member mapping is not stored, but found stays true,
					// so the caller still treats the name as a type import.
					if (!typeImport.HasTypeMapping && !typeImport.HasMemberMappings)
					{
						break;
					}

					typeImports.Add(typeImport);

					break;
				}
			}
		}

		// Fallback, used only when no prefix was a known namespace and the name does not start
		// with "System". The type must exist as a project type with the same number of type
		// arguments, or as a known non-generic type. It is recorded with an empty namespace.
		if (!namespaceKnown && !StringHelper.StartsWithIgnoreCase(qualifiedName, "System"))
		{
			int typeArgumentCount = typeArguments.Length > 0 ? GenericTypes.GetTypeArgumentCount(typeArguments) : 0;
			if (ProjectTypes.Instance.ContainsType(qualifiedName, typeArgumentCount) || (typeArgumentCount == 0 && KnownTypes.IsKnownType(qualifiedName)))
			{
				found = true;
				var typeImport = new TypeImport(qualifiedName, typeArguments, TypeMappings.GetMappedTypeName("", typeArgumentCount, qualifiedName), GetMemberMappings("", typeArgumentCount, qualifiedName), "", checkOnly);

				if (typeImport.HasTypeMapping || typeImport.HasMemberMappings)
				{
					typeImports.Add(typeImport);
				}
			}
		}

		return found;
	}

	/// <summary>
	/// Expands short child-namespace names written after an import. With "System" imported,
	/// "IO.File" becomes "System.IO.File" if "File" is a type of "System.IO". Here partialName is
	/// "IO" and fullName is "System.IO".
	/// </summary>
	public static void ExpandPartialNamespaces(ref string code)
	{
		if (code.IndexOf('.') == -1)
		{
			return;
		}

		int dotIndex = -1;
		// A dot at position 0 is skipped, since no identifier can precede it. After a replacement
		// the index is shifted by the length difference so the scan resumes past the expanded name
		// instead of rescanning it.
		while ((dotIndex = CodeText.IndexOfOutsideLiterals(code, '.', dotIndex + 1)) > -1)
		{
			if (App.IsCancelled)
			{
				return;
			}

			string partialName = dotIndex > 0 ? Identifiers.GetIdentifierEndingAt(code, dotIndex - 1) : "";
			string fullName;
			if (partialName.Length != 0 && partialNamespaces.TryGetValue(partialName, out fullName))
			{
				// Names that match project types or members are left alone, so identifiers that
				// only look like a short namespace name are not rewritten.
				if (!ProjectTypes.Instance.ContainsTypeName(partialName) && !ProjectTypes.Instance.ContainsMemberName(partialName))
				{
					string typeName = Identifiers.GetIdentifierStartingAt(code, dotIndex + 1);
					int nextDotIndex = typeName.IndexOf('.');
					// Only the first segment after the dot is checked as a type of the expanded
					// namespace.
					if (nextDotIndex > -1)
					{
						typeName = typeName.Substring(0, nextDotIndex);
					}

					if (NamespaceContainsType(typeName, fullName))
					{
						int startIndex = dotIndex - partialName.Length;
						code = CodeText.ReplaceAt(code, startIndex, partialName.Length, fullName);
						dotIndex += fullName.Length - partialName.Length;
					}
				}
			}
		}
	}

	/// <summary>
	/// Keys are case-sensitive; this table survives Clear and is trimmed only by
	/// RemoveProjectNamespaces.
	/// </summary>
	private static readonly System.Collections.Generic.Dictionary<string, NamespaceInfo> knownNamespaces = new System.Collections.Generic.Dictionary<string, NamespaceInfo>();
	private static readonly System.Collections.Generic.List<string> importedNamespaces = new System.Collections.Generic.List<string>();
	private static readonly System.Collections.Generic.List<TypeImport> typeImports = new System.Collections.Generic.List<TypeImport>();
	private static readonly System.Collections.Generic.List<string> typeImportNamespaces = new System.Collections.Generic.List<string>();
	/// <summary>
	/// Keyed by child suffix, ignoring case, and filled by AddChildNamespaces.
	/// </summary>
	private static readonly System.Collections.Generic.Dictionary<string, string> partialNamespaces = new System.Collections.Generic.Dictionary<string, string>(System.StringComparer.OrdinalIgnoreCase);
	/// <summary>
	/// Maps a parent namespace to the child suffixes registered the first time it was imported.
	/// </summary>
	private static readonly System.Collections.Generic.Dictionary<string, System.Collections.Generic.HashSet<string>> childNamespaceCache = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.HashSet<string>>();

	/// <summary>
	/// Types are kept in a case-insensitive dictionary mapped to their first-added spelling, so
	/// lookups in any casing return that stored spelling. References are kept in a list with
	/// case-sensitive duplicate checks.
	/// </summary>
	private class NamespaceInfo
	{
		public void AddType(string typeName)
		{
			if (!typeNames.ContainsKey(typeName))
			{
				typeNames.Add(typeName, typeName);
			}
		}

		public void AddReference(string referenceName)
		{
			if (!references.Contains(referenceName))
			{
				references.Add(referenceName);
			}
		}

		public System.Collections.Generic.IReadOnlyList<string> References
		{
			get
			{
				return references;
			}
		}

		public bool ContainsType(string typeName)
		{
			return typeNames.ContainsKey(typeName);
		}

		public string GetTypeName(string typeName)
		{
			string storedName;
			if (typeNames.TryGetValue(typeName, out storedName))
			{
				return storedName;
			}

			return typeName;
		}

		private readonly System.Collections.Generic.Dictionary<string, string> typeNames = new System.Collections.Generic.Dictionary<string, string>(System.StringComparer.OrdinalIgnoreCase);
		private readonly System.Collections.Generic.List<string> references = new System.Collections.Generic.List<string>();
	}
}
