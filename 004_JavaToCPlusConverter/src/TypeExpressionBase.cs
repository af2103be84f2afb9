/*
 * Extends TypeExpressionData with helpers that extract the element type from an array or generic
 * type expression, resolve a converted type name against the TypeRegistry, and gather member
 * replacement rules for a type. They read and rewrite the inherited OriginalTypeName,
 * OriginalTypeArguments, ConvertedTypeName and ConvertedTypeArguments. So a ResolveDeclaration
 * call changes what later GetInnerTypeParts calls return.
 */
using System;
using System.Collections.Generic;

internal abstract class TypeExpressionBase : TypeExpressionData
{
		/// <summary>
		/// For an array type, the outputs are the whole original or converted name and type
		/// arguments with no array suffix, and typeText is not read. For a generic type, the
		/// element type taken from its type arguments is split instead. If typeText ends in several
		/// bracket groups, one level is unwrapped per group. Anything else returns false with empty
		/// outputs.
		/// </summary>
		public bool GetInnerTypeParts(string typeText, bool reserved, out string typeName, out string genericArgs, out string arraySuffix, bool useOriginalType = false)
		{
			if (IsArrayType)
			{
				if (useOriginalType)
				{
					typeName = OriginalTypeName;
					genericArgs = OriginalTypeArguments;
					arraySuffix = "";
				}
				else
				{
					typeName = ConvertedTypeName;
					genericArgs = ConvertedTypeArguments;
					arraySuffix = "";
				}
				return true;
			}

			if (IsGenericType && ConvertedTypeArguments.Length > 0)
			{
				string genericTypeName;
				if (useOriginalType)
				{
					genericTypeName = TypeArgumentHelper.GetElementType(OriginalTypeArguments);
				}
				else
				{
					genericTypeName = TypeArgumentHelper.GetElementType(ConvertedTypeArguments);
				}

				if (genericTypeName.Length > 0)
				{
					try
					{
						// Counts "][" joins in the trailing array text: "[][]" has one join, so
						// two levels.
						int rightBracketCount = 1;
						if (StringHelper.EndsWithChar(typeText, ']'))
						{
							int argsIndex = BracketHelper.FindArrayStart(typeText, typeText.Length - 1);
							if (argsIndex > -1)
							{
								string trailingBrackets = typeText.Substring(argsIndex);
								rightBracketCount = 1 + CodeText.CountOccurrences(trailingBrackets, "][");
							}
						}

						if (rightBracketCount == 1)
						{
							TypeParser.SplitType(genericTypeName, out typeName, out genericArgs, out arraySuffix);
						}
						else
						{
							typeName = "";
							genericArgs = "";
							arraySuffix = "";
							string type = genericTypeName;
							// Each level strips an array suffix or, failing that, descends into
							// the type arguments; a plain type stops the loop early with its last
							// split kept.
							for (int i = 1; i <= rightBracketCount; ++i)
							{
								TypeParser.SplitType(type, out typeName, out genericArgs, out arraySuffix);
								if (i < rightBracketCount)
								{
									if (arraySuffix.Length > 0)
									{
										type = typeName + genericArgs;
									}
									else if (genericArgs.Length > 0)
									{
										type = TypeArgumentHelper.GetElementType(genericArgs);
									}
									else
									{
										break;
									}
								}
							}
						}
						return true;
					}
					catch
					{
						// Any exception while splitting falls back to the unsplit element type.
						typeName = genericTypeName;
						genericArgs = "";
						arraySuffix = "";
						return true;
					}
				}
			}

			typeName = "";
			genericArgs = "";
			arraySuffix = "";
			return false;
		}

		/// <summary>
		/// Replaces OriginalTypeName and its type arguments with what GetOwnTypeWithParameters
		/// returns, unless that is empty or its type argument's element type is the original name
		/// itself. Returns true only when a replacement was made.
		/// </summary>
		private bool ResolveOriginalTypeName()
		{
			string typeName = TypeContext.Instance.GetOwnTypeWithParameters(OriginalTypeName);
			if (typeName.Length > 0)
			{
				TypeParser.SplitType(typeName, out String typeNameResult, out String genericArgsTest, out _);
				if (!(genericArgsTest.Length > 0 && (OriginalTypeName == TypeArgumentHelper.GetElementType(genericArgsTest))))
				{
					this.OriginalTypeName = typeNameResult;
					if (genericArgsTest.Length > 0)
					{
						if (App.NormalizeTypeArguments)
						{
							OriginalTypeArguments = TypeArgumentHelper.Normalize(genericArgsTest);
						}
						else
						{
							OriginalTypeArguments = genericArgsTest;
						}
					}
					return true;
				}
			}
			return false;
		}

		protected void ResolveDeclaration(out ClassDeclaration refDecl, out bool contextResolved)
		{
			// A registry hit rewrites ConvertedTypeName to the declaration's Name. Otherwise the
			// name is converted again from a resolved original name, and it is left unchanged if
			// that also fails.
			contextResolved = TypeRegistry.Instance.TryFindType(ConvertedTypeName, TypeArgumentCount, out refDecl);
			if (contextResolved)
			{
				ConvertedTypeName = refDecl.Name;
			}
			else if (ResolveOriginalTypeName())
			{
				ConvertedTypeName = JavaToCPlusConverter.JavaTypeConversion.ConvertType(OriginalTypeName);
			}
		}

		/// <summary>
		/// When App._g5 is set, or no original type is replaced by baseTypeName, rules come
		/// straight from MemberReplacements for the given name. Otherwise the rules of every listed
		/// original type are combined, and baseTypeName's own rules are not looked up.
		/// </summary>
		public static List<MemberReplacementRule> GetMemberMappings(string baseTypeName, string typeArguments, BaseTypeReference context)
		{
			if (App._g5)
			{
				return MemberReplacements.GetForType(baseTypeName, typeArguments, context);
			}

			List<string> typeVariations = TypeReplacements.GetOriginalTypesReplacedBy(baseTypeName, typeArguments);
			if (typeVariations.Count > 0)
			{
				List<MemberReplacementRule> memberMappingsCombined = new List<MemberReplacementRule>();
				foreach (string typeName in typeVariations)
				{
					List<MemberReplacementRule> memberMappings = null;
					if (StringHelper.EndsWithChar(typeName, '>'))
					{
						// A generic entry such as "Map<K, V>" is split at its first '<' into "Map"
						// and "<K, V>"; an entry ending in '>' with no '<' adds no rules.
						int genericArgsIndex = typeName.IndexOf('<');
						if (genericArgsIndex > -1)
						{
							string typeNamePart = typeName.Substring(0, genericArgsIndex).TrimEnd();
							string typeArgs = typeName.Substring(genericArgsIndex);
							memberMappings = MemberReplacements.GetForType(typeNamePart, typeArgs, context);
						}
					}
					else
					{
						memberMappings = MemberReplacements.GetForType(typeName, "", context);
					}
					if (memberMappings != null)
					{
						memberMappingsCombined.AddRange(memberMappings);
					}
				}
				return memberMappingsCombined;
			}
			else
			{
				return MemberReplacements.GetForType(baseTypeName, typeArguments, context);
			}
		}
}
