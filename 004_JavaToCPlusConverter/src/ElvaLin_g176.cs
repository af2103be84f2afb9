using System.Collections.Generic;

/// <summary>
/// A member declared in the code being converted: its name, where it is declared and, for a
/// method, its parameters.
/// </summary>
internal class ElvaLin_g176
{
    public readonly string ElvaLin_g456;

    // The first and last line of the declaration.
    public readonly int _g183;
    public readonly int ElvaLin_g596;

    public readonly bool _g180;

    // A method whose last parameter takes a variable number of arguments.
    public readonly bool _g184;

    public readonly List<ElvaLin_g3811> _g597;

    // A private member: nothing outside its class uses the name, so it can always be renamed.
    public bool ElvaLin_g586;

    // The name the member gets in C++ (its own name unless renamed).
    public string NewName { get; private set; }

    public ElvaLin_g176(string name, int startLine, int endLine, bool isStatic, bool isVarArgs, List<ElvaLin_g3811> parameters)
    {
        NewName = name;
        ElvaLin_g456 = name;
        _g183 = startLine;
        ElvaLin_g596 = endLine;
        _g180 = isStatic;
        _g184 = isVarArgs;
        _g597 = parameters;
    }

    public void _g3909(string newName)
    {
        NewName = newName;
    }

    /// <summary>
    /// Renames a member that shares its name with a method, with the conflict renaming tag of the
    /// options (as TypeSearch names it).
    /// </summary>
    public void _g3908()
    {
        _g3909(Options.Naming.GetMemberName(ElvaLin_g456, ElvaLin_g586 ? IdentifierKind.PrivateField : IdentifierKind.NonPrivateField));
    }
}

/// <summary>
/// A method or field of a type in the code being converted.
/// </summary>
internal class ElvaLin_g3901 : ElvaLin_g176
{
    // Set on two overloads whose parameters differ at some position: true when one of them is
    // static and the other is not, so a call cannot be told apart by its parameter types alone.
    public bool OverloadsDifferInStatic { get; private set; }

    // Members whose name is fixed by other code: one overriding a base class method, one
    // implementing an interface method, and one declared outside the code being converted.
    public bool _g3904;
    public bool _g3905;
    public bool ElvaLin_g3906;

    public ElvaLin_g3901(string name, int startLine, int endLine, bool isStatic, bool isVarArgs, List<ElvaLin_g3811> parameters)
        : base(name, startLine, endLine, isStatic, isVarArgs, parameters)
    {
    }

    public void _g602(bool differInStatic)
    {
        OverloadsDifferInStatic = differInStatic;
    }
}

/// <summary>
/// A constant (static final field) of a type in the code being converted.
/// </summary>
internal class _g3925 : ElvaLin_g176
{
    public _g3925(string name, int startLine, int endLine)
        : base(name, startLine, endLine, true, false, null)
    {
    }
}
