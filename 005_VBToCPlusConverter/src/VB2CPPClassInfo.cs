/*
 * Holds the per-method and per-class facts used while rewriting Visual Basic source text into C++
 * text. VB2CPPMethodInfo keeps a member's return type, property accessors, shadowing and renaming.
 * Its Convert methods find each reference to the member in a code string, check it with
 * ReferenceParser and rewrite it in place through ConvertReference. That rewrite adds call
 * parentheses, converts arguments, turns property uses into getter or setter calls, wraps the
 * result and applies any replacement name. Code and positions are passed by ref so each edit keeps
 * later offsets valid, and inserted declarations reset the blocks of the shared ConversionState.
 * VB2CPPClassInfo gathers class facts from declarations: instance constructors, declared operators
 * and a SyncLock on this.
 */
using Dorbevo_VB_to_C__Converter;
using Dorbevo_VB_to_C__Converter.Properties;
using System;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// Metadata for one method or property. The Name, Signature, Parameters and scope flags it uses all
/// come from IterativeMethodInfo.
/// </summary>
internal sealed class VB2CPPMethodInfo : IterativeMethodInfo
{
	/// <summary>
	/// Set only for properties, so it stays false for other members. Default properties are skipped
	/// by ConvertAllReferences and TryConvertQualifiedReference.
	/// </summary>
	private readonly bool IsParameterizedProperty;
	private readonly bool IsDefaultProperty;
	public readonly bool IsGenerated;
	public readonly bool HasGetter;
	public readonly bool HasSetter;
	/// <summary>
	/// Empty when the constructor was told to suppress it; otherwise it is App.CurrentSourceFile,
	/// trimmed, as it stood at construction.
	/// </summary>
	public readonly string SourceFile;
	/// <summary>
	/// Null for a member built with an empty return type. IsFunction and every ReturnType check
	/// rely on that.
	/// </summary>
	public TypeReferenceInfo ReturnType
	{
		get; private set;
	}
	public InitializeFields MyInitializeFields
	{
		get; private set;
	}
	public string ReplacementName
	{
		get; private set;
	}
	public bool IsShadowed
	{
		get; private set;
	}
	/// <summary>
	/// Stays empty until Rename stores the old name here.
	/// </summary>
	public string PreviousName
	{
		get; private set;
	} = "";

	/// <summary>
	/// The base receives a single overridable flag, which is true when the member is MustOverride,
	/// Overrides or Overridable.
	/// </summary>
	public VB2CPPMethodInfo(string name, string declaration, string parameterList, string returnType, string returnTypeDeclaration, string returnTypeModifier, string returnTypeGenericArguments, bool isShared, bool isPrivate, bool isProperty, bool isPublic, bool isFriend, bool isOverridable, bool isOverrides, bool isMustOverride, bool hasGetter, bool hasSetter, bool isParameterizedProperty, bool isDefaultProperty, int blockStart, int blockEnd, List<VBParameterInfo> parameters, bool isGenericMethod, bool returnTypeIsArray, InitializeFields myInitializeFields, string replacementName, bool isGenerated, bool suppressSourceFile, bool isExtension) : base(name, isMustOverride || isOverrides || isOverridable, isShared, isPrivate, declaration, parameterList, isPublic, isFriend, isProperty, blockStart, blockEnd, parameters, isGenericMethod, isExtension)
	{
		this.SourceFile = suppressSourceFile ? "" : App.CurrentSourceFile.Trim();
		this.IsGenerated = isGenerated;
		// Accessor flags are stored only for properties, so a method never enters the getter or
		// setter branches of ConvertReference.
		if (isProperty)
		{
			this.HasSetter = hasSetter;
			this.HasGetter = hasGetter;
		}
		this.MyInitializeFields = myInitializeFields;
		this.ReplacementName = replacementName;
		if (isProperty)
		{
			this.IsParameterizedProperty = isParameterizedProperty;
			this.IsDefaultProperty = isDefaultProperty;
		}
		// An empty return type leaves ReturnType null, which marks the member as a Sub. Otherwise
		// a TypeReference built from the type name and modifier backs the info.
		if (returnType.Length > 0)
		{
			this.ReturnType = new TypeReferenceInfo(returnTypeDeclaration, returnType, returnTypeModifier, returnTypeGenericArguments, false, false, false, false, new TypeReference(returnType, returnTypeModifier), returnTypeIsArray, false);
		}
	}

	/// <summary>
	/// Hides the base Copy and casts its result; the cast throws InvalidCastException unless
	/// base.Copy returns a VB2CPPMethodInfo.
	/// </summary>
	public new VB2CPPMethodInfo Copy
	{
		get
		{
			return (VB2CPPMethodInfo)base.Copy;
		}
	}

	public override bool IsFunction
	{
		get
		{
			return this.ReturnType != null;
		}
	}

	/// <summary>
	/// The flag is passed to every IsMatchingReference call this class makes.
	/// </summary>
	public void MarkAsShadowed()
	{
		this.IsShadowed = true;
	}

