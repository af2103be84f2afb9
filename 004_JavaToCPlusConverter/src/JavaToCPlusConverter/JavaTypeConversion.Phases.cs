using System.Collections.Generic;
using System.Linq;
using JavaToCPlusConverter.JavaLanguageObjectModel;

namespace JavaToCPlusConverter
{
    // The conversion phases run on the object model between parsing and output:
    static partial class JavaTypeConversion
    {
        /// <summary>
        /// True when the code has statements outside of any type or method (a method body
        /// snippet); these are then converted as one block of method body code.
        /// </summary>
        public static bool ContainsCodeToBeConverted(string code)
        {
            return ModelFor(code).Statements.Count > 0;
        }

        /// <summary>
        /// Applies one conversion phase to the object model of code. The phases run in the order
        /// of ReferenceContext: types and static members, base classes, members, then members
        /// implementing interface methods and members overriding base class methods.
        /// </summary>
        public static void ApplyConversions(string code, ReferenceContext phase, bool convertMethodBodies, string additionalHeaderSourceCode, string additionalImplementationSourceCode)
        {
            JavaCodeModel model = ModelFor(code);
            List<JavaTypeDeclaration> types = AllTypes(model.Types).ToList();

            switch (phase)
            {
                case ReferenceContext.TypesAndStaticMembers:
                    RenameKeywordIdentifiers(model);
                    foreach (JavaTypeDeclaration type in types)
                    {
                        // the fields of an interface are constants
                        foreach (JavaMember field in type.Members.Where(m => type.Kind == TypeKind.InterfaceType && m.Kind == DeclarationLineType.FieldDeclaration))
                        {
                            field.Modifiers.AddRange(new[] { "static", "final" }.Except(field.Modifiers).ToList());
                        }
                        type.QualifiedName = type.Outer == null ? type.Name : type.Outer.QualifiedName + "::" + type.Name;
                        // a nested type's own type parameter named as one of an enclosing type is another
                        // parameter, which C++ does not let shadow the enclosing one: it is renamed
                        for (JavaTypeDeclaration outer = type.Outer; outer != null; outer = outer.Outer)
                        {
                            foreach (string name in TypeParameterNames(outer.TypeParameters).Intersect(TypeParameterNames(type.TypeParameters)))
                            {
                                RenameInType(type, name, name + "1");
                            }
                        }
                        AddTypeParameterNames(model, type.TypeParameters);
                        type.IsFunctionalInterface = type.Kind == TypeKind.InterfaceType && !type.Annotations.Contains("@interface") && type.Interfaces.Count == 0
                            && (type.Annotations.Contains("@FunctionalInterface") || type.Members.Count(m => m.Kind == DeclarationLineType.AbstractMethodHeader && !m.HasModifier("static")) == 1);
                    }
                    foreach (JavaTypeDeclaration type in types.Concat(new[] { model.GlobalMembers }))
                    {
                        foreach (JavaMember member in type.Members)
                        {
                            AddTypeParameterNames(model, member.TypeParameters);
                        }
                    }
                    // an interface that a class of the unit implements stays a class
                    foreach (JavaTypeDeclaration type in types)
                    {
                        foreach (string implemented in type.Interfaces)
                        {
                            JavaTypeDeclaration baseInterface;
                            if (model.TypesByName.TryGetValue(CSharpConvert.BaseName(implemented), out baseInterface))
                            {
                                baseInterface.IsFunctionalInterface = false;
                            }
                        }
                    }
                    ConvertMemberTypes(model, true);
                    break;

                case ReferenceContext.BaseClasses:
                    foreach (JavaTypeDeclaration type in types)
                    {
                        type.CppBaseTypes.Clear();
                        if (type.BaseClass.Length > 0)
                        {
                            type.CppBaseTypes.Add("public " + CSharpConvert.ConvertBaseTypeName(type.BaseClass));
                        }
                        // as chosen in the options, a java.io.Closeable closes in its destructor
                        foreach (string baseInterface in type.Interfaces.Where(i => CSharpConvert.BaseName(i) != "Closeable" || !Options.JavaToCPlusOptions.ConvertCloseableCloseToDestructor))
                        {
                            string cppBase = CSharpConvert.ConvertBaseTypeName(baseInterface);
                            // a library interface (Iterable) that C++ has only as a container type is no base class
                            string comment = CSharpConvert.Comment(ConversionNoteType.ImplementedInterfaceNotConverted_JavaToCPlus, " " + baseInterface);
                            if (cppBase.StartsWith("std::vector<", System.StringComparison.Ordinal))
                            {
                                type.LeadingComments.AddRange(comment.Length == 0 || type.LeadingComments.Contains(comment) ? new string[0] : new[] { comment });
                                continue;
                            }
                            type.CppBaseTypes.Add("public " + cppBase);
                        }
                    }
                    break;

                case ReferenceContext.Members:
                    ConvertMemberTypes(model, false);
                    ResolveNameConflicts(model);
                    break;

                case ReferenceContext.BaseInterfaceMembers:
                    foreach (JavaTypeDeclaration type in types)
                    {
                        foreach (JavaMember method in type.Members.Where(IsMethod))
                        {
                            if (type.Kind == TypeKind.InterfaceType)
                            {
                                // interface methods without a body become pure virtual
                                method.IsPureVirtual = method.Body == null && !method.HasModifier("static");
                                method.IsVirtual = !method.HasModifier("static");
                            }
                            else if (type.Interfaces.Any(i => DeclaresMethod(i, method)))
                            {
                                method.IsOverride = true;
                            }
                        }
                    }
                    break;

                case ReferenceContext.BaseClassMembers:
                    foreach (JavaTypeDeclaration type in types.Where(t => t.Kind == TypeKind.ClassType))
                    {
                        foreach (JavaMember method in type.Members.Where(IsMethod))
                        {
                            if (type.BaseClass.Length > 0 && DeclaresMethod(type.BaseClass, method))
                            {
                                method.IsOverride = true;
                            }
                            method.IsPureVirtual = method.HasModifier("abstract");
                            // Java methods are virtual unless static, private or final
                            method.IsVirtual = !method.IsOverride && !method.HasModifier("static") && !method.HasModifier("private") && !method.HasModifier("final") && !type.HasModifier("final");
                        }
                    }
                    break;
            }
        }

