/*
 * Holds one parsed C++ function, member, property or constructor declaration and rewrites the text
 * of its call sites into Java. The public Convert methods choose which call form to look for:
 * global, class-level, `this(`, `super(` or a constructor by type name. They confirm each match
 * with CallMatcher.IsCallAt and pass it to ConvertCall. ConvertCall edits the code string in place
 * and keeps the ref positions start, namePosition and end pointing at the call as text is inserted
 * or removed. Shared state is threaded through every call: tempNameCounts for unique temporary
 * names, lines and lineIndex for inserted statements, qualifiedCalls for recorded qualifiers, and
 * blockState for brace tracking.
 */
using System;
using System.Collections.Generic;
using System.Text;

internal class CPlusTypeDetailsConverter : PotentialTypeMatchConverter
{
	/// <summary>
	/// Null unless the constructor was given a mapping or a named property mapping; HasMapping,
	/// ConvertsMappedCalls and both mapping steps of ConvertCall test it before use.
	/// </summary>
	public CPlusToJavaConverter.CPlusTypeDefinitionConverter NetworkTypeDetails
	{
		get;
		private set;
	}

	/// <summary>
	/// Set together with OwnerClassName through SetOwner; a non-empty OwnerClassName switches
	/// ConvertCall to recording qualified calls for that owner.
	/// </summary>
	public TypeDeclaration OwnerType
	{
		get;
		private set;
	}

	public string OwnerClassName
	{
		get;
		private set;
	}

	public bool IsVirtual
	{
		get;
		private set;
	}

	public bool IsPureVirtual
	{
		get;
		private set;
	}

	public bool IsOverride
	{
		get;
		private set;
	}

	/// <summary>
	/// Captured once from App.CurrentFileName when the object is built, so it names the file being
	/// read at construction time.
	/// </summary>
	public string SourceFileName
	{
		get;
		private set;
	}

	public CPlusTypeDetailsConverter(string name, string className, string declaringScope, bool isStatic, bool isProperty, bool isTemplate, int startLine, int endLine, List<ParameterDetails> parameters, bool mappedIsOperator, string mappedName, string mappedPrefix, string mappedSuffix, bool hasMapping, bool isInline, bool mappedIsMember, bool mappedIsStatic, TypeLookup mappedTypeLookup, MappingOptions mappingOptions, bool mappedIsVariadic, TypeDeclaration ownerType, string ownerClassName, bool isVirtual, bool isPureVirtual, bool isOverride)
		: base(name, isTemplate, isStatic, isProperty, className, hasMapping, name == className, isInline, startLine, endLine, parameters, false)
	{
		SourceFileName = App.CurrentFileName.Trim();
		DeclaringScope = declaringScope;
		SetOwner(ownerType, ownerClassName);
		IsVirtual = isVirtual;
		IsPureVirtual = isPureVirtual;
		IsOverride = isOverride;
		// Each parameter's Java type is passed through ConversionHelper.ResolveParameterType; an
		// empty result keeps the type it already had.
		if (Parameters != null)
		{
			for (int index = 0; index < Parameters.Count; index++)
			{
				if (Parameters[index].JavaType != null)
				{
					string resolvedType = ConversionHelper.ResolveParameterType(Parameters[index].JavaType);
					if (resolvedType.Length > 0)
					{
						Parameters[index].SetJavaType(resolvedType);
					}
				}
			}
		}
		// Because && binds tighter than ||, a mapping is built when hasMapping is set, or when the
		// declaration is a property with a non-empty mapped name.
		if (hasMapping || IsProperty && mappedName.Length > 0)
		{
			NetworkTypeDetails = new CPlusToJavaConverter.CPlusTypeDefinitionConverter(mappedName, mappedIsMember, mappedIsStatic, mappedTypeLookup, mappedIsOperator, mappedPrefix, mappedSuffix, mappingOptions, mappedIsVariadic);
		}
	}

	/// <summary>
	/// Hides the base Declaration and casts it to this type, so callers get the richer declaration
	/// object without a cast of their own.
	/// </summary>
	public new CPlusTypeDetailsConverter Declaration
	{
		get
		{
			return (CPlusTypeDetailsConverter)(object)base.Declaration;
		}
	}

