/*
 * Settles clashes between a name being converted and a method, constant or field that the
 * TypeRegistry singleton knows for the class the TypeContext singleton currently describes. Each
 * resolver either clears the string passed by ref in TypeName to an empty string, or renames a
 * registry declaration through SetNewName or RenameWithConflictTag. IsConditionalConstantName is
 * the shared first check of the method and constant resolvers. MatchesKnownMethod reports whether
 * a bare name with given arguments binds to a method of the class or its bases.
 */
using System.Collections.Generic;

internal class NameConflictResolver
{
	/// <summary>
	/// Suffixes added on a clash, either to a declaration's name or to the reference name returned
	/// in TypeName; e.g. a field "size" renamed at a method clash becomes
	/// "size_conflictsWithOtherMethodName".
	/// </summary>
	private const string ConflictsWithMethodNameSuffix = "_conflictsWithMethodName";
	private const string ConflictsWithOtherMethodNameSuffix = "_conflictsWithOtherMethodName";

		/// <summary>
		/// True when name equals the qualifier that GetQualifier returns for the current constant,
		/// or the whole constant name when that qualifier is empty. The same test is then applied
		/// to each constant listed for the current qualified class. An empty current constant
		/// returns false at once, before that list is consulted.
		/// </summary>
		private static bool IsConditionalConstantName(string name)
		{
			string currentConst = TypeContext.Instance.GetCurrentConstant();
			if (currentConst.Length == 0)
			{
				return false;
			}

			string currentConstType;
			QualifiedNameHelper.GetQualifier(currentConst, out currentConstType);

			if (currentConstType.Length > 0 && name == currentConstType)
			{
				return true;
			}

			if (currentConstType.Length == 0 && name == currentConst)
			{
				return true;
			}

			List<string> constVariables;
			if (TypeRegistry.Instance.TryGetConstantNames(TypeContext.Instance.QualifiedClassName, out constVariables))
			{
				foreach (string str in constVariables)
				{
					string dontCareString;
					QualifiedNameHelper.GetQualifier(str, out dontCareString);
					if (dontCareString.Length > 0 && name == dontCareString)
					{
						return true;
					}
					if (dontCareString.Length == 0 && name == str)
					{
						return true;
					}
				}
			}

			return false;
		}