        private static JavaCodeModel ModelFor(string code)
        {
            if (JavaCodeModel.Current.Code != code)
            {
                int parseErrors;
                JavaCodeParser.ConvertJavaCodeToObjectModel(code, out parseErrors, false, true, "", false);
            }
            return JavaCodeModel.Current;
        }

        public static IEnumerable<JavaTypeDeclaration> AllTypes(IEnumerable<JavaTypeDeclaration> types)
        {
            foreach (JavaTypeDeclaration type in types)
            {
                yield return type;
                foreach (JavaTypeDeclaration nested in AllTypes(type.NestedTypes))
                {
                    yield return nested;
                }
            }
        }

        private static bool IsMethod(JavaMember member)
        {
            return member.Kind != DeclarationLineType.FieldDeclaration && !member.IsConstructor && !member.IsInitializerBlock;
        }

        private static void AddTypeParameterNames(JavaCodeModel model, string typeParameters)
        {
            model.TypeParameterNames.UnionWith(TypeParameterNames(typeParameters));
        }

        public static IEnumerable<string> TypeParameterNames(string typeParameters)
        {
            return typeParameters.Length > 2 ? JavaCodeParser.SplitTopLevel(typeParameters.Substring(1, typeParameters.Length - 2), ',').Select(p => JavaCodeParser.WordAt(p, 0)) : new string[0];
        }

        /// <summary>
        /// Sets the C++ types of the static (staticMembers) or instance members of every type.
        /// </summary>
        private static void ConvertMemberTypes(JavaCodeModel model, bool staticMembers)
        {
            foreach (JavaTypeDeclaration type in AllTypes(model.Types).Concat(new[] { model.GlobalMembers }))
            {
                foreach (JavaMember member in type.Members.Where(m => m.HasModifier("static") == staticMembers))
                {
                    member.CppType = member.Type.Length > 0 ? CSharpConvert.ConvertVariableType(member.Type, false) : "";
                    foreach (JavaParameter parameter in member.Parameters)
                    {
                        parameter.CppType = CSharpConvert.ConvertVariableType(parameter.Type, true);
                    }
                }
            }
        }
    }
}
