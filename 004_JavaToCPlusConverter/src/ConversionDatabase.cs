using System.Collections.Generic;

/// <summary>
/// What the conversion knows about the functions and variables of the code, by name, and the
/// comment texts it set aside.
/// </summary>
internal class ConversionDatabase
{
    public static readonly ConversionDatabase Instance = new ConversionDatabase();

    public readonly Dictionary<string, ConversionSpecifics> Functions = new Dictionary<string, ConversionSpecifics>();

    /// <summary>
    /// Puts the comments back: each token of conversions found in line is replaced by its text.
    /// </summary>
    public void convertComments(ref string line, Dictionary<string, string> conversions)
    {
        foreach (KeyValuePair<string, string> conversion in conversions)
        {
            if (line.Contains(conversion.Key))
            {
                line = line.Replace(conversion.Key, conversion.Value);
            }
        }
    }

    /// <summary>
    /// The recorded specifics of a function or variable of that name, or null.
    /// </summary>
    public ConversionSpecifics findFunctionSpecifics(string name)
    {
        return Functions.TryGetValue(name, out ConversionSpecifics specifics) ? specifics : null;
    }
}

internal class ConversionSpecifics
{
    public readonly ReturnTypeInfo returnTypeInfo;

    public ConversionSpecifics(ReturnTypeInfo returnTypeInfo)
    {
        this.returnTypeInfo = returnTypeInfo;
    }
}

/// <summary>
/// The C++ type of a function's result or a variable. A std::function type is a delegate type;
/// firstGenericArgument is set when the delegate's first type argument is also its return type.
/// </summary>
internal class ReturnTypeInfo
{
    public readonly string typeName;
    public readonly bool isDelegateType;
    public readonly bool firstGenericArgument;

    public ReturnTypeInfo(string typeName, bool firstGenericArgument)
    {
        this.typeName = typeName;
        this.firstGenericArgument = firstGenericArgument;
        isDelegateType = typeName.StartsWith("std::function<");
    }
}
