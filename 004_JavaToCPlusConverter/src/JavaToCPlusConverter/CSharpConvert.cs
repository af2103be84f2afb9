using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using JavaToCPlusConverter.JavaLanguageObjectModel;

namespace JavaToCPlusConverter
{
    /// <summary>
    /// Writes the converted object model as C++ header and implementation text, and finishes that
    /// text (literals and comments restored, core type names spelled out, include lines added).
    /// </summary>
    internal static class CSharpConvert
    {
        /// <summary>
        /// Java library types that JavaTypeConversion.ConvertType leaves as they are.
        /// </summary>
        private static readonly Dictionary<string, string> libraryTypes = new Dictionary<string, string>
        {
            { "Collection", "std::vector" }, { "Iterable", "std::vector" }, { "Thread", "std::thread" }, { "Throwable", "std::exception" },
            { "Exception", "std::runtime_error" }, { "RuntimeException", "std::runtime_error" }, { "IllegalStateException", "std::runtime_error" },
            { "NullPointerException", "std::runtime_error" }, { "ArithmeticException", "std::runtime_error" }, { "IllegalArgumentException", "std::invalid_argument" },
            { "NumberFormatException", "std::invalid_argument" }, { "IndexOutOfBoundsException", "std::out_of_range" }, { "UnsupportedOperationException", "std::logic_error" }
        };

        /// <summary>
        /// The functional interfaces of java.util.function with their C++ function signature:
        /// {0}, {1}, {2} are the converted generic arguments.
        /// </summary>
        private static readonly Dictionary<string, string> functionalTypes = new Dictionary<string, string>
        {
            { "Runnable", "void()" }, { "Supplier", "{0}()" }, { "Callable", "{0}()" }, { "Consumer", "void({0})" }, { "BiConsumer", "void({0}, {1})" },
            { "Function", "{1}({0})" }, { "BiFunction", "{2}({0}, {1})" }, { "Predicate", "bool({0})" }, { "BiPredicate", "bool({0}, {1})" },
            { "UnaryOperator", "{0}({0})" }, { "BinaryOperator", "{0}({0}, {0})" }
        };

        private static readonly HashSet<string> wrapperTypes = new HashSet<string> { "Boolean", "Byte", "Character", "Short", "Integer", "Long", "Float", "Double" };

        private static readonly HashSet<string> fundamentalTypes = new HashSet<string> { "boolean", "byte", "char", "short", "int", "long", "float", "double" };

        private static readonly HashSet<string> primitiveTypes = new HashSet<string> { "boolean", "byte", "char", "short", "int", "long", "float", "double", "void", "var" };

        private static readonly string[,] includes =
        {
            { "std::string", "<string>" }, { "std::wstring", "<string>" }, { "std::u16string", "<string>" }, { "std::u32string", "<string>" },
            { "std::to_string", "<string>" }, { "std::to_wstring", "<string>" }, { "std::sto", "<string>" },
            { "std::wstring_convert", "<locale>" }, { "std::codecvt_utf8", "<codecvt>" }, { "std::codecvt_utf8_utf16", "<codecvt>" },
            { "std::vector", "<vector>" }, { "std::list", "<list>" }, { "std::unordered_map", "<unordered_map>" }, { "std::map", "<map>" },
            { "std::unordered_set", "<unordered_set>" }, { "std::set", "<set>" }, { "std::stack", "<stack>" }, { "std::queue", "<queue>" },
            { "std::deque", "<deque>" }, { "std::optional", "<optional>" }, { "std::any", "<any>" }, { "typeid", "<typeinfo>" }, { "std::thread", "<thread>" },
            { "std::stringstream", "<sstream>" }, { "std::wstringstream", "<sstream>" }, { "std::function", "<functional>" },
            { "std::int8_t", "<cstdint>" }, { "std::int16_t", "<cstdint>" }, { "std::int32_t", "<cstdint>" }, { "std::int64_t", "<cstdint>" },
            { "std::mutex", "<mutex>" }, { "std::scoped_lock", "<mutex>" }, { "std::lock_guard", "<mutex>" }, { "std::find", "<algorithm>" }, { "std::prev", "<iterator>" }, { "std::sort", "<algorithm>" },
            { "std::cout", "<iostream>" }, { "std::wcout", "<iostream>" }, { "std::cerr", "<iostream>" }, { "std::wcerr", "<iostream>" },
            { "std::runtime_error", "<stdexcept>" }, { "std::invalid_argument", "<stdexcept>" }, { "std::out_of_range", "<stdexcept>" },
            { "std::logic_error", "<stdexcept>" }, { "std::exception", "<exception>" }, { "std::numeric_limits", "<limits>" },
            { "std::abs", "<cmath>" }, { "std::sqrt", "<cmath>" }, { "std::pow", "<cmath>" }, { "std::floor", "<cmath>" }, { "std::ceil", "<cmath>" },
            { "std::llround", "<cmath>" }, { "std::max", "<algorithm>" }, { "std::min", "<algorithm>" },
            { "std::shared_ptr", "<memory>" }, { "std::make_shared", "<memory>" }, { "std::convertible_to", "<concepts>" }, { "std::is_arithmetic_v", "<type_traits>" }, { "std::format", "<format>" }
        };

        /// <summary>
        /// The C++ string type chosen in the options.
        /// </summary>
        public static string StringTypeName
        {
            get
            {
                switch (Options.CppOptions.StringConversion)
                {
                    case CPlusStringType.StdString:
                        return "std::string";
                    case CPlusStringType.StdU16String:
                        return "std::u16string";
                    case CPlusStringType.StdU32String:
                        return "std::u32string";
                    default:
                        return "std::wstring";
                }
            }
        }

        /// <summary>
        /// The C++ character type of the string type chosen in the options (Java's char).
        /// </summary>
        public static string CharTypeName
        {
            get
            {
                switch (Options.CppOptions.StringConversion)
                {
                    case CPlusStringType.StdString:
                        return "char";
                    case CPlusStringType.StdU16String:
                        return "char16_t";
                    case CPlusStringType.StdU32String:
                        return "char32_t";
                    default:
                        return "wchar_t";
                }
            }
        }

        /// <summary>
        /// C++ converts numbers to std::string and std::wstring only, and writes only those to its
        /// output streams: a std::u16string or std::u32string is converted from and to UTF-8 by
        /// this converter ("" for the other string types).
        /// </summary>
        public static string Utf8Converter
        {
            get
            {
                switch (Options.CppOptions.StringConversion)
                {
                    case CPlusStringType.StdU16String:
                        return "std::wstring_convert<std::codecvt_utf8_utf16<char16_t>, char16_t>()";
                    case CPlusStringType.StdU32String:
                        return "std::wstring_convert<std::codecvt_utf8<char32_t>, char32_t>()";
                    default:
                        return "";
                }
            }
        }

        /// <summary>
        /// The C++ standard exceptions that Java exceptions convert to and that take a message.
        /// </summary>
        public static bool IsStandardException(string cppType)
        {
            return Regex.IsMatch(cppType, @"^std::(runtime_error|invalid_argument|out_of_range|logic_error)$");
        }

        /// <summary>
        /// Converts the string type chosen in the options from and to UTF-8 (std::string, which
        /// the standard exceptions hold their messages in).
        /// </summary>
        public static string MessageConverter
        {
            get { return Utf8Converter.Length > 0 ? Utf8Converter : "std::wstring_convert<std::codecvt_utf8<wchar_t>>()"; }
        }

        /// <summary>
        /// The arguments of a C++ standard exception that a Java exception converts to: its message
        /// is a std::string (converted as UTF-8 from the string type chosen in the options), and it
        /// is given one where Java gives none. Other types keep their arguments.
        /// </summary>
        public static string ExceptionArguments(string cppType, string arguments)
        {
            if (!IsStandardException(cppType))
            {
                return arguments;
            }
            if (arguments.Trim().Length == 0)
            {
                return "\"\"";
            }
            return StringTypeName == "std::string" ? arguments : MessageConverter + ".to_bytes(" + arguments.Trim() + ")";
        }

        /// <summary>
        /// A number converted to the string type chosen in the options.
        /// </summary>
        public static string NumberToString(string number)
        {
            if (StringTypeName == "std::wstring")
            {
                return "std::to_wstring(" + number + ")";
            }
            return Utf8Converter.Length > 0 ? Utf8Converter + ".from_bytes(std::to_string(" + number + "))" : "std::to_string(" + number + ")";
        }

        /// <summary>
        /// The comment of a conversion message ("//" + its kind's prefix + its text + the detail), or ""
        /// when the message is switched off in the Conversion Message Options.
        /// </summary>
        public static string Comment(ConversionNoteType id, string detail)
        {
            if (!ConversionMessages.IsEnabled(id))
                return "";
            ConversionMessage message = ConversionMessages.All[id];
            return "//" + (message.Kind == CommentKind.Note ? Options.Messages.NotePrefix : message.Kind == CommentKind.Warning ? Options.Messages.WarningPrefix : Options.Messages.ToDoPrefix) + message.Text + detail;
        }

        /// <summary>
        /// The comment of a conversion message (Comment) as a line at indent, or "" when the message
        /// is switched off.
        /// </summary>
        public static string CommentLine(string indent, ConversionNoteType id, string detail)
        {
            string comment = Comment(id, detail);
            return comment.Length > 0 ? indent + comment + "\r\n" : "";
        }

        /// <summary>
        /// The type name without package, generic arguments and array brackets.
        /// </summary>
        public static string BaseName(string javaType)
        {
            string name = javaType;
            int generic = name.IndexOf('<');
            if (generic >= 0)
            {
                name = name.Substring(0, generic);
            }
            name = name.Replace("[]", "").Replace("...", "").Trim();
            return Regex.Replace(name, @"^([a-z_][\w$]*\.)+", "");
        }

        private static List<string> GenericArguments(string javaType)
        {
            int open = javaType.IndexOf('<');
            if (open < 0)
            {
                return new List<string>();
            }
            int close = BracketHelper.FindClosing(javaType, open);
            return JavaCodeParser.SplitTopLevel(javaType.Substring(open + 1, Math.Max(0, close - open - 1)), ',');
        }

        /// <summary>
        /// True for types held by pointer in C++: classes and interfaces that are neither
        /// library value types (or value-like types, among them the options file's stack
        /// allocation types) nor functional interfaces. Arrays become vectors, held by value.
        /// </summary>
        public static bool IsReferenceType(string javaType)
        {
            javaType = javaType.Trim();
            if (javaType.EndsWith("]", StringComparison.Ordinal) || javaType.EndsWith("...", StringComparison.Ordinal))
            {
                return false;
            }
            string name = BaseName(javaType);
            JavaTypeDeclaration type;
            if (primitiveTypes.Contains(name) || JavaTypeConversion.IsValueLikeType(name) || NativeTypes.GetNativeType(name).Length > 0 || libraryTypes.ContainsKey(name) || FunctionSignature(javaType) != null
                || name == "String" || name == "CharSequence" || name == "StringBuilder" || name == "StringBuffer" || name.StartsWith("?", StringComparison.Ordinal)
                || JavaCodeModel.Current.TypeParameterNames.Contains(name))
            {
                return false;
            }
            if (JavaCodeModel.Current.TypesByName.TryGetValue(name, out type))
            {
                return type.Kind != TypeKind.EnumType && !IsFunctionPointerInterface(type);
            }
            return true;
        }

