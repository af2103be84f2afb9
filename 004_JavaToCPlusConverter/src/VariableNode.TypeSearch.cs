using System.Collections.Generic;
using JavaToCSharpConverter.FindReplace;

/// <summary>
/// A variable as TypeSearch records it: a local variable or field of the code being converted
/// with the C++ name it is given ("" when it keeps its name) and the naming conflict that gave it.
/// </summary>
internal partial class VariableNode
{
    /// <summary>
    /// The C++ name ("" when it keeps its name): the name its uses are qualified and recorded by.
    /// </summary>
    public string NewName
    {
        get { return QualifyingClass; }
    }

    public NameConflict Conflict { get; private set; }

    public bool IsPrivate { get; private set; }

    /// <summary>
    /// Other names the variable is known by; a field with aliases does not own what it points at.
    /// </summary>
    public List<string> Aliases { get; private set; } = new List<string>();

    public VariableNode(string name, bool isStatic, string className, string typeName, NameConflict conflict,
            int braceCount, bool isConstant, bool isReadOnly, bool isVolatile, string modifiers, string typeArguments,
            bool isArray, string initializer, bool isParameter, bool isLoopVariable, bool isCatchVariable, string newName,
            bool qualifyWithOwnClass, bool isPatternVariable, bool isField, bool isHeapAllocated)
        : this(name, isConstant || isReadOnly, className, JavaToCPlusConverter.JavaTypeConversion.ConvertType(typeName), null,
            braceCount, isField, false, isParameter, typeArguments, isArray ? "[]" : "",
            BasicTypes.GetBasicType(typeName) != PrimitiveType.None, typeName, isArray, typeArguments.Length > 0,
            !JavaToCPlusConverter.CSharpConvert.IsReferenceType(typeName + typeArguments), newName ?? "",
            qualifyWithOwnClass, false, isStatic, false)
    {
        Conflict = conflict;
        IsPrivate = CodeText.IndexOfWord(modifiers ?? "", Keywords.Private, 0, true) > -1;
        // Only a local variable allocated on the heap is destroyed at the end of its scope.
        UsageTracker = isHeapAllocated && !isField ? (UsageTracker ?? new UsageTracker()) : null;
    }

    /// <summary>
    /// The variable is renamed because of a conflict found after it was recorded.
    /// </summary>
    public void SetConflict(NameConflict conflict, string newName)
    {
        Conflict = conflict;
        SetQualifyingClass(newName);
    }

    public void RenameFieldReferences(ref string sourceCode, string fileName, bool noTextErase, List<string> nameSpacesInFile)
    {
        if (NewName.Length > 0)
            sourceCode = Identifiers.RenameReferences(sourceCode, Name, NewName, false, !IsHidden, IsStatic ? ClassName : "");
    }

    public void RenameOuterClassFieldReferences(ref string sourceCode, string fileName, string outerClassKey, int level, bool noTextErase, List<string> nameSpacesInFile)
    {
        // References from an inner class are bare or go through "Outer.this.".
        if (NewName.Length > 0)
            sourceCode = Identifiers.RenameReferences(sourceCode, Name, NewName, false, !IsHidden, IsStatic ? ClassName : "");
    }

    /// <summary>
    /// A local variable or a parameter of the method being converted of the field's name hides
    /// it: there the bare name is not the field.
    /// </summary>
    private bool IsHidden
    {
        get
        {
            ConvertedMethodInfo method = JavaToCSharpConverter.TypeSearch.Instance.CurrentMethod;
            return JavaToCSharpConverter.TypeSearch.Instance.IsLocalVariable(Name) || method != null && method.Parameters != null && method.Parameters.Exists(p => p.Name == Name);
        }
    }

    public void RenameLocalVariableReferences(ref string sourceCode, string fileName, bool noTextErase, List<string> nameSpacesInFile)
    {
        // a parameter keeps the name its method's signature declares
        if (NewName.Length > 0 && !IsParameter)
            sourceCode = Identifiers.RenameReferences(sourceCode, Name, NewName, false);
    }

    /// <summary>
    /// Renames the member access whose name starts at nameStart; nameStart is moved to the end of
    /// the new name. False when the variable keeps its name or the name there is a call or a type.
    /// </summary>
    public bool RenameQualifiedReference(ref string sourceCode, string fileName, ref int nameStart, bool noTextErase, List<string> nameSpacesInFile)
    {
        if (NewName.Length == 0 || !Identifiers.IsReferenceAt(sourceCode, nameStart, Name, false) || Identifiers.IsTypeUseAt(sourceCode, nameStart, Name))
            return false;
        sourceCode = CodeText.ReplaceAt(sourceCode, nameStart, Name.Length, NewName);
        nameStart += NewName.Length;
        return true;
    }
}
