/*
 * Records a type declaration's nesting flag, the class names declared in it, and whether its lines
 * lock on this. AddDeclaredName takes the text between the class keyword and the declaration end,
 * escaping C++ keywords. DeclaredNames exposes that list only for .NET class and struct kinds, and
 * is null until a name is added.
 */
using System;
using System.Collections.Generic;

namespace CSharpToCPlusConverter
{
	class TypeDeclarationInfo : TypeDeclarationInfoBase
	{
		private readonly bool isNested;
		private List<string> declaredNames;

		public bool LocksOnThis {get; private set;}

		public TypeDeclarationInfo(string pName, string pNamespaceName, TypeKind pKind, bool pIsNested, List<string> pLines) : base(pName, pNamespaceName, pKind, pLines)
		{
			isNested = pIsNested;
		}

		public List<string> DeclaredNames
		{
			get
			{
				if (Kind == TypeKind.DotNetClassType || Kind == TypeKind.DotNetStructType)
					return declaredNames;

				return null;
			}
		}

		public void AddDeclaredName(string pLine)
		{
			int endIndex = LineAnalyzer.IndexOfDeclarationEnd(pLine);
			if (endIndex > -1)
			{
				int keywordIndex = TextSearch.IndexOfText(pLine, Keywords.Class, 0, true);
				if (keywordIndex > -1)
				{
					int nameStartIndex = keywordIndex + Keywords.Class.Length;
					string name = pLine.Substring(nameStartIndex, endIndex - nameStartIndex).Trim();

					if (CppKeywords.Contains(name))
						name = IdentifierEscaper.Escape(name);

					if (declaredNames == null)
						declaredNames = new List<string>();

					declaredNames.Add(name);
				}
			}
		}

		/// <summary>
		/// Sets LocksOnThis when either "lock(this)" or "lock (this)" appears from pStartIndex on;
		/// it is never reset to false.
		/// </summary>
		public void CheckForLockOnThis(List<string> pLines, int pStartIndex)
		{
			int foundIndex;
			if (LineSearch.ContainsAny(pLines, new string[] { Keywords.Lock + "(this)", Keywords.Lock + " (this)" }, pStartIndex, true, false, out foundIndex, false))
			{
				LocksOnThis = true;
			}
		}
	} // end of class
}