        /// <summary>
        /// The function signature of a functional interface of the Java library (functionalTypes),
        /// or null: a snippet names those of java.util.function and java.util.concurrent only with
        /// their import.
        /// </summary>
        private static string FunctionSignature(string javaType)
        {
            string name = BaseName(javaType);
            string signature;
            string package = name == "Callable" ? "java.util.concurrent" : "java.util.function";
            if (!functionalTypes.TryGetValue(name, out signature) || (name != "Runnable" && !javaType.TrimStart().StartsWith(package + ".", StringComparison.Ordinal)
                && !JavaCodeModel.Current.IsImported(package, name)))
            {
                return null;
            }
            return signature;
        }

        private static bool IsFunctionPointerInterface(JavaTypeDeclaration type)
        {
            return type.IsFunctionalInterface && Options.JavaToCPlusOptions.FunctionalInterfacesToFunctionPointers;
        }

        /// <summary>
        /// True for a functional interface type whose method returns void.
        /// </summary>
        public static bool IsVoidFunctionalType(string javaType)
        {
            string name = BaseName(javaType);
            JavaTypeDeclaration type;
            if (FunctionSignature(javaType) != null)
            {
                return FunctionSignature(javaType).StartsWith("void", StringComparison.Ordinal);
            }
            return JavaCodeModel.Current.TypesByName.TryGetValue(name, out type) && IsFunctionPointerInterface(type)
                && type.Members.Any(m => m.Kind == DeclarationLineType.AbstractMethodHeader && m.Type == "void");
        }

        /// <summary>
        /// The Java parameter types of the function of a java.util.function type: its generic
        /// arguments in their places ("Predicate&lt;String&gt;" gives String).
        /// </summary>
        public static List<string> FunctionalParameterTypes(string javaType)
        {
            string signature;
            List<string> arguments = GenericArguments(javaType);
            return !functionalTypes.TryGetValue(BaseName(javaType), out signature) ? new List<string>()
                : Regex.Matches(signature.Substring(signature.IndexOf('(')), @"\{(\d)\}").Cast<Match>().Select(m => int.Parse(m.Groups[1].Value)).Where(i => i < arguments.Count).Select(i => arguments[i]).ToList();
        }

        /// <summary>
        /// Converts a Java type to the C++ type it is declared with: reference types become
        /// pointers.
        /// </summary>
        public static string ConvertDeclarationType(string javaType)
        {
            return ConvertDeclarationType(javaType, false);
        }

        /// <summary>
        /// Converts the type of a parameter (isParameter) or of any other declaration: reference
        /// types become pointers, or the shared pointers chosen in the Modern C++ Options.
        /// </summary>
        public static string ConvertDeclarationType(string javaType, bool isParameter)
        {
            string converted = ConvertTypeName(javaType);
            string pointer = IsReferenceType(javaType) ? "*" : "";
            if (isParameter ? Options.CppOptions.IsSmartPointerParameter(pointer, converted) : Options.CppOptions.IsSmartPointer(pointer))
            {
                return Options.CppOptions.SharedPointerType + "<" + converted + ">";
            }
            return converted + pointer;
        }

        /// <summary>
        /// The type a field, local, parameter (isParameter) or method result is declared with: a
        /// wrapper type (Integer, Boolean, ...) is a std::optional of its value, as chosen in the
        /// Modern C++ Options.
        /// </summary>
        public static string ConvertVariableType(string javaType, bool isParameter)
        {
            if (Options.JavaToCPlusOptions.UseStdOptionalForWrapperTypes && wrapperTypes.Contains(Regex.Replace(javaType.Trim(), @"^java\.lang\.", "")))
            {
                return "std::optional<" + ConvertTypeName(javaType) + ">";
            }
            return ConvertDeclarationType(javaType, isParameter);
        }

        /// <summary>
        /// A value given to a declaration of cppType: null is an empty std::optional
        /// (DeclaredTypeInfo).
        /// </summary>
        /// <summary>
        /// A diamond creating an object of the declared class ("Box&lt;String&gt; b = new Box&lt;&gt;()")
        /// takes the type arguments of the declared type.
        /// </summary>
        public static string FillDiamond(string javaType, string value)
        {
            string typeName, typeArguments, arraySuffix;
            TypeParser.SplitType(javaType.Trim(), out typeName, out typeArguments, out arraySuffix);
            return typeArguments.Length == 0 || arraySuffix.Length > 0 ? value : Regex.Replace(value, @"^(\s*new\s+" + Regex.Escape(typeName) + @")\s*<\s*>", "$1" + typeArguments);
        }

        public static string ConvertInitialValue(string cppType, string value)
        {
            string typeName, typeArguments, arraySuffix;
            TypeParser.SplitType(cppType, out typeName, out typeArguments, out arraySuffix);
            var declared = new DeclaredTypeInfo(typeName, typeArguments, arraySuffix);
            string converted = value.Trim();
            return (declared.IsOptional || declared.IsPrimitive) && declared.TryConvertValue(ref converted, false) ? converted : value;
        }

        /// <summary>
        /// Converts a Java type name (with generic arguments and array brackets) to the C++ type
        /// name: arrays to std::vector, library types to their standard library counterparts,
        /// functional interfaces to std::function, Java primitive types through
        /// JavaTypeConversion.ConvertType.
        /// </summary>
        public static string ConvertTypeName(string javaType)
        {
            javaType = javaType.Trim();
            // an array is a vector or, as chosen in the options, a pointer to its first element
            if (javaType.EndsWith("[]", StringComparison.Ordinal) || javaType.EndsWith("...", StringComparison.Ordinal))
            {
                string element = ConvertDeclarationType(javaType.Substring(0, javaType.Length - (javaType.EndsWith("]", StringComparison.Ordinal) ? 2 : 3)));
                return Options.CppOptions.ConvertArraysToVectors ? "std::vector<" + element + ">" : element + "*";
            }
            if (javaType.StartsWith("?", StringComparison.Ordinal))
            {
                Match bound = Regex.Match(javaType, @"^\?\s+(extends|super)\s+(.*)$");
                return bound.Success ? ConvertDeclarationType(bound.Groups[2].Value) : "std::any";
            }

            string name = BaseName(javaType);
            List<string> arguments = GenericArguments(javaType).Select(ConvertDeclarationType).ToList();
            // the type that a type replacement rule of the options file gives in its place
            string mapped = TypeReplacements.GetReplacementType(name);
            JavaTypeDeclaration type;
            if (mapped.Length > 0)
            {
                return arguments.Count > 0 ? mapped + "<" + string.Join(", ", arguments) + ">" : mapped;
            }
            if (name == "var")
            {
                return "auto";
            }
            if (name == "String" || name == "CharSequence")
            {
                return StringTypeName;
            }
            if (name == "StringBuilder" || name == "StringBuffer")
            {
                return StringTypeName == "std::string" ? "std::stringstream" : "std::wstringstream";
            }
            if ((mapped = FunctionSignature(javaType)) != null)
            {
                return "std::function<" + string.Format(mapped, arguments.Concat(Enumerable.Repeat("std::any", 3)).ToArray()) + ">";
            }
            if (JavaCodeModel.Current.TypesByName.TryGetValue(name, out type) && IsFunctionPointerInterface(type))
            {
                JavaMember method = type.Members.FirstOrDefault(m => m.Kind == DeclarationLineType.AbstractMethodHeader && !m.HasModifier("static"));
                if (method != null)
                {
                    return "std::function<" + ConvertDeclarationType(method.Type) + "(" + string.Join(", ", method.Parameters.Select(p => ConvertDeclarationType(p.Type))) + ")>";
                }
            }
            if (libraryTypes.TryGetValue(name, out mapped))
            {
                return arguments.Count > 0 ? mapped + "<" + string.Join(", ", arguments) + ">" : mapped;
            }

            // primitive, wrapper and collection types, and nested types of the unit
            string converted = JavaTypeConversion.ConvertType(NativeTypes.GetNativeType(name).Length > 0 ? name : javaType.IndexOf('<') >= 0 ? javaType.Substring(0, javaType.IndexOf('<')).Trim() : javaType);
            // a nested type named through its outer type: Outer.Inner becomes Outer::Inner
            converted = converted.Replace(".", "::");
            return arguments.Count > 0 ? converted + "<" + string.Join(", ", arguments) + ">" : converted;
        }

        /// <summary>
        /// Converts the name of a base class or interface: a type of the unit keeps its (outer
        /// qualified) name, even where its variables become function objects.
        /// </summary>
        public static string ConvertBaseTypeName(string javaType)
        {
            JavaTypeDeclaration type;
            if (JavaCodeModel.Current.TypesByName.TryGetValue(BaseName(javaType), out type) && type.QualifiedName.Length > 0)
            {
                List<string> arguments = GenericArguments(javaType).Select(ConvertDeclarationType).ToList();
                return arguments.Count > 0 ? type.QualifiedName + "<" + string.Join(", ", arguments) + ">" : type.QualifiedName;
            }
            return ConvertTypeName(javaType);
        }

        /// <summary>
        /// Declares name (with any declarator text after it) as type, with the pointer stars next
        /// to the name or, as chosen in the options, to the type.
        /// </summary>
        public static string Declare(string cppType, string nameAndRest)
        {
            if (cppType.EndsWith("*", StringComparison.Ordinal) && !Options.CppOptions.PointerCharsAfterType)
            {
                return cppType.TrimEnd('*').TrimEnd() + " " + new string('*', cppType.Length - cppType.TrimEnd('*').Length) + nameAndRest;
            }
            return cppType + " " + nameAndRest;
        }

        // the assignment, increment or decrement of what stands before, of a variable, and the changes of an array's element or of a collection ({0} its name)
        private const string assignment = @"\s*(?:(?:[-+*/%&|^]|<<|>>>?)?=(?!=)|\+\+|--)";
        private const string assigned = @"(?<![\w$.]){0}" + assignment + @"|(?:\+\+|--)\s*{0}(?![\w$])";
        private const string changed = @"(?<![\w$.]){0}(?:\s*\[(?:[^\[\];]|\[[^\[\];]*\])*\])+" + assignment + @"|(?:\+\+|--)\s*{0}\s*\[|\b(?:Arrays|Collections)\s*\.\s*(?:sort|fill|reverse|shuffle|swap|rotate|addAll)\s*\(\s*{0}(?![\w$])"
            + @"|(?<![\w$.]){0}\s*\.\s*(?:add|addAll|addFirst|addLast|remove|removeAll|removeIf|removeFirst|removeLast|retainAll|clear|put|putAll|putIfAbsent|set|sort|push|pop|offer|poll|replaceAll|merge|compute|computeIfAbsent)\s*\(";

        /// <summary>
        /// Declares a parameter of member: strings (and, as chosen in the options, fundamental
        /// types) that the method does not assign are passed by const reference; an array (no
        /// variable arguments) or collection that the method changes and does not assign, and a
        /// string builder, by reference, as Java passes the object; withName false leaves the name out.
        /// </summary>
        private static string DeclareParameter(JavaParameter parameter, bool withName, JavaMember member)
        {
            string name = withName ? parameter.Name : "";
            string baseName = BaseName(parameter.Type);
            bool isArray = parameter.Type.EndsWith("]", StringComparison.Ordinal) || parameter.Type.EndsWith("...", StringComparison.Ordinal);
            if (!isArray && ((baseName == "String" && Options.CppOptions.ConvertStringParamsToConstReferences)
                || (fundamentalTypes.Contains(parameter.Type) && Options.CppOptions.ConvertFundamentalTypeParamsToConstReferences))
                && !ChangesParameter(member, parameter, assigned))
            {
                return "const " + parameter.CppType + " &" + name;
            }
            if (!parameter.Type.EndsWith("...", StringComparison.Ordinal) && (parameter.CppType.EndsWith("stringstream", StringComparison.Ordinal)
                || (Regex.IsMatch(parameter.CppType, @"^std::(vector|list|deque|(unordered_)?(map|set))<") && ChangesParameter(member, parameter, changed) && !ChangesParameter(member, parameter, assigned))))
            {
                return parameter.CppType + " &" + name;
            }
            return withName ? Declare(parameter.CppType, name) : parameter.CppType;
        }

