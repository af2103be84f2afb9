/// <summary>
/// A declared name of the code being converted (a variable, parameter or field): where it is
/// declared and how references to it are qualified.
/// </summary>
internal abstract class CSharpNode
{
    public string Name { get; private set; }

    public bool IsStatic { get; private set; }

    public bool IsField { get; private set; }

    public bool IsGlobal { get; private set; }

    public bool IsFinal { get; private set; }

    /// <summary>
    /// The class the name is declared in ("" for none).
    /// </summary>
    public string ClassName { get; private set; }

    /// <summary>
    /// 0 for a member, the block depth for a local variable.
    /// </summary>
    public int NestingDepth { get; private set; }

    /// <summary>
    /// The class through which references to the name are found.
    /// </summary>
    public string ReferenceClassName { get; protected set; }

    /// <summary>
    /// Where the declaration starts and ends in the code; references to a local name are only
    /// looked for from its declaration on, and -1 as the end means to the end of the code.
    /// </summary>
    public int DeclarationStart { get; set; }

    public int DeclarationEnd { get; set; } = -1;

    /// <summary>
    /// The method or class the name belongs to; null for a member.
    /// </summary>
    public CSharpNode OwnerNode { get; set; }

    /// <summary>
    /// The declaration this one hides (the same name in an enclosing scope), or null.
    /// </summary>
    public CSharpNode Parent { get; set; }

    protected CSharpNode(string name, bool isStatic, bool isField, bool isGlobal, bool isFinal, string className, int nestingDepth)
    {
        Name = name;
        IsStatic = isStatic;
        IsField = isField;
        IsGlobal = isGlobal;
        IsFinal = isFinal;
        ClassName = className ?? "";
        NestingDepth = nestingDepth;
        ReferenceClassName = "";
    }

    /// <summary>
    /// The declared type of the name: its type name, type arguments and array suffix.
    /// </summary>
    public abstract bool GetDeclaration(string code, bool isStatement, out string typeName, out string typeArguments,
        out string arraySuffix, bool isMember = false);

    /// <summary>
    /// The type of the name as converted: its type name, type arguments and array suffix.
    /// </summary>
    public abstract bool GetConvertedCode(string code, out string typeName, out string typeArguments,
        out string arraySuffix, bool forHeader = false);
}
