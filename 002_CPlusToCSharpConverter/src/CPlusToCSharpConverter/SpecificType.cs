/*
 * Classifies one C++ type once, in the constructor, into flags: numeric, byte, char array,
 * optional, STL collection or enum. It then rewrites literal and expression text that is assigned
 * to, or compared with, a value of that type into its C# form. ConvertAroundOperators finds the
 * operand on each side of an assignment or comparison operator next to a typed expression in a
 * line, and passes it to ConvertValue. ConvertValue first recurses into split sub-expressions
 * through ConvertExpressionParts, then applies the first rule that matches the type. Changes come
 * back through bool results and ref parameters.
 */
namespace CPlusToCSharpConverter {
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// This class assists in converting special types that may be used in declarations,
    /// expressions, or casts.
    /// </summary>
    internal class SpecificType
    {
        public string TypeName { get; private set; }
        public string ArraySuffix { get; private set; }
        public string TemplateArguments { get; private set; }
        public PrimitiveType Primitive { get; private set; }

        public bool IsNumeric { get; private set; }

        private bool isDeclaration;
        private bool isStlCollection;
        private bool isCharArray;
        private bool isEnum;
        private bool isOptional;
        private bool isByte;

        public SpecificType(string typeName, string templateArguments, string arraySuffix, bool declaration)
        {
            TypeName = typeName;
            TemplateArguments = templateArguments;
            ArraySuffix = arraySuffix;

            // A type with an array suffix or template arguments is never treated as a primitive.
            // So int with suffix [3] gets Primitive None and skips the numeric rules.
            if (ArraySuffix.Length > 0 || TemplateArguments.Length > 0) {
                Primitive = PrimitiveType.None;
            }
            else {
                Primitive = TypeHelper.GetPrimitiveType(TypeName);
            }

            isDeclaration = declaration;

            if (ArraySuffix.Length > 0) {
                // The char check uses the bare type name because Primitive was forced to None
                // above.
                if (TypeHelper.GetPrimitiveType(TypeName) == PrimitiveType.Char) {
                    isCharArray = true;
                }
            }
            else {
                if (Primitive != default) {
                    if (TypeHelper.IsNumericType(Primitive)) {
                        // isByte is set only for numeric signed or unsigned byte primitives.
                        isByte = Primitive == PrimitiveType.SByte || Primitive == PrimitiveType.Byte;
                        IsNumeric = true;
                    }
                }
                else {
                    // The optional case needs a value-type argument, checked after the angle
                    // brackets are stripped. Because of the order of these checks, a matching
                    // optional type never also becomes a collection or an enum.
                    if (StdHelper.IsOptionalType(TypeName) && TemplateArguments.Length > 0 && TypeHelper.IsValueType(TemplateHelper.StripAngleBrackets(TemplateArguments))) {
                        isOptional = true;
                    }
                    else if (TypeName == StlTypes.GetTypeName(StlType.STLVector) || TypeName == StlTypes.GetTypeName(StlType.STLMap) || TypeName == StlTypes.GetTypeName(StlType.STLUnorderedMap)) {
                        isStlCollection = true;
                    }
                    else if (TemplateArguments.Length == 0 && ConversionSession.Current.IsEnumType(TypeName)) {
                        isEnum = true;
                    }
                }
            }
        }