	/// <summary>
	/// PreviousName must be taken before Name is overwritten. FullName and the signature's
	/// parameter text are rebuilt, and the signature is flagged when the new name is reserved in
	/// the project.
	/// </summary>
	public void Rename(string newName, string parameterText, string typeText)
	{
		this.PreviousName = Name;
		Name = newName;
		FullName = TypeNames.GetFullName(typeText);
		Signature.SetParameterText(parameterText);
		if (ProjectSymbols.Instance.IsReservedName(newName))
		{
			Signature.MarkReservedName();
		}
	}

	/// <summary>
	/// Handles only an instance, non-default member of a named containing type at a given index,
	/// matching it in global scope. An array-returning property gives false even after its code was
	/// rewritten.
	/// </summary>
	public bool TryConvertQualifiedReference(ref string code, ref int index, StringBuilder declarations, string context, List<string> lines, int lineIndex, bool isStatement, ref bool linesChanged, bool inLambda, CodeBlockConverter.ConversionState state)
	{
		string qualifier;
		int referenceStart, referenceEnd;
		string typeArguments;
		if (!IsShared && !this.IsDefaultProperty && ContainingTypeName.Length > 0 && ReferenceParser.TryParseReference(code, ReferenceName, index, Signature, out qualifier, out referenceStart, out referenceEnd, out typeArguments))
		{
			if (ReferenceParser.IsMatchingReference(code, ReferenceName, index, Scope.Global, IsPrivate, Name, FullName, IsOverloaded, qualifier, context, Signature, isStatement, CodeOrigin.UserCode, Parameters, TypeParameters, IsOverridable, this.IsShadowed, this.ReturnType != null && this.ReturnType.IsArray) && ConvertReference(ref code, ref referenceStart, ref index, ref referenceEnd, ReferenceName, qualifier, typeArguments, declarations, lines, lineIndex, ref linesChanged, inLambda, state))
			{
				if (!IsProperty || this.ReturnType == null || !this.ReturnType.IsArray)
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Shared members are left alone; instance references are matched at class level.
	/// </summary>
	public void ConvertClassLevelReferences(ref string code, StringBuilder declarations, string context, List<string> lines, int lineIndex, bool isStatement, ref bool linesChanged, bool inLambda, CodeBlockConverter.ConversionState state)
	{
		if (!IsShared)
		{
			ConvertAllReferences(ref code, ReferenceName, Scope.ClassLevel, context, isStatement, declarations, lines, lineIndex, ref linesChanged, inLambda, state);
		}
	}

	/// <summary>
	/// Shared members return at once. Private members use the class context at class scope, public
	/// or friend members use the global context at global scope, and any other access leaves the
	/// code unchanged.
	/// </summary>
	public void ConvertReferences(ref string code, StringBuilder declarations, string classContext, string globalContext, List<string> lines, int lineIndex, bool isStatement, ref bool linesChanged, bool inLambda, CodeBlockConverter.ConversionState state)
	{
		if (IsShared)
		{
			return;
		}
		if (IsPrivate)
		{
			ConvertAllReferences(ref code, ReferenceName, Scope.ClassLevel, classContext, isStatement, declarations, lines, lineIndex, ref linesChanged, inLambda, state);
			return;
		}
		if (IsPublic || IsFriend)
		{
			ConvertAllReferences(ref code, ReferenceName, Scope.Global, globalContext, isStatement, declarations, lines, lineIndex, ref linesChanged, inLambda, state);
		}
	}

	/// <summary>
	/// Matches a reference reached through "this" at index, at class scope. False is passed for the
	/// array flag.
	/// </summary>
	public bool TryConvertThisReference(ref string code, int index, StringBuilder declarations, string context, List<string> lines, int lineIndex, bool isStatement, ref bool linesChanged, bool inLambda, CodeBlockConverter.ConversionState state)
	{
		string qualifier;
		int referenceStart, referenceEnd;
		string typeArguments;
		if (ReferenceParser.TryParseReference(code, "this", index, Signature, out qualifier, out referenceStart, out referenceEnd, out typeArguments) && ReferenceParser.IsMatchingReference(code, "this", index, Scope.ClassLevel, IsPrivate, Name, FullName, IsOverloaded, qualifier, context, Signature, isStatement, CodeOrigin.UserCode, Parameters, TypeParameters, IsOverridable, this.IsShadowed, false) && ConvertReference(ref code, ref referenceStart, ref index, ref referenceEnd, "this", qualifier, typeArguments, declarations, lines, lineIndex, ref linesChanged, inLambda, state))
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Acts only when the member's Name equals className, then matches the reference reached
	/// through "base" at index.
	/// </summary>
	public bool TryConvertBaseReference(ref string code, int index, StringBuilder declarations, string baseClassName, string className, string context, List<string> lines, int lineIndex, bool isStatement, ref bool linesChanged, bool inLambda, CodeBlockConverter.ConversionState state)
	{
		string qualifier;
		int referenceStart, referenceEnd;
		string typeArguments;
		if (Name == className && ReferenceParser.TryParseReference(code, "base", index, Signature, out qualifier, out referenceStart, out referenceEnd, out typeArguments) && ReferenceParser.IsMatchingReference(code, "base", index, Scope.ClassLevel, IsPrivate, Name, FullName, IsOverloaded, qualifier, context, Signature, isStatement, CodeOrigin.UserCode, Parameters, TypeParameters, IsOverridable, this.IsShadowed, false) && ConvertReference(ref code, ref referenceStart, ref index, ref referenceEnd, "base", qualifier, typeArguments, declarations, lines, lineIndex, ref linesChanged, inLambda, state))
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Shared members only: the first whole-word occurrence of name from startIndex is parsed,
	/// matched at class scope and converted.
	/// </summary>
	public bool TryConvertSharedReference(ref string code, StringBuilder declarations, string name, int startIndex, string context, List<string> lines, int lineIndex, bool isStatement, ref bool linesChanged, bool inLambda, CodeBlockConverter.ConversionState state)
	{
		if (IsShared && ContainingTypeName.Length > 0)
		{
			int index = WordFinder.IndexOfWord(code, name, startIndex, false, true);
			string qualifier;
			int referenceStart, referenceEnd;
			string typeArguments;
			if (ReferenceParser.TryParseReference(code, name, index, Signature, out qualifier, out referenceStart, out referenceEnd, out typeArguments) && ReferenceParser.IsMatchingReference(code, name, index, Scope.ClassLevel, IsPrivate, Name, FullName, IsOverloaded, qualifier, context, Signature, isStatement, CodeOrigin.UserCode, Parameters, TypeParameters, IsOverridable, this.IsShadowed, false) && ConvertReference(ref code, ref referenceStart, ref index, ref referenceEnd, name, qualifier, typeArguments, declarations, lines, lineIndex, ref linesChanged, inLambda, state))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Rewrites every matching occurrence of name in code; default properties return with the code
	/// unchanged.
	/// </summary>
	public void ConvertAllReferences(ref string code, string name, Scope scope, string context, bool isStatement, StringBuilder declarations, List<string> lines, int lineIndex, ref bool linesChanged, bool inLambda, CodeBlockConverter.ConversionState state)
	{
		if (this.IsDefaultProperty)
		{
			return;
		}
		int index = -1;
		bool isSymbolName = NameHelper.IsSymbolName(name);
		// Each search starts one past the last hit in the possibly edited code, so a reference
		// that ConvertReference leaves at index is not found again. The last flag comes from
		// NameHelper.IsSymbolName.
		while ((index = WordFinder.IndexOfWord(code, name, index + 1, false, isSymbolName)) > -1)
		{
			// A cancel leaves any conversions already made in code.
			if (App.CancelRequested)
			{
				return;
			}
			string qualifier;
			int referenceStart, referenceEnd;
			string typeArguments;
			if (ReferenceParser.TryParseReference(code, name, index, Signature, out qualifier, out referenceStart, out referenceEnd, out typeArguments))
			{
				if (ReferenceParser.IsMatchingReference(code, name, index, scope, IsPrivate, Name, FullName, IsOverloaded, qualifier, context, Signature, isStatement, CodeOrigin.UserCode, Parameters, TypeParameters, IsOverridable, this.IsShadowed, this.ReturnType != null && this.ReturnType.IsArray))
				{
					ConvertReference(ref code, ref referenceStart, ref index, ref referenceEnd, name, qualifier, typeArguments, declarations, lines, lineIndex, ref linesChanged, inLambda, state);
					// After an unqualified class-level match, if the name still sits at index, the
					// implicit-call conversion runs on it as well.
					if (qualifier.Length == 0 && scope == Scope.ClassLevel && index < code.Length && WordFinder.IsWordAt(code, index, name, false, false, false))
					{
						CallConverter.Instance.ConvertImplicitCall(ref code, index, context, declarations, lines, lineIndex, isStatement, ref linesChanged, state);
					}
				}
			}
		}
	}

	/// <summary>
	/// Applies its rewrites in a fixed order, shifting qualifierStart, nameIndex and end by ref
	/// after each. It returns false only when the argument list or its closing parenthesis is
	/// missing, argument conversion fails or the call cannot be found again; otherwise true.
	/// </summary>
	public bool ConvertReference(ref string code, ref int qualifierStart, ref int nameIndex, ref int end, string name, string qualifier, string typeArguments, StringBuilder declarations, List<string> lines, int lineIndex, ref bool linesChanged, bool inLambda, CodeBlockConverter.ConversionState state)
	{
		// A plain property becomes a property access. An instance member with no required
		// parameters gets call parentheses, and end grows by 2 when "()" was added.
		if (IsProperty && !this.IsParameterizedProperty && !this.IsDefaultProperty)
		{
			CallSyntax.ConvertPropertyAccess(ref code, name, nameIndex, ref end);
		}
		else if (!IsShared && RequiredParameterCount == 0)
		{
			bool parenthesesAdded;
			// The pointer flag is true when the return type is a raw or smart pointer.
			CallSyntax.AddCallParentheses(ref code, out parenthesesAdded, name, nameIndex, this.ReturnType != null && (this.ReturnType.IsPointer || this.ReturnType.IsSmartPointer), IsGenericMethod, ParameterCount > 0 && RequiredParameterCount == 0);
			if (parenthesesAdded)
			{
				end = end + 2;
			}
		}

		// Argument handling runs only for members that declare parameters.
		if (ParameterCount > 0)
		{
			int originalLength = code.Length;
			string firstNamedArgument, secondNamedArgument;
			// Named-argument rewriting can change the code length; end shifts by the difference,
			// e.g. +5 when the code grew by 5 characters.
			if (NamedArguments.TryConvert(ref code, out firstNamedArgument, out secondNamedArgument, false, nameIndex, nameIndex + name.Length + 1))
			{
				end = end + (code.Length - originalLength);
			}
			string callTypeArguments;
			int openIndex;
			bool parenthesesAdded;
			// A parameterized property whose parameters are all optional gets explicit
			// parentheses, so an argument list can be found below.
			if (this.IsParameterizedProperty && RequiredParameterCount == 0)
			{
				CallSyntax.AddCallParentheses(ref code, out parenthesesAdded, name, nameIndex, this.ReturnType != null && (this.ReturnType.IsPointer || this.ReturnType.IsSmartPointer), true, true);
				if (parenthesesAdded)
				{
					end = end + 2;
				}
			}
			openIndex = StatementEditor.FindArgumentListStart(code, nameIndex, name, out callTypeArguments);
			if (openIndex == -1)
			{
				return false;
			}
			int closeIndex = Parentheses.FindClosing(code, openIndex);
			if (closeIndex == -1)
			{
				return false;
			}
			// The text strictly between the parentheses; an empty list skips conversion.
			string arguments = Parentheses.GetEnclosedText(code, openIndex, closeIndex);
			if (arguments.Length > 0)
			{
				string convertedArguments;
				bool hasError, declarationsInserted, statementsInserted;
				// The call is found again after inserts by how many whole-word matches of the
				// name come before it.
				int earlierMatches = 0;
				// Example: name found at 4 and 30 with nameIndex 30 gives earlierMatches 1.
				for (int match = WordFinder.IndexOfWord(code, name, 0, false, false); match > -1 && match < nameIndex; match = WordFinder.IndexOfWord(code, name, match + 1, false, false))
				{
					earlierMatches++;
				}
				convertedArguments = ConvertArguments(ref code, arguments, Signature.HasParamArray, declarations, lines, lineIndex, qualifier, typeArguments, out hasError, out declarationsInserted, out statementsInserted, ref linesChanged, inLambda);
				// Inserted declarations change the lines, so the current block is reset; a nested
				// block also marks its parent modified and resets it.
				if (declarationsInserted)
				{
					state.CurrentBlock.Reset();
					if (state.IsNested)
					{
						state.ParentBlock.SetModified(true);
						state.ParentBlock.Reset(true);
					}
				}
				// Any declarations already inserted stay in place when this returns false.
				if (convertedArguments.Length == 0 || hasError)
				{
					return false;
				}
				// Inserted lines shift the code, so the name and its parentheses are located
				// again, at the match with as many matches of the name before it as before.
				if (declarationsInserted || statementsInserted)
				{
					// With earlierMatches 1 the second match is taken; end is set one past the new
					// closing parenthesis.
					nameIndex = WordFinder.IndexOfWord(code, name, 0, false, false);
					for (int match = 0; match < earlierMatches && nameIndex > -1; match++)
					{
						nameIndex = WordFinder.IndexOfWord(code, name, nameIndex + 1, false, false);
					}
					if (nameIndex == -1)
					{
						return false;
					}
					openIndex = StatementEditor.FindArgumentListStart(code, nameIndex, name, out callTypeArguments);
					if (openIndex == -1)
					{
						return false;
					}
					end = Parentheses.FindClosing(code, openIndex) + 1;
				}
				// Replaces the old argument text after "(". Example: "a, b" (4 chars) becoming "a,
				// &b" (5) moves end by +1.
				code = TextHelper.ReplaceAt(code, openIndex + 1, arguments.Length, convertedArguments);
				end = end + (convertedArguments.Length - arguments.Length);
			}
			// For a parameterized property, an assignment becomes a setter call when a setter
			// exists. A read is renamed to the getter unless the name already begins with the word
			// get. openIndex and end shift by the name's length change.
			if (this.IsParameterizedProperty)
			{
				string assignedValue, assignmentOperator;
				if (ExpressionAnalyzer.TryGetAssignment(code, name, nameIndex, out assignedValue, out assignmentOperator))
				{
					if (this.HasSetter)
					{
						string setterName = PropertyNames.GetSetterName(name);
						PropertyAccessConverter.ConvertToSetterCall(ref code, name, nameIndex, assignmentOperator, assignedValue, setterName);
						openIndex += setterName.Length - name.Length;
						end = end + (setterName.Length - name.Length);
						name = setterName;
					}
				}
				else if (this.HasGetter && !WordFinder.IsWordAt(name, 0, "get", false, false, false))
				{
					string getterName = PropertyNames.GetGetterName(name);
					code = TextHelper.ReplaceAt(code, nameIndex, name.Length, getterName);
					openIndex += getterName.Length - name.Length;
					end = end + (getterName.Length - name.Length);
					name = getterName;
				}
			}
			// Without explicit type arguments, a generic method infers them from the raw arguments
			// and parameter list.
			if (IsGenericMethod && typeArguments.Length == 0 && arguments.Length > 0)
			{
				typeArguments = TypeNames.InferTypeArguments(arguments, Parameters);
			}
		}

		// Generic methods and readable properties get a result conversion when the name is still
		// at nameIndex. The return type uses substituted type arguments when substitution
		// succeeds, and nameIndex moves by however far qualifierStart moved.
		if (IsGenericMethod || IsProperty && this.HasGetter)
		{
			if (this.ReturnType != null && nameIndex < code.Length && WordFinder.IsWordAt(code, nameIndex, name, false, false, false))
			{
				string typeName = this.ReturnType.VBTypeName;
				string modifier = this.ReturnType.Modifier;
				string genericArguments = this.ReturnType.GenericArguments;
				TypeReferenceInfo resultType;
				int originalQualifierStart;
				if (TypeNames.TrySubstituteTypeArguments(typeArguments, this.ReturnType.Reference, qualifier, ref typeName, ref modifier, ref genericArguments, true))
				{
					string convertedTypeName = TypeNameConverter.Convert(typeName);
					resultType = new TypeReferenceInfo(typeName, convertedTypeName, modifier, genericArguments, false, false, false, false, new TypeReference(), false, false);
				}
				else
				{
					resultType = this.ReturnType;
				}
				originalQualifierStart = qualifierStart;
				TypeReferenceInfo.AddResultConversion(resultType, ref code, ref qualifierStart, ref end, lines, lineIndex, declarations);
				nameIndex = nameIndex + (qualifierStart - originalQualifierStart);
			}
		}

		// When the word at nameIndex matches name only under the looser flags, it is overwritten
		// with name's own spelling.
		if (nameIndex < code.Length && !WordFinder.IsWordAt(code, nameIndex, name, false, true, true) && WordFinder.IsWordAt(code, nameIndex, name, false, false, false))
		{
			code = TextHelper.ReplaceAt(code, nameIndex, name.Length, name);
		}

		// A plain property becomes an accessor call unless KeepPropertiesAsIs is set. Collection
		// types need ConvertCollectionProperties, object types must be a member-access target, and
		// a missing accessor gets an empty name. ReturnType is read here, so such properties must
		// have one.
		if (IsProperty && !this.IsParameterizedProperty && !this.IsDefaultProperty && !Options.Instance.KeepPropertiesAsIs && nameIndex < code.Length && WordFinder.IsWordAt(code, nameIndex, name, false, false, false))
		{
			if (!this.ReturnType.IsCollection || Options.Instance.ConvertCollectionProperties)
			{
				if (!this.ReturnType.IsObjectType || UsageAnalyzer.IsMemberAccessTarget(code, name, nameIndex))
				{
					string getterName;
					if (this.HasGetter)
					{
						getterName = PropertyNames.GetGetterName(name);
					}
					else
					{
						getterName = "";
					}
					string setterName;
					if (this.HasSetter)
					{
						setterName = PropertyNames.GetSetterName(name);
					}
					else
					{
						setterName = "";
					}
					PropertyAccessConverter.ConvertToAccessorCall(ref code, name, setterName, getterName, nameIndex);
				}
			}
		}

		// Instance members with a replacement name get it written over the name. ReplacementName
		// must not be null.
		if (!IsShared && this.ReplacementName.Length > 0 && nameIndex < code.Length && WordFinder.IsWordAt(code, nameIndex, name, false, false, false))
		{
			code = TextHelper.ReplaceAt(code, nameIndex, name.Length, this.ReplacementName);
		}
		return true;
	}

	/// <summary>
	/// Converts an argument list to C++ text. Named arguments are put in order, the list is split
	/// on commas outside brackets, optional arguments are checked and each argument is converted by
	/// its parameter's type. On error it returns "" and sets hasError.
	/// </summary>
	private string ConvertArguments(ref string code, string arguments, bool hasParamArray, StringBuilder declarations, List<string> lines, int lineIndex, string qualifier, string typeArguments, out bool hasError, out bool declarationsInserted, out bool statementsInserted, ref bool linesChanged, bool inLambda)
	{
		hasError = false;
		declarationsInserted = false;
		statementsInserted = false;
		List<int> namedArgumentPositions;
		ArgumentHelper.OrderNamedArguments(ref arguments, ParameterCount, Parameters, out namedArgumentPositions, out hasError);
		if (hasError)
		{
			return "";
		}
		string[] argumentList = WordFinder.SplitOutsideBrackets(arguments, ',', false);
		string result;
		// The optional-argument check runs only when some parameters are optional.
		if (ParameterCount > RequiredParameterCount)
		{
			bool optionalArgumentsAdded = false;
			ArgumentHelper.CheckOptionalArguments(Parameters, argumentList, ref optionalArgumentsAdded, out hasError);
			if (hasError)
			{
				return "";
			}
		}
		result = "";
		for (int i = 0; i < argumentList.Length; i++)
		{
			if (i > 0)
			{
				result += ", ";
			}
			argumentList[i] = argumentList[i].Trim();
			string originalArgument;
			ArgumentConverter converter;
			string convertedModifier, convertedGenericArguments, typeName, modifier, genericArguments;
			// The ParamArray parameter is the last one. Extra arguments, or a single final
			// argument whose type is unknown or not an array or std::vector, are wrapped. Example:
			// 2 parameters and 4 arguments wrap arguments 2 to 4 in "std::vector<T> { ... }" or
			// "new T[] {...}". The loop stops here either way.
			if (Signature.HasParamArray && i == ParameterCount - 1)
			{
				bool wrapInArray = false;
				ArgumentConverter paramArrayConverter;
				if (argumentList.Length > ParameterCount)
				{
					wrapInArray = true;
				}
				else if (argumentList.Length == ParameterCount)
				{
					string expressionType, expressionGenericArguments, expressionArraySuffix;
					if (ExpressionTypes.TryGetType(argumentList[i], out expressionType, out expressionGenericArguments, out expressionArraySuffix, false, false))
					{
						if (expressionArraySuffix.Length == 0 && expressionType != "array" && expressionType != "std::vector")
						{
							wrapInArray = true;
						}
					}
					else
					{
						wrapInArray = true;
					}
				}
				if (wrapInArray)
				{
					if (Options.Output.UseStdVector)
					{
						result = result + "std::vector<" + Parameters[i].TypeName + "> { ";
					}
					else
					{
						result = result + "new " + Parameters[i].TypeName + "[] {";
					}
				}
				// Every ParamArray element is converted with the converter of the parameter at
				// RequiredParameterCount.
				paramArrayConverter = new ArgumentConverter(Parameters[RequiredParameterCount].TypeName, Parameters[RequiredParameterCount].TypeModifier, "");
				for (int j = i; j < argumentList.Length; j++)
				{
					if (j > i)
					{
						result += ", ";
					}
					string argument = argumentList[j].Trim();
					paramArrayConverter.Convert(ref argument, false);
					result += argument;
				}
				if (!wrapInArray)
				{
					break;
				}
				result += " }";
				break;
			}
			originalArgument = argumentList[i];
			typeName = Parameters[i].TypeName;
			modifier = Parameters[i].TypeModifier;
			genericArguments = Parameters[i].GenericArguments;
			// When type arguments can be substituted into this parameter's type, a fresh converter
			// is built from the substituted type; otherwise the parameter's cached converter and
			// converted parts are used.
			if (TypeNames.TrySubstituteTypeArguments(typeArguments, Parameters[i].Reference, qualifier, ref typeName, ref modifier, ref genericArguments, false))
			{
				if (Options.Output.UseStdVector && genericArguments.Length > 0)
				{
					TemplateHelper.Normalize(ref genericArguments, ref typeName, ref modifier);
				}
				converter = new ArgumentConverter(typeName, modifier, genericArguments);
				convertedModifier = TypeNames.ConvertModifier(modifier);
				convertedGenericArguments = StatementEditor.ConvertGenericArguments(genericArguments);
			}
			else
			{
				converter = Parameters[i].Converter;
				convertedModifier = Parameters[i].ConvertedModifier;
				convertedGenericArguments = Parameters[i].ConvertedGenericArguments;
			}
			// Only by-value arguments go through the converter; ByRef and Out arguments keep their
			// text here.
			if (converter != null && !Parameters[i].IsByRef && !Parameters[i].IsOut)
			{
				converter.Convert(ref argumentList[i], false);
			}
			if (Parameters[i].IsByRef || Parameters[i].IsOut)
			{
				// For instance members an argument may need a temporary. It is declared before the
				// statement and passed in place of the argument, and with write-back it is
				// assigned to the original target after the statement.
				if (!IsShared)
				{
					bool isPropertyCall, needsTemporary, needsWriteBack, isConstant;
					StatementPosition position;
					ExpressionAnalyzer.AnalyzeByRefArgument(code, originalArgument, out isPropertyCall, out needsTemporary, out needsWriteBack, out isConstant, out position, inLambda);
					if (needsTemporary)
					{
						// With properties kept as is, a trailing "()" is stripped from the
						// property-call argument before the temporary is built from it.
						if (isPropertyCall && TextHelper.EndsWithText(argumentList[i], "()") && Options.Instance.KeepPropertiesAsIs)
						{
							argumentList[i] = argumentList[i].Substring(0, argumentList[i].Length - 2);
						}
						string temporaryName, temporaryDeclaration;
						if (Parameters[i].IsByRef)
						{
							CallSyntax.GetByRefTemporary(typeName, convertedModifier, convertedGenericArguments, argumentList[i], isConstant, Parameters[i].Reference, out temporaryDeclaration, out temporaryName);
						}
						else
						{
							CallSyntax.GetOutTemporary(typeName, convertedModifier, convertedGenericArguments, out temporaryDeclaration, out temporaryName);
						}
						string formattedDeclaration = CodeBlockConverter.FormatDeclaration(temporaryDeclaration, true, null, false);
						argumentList[i] = temporaryName;
						bool declarationInserted;
						StatementEditor.InsertDeclarationBefore(ref code, position, declarations, formattedDeclaration, lines, lineIndex, ref linesChanged, out declarationInserted, "");
						if (declarationInserted)
						{
							declarationsInserted = true;
						}
						if (needsWriteBack)
						{
							string target;
							// The write-back target comes from the getter call. Arguments are
							// stripped, the name is split at the last dot and a get_, get or Get
							// prefix is removed. Example: "obj.get_Size()" gives prefix "obj." and
							// member "get_Size", so the target is "obj.Size".
							if (isPropertyCall && !Options.Instance.KeepPropertiesAsIs)
							{
								string getterCall = "";
								int dotIndex;
								string memberName, prefix;
								if (TextHelper.EndsWithChar(originalArgument, ')'))
								{
									int openIndex = Parentheses.FindOpening(originalArgument, originalArgument.Length - 1);
									if (openIndex > -1)
									{
										getterCall = originalArgument.Substring(0, openIndex);
									}
								}
								else
								{
									getterCall = originalArgument;
								}
								dotIndex = getterCall.LastIndexOf('.');
								if (dotIndex == -1)
								{
									memberName = getterCall;
									prefix = "";
								}
								else
								{
									memberName = getterCall.Substring(dotIndex + 1);
									prefix = getterCall.Substring(0, dotIndex + 1);
								}
								// "get_" is tested before "get", so the underscore is removed with
								// it.
								if (TextHelper.StartsWithText(memberName, "get_"))
								{
									target = prefix + memberName.Substring("get_".Length);
								}
								else if (TextHelper.StartsWithText(memberName, "get"))
								{
									target = prefix + memberName.Substring("get".Length);
								}
								else if (TextHelper.StartsWithText(memberName, "Get"))
								{
									target = prefix + memberName.Substring("Get".Length);
								}
								else
								{
									target = prefix + memberName;
								}
							}
							else
							{
								target = originalArgument;
							}
							// Adds "target = temporary" after the statement, setting
							// statementsInserted.
							StatementEditor.InsertStatementAfter(ref code, position, lines, lineIndex, target + " = " + temporaryName, ref statementsInserted, true);
						}
					}
				}
			}
			result += argumentList[i];
		}
		return result;
	}

	/// <summary>
	/// Swaps Parameters for a new list of copies, each with its converter reset. A null or empty
	/// list is left as it is.
	/// </summary>
	public void CopyParameters()
	{
		if (Parameters == null || Parameters.Count == 0)
		{
			return;
		}
		List<VBParameterInfo> copies = new List<VBParameterInfo>();
		for (int i = 0; i < Parameters.Count; i++)
		{
			VBParameterInfo copy = Parameters[i].Copy;
			copies.Add(copy);
			copy.ResetConverter();
		}
		Parameters = copies;
	}

	public void ResolveReturnType()
	{
		// ReturnType is dereferenced, so this must only run for members that have one. With a
		// declaration index and a non-empty declaration, the return type is rebuilt from the
		// parsed declaration with an empty TypeReference.
		if (this.ReturnType.Reference.DeclarationIndex > -1)
		{
			string declaration = ProjectSymbols.Instance.GetDeclaration(this.ReturnType.Reference.DeclarationIndex);
			if (declaration.Length > 0)
			{
				string typeName, modifier, genericArguments;
				StatementEditor.ParseDeclaration(declaration, out typeName, out modifier, out genericArguments);
				string convertedTypeName = TypeNameConverter.Convert(typeName);
				CodeScanner.NormalizeTypeParts(ref modifier, ref genericArguments);
				this.ReturnType = new TypeReferenceInfo(typeName, convertedTypeName, modifier, genericArguments, false, false, false, false, new TypeReference(), false, false);
			}
		}
	}
}

/// <summary>
/// Class-level facts gathered while declarations are read.
/// </summary>
internal sealed class VB2CPPClassInfo : IterativeClassInfo
{
	/// <summary>
	/// Null until the first operator is registered.
	/// </summary>
	private List<string> MyOperators;
	public bool HasSyncLockThis
	{
		get; private set;
	}
	public bool HasParameterlessConstructor
	{
		get; private set;
	}
	public int InstanceConstructorCount
	{
		get; private set;
	}

	public VB2CPPClassInfo(string name, string fullName, CodeBlockType blockType, List<string> lines) : base(name, fullName, blockType, lines)
	{
	}

	/// <summary>
	/// Declarations without the word Shared count as instance constructors. Only the exact "Sub
	/// new()" word sequence sets HasParameterlessConstructor, so a constructor with all-optional
	/// parameters does not.
	/// </summary>
	public void RegisterConstructor(string declaration)
	{
		if (WordFinder.IndexOfWord(declaration, VBKeywords.Shared, 0, false, true) == -1)
		{
			this.InstanceConstructorCount++;
			if (WordFinder.IndexOfWord(declaration, VBKeywords.Sub + " new()", 0, false, true) > -1)
			{
				this.HasParameterlessConstructor = true;
			}
		}
	}

	/// <summary>
	/// Only class and struct types expose the list; for other block types this is null, as it is
	/// before any operator is registered.
	/// </summary>
	public List<string> Operators
	{
		get
		{
			if (BlockType == CodeBlockType.DotNetClassType || BlockType == CodeBlockType.DotNetStructType)
			{
				return this.MyOperators;
			}
			return null;
		}
	}

	/// <summary>
	/// Maps the token after the Operator keyword to a C++ operator. Two-character tokens are tested
	/// before single ones, so "&lt;=" and "&lt;&gt;" are not read as "&lt;". CType stores the
	/// converted target type name, and an unrecognised token records nothing.
	/// </summary>
	public void RegisterOperator(string declaration)
	{
		int operatorIndex = WordFinder.IndexOfKeyword(declaration, VBKeywords.Operator, 0, false);
		string afterKeyword = declaration.Substring(operatorIndex + VBKeywords.Operator.Length).TrimStart();
		string cppOperator = "";
		if (TextHelper.StartsWithText(afterKeyword, VBKeywords.Not))
		{
			cppOperator = "!";
		}
		else if (TextHelper.StartsWithText(afterKeyword, VBKeywords.And))
		{
			cppOperator = "&";
		}
		else if (TextHelper.StartsWithText(afterKeyword, VBKeywords.Or))
		{
			cppOperator = "|";
		}
		else if (TextHelper.StartsWithText(afterKeyword, VBKeywords.Xor))
		{
			cppOperator = "^";
		}
		else if (TextHelper.StartsWithText(afterKeyword, "Mod"))
		{
			cppOperator = "%";
		}
		else if (TextHelper.StartsWithText(afterKeyword, "<>"))
		{
			cppOperator = "!=";
		}
		else if (TextHelper.StartsWithText(afterKeyword, "<="))
		{
			cppOperator = "<=";
		}
		else if (TextHelper.StartsWithText(afterKeyword, ">="))
		{
			cppOperator = ">=";
		}
		else if (TextHelper.StartsWithText(afterKeyword, ">>"))
		{
			cppOperator = ">>";
		}
		else if (TextHelper.StartsWithText(afterKeyword, "<<"))
		{
			cppOperator = "<<";
		}
		else if (TextHelper.StartsWithChar(afterKeyword, '+'))
		{
			cppOperator = "+";
		}
		else if (TextHelper.StartsWithChar(afterKeyword, '-'))
		{
			cppOperator = "-";
		}
		else if (TextHelper.StartsWithChar(afterKeyword, '*'))
		{
			cppOperator = "*";
		}
		else if (TextHelper.StartsWithChar(afterKeyword, '/'))
		{
			cppOperator = "/";
		}
		else if (TextHelper.StartsWithChar(afterKeyword, '<'))
		{
			cppOperator = "<";
		}
		else if (TextHelper.StartsWithChar(afterKeyword, '>'))
		{
			cppOperator = ">";
		}
		else if (TextHelper.StartsWithChar(afterKeyword, '='))
		{
			cppOperator = "==";
		}
		else if (WordReader.GetWord(afterKeyword, 0) == "CType")
		{
			bool isWidening;
			cppOperator = TypeNameConverter.Convert(ExpressionAnalyzer.GetConversionTargetType(declaration, out isWidening));
		}

		if (cppOperator.Length > 0)
		{
			if (this.MyOperators == null)
			{
				this.MyOperators = new List<string>();
			}
			this.MyOperators.Add(cppOperator);
		}
	}

	/// <summary>
	/// Sets HasSyncLockThis when a "SyncLock this" statement is found at class scope from
	/// startLine; it never clears the flag.
	/// </summary>
	public void CheckForSyncLockThis(List<string> lines, int startLine)
	{
		int foundLine;
		if (CodeScanner.ContainsStatement(lines, "SyncLock this", Scope.ClassLevel, startLine, true, false, out foundLine, ""))
		{
			this.HasSyncLockThis = true;
		}
	}
}
