/*
 * Classifies a declared type (name, generic arguments, array suffix) once, in the constructor,
 * into flags such as optional, vector, map, string, primitive or functional, and then rewrites
 * value text so it fits that type. TryConvertValue is the central rewrite: it first lets
 * TryConvertConditionalParts split a ternary and convert each branch by calling back into
 * TryConvertValue, and then tries null, optional casts, diamond generics, container values and
 * functional-interface names in a fixed order. ConvertComparisonOperands finds an operator right
 * or left of the span between startPos and endPos, takes the operand on the other side and passes
 * it to TryConvertValue with a comparison flag. All properties and flags are set only in the
 * constructor, so later calls never change the classification.
 */
using System;
using System.Collections.Concurrent;
using System.Windows.Forms;

namespace JavaToCPlusConverter
{
    /// <summary>
    /// A helper class to convert a type in a local declaration statement using initializer braces.
    /// </summary>
    internal class DeclaredTypeInfo
    {
        public string TypeName { get; private set; }
        public string ArraySuffix { get; private set; }
        public string GenericArguments { get; private set; }
        /// <summary>
        /// BasicType is PrimitiveType.None whenever there is an array suffix or generic arguments,
        /// so "int" with suffix "[]" is not treated as a basic type.
        /// </summary>
        public PrimitiveType BasicType { get; private set; }

        /// <summary>
        /// These three flags are set only when ArraySuffix is empty, and they choose which branch
        /// of TryConvertValue handles a value.
        /// </summary>
        private readonly bool isVector;
        private readonly bool isMap;
        private readonly bool isString;

        public bool IsPrimitive { get; private set; }
        /// <summary>
        /// Set only when TypeName is exactly "std::optional" and generic arguments are present.
        /// </summary>
        public bool IsOptional { get; private set; }
        public bool IsFunctionalType { get; private set; }
        /// <summary>
        /// The Functional* properties stay null unless IsFunctionalType is set; TryConvertValue
        /// reads them only in that case.
        /// </summary>
        public string FunctionalName { get; private set; }
        public string FunctionalReturnType { get; private set; }
        public string FunctionalParameters { get; private set; }
        public string FunctionalArguments { get; private set; }

        public DeclaredTypeInfo(string typeName, string genericArguments, string arraySuffix)
        {
            // The array-to-vector conversion runs before the properties are assigned, so the
            // stored TypeName, GenericArguments and ArraySuffix, and every check below, see the
            // converted form. arraySuffix must not be null, since its Length is read.
            if (Options.CppOptions.ConvertArraysToVectors && arraySuffix.Length > 0)
            {
                CppTypeForms.ConvertArrayToVector(ref arraySuffix, ref typeName, ref genericArguments);
            }

            TypeName = typeName;
            GenericArguments = genericArguments;
            ArraySuffix = arraySuffix;

            // A BasicTypes lookup is made only for a bare name without brackets or generics.
            if (ArraySuffix.Length > 0 || GenericArguments.Length > 0)
            {
                BasicType = PrimitiveType.None;
            }
            else
            {
                BasicType = BasicTypes.GetBasicType(TypeName);
            }

            // All classification below applies only to non-array types; for an array type every
            // flag stays false.
            if (ArraySuffix.Length == 0)
            {
                // see if the type is of a char or a string

                if (BasicType == PrimitiveType.String)
                {
                    isString = true;
                }
                else if (BasicTypes.IsPrimitive(BasicType))
                {
                    IsPrimitive = true;
                }
                else if (GenericArguments.Length > 0 && BasicType == PrimitiveType.None)
                {
                    // see if NativeType<> replacement is a vector, map, or optional:

                    if (TypeName == "std::optional")
                    {
                        IsOptional = true;
                    }
                    else if (TypeName == "std::vector")
                    {
                        isVector = true;
                    }
                    else if (TypeName == "std::map" || TypeName == "std::unordered_map")
                    {
                        isMap = true;
                    }
                }

                // see if the type is for an unusual functional type, which requires a different API call

                if (Options.JavaToCPlusOptions.FunctionalInterfacesToFunctionPointers && FunctionalInterfaces.TryGetSignature(TypeName, out string functionalName, out string returnType, out string parameters))
                {
                    IsFunctionalType = true;
                    FunctionalName = functionalName;
                    FunctionalReturnType = returnType;
                    FunctionalParameters = parameters;

                    // An all-whitespace parameter list gives empty arguments, so the generated
                    // lambda calls the target with "()".
                    if (parameters.Trim().Length == 0)
                    {
                        FunctionalArguments = "";
                    }
                    else
                    {
                        string arguments = "";
                        // Splitting only at commas outside brackets keeps a parameter such as
                        // "std::map<int, int> m" as one entry. Each trimmed entry goes through
                        // IdentifierHelper.GetParameterName, and the results are joined with ", ".
                        string[] parameterList = CodeText.SplitOutsideBrackets(parameters, ',', false);

                        for (int i = 0; i < parameterList.Length; i++)
                        {
                            if (i > 0)
                            {
                                arguments += ", ";
                            }

                            string argument = IdentifierHelper.GetParameterName(parameterList[i].Trim());

                            arguments += argument;
                        }

                        FunctionalArguments = arguments;
                    }
                }
            }
        }

