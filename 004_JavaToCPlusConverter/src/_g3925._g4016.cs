/*
 * VariableNode keeps a declared variable's converted type and scope flags, and rewrites each
 * occurrence of the variable's name in a converted code string by adding a qualifier. The
 * constructor works out the class used to match references and builds the type info; it creates a
 * usage tracker only for qualifying locals. Each public Qualify method picks a scope and context
 * and hands off to QualifyReferences. That method finds each occurrence, confirms it with
 * ReferenceFinder.IsReference, and calls QualifyReference to convert it, optionally prefix the
 * outer-instance chain, insert this-> or ClassName::, and record a MemberReference. The code
 * string and scan position are passed by ref so the scan resumes after the inserted text.
 */
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The VariableNode class stores information about a declared variable, such as its type and the class
/// that qualifies it, and qualifies references to the variable found in converted code.
/// </summary>
internal partial class VariableNode : CSharpNode
{
    /// <summary>
    /// Replaced by SubstituteTypeArguments when the declared type is a generic type parameter.
    /// </summary>
    public JavaToCPlusConverter.TypeInfo VariableType { get; private set; }

    public ClassDeclaration DeclaringClass { get; private set; }

    /// <summary>
    /// QualifyReference reads its Length, so it must never be null; ResetQualifyingClass sets it to
    /// the empty string.
    /// </summary>
    public string QualifyingClass { get; private set; }

    public bool IsParameter { get; private set; }

    public bool IsSynthetic { get; private set; }

    /// <summary>
    /// Null unless the constructor's tracking conditions all hold; QualifyReference checks for null
    /// before recording.
    /// </summary>
    public UsageTracker UsageTracker { get; private set; }

    public VariableNode(string name, bool isFinal, string className, string cppTypeName, ClassDeclaration declaringClass,
            int nestingDepth, bool isField, bool isGlobal, bool isParameter, string typeModifiers, string typeSuffix,
            bool isPrimitive, string typeName, bool isArray, bool isGeneric, bool isValueType, string qualifyingClass,
            bool qualifyWithOwnClass, bool isSynthetic, bool isStatic, bool isInterface)
        : base(name, isStatic, isField, isGlobal, isFinal, className, nestingDepth)
    {
        // ClassName is already set by the base constructor here. The current class is read from
        // ConversionState at construction time, not when references are qualified later.
        if (ClassName.Length > 0)
        {
            if (qualifyWithOwnClass)
                ReferenceClassName = ClassName;
            else
                ReferenceClassName = ConversionState.Current.CurrentClassName;
        }
        else
        {
            ReferenceClassName = "";
        }

        IsParameter = isParameter;
        IsSynthetic = isSynthetic;

        // Must run before VariableType is built so DeclaringClass and QualifyingClass are set
        // together.
        SetDeclaringClass(declaringClass, qualifyingClass);

        VariableType = new JavaToCPlusConverter.TypeInfo(typeName, cppTypeName, typeModifiers, typeSuffix, isPrimitive,
            isArray, isGeneric, isValueType, new TypeDetails(cppTypeName, typeModifiers), isInterface);

        // Uses are only tracked for local variables of non-primitive pointer types:
        if (!IsField && nestingDepth > 0 && !IsSynthetic && Options.Current.TrackVariableUsage &&
            !Options.Current.SimpleMode && !VariableType.IsPrimitive && VariableType.IsPointer)
            UsageTracker = new UsageTracker();
        else
            UsageTracker = null;
    }

    /// <summary>
    /// The cast throws if the base parent is not a VariableNode; a null parent stays null.
    /// </summary>
    public new VariableNode Parent { get { return (VariableNode)base.Parent; } }

    public void ResetQualifyingClass()
    {
        QualifyingClass = "";
    }

    public void SetQualifyingClass(string qualifyingClass)
    {
        QualifyingClass = qualifyingClass;
    }

    public override bool GetDeclaration(string code, bool isStatement, out string out1,
        out string out2, out string out3, bool isMember = false)
    {
        // Declaration and conversion output come entirely from the variable's type.
        return VariableType.GetDeclaration(code, isStatement, out out1, out out2, out out3, isMember);
    }

    public override bool GetConvertedCode(string code, out string out1, out string out2, out string out3,
        bool forHeader = false)
    {
        return VariableType.GetConvertedCode(code, out out1, out out2, out out3, forHeader);
    }