        /// <summary>
        /// True when a method of the unit named as member with as many parameters (member, its
        /// overloads, its overrides and the method it overrides, which share one signature) changes its
        /// parameter in the place of parameter: its body matches pattern, {0} standing for the name.
        /// </summary>
        private static bool ChangesParameter(JavaMember member, JavaParameter parameter, string pattern)
        {
            int index = member.Parameters.IndexOf(parameter);
            return new[] { member }.Concat(JavaTypeConversion.AllTypes(JavaCodeModel.Current.Types).Concat(new[] { JavaCodeModel.Current.GlobalMembers }).SelectMany(t => t.Members))
                .Any(m => m.Name == member.Name && m.Parameters.Count == member.Parameters.Count && m.Body != null && Regex.IsMatch(m.Body, pattern.Replace("{0}", Regex.Escape(m.Parameters[index].Name))));
        }

        /// <summary>
        /// Converts the object model of code to C++: the header text gets the type declarations
        /// (and, without separate files, all method bodies); the implementation text gets the
        /// method definitions. A nested call (isNested) converts code as a block of statements
        /// sharing the state of parentData. inMethodBody: the statements outside of types and
        /// methods are converted as method body code and written after the declarations.
        /// </summary>
        public static void ConvertObjectModelToCSharp(string code, bool isNested, bool forFinalOutput, BlockConversion.TempConversionData parentData, bool inMethodBody, bool separateHeaderAndImplementationFiles, out string headerCode, out string implementationCode, string additionalHeaderSourceCode, string additionalImplementationSourceCode)
        {
            if (isNested)
            {
                BlockConversion.convertBlock(code, true, forFinalOutput, parentData, inMethodBody, separateHeaderAndImplementationFiles, out implementationCode, out headerCode, additionalHeaderSourceCode, additionalImplementationSourceCode);
                return;
            }

            JavaCodeModel model = JavaCodeModel.Current;
            if (model.Code != code)
            {
                int parseErrors;
                JavaCodeParser.ConvertJavaCodeToObjectModel(code, out parseErrors, false, true, additionalHeaderSourceCode, false);
                model = JavaCodeModel.Current;
            }

            // lambda bodies and iterators set aside by an earlier conversion are not this code's
            LambdaFunctions.Reset();
            VariableScope.Current.Variables.Clear();
            TypeRegistry.Instance.MethodInfos.Clear();

            var header = new StringBuilder();
            var implementation = new StringBuilder();
            if (!string.IsNullOrEmpty(additionalHeaderSourceCode))
            {
                header.Append(additionalHeaderSourceCode.TrimEnd() + "\r\n\r\n");
            }
            if (separateHeaderAndImplementationFiles && !string.IsNullOrEmpty(additionalImplementationSourceCode))
            {
                implementation.Append(additionalImplementationSourceCode.TrimEnd() + "\r\n\r\n");
            }

            // the types the declarations use that are neither of the unit nor of the library are
            // included from their headers, as the options file chooses
            if (Options.CppOptions.AddIncludeStatementsForMissingTypes)
            {
                foreach (string missing in MissingTypes(model))
                {
                    header.Append("#include \"" + missing + ".h\"\r\n");
                }
            }
            // the imports not omitted in the options name what the code uses of other packages
            foreach (string import in model.Imports.Where(i => !Options.Java_PackageTranslations.IsIgnoredImport(i)))
            {
                header.Append((import.EndsWith(".*", StringComparison.Ordinal) ? "using namespace " + import.Substring(0, import.Length - 2) : "using " + import).Replace(".", "::") + ";\r\n");
            }
            if (header.Length > 0 && !header.ToString().EndsWith("\r\n\r\n", StringComparison.Ordinal))
            {
                header.Append("\r\n");
            }
            int helperStart = header.Length;

            var writer = new ModelWriter(header, implementation, separateHeaderAndImplementationFiles);
            foreach (JavaMember member in model.GlobalMembers.Members)
            {
                if (App.IsCancelled)
                {
                    break;
                }
                writer.WriteMember(member, model.GlobalMembers, "", false);
            }
            int headerStart = header.Length;
            int implementationStart = implementation.Length;
            writer.WriteForwardDeclarations(model.Types, "");
            foreach (JavaTypeDeclaration type in model.Types)
            {
                if (App.IsCancelled)
                {
                    break;
                }
                writer.WriteType(type, "", false);
            }
            // the types of a package are in the namespace of that name
            if (model.PackageName.Length > 0)
            {
                // one statement for the nested namespaces (C++17), or one per level, as chosen in the Modern C++ Options
                string[] names = Options.CppOptions.AllowNestedNamespaceInSingleStatement ? new[] { model.PackageName.Replace(".", "::") } : model.PackageName.Split('.');
                string namespaceStart = string.Concat(names.Select(name => "namespace " + name + "\r\n{\r\n"));
                string namespaceEnd = CodeText.Repeat(names.Length, "}\r\n");
                if (header.Length > headerStart)
                {
                    header.Insert(headerStart, namespaceStart).Append(namespaceEnd).Replace("\r\n\r\n}\r\n", "\r\n}\r\n", header.Length - namespaceEnd.Length - 4, namespaceEnd.Length + 4);
                }
                if (implementation.Length > implementationStart)
                {
                    implementation.Insert(implementationStart, namespaceStart).Append(namespaceEnd).Replace("\r\n\r\n}\r\n", "\r\n}\r\n", implementation.Length - namespaceEnd.Length - 4, namespaceEnd.Length + 4);
                }
            }

            writer.WriteComments(model.TrailingComments, "");

            // a C++ main function calls the Java main method, as chosen in the options
            JavaTypeDeclaration mainType = JavaTypeConversion.AllTypes(model.Types).FirstOrDefault(t => t.Members.Any(IsMainMethod));
            if (mainType != null && Options.CppOptions.GenerateMainFunction)
            {
                string stringType = StringTypeName;
                StringBuilder target = separateHeaderAndImplementationFiles && mainType.TypeParameters.Length == 0 ? implementation : header;
                target.Append((target.ToString().EndsWith("\r\n\r\n", StringComparison.Ordinal) ? "" : "\r\n") + "int main(int argc, char **argv)\r\n{\r\n\tstd::vector<" + stringType + "> args;\r\n\tfor (int i = 1; i < argc; i++)\r\n\t{\r\n");
                target.Append(stringType == "std::string" ? "\t\targs.push_back(argv[i]);\r\n" : "\t\tstd::string arg = argv[i];\r\n\t\targs.push_back(" + stringType + "(arg.begin(), arg.end()));\r\n");
                target.Append("\t}\r\n\r\n\t" + (model.PackageName.Length > 0 ? model.PackageName.Replace(".", "::") + "::" : "") + mainType.QualifiedName + "::main(args"
                    + (Options.CppOptions.ConvertArraysToVectors ? "" : ".data()") + ");\r\n}\r\n");
            }

            if (model.Statements.Count > 0)
            {
                string converted, unused;
                BlockConversion.TempConversionData data = parentData ?? ConversionDataFor(model.GlobalMembers, true);
                BlockConversion.convertBlock(BlockConversion.LayOut(string.Join("\r\n", model.Statements)), true, forFinalOutput, data, inMethodBody, separateHeaderAndImplementationFiles, out converted, out unused, "", "");
                header.Append(ConvertCallArguments(converted, null, data) + "\r\n");
            }

            // the exceptions that have no C++ counterpart get classes of their own, as chosen in the options
            if (Options.CppOptions.AddExceptionHelperClasses)
            {
                header.Insert(helperStart, ExceptionHelperClasses(header.ToString() + implementation.ToString()));
            }

            headerCode = header.ToString();
            implementationCode = implementation.ToString();
        }

        /// <summary>
        /// A class for each exception or error that the code (outside of comments) names and that
        /// is neither a type of the unit nor a standard exception: a std::runtime_error taking the
        /// message in the string type chosen in the options.
        /// </summary>
        private static string ExceptionHelperClasses(string code)
        {
            string stringType = StringTypeName;
            var text = new StringBuilder();
            IEnumerable<string> names = Regex.Matches(Regex.Replace(code, "//.*", ""), @"(?<![\w$:.])[A-Z][\w$]*(Exception|Error)(?![\w$])").Cast<Match>().Select(m => m.Value).Distinct();
            foreach (string name in names.Where(n => !JavaCodeModel.Current.TypesByName.ContainsKey(n)))
            {
                text.Append("//Helper class added by " + App.ProductName + ":\r\nclass " + name + " : public std::runtime_error\r\n{\r\npublic:\r\n\t" + name + "(const " + stringType + " &message = " + stringType
                    + "()) : std::runtime_error(std::string(message.begin(), message.end()))\r\n\t{\r\n\t}\r\n};\r\n\r\n");
            }
            return text.ToString();
        }

        /// <summary>
        /// True when, as chosen in the options, the close method of a class (of javaType) is its
        /// destructor: a class of the unit that is a java.io.Closeable.
        /// </summary>
        public static bool ClosesInDestructor(string javaType)
        {
            JavaTypeDeclaration type;
            return JavaCodeModel.Current.TypesByName.TryGetValue(BaseName(javaType), out type) && ClosesInDestructor(type);
        }

        private static bool ClosesInDestructor(JavaTypeDeclaration type)
        {
            return Options.JavaToCPlusOptions.ConvertCloseableCloseToDestructor && type.Kind == TypeKind.ClassType && IsCloseable(type, 0);
        }

        private static bool IsCloseable(JavaTypeDeclaration type, int depth)
        {
            JavaTypeDeclaration baseType;
            return depth < 32 && type.Interfaces.Concat(new[] { type.BaseClass }).Where(b => b.Length > 0).Any(b => BaseName(b) == "Closeable"
                || (JavaCodeModel.Current.TypesByName.TryGetValue(BaseName(b), out baseType) && IsCloseable(baseType, depth + 1)));
        }

        /// <summary>
        /// The types named in the declarations of the unit's types (base types, fields, methods,
        /// parameters) that the unit does not declare and the converter maps to no C++ type.
        /// </summary>
        private static List<string> MissingTypes(JavaCodeModel model)
        {
            var missing = new List<string>();
            foreach (JavaTypeDeclaration type in JavaTypeConversion.AllTypes(model.Types))
            {
                IEnumerable<string> used = new[] { type.BaseClass }.Concat(type.Interfaces).Concat(type.Members.Select(m => m.Type)).Concat(type.Members.SelectMany(m => m.Parameters.Select(p => p.Type)));
                foreach (Match name in used.SelectMany(t => Regex.Matches(t, @"(?<![\w$.])(?:[a-z_][\w$]*\.)*([A-Z][\w$]*)").Cast<Match>()))
                {
                    string typeName = name.Groups[1].Value;
                    if (!missing.Contains(typeName) && !model.TypesByName.ContainsKey(typeName) && !model.TypeParameterNames.Contains(typeName) && ConvertTypeName(typeName) == typeName)
                    {
                        missing.Add(typeName);
                    }
                }
            }
            return missing;
        }