        /// <summary>
        /// Returns true if value was converted.</summary>
        public bool TryConvertValue(ref string value, bool isComparison)
        {
            // If either branch of a ternary converts, the whole value counts as converted and no
            // later check runs.
            if (TryConvertConditionalParts(ref value))
            {
                return true;
            }

            // For this value, an optional becomes std::nullopt and any other std:: type becomes a
            // default-constructed value. For example, TypeName "std::vector" with GenericArguments
            // "<int>" gives "std::vector<int>()", which is skipped inside comparisons. An optional,
            // a string or a value of a basic type (a wrapper type not held as an optional: 0 or
            // false) is rewritten even in a comparison.
            if (value == Keywords.Null)
            {
                if (IsOptional)
                {
                    value = "std::nullopt";

                    return true;
                }
                else if (isString || IsPrimitive)
                {
                    value = CppTypeForms.GetDefaultValue(BasicType);

                    return true;
                }
                else if (!isComparison && StringHelper.StartsWith(TypeName, "std::"))
                {
                    value = TypeName + GenericArguments + "()";
                    return true;
                }
            }

            // The cast rewrites apply only to types without generic arguments. For TypeName "int",
            // "static_cast<std::optional<int>>(x)" becomes "static_cast<int>(x)": closePos finds
            // the first ">>", and the text after it, "(x)", is kept.
            if (GenericArguments.Length == 0)
            {
                if (StringHelper.StartsWith(value, "static_cast<std::optional<" + TypeName + ">>"))
                {
                    // convert to the plain type in the cast (probably for a ternary conditional expression):

                    int closePos = StringHelper.IndexOf(value, ">>");
                    value = "static_cast<" + TypeName + ">" + value.Substring(closePos + ">>".Length);
                    return true;
                }
                else if (StringHelper.StartsWith(value, "std::any_cast<std::optional<" + TypeName + ">>"))
                {
                    // same as above but for the any_cast operator<std::optional<Type>>(...)

                    int closePos = StringHelper.IndexOf(value, ">>");
                    value = "std::any_cast<" + TypeName + ">" + value.Substring(closePos + ">>".Length);
                    return true;
                }
            }

            // For TypeName "std::vector" with GenericArguments "<int>", "std::vector <>()" first
            // becomes "std::vector<>()" and then "std::vector<int>()". Only the first diamond
            // outside strings is examined, and it is left alone when it lies inside round
            // brackets, such as within a call's arguments.
            if (GenericArguments.Length > 0 && value.IndexOf('<') > -1)
            {
                value = CodeText.ReplaceWord(value, TypeName + " <>", TypeName + "<>", true);
                int diamondPos = CodeText.IndexOfOutsideStrings(value, "<>", 0);

                if (diamondPos > -1 && !BracketHelper.IsInsideBrackets(value, diamondPos, BracketType.Round))
                {
                    value = CodeText.ReplaceWord(value, "<>", GenericArguments, true);
                    TypeReplacements.Apply(ref value, false);
                    return true;
                }
            }

            // The container and functional branches exclude each other, so a vector or map type
            // never reaches the functional wrapping.
            if (isVector)
            {
                if (NativeTypes.TryConvertVectorValue(ref value, TypeName, GenericArguments))
                {
                    return true;
                }
            }
            else if (isMap)
            {
                if (NativeTypes.TryConvertMapValue(ref value, TypeName, GenericArguments))
                {
                    return true;
                }
            }
            else if (IsFunctionalType)
            {
                // A value starting with "(" or "[" is left as it is. Any other value is taken as a
                // callable name and wrapped. With parameters "int a, int b", arguments "a, b" and
                // a return type, "max" becomes "[&] (int a, int b) { return max(a, b); }".
                if (!StringHelper.StartsWith(value, "(") && !StringHelper.StartsWith(value, "["))
                {
                    if (FunctionalReturnType.Length > 0)
                    {
                        // convert it to a lambda expression:  

                        value = "[&] (" + FunctionalParameters + ") { return " + value + "(" + FunctionalArguments + "); }";
                    }
                    else
                    {
                        // it's a Runnable:

                        value = "[&] (" + FunctionalParameters + ") { " + value + "(" + FunctionalArguments + "); }";
                    }

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Literal branches are skipped. Each other branch is converted with isComparison false, so
        /// a null branch of a std:: type becomes a default-constructed value. A nested ternary
        /// inside a branch is split again through the recursive call. The second branch is replaced
        /// first, so when secondPos lies after firstPos the length change does not move firstPos.
        /// </summary>
        private bool TryConvertConditionalParts(ref string code)
        {
            if (TypeParser.TryGetConditionalParts(code, out int firstPos, out string firstPart, out int secondPos, out string secondPart))
            {
                bool secondConverted = false;

                if (!TypeParser.IsLiteral(secondPart))
                {
                    // The length is saved before the call because TryConvertValue rewrites
                    // secondPart through ref, and ReplaceAt needs the span of the old text.
                    int originalLength = secondPart.Length;

                    if (TryConvertValue(ref secondPart, false))
                    {
                        secondConverted = true;

                        code = CodeText.ReplaceAt(code, secondPos, originalLength, secondPart);
                    }
                }

                bool firstConverted = false;

                if (!TypeParser.IsLiteral(firstPart))
                {
                    int originalLength = firstPart.Length;

                    if (TryConvertValue(ref firstPart, false))
                    {
                        firstConverted = true;

                        code = CodeText.ReplaceAt(code, firstPos, originalLength, firstPart);
                    }
                }

                if (firstConverted || secondConverted)
                {
                    return true;
                }
            }

            return false;
        }

        // For an expression such as set.get(n) == null, convert the right side to std::optional<type>{}.
        // or for an expression such as null == set.get(n), convert the left side to std::optional<type>{}.
        // PRE: startPos is either -1 or points to a position within the string.
        // POST: converts a code syntax right or left of the comparison if it is consistent with the type 'this'.
        public void ConvertComparisonOperands(ref string code, ref int startPos, ref int endPos)
        {
            // A ')' just before the span makes the method return at once, so neither side is
            // converted.
            if (startPos > 0 && CodeText.PreviousNonSpaceChar(code, startPos - 1) == ')')
            {
                //expected case;
                return;
            }

            // nextChar is read before endPos is bounds-checked; it is used below only when endPos
            // lies inside code.
            char nextChar = CodeText.NextNonSpaceChar(code, endPos);
            if (endPos < code.Length)
            {
                string rest = code.Substring(endPos).TrimStart();
                string rightOperator = "";

                // The character after the first '=' past endPos tells "==" from a plain assignment
                // "=". An assignment is still converted, but with isComparison false.
                if (nextChar == '=')
                {
                    int afterEqualsPos = code.IndexOf('=', endPos) + 1;

                    if (CodeText.NextNonSpaceChar(code, afterEqualsPos) == '=')
                    {
                        rightOperator = "==";
                    }
                    else
                    {
                        rightOperator = "=";
                    }
                }
                else if (nextChar == '!' && StringHelper.StartsWith(rest, "!="))
                {
                    rightOperator = "!=";
                }
                else if (nextChar == '<')
                {
                    // A second '<' (or '>' below) marks a shift or stream operator, which leaves
                    // rightOperator empty, so nothing on the right is converted.
                    int afterLessPos = code.IndexOf('<', endPos) + 1;
                    char afterLess = CodeText.NextNonSpaceChar(code, afterLessPos);

                    if (afterLess == '=')
                    {
                        rightOperator = "<=";
                    }
                    else if (afterLess != '<') // not <<
                    {
                        rightOperator = "<";
                    }
                }
                else if (nextChar == '>')
                {
                    int afterGreaterPos = code.IndexOf('>', endPos) + 1;
                    char afterGreater = CodeText.NextNonSpaceChar(code, afterGreaterPos);

                    if (afterGreater == '=')
                    {
                        rightOperator = ">=";
                    }
                    else if (afterGreater != '>') // not >>
                    {
                        rightOperator = ">";
                    }
                }

                if (rightOperator.Length > 0)
                {
                    // operandStart is the index just past the operator. The operand is trimmed,
                    // and its real position is found by searching for its text from operandStart,
                    // which skips any leading spaces.
                    int operandStart = StringHelper.IndexOf(code, rightOperator, endPos) + rightOperator.Length;
                    string rightOperand = TypeParser.GetOperandAfter(code, operandStart - 1, PrecedenceLevel.None).Trim();
                    int rightOperandLength = rightOperand.Length;

                    if (rightOperandLength == 0)
                    {
                        return; // anti-crash
                    }

                    int rightOperandPos = StringHelper.IndexOf(code, rightOperand, operandStart);
                    // isComparison is false only for "=", the one assignment operator found here.
                    bool isComparison = rightOperator == "==" || rightOperator == "!=" || rightOperator == "<=" || rightOperator == ">=" || rightOperator == "<" || rightOperator == ">";

                    if (TryConvertValue(ref rightOperand, isComparison))
                    {
                        code = CodeText.ReplaceAt(code, rightOperandPos, rightOperandLength, rightOperand);
                    }
                }
            }

            // The left side is examined only when startPos > 0. A '.' right after the span marks a
            // member access on the span, and the left side is then skipped.
            if (startPos > 0)
            {
                if (endPos < code.Length && nextChar == '.')
                {
                    return;
                }

                string before = code.Substring(0, startPos).TrimEnd();

                if (before.Length > 0)
                {
                    string leftOperator = "";

                    if (StringHelper.EndsWithText(before, "=="))
                    {
                        leftOperator = "==";
                    }
                    else if (StringHelper.EndsWithText(before, "<="))
                    {
                        leftOperator = "<=";
                    }
                    else if (StringHelper.EndsWithChar(before, '<'))
                    {
                        leftOperator = "<";
                    }
                    else if (StringHelper.EndsWithText(before, ">="))
                    {
                        leftOperator = ">=";
                    }
                    else if (StringHelper.EndsWithChar(before, '>'))
                    {
                        // A trailing '>' that closes an angle bracket, as in "std::vector<int>",
                        // is a template bracket rather than an operator; only when no matching '<'
                        // is found is it taken as greater-than.
                        int openPos = BracketHelper.FindOpeningAngleBracket(code, code.LastIndexOf('>', startPos - 1));

                        if (openPos == -1)
                        {
                            leftOperator = ">";
                        }
                    }
                    else if (StringHelper.EndsWithText(before, "!="))
                    {
                        leftOperator = "!=";
                    }

                    if (leftOperator.Length > 0)
                    {
                        int operatorPos = StringHelper.LastIndexOf(code, leftOperator, startPos - 1);
                        string leftOperand = TypeParser.GetOperandBefore(code, operatorPos, PrecedenceLevel.None).Trim();
                        int leftOperandLength = leftOperand.Length;

                        if (leftOperandLength == 0)
                        {
                            return; // anti-crash
                        }

                        // The operand is located by searching backward from the operator, so the
                        // nearest earlier occurrence of its text is replaced.
                        int leftOperandPos = StringHelper.LastIndexOf(code, leftOperand, operatorPos);

                        // Every left operator found here is a comparison, so the flag is always
                        // true on this side.
                        if (TryConvertValue(ref leftOperand, true))
                        {
                            code = CodeText.ReplaceAt(code, leftOperandPos, leftOperandLength, leftOperand);
                            // Both span ends move by the change in length so they still bound the
                            // same text. For example, "null" (4 characters) becoming
                            // "std::nullopt" (12) shifts both by 8.
                            startPos += leftOperand.Length - leftOperandLength;
                            endPos += leftOperand.Length - leftOperandLength;
                        }
                    }
                }
            }
        }
    }
}
