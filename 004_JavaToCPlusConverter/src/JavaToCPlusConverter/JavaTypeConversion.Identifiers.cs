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
        /// every type are registered (_g3980) and NameConflictResolver settles each such pair: the
        /// field (or constant) is renamed, in its declaration and in the code of its class.
        /// </summary>
        private static void ResolveNameConflicts(JavaCodeModel model)
        {
            List<JavaTypeDeclaration> types = AllTypes(model.Types).ToList();
            RecordMembers(types);
            _g3980 members = _g3980._g3857;
            members.ClearMembers();
            foreach (JavaTypeDeclaration type in types)
            {
                var declaration = new ElvaLin_g3921(type.Name, _g2155._g2164(type.TypeParameters));
                declaration._g613 = type.BaseClass.Length > 0 ? new _g195(CSharpConvert.BaseName(type.BaseClass)) : null;
                declaration._g614.AddRange(type.Interfaces.Select(i => new _g195(CSharpConvert.BaseName(i))));
                members.Types[type.Name] = declaration;
                members.Methods[type.QualifiedName] = new List<ElvaLin_g3901>();
                members.Fields[type.QualifiedName] = new List<ElvaLin_g3901>();
                members.Constants[type.QualifiedName] = new List<_g3925>();
                foreach (JavaMember member in type.Members.Where(m => !m.IsInitializerBlock && !m.IsConstructor))
                {
                    if (member.Kind != DeclarationLineType.FieldDeclaration)
                    {
                        var method = new ElvaLin_g3901(member.Name, 0, 0, member.HasModifier("static"), member.Parameters.Any(p => p.Type.EndsWith("...")),
                            member.Parameters.Select(p => new ElvaLin_g3811(p.Type, p.Type, _g3169._g3305(p.Type))).ToList());
                        method.ElvaLin_g586 = member.HasModifier("private");
                        method._g3904 = member.IsOverride;
                        members.Methods[type.QualifiedName].Add(method);
                        declaration.ElvaLin_g621.Add(method);
                        continue;
                    }
                    foreach (string declarator in JavaCodeParser.SplitTopLevel(member.Declarators, ','))
                    {
                        string name = JavaCodeParser.WordAt(declarator, 0);
                        if (member.HasModifier("static") && member.HasModifier("final"))
                        {
                            members.Constants[type.QualifiedName].Add(new _g3925(name, 0, 0) { ElvaLin_g586 = member.HasModifier("private") });
                        }
                        else
                        {
                            members.Fields[type.QualifiedName].Add(new ElvaLin_g3901(name, 0, 0, member.HasModifier("static"), false, null) { ElvaLin_g586 = member.HasModifier("private") });
                        }
                    }
                }
            }

            Copyright_LorriVik_g3856 current = Copyright_LorriVik_g3856._g3857;
            foreach (JavaTypeDeclaration type in types)
            {
                current._g2719 = type.QualifiedName;
                current.ElvaLin_g571 = type.Name;
                current.ElvaLin_g2701 = type.TypeParameters;
                IEnumerable<ElvaLin_g176> variables = members.Fields[type.QualifiedName].Cast<ElvaLin_g176>().Concat(members.Constants[type.QualifiedName]);
                foreach (ElvaLin_g176 variable in variables.Where(v => members._g2893(v.ElvaLin_g456)).ToList())
                {
                    string qualifier = "";
                    NameConflictResolver.ResolveMethodNameConflict(variable.ElvaLin_g456, ref qualifier, false, false, false, true, false, 0, null);
                    if (variable.NewName != variable.ElvaLin_g456)
                    {
                        RenameField(type, variable.ElvaLin_g456, variable.NewName);
                    }
                }
            }
            current._g2719 = "";
            current.ElvaLin_g571 = "";
            current.ElvaLin_g2701 = "";
        }

        /// <summary>
        /// Records the fields and methods of every type in TypeSearch, which gives the C++ names
        /// of the fields that clash there: a field named like its class, or like a name the
        /// converter gives its own members, is renamed; each conflict is noted above the field
        /// (a field named like a method is renamed by NameConflictResolver in ResolveNameConflicts).
        /// </summary>
        private static void RecordMembers(List<JavaTypeDeclaration> types)
        {
            JavaToCSharpConverter.TypeSearch search = JavaToCSharpConverter.TypeSearch.Instance;
            search.InitializeNamespaceHelpers();
            var fieldMembers = new Dictionary<VariableNode, JavaMember>();
            foreach (JavaTypeDeclaration type in types)
            {
                var chain = new List<JavaTypeDeclaration>();
                for (JavaTypeDeclaration scope = type; scope != null; scope = scope.Outer)
                {
                    chain.Insert(0, scope);
                }
                foreach (JavaTypeDeclaration scope in chain)
                {
                    string typeParameters = scope.TypeParameters.Trim().TrimStart('<').TrimEnd('>');
                    ClassStack.Instance.PushClass(scope.Name, typeParameters.Length > 0 ? JavaCodeParser.SplitTopLevel(typeParameters, ',') : new List<string>(), null, scope.Kind, scope.TypeParameters,
                        scope.Kind == TypeKind.InterfaceType, scope.HasModifier("static"), scope.Kind == TypeKind.EnumType, new List<string> { scope.BaseClass });
                }
                foreach (JavaMember member in type.Members.Where(m => !m.IsInitializerBlock))
                {
                    if (member.Kind != DeclarationLineType.FieldDeclaration)
                    {
                        string parameters = string.Join(", ", member.Parameters.Select(p => p.Type + " " + p.Name));
                        string declaration = string.Join(" ", member.Modifiers.Concat(new[] { member.TypeParameters, member.IsConstructor ? "" : member.Type, member.Name }).Where(w => w.Length > 0));
                        search.AddMethod(declaration + "(" + parameters + ")", type.Name, member.HasModifier("static"), type.Kind == TypeKind.InterfaceType, member.IsOverride);
                        continue;
                    }
                    string typeName, typeArguments, arraySuffix;
                    TypeParser.SplitType(member.Type, out typeName, out typeArguments, out arraySuffix);
                    foreach (string declarator in JavaCodeParser.SplitTopLevel(member.Declarators, ','))
                    {
                        int equals = declarator.IndexOf('=');
                        string initializer = equals > -1 ? declarator.Substring(equals + 1).Trim() : "";
                        bool isArray = arraySuffix.Length > 0 || (equals > -1 ? declarator.Substring(0, equals) : declarator).Contains("[");
                        VariableNode field = search.AddField(JavaCodeParser.WordAt(declarator, 0), member.HasModifier("static"), type.Name, typeName,
                            member.HasModifier("static") && member.HasModifier("final"), member.HasModifier("final"), member.HasModifier("volatile"),
                            string.Join(" ", member.Modifiers), typeArguments, isArray, initializer);
                        if (field != null)
                        {
                            fieldMembers[field] = member;
                        }
                    }
                }
                foreach (JavaTypeDeclaration scope in chain)
                {
                    ClassStack.Instance.PopClass();
                }
            }

            foreach (KeyValuePair<VariableNode, JavaMember> recorded in fieldMembers)
            {
                VariableNode field = recorded.Key;
                search.ReportNameConflict(field.Name, field.Conflict);
                foreach (string comment in JavaToCSharpConverter.Messages.TakeComments().Where(c => !recorded.Value.LeadingComments.Contains(c)))
                {
                    recorded.Value.LeadingComments.Add(comment);
                }
                // NameConflictResolver gives a field named like a method its new name (below).
                if (field.Conflict == NameConflict.FieldSameNameAsClassMethod)
                {
                    field.ResetQualifyingClass();
                }
            }
            if (!fieldMembers.Keys.Any(f => f.NewName.Length > 0))
            {
                return;
            }

            // The renamed fields of a type and of its outer types are renamed where its code uses
            // them (bare or after "this."), unless a parameter or local variable of the name hides
            // them; "x.name" is renamed everywhere.
            foreach (JavaTypeDeclaration type in types)
            {
                var renamedFields = new List<VariableNode>();
                for (JavaTypeDeclaration scope = type; scope != null; scope = scope.Outer)
                {
                    List<VariableNode> scopeFields;
                    if (search.Fields.TryGetValue(scope.QualifiedName, out scopeFields))
                    {
                        renamedFields.AddRange(scopeFields.Where(f => f.NewName.Length > 0));
                    }
                }
                foreach (JavaMember member in type.Members)
                {
                    string code = member.Kind == DeclarationLineType.FieldDeclaration ? member.Declarators : member.Body;
                    if (code == null)
                    {
                        continue;
                    }
                    foreach (VariableNode field in renamedFields.Where(f => !member.Parameters.Any(p => p.Name == f.Name) && !DeclaresLocal(member, f.Name)))
                    {
                        field.RenameFieldReferences(ref code, "", false, null);
                    }
                    search.RenameQualifiedFieldReferences(ref code, "", false, null);
                    if (member.Kind == DeclarationLineType.FieldDeclaration)
                    {
                        member.Declarators = code;
                    }
                    else
                    {
                        member.Body = code;
                    }
                }
            }
        }

        /// <summary>
        /// True when the body of a method declares a local variable of the name: a type (not a
        /// keyword such as return) before the name.
        /// </summary>
        private static bool DeclaresLocal(JavaMember member, string name)
        {
            var local = new Regex(@"(?<![\w$.])(?!(?:return|throw|case|new|else|instanceof)\b)[\w$.]+(?:<[^;()]*>)?(?:\[\])*\s+" + Regex.Escape(name) + @"\s*(=|;|,|:|\))");
            return member.Kind != DeclarationLineType.FieldDeclaration && member.Body != null && local.IsMatch(member.Body);
        }

        /// <summary>
        /// Renames the field in its declarator and where the code of its class uses it: as
        /// "this.name", and as the bare name in initializers and in methods that declare no
        /// parameter or local variable of that name. A name followed by '(' is the method.
        /// </summary>
        private static void RenameField(JavaTypeDeclaration type, string name, string newName)
        {
            var bare = new Regex(@"(?<![\w.$])" + Regex.Escape(name) + @"\b(?!\s*\()");
            var qualified = new Regex(@"\b(this|" + Regex.Escape(type.Name) + @")\s*\.\s*" + Regex.Escape(name) + @"\b(?!\s*\()");
            foreach (JavaMember member in type.Members)
            {
                if (member.Kind == DeclarationLineType.FieldDeclaration)
                {
                    member.Declarators = bare.Replace(member.Declarators, newName);
                }
                else if (member.Body != null)
                {
                    member.Body = qualified.Replace(member.Body, "$1." + newName);
                    if (!member.Parameters.Any(p => p.Name == name) && !DeclaresLocal(member, name))
                    {
                        member.Body = bare.Replace(member.Body, newName);
                    }
                }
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
            string[] keywords = App.TargetKeywords.Where(k => !javaReservedWords.Contains(k)).ToArray();
            var word = new Regex(@"(?<![\w$])(" + string.Join("|", keywords) + @")(?![\w$])");
            var renames = new Dictionary<string, string>();
            List<JavaTypeDeclaration> types = AllTypes(model.Types).ToList();
            foreach (JavaTypeDeclaration type in types)
            {
                string cleaned;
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
                    renamed = TypeNames.GetLocalVariableIdentifier(m.Value, false);
                    renames[m.Value] = renamed;
                }
                return renamed;
            };
            Func<string, string> apply = text => text == null ? null : word.Replace(text, rename);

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
        /// True when the two methods take the same parameter types: the types of each fit the
        /// other's (ParameterTypeMatcher). A parameter whose type is a type parameter on either
        /// side fits, as it stands for the type argument.
        /// </summary>
        private static bool HaveSameParameterTypes(JavaCodeModel model, JavaMember first, JavaMember second)
        {
            int count = first.Parameters.Count;
            if (second.Parameters.Count != count)
            {
                return false;
            }
            var firstTypes = new string[count];
            var secondTypes = new string[count];
            for (int i = 0; i < count; i++)
            {
                bool generic = model.TypeParameterNames.Contains(CSharpConvert.BaseName(first.Parameters[i].Type)) || model.TypeParameterNames.Contains(CSharpConvert.BaseName(second.Parameters[i].Type));
                firstTypes[i] = generic ? "" : first.Parameters[i].Type;
                secondTypes[i] = generic ? "" : second.Parameters[i].Type;
            }
            Func<string[], List<ElvaLin_g3811>> arguments = types => types.Select(t => new ElvaLin_g3811(t, t, _g3169._g3305(t))).ToList();
            var method = new ElvaLin_g176(first.Name, 0, 0, false, false, null);
            return !ParameterTypeMatcher.HasMismatchedArgument(firstTypes, count, method, arguments(secondTypes))
                && !ParameterTypeMatcher.HasMismatchedArgument(secondTypes, count, method, arguments(firstTypes));
        }
}
}
