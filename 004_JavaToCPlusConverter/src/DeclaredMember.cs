using System.Collections.Generic;

/// <summary>
/// A member declared in the code being converted: its name, where it is declared and, for a
/// method, its parameters.
/// </summary>
internal class DeclaredMember
{
    public readonly string Name;

    // The first and last line of the declaration.
    public readonly int StartLine;
    public readonly int EndLine;

    public readonly bool IsStatic;

    // A method whose last parameter takes a variable number of arguments.
    public readonly bool IsVarArgs;

    public readonly List<ArgumentOrParameterType> Parameters;

    // A private member: nothing outside its class uses the name, so it can always be renamed.
    public bool IsPrivate;

    // The name the member gets in C++ (its own name unless renamed).
    public string NewName { get; private set; }

    public DeclaredMember(string name, int startLine, int endLine, bool isStatic, bool isVarArgs, List<ArgumentOrParameterType> parameters)
    {
        NewName = name;
        Name = name;
        StartLine = startLine;
        EndLine = endLine;
        IsStatic = isStatic;
        IsVarArgs = isVarArgs;
        Parameters = parameters;
    }

    public void SetNewName(string newName)
    {
        NewName = newName;
    }

    /// <summary>
    /// Renames a member that shares its name with a method, with the conflict renaming tag of the
    /// options (as TypeSearch names it).
    /// </summary>
    public void RenameWithConflictTag()
    {
        SetNewName(Options.Naming.GetMemberName(Name, IsPrivate ? IdentifierKind.PrivateField : IdentifierKind.NonPrivateField));
    }
}

/// <summary>
/// A method or field of a type in the code being converted.
/// </summary>
internal class DeclaredMethodOrField : DeclaredMember
{
    // Set on two overloads whose parameters differ at some position: true when one of them is
    // static and the other is not, so a call cannot be told apart by its parameter types alone.
    public bool OverloadsDifferInStatic { get; private set; }

    // Members whose name is fixed by other code: one overriding a base class method, one
    // implementing an interface method, and one declared outside the code being converted.
    public bool IsOverride;
    public bool ImplementsInterfaceMethod;
    public bool IsExternal;

    public DeclaredMethodOrField(string name, int startLine, int endLine, bool isStatic, bool isVarArgs, List<ArgumentOrParameterType> parameters)
        : base(name, startLine, endLine, isStatic, isVarArgs, parameters)
    {
    }

    public void SetOverloadsDifferInStatic(bool differInStatic)
    {
        OverloadsDifferInStatic = differInStatic;
    }
}

/// <summary>
/// A constant (static final field) of a type in the code being converted.
/// </summary>
internal class DeclaredConstant : DeclaredMember
{
    public DeclaredConstant(string name, int startLine, int endLine)
        : base(name, startLine, endLine, true, false, null)
    {
    }
}