        /// <summary>
        /// An inner class: a class nested in a class without being static, whose instances belong
        /// to an instance of the outer class.
        /// </summary>
        public static bool IsInnerClass(JavaTypeDeclaration type)
        {
            return type.Outer != null && type.Kind == TypeKind.ClassType && !type.HasModifier("static")
                && type.Outer.Kind == TypeKind.ClassType;
        }

        /// <summary>
        /// In the converted code of a member of an inner class, the instance fields and methods of
        /// the outer classes are reached through the outer instance ("outerInstance->count", one
        /// hop per level of nesting). Names declared nearer (members of the class itself or of a
        /// class in between, parameters) hide those further out.
        /// </summary>
        private static string QualifyOuterInstanceMembers(string code, JavaMember member, JavaTypeDeclaration type)
        {
            // an inner class is created with the instance it belongs to: this, or the outer
            // instance reached from here when it belongs to an outer class
            int levels = 0;
            for (JavaTypeDeclaration scope = type; scope != null && !member.HasModifier("static"); scope = IsInnerClass(scope) ? scope.Outer : null)
            {
                string instance = levels == 0 ? Keywords.This : CodeText.Repeat(levels, ConverterNames.OuterInstance + "->").TrimEnd('>').TrimEnd('-');
                foreach (JavaTypeDeclaration inner in scope.NestedTypes.Where(IsInnerClass))
                {
                    code = Regex.Replace(code, @"(?<![\w$])((?:new\s+|std::make_shared<)(?:[\w$]+::)*" + Regex.Escape(inner.Name) + @">?\s*\()(\s*\))?",
                        m => m.Groups[1].Value + instance + (m.Groups[2].Success ? m.Groups[2].Value : ", "));
                }
                levels++;
            }

            var hidden = new HashSet<string>(member.Parameters.Select(p => p.Name));
            var hiddenMethods = new HashSet<string>();
            var references = new List<MemberReference>();
            int depth = 0;
            for (JavaTypeDeclaration inner = type; IsInnerClass(inner) && !member.HasModifier("static"); inner = inner.Outer)
            {
                // the class's own members and those it inherits from classes of the unit
                foreach (JavaTypeDeclaration declaring in ClassChain(inner))
                {
                    hidden.UnionWith(FieldNames(declaring).Keys);
                    hiddenMethods.UnionWith(declaring.Members.Where(m => m.Kind != DeclarationLineType.FieldDeclaration).Select(m => m.Name));
                }
                depth++;
                // "Outer.this" is the outer instance itself
                string chain = CodeText.Repeat(depth, ConverterNames.OuterInstance + "->");
                code = Regex.Replace(code, @"(?<![\w$:])(?:[\w$]+::)*" + Regex.Escape(inner.Outer.Name) + @"\s*::\s*this(?![\w$])", chain.Substring(0, chain.Length - 2));
                foreach (ConvertedMethodInfo method in MethodInfos(inner.Outer).Where(m => !m.IsStatic && !m.IsConstructor && !hiddenMethods.Contains(m.Name)))
                {
                    method.ConvertCalls(ref code, "", type.QualifiedName, depth, true, references);
                }
                foreach (VariableNode field in FieldNodes(inner.Outer).Where(f => !f.IsStatic && !hidden.Contains(f.Name)))
                {
                    field.QualifyOuterReferences(ref code, "", type.QualifiedName, depth, true, references);
                }
            }
            return code;
        }

        /// <summary>
        /// A class whose code locks on its instance: a synchronized method or a
        /// "synchronized (this)" block (ClassBodyInfo).
        /// </summary>
        public static bool LocksOnItself(JavaTypeDeclaration type)
        {
            if (type == null || type.Kind != TypeKind.ClassType)
            {
                return false;
            }
            var body = new ClassBodyInfo(type.Name, type.Outer == null ? "" : type.Outer.Name, type.Kind, GenericArguments(type.TypeParameters), type.HasModifier("static"), type.HasModifier("abstract"));
            foreach (JavaMember member in type.Members.Where(m => m.Body != null))
            {
                // a static synchronized method locks on the class, not on an instance
                body.CheckTextForSelfReference(string.Join(" ", member.Modifiers), member.HasModifier("static"));
                body.CheckLinesForSelfReference(member.Body.Split('\n').Select(StringHelper.RemoveSpaces).ToList(), 0);
            }
            return body.HasSelfReference;
        }

        /// <summary>
        /// The methods of a type as the call conversion knows them, made once per conversion while
        /// the type and its outer types are on the class stack: those it declares and those it
        /// inherits from its base class of the unit (not private, not overridden), with the type
        /// arguments it gives the base class in place of the type parameters.
        /// </summary>
        private static List<ConvertedMethodInfo> MethodInfos(JavaTypeDeclaration type)
        {
            if (TypeRegistry.Instance.MethodInfos.ContainsKey(type.QualifiedName))
            {
                return TypeRegistry.Instance.GetMethodInfos(type.QualifiedName);
            }
            // known before those of its base class, so a base class extending the type adds none
            TypeRegistry.Instance.MethodInfos[type.QualifiedName] = new List<ConvertedMethodInfo>();
            JavaTypeDeclaration baseType;
            List<ConvertedMethodInfo> inherited = JavaCodeModel.Current.TypesByName.TryGetValue(BaseName(type.BaseClass), out baseType) ? MethodInfos(baseType) : new List<ConvertedMethodInfo>();
            int pushed = PushClassChain(type);
            ClassStack.Instance.SetCurrentType(type.QualifiedName, type.QualifiedName);
            List<ConvertedMethodInfo> methods = ClassStack.Instance.CurrentMethods;
            foreach (JavaMember method in type.Members.Where(m => m.Kind != DeclarationLineType.FieldDeclaration && !m.IsInitializerBlock))
            {
                var parameters = method.Parameters.Select(p =>
                {
                    string typeName, typeArguments, arraySuffix;
                    TypeParser.SplitType(p.Type.EndsWith("...", StringComparison.Ordinal) ? p.Type.Substring(0, p.Type.Length - 3) : p.Type, out typeName, out typeArguments, out arraySuffix);
                    string cppName, cppArguments, cppSuffix;
                    TypeParser.SplitType(ConvertDeclarationType(typeName + typeArguments), out cppName, out cppArguments, out cppSuffix);
                    return new ParameterInfo(p.Name, cppName, cppArguments, p.Type.EndsWith("...", StringComparison.Ordinal) ? "..." : arraySuffix, new TypeDetails(typeName, typeArguments), false);
                }).ToList();
                string returnType = method.IsConstructor ? "" : method.CppType;
                methods.Add(new ConvertedMethodInfo(method.IsConstructor ? type.Name : method.Name, type.Name, method.HasModifier("static"), returnType, "", "",
                    !method.HasModifier("private") && !method.HasModifier("protected"), method.HasModifier("private"), method.IsConstructor, MethodOrigin.Declared, 0, 0,
                    parameters, method.Body != null, method.Type, "", method.HasModifier("abstract"), method.HasModifier("default"),
                    method.HasModifier("synchronized")));
            }
            foreach (ConvertedMethodInfo method in inherited.Where(m => !m.IsConstructor && !m.IsPrivate).ToList())
            {
                if (!methods.Any(m => m.Name == method.Name && m.ParameterCount == method.ParameterCount))
                {
                    methods.Add(InheritedCopy(method, type));
                }
            }
            for (int i = 0; i < pushed; i++)
            {
                ClassStack.Instance.PopClass();
            }
            return methods;
        }

        /// <summary>
        /// A method (or constructor) of the base class of type as type sees it: a member of the
        /// class on the class stack, with type's type arguments for the base class's type parameters.
        /// </summary>
        private static ConvertedMethodInfo InheritedCopy(ConvertedMethodInfo method, JavaTypeDeclaration type)
        {
            ConvertedMethodInfo copy = method.Copy;
            List<string> parameters = JavaTypeConversion.TypeParameterNames(JavaCodeModel.Current.TypesByName[BaseName(type.BaseClass)].TypeParameters).ToList();
            copy.QualifiedClassName = ClassStack.Instance.QualifiedClassName.Length > 0 ? ClassStack.Instance.QualifiedClassName : copy.QualifiedClassName;
            copy.SubstituteParameterTypes(parameters, GenericArguments(type.BaseClass));
            if (copy.ReturnType != null)
            {
                copy.SubstituteReturnType(parameters, GenericArguments(type.BaseClass));
            }
            return copy;
        }

        /// <summary>
        /// Fits the arguments of the calls in converted code of type (null: code outside the types)
        /// to the parameters of the methods and constructors of the unit they call (ConvertedMethodInfo):
        /// calls of the type's own methods, object creations, the this(...) or base(...) call that is
        /// the code of a constructor initializer and, outside the types, calls of static methods
        /// through their class; variable arguments are packed into the vector (PackVariableArguments
        /// packs those of the other calls). The type's members reached through "this." are reached
        /// through "this->" (VariableNode, ConvertedMethodInfo). The variables of data are in
        /// VariableScope meanwhile.
        /// </summary>
        private static string ConvertCallArguments(string code, JavaTypeDeclaration type, BlockConversion.TempConversionData data, bool isInitializer = false)
        {
            // an array with its array brackets, whether or not arrays are vectors
            var variables = data.VariableTypes.Select(v => new VariableInfo(v.Key, v.Value.EndsWith("]", StringComparison.Ordinal)
                ? ConvertDeclarationType(v.Value.Substring(0, v.Value.LastIndexOf('['))) + "[]" : ConvertDeclarationType(v.Value), "", "")).ToList();
            VariableScope.Current.Variables.AddRange(variables);
            try
            {
                var references = new List<MemberReference>();
                foreach (ConvertedMethodInfo method in type == null ? new List<ConvertedMethodInfo>() : MethodInfos(type).Where(m => !m.IsConstructor))
                {
                    method.ConvertClassLevelCalls(ref code, type.QualifiedName, true, references);
                }
                List<VariableNode> fields = type == null ? new List<VariableNode>() : FieldNodes(type);
                foreach (VariableNode field in fields)
                {
                    field.QualifyClassLevelReferences(ref code, type.QualifiedName, true, references);
                }
                // "this." before a member that no class of the unit declares (of a library class the type extends)
                code = Regex.Replace(code, @"\bthis\s*\.\s*(?=([\w$]+))", m => fields.Any(f => f.Name == m.Groups[1].Value)
                    || (type != null && MethodInfos(type).Any(f => f.Name == m.Groups[1].Value)) ? m.Value : "this->");
                foreach (ConvertedMethodInfo method in type != null ? new List<ConvertedMethodInfo>() : JavaTypeConversion.AllTypes(JavaCodeModel.Current.Types).SelectMany(MethodInfos).Where(m => m.IsStatic))
                {
                    for (int index = -1; (index = CodeText.IndexOfOutsideStrings(code, method.Name, index + 1, false, true)) > -1;)
                    {
                        method.ConvertGlobalCall(ref code, "", ref index, true, references);
                    }
                }
                Match creation;
                for (int start = 0; (creation = Regex.Match(code.Substring(start), @"\bnew\s+([A-Za-z_$][\w$]*)\s*\(")).Success; start += creation.Index + 1)
                {
                    JavaTypeDeclaration created;
                    foreach (ConvertedMethodInfo constructor in JavaCodeModel.Current.TypesByName.TryGetValue(creation.Groups[1].Value, out created) ? MethodInfos(created).Where(m => m.IsConstructor) : new ConvertedMethodInfo[0])
                    {
                        if (constructor.ConvertConstructorCall(ref code, created.QualifiedName, created.Name, start + creation.Groups[1].Index, true, references))
                        {
                            break;
                        }
                    }
                }
                // this(...) calls a constructor of the type, base(...) one of its base class of the unit
                JavaTypeDeclaration target = type;
                bool isThis = code.StartsWith(Keywords.This, StringComparison.Ordinal);
                if (isInitializer && (isThis || JavaCodeModel.Current.TypesByName.TryGetValue(BaseName(type.BaseClass), out target)))
                {
                    foreach (ConvertedMethodInfo constructor in MethodInfos(target).Where(m => m.IsConstructor).Select(m => isThis ? m : InheritedCopy(m, type)))
                    {
                        if (isThis ? constructor.ConvertThisCall(ref code, type.QualifiedName, true, references)
                            : constructor.ConvertBaseConstructorCall(ref code, target.QualifiedName, target.QualifiedName, true, 0, references))
                        {
                            break;
                        }
                    }
                }
                return BlockConversion.PackVariableArguments(code, data);
            }
            finally
            {
                VariableScope.Current.Variables.RemoveAll(variables.Contains);
            }
        }

