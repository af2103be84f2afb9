/*
 * Holds one declared member, such as a method, event or constructor, along with its declared type,
 * rename target and virtual/override flags, and rewrites references to that member in a line of C#
 * text into C++ form. ConvertGlobalCall, ConvertClassLevelCalls, ConvertCalls,
 * ConvertAllOccurrences and the this/base/constructor-call methods each locate a candidate
 * occurrence with MemberReferenceFinder.TryFindReference and pass it to ConvertOccurrence.
 * ConvertOccurrence works on the same text and indices in a fixed order: declared-type conversion,
 * argument rewriting, event invocation rewriting, then rename qualification, which records a
 * MemberReference in the caller's list. Namespace comes from ConversionContext's current namespace
 * at construction, so instances must be created while that context is set.
 * SubstituteParameterTypes and SubstituteDeclaredType replace type-parameter names with concrete
 * type arguments.
 */
using System;
using System.Collections.Generic;

namespace CSharpToCPlusConverter
{
	class DeclarationInfo : DeclarationInfoBase
	{
		/// <summary>
		/// Null when the constructor receives an empty escaped type name; HasType reports this, and
		/// ConvertOccurrence skips type conversion in that case.
		/// </summary>
		public TypeReference DeclaredType {get; private set;}

		public DeclarationOrigin Origin {get; private set;}

		/// <summary>
		/// An empty string means no rename; ConvertOccurrence only records or qualifies a rename
		/// when this is non-empty.
		/// </summary>
		public string NewName {get; private set;}
		public bool IsVirtual {get; private set;}
		public bool IsOverride {get; private set;}
		public bool IsAbstract {get; private set;}
		public bool HasAddAccessor {get; private set;}
		public bool HasRemoveAccessor {get; private set;}
		public bool IsExternal {get; private set;}

		/// <summary>
		/// The trimmed App.DefaultLeadingText, or empty when pSkipLeadingText is set.
		/// </summary>
		public string LeadingText {get; private set;}
		/// <summary>
		/// Filled by ChangeNamespace with the namespace that was current before the change; empty
		/// until then.
		/// </summary>
		public string PreviousNamespace {get; private set;} = "";

		public DeclarationInfo(string pName, string pClassName, bool pIsStatic, bool pIsConstructor, string pEscapedTypeName, string pGenericPart, string pTypeSuffix, bool pIsGeneric, bool pIsEvent, bool pHasAddAccessor, bool pHasRemoveAccessor, bool pIsPublic, bool pIsExternal, bool pIsReadOnly, int pLineIndex, int pParameterCount, List<ParameterInfo> pParameters, bool pIsWithinPreprocessorBranch, bool pIsPointer, string pTypeName, DeclarationOrigin pOrigin, string pNewName, bool pIsVirtual, bool pIsOverride, bool pIsAbstract, bool pSkipLeadingText) : base(pName, pIsPublic, pIsStatic, pIsConstructor, pClassName, pIsGeneric, pIsReadOnly, pIsEvent, pLineIndex, pParameterCount, pParameters, pIsWithinPreprocessorBranch)
		{
			LeadingText = pSkipLeadingText ? "" : App.DefaultLeadingText.Trim();

			// Accessor flags are stored only for events and stay false otherwise, so
			// ConvertOccurrence's add-accessor check only affects events.
			if (pIsEvent)
			{
				HasRemoveAccessor = pHasRemoveAccessor;
				HasAddAccessor = pHasAddAccessor;
			}

			// A member with a class name takes the namespace current in ConversionContext at this
			// moment; a member without one gets an empty namespace.
			if (ClassName.Length > 0)
			{
				Namespace = ConversionContext.Instance.CurrentNamespace;
			}
			else
			{
				Namespace = "";
			}

			IsExternal = pIsExternal;
			SetRename(pOrigin, pNewName);
			IsVirtual = pIsVirtual;
			IsOverride = pIsOverride;
			IsAbstract = pIsAbstract;

			// An empty escaped type name leaves DeclaredType null.
			if (pEscapedTypeName.Length > 0)
			{
				DeclaredType = new TypeReference(pTypeName, pEscapedTypeName, pGenericPart, pTypeSuffix, false, false, false, false, new TypeLocation(pEscapedTypeName, pGenericPart), pIsPointer, false);
			}
		}

