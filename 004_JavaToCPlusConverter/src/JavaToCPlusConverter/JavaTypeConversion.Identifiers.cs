/*
 * Renames Java identifiers that would clash or be illegal in C++ across the whole JavaCodeModel.
 * ResolveNameConflicts first calls RecordMembers, which records every type's hierarchy, methods
 * and fields in TypeSearch. It then registers the same members in TypeRegistry and lets
 * NameConflictResolver rename each field or constant named like a method, writing the new name
 * back into TypeSearch. RenameMembers then rewrites the declarations and code of every member. The
 * work runs through the shared singletons TypeRegistry, TypeSearch, TypeContext and ClassStack,
 * and PushClasses/PopClasses bracket the work on each type so that ClassStack reflects its
 * nesting. RenameKeywordIdentifiers separately replaces words that are C++ keywords but not Java
 * reserved words, and DeclaresMethod queries the type hierarchy that RecordMembers adds to.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using JavaToCPlusConverter.JavaLanguageObjectModel;

namespace JavaToCPlusConverter
{
    static partial class JavaTypeConversion
    {
        /// <summary>
        /// Java lets a field and a method of one class share a name; C++ does not. The members of
        /// every type are registered (TypeRegistry) and NameConflictResolver settles each such pair: the
        /// field (or constant) is renamed, in its declaration and in the code of its class.
        /// </summary>
        private static void ResolveNameConflicts(JavaCodeModel model)
        {
            // The list is built once, so both passes below and RenameMembers walk the same types
            // in the same order.
            List<JavaTypeDeclaration> types = AllTypes(model.Types).ToList();
            // This runs before TypeRegistry is filled: it records the fields that the second pass
            // looks up in TypeSearch, and it returns the member-to-method map that RenameMembers
            // needs at the end.
            Dictionary<JavaMember, ConvertedMethodInfo> methodMembers = RecordMembers(types);
            TypeRegistry members = TypeRegistry.Instance;
            // The registry is a shared instance, so its members are cleared before this unit's are
            // registered.
            members.ClearMembers();
            foreach (JavaTypeDeclaration type in types)
            {
                var declaration = new ClassDeclaration(type.Name, TypeArgumentHelper.CountTypeArguments(type.TypeParameters));
                // An empty BaseClass means the type has no base, which is registered as null.
                declaration.BaseClass = type.BaseClass.Length > 0 ? new BaseTypeReference(CSharpConvert.BaseName(type.BaseClass)) : null;
                declaration.Interfaces.AddRange(type.Interfaces.Select(i => new BaseTypeReference(CSharpConvert.BaseName(i))));
                // Types is keyed by simple name while the member lists are keyed by qualified
                // name, so a later type with the same simple name replaces an earlier one only in
                // Types.
                members.Types[type.Name] = declaration;
                members.Methods[type.QualifiedName] = new List<DeclaredMethodOrField>();
                members.Fields[type.QualifiedName] = new List<DeclaredMethodOrField>();
                members.Constants[type.QualifiedName] = new List<DeclaredConstant>();
                // Only named methods and fields are registered; constructors and initializer
                // blocks are left out.
                foreach (JavaMember member in type.Members.Where(m => !m.IsInitializerBlock && !m.IsConstructor))
                {
                    // Any kind other than a field (a method with a body, an abstract or a native
                    // declaration) is registered as a method; it counts as varargs when any
                    // parameter type ends in "...", e.g. "String...".
                    if (member.Kind != DeclarationLineType.FieldDeclaration)
                    {
                        var method = new DeclaredMethodOrField(member.Name, 0, 0, member.HasModifier("static"), member.Parameters.Any(p => p.Type.EndsWith("...")),
                            member.Parameters.Select(p => new ArgumentOrParameterType(p.Type, p.Type, BasicTypes.GetBasicType(p.Type))).ToList());
                        method.IsPrivate = member.HasModifier("private");
                        method.IsOverride = member.IsOverride;
                        members.Methods[type.QualifiedName].Add(method);
                        declaration.Methods.Add(method);
                        continue;
                    }
                    // Each declarator becomes its own entry, so "a = 1, b" registers a and b;
                    // WordAt takes the first word, the name.
                    foreach (string declarator in JavaCodeParser.SplitTopLevel(member.Declarators, ','))
                    {
                        string name = JavaCodeParser.WordAt(declarator, 0);
                        // Only fields that are both static and final count as constants and go
                        // through ResolveConstantNameConflict; final instance fields stay plain
                        // fields.
                        if (member.HasModifier("static") && member.HasModifier("final"))
                        {
                            members.Constants[type.QualifiedName].Add(new DeclaredConstant(name, 0, 0) { IsPrivate = member.HasModifier("private") });
                        }
                        else
                        {
                            members.Fields[type.QualifiedName].Add(new DeclaredMethodOrField(name, 0, 0, member.HasModifier("static"), false, null) { IsPrivate = member.HasModifier("private") });
                        }
                    }
                }
            }

            // TypeContext is set to each type before its fields are resolved, and it is cleared
            // after the loop so that later code does not see the last type.
            TypeContext current = TypeContext.Instance;
            foreach (JavaTypeDeclaration type in types)
            {
                current.QualifiedClassName = type.QualifiedName;
                current.ClassName = type.Name;
                current.ClassTypeParameters = type.TypeParameters;
                IEnumerable<DeclaredMember> variables = members.Fields[type.QualifiedName].Cast<DeclaredMember>().Concat(members.Constants[type.QualifiedName]);
                // named like a method of the type, or like one without parameters that it inherits
                foreach (DeclaredMember variable in variables.Where(v => members.HasMethod(v.Name) || NameConflictResolver.MatchesKnownMethod(v.Name, 0, null, false)).ToList())
                {
                    string qualifier = "";
                    // The qualifier filled in by the resolver is not used here; only the NewName
                    // it sets matters.
                    if (variable is DeclaredConstant)
                    {
                        NameConflictResolver.ResolveConstantNameConflict(variable.Name, ref qualifier, false);
                    }
                    else
                    {
                        NameConflictResolver.ResolveMethodNameConflict(variable.Name, ref qualifier, false, false, false, true, false, 0, null);
                    }
                    // NewName differs from Name only when the resolver renamed the variable.
                    if (variable.NewName != variable.Name)
                    {
                        // the field's C++ name in TypeSearch, which renames its uses below
                        VariableNode field = JavaToCSharpConverter.TypeSearch.Instance.Fields[type.QualifiedName].First(f => f.Name == variable.Name);
                        // The field keeps its conflict kind and gets the new name, which
                        // RenameMembers then spreads to its declaration and uses.
                        field.SetConflict(field.Conflict, variable.NewName);
                    }
                }
            }
            current.QualifiedClassName = "";
            current.ClassName = "";
            current.ClassTypeParameters = "";
            // This runs after every conflict is settled, so the code is rewritten with the final
            // names.
            RenameMembers(types, methodMembers);
        }

        /// <summary>
        /// Records the fields and methods of every type in TypeSearch, which gives the C++ names
        /// of the fields that clash there: a field named like its class, or like a name the
        /// converter gives its own members, is renamed; each conflict is noted above the field
        /// (a field named like a method is renamed by NameConflictResolver in ResolveNameConflicts).
        /// Returns the method each method or constructor is recorded as.
        /// </summary>
        private static Dictionary<JavaMember, ConvertedMethodInfo> RecordMembers(List<JavaTypeDeclaration> types)
        {
            JavaToCSharpConverter.TypeSearch search = JavaToCSharpConverter.TypeSearch.Instance;
            search.InitializeNamespaceHelpers();
            var fieldMembers = new Dictionary<VariableNode, JavaMember>();
            var methodMembers = new Dictionary<JavaMember, ConvertedMethodInfo>();
            foreach (JavaTypeDeclaration type in types)
            {
                // the type hierarchy: Java tells no types apart by their number of type parameters
                string bases = string.Join(", ", new[] { type.BaseClass }.Concat(type.Interfaces).Where(b => b.Length > 0));
                search.AddTypeToHierarchy("class " + type.Name + (bases.Length > 0 ? " " + Keywords.Extends + " " + bases : ""), type.Name, "", 0);
                // The type's chain is pushed so that ClassStack.QualifiedClassName names this type
                // when the just-added method is read back.
                List<JavaTypeDeclaration> chain = PushClasses(type);
                foreach (JavaMember member in type.Members.Where(m => !m.IsInitializerBlock))
                {
                    if (member.Kind != DeclarationLineType.FieldDeclaration)
                    {
                        string parameters = string.Join(", ", member.Parameters.Select(p => p.Type + " " + p.Name));
                        // Rebuilds a Java-style header from its parts, dropping empty ones (and
                        // the type for constructors), e.g. public static <T> T f(T x) gives
                        // "public static <T> T f" followed by "(T x)".
                        string declaration = string.Join(" ", member.Modifiers.Concat(new[] { member.TypeParameters, member.IsConstructor ? "" : member.Type, member.Name }).Where(w => w.Length > 0));
                        search.AddMethod(declaration + "(" + parameters + ")", type.Name, member.HasModifier("static"), type.Kind == TypeKind.InterfaceType, member.IsOverride);
                        // Last() is the method that AddMethod has just appended for the current
                        // class.
                        methodMembers[member] = search.Methods[ClassStack.Instance.QualifiedClassName].Last();
                        // the methods another can override
                        if (!member.IsConstructor && !member.HasModifier("static") && !member.HasModifier("private"))
                        {
                            search.AddMethodToTypeHierarchy(declaration + "(" + parameters + ")", type.Name, 0);
                        }
                        continue;
                    }
                    string typeName, typeArguments, arraySuffix;
                    // Splits the declared type into its name, its type arguments and its array
                    // suffix, e.g. "List<String>[]".
                    TypeParser.SplitType(member.Type, out typeName, out typeArguments, out arraySuffix);
                    foreach (string declarator in JavaCodeParser.SplitTopLevel(member.Declarators, ','))
                    {
                        int equals = declarator.IndexOf('=');
                        string initializer = equals > -1 ? declarator.Substring(equals + 1).Trim() : "";
                        // Only the part before '=' is checked for brackets, so "int a[] = {1}" is
                        // an array, while "x = new int[3]" with type int is not.
                        bool isArray = arraySuffix.Length > 0 || (equals > -1 ? declarator.Substring(0, equals) : declarator).Contains("[");
                        VariableNode field = search.AddField(JavaCodeParser.WordAt(declarator, 0), member.HasModifier("static"), type.Name, typeName,
                            member.HasModifier("static") && member.HasModifier("final"), member.HasModifier("final"), member.HasModifier("volatile"),
                            string.Join(" ", member.Modifiers), typeArguments, isArray, initializer);
                        // AddField can return null; such fields get no conflict report or
                        // comments.
                        if (field != null)
                        {
                            fieldMembers[field] = member;
                        }
                    }
                }
                PopClasses(chain);
            }

            // This runs only after every type is recorded; each field's conflict is reported, and
            // the messages raised are moved above its declaration.
            foreach (KeyValuePair<VariableNode, JavaMember> recorded in fieldMembers)
            {
                VariableNode field = recorded.Key;
                search.ReportNameConflict(field.Name, field.Conflict);
                TakeComments(recorded.Value);
                // NameConflictResolver gives a field named like a method its new name (below).
                if (field.Conflict == NameConflict.FieldSameNameAsClassMethod)
                {
                    field.ResetQualifyingClass();
                }
            }
            return methodMembers;
        }

        /// <summary>
        /// The C++ names TypeSearch gives fields and methods are used in their declarations and
        /// wherever the code of the unit uses them: bare or after "this." in the code of their
        /// class (a field not where a parameter of its name hides it) and of the classes nested in
        /// it, as "x.name" everywhere. A renamed method's conflict is noted above it.
        /// </summary>
        private static void RenameMembers(List<JavaTypeDeclaration> types, Dictionary<JavaMember, ConvertedMethodInfo> methodMembers)
        {
            JavaToCSharpConverter.TypeSearch search = JavaToCSharpConverter.TypeSearch.Instance;
            foreach (JavaTypeDeclaration type in types)
            {
                List<JavaTypeDeclaration> chain = PushClasses(type);
                foreach (JavaMember member in type.Members)
                {
                    ConvertedMethodInfo method;
                    // TryGetValue leaves method null for fields and initializer blocks, which were
                    // never recorded as methods, so the rename check below is skipped for them.
                    methodMembers.TryGetValue(member, out method);
                    search.CurrentMethod = method;
                    string newName;
                    NameConflict conflict;
                    if (method != null && search.TryGetCurrentMethodRename(out newName, out conflict))
                    {
                        search.ReportNameConflict(member.Name, conflict);
                        TakeComments(member);
                        member.Name = newName;
                    }
                    // A field's code is its declarators with their initializers; a method without
                    // a body yields null and is skipped once any rename is done.
                    string code = member.Kind == DeclarationLineType.FieldDeclaration ? member.Declarators : member.Body;
                    if (code == null)
                    {
                        continue;
                    }
                    // The six passes rewrite code in place through ref: field references first
                    // (bare, outer-class, qualified), then method calls in the same three forms.
                    search.RenameFieldReferences(ref code, "", false, null);
                    search.RenameOuterClassFieldReferences(ref code, "", false, null);
                    search.RenameQualifiedFieldReferences(ref code, "", false, null);
                    search.RenameMethodCalls(ref code, "", false, null);
                    search.RenameOuterClassMethodCalls(ref code, "", false, null);
                    search.RenameQualifiedMethodCalls(ref code, "", false, null);
                    if (member.Kind == DeclarationLineType.FieldDeclaration)
                    {
                        member.Declarators = code;
                    }
                    else
                    {
                        member.Body = code;
                    }
                }
                PopClasses(chain);
            }
            // CurrentMethod is cleared so that later conversion does not see the last member.
            search.CurrentMethod = null;
        }

        /// <summary>
        /// Puts the type and the types it is nested in on the class stack, outermost first.
        /// </summary>
        private static List<JavaTypeDeclaration> PushClasses(JavaTypeDeclaration type)
        {
            var chain = new List<JavaTypeDeclaration>();
            // Walks the Outer links inward-out and inserts at the front, so for C nested in B
            // nested in A the chain is A, B, C.
            for (JavaTypeDeclaration scope = type; scope != null; scope = scope.Outer)
            {
                chain.Insert(0, scope);
            }
            foreach (JavaTypeDeclaration scope in chain)
            {
                // "<K, V>" becomes "K, V" and then the list K, V; a type without parameters pushes
                // an empty list.
                string typeParameters = scope.TypeParameters.Trim().TrimStart('<').TrimEnd('>');
                ClassStack.Instance.PushClass(scope.Name, typeParameters.Length > 0 ? JavaCodeParser.SplitTopLevel(typeParameters, ',') : new List<string>(), null, scope.Kind, scope.TypeParameters,
                    scope.Kind == TypeKind.InterfaceType, scope.HasModifier("static"), scope.Kind == TypeKind.EnumType, new List<string> { scope.BaseClass });
            }
            return chain;
        }

        /// <summary>
        /// Pops once for each class that PushClasses pushed; only the count of the chain matters.
        /// </summary>
        private static void PopClasses(List<JavaTypeDeclaration> chain)
        {
            foreach (JavaTypeDeclaration scope in chain)
            {
                ClassStack.Instance.PopClass();
            }
        }

        /// <summary>
        /// The conversion messages raised for the member are put as comments above it.
        /// </summary>
        private static void TakeComments(JavaMember member)
        {
            // A message equal to a comment already above the member is not added again.
            foreach (string comment in JavaToCSharpConverter.Messages.TakeComments().Where(c => !member.LeadingComments.Contains(c)))
            {
                member.LeadingComments.Add(comment);
            }
        }
    
        // Java's reserved words and literals: the C++ keywords among them are no Java names.
        private static readonly HashSet<string> javaReservedWords = new HashSet<string> { "abstract", "assert", "boolean", "break", "byte", "case", "catch", "char", "class", "const", "continue", "default", "do", "double", "else", "enum", "extends", "final", "finally", "float", "for", "goto", "if", "implements", "import", "instanceof", "int", "interface", "long", "native", "new", "package", "private", "protected", "public", "return", "short", "static", "strictfp", "super", "switch", "synchronized", "this", "throw", "throws", "transient", "try", "void", "volatile", "while", "true", "false", "null" };

        /// <summary>
        /// A Java name that is a C++ keyword ("delete", "register", "union") gets its C++
        /// identifier from TypeNames, by the kind of its declaration, wherever the unit uses it.
        /// </summary>
        private static void RenameKeywordIdentifiers(JavaCodeModel model)
        {
            // Only C++ keywords that Java can use as names are matched: "delete" stays in the
            // list, while "class" is dropped because it is reserved in Java.
            string[] keywords = App.TargetKeywords.Where(k => !javaReservedWords.Contains(k)).ToArray();
            // The lookarounds exclude word characters and '$', so "mydelete" and "delete$1" do not
            // match.
            var word = new Regex(@"(?<![\w$])(" + string.Join("|", keywords) + @")(?![\w$])");
            var renames = new Dictionary<string, string>();
            List<JavaTypeDeclaration> types = AllTypes(model.Types).ToList();
            foreach (JavaTypeDeclaration type in types)
            {
                string cleaned;
                // Type names are set first with the indexer, and AddRename never overwrites, so a
                // name used both for a type and a member keeps the type's identifier.
                if (TypeNames.TryCleanIdentifier(type.Name, out cleaned))
                {
                    renames[type.Name] = cleaned;
                }
            }
            foreach (JavaMember member in types.Concat(new[] { model.GlobalMembers }).SelectMany(t => t.Members))
            {
                if (member.Kind == DeclarationLineType.FieldDeclaration)
                {
                    foreach (string declarator in JavaCodeParser.SplitTopLevel(member.Declarators, ','))
                    {
                        string name = JavaCodeParser.WordAt(declarator, 0);
                        // The identifier depends on whether the field is final and static; an
                        // empty result leaves the name out of the map.
                        AddRename(renames, name, TypeNames.GetFieldIdentifier(name, member.HasModifier("final"), member.HasModifier("static")));
                    }
                }
                else if (!member.IsConstructor)
                {
                    AddRename(renames, member.Name, TypeNames.GetMethodIdentifier(member.Name));
                }
            }
            // the other names are parameters and local variables
            MatchEvaluator rename = m =>
            {
                string renamed;
                if (!renames.TryGetValue(m.Value, out renamed))
                {
                    // A match not yet in the map is treated as a parameter or local and cached, so
                    // each word is mapped once and consistently everywhere.
                    renamed = TypeNames.GetLocalVariableIdentifier(m.Value, false);
                    renames[m.Value] = renamed;
                }
                return renamed;
            };
            // Null passes through, which keeps the null Body of a declaration without a body.
            Func<string, string> apply = text => text == null ? null : word.Replace(text, rename);

            // GlobalMembers is included so that the members of snippets written outside any type
            // are rewritten too.
            foreach (JavaTypeDeclaration type in types.Concat(new[] { model.GlobalMembers }))
            {
                type.Name = apply(type.Name);
                type.BaseClass = apply(type.BaseClass);
                type.TypeParameters = apply(type.TypeParameters);
                ApplyToAll(type.Interfaces, apply);
                ApplyToAll(type.EnumConstants, apply);
                foreach (JavaMember member in type.Members)
                {
                    member.Type = apply(member.Type);
                    member.Name = apply(member.Name);
                    member.TypeParameters = apply(member.TypeParameters);
                    member.Declarators = apply(member.Declarators);
                    member.Body = apply(member.Body);
                    ApplyToAll(member.Throws, apply);
                    foreach (JavaParameter parameter in member.Parameters)
                    {
                        parameter.Type = apply(parameter.Type);
                        parameter.Name = apply(parameter.Name);
                    }
                }
            }
            ApplyToAll(model.Statements, apply);
            model.PackageName = apply(model.PackageName);
            // Re-keys TypesByName under the new names; ToList takes a copy because the dictionary
            // changes inside the loop.
            foreach (KeyValuePair<string, string> renamed in renames.Where(r => r.Value.Length > 0 && model.TypesByName.ContainsKey(r.Key)).ToList())
            {
                model.TypesByName[renamed.Value] = model.TypesByName[renamed.Key];
                model.TypesByName.Remove(renamed.Key);
            }
        }

        /// <summary>
        /// Renames the name wherever the type and the types nested in it use it.
        /// </summary>
        private static void RenameInType(JavaTypeDeclaration type, string name, string newName)
        {
            // Regex.Escape makes characters such as '$' in the name match literally; names of
            // members and parameters are left as they are.
            var word = new Regex(@"(?<![\w$])" + Regex.Escape(name) + @"(?![\w$])");
            Func<string, string> apply = text => text == null ? null : word.Replace(text, newName);
            foreach (JavaTypeDeclaration nested in AllTypes(new[] { type }))
            {
                nested.TypeParameters = apply(nested.TypeParameters);
                nested.BaseClass = apply(nested.BaseClass);
                ApplyToAll(nested.Interfaces, apply);
                foreach (JavaMember member in nested.Members)
                {
                    member.Type = apply(member.Type);
                    member.TypeParameters = apply(member.TypeParameters);
                    member.Declarators = apply(member.Declarators);
                    member.Body = apply(member.Body);
                    foreach (JavaParameter parameter in member.Parameters)
                    {
                        parameter.Type = apply(parameter.Type);
                    }
                }
            }
        }

        /// <summary>
        /// The first identifier given for a name wins, and an empty identifier means the name is
        /// kept.
        /// </summary>
        private static void AddRename(Dictionary<string, string> renames, string name, string identifier)
        {
            if (identifier.Length > 0 && !renames.ContainsKey(name))
            {
                renames[name] = identifier;
            }
        }

        private static void ApplyToAll(List<string> texts, Func<string, string> apply)
        {
            for (int i = 0; i < texts.Count; i++)
            {
                texts[i] = apply(texts[i]);
            }
        }
    
        /// <summary>
        /// True if the type named typeName or one of its bases in the unit declares an instance
        /// method that method overrides (TypeSearch's type hierarchy): of its name and parameter
        /// types, where a parameter of a type parameter's type takes the type argument.
        /// </summary>
        public static bool DeclaresMethod(string typeName, JavaMember method)
        {
            JavaToCSharpConverter.TypeSearch search = JavaToCSharpConverter.TypeSearch.Instance;
            // A generic method's type parameters are passed with a trailing backtick; a
            // non-generic method passes "".
            string typeParameters = method.TypeParameters.Length > 0 ? method.TypeParameters + "`" : "";
            // each parameter of its own type or of a type parameter's
            IEnumerable<string> signatures = new[] { "" };
            foreach (JavaParameter parameter in method.Parameters)
            {
                // Takes the trailing array or varargs suffix, e.g. "T[]" gives "[]", "int..."
                // gives "...", and "int" gives "".
                string arraySuffix = Regex.Match(parameter.Type, @"(\[\]|\.\.\.)*$").Value;
                IEnumerable<string> types = new[] { parameter.Type }.Concat(JavaCodeModel.Current.TypeParameterNames.Select(t => t + arraySuffix));
                // Builds every combination of types: for (T a, int b) with type parameter names
                // {E}, this gives "T a, int b", "T a, E b", "E a, int b" and "E a, E b". ToList
                // fixes each step's result.
                signatures = signatures.SelectMany(s => types.Select(t => (s.Length > 0 ? s + ", " : "") + t + " " + parameter.Name)).ToList();
            }
            // A method without parameters tries the one signature "", and the loop stops at the
            // first signature found in the hierarchy.
            foreach (string parameters in signatures)
            {
                int parameterCount;
                string signature;
                search.GetParameterSignature(method.Name + "(" + parameters + ")", out parameterCount, out signature);
                // The type is looked up by its base name with zero type arguments, matching how
                // RecordMembers adds types to the hierarchy.
                if (search.HasMethodInHierarchy(CSharpConvert.BaseName(typeName), 0, method.Name, parameterCount, signature, typeParameters, false))
                {
                    return true;
                }
            }
            return false;
        }
}
}
