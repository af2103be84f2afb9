/*
 * Turns source delegate and parameter syntax into C++ text. ConvertAccess maps an access keyword
 * to a C++ access specifier. ConvertDelegateCreation rewrites an addressof expression, either bare
 * or wrapped in a New of the matching delegate type, into a capturing lambda or a std::bind call.
 * ParseParameter splits one parameter declaration into its passing mode, name, converted type and
 * flags. The delegate rewrite reads the current method and class scopes, so its result depends on
 * those being set for the code being converted.
 */
using System.Collections.Generic;

static class DelegateConverter
{
    /// <summary>
    /// Keys must match exactly, since the dictionary uses the default case-sensitive string
    /// comparer. Both Friend forms are mapped onto the nearest C++ specifier.
    /// </summary>
    static readonly Dictionary<string, string> accessModifiers =
    new Dictionary<string, string>
    {
        {Keywords.Public, "public" },
        {Keywords.Private, "private" },
        {Keywords.Friend, "public" },
        {Keywords.Protected, "protected" },
        {Keywords.Protected + " " + Keywords.Friend, "protected" }
    };

    public static string ConvertAccess(string access)
    {
        // An empty access string means no modifier was written, and it becomes public. Any
        // unrecognised string also falls back to public below.
        if (access.Length == 0)
            return "public";

        string result;
        if (accessModifiers.TryGetValue(access, out result))
            return result;

        return "public";
    }

    public static string ConvertDelegateCreation(string expression, bool useLambda, string delegateType, string parameters, bool isFunction, List<ParameterDeclaration> parameterList, string typeArguments)
    {
        // The bare and fully qualified EventHandler names are compared without case, with :: read
        // as a dot. Both are rewritten to System::EventHandler, in the type and as a whole word in
        // the expression, so the New check below compares the same spelling.
        if (TextSearch.EqualsIgnoreCase(delegateType, "EventHandler") ||
            TextSearch.EqualsIgnoreCase(delegateType.Replace("::", "."), "System.EventHandler"))
        {
            delegateType = "System::EventHandler";
            expression = TextSearch.ReplaceWord(expression, "EventHandler", "System::EventHandler", false, false);
        }

        var trimmed = expression.Trim();
        var isNewDelegate = false;
        // A New form counts only when its type name equals the delegate type, directly or after
        // TypeNames.Normalize, and is followed by the type arguments and (addressof. Anything else
        // is returned unchanged unless it starts with addressof itself.
        if (StringUtils.StartsWithText(trimmed, "new "))
        {
            // Skips "new " in the trimmed expression to read the type name.
            int start = "new".Length + 1;
            string typeName = ExpressionParser.ReadQualifiedName(trimmed.Substring(start), 0);

            if (typeName == delegateType || TypeNames.Normalize(typeName) == TypeNames.Normalize(delegateType))
                if (TextSearch.MatchesAt(trimmed, 0, "new " + typeName + typeArguments + "(addressof ", false, false, false))
                    isNewDelegate = true;
        }
        if (isNewDelegate || TextSearch.MatchesAt(trimmed, 0, "addressof ", false, false, false))
        {
            // The index is searched in the untrimmed expression, so leading spaces don't shift the
            // name read after the keyword.
            int addressOfIndex = TextSearch.IndexOfWord(expression, "addressof", 0, false, false);
            var target = ExpressionParser.ReadQualifiedName(expression.Substring(addressOfIndex + "addressof".Length), 0);

            bool isQualified; string methodName; string qualifier;
            // The split is at the last dot. For obj.Inner.Run, methodName is Run and qualifier is
            // obj.Inner.
            int dotIndex = target.LastIndexOf('.');
            if (dotIndex > -1)
            {
                isQualified = true;
                methodName = target.Substring(dotIndex + 1);
                qualifier = target.Substring(0, dotIndex);
            }
            else
            {
                isQualified = false;
                methodName = target;
                qualifier = "";
            }

            // The lambda captures by reference and forwards its parameters to the target. A
            // function adds return, so the lambda yields the target's value.
            if (useLambda)
            {
                string lambdaParameters; string lambdaArguments;
                ParameterListBuilder.BuildLambdaParameters(SignatureParser.ParseParameters(parameters), parameterList, typeArguments, out lambdaParameters, out lambdaArguments);
                return "[&] (" + lambdaParameters + ") { " + (isFunction ? "return " : "") + target + "(" + lambdaArguments + "); }";
            }

            MethodDeclaration method;
            // A failed lookup leaves method null. Shared methods, and code outside any class, come
            // back as the plain target name with no object to bind.
            MethodScope.Current.TryGetMethod(target, out method);
            var currentClass = ClassScope.Current.GetClassName();
            if (currentClass.Length == 0 || method != null && method.IsShared)
                return target;

            string className; string instance;
            // Unqualified targets, this-qualified targets and unknown methods bind to the current
            // class through this. Otherwise the declaring class and the written qualifier are
            // used.
            if (!isQualified || qualifier == "this" || method == null)
            {
                className = currentClass;
                instance = "this";
            }
            else
            {
                className = method.ClassName;
                instance = qualifier;
            }

            var placeholders = "";
            // One placeholder is added per declared parameter, numbered from 1. Example: a known
            // two-parameter method Foo of class Bar, written as obj.Foo, gives
            // std::bind(&Bar::Foo, obj, std::placeholders::_1, std::placeholders::_2).
            if (method != null && method.ParameterCount > 0 && method.Parameters != null)
                for (int index = 0; index < method.Parameters.Count; index++)
                {
                    if (index > 0)
                        placeholders += ", ";
                    placeholders += "std::placeholders::_" + (index + 1);
                }

            return "std::bind(&" + className + "::" + methodName + ", " + instance + (placeholders.Length > 0 ? ", " + placeholders : "") + ")";
        }

        // An expression that is not an addressof form passes through unchanged.
        return expression;
    }

