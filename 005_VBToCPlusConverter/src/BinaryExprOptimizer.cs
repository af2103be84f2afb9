/*
 * Rewrites a single operand expression so that it fits a destination type during translation of VB
 * code to C++-style output. The constructor classifies the destination once, setting a flag for
 * char arrays, objects, integral, floating, char, string, enum or boolean targets, or finding a
 * registry conversion, and precomputes a default `Translation`. `Optimize` uses those flags to
 * choose a rewrite, delegating to the static `*Eval` helpers and recursing through
 * `ConvertSubExpressions` into conditional branches. `ConvertOperandTerms` locates the term on
 * either side of an operator next to a known span, runs `Optimize` on it and splices the result
 * back into the larger expression. A true return from any of these tells the caller that the text
 * was replaced.
 */
using System;

internal sealed class BinaryExprOptimizer : BaseContext
{
    /// <summary>
    /// Default replacement for a bare "nullptr" operand, used by `Optimize` only when the
    /// destination is not a reserved pointer name and does not start with "std::".
    /// </summary>
    private readonly string Translation;

    private readonly bool IsChar;
    /// <summary>
    /// Set only when the destination is `Char` with exactly one "[]" suffix, so a multi-rank char
    /// array leaves it false.
    /// </summary>
    private readonly bool IsArrayOfChars;
    /// <summary>
    /// Set when the array's element type is `Object`; it turns off the generic object transform for
    /// array targets in `Optimize`.
    /// </summary>
    private readonly bool IsObject;

    /// <summary>
    /// True when either registry returned a conversion for this destination type and array rank.
    /// </summary>
    public readonly bool IsConverted;
    /// <summary>
    /// Conversion found in `ConversionRegistry`; it takes priority over `_GroupedConversion`.
    /// </summary>
    private readonly ConversionFuncInfo _ConversionMember;
    private readonly ConversionFuncInfo _GroupedConversion;
    private readonly bool IsIntegral;
    private readonly bool IsObjectType;
    private readonly bool IsBoolean;
    /// <summary>
    /// True when `Translation` is `ReservedPointerOptimizer.NULL`, meaning there is no usable
    /// default value to replace a null operand with.
    /// </summary>
    private readonly bool IsReservedPointerName;
    private readonly bool IsDouble;
    private readonly bool IsSingle;
    private readonly bool IsString;
    private readonly bool IsEnum;

    /// <summary>
    /// Runs three independent classifications in sequence: the array element kind, the default
    /// `Translation`, and the scalar kind or registry conversion.
    /// </summary>
    public BinaryExprOptimizer(string destinationType, string generateArray, string parentType) : base(destinationType, generateArray, parentType)
    {
        // Only array destinations reach this switch, so `IsArrayOfChars` and `IsObject` stay false
        // for scalar targets.
        if (this.generateArray.Length > 0)
        {
            switch (ConversionUtility.GetDestinationType(this.destinationType))
            {
            case ExprTypes.Char:
                IsArrayOfChars = this.generateArray == "[]";
                break;
            case ExprTypes.Object:
                IsObject = true;
                break;
            }
        }

        // Arrays and reserved pointers default to the null translation, because there is no
        // value-type default to construct for them.
        if (IsReservedPointer || this.generateArray.Length > 0)
        {
            Translation = ReservedPointerOptimizer.NULL;
            IsReservedPointerName = true;
        }
        else if (this.destinationArrayInfo == ExprTypes.None)
        {
            ArrayMetadataContext arrayMetadata = new ArrayMetadataContext(this.destinationType, this.paramsArray);
            // If either metadata value is 0 or more, the default is a constructor call. For
            // example, destination "Foo" yields "Foo()".
            if (arrayMetadata.LowerBoundFactor > -1 || arrayMetadata.LowerToUpperCast > -1)
            {
                Translation = this.destinationType + "()";
            }
            else
            {
                Translation = TypeConversionAnalyzer.Convert(this.destinationType, this.paramsArray, true);
                IsReservedPointerName = Translation == ReservedPointerOptimizer.NULL;
            }
        }
        else
        {
            Translation = TypeConversionAnalyzer.Convert(this.destinationArrayInfo);
            IsReservedPointerName = Translation == ReservedPointerOptimizer.NULL;
        }

        // Enum and registry checks apply only to uncategorized types. Categorized types instead
        // get exactly one of the scalar flags below, or none.
        if (this.destinationArrayInfo == ExprTypes.None)
        {
            if (EnumTypeInfo.IsEnum(this.destinationType))
            {
                IsEnum = true;
            }
            else
            {
                // The rank is 0 when there is no params suffix, and the registries are then
                // queried for the plain type.
                int initArrayRank = this.paramsArray.Length > 0 ? TypeSuffixParser.FindArrayRank(this.paramsArray) : 0;

                _ConversionMember = ConversionRegistry.Instance.ReadConversions(this.destinationType, initArrayRank);

                IsConverted = (this._ConversionMember != null);

                if (!IsConverted)
                {
                    // The grouped registry is consulted only as a fallback, so at most one of the
                    // two conversion fields is non-null.
                    _GroupedConversion = GroupedConversionRegistry.Instance.ReadConversions(this.destinationType, initArrayRank);

                    IsConverted = (this._GroupedConversion != null);
                }
            }
        }
        else if (ConversionUtility.IsIntegralType(this.destinationArrayInfo))
        {
            IsIntegral = true;
        }
        else
        {
            // Categories not listed here, such as `Decimal`, leave every flag false, so `Optimize`
            // routes them to its final generic-object branch.
            switch (this.destinationArrayInfo)
            {
            case ExprTypes.Float:
                IsSingle = true;
                break;
            case ExprTypes.Double:
                IsDouble = true;
                break;
            case ExprTypes.Char:
                IsChar = true;
                break;
            case ExprTypes.String:
                IsString = true;
                break;
            case ExprTypes.Object:
                IsObjectType = true;
                break;
            case ExprTypes.Boolean:
                IsBoolean = true;
                break;
            }
        }
    }