    public string QualifyingClassName
    {
        get
        {
            return QualifyingClass;
        }
    }

    public void SetDeclaringClass(ClassDeclaration declaringClass, string qualifyingClass)
    {
        DeclaringClass = declaringClass;
        QualifyingClass = qualifyingClass;
    }

    /// <summary>
    /// Tests only the single occurrence at position, in global scope, and returns false without
    /// testing when ClassName is empty. On success, position is moved by any text inserted before
    /// it.
    /// </summary>
    public bool QualifyGlobalReference(ref string code, string context, ref int position, bool isStatement,
        List<MemberReference> references)
    {
        string qualifier;
        int start, end;
        if (ClassName.Length > 0 && ReferenceFinder.IsReference(code, Name, position, Scope.Global, IsStatic,
                ReferenceClassName, DeclarationStart, DeclarationEnd, out qualifier, context, out start, out end,
                isStatement, CodeOrigin.UserCode, false))
        {
            QualifyReference(ref code, qualifier, false, 0, ref start, ref position, ref end, references);
            return true;
        }
        return false;
    }

    public void QualifyClassLevelReferences(ref string code, string context, bool isStatement,
        List<MemberReference> references)
    {
        // A cheap presence check that skips the full scan when the name does not occur.
        if (CodeText.IndexOfOutsideStrings(code, Name, 0, false, true) > -1)
            QualifyReferences(ref code, Scope.ClassLevel, context, isStatement, false, 0, references);
    }

    public void QualifyOuterReferences(ref string code, string globalContext, string classContext, int nestingDepth,
        bool isStatement, List<MemberReference> references)
    {
        // Names registered as nested types or macros are left unqualified.
        if (TypeRegistry.Instance.IsNestedType(Name))
            return;

        if (TypeRegistry.Instance.IsMacroName(Name))
            return;

        // Static variables get only a class-level pass with no outer-instance prefix. Instance
        // variables get a global pass if global, then a class-level pass that may add the
        // outer-instance chain.
        if (IsStatic)
        {
            if (CodeText.IndexOfOutsideStrings(code, Name, 0, false, true) > -1)
                QualifyReferences(ref code, Scope.ClassLevel, classContext, isStatement, false, nestingDepth, references);
        }
        else
        {
            if (IsGlobal && CodeText.IndexOfOutsideStrings(code, Name, 0, false, true) > -1)
                QualifyReferences(ref code, Scope.Global, globalContext, isStatement, false, 0, references);

            // "this" and "base" are never qualified as class-level names; occurrences already
            // qualified are passed over by the reference check.
            if (Name != Keywords.This && Name != "base" && CodeText.IndexOfText(code, Name, 0, true) > -1)
                QualifyReferences(ref code, Scope.ClassLevel, classContext, isStatement, true, nestingDepth, references);
        }
    }

    public void QualifyLocalReferences(ref string code, string context, bool isStatement,
        List<MemberReference> references)
    {
        QualifyReferences(ref code, Scope.Local, context, isStatement, false, 0, references);
    }

    private void QualifyReferences(ref string code, Scope scope, string context, bool isStatement,
        bool addOuterInstance, int nestingDepth, List<MemberReference> references)
    {
        // Starting at -1 makes the first search begin at 0. After a qualification, position points
        // at the name again, so searching from position + 1 moves past it.
        int position = -1;
        while ((position = CodeText.IndexOfOutsideStrings(code, Name, position + 1, false, true)) > -1)
        {
            if (App.IsCancelled)
                return;

            string qualifier;
            int start, end;
            if (ReferenceFinder.IsReference(code, Name, position, scope, IsStatic, ReferenceClassName,
                    DeclarationStart, DeclarationEnd, out qualifier, context, out start, out end, isStatement,
                    CodeOrigin.UserCode, false))
            {
                QualifyReference(ref code, qualifier, addOuterInstance, nestingDepth, ref start, ref position, ref end, references);

                // Only when nothing was inserted and the name is still at position does the
                // registry get a chance to add this to an inherited member.
                if (qualifier.Length == 0 && scope == Scope.ClassLevel && Name != "this" && Name != "base" &&
                    position < code.Length && CodeText.StartsWithAt(code, position, Name, false, true, true))
                    TypeRegistry.Instance.AddThisToInheritedMember(ref code, position, context, isStatement);
            }
        }
    }

