/*
 * Classifies one VB type reference when an instance is built, then rewrites occurrences of
 * elements of that type inside a statement string. The constructor applies aliases, can turn
 * arrays into List types, looks the type up among standard, solution and library types, and sets
 * flags for string, enum, nullable, iterator and container kinds, partly by walking base types
 * through gatherSubTypesForBase and gatherSubTypes. It may also build child TypeHelper instances
 * for an array element, a namespace element or an indexed element. The static TypeConvert then
 * edits the text between pos and posEnd, follows those children through index brackets via
 * decomposeVBElementFromPrefix, and picks a conversion from the flags. One static flag, shared by
 * all instances, keeps populateTypedAlias from recursing into its own type.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// TypeName, NamespaceName, ArrayStr, TypeDataNodes and the other shared values come from
/// TypeInfoBase. An instance is meant to be fully set up by its constructor before TypeConvert
/// reads it.
/// </summary>
internal sealed class TypeHelper : TypeInfoBase
{
	/// <summary>
	/// Built at the very end of the constructor from the final TypeName, NamespaceName and
	/// ArrayStr, so it sees any alias or array-to-list change. TypeConvert calls its Convert before
	/// anything else on each step.
	/// </summary>
	private readonly TypeNameConverter typeNameConverter;

	/// <summary>
	/// At most one of these two is set, because only one branch of the definition lookup runs.
	/// TryGetTypeDefinition returns the solution one first.
	/// </summary>
	private readonly TypeDefinition solutionTypeDefinition;
	private readonly TypeDefinition libraryTypeDefinition;

	/// <summary>
	/// When GenericTypeConverter.TryConvert succeeds with these, TypeConvert returns at once and
	/// skips every later conversion step.
	/// </summary>
	private readonly List<GenericTypeInfo> genericTypeInfos;

	/// <summary>
	/// Passed on to ConvertArrayTypeElement, where a true value stops the ".Length" rewrite.
	/// </summary>
	private readonly bool isPlainFunctionCallElement;
	private readonly bool isStringType;
	private readonly bool isCharType;
	private readonly bool isNumericType;
	private readonly bool isStructType;
	private readonly bool isNullableType;
	private readonly bool isStringBuilderType;
	private readonly bool isObjectType;
	private readonly bool isTypeInfoType;
	private readonly bool isVbCollectionType;

	/// <summary>
	/// Filled only when the type is a solution type node; otherwise it stays null and is passed as
	/// null to ConvertGenericParameters.
	/// </summary>
	private readonly List<string> genericParameterNames;

	/// <summary>
	/// True only when the type had an array part and Options.Current.ConvertArraysToLists is on. In
	/// that case IsArray is cleared, so the array path in TypeConvert is not taken and
	/// ConvertArrayListType is used instead.
	/// </summary>
	private readonly bool isArrayConvertedToList;
	private readonly bool isForEachVariable;
	/// <summary>
	/// True for arrays, user library types and strings, as worked out at the end of the
	/// constructor.
	/// </summary>
	private readonly bool needsElementConversion;

	/// <summary>
	/// These are not readonly because gatherSubTypes sets them, and a readonly field can only be
	/// assigned inside a constructor. Flags are only ever set to true. Since the type and all its
	/// bases are visited, several can end up true, and TypeConvert's else-if chain then uses the
	/// first one in its own order.
	/// </summary>
	private bool isDisposableType;
	private bool isComplexType;
	private bool isSpecialNamedType;
	private bool isMapType;
	private bool isVectorType;
	private bool isListType;
	private bool isDequeType;
	private bool isStackType;
	private bool isSetType;
	private bool isUnorderedSetType;
	private bool isTupleType;

	/// <summary>
	/// The same type without its array part. It is built only when ArrayStr is non-empty and is
	/// returned by decomposeVBElementFromPrefix once an index of full rank has been read.
	/// </summary>
	private TypeHelper arrayElementType;
	/// <summary>
	/// Set by populateTypedAlias for a namespace element that names a library type. TypeConvert
	/// continues into it after any bracket that follows the element.
	/// </summary>
	private TypeHelper namespaceElementType;
	/// <summary>
	/// Set by populateTypedAlias from the first TypeDataNode. TypeConvert continues into it only
	/// after a non-empty index bracket.
	/// </summary>
	private TypeHelper indexedElementType;

	public readonly bool IsDeclaredAsPointer;
	public readonly bool HasTypeDefinition;
	public readonly bool IsUnknownType;
	public readonly bool IsIteratorType;

	/// <summary>
	/// Static, so its value is shared by every instance. populateTypedAlias raises it while
	/// building indexedElementType, which stops the nested constructors from entering that branch
	/// again.
	/// </summary>
	private static bool isResolvingIndexedElementType;

	/// <summary>
	/// Set only for System.Nullable, from the bracketed part of NamespaceName, and handed to
	/// TransformTypeArgumentToNullable.
	/// </summary>
	private readonly string nullableInnerType = "";
	/// <summary>
	/// Stays OtherType unless the iterator checks in the constructor find a keys, values or
	/// dictionary case.
	/// </summary>
	private readonly ContainerKind iteratorContainerKind = ContainerKind.OtherType;
	/// <summary>
	/// Not readonly because TypeConvert passes it by ref to ConvertIteratorType, so a value written
	/// there stays on this instance.
	/// </summary>
	private string iteratorTypeArguments = "";

	/// <summary>
	/// Steps run in this order: alias resolution, namespace and array data, array-to-list or
	/// declaration lookup, standard-type check, kind and library lookup, unknown-type registration,
	/// iterator and container flags, then child helpers. Later steps read flags set by earlier
	/// ones. statementIsDim only affects whether a solution type of another kind is marked unknown.
	/// </summary>
	public TypeHelper(string vbTypeName, string typeName, string vbNamespaceName, string arrayPart, bool isPlainFunctionCallElement, bool isForEachVariable, bool isKeysIteration, bool isValuesIteration, ConversionContext context, bool StatementIsDeclaredAsPointer, bool statementIsDim)
	{
		IsDeclaredAsPointer = StatementIsDeclaredAsPointer;

		// When an alias is found, it replaces both typeName and vbNamespaceName before they are
		// stored, so every later lookup uses the alias.
		if (TypeAliases.TryResolve(vbTypeName, vbNamespaceName, out string aliasTypeName, out string aliasNamespaceName))
		{
			typeName = aliasTypeName;
			vbNamespaceName = aliasNamespaceName;
		}

		TypeName = typeName;
		VbTypeName = vbTypeName;
		VbNamespaceName = vbNamespaceName;

		Context = context;

		// NamespaceName and NamespaceCount are derived here only when a VB namespace is present.
		// NamespaceCount is later used as the level count in every type lookup.
		if (vbNamespaceName.Length > 0)
		{
			NamespaceName = NamespaceConverter.ToNamespaceName(vbNamespaceName);
			NamespaceCount = NamespaceHelper.CountLevels(NamespaceName);
		}

		if (arrayPart.Length > 0)
		{
			IsArray = true;
			ArrayStr = arrayPart;
			// The rank is the number of '[' characters, so an ArrayStr of "[][]" gives ArrayRank
			// 2.
			ArrayRank = StringHelper.CountChar(ArrayStr, '[');
		}

		isArrayConvertedToList = ArrayStr.Length > 0 && Options.Current.ConvertArraysToLists;

		string typeCSNamespaceStr;
		string namespaceTypeName;
		TypeNode typeNode;
		TypeNameNode typeNameNode;

		if (isArrayConvertedToList)
		{
			typeCSNamespaceStr = "System.Collections.Generic.List";
			typeNode = null;
			typeNameNode = null;
			namespaceTypeName = "";

			// The shared context is reset before the array part is rewritten as a List type.
			Context.Reset();

			// The five values are copied into locals, converted together by reference, and then
			// written back in one go.
			string convertedArrayStr = ArrayStr;
			string convertedTypeName = TypeName;
			string convertedVbTypeName = VbTypeName;
			string convertedNamespaceName = NamespaceName;
			string convertedVbNamespaceName = VbNamespaceName;
			TypeConverter.ConvertArrayToList(ref convertedArrayStr, ref convertedTypeName, ref convertedVbTypeName, ref convertedNamespaceName, ref convertedVbNamespaceName);
			ArrayStr = convertedArrayStr;
			TypeName = convertedTypeName;
			VbTypeName = convertedVbTypeName;
			NamespaceName = convertedNamespaceName;
			VbNamespaceName = convertedVbNamespaceName;

			// From here on, the value is treated as a single non-array List type, so no array
			// element helper is needed for the array part.
			NamespaceCount = 1;
			IsArray = false;
			ArrayRank = 0;
		}
		else
		{
			// Fills the solution node, the type-name node, the full C# name and the namespace type
			// name that the rest of the constructor branches on.
			GetTypeDeclaration(StatementIsDeclaredAsPointer, out typeNode, out typeNameNode, out typeCSNamespaceStr, out namespaceTypeName);
		}

		BaseTypeNode baseTypeNode = null;

		// The base type and generic parameter names exist only for solution types; for every other
		// type, baseTypeNode stays null and the base walk gets nothing to follow.
		if (typeNode != null)
		{
			baseTypeNode = typeNode.BaseType;
			genericParameterNames = SolutionTypes.Instance.GetGenericParameterNames(typeNode.FullName);
		}

		genericTypeInfos = GetGenericTypeInfos(VbTypeName, VbNamespaceName, baseTypeNode);

		this.isPlainFunctionCallElement = isPlainFunctionCallElement;

		StandardType standardType;

		// A solution type is never treated as a standard type. For other types, the full C# name
		// is used when there is one, and the short TypeName otherwise.
		if (typeNode != null)
		{
			standardType = StandardType.None;
		}
		else
		{
			if (typeCSNamespaceStr.Length > 0)
			{
				standardType = StandardTypes.FromFullName(typeCSNamespaceStr);
			}
			else
			{
				standardType = StandardTypes.FromName(TypeName);
			}

			if (standardType == StandardType.None)
			{
				// A Nullable whose namespace part is present is flagged here, and its bracketed
				// inner type is converted once and stored for TypeConvert.
				if (typeCSNamespaceStr.Length > 0 && typeCSNamespaceStr == "System.Nullable" && NamespaceName.Length > 0)
				{
					isNullableType = true;
					string innerTypeName = BracketHelper.GetBracketedContents(NamespaceName, 0);

					nullableInnerType = TypeConverter.ConvertNullableInnerType(innerTypeName, NamespaceName, false);
				}
			}
			else
			{
				// Numeric standard types get only isNumericType. Among the other standard types,
				// only String, Char and Object set a flag.
				isNumericType = StandardTypes.IsNumeric(standardType);

				if (!isNumericType)
				{
					switch (standardType)
					{
						case StandardType.String:
							isStringType = true;
							break;
						case StandardType.Char:
							isCharType = true;
							break;
						case StandardType.Object:
							isObjectType = true;
							break;
					}
				}
			}
		}

		bool typeIsNodeType = false;

		// Strings and objects skip all of the kind, library and definition lookups below, so they
		// never get TypeDataNodes or a definition here.
		if (!isObjectType && !isStringType)
		{
			if (typeCSNamespaceStr.Length > 0)
			{
				typeIsNodeType = StandardTypes.IsKnownFrameworkType(typeCSNamespaceStr);
			}

			// The kind comes from the type-name node first, then the solution node, and otherwise
			// from a lookup of the name as an enum. A known framework type found through the
			// type-name node gets no kind flag.
			if (typeNameNode != null)
			{
				if (!typeIsNodeType)
				{
					switch (typeNameNode.Kind)
					{
						case TypeKind.DotNetStructType:
							isStructType = true;
							break;
						case TypeKind.EnumType:
							IsEnum = true;
							break;
						default:
							IsUnknownType = !TypeNameMapper.IsKnownType(TypeName);
							break;
					}
				}
			}
			else if (typeNode != null)
			{
				switch (typeNode.Kind)
				{
					case TypeKind.DotNetStructType:
						isStructType = true;
						break;
					case TypeKind.EnumType:
						IsEnum = true;
						break;
					default:
						if (!statementIsDim)
						{
							IsUnknownType = !TypeNameMapper.IsKnownType(TypeName);
						}
						break;
				}
			}
			else
			{
				IsEnum = EnumHelper.IsEnumType(TypeName, out string typeFullNodeName);

				if (!IsEnum)
				{
					IsUnknownType = !TypeNameMapper.IsKnownType(TypeName);

					// The VB collection case applies only to a name with no namespace part. It
					// also marks the type as a user library type, which keeps it out of the
					// TypeDataNodes lookup below.
					if (VbNamespaceName.Length == 0 && CollectionTypes.IsVbCollection(VbTypeName))
					{
						IsUserLibraryType = true;
						isVbCollectionType = true;
					}
				}
			}

			if (!IsEnum && !typeIsNodeType && !isNullableType && !isVbCollectionType)
			{
				if (typeCSNamespaceStr.Length > 0)
				{
					// The lookup tries the full C# name first, then the namespace type name, then
					// the solution node. IsUserLibraryType then holds only when that lookup
					// returned at least one node.
					TypeDataNodes = LibraryTypes.Instance.GetTypeDataNodesByFullName(typeCSNamespaceStr, NamespaceCount);
				}
				else if (namespaceTypeName.Length > 0)
				{
					TypeDataNodes = LibraryTypes.Instance.GetTypeDataNodesByNamespace(namespaceTypeName, NamespaceCount);
				}
				else if (typeNode != null)
				{
					TypeDataNodes = SolutionTypes.Instance.GetTypeDataNodes(typeNode.FullName, NamespaceCount);
				}

				IsUserLibraryType = TypeDataNodes != null && TypeDataNodes.Count > 0;
			}

			// A definition is looked for only when no earlier classification applied. If there is
			// no C# or namespace name, the solution is searched by VbTypeName.
			if (!typeIsNodeType && !IsUserLibraryType && !IsEnum && !isNullableType && !isStructType)
			{
				if (typeCSNamespaceStr.Length > 0)
				{
					libraryTypeDefinition = LibraryTypes.Instance.FindTypeDefinitionByFullName(typeCSNamespaceStr, NamespaceCount);
					HasTypeDefinition = libraryTypeDefinition != null;
				}
				else if (namespaceTypeName.Length > 0)
				{
					libraryTypeDefinition = LibraryTypes.Instance.FindTypeDefinitionByNamespace(namespaceTypeName, NamespaceCount);
					HasTypeDefinition = libraryTypeDefinition != null;
				}
				else
				{
					solutionTypeDefinition = SolutionTypes.Instance.FindTypeDefinition(VbTypeName, NamespaceCount);
					HasTypeDefinition = solutionTypeDefinition != null;
				}
			}
		}

		// Names with no C# full name that are not already known are registered only at conversion
		// level -1. They are registered with their namespace level count, or 0 when there is no
		// namespace.
		if (typeCSNamespaceStr.Length == 0 && Context.ConversionLevel == -1 && !KnownTypeNames.Instance.Contains(TypeName))
		{
			if (NamespaceName.Length > 0)
			{
				UnknownTypes.Register(TypeName, NamespaceCount);
			}
			else
			{
				UnknownTypes.Register(TypeName, 0);
			}
		}

		this.isForEachVariable = isForEachVariable;

		if (!isStringType && !isNullableType && !HasTypeDefinition && !IsEnum)
		{
			// A pointer declaration is never an iterator. Otherwise a for-each variable, or a type
			// or namespace name ending in "::const_iterator", counts as one.
			IsIteratorType = !StatementIsDeclaredAsPointer && (isForEachVariable || StringExtensions.EndsWithOrdinal(TypeName, "::const_iterator") || StringExtensions.EndsWithOrdinal(NamespaceName, "::const_iterator"));

			if (IsIteratorType)
			{
				// The checks run in priority order: keys iteration, values iteration, a for-each
				// over KeyValuePair, then a std::map or std::unordered_map name. If none matches,
				// the kind stays OtherType.
				if (isKeysIteration)
				{
					iteratorContainerKind = ContainerKind.DictionaryKeyCollectionType;
				}
				else if (isValuesIteration)
				{
					iteratorContainerKind = ContainerKind.DictionaryValueCollectionType;
				}
				else if (isForEachVariable && (TypeName == "KeyValuePair" || TypeName == "System.Collections.Generic.KeyValuePair"))
				{
					iteratorContainerKind = ContainerKind.DictionaryType;
				}
				else if (StringExtensions.StartsWithOrdinal(TypeName, "std::map") || StringExtensions.StartsWithOrdinal(TypeName, "std::unordered_map"))
				{
					iteratorContainerKind = ContainerKind.DictionaryType;
				}
			}
			else if (VbNamespaceName.Length > 0)
			{
				// A KeyValuePair that has a namespace part is also treated as a dictionary
				// iterator, even though it is not a for-each variable.
				if (TypeName == "KeyValuePair" || TypeName == "System.Collections.Generic.KeyValuePair")
				{
					IsIteratorType = true;
					iteratorContainerKind = ContainerKind.DictionaryType;
				}
			}

			// For-each variables always collect container flags from the type and its bases. Other
			// types do so only when they are neither standard types nor iterators.
			if (this.isForEachVariable)
			{
				gatherSubTypes(TypeName);

				// The base-type walk is skipped for names that already have a C# full name and for
				// std:: names.
				if (typeCSNamespaceStr.Length == 0 && !StringExtensions.StartsWithOrdinal(TypeName, "std::"))
				{
					gatherSubTypesForBase(baseTypeNode, TypeName, NamespaceCount, typeNode != null);
				}
			}
			else if (!IsIteratorType && standardType == StandardType.None)
			{
				// StringBuilder and std::type_info get their own flags here and do not go through
				// the base-type walk.
				if (TypeName == "StringBuilder")
				{
					isStringBuilderType = true;
				}
				else if (TypeName == "std::type_info")
				{
					isTypeInfoType = true;
				}
				else
				{
					gatherSubTypes(TypeName);

					if (typeCSNamespaceStr.Length == 0 && !StringExtensions.StartsWithOrdinal(TypeName, "std::"))
					{
						gatherSubTypesForBase(baseTypeNode, TypeName, NamespaceCount, typeNode != null);
					}
				}
			}
		}

		typeNameConverter = new TypeNameConverter(TypeName, NamespaceName, ArrayStr);

		if (ArrayStr.Length > 0)
		{
			// The recursion goes only one level deep, because the element helper is built with an
			// empty array part. It is given statementIsDim false and the already aliased names.
			arrayElementType = new TypeHelper(VbTypeName, TypeName, VbNamespaceName, "", isPlainFunctionCallElement, isForEachVariable, isKeysIteration, isValuesIteration, Context, StatementIsDeclaredAsPointer, false);
		}
		else if (standardType == StandardType.None && !HasTypeDefinition && !IsEnum && !isNullableType)
		{
			// Child helpers for namespace or indexed elements are built only for a non-array type
			// that has no standard type, definition, enum or nullable classification.
			populateTypedAlias(StatementIsDeclaredAsPointer, isVbCollectionType);
		}

		needsElementConversion = IsArray || IsUserLibraryType || isStringType;
	}

	public bool NeedsElementConversion
	{
		get => needsElementConversion;
	}

	/// <summary>
	/// Returns the solution definition in preference to the library one. When HasTypeDefinition is
	/// false, the result is false with a null definition.
	/// </summary>
	public bool TryGetTypeDefinition(out TypeDefinition TypeDefinition)
	{
		if (HasTypeDefinition)
		{
			if (solutionTypeDefinition != null)
			{
				TypeDefinition = solutionTypeDefinition;
				return true;
			}

			if (libraryTypeDefinition != null)
			{
				TypeDefinition = libraryTypeDefinition;
				return true;
			}

			TypeDefinition = null;
			return false;
		}

		TypeDefinition = null;
		return false;
	}

	/// <summary>
	/// First handles the direct base: it gathers that base's flags, then either all solution bases
	/// of it (and, unless App.LimitBaseTypeSearch is set, recurses on that base's own base) or its
	/// library bases. It then gathers from the bases of the named class itself. Repeated visits do
	/// no harm, because flags are only ever set to true.
	/// </summary>
	private void gatherSubTypesForBase(BaseTypeNode baseTypeNode, string VB_Namespace_PlusClassName, int typeNamespaceCount, bool classIsSolutionNode)
	{
		if (baseTypeNode != null)
		{
			string BaseClassNameAsVBClass = TypeNameMapper.ToVbTypeName(baseTypeNode.FullName);

			gatherSubTypes(BaseClassNameAsVBClass);

			// Names starting with "System." or "std::" are not searched further as solution or
			// library types.
			if (!StringExtensions.StartsWithOrdinal(BaseClassNameAsVBClass, "System.") && !StringExtensions.StartsWithOrdinal(BaseClassNameAsVBClass, "std::"))
			{
				if (SolutionTypes.Instance.TryGetTypeNode(baseTypeNode.FullName, baseTypeNode.NamespaceCount, out TypeNode baseTypeNode2))
				{
					HashSet<BaseTypeNode> solutionBaseNodes = new HashSet<BaseTypeNode>();

					SolutionTypes.Instance.CollectBaseTypes(baseTypeNode2.FullName, baseTypeNode2.NamespaceCount, solutionBaseNodes);

					foreach (BaseTypeNode bnNode in solutionBaseNodes)
					{
						string BaseClassNameAsVBClass2 = TypeNameMapper.ToVbTypeName(bnNode.FullName);

						gatherSubTypes(BaseClassNameAsVBClass2);
					}

					if (App.LimitBaseTypeSearch)
					{
						// This return leaves the whole method, so the second half, which handles
						// the bases of VB_Namespace_PlusClassName, is skipped when
						// App.LimitBaseTypeSearch is set.
						return;
					}

					// On recursion the class is known to be a solution node, so the call's second
					// half collects all solution bases of that base. The chain ends when a base
					// has no BaseType.
					gatherSubTypesForBase(baseTypeNode2.BaseType, baseTypeNode2.FullName, baseTypeNode2.NamespaceCount, true);
				}
				else
				{
					HashSet<BaseTypeReference> DCBaseTypeNodes = LibraryTypes.Instance.GetBaseTypes(baseTypeNode.FullName, baseTypeNode.NamespaceCount);
					if (DCBaseTypeNodes != null)
					{
						foreach (BaseTypeReference bnNode in DCBaseTypeNodes)
						{
							string BaseClassNameAsVBClass2 = TypeNameMapper.ToVbTypeName(bnNode.FullName);

							gatherSubTypes(BaseClassNameAsVBClass2);
						}
					}
				}
			}
		}

		// A solution class collects all of its solution bases, plus the library bases of each one.
		// Any other class collects only its own library bases.
		if (classIsSolutionNode)
		{
			HashSet<BaseTypeNode> solutionBaseNodes = new HashSet<BaseTypeNode>();
			SolutionTypes.Instance.CollectAllBaseTypes(VB_Namespace_PlusClassName, typeNamespaceCount, solutionBaseNodes);

			foreach (BaseTypeNode baseNode in solutionBaseNodes)
			{
				string totalBaseClassName = TypeNameMapper.ToVbTypeName(baseNode.FullName);

				gatherSubTypes(totalBaseClassName);

				if (!StringExtensions.StartsWithOrdinal(totalBaseClassName, "System.") && !StringExtensions.StartsWithOrdinal(totalBaseClassName, "std::"))
				{
					HashSet<BaseTypeReference> DCBaseTypeNodes = LibraryTypes.Instance.GetBaseTypes(totalBaseClassName, baseNode.NamespaceCount);
					if (DCBaseTypeNodes != null)
					{
						foreach (BaseTypeReference bnNode in DCBaseTypeNodes)
						{
							string BaseClassNameAsVBClass2 = TypeNameMapper.ToVbTypeName(bnNode.FullName);

							gatherSubTypes(BaseClassNameAsVBClass2);
						}
					}
				}
			}
		}
		else if (!StringExtensions.StartsWithOrdinal(VB_Namespace_PlusClassName, "System.") && !StringExtensions.StartsWithOrdinal(VB_Namespace_PlusClassName, "std::"))
		{
			HashSet<BaseTypeReference> DCBaseTypeNodes = LibraryTypes.Instance.GetBaseTypes(VB_Namespace_PlusClassName, typeNamespaceCount);
			if (DCBaseTypeNodes != null)
			{
				foreach (BaseTypeReference bnNode in DCBaseTypeNodes)
				{
					string BaseClassNameAsVBClass2 = TypeNameMapper.ToVbTypeName(bnNode.FullName);

					gatherSubTypes(BaseClassNameAsVBClass2);
				}
			}
		}
	}

	/// <summary>
	/// Dots are turned into "::" first, so "System.IDisposable" matches the "System::IDisposable"
	/// case. A special name takes priority over the switch, and a name that matches nothing sets no
	/// flag.
	/// </summary>
	private void gatherSubTypes(string VBClassName)
	{
		VBClassName = VBClassName.Replace(".", "::");

		if (SpecialTypeNames.Contains(VBClassName))
		{
			isSpecialNamedType = true;
		}
		else
		{
			switch (VBClassName)
			{
				case "Disposable":
				case "System::IDisposable":
					isDisposableType = true;
					break;
				case "std::map":
				case "std::unordered_map":
					isMapType = true;
					break;
				case "std::vector":
					isVectorType = true;
					break;
				case "std::list":
					isListType = true;
					break;
				case "std::deque":
					isDequeType = true;
					break;
				case "std::stack":
					isStackType = true;
					break;
				case "std::set":
					isSetType = true;
					break;
				case "std::unordered_set":
					isUnorderedSetType = true;
					break;
				case "std::complex":
					isComplexType = true;
					break;
				case "std::tuple":
					isTupleType = true;
					break;
			}
		}
	}

	public bool NamespaceElementIsEnum => namespaceElementType != null && namespaceElementType.IsEnum;

	/// <summary>
	/// Reports the name of the indexed element, or the element two levels down when the first
	/// continuation is requested and a second level exists. VB names are used only when
	/// App.KeepVbTypeNames and getFullNameForFwNodes are both true. name3Str is always empty, and
	/// the result is false when there is no indexed element.
	/// </summary>
	protected override bool GetContinuationTypeNames(bool getFirstContinationType, bool getFullNameForFwNodes, out string name1Str, out string name2Str, out string name3Str)
	{
		if (indexedElementType != null)
		{
			if (App.KeepVbTypeNames && getFullNameForFwNodes)
			{
				if (getFirstContinationType && indexedElementType.indexedElementType != null)
				{
					name1Str = indexedElementType.indexedElementType.VbTypeName;
					name2Str = indexedElementType.indexedElementType.VbNamespaceName;
					name3Str = "";
				}
				else
				{
					name1Str = indexedElementType.VbTypeName;
					name2Str = indexedElementType.VbNamespaceName;
					name3Str = "";
				}
			}
			else if (getFirstContinationType && indexedElementType.indexedElementType != null)
			{
				name1Str = indexedElementType.indexedElementType.TypeName;
				name2Str = indexedElementType.indexedElementType.NamespaceName;
				name3Str = "";
			}
			else
			{
				name1Str = indexedElementType.TypeName;
				name2Str = indexedElementType.NamespaceName;
				name3Str = "";
			}

			return true;
		}

		name1Str = "";
		name2Str = "";
		name3Str = "";
		return false;
	}

	private void populateTypedAlias(bool statementIsDeclaredAsPointer, bool statementIsVbCollection)
	{
		// Has two separate cases: a VB namespace that names a library element builds
		// namespaceElementType, and a user library type with no namespace builds
		// indexedElementType.
		string vbNamespaceString = VbNamespaceName;

		if (vbNamespaceString.Length > 0)
		{
			NamespaceIsUserLibraryType = TypeElementHelper.IsLibraryTypeName(VbTypeName) || TypeElementHelper.IsLibraryTypePrefix(TypeName);

			if (NamespaceIsUserLibraryType)
			{
				// Enumerator, KeyCollection and ValueCollection namespaces, an empty last element,
				// and a last element that contains '(' are all rejected, and the namespace flag is
				// cleared again.
				if (StringExtensions.EndsWithOrdinal(vbNamespaceString, ".Enumerator") || StringExtensions.EndsWithOrdinal(vbNamespaceString, ".KeyCollection") || StringExtensions.EndsWithOrdinal(vbNamespaceString, ".ValueCollection"))
				{
					NamespaceIsUserLibraryType = false;
					return;
				}

				string namespaceVBElement = NamespaceHelper.GetLastElement(vbNamespaceString);
				if (namespaceVBElement.Length == 0)
				{
					NamespaceIsUserLibraryType = false;
					return;
				}

				if (StringExtensions.ContainsChar(namespaceVBElement, '('))
				{
					NamespaceIsUserLibraryType = false;

					return;
				}

				IsUserLibraryType = true;

				TypeElementHelper.SplitElement(namespaceVBElement, out string typeClassName, out string preNameSpace, out string postNameSpace);

				string VBClassName = TypeNameMapper.ToVbTypeName(typeClassName);

				// The child gets a fresh ConversionContext, so its own lookups do not change this
				// instance's context.
				namespaceElementType = new TypeHelper(typeClassName, VBClassName, preNameSpace, postNameSpace, false, false, false, false, new ConversionContext(), statementIsDeclaredAsPointer, false);

				return;
			}
		}
		else if (IsUserLibraryType && !statementIsVbCollection && !isResolvingIndexedElementType && TypeDataNodes != null)
		{
			// IsUserLibraryType came from a non-empty TypeDataNodes lookup in the constructor, so
			// element 0 is present here.
			TypeElementHelper.SplitElement(TypeDataNodes[0].FullName, out string typeClassName, out string namespaceString, out string postNameSpace);

			string thisShortName = TypeElementHelper.GetShortName(typeClassName);

			// The flag is raised only when the element's short name is this type's own name. For
			// example, a TypeName of "Node" or "Lib.Node" with a short name of "Node" raises it,
			// so the nested construction skips this branch.
			isResolvingIndexedElementType = TypeName == thisShortName || StringExtensions.EndsWithOrdinal(TypeName, "." + thisShortName);

			try
			{
				string VBClassNameWithoutGlobalPrefix = TypeNameMapper.ToVbTypeName(typeClassName);

				string preNameSpace, postNameSpace1;

				if (namespaceString.Length > 0)
				{
					NamespaceSplitter.Split(ref namespaceString, out preNameSpace, out postNameSpace1, false, -1, -1);
				}
				else
				{
					preNameSpace = "";
					postNameSpace1 = "";
				}

				string preNestAndVBElement = TypeElementHelper.GetArrayDeclaration(postNameSpace);

				indexedElementType = new TypeHelper(typeClassName, VBClassNameWithoutGlobalPrefix, postNameSpace1, preNestAndVBElement, false, false, false, false, new ConversionContext(), statementIsDeclaredAsPointer, false);
			}
			finally
			{
				// This branch is entered only while the flag is false, so resetting it to false
				// restores the earlier value, even if construction throws.
				isResolvingIndexedElementType = false;
			}
		}
	}

	/// <summary>
	/// Reads an index bracket that starts at pos, appends the bracket text to prefix, moves pos
	/// past it and returns the helper to continue with. It returns null, which ends TypeConvert,
	/// when no suitable bracket follows.
	/// </summary>
	private TypeHelper decomposeVBElementFromPrefix(ref string VBElement, ref string prefix, ref int pos, out ContinuationKind statementEntailsContinuationType)
	{
		statementEntailsContinuationType = ContinuationKind.None;

		if (IsArray)
		{
			if (pos < VBElement.Length && StringHelper.NextNonSpaceChar(VBElement, pos) == '[')
			{
				int arrayOpenStartPos = VBElement.IndexOf('[', pos);

				char arrayFirstDimensionChar = StringHelper.NextNonSpaceChar(VBElement, arrayOpenStartPos + 1);
				// An empty first dimension, or one that starts with ',' or '[', is not treated as
				// an index.
				if (arrayFirstDimensionChar != ']' && arrayFirstDimensionChar != ',' && arrayFirstDimensionChar != '[')
				{
					int arrayCloseStartPos, closeSymbolType;

					arrayCloseStartPos = BracketHelper.FindArrayClose(VBElement, arrayOpenStartPos, ArrayRank, out closeSymbolType);

					if (arrayCloseStartPos > -1)
					{
						ElementConverter.ConvertArrayIndexes(ref VBElement, ArrayRank, arrayOpenStartPos, ref arrayCloseStartPos);

						pos = arrayCloseStartPos + 1;

						// Only an index that closes with the full rank gives the element type. For
						// a rank-2 array, a single-dimension access moves pos but returns null.
						if (closeSymbolType == ArrayRank)
						{
							prefix = prefix + VBElement.Substring(arrayOpenStartPos, 1 + arrayCloseStartPos - arrayOpenStartPos);

							if (arrayElementType != null)
							{
								statementEntailsContinuationType = ContinuationKind.ArrayObjectType;
								return arrayElementType;
							}

							return null;
						}
					}
				}
			}
		}
		else if (NamespaceIsUserLibraryType)
		{
			if (namespaceElementType == null)
			{
				return null;
			}

			// Any bracket is accepted here, including an empty one. The prefix is extended from
			// pos, so any spaces before the bracket are included.
			if (pos < VBElement.Length && StringHelper.NextNonSpaceChar(VBElement, pos) == '[')
			{
				int arrayOpenStartPos = VBElement.IndexOf('[', pos);

				int arrayCloseStartPos = BracketHelper.FindMatchingClose(VBElement, arrayOpenStartPos);

				if (arrayCloseStartPos > -1)
				{
					prefix = prefix + VBElement.Substring(pos, 1 + arrayCloseStartPos - pos);

					pos = arrayCloseStartPos + 1;

					statementEntailsContinuationType = ContinuationKind.LibraryTypeWithIndexer;

					return namespaceElementType;
				}
			}
		}
		else if (indexedElementType != null)
		{
			if (pos < VBElement.Length && StringHelper.NextNonSpaceChar(VBElement, pos) == '[')
			{
				int arrayOpenStartPos = VBElement.IndexOf('[', pos);

				// An empty bracket pair is not an index here, so no continuation is returned.
				if (StringHelper.NextNonSpaceChar(VBElement, arrayOpenStartPos + 1) != ']')
				{
					int arrayCloseStartPos = BracketHelper.FindMatchingClose(VBElement, arrayOpenStartPos);

					if (arrayCloseStartPos > -1)
					{
						prefix = prefix + VBElement.Substring(pos, 1 + arrayCloseStartPos - pos);

						pos = arrayCloseStartPos + 1;

						statementEntailsContinuationType = ContinuationKind.NonGenericTypeWithIndexer;

						return indexedElementType;
					}
				}
			}
		}

		return null;
	}

	/// <summary>
	/// pThisType is reassigned while the loop walks from the type into its array, namespace or
	/// indexed element. separateVBNamespaceFromElement starts as the original element text, and
	/// each index that is read is appended to it, so later converters match text such as "a[i]".
	/// </summary>
	public static void TypeConvert(TypeHelper pThisType, ref string VBElement, ref int pos, ref int posEnd, List<string> namespaceNamesCS, int dimensionsCount, System.Text.StringBuilder addedTypeArguments)
	{
		// For a bracketed element the span is widened by one character on each side. The finally
		// block narrows it again on every exit, including the early returns.
		bool starEncountered = TypeElementHelper.IsBracketed(VBElement, pos, posEnd);
		if (starEncountered)
		{
			posEnd = posEnd + 1;
			pos = pos - 1;
		}

		try
		{
			string separateVBNamespaceFromElement = VBElement.Substring(pos, posEnd - pos);
			bool isOriginalType = true;
			// The first pass always runs. Later passes run only while the current helper has a
			// continuation, and each one resumes at posEnd, just after the text already handled.
			while (isOriginalType || pThisType.NamespaceIsUserLibraryType || pThisType.indexedElementType != null || pThisType.IsArray)
			{
				if (isOriginalType)
				{
					isOriginalType = false;
				}
				else
				{
					pThisType = pThisType.decomposeVBElementFromPrefix(ref VBElement, ref separateVBNamespaceFromElement, ref posEnd, out ContinuationKind statementEntailsContinuationType);

					if (null == pThisType)
					{
						return;
					}
				}

				pThisType.typeNameConverter.Convert(ref VBElement, ref pos, ref posEnd);

				if (pThisType.IsArray)
				{
					ConvertArrayTypeElement(ref VBElement, separateVBNamespaceFromElement, pThisType.TypeName, pThisType.NamespaceName, pThisType.ArrayStr, pThisType.isPlainFunctionCallElement, pThisType.IsUnknownType, ref pos, ref posEnd);
					continue;
				}

				// A successful generic conversion ends the whole call, so no later step or
				// continuation runs.
				if (pThisType.genericTypeInfos != null && GenericTypeConverter.TryConvert(ref VBElement, pThisType.genericTypeInfos, separateVBNamespaceFromElement, ref pos, ref posEnd, out GenericTypeInfo typeArgAddition))
				{
					return;
				}

				if (!pThisType.isStructType)
				{
					TypeElementConverter.ConvertGenericParameters(ref VBElement, pThisType.genericParameterNames, separateVBNamespaceFromElement, ref pos, ref posEnd);
				}

				if (pThisType.isVbCollectionType)
				{
					TransformProgramTypeRemoveMarkerWord(ref VBElement, separateVBNamespaceFromElement, ref pos, ref posEnd);
				}
				else
				{
					if (pThisType.IsUserLibraryType && pThisType.TypeDataNodes != null)
					{
						foreach (TypeDataNode typeNode in pThisType.TypeDataNodes)
						{
							typeNode.ConvertReferences(ref VBElement, separateVBNamespaceFromElement, ref pos, ref posEnd);
						}
					}
					else
					{
						if (pThisType.isCharType)
						{
							ElementConverter.ConvertCharElement(ref VBElement, separateVBNamespaceFromElement, ref pos, ref posEnd);
						}
						else if (pThisType.isStringType)
						{
							ElementConverter.ConvertStringElement(ref VBElement, separateVBNamespaceFromElement, ref pos, ref posEnd);
						}
						else if (pThisType.isObjectType)
						{
							ElementConverter.ConvertObjectDefaultValue(ref VBElement, pos, posEnd);
							ElementConverter.ConvertObjectElement(ref VBElement, separateVBNamespaceFromElement, ref pos, ref posEnd);
							TypeElementConverter.ConvertObjectType(ref VBElement, separateVBNamespaceFromElement, ref pos, ref posEnd);
						}

						if (pThisType.IsEnum)
						{
							ElementConverter.ConvertEnumElement(ref VBElement, ref pos, ref posEnd);
						}

						if (pThisType.isNullableType)
						{
							if (pThisType.NamespaceName == "<bool>")
							{
								ElementConverter.RemoveBooleanMarker(ref VBElement, pos, posEnd);
							}

							TransformTypeArgumentToNullable(ref VBElement, separateVBNamespaceFromElement, pThisType.NamespaceName, pThisType.nullableInnerType, ref pos, ref posEnd);
						}
					}
				}

				// Only the first matching flag in this chain is applied. A string therefore never
				// reaches the StringBuilder case, and a type flagged as both map and vector
				// through its bases gets the map conversion.
				if (pThisType.isStringType)
				{
					TypeElementConverter.ConvertStringType(ref VBElement, separateVBNamespaceFromElement, ref pos, ref posEnd);
				}
				else if (pThisType.isStringBuilderType)
				{
					TypeElementConverter.ConvertStringBuilderType(ref VBElement, separateVBNamespaceFromElement, ref pos, ref posEnd);
					HelperClasses.Require(HelperClass.StringBuilderHelper);
				}
				else if (pThisType.isTypeInfoType)
				{
					TypeElementConverter.ConvertTypeInfoType(ref VBElement, ref pos, ref posEnd);
				}
				else if (pThisType.isDisposableType)
				{
					TypeElementConverter.ConvertDisposableType(ref VBElement, separateVBNamespaceFromElement, ref pos, ref posEnd);
				}
				else if (pThisType.isSpecialNamedType)
				{
					TypeElementConverter.ConvertSpecialNamedType(ref VBElement, separateVBNamespaceFromElement, ref pos, ref posEnd);
				}
				else if (pThisType.isMapType)
				{
					TypeElementConverter.ConvertMapType(ref VBElement, separateVBNamespaceFromElement, pThisType.NamespaceName, namespaceNamesCS, dimensionsCount, addedTypeArguments, ref pos, ref posEnd, null);
				}
				else if (pThisType.isArrayConvertedToList)
				{
					TypeElementConverter.ConvertArrayListType(ref VBElement, separateVBNamespaceFromElement, ref pos, ref posEnd);
				}
				else if (pThisType.isVectorType)
				{
					TypeElementConverter.ConvertVectorType(ref VBElement, separateVBNamespaceFromElement, ref pos, ref posEnd);
				}
				else if (pThisType.isListType)
				{
					TypeElementConverter.ConvertListType(ref VBElement, separateVBNamespaceFromElement, ref pos, ref posEnd);
				}
				else if (pThisType.isDequeType)
				{
					TypeElementConverter.ConvertDequeType(ref VBElement, separateVBNamespaceFromElement, ref pos, ref posEnd);
				}
				else if (pThisType.isStackType)
				{
					TypeElementConverter.ConvertStackType(ref VBElement, separateVBNamespaceFromElement, ref pos, ref posEnd);
				}
				else if (pThisType.isSetType)
				{
					TypeElementConverter.ConvertSetType(ref VBElement, separateVBNamespaceFromElement, ref pos, ref posEnd);
				}
				else if (pThisType.isUnorderedSetType)
				{
					TypeElementConverter.ConvertUnorderedSetType(ref VBElement, separateVBNamespaceFromElement, ref pos, ref posEnd);
				}
				else if (pThisType.IsIteratorType)
				{
					TypeElementConverter.ConvertIteratorType(ref VBElement, separateVBNamespaceFromElement, pThisType.iteratorContainerKind, ref pThisType.iteratorTypeArguments, ref pos, ref posEnd, pThisType.isForEachVariable);
				}
				else if (pThisType.isComplexType)
				{
					TypeElementConverter.ConvertComplexType(ref VBElement, separateVBNamespaceFromElement, ref pos, ref posEnd);
				}
				else if (pThisType.isTupleType)
				{
					TypeElementConverter.ConvertTupleType(ref VBElement, separateVBNamespaceFromElement, ref pos, ref posEnd);
				}
			}
		}
		finally
		{
			if (starEncountered)
			{
				pos = pos + 1;
				posEnd = posEnd - 1;
			}
		}
	}

	/// <summary>
	/// After the nullable conversion, ".value()" is inserted at posEnd when the element is an
	/// operand of an arithmetic operator or of a single '|' or '&amp;'. For example, "x + 1"
	/// becomes "x.value() + 1". Logical "||" and "&amp;&amp;" leave the element as it is. posEnd is
	/// not moved by the insertion.
	/// </summary>
	private static void TransformTypeArgumentToNullable(ref string VBElement, string separateVBNamespaceFromElement, string nullableTypeNm, string innerTypeVbNamespaceWithoutGlobalPrefix, ref int pos, ref int posEnd)
	{
		TypeElementHelper.RemoveNullableMarker(ref VBElement, separateVBNamespaceFromElement);

		VBElement = StringHelper.ReplaceAll(VBElement, "=nullptr", "= nullptr", true, false, true);

		TypeElementConverter.ConvertNullableType(ref VBElement, separateVBNamespaceFromElement, innerTypeVbNamespaceWithoutGlobalPrefix, ref pos, ref posEnd);

		// Checks the operator that follows first. A match returns right away, so at most one
		// insertion comes from this check. A following "||" or "&&" falls through to the check on
		// the preceding operator.
		switch (StringHelper.NextNonSpaceChar(VBElement, posEnd))
		{
			case '%':
			case '*':
			case '+':
			case '-':
			case '/':
			case '^':

				VBElement = VBElement.Insert(posEnd, ".value()");

				return;
			case '|':

				if (!StringHelper.MatchesAt(VBElement, posEnd, "||", true, false, true))
				{
					VBElement = VBElement.Insert(posEnd, ".value()");
					return;
				}

				break;
			case '&':

				if (!StringHelper.MatchesAt(VBElement, posEnd, "&&", true, false, true))
				{
					VBElement = VBElement.Insert(posEnd, ".value()");
					return;
				}

				break;
		}

		switch (StringHelper.PreviousNonSpaceChar(VBElement, pos - 1))
		{
			case '%':
			case '*':
			case '+':
			case '-':
			case '/':
			case '^':

				VBElement = VBElement.Insert(posEnd, ".value()");

				break;
			case '|':

				if (!StringHelper.MatchesBefore(VBElement, pos - 1, "||", true, false, true))
				{
					VBElement = VBElement.Insert(posEnd, ".value()");
				}

				break;
			case '&':

				if (!StringHelper.MatchesBefore(VBElement, pos - 1, "&&", true, false, true))
				{
					// A single '&' before the element causes the insertion only if the last '&'
					// before pos is past index 0 and the character before it is not '>'.
					int tmpPos = VBElement.LastIndexOf('&', pos - 1);

					if (tmpPos > 0 && StringHelper.PreviousNonSpaceChar(VBElement, tmpPos - 1) != '>')
					{
						VBElement = VBElement.Insert(posEnd, ".value()");
					}
				}
				break;
		}
	}

	private static void ConvertArrayTypeElement(ref string VBElement, string separateVBNamespaceFromElement, string typeClassName, string preNamespace, string postNamespace, bool isPlainFunctionCallElement, bool statementIsBracketedWithSymbols, ref int pos, ref int posEnd)
	{
		// Unless the element is a plain function call element, "element.Length" is replaced as a
		// whole by the text from ConvertLengthAccess.
		if (!isPlainFunctionCallElement && posEnd < VBElement.Length + 1 && StringHelper.MatchesAt(VBElement, posEnd, ".Length", false, true, true))
		{
			string vbStr = VBElement.Substring(pos, posEnd - pos);

			string csStr = TypeConverter.ConvertLengthAccess(vbStr);

			// The replacement text can differ in length, so pos and posEnd are found again by
			// searching for the element text from the replaced position.
			VBElement = StringExtensions.ReplaceAt(VBElement, pos, vbStr.Length + ".Length".Length, csStr);

			pos = StringHelper.IndexOfWhole(VBElement, separateVBNamespaceFromElement, pos, true);
			posEnd = pos + separateVBNamespaceFromElement.Length;
			return;
		}

		if (posEnd < VBElement.Length + 1)
		{
			// GetLength, GetUpperBound and GetLowerBound calls are not rewritten; they only add a
			// conversion note.
			if (StringHelper.MatchesAt(VBElement, posEnd, ".GetLength(", false, true, true) || StringHelper.MatchesAt(VBElement, posEnd, ".GetUpperBound(", false, true, true) || StringHelper.MatchesAt(VBElement, posEnd, "->GetUpperBound(", false, true, true))
			{
				ConversionNotes.Add(NoteKind.ArrayUpperBound);
				return;
			}

			if (StringHelper.MatchesAt(VBElement, posEnd, ".GetLowerBound", false, true, true) || StringHelper.MatchesAt(VBElement, posEnd, "->GetLowerBound", false, true, true))
			{
				ConversionNotes.Add(NoteKind.ArrayLowerBound);
				return;
			}
		}

		if (StringHelper.NextNonSpaceChar(VBElement, posEnd) == '(')
		{
			int innerBraceStartPos = VBElement.IndexOf('(', posEnd);

			// An empty argument list is left unchanged; only a non-empty one goes through
			// ConvertArgumentList.
			if (StringHelper.NextNonSpaceChar(VBElement, innerBraceStartPos + 1) == ')')
			{
				return;
			}

			ElementConverter.ConvertArgumentList(ref VBElement, innerBraceStartPos);
		}
	}

	private static void TransformProgramTypeRemoveMarkerWord(ref string VBElement, string VB_Namespace_PlusClassName, ref int pos, ref int posEnd)
	{
		// Default "Item" property access on the collection is converted first.
		ElementConverter.ConvertDefaultPropertyAccess(ref VBElement, VB_Namespace_PlusClassName, ref pos, ref posEnd, 1, 1, "Item", false, false, true, false, false);

		if (posEnd < VBElement.Length && StringHelper.MatchesAt(VBElement, posEnd, ".Add", false, false, false))
		{
			int openBraceCharPos = VBElement.IndexOf('(', posEnd);
			if (openBraceCharPos > -1)
			{
				string paramStr = BracketHelper.GetBracketedContents(VBElement, openBraceCharPos);

				string updatedParamStr = paramStr;
				// The arguments are split on commas outside brackets, so "f(a, b)" counts as one
				// argument. An Add call with fewer than four arguments is padded with nullptr; for
				// example, "Add(item, key)" becomes "Add(item, key, nullptr, nullptr)".
				string[] paramStrArray = StringHelper.SplitOutsideBrackets(paramStr, ',', false);
				if (paramStrArray.Length < 4)
				{
					for (int i = 4 - paramStrArray.Length; i >= 1; i--)
					{
						updatedParamStr += ", nullptr";
					}

					VBElement = StringExtensions.ReplaceAt(VBElement, openBraceCharPos + 1, paramStr.Length, updatedParamStr);
				}
			}
		}
	}
}