        /// <summary>
        /// The type and the classes of the unit it extends, nearest first.
        /// </summary>
        public static List<JavaTypeDeclaration> ClassChain(JavaTypeDeclaration type)
        {
            var chain = new List<JavaTypeDeclaration>();
            for (JavaTypeDeclaration declaring = type; declaring != null && !chain.Contains(declaring); JavaCodeModel.Current.TypesByName.TryGetValue(BaseName(declaring.BaseClass), out declaring))
            {
                chain.Add(declaring);
            }
            return chain;
        }

        /// <summary>
        /// The fields of type and those it inherits from the classes of the unit it extends (a
        /// nearer one hiding one further up), as members of type: an inherited one has the type
        /// arguments given to its class in place of the type parameters.
        /// </summary>
        private static List<VariableNode> FieldNodes(JavaTypeDeclaration type)
        {
            var fields = new List<VariableNode>();
            JavaTypeDeclaration derived = type;
            foreach (JavaTypeDeclaration declaring in ClassChain(type))
            {
                foreach (KeyValuePair<string, JavaMember> field in FieldNames(declaring).Where(f => declaring == type || !f.Value.HasModifier("private")))
                {
                    string typeName, typeArguments, arraySuffix;
                    TypeParser.SplitType(field.Value.Type, out typeName, out typeArguments, out arraySuffix);
                    var node = new VariableNode(field.Key, field.Value.HasModifier("final"), type.QualifiedName, field.Value.CppType, null, 0, true, false, false,
                        typeArguments, arraySuffix, primitiveTypes.Contains(typeName) && arraySuffix.Length == 0, typeName, arraySuffix.Length > 0, typeArguments.Length > 0,
                        !IsReferenceType(field.Value.Type), "", true, false, field.Value.HasModifier("static"), false);
                    if (declaring != type)
                    {
                        node.SubstituteTypeArguments(JavaTypeConversion.TypeParameterNames(declaring.TypeParameters).ToList(), GenericArguments(derived.BaseClass));
                    }
                    fields.AddRange(fields.Any(f => f.Name == node.Name) ? new VariableNode[0] : new[] { node });
                }
                derived = declaring;
            }
            return fields;
        }

        /// <summary>
        /// Puts a type and its outer types on the class stack, the outermost first; returns how
        /// many it put there.
        /// </summary>
        private static int PushClassChain(JavaTypeDeclaration type)
        {
            var chain = new List<JavaTypeDeclaration>();
            for (JavaTypeDeclaration scope = type; scope != null; scope = scope.Outer)
            {
                chain.Insert(0, scope);
            }
            foreach (JavaTypeDeclaration scope in chain)
            {
                ClassStack.Instance.PushClass(scope.Name, GenericArguments(scope.TypeParameters), null, scope.Kind, scope.TypeParameters,
                    scope.Kind == TypeKind.InterfaceType, scope.HasModifier("static"), scope.Kind == TypeKind.EnumType, scope.CppBaseTypes);
            }
            return chain.Count;
        }

        /// <summary>
        /// The fields a type declares, by name.
        /// </summary>
        internal static Dictionary<string, JavaMember> FieldNames(JavaTypeDeclaration type)
        {
            var fields = new Dictionary<string, JavaMember>();
            foreach (JavaMember field in type.Members.Where(m => m.Kind == DeclarationLineType.FieldDeclaration))
            {
                foreach (string declarator in JavaCodeParser.SplitTopLevel(field.Declarators, ','))
                {
                    fields[JavaCodeParser.WordAt(declarator, 0)] = field;
                }
            }
            return fields;
        }

        /// <summary>
        /// "public static void main(String[] args)"
        /// </summary>
        private static bool IsMainMethod(JavaMember member)
        {
            return member.Name == "main" && member.Type == "void" && member.HasModifier("static") && member.HasModifier("public") && member.Parameters.Count == 1
                && BaseName(member.Parameters[0].Type) == "String" && Regex.IsMatch(member.Parameters[0].Type, @"(\[\]|\.\.\.)$");
        }

        /// <summary>
        /// New conversion state for code of type (of the global members with isGlobal), which
        /// knows the types of the fields of the type and of its outer types.
        /// </summary>
        private static BlockConversion.TempConversionData ConversionDataFor(JavaTypeDeclaration type, bool isGlobal)
        {
            var data = new BlockConversion.TempConversionData();
            data.CurrentType = isGlobal ? null : type;
            for (JavaTypeDeclaration scope = type; scope != null; scope = scope.Outer)
            {
                foreach (JavaMember field in scope.Members.Where(m => m.Kind == DeclarationLineType.FieldDeclaration))
                {
                    foreach (string declarator in JavaCodeParser.SplitTopLevel(field.Declarators, ','))
                    {
                        string fieldName = JavaCodeParser.WordAt(declarator, 0);
                        if (!data.VariableTypes.ContainsKey(fieldName))
                        {
                            data.VariableTypes[fieldName] = field.Type;
                        }
                    }
                }
            }
            // a local class also sees the variables of the code around it, its own fields hiding them
            foreach (KeyValuePair<string, string> variable in type.EnclosingVariables ?? new Dictionary<string, string>())
            {
                if (!data.VariableTypes.ContainsKey(variable.Key))
                {
                    data.VariableTypes[variable.Key] = variable.Value;
                }
            }
            return data;
        }

        /// <summary>
        /// Finishes converted text: the Java core type placeholders of JavaTypeConversion are
        /// spelled out, literals and comments (only with includeComments) are put back and the
        /// include lines for the standard library names used are added at the top (a header also
        /// gets "#pragma once", an implementation file "using namespace std" as chosen in the
        /// options). Includes already in additionalHeaderSourceCode are not repeated.
        /// </summary>
        public static string ConvertObjectModelTextToCSharp(string code, bool isImplementationFile, string additionalHeaderSourceCode, bool includeComments)
        {
            if (Options.CppOptions.ConvertToStdIntTypes)
            {
                code = code.Replace("TangibleCoreTempSignedChar", "std::int8_t").Replace("TangibleCoreTempShort", "std::int16_t")
                           .Replace("TangibleCoreTempInt", "std::int32_t").Replace("TangibleCoreTempLong", "std::int64_t");
            }
            code = code.Replace("TangibleCoreTempSignedChar", "signed char").Replace("TangibleCoreTempShort", "short")
                       .Replace("TangibleCoreTempInt", "int").Replace("TangibleCoreTempLong", "long long").Replace("TangibleCoreTempChar", CharTypeName);
            // digit separators (1_000_000) are C++14's (1'000'000), or dropped, as chosen in the options
            code = Regex.Replace(code, @"(?<![\w$])\d[\w.]*_[\w.]*", m => Regex.Replace(m.Value, "_+", Options.CppOptions.ConvertDigitSeparators ? "'" : ""));

            if (Options.CppOptions.UseSpacesInNestedGenericLists)
            {
                code = SpaceNestedTemplateClosers(code);
            }

            var literalSuffix = new Regex(JavaCodeParser.LITERAL_TOKEN_PREFIX + @"\d+s(?![\w$])");
            bool usesSuffix = literalSuffix.IsMatch(code);
            string stringType = StringTypeName;
            string prefix = stringType == "std::wstring" ? "L" : stringType == "std::u16string" ? "u" : stringType == "std::u32string" ? "U" : "";
            code = Regex.Replace(code, "(" + JavaCodeParser.LITERAL_TOKEN_PREFIX + "|" + JavaCodeParser.COMMENT_TOKEN_PREFIX + @")\d+", m =>
            {
                string original;
                if (!JavaCodeParser.Literals.TryGetValue(m.Value, out original))
                {
                    return m.Value;
                }
                if (m.Groups[1].Value == JavaCodeParser.COMMENT_TOKEN_PREFIX)
                {
                    return includeComments ? original : "";
                }
                return prefix + original;
            });

            if (code.Trim().Length == 0)
            {
                return code;
            }

            var includeLines = new List<string>();
            for (int i = 0; i < includes.GetLength(0); i++)
            {
                string line = "#include " + includes[i, 1];
                if (Regex.IsMatch(code, Regex.Escape(includes[i, 0]) + @"(?![\w])|" + Regex.Escape(includes[i, 0]) + "(?=[a-z])") && !includeLines.Contains(line)
                    && !code.Contains(line) && (additionalHeaderSourceCode ?? "").IndexOf(line, StringComparison.Ordinal) < 0)
                {
                    includeLines.Add(line);
                }
            }
            // the .cpp part includes its own header first, named as Java names the file: after its public type
            JavaTypeDeclaration main = JavaCodeModel.Current.Types.FirstOrDefault(t => t.HasModifier("public"));
            string name = main != null ? main.Name : App.CurrentFileName.Length > 0 ? System.IO.Path.GetFileNameWithoutExtension(App.CurrentFileName) : JavaCodeModel.Current.Types.Select(t => t.Name).FirstOrDefault() ?? "";
            if (isImplementationFile && name.Length > 0)
            {
                includeLines.Insert(0, "#include \"" + name + ".h\"");
            }
            if (code.Contains("M_PI") && !code.Contains("#define _USE_MATH_DEFINES"))
            {
                includeLines.Insert(0, "#define _USE_MATH_DEFINES");
                includeLines.Add("#include <cmath>");
            }
            // a .cpp file names the std members through a using directive, as the options file chooses
            if (isImplementationFile && Options.CppOptions.SimplifyStdCallsInCppFiles)
            {
                code = (code.Contains("using namespace std;") ? "" : "using namespace std;\r\n\r\n")
                    + Regex.Replace(code, @"(""(?:\\.|[^""\\])*""|'(?:\\.|[^'\\])*'|//[^\r\n]*|/\*.*?\*/)|(?<![\w:])std::", m => m.Groups[1].Value, RegexOptions.Singleline);
            }
            string top = (isImplementationFile ? (Options.CppOptions.AddIncludeStdafx ? "#include \"stdafx.h\"\r\n\r\n" : "") : "#pragma once\r\n\r\n") + (includeLines.Count > 0 ? string.Join("\r\n", includeLines.Distinct()) + "\r\n\r\n" : "")
                + (isImplementationFile && Options.CppOptions.AddUsingNamespaceStd && !code.Contains("using namespace std;") ? "using namespace std;\r\n\r\n" : "");
            // the C++14 string literals (L"a"s) of BlockConversion.ConvertLiteralConcatenation
            top += usesSuffix && !code.Contains("using namespace std::string_literals;") ? "using namespace std::string_literals;\r\n\r\n" : "";
            // a header guard in place of "#pragma once", as the options file chooses
            if (!isImplementationFile && !Options.CppOptions.UsePragmaOnce && !OutputSettings.ModuleInterfaceUnits)
            {
                string guard = Options.CppOptions.HeaderGuardPrefix + Regex.Replace((name.Length > 0 ? name : "Snippet").ToUpperInvariant(), @"\W", "_") + "_H" + Options.CppOptions.HeaderGuardSuffix;
                return "#ifndef " + guard + "\r\n#define " + guard + "\r\n\r\n" + top.Substring("#pragma once\r\n\r\n".Length) + code.Trim('\r', '\n') + "\r\n\r\n#endif";
            }
            return top + code.TrimStart('\r', '\n');
        }

