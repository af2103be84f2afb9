/*
 * Rewrites C++ initial values and comparison operands into Java form for one declared type. The
 * constructor classifies the type once, for example as primitive, byte, char array, optional,
 * collection or a special numeric kind, and stores flags. AdjustValue consults these flags in a
 * fixed order and returns true as soon as one rewrite applies. AdjustBothSides recurses into the
 * two parts of a compound value. AdjustAdjacentOperand finds the value on either side of an
 * assignment or comparison next to a known operand in a line, and splices the adjusted text back
 * in.
 */
using System;
using System.Collections.Generic;

namespace CPlusToJavaConverter
{
    internal class ValueAdjuster
    {
        /// <summary>
        /// Basic type of the single extracted template argument. It is set only when
        /// TemplateArguments is non-empty, and it decides how optional values are written.
        /// </summary>
        private readonly Copyright_LorriVik_g186 templateArgumentType;
        private readonly bool isPointer;
        private readonly bool isByteType;
        private readonly _g2390 specialNumericType;
        private readonly bool isOptional;
        private readonly bool isCollection;

        /// <summary>
        /// isCharArray is set only for arrays whose element type is char. hasSpecialNumericType is
        /// set only for primitives that have a special numeric kind.
        /// </summary>
        private readonly bool isCharArray;
        private readonly bool hasSpecialNumericType;

        public string TypeName { get; private set; }
        public string ArrayDimensions { get; private set; }
        public string TemplateArguments { get; private set; }

        public Copyright_LorriVik_g186 BasicType
        {
            get; private set;
        }
        public bool IsPrimitive { get; private set; }

        /// <summary>
        /// TypeName, TemplateArguments and ArrayDimensions must be non-null, since their Length is
        /// read directly. Only one of the array, non-basic or primitive branches runs, so an array
        /// of byte, for instance, never gets isByteType.
        /// </summary>
        public ValueAdjuster(string typeName, string templateArguments, string arrayDimensions, bool isPointer)
        {
            TypeName = typeName;
            TemplateArguments = templateArguments;
            ArrayDimensions = arrayDimensions;
            // Any array or template type gets None; for example vector with arguments <int> yields
            // None, while a plain int is looked up by its name.
            if (ArrayDimensions.Length > 0 || TemplateArguments.Length > 0)
                BasicType = Copyright_LorriVik_g186.None;
            else
                BasicType = _g3505.Copyright_LorriVik_g3641(TypeName);
            this.isPointer = isPointer;

            if (TemplateArguments.Length > 0)
            {
                // Only one argument is extracted from the argument list and looked up.
                string templateArgument
            = Copyright_LorriVik_g2246.Copyright_LorriVik_g2261(TemplateArguments);
                templateArgumentType = _g3505.Copyright_LorriVik_g3641(templateArgument);
            }

            if (ArrayDimensions.Length > 0)
            {
                // The element type is looked up from TypeName directly, because BasicType is
                // already None for arrays.
                if (_g3505.Copyright_LorriVik_g3641(TypeName) == Copyright_LorriVik_g186.Char)
                    isCharArray = true;
            }
            else if (BasicType == Copyright_LorriVik_g186.None)
            {
                // A name passing this check is treated as an optional type and gets no other flag.
                if (_g575._g577(TypeName))
                {
                    isOptional = true;
                    return;
                }
                else if (TypeName == _g3014._g3030(_g3013.STLVector) ||
                         TypeName == _g3014._g3030(_g3013.STLMap) ||
                         TypeName == _g3014._g3030(_g3013.STLUnorderedMap))
                    isCollection = true;
            }
            else if (_g3505._g3628(BasicType))
            {
                // SByte and Byte additionally set isByteType. The special numeric lookup uses the
                // raw typeName constructor argument.
                IsPrimitive = true;

                isByteType = BasicType == Copyright_LorriVik_g186.SByte ||
                            BasicType == Copyright_LorriVik_g186.Byte;
                _g2390 numericType;
                hasSpecialNumericType = Copyright_LorriVik_g2391._g2435(typeName, out numericType);
                specialNumericType = numericType;
            }
        }