        /// <summary>
        /// Replaces literal values of the type handled by this instance to match .NET.
        /// </summary>
        public bool ConvertValue(ref string value, bool isComparison)
        {
            // Composite expressions are handled first. If any split part changed, the whole value
            // is returned as converted and no rule below runs on it.
            if (ConvertExpressionParts(ref value)) {
                return true;
            }

            // In a declaration a leading & is dropped, so &obj becomes obj. Outside a declaration
            // a leading * is dropped instead.
            if (isDeclaration) //cast refers to declaration and not an expression
            {
                if (StringHelper.StartsWithChar(value, '&')) {
                    value = value.Remove(0, 1);
                    return true;
                }
            }
            else {
                if (StringHelper.StartsWithChar(value, '*')) {
                    value = value.Remove(0, 1);
                    return true;
                }
            }

            string compactValue, convertedTypeName;
            if (isDeclaration || Primitive == PrimitiveType.String) {
                // For declarations and strings, a literal 0 becomes null.
                if (value == "0") {
                    value = "null";
                    return true;
                }

                if (StringHelper.StartsWithChar(value, '(')) {
                    // The value is wrapped as a statement so CastParser can parse the cast at its
                    // first parenthesis. closeIndex then refers to the wrapped text, not to value.
                    string statement = "x = " + value + ";";
                    int openIndex = statement.IndexOf('(');
                    int closeIndex;
                    string castType, castExpression;
                    if (CastParser.TryParseCast(ref statement, openIndex, out closeIndex, out castType, out castExpression)) {
                        if (closeIndex + 1 < statement.Length) {
                            if (TextHelper.CharAt(statement, closeIndex + 1) == '&') //address of
                            {
                                //remove castless 'address of':
                                closeIndex = BracketHelper.FindClosingParenthesis(value, 0);
                                // The closing parenthesis is found again in value itself. The
                                // first & after it is removed unless it begins &&, so (Foo*)&bar
                                // becomes (Foo*)bar.
                                int ampersandIndex = value.IndexOf('&', closeIndex + 1);
                                if (TextHelper.CharAt(value, ampersandIndex + 1) != '&') {
                                    value = value.Remove(ampersandIndex, 1);
                                    return true;
                                }
                            }
                        }
                    }
                }
            }

            // A char literal for a byte type gets an explicit cast: 'a' becomes 'a' prefixed by
            // the type name in parentheses.
            if (isByte && StringHelper.StartsWithChar(value, '\'')) {
                value = "(" + TypeName + ")" + value;
                return true;
            }

            // From here at most one type-specific branch runs. A branch whose test fails falls
            // through to the brace-initializer handling below.
            if (IsNumeric)
            {
                if (LiteralConverter.ConvertNumeric(ref value, TypeName, Primitive, isComparison)) {
                    return true;
                }
            }
            else if (isCharArray) {
                if (TextHelper.IsStringLiteral(value)) {
                    value += ".ToCharArray()";
                    return true;
                }
            }
            else if (Primitive == PrimitiveType.Boolean) {
                if (LiteralConverter.ConvertBoolean(ref value)) {
                    return true;
                }
            }
            else if (Primitive == PrimitiveType.Float) {
                // Floating literals get the F suffix, so 1.5 becomes 1.5F. Expressions the session
                // judges to be double get a cast to TypeName instead.
                if (LiteralHelper.IsFloatingLiteral(value)) {
                    value += "F";
                    return true;
                }
                else if (ConversionSession.Current.IsDoubleExpression(value)) {
                    value = "(" + TypeName + ")" + value;
                    return true;
                }
            }
            else if (isOptional) {
                // The unqualified nullopt and make_optional forms are recognised only when the std
                // namespace is in use.
                if (value == "std::nullopt" || StdHelper.IsStdNamespaceUsed("") && value == "nullopt") {
                    value = "null";
                    return true;
                }

                if (StringHelper.StartsWithText(value, "std::make_optional(") || StdHelper.IsStdNamespaceUsed("") && StringHelper.StartsWithText(value, "make_optional")) {
                    int openIndex = value.IndexOf('(');
                    int closeIndex = BracketHelper.FindClosingParenthesis(value, openIndex);
                    // If no closing parenthesis is found, the value is left unchanged and falls
                    // through.
                    if (closeIndex > -1) {
                        var argument = BracketHelper.TextBetween(value, openIndex, closeIndex);
                        // make_optional(x) is unwrapped to x. Parentheses are kept around the
                        // argument when the helper says it needs them to stay grouped.
                        if (ExpressionHelper.NeedsParentheses(argument)) {
                            value = "(" + argument + ")";
                        }
                        else {
                            value = argument;
                        }

                        return true;
                    }
                }
            }
            else if (isStlCollection) {
                if (CollectionConverter.ConvertInitializer(ref value, TemplateArguments, TypeName)) {
                    return true;
                }
            }
            else if (isEnum && value != "0" && LiteralHelper.IsIntegerLiteral(value)) {
                value = "(" + TypeName + ")" + value;
                return true;
            }

            // Whitespace is removed so a spaced cast such as ( T ) { still matches the cast-prefix
            // test.
            compactValue = StringHelper.RemoveWhitespace(value);
            convertedTypeName = TypeNameConverter.Convert(TypeName, -1);
            if (StringHelper.EndsWithChar(value, '}')) {
                // A braced initializer, bare or preceded by a cast to the C++ or converted type
                // name, is passed to the initializer converter.
                if (StringHelper.StartsWithChar(value, '{') || StringHelper.StartsWithText(compactValue, "(" + TypeName + "){") || StringHelper.StartsWithText(compactValue, "(" + convertedTypeName + "){")) {
                    // The initializer converter works on assignment text, so the value is prefixed
                    // with = and the result is read back from after the first =.
                    string assignment = "= " + value;
                    // For dotted names, the converted name is used when the helper reports it as
                    // the same type.
                    if (TypeName.IndexOf('.') > -1) {
                        if (TypeHelper.IsSameType(convertedTypeName, TypeName)) {
                            LiteralConverter.ConvertInitializer(ref assignment, 0, convertedTypeName, TemplateArguments, ArraySuffix);
                        }
                        else {
                            LiteralConverter.ConvertInitializer(ref assignment, 0, TypeName, TemplateArguments, ArraySuffix);
                        }
                    }
                    else {
                        LiteralConverter.ConvertInitializer(ref assignment, 0, TypeName, TemplateArguments, ArraySuffix);
                    }

                    string convertedValue = assignment.Substring(assignment.IndexOf('=') + 1).TrimStart();
                    // A result identical to the input counts as no conversion, so the method
                    // returns false.
                    if (convertedValue != value) {
                        value = convertedValue;
                        return true;
                    }
                }
            }

            return false;
        }

