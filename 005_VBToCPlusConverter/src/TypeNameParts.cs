    /// <summary>
    /// Holds a type reference split into name, type arguments and suffix, and classifies it as a
    /// built-in kind. A bare name is looked up directly, while anything with a suffix or arguments
    /// gets BuiltInType.None. The exception is a wrapper type whose inner type, as read by
    /// TypeArgumentParser, is built-in: it collapses to that inner type and its arguments are
    /// cleared. Subclasses construct it, and GetParts returns the possibly collapsed parts.
    /// </summary>
    internal class TypeNameParts {
        public readonly bool IsWrapperType;

        protected string TypeName { get; private set; }

        protected string Suffix { get; private set; }

        protected string TypeArguments { get; private set; }

        protected BuiltInType TypeKind { get; private set; }

        protected TypeNameParts(string typeName, string typeArguments, string suffix) {
            TypeName = typeName;
            TypeArguments = typeArguments;
            Suffix = suffix;

            if (Suffix.Length > 0 || TypeArguments.Length > 0)
                TypeKind = BuiltInType.None;
            else
                TypeKind = TypeNames.GetBuiltInType(TypeName);
            if (Suffix.Length == 0 && TypeKind == BuiltInType.None && TypeArguments.Length > 0)
                IsWrapperType = TypeNames.IsWrapperType(TypeName);
            if (IsWrapperType) {
                string tempStr = TypeArgumentParser.GetInnerType(TypeArguments);

                TypeKind = TypeNames.GetBuiltInType(tempStr);
                if (TypeKind != BuiltInType.None) {
                    TypeName = tempStr;
                    TypeArguments = "";
                }
            }
        }

        public void GetParts(out string typeName, out string typeArguments, out string suffix) {
            typeName = TypeName;
            typeArguments = TypeArguments;
            suffix = Suffix;
        }

        public BuiltInType Kind { get { return TypeKind; } }
    }
