using System.Collections.Generic;

/// <summary>
/// Rewrites of Java expressions and parameter lists into C++.
/// </summary>
internal static class ConversionTransforms
{
    /// <summary>
    /// "new T[] {a, b}" (any number of "[]") becomes the brace list "{a, b}". Creations with a
    /// size, such as "new int[n]", are left as they are. lines and lineIndex give the line's
    /// place, which the rewrite does not need.
    /// </summary>
    public static void convertArrayCreationExpressions(ref string line, List<string> lines, int lineIndex)
    {
        int newIndex = -1;
        while ((newIndex = CodeText.IndexOfWord(line, Keywords.New, newIndex + 1, true)) > -1)
        {
            int index = newIndex + Keywords.New.Length;
            while (index < line.Length && char.IsWhiteSpace(line[index]))
            {
                index++;
            }
            string typeName = IdentifierHelper.GetIdentifierAt(line, index);
            if (typeName.Length == 0)
            {
                continue;
            }
            index += typeName.Length;
            if (index < line.Length && line[index] == '<')
            {
                int closeIndex = BracketHelper.FindClosingAngleBracket(line, index);
                if (closeIndex == -1)
                {
                    continue;
                }
                index = closeIndex + 1;
            }
            bool isArray = false;
            while (CodeText.NextNonSpaceChar(line, index) == '[')
            {
                int openIndex = line.IndexOf('[', index);
                int closeIndex = BracketHelper.FindClosingSquareBracket(line, openIndex);
                if (closeIndex == -1 || line.Substring(openIndex + 1, closeIndex - openIndex - 1).Trim().Length > 0)
                {
                    isArray = false;
                    break;
                }
                isArray = true;
                index = closeIndex + 1;
            }
            if (isArray && CodeText.NextNonSpaceChar(line, index) == '{')
            {
                line = line.Remove(newIndex, line.IndexOf('{', index) - newIndex);
            }
        }
    }

    /// <summary>
    /// Converts a Java parameter list to C++ declarations. A typed parameter gets its C++ type
    /// ("String s" gives "std::wstring s"); with isLambda an untyped one gets the placeholder type
    /// the lambda conversion later replaces from the delegate ("std::any x", or "void* x" when
    /// Object does not convert to std::any). parameterCount is the number of parameters, and each
    /// name is added to parameterNames when that list is given.
    /// </summary>
    public static string expandParameters(string parameterList, out int parameterCount, bool isMethodDeclaration, bool isHeader, string className, ref string trailingText, bool convertTypes, bool isLambda, int methodTokenCount, bool isVirtual, List<string> parameterNames)
    {
        string[] parameters = CodeText.SplitOutsideBrackets(parameterList, ',', true);
        parameterCount = parameters.Length;
        List<string> converted = new List<string>();
        foreach (string parameter in parameters)
        {
            string text = parameter.Trim();
            string name;
            if (isLambda && IdentifierHelper.GetIdentifierAt(text, 0) == text)
            {
                name = text;
                text = (Options.CppOptions.ConvertObjectToStdAny ? "std::any " : "void" + Globals.getPointerSymbol("*")) + name;
            }
            else
            {
                string declaration = text;
                if (!JavaToCPlusConverter.DeclarationParser.ParseParameter(ref declaration, out name, out string convertedType, out string arraySuffix, out string templateArguments, out string convertedTemplateArguments, out string typeName, out bool isVarArgs, out bool isFinal))
                {
                    name = "";
                }
                else if (convertTypes)
                {
                    text = convertedType + convertedTemplateArguments + " " + name + arraySuffix;
                }
            }
            if (parameterNames != null && name.Length > 0)
            {
                parameterNames.Add(name);
            }
            converted.Add(text);
        }
        return string.Join(", ", converted);
    }
}