        private bool ConvertExpressionParts(ref string value)
        {
            string first;
            int firstIndex, secondIndex;
            string second;
            // TrySplitExpression yields two parts with their start indices. Each non-empty part is
            // converted recursively with isComparison false.
            if (ExpressionHelper.TrySplitExpression(value, out firstIndex, out first, out secondIndex, out second)) {
                bool converted = false;
                if (!ExpressionHelper.IsEmpty(second)) {
                    // The original length is kept so ReplaceAt swaps exactly the old text. The
                    // second part is replaced before the first, so if it lies later in value, the
                    // first part's index still points at the same text.
                    int secondLength = second.Length;
                    if (ConvertValue(ref second, false)) {
                        converted = true;
                        value = TextHelper.ReplaceAt(value, secondIndex, secondLength, second);
                    }
                }

                if (!ExpressionHelper.IsEmpty(first)) {
                    int firstLength = first.Length;
                    if (ConvertValue(ref first, false)) {
                        converted = true;
                        value = TextHelper.ReplaceAt(value, firstIndex, firstLength, first);
                    }
                }

                // Returns true if either part changed, even when the other did not.
                if (converted) {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// This method covers both relational comparisons and assignments within an expression.
        /// </summary>
        public void ConvertAroundOperators(ref string line, ref int expressionStart, ref int expressionEnd)
        {
            // Nothing is converted when the expression directly follows a closing parenthesis.
            if (expressionStart > 0 && TextHelper.LastNonWhitespaceCharAt(line, expressionStart - 1) == ')') {
                return;
            }

            // nextChar is the character exactly at expressionEnd. It is also reused for the
            // member-access check on the left side.
            char nextChar = TextHelper.CharAt(line, expressionEnd);
            if (expressionEnd < line.Length) {
                string rest = line.Substring(expressionEnd).TrimStart();
                string operatorText = "";
                // Each operator is located from expressionEnd, and a second = makes it ==. For <
                // and >, a doubled character yields no operator, so << and >> are not treated as
                // comparisons.
                if (nextChar == '=') {
                    int afterEquals = line.IndexOf('=', expressionEnd) + 1;
                    if (TextHelper.CharAt(line, afterEquals) == '=') {
                        operatorText = "==";
                    }
                    else {
                        operatorText = "=";
                    }
                }
                else if (nextChar == '!' && StringHelper.StartsWithText(rest, "!=")) {
                    operatorText = "!=";
                }
                else if (nextChar == '<') {
                    int afterLess = line.IndexOf('<', expressionEnd) + 1;
                    char charAfterLess = TextHelper.CharAt(line, afterLess);
                    if (charAfterLess == '=') {
                        operatorText = "<=";
                    }
                    else if (charAfterLess != '<') {
                        operatorText = "<";
                    }
                }
                else if (nextChar == '>') {
                    int afterGreater = line.IndexOf('>', expressionEnd) + 1;
                    char charAfterGreater = TextHelper.CharAt(line, afterGreater);
                    if (charAfterGreater == '=') {
                        operatorText = ">=";
                    }
                    else if (charAfterGreater != '>') {
                        operatorText = ">";
                    }
                }

                if (operatorText.Length > 0) {
                    // rightStart is the first position after the operator, e.g. just past ==
                    // rather than past its first =.
                    int rightStart = StringHelper.IndexOfText(line, operatorText, expressionEnd) + operatorText.Length;
                    string right = ExpressionHelper.GetExpressionRight(line, rightStart - 1, ExpressionOptions.None).Trim();
                    int rightLength = right.Length;

                    // An empty right operand leaves the line untouched and also skips the left
                    // side.
                    if (rightLength == 0) {
                        return;
                    }

                    int rightIndex = StringHelper.IndexOfText(line, right, rightStart);

                    bool isComparison;
                    // If an assignment's right side ends with ) and is followed by an => token,
                    // the whole rest of the line is taken as the value instead.
                    if (StringHelper.EndsWithChar(right, ')') && operatorText == "=") {
                        int afterRight = rightIndex + right.Length;
                        if (afterRight < line.Length && TextHelper.CharAt(line, afterRight) == '=' && TextHelper.IsTokenAt(line, afterRight, "=>", true, true, true)) {
                            right = line.Substring(rightStart).TrimStart();
                            rightLength = right.Length;
                        }
                    }

                    // Only plain = counts as an assignment. Every other detected operator makes
                    // this a comparison.
                    isComparison = operatorText != "=";
                    if (ConvertValue(ref right, isComparison)) {
                        // Replacing the right side leaves expressionStart and expressionEnd valid,
                        // because the replaced text lies after them.
                        line = TextHelper.ReplaceAt(line, rightIndex, rightLength, right);
                    }
                }
            }

            if (expressionStart > 0) {
                // When the expression is followed by a dot, as in expr.Field, the left side is
                // skipped.
                if (expressionEnd < line.Length && nextChar == '.') {
                    return;
                }

                string left = line.Substring(0, expressionStart).TrimEnd();
                if (left.Length > 0) {
                    string leftOperator = "";
                    // Every two-character operator here ends in =, so each is matched as a whole.
                    // A trailing > counts only when no matching < exists, so a template's closing
                    // bracket is not read as greater-than.
                    if (StringHelper.EndsWithText(left, "==")) {
                        leftOperator = "==";
                    }
                    else if (StringHelper.EndsWithText(left, "<=")) {
                        leftOperator = "<=";
                    }
                    else if (StringHelper.EndsWithChar(left, '<')) {
                        leftOperator = "<";
                    }
                    else if (StringHelper.EndsWithText(left, ">=")) {
                        leftOperator = ">=";
                    }
                    else if (StringHelper.EndsWithChar(left, '>')) {
                        if (BracketHelper.FindOpeningAngleBracket(line, line.LastIndexOf('>', expressionStart - 1)) == -1) {
                            leftOperator = ">";
                        }
                    }
                    else if (StringHelper.EndsWithText(left, "!=")) {
                        leftOperator = "!=";
                    }

                    if (leftOperator.Length > 0) {
                        int operatorIndex = StringHelper.LastIndexOfText(line, leftOperator, expressionStart - 1);
                        string leftText = ExpressionHelper.GetExpressionLeft(line, operatorIndex, ExpressionOptions.None).Trim();
                        int leftLength = leftText.Length;

                        if (leftLength == 0) {
                            return;
                        }

                        // The left operand is searched backwards from the operator so the
                        // occurrence nearest to it is replaced.
                        int leftIndex = StringHelper.LastIndexOfText(line, leftText, operatorIndex);
                        if (ConvertValue(ref leftText, true)) {
                            line = TextHelper.ReplaceAt(line, leftIndex, leftLength, leftText);
                            // Both indices shift by the change in length so they still frame the
                            // same expression. For example, a 1-character left operand growing to
                            // 8 characters moves each index by 7.
                            expressionStart += leftText.Length - leftLength;
                            expressionEnd += leftText.Length - leftLength;
                        }
                    }
                }
            }
        }
    }
}
