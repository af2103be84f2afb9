using System.Collections.Generic;

/// <summary>
/// Settles clashes between methods and constants that share a name, either by clearing the
/// qualifying type name or by renaming one side with a suffix.
/// </summary>
internal class NameConflictResolver
{
	private const string ConflictsWithMethodNameSuffix = "_conflictsWithMethodName";
	private const string ConflictsWithOtherMethodNameSuffix = "_conflictsWithOtherMethodName";

		/// <summary>
		/// True when the name equals the current constant, or when it equals any constant variable
		/// listed for the current type. A name that splits into a type part is compared by that
		/// part instead of the whole text. An empty current constant always yields false.
		/// </summary>
		private static bool IsConditionalConstantName(string name)
		{
			string currentConst = Copyright_LorriVik_g3856._g3857._g2710();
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
			if (_g3980._g3857._g2417(Copyright_LorriVik_g3856._g3857._g2719, out constVariables))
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
		/// A call that is already known to be a method call matches at once. Otherwise the name
		/// must match, with fitting arguments, a method of the current declaration or one found on
		/// its collected base types.
		/// </summary>
		public static bool MatchesKnownMethod(string varName, int lineNumber, List<ElvaLin_g3811> argExpressions, bool isAMethodCall)
		{
			if (isAMethodCall)
			{
				return true;
			}

			if (Copyright_LorriVik_g3856._g3857.ElvaLin_g571.Length > 0)
			{
				ElvaLin_g3921 currentDecl = _g3980._g3857._g2855(Copyright_LorriVik_g3856._g3857.ElvaLin_g571);
				if (currentDecl != null)
				{
					foreach (ElvaLin_g3901 method in currentDecl.ElvaLin_g621)
					{
						if (method.ElvaLin_g456 == varName && _g3980._g3857._g2867(argExpressions, method._g597))
						{
							return true;
						}
					}
				}
			}

			HashSet<_g195> baseTypes = new HashSet<_g195>();
				_g3980._g3857._g2863(Copyright_LorriVik_g3856._g3857._g2719, Copyright_LorriVik_g3856._g3857.ElvaLin_g2701, baseTypes);

			foreach (_g195 baseType in baseTypes)
			{
				List<ElvaLin_g3901> methods = _g3980._g3857._g2415(baseType._g198);
				if (methods != null)
				{
					foreach (var field in methods)
					{
						if (field.ElvaLin_g456 == varName && _g3980._g3857._g2867(argExpressions, field._g597))
						{
							return true;
						}
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Any of the four checks clears the type name, so the name is then used unqualified. The
		/// order of the checks only matters when several of them hold.
		/// </summary>
		public static void ResolveTypeNameConflict(string name, ref string TypeName)
		{
			if (TypeName.Length > 0)
			{
				if (_g3980._g3857._g2878(TypeName))
				{
					TypeName = "";
				}
				else if (_g3980._g3857._g2880(name, TypeName))
				{
					TypeName = "";
				}
				else if (_g3980._g3857._g2884(TypeName))
				{
					TypeName = "";
				}
				else if (_g3980._g3857._g2883(TypeName))
				{
					TypeName = "";
				}
			}
		}

		/// <summary>
		/// With a type name, the type is looked up as a method, then as a conditional constant,
		/// then as a field. Without one, the bare name is looked up. Overloads clear the type name,
		/// while calls, assignments and declarations rename instead. The ignore flag skips all of
		/// this.
		/// </summary>
		public static void ResolveMethodNameConflict(string name, ref string TypeName, bool isOverload, bool isMethodCall, bool isAssignment, bool isDeclaration, bool ignore, int lineNumber, List<ElvaLin_g3811> argExprs)
		{
			if (ignore)
			{
				return;
			}

			if (TypeName.Length > 0)
			{
				if (IsConditionalConstantName(TypeName))
				{
					TypeName = "";
					return;
				}

				_g3925 conditionalConst;
				ElvaLin_g3901 field;
				if (_g3980._g3857._g2893(TypeName, out field))
				{
					if (_g3980._g3857._g2867(argExprs, field._g597))
					{
						if (isOverload)
						{
							TypeName = "";
						}
						else if (isMethodCall || isAssignment || isDeclaration)
						{
							// Members for which any of these three flags is set are never renamed
							// here, so their names stay as declared.
							if (!field._g3904 && !field._g3905 && !field.ElvaLin_g3906)
							{
								field._g3909(field.ElvaLin_g456 + ConflictsWithOtherMethodNameSuffix);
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
					if (_g3980._g3857._g2884(TypeName, out conditionalConst))
					{
						if (isOverload)
						{
							TypeName = "";
						}
						else if (isMethodCall || isAssignment || isDeclaration)
						{
							conditionalConst._g3909(conditionalConst.ElvaLin_g456 + ConflictsWithMethodNameSuffix);
						}
						else
						{
							TypeName = "";
						}
					}
					else if (_g3980._g3857._g2883(TypeName, out conditionalConst))
					{
						if (isOverload && !conditionalConst.ElvaLin_g586)
						{
							TypeName = "";
						}
						else
						{
							conditionalConst._g3908();
						}
					}
					else if (_g3980._g3857._g2894(TypeName, out field))
					{
						// A field whose name equals the name being resolved is not a clash with
						// itself, so it is skipped.
						if (name != field.ElvaLin_g456 && _g3980._g3857._g2867(argExprs, field._g597))
						{
							if (isOverload)
							{
								TypeName = "";
							}
							else if (isMethodCall || isAssignment || isDeclaration)
							{
								if (!field._g3904 && !field._g3905 && !field.ElvaLin_g3906)
								{
									field._g3908();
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
				_g3925 conditionalConst;
				if (_g3980._g3857._g2883(name, out conditionalConst))
				{
					conditionalConst._g3908();
					return;
				}

				ElvaLin_g3901 field;
				if (_g3980._g3857._g2894(name, out field))
				{
					if (_g3980._g3857._g2867(argExprs, field._g597))
					{
						if (field.ElvaLin_g586)
						{
							field._g3908();
						}
						else if (isMethodCall || isAssignment || isDeclaration)
						{
							if (!field._g3904 && !field._g3905 && !field.ElvaLin_g3906)
							{
								field._g3908();
							}
						}
						else
						{
							// When the field cannot be renamed, the reference gets the suffix
							// through TypeName instead, so the two names still differ.
							if (field._g3904 || field._g3905 || field.ElvaLin_g3906)
							{
								TypeName = name + ConflictsWithOtherMethodNameSuffix;
							}
							else
							{
								field._g3908();
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// This follows the same shape as the method case, but a plain reference to a constant that
		/// cannot be renamed receives the method-name suffix.
		/// </summary>
		public static void ResolveConstantNameConflict(string name, ref string TypeName, bool isAMethodCall)
		{
			if (TypeName.Length > 0)
			{
				if (IsConditionalConstantName(TypeName))
				{
					TypeName = "";
				}
				else if (_g3980._g3857._g2884(TypeName))
				{
					TypeName = "";
				}
				else if (_g3980._g3857._g2893(TypeName))
				{
					TypeName = "";
				}
				else if (_g3980._g3857._g2883(TypeName, out _g3925 conditionalConst))
				{
					if (!isAMethodCall && conditionalConst.ElvaLin_g586)
					{
						conditionalConst._g3908();
					}
					else
					{
						TypeName = "";
					}
				}
				else if (_g3980._g3857._g2894(TypeName))
				{
					TypeName = "";
				}
			}
			else
			{
				_g3925 conditionalConst;
				if (_g3980._g3857._g2883(name, out conditionalConst))
				{
					conditionalConst._g3908();
					return;
				}

				if (_g3980._g3857._g2894(name, out ElvaLin_g3901 field))
				{
					if (field._g3904 || field._g3905 || field.ElvaLin_g3906)
					{
						TypeName = name + ConflictsWithMethodNameSuffix;
					}
					else
					{
						field._g3908();
					}
				}
			}
		}
}
