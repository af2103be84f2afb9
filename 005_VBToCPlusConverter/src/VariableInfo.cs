/*
 * Models one VB variable, field or parameter for conversion to C++ and rewrites each reference to
 * it within a line of code. The constructor builds the variable's TypeInfo. When that type yields
 * a delegate signature, it also builds a companion MethodDeclaration, so calls made through the
 * variable are converted as method calls. The public Convert*References methods each choose a
 * Scope and call ConvertReferences, which finds each occurrence of Name, checks it with
 * ReferenceHelper and passes it to ConvertReference. ConvertReference rewrites the type usage, the
 * name and any this-> or ClassName:: prefix. Positions travel by ref because each rewrite changes
 * the string's length, and later searches resume from the adjusted position.
 */
using System;
using System.Collections.Generic;
using System.Text;

internal sealed class VariableInfo : DeclarationInfo
{
	/// <summary>
	/// Set only when the variable's type yields a delegate signature; it drives conversion of calls
	/// made through the variable.
	/// </summary>
	private readonly MethodDeclaration delegateMethod;
	public readonly bool IsStaticLocal;
	public readonly bool IsOptional;
	public readonly bool IsWithEvents;
	public readonly bool IsParamArray;
	public readonly bool IsParameter;
	/// <summary>
	/// Records where a local reference-typed variable is used; it stays null unless every condition
	/// in the constructor holds.
	/// </summary>
	public readonly UsageTracker Tracker;
	public TypeInfo VariableType {get; private set;}
	public PointerKind Pointer {get; private set;}
	public string NewName {get; private set;}
	public VariableInfo(string name, string className, string namespaceName, bool isShared, bool isReadOnly, string typeName, string typeModifiers, string arraySuffix, bool isWithEvents, bool isConstant, bool isOptional, bool isParamArray, bool isPrivate, bool isByRef, bool isArray, bool isNullable, bool isPointer, string sourceTypeName, bool isMember, bool isGeneric, bool isStaticLocal, PointerKind pointer, string newName, bool isParameter, int lineNumber, bool isFixedSize) : base(name, isShared, isMember, isConstant, isReadOnly, isPrivate, className, namespaceName, lineNumber)
	{
		IsParamArray = isParamArray;
		IsOptional = isOptional;
		IsWithEvents = isWithEvents;
		IsParameter = isParameter;
		IsStaticLocal = isStaticLocal;
		Pointer = pointer;
		NewName = newName;
		// The TypeReference is built from the same type name and modifiers; RefreshType later
		// reads its TypeIndex.
		VariableType = new TypeInfo(sourceTypeName, typeName, typeModifiers, arraySuffix, isByRef, isArray, isNullable, isPointer, new TypeReference(typeName, typeModifiers), isGeneric, isFixedSize);
		DelegateSignature signature;
		bool isDelegate;
		if (VariableType.TryGetDelegateSignature(out signature))
		{
			isDelegate = true;
			// The delegate method takes the variable's Name and NewName, so a call through the
			// variable is renamed the same way as the variable itself; its generic flag is set
			// when the signature has any generic parameters.
			delegateMethod = new MethodDeclaration(Name, className, namespaceName, typeName, sourceTypeName, typeModifiers, arraySuffix, isReadOnly, isPrivate, false, signature.ReturnType, false, false, false, false, false, false, false, false, signature.Parameters, signature.ParameterTypes, signature.ParameterNames, false, isGeneric, PointerKind.None, NewName, false, false, (signature.GenericParameterCount > 0));
		}
		else
		{
			isDelegate = false;
		}
		// Tracking applies only to plain locals (not members, parameters or delegates) whose type
		// is a reference type but not a smart pointer, and only when the options enable tracking
		// without suppressing usage comments.
		if (!IsMember && !IsParameter && !isDelegate && Options.Current.TrackVariableUsage && !Options.Current.SuppressUsageComments && !VariableType.IsSmartPointer && VariableType.IsReferenceType)
		{
			Tracker = new UsageTracker();
		}
		else
		{
			Tracker = null;
		}
	}
	/// <summary>
	/// Casts the base Original, so it relies on the original of a VariableInfo being a
	/// VariableInfo.
	/// </summary>
	public new VariableInfo Original
	{
		get
		{
			return (VariableInfo)base.Original;
		}
	}
	/// <summary>
	/// Tests a single occurrence at position, first as a global-scope variable reference and then
	/// as a delegate call; it returns false at once when ClassName is empty.
	/// </summary>
	public bool TryConvertReferenceAt(ref string code, ref int position, string context, StringBuilder output, List<string> includes, int lineIndex, bool inExpression, ConversionPass.Kind pass)
	{
		if (ClassName.Length > 0)
		{
			string qualifier;
			int qualifierStart, qualifierEnd;
			if (ReferenceHelper.TryGetQualifier(code, Name, position, out qualifier, out qualifierStart, out qualifierEnd) && ReferenceHelper.IsVariableReference(code, Name, position, Scope.Global, IsShared, Accessibility, DeclaringMethod, DeclaringNamespace, qualifier, context, inExpression, CodeOrigin.UserCode, VariableType.IsArrayType))
			{
				// ConvertReference moves position to the converted name, so the caller can carry
				// on scanning from there.
				ConvertReference(ref code, qualifier, ref qualifierStart, ref position, ref qualifierEnd, inExpression, output, includes, lineIndex);
				return true;
			}
			// Reached only when the text at position is not accepted as a plain variable
			// reference.
			if (delegateMethod != null && TryConvertDelegateInvocation(ref code, Scope.Global, context, inExpression, output, includes, lineIndex, ref position, pass))
			{
				return true;
			}
		}
		return false;
	}
	public void ConvertClassLevelReferences(ref string code, string context, StringBuilder output, List<string> includes, int lineIndex, bool inExpression, ref bool changed, ConversionPass.Kind pass)
	{
		ConvertReferences(ref code, Scope.ClassLevel, output, includes, lineIndex, context, inExpression, ref changed, pass);
	}
	/// <summary>
	/// Shared members use class-level rules with memberContext, and non-shared module-level or
	/// global ones use global rules with globalContext; any other instance member is left untouched
	/// here.
	/// </summary>
	public void ConvertMemberReferences(ref string code, string memberContext, string globalContext, StringBuilder output, List<string> includes, int lineIndex, bool inExpression, ref bool changed, ConversionPass.Kind pass)
	{
		if (IsShared)
		{
			ConvertReferences(ref code, Scope.ClassLevel, output, includes, lineIndex, memberContext, inExpression, ref changed, pass);
		}
		else if (IsModuleLevel || IsGlobal)
		{
			ConvertReferences(ref code, Scope.Global, output, includes, lineIndex, globalContext, inExpression, ref changed, pass);
		}
	}
	public void ConvertLocalReferences(ref string code, string context, StringBuilder output, List<string> includes, int lineIndex, bool inExpression, ref bool changed, ConversionPass.Kind pass)
	{
		ConvertReferences(ref code, Scope.Local, output, includes, lineIndex, context, inExpression, ref changed, pass);
	}
	private bool TryConvertDelegateInvocation(ref string code, Scope scope, string context, bool inExpression, StringBuilder output, List<string> includes, int lineIndex, ref int position, ConversionPass.Kind pass)
	{
		if (delegateMethod != null)
		{
			int start, end;
			string qualifier, arguments;
			// The explicit Name.Invoke form is tried first; the bare-name call form is considered
			// only when Name.Invoke is not found and accepted at this position.
			if (ReferenceHelper.TryGetInvocation(code, Name + ".Invoke", position, delegateMethod.Signature, out qualifier, out start, out end, out arguments) && ReferenceHelper.IsMethodReference(code, Name + ".Invoke", position, scope, IsShared, Accessibility, DeclaringMethod, DeclaringNamespace, qualifier, context, delegateMethod.Signature, inExpression, CodeOrigin.UserCode, null, false, false, false, false))
			{
				bool invokeChanged = false;
				// invokeChanged is not passed on; only the return value tells the caller that a
				// call was converted.
				if (delegateMethod.ConvertCall(ref code, ref start, ref position, ref end, Name + ".Invoke", qualifier, arguments, output, includes, lineIndex, ref invokeChanged, true, pass))
				{
					return true;
				}
			}
			else if (ReferenceHelper.TryGetInvocation(code, Name, position, delegateMethod.Signature, out qualifier, out start, out end, out arguments) && ReferenceHelper.IsMethodReference(code, Name, position, scope, IsShared, Accessibility, DeclaringMethod, DeclaringNamespace, qualifier, context, delegateMethod.Signature, inExpression, CodeOrigin.UserCode, null, false, false, false, false))
			{
				bool callChanged = false;
				if (delegateMethod.ConvertCall(ref code, ref start, ref position, ref end, Name, qualifier, arguments, output, includes, lineIndex, ref callChanged, true, pass))
				{
					return true;
				}
			}
		}
		return false;
	}
	private void ConvertReferences(ref string code, Scope scope, StringBuilder output, List<string> includes, int lineIndex, string context, bool inExpression, ref bool changed, ConversionPass.Kind pass)
	{
		// Starts at -1 so that the first search, at position + 1, begins at index 0.
		int position = -1;
		bool isSpecialName = IdentifierHelper.IsSpecialName(Name);
		switch (scope)
		{
			case Scope.Global:
				int start, end;
				// Global scope matches with IndexOfGlobal and IsGlobalReference and passes an
				// empty qualifier, so no qualifier lookup happens here.
				while ((position = CodeSearch.IndexOfGlobal(code, Name, position + 1, isSpecialName)) > -1)
				{
					// Checked on every match, so cancelling stops the scan partway and leaves the
					// code partly converted.
					if (App.IsCancelled)
					{
						return;
					}
					start = position;
					end = position + Name.Length;
					if (ReferenceHelper.IsGlobalReference(code, Name, position, inExpression, VariableType.IsArrayType))
					{
						// start and end are reset for each match; ConvertReference shifts position
						// by any text inserted before the name, so the next search begins just
						// after the name's start.
						ConvertReference(ref code, "", ref start, ref position, ref end, inExpression, output, includes, lineIndex);
					}
				}
				break;
			default:
				string qualifier;
				int qualifierStart, qualifierEnd;
				// Other scopes search whole words and also require the qualifier check before
				// converting.
				while ((position = CodeSearch.IndexOfWord(code, Name, position + 1, false, isSpecialName)) > -1)
				{
					if (App.IsCancelled)
					{
						return;
					}
					if (ReferenceHelper.TryGetQualifier(code, Name, position, out qualifier, out qualifierStart, out qualifierEnd) && ReferenceHelper.IsVariableReference(code, Name, position, scope, IsShared, Accessibility, DeclaringMethod, DeclaringNamespace, qualifier, context, inExpression, CodeOrigin.UserCode, VariableType.IsArrayType))
					{
						ConvertReference(ref code, qualifier, ref qualifierStart, ref position, ref qualifierEnd, inExpression, output, includes, lineIndex);
						// Runs only for an unqualified class-level reference that is not this or
						// base, and only when the identifier at position still reads Name, meaning
						// it was not renamed; the text from there is then passed to
						// ConvertMemberAccess.
						if (qualifier.Length == 0 && scope == Scope.ClassLevel && Name != "this" && Name != "base" && position < code.Length && CodeSearch.IsIdentifierAt(code, position, Name, false, false, false))
						{
							Converter.Instance.ConvertMemberAccess(ref code, position, context, output, includes, lineIndex, inExpression, ref changed, pass);
						}
					}
				}
				break;
		}
		// After the scan, the delegate's own search converts calls in the Name.Invoke form before
		// the bare Name form.
		if (delegateMethod != null)
		{
			delegateMethod.ConvertCalls(ref code, Name + ".Invoke", scope, context, inExpression, output, includes, lineIndex, ref changed, true, pass);
			delegateMethod.ConvertCalls(ref code, Name, scope, context, inExpression, output, includes, lineIndex, ref changed, true, pass);
		}
	}
	private void ConvertReference(ref string code, string qualifier, ref int start, ref int position, ref int end, bool inExpression, StringBuilder output, List<string> includes, int lineIndex)
	{
		// Usage is recorded before any rewrite, so start and end still cover the original text.
		if (Tracker != null)
		{
			Tracker.Record(code, Name, start, end, DeclarationPosition, inExpression);
		}
		string sourceTypeName = VariableType.SourceTypeName;
		string typeModifiers = VariableType.TypeModifiers;
		string arraySuffix = VariableType.ArraySuffix;
		TypeInfo referenceType;
		// TypeResolver is given the qualifier and may resolve a different type for this reference;
		// when it fails, the declared VariableType is used.
		if (TypeResolver.TryResolve("", VariableType.Reference, qualifier, ref sourceTypeName, ref typeModifiers, ref arraySuffix, true))
		{
			string typeName = TypeNames.Convert(sourceTypeName);
			referenceType = new TypeInfo(sourceTypeName, typeName, typeModifiers, arraySuffix, false, false, false, false, new TypeReference(), false, false);
		}
		else
		{
			referenceType = VariableType;
		}
		int originalStart = start;
		TypeInfo.ConvertUsage(referenceType, ref code, ref start, ref end, includes, lineIndex, output);
		// ConvertUsage may insert or remove text before the name, and position is shifted by the
		// same amount as start; for example, if 6 characters are inserted, start and position both
		// move by 6.
		position = position + (start - originalStart);
		// When the text at position passes the looser identifier check but not the stricter one,
		// it is overwritten with Name exactly, so the checks that follow see Name verbatim.
		if (position < code.Length && !CodeSearch.IsIdentifierAt(code, position, Name, false, true, true) && CodeSearch.IsIdentifierAt(code, position, Name, false, false, false))
		{
			code = StringUtil.ReplaceAt(code, position, Name.Length, Name);
		}
		if (position < code.Length && CodeSearch.IsIdentifierAt(code, position, Name, false, false, false))
		{
			string memberQualifier = "";
			if (NewName.Length > 0)
			{
				// A renamed, unqualified member gets a prefix when NewName is also a member of the
				// current or base class, so the new name still refers to this variable.
				if (IsMember && qualifier.Length == 0)
				{
					if (Converter.Instance.IsBaseClassMember(NewName) || Converter.Instance.IsCurrentClassMember(NewName))
					{
						if (IsShared)
						{
							memberQualifier = ClassName;
						}
						else
						{
							memberQualifier = "this";
						}
					}
				}
				code = StringUtil.ReplaceAt(code, position, Name.Length, NewName);
			}
			else if (IsMember && qualifier.Length == 0 && Converter.Instance.IsCurrentClassMember(Name))
			{
				if (IsShared)
				{
					memberQualifier = ClassName;
				}
				else
				{
					memberQualifier = "this";
				}
			}
			if (memberQualifier.Length > 0)
			{
				if (IsShared)
				{
					// Shared members get ClassName:: and instance members get this->; position
					// then moves past the inserted text, for example by 6 for "this->".
					code = code.Insert(position, memberQualifier + "::");
					position = position + (memberQualifier + "::").Length;
				}
				else
				{
					code = code.Insert(position, memberQualifier + "->");
					position = position + (memberQualifier + "->").Length;
				}
			}
		}
	}
	/// <summary>
	/// Rebuilds VariableType from the type table once the type reference has an index; if the table
	/// returns an empty name, the type is left unchanged. The rebuilt TypeInfo clears the byref,
	/// array, nullable, pointer, generic and fixed-size flags and has a new, empty TypeReference.
	/// </summary>
	public void RefreshType()
	{
		if (VariableType.Reference.TypeIndex > -1)
		{
			string fullTypeName = TypeTable.Instance.GetTypeName(VariableType.Reference.TypeIndex);
			if (fullTypeName.Length > 0)
			{
				string sourceTypeName, typeModifiers, arraySuffix;
				TypeNameParser.Split(fullTypeName, out sourceTypeName, out typeModifiers, out arraySuffix);
				string typeName = TypeNames.Convert(sourceTypeName);
				TypeModifierHelper.Normalize(ref typeModifiers, ref arraySuffix);
				VariableType = new TypeInfo(sourceTypeName, typeName, typeModifiers, arraySuffix, false, false, false, false, new TypeReference(), false, false);
			}
		}
	}
}
