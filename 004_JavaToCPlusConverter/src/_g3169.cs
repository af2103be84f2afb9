using System.Collections.Generic;

/// <summary>
/// Classifies type names, Java or C++, as basic types.
/// </summary>
internal static class _g3169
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
    public static PrimitiveType _g3305(string typeName)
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
    public static bool _g3292(PrimitiveType basicType)
    {
        return basicType != PrimitiveType.None && basicType != PrimitiveType.String && basicType != PrimitiveType.Object && basicType != PrimitiveType.Date;
    }
}