	public void ClearOwnerClassName()
	{
		OwnerClassName = "";
	}

	public void SetOwnerClassName(string ownerClassName)
	{
		OwnerClassName = ownerClassName;
	}

	/// <summary>
	/// Derived from whether a mapping object exists, not from the hasMapping argument, so the
	/// property case in the constructor also counts.
	/// </summary>
	public override bool HasMapping
	{
		get
		{
			return NetworkTypeDetails != null;
		}
	}

	/// <summary>
	/// Delegates straight to the mapping object and expects HasMapping to be true.
	/// </summary>
	public override bool TryMapCall(string callText, bool isStatement, out string prefix, out string mappedName, out string suffix)
	{
		return NetworkTypeDetails.TryMapCall(callText, isStatement, out prefix, out mappedName, out suffix);
	}

	/// <summary>
	/// Passes false as the last flag of the mapping's TryMapReference; otherwise a plain delegation
	/// that also expects HasMapping to be true.
	/// </summary>
	public override bool TryMapReference(string referenceText, out string prefix, out string mappedName, out string suffix)
	{
		return NetworkTypeDetails.TryMapReference(referenceText, out prefix, out mappedName, out suffix, false);
	}

	public void SetOwner(TypeDeclaration ownerType, string ownerClassName)
	{
		OwnerType = ownerType;
		OwnerClassName = ownerClassName;
	}

	/// <summary>
	/// True only for non-constructors whose mapping replaces member or static calls; when only
	/// mapped calls are wanted, this gates ConvertGlobalCall and ConvertAllCalls.
	/// </summary>
	private bool ConvertsMappedCalls
	{
		get
		{
			return !IsConstructor && NetworkTypeDetails != null && (NetworkTypeDetails.ReplacesMemberCalls || NetworkTypeDetails.ReplacesStaticCalls);
		}
	}

