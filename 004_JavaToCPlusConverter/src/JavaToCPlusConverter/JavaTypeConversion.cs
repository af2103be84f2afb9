/*
 * Maps Java type names used in declarations to C++ type names. TryParseDeclarationType splits
 * declaration text into a base identifier, an optional generic part and array brackets, and passes
 * only the base name to ConvertType. ConvertType tries the fixed javaTypeMap first, keeps double
 * and float, then asks NativeTypes and qualifies unqualified nested types with their outer type.
 * ReplaceJavaTypes applies the same fixed map across a whole code string, and IsValueLikeType
 * separately classifies a type name as described in its summary.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Windows.Forms;

namespace JavaToCPlusConverter
{
    // Java-related types handling:
    static partial class JavaTypeConversion
    {
        /// <summary>
        /// The keys are replaced as whole words through CodeText.ReplaceWord, one mapping at a time
        /// in dictionary order. ConvertType uses the same table for exact-name lookups.
        /// </summary>
        private static readonly Dictionary<string, string> javaTypeMap = new Dictionary<string, string> { { "boolean", "bool" }, { "char", "TangibleCoreTempChar" }, { "byte", "TangibleCoreTempSignedChar" }, { "short", "TangibleCoreTempShort" }, { "int", "TangibleCoreTempInt" }, { "long", "TangibleCoreTempLong" } };
        public static string ReplaceJavaTypes(string code)
        {
            foreach (KeyValuePair<string, string> mapping in javaTypeMap)
            {
                code = CodeText.ReplaceWord(code, mapping.Key, mapping.Value, true);
            }

            return code;
        }

        /// <summary>
        /// Returns true for types matched by the first check, for OptionalInt, OptionalLong and
        /// OptionalDouble, for any std type, for the CppTypeForms.OptionalTypeName type or a name ending in "." plus
        /// it, for Map.Entry and the three lookups on a None type, and for every basic type other
        /// than String and Object.
        /// </summary>
        public static bool IsValueLikeType(string typeName)
        {
            // This set is checked against the name as given, before "::" is rewritten to ".".
            if (StackAllocationTypes.Contains(typeName))
            {
                return true;
            }

            // After this, "std::vector" becomes "std.vector" and matches the "std." check, and
            // "java::util::OptionalInt" matches the full Java name.
            typeName = typeName.Replace("::", ".");

            if (typeName == "OptionalInt" || typeName == "java.util.OptionalInt")
            {
                return true;
            }
            else if (typeName == "OptionalLong" || typeName == "java.util.OptionalLong")
            {
                return true;
            }
            else if (typeName == "OptionalDouble" || typeName == "java.util.OptionalDouble")
            {
                return true;
            }
            else if (StringHelper.StartsWith(typeName, "std."))
            {
                return true;
            }
            else if (typeName == CppTypeForms.OptionalTypeName || StringHelper.EndsWithText(typeName, "." + CppTypeForms.OptionalTypeName))
            {
                return true;
            }
            else
            {
                PrimitiveType basicType = BasicTypes.GetBasicType(typeName);

                switch (basicType)
                {
                    case PrimitiveType.String:
                        break;
                    // For a None type, only enums and interfaces known to TypeContext, the full
                    // name "java.util.Map.Entry" and value types from TypeRegistry count as
                    // value-like; a bare "Map.Entry" matches only if one of the lookups accepts
                    // it.
                    case PrimitiveType.None:
                        // then this is either an enum or an interface, or Map.Entry<K, V> or something like that:

                        if (TypeContext.Instance.IsEnumType(typeName) || TypeContext.Instance.IsInterfaceType(typeName))
                        {
                            return true;
                        }
                        else if (typeName == "java.util.Map.Entry")
                        {
                            return true;
                        }
                        else if (TypeRegistry.Instance.IsValueType(typeName))
                        {
                            return true;
                        }

                        break;
                    case PrimitiveType.Object:
                        break;
                    // Any basic type other than String, Object and None lands here, for example
                    // int or double.
                    default:
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns false when text does not start with an identifier, when a generic part is
        /// unclosed, or when the text after the type and generics neither starts with '[' nor with
        /// a space. For "List&lt;String&gt; names": javaType is "List", openPos 0 and closePos 7
        /// give genericPart "&lt;String&gt;", and remainder ends as " names" with arrayPart empty.
        /// </summary>
        public static bool TryParseDeclarationType(string text, out string javaType, out string convertedType, out string genericPart, out string convertedGenericPart, out string arrayPart, out string remainder)
        {
            convertedType = "";
            convertedGenericPart = "";
            arrayPart = "";
            remainder = "";
            genericPart = "";
            javaType = IdentifierHelper.GetIdentifierAt(text, 0);

            if (javaType.Length == 0)
            {
                return false;
            }

            remainder = text.Substring(javaType.Length);

            if (CodeText.StartsWithAt(remainder, 0, '<', true))
            {
                int openPos = CodeText.IndexOfOutsideStrings(remainder, '<', 0);

                if (openPos > -1)
                {
                    int closePos = BracketHelper.FindClosingAngleBracket(remainder, openPos);
                    if (closePos == -1)
                    {
                        // an unclosed generic part, e.g. "List<String x"
                        return false;
                    }
                    int genericLength = closePos - openPos + 1;
                    genericPart = remainder.Substring(openPos, genericLength);
                    convertedGenericPart = TemplateConverter.ConvertTemplateArguments(genericPart);

                    // A member access right after the closing '>' is appended, with its dot, to
                    // both generic strings and removed from remainder before the generic part
                    // itself is removed.
                    if (remainder.Length > closePos + 1 && remainder[closePos + 1] == '.')
                    {
                        // Will occur with something like List<String>.length, so handle that rare situation:

                        string member = TypeParser.GetOperandAfter(remainder, closePos + 1, PrecedenceLevel.UnaryOps);
                        convertedGenericPart = convertedGenericPart + "." + member;
                        genericPart = genericPart + "." + member;
                        remainder = remainder.Remove(closePos + 1, member.Length + 1);
                    }

                    // Removing the generic part lets any array brackets or the variable name
                    // follow the base type directly in remainder.
                    remainder = remainder.Remove(openPos, 1 + closePos - openPos);
                }
            }

            if (CodeText.StartsWithAt(remainder, 0, '[', true))
            {
                // every pair of brackets, as in "int[][] grid"
                while (CodeText.StartsWithAt(remainder, 0, '[', true))
                {
                    // For "int[][] grid", two passes collect arrayPart "[][]" and leave remainder
                    // " grid". No space check follows this loop.
                    int openBracketPos = remainder.IndexOf('[');
                    int closeBracketPos = BracketHelper.FindClosingSquareBracket(remainder, openBracketPos);

                    // An unclosed '[' stops the loop and keeps the text from that bracket in
                    // remainder; the method still returns true.
                    if (closeBracketPos == -1)
                    {
                        break;
                    }
                    arrayPart += remainder.Substring(openBracketPos, 1 + closeBracketPos - openBracketPos);
                    remainder = remainder.Substring(closeBracketPos + 1);
                }
            }
            else if (!StringHelper.StartsWithChar(remainder, ' '))
            {
                return false;
            }

            // Only the base identifier is converted here; the generic part was converted
            // separately by TemplateConverter.
            convertedType = ConvertType(javaType);

            return true;
        }

        /// <summary>
        /// The lookup order matters: fixed map, unchanged double and float, a non-empty NativeTypes
        /// result, then nested-type qualification only for names without a '.', where an outer
        /// qualifier "Outer" gives "Outer::Inner". Any other name is returned as it is.
        /// </summary>
        public static string ConvertType(string javaType)
        {
            // Map Java types to C++ types.

            if (javaTypeMap.TryGetValue(javaType, out string mappedType)) // convert Java-specific types, e.g. boolean to bool
            {
                return mappedType;
            }
            else if (javaType == "double" || javaType == "float")
            {
                return javaType;
            }

            string convertedType;
            string replacementType = NativeTypes.GetNativeType(javaType);

            if (replacementType.Length > 0)
            {
                convertedType = replacementType;
            }
            else if (javaType.IndexOf('.') == -1 && TypeRegistry.Instance.IsNestedType(javaType))
            {
                // convert a nested type:

                string outerType = CppTypeForms.GetOuterTypeQualifier(javaType, false, out bool isNested);

                if (isNested && outerType.Length > 0)
                {
                    convertedType = outerType + "::" + javaType;
                }
                else
                {
                    convertedType = javaType;
                }
            }
            else
            {
                convertedType = javaType;
            }

            // Only names that reach this point are recorded when App.SkipInitialization is set;
            // mapped names and double or float return earlier and are never added to
            // SampleTypeNames.
            if (App.SkipInitialization)
            {
                SampleTypeNames.Add(convertedType);
            }

            return convertedType;
        }
    }
}
