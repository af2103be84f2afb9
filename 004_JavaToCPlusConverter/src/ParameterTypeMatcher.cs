using System;
using System.Collections.Generic;

/// <summary>
/// Decides whether call arguments fit parameter types, for choosing between overloads.
/// </summary>
internal static class ParameterTypeMatcher
{
		/// <summary>
		/// Overloads with the same name whose position ranges overlap, within the current
		/// namespace, are linked parameter by parameter. Each records the other's type where the
		/// two differ, and both overloads get the same flag value.
		/// </summary>
		public static void ReconcileOverlappingOverloads(ElvaLin_g3901 field, Dictionary<string, List<ElvaLin_g3901>> methodsByType)
		{
			if (field._g597 != null && field._g597.Count > 0)
			{
				string ns = Copyright_LorriVik_g3856._g3857._g2719;
				if (methodsByType.ContainsKey(ns))
				{
					foreach (ElvaLin_g3901 field2 in methodsByType[ns])
					{
						// The two range tests are an interval-overlap check between the stored
						// start and end positions of the two methods.
						if (field2._g597 != null && field2._g597.Count > 0 && field2.ElvaLin_g596 >= field._g183 && field2._g183 <= field.ElvaLin_g596)
						{
							if ((App.UseVBOverloadRules && string.Equals(field2.ElvaLin_g456, field.ElvaLin_g456, StringComparison.OrdinalIgnoreCase)) || (!App.UseVBOverloadRules && field2.ElvaLin_g456 == field.ElvaLin_g456))
							{
								bool missingParamFinalKeywords = false;
								int i;
								for (i = 0; i < field._g597.Count; i++)
								{
									// The comparison stops at the shorter parameter list, so extra
									// parameters are never compared.
									if (i == field2._g597.Count)
									{
										break;
									}
									if (field._g597[i]._g192 != field2._g597[i]._g192 || field._g597[i]._g194 != field2._g597[i]._g194)
									{
										missingParamFinalKeywords = true;
										if (field._g597[i].ElvaLin_g556 != field2._g597[i].ElvaLin_g556)
										{
											field._g597[i]._g555.Add(field2._g597[i].ElvaLin_g556);
											field2._g597[i]._g555.Add(field._g597[i].ElvaLin_g556);
										}
									}
								}

								if (missingParamFinalKeywords)
								{
									if (App.UseVBOverloadRules)
									{
										field._g602(false);
										field2._g602(false);
									}
									else
									{
										bool finalKeyword = field2._g180 != field._g180;
										field._g602(finalKeyword);
										field2._g602(finalKeyword);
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
		/// when the App._g25 flag is set.
		/// </summary>
		private static bool ArgumentMatchesParameterType(string parameterType, ElvaLin_g3811 argExpr)
		{
			if (parameterType.Length == 0 || argExpr._g192.Length == 0)
			{
				return false;
			}
			if (parameterType == App.SourceObjectTypeName)
			{
				if (App.UseVBOverloadRules)
				{
					return true;
				}

				if (!argExpr._g552 && !argExpr._g553 && argExpr.ElvaLin_g556 != PrimitiveType.None)
				{
					if (argExpr.ElvaLin_g556 == PrimitiveType.Boolean)
					{
						return false;
					}
					if (argExpr.ElvaLin_g556 == PrimitiveType.Char)
					{
						return false;
					}
					if (!App.TargetIsCSharp && !App.TargetIsVB && !App.TargetIsJava && argExpr.ElvaLin_g556 == PrimitiveType.IntPtr)
					{
						return false;
					}
					if (!App.TargetIsCSharp && !App.TargetIsVB && !App.TargetIsJava && argExpr.ElvaLin_g556 == PrimitiveType.UIntPtr)
					{
						return false;
					}
					if (argExpr.ElvaLin_g556 == PrimitiveType.Date)
					{
						return false;
					}
					if (BasicTypes.HasNoJavaWrapper(argExpr.ElvaLin_g556))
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
			if (firstPart.Length == 0)
			{
				if (argExpr.ElvaLin_g556 == PrimitiveType.Object)
				{
					return true;
				}

				return false;
			}

			// An array parameter needs an array argument and the reverse, except for arguments
			// with _g558 set (null). Likewise, only a parameter with type arguments accepts an
			// argument carrying them.
			if (arraySuffix.Length == 0 && argExpr._g553 && !argExpr._g558)
			{
				return false;
			}

			if (arraySuffix.Length > 0 && argExpr._g553 == false)
			{
				return false;
			}

			if (typeArguments.Length == 0 && argExpr._g552)
			{
				if (App.SourceIsCSharp || App.SourceIsVB)
				{
					if (BasicTypes.IsNullableWrapper(argExpr._g192) && TypeArgumentHelper.GetTypeArgument(argExpr.ElvaLin_g551, 0) == firstPart)
					{
						return true;
					}
				}
				return false;
			}

			if (typeArguments.Length > 0 && argExpr._g552 == false)
			{
				return false;
			}

			PrimitiveType expectedType = BasicTypes.GetBasicType(firstPart);
			PrimitiveType actualType;
			if (argExpr._g194.Length == 0)
			{
				actualType = argExpr.ElvaLin_g556;
			}
			else
			{
				actualType = BasicTypes.GetBasicType(argExpr._g192);
			}

			if (expectedType != PrimitiveType.None && actualType != PrimitiveType.None)
			{
				if (expectedType == actualType)
				{
					return true;
				}
				bool bDontCare;
				if (argExpr._g194.Length == 0)
				{
					bDontCare = BasicTypes.IsPrimitive(argExpr.ElvaLin_g556);
				}
				else
				{
					bDontCare = BasicTypes.IsPrimitive(actualType);
				}
				if (bDontCare)
				{
					if (BasicTypes.IsPrimitive(expectedType))
					{
						// Integer to integer fits only when the widening is allowed and no other
						// overload claims a closer integer type. For example, with another
						// overload taking the same type, the conversion is rejected.
						return IsIntegerConversionAllowed(expectedType, actualType, argExpr._g555);
					}
					if (!App.UseVBOverloadRules && expectedType == PrimitiveType.Char && !ContainsType(PrimitiveType.Char, argExpr._g555) && IsIntegerConversionAllowed(PrimitiveType.UnsignedShort, actualType, argExpr._g555))
					{
						return true;
					}
				}
				else if (actualType == PrimitiveType.Float)
				{
					if (BasicTypes.IsPrimitive(expectedType))
					{
						if (!ContainsConvertibleIntegerType(expectedType, argExpr._g555))
						{
							return true;
						}
					}
					else if (!App.UseVBOverloadRules && expectedType == PrimitiveType.Char && !ContainsType(PrimitiveType.Char, argExpr._g555) && !ContainsWideIntegerType(argExpr._g555))
					{
						return true;
					}
				}
				else if (actualType == PrimitiveType.Double)
				{
					if (BasicTypes.IsPrimitive(expectedType))
					{
						if (!ContainsConvertibleIntegerType(expectedType, argExpr._g555) && !ContainsType(PrimitiveType.Float, argExpr._g555))
						{
							return true;
						}
					}
					else if (expectedType == PrimitiveType.Float)
					{
						if (!ContainsType(PrimitiveType.Float, argExpr._g555))
						{
							return true;
						}
					}
					else if (!App.UseVBOverloadRules && expectedType == PrimitiveType.Char && !ContainsType(PrimitiveType.Char, argExpr._g555) && !ContainsWideIntegerType(argExpr._g555) && !ContainsType(PrimitiveType.Float, argExpr._g555))
					{
						return true;
					}
				}
				else if (actualType == PrimitiveType.Object)
				{
					if (BasicTypes.IsPrimitive(expectedType))
					{
						if (!ContainsConvertibleIntegerType(expectedType, argExpr._g555) && !ContainsType(PrimitiveType.Float, argExpr._g555) && !ContainsType(PrimitiveType.Double, argExpr._g555))
						{
							return true;
						}
					}
					else if (expectedType == PrimitiveType.Float)
					{
						if (!ContainsType(PrimitiveType.Float, argExpr._g555) && !ContainsType(PrimitiveType.Double, argExpr._g555))
						{
							return true;
						}
					}
					else if (expectedType == PrimitiveType.Double)
					{
						if (!ContainsType(PrimitiveType.Double, argExpr._g555))
						{
							return true;
						}
					}
					else if (!App.UseVBOverloadRules && expectedType == PrimitiveType.Char)
					{
						if (!ContainsType(PrimitiveType.Char, argExpr._g555) && !ContainsWideIntegerType(argExpr._g555) && !ContainsType(PrimitiveType.Float, argExpr._g555) && !ContainsType(PrimitiveType.Double, argExpr._g555))
						{
							return true;
						}
					}
					else if (!ContainsType(expectedType, argExpr._g555))
					{
						return true;
					}
				}
			}
			else if (expectedType == PrimitiveType.None)
			{
				if (actualType == PrimitiveType.Object)
				{
					return true;
				}
				if (actualType == PrimitiveType.None)
				{
					// These are user types. They match on the same name, on a qualified name whose
					// last part is equal, or on a class, base class or implemented interface in
					// that order.
					if (firstPart.Length == argExpr._g192.Length)
					{
						if (firstPart == argExpr._g192)
						{
							return true;
						}
					}
					else if (firstPart.Length < argExpr._g192.Length)
					{
						if (BasicTypes.IsQualifiedName(firstPart, argExpr._g192))
						{
							return true;
						}
						if (argExpr._g192.IndexOf('.') > -1 && TypeParser.GetLastNamePart(argExpr._g192) == firstPart)
						{
							return true;
						}
					}
					else if (firstPart.Length > argExpr._g192.Length)
					{
						if (BasicTypes.IsQualifiedName(argExpr._g192, firstPart))
						{
							return true;
						}
						if (firstPart.IndexOf('.') > -1 && TypeParser.GetLastNamePart(firstPart) == argExpr._g192)
						{
							return true;
						}
					}

					int packedModifiersCountSecond = TypeArgumentHelper.CountTypeArguments(typeArguments);
					int packedModifiersCountFirst = TypeArgumentHelper.CountTypeArguments(argExpr.ElvaLin_g551);
					ElvaLin_g3921 refDecl = _g3980._g3857._g2855(firstPart, packedModifiersCountSecond);
					if (refDecl != null)
					{
						ElvaLin_g3921 argDecl = _g3980._g3857._g2855(argExpr._g192, packedModifiersCountFirst);
						if (argDecl != null)
						{
							if (refDecl._g604 == argDecl._g604)
							{
								return true;
							}

							// The argument's class extends or implements the parameter type.
							if (argDecl._g613 != null && argDecl._g613._g198 == refDecl._g604)
							{
								return true;
							}

							if (argDecl._g614 != null)
							{
								foreach (_g195 implements in argDecl._g614)
								{
									if (implements._g198 == refDecl._g604)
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
		/// The conversion is refused when a linked integer type lies between actual and expected
		/// and also converts, because that overload fits better.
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
		/// Only the fixed parameters of a variable-argument method are checked. Blank parameter
		/// types count as matching. argExprs must hold at least as many entries as are checked.
		/// </summary>
		public static bool HasMismatchedArgument(string[] parameterTypes, int fixedParameterCount, ElvaLin_g176 method, List<ElvaLin_g3811> argExprs)
		{
			for (int i = 0; i < parameterTypes.Length; ++i)
			{
				if (method._g184 && i >= fixedParameterCount)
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