        /// <summary>
        /// Each "&gt;&gt;" that closes two template argument lists (not a shift) becomes "&gt; &gt;".
        /// </summary>
        private static string SpaceNestedTemplateClosers(string code)
        {
            string[] lines = code.Split(new[] { "\r\n" }, StringSplitOptions.None);
            for (int k = 0; k < lines.Length; k++)
            {
                for (int i = lines[k].IndexOf(">>", StringComparison.Ordinal); i >= 0; i = lines[k].IndexOf(">>", i + 1, StringComparison.Ordinal))
                {
                    int inner = BracketHelper.FindOpeningAngleBracket(lines[k], i);
                    int outer = BracketHelper.FindOpeningAngleBracket(lines[k], i + 1);
                    if (inner > 0 && outer > 0 && outer < inner && CodeText.IsWordChar(lines[k][inner - 1]) && CodeText.IsWordChar(lines[k][outer - 1]))
                    {
                        lines[k] = lines[k].Insert(i + 1, " ");
                    }
                }
            }
            return string.Join("\r\n", lines);
        }

        /// <summary>
        /// Writes a class declared inside a method body (an anonymous class) with its method
        /// bodies inside the class.
        /// </summary>
        public static string ConvertLocalClass(JavaTypeDeclaration type)
        {
            type.QualifiedName = type.Name;
            string baseType = type.BaseClass.Length > 0 ? type.BaseClass : type.Interfaces.FirstOrDefault() ?? "";
            JavaTypeDeclaration baseDeclaration;
            JavaCodeModel.Current.TypesByName.TryGetValue(BaseName(baseType), out baseDeclaration);
            if (baseType.Length > 0)
            {
                type.CppBaseTypes.Add("public " + ConvertBaseTypeName(baseType));
            }
            foreach (JavaMember member in type.Members)
            {
                member.CppType = member.Type.Length > 0 ? ConvertVariableType(member.Type, false) : "";
                foreach (JavaParameter parameter in member.Parameters)
                {
                    parameter.CppType = ConvertVariableType(parameter.Type, true);
                }
                member.IsOverride = member.Kind != DeclarationLineType.FieldDeclaration && baseDeclaration != null && JavaTypeConversion.DeclaresMethod(baseType, member);
            }
            var text = new StringBuilder();
            new ModelWriter(text, new StringBuilder(), false).WriteType(type, "", false);
            return text.ToString().TrimEnd();
        }

        /// <summary>
        /// Writes types and members of the object model as C++ declarations and definitions.
        /// </summary>
        private class ModelWriter
        {
            private readonly StringBuilder header;
            private readonly StringBuilder implementation;
            private readonly bool separateFiles;

            // the destructor of the type whose members are being written and the delete
            // statements it ends with
            private JavaMember destructor;
            private List<string> destructorDeletes = new List<string>();

            // the anonymous classes of the field initializers, by their token (named apart in the unit)
            private readonly Dictionary<string, JavaTypeDeclaration> fieldClasses = new Dictionary<string, JavaTypeDeclaration>();

            public ModelWriter(StringBuilder header, StringBuilder implementation, bool separateFiles)
            {
                this.header = header;
                this.implementation = implementation;
                this.separateFiles = separateFiles;
            }

            private static string TemplateLine(string typeParameters)
            {
                if (typeParameters.Length < 2)
                {
                    return "";
                }
                IEnumerable<string> names = TypeParameterNames(typeParameters).Select(name => "typename " + name);
                // the bounds (T extends Shape) as C++20 concepts, as chosen in the Modern C++ Options: a
                // Number is any of the arithmetic types its subclasses (Integer, Double, ...) convert to
                List<string> constraints = Bounds(typeParameters).Where(b => !HasNoConcept(b.Value))
                    .Select(b => BaseName(b.Value) == "Number" ? "std::is_arithmetic_v<" + b.Key + ">" : "std::convertible_to<" + b.Key + ", " + ConvertDeclarationType(b.Value) + ">").ToList();
                bool concepts = Options.CppOptions.ConvertConstraintsUsingConcepts && constraints.Count > 0;
                return "template<" + string.Join(", ", names) + ">" + (concepts ? " requires " + string.Join(" && ", constraints) : "");
            }

            private static IEnumerable<string> TypeParameterNames(string typeParameters)
            {
                return JavaCodeParser.SplitTopLevel(typeParameters.Substring(1, typeParameters.Length - 2), ',').Select(p => JavaCodeParser.WordAt(p, 0));
            }

            /// <summary>
            /// True for a bound of a library type that C++ has no counterpart of (Comparable&lt;T&gt;).
            /// </summary>
            private static bool HasNoConcept(string bound)
            {
                return BaseName(bound) != "Number" && IsReferenceType(bound) && !JavaCodeModel.Current.TypesByName.ContainsKey(BaseName(bound).Split('.').Last());
            }

            /// <summary>
            /// Each type parameter with a bound of typeParameters, once for each of its bounds.
            /// </summary>
            private static List<KeyValuePair<string, string>> Bounds(string typeParameters)
            {
                var bounds = new List<KeyValuePair<string, string>>();
                foreach (string parameter in JavaCodeParser.SplitTopLevel(typeParameters.Length < 2 ? "" : typeParameters.Substring(1, typeParameters.Length - 2), ','))
                {
                    Match bound = Regex.Match(parameter, @"^([\w$]+)\s+extends\s+(.+)$");
                    bounds.AddRange(bound.Success ? JavaCodeParser.SplitTopLevel(bound.Groups[2].Value, '&').Select(b => new KeyValuePair<string, string>(bound.Groups[1].Value, b)) : new KeyValuePair<string, string>[0]);
                }
                return bounds;
            }

            /// <summary>
            /// Writes the template line, after the to-do for the bounds of typeParameters that are
            /// not converted to concepts.
            /// </summary>
            private void WriteTemplateLine(string template, string typeParameters, string indent)
            {
                List<KeyValuePair<string, string>> bounds = Bounds(typeParameters).Where(b => !Options.CppOptions.ConvertConstraintsUsingConcepts || HasNoConcept(b.Value)).ToList();
                header.Append((bounds.Count > 0 ? CommentLine(indent, ConversionNoteType.NoEquivalentToThisGenericConstraint_JavaToCPlus, " " + string.Join(", ", bounds.Select(b => b.Key + " extends " + b.Value))) : "") + (template.Length > 0 ? indent + template + "\r\n" : ""));
            }

            private static string AccessOf(JavaMember member, JavaTypeDeclaration type)
            {
                if (type.Kind == TypeKind.InterfaceType)
                {
                    return "public";
                }
                if (member.HasModifier("private"))
                {
                    return "private";
                }
                return member.HasModifier("protected") ? "protected" : "public";
            }

            public void WriteComments(IEnumerable<string> comments, string indent)
            {
                foreach (string comment in comments)
                {
                    header.Append(indent + comment + "\r\n");
                }
            }

            /// <summary>
            /// Declares each of the types that a type before it uses in its member declarations.
            /// </summary>
            public void WriteForwardDeclarations(List<JavaTypeDeclaration> types, string indent)
            {
                bool written = false;
                for (int k = 1; k < types.Count; k++)
                {
                    if (types[k].Kind != TypeKind.EnumType && types.Take(k).Any(t => Mentions(t, types[k].Name)))
                    {
                        string template = TemplateLine(types[k].TypeParameters);
                        header.Append(indent + (template.Length > 0 ? template + " " : "") + "class " + types[k].Name + ";\r\n");
                        written = true;
                    }
                }
                if (written)
                {
                    header.Append("\r\n");
                }
            }

            private static bool Mentions(JavaTypeDeclaration type, string name)
            {
                var word = new Regex(@"(?<![\w$])" + Regex.Escape(name) + @"(?![\w$])");
                return type.Members.Any(m => word.IsMatch(m.Type) || m.Parameters.Any(p => word.IsMatch(p.Type))) || type.NestedTypes.Any(t => Mentions(t, name));
            }

            public void WriteType(JavaTypeDeclaration type, string indent, bool inTemplate)
            {
                WriteComments(type.LeadingComments, indent);
                if (type.Kind == TypeKind.EnumType)
                {
                    header.Append(indent + "enum class " + type.Name + "\r\n" + indent + "{\r\n");
                    for (int i = 0; i < type.EnumConstants.Count; i++)
                    {
                        string constant = type.EnumConstants[i];
                        header.Append(indent + "\t" + JavaCodeParser.WordAt(constant, 0) + (i < type.EnumConstants.Count - 1 ? "," : "") + "\r\n");
                    }
                    // what a C++ enum cannot hold: constant arguments and bodies, fields and methods
                    var notConverted = new Dictionary<ConversionNoteType, bool>
                    {
                        { ConversionNoteType.NonOrdinalEnumValueConstruction_JavaToCPlus, type.EnumConstants.Any(c => Regex.IsMatch(c, @"^[\w$]+\s*\(")) },
                        { ConversionNoteType.EnumMemberValueSpecificClassBody_JavaSource, type.EnumConstants.Any(c => c.Contains("{")) },
                        { ConversionNoteType.EnumField_JavaToCPlus, type.Members.Any(m => m.Kind == DeclarationLineType.FieldDeclaration) },
                        { ConversionNoteType.EnumMethod_JavaToCPlus, type.Members.Any(m => m.Kind != DeclarationLineType.FieldDeclaration) }
                    };
                    foreach (string comment in notConverted.Where(n => n.Value).Select(n => Comment(n.Key, "")).Where(c => c.Length > 0))
                    {
                        header.Append(indent + "\t" + comment + "\r\n");
                    }
                    header.Append(indent + "};\r\n\r\n");
                    return;
                }
                if (type.Annotations.Contains("@interface"))
                {
                    string comment = Comment(ConversionNoteType.AnnotationDefinitions_JavaToCPlus, " @interface " + type.Name);
                    header.Append(comment.Length > 0 ? indent + comment + "\r\n\r\n" : "");
                    return;
                }

                bool isTemplate = inTemplate || type.TypeParameters.Length > 0;
                string template = TemplateLine(type.TypeParameters);
                WriteTemplateLine(template, type.TypeParameters, indent);
                header.Append(indent + "class " + type.Name + (type.HasModifier("final") ? " final" : "") + (type.CppBaseTypes.Count > 0 ? " : " + string.Join(", ", type.CppBaseTypes) : "") + "\r\n");
                header.Append(indent + "{\r\n");
                string access = "";
                if (type.NestedTypes.Count > 1)
                {
                    int length = header.Length;
                    WriteForwardDeclarations(type.NestedTypes, indent + "\t");
                    if (header.Length > length)
                    {
                        header.Insert(length, indent + "public:\r\n");
                        access = "public";
                    }
                }
                foreach (JavaTypeDeclaration nested in type.NestedTypes)
                {
                    string nestedAccess = type.Kind == TypeKind.InterfaceType || !nested.HasModifier("private") ? "public" : "private";
                    if (nestedAccess != access)
                    {
                        header.Append(indent + nestedAccess + ":\r\n");
                        access = nestedAccess;
                    }
                    WriteType(nested, indent + "\t", isTemplate);
                }
                // an inner class holds the instance of its outer class that it belongs to, and
                // every constructor takes it
                List<JavaMember> members = type.Members;
                if (IsInnerClass(type))
                {
                    header.Append(access == "private" ? "" : indent + "private:\r\n");
                    access = "private";
                    header.Append(indent + "\t" + Declare(type.Outer.Name + "*", ConverterNames.OuterInstance) + ";\r\n\r\n");
                    if (!members.Any(m => m.IsConstructor))
                    {
                        var constructor = new JavaMember { Kind = DeclarationLineType.MethodHeader, IsConstructor = true, Name = type.Name, Body = "" };
                        members = new List<JavaMember>(members);
                        members.Insert(0, constructor);
                    }
                }
                // the pointer fields the class owns are deleted by a destructor, which is the close
                // method of a java.io.Closeable as chosen in the options
                destructorDeletes = FieldDeletes(type);
                JavaMember close = ClosesInDestructor(type) ? members.FirstOrDefault(m => m.Name == "close" && m.Parameters.Count == 0 && m.Body != null && !m.HasModifier("static")) : null;
                destructor = null;
                if (destructorDeletes.Count > 0 || close != null)
                {
                    destructor = new JavaMember { Kind = DeclarationLineType.MethodHeader, Body = close == null ? "" : close.Body, IsVirtual = true };
                    members = new List<JavaMember>(members);
                    if (close != null)
                    {
                        destructor.LeadingComments.AddRange(close.LeadingComments);
                        members[members.IndexOf(close)] = destructor;
                    }
                    else
                    {
                        // after the constructors, or the fields
                        int last = members.FindLastIndex(m => m.IsConstructor);
                        members.Insert((last < 0 ? members.FindLastIndex(m => m.Kind == DeclarationLineType.FieldDeclaration) : last) + 1, destructor);
                    }
                }
                // a class that locks on itself locks a mutex of its own instead
                if (LocksOnItself(type))
                {
                    header.Append(access == "private" ? "" : indent + "private:\r\n");
                    access = "private";
                    header.Append(indent + "\tstd::mutex " + ConverterNames.LockObject + ";\r\n\r\n");
                }
                foreach (JavaMember member in members)
                {
                    string memberAccess = AccessOf(member, type);
                    if (memberAccess != access)
                    {
                        header.Append(indent + memberAccess + ":\r\n");
                        access = memberAccess;
                    }
                    WriteMember(member, type, indent + "\t", isTemplate);
                }
                WriteComments(type.TrailingComments, indent + "\t");
                header.Append(indent + "};\r\n\r\n");
            }

