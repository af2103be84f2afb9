using System.Collections.Generic;
using JavaToCSharpConverter.FindReplace;

/// <summary>
/// A method as TypeSearch records it: with the C++ name it is given ("" when it keeps its name)
/// and the naming conflict that gave it.
/// </summary>
internal partial class ConvertedMethodInfo
{
    /// <summary>
    /// The C++ name ("" when it keeps its name): the name its calls are qualified and recorded by.
    /// </summary>
    public string NewName
    {
        get { return DeclaringTypeName; }
    }

    public NameConflict Conflict { get; private set; }

    /// <summary>
    /// The declaring type without its qualification ("Inner" for "Outer.Inner").
    /// </summary>
    public string SimpleTypeName
    {
        get { return TypeParser.GetLastNamePart(ClassName); }
    }

    public ConvertedMethodInfo(string name, string typeName, bool isStatic, string returnTypeName, string returnTypeArguments,
            string returnArraySuffix, bool isOrdinaryMethod, bool isConstructor, bool hasStaticKeyword, NameConflict conflict,
            int parameterCount, int minimumParameterCount, List<ParameterInfo> parameters, bool hasParameterArray,
            string javaReturnType, string newName, bool needsRename, bool isNonVirtual, bool isAbstract)
        : this(name, typeName, isStatic, returnTypeName, returnTypeArguments, returnArraySuffix, false, false, isConstructor,
            MethodOrigin.Declared, 0, 0, parameters, true, javaReturnType, newName ?? "", isAbstract, false, false)
    {
        Conflict = conflict;
    }

    public void RenameMethodCalls(ref string sourceCode, string fileName, bool noTextErase, List<string> nameSpacesInFile)
    {
        if (NewName.Length > 0)
            sourceCode = Identifiers.RenameReferences(sourceCode, Name, NewName, true);
    }

    public void RenameOuterClassMethodCalls(ref string sourceCode, string fileName, string outerClassKey, int level, bool noTextErase, List<string> nameSpacesInFile)
    {
        if (NewName.Length > 0)
            sourceCode = Identifiers.RenameReferences(sourceCode, Name, NewName, true);
    }

    /// <summary>
    /// Renames the call whose name starts at nameStart; nameStart is moved to the end of the new
    /// name. False when the method keeps its name or there is no call of it there.
    /// </summary>
    public bool RenameQualifiedCall(ref string sourceCode, string fileName, ref int nameStart, bool noTextErase, List<string> nameSpacesInFile)
    {
        if (NewName.Length == 0 || !Identifiers.IsReferenceAt(sourceCode, nameStart, Name, true))
            return false;
        sourceCode = CodeText.ReplaceAt(sourceCode, nameStart, Name.Length, NewName);
        nameStart += NewName.Length;
        return true;
    }

    /// <summary>
    /// A renamed constructor renames the calls of its class name ("Name(" not after "new").
    /// </summary>
    public bool RenameConstructorCall(ref string sourceCode, string fileName, bool noTextErase, List<string> nameSpacesInFile)
    {
        if (!IsConstructor || NewName.Length == 0)
            return false;
        string renamed = Identifiers.RenameReferences(sourceCode, Name, NewName, true);
        bool changed = renamed != sourceCode;
        sourceCode = renamed;
        return changed;
    }

    public bool RenameBaseConstructorCall(ref string sourceCode, string fileName, string baseClassKey, bool noTextErase, int baseCallIndex, List<string> nameSpacesInFile)
    {
        // "base(" keeps its name; only a renamed base constructor is called by its new name.
        if (!IsConstructor || NewName.Length == 0 || QualifiedClassName != baseClassKey && ClassName != baseClassKey)
            return false;
        sourceCode = CodeText.ReplaceAt(sourceCode, baseCallIndex, "base".Length, NewName);
        return true;
    }

    /// <summary>
    /// "new Type(" creates through a constructor: a renamed constructor renames the type there.
    /// A method named like the type is never called by a creation.
    /// </summary>
    public bool RenameCreation(ref string sourceCode, string fileName, string typeKey, int typeStart, bool noTextErase, List<string> nameSpacesInFile)
    {
        if (!IsConstructor || NewName.Length == 0)
            return false;
        int nameStart = typeStart;
        while (nameStart < sourceCode.Length && char.IsWhiteSpace(sourceCode[nameStart]))
            nameStart++;
        if (!Identifiers.IsReferenceAt(sourceCode, nameStart, Name, true))
            return false;
        sourceCode = CodeText.ReplaceAt(sourceCode, nameStart, Name.Length, NewName);
        return true;
    }
}
