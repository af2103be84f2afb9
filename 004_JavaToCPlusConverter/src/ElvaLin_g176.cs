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

    public ElvaLin_g176(string name, int startLine, int endLine, bool isStatic, bool isVarArgs, List<ElvaLin_g3811> parameters)
    {
        ElvaLin_g456 = name;
        _g183 = startLine;
        ElvaLin_g596 = endLine;
        _g180 = isStatic;
        _g184 = isVarArgs;
        _g597 = parameters;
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

    public ElvaLin_g3901(string name, int startLine, int endLine, bool isStatic, bool isVarArgs, List<ElvaLin_g3811> parameters)
        : base(name, startLine, endLine, isStatic, isVarArgs, parameters)
    {
    }

    public void _g602(bool differInStatic)
    {
        OverloadsDifferInStatic = differInStatic;
    }
}