    public static void ParseParameter(string declaration, out string passingMode, out string name, out string type, out string arraySuffix, out bool isOptional, out bool isParamArray, out string comments, out string attributes, string methodKey, out string originalType)
    {
        attributes = "";
        arraySuffix = "";
        comments = "";

        declaration = declaration.Trim();

        // A declaration counts as a tuple when it has a parenthesis and Keywords.As followed by a
        // space and an opening parenthesis. A tuple is recorded as a conversion issue and skips
        // attribute and array-suffix extraction.
        bool isTuple = declaration.IndexOf('(') > -1 && TextSearch.IndexOfWord(declaration, Keywords.As + " (", 0, false, true) > -1;
        if (isTuple)
            ConversionNotes.Add(ConversionIssue.TupleParameter);

        if (!isTuple)
            AttributeParser.ExtractAttributes(ref declaration, out attributes, out comments, true, -1, -1);

        if (TextSearch.IndexOfKeyword(declaration, Keywords.Optional + " ", 0, true) > -1)
        {
            isOptional = true;
            declaration = TextSearch.ReplaceKeyword(declaration, Keywords.Optional + " ", "", false, false, true);

            // The default value after '=' is cut off, and only the declaration part is kept.
            int equalsIndex = declaration.IndexOf('=');
            if (equalsIndex > 0)
                declaration = declaration.Substring(0, equalsIndex).Trim();
        }
        else
            isOptional = false;

        if (TextSearch.IndexOfKeyword(declaration, Keywords.ParamArray, 0, true) > -1)
        {
            isParamArray = true;
            declaration = TextSearch.ReplaceKeyword(declaration, Keywords.ParamArray + " ", "", false, false, true);
        }
        else
            isParamArray = false;

        // Adding ByVal when no passing keyword is written makes parts[0] a passing keyword and
        // parts[1] the name. The indexing below relies on that.
        if (!TextSearch.MatchesAt(declaration, 0, Keywords.ByRef, false, false, true)
            && !TextSearch.MatchesAt(declaration, 0, Keywords.ByVal, false, false, true))
            declaration = Keywords.ByVal + " " + declaration;

        if (!isTuple)
            ArrayDeclarations.ExtractArraySuffix(ref declaration, out arraySuffix, "");

        var parts = TextSearch.SplitOutsideBrackets(declaration, ' ', false);

        // A method key registered with OutParameters gives out, even when ByRef was written.
        if (methodKey.Length > 0 && OutParameters.IsOutParameter(methodKey))
            passingMode = "out";
        else if (parts[0].Trim() == Keywords.ByRef)
            passingMode = "ref";
        else
            passingMode = "";

        // Four parts means keyword, name, As and type. For example, ByRef x As Integer gives name
        // x and the mapped Integer type. With fewer parts, as in ByVal x, the type defaults to
        // std::any or Object depending on the option, and originalType repeats that choice.
        if (parts.Length == 4)
        {
            name = parts[1].Trim();
            originalType = parts[3].Trim();
            type = TypeMapper.ConvertType(originalType);
        }
        else
        {
            name = parts[1].Trim();

            if (Options.Instance.UseStdAny)
                type = "std::any";
            else
                type = "Object";

            originalType = type;
        }
    }
}
