using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Classifies type names, Java or C++, as basic types.
/// </summary>
internal static class BasicTypes
{
    private static readonly Dictionary<string, PrimitiveType> basicTypes = new Dictionary<string, PrimitiveType>
    {
        { "int", PrimitiveType.Int }, { "Integer", PrimitiveType.Int }, { "TangibleCoreTempInt", PrimitiveType.Int }, { "int32_t", PrimitiveType.Int },
        { "long", PrimitiveType.Long }, { "Long", PrimitiveType.Long }, { "TangibleCoreTempLong", PrimitiveType.Long }, { "long long", PrimitiveType.Long }, { "int64_t", PrimitiveType.Long },
        { "short", PrimitiveType.Short }, { "Short", PrimitiveType.Short }, { "TangibleCoreTempShort", PrimitiveType.Short }, { "int16_t", PrimitiveType.Short },
        { "byte", PrimitiveType.SByte }, { "Byte", PrimitiveType.SByte }, { "TangibleCoreTempSignedChar", PrimitiveType.SByte }, { "signed char", PrimitiveType.SByte }, { "int8_t", PrimitiveType.SByte },
        { "double", PrimitiveType.Double }, { "Double", PrimitiveType.Double },
        { "float", PrimitiveType.Float }, { "Float", PrimitiveType.Float },
        { "char", PrimitiveType.Char }, { "Character", PrimitiveType.Char }, { "wchar_t", PrimitiveType.Char },
        { "boolean", PrimitiveType.Boolean }, { "Boolean", PrimitiveType.Boolean }, { "bool", PrimitiveType.Boolean },
        { "String", PrimitiveType.String }, { "std::wstring", PrimitiveType.String }, { "std::string", PrimitiveType.String },
        { "Object", PrimitiveType.Object }, { "std::any", PrimitiveType.Object }
    };

    /// <summary>
    /// The basic type a name stands for ("java.lang." and "std::" forms included), or None.
    /// </summary>
    public static PrimitiveType GetBasicType(string typeName)
    {
        string name = typeName.Trim();
        if (name.StartsWith("java.lang."))
        {
            name = name.Substring("java.lang.".Length);
        }
        return basicTypes.TryGetValue(name, out PrimitiveType basicType) ? basicType : PrimitiveType.None;
    }

    /// <summary>
    /// True for the value types: numbers, characters and booleans.
    /// </summary>
    public static bool IsPrimitive(PrimitiveType basicType)
    {
        return basicType != PrimitiveType.None && basicType != PrimitiveType.String && basicType != PrimitiveType.Object && basicType != PrimitiveType.Date;
    }

    // Java's widening primitive conversions: a type converts to any type further along its row
    // (byte, short, int, long, float, double; char joins at int). The unsigned types join where
    // their values fit.
    private static readonly Dictionary<PrimitiveType, PrimitiveType[]> widenings = new Dictionary<PrimitiveType, PrimitiveType[]>
    {
        { PrimitiveType.SByte, new[] { PrimitiveType.Short, PrimitiveType.Int, PrimitiveType.Long, PrimitiveType.Float, PrimitiveType.Double } },
        { PrimitiveType.Byte, new[] { PrimitiveType.Short, PrimitiveType.UnsignedShort, PrimitiveType.Int, PrimitiveType.UnsignedInt, PrimitiveType.Long, PrimitiveType.UnsignedLong, PrimitiveType.Float, PrimitiveType.Double } },
        { PrimitiveType.Short, new[] { PrimitiveType.Int, PrimitiveType.Long, PrimitiveType.Float, PrimitiveType.Double } },
        { PrimitiveType.Char, new[] { PrimitiveType.Int, PrimitiveType.Long, PrimitiveType.Float, PrimitiveType.Double } },
        { PrimitiveType.UnsignedShort, new[] { PrimitiveType.Int, PrimitiveType.UnsignedInt, PrimitiveType.Long, PrimitiveType.UnsignedLong, PrimitiveType.Float, PrimitiveType.Double } },
        { PrimitiveType.Int, new[] { PrimitiveType.Long, PrimitiveType.Float, PrimitiveType.Double } },
        { PrimitiveType.UnsignedInt, new[] { PrimitiveType.Long, PrimitiveType.UnsignedLong, PrimitiveType.Float, PrimitiveType.Double } },
        { PrimitiveType.Long, new[] { PrimitiveType.Float, PrimitiveType.Double } },
        { PrimitiveType.UnsignedLong, new[] { PrimitiveType.Float, PrimitiveType.Double } },
        { PrimitiveType.Float, new[] { PrimitiveType.Double } }
    };