		/// <summary>
		/// The cast succeeds only if the base Copy returns a DeclarationInfo instance.
		/// </summary>
		public DeclarationInfo Copy
		{
			get { return (DeclarationInfo)base.Copy; }
		}

		public void ClearNewName()
		{
			NewName = "";
		}

		public void SetNewName(string pNewName)
		{
			NewName = pNewName;
		}

		public override bool HasType {get { return DeclaredType != null; }}

		/// <summary>
		/// Delegates to DeclaredType, which must be non-null; HasType reports whether it is.
		/// </summary>
		public override bool TryConvertTypeName(string pStringToConvert, bool pIncludingNamespaces, out string pOutput, out string pEE, out string pEEFunction, bool pAugment = false)
		{
			return DeclaredType.TryConvertTypeName(pStringToConvert, pIncludingNamespaces, out pOutput, out pEE, out pEEFunction, pAugment);
		}

		public override bool TryGetTypeParts(string pStringToConvert, out string pNamespaceName, out string pEE, out string pEEFunction, bool pAugment = false)
		{
			return DeclaredType.TryGetTypeParts(pStringToConvert, out pNamespaceName, out pEE, out pEEFunction, pAugment);
		}

		public void SetRename(DeclarationOrigin pOrigin, string pNewName)
		{
			Origin = pOrigin;
			NewName = pNewName;
		}

		/// <summary>
		/// Keeps the old namespace in PreviousNamespace, reparses the type parameters and replaces
		/// the signature text. If ConversionContext knows the new namespace, the signature is also
		/// marked external.
		/// </summary>
		public void ChangeNamespace(string pNamespace, string pSignatureText, string pTypeParameterText)
		{
			PreviousNamespace = Namespace;
			Namespace = pNamespace;
			TypeParameters = GenericHelper.ParseTypeParameters(pTypeParameterText);
			Signature.SetText(pSignatureText);

			if (ConversionContext.Instance.IsKnownNamespace(pNamespace))
				Signature.MarkExternal();
		}

		/// <summary>
		/// Tries one occurrence at pIndexOfName with global scope. Constructors and members without
		/// a class name are never handled. Returns true only when the finder matches and
		/// ConvertOccurrence also succeeds.
		/// </summary>
		public bool ConvertGlobalCall(ref string pText, ref int pIndexOfName, string pAssemblyNameWithPeriod, bool pIsWithinPreprocessorBranch, List<string> pConvertedStrings, int pIndentCount, ref int pConvertedCharsInThisLine, MethodConverter.ConversionState pState, List<MemberReference> pReferences)
		{
			if (!IsConstructor && ClassName.Length > 0)
			{
				CodeOrigin origin;
				// A namespace starting with "System." counts as system assembly code and anything
				// else as user code. For example, "System.Collections" is system code, but a bare
				// "System" is user code.
				if (StringUtil.StartsWithOrdinal(Namespace, "System."))
					origin = CodeOrigin.SystemAssemblyCode;
				else
					origin = CodeOrigin.UserCode;

				string leadingItem, trailingItem;
				int leadingIndex, trailingIndex;

				if (MemberReferenceFinder.TryFindReference(pText, Name, pIndexOfName, ReferenceScope.Global, IsStatic, Namespace, TypeParameters, TypeConstraints, out leadingItem, out trailingItem, pAssemblyNameWithPeriod, out leadingIndex, out trailingIndex, Signature, pIsWithinPreprocessorBranch, origin, Parameters, ParameterModifiers, ParameterDefaultValues) && ConvertOccurrence(ref pText, Name, leadingItem, trailingItem, pState, pConvertedStrings, pIndentCount, ref pConvertedCharsInThisLine, ref leadingIndex, ref pIndexOfName, ref trailingIndex, pReferences))
					return true;
			}

			return false;
		}