		/// <summary>
		/// Any method call counts as a match at once. Otherwise the current class's own methods are
		/// tried first, then the methods of every base type that CollectBaseTypes gathers for the
		/// qualified class and its type parameters. A match needs the same name and arguments that
		/// ArgumentsFit accepts.
		/// </summary>
		public static bool MatchesKnownMethod(string varName, int lineNumber, List<ArgumentOrParameterType> argExpressions, bool isAMethodCall)
		{
			if (isAMethodCall)
			{
				return true;
			}

			// An empty ClassName skips only the own-class search; the base types are still
			// searched.
			if (TypeContext.Instance.ClassName.Length > 0)
			{
				ClassDeclaration currentDecl = TypeRegistry.Instance.FindType(TypeContext.Instance.ClassName);
				if (currentDecl != null)
				{
					foreach (DeclaredMethodOrField method in currentDecl.Methods)
					{
						if (method.Name == varName && TypeRegistry.Instance.ArgumentsFit(argExpressions, method.Parameters))
						{
							return true;
						}
					}
				}
			}

			HashSet<BaseTypeReference> baseTypes = new HashSet<BaseTypeReference>();
				TypeRegistry.Instance.CollectBaseTypes(TypeContext.Instance.QualifiedClassName, TypeContext.Instance.ClassTypeParameters, baseTypes);

			foreach (BaseTypeReference baseType in baseTypes)
			{
				List<DeclaredMethodOrField> methods = TypeRegistry.Instance.FindMethods(baseType.TypeName);
				if (methods != null)
				{
					foreach (var field in methods)
					{
						if (field.Name == varName && TypeRegistry.Instance.ArgumentsFit(argExpressions, field.Parameters))
						{
							return true;
						}
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Clears TypeName when it names the current class, a base-type member called name, an
		/// inherited constant or a constant. Nothing is renamed here, and an empty TypeName is left
		/// as is.
		/// </summary>
		public static void ResolveTypeNameConflict(string name, ref string TypeName)
		{
			if (TypeName.Length > 0)
			{
				if (TypeRegistry.Instance.IsCurrentClass(TypeName))
				{
					TypeName = "";
				}
				else if (TypeRegistry.Instance.IsBaseTypeMember(name, TypeName))
				{
					TypeName = "";
				}
				else if (TypeRegistry.Instance.HasInheritedConstant(TypeName))
				{
					TypeName = "";
				}
				else if (TypeRegistry.Instance.HasConstant(TypeName))
				{
					TypeName = "";
				}
			}
		}

		/// <summary>
		/// With ignore set nothing changes. With a non-empty TypeName, it is tested as a
		/// conditional constant, then a method, inherited constant, constant or field, and only the
		/// first kind found is handled. With an empty TypeName, the bare name is tested as a
		/// constant, then a field.
		/// </summary>
		public static void ResolveMethodNameConflict(string name, ref string TypeName, bool isOverload, bool isMethodCall, bool isAssignment, bool isDeclaration, bool ignore, int lineNumber, List<ArgumentOrParameterType> argExprs)
		{
			if (ignore)
			{
				return;
			}

			if (TypeName.Length > 0)
			{
				// A match with the conditional constant wins over every later check.
				if (IsConditionalConstantName(TypeName))
				{
					TypeName = "";
					return;
				}

				DeclaredConstant conditionalConst;
				DeclaredMethodOrField field;
				// If TypeName names a method whose parameters do not fit argExprs, nothing
				// changes: the constant and field branches below are not tried.
				if (TypeRegistry.Instance.HasMethod(TypeName, out field))
				{
					if (TypeRegistry.Instance.ArgumentsFit(argExprs, field.Parameters))
					{
						if (isOverload)
						{
							TypeName = "";
						}
						else if (isMethodCall || isAssignment || isDeclaration)
						{
							// Overrides, interface implementations and external members keep their
							// names, so in those cases neither the method nor TypeName changes.
							if (!field.IsOverride && !field.ImplementsInterfaceMethod && !field.IsExternal)
							{
								field.SetNewName(field.Name + ConflictsWithOtherMethodNameSuffix);
							}
						}
						else
						{
							TypeName = "";
						}
					}
				}
				else
				{
					if (TypeRegistry.Instance.HasInheritedConstant(TypeName, out conditionalConst))
					{
						if (isOverload)
						{
							TypeName = "";
						}
						else if (isMethodCall || isAssignment || isDeclaration)
						{
							conditionalConst.SetNewName(conditionalConst.Name + ConflictsWithMethodNameSuffix);
						}
						else
						{
							TypeName = "";
						}
					}
					else if (TypeRegistry.Instance.HasConstant(TypeName, out conditionalConst))
					{
						// A private constant is renamed even for an overload; only a non-private
						// one lets the overload clear TypeName.
						if (isOverload && !conditionalConst.IsPrivate)
						{
							TypeName = "";
						}
						else
						{
							conditionalConst.RenameWithConflictTag();
						}
					}
					else if (TypeRegistry.Instance.HasField(TypeName, out field))
					{
						// A field whose own name is the name being resolved is left alone.
						if (name != field.Name && TypeRegistry.Instance.ArgumentsFit(argExprs, field.Parameters))
						{
							if (isOverload)
							{
								TypeName = "";
							}
							else if (isMethodCall || isAssignment || isDeclaration)
							{
								if (!field.IsOverride && !field.ImplementsInterfaceMethod && !field.IsExternal)
								{
									field.RenameWithConflictTag();
								}
							}
							else
							{
								TypeName = "";
							}
						}
					}
				}

			}
			else
			{
				DeclaredConstant conditionalConst;
				if (TypeRegistry.Instance.HasConstant(name, out conditionalConst))
				{
					conditionalConst.RenameWithConflictTag();
					return;
				}

				DeclaredMethodOrField field;
				if (TypeRegistry.Instance.HasField(name, out field))
				{
					if (TypeRegistry.Instance.ArgumentsFit(argExprs, field.Parameters))
					{
						// Private fields are renamed whatever kind of use this is.
						if (field.IsPrivate)
						{
							field.RenameWithConflictTag();
						}
						else if (isMethodCall || isAssignment || isDeclaration)
						{
							if (!field.IsOverride && !field.ImplementsInterfaceMethod && !field.IsExternal)
							{
								field.RenameWithConflictTag();
							}
						}
						else
						{
							// For a plain reference to an override, interface implementation or
							// external member, the declaration keeps its name and the suffixed
							// name goes into TypeName instead; e.g. name "count" gives
							// "count_conflictsWithOtherMethodName".
							if (field.IsOverride || field.ImplementsInterfaceMethod || field.IsExternal)
							{
								TypeName = name + ConflictsWithOtherMethodNameSuffix;
							}
							else
							{
								field.RenameWithConflictTag();
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// A non-empty TypeName is cleared if it matches the conditional constant, an inherited
		/// constant, a method, a field, or a constant that is public or used in a method call. A
		/// private constant used outside a call is renamed instead. With an empty TypeName, a
		/// matching constant or field is renamed.
		/// </summary>
		public static void ResolveConstantNameConflict(string name, ref string TypeName, bool isAMethodCall)
		{
			if (TypeName.Length > 0)
			{
				if (IsConditionalConstantName(TypeName))
				{
					TypeName = "";
				}
				else if (TypeRegistry.Instance.HasInheritedConstant(TypeName))
				{
					TypeName = "";
				}
				else if (TypeRegistry.Instance.HasMethod(TypeName))
				{
					TypeName = "";
				}
				else if (TypeRegistry.Instance.HasConstant(TypeName, out DeclaredConstant conditionalConst))
				{
					if (!isAMethodCall && conditionalConst.IsPrivate)
					{
						conditionalConst.RenameWithConflictTag();
					}
					else
					{
						TypeName = "";
					}
				}
				else if (TypeRegistry.Instance.HasField(TypeName))
				{
					TypeName = "";
				}
			}
			else
			{
				DeclaredConstant conditionalConst;
				if (TypeRegistry.Instance.HasConstant(name, out conditionalConst))
				{
					conditionalConst.RenameWithConflictTag();
					return;
				}

				if (TypeRegistry.Instance.HasField(name, out DeclaredMethodOrField field))
				{
					if (field.IsOverride || field.ImplementsInterfaceMethod || field.IsExternal)
					{
						// The field keeps its name and the reference gets the suffix; e.g. "max"
						// gives TypeName "max_conflictsWithMethodName".
						TypeName = name + ConflictsWithMethodNameSuffix;
					}
					else
					{
						field.RenameWithConflictTag();
					}
				}
			}
		}
}