    /// <summary>
    /// True when a value of type actual converts to expected without a cast (the same type
    /// included).
    /// </summary>
    public static bool AcceptsWithoutCast(PrimitiveType expected, PrimitiveType actual)
    {
        return expected == actual || (widenings.TryGetValue(actual, out PrimitiveType[] wider) && System.Array.IndexOf(wider, expected) > -1);
    }

    /// <summary>
    /// The narrower of two basic types: the one that converts to the other (second when neither does).
    /// </summary>
    public static PrimitiveType GetNarrower(PrimitiveType first, PrimitiveType second)
    {
        return AcceptsWithoutCast(second, first) ? first : second;
    }

    /// <summary>
    /// True for the basic types that have no Java wrapper class, so they are not taken as an
    /// Object.
    /// </summary>
    public static bool HasNoJavaWrapper(PrimitiveType basicType)
    {
        return basicType == PrimitiveType.Decimal || basicType == PrimitiveType.UnsignedShort || basicType == PrimitiveType.UnsignedInt || basicType == PrimitiveType.UnsignedLong;
    }

    /// <summary>
    /// The type of an argument when it shows in the converted expression: a variable of the
    /// current scope, a created array or vector ("new int[3]", "new int[] {1, 2}", "std::vector&lt;int&gt;(3)"), or
    /// a call of a method of the unit (its converted return type).
    /// </summary>
    public static bool TryGetExpressionType(string expression, out string typeName, out string typeArguments, out string arraySuffix, bool allowPointers, bool javaTypes)
    {
        typeName = typeArguments = arraySuffix = "";
        string text = expression.Trim();
        JavaToCPlusConverter.VariableInfo variable = JavaToCPlusConverter.VariableScope.Current.FindVariable(text);
        if (variable != null)
        {
            TypeParser.SplitType(variable.Type.TypeString + variable.Type.TemplateArguments, out typeName, out typeArguments, out arraySuffix);
            return typeName.Length > 0;
        }
        string name = IdentifierHelper.GetIdentifierAt(text, 0);
        int open = text.IndexOf('(');
        foreach (ConvertedMethodInfo method in TypeRegistry.Instance.MethodInfos.Values.SelectMany(m => m).Where(m => m.Name == name))
        {
            if (open == name.Length && BracketHelper.FindClosing(text, open) == text.Length - 1 && method.GetConvertedReturnType(text, out typeName, out typeArguments, out arraySuffix))
            {
                TypeParser.SplitType(typeName + typeArguments + arraySuffix, out typeName, out typeArguments, out arraySuffix);
                return true;
            }
        }
        System.Text.RegularExpressions.Match created = System.Text.RegularExpressions.Regex.Match(text,
            @"^(?:new\s+([\w:]+)\s*(\[[^\]]*\])\s*(\{.*\})?$|(std::vector)\s*(<.*>)\s*[({])");
        if (!created.Success)
            return false;
        typeName = created.Groups[1].Success && created.Groups[1].Length > 0 ? created.Groups[1].Value : created.Groups[4].Value;
        typeArguments = created.Groups[5].Value;
        arraySuffix = created.Groups[2].Success && created.Groups[2].Length > 0 ? "[]" : "";
        return true;
    }

    /// <summary>
    /// True for a nullable wrapper, whose value has the type of its first type argument.
    /// </summary>
    public static bool IsNullableWrapper(string typeName)
    {
        return typeName == "Nullable" || typeName == "System.Nullable";
    }

    /// <summary>
    /// True when qualifiedName is name qualified: "java.util.List" and "List".
    /// </summary>
    public static bool IsQualifiedName(string name, string qualifiedName)
    {
        return qualifiedName.EndsWith("." + name);
    }
}