		/// <summary>
		/// The word search first skips the full occurrence scan when the name does not appear in
		/// the text at all.
		/// </summary>
		public void ConvertClassLevelCalls(ref string pText, string pAssemblyNameWithPeriod, bool pIsWithinPreprocessorBranch, List<string> pConvertedStrings, int pIndentCount, ref int pConvertedCharsInThisLine, MethodConverter.ConversionState pState, List<MemberReference> pReferences)
		{
			if (!IsConstructor && TextSearch.IndexOfWord(pText, Name, 0, false, true) > -1)
			{
				ConvertAllOccurrences(ref pText, Name, ReferenceScope.ClassLevel, pAssemblyNameWithPeriod, pIsWithinPreprocessorBranch, pConvertedStrings, pIndentCount, ref pConvertedCharsInThisLine, pState, pReferences);
			}
		}

		/// <summary>
		/// Static members are converted with class-level scope and pAssemblyNameWithPeriod.
		/// Non-static global or shared members use global scope and pGlobalAssemblyNameWithPeriod.
		/// Constructors and all other instance members are left unchanged.
		/// </summary>
		public void ConvertCalls(ref string pText, string pAssemblyNameWithPeriod, string pGlobalAssemblyNameWithPeriod, bool pIsWithinPreprocessorBranch, List<string> pConvertedStrings, int pIndentCount, ref int pConvertedCharsInThisLine, MethodConverter.ConversionState pState, List<MemberReference> pReferences)
		{
			if (IsConstructor)
				return;

			if (IsStatic)
			{
				if (TextSearch.IndexOfWord(pText, Name, 0, false, true) > -1)
				{
					ConvertAllOccurrences(ref pText, Name, ReferenceScope.ClassLevel, pAssemblyNameWithPeriod, pIsWithinPreprocessorBranch, pConvertedStrings, pIndentCount, ref pConvertedCharsInThisLine, pState, pReferences);
					return;
				}
			}
			else if (IsGlobal || IsShared)
			{
				if (TextSearch.IndexOfWord(pText, Name, 0, false, true) > -1)
				{
					ConvertAllOccurrences(ref pText, Name, ReferenceScope.Global, pGlobalAssemblyNameWithPeriod, pIsWithinPreprocessorBranch, pConvertedStrings, pIndentCount, ref pConvertedCharsInThisLine, pState, pReferences);
				}
			}
		}

		public bool ConvertThisConstructorCall(ref string pText, string pAssemblyNameWithPeriod, bool pIsWithinPreprocessorBranch, List<string> pConvertedStrings, int pIndentCount, ref int pConvertedCharsInThisLine, MethodConverter.ConversionState pState, List<MemberReference> pReferences)
		{
			// Only the first "this(" in the text is tried.
			int nameOfStartIndex = TextSearch.IndexOfText(pText, Keywords.This + "(", 0, true);

			string leadingItem, trailingItem;
			int leadingIndex, trailingIndex;

			if (nameOfStartIndex > -1 && MemberReferenceFinder.TryFindReference(pText, Keywords.This, nameOfStartIndex, ReferenceScope.ClassLevel, IsStatic, Namespace, TypeParameters, TypeConstraints, out leadingItem, out trailingItem, pAssemblyNameWithPeriod, out leadingIndex, out trailingIndex, Signature, pIsWithinPreprocessorBranch, CodeOrigin.UserCode, Parameters, ParameterModifiers, ParameterDefaultValues) && ConvertOccurrence(ref pText, Keywords.This, leadingItem, trailingItem, pState, pConvertedStrings, pIndentCount, ref pConvertedCharsInThisLine, ref leadingIndex, ref nameOfStartIndex, ref trailingIndex, pReferences))
				return true;

			return false;
		}