    /// <summary>
    /// Tries rewrites in a fixed priority: conditional sub-expressions, null literals, registry
    /// conversions, array handling, then the scalar evaluator chosen by the constructor flags. The
    /// first rewrite that succeeds returns true.
    /// </summary>
    public bool Optimize(ref string part, bool parentTypeResolved)
    {
        // Branches of a conditional are converted separately. If any branch changed, the whole
        // part is considered handled and no other rule is tried.
        if (part != null && ConvertSubExpressions(ref part))
        {
            return true;
        }

        if (part == "nullptr")
        {
            // An optional-like reserved pointer with an unresolved parent type becomes an empty
            // optional rather than a null pointer.
            if (IsReservedPointer && !parentTypeResolved)
            {
                part = "std::nullopt";
                return true;
            }

            if (IsString)
            {
                part = TypeConversionAnalyzer.Convert(ExprTypes.String);
                return true;
            }

            // A standard-library destination is default-constructed with its template parameters.
            // For example, "std::vector" with params "<int>" yields "std::vector<int>()".
            if (!parentTypeResolved && StringUtility.StartsWith(destinationType, "std::"))
            {
                part = destinationType + paramsArray + "()";
                return true;
            }

            // If none of these rules match, "nullptr" falls through unchanged to the later checks.
            if (!IsReservedPointerName && !StringUtility.StartsWith(destinationType, "std::"))
            {
                part = Translation;
                return true;
            }
        }

        if (this.IsConverted)
        {
            string GroupedName;
           
            // The registry entry supplies the parameter type, string flag and target name that
            // `ExportTargetHandler` needs to build the conversion call.
            if (this._ConversionMember != null)
            {
                GroupedName = ExportTargetHandler.Translate(part, true, this.destinationType,
                    this._ConversionMember.ParameterType, this._ConversionMember.IsStringType, this._ConversionMember.TargetName, this.paramsArray);
            }
            else if (this._GroupedConversion != null)
            {
                GroupedName = ExportTargetHandler.Translate(part, true, this.destinationType,
                    this._GroupedConversion.ParameterType, this._GroupedConversion.IsStringType, this._GroupedConversion.TargetName, this.paramsArray);
            }
            else
            {
                GroupedName = ExportTargetHandler.Translate(part, false, this.destinationType, string.Empty, false, null, this.paramsArray);
            }

            // A translation that returns the input unchanged is treated as no match, so later
            // rules still get a chance.
            if (GroupedName != part)
            {
                part = GroupedName;
                return true;
            }

        }

        // For array destinations every outcome returns inside this block, so the scalar evaluators
        // below never run for arrays.
        if (generateArray.Length > 0)
        {
            // An operand that resolves to a plain, non-array `Object` is passed through the
            // generic transform using the full destination spelling, element type plus params plus
            // array suffix.
            if (!parentTypeResolved && !IsObject && ConversionUtility.ResolveType(part, out string value2, out _, out string arrayPart, false, false) && ConversionUtility.GetDestinationType(value2) == ExprTypes.Object && arrayPart.Length == 0)
            {
                string genericTransform = CastEvaluator.GenericTransform(part, this.destinationType + this.paramsArray + this.generateArray, ExprTypes.None, out bool genericLookupResolved);

                if (genericLookupResolved)
                {
                    part = genericTransform;
                    return true;
                }
            }

            // An empty initializer for a single-rank array becomes an explicit empty managed array
            // of the element type, plus any pointer suffix.
            if (part == "{}" && this.generateArray == "[]")
            {
                string pointerSuffix = TypeConversionAnalyzer.GetPointerSuffix(this.destinationType, false);

                part = "new array<" + this.destinationType + this.paramsArray + pointerSuffix + "> {}";
                return true;
            }

            // An untyped "new[]" gets its element type inserted before the bracket. For example,
            // "new[] {1, 2}" with "short" becomes "new short[] {1, 2}". This is skipped when the
            // element type is "int".
            if (IsIntegral && this.destinationType != "int" && StringUtility.StartsWith(part, "new[]"))
            {
                int insertPoint = part.IndexOf('[');

                part = part.Insert(insertPoint, " " + this.destinationType);
                return true;
            }

            if (IsArrayOfChars && ConversionUtility.IsString(part))
            {
                // A three-character string literal holds exactly one character, so "\"a\"" becomes
                // the char literal 'a'.
                if (StringScanner.IsStringLiteral(part) && part.Length == 3)
                {
                    part = "'" + part[1] + "'";
                }
                else if (ExpressionParser.NeedsParentheses(part))
                {
                    part = "std::vector<wchar_t>((" + part + ").begin(), (" + part + ").end())";
                }
                else
                {
                    part = "std::vector<wchar_t>(" + part + ".begin(), " + part + ".end())";
                }

                return true;
            }

            return false;
        }

        if (IsDouble)
        {
            if (DoubleConstantEval(ref part, IsReservedPointer))
            {
                return true;
            }
        }
        else if (IsSingle)
        {
            if (FloatConstantEval(ref part, IsReservedPointer))
            {
                return true;
            }
        }
        else if (IsString)
        {
            if (StringEval(ref part, false))
            {
                return true;
            }
        }
        else if (IsChar)
        {
            // Text that both starts with "\"[" and ends with "]\"" is excluded from char
            // conversion.
            if ((!StringUtility.StartsWith(part, "\"[") || !StringUtility.EndsWith(part, "]\"")) && AlphabetTextEval(ref part, IsReservedPointer))
            {
                return true;
            }
        }
        else if (IsIntegral)
        {
            // The caller's `parentTypeResolved` is passed in the `suppressCast` slot, and `false`
            // is passed as `IntegerEval`'s own `parentTypeResolved`.
            if (IntegerEval(ref part, this.destinationType, destinationArrayInfo, parentTypeResolved, false, IsReservedPointer))
            {
                return true;
            }
        }
        else if (IsEnum)
        {
            if (EnumEval(ref part, this.destinationType, parentTypeResolved, IsReservedPointer))
            {
                return true;
            }
        }
        else if (IsBoolean)
        {
            if (BooleanOptimizer.Optimize(ref part))
            {
                return true;
            }
        }
        else
        {
            // This is the fallback for uncategorized destinations: a plain `Object` operand is
            // cast through the generic transform unless the target is "var" or the parent type is
            // already resolved.
            if (!IsObjectType && !IsObject && !parentTypeResolved && this.destinationType != "var" && ConversionUtility.ResolveType(part, out string lhsType, out _, out string array, false, false) && ConversionUtility.GetDestinationType(lhsType) == ExprTypes.Object && array.Length == 0)
            {
                string transformObject = CastEvaluator.GenericTransform(part, this.destinationType + this.paramsArray + this.generateArray, this.destinationArrayInfo, out bool genericLookupResolved);

                if (genericLookupResolved)
                {
                    part = transformObject;
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Rewrites an operand for an integral destination according to the operand's inferred
    /// `ExprTypes`. `suppressCast` limits which casts are added. A true result can also mean the
    /// operand was accepted as it is, as in the `Object` case when no method call is available.
    /// </summary>
    public static bool IntegerEval(ref string text, string destinationType, ExprTypes destinationArrayInfo, bool suppressCast, bool parentTypeResolved, bool allowsNull)
    {
        if (!allowsNull && text.Trim() == ReservedPointerOptimizer.NULL)
        {
            text = TypeConversionAnalyzer.Convert(ExprTypes.Int);
            return true;
        }

        ExprTypes optr = ConversionUtility.GetExpressionType(text);

        // An operand whose type the parser resolved but could not categorize gets an explicit
        // `static_cast`. This runs even when conversions are globally suppressed.
        if (optr == ExprTypes.None && CastEvaluator.IsParserResolvedTypedValue(text))
        {
            text = "static_cast<" + destinationType + ">(" + text + ")";
            return true;
        }

        if (ConversionSettings.SuppressConversions)
        {
            return false;
        }

        // VB booleans convert to integers as True = -1 and False = 0. Literals are replaced
        // directly, and other expressions become a conditional.
        if (optr == ExprTypes.Boolean)
        {
            if (text == "true")
            {
                text = "-1";
            }
            else if (text == "false")
            {
                text = "0";
            }
            else
            {
                if (ExpressionParser.NeedsParentheses(text))
                {
                    text = "(" + text + ") ? -1 : 0";
                }
                else
                {
                    text = text + " ? -1 : 0";
                }

                // A narrower target needs the conditional cast. For example, "a > b" with "short"
                // becomes "(short)((a > b) ? -1 : 0)".
                if (destinationArrayInfo != ExprTypes.Int && destinationArrayInfo != ExprTypes.Long)
                {
                    text = "(" + destinationType + ")(" + text + ")";
                }
                else if (suppressCast)
                {
                    text = "(" + text + ")";
                }
            }

            return true;
        }

        if (optr == ExprTypes.Object)
        {
            string operation = CastEvaluator.GetMethodCallingstmt(destinationArrayInfo);

            if (operation.Length > 0)
            {
                text = operation + "(" + text + ")";
            }

            // This returns true even when no conversion method exists and the text is unchanged.
            return true;
        }

        if (optr == ExprTypes.String)
        {
            if (StringScanner.IsStringLiteral(text))
            {
                // A numeric string literal is unquoted, so "\"42\"" becomes 42. The length check
                // rejects the empty literal "\"\"", and non-numeric literals are left alone.
                if (text.Length > 2 && VB6NumericAnalyzer.IsNumeric(text.Substring(1, text.Length - 2)))
                {
                    text = text.Substring(1, text.Length - 2);

                    return true;
                }

                return false;
            }

            string operation = CastEvaluator.GetMethodCallingstmt(destinationArrayInfo);

            if (operation.Length > 0)
            {
                text = operation + "(" + text.Trim() + ")";
            }

            return true;
        }

        if (optr == ExprTypes.Double || optr == ExprTypes.Float || optr == ExprTypes.Decimal)
        {
            // Floating operands are converted only when casts are allowed, and only if a
            // conversion method exists for the target.
            if (!suppressCast)
            {
                string operation = CastEvaluator.GetMethodCallingstmt(destinationArrayInfo);

                if (operation.Length > 0)
                {
                    text = operation + "(" + text + ")";

                    return true;
                }
            }

            return false;
        }

        if (!parentTypeResolved && ConversionUtility.IsIntegralType(optr))
        {
            // Without a categorized destination there is nothing to compare widths against, so
            // integral operands are left alone.
            if (destinationArrayInfo == ExprTypes.None)
            {
                return false;
            }

            // When neither side is a byte- or short-sized type, a redundant integer conversion
            // wrapper is stripped if its argument is already integral.
            if (optr != ExprTypes.Short && optr != ExprTypes.Byte && optr != ExprTypes.SByte && destinationArrayInfo != ExprTypes.Short && destinationArrayInfo != ExprTypes.Byte && destinationArrayInfo != ExprTypes.SByte)
            {
                // Mapping "::" to "." lets C++-style names such as "Convert::ToInt32(" match the
                // same prefixes as VB-style names.
                string textTemp = text.Replace("::", ".");

                string newText = "";

                if ((textTemp.IndexOf('(') > -1 && (StringUtility.StartsWith(textTemp, "Asc(") || StringUtility.StartsWith(textTemp, "AscW(")))
                    || (textTemp.IndexOf('.') > -1 && (StringUtility.StartsWith(textTemp, "System.Convert.ToUInt16(") || StringUtility.StartsWith(textTemp, "System.Convert.ToInt32(")
                    || StringUtility.StartsWith(textTemp, "System.Convert.ToUInt32(") || StringUtility.StartsWith(textTemp, "System.Convert.ToInt64(")
                    || StringUtility.StartsWith(textTemp, "System.Convert.ToUInt64(") || StringUtility.StartsWith(textTemp, "Convert.ToUInt16(")
                    || StringUtility.StartsWith(textTemp, "Convert.ToInt32(") || StringUtility.StartsWith(textTemp, "Convert.ToUInt32(") || StringUtility.StartsWith(textTemp, "Convert.ToInt64(") || StringUtility.StartsWith(textTemp, "Convert.ToUInt64("))))
                {
                    int firstParenPos = text.IndexOf('(');
                    int lastParenPos = BracketUtility.MatchingParenPos(text, firstParenPos);

                    // The matching paren must be the final character, so "Convert.ToInt32(n) + 1"
                    // is not stripped while "Convert.ToInt32(n)" becomes "n" when n is integral.
                    if (lastParenPos > -1 && lastParenPos == text.Length - 1)
                    {
                        string subExpr = BracketUtility.Between(text, firstParenPos, lastParenPos);

                        if (ConversionUtility.IsIntegralExpression(subExpr))
                        {
                            newText = subExpr;
                        }
                    }
                }

                if (newText.Length > 0)
                {
                    text = newText;
                    return true;
                }
            }

            // Typed literals are left alone when casts are suppressed or when their suffix already
            // makes the cast unnecessary.
            if (VB6NumericAnalyzer.IsTypedLiteral(text, out _, out bool needsCast))
            {
                if (suppressCast)
                {
                    return false;
                }

                if (!needsCast)
                {
                    return false;
                }
            }

            bool requiresCast = false;

            // In suppressed mode, only signed/unsigned long mismatches get a cast. For example, an
            // `Int` operand assigned to `UnsignedLong` is cast, while `Short` to `Int` is not.
            if (suppressCast)
            {
                if (destinationArrayInfo == ExprTypes.UnsignedLong)
                {
                    if (optr == ExprTypes.Int || optr == ExprTypes.Long || optr == ExprTypes.Short)
                    {
                        requiresCast = true;
                    }
                }
                else if (optr == ExprTypes.UnsignedLong && (destinationArrayInfo == ExprTypes.Int || destinationArrayInfo == ExprTypes.Long || destinationArrayInfo == ExprTypes.Short))
                {
                    requiresCast = true;
                }
            }
            else
            {
                requiresCast = !ConversionUtility.IsImplicitlyConvertible(optr, destinationArrayInfo);
            }

            if (requiresCast)
            {
                // Compound expressions are parenthesized so the cast covers the whole expression:
                // "(long)(a + b)" versus "(long)a".
                if (ExpressionParser.NeedsParentheses(text))
                {
                    text = "(" + destinationType + ")(" + text + ")";
                }
                else
                {
                    text = "(" + destinationType + ")" + text;
                }

                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Converts an operand for an enum destination by casting numbers, strings and objects into the
    /// enum type. Text already qualified with the enum's name is left as it is.
    /// </summary>
    public static bool EnumEval(ref string text, string destinationType, bool suppressCast, bool allowsNull)
    {
        if (!allowsNull && text.Trim() == ReservedPointerOptimizer.NULL)
        {
            text = "0";

            return true;
        }

        if (ConversionSettings.SuppressConversions)
        {
            return false;
        }

        if (ConversionUtility.IsNumericExpression(text))
        {
            // With `suppressCast`, only bare numeric literals are cast. For example, "3" with
            // "Color" becomes "static_cast<Color>(3)".
            if (!suppressCast || VB6NumericAnalyzer.IsNumeric(text))
            {
                text = "static_cast<" + destinationType + ">(" + text + ")";

                return true;
            }
        }

        // Text that already contains "ShortName." (for example "Color.Red") is taken to be an enum
        // member and is not cast.
        if (!text.Contains(TypeNameUtility.GetShortName(destinationType, -1) + "."))
        {
            ExprTypes exprType = ConversionUtility.GetExpressionType(text);

            if (exprType == ExprTypes.String)
            {
                text = "static_cast<" + destinationType + ">(Convert::ToInt32(" + text + "))";

                return true;
            }

            if (exprType == ExprTypes.Object)
            {
                if (ExpressionParser.NeedsParentheses(text))
                {
                    text = "(" + destinationType + ")(" + text + ")";
                }
                else
                {
                    text = "(" + destinationType + ")" + text;
                }

                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Converts an operand for a string destination. It first tries whole-expression conversions
    /// based on the resolved type, then scans a '+' concatenation term by term. Mixtures it cannot
    /// express safely are rejected with false.
    /// </summary>
    public static bool StringEval(ref string text, bool convertBoolean)
    {
        if (text.Trim() == ReservedPointerOptimizer.NULL)
        {
            text = TypeConversionAnalyzer.Convert(ExprTypes.String);

            return true;
        }

        ExprTypes convertText;

        // When resolution fails, the category is `None`, and `typeName` and `arrayPart` keep
        // whatever `ResolveType` assigned to them.
        if (ConversionUtility.ResolveType(text, out string typeName, out _, out string arrayPart, false, false))
        {
            convertText = ConversionUtility.GetDestinationType(typeName);
        }
        else
        {
            convertText = ExprTypes.None;
        }

        // A char array becomes a string constructor call, which `StringConstructorOptimizer` may
        // then simplify further.
        if (convertText == ExprTypes.Char && arrayPart.Length > 0)
        {
            text = "new String(" + text + ")";

            StringConstructorOptimizer.Optimize(ref text, null, null, false);

            return true;
        }

        if (convertText == ExprTypes.Object)
        {
            if (ConversionSettings.SuppressConversions)
            {
                return false;
            }

            text = "static_cast<std::wstring>(" + text + ")";

            return true;
        }

        if (convertText == ExprTypes.Boolean)
        {
            if (ConversionSettings.SuppressConversions)
            {
                return false;
            }

            // Boolean-to-string conversion happens only on request. `Optimize` passes false, so
            // boolean operands stay as they are there.
            if (convertBoolean)
            {
                if (ExpressionParser.NeedsParentheses(text))
                {
                    text = "(" + text + ").ToString()";
                }
                else
                {
                    text = text + ".ToString()";
                }

                return true;
            }

            return false;
        }

        if (ConversionUtility.IsNumericType(convertText))
        {
            if (ConversionSettings.SuppressConversions)
            {
                return false;
            }

            // A numeric literal is quoted directly, so 5 becomes "\"5\"". Other numeric
            // expressions call `ToString`.
            if (VB6NumericAnalyzer.IsNumeric(text))
            {
                text = "\"" + text + "\"";
            }
            else if (ExpressionParser.NeedsParentheses(text))
            {
                text = "(" + text + ").ToString()";
            }
            else
            {
                text = text + ".ToString()";
            }

            return true;
        }

        // Enum values are converted through their integer value, so the text shows the number
        // rather than the member name.
        if (convertText == ExprTypes.None && typeName.Length > 0 && EnumTypeInfo.IsEnum(typeName))
        {
            if (ConversionSettings.SuppressConversions)
            {
                return false;
            }

            if (ExpressionParser.NeedsParentheses(text))
            {
                text = "((int)(" + text + ")).ToString()";
            }
            else
            {
                text = "((int)" + text + ").ToString()";
            }

            return true;
        }

        // Scan state: `allNumeric` means every term so far is numeric. `lastWasNumeric` means a
        // numeric term has been seen since the last string term, and `hasNumericSum` means two
        // numeric terms were seen with no string term between them.
        bool allNumeric = true;
        bool lastWasNumeric = false;
        bool hasNumericSum = false;
        bool hasString = false;
        bool hasChar = false;
        string rewritten = "";
        string[] terms = StringScanner.SplitOutsideQuotes(text, '+', false);

        for (int index = 0; index < terms.Length; index++)
        {
            if (index > 0)
            {
                rewritten += " + ";
            }

            string term = terms[index].Trim();
            ExprTypes termType = ConversionUtility.GetExpressionType(term);

            if (termType == ExprTypes.Char)
            {
                hasChar = true;
                allNumeric = false;

                // Char and string terms cannot be mixed, and the whole rewrite is abandoned in
                // either order.
                if (hasString)
                {
                    return false;
                }

                if (StringScanner.IsCharLiteral(term))
                {
                    rewritten += term.TrimEnd(new char[] { 'c', 'C' });
                }
                else if (ExpressionParser.NeedsParentheses(term))
                {
                    rewritten = rewritten + "(" + term + ").ToString()";
                }
                else
                {
                    rewritten = rewritten + term + ".ToString()";
                }
            }
            else if (termType == ExprTypes.String)
            {
                if (hasChar)
                {
                    return false;
                }

                // A string term after a numeric sum is rejected. For example, "a + b + \"x\"" with
                // int a and b sets `hasNumericSum` at b and returns false at "x".
                if (hasNumericSum)
                {
                    return false;
                }

                hasString = true;
                lastWasNumeric = false;
                allNumeric = false;
                rewritten += term;
            }
            else if (ConversionUtility.IsNumericType(termType))
            {
                if (lastWasNumeric)
                {
                    // A second numeric term after a string term is also rejected, so "\"x\" + a +
                    // b" returns false at b.
                    if (hasString)
                    {
                        return false;
                    }

                    hasNumericSum = true;
                }
                else
                {
                    lastWasNumeric = true;
                }

                rewritten += term;
            }
            else
            {
                // Any term of unknown or other type stops the rewrite, and the text is left
                // unchanged.
                return false;
            }
        }

        if (allNumeric)
        {
            if (ConversionSettings.SuppressConversions)
            {
                return false;
            }

            // A single numeric term uses `ToString`, while a numeric sum is converted as a whole
            // through `System.Convert.ToString`.
            if (terms.Length == 1)
            {
                if (ExpressionParser.NeedsParentheses(text))
                {
                    text = "(" + text + ").ToString()";
                }
                else
                {
                    text = text + ".ToString()";
                }
            }
            else
            {
                text = "System.Convert.ToString(" + text + ")";
            }

            return true;
        }

        // The rewritten text is rejoined with " + " and trimmed terms, so even spacing changes
        // count. For example, "\"a\"+\"b\"" becomes "\"a\" + \"b\"" and returns true.
        if (text != rewritten)
        {
            text = rewritten;

            return true;
        }

        return false;
    }

    /// <summary>
    /// Converts an operand for a single-precision destination. Numeric literals get an F suffix,
    /// wider floating types are cast, and objects and strings are converted through
    /// `Convert::ToSingle`.
    /// </summary>
    private static bool FloatConstantEval(ref string text, bool allowsNull)
    {
        string trimText = text.Trim();

        if (!allowsNull && trimText == ReservedPointerOptimizer.NULL)
        {
            text = TypeConversionAnalyzer.Convert(ExprTypes.Float);

            return true;
        }

        if (VB6NumericAnalyzer.IsTypedLiteral(trimText))
        {
            return false;
        }

        // An untyped numeric literal gets a float suffix, so "1.5" becomes "1.5F". Typed literals
        // were already left alone above.
        if (VB6NumericAnalyzer.IsNumericLiteral(trimText))
        {
            text = trimText + "F";

            return true;
        }

        ExprTypes exprType = ConversionUtility.GetExpressionType(trimText);

        // Narrowing from `Double` or `Decimal` is cast even when conversions are suppressed,
        // because this check comes before the suppression test.
        if (exprType == ExprTypes.Double || exprType == ExprTypes.Decimal)
        {
            if (ExpressionParser.NeedsParentheses(text))
            {
                text = "(float)(" + text + ")";
            }
            else
            {
                text = "(float)" + text;
            }

            return true;
        }

        if (ConversionSettings.SuppressConversions)
        {
            return false;
        }

        if (exprType == ExprTypes.Object)
        {
            text = "Convert::ToSingle(" + trimText + ")";

            return true;
        }

        if (exprType == ExprTypes.String)
        {
            // The quote test uses the untrimmed text while the conversion call uses the trimmed
            // text. A numeric literal is unquoted, and a non-numeric literal is left alone.
            if (StringScanner.IsStringLiteral(text))
            {
                if (text.Length > 2 && VB6NumericAnalyzer.IsNumeric(text.Substring(1, text.Length - 2)))
                {
                    text = text.Substring(1, text.Length - 2);
                    return true;
                }

                return false;
            }
            else
            {
                text = "Convert::ToSingle(" + trimText + ")";
            }

            return true;
        }

        return false;
    }

    /// <summary>
    /// Converts an operand for a double destination. The same steps apply as for single precision,
    /// except that numeric literals are left unsuffixed and `Decimal` is converted rather than
    /// cast.
    /// </summary>
    private static bool DoubleConstantEval(ref string text, bool allowsNull)
    {
        string trimText = text.Trim();

        if (!allowsNull && trimText == ReservedPointerOptimizer.NULL)
        {
            text = TypeConversionAnalyzer.Convert(ExprTypes.Double);

            return true;
        }

        ExprTypes exprType = ConversionUtility.GetExpressionType(trimText);

        // `Decimal` operands are converted before the suppression check, so this conversion
        // happens even when others are suppressed.
        if (exprType == ExprTypes.Decimal)
        {
            text = "Convert::ToDouble(" + trimText + ")";

            return true;
        }

        if (ConversionSettings.SuppressConversions)
        {
            return false;
        }

        if (exprType == ExprTypes.Object)
        {
            text = "Convert::ToDouble(" + trimText + ")";

            return true;
        }

        if (exprType == ExprTypes.String)
        {
            if (StringScanner.IsStringLiteral(text))
            {
                if (text.Length > 2 && VB6NumericAnalyzer.IsNumeric(text.Substring(1, text.Length - 2)))
                {
                    text = text.Substring(1, text.Length - 2);
                    return true;
                }

                return false;
            }

            text = "Convert::ToDouble(" + trimText + ")";

            return true;
        }

        return false;
    }

    /// <summary>
    /// Converts an operand for a char destination: it adds the VB char suffix to char literals,
    /// maps empty and null-char values to "\0", and takes the first character of any other string.
    /// </summary>
    public static bool AlphabetTextEval(ref string text, bool allowsNull)
    {
        if (!allowsNull && text.Trim() == ReservedPointerOptimizer.NULL)
        {
            text = TypeConversionAnalyzer.Convert(ExprTypes.Char);

            return true;
        }

        // A char literal gets a trailing "c" unless the `HasCharAt` checks find a c or C there
        // already.
        if (StringScanner.IsCharLiteral(text) && !StringScanner.HasCharAt(text, -1, 'c', true) && !StringScanner.HasCharAt(text, -1, 'C', true))
        {
            text = text + "c";

            return true;
        }

        // An empty string and `vbNullChar` both become the VB char literal for the null character.
        if (text == "\"\"" || text == "vbNullChar" || text == "Microsoft.VisualBasic.Constants.vbNullChar")
        {
            text = "\"\\0\"c";

            return true;
        }

        // Any other string yields its first character. A compound expression is parenthesized
        // first so the index applies to the whole string.
        if (ConversionUtility.IsString(text) && !StringScanner.IsCharLiteral(text))
        {
            if (ExpressionParser.NeedsParentheses(text))
            {
                text = "(" + text + ")[0]";
            }
            else
            {
                text = text + "[0]";
            }

            return true;
        }

        return false;
    }

    /// <summary>
    /// Converts each branch of a conditional separately: a "?:" conditional, a two-argument "If("
    /// or a three-argument "If(" or "IIf(". Each branch goes through `Optimize` with an unresolved
    /// parent type, and branches already partly resolved are skipped.
    /// </summary>
    private bool ConvertSubExpressions(ref string part)
    {
        if (ExpressionParser.SplitConditional(part, out int whenTrueStart, out string whenTrue, out int whenFalseStart, out string whenFalse))
        {
            bool hasChanged = false;

            // The false branch comes after the true branch in the text, so replacing it first
            // leaves `whenTrueStart` valid for the second replacement.
            if (!ExpressionParser.IsPartiallyResolved(whenFalse))
            {
                int argumentLength = whenFalse.Length;

                if (Optimize(ref whenFalse, false))
                {
                    hasChanged = true;
                    part = StringUtility.ReplaceCount(part, whenFalseStart, argumentLength, whenFalse);
                }
            }

            bool hasRewritten = false;

            if (!ExpressionParser.IsPartiallyResolved(whenTrue))
            {
                int whenTrueLength = whenTrue.Length;

                if (Optimize(ref whenTrue, false))
                {
                    hasRewritten = true;
                    part = StringUtility.ReplaceCount(part, whenTrueStart, whenTrueLength, whenTrue);
                }
            }

            if (hasRewritten || hasChanged)
            {
                return true;
            }
        }
        else if (part.IndexOf('(') > -1)
        {
            // The length check makes sure there is text after the full
            // "Microsoft.VisualBasic.Interaction.IIf(" prefix.
            if (StringUtility.StartsWith(part, "If(") || StringUtility.StartsWith(part, "IIf(") || (part.Length > "Microsoft.VisualBasic.Interaction.IIf(".Length && StringUtility.StartsWith(part, "Microsoft.VisualBasic.Interaction.IIf(")))
            {
                int firstParenPos = part.IndexOf('(');
                int lastParenPos = BracketUtility.MatchingParenPos(part, firstParenPos);

                // The call must span the whole part. For example, "IIf(a, b, c) + d" is not
                // handled, because the matching paren is not the last character.
                if (lastParenPos > -1 && lastParenPos == part.Length - 1)
                {
                    string subExpr = BracketUtility.Between(part, firstParenPos, lastParenPos);

                    if (subExpr.Length > 0)
                    {
                        string[] args = StringScanner.SplitOutsideQuotes(subExpr, ',', false);

                        // The two-argument form of "If(" has no condition argument, so both
                        // arguments are treated as values. A two-argument "IIf(" is not rewritten.
                        if (args.Length == 2 && StringUtility.StartsWith(part, "If("))
                        {
                            whenTrue = args[0].Trim();
                            whenFalse = args[1].Trim();

                            bool hasRewritten = false;

                            if (!ExpressionParser.IsPartiallyResolved(whenTrue) && Optimize(ref whenTrue, false))
                            {
                                hasRewritten = true;
                            }

                            bool hasChanged = false;

                            if (!ExpressionParser.IsPartiallyResolved(whenFalse) && Optimize(ref whenFalse, false))
                            {
                                hasChanged = true;
                            }

                            if (hasRewritten || hasChanged)
                            {
                                // Only the text between the outer parens is replaced. The
                                // arguments are rejoined with ", ", which normalizes spacing.
                                part = StringUtility.ReplaceCount(part, firstParenPos + 1, lastParenPos - firstParenPos - 1, whenTrue + ", " + whenFalse);

                                return true;
                            }
                        }
                        else if (args.Length == 3)
                        {
                            string expr = args[0].Trim();
                            whenTrue = args[1].Trim();
                            whenFalse = args[2].Trim();

                            bool hasRewritten = false;

                            if (!ExpressionParser.IsPartiallyResolved(whenTrue) && Optimize(ref whenTrue, false))
                            {
                                hasRewritten = true;
                            }

                            bool hasChanged = false;

                            if (!ExpressionParser.IsPartiallyResolved(whenFalse) && Optimize(ref whenFalse, false))
                            {
                                hasChanged = true;
                            }

                            if (hasRewritten || hasChanged)
                            {
                                // The condition argument is written back unchanged; only the
                                // result branches are converted.
                                part = StringUtility.ReplaceCount(part, firstParenPos + 1, lastParenPos - firstParenPos - 1, expr + ", " + whenTrue + ", " + whenFalse);

                                return true;
                            }
                        }
                    }
                }
            }
        }

        return false;

    }

    /// <summary>
    /// Given a term spanning `termStart` to `termEnd` in `expr`, this converts the operand on the
    /// other side of its operator. The right-hand operand is preferred whenever an operator
    /// follows, and the left-hand one is tried only otherwise. If the left operand changes length,
    /// both offsets are shifted so they still point at the same term.
    /// </summary>
    public void ConvertOperandTerms(ref string expr, ref int termStart, ref int termEnd)
    {
        // A term directly after ')' is not processed at all.
        if (termStart > 0 && StringScanner.SafeCharAt(expr, termStart - 1) == ')')
        {
            return;
        }

        if (termEnd < expr.Length)
        {
            string operatorPart1 = ExpressionParser.NextOperator(expr, termEnd, out bool parentTypeResolved);

            if (operatorPart1.Length > 0)
            {
                // `num` points just past the operator, and `NextTerm` starts reading one character
                // before it.
                int num = StringUtility.SpecialIndexOf(expr, operatorPart1, termEnd) + operatorPart1.Length;
                string rhsTerm = ExpressionParser.NextTerm(expr, num - 1, TermOptions.None).Trim();

                // An empty-brace assignment to a term preceded by ']' is left for array handling
                // elsewhere.
                if (rhsTerm == "{}" && operatorPart1 == "=" && StringScanner.SafeCharAt(expr, termStart - 1) == ']')
                {
                    return;
                }

                int rhsTermLength = rhsTerm.Length;

                if (rhsTermLength == 0)
                {
                    return;
                }

                int rhsFullPos = StringUtility.SpecialIndexOf(expr, rhsTerm, num);

                // The `parentTypeResolved` reported by `NextOperator` decides how nulls and
                // generic casts are treated for the right operand.
                if (Optimize(ref rhsTerm, parentTypeResolved))
                {
                    expr = StringUtility.ReplaceCount(expr, rhsFullPos, rhsTermLength, rhsTerm);
                }

                // Once a following operator is found, the left side is never examined, whether or
                // not the right operand changed.
                return;
            }
        }

        if (termStart > 0)
        {
            // A term followed by '.' is the start of a member access, so the operator before it
            // does not apply to the term alone.
            if (termEnd < expr.Length && StringScanner.CharAt(expr, termEnd) == '.')
            {
                return;
            }

            string lhsOp = ExpressionParser.PreviousOperator(expr, termStart);

            if (lhsOp.Length > 0)
            {
                int lhsPos = StringUtility.SpecialLastIndexOf(expr, lhsOp, termStart - 1);
                string lhsTerm = ExpressionParser.PreviousTerm(expr, lhsPos, TermOptions.None).Trim();

                int lhsLength = lhsTerm.Length;

                if (lhsLength == 0)
                {
                    return;
                }

                int lhsFullPos = StringUtility.SpecialLastIndexOf(expr, lhsTerm, lhsPos);

                // Left operands are always optimized with the parent type treated as resolved.
                if (Optimize(ref lhsTerm, true))
                {
                    expr = StringUtility.ReplaceCount(expr, lhsFullPos, lhsLength, lhsTerm);

                    // The left operand comes before the span, so its length change moves both
                    // offsets. For example, "x" rewritten to "(short)x" adds 7 to each.
                    termStart = termStart + (lhsTerm.Length - lhsLength);
                    termEnd = termEnd + (lhsTerm.Length - lhsLength);
                }
            }
        }
    }
}
