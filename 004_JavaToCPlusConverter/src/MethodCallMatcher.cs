using System.Collections.Generic;

/// <summary>
/// Decides whether a name found in converted code is a call of a declared method.
/// </summary>
internal static class MethodCallMatcher
{
    /// <summary>
    /// True when the name at position is a call of the method: a reference (ReferenceFinder, with
    /// classPath as the class the method is declared in) followed by its argument list, whose
    /// number of arguments fits the parameters (any number from the last one on for varargs, unless
    /// an overload without varargs of the class has as many parameters).
    /// typeArguments are those written before the '('; callEnd is just past the ')'.
    /// </summary>
    public static bool IsCall(string line, string name, int position, Scope scope, bool isStatic, string classPath,
        List<string> typeParameters, Dictionary<string, List<string>> typeParameterBounds, out string qualifier,
        out string typeArguments, string context, out int qualifierStart, out int callEnd, DeclaredMember signature,
        bool isStatement, CodeOrigin origin, List<ParameterInfo> parameters, List<string> parameterModifiers,
        List<string> parameterDefaultValues)
    {
        typeArguments = "";
        callEnd = -1;
        int nameEnd;
        if (!ReferenceFinder.IsReference(line, name, position, scope, isStatic, classPath, 0, -1, out qualifier, context,
                out qualifierStart, out nameEnd, isStatement, origin, true))
            return false;

        int open = TypeParser.FindCallOpenParenthesis(line, position, name, out typeArguments);
        int close = open < 0 ? -1 : BracketHelper.FindClosing(line, open);
        if (close < 0)
            return false;
        callEnd = close + 1;

        int parameterCount = parameters == null ? 0 : parameters.Count;
        int argumentCount = CodeText.SplitOutsideBrackets(line.Substring(open + 1, close - open - 1), ',', true).Length;
        // a call that an overload without variable arguments takes is no call of the varargs method
        if (signature != null && signature.IsVarArgs)
            return argumentCount >= parameterCount - 1 && !TypeRegistry.Instance.GetMethodInfos(classPath).Exists(m =>
                m.Name == signature.Name && !m.Signature.IsVarArgs && m.ParameterCount == argumentCount);
        return argumentCount == parameterCount;
    }
}