		/// <summary>
		/// Applies only to constructors whose namespace equals pNamespace, matching the base
		/// keyword at pIndexOfMethodName.
		/// </summary>
		public bool ConvertBaseConstructorCall(ref string pText, int pIndexOfMethodName, string pNamespace, string pAssemblyNameWithPeriod, bool pIsWithinPreprocessorBranch, List<string> pConvertedStrings, int pIndentCount, ref int pConvertedCharsInThisLine, MethodConverter.ConversionState pState, List<MemberReference> pReferences)
		{
			string leadingItem, trailingItem;
			int leadingIndex, trailingIndex;

			if (IsConstructor && Namespace == pNamespace && MemberReferenceFinder.TryFindReference(pText, Keywords.Base, pIndexOfMethodName, ReferenceScope.ClassLevel, IsStatic, Namespace, TypeParameters, TypeConstraints, out leadingItem, out trailingItem, pAssemblyNameWithPeriod, out leadingIndex, out trailingIndex, Signature, pIsWithinPreprocessorBranch, CodeOrigin.UserCode, Parameters, ParameterModifiers, ParameterDefaultValues) && ConvertOccurrence(ref pText, Keywords.Base, leadingItem, trailingItem, pState, pConvertedStrings, pIndentCount, ref pConvertedCharsInThisLine, ref leadingIndex, ref pIndexOfMethodName, ref trailingIndex, pReferences))
				return true;

			return false;
		}

		public bool ConvertConstructorCall(ref string pText, string pTypeName, int pStartIndex, string pAssemblyNameWithPeriod, bool pIsWithinPreprocessorBranch, List<string> pConvertedStrings, int pIndentCount, ref int pConvertedCharsInThisLine, MethodConverter.ConversionState pState, List<MemberReference> pReferences)
		{
			if (IsConstructor && ClassName.Length > 0)
			{
				int nameOfStartIndex = TextSearch.IndexOfWord(pText, pTypeName, pStartIndex, false, true);
				string leadingItem, trailingItem;
				int leadingIndex, trailingIndex;

				if (MemberReferenceFinder.TryFindReference(pText, pTypeName, nameOfStartIndex, ReferenceScope.ClassLevel, IsStatic, Namespace, TypeParameters, TypeConstraints, out leadingItem, out trailingItem, pAssemblyNameWithPeriod, out leadingIndex, out trailingIndex, Signature, pIsWithinPreprocessorBranch, CodeOrigin.UserCode, Parameters, ParameterModifiers, ParameterDefaultValues) && ConvertOccurrence(ref pText, pTypeName, leadingItem, trailingItem, pState, pConvertedStrings, pIndentCount, ref pConvertedCharsInThisLine, ref leadingIndex, ref nameOfStartIndex, ref trailingIndex, pReferences))
					return true;
			}

			return false;
		}

		/// <summary>
		/// Scans every whole-word occurrence of the name. Each search restarts one past
		/// methodIndex, which ConvertOccurrence moves by reference when it inserts text before the
		/// name, so the next search begins after the converted name.
		/// </summary>
		public void ConvertAllOccurrences(ref string pText, string pMethodName, ReferenceScope pScope, string pAssemblyNameWithPeriod, bool pIsWithinPreprocessorBranch, List<string> pConvertedStrings, int pIndentCount, ref int pConvertedCharsInThisLine, MethodConverter.ConversionState pState, List<MemberReference> pReferences)
		{
			CodeOrigin origin;
			if (StringUtil.StartsWithOrdinal(Namespace, "System."))
				origin = CodeOrigin.SystemAssemblyCode;
			else
				origin = CodeOrigin.UserCode;

			int methodIndex = -1;

			while ((methodIndex = TextSearch.IndexOfWord(pText, pMethodName, methodIndex + 1, false, true)) > -1)
			{
				// Stops mid-scan when conversion is cancelled, keeping any replacements already
				// made in pText.
				if (App.killConversion)
					return;

				string leadingItem, trailingItem;
				int leadingIndex, trailingIndex;

				if (MemberReferenceFinder.TryFindReference(pText, pMethodName, methodIndex, pScope, IsStatic, Namespace, TypeParameters, TypeConstraints, out leadingItem, out trailingItem, pAssemblyNameWithPeriod, out leadingIndex, out trailingIndex, Signature, pIsWithinPreprocessorBranch, origin, Parameters, ParameterModifiers, ParameterDefaultValues))
				{
					ConvertOccurrence(ref pText, pMethodName, leadingItem, trailingItem, pState, pConvertedStrings, pIndentCount, ref pConvertedCharsInThisLine, ref leadingIndex, ref methodIndex, ref trailingIndex, pReferences);

					// In class-level scope, when an unqualified name still stands at methodIndex
					// after conversion, DeclarationRegistry converts the identifier at that
					// position.
					if (leadingItem.Length == 0 && pScope == ReferenceScope.ClassLevel && methodIndex < pText.Length && TextSearch.IsWordAt(pText, methodIndex, pMethodName, false, true, true))
					{
						DeclarationRegistry.Instance.ConvertIdentifierAt(ref pText, methodIndex, pAssemblyNameWithPeriod, pConvertedStrings, pIndentCount, ref pConvertedCharsInThisLine, pIsWithinPreprocessorBranch, pState);
					}
				}
			}
		}

