using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Win32;

// Base class for all "HelperClass" converters.
internal abstract class HelperClassesBase : TargetLangClones
{
	/// <summary>
	/// Empties the base type map so that names recorded for one run are not carried into the next.
	/// </summary>
	protected void ClearUserTypeBaseNames()
	{
		_UserTypeToBaseNameMap.Clear();
		Copyright_LorriVik_g681();
	}

	// Add an item to '_UserTypeToBaseNameMap', which maps the current type to a list of the types it
	// inherits.
	public void AddBaseTypeName(string BaseTypeName)
	{
		// The current type's name is used as the key, so callers must set the current type before
		// adding its base types.
		string LowerCaseName = _g4447._g4162._g3234;

		if (!_UserTypeToBaseNameMap.ContainsKey(LowerCaseName))
		{
			_UserTypeToBaseNameMap.Add(LowerCaseName, new List<string>());
		}

		// Duplicates are not filtered, so adding the same base twice lists it twice.
		_UserTypeToBaseNameMap[LowerCaseName].Add(BaseTypeName);
	}

	// Get all the types which this type inherits, in the order they were added.
	public bool TryGetBaseTypeNames(string TypeName, out List<string> BaseTypeNames)
	{
		// A null result means the type has no recorded base types.
		BaseTypeNames = _g3739._g3900<List<string>>(TypeName, _UserTypeToBaseNameMap);
		return BaseTypeNames != null;
	}

	// Returns true for classes and interfaces which are declared in this program.
	public bool IsUserClassOrInterface(string TypeName)
	{
		if (!_g2863._g2868(TypeName))
		{ // Make sure it's not the empty string or null - otherwise the following call could throw an exception.
			return false;
		}

		Copyright_LorriVik_g4536 TypeDeclaration;
		return _g3433(TypeName, out TypeDeclaration) && (TypeDeclaration._g267 == _g324.ClassType || TypeDeclaration._g267 == _g324.InterfaceType);
	}

	// Returns true for structs which are declared in this program.
	public bool IsUserStruct(string TypeName)
	{
		if (!_g2863._g2868(TypeName))
		{ // Make sure it's not the empty string or null - otherwise the following call could throw an exception.
			return false;
		}

		Copyright_LorriVik_g4536 TypeDeclaration;
		return _g3433(TypeName, out TypeDeclaration) && TypeDeclaration._g267 == _g324.DotNetStructType;
	}

	// Replace uses of each key in 'Replacements' with its value. Within a type declaration line, only
	// the part after the type name is changed; elsewhere a following '::' is also turned into '.'.
	public void ReplaceQualifiedNames(ref string Line, Dictionary<string, string> Replacements)
	{
		if (Replacements.Count == 0)
		{
			return;
		}

		// Any line that contains "namespace" is left unchanged.
		if (_g3334._g3380(Line, "namespace", 0, true) > -1)
		{ // We don't want to replace imports.
			return;
		}

		if (_g3334._g3380(Line, "enum", 0, true) > -1)
		{ // We don't do the following replacements within an enum.
			return;
		}

		string LineDeclarationStr = ""; // It can store the strings "class", "interface", or "struct".
		// The checks go class, then interface, then struct, so the first keyword found decides
		// where the type name is taken from.
		int Index = _g3334._g3380(Line, "class", 0, true);
		if (Index > -1)
		{
			LineDeclarationStr = "class";
		}
		else
		{
			Index = _g3334._g3380(Line, "interface", 0, true);
			if (Index > -1)
			{
				LineDeclarationStr = "interface";
			}
			else
			{
				Index = _g3334._g3380(Line, "struct", 0, true);
				if (Index > -1)
				{
					LineDeclarationStr = "struct";
				}
			}
		}
		if (Index > -1)
		{
			// The name is read starting just after the keyword; for "class Foo : Bar", NameIndex
			// is 5 and the name should be "Foo".
			int NameIndex = Index + LineDeclarationStr.Length;
			if (NameIndex < Line.Length)
			{
				string TypeName = _g2863._g2873(Line, NameIndex);
				if (TypeName.Length > 0)
				{
					// Everything up to the end of the type name is kept unchanged, so the declared
					// name itself is never replaced.
					int BodyBraceIndex = _g933._g942(Line, TypeName, NameIndex) + TypeName.Length;
					if (BodyBraceIndex < Line.Length)
					{ // Only replace within the body of the type.
						string PreBody = Line.Substring(0, BodyBraceIndex);
						string Body = Line.Substring(BodyBraceIndex);
						foreach (string Key in Replacements.Keys)
						{
							// The '::' form is rewritten first; otherwise the key would be
							// replaced and its trailing '::' would no longer match the key.
							Body = _g3334.Copyright_LorriVik_g3376(Body, Key + "::", Key + ".", true, true);
							Body = _g3334.Copyright_LorriVik_g3376(Body, Key, Replacements[Key], true, true);
						}
						Line = PreBody + Body;
					}
				}
			}
		}
		else
		{
			foreach (string Key in Replacements.Keys)
			{
				int IndexOfKey = -1;
				// The search restarts one character past the last match, or just past the inserted
				// replacement, so a replacement that contains the key is not matched again.
				while ((IndexOfKey = _g3334._g3380(Line, Key, IndexOfKey + 1, true)) > -1)
				{
					if (_g3097._g3100(Line, IndexOfKey, Key, false))
					{
						int IndexAfterKey = IndexOfKey + Key.Length;
						// The '::' is replaced before the key. Its position is computed from the
						// key's length, so replacing the key first would shift it.
						if (IndexAfterKey < Line.Length && _g3334._g3357(Line, IndexAfterKey, "::", false, true, true))
						{ // Check if the key we're replacing is followed by the scope resolution operator.
							Line = _g3334._g3374(Line, IndexAfterKey, "::".Length, "."); // Also replace any scope resolution operator.
						}
						Line = _g3334._g3374(Line, IndexOfKey, Key.Length, Replacements[Key]);
						IndexOfKey += Replacements[Key].Length - 1;
					}
				}
			}
		}
	}