            /// <summary>
            /// Writes a field, method or constructor of type (of the global members when
            /// type.Name is empty) at the given header indentation.
            /// </summary>
            public void WriteMember(JavaMember member, JavaTypeDeclaration type, string indent, bool inTemplate)
            {
                bool isGlobal = type.Name.Length == 0;
                WriteComments(member.LeadingComments, indent);
                if (member.Kind == DeclarationLineType.FieldDeclaration)
                {
                    WriteField(member, type, indent, isGlobal, inTemplate);
                    return;
                }
                if (member.IsInitializerBlock)
                {
                    header.Append(CommentLine(indent, ConversionNoteType.InitializerBlock_JavaToCPlus, ""));
                    return;
                }

                string template = TemplateLine(member.TypeParameters);
                // the parameter names of pure virtual methods are kept as chosen in the options
                bool withNames = !member.IsPureVirtual || Options.CppOptions.KeepNamesForPureVirtualParameters;
                string parameters = string.Join(", ", member.Parameters.Select(p => DeclareParameter(p, withNames, member)));
                bool takesOuterInstance = member.IsConstructor && IsInnerClass(type);
                if (takesOuterInstance)
                {
                    parameters = Declare(type.Outer.Name + "*", ConverterNames.OuterInstance) + (parameters.Length > 0 ? ", " + parameters : "");
                }
                bool isDestructor = member == destructor;
                string name = member.IsConstructor ? type.Name : isDestructor ? "~" + type.Name : member.Name;
                string returnType = member.IsConstructor || isDestructor ? "" : member.CppType;
                string declaration = (returnType.Length > 0 ? Declare(returnType, name) : name) + "(" + parameters + ")";
                // a member template is not virtual in C++
                bool isVirtual = template.Length == 0;
                string prefix = (member.HasModifier("static") && !isGlobal ? "static " : "") + ((member.IsVirtual || member.IsPureVirtual) && !member.IsOverride && isVirtual ? "virtual " : "");
                // the throws clause as chosen in the options: a dynamic exception specification,
                // noexcept(false) or nothing
                string throws = "";
                if (member.Throws.Count > 0 && Options.JavaToCPlusOptions.ThrowsConversion == ThrowsClauseConversion.LegacyThrow)
                {
                    throws = " throw(" + string.Join(", ", member.Throws.Select(ConvertTypeName)) + ")";
                }
                else if (member.Throws.Count > 0 && Options.JavaToCPlusOptions.ThrowsConversion == ThrowsClauseConversion.NoExcept)
                {
                    throws = " noexcept(false)";
                }
                declaration += throws;
                string suffix = !isVirtual ? "" : (member.IsOverride ? " override" : "") + (member.IsOverride && member.HasModifier("final") ? " final" : "") + (member.IsPureVirtual ? " = 0" : "");

                WriteTemplateLine(template, member.TypeParameters, indent);
                string trailingComment = member.TrailingComment.Length > 0 ? " " + member.TrailingComment : "";
                if (member.Body == null)
                {
                    header.Append(indent + prefix + declaration + suffix + ";" + trailingComment + "\r\n");
                    return;
                }

                BlockConversion.TempConversionData data = ConversionDataFor(type, isGlobal);
                data.ReturnType = member.Type;
                foreach (JavaParameter parameter in member.Parameters)
                {
                    // variable arguments are a vector in the method
                    data.VariableTypes[parameter.Name] = Regex.Replace(parameter.Type, @"\s*\.\.\.$", "[]");
                    JavaToCSharpConverter.TypeSearch.Instance.AddLocalVariable(parameter.Name, BaseName(parameter.Type), 0, parameter.Type.StartsWith("final ", StringComparison.Ordinal), "", "",
                        false, "", true, false, false, false, false);
                }

                string body = member.Body;
                string initializers = "";
                if (member.IsConstructor)
                {
                    // super(...) and this(...) calls become the constructor's initializer list
                    Match call = Regex.Match(body, @"^\s*(super|this)\s*\(");
                    if (call.Success)
                    {
                        int open = call.Index + call.Length - 1;
                        int close = BracketHelper.FindClosing(body, open);
                        int end = close < 0 ? -1 : JavaCodeParser.SkipWhitespace(body, close + 1);
                        if (end >= 0 && end < body.Length && body[end] == ';')
                        {
                            string target = call.Groups[1].Value == "this" ? type.Name : (type.BaseClass.Length > 0 ? ConvertTypeName(type.BaseClass) : "");
                            if (target.Length > 0)
                            {
                                string arguments = BlockConversion.ConvertExpression(body.Substring(open + 1, close - open - 1), data, false);
                                arguments = ConvertCallArguments((call.Groups[1].Value == "this" ? Keywords.This : "base") + "(" + arguments + ")", type, data, true);
                                arguments = arguments.Substring(arguments.IndexOf('('));
                                initializers = " : " + target + "(" + ExceptionArguments(target, arguments.Substring(1, arguments.Length - 2)) + ")";
                                body = body.Substring(end + 1);
                            }
                        }
                    }
                }

                if (takesOuterInstance)
                {
                    // an inner base class of the same outer class is given the outer instance too
                    JavaTypeDeclaration baseType;
                    string baseCall = " : " + ConvertTypeName(type.BaseClass) + "(";
                    if (type.BaseClass.Length > 0 && JavaCodeModel.Current.TypesByName.TryGetValue(BaseName(type.BaseClass), out baseType) && IsInnerClass(baseType)
                        && baseType.Outer == type.Outer && !initializers.StartsWith(" : " + type.Name + "(", StringComparison.Ordinal))
                    {
                        initializers = initializers.StartsWith(baseCall, StringComparison.Ordinal)
                            ? baseCall + ConverterNames.OuterInstance + (initializers.Length > baseCall.Length + 1 ? ", " : "") + initializers.Substring(baseCall.Length)
                            : baseCall + ConverterNames.OuterInstance + ")";
                    }
                    // this(...) passes the outer instance on; otherwise the constructor stores it
                    string delegation = " : " + type.Name + "(";
                    initializers = initializers.StartsWith(delegation, StringComparison.Ordinal)
                        ? delegation + ConverterNames.OuterInstance + (initializers.Length > delegation.Length + 1 ? ", " : "") + initializers.Substring(delegation.Length)
                        : initializers + (initializers.Length > 0 ? ", " : " : ") + ConverterNames.OuterInstance + "(" + ConverterNames.OuterInstance + ")";
                }

                string converted, unused;
                BlockConversion.convertBlock(BlockConversion.LayOut(body), true, false, data, true, separateFiles, out converted, out unused, "", "");
                converted = QualifyOuterInstanceMembers(ConvertCallArguments(converted, isGlobal ? null : type, data), member, type);
                if (isDestructor)
                {
                    // the base class destructor is called without a call
                    string note = Comment(ConversionNoteType.NoCallToBaseClassDestructor_CPlusTarget, "");
                    converted = Regex.Replace(converted, @"^(\s*)(?:[\w$]+::)+close\s*\(\s*\)\s*;\s*$", m => note.Length > 0 ? m.Groups[1].Value + note : "", RegexOptions.Multiline).Trim('\r', '\n');
                    converted = string.Join("\r\n", new[] { converted }.Where(c => c.Length > 0).Concat(destructorDeletes));
                }
                // a delegating constructor can initialize nothing else
                if (member.IsConstructor && !initializers.StartsWith(" : " + type.Name + "(", StringComparison.Ordinal))
                {
                    converted = MoveFieldInitializations(converted, member, type, ref initializers);
                }
                if (member.HasModifier("synchronized") && !member.HasModifier("static") && LocksOnItself(type))
                {
                    converted = (Options.CppOptions.ConvertToStdScopedLock ? "std::scoped_lock" : "std::lock_guard") + "<std::mutex> lock(" + ConverterNames.LockObject + ");"
                        + (converted.Length > 0 ? "\r\n" + converted : "");
                }

                // templates are defined within the header file, unless the options file says otherwise
                bool inline = !separateFiles || (inTemplate && Options.CppOptions.KeepTemplateClassWithinHeaderFile)
                    || (template.Length > 0 && Options.CppOptions.KeepTemplateMethodImplementationWithinHeaderFile) || type.Kind == TypeKind.InterfaceType;
                StringBuilder definition = inline ? header : implementation;
                string bodyIndent = inline ? indent : "";
                if (inline)
                {
                    definition.Append(indent + prefix + declaration + suffix + initializers + "\r\n");
                }
                else
                {
                    header.Append(indent + prefix + declaration + suffix + ";\r\n");
                    if (implementation.Length > 0 && !implementation.ToString().EndsWith("\r\n\r\n", StringComparison.Ordinal))
                    {
                        implementation.Append("\r\n");
                    }
                    string qualifiedName = isGlobal ? name : type.QualifiedName + "::" + name;
                    if (inTemplate || template.Length > 0)
                    {
                        // a template defined outside its class names the template parameters of
                        // its classes (outermost first) and its own
                        string templateLines = template.Length > 0 ? template + "\r\n" : "";
                        qualifiedName = name;
                        for (JavaTypeDeclaration scope = isGlobal ? null : type; scope != null; scope = scope.Outer)
                        {
                            string classTemplate = TemplateLine(scope.TypeParameters);
                            templateLines = (classTemplate.Length > 0 ? classTemplate + "\r\n" : "") + templateLines;
                            qualifiedName = scope.Name + (classTemplate.Length > 0 ? "<" + string.Join(", ", TypeParameterNames(scope.TypeParameters)) + ">" : "") + "::" + qualifiedName;
                        }
                        definition.Append(templateLines);
                    }
                    else
                    {
                        // before the class is named, a nested type of the unit is named through its outer types
                        returnType = Regex.Replace(returnType, @"(?<![\w$:])[A-Za-z_$][\w$]*", t => JavaCodeModel.Current.TypesByName.ContainsKey(t.Value) && JavaCodeModel.Current.TypesByName[t.Value].QualifiedName.Length > 0
                            ? JavaCodeModel.Current.TypesByName[t.Value].QualifiedName : t.Value);
                    }
                    definition.Append((returnType.Length > 0 ? Declare(returnType, qualifiedName) : qualifiedName) + "(" + parameters + ")" + throws + initializers + "\r\n");
                }
                definition.Append(bodyIndent + "{\r\n");
                foreach (string line in converted.Split(new[] { "\r\n" }, StringSplitOptions.None))
                {
                    if (converted.Length > 0)
                    {
                        definition.Append(line.Length > 0 ? bodyIndent + "\t" + line + "\r\n" : "\r\n");
                    }
                }
                definition.Append(bodyIndent + "}" + trailingComment + "\r\n");
                if (!inline || isGlobal)
                {
                    definition.Append("\r\n");
                }
            }