	/// <summary>
	/// Checks one candidate at the given namePosition rather than scanning the whole string, and
	/// returns true only when that call was matched and ConvertCall accepted it.
	/// </summary>
	public bool ConvertGlobalCall(ref string code, ref int namePosition, string callerClassName, Dictionary<string, int> tempNameCounts, StringBuilder output, List<string> lines, int firstLine, ref int lineIndex, bool strictMatch, Dictionary<string, List<int>> excludedArguments, bool mappedCallsOnly, List<QualifiedCall> qualifiedCalls, CPlusToJavaConverter.BodyConverter.BlockState blockState)
	{
		if (!IsConstructor && ClassName.Length > 0)
		{
			if (mappedCallsOnly && !ConvertsMappedCalls)
			{
				return false;
			}
			string qualifier, templateArguments;
			int start, end;
			if (CallMatcher.IsCallAt(code, Name, namePosition, Scope.Global, IsStatic, DeclaringScope, DeclaringNamespace, DeclaringFileName, out qualifier, out templateArguments, callerClassName, out start, out end, UsingDirectives, strictMatch, CodeOrigin.UserCode, Parameters, IsVariadic, HasDefaultArguments))
			{
				if (IsStatic)
				{
					// For static members the call text is first adjusted by StaticCallFixer, which
					// may move start, end and namePosition before ConvertCall reads them.
					StaticCallFixer.Fix(ref code, ref qualifier, Name, DeclaringScope, ref start, ref end, ref namePosition);
				}
				if (ConvertCall(ref code, Name, qualifier, mappedCallsOnly, false, templateArguments, excludedArguments, lines, ref lineIndex, output, tempNameCounts, ref start, ref namePosition, ref end, qualifiedCalls, blockState))
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// The whole-word search is a cheap presence test before the full scan; calls found here are
	/// passed with qualifyCall set, so they can be qualified.
	/// </summary>
	public void ConvertClassLevelCalls(ref string code, string callerClassName, Dictionary<string, int> tempNameCounts, StringBuilder output, List<string> lines, int firstLine, ref int lineIndex, bool strictMatch, Dictionary<string, List<int>> excludedArguments, bool mappedCallsOnly, List<QualifiedCall> qualifiedCalls, CPlusToJavaConverter.BodyConverter.BlockState blockState)
	{
		if (!IsConstructor && StringSearch.IndexOfWord(code, Name, 0, false, true) > -1)
		{
			ConvertAllCalls(ref code, Name, Scope.ClassLevel, callerClassName, lines, firstLine, ref lineIndex, output, tempNameCounts, strictMatch, excludedArguments, mappedCallsOnly, true, qualifiedCalls, blockState);
		}
	}

	/// <summary>
	/// Constructors are skipped. Static members are searched at class level with classCallerName,
	/// and global or friend functions at global scope with globalCallerName. Other instance members
	/// are left to the class-level path.
	/// </summary>
	public void ConvertCalls(ref string code, string classCallerName, string globalCallerName, Dictionary<string, int> tempNameCounts, StringBuilder output, List<string> lines, int firstLine, ref int lineIndex, bool strictMatch, Dictionary<string, List<int>> excludedArguments, bool mappedCallsOnly, List<QualifiedCall> qualifiedCalls, CPlusToJavaConverter.BodyConverter.BlockState blockState)
	{
		if (IsConstructor)
		{
			return;
		}
		if (IsStatic)
		{
			if (StringSearch.IndexOfWord(code, Name, 0, false, true) > -1)
			{
				ConvertAllCalls(ref code, Name, Scope.ClassLevel, classCallerName, lines, firstLine, ref lineIndex, output, tempNameCounts, strictMatch, excludedArguments, mappedCallsOnly, false, qualifiedCalls, blockState);
				return;
			}
		}
		else if (IsGlobal || IsFriend)
		{
			if (StringSearch.IndexOfWord(code, Name, 0, false, true) > -1)
			{
				ConvertAllCalls(ref code, Name, Scope.Global, globalCallerName, lines, firstLine, ref lineIndex, output, tempNameCounts, strictMatch, excludedArguments, mappedCallsOnly, false, qualifiedCalls, blockState);
			}
		}
	}

	public bool ConvertThisCall(ref string code, string callerClassName, Dictionary<string, int> tempNameCounts, StringBuilder output, List<string> lines, int firstLine, ref int lineIndex, bool strictMatch, Dictionary<string, List<int>> excludedArguments, bool mappedCallsOnly, List<QualifiedCall> qualifiedCalls, CPlusToJavaConverter.BodyConverter.BlockState blockState)
	{
		// Only the first occurrence of the text `this(` is examined, so at most one delegating
		// constructor call is converted per invocation.
		int namePosition = StringSearch.IndexOfText(code, JavaKeywords.This + "(", 0, true);
		string qualifier, templateArguments;
		int start, end;
		if (namePosition > -1 && CallMatcher.IsCallAt(code, JavaKeywords.This, namePosition, Scope.ClassLevel, IsStatic, DeclaringScope, DeclaringNamespace, DeclaringFileName, out qualifier, out templateArguments, callerClassName, out start, out end, UsingDirectives, strictMatch, CodeOrigin.UserCode, Parameters, IsVariadic, HasDefaultArguments) && ConvertCall(ref code, JavaKeywords.This, qualifier, mappedCallsOnly, false, templateArguments, excludedArguments, lines, ref lineIndex, output, tempNameCounts, ref start, ref namePosition, ref end, qualifiedCalls, blockState))
		{
			return true;
		}
		return false;
	}

	public bool ConvertSuperCall(ref string code, int namePosition, string callerClassName, string baseScope, Dictionary<string, int> tempNameCounts, StringBuilder output, List<string> lines, int firstLine, ref int lineIndex, bool strictMatch, Dictionary<string, List<int>> excludedArguments, bool mappedCallsOnly, List<QualifiedCall> qualifiedCalls, CPlusToJavaConverter.BodyConverter.BlockState blockState)
	{
		string qualifier, templateArguments;
		int start, end;
		// Applies only to constructors declared in baseScope, so a super( call is matched against
		// the base class's own constructors.
		if (IsConstructor && DeclaringScope == baseScope && CallMatcher.IsCallAt(code, JavaKeywords.Super, namePosition, Scope.ClassLevel, IsStatic, DeclaringScope, DeclaringNamespace, DeclaringFileName, out qualifier, out templateArguments, callerClassName, out start, out end, UsingDirectives, strictMatch, CodeOrigin.UserCode, Parameters, IsVariadic, HasDefaultArguments) && ConvertCall(ref code, JavaKeywords.Super, qualifier, mappedCallsOnly, false, templateArguments, excludedArguments, lines, ref lineIndex, output, tempNameCounts, ref start, ref namePosition, ref end, qualifiedCalls, blockState))
		{
			return true;
		}
		return false;
	}

	public bool ConvertConstructorCall(ref string code, string typeName, int searchStart, string callerClassName, Dictionary<string, int> tempNameCounts, StringBuilder output, List<string> lines, int firstLine, ref int lineIndex, bool strictMatch, Dictionary<string, List<int>> excludedArguments, bool mappedCallsOnly, List<QualifiedCall> qualifiedCalls, CPlusToJavaConverter.BodyConverter.BlockState blockState)
	{
		if (IsConstructor && ClassName.Length > 0)
		{
			// The search for the type name starts at searchStart, letting the caller step past
			// occurrences it has already handled.
			int namePosition = StringSearch.IndexOfWord(code, typeName, searchStart, false, true);
			string qualifier, templateArguments;
			int start, end;
			if (CallMatcher.IsCallAt(code, typeName, namePosition, Scope.ClassLevel, IsStatic, DeclaringScope, DeclaringNamespace, DeclaringFileName, out qualifier, out templateArguments, callerClassName, out start, out end, UsingDirectives, strictMatch, CodeOrigin.UserCode, Parameters, IsVariadic, HasDefaultArguments) && ConvertCall(ref code, typeName, qualifier, mappedCallsOnly, false, templateArguments, excludedArguments, lines, ref lineIndex, output, tempNameCounts, ref start, ref namePosition, ref end, qualifiedCalls, blockState))
			{
				return true;
			}
		}
		return false;
	}

	private void ConvertAllCalls(ref string code, string name, Scope scope, string callerClassName, List<string> lines, int firstLine, ref int lineIndex, StringBuilder output, Dictionary<string, int> tempNameCounts, bool strictMatch, Dictionary<string, List<int>> excludedArguments, bool mappedCallsOnly, bool qualifyCall, List<QualifiedCall> qualifiedCalls, CPlusToJavaConverter.BodyConverter.BlockState blockState)
	{
		if (mappedCallsOnly && !ConvertsMappedCalls)
		{
			return;
		}
		// Each search begins one character after namePosition. Because ConvertCall updates
		// namePosition by ref, the scan resumes after the call's possibly shifted name instead of
		// at stale offsets.
		int namePosition = -1;
		while ((namePosition = StringSearch.IndexOfWord(code, name, namePosition + 1, false, true)) > -1)
		{
			// Cancellation is checked once per match, so a long scan stops between calls and not
			// in the middle of one.
			if (App.CancelRequested)
			{
				return;
			}
			string qualifier, templateArguments;
			int start, end;
			if (CallMatcher.IsCallAt(code, name, namePosition, scope, IsStatic, DeclaringScope, DeclaringNamespace, DeclaringFileName, out qualifier, out templateArguments, callerClassName, out start, out end, UsingDirectives, strictMatch, CodeOrigin.UserCode, Parameters, IsVariadic, HasDefaultArguments))
			{
				ConvertCall(ref code, name, qualifier, mappedCallsOnly, qualifyCall, templateArguments, excludedArguments, lines, ref lineIndex, output, tempNameCounts, ref start, ref namePosition, ref end, qualifiedCalls, blockState);
			}
		}
	}

	/// <summary>
	/// Returns false when the call shape does not fit, for example a property followed by '(' or an
	/// argument list whose brackets cannot be found; otherwise it rewrites the call in code and
	/// returns true. The ref positions stay aligned with the rewritten text.
	/// </summary>
	private bool ConvertCall(ref string code, string name, string qualifier, bool mappedCallsOnly, bool qualifyCall, string templateArguments, Dictionary<string, List<int>> excludedArguments, List<string> lines, ref int lineIndex, StringBuilder output, Dictionary<string, int> tempNameCounts, ref int start, ref int namePosition, ref int end, List<QualifiedCall> qualifiedCalls, CPlusToJavaConverter.BodyConverter.BlockState blockState)
	{
		if (qualifyCall && !IsProperty && !IsConstructor)
		{
			ConversionHelper.QualifyCall(ref code, name, IsStatic, DeclaringScope, ref qualifier, ref start, ref namePosition, ref end);
		}
		// In mapped-only mode the argument and qualifier steps are skipped entirely, and true is
		// returned even when there is no mapping object.
		if (mappedCallsOnly)
		{
			if (NetworkTypeDetails != null)
			{
				if (IsTemplate && templateArguments.Length == 0 && ParameterCount > 0)
				{
					templateArguments = TemplateInference.InferTemplateArguments(code, namePosition, end, Parameters);
				}
				int startBeforeMapping = start;
				NetworkTypeDetails.ReplaceCall(ref code, qualifier, IsStatic, true, lines, ref lineIndex, ref start, ref end, templateArguments, true);
				// Shifting namePosition by the change in start keeps it on the name after the
				// mapping rewrote text before it.
				namePosition = namePosition + (start - startBeforeMapping);
			}
			return true;
		}
		if (IsProperty)
		{
			// A property name followed by '(' is really a call and not a field access, so it is
			// rejected here rather than turned into a getter or setter.
			if (StringSearch.NextNonSpaceChar(code, namePosition + Name.Length) == '(')
			{
				return false;
			}
			PropertyConversion.ReplaceAccess(ref code, Name, Naming.GetGetterName(Name), Naming.GetSetterName(Name), namePosition);
		}
		if (!IsProperty)
		{
			int openParen = StatementHelper.FindArgumentListStart(code, namePosition, name, out templateArguments);
			if (openParen == -1)
			{
				return false;
			}
			int closeParen = Brackets.FindClosing(code, openParen);
			if (closeParen == -1)
			{
				return false;
			}
			string argumentText = Brackets.GetInner(code, openParen, closeParen);
			// The argument list is split only at top-level commas, so commas inside nested calls
			// or brackets stay within one argument.
			if (argumentText.Length > 0 && Parameters != null)
			{
				string[] arguments = StringSearch.SplitTopLevel(argumentText, ',', false);
				string convertedArguments = "";
				int previousCloseParen;
				// Arguments are matched to parameters by position. Arguments past the declared
				// parameters, as in a call to a variadic function, pass through unchanged.
				for (int argumentIndex = 0; argumentIndex < arguments.Length; argumentIndex++)
				{
					if (argumentIndex > 0)
					{
						convertedArguments += ", ";
					}
					string argument = arguments[argumentIndex].Trim();
					string convertedArgument = argument;
					if (argumentIndex >= Parameters.Count)
					{
						convertedArguments += convertedArgument;
						continue;
					}
					CPlusToJavaConverter.ArgumentConversion conversion = Parameters[argumentIndex].GetArgumentConversion(qualifier, templateArguments);
					if (conversion != null)
					{
						conversion.Apply(ref convertedArgument, false);
					}
					if (Parameters[argumentIndex].IsInitializerList && TextHelper.StartsWithChar(argument, '{'))
					{
						string elementType = Parameters[argumentIndex].ElementType;
						// A brace-initializer argument such as {1, 2} for a parameter whose
						// element type is Integer becomes an ArrayList built from
						// java.util.Arrays.asList over new Integer[] {1, 2}.
						convertedArgument = JavaKeywords.New + " java.util.ArrayList<" + elementType + ">(java.util.Arrays.asList(new " + elementType + "[] " + argument + "))";
					}
					else if (Parameters[argumentIndex].IsByReference)
					{
						// Arguments already named tempRef_ were wrapped by an earlier pass and are
						// left alone, which keeps a second pass from wrapping them twice.
						if (!TextHelper.StartsWith(argument, "tempRef_"))
						{
							argument = argument.TrimStart(new char[] { ' ', '&' });
							// An argument that already ends with the ref object's value field is
							// passed as the ref object itself by cutting off the field name and
							// its dot.
							if (TextHelper.EndsWith(argument, "." + HelperClassesCPlusToJava.RefArgValueFieldName))
							{
								convertedArgument = argument.Substring(0, argument.Length - (".".Length + HelperClassesCPlusToJava.RefArgValueFieldName.Length));
							}
							else if (Expressions.IsAssignable(argument))
							{
								StatementKind statementKind = StatementHelper.GetStatementKind(code);
								// Temporaries are inserted only for these statement kinds; for
								// other kinds the assignable argument is passed on as it is.
								if (statementKind == StatementKind.None || statementKind == StatementKind.IfBlock || statementKind == StatementKind.ElseIfBlock || statementKind == StatementKind.ForBlock || statementKind == StatementKind.WhileBlock)
								{
									string tempName = ConversionHelper.GetUniqueTempName(argument, true, tempNameCounts);
									string refType = HelperClassesCPlusToJava.RefObjectClassNamePackageQualified + "<" + Parameters[argumentIndex].JavaType + ">";
									// Builds a declaration of the form RefType<JavaType> tempName
									// = new RefType<JavaType>(argument); where RefType is the
									// package-qualified helper ref class, and inserts it before
									// the current statement.
									string tempDeclaration = refType + " " + tempName + " = new " + refType + "(" + argument + ");";
									ConversionHelper.FormatStatement(ref tempDeclaration);
									bool braceAdded = false;
									// The call is found again after the inserts by how many whole-word
									// matches of the name come before it.
									int earlierMatches = 0;
									for (int match = StringSearch.IndexOfWord(code, name, 0, false, true); match > -1 && match < namePosition; match = StringSearch.IndexOfWord(code, name, match + 1, false, true))
									{
										earlierMatches++;
									}
									StatementHelper.InsertBefore(ref code, statementKind, output, tempDeclaration, lines, lineIndex, ref braceAdded, "", "");
									// When InsertBefore had to add braces around a
									// single-statement body, the block stack is updated to match:
									// the current block counts the new brace pair, and an if-block
									// entry is pushed.
									if (braceAdded)
									{
										blockState.BlockStack.Peek().AddClosingBrace();
										blockState.BlockStack.Peek().AddOpeningBrace();
										blockState.BlockStack.Push(new CPlusToJavaConverter.BlockInfo(CPlusToJavaConverter.BlockKind.IfBlock));
									}
									convertedArgument = tempName;
									string writeBack;
									// Literals and constant expressions cannot be assigned to, so
									// no write-back statement is produced for them.
									if (StatementHelper.IsLiteral(argument) || StatementHelper.IsConstantExpression(argument))
									{
										writeBack = "";
									}
									else
									{
										// The write-back copies the temporary's value field back
										// into the original variable after the statement, so the
										// callee's change to the by-reference argument is kept.
										writeBack = argument + " = " + tempName + "." + HelperClassesCPlusToJava.RefArgValueFieldName + ";";
									}
									bool writeBackInserted = false;
									if (writeBack.Length > 0)
									{
										StatementHelper.InsertAfter(ref code, statementKind, lines, lineIndex, writeBack, ref writeBackInserted, true);
									}
									// Inserting a temporary declaration, a brace or a write-back
									// changes the text before the call, so the saved positions are
									// stale and are found again from the whole-word match of the
									// name with as many matches before it as before the inserts, so
									// an earlier call with the same name is passed over.
									if (braceAdded | writeBackInserted)
									{
										namePosition = StringSearch.IndexOfWord(code, name, 0, false, true);
										for (int match = 0; match < earlierMatches && namePosition > -1; match++)
										{
											namePosition = StringSearch.IndexOfWord(code, name, namePosition + 1, false, true);
										}
										if (namePosition == -1)
										{
											return false;
										}
										if (qualifier.Length > 0)
										{
											start = namePosition - qualifier.Length - 1;
										}
										else
										{
											start = namePosition;
										}
										openParen = StatementHelper.FindArgumentListStart(code, namePosition, name, out templateArguments);
										closeParen = Brackets.FindClosing(code, openParen);
										end = closeParen + 1;
									}
								}
							}
						}
					}
					else
					{
						// Plain by-value arguments may be wrapped in a copy-constructor call, so
						// the callee gets its own copy.
						AddCopyConstructorCall(argumentIndex, argument, ref convertedArgument, excludedArguments);
					}
					convertedArguments += convertedArgument;
				}
				// The whole argument list is replaced at once. The end offset then moves by the
				// change in the closing parenthesis position: an argument growing by 8 characters
				// moves closeParen and end 8 to the right.
				code = StringSearch.ReplaceRange(code, openParen + 1, closeParen - openParen - 1, convertedArguments);
				previousCloseParen = closeParen;
				closeParen = Brackets.FindClosing(code, openParen);
				if (closeParen < previousCloseParen)
				{
					end = end - (previousCloseParen - closeParen);
				}
				else if (closeParen > previousCloseParen)
				{
					end = end + (closeParen - previousCloseParen);
				}
			}
			// Unless defaults are handled through overloads, missing trailing arguments are filled
			// in from the parameters' default values.
			if (!Options.Functions.UseOverloadsForDefaults)
			{
				closeParen = Brackets.FindClosing(code, openParen);
				string currentArguments = Brackets.GetInner(code, openParen, closeParen);
				int argumentCount;
				if (currentArguments.Length == 0)
				{
					argumentCount = 0;
				}
				else
				{
					argumentCount = StringSearch.SplitTopLevel(currentArguments, ',', false).Length;
				}
				if (argumentCount < ParameterCount)
				{
					string defaultArguments = "";
					// For three parameters and the call f(a), argumentCount is 1 and the text ",
					// d1, d2" is inserted before the closing parenthesis. For f() the first item
					// has no leading comma and "d0, d1, d2" is inserted.
					for (int parameterIndex = argumentCount; parameterIndex < ParameterCount; parameterIndex++)
					{
						if (parameterIndex > 0)
						{
							defaultArguments += ", ";
						}
						defaultArguments += Parameters[parameterIndex].DefaultValue;
					}
					code = code.Insert(closeParen, defaultArguments);
					end = end + defaultArguments.Length;
				}
			}
		}
		// When the call sits directly inside a doubled pair of parentheses, one ( before start and
		// one ) at or after end are removed. Only the ( lies before the call, so start,
		// namePosition and end each move back by one.
		if (start > 0 && end < code.Length && StringSearch.EndsWithAt(code, start - 1, "((", true, true, true) && StringSearch.StartsWithAt(code, end, "))", true, true, true))
		{
			int extraClose = code.IndexOf(')', end);
			code = code.Remove(extraClose, 1);
			int extraOpen = code.LastIndexOf('(', start - 1);
			code = code.Remove(extraOpen, 1);
			start = start - 1;
			namePosition = namePosition - 1;
			end = end - 1;
		}
		// The mapping is applied only if the name is still found at namePosition, which guards
		// against the edits above having moved it.
		if (NetworkTypeDetails != null && namePosition < code.Length && StringSearch.StartsWithAt(code, namePosition, name, false, true, true))
		{
			if (IsTemplate && templateArguments.Length == 0 && ParameterCount > 0)
			{
				templateArguments = TemplateInference.InferTemplateArguments(code, namePosition, end, Parameters);
			}
			int startBeforeMapping = start;
			NetworkTypeDetails.ReplaceCall(ref code, qualifier, IsStatic, true, lines, ref lineIndex, ref start, ref end, templateArguments, false);
			namePosition = namePosition + (start - startBeforeMapping);
		}
		if (!IsConstructor && namePosition < code.Length && StringSearch.StartsWithAt(code, namePosition, name, false, true, true))
		{
			string callQualifier = "";
			// With a known owner class, an unqualified call is qualified when the owner is
			// static-only or the member is inherited. A static member gets ClassName and an
			// instance member gets this. Any earlier record for the same name and qualifier is
			// removed before the new one is added.
			if (OwnerClassName.Length > 0)
			{
				if (qualifier.Length == 0 && (TypeRegistry.Current.IsStaticOnlyClass(OwnerClassName) || TypeRegistry.Current.IsInheritedMember(Name, OwnerClassName)))
				{
					if (IsStatic)
					{
						callQualifier = ClassName;
					}
					else
					{
						callQualifier = JavaKeywords.This;
					}
					CallQualifications.RemoveExisting(Name, callQualifier, qualifiedCalls);
					qualifiedCalls.Add(new QualifiedCall(callQualifier, Name, OwnerClassName, !IsProperty));
				}
				else
				{
					// Calls that already carry a qualifier, or that need none, are still recorded
					// with their own qualifier for the owner class.
					qualifiedCalls.Add(new QualifiedCall(qualifier, Name, OwnerClassName, !IsProperty));
				}
			}
			else if (qualifier.Length == 0 && TypeRegistry.Current.IsGlobalMember(Name))
			{
				if (IsStatic)
				{
					callQualifier = ClassName;
				}
				else
				{
					callQualifier = JavaKeywords.This;
				}
			}
			if (callQualifier.Length > 0)
			{
				// For the non-static name draw, the text draw(x) becomes this.draw(x), and
				// namePosition moves 5 to stay on the name.
				code = code.Insert(namePosition, callQualifier + ".");
				namePosition = namePosition + (callQualifier + ".").Length;
			}
		}
		return true;
	}

	/// <summary>
	/// All of these must hold: copy constructors are enabled, the function is not a constructor,
	/// the parameter is not a pointer, the argument is a known variable whose type name differs
	/// from the function name, and the function is neither the assignment operator nor a name with
	/// the mangle postfix.
	/// </summary>
	private void AddCopyConstructorCall(int parameterIndex, string argument, ref string convertedArgument, Dictionary<string, List<int>> excludedArguments)
	{
		VariableDetails variable;
		if (Options.Classes.UseCopyConstructors && !IsConstructor && !Parameters[parameterIndex].IsPointer && TypeRegistry.Current.TryGetVariable(argument, out variable) && variable.Type.Name != Name && Name != Naming.AssignmentOperatorName && !TextHelper.EndsWith(Name, "TangibleNameManglePostfix"))
		{
			// excludedArguments lists, per function name, the parameter indexes that must not be
			// wrapped; a null map excludes nothing.
			if (excludedArguments == null || !excludedArguments.ContainsKey(Name) || !excludedArguments[Name].Contains(parameterIndex))
			{
				// For a variable p of type Point the argument becomes App.NewOperator followed by
				// Point(p), with the type's template suffix added when it has one.
				convertedArgument = App.NewOperator + " " + variable.Type.Name + variable.Type.TemplateSuffix + "(" + argument + ")";
				ClassDetails classDetails = TypeRegistry.Current.GetClass(variable.Type.Name);
				// When the registered class declares no copy constructor, the helper source that
				// supplies one is marked as required.
				if (classDetails != null && !classDetails.HasCopyConstructor)
				{
					HelperFiles.Require(HelperSource.CopyConstructor_CPlusSource);
				}
			}
		}
	}

	/// <summary>
	/// Both lists must be non-null and of equal length, and are paired by index. Only the first
	/// name equal to the mapping's name is replaced, and the mapping object must already exist.
	/// </summary>
	public void ApplyTypeRenames(List<string> originalNames, List<string> replacements)
	{
		if (originalNames != null && replacements != null && originalNames.Count == replacements.Count)
		{
			for (int index = 0; index < originalNames.Count; index++)
			{
				if (NetworkTypeDetails.Name == originalNames[index])
				{
					string mappedName, mappedPrefix, mappedSuffix;
					StatementHelper.SplitMapping(replacements[index], out mappedName, out mappedPrefix, out mappedSuffix);
					// The new mapping is rebuilt from the replacement text split into name, prefix
					// and suffix. It is neither member nor static, has default MappingOptions, and
					// takes its type lookup from the registry.
					NetworkTypeDetails = new CPlusToJavaConverter.CPlusTypeDefinitionConverter(mappedName, false, false, TypeRegistry.Current.FindTypeLookup(mappedName), false, mappedPrefix, mappedSuffix, new MappingOptions(), false);
					return;
				}
			}
		}
	}
}