		/// <summary>
		/// Returns false when no argument list is found, named-argument reordering fails, the name
		/// cannot be found again after a hoisted declaration, or an event is referenced inside its
		/// own accessor; otherwise it returns true. Each later step re-checks that the name is
		/// still at pNameIndex, so the by-ref indices must track every edit to pText.
		/// </summary>
		public bool ConvertOccurrence(ref string pText, string pMethodName, string pLeadingItem, string pTrailingItem, MethodConverter.ConversionState pState, List<string> pConvertedStrings, int pIndentCount, ref int pConvertedCharsInThisLine, ref int pLeadingIndex, ref int pNameIndex, ref int pTrailingIndex, List<MemberReference> pReferences)
		{
			if (DeclaredType != null)
			{
				// Events without an add accessor skip declared-type conversion.
				if (!IsEvent || HasAddAccessor)
				{
					// A generic member called without explicit type arguments gets them inferred
					// from the call's arguments.
					if (IsGeneric && pTrailingItem.Length == 0 && ParameterCount > 0)
					{
						pTrailingItem = GenericHelper.InferTypeArguments(pText, pNameIndex, pTrailingIndex, Parameters);
					}

					// ConvertReference may change text before the name, so the name index is
					// shifted by the same amount. For example, if the leading index moves from 10
					// to 14, a name at 20 moves to 24.
					int oldLeadingIndex = pLeadingIndex;
					DeclaredType.ConvertReference(ref pText, pLeadingItem, ref pLeadingIndex, ref pTrailingIndex, pTrailingItem, pConvertedStrings, pIndentCount, ref pConvertedCharsInThisLine, pState.OutputLines);
					pNameIndex = pNameIndex + (pLeadingIndex - oldLeadingIndex);
				}
			}

			if (Parameters != null && pNameIndex < pText.Length && TextSearch.IsWordAt(pText, pNameIndex, pMethodName, false, true, true))
			{
				// This also overwrites pTrailingItem with what the argument-list search finds.
				int openIndex = StatementHelper.IndexOfArgumentList(pText, pNameIndex, pMethodName, out pTrailingItem);
				if (openIndex == -1)
					return false;

				string arguments = Brackets.GetInnerText(pText, openIndex);
				if (arguments.Length > 0)
				{
					bool changed = false;
					List<int> argumentOrder;
					bool failed;

					// A reordering counts as a change. If Reorder reports failure, the occurrence
					// is abandoned.
					if (NamedArguments.Reorder(ref arguments, ParameterCount, Parameters, out argumentOrder, out failed))
						changed = true;
					else if (failed)
						return false;

					// The arguments are converted one by one and joined back with ", ".
					string[] argumentList = TextSearch.SplitOutsideNesting(arguments, ',', false);
					string convertedArguments = "";

					for (int argumentIndex = 0; argumentIndex < argumentList.Length; argumentIndex++)
					{
						if (argumentIndex > 0)
							convertedArguments += ", ";

						string argument = argumentList[argumentIndex].Trim();
						ArgumentConverter converter;

						// an 'out' variable declared within the argument list is declared before the statement
						if (pState.OutputLines != null && StringUtil.StartsWithOrdinal(argument, Keywords.Out + " "))
						{
							// Only the three-part form "out Type name" is hoisted, as in "out var
							// x"; "out x" passes through unchanged.
							string[] parts = TextSearch.SplitOutsideNesting(argument, ' ', false);
							if (parts.Length == 3)
							{
								changed = true;
								string declaredTypeName = parts[1].Trim();
								string baseType, genericPart, typeSuffix;

								// For var, the type comes from the parameter at the same position.
								// For example, a parameter with BaseType "int" and empty generic
								// part and suffix gives "int".
								if (declaredTypeName == "var")
								{
									declaredTypeName = Parameters[argumentIndex].BaseType + Parameters[argumentIndex].GenericPart + Parameters[argumentIndex].TypeSuffix;
									baseType = Parameters[argumentIndex].BaseType;
									genericPart = Parameters[argumentIndex].GenericPart;
									typeSuffix = Parameters[argumentIndex].TypeSuffix;
								}
								else
								{
									StatementHelper.SplitTypeName(declaredTypeName, out baseType, out genericPart, out typeSuffix);
								}

								string variableName = parts[2].Trim();
								int blockDepth;
								// When the text itself opens a block, the variable is registered
								// one level shallower than the current block count.
								if (LineAnalyzer.OpensBlock(pText))
									blockDepth = pState.Blocks.Count - 1;
								else
									blockDepth = pState.Blocks.Count;

								LocalVariableInfo variable = DeclarationRegistry.Instance.AddLocalVariable(variableName, baseType, false, blockDepth, false, genericPart, typeSuffix, false, false, false, false, false, baseType, false, false);
								// Uses the registry's rename for the variable when one was
								// assigned.
								string convertedName = variable.NewName.Length > 0 ? variable.NewName : variableName;
								argument = Keywords.Out + " " + convertedName;
								argumentList[argumentIndex] = argument;

								StatementPosition position = StatementHelper.GetStatementPosition(pText);
								bool inserted = false;
								// The hoisted declaration has the form "int x;" and is placed
								// according to the statement position.
								string declaration = declaredTypeName + " " + convertedName + ";";
								StatementHelper.InsertDeclaration(ref pText, position, pState.OutputLines, declaration, pConvertedStrings, pIndentCount, ref inserted, "", "");

								// After an insertion, the enclosing block is marked as containing
								// a block and needing braces, and a new IfBlock at the text's
								// indentation is pushed onto pState.Blocks.
								if (inserted)
								{
									pState.Blocks.Peek().MarkContainsBlock();
									pState.Blocks.Peek().MarkNeedsBraces();
									pState.Blocks.Push(new CodeBlock(BlockKind.IfBlock, TextSearch.GetIndent(pText)));

									// The inserted text moved the call, so the name and the
									// argument list are found again. The search starts at the
									// old name position, since the insertion comes before it.
									pNameIndex = TextSearch.IndexOfWordAfter(pText, pMethodName, pNameIndex, true);
									if (pNameIndex == -1)
										return false;

									openIndex = StatementHelper.IndexOfArgumentList(pText, pNameIndex, pMethodName);
									// The trailing index is set just past the closing bracket of
									// the relocated argument list.
									pTrailingIndex = Brackets.IndexOfClosing(pText, openIndex) + 1;
								}
							}
						}

						// the remaining arguments are gathered for a 'params' parameter
						if (Signature.HasParamsArray && argumentIndex == ParameterCount - 1)
						{
							bool wrapInArray = false;
							ArgumentConverter paramsConverter;

							// With more arguments than parameters, the extras are always wrapped;
							// for example, two parameters and four arguments put arguments 1
							// through 3 into the array. With exactly as many arguments, wrapping
							// is skipped only when the argument parses as a type with a non-empty
							// remainder or is named "array" or "std::vector". With fewer
							// arguments, nothing is wrapped.
							if (argumentList.Length > ParameterCount)
							{
								wrapInArray = true;
							}
							else if (argumentList.Length == ParameterCount)
							{
								string typeName, typeArguments, typeRemainder;
								if (TypeParser.TryParse(argument, out typeName, out typeArguments, out typeRemainder, false, false))
								{
									if (typeRemainder.Length == 0 && typeName != "array" && typeName != "std::vector")
										wrapInArray = true;
								}
								else
								{
									wrapInArray = true;
								}
							}

							if (wrapInArray)
							{
								// The wrapper is "std::vector<T> { ... }" or "new T[] { ... }",
								// where T is the parameter's BaseType.
								if (Options.Collections.UseStdVector)
									convertedArguments = convertedArguments + "std::vector<" + Parameters[argumentIndex].BaseType + "> { ";
								else
									convertedArguments = convertedArguments + Keywords.New + " " + Parameters[argumentIndex].BaseType + "[] {";

								changed = true;
							}

							// Every remaining argument is converted against the parameter at
							// ParamsParameterIndex.
							paramsConverter = new ArgumentConverter(Parameters[ParamsParameterIndex].BaseType, Parameters[ParamsParameterIndex].GenericPart, "");

							for (int remainingIndex = argumentIndex; remainingIndex < argumentList.Length; remainingIndex++)
							{
								if (remainingIndex > argumentIndex)
									convertedArguments += ", ";

								string remainingArgument = argumentList[remainingIndex].Trim();
								paramsConverter.Convert(ref remainingArgument, false);
								convertedArguments += remainingArgument;
							}

							// Both branches leave the loop, since the params handling consumed
							// every remaining argument.
							if (!wrapInArray)
								break;

							convertedArguments += " }";
							break;
						}

						if (StringUtil.StartsWithOrdinal(argument, "in "))
						{
							argument = argument.Substring("in ".Length);
							changed = true;
						}

						// The converter may be null, in which case the argument is kept as it is.
						converter = Parameters[argumentIndex].GetArgumentConverter(pLeadingItem, pTrailingItem);
						if (converter != null && converter.Convert(ref argument, false))
							changed = true;

						convertedArguments += argument;
					}

					// Only a changed list is written back, replacing just the text between the
					// brackets.
					if (changed)
					{
						int closeIndex = Brackets.IndexOfClosing(pText, openIndex);
						if (closeIndex > -1)
						{
							pText = TextSearch.ReplaceRange(pText, openIndex + 1, closeIndex - openIndex - 1, convertedArguments);
						}
					}
				}
			}

			// Unless events are kept, the invocation is rewritten first, then add and remove
			// accessors are applied, using method names only for accessors that exist.
			if (IsEvent && !Options.Events.KeepEvents && pNameIndex < pText.Length && TextSearch.IsWordAt(pText, pNameIndex, pMethodName, false, true, true))
			{
				// An unqualified reference to the event inside its own accessor is left untouched.
				if (pState.IsWithinAccessor && pLeadingItem.Length == 0 && pMethodName == pState.AccessorOwnerName)
					return false;

				EventConverter.ConvertInvocation(ref pText, pMethodName, ref pLeadingIndex, ref pNameIndex, ref pTrailingIndex, pLeadingItem, pConvertedStrings, ref pConvertedCharsInThisLine, pState.OutputLines, IsStatic);

				string addMethodName;
				if (HasAddAccessor)
					addMethodName = EventNames.AddMethodName(pMethodName);
				else
					addMethodName = "";

				string removeMethodName;
				if (HasRemoveAccessor)
					removeMethodName = EventNames.RemoveMethodName(pMethodName);
				else
					removeMethodName = "";

				EventAccessorConverter.Apply(ref pText, pMethodName, removeMethodName, addMethodName, pNameIndex);
			}

			if (!IsConstructor && NewName.Length > 0 && !IsEvent && pNameIndex < pText.Length && TextSearch.IsWordAt(pText, pNameIndex, pMethodName, false, true, true))
			{
				string qualifier = "";

				// An unqualified reference gets a qualifier when the new name is already in use or
				// conflicts: the class name for static members and this for instance members. Any
				// earlier record for that name and qualifier is replaced; otherwise the reference
				// is recorded with its own leading item.
				if (pLeadingItem.Length == 0 && (DeclarationRegistry.Instance.IsNameInUse(NewName) || DeclarationRegistry.Instance.IsRenameConflict(Name, NewName)))
				{
					if (IsStatic)
						qualifier = ClassName;
					else
						qualifier = Keywords.This;

					MemberReference.RemoveExisting(Name, qualifier, pReferences);
					pReferences.Add(new MemberReference(qualifier, Name, NewName, !IsEvent));
				}
				else
				{
					pReferences.Add(new MemberReference(pLeadingItem, Name, NewName, !IsEvent));
				}

				if (qualifier.Length > 0)
				{
					if (IsStatic)
					{
						// For example, a static member of class Foo at index 5 gets "Foo::"
						// inserted, and the name moves to index 10.
						pText = pText.Insert(pNameIndex, qualifier + "::");
						pNameIndex = pNameIndex + (qualifier + "::").Length;
					}
					else
					{
						pText = pText.Insert(pNameIndex, qualifier + "->");
						pNameIndex = pNameIndex + (qualifier + "->").Length;
					}
				}
			}

			return true;
		}

