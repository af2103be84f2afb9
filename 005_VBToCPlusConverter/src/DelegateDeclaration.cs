/*
 * Holds what was read from one delegate declaration: its name, source line index, whether it
 * returns a value, its return type, its total and optional parameter counts, and the parsed
 * parameters.
 */
using System.Collections.Generic;

sealed class DelegateDeclaration : DeclarationInfo
{
    public readonly bool IsFunction;
    public string Name { get; private set; }

    public readonly string ReturnType;
    /// <summary>
    /// Both counts are stored as given and are not derived from Parameters.
    /// </summary>
    public readonly int ParameterCount;
    public readonly int OptionalParameterCount;
    public readonly List<ParameterDeclaration> Parameters;

    public int LineIndex { get; private set; }

    public DelegateDeclaration(string name, int lineIndex, bool isFunction, string returnType, int parameterCount, int optionalParameterCount, List<ParameterDeclaration> parameters)
    {
        Name = name;
        LineIndex = lineIndex;
        IsFunction = isFunction;
        ReturnType = returnType;
        ParameterCount = parameterCount;
        OptionalParameterCount = optionalParameterCount;
        Parameters = parameters;
    }
}
