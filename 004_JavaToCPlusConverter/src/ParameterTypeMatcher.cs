/*
 * Decides whether call arguments fit a method's declared parameter types when choosing among
 * overloads. ReconcileOverlappingOverloads compares same-named overloads and, at each parameter
 * position where they differ, records the other overload's basic type in that parameter's
 * OtherOverloadBasicTypes. ArgumentMatchesParameterType consults an OtherOverloadBasicTypes set on
 * the argument, accepting a numeric or Object conversion only when no listed sibling type fits
 * more closely. HasMismatchedArgument applies that test position by position. Results depend on
 * App flags for VB-style overload rules and for the source and target languages.
 */
using System;
using System.Collections.Generic;

internal static class ParameterTypeMatcher
{
		/// <summary>
		/// Only overloads under the current qualified class whose StartLine to EndLine range
		/// overlaps this method's range are compared. Names compare case-insensitively under VB
		/// rules. Parameters are compared by position up to the shorter list. E.g. for f(int a)
		/// against f(long a), if the two BasicType values differ, each parameter gets the other's
		/// value added. A method compared with itself finds no difference and changes nothing.
		/// </summary>
		public static void ReconcileOverlappingOverloads(DeclaredMethodOrField field, Dictionary<string, List<DeclaredMethodOrField>> methodsByType)
		{
			if (field.Parameters != null && field.Parameters.Count > 0)
			{
				string ns = TypeContext.Instance.QualifiedClassName;
				if (methodsByType.ContainsKey(ns))
				{
					foreach (DeclaredMethodOrField field2 in methodsByType[ns])
					{
						if (field2.Parameters != null && field2.Parameters.Count > 0 && field2.EndLine >= field.StartLine && field2.StartLine <= field.EndLine)
						{
							if ((App.UseVBOverloadRules && string.Equals(field2.Name, field.Name, StringComparison.OrdinalIgnoreCase)) || (!App.UseVBOverloadRules && field2.Name == field.Name))
							{
								// Set when any compared position differs in TypeName or
								// DeclaredType; the static flag is touched only in that case.
								bool missingParamFinalKeywords = false;
								int i;
								for (i = 0; i < field.Parameters.Count; i++)
								{
									if (i == field2.Parameters.Count)
									{
										break;
									}
									if (field.Parameters[i].TypeName != field2.Parameters[i].TypeName || field.Parameters[i].DeclaredType != field2.Parameters[i].DeclaredType)
									{
										missingParamFinalKeywords = true;
										if (field.Parameters[i].BasicType != field2.Parameters[i].BasicType)
										{
											field.Parameters[i].OtherOverloadBasicTypes.Add(field2.Parameters[i].BasicType);
											field2.Parameters[i].OtherOverloadBasicTypes.Add(field.Parameters[i].BasicType);
										}
									}
								}

								if (missingParamFinalKeywords)
								{
									if (App.UseVBOverloadRules)
									{
										field.SetOverloadsDifferInStatic(false);
										field2.SetOverloadsDifferInStatic(false);
									}
									else
									{
										// Outside VB rules both overloads record whether exactly
										// one of them is static; under VB rules both get false.
										bool finalKeyword = field2.IsStatic != field.IsStatic;
										field.SetOverloadsDifferInStatic(finalKeyword);
										field2.SetOverloadsDifferInStatic(finalKeyword);
									}
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// An empty parameter type or argument type never matches. The generic-object parameter
		/// type accepts most value kinds except the ones excluded below, and it accepts everything
		/// when the App.UseVBOverloadRules flag is set.
		/// </summary>
		private static bool ArgumentMatchesParameterType(string parameterType, ArgumentOrParameterType argExpr)
		{
			if (parameterType.Length == 0 || argExpr.TypeName.Length == 0)
			{
				return false;
			}
			if (parameterType == App.SourceObjectTypeName)
			{
				if (App.UseVBOverloadRules)
				{
					return true;
				}

				// Only plain arguments (no array, no type arguments) with a known basic type can
				// be refused by the object parameter; everything else falls through to true.
				if (!argExpr.HasTypeArguments && !argExpr.IsArray && argExpr.BasicType != PrimitiveType.None)
				{
					if (argExpr.BasicType == PrimitiveType.Boolean)
					{
						return false;
					}
					if (argExpr.BasicType == PrimitiveType.Char)
					{
						return false;
					}
					if (!App.TargetIsCSharp && !App.TargetIsVB && !App.TargetIsJava && argExpr.BasicType == PrimitiveType.IntPtr)
					{
						return false;
					}
					if (!App.TargetIsCSharp && !App.TargetIsVB && !App.TargetIsJava && argExpr.BasicType == PrimitiveType.UIntPtr)
					{
						return false;
					}
					if (argExpr.BasicType == PrimitiveType.Date)
					{
						return false;
					}
					if (BasicTypes.HasNoJavaWrapper(argExpr.BasicType))
					{
						return false;
					}
				}

				return true;
			}

			string firstPart;
			string typeArguments;
			string arraySuffix;
			TypeParser.SplitType(parameterType, out firstPart, out typeArguments, out arraySuffix);
			// No base name after splitting: only an Object-typed argument fits.
			if (firstPart.Length == 0)
			{
				if (argExpr.BasicType == PrimitiveType.Object)
				{
					return true;
				}

				return false;
			}

			// An array parameter needs an array argument and the reverse, except for arguments
			// with FitsAnyArray set (null). Likewise, only a parameter with type arguments accepts an
			// argument carrying them.
			if (arraySuffix.Length == 0 && argExpr.IsArray && !argExpr.FitsAnyArray)
			{
				return false;
			}

			if (arraySuffix.Length > 0 && argExpr.IsArray == false)
			{
				return false;
			}

			if (typeArguments.Length == 0 && argExpr.HasTypeArguments)
			{
				// For C# or VB sources, a nullable wrapper argument fits a plain parameter when
				// its first type argument equals the parameter's base name.
				if (App.SourceIsCSharp || App.SourceIsVB)
				{
					if (BasicTypes.IsNullableWrapper(argExpr.TypeName) && TypeArgumentHelper.GetTypeArgument(argExpr.TypeArguments, 0) == firstPart)
					{
						return true;
					}
				}
				return false;
			}

			if (typeArguments.Length > 0 && argExpr.HasTypeArguments == false)
			{
				return false;
			}

			PrimitiveType expectedType = BasicTypes.GetBasicType(firstPart);
			PrimitiveType actualType;
			// Without a DeclaredType the argument's inferred BasicType is used; otherwise the
			// basic type is recomputed from its TypeName.
			if (argExpr.DeclaredType.Length == 0)
			{
				actualType = argExpr.BasicType;
			}
			else
			{
				actualType = BasicTypes.GetBasicType(argExpr.TypeName);
			}

			if (expectedType != PrimitiveType.None && actualType != PrimitiveType.None)
			{
				if (expectedType == actualType)
				{
					return true;
				}
				bool bDontCare;
				if (argExpr.DeclaredType.Length == 0)
				{
					bDontCare = BasicTypes.IsPrimitive(argExpr.BasicType);
				}
				else
				{
					bDontCare = BasicTypes.IsPrimitive(actualType);
				}
				// bDontCare is true when IsPrimitive accepts the argument type. Every branch below
				// accepts a conversion only if no type listed in OtherOverloadBasicTypes fits more
				// closely.
				if (bDontCare)
				{
					if (BasicTypes.IsPrimitive(expectedType))
					{
						return IsIntegerConversionAllowed(expectedType, actualType, argExpr.OtherOverloadBasicTypes);
					}
					// Outside VB rules, a char parameter takes a primitive argument when no
					// overload takes char and an unsigned short would accept the argument.
					if (!App.UseVBOverloadRules && expectedType == PrimitiveType.Char && !ContainsType(PrimitiveType.Char, argExpr.OtherOverloadBasicTypes) && IsIntegerConversionAllowed(PrimitiveType.UnsignedShort, actualType, argExpr.OtherOverloadBasicTypes))
					{
						return true;
					}
				}
				else if (actualType == PrimitiveType.Float)
				{
					// A Float argument reaches here only when IsPrimitive rejected it. It fits a
					// primitive parameter unless another overload has a primitive type the
					// parameter accepts without a cast. It fits char only when no overload takes
					// char or a wide integer type.
					if (BasicTypes.IsPrimitive(expectedType))
					{
						if (!ContainsConvertibleIntegerType(expectedType, argExpr.OtherOverloadBasicTypes))
						{
							return true;
						}
					}
					else if (!App.UseVBOverloadRules && expectedType == PrimitiveType.Char && !ContainsType(PrimitiveType.Char, argExpr.OtherOverloadBasicTypes) && !ContainsWideIntegerType(argExpr.OtherOverloadBasicTypes))
					{
						return true;
					}
				}
				else if (actualType == PrimitiveType.Double)
				{
					// Double adds one more exclusion: an overload taking Float also blocks the
					// match, for primitive, Float and char parameters alike.
					if (BasicTypes.IsPrimitive(expectedType))
					{
						if (!ContainsConvertibleIntegerType(expectedType, argExpr.OtherOverloadBasicTypes) && !ContainsType(PrimitiveType.Float, argExpr.OtherOverloadBasicTypes))
						{
							return true;
						}
					}
					else if (expectedType == PrimitiveType.Float)
					{
						if (!ContainsType(PrimitiveType.Float, argExpr.OtherOverloadBasicTypes))
						{
							return true;
						}
					}
					else if (!App.UseVBOverloadRules && expectedType == PrimitiveType.Char && !ContainsType(PrimitiveType.Char, argExpr.OtherOverloadBasicTypes) && !ContainsWideIntegerType(argExpr.OtherOverloadBasicTypes) && !ContainsType(PrimitiveType.Float, argExpr.OtherOverloadBasicTypes))
					{
						return true;
					}
				}
				else if (actualType == PrimitiveType.Object)
				{
					// An Object argument may fit any known parameter type, each case barring
					// overloads with closer types, Float and Double included. The last branch
					// accepts any other expected type unless an overload already has exactly that
					// type.
					if (BasicTypes.IsPrimitive(expectedType))
					{
						if (!ContainsConvertibleIntegerType(expectedType, argExpr.OtherOverloadBasicTypes) && !ContainsType(PrimitiveType.Float, argExpr.OtherOverloadBasicTypes) && !ContainsType(PrimitiveType.Double, argExpr.OtherOverloadBasicTypes))
						{
							return true;
						}
					}
					else if (expectedType == PrimitiveType.Float)
					{
						if (!ContainsType(PrimitiveType.Float, argExpr.OtherOverloadBasicTypes) && !ContainsType(PrimitiveType.Double, argExpr.OtherOverloadBasicTypes))
						{
							return true;
						}
					}
					else if (expectedType == PrimitiveType.Double)
					{
						if (!ContainsType(PrimitiveType.Double, argExpr.OtherOverloadBasicTypes))
						{
							return true;
						}
					}
					else if (!App.UseVBOverloadRules && expectedType == PrimitiveType.Char)
					{
						if (!ContainsType(PrimitiveType.Char, argExpr.OtherOverloadBasicTypes) && !ContainsWideIntegerType(argExpr.OtherOverloadBasicTypes) && !ContainsType(PrimitiveType.Float, argExpr.OtherOverloadBasicTypes) && !ContainsType(PrimitiveType.Double, argExpr.OtherOverloadBasicTypes))
						{
							return true;
						}
					}
					else if (!ContainsType(expectedType, argExpr.OtherOverloadBasicTypes))
					{
						return true;
					}
				}
			}
			else if (expectedType == PrimitiveType.None)
			{
				// A parameter with no basic type accepts an Object argument outright; when neither
				// side has a basic type, the names are compared.
				if (actualType == PrimitiveType.Object)
				{
					return true;
				}
				if (actualType == PrimitiveType.None)
				{
					// Names match when equal, when IsQualifiedName pairs them, or when the dotted
					// one's last name part equals the other; e.g. parameter "List" and argument
					// "java.util.List", if GetLastNamePart yields "List".
					if (firstPart.Length == argExpr.TypeName.Length)
					{
						if (firstPart == argExpr.TypeName)
						{
							return true;
						}
					}
					else if (firstPart.Length < argExpr.TypeName.Length)
					{
						if (BasicTypes.IsQualifiedName(firstPart, argExpr.TypeName))
						{
							return true;
						}
						if (argExpr.TypeName.IndexOf('.') > -1 && TypeParser.GetLastNamePart(argExpr.TypeName) == firstPart)
						{
							return true;
						}
					}
					else if (firstPart.Length > argExpr.TypeName.Length)
					{
						if (BasicTypes.IsQualifiedName(argExpr.TypeName, firstPart))
						{
							return true;
						}
						if (firstPart.IndexOf('.') > -1 && TypeParser.GetLastNamePart(firstPart) == argExpr.TypeName)
						{
							return true;
						}
					}

					// Failing a name match, both types are looked up by name and type-argument
					// count. The argument fits if it is the same class, or if its direct BaseClass
					// or one of its Interfaces names the parameter class. Ancestors further up are
					// not searched, and a failed lookup gives false.
					int packedModifiersCountSecond = TypeArgumentHelper.CountTypeArguments(typeArguments);
					int packedModifiersCountFirst = TypeArgumentHelper.CountTypeArguments(argExpr.TypeArguments);
					ClassDeclaration refDecl = TypeRegistry.Instance.FindType(firstPart, packedModifiersCountSecond);
					if (refDecl != null)
					{
						ClassDeclaration argDecl = TypeRegistry.Instance.FindType(argExpr.TypeName, packedModifiersCountFirst);
						if (argDecl != null)
						{
							if (refDecl.Name == argDecl.Name)
							{
								return true;
							}

							// The argument's class extends or implements the parameter type.
							if (argDecl.BaseClass != null && argDecl.BaseClass.TypeName == refDecl.Name)
							{
								return true;
							}

							if (argDecl.Interfaces != null)
							{
								foreach (BaseTypeReference implements in argDecl.Interfaces)
								{
									if (implements.TypeName == refDecl.Name)
									{
										return true;
									}
								}
							}

							return false;
						}
					}
				}
			}

			return false;
		}

		/// <summary>
		/// A null set contains nothing.
		/// </summary>
		private static bool ContainsType(PrimitiveType typeToFind, HashSet<PrimitiveType> types)
		{
			if (types != null)
			{
				foreach (var type in types)
				{
					if (type == typeToFind)
					{
						return true;
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Only these five integer kinds count; used to keep a char parameter from taking a Float,
		/// Double or Object argument when another overload takes one of them.
		/// </summary>
		private static bool ContainsWideIntegerType(HashSet<PrimitiveType> types)
		{
			if (types != null)
			{
				foreach (var type in types)
				{
					if (type == PrimitiveType.UnsignedShort || type == PrimitiveType.Int || type == PrimitiveType.UnsignedInt || type == PrimitiveType.Long || type == PrimitiveType.UnsignedLong)
					{
						return true;
					}
				}
			}

			return false;
		}

		/// <summary>
		/// True if another overload has a primitive type that the expected type accepts without a
		/// cast; that blocks a Float, Double or Object argument from matching.
		/// </summary>
		private static bool ContainsConvertibleIntegerType(PrimitiveType expectedType, HashSet<PrimitiveType> types)
		{
			if (types != null)
			{
				foreach (var type in types)
				{
					if (BasicTypes.IsPrimitive(type) && BasicTypes.AcceptsWithoutCast(expectedType, type))
					{
						return true;
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Refuses the conversion when some other overload's type t is at least as wide as actual
		/// (GetNarrower(t, actual) is actual) and expected also accepts t. E.g. expected Long,
		/// actual Int, other overload Int: GetNarrower gives Int, so if Long accepts Int, the Long
		/// parameter is refused.
		/// </summary>
		private static bool IsIntegerConversionAllowed(PrimitiveType expectedType, PrimitiveType actualType, HashSet<PrimitiveType> expectedSignedToUnsignedTypes)
		{
			if (BasicTypes.AcceptsWithoutCast(expectedType, actualType))
			{
				if (expectedSignedToUnsignedTypes != null)
				{
					foreach (var type in expectedSignedToUnsignedTypes)
					{
						if (BasicTypes.IsPrimitive(type) && BasicTypes.GetNarrower(type, actualType) == actualType && BasicTypes.AcceptsWithoutCast(expectedType, type))
						{
							return false;
						}
					}
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// Returns true at the first position whose trimmed parameter type the matching argument
		/// does not fit; blank parameter types count as fitting. For a varargs method only the
		/// first fixedParameterCount positions are checked. argExprs is indexed by the same i, so
		/// it needs at least as many entries as positions checked.
		/// </summary>
		public static bool HasMismatchedArgument(string[] parameterTypes, int fixedParameterCount, DeclaredMember method, List<ArgumentOrParameterType> argExprs)
		{
			for (int i = 0; i < parameterTypes.Length; ++i)
			{
				if (method.IsVarArgs && i >= fixedParameterCount)
				{
					break;
				}

				string argExpr = parameterTypes[i].Trim();
				if (argExpr.Length > 0)
				{
					if (!ArgumentMatchesParameterType(argExpr, argExprs[i]))
					{
						return true;
					}
				}
			}
			return false;
		}
}
