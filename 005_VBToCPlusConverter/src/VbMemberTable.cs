/*
 * Records the VB declarations met during a conversion (members, delegates, properties, methods,
 * imported members, locals, constants and default events) and uses those records to rewrite
 * references in each converted line. The Add... methods file each entry under the current class's
 * fully qualified name from ClassContext.Instance, and usually also under its simple name. The
 * Convert... and Qualify... methods look up the current class, its enclosing class or the name
 * index, then hand the actual text rewriting to the matching item, passing the line by ref so
 * later passes see earlier edits. Local items pile up until FlushLocalItems writes and clears
 * them, and Reset empties every table between runs. The long per-line scans return early when
 * App.CancelRequested is set.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.ComponentModel;
using System.Runtime.CompilerServices;

	/// <summary>
	/// Single shared table reached through Instance. It extends MemberTableBase, which supplies the
	/// inherited MembersByClass, MembersByName, MethodsByClass, MethodsByName, LocalItems and
	/// assembly lookups used throughout.
	/// </summary>
	sealed class VbMemberTable : MemberTableBase
	{

		/// <summary>
		/// Constants keyed by simple name with the default case-sensitive comparer. One name can
		/// map to several constants from different classes; FindConstant tells them apart using the
		/// full name and position.
		/// </summary>
		private readonly Dictionary<string, List<ConstantItem>> constantsByName = new Dictionary<string, List<ConstantItem>>();
		/// <summary>
		/// Secondary event items keyed case-insensitively by the event variable's name. Only
		/// AddMemberDeclaration fills this, when isEventVariable is set, and ConvertDefaultEvents
		/// reads it.
		/// </summary>
		private readonly Dictionary<string, List<MemberItem>> defaultEventsByName = new Dictionary<string, List<MemberItem>>(StringComparer.OrdinalIgnoreCase);

		/// <summary>
		/// Private, so Instance is the only object of this type.
		/// </summary>
		private VbMemberTable()
		{
		}

		/// <summary>
		/// Clears the two tables declared here and then the inherited ones through ClearTables.
		/// Without this, entries from an earlier conversion would still match names in the next
		/// one.
		/// </summary>
		public void Reset()
		{
			constantsByName.Clear();
			defaultEventsByName.Clear();

			ClearTables();
		}

		public void FlushLocalItems(StringBuilder output)
		{
			// Writes the locals at indent 0, without types, with an empty prefix and as
			// non-shared. The list is cleared only after writing, so clearing first would write
			// nothing; afterwards the next scope starts with no locals.
			WriteLocalItems(0, output, false, "", false);

			LocalItems.Clear();
		}

		public List<string> DuplicateMethodNames
		{
			get {
				// Built anew from MethodsByClass on each access, so it reflects every method added
				// up to that point.
				return MemberListing.GetDuplicateNames(MethodsByClass);
			}
		}

		public List<string> ConflictingMethodNames
		{
			get {
				return MemberListing.GetConflictingNames(MethodsByClass);
			}
		}

		public List<MethodItem> CurrentClassValueMembers
		{
			get {
				// A new list is returned on each access. It is empty when no methods are recorded
				// or when the current class has no entry.
				List<MethodItem> list = new List<MethodItem>();

				if (MethodsByClass.Count > 0) {
					string fullyQualifiedName = ClassContext.Instance.FullyQualifiedName;

					if (MethodsByClass.ContainsKey(fullyQualifiedName)) {
						List<MethodItem> itemList = MethodsByClass[fullyQualifiedName];

						for (int i = 0; i < itemList.Count; i++) {
							// Keeps the entries of the current class whose IsMethod is false and
							// whose IsValueMember is true.
							if (!itemList[i].IsMethod && itemList[i].IsValueMember) {
								list.Add(itemList[i]);
							}
						}
					}
				}

				return list ;
			}
		}

		public void ConvertMemberReferences(ref string line, StringBuilder output, string indentation, List<string> pendingLines, int lineIndex, bool inSharedMember, ref bool changed, bool isDeclarationLine, LineContext.Kind lineKind)
		{
			// With no members recorded there is nothing to match, so the line is left as it is.
			if (MembersByClass.Count == 0) {
				return;
			}

			List<MemberItem> itemList ;
			if (MembersByClass.TryGetValue(ClassContext.Instance.FullyQualifiedName, out itemList)) {
				foreach (MemberItem item in itemList) {
					// Only non-callable items whose name appears in the line as a whole word reach
					// the item's own rewrite. Callable items of the current class are used by
					// ConvertConstructorCalls instead.
					if (!item.IsCallable && StringUtil.IndexOfWord(line, item.Name) != -1) {
						item.ConvertMemberReferences(ref line, output, indentation, pendingLines, lineIndex, inSharedMember, ref changed, isDeclarationLine, lineKind);
					}
				}
			}
		}

		public void ConvertParentMemberReferences(ref string line, StringBuilder output, string indentation, List<string> pendingLines, int lineIndex, bool inSharedMember, ref bool changed, bool isDeclarationLine, LineContext.Kind lineKind)
		{
			if (MembersByClass.Count == 0) {
				return;
			}

			string fullyQualifiedName = ClassContext.Instance.FullyQualifiedName;
			// This runs only for nested types, so both the fully qualified name and the declared
			// name must contain a dot. The parent key drops the last segment; for example,
			// "Ns.Outer.Inner" gives "Ns.Outer".
			if (fullyQualifiedName.IndexOf('.') > -1 && ClassContext.Instance.DeclaredName.IndexOf('.') > -1) {
				int index = fullyQualifiedName.LastIndexOf('.');
				string parentFullyQualifiedName = fullyQualifiedName.Substring(0, index);

				List<MemberItem> itemList ;
				if (MembersByClass.TryGetValue(parentFullyQualifiedName, out itemList)) {
					foreach (MemberItem item in itemList) {
						// Every item of the enclosing class is offered the line, with no
						// whole-word pre-check as in ConvertMemberReferences, and each item
						// receives the parent name.
						item.ConvertParentMemberReferences(ref line, output, parentFullyQualifiedName, indentation, pendingLines, lineIndex, inSharedMember, ref changed, isDeclarationLine, lineKind);
					}
				}
			}
		}

		/// <summary>
		/// Makes three passes in order: "this(" calls, then "base(" calls, then "new" expressions.
		/// The line is passed by ref, so each pass works on the text left by the previous one.
		/// </summary>
		public void ConvertConstructorCalls(ref string line, StringBuilder output, string indentation, List<string> pendingLines, int lineIndex, bool inSharedMember, ref bool changed, bool isDeclarationLine, LineContext.Kind lineKind)
		{
			if (MembersByClass.Count == 0) {
				return;
			}

			List<MemberItem> itemList ;

			int index;
			if (line.IndexOf('(') > -1) {
				// The search starts at 0, so each call handles only the first "this(" token in the
				// line.
				index = TextSearch.IndexOfToken(line, "this(", 0, true);
				if (index > -1) {
					if (MembersByClass.TryGetValue(ClassContext.Instance.FullyQualifiedName, out itemList)) {
						foreach (MemberItem item in itemList) {
							if (item.IsCallable) {
								// The first callable item that reports a conversion ends the
								// search.
								if (item.ConvertThisCall(ref line, index, output, indentation, pendingLines, lineIndex, inSharedMember, ref changed, isDeclarationLine, lineKind)) {
									break;
								}
							}
						}
					}
				}
			}

			if (line.IndexOf('(') > -1 && MembersByName.Count > 0) {
				// An empty base class name skips the base pass entirely.
				string baseId = ClassContext.Instance.BaseClassName;
				if (baseId.Length > 0) {
					index = TextSearch.IndexOfToken(line, "base(", 0, true);
					if (index > -1) {
						// Candidates are items whose name equals the base class's simple name. The
						// first callable one that converts the call wins, and it receives both the
						// simple and the fully qualified base name.
						if (MembersByName.TryGetValue(baseId, out itemList)) {
							foreach (MemberItem item in itemList) {
								if (item.IsCallable) {
									if (item.ConvertBaseCall(ref line, index, output, baseId, ClassContext.Instance.BaseClassFullyQualifiedName, indentation, pendingLines, lineIndex, inSharedMember, ref changed, isDeclarationLine, lineKind)) {
										break;
									}
								}
							}
						}
					}
				}
			}

			// Starting at -1 makes the first search begin at 0. Each later search resumes one
			// character after the previous hit, so every "new" token in the line is visited.
			index = -1;
			while ((index = TextSearch.IndexOfToken(line, "new", index + 1, true)) > -1) {
				if (App.CancelRequested) {
					return;
				}

				int beginIndex = index + "new".Length;

				// The type name is read right after "new"; when none can be read, that occurrence
				// is skipped.
				string name = IdentifierReader.ReadTypeName(line, beginIndex);
				if (name.Length > 0) {
					// The simple name is computed once per "new" expression, and only when a
					// callable candidate is first met.
					string itemName = null;

					foreach (string key in MembersByClass.Keys) {
						// Despite its name, this caches the result of
						// TypeResolver.IsTypeOfClass(name, key). It is computed at most once per
						// class key, and only after a name match.
						bool? itemIsShared = null;
						bool converted = false;

						foreach (MemberItem item in MembersByClass[key]) {
							if (item.IsCallable) {
								// Shared constructors of other classes are skipped, so a shared
								// item is used only when its class is the current one.
								if (item.IsShared && key != ClassContext.Instance.FullyQualifiedName) {
									continue;
								}

								if (itemName == null) {
									itemName = NameUtil.GetSimpleName(name);
								}
								if (TextSearch.NamesMatch(itemName, item.Name)) {
									if (itemIsShared == null) {
										itemIsShared = TypeResolver.IsTypeOfClass(name, key);
									}
									if (itemIsShared.Value && item.ConvertInstanceCreation(ref line, output, itemName, beginIndex, indentation, pendingLines, lineIndex, inSharedMember, ref changed, isDeclarationLine, lineKind)) {
										converted = true;

										break;
									}
								}
							}
						}

						// The first successful conversion in any class ends the scan of the
						// remaining classes for this "new" occurrence.
						if (converted) {
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Visits each '.' and reads the identifier after it, then offers the line to members with
		/// that name. Items owned by the current class are skipped here because
		/// ConvertMemberReferences covers them.
		/// </summary>
		public void ConvertQualifiedMemberCalls(ref string line, StringBuilder output, string indentation, List<string> pendingLines, int lineIndex, bool inSharedMember, ref bool changed, bool isDeclarationLine, LineContext.Kind lineKind)
		{
			if (MembersByName.Count == 0) {
				return;
			}

			int index = -1;
			while ((index = TextSearch.IndexOfChar(line, '.', index + 1)) > -1) {
				if (App.CancelRequested) {
					return;
				}

				int beginIndex = index + 1;

				string id = IdentifierReader.ReadIdentifier(line, beginIndex);
				if (id.Length > 0) {
					List<MemberItem> itemList ;
					if (MembersByName.TryGetValue(id, out itemList)) {
						foreach (MemberItem item in itemList) {
							if (item.Owner == ClassContext.Instance.FullyQualifiedName) {
								continue;
							}

							// ConvertQualifiedCall can move beginIndex past the text it rewrote,
							// and the scan resumes from there. For example, a '.' at 4 gives
							// beginIndex 5; if the item moves it to 12, the next search starts at
							// 13.
							if (item.ConvertQualifiedCall(ref line, ref beginIndex, output, indentation, pendingLines, lineIndex, inSharedMember, ref changed, isDeclarationLine, lineKind)) {
								index = beginIndex;
								break;
							}
						}
					}
				}
			}
		}

		public void ConvertDefaultEvents(ref string line, bool isDeclaration)
		{
			// Passes this table's default events so the converter can match event names in the
			// line.
			DeclarationConverter.ConvertDefaultEvents(ref line, isDeclaration, defaultEventsByName);
		}

		/// <summary>
		/// Registers a delegate as a MemberItem under the current class and under its simple name.
		/// A shared delegate is also recorded on CurrentAssembly.
		/// </summary>
		public void AddDelegateDeclaration(ParsedDeclaration declaration, string className, bool useDefaultArguments)
		{
			string returnType;
			string typeCharacter;
			string definition;
			string itemConvertedName;

			List<ParameterItem> paramStringList;

			// Only functions have return information; for a Sub the return type, type character
			// and definition are empty strings.
			if (declaration.IsFunction) {
				bool isVarArgParam;
				declaration.GetReturnInfo(out returnType, out typeCharacter, out definition, out isVarArgParam);

				// A vararg parameter turns off default arguments for this item, overriding the
				// caller's value.
				if (isVarArgParam) {
					useDefaultArguments = false;
				}
			} else {
				returnType = "";
				typeCharacter = "";
				definition = "";
			}

			itemConvertedName = TypeNameMapper.MapTypeName(returnType);

			// Param

			if (declaration.Parameters == null) {
				paramStringList = null;
			} else {
				// A null Parameters stays null rather than becoming an empty list.
				paramStringList = new List<ParameterItem>();

				foreach (ParameterItem param in declaration.Parameters) {
					// Each stored parameter is the object returned by Copy, and it is normalized
					// after being added to the list.
					ParameterItem paramString = param.Copy;
					paramStringList.Add(paramString);

					paramString.Normalize();
				}
			}

			// Item

			MemberItem item = new MemberItem(declaration.Name, className, ClassContext.Instance.FullyQualifiedName, itemConvertedName, returnType, typeCharacter, definition, false, declaration.IsOverride, false, declaration.IsFunction, false, declaration.IsShared, false, false, false, false, false, false, declaration.SignatureBegin, declaration.SignatureEnd, paramStringList, false, useDefaultArguments, ConversionCondition.None, "", false, true, declaration.Origin.IsGenerated);
			item.SetOwner(declaration.Owner);

			string dictionaryKey = ClassContext.Instance.FullyQualifiedName;
			if (!MembersByClass.ContainsKey(dictionaryKey)) {
				MembersByClass.Add(dictionaryKey, new List<MemberItem>());
			} else {
				// The duplicate check runs only when the class already has a list, because the
				// first entry of a class has nothing to clash with.
				CheckDuplicate(MembersByClass[dictionaryKey], item);
			}
			MembersByClass[dictionaryKey].Add(item);

			// Partial items go into the class list but not into the name index.
			if (!item.IsPartial) {
				List<MemberItem> itemList ;
				if (MembersByName.TryGetValue(declaration.Name, out itemList)) {
					itemList.Add(item);
				} else {
					MembersByName.Add(declaration.Name, new List<MemberItem>() { item });
				}
			}

			// Shared delegates are also added to the current assembly when there is one. The
			// referenced flag is passed only for functions.
			if (declaration.IsShared) {
				// Check Imports
				AssemblyItem itemAssembly = CurrentAssembly;
				if (itemAssembly != null) {
					itemAssembly.AddMethod(declaration.Name, declaration.IsFunction, declaration.SignatureBegin, declaration.SignatureEnd, declaration.IsFunction && declaration.SourceInfo.IsReferenced, CodeOrigin.CustomAssemblyCode, false, declaration.Origin.IsGenerated);
				}
			}
		}

		/// <summary>
		/// Follows the same flow as AddDelegateDeclaration, but with no parameter list, signature
		/// positions of 0, and no CheckDuplicate call. The item records whether a getter and a
		/// setter exist.
		/// </summary>
		public void AddPropertyDeclaration(ParsedDeclaration declaration, string className, bool useDefaultArguments)
		{
			string returnType, typeCharacter, definition;
			bool isVarArgParam;
			declaration.GetReturnInfo(out returnType, out typeCharacter, out definition, out isVarArgParam);

			if (isVarArgParam) {
				useDefaultArguments = false;
			}

			string itemConvertedName = TypeNameMapper.MapTypeName(returnType);

			MemberItem item = new MemberItem(declaration.Name, className, ClassContext.Instance.FullyQualifiedName, itemConvertedName, returnType, typeCharacter, definition, false, declaration.IsOverride, true, false, false, declaration.IsShared, false, false, declaration.HasGetter, declaration.HasSetter, false, false, 0, 0, null, false, useDefaultArguments, ConversionCondition.None, "", false, true, false);
			item.SetOwner(declaration.Owner);

			string dictionaryKey = ClassContext.Instance.FullyQualifiedName;
			if (!MembersByClass.ContainsKey(dictionaryKey)) {
				MembersByClass.Add(dictionaryKey, new List<MemberItem>());
			}
			MembersByClass[dictionaryKey].Add(item);

			if (!item.IsPartial) {
				List<MemberItem> itemList ;
				if (MembersByName.TryGetValue(declaration.Name, out itemList)) {
					itemList.Add(item);
				} else {
					MembersByName.Add(declaration.Name, new List<MemberItem>() { item });
				}
			}

			if (declaration.IsShared) {
				// Check Imports
				AssemblyItem itemAssembly = CurrentAssembly;
				if (itemAssembly != null) {
					itemAssembly.AddProperty(declaration.Name, declaration.SourceInfo.IsReferenced, CodeOrigin.CustomAssemblyCode, false);
				}
			}
		}

		/// <summary>
		/// Methods go through AddMethodItem, which also applies the name-index rules for private,
		/// overridable and override methods. This method then adds the item to the class list and
		/// name index as described in the comment below.
		/// </summary>
		public void AddMethodDeclaration(ParsedDeclaration declaration, string className, bool useDefaultArguments)
		{
			string returnType, typeCharacter, definition;
			bool isVarArgParam;
			declaration.GetReturnInfo(out returnType, out typeCharacter, out definition, out isVarArgParam);

			if (isVarArgParam) {
				useDefaultArguments = false;
			}

			string itemConvertedName = TypeNameMapper.MapTypeName(returnType);

			// An override is given "protected" access and is also passed as isOverride, so
			// AddMethodItem keeps it out of MethodsByName.
			bool available = declaration.IsOverride;

			// AddMethodItem already appends the item to MethodsByClass under the current class.
			// The lookup below adds it to that list only when it is not already there. Non-partial
			// items may still be added to MethodsByName twice.
			MethodItem item = AddMethodItem(declaration.Name, className, available ? "protected" : "public", itemConvertedName, returnType, typeCharacter, definition, false, declaration.IsShared, false, false, available, false, useDefaultArguments);
			item.SetOwner(declaration.Owner);

			string dictionaryKey = ClassContext.Instance.FullyQualifiedName;
			List<MethodItem> itemList ;
			if (MethodsByClass.TryGetValue(dictionaryKey, out itemList)) {
				if (!itemList.Contains(item)) {
					itemList.Add(item);
				}
			} else {
				MethodsByClass.Add(dictionaryKey, new List<MethodItem>() { item });
			}

			if (!item.IsPartial) {
				List<MethodItem> sharedItemList ;
				if (MethodsByName.TryGetValue(declaration.Name, out sharedItemList)) {
					sharedItemList.Add(item);
				} else {
					MethodsByName.Add(declaration.Name, new List<MethodItem>() { item });
				}
			}

			if (declaration.IsShared) {
				// Check Imports
				AssemblyItem itemAssembly = CurrentAssembly;
				if (itemAssembly != null) {
					itemAssembly.AddMember(declaration.Name, declaration.SourceInfo.IsReferenced, CodeOrigin.CustomAssemblyCode, false);
				}
			}
		}

		public void AddVariable(VariableDeclaration declaration, string className)
		{
			// Forwards to the inherited AddVariableItem, using the current class's fully qualified
			// name as the owner.
			AddVariableItem(declaration.Name, className, ClassContext.Instance.FullyQualifiedName, declaration.TypeName, declaration.Initializer, false, false, false, false, false);
		}

		/// <summary>
		/// An empty name returns null and records nothing. Otherwise the item joins LocalItems and
		/// stays there until FlushLocalItems, and isRegistered also registers the name with
		/// MemberListing.
		/// </summary>
		public MethodItem AddLocalItem(string name, int declarationPosition, string convertedName, string returnType, string typeCharacter, string definition, bool isStatic, bool isByRef, bool isArray, bool isOptional, bool isParamArray, bool isConstant, bool isReadOnly, bool isWithEvents, bool isImplicit, bool isRegistered)
		{
			if (name.Length == 0) {
				return null;
			}

			if (isRegistered) {
				MemberListing.RegisterName(name);
			}

			ConversionCondition convertedCondition = ConversionCondition.None;

			string memberName = Options.Naming.GetLocalName(name, "", convertedCondition != ConversionCondition.None);

			if (convertedCondition != ConversionCondition.None) {
				ReportConvertedCondition(name, convertedCondition);
			}

			MethodItem item = new MethodItem(name, "", "", false, false, convertedName, typeCharacter, definition, false, false, false, isStatic, false, isParamArray, isByRef, isArray, isOptional, returnType, isConstant, isReadOnly, isWithEvents, convertedCondition, memberName, isImplicit, declarationPosition, isRegistered);

			// Reserved local names are registered, in addition to being stored as local items.
			if (IsReservedName(name)) {
				RegisterReservedName(name);
			}

			LocalItems.Add(item);

			return item;
		}

		/// <summary>
		/// Creates a MethodItem for the current class and returns it; an empty name returns null
		/// before anything is recorded.
		/// </summary>
		public MethodItem AddMethodItem(string name, string className, string access, string convertedName, string returnType, string typeCharacter, string definition, bool isOverridable, bool isShared, bool isExtension, bool isAbstract, bool isOverride, bool isAsync, bool useDefaultArguments)
		{
			// Create Item

			if (name.Length == 0) {
				return null;
			}

			bool isPrivate = access == "private";
			bool subMustBeConverted = false;

			// A method named like its class, ignoring leading '@' on both names, is marked
			// MemberSameNameAsEnclosingType. For example, "Foo" in class "@Foo" is marked, and the
			// naming options receive true so they can pick a different converted name.
			if (name.TrimStart(new[] { '@' }) == className.TrimStart(new[] { '@' })) { // Keyword @ is optional.
				subMustBeConverted = true;
			}

			ConversionCondition convertedCondition = ConversionCondition.None;
			if (subMustBeConverted) {
				convertedCondition |= ConversionCondition.MemberSameNameAsEnclosingType;
			}

			string convertedAccessName = Options.Naming.GetMethodName(name, "", convertedCondition != ConversionCondition.None);

			MethodItem item = new MethodItem(name, className, ClassContext.Instance.FullyQualifiedName, true, isPrivate, convertedName, typeCharacter, definition, isOverridable, isShared, isExtension, false, isOverride, isAbstract, false, false, false, returnType, isAsync, useDefaultArguments, false, convertedCondition, convertedAccessName, false, 0, false);

			// Add Item to Dictionary

			string dictionaryKey = ClassContext.Instance.FullyQualifiedName;
			if (!MethodsByClass.ContainsKey(dictionaryKey)) {
				MethodsByClass.Add(dictionaryKey, new List<MethodItem>());
			}
			MethodsByClass[dictionaryKey].Add(item);

			// Private methods and overrides stay out of the name index, and so do overridable
			// methods whose access begins with "protected". For example, a public overridable
			// method is indexed, while a protected overridable one is not.
			if (!isPrivate && !isOverride) {
				if (!isOverridable || !StringUtil.StartsWith(access, "protected")) {
					List<MethodItem> itemList ;
					if (MethodsByName.TryGetValue(name, out itemList)) {
						itemList.Add(item);
					} else {
						MethodsByName.Add(name, new List<MethodItem>() { item });
					}
				}
			}

			return item;
		}

		/// <summary>
		/// Records a member imported from another type. It is added to the assembly found by owner
		/// name, then filed under ownerName rather than the current class, and always added to the
		/// name index. No duplicate check is made.
		/// </summary>
		public void AddImportedMember(string name, string displayName, string ownerName)
		{
			if (name.Length == 0) {
				return;
			}

			// Check Imports

			AssemblyItem itemAssembly = FindAssembly(ownerName, 0);
			if (itemAssembly != null) {
				itemAssembly.AddMember(name, false, CodeOrigin.UserCode, false);
			}

			// Create Item

			MethodItem item = new MethodItem(name, displayName, ownerName, false, false, ownerName, "", "", false, true, false, false, false, false, false, false, false, ownerName, true, false, false, ConversionCondition.None, "", false, 0, false);

			// Add Item to Dictionary

			List<MethodItem> itemList ;
			if (MethodsByClass.TryGetValue(ownerName, out itemList)) {
				itemList.Add(item);
			} else {
				MethodsByClass.Add(ownerName, new List<MethodItem>() { item });
			}

			List<MethodItem> sharedItemList ;
			if (MethodsByName.TryGetValue(name, out sharedItemList)) {
				sharedItemList.Add(item);
			} else {
				MethodsByName.Add(name, new List<MethodItem>() { item });
			}
		}

		public void AddMemberDeclaration(string modifier, string name, string className, string declaration, bool isTypeDeclaration, bool isReadOnly, bool isConstant, bool isEventVariable, bool refersToItself, bool isGenerated)
		{
			if (name.Length == 0) {
				return;
			}

			bool isEnum = DeclarationParser.IsEnumDeclaration(declaration);
			// Enum type declarations are not recorded at all.
			if (isTypeDeclaration && isEnum) {
				return;
			}

			bool isShadowsKeyword = modifier == VbKeywords.Shadows;
			// When the modifier is Shadows, the item is never treated as Overrides.
			bool isOverridesKeyword = !isShadowsKeyword && modifier == VbKeywords.Overrides;
			bool isOperatorDeclaration = DeclarationParser.IsOperatorDeclaration(declaration);
			bool isEventDeclaration = DeclarationParser.IsEventDeclaration(declaration);
			bool isWithEventsDeclaration = DeclarationParser.IsWithEventsDeclaration(declaration);
			// A Global token in the declaration marks the item as an unsupported extended type,
			// unless the modifier is Shadows or the declaration is an enum.
			bool isUnsupportedExtendedTypeDeclaration = !isShadowsKeyword && !isEnum && TextSearch.IndexOfToken(declaration, VbKeywords.Global, 0, true) > -1;

			ConversionCondition convertedCondition = ConversionCondition.None;

			if (!isTypeDeclaration && name.TrimStart(new[] { '@' }) == className.TrimStart(new[] { '@' })) { // Keyword @ is optional.
				convertedCondition = ConversionCondition.MemberSameNameAsEnclosingType;
			}

			bool isInEventGroup;
			bool isInWithEventGroup;
			// For operator declarations, isInEventGroup is true when there is no Widening token,
			// and isInWithEventGroup is true when there is no Narrowing token. For all other
			// declarations both are false.
			if (isOperatorDeclaration) {
				isInEventGroup = TextSearch.IndexOfToken(declaration, VbKeywords.Widening, 0, true) == -1;
				isInWithEventGroup = TextSearch.IndexOfToken(declaration, VbKeywords.Narrowing, 0, true) == -1;
			} else {
				isInEventGroup = false;
				isInWithEventGroup = false;
			}

			string noConversionName, returnType;
			string sz = "";
			string typeCharacter = "";
			string definition = "";
			int csFunctionSignatureBegin, csFunctionSignatureEnd;
			List<ParameterItem> paramList;
			bool hasVarArgParam;
			// A return type is worked out only for WithEvents and operator declarations. A parse
			// error returns at once, so the declaration is not registered.
			if (isWithEventsDeclaration || isOperatorDeclaration) {
				bool hadError;
				string csReturnType = DeclarationParser.GetReturnType(declaration, out hadError);

				if (hadError) {
					return;
				}

				// A missing return type falls back to Object, which becomes std::any in the
				// converted name when the option is on.
				if (csReturnType.Length == 0) {
					returnType = "Object";

					if (Options.Cpp.UseStdAny) {
						noConversionName = "std::any";
					} else {
						noConversionName = "Object";
					}
				} else {
					TypeConverter.ConvertType(ref csReturnType, out sz, out typeCharacter, true, -1, -1);
					// A converted type that ends in ')' has its trailing definition split out into
					// definition.
					if (!hadError && StringUtil.EndsWith(csReturnType, ')')) {
						DeclarationConverter.ExtractDefinition(ref csReturnType, out definition, "");
					}

					returnType = csReturnType;
					noConversionName = TypeNameMapper.MapTypeName(returnType);
				}
			} else {
				returnType = "";
				noConversionName = "";
			}

			bool hasEncounteredParam = false;
			csFunctionSignatureBegin = 0;
			csFunctionSignatureEnd = 0;
			paramList = null;
			hasVarArgParam = false;
			// Parameters are parsed only for a non-empty declaration; otherwise the zero and null
			// defaults set just above stay in place.
			if (declaration.Length > 0) {
				// Param
				ParameterParser.Parse(declaration, isOperatorDeclaration, out hasEncounteredParam, out csFunctionSignatureBegin, out csFunctionSignatureEnd, out paramList, out hasVarArgParam);
			}

			string memberOrEventConvertedName;
			// A member with parameters gets an empty converted name; any other member is named
			// through the naming options.
			if (hasEncounteredParam) {
				memberOrEventConvertedName = "";
			} else {
				memberOrEventConvertedName = Options.Naming.GetMemberName(name, "", convertedCondition != ConversionCondition.None);
			}

			string dataType;
			// A self-referring member uses the class name as its data type. Otherwise it uses the
			// current fully qualified name when a class name is given, and an empty string when
			// none is.
			if (refersToItself) {
				dataType = className;
			} else if (className.Length > 0) {
				dataType = ClassContext.Instance.FullyQualifiedName;
			} else {
				dataType = "";
			}

			MemberItem item = new MemberItem(name, className, dataType, noConversionName, returnType, typeCharacter, definition, isShadowsKeyword, isOverridesKeyword, isOperatorDeclaration, isWithEventsDeclaration, isTypeDeclaration, isEnum, isReadOnly, isConstant, isInEventGroup, isInWithEventGroup, hasEncounteredParam, isEventDeclaration, csFunctionSignatureBegin, csFunctionSignatureEnd, paramList, hasVarArgParam, false, convertedCondition, memberOrEventConvertedName, isUnsupportedExtendedTypeDeclaration, false, isGenerated);
			// Checks the item against members of all classes. CheckDuplicate below then checks it
			// against the target class list.
			DuplicateChecker.Check(item, MembersByClass);

			// An event variable also produces a second item whose class name is the first
			// parameter's type. That item takes the remaining parameters, has its signature bounds
			// shifted down by one, and gets default-event data from the first parameter's
			// delegate. It goes only into defaultEventsByName.
			if (isEventVariable) {
				List<ParameterItem> eventParamList = new List<ParameterItem>();

				eventParamList.AddRange(paramList);
				eventParamList.RemoveAt(0);

				MemberItem eventItem = new MemberItem(name, paramList[0].TypeName, ClassContext.Instance.FullyQualifiedName, noConversionName, returnType, typeCharacter, definition, isShadowsKeyword, isOverridesKeyword, isOperatorDeclaration, isWithEventsDeclaration, false, false, isReadOnly, isConstant, isInEventGroup, isInWithEventGroup, hasEncounteredParam, isEventDeclaration, csFunctionSignatureBegin - 1, csFunctionSignatureEnd - 1, eventParamList, false, false, convertedCondition, memberOrEventConvertedName, isUnsupportedExtendedTypeDeclaration, false, isGenerated);

				paramList[0].DelegateInfo.GetSignature(out string convertedFunctionName, out string delegateName, out string csParams);
				eventItem.SetDefaultEvent(convertedFunctionName, csParams, delegateName);

				if (defaultEventsByName.TryGetValue(name, out List<MemberItem> eventItemList)) {
					eventItemList.Add(eventItem);
				} else {
					defaultEventsByName.Add(name, new List<MemberItem>() { eventItem });
				}
			}

			// Add Item to Dictionary
			string dictionaryKey;
			// The key follows the same choice as dataType, except that an empty class name still
			// uses the current fully qualified name.
			if (refersToItself) {
				dictionaryKey = className;
			} else {
				dictionaryKey = ClassContext.Instance.FullyQualifiedName;
			}

			if (!MembersByClass.ContainsKey(dictionaryKey)) {
				MembersByClass.Add(dictionaryKey, new List<MemberItem>());
			} else {
				CheckDuplicate(MembersByClass[dictionaryKey], item);
			}

			MembersByClass[dictionaryKey].Add(item);

			// Shadows and partial items are kept out of the name index, so name-based lookups
			// never find them.
			if (!isShadowsKeyword && !item.IsPartial) {
				if (MembersByName.TryGetValue(name, out List<MemberItem> itemList)) {
					itemList.Add(item);
				} else {
					MembersByName.Add(name, new List<MemberItem>() { item });
				}
			}
		}

		/// <summary>
		/// Offers the line to each method of the current class whose name appears in it as a whole
		/// word.
		/// </summary>
		public void QualifyMemberCalls(ref string line, string indentation, StringBuilder output, List<string> pendingLines, int lineIndex, bool inSharedMember, ref bool changed, LineContext.Kind lineKind)
		{
			if (MethodsByClass.Count == 0) {
				return;
			}

			List<MethodItem> itemList ;
			if (MethodsByClass.TryGetValue(ClassContext.Instance.FullyQualifiedName, out itemList)) {
				foreach (MethodItem item in itemList) {
					if (StringUtil.IndexOfWord(line, item.Name) != -1) {
						item.QualifyMemberCalls(ref line, indentation, output, pendingLines, lineIndex, inSharedMember, ref changed, lineKind);
					}
				}
			}
		}

		/// <summary>
		/// Uses only the first item named "this". It inserts "this." at position so the item's
		/// qualification pass sees a qualified call, and if "this." is still there afterwards it is
		/// removed again. The item's other edits to the line are kept.
		/// </summary>
		public void QualifyThisCall(ref string line, int position, string indentation, StringBuilder output, List<string> pendingLines, int lineIndex, bool inSharedMember, ref bool changed, LineContext.Kind lineKind)
		{
			if (MethodsByClass.Count == 0) {
				return;
			}

			List<MethodItem> itemList ;
			if (MethodsByClass.TryGetValue(ClassContext.Instance.FullyQualifiedName, out itemList)) {
				foreach (MethodItem item in itemList) {
					if (item.Name == "this") {
						line = line.Insert(position, "this.");

						item.QualifyMemberCalls(ref line, indentation, output, pendingLines, lineIndex, inSharedMember, ref changed, lineKind);

						if (position < line.Length && TextSearch.MatchesAt(line, position, "this.", false, true, true)) {
							line = line.Remove(position, "this.".Length);
							break;
						}

						break;
					}
				}
			}
		}

		/// <summary>
		/// Works like ConvertParentMemberReferences, but over the enclosing class's methods; it
		/// also applies only to nested types and does no whole-word pre-check.
		/// </summary>
		public void ConvertParentMethodCalls(ref string line, string indentation, StringBuilder output, List<string> pendingLines, int lineIndex, bool inSharedMember, ref bool changed, LineContext.Kind lineKind)
		{
			if (MethodsByClass.Count == 0) {
				return;
			}

			string fullyQualifiedName = ClassContext.Instance.FullyQualifiedName;
			if (fullyQualifiedName.IndexOf('.') > -1 && ClassContext.Instance.DeclaredName.IndexOf('.') > -1) {
				int index = fullyQualifiedName.LastIndexOf('.');
				string parentFullyQualifiedName = fullyQualifiedName.Substring(0, index);

				List<MethodItem> itemList ;
				if (MethodsByClass.TryGetValue(parentFullyQualifiedName, out itemList)) {
					foreach (MethodItem item in itemList) {
						item.ConvertParentMethodCalls(ref line, parentFullyQualifiedName, indentation, output, pendingLines, lineIndex, inSharedMember, ref changed, lineKind);
					}
				}
			}
		}

		/// <summary>
		/// Offers the line to each local item whose name appears in it as a whole word.
		/// </summary>
		public void ConvertLocalItemReferences(ref string line, string indentation, StringBuilder output, List<string> pendingLines, int lineIndex, bool inSharedMember, ref bool changed, LineContext.Kind lineKind)
		{
			if (LocalItems.Count == 0) {
				return;
			}

			foreach (MethodItem item in LocalItems) {
				if (StringUtil.IndexOfWord(line, item.Name) != -1) {
					item.ConvertLocalItemReferences(ref line, indentation, output, pendingLines, lineIndex, inSharedMember, ref changed, lineKind);
				}
			}
		}

		/// <summary>
		/// Works like ConvertQualifiedMemberCalls, but over MethodsByName and without a changed
		/// flag; methods of the current class are skipped here too.
		/// </summary>
		public void ConvertQualifiedMethodCalls(ref string line, string indentation, StringBuilder output, List<string> pendingLines, int lineIndex, bool inSharedMember, LineContext.Kind lineKind)
		{
			if (MethodsByName.Count == 0) {
				return;
			}

			int index = -1;
			while ((index = TextSearch.IndexOfChar(line, '.', index + 1)) > -1) {
				if (App.CancelRequested) {
					return;
				}

				int beginIndex = index + 1;

				string id = IdentifierReader.ReadIdentifier(line, beginIndex);
				if (id.Length > 0) {
					List<MethodItem> itemList ;
					if (MethodsByName.TryGetValue(id, out itemList)) {
						foreach (MethodItem item in itemList) {
							if (item.Owner == ClassContext.Instance.FullyQualifiedName) {
								continue;
							}

							if (item.ConvertQualifiedCall(ref line, ref beginIndex, indentation, output, pendingLines, lineIndex, inSharedMember, lineKind)) {
								index = beginIndex;
								break;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// The first local whose name matches exactly, case included, decides the result; a name
		/// that is not found gives false.
		/// </summary>
		public bool LocalRequiresDereference(string name)
		{
			foreach (MethodItem item in LocalItems) {
				if (item.Name == name) {
					return item.RequiresDereference;
				}
			}

			return false;
		}

		/// <summary>
		/// Only MemberSameNameAsEnclosingType adds a conversion note; any other condition is
		/// ignored.
		/// </summary>
		public void ReportConvertedCondition(string name, ConversionCondition condition)
		{
			if (condition == ConversionCondition.MemberSameNameAsEnclosingType) {
				ConversionNotes.Add(NoteKind.MembersCannotBeNamedSameAsEnclosingType);
			}
		}

		public void WriteLocalItems(int indentLevel, StringBuilder output, bool includeTypes, string prefix, bool isShared)
		{
			// Delegates formatting of the current locals to MemberListing.
			MemberListing.Write(LocalItems, indentLevel, output, includeTypes, prefix, isShared);
		}

		public List<string> AllMethodNames
		{
			get {
				// Built anew on each access from all class lists in MethodsByClass.
				return MemberListing.GetAllNames(MethodsByClass);
			}
		}

		public List<string> GetImportedNames(string typeName)
		{
			AssemblyItem itemAssembly = FindAssembly(typeName);

			// Returns null when no assembly is found for the type name.
			return itemAssembly != null ? itemAssembly.ImportedNames : null;
		}

		/// <summary>
		/// Looks up candidates by simple name, then takes the largest EndPosition among those whose
		/// full name equals name. For example, two "A.B" entries ending at 120 and 340 give 340; no
		/// exact match gives -1.
		/// </summary>
		public int GetAssemblyEnd(string name)
		{
			if (AssembliesByName.TryGetValue(NameUtil.GetSimpleName(name), out List<AssemblyItem> valueList)) {
				int topItemEnd = -1;

				foreach (AssemblyItem value in valueList) {
					if (value.Name == name) {
						if (value.EndPosition > topItemEnd) {
							topItemEnd = value.EndPosition;
						}
					}
				}

				return topItemEnd;
			}

			return -1;
		}

		public void AddConstant(string declaration, string name, string typeName, int position, bool isEnumValue, int signatureBegin, int signatureEnd, List<ParameterItem> parameters)
		{
			// The value is taken from the declaration text; typeName is not used here.
			string value = DeclarationParser.GetConstantValue(declaration);

			string dataType = ClassContext.Instance.FullyQualifiedName;
			string fullyQualifiedName;
			if (dataType.Length > 0) {
				// Prefixes the current class, so "Max" in class "Ns.C" is stored as "Ns.C.Max"
				// under the key "Max".
				fullyQualifiedName = dataType + "." + name;
			} else {
				fullyQualifiedName = name;
			}

			ConstantItem item = new ConstantItem(fullyQualifiedName, position, isEnumValue, value, signatureBegin, signatureEnd, parameters);

			if (constantsByName.TryGetValue(name, out List<ConstantItem> valueList)) {
				valueList.Add(item);
			} else {
				constantsByName.Add(name, new List<ConstantItem>());
				constantsByName[name].Add(item);
			}
		}

		/// <summary>
		/// Takes the value as given, uses position 0 and a non-enum item, and stores it only when
		/// the declaration text is non-empty.
		/// </summary>
		public void AddConstantValue(string declaration, string name, string typeName, string typeCharacter, string value, int signatureBegin, int signatureEnd, List<ParameterItem> parameters)
		{
			string dataType = ClassContext.Instance.FullyQualifiedName;
			string fullyQualifiedName;
			if (dataType.Length > 0) {
				fullyQualifiedName = dataType + "." + name;
			} else {
				fullyQualifiedName = name;
			}

			ConstantItem item = new ConstantItem(fullyQualifiedName, 0, false, value, signatureBegin, signatureEnd, parameters);

			if (declaration.Length > 0) {
				if (constantsByName.TryGetValue(name, out List<ConstantItem> valueList)) {
					valueList.Add(item);
				} else {
					constantsByName.Add(name, new List<ConstantItem>());
					constantsByName[name].Add(item);
				}
			}
		}

		public ConstantItem FindConstant(string name, int position)
		{
			// The lookup is keyed by simple name; TypeResolver.FindBestMatch then chooses among
			// same-named constants using the full name and position.
			string id = NameUtil.GetSimpleName(name);

			if (constantsByName.TryGetValue(id, out List<ConstantItem> valueList)) {
				ConstantItem value = TypeResolver.FindBestMatch(name, position, valueList);
				if (value != null) {
					return value;
				}
			}

			return null;
		}

		public bool IsConstant(string name, int position)
		{
			return IsConstant(name, position, out _);
		}

		/// <summary>
		/// On success fullName is the stored qualified name; otherwise it is an empty string and
		/// the result is false.
		/// </summary>
		public bool IsConstant(string name, int position, out string fullName)
		{
			ConstantItem value = FindConstant(name, position);
			if (value != null) {
				fullName = value.Name;
				return true;
			}

			fullName = "";
			return false;
		}

		public ConstantItem GetConstant(string name, int position)
		{
			// Same result as FindConstant.
			return FindConstant(name, position);
		}

		/// <summary>
		/// Checks methods first and then members, so a name found as a method never reaches the
		/// member flags. isUnresolved is true only when no exact match was found and the item is
		/// not marked referenced. All outputs are false when nothing matches.
		/// </summary>
		public bool TryGetMemberInfo(string name, out bool isMethod, out bool isFunction, out bool isReadOnly, out bool isWithEvents, out bool isUnresolved)
		{
			isMethod = false;
			isFunction = false;
			isReadOnly = false;
			isWithEvents = false;
			isUnresolved = false;

			bool notFound, notFoundExactMatch;
			MethodItem itemVariable = FindMethod(name, out notFound, out notFoundExactMatch);
			if (itemVariable != null) {
				isMethod = true;
				isUnresolved = notFoundExactMatch && !itemVariable.SourceInfo.IsReferenced;
				return true;
			}

			if (FindMember(name, true, out notFound, out notFoundExactMatch) is MemberItem itemField) {
				isFunction = itemField.IsFunction;
				isReadOnly = itemField.IsReadOnly;
				isWithEvents = itemField.IsWithEvents;
				isUnresolved = notFoundExactMatch && !itemField.SourceInfo.IsReferenced;

				return true;
			}

			return false;
		}

		/// <summary>
		/// Created once with the type and shared by all callers; Reset clears its contents between
		/// runs.
		/// </summary>
		public static readonly VbMemberTable Instance = new VbMemberTable();

	}