		/// <summary>
		/// Runs only when both lists are non-null and of equal length. Each parameter's Copy is
		/// taken, and a parameter whose BaseType exactly equals a type-parameter name gets the
		/// first matching argument's type. The copies then replace Parameters.
		/// </summary>
		public void SubstituteParameterTypes(List<string> pTypeParameterNames, List<string> pTypeArguments)
		{
			if (Parameters == null || Parameters.Count == 0)
				return;

			if (pTypeParameterNames != null && pTypeArguments != null && pTypeParameterNames.Count == pTypeArguments.Count)
			{
				List<ParameterInfo> substitutedParameters = new List<ParameterInfo>();

				for (int parameterIndex = 0; parameterIndex < Parameters.Count; parameterIndex++)
				{
					ParameterInfo parameter = Parameters[parameterIndex].Copy;
					substitutedParameters.Add(parameter);

					for (int nameIndex = 0; nameIndex < pTypeParameterNames.Count; nameIndex++)
					{
						if (Parameters[parameterIndex].BaseType == pTypeParameterNames[nameIndex])
						{
							string baseType, genericPart, typeSuffix;
							StatementHelper.SplitTypeName(pTypeArguments[nameIndex], out baseType, out genericPart, out typeSuffix);
							parameter.SetType(IdentifierEscaper.Escape(baseType), genericPart, typeSuffix);
							break;
						}
					}
				}

				Parameters = substitutedParameters;
			}
		}

		/// <summary>
		/// Replaces DeclaredType with a new TypeReference built from the first type argument whose
		/// name matches its BaseType. The new reference has a default TypeLocation and is not a
		/// pointer.
		/// </summary>
		public void SubstituteDeclaredType(List<string> pTypeParameterNames, List<string> pTypeArguments)
		{
			if (pTypeParameterNames != null && pTypeArguments != null && pTypeParameterNames.Count == pTypeArguments.Count)
			{
				for (int nameIndex = 0; nameIndex < pTypeParameterNames.Count; nameIndex++)
				{
					if (DeclaredType.BaseType == pTypeParameterNames[nameIndex])
					{
						string baseType, genericPart, typeSuffix;
						StatementHelper.SplitTypeName(pTypeArguments[nameIndex], out baseType, out genericPart, out typeSuffix);
						string escapedTypeName = IdentifierEscaper.Escape(baseType);
						DeclaredType = new TypeReference(baseType, escapedTypeName, genericPart, typeSuffix, false, false, false, false, new TypeLocation(), false, false);
						return;
					}
				}
			}
		}
	} // end of class
}
