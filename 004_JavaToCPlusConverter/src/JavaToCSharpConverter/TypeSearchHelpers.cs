using System.Collections.Generic;
using System.Linq;

namespace JavaToCSharpConverter
{
    /// <summary>
    /// Names that clash in C++ but not in Java: a name the converter gives its own members
    /// (ConverterNames) and a method that would hide the base class overloads of its name. The
    /// C++ name passed in is "" while the name is kept; a clashing name gets the conflict tag.
    /// </summary>
    internal static class NameCollisions
    {
        private static readonly string[] converterNames = { ConverterNames.OuterInstance, ConverterNames.LockObject };

        public static void CheckLocalVariable(string name, ref string cppName)
        {
            CheckConverterName(name, ref cppName, IdentifierKind.Local);
        }

        public static void CheckField(string name, ref string cppName, bool isStatic)
        {
            CheckConverterName(name, ref cppName, IdentifierKind.NonPrivateField);
        }

        /// <summary>
        /// True when the base class of the current class has an instance method of that name with
        /// another number of parameters: in C++ the method would hide it.
        /// </summary>
        public static bool IsHidingMethod(string name, int parameterCount, List<ParameterInfo> parameters, bool isInterface)
        {
            string baseClassName = ClassStack.Instance.BaseClassName;
            if (isInterface || baseClassName.Length == 0)
                return false;
            return TypeSearch.Instance.GetMethodsOfType(baseClassName).Any(m => m.Name == name && !m.IsConstructor && m.ParameterCount != parameterCount);
        }

        public static void CheckMethod(string name, ref string cppName, bool isStatic, bool needsRename, bool isNonVirtual, bool isAbstract,
            bool isOverride, int parameterCount, List<ParameterInfo> parameters)
        {
            if (needsRename && !isOverride)
                cppName = Options.Naming.GetMemberName(cppName.Length > 0 ? cppName : name, IdentifierKind.Method);
            else
                CheckConverterName(name, ref cppName, IdentifierKind.Method);
        }

        private static void CheckConverterName(string name, ref string cppName, IdentifierKind kind)
        {
            if (converterNames.Contains(cppName.Length > 0 ? cppName : name))
                cppName = Options.Naming.GetMemberName(cppName.Length > 0 ? cppName : name, kind);
        }
    }

    /// <summary>
    /// The local variables leave with the scope (the brace depth) they are declared in.
    /// </summary>
    internal static class LocalVariableScopes
    {
        public static void EndScope(int braceCount, List<VariableNode> localVariables)
        {
            localVariables.RemoveAll(v => v.NestingDepth >= braceCount);
        }

        /// <summary>
        /// Removes the innermost local variable of that name.
        /// </summary>
        public static void RemoveVariable(string name, List<VariableNode> localVariables)
        {
            int index = localVariables.FindLastIndex(v => v.Name == name);
            if (index > -1)
                localVariables.RemoveAt(index);
        }
    }

    /// <summary>
    /// The overloads of each method name of each class, as the methods are recorded.
    /// </summary>
    internal static class MethodOverloads
    {
        private static readonly Dictionary<string, List<ConvertedMethodInfo>> overloads = new Dictionary<string, List<ConvertedMethodInfo>>();

        /// <summary>
        /// Records a method with the methods of its class of the same name; methodsByClass holds
        /// the methods recorded before it.
        /// </summary>
        public static void Register(ConvertedMethodInfo method, Dictionary<string, List<ConvertedMethodInfo>> methodsByClass)
        {
            string key = ClassStack.Instance.QualifiedClassName + "." + method.Name;
            List<ConvertedMethodInfo> sameName;
            if (!overloads.TryGetValue(key, out sameName))
            {
                List<ConvertedMethodInfo> classMethods;
                sameName = methodsByClass.TryGetValue(ClassStack.Instance.QualifiedClassName, out classMethods)
                    ? classMethods.Where(m => m.Name == method.Name).ToList()
                    : new List<ConvertedMethodInfo>();
                overloads.Add(key, sameName);
            }
            sameName.Add(method);
        }

        public static void Clear()
        {
            overloads.Clear();
        }
    }

    /// <summary>
    /// The objects the converted code holds on the heap: local variables allocated there, and the
    /// types (and their namespaces) of fields held by pointer.
    /// </summary>
    internal static class HeapTypes
    {
        private static readonly HashSet<string> localVariables = new HashSet<string>();

        public static void RegisterLocalVariable(string name)
        {
            localVariables.Add(name);
        }

        public static List<string> GetTypes(Dictionary<string, List<VariableNode>> fields)
        {
            return fields.Values.SelectMany(f => f).Where(f => f.VariableType.IsPointer && f.VariableType.TypeName.Length > 0)
                .Select(f => f.VariableType.TypeName).Distinct().ToList();
        }

        /// <summary>
        /// The namespaces of those types: "java.util" for "java.util.Map".
        /// </summary>
        public static List<string> GetNamespaces(Dictionary<string, List<VariableNode>> fields)
        {
            return GetTypes(fields).Where(t => t.IndexOf('.') > -1).Select(t => t.Substring(0, t.LastIndexOf('.'))).Distinct().ToList();
        }