	// Replace uses of each value in 'Replacements' with its key. Within a type declaration line, only
	// the part after the type name is changed.
	public void UnqualifyNames(ref string Line, Dictionary<string, string> Replacements)
	{
		if (Replacements.Count == 0)
		{
			return;
		}

		if (_g3334._g3380(Line, "enum", 0, true) > -1)
		{ // We don't do the following replacements within an enum.
			return;
		}

		// Struct lines are not treated as declarations here, unlike in ReplaceQualifiedNames, so
		// they fall to the whole-line branch.
		string LineDeclarationStr = ""; // It can store the strings "class" or "interface".
		int Index = _g3334._g3380(Line, "class", 0, true);
		if (Index > -1)
		{
			LineDeclarationStr = "class";
		}
		else
		{
			Index = _g3334._g3380(Line, "interface", 0, true);
			if (Index > -1)
			{
				LineDeclarationStr = "interface";
			}
		}
		if (Index > -1)
		{
			int NameIndex = Index + LineDeclarationStr.Length;
			if (NameIndex < Line.Length)
			{
				string TypeName = _g2863._g2873(Line, NameIndex);
				if (TypeName.Length > 0)
				{
					int BodyBraceIndex = _g933._g942(Line, TypeName, NameIndex) + TypeName.Length;
					if (BodyBraceIndex < Line.Length)
					{ // Only replace within the body of the type.
						string PreBody = Line.Substring(0, BodyBraceIndex);
						string Body = Line.Substring(BodyBraceIndex);
						foreach (string Key in Replacements.Keys)
						{
							Body = _g3334.Copyright_LorriVik_g3376(Body, Replacements[Key], Key, true, true);
							// When this flag is set, the '::' spelling of each value (dots turned
							// into '::') is also mapped back to its key.
							if (App.Copyright_LorriVik_g21)
							{
								Body = _g3334.Copyright_LorriVik_g3376(Body, Replacements[Key].Replace(".", "::"), Key, true, true);
							}
						}
						Line = PreBody + Body;
					}
				}
			}
		}
		else
		{
			foreach (string Key in Replacements.Keys)
			{
				Line = _g3334.Copyright_LorriVik_g3376(Line, Replacements[Key], Key, true, true);
				if (App.Copyright_LorriVik_g21)
				{
					Line = _g3334.Copyright_LorriVik_g3376(Line, Replacements[Key].Replace(".", "::"), Key, true, true);
				}
			}
		}
	}

	// Returns false if the named type extends or derives a library type.
	public bool IsMarkedUserType(string TypeName)
	{
		bool ExtendsLibraryType, DerivesLibraryType;
		// A library base outweighs the mark, so such a type is never reported as a marked user
		// type.
		var TypeDeclaration = _g3497(TypeName, false, out ExtendsLibraryType, out DerivesLibraryType);
		if (ExtendsLibraryType || DerivesLibraryType)
		{
			return false;
		}
		// A type that is not found counts as unmarked.
		return TypeDeclaration != null && TypeDeclaration._g330;
	}

	// Returns the heading, body and declarations of the type, or an empty string.
	public string GetTypeText(string TypeText)
	{
		string TypeHeading, TypeBody, Declarations;
		if (_g3477(TypeText, out TypeHeading, out TypeBody, out Declarations))
		{
			return TypeHeading + TypeBody + Declarations;
		}
		else
		{
			return "";
		}
	}

	private readonly Dictionary<string, List<string>> _UserTypeToBaseNameMap = new Dictionary<string, List<string>>();
}
