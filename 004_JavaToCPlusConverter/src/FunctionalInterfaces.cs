/*
 * Maps the primitive java.util.function interfaces and Runnable to the fixed C++ signature of
 * their single method, with Java long written as "long long"; TryGetSignature strips a package
 * prefix and looks the bare name up in the table.
 */
using System.Collections.Generic;

/// <summary>
/// The java.util.function interfaces whose signature is fixed by their name.
/// </summary>
internal static class FunctionalInterfaces
{
    // name: method, return type ("" for void), parameters
    private static readonly Dictionary<string, string[]> functionalTypes = new Dictionary<string, string[]>
    {
        { "Runnable", new[] { "run", "", "" } },
        { "BooleanSupplier", new[] { "getAsBoolean", "bool", "" } },
        { "IntSupplier", new[] { "getAsInt", "int", "" } },
        { "LongSupplier", new[] { "getAsLong", "long long", "" } },
        { "DoubleSupplier", new[] { "getAsDouble", "double", "" } },
        { "IntConsumer", new[] { "accept", "", "int value" } },
        { "LongConsumer", new[] { "accept", "", "long long value" } },
        { "DoubleConsumer", new[] { "accept", "", "double value" } },
        { "IntPredicate", new[] { "test", "bool", "int value" } },
        { "LongPredicate", new[] { "test", "bool", "long long value" } },
        { "DoublePredicate", new[] { "test", "bool", "double value" } },
        { "IntUnaryOperator", new[] { "applyAsInt", "int", "int operand" } },
        { "LongUnaryOperator", new[] { "applyAsLong", "long long", "long long operand" } },
        { "DoubleUnaryOperator", new[] { "applyAsDouble", "double", "double operand" } },
        { "IntBinaryOperator", new[] { "applyAsInt", "int", "int left, int right" } },
        { "LongBinaryOperator", new[] { "applyAsLong", "long long", "long long left, long long right" } },
        { "DoubleBinaryOperator", new[] { "applyAsDouble", "double", "double left, double right" } }
    };

    /// <summary>
    /// True for a functional interface of that name (with or without "java.util.function." or
    /// "java.lang."), giving its method name, C++ return type ("" for void) and parameter list.
    /// </summary>
    public static bool TryGetSignature(string typeName, out string functionalName, out string returnType, out string parameters)
    {
        string name = typeName;
        // Prefixes come in Java dotted form and in the C++ "::" form, so
        // "java::util::function::IntPredicate" becomes "IntPredicate" and yields "test", "bool"
        // and "int value".
        foreach (string package in new[] { "java.util.function.", "java.lang.", "java::util::function::", "java::lang::" })
        {
            if (name.StartsWith(package))
            {
                name = name.Substring(package.Length);
            }
        }
        // The lookup is exact and case-sensitive, so a name carrying type arguments or an unlisted
        // interface such as "Supplier" finds nothing.
        if (functionalTypes.TryGetValue(name, out string[] signature))
        {
            functionalName = signature[0];
            returnType = signature[1];
            parameters = signature[2];
            return true;
        }
        // These empty strings match Runnable's own return type and parameters, so callers must go
        // by the returned bool, not by the out values.
        functionalName = "";
        returnType = "";
        parameters = "";
        return false;
    }
}