        public static void Clear()
        {
            localVariables.Clear();
        }
    }

    /// <summary>
    /// The key a type is filed under: its simple name, without package, type arguments or array
    /// brackets ("Map" for "java.util.Map&lt;K, V&gt;[]"), so types differing only in those share a key.
    /// </summary>
    internal static class TypeKeys
    {
        public static string GetKey(string typeName)
        {
            string name, typeArguments, arraySuffix;
            TypeParser.SplitType(typeName, out name, out typeArguments, out arraySuffix);
            return TypeParser.GetLastNamePart(name);
        }
    }

    internal static class QualifiedNames
    {
        /// <summary>
        /// True when the names are the same or one is the other qualified by its package or outer
        /// class ("java.util.List" and "List").
        /// </summary>
        public static bool Matches(string name, string otherName)
        {
            return name == otherName || name.EndsWith("." + otherName) || otherName.EndsWith("." + name);
        }
    }

    /// <summary>
    /// The parts of a Java member declaration ("public static &lt;T&gt; List&lt;T&gt; copy(List&lt;T&gt; a)").
    /// </summary>
    internal static class Declaration
    {
        private static readonly string[] modifiers = { Keywords.Public, Keywords.Protected, Keywords.Private, Keywords.Static, Keywords.Final,
            Keywords.Abstract, Keywords.Synchronized, Keywords.Default, "native", "strictfp", "transient", "volatile" };

        /// <summary>
        /// The name declared: the identifier before the parameter list, or before the initializer
        /// or end of a field.
        /// </summary>
        public static string GetName(string declaration)
        {
            int end = declaration.IndexOf('(');
            if (end == -1)
                end = declaration.IndexOf('=');
            if (end == -1)
                end = declaration.Length;
            int last = end - 1;
            while (last > -1 && (char.IsWhiteSpace(declaration[last]) || declaration[last] == ';'))
                last--;
            return last > -1 ? IdentifierHelper.GetIdentifierEndingAt(declaration, last) : "";
        }

        /// <summary>
        /// "public", "protected" or "private" as the declaration has it, or "".
        /// </summary>
        public static string GetAccessModifier(string declaration)
        {
            foreach (string access in new[] { Keywords.Public, Keywords.Protected, Keywords.Private })
            {
                if (CodeText.IndexOfWord(StripParameters(declaration), access, 0, true) > -1)
                    return access;
            }
            return "";
        }

        /// <summary>
        /// The type between the modifiers (and type parameters) and the name; the modifiers come
        /// back separated by spaces.
        /// </summary>
        public static string GetReturnType(string declaration, out string declarationModifiers)
        {
            string rest = SkipModifiers(declaration, out declarationModifiers);
            string typeParameters = ReadTypeParameters(ref rest);
            string name = GetName(declaration);
            int nameIndex = CodeText.IndexOfWord(StripParameters(rest), name, 0, true);
            return nameIndex > 0 ? rest.Substring(0, nameIndex).Trim() : "";
        }

        /// <summary>
        /// The name and the type parameters ("&lt;T&gt;") of a generic method; isGeneric says it has some.
        /// </summary>
        public static void GetNameParts(string declaration, out string name, out string typeParameters, out bool isGeneric)
        {
            string declarationModifiers;
            string rest = SkipModifiers(declaration, out declarationModifiers);
            typeParameters = ReadTypeParameters(ref rest);
            isGeneric = typeParameters.Length > 0;
            name = GetName(declaration);
        }

        private static string StripParameters(string declaration)
        {
            int open = declaration.IndexOf('(');
            return open > -1 ? declaration.Substring(0, open) : declaration;
        }

        private static string SkipModifiers(string declaration, out string declarationModifiers)
        {
            string rest = declaration.Trim();
            var found = new List<string>();
            bool skipped = true;
            while (skipped)
            {
                skipped = false;
                foreach (string modifier in modifiers)
                {
                    if (CodeText.StartsWithAt(rest, 0, modifier, false, true, true))
                    {
                        found.Add(modifier);
                        rest = rest.Substring(modifier.Length).TrimStart();
                        skipped = true;
                    }
                }
            }
            declarationModifiers = string.Join(" ", found);
            return rest;
        }

        private static string ReadTypeParameters(ref string rest)
        {
            if (!rest.StartsWith("<"))
                return "";
            int close = BracketHelper.FindClosingAngleBracket(rest, 0);
            if (close == -1)
                return "";
            string typeParameters = rest.Substring(0, close + 1);
            rest = rest.Substring(close + 1).TrimStart();
            return typeParameters;
        }
    }

    /// <summary>
    /// The conversion messages raised while a declaration is converted, waiting to be put as
    /// comments above it. A message switched off in Conversion Message Options is not raised.
    /// </summary>
    internal static class Messages
    {
        private static readonly List<ConversionNoteType> pending = new List<ConversionNoteType>();

        public static void Add(ConversionNoteType id)
        {
            if (ConversionMessages.IsEnabled(id) && !pending.Contains(id))
                pending.Add(id);
        }