            /// <summary>
            /// The delete statements of the instance fields held by pointer that a class owns (as
            /// chosen in the options, not with smart pointers): a field that is given anything but
            /// a new object or array or null refers to an object of another name (an alias) and is
            /// not deleted. A lambda that a field of a functional interface of the unit is declared with
            /// is a new object where functional interfaces are no function pointers (an anonymous class,
            /// BlockConversion.LambdasToAnonymousClasses).
            /// </summary>
            private static List<string> FieldDeletes(JavaTypeDeclaration type)
            {
                JavaToCSharpConverter.TypeSearch search = JavaToCSharpConverter.TypeSearch.Instance;
                List<VariableNode> fields;
                if (!Options.CppOptions.AddDestructorDeleteForClassMembers || Options.CppOptions.UseStdSmartPointers || type.Kind != TypeKind.ClassType
                    || !search.Fields.TryGetValue(type.QualifiedName, out fields))
                {
                    return new List<string>();
                }
                foreach (VariableNode field in fields.Where(f => !f.IsStatic))
                {
                    var assignment = new Regex(@"(?<![\w$.])(?:this\s*\.\s*)?" + Regex.Escape(field.NewName.Length > 0 ? field.NewName : field.Name) + @"\s*=(?!=)\s*((?:\([^()]*\)|[\w$]+)\s*->|[^;,]+)");
                    foreach (JavaMember member in type.Members)
                    {
                        string code = member.Kind == DeclarationLineType.FieldDeclaration ? member.Declarators : member.Body ?? "";
                        JavaTypeDeclaration fieldType;
                        bool lambdaObject = member.Kind == DeclarationLineType.FieldDeclaration && !Options.JavaToCPlusOptions.FunctionalInterfacesToFunctionPointers
                            && JavaCodeModel.Current.TypesByName.TryGetValue(BaseName(member.Type), out fieldType) && fieldType.IsFunctionalInterface;
                        foreach (string value in assignment.Matches(code).Cast<Match>().Select(m => m.Groups[1].Value.Trim()))
                        {
                            if (!Regex.IsMatch(value, @"^(new\b|null$|\{)") && !(lambdaObject && value.EndsWith("->", StringComparison.Ordinal)) && !field.Aliases.Contains(value))
                            {
                                field.Aliases.Add(value);
                            }
                        }
                    }
                }
                int pushed = PushClassChain(type);
                List<string> deletes = search.FieldDeleteStatements ?? new List<string>();
                for (int i = 0; i < pushed; i++)
                {
                    ClassStack.Instance.PopClass();
                }
                return deletes;
            }

            /// <summary>
            /// The assignments of instance fields that start the converted body of a constructor
            /// move to its member initializer list ("this->size = size;" becomes "size(size)"): those
            /// of the final fields or of all fields, as chosen in the options.
            /// </summary>
            private static string MoveFieldInitializations(string body, JavaMember constructor, JavaTypeDeclaration type, ref string initializers)
            {
                InstanceFieldInitialization mode = Options.CppOptions.FieldInitsInConstructors;
                Dictionary<string, JavaMember> fields = FieldNames(type);
                List<string> lines = body.Split(new[] { "\r\n" }, StringSplitOptions.None).ToList();
                var moved = new List<string>();
                while (mode != InstanceFieldInitialization.None && lines.Count > 0)
                {
                    Match assignment = Regex.Match(lines[0], @"^(this->)?([\w$]+)\s*=\s*([^;]+);$");
                    string name = assignment.Groups[2].Value;
                    JavaMember field;
                    // a bare name that is a parameter is the parameter
                    if (!assignment.Success || !fields.TryGetValue(name, out field) || field.HasModifier("static") || (mode == InstanceFieldInitialization.ReadOnlyInstanceFields && !field.HasModifier("final"))
                        || (!assignment.Groups[1].Success && constructor.Parameters.Any(p => p.Name == name)) || moved.Any(m => m.StartsWith(name + "(", StringComparison.Ordinal)))
                    {
                        break;
                    }
                    moved.Add(name + "(" + assignment.Groups[3].Value.Trim() + ")");
                    lines.RemoveAt(0);
                }
                if (moved.Count == 0)
                {
                    return body;
                }
                initializers += (initializers.Length > 0 ? ", " : " : ") + string.Join(", ", moved);
                return string.Join("\r\n", lines).TrimStart('\r', '\n');
            }

            private void WriteField(JavaMember member, JavaTypeDeclaration type, string indent, bool isGlobal, bool inTemplate)
            {
                bool isStatic = member.HasModifier("static");
                bool isFinal = member.HasModifier("final");
                BlockConversion.TempConversionData data = ConversionDataFor(type, isGlobal);
                string modifiers, convertedType, arraySuffix, templateArguments, convertedTemplateArguments, typeName;
                List<string> names, initializers, arraySuffixes;
                bool hasInitializer, hasLocalModifier, isTransient, hasArrayAfterName, isVar;
                if (member.Name.Length == 0 || !DeclarationParser.ParseVariableDeclaration(member.Type + " " + member.Declarators, true, out modifiers, out convertedType, out arraySuffix, out names, out hasInitializer, out initializers,
                    out templateArguments, out convertedTemplateArguments, out hasLocalModifier, out isTransient, out arraySuffixes, out hasArrayAfterName, out typeName, out isVar))
                {
                    header.Append(CommentLine(indent, ConversionNoteType.DeclarationNotConverted_JavaToCPlus, " " + member.Type + " " + member.Declarators + ";"));
                    return;
                }
                for (int i = 0; i < names.Count; i++)
                {
                    string name = names[i];
                    // C-style array brackets after the name
                    string javaType = member.Type + Regex.Replace(arraySuffixes[i], @"\[[^\]]*\]", "[]");
                    string initializer = initializers[i].Trim().TrimStart('=').Trim();
                    string cppType = javaType == member.Type ? member.CppType : ConvertDeclarationType(javaType);
                    if (BaseName(javaType) == "Object" && Regex.IsMatch(initializer, @"^new\s+(java\.lang\.)?Object\s*\(\s*\)$"))
                    {
                        // an Object created only to be locked on
                        cppType = "std::mutex";
                        initializer = "";
                    }
                    else if (!IsReferenceType(javaType) && Regex.IsMatch(initializer, @"^new\s+[\w.]+\s*(<.*>)?\s*\(\s*\)$"))
                    {
                        initializer = "";
                    }
                    else if (initializer.Length > 0)
                    {
                        // an anonymous class (also one made of a lambda of a functional interface that is
                        // no function pointer, as chosen in the options) is a class declared before the field
                        string assignment = javaType + " " + name + " = ";
                        List<string> lines = BlockConversion.ConvertAnonymousClasses(BlockConversion.LambdasToAnonymousClasses(assignment + initializer + ";", data), fieldClasses).Split('\n').ToList();
                        List<JavaTypeDeclaration> classes = lines.Where(l => fieldClasses.ContainsKey(l.Trim())).Select(l => fieldClasses[l.Trim()]).ToList();
                        foreach (JavaTypeDeclaration localClass in classes)
                        {
                            localClass.EnclosingVariables = new Dictionary<string, string>(data.VariableTypes);
                            header.Append(string.Concat(ConvertLocalClass(localClass).Split(new[] { "\r\n" }, StringSplitOptions.None).Select(l => (l.Length > 0 ? indent + l : "") + "\r\n")));
                        }
                        if (classes.Count > 0)
                        {
                            string statement = string.Join("\n", lines.Where(l => !fieldClasses.ContainsKey(l.Trim())));
                            initializer = statement.Substring(assignment.Length, statement.Length - assignment.Length - 1);
                        }
                        initializer = BlockConversion.ConvertExpression(ConvertInitialValue(cppType, BlockConversion.ArrayInitializer(javaType, FillDiamond(javaType, initializer))), data, IsVoidFunctionalType(javaType));
                        initializer = ConvertCallArguments(initializer, isGlobal ? null : type, data);
                        initializer = isGlobal ? initializer : QualifyOuterInstanceMembers(initializer, member, type);
                    }

                    // an instance field without a value starts, as in Java, at zero, false or null
                    if (initializer.Length == 0 && !isStatic && !isFinal && cppType != "std::mutex")
                    {
                        initializer = javaType == "boolean" ? "false" : fundamentalTypes.Contains(javaType) ? "0" : IsReferenceType(javaType) ? "nullptr" : "";
                    }

                    string declaration = Declare(cppType, name);
                    // a constant of a fundamental type is a compile-time constant; any other final
                    // field with a value is const
                    string constant = isFinal && initializer.Length > 0 ? "const " : "";
                    if (isStatic && isFinal && initializer.Length > 0 && fundamentalTypes.Contains(javaType))
                    {
                        header.Append(indent + (isGlobal ? "" : "static ") + "constexpr " + declaration + " = " + initializer + ";\r\n");
                    }
                    else if (isStatic && !isGlobal)
                    {
                        if (separateFiles && !inTemplate && type.TypeParameters.Length == 0)
                        {
                            header.Append(indent + "static " + constant + declaration + ";\r\n");
                            implementation.Append(constant + Declare(cppType, type.QualifiedName + "::" + name) + (initializer.Length > 0 ? " = " + initializer : "") + ";\r\n");
                        }
                        else
                        {
                            header.Append(indent + "inline static " + constant + declaration + (initializer.Length > 0 ? " = " + initializer : "") + ";\r\n");
                        }
                    }
                    else
                    {
                        header.Append(indent + constant + declaration + (initializer.Length > 0 ? " = " + initializer : "") + ";\r\n");
                    }
                }
                if (member.TrailingComment.Length > 0)
                {
                    header.Insert(header.Length - 2, " " + member.TrailingComment);
                }
            }
        }
    }
}