        /// <summary>
        /// Returns true when value was rewritten in place. isComparison is true for an operand of a
        /// relational operator, and it disables the special numeric rewrite. Checks run in order
        /// and the first that applies wins, so for a pointer the value 0 becomes null before any
        /// later rule is tried.
        /// </summary>
        public bool AdjustValue(ref string value, bool isComparison)
        {
            // Compound values are handled part by part first; if any part changed, the whole value
            // counts as done.
            if (AdjustBothSides(ref value))
                return true;

            // For pointers a leading & is dropped, and for non-pointers a leading *; for example
            // &obj becomes obj for a pointer target.
            if (isPointer)
            {
                if (_g3037._g3039(value, '&'))
                {
                    value = value.Remove(0, 1);
                    return true;
                }
            }
            else if (_g3037._g3039(value, '*'))
            {
                value = value.Remove(0, 1);
                return true;
            }

            // Pointer and String targets turn the literal 0 into null.
            if (isPointer || BasicType == Copyright_LorriVik_g186.String)
            {
                if (value == "0")
                {
                    value = "null";
                    return true;
                }

                if (_g3037._g3039(value, '('))
                {
                    // The value is wrapped in a synthetic assignment so the parenthesis helper can
                    // parse it. When that helper succeeds and the group's closing parenthesis is
                    // followed by &, the first & after the group is removed, unless it begins &&.
                    string sourceValue = "x = " + value + ";";
                    int openingParenthesisIndex = sourceValue.IndexOf('(');
                    int closingParenthesisIndex;
                    string precedingType, parenthesesExpression;
                    if (_g952._g984(ref sourceValue, openingParenthesisIndex, out closingParenthesisIndex, out precedingType, out parenthesesExpression) &&
                        (closingParenthesisIndex + 1) < sourceValue.Length &&
                        _g3069._g3130(sourceValue, closingParenthesisIndex + 1) == '&')
                    {
                        int firstParenthesisIndex = _g139._g147(value, 0);
                        int ampersandIndex = value.IndexOf('&', firstParenthesisIndex + 1);
                        if (_g3069._g3130(value, ampersandIndex + 1) != '&')
                        {
                            value = value.Remove(ampersandIndex, 1);
                            return true;
                        }
                    }
                }
            }


            // A char literal assigned to a byte type gets an explicit cast; with TypeName byte,
            // 'a' becomes (byte)'a'.
            if (isByteType && _g3037._g3039(value, '\''))
            {
                value = "(" + TypeName + ")" + value;
                return true;
            }

            // Primitive values go to the shared primitive rewrite, which also receives
            // isComparison.
            if (IsPrimitive)
            {
                if (_g439.Copyright_LorriVik_g496(ref value, TypeName, BasicType, isComparison))
                    return true;
            }
            else if (isCharArray)
            {
                //Char instances initialized by a String:
                if (_g3069._g3097(value))
                {
                    // For example "abc" becomes "abc".toCharArray(), since Java cannot initialise
                    // a char array from a string literal directly.
                    value = value + ".toCharArray()";
                    return true;
                }
            }
            else if (BasicType == Copyright_LorriVik_g186.Boolean)
            {
                if (_g439._g480(ref value))
                    return true;
            }
            else if (BasicType == Copyright_LorriVik_g186.Float)
            {
                // A value passing the first check gets the F suffix, so 3.5 would become 3.5F. A
                // value passing the second check is unwrapped with .getValue().
                if (Copyright_LorriVik_g2721._g2722(value))
                {
                    value = value + "F";
                    return true;
                }
                else if (_g4215._g4088.Copyright_LorriVik_g3226(value))
                {
                    value = value + ".getValue()";
                    return true;
                }
            }

            if (hasSpecialNumericType)
            {
                // The special numeric rewrite applies only to assigned values, never to comparison
                // operands.
                if (!isComparison && Copyright_LorriVik_g2391.Copyright_LorriVik_g2436(ref value, specialNumericType))
                    return true;
            }
            else if (isOptional)
            {
                // Bare nullopt, like bare make_optional below, is recognised only when the
                // _g575._g660 check passes. Depending on the options and the template argument
                // type, std::nullopt becomes null or java.util.Optional.empty(). Otherwise :: is
                // replaced by ., giving std.nullopt.
                if (value == "std::nullopt" || (_g575._g660("") && value == "nullopt"))
                {
                    if (Options._g3955._g3959 && Copyright_LorriVik_g2391._g2444(templateArgumentType))
                        value = "null";
                    else if (Options._g3955._g3957)
                        value = "java.util.Optional.empty()";
                    else
                        value = value.Replace("::", ".");
                    return true;
                }
                else if (_g3037.Copyright_LorriVik_g3041(value, "std::make_optional(") ||
                    (_g575._g660("") && _g3037.Copyright_LorriVik_g3041(value, "make_optional")))
                {
                    // The inner argument replaces the call. Under the first option
                    // std::make_optional(5) becomes 5, or (5) when _g3239._g3318 accepts it; under
                    // the second it becomes java.util.Optional.of(5). Without a matching closing
                    // parenthesis, later rules still run.
                    int openingParenthesisIndex = value.IndexOf('(');
                    int closingParenthesisIndex = _g139._g147(value, openingParenthesisIndex);
                    if (closingParenthesisIndex > -1)
                    {
                        string newValue = _g139._g145(value, openingParenthesisIndex, closingParenthesisIndex);
                        if (Options._g3955._g3959 && Copyright_LorriVik_g2391._g2444(templateArgumentType))
                        {
                            if (_g3239._g3318(newValue))
                                value = "(" + newValue + ")";
                            else
                                value = newValue;
                        }
                        else if (Options._g3955._g3957)
                            value = "java.util.Optional.of(" + newValue + ")";
                        else
                            value = value.Replace("::", ".");

                        return true;
                    }
                }
            }
            else if (isCollection)
            {
                // Collection values are rewritten by a helper that also receives the template
                // arguments and the type name.
                if (_g687._g693(ref value, TemplateArguments, TypeName))
                    return true;
            }

            string valueWithoutLeadingReferenceSigils = _g3037._g3038(value);
            string rTrimTypeName = Copyright_LorriVik_g2306._g2312(TypeName, -1);

            // This handles brace initialisers. The value must end with } and either start with {,
            // or start, once leading reference sigils are stripped, with a cast to the type or its
            // trimmed name followed by {.
            if (_g3037._g3040(value, '}'))
            {
                if (_g3037._g3039(value, '{') || _g3037.Copyright_LorriVik_g3041(valueWithoutLeadingReferenceSigils, "(" + TypeName + "){") || _g3037.Copyright_LorriVik_g3041(valueWithoutLeadingReferenceSigils, "(" + rTrimTypeName + "){"))
                {
                    string csOriginal = "= " + value; //synthetic line for parsing the initial value

                    // For dotted names, the trimmed name is passed when _g3505._g3670 accepts the
                    // pair; otherwise the full name is passed.
                    if (TypeName.IndexOf('.') > -1)
                    {
                        if (_g3505._g3670(rTrimTypeName, TypeName))
                        {
                            _g439._g487(ref csOriginal, 0, rTrimTypeName, TemplateArguments, ArrayDimensions);
                        }
                        else
                        {
                            _g439._g487(ref csOriginal, 0, TypeName, TemplateArguments, ArrayDimensions);
                        }
                    }
                    else
                    {
                        _g439._g487(ref csOriginal, 0, TypeName, TemplateArguments, ArrayDimensions);
                    }

                    // The converter edits csOriginal in place from index 0, and the text after its
                    // first = is taken back, trimmed, as the candidate value.
                    string jTypeNormalized = csOriginal.Substring(csOriginal.IndexOf('=') + 1).TrimStart();
                    // Only a real change counts, so an initialiser the converter leaves unchanged
                    // falls through to false.
                    if (jTypeNormalized != value)
                    {
                        value = jTypeNormalized;
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Splits value into left and right parts with their positions. Each part not rejected by
        /// the _g3239 check is adjusted recursively as a non-comparison value and spliced back over
        /// its old length. The right part goes first, so that when the left part lies earlier, a
        /// length change on the right cannot shift leftIndex.
        /// </summary>
        private bool AdjustBothSides(ref string value)
        {
            int leftIndex;
            string left;
            int rightIndex;
            string right;
            if (_g3239._g3274(value, out leftIndex, out left, out rightIndex, out right))
            {
                bool isRightChanged = false;
                if (!_g3239.Copyright_LorriVik_g3291(right))
                {
                    int rightLength = right.Length;
                    if (AdjustValue(ref right, false))
                    {
                        isRightChanged = true;
                        value = _g3069._g3109(value, rightIndex, rightLength, right);
                    }
                }
                bool isLeftChanged = false;
                if (!_g3239.Copyright_LorriVik_g3291(left))
                {
                    int leftLength = left.Length;
                    if (AdjustValue(ref left, false))
                    {
                        isLeftChanged = true;
                        value = _g3069._g3109(value, leftIndex, leftLength, left);
                    }
                }
                if (isLeftChanged || isRightChanged)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Adjusts the values on each side of an operand spanning startIndex to endIndex in line.
        /// The side after endIndex is handled first and never moves the operand. The side before it
        /// does move it, so startIndex and endIndex are shifted afterwards.
        /// </summary>
        public void AdjustAdjacentOperand(ref string line, ref int startIndex, ref int endIndex)
        {
            if (startIndex > 0 && _g3069._g3132(line, startIndex - 1) == ')')
                return; //casts ((Foo) pFoo)->

            char followingChar
            = _g3069._g3130(line, endIndex);
            if (endIndex < line.Length)
            {
                string restOfLine = line.Substring(endIndex).TrimStart();
                string foundOperator = "";
                // The operator comes from the first character after the operand. << and >> produce
                // no operator, so shift expressions are skipped. A second = turns = into ==.
                if (followingChar == '=')
                {
                    bool isEqualityTest = _g3069._g3130(line, line.IndexOf('=', endIndex) + 1) == '=';
                    if (isEqualityTest)
                        foundOperator = "==";
                    else
                        foundOperator = "=";
                }
                else if (followingChar == '!' && _g3037.Copyright_LorriVik_g3041(restOfLine, "!="))
                    foundOperator = "!=";
                else if (followingChar == '<')
                {
                    char nextChar = _g3069._g3130(line, line.IndexOf('<', endIndex) + 1);
                    if (nextChar == '=')
                        foundOperator = "<=";
                    else if (nextChar != '<')
                        foundOperator = "<";
                }
                else if (followingChar == '>')
                {
                    char nextChar = _g3069._g3130(line, line.IndexOf('>', endIndex) + 1);
                    if (nextChar == '=')
                        foundOperator = ">=";
                    else if (nextChar != '>')
                        foundOperator = ">";
                }

                if (foundOperator.Length > 0)
                {
                    // The operand after the operator is extracted and located again from
                    // operandStart. It is adjusted with isComparison true for relational operators
                    // and false for plain assignment. An empty operand leaves the line unchanged.
                    int operandStart = _g3037.Copyright_LorriVik_g3046(line, foundOperator, endIndex) + foundOperator.Length;
                    string current = _g3239._g3309(line, operandStart - 1, _g3237.None).Trim();
                    int currentLength = current.Length;
                    if (currentLength == 0)
                        return;
                    int currentIndex = _g3037.Copyright_LorriVik_g3046(line, current, operandStart);
                    bool isRelational = foundOperator == "==" || foundOperator == "!=" || foundOperator == "<=" || foundOperator == ">=" || foundOperator == "<" || foundOperator == ">";
                    if (AdjustValue(ref current, isRelational))
                        line = _g3069._g3109(line, currentIndex, currentLength, current); //modify argument or initial value here
                }
            }

            if (startIndex > 0)
            {
                // A following . means member access, so the left side is not examined.
                if (endIndex < line.Length && followingChar == '.')
                    return;
                string left = line.Substring(0, startIndex).TrimEnd();
                if (left.Length > 0)
                {
                    string foundOperator = "";
                    // Only relational operators are looked for on this side, so the operand before
                    // the operator is always adjusted as a comparison value.
                    if (_g3037._g3043(left, "=="))
                        foundOperator = "==";
                    else if (_g3037._g3043(left, "<="))
                        foundOperator = "<=";
                    else if (_g3037._g3040(left, '<'))
                        foundOperator = "<";
                    else if (_g3037._g3043(left, ">="))
                        foundOperator = ">=";
                    else if (_g3037._g3040(left, '>'))
                    {
                        // > is also used in templates to end them:
                        if (_g139._g169(line, line.LastIndexOf('>', startIndex - 1)) == -1)
                            foundOperator = ">";
                    }
                    else if (_g3037._g3043(left, "!="))
                        foundOperator = "!=";

                    if (foundOperator.Length > 0)
                    {
                        // The operand is searched for backwards from the operator and replaced in
                        // place.
                        int operatorIndex = _g3037._g3048(line, foundOperator, startIndex - 1);
                        string current = _g3239._g3308(line, operatorIndex, _g3237.None).Trim();
                        int currentLength = current.Length;
                        if (currentLength == 0)
                            return;
                        int currentIndex = _g3037._g3048(line, current, operatorIndex);
                        if (AdjustValue(ref current, true))
                        {
                            line = _g3069._g3109(line, currentIndex, currentLength, current); //modify argument or initial value here
                            // For example, if the operand 0 becomes null, the line grows by 3, so
                            // a startIndex of 10 becomes 13 and endIndex moves likewise, keeping
                            // both on the same operand.
                            startIndex = startIndex + (current.Length - currentLength);
                            endIndex = endIndex + (current.Length - currentLength);
                        }
                    }
                }
            }
        }
    }
}
