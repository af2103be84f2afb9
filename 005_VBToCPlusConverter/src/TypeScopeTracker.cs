/*
 * Keeps a stack of the types being converted, with the innermost type on top, and answers
 * questions about them during code generation. EnterTypeScope pushes a TypeScope holding per-type
 * data: its member list, template header, base class list, deferred statements and constructor and
 * destructor flags. Most properties read or set only the top scope and give false, an empty string
 * or null when the stack is empty. QualifiedPrefix and IsInTemplate look at the whole stack
 * instead. The shared Instance can be swapped for a copy of a saved tracker through
 * RestoreInstance.
 */
using System;
using System.Collections.Generic;

sealed class TypeScopeTracker : NamedScopeTracker
{
	private TypeScopeTracker()
	{
	}

	/// <summary>
	/// Peek leaves the saved tracker on its stack, and Instance becomes that tracker's Clone rather
	/// than the saved object itself.
	/// </summary>
	public static void RestoreInstance(Stack<TypeScopeTracker> savedTrackers)
	{
		Instance = savedTrackers.Peek().Clone;
	}

	public new TypeScopeTracker Clone
	{
		get
		{
			return (TypeScopeTracker)base.Clone;
		}
	}

	/// <summary>
	/// Entering a type whose name is already on top does nothing, so a repeated call for the same
	/// type does not nest it twice. OnScopeChanged and RefreshScopeNames run only after the push,
	/// with the new scope on top.
	/// </summary>
	public void EnterTypeScope(string typeName, List<string> typeParameters, Dictionary<string, List<string>> aliases, ConversionContext context, int memberLookupMode, bool isPartial, bool isStruct, string templateHeader, string baseClassList, string containingNamespace)
	{
		if (Scopes.Count > 0 && Scopes.Peek().Name == typeName)
		{
			return;
		}

		TypeScope scope = new TypeScope(typeName, typeParameters, context, memberLookupMode, isPartial, isStruct, templateHeader, baseClassList, containingNamespace);

		scope.SetAliases(aliases);

		Scopes.Push(scope);

		OnScopeChanged();

		RefreshScopeNames();
	}

	/// <summary>
	/// Setting it with no scope open is ignored, and reading it then gives false.
	/// </summary>
	public bool HasCopyConstructor
	{
		get
		{
			return Scopes.Count > 0 && ((TypeScope)Scopes.Peek()).HasCopyConstructor;
		}
		set
		{
			if (Scopes.Count > 0)
			{
				((TypeScope)Scopes.Peek()).SetHasCopyConstructor(value);
			}
		}
	}

	public string CurrentTemplateHeader
	{
		get
		{
			if (Scopes.Count > 0)
			{
				return ((TypeScope)Scopes.Peek()).TemplateHeader;
			}
			return "";
		}
	}

	public bool IsDestructorWritten
	{
		get
		{
			return Scopes.Count > 0 && ((TypeScope)Scopes.Peek()).IsDestructorWritten;
		}
	}

	public void MarkDestructorWritten()
	{
		if (Scopes.Count > 0)
		{
			((TypeScope)Scopes.Peek()).MarkDestructorWritten();
		}
	}

	/// <summary>
	/// True when any enclosing type, not just the innermost, has a non-empty template header.
	/// </summary>
	public bool IsInTemplate
	{
		get
		{
			if (Scopes == null || Scopes.Count == 0)
			{
				return false;
			}

			foreach (ScopeTrackerBase.Scope scope in Scopes.ToArray())
			{
				if (((TypeScope)scope).TemplateHeader.Length > 0)
				{
					return true;
				}
			}

			return false;
		}
	}

	/// <summary>
	/// Stack.CopyTo puts the top scope first, so walking the array backwards joins names from
	/// outermost to innermost. A template header adds its first angle-bracket list with "typename "
	/// removed. For example, Outer with "template&lt;typename T&gt;" around Inner gives
	/// "Outer&lt;T&gt;::Inner::". Unnamed scopes add nothing, and an empty result falls back to the
	/// global namespace followed by "::".
	/// </summary>
	public string QualifiedPrefix
	{
		get
		{
			string prefix = "";

			if (Scopes != null && Scopes.Count > 0)
			{
				TypeScope[] scopes = new TypeScope[Scopes.Count];

				Scopes.CopyTo(scopes, 0);

				for (int index = scopes.Length - 1; index > -1; index--)
				{
					if (scopes[index].Name.Length > 0)
					{
						prefix += scopes[index].Name;

						if (scopes[index].TemplateHeader.Length > 0)
						{
							int openIndex = scopes[index].TemplateHeader.IndexOf('<');
							if (openIndex > -1)
							{
								int closeIndex = BracketMatcher.FindClosingAngleBracket(scopes[index].TemplateHeader, openIndex);
								if (closeIndex > -1)
								{
									string templateArguments = scopes[index].TemplateHeader.Substring(openIndex, 1 + closeIndex - openIndex);

									templateArguments = StringUtility.Replace(templateArguments, "typename ", "", true, true);

									prefix += templateArguments;
								}
							}
						}

						prefix += "::";
					}
				}
			}

			if (prefix.Length == 0)
			{
				return ConversionSettings.GlobalNamespace + "::";
			}

			return prefix;
		}
	}