    private void QualifyReference(ref string code, string qualifier, bool addOuterInstance, int nestingDepth,
        ref int start, ref int position, ref int end, List<MemberReference> references)
    {
        // Usage is recorded against the untouched text, before ConvertReference changes start and
        // end.
        if (UsageTracker != null)
            UsageTracker.Record(code, Name, start, end, OwnerNode);

        // ConvertReference may move start; position shifts by the same amount. For example, if
        // start goes from 10 to 14, position goes up by 4.
        int originalStart = start;
        VariableType.ConvertReference(ref code, qualifier, ref start, ref end, "");
        position = position + (start - originalStart);

        // Each later step runs only while the name still sits at position, which detects whether
        // the conversion moved or replaced it.
        if (position < code.Length && CodeText.StartsWithAt(code, position, Name, false, true, true))
        {
            // References from inner classes go through the chain of outer instances:
            if (addOuterInstance && Name != ConverterNames.OuterInstance && qualifier != ConverterNames.OuterInstance)
            {
                // With nestingDepth 2, the prefix holds OuterInstance followed by -> twice. The
                // qualifier becomes that prefix minus its final ->, so the member checks below see
                // a non-empty qualifier.
                string prefix = CodeText.Repeat(nestingDepth, ConverterNames.OuterInstance + "->");
                code = code.Insert(position, prefix);
                position = position + prefix.Length;
                end = end + prefix.Length;
                qualifier = prefix.Substring(0, prefix.Length - "->".Length);
            }
        }

        if (position < code.Length && CodeText.StartsWithAt(code, position, Name, false, true, true))
        {
            string memberQualifier = "";
            if (QualifyingClass.Length > 0)
            {
                // An unqualified field of the current class or a base type gets this or its class
                // name. Any earlier reference for that name is removed first so only one entry
                // remains.
                if (IsField && qualifier.Length == 0 &&
                    (TypeRegistry.Instance.IsCurrentClass(QualifyingClass) ||
                     TypeRegistry.Instance.IsBaseTypeMember(Name, QualifyingClass)))
                {
                    if (IsStatic)
                        memberQualifier = ClassName;
                    else
                        memberQualifier = Keywords.This;

                    ReferenceList.Remove(Name, memberQualifier, references);
                    references.Add(new MemberReference(memberQualifier, Name, QualifyingClass, false));
                }
                else
                {
                    // Other cases record whatever qualifier the reference already had, which may
                    // be empty.
                    references.Add(new MemberReference(qualifier, Name, QualifyingClass, false));
                }
            }
            else if (IsField && qualifier.Length == 0 && TypeRegistry.Instance.HasMember(Name))
            {
                if (IsStatic)
                    memberQualifier = ClassName;
                else
                    memberQualifier = Keywords.This;
            }

            if (memberQualifier.Length > 0)
            {
                // Static members use scope resolution and return at once. Instance members use
                // pointer access with this.
                if (IsStatic)
                {
                    code = code.Insert(position, memberQualifier + "::");
                    position = position + (memberQualifier + "::").Length;
                    return;
                }

                code = code.Insert(position, memberQualifier + "->");
                position = position + (memberQualifier + "->").Length;
            }
        }
    }

    public void SubstituteTypeArguments(List<string> typeParameters, List<string> typeArguments)
    {
        // Nothing changes unless both lists are non-null and the same length. For parameters [T,
        // U] and arguments [String, int], a variable of type U takes its new type from "int". Only
        // the first match applies, every flag in the new type is false, and UsageTracker is not
        // re-evaluated.
        if (typeParameters != null && typeArguments != null && typeParameters.Count == typeArguments.Count)
        {
            for (int i = 0; i < typeParameters.Count; i++)
            {
                if (VariableType.TypeName == typeParameters[i])
                {
                    string typeName, typeModifiers, typeSuffix;
                    TypeParser.SplitType(typeArguments[i], out typeName, out typeModifiers, out typeSuffix);
                    string cppTypeName = JavaToCPlusConverter.JavaTypeConversion.ConvertType(typeName);
                    VariableType = new JavaToCPlusConverter.TypeInfo(typeName, cppTypeName, typeModifiers, typeSuffix,
                        false, false, false, false, new TypeDetails(), false);
                    return;
                }
            }
        }
    }
}