        /// <summary>
        /// The comments of the messages raised since the last call ("// NOTE: ..."), which are then
        /// no longer pending.
        /// </summary>
        public static List<string> TakeComments()
        {
            var comments = new List<string>();
            foreach (ConversionNoteType id in pending)
            {
                comments.Add(JavaToCPlusConverter.CSharpConvert.Comment(id, ""));
            }
            pending.Clear();
            return comments;
        }
    }
}

namespace JavaToCSharpConverter.FindReplace
{
    /// <summary>
    /// Finds and replaces names in code, outside strings and comments.
    /// </summary>
    internal static class Identifiers
    {
        /// <summary>
        /// The simple name that starts at index, or "".
        /// </summary>
        public static string ReadIdentifier(string text, int index)
        {
            if (index < 0 || index >= text.Length || !(char.IsLetter(text[index]) || text[index] == '_' || text[index] == '$'))
                return "";
            int end = index;
            while (end < text.Length && CodeText.IsWordChar(text[end]))
                end++;
            return text.Substring(index, end - index);
        }

        /// <summary>
        /// The type name (qualified, without type arguments) that starts at index after any spaces:
        /// "java.util.Map" for " java.util.Map&lt;K, V&gt;()".
        /// </summary>
        public static string ReadTypeName(string text, int index)
        {
            while (index < text.Length && char.IsWhiteSpace(text[index]))
                index++;
            string name = ReadIdentifier(text, index);
            if (name.Length == 0)
                return "";
            int end = index + name.Length;
            while (end + 1 < text.Length && text[end] == '.')
            {
                string part = ReadIdentifier(text, end + 1);
                if (part.Length == 0)
                    break;
                end += 1 + part.Length;
            }
            return text.Substring(index, end - index);
        }

        /// <summary>
        /// True when name stands at index as a whole word: called (followed by '(') when isCall,
        /// otherwise not called.
        /// </summary>
        public static bool IsReferenceAt(string text, int index, string name, bool isCall)
        {
            if (!CodeText.StartsWithAt(text, index, name, false, true, true))
                return false;
            bool called = CodeText.NextNonSpaceChar(text, index + name.Length) == '(';
            return called == isCall;
        }

        /// <summary>
        /// True when name at index stands for a type, as a variable named like its class does not:
        /// after "new", before a declared name or "[]", in a cast, as "Name.class", "Name.this" or "Name::".
        /// </summary>
        public static bool IsTypeUseAt(string text, int index, string name)
        {
            int end = index + name.Length;
            char next = CodeText.NextNonSpaceChar(text, end);
            if (CodeText.EndsWithAt(text, index - 1, Keywords.New, true, true, true))
                return true;
            if (char.IsLetter(next) || next == '_' || next == '$')
                return true;
            int nextIndex = text.IndexOf(next, end);
            if (next == '[' && CodeText.NextNonSpaceChar(text, nextIndex + 1) == ']')
                return true;
            if (next == '.' && (CodeText.StartsWithAt(text, nextIndex + 1, "class", true, true, true) || CodeText.StartsWithAt(text, nextIndex + 1, Keywords.This, true, true, true)))
                return true;
            if (next == ':' && CodeText.StartsWithAt(text, nextIndex, "::", false, true, false))
                return true;
            // a cast: "(Name) value"
            if (next == ')' && CodeText.PreviousNonSpaceChar(text, index - 1) == '(')
            {
                char afterCast = CodeText.NextNonSpaceChar(text, nextIndex + 1);
                return char.IsLetterOrDigit(afterCast) || afterCast == '_' || afterCast == '$' || afterCast == '(' || afterCast == '"';
            }
            return false;
        }

        /// <summary>
        /// Renames the uses of a member or local name: bare (unless bareUses is false) or after
        /// "this." or the given type name (of a static member), not after another qualifier; a
        /// method only where it is called (not created with "new"), a variable only where it is
        /// not called and does not stand for a type of the same name.
        /// </summary>
        public static string RenameReferences(string text, string name, string newName, bool isCall, bool bareUses = true, string typeName = "")
        {
            int index = -1;
            while ((index = CodeText.IndexOfOutsideStrings(text, name, index + 1, false, true)) > -1)
            {
                if (!IsReferenceAt(text, index, name, isCall) || !isCall && IsTypeUseAt(text, index, name))
                    continue;
                char previous = CodeText.PreviousNonSpaceChar(text, index - 1);
                if (previous == '.')
                {
                    int dot = text.LastIndexOf('.', index - 1);
                    if (!CodeText.EndsWithAt(text, dot - 1, Keywords.This, true, true, true) && (typeName.Length == 0 || !CodeText.EndsWithAt(text, dot - 1, typeName, true, true, true)))
                        continue;
                }
                else if (!bareUses || isCall && CodeText.EndsWithAt(text, index - 1, Keywords.New, true, true, true))
                {
                    continue;
                }
                text = CodeText.ReplaceAt(text, index, name.Length, newName);
                index += newName.Length - 1;
            }
            return text;
        }
    }
}