	public bool IsCurrentStruct
	{
		get
		{
			return Scopes.Count > 0 && ((TypeScope)Scopes.Peek()).IsStruct;
		}
	}

	public string CurrentContainingNamespace
	{
		get
		{
			if (Scopes.Count > 0)
			{
				return ((TypeScope)Scopes.Peek()).ContainingNamespace;
			}
			return "";
		}
	}

	public bool HasDefaultConstructor
	{
		get
		{
			return Scopes.Count > 0 && ((TypeScope)Scopes.Peek()).HasDefaultConstructor;
		}
		set
		{
			if (Scopes.Count > 0)
			{
				((TypeScope)Scopes.Peek()).SetHasDefaultConstructor(value);
			}
		}
	}

	/// <summary>
	/// Null, not an empty list, when no scope is open or when the top type was entered with an
	/// empty name.
	/// </summary>
	public List<TypeMember> CurrentMembers
	{
		get
		{
			if (Scopes.Count > 0)
			{
				return ((TypeScope)Scopes.Peek()).Members;
			}
			return null;
		}
	}

	public string CurrentBaseClassList
	{
		get
		{
			if (Scopes.Count > 0)
			{
				return ((TypeScope)Scopes.Peek()).BaseClassList;
			}
			return "";
		}
	}

	/// <summary>
	/// Each TypeScope starts with its own empty list, so statements gathered for a type stay with
	/// that type; null when no scope is open.
	/// </summary>
	public List<DeferredStatement> CurrentDeferredStatements
	{
		get
		{
			if (Scopes.Count > 0)
			{
				return ((TypeScope)Scopes.Peek()).DeferredStatements;
			}
			return null;
		}
	}

	/// <summary>
	/// Apart from this initializer, only RestoreInstance assigns it.
	/// </summary>
	public static TypeScopeTracker Instance
	{
		get;
		private set;
	} = new TypeScopeTracker();

	sealed class TypeScope : NamedScopeTracker.NamedScope
	{
		public readonly string ContainingNamespace;

		public readonly bool IsStruct;

		public readonly string TemplateHeader;

		public readonly string BaseClassList;

		public List<TypeMember> Members { get; private set; }

		public bool HasDefaultConstructor { get; private set; }

		public bool IsDestructorWritten { get; private set; }

		public bool HasCopyConstructor { get; private set; }

		public List<DeferredStatement> DeferredStatements { get; private set; } = new List<DeferredStatement>();

		/// <summary>
		/// Members is looked up only for a named type, passing the name as both of the first two
		/// arguments; for an empty name it stays null.
		/// </summary>
		public TypeScope(string typeName, List<string> typeParameters, ConversionContext context, int memberLookupMode, bool isPartial, bool isStruct, string templateHeader, string baseClassList, string containingNamespace)
			: base(typeName, typeParameters, context, isPartial)
		{
			IsStruct = isStruct;

			ContainingNamespace = containingNamespace;

			if (Name.Length > 0)
			{
				Members = TypeMemberLookup.Instance.GetMembers(Name, Name, memberLookupMode);
			}

			TemplateHeader = templateHeader;

			BaseClassList = baseClassList;

			IsDestructorWritten = false;
		}

		/// <summary>
		/// Members is set on the copy after base.Clone returns; the other fields, including
		/// DeferredStatements, stay as base.Clone made them.
		/// </summary>
		public TypeScopeTracker.TypeScope Clone
		{
			get
			{
				TypeScopeTracker.TypeScope copy = (TypeScopeTracker.TypeScope)base.Clone;

				copy.Members = ListUtility.Clone(Members);

				return copy;
			}
		}

		public void SetHasDefaultConstructor(bool value)
		{
			HasDefaultConstructor = value;
		}

		public void SetHasCopyConstructor(bool value)
		{
			HasCopyConstructor = value;
		}

		public void MarkDestructorWritten()
		{
			IsDestructorWritten = true;
		}
	}
}
