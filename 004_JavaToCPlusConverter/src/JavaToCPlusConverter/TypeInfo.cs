namespace JavaToCPlusConverter
{
    /// <summary>
    /// The type of a declared name: the Java type, the C++ type it converts to and what kind of
    /// type that is. As a type expression it gives the type of its elements (GetInnerTypeParts).
    /// </summary>
    internal class TypeInfo : TypeExpressionBase
    {
        /// <summary>
        /// The Java type name without type arguments and array suffix.
        /// </summary>
        public string TypeName { get; private set; }

        public string CppTypeName { get; private set; }

        /// <summary>
        /// The type arguments ("&lt;K, V&gt;") and array suffix ("[]"); "" when there are none.
        /// </summary>
        public string TypeArguments { get; private set; }

        public string ArraySuffix { get; private set; }

        public bool IsPrimitive { get; private set; }

        public bool IsArray { get; private set; }

        public bool IsGeneric { get; private set; }

        /// <summary>
        /// A type held by value in C++ (a string, a vector, an enum...).
        /// </summary>
        public bool IsValueType { get; private set; }

        public TypeDetails Details { get; private set; }

        public bool IsInterface { get; private set; }

        /// <summary>
        /// A type held by pointer in C++: neither primitive nor a value type.
        /// </summary>
        public bool IsPointer
        {
            get { return !IsPrimitive && !IsValueType; }
        }

        public TypeInfo(string typeName, string cppTypeName, string typeArguments, string arraySuffix, bool isPrimitive,
            bool isArray, bool isGeneric, bool isValueType, TypeDetails details, bool isInterface)
        {
            TypeName = typeName ?? "";
            CppTypeName = cppTypeName ?? "";
            TypeArguments = typeArguments ?? "";
            ArraySuffix = arraySuffix ?? "";
            IsPrimitive = isPrimitive;
            IsArray = isArray;
            IsGeneric = isGeneric;
            IsValueType = isValueType;
            Details = details ?? new TypeDetails();
            IsInterface = isInterface;

            OriginalTypeName = TypeName;
            OriginalTypeArguments = TypeArguments;
            ConvertedTypeName = CppTypeName;
            ConvertedTypeArguments = TypeArguments;
            IsArrayType = isArray;
            IsGenericType = isGeneric;
            TypeArgumentCount = TypeArgumentHelper.CountTypeArguments(TypeArguments);
        }

        /// <summary>
        /// The type as declared in Java; false when it is not known.
        /// </summary>
        public bool GetDeclaration(string code, bool isStatement, out string typeName, out string typeArguments,
            out string arraySuffix, bool isMember = false)
        {
            typeName = TypeName;
            typeArguments = TypeArguments;
            arraySuffix = ArraySuffix;
            return TypeName.Length > 0;
        }

        /// <summary>
        /// The type as converted to C++; false when it is not known.
        /// </summary>
        public bool GetConvertedCode(string code, out string typeName, out string typeArguments, out string arraySuffix,
            bool forHeader = false)
        {
            typeName = Details.TypeName.Length > 0 ? Details.TypeName : CppTypeName;
            typeArguments = Details.TypeName.Length > 0 ? Details.TypeArguments : TypeArguments;
            arraySuffix = ArraySuffix;
            return typeName.Length > 0;
        }

        /// <summary>
        /// Converts the reference between start and end (its qualifier and the name): a Java
        /// member access left between them becomes the C++ one, "this.x" "this->x" and
        /// "Outer.x" "Outer::x". start and end move by the characters added in front of the
        /// name, so callers can follow the name by the move of start.
        /// </summary>
        public void ConvertReference(ref string code, string qualifier, ref int start, ref int end, string typeArguments)
        {
            if (qualifier.Length == 0 || start < 0 || start + qualifier.Length > code.Length)
                return;

            int dot = start + qualifier.Length;
            while (dot < end && char.IsWhiteSpace(code[dot]))
                dot++;
            if (dot < end && code[dot] == '.')
            {
                string access = qualifier == Keywords.This ? "->" : "::";
                code = CodeText.ReplaceAt(code, dot, 1, access);
                start += access.Length - 1;
                end += access.Length - 1;
            }
        }
    }
}
