/*
 * Keeps the symbol tables that a Java-to-C++ conversion needs, shared through one singleton:
 * fields, local variables and methods are registered per qualified class key and by plain name,
 * and a separate hierarchy table maps type keys to entries that carry base types and method keys.
 * As each declaration is registered, a member that shares its name with the enclosing type, or a
 * field that shares its name with a method, is marked with a NameConflict, and the naming options
 * choose the final identifier. The Rename* methods later walk these tables and rewrite references
 * in the source text, reading the class that ClassStack.Instance currently points at. EndScope,
 * EndMethod and AppendScopeCleanup emit destruction code for tracked locals as blocks close.
 * InitializeNamespaceHelpers clears all of this state between runs.
 */
using System.Collections.Generic;
using System.Text;
using JavaToCSharpConverter.FindReplace;

namespace JavaToCSharpConverter
{
    /// <summary>
    /// Fields and methods are filed under ClassStack.Instance.QualifiedClassName at the moment of
    /// each call, so the class stack must already be on the class being processed before anything
    /// is added, renamed or queried here. TypeHierarchyDatabase keys are produced by
    /// TypeKeys.GetKey, and one key can hold several MethodRegistryEntry objects.
    /// </summary>
    internal sealed class TypeSearch : TypeSearchBase
    {
        // internal data structures:

        private readonly Dictionary<string, List<MethodRegistryEntry>> TypeHierarchyDatabase = new Dictionary<string, List<MethodRegistryEntry>>();
        /// <summary>
        /// Maps a file name to the namespace strings that FindNamespacesInFile found as whole words
        /// in that file. Lookups use List.Contains, so a repeated string does not change the answer
        /// of IsNamespaceAddedInFile.
        /// </summary>
        private readonly Dictionary<string, List<string>> NamespacesAddedInFile = new Dictionary<string, List<string>>();

        /// <summary>
        /// This is the only instance, and all callers share its tables. They hold data from earlier
        /// files until InitializeNamespaceHelpers clears them.
        /// </summary>
        public static readonly TypeSearch Instance = new TypeSearch();

        /// <summary>
        /// The private constructor means Instance is the only way to reach this object.
        /// </summary>
        private TypeSearch()
        {
        }

        // database methods:

        public void AddFieldToDatabase(string fieldName, string typeName)
        {
            // A field with an empty name is dropped without any change to the tables.
            if (fieldName.Length == 0)
                return;

            string fieldNameCS;
            // The cleaned identifier is used only as the node's new name. The raw fieldName is the
            // key in FieldsByName.
            TypeNames.CleanIdentifierCalled(fieldName, out fieldNameCS);

            // When GetClassMembers finds nothing for typeName it returns null here, and then only
            // the Fields and FieldsByName tables are updated.
            ClassMembers classMembers = GetClassMembers(typeName, 0);
            if (classMembers != null)
                classMembers.RegisterField(fieldName, false, CodeOrigin.UserCode);

            // The argument positions match the VariableNode call in AddField. Here typeName fills
            // both the enclosing-type slot and the field-type slot, and the node is non-static,
            // constant and read-only, with fieldNameCS as its new name.
            VariableNode data = new VariableNode(fieldName, false, typeName, typeName, NameConflict.None, 0,
                true, true, false, "", "", false, typeName, false,
                false, false, fieldNameCS, true, false, true, false);

            List<VariableNode> fieldList;
            // The same VariableNode object goes into both the per-type and the per-name lists, so
            // a later change through one list shows in the other.
            if (Fields.TryGetValue(typeName, out fieldList))
                fieldList.Add(data);
            else
                Fields.Add(typeName, new List<VariableNode>{data});

            // Nodes with the same field name from different types share one list. A name lookup
            // can therefore return several candidates, and RenameQualifiedFieldReferences tries
            // each of them in turn.
            List<VariableNode> sameNameList;
            if (FieldsByName.TryGetValue(fieldName, out sameNameList))
                sameNameList.Add(data);
            else
                FieldsByName.Add(fieldName, new List<VariableNode>{data});
        }

        public VariableNode AddLocalVariable(string name, string typeName, int braceCount, bool isConstant, string modifiers, string typeArguments,
                                             bool isArray, string initializer, bool isParameter, bool isLoopVariable, bool isCatchVariable,
                                             bool isPatternVariable, bool isHeapAllocated)
        {
            // When a local with this name is already tracked, nothing is registered and the method
            // returns null. A name that is empty also returns null, so callers must handle a null
            // result.
            if (IsLocalVariable(name))
                return null;

            if (name.Length == 0)
                return null;

            // Heap-allocated locals are recorded with HeapTypes before the C++ name is worked out.
            if (isHeapAllocated)
                HeapTypes.RegisterLocalVariable(name);

            string cppName = TypeNames.GetLocalVariableIdentifier(name, isConstant);
            // NameCollisions may change cppName through ref when the C++ identifier would clash
            // with something.
            NameCollisions.CheckLocalVariable(name, ref cppName);

            NameConflict conflict = NameConflict.None;
            // The final name comes from the naming options, which combine the Java name with the
            // collision-checked C++ name.
            string uniqueName = Options.Naming.GetLocalVariableName(name, cppName, conflict != NameConflict.None);
            if (conflict != NameConflict.None)
                ReportNameConflict(name, conflict);

            // braceCount is stored with the variable. This lets scope-end handling tell which
            // locals belong to the block that is closing.
            VariableNode variable = new VariableNode(name, false, "", typeName, conflict, braceCount,
                isConstant, false, false, modifiers, typeArguments, isArray, initializer,
                isParameter, isLoopVariable, isCatchVariable, uniqueName, false, isPatternVariable, false, isHeapAllocated);

            if (IsLocalVariable(name))
                LocalVariableScopes.RemoveVariable(name, LocalVariables);

            // Locals are appended in declaration order. AppendScopeCleanup walks the list
            // backwards, so cleanup runs in reverse declaration order.
            LocalVariables.Add(variable);
            return variable;
        }

        public VariableNode AddField(string name, bool isStatic, string enclosingTypeName, string typeName, bool isConstant, bool isReadOnly,
                                     bool isVolatile, string modifiers, string typeArguments, bool isArray, string initializer)
        {
            // A field with an empty name is not registered, and the method returns null.
            if (name.Length == 0)
                return null;

            string cppName = TypeNames.GetFieldIdentifier(name, isConstant, isStatic);
            NameCollisions.CheckField(name, ref cppName, isStatic);

            string effectiveName;
            // When the collision check leaves an empty C++ name, the conflict checks below compare
            // the Java name instead.
            if (cppName.Length > 0)
                effectiveName = cppName;
            else
                effectiveName = name;

            NameConflict conflict = NameConflict.None;

            string enclosingTypeIdentifier;
            string cleanedTypeName;
            // The enclosing type name is cleaned when possible, so it is compared in the same
            // identifier form as effectiveName.
            if (enclosingTypeName.Length > 0 && TypeNames.TryCleanIdentifier(enclosingTypeName, out cleanedTypeName))
                enclosingTypeIdentifier = cleanedTypeName;
            else
                enclosingTypeIdentifier = enclosingTypeName;

            // The field is filed under the current class key from the class stack, not under
            // enclosingTypeName.
            string classKey = ClassStack.Instance.QualifiedClassName;

            // Comparisons ignore a leading '@', the C# verbatim-identifier prefix. For example, a
            // field "@Node" inside type "Node" is marked as MemberSameNameAsEnclosingType.
            if (effectiveName.TrimStart('@') == enclosingTypeIdentifier.TrimStart('@'))
                conflict = NameConflict.MemberSameNameAsEnclosingType;
            else if (Methods.Count > 0 && Methods.ContainsKey(classKey))
            {
                List<ConvertedMethodInfo> classMethods = Methods[classKey];
                for (int i = 0; i < classMethods.Count; i++)
                {
                    ConvertedMethodInfo method = classMethods[i];
                    // Constructors are skipped. A field named like the class is already caught by
                    // the enclosing-type test above.
                    if (method.IsConstructor)
                        continue;

                    // A method's new name, when it has one, is compared in place of its Java name.
                    // The scan stops at the first match.
                    if (method.NewName.Length > 0)
                    {
                        if (effectiveName.TrimStart('@') == method.NewName.TrimStart('@'))
                        {
                            conflict = NameConflict.FieldSameNameAsClassMethod;
                            break;
                        }
                    }
                    else if (effectiveName.TrimStart('@') == method.Name.TrimStart('@'))
                    {
                        conflict = NameConflict.FieldSameNameAsClassMethod;
                        break;
                    }
                }
            }

            // The conflict flag lets the naming options choose a distinct name for a field that
            // clashes.
            string uniqueName = Options.Naming.GetFieldName(name, cppName, isStatic, conflict != NameConflict.None);

            VariableNode field = new VariableNode(name, isStatic, enclosingTypeName, typeName, conflict, 0,
                isConstant, isReadOnly, isVolatile, modifiers, typeArguments, isArray, initializer,
                false, false, false, uniqueName, false, false, true, false);

            if (!Fields.ContainsKey(classKey))
                Fields.Add(classKey, new List<VariableNode>());
            // The per-class list is created the first time a field is added for that class key.
            Fields[classKey].Add(field);

            // Static fields stay out of FieldsByName, so qualified-reference renaming never sees
            // fields registered here as static.
            if (!isStatic)
            {
                List<VariableNode> sameNameList;
                if (FieldsByName.TryGetValue(name, out sameNameList))
                    sameNameList.Add(field);
                else
                    FieldsByName.Add(name, new List<VariableNode>{field});
            }

            return field;
        }

        public void AddMethod(string declaration, string typeName, bool isStatic, bool isInterface, bool isOverride)
        {
            // A declaration whose text ends with ']' is not registered at all.
            if (StringHelper.EndsWithChar(declaration, ']'))
                return;

            // hasStaticKeyword is read from the declaration text and is separate from the isStatic
            // argument. Only hasStaticKeyword decides whether a constructor marks the class as
            // having one.
            bool hasStaticKeyword = CodeText.IndexOfWord(declaration, Keywords.Static, 0, true) > -1;
            string methodName = Declaration.GetName(declaration);
            bool isOperator = CodeText.IndexOfWord(declaration, Keywords.Operator, 0, true) > -1;

            // Operators are never treated as constructors. With a known typeName, a constructor is
            // a method whose name equals it. Without one, the text must start with "<access>
            // Name(" or "static Name(". For example, "public Foo(int x)" gives access "public",
            // starts with "public Foo(", and counts as a constructor.
            bool isConstructor = false;
            if (!isOperator)
            {
                if (typeName.Length > 0)
                    isConstructor = methodName == typeName;
                else
                {
                    string accessModifier = Declaration.GetAccessModifier(declaration);
                    if (CodeText.StartsWithAt(declaration, 0, accessModifier + " " + methodName + "(", true, true, true) ||
                        CodeText.StartsWithAt(declaration, 0, Keywords.Static + " " + methodName + "(", true, true, true))
                        isConstructor = true;
                }
            }

            bool isOrdinaryMethod = !isConstructor && !isOperator;
            string classKey = ClassStack.Instance.QualifiedClassName;

            int parameterCount;
            int minimumParameterCount;
            List<ParameterInfo> parameters;
            bool hasParameterArray;
            // The parameters are parsed once here and reused by the collision checks, then stored
            // in the ConvertedMethodInfo.
            GetParameterInfo(declaration, out parameterCount, out minimumParameterCount, out parameters, out hasParameterArray);

            // An instance method outside an interface counts as non-virtual unless its text
            // contains "virtual", and abstract is checked only when "virtual" is present. So
            // "public abstract void f()" gives isNonVirtual true and isAbstract false, while
            // "public virtual abstract void f()" gives isNonVirtual false and isAbstract true.
            bool isNonVirtual = !isStatic && !isInterface && CodeText.IndexOfWord(declaration, Keywords.Virtual, 0, true) == -1;
            bool isAbstract = !isStatic && !isInterface && !isNonVirtual && CodeText.IndexOfWord(declaration, Keywords.Abstract, 0, true) > -1;
            // A rename is considered only for virtual instance methods that are not constructors
            // and that NameCollisions reports as hiding another method with the same parameters.
            bool needsRename = !isStatic && !isConstructor && !isNonVirtual && NameCollisions.IsHidingMethod(methodName, parameterCount, parameters, isInterface);

            string cppName;
            // Constructors get an empty C++ name, so effectiveName falls back to the Java method
            // name.
            if (!isConstructor)
            {
                cppName = TypeNames.GetMethodIdentifier(methodName);
                NameCollisions.CheckMethod(methodName, ref cppName, isStatic, needsRename, isNonVirtual, isAbstract, isOverride, parameterCount, parameters);
            }
            else
                cppName = "";

            string effectiveName;
            if (cppName.Length > 0)
                effectiveName = cppName;
            else
                effectiveName = methodName;

            // A method named like its type is marked as conflicting itself. A clash with a field
            // marks the field instead, through SetConflict, and leaves this method's conflict at
            // None.
            NameConflict conflict = NameConflict.None;
            if (!isConstructor)
            {
                string typeIdentifier;
                string cleanedTypeName;
                if (typeName.Length > 0 && TypeNames.TryCleanIdentifier(typeName, out cleanedTypeName))
                    typeIdentifier = cleanedTypeName;
                else
                    typeIdentifier = typeName;

                if (effectiveName.TrimStart('@') == typeIdentifier.TrimStart('@'))
                    conflict = NameConflict.MemberSameNameAsEnclosingType;
                else if (Fields.ContainsKey(classKey))
                {
                    List<VariableNode> classFields = Fields[classKey];
                    for (int i = 0; i < classFields.Count; i++)
                    {
                        VariableNode field = classFields[i];
                        // The field's new name follows the private or non-private naming rule,
                        // depending on its access.
                        IdentifierKind kind = field.IsPrivate ? IdentifierKind.PrivateField : IdentifierKind.NonPrivateField;

                        if (field.NewName.Length > 0)
                        {
                            if (effectiveName.TrimStart('@') == field.NewName.TrimStart('@'))
                            {
                                // Only the first matching field is changed. The loop breaks right
                                // after it.
                                field.SetConflict(NameConflict.FieldSameNameAsClassMethod, Options.Naming.GetMemberName(field.NewName, kind));
                                break;
                            }
                        }
                        else if (effectiveName.TrimStart('@') == field.Name.TrimStart('@'))
                        {
                            field.SetConflict(NameConflict.FieldSameNameAsClassMethod, Options.Naming.GetMemberName(field.Name, kind));
                            break;
                        }
                    }
                }
            }

            string uniqueName = Options.Naming.GetMethodName(methodName, cppName, conflict != NameConflict.None);

            // Instance is this same singleton, so this reads the members of the class currently
            // being built.
            ClassMembers currentMembers = Instance.CurrentClassMembers;
            // Only constructors without the static keyword mark the class as having a constructor.
            if (isConstructor && !hasStaticKeyword && currentMembers != null)
                currentMembers.SetHasConstructor();

            string returnType = "";
            string convertedReturnType = "";
            string returnTypeArguments = "";
            string returnArrayBrackets = "";
            // The return type is parsed only for ordinary methods. Constructors and operators keep
            // empty return-type strings.
            if (isOrdinaryMethod)
            {
                string returnTypeModifiers;
                string fullReturnType = Declaration.GetReturnType(declaration, out returnTypeModifiers);

                // Array brackets are cut off first, then any type arguments. For "List<String>[]"
                // this leaves returnArrayBrackets "[]", returnTypeArguments "<String>" and
                // returnType "List".
                if (StringHelper.EndsWithChar(fullReturnType, ']'))
                {
                    int openBracket = BracketHelper.FindArrayStart(fullReturnType, fullReturnType.Length - 1);
                    if (openBracket > -1)
                    {
                        returnArrayBrackets = fullReturnType.Substring(openBracket);
                        returnType = fullReturnType.Substring(0, openBracket).TrimEnd();
                    }
                    else
                        returnType = fullReturnType;
                }
                else
                    returnType = fullReturnType;

                if (StringHelper.EndsWithChar(returnType, '>'))
                {
                    int openAngle = BracketHelper.FindOpeningAngleBracket(returnType, returnType.Length - 1);
                    if (openAngle > -1)
                    {
                        returnTypeArguments = returnType.Substring(openAngle);
                        returnType = returnType.Substring(0, openAngle).TrimEnd();
                    }
                }

                // Only the bare type name, without arguments or brackets, goes through Java type
                // conversion.
                convertedReturnType = JavaToCPlusConverter.JavaTypeConversion.ConvertType(returnType);
            }

            ConvertedMethodInfo method = new ConvertedMethodInfo(methodName, typeName, isStatic, convertedReturnType, returnTypeArguments, returnArrayBrackets,
                isOrdinaryMethod, isConstructor, hasStaticKeyword, conflict, parameterCount, minimumParameterCount, parameters,
                hasParameterArray, returnType, uniqueName, needsRename, isNonVirtual, isAbstract);

            // The new method is registered in four places: the class members (if any), the
            // overload registry, the per-class list, and, for instance methods, MethodsByName.
            if (currentMembers != null)
                currentMembers.RegisterMethod(method);

            // MethodOverloads.Register runs before this method is appended to Methods below.
            MethodOverloads.Register(method, Methods);

            if (!Methods.ContainsKey(classKey))
                Methods.Add(classKey, new List<ConvertedMethodInfo>());
            Methods[classKey].Add(method);

            // Static methods are kept out of MethodsByName. The qualified-call renaming and the
            // base and 'new' constructor lookups that read that table therefore never find them.
            if (!isStatic)
            {
                List<ConvertedMethodInfo> sameNameList;
                if (MethodsByName.TryGetValue(method.Name, out sameNameList))
                    sameNameList.Add(method);
                else
                    MethodsByName.Add(method.Name, new List<ConvertedMethodInfo>{method});
            }
        }

        public void GetParameterInfo(string declaration, out int parameterCount, out int minimumParameterCount, out List<ParameterInfo> parameters, out bool hasParameterArray)
        {
            // When the text has no '(' or empty parentheses, both counts stay 0 and parameters
            // stays null, not an empty list.
            parameterCount = 0;
            minimumParameterCount = 0;
            parameters = null;
            hasParameterArray = false;

            int openParen = declaration.IndexOf('(');
            if (openParen == -1)
                return;

            string parameterText = BracketHelper.GetParenthesizedText(declaration, openParen);
            if (parameterText.Length == 0)
                return;

            // Commas inside brackets do not split the text, so "Map<K, V> m, int n" gives two
            // parameters.
            string[] parameterParts = CodeText.SplitOutsideBrackets(parameterText, ',', false);
            parameterCount = parameterParts.Length;
            // The minimum starts at the full count and drops to the index of a varargs parameter.
            // For "int a, String... rest" the count is 2 and the minimum is 1.
            minimumParameterCount = parameterCount;
            parameters = new List<ParameterInfo>();

            for (int i = 0; i < parameterParts.Length; i++)
            {
                string parameter = parameterParts[i].Trim();
                string parameterName;
                string convertedType;
                string arraySuffix;
                string typeArguments;
                string convertedTypeArguments;
                string typeName;
                bool isParameterArray;
                bool isFinal;
                JavaToCPlusConverter.DeclarationParser.ParseParameter(ref parameter, out parameterName, out convertedType, out arraySuffix,
                    out typeArguments, out convertedTypeArguments, out typeName, out isParameterArray, out isFinal);

                if (isParameterArray)
                {
                    hasParameterArray = true;
                    minimumParameterCount = i;
                }

                TypeDetails parameterType = new TypeDetails(typeName, typeArguments);
                // A varargs parameter records "..." as its suffix in place of its array suffix.
                parameters.Add(new ParameterInfo(parameterName, convertedType, convertedTypeArguments, isParameterArray ? "..." : arraySuffix, parameterType, isFinal));
            }
        }

        public void AppendScopeCleanup(int braceCount, StringBuilder output, bool isMethodExit, string returnedVariable, bool isJump)
        {
            // The flag is passed by ref to each AppendDestruction call, so every call can see
            // whether an earlier one in this pass already wrote cleanup.
            bool cleanupWritten = false;
            for (int i = LocalVariables.Count - 1; i >= 0; i--)
            {
                VariableNode variable = LocalVariables[i];
                // Locals without a usage tracker produce no cleanup and are skipped.
                if (variable.UsageTracker == null)
                    continue;

                string name = variable.NewName.Length > 0 ? variable.NewName : variable.Name;
                // At a method exit, every tracked local gets destruction code, and
                // returnedVariable is passed along. Otherwise only locals at or below the closing
                // depth are destroyed, and shallower ones have their trackers reset. With
                // braceCount 2, locals at depth 3 and 2 are destroyed and one at depth 1 is reset.
                if (isMethodExit)
                    variable.UsageTracker.AppendDestruction(output, name, variable.VariableType.IsArray, ref cleanupWritten, isMethodExit, returnedVariable, false, braceCount);
                else if (variable.NestingDepth >= braceCount)
                    variable.UsageTracker.AppendDestruction(output, name, variable.VariableType.IsArray, ref cleanupWritten, false, "", isJump, braceCount);
                else
                    variable.UsageTracker.Reset();
            }
        }

        public void InitializeNamespaceHelpers()
        {
            // Clears the hierarchy table, the per-file namespace table and the shared symbol
            // tables. Call this before a new conversion run, or names from the previous run stay
            // visible.
            TypeHierarchyDatabase.Clear();
            NamespacesAddedInFile.Clear();
            ClearDatabases();
        }

        public void EndScope(int braceCount, StringBuilder output)
        {
            // Cleanup must be emitted before LocalVariableScopes drops the block's variables,
            // because it reads them from LocalVariables.
            AppendScopeCleanup(braceCount, output, false, "", false);
            LocalVariableScopes.EndScope(braceCount, LocalVariables);
        }

        public void EndMethod(int braceCount, StringBuilder output)
        {
            // Cleanup is emitted as for an ordinary block end. Then every local is forgotten,
            // whatever its depth.
            AppendScopeCleanup(braceCount, output, false, "", false);
            LocalVariables.Clear();
        }

        public void FindNamespacesInFile(string sourceCode, Dictionary<string, string> namespaces, string fileName)
        {
            // Only the dictionary values are searched for, and the keys are ignored. Each value
            // found as a whole word in sourceCode is recorded under fileName.
            foreach (string key in namespaces.Keys)
            {
                if (CodeText.IndexOfWord(sourceCode, namespaces[key], 0, true) == -1)
                    continue;

                if (!NamespacesAddedInFile.ContainsKey(fileName))
                    NamespacesAddedInFile.Add(fileName, new List<string>());
                NamespacesAddedInFile[fileName].Add(namespaces[key]);
            }
        }

        public bool IsNamespaceAddedInFile(string namespaceName, string fileName)
        {
            // Returns false for a file with no recorded namespaces.
            return NamespacesAddedInFile.ContainsKey(fileName) && NamespacesAddedInFile[fileName].Contains(namespaceName);
        }

        public void AddTypeToHierarchy(string declaration, string typeName, string fileName, int typeParameterCount)
        {
            // Entries are kept under the key that the lookups derive from the type name.
            string key = TypeKeys.GetKey(typeName);
            // Each call adds a new entry, so a type registered twice under the same key has two
            // entries.
            if (!TypeHierarchyDatabase.ContainsKey(key))
                TypeHierarchyDatabase.Add(key, new List<MethodRegistryEntry>());

            List<string> baseTypes = new List<string>();
            // An "extends" inside angle brackets is ignored. So "class A<T extends B>" records no
            // base types, while in "class A extends B, C" everything after the keyword is split
            // into "B" and "C".
            int extendsIndex = CodeText.IndexOfWord(declaration, Keywords.Extends, 0, true);
            if (extendsIndex > -1 && !BracketHelper.IsInsideBrackets(declaration, extendsIndex, BracketType.Angle))
            {
                string baseTypeText = declaration.Substring(extendsIndex + Keywords.Extends.Length).Trim();
                foreach (string baseType in CodeText.SplitOutsideBrackets(baseTypeText, ',', false))
                {
                    // Base types are stored as lookup keys, not as the raw text.
                    baseTypes.Add(TypeKeys.GetKey(baseType.Trim()));
                }
            }

            TypeHierarchyDatabase[key].Add(new MethodRegistryEntry(typeName, fileName, baseTypes, typeParameterCount));
        }

        public void AddMethodToTypeHierarchy(string declaration, string typeName, int typeParameterCount)
        {
            string key = TypeKeys.GetKey(typeName);
            // Methods of a type that has no hierarchy entry are dropped silently.
            // AddTypeToHierarchy must run first for the type.
            if (!TypeHierarchyDatabase.ContainsKey(key))
                return;

            int parameterCount;
            string parameterSignature;
            // The signature is built the same way HasMethodInHierarchy's callers are expected to
            // build theirs, through GetParameterSignature.
            GetParameterSignature(declaration, out parameterCount, out parameterSignature);

            string methodName;
            string typeParameters;
            bool isGeneric;
            Declaration.GetNameParts(declaration, out methodName, out typeParameters, out isGeneric);
            // A backtick is appended to the type-parameter text of a generic method. This keeps a
            // generic and a non-generic method with the same name and parameters apart.
            if (isGeneric)
                typeParameters += "`";

            foreach (MethodRegistryEntry data in TypeHierarchyDatabase[key])
            {
                // Only entries whose Position equals typeParameterCount and whose type name
                // matches exactly receive the method.
                if (typeParameterCount == data.Position && data.TypeName == typeName)
                    data.AddMethod(methodName, parameterCount, parameterSignature, typeParameters);
            }
        }

        public void GetParameterSignature(string declaration, out int parameterCount, out string signature)
        {
            // With no parentheses, or empty ones, the count is 0 and the signature is empty.
            parameterCount = 0;
            signature = "";

            int openParen = declaration.IndexOf('(');
            if (openParen == -1)
                return;

            string parameterText = BracketHelper.GetParenthesizedText(declaration, openParen);
            if (parameterText.Length == 0)
                return;

            string[] parameterParts = CodeText.SplitOutsideBrackets(parameterText, ',', false);
            // The split matches GetParameterInfo, so both methods agree on the parameter count.
            parameterCount = parameterParts.Length;
            for (int i = 0; i < parameterCount; i++)
            {
                string parameter = parameterParts[i].Trim();
                string parameterName;
                string convertedType;
                string arraySuffix;
                string typeArguments;
                string convertedTypeArguments;
                string typeName;
                bool isParameterArray;
                bool isFinal;
                JavaToCPlusConverter.DeclarationParser.ParseParameter(ref parameter, out parameterName, out convertedType, out arraySuffix,
                    out typeArguments, out convertedTypeArguments, out typeName, out isParameterArray, out isFinal);

                // Each parameter adds its type name and array suffix, plus a backtick when it has
                // type arguments, so "List<String> a, int b" yields "List`int" with the generic
                // arguments themselves left out. HasMethodInHierarchy must build its signature the
                // same way or lookups will miss.
                string parameterSignature = typeName + arraySuffix;
                if (typeArguments.Length > 0)
                    parameterSignature += "`";
                signature += parameterSignature;
            }
        }

        public bool IsTypeInHierarchy(string typeName)
        {
            // The key narrows the search, and then an exact or qualified-name match is required
            // against one of the entries.
            string key = TypeKeys.GetKey(typeName);
            if (!TypeHierarchyDatabase.ContainsKey(key))
                return false;

            foreach (MethodRegistryEntry data in TypeHierarchyDatabase[key])
            {
                if (typeName == data.TypeName || QualifiedNames.Matches(typeName, data.TypeName))
                    return true;
            }
            return false;
        }

        public bool HasMethodInHierarchy(string typeName, int typeParameterCount, string methodName, int parameterCount, string parameterSignature, string typeParameters, bool isBaseType)
        {
            // A type with no hierarchy entry has no methods to find.
            string key = TypeKeys.GetKey(typeName);
            if (!TypeHierarchyDatabase.ContainsKey(key))
                return false;

            foreach (MethodRegistryEntry data in TypeHierarchyDatabase[key])
            {
                // An entry is used only when its Position equals typeParameterCount and its name
                // matches exactly or as a qualified name.
                if (typeParameterCount != data.Position)
                    continue;
                if (typeName != data.TypeName && !QualifiedNames.Matches(typeName, data.TypeName))
                    continue;

                // The lookup key is the plain concatenation of the parts. Method "put" with 2
                // parameters, signature "List`int" and no type parameters looks up "put2List`int".
                if (data.MethodKeys.Contains(methodName + parameterCount.ToString() + parameterSignature + typeParameters))
                    return true;

                // Each name in data.TypeParameters is searched recursively with isBaseType true.
                // During that recursion, a name equal to the current typeName is skipped, so a
                // type does not search itself again directly.
                foreach (string baseType in data.TypeParameters)
                {
                    if (isBaseType && typeName == baseType)
                        continue;
                    if (HasMethodInHierarchy(baseType, typeParameterCount, methodName, parameterCount, parameterSignature, typeParameters, true))
                        return true;
                }
            }
            return false;
        }

        public List<string> Namespaces
        {
            get
            {
                // Recomputed from the Fields table by HeapTypes on every read.
                return HeapTypes.GetNamespaces(Fields);
            }
        }

        public List<string> Types
        {
            get
            {
                // Recomputed from the Fields table by HeapTypes on every read.
                return HeapTypes.GetTypes(Fields);
            }
        }

        public List<string> FieldDeleteStatements
        {
            get
            {
                // Returns null when there are no fields at all or none for the current class.
                // Otherwise it returns a list that may be empty.
                if (Fields.Count == 0)
                    return null;

                string classKey = ClassStack.Instance.QualifiedClassName;
                if (!Fields.ContainsKey(classKey))
                    return null;

                List<string> statements = new List<string>();
                foreach (VariableNode field in Fields[classKey])
                {
                    // Static fields, fields named "this" or "base", and fields that have aliases
                    // get no delete statement.
                    if (field.IsStatic || field.Name == Keywords.This || field.Name == "base" || field.Aliases.Count != 0)
                        continue;

                    string fieldName = field.NewName.Length > 0 ? field.NewName : field.Name;
                    // Array fields get "delete[]" only when arrays are not converted to vectors,
                    // and pointer fields get "delete". A pointer field renamed "m_next" yields
                    // "delete m_next;". Any other field gets nothing.
                    if (field.VariableType.IsArray)
                    {
                        if (!Options.CppOptions.ConvertArraysToVectors)
                            statements.Add("delete[] " + fieldName + ";");
                    }
                    else if (field.VariableType.IsPointer)
                    {
                        statements.Add("delete " + fieldName + ";");
                    }
                }
                return statements;
            }
        }

        public void RenameMethodCalls(ref string sourceCode, string fileName, bool noTextErase, List<string> nameSpacesInFile)
        {
            // Only methods of the current class are used. Constructors are left to
            // RenameConstructorCalls.
            if (Methods.Count == 0)
                return;

            List<ConvertedMethodInfo> classMethods;
            if (Methods.TryGetValue(ClassStack.Instance.QualifiedClassName, out classMethods))
            {
                foreach (ConvertedMethodInfo method in classMethods)
                {
                    if (!method.IsConstructor)
                        method.RenameMethodCalls(ref sourceCode, fileName, noTextErase, nameSpacesInFile);
                }
            }
        }

        public void RenameOuterClassMethodCalls(ref string sourceCode, string fileName, bool noTextErase, List<string> nameSpacesInFile)
        {
            if (Methods.Count == 0)
                return;

            // A class key without "::" has no outer class, so there is nothing to rename.
            if (ClassStack.Instance.QualifiedClassName.IndexOf("::") == -1)
                return;

            // level is 1 for the first key OuterClassKeys yields, 2 for the next, and so on, and
            // it is passed with each outer method.
            int level = 0;
            foreach (string outerClassKey in ClassStack.Instance.OuterClassKeys)
            {
                level++;
                List<ConvertedMethodInfo> outerMethods;
                if (Methods.TryGetValue(outerClassKey, out outerMethods))
                {
                    foreach (ConvertedMethodInfo method in outerMethods)
                    {
                        method.RenameOuterClassMethodCalls(ref sourceCode, fileName, outerClassKey, level, noTextErase, nameSpacesInFile);
                    }
                }
            }
        }

        public void RenameConstructorCalls(ref string sourceCode, string fileName, bool noTextErase, List<string> nameSpacesInFile)
        {
            string baseClassName = ClassStack.Instance.BaseClassName;

            List<ConvertedMethodInfo> classMethods;
            if (Methods.Count > 0 && Methods.TryGetValue(ClassStack.Instance.QualifiedClassName, out classMethods))
            {
                foreach (ConvertedMethodInfo method in classMethods)
                {
                    // The loop stops at the first constructor of the current class that reports a
                    // rename.
                    if (method.IsConstructor && method.RenameConstructorCall(ref sourceCode, fileName, noTextErase, nameSpacesInFile))
                        break;
                }
            }

            List<ConvertedMethodInfo> baseConstructors;
            // Base constructors are found by looking up the base class name in MethodsByName. Only
            // the first "base(" in the text is passed along, and nothing happens when there is
            // none.
            if (MethodsByName.Count > 0 && baseClassName.Length > 0 && MethodsByName.TryGetValue(baseClassName, out baseConstructors))
            {
                int baseCallIndex = CodeText.IndexOfWord(sourceCode, "base(", 0, true);
                if (baseCallIndex > -1)
                {
                    foreach (ConvertedMethodInfo constructor in baseConstructors)
                    {
                        if (constructor.RenameBaseConstructorCall(ref sourceCode, fileName, ClassStack.Instance.BaseClassKey, noTextErase, baseCallIndex, nameSpacesInFile))
                            break;
                    }
                }
            }

            int newIndex = -1;
            // Every "new" word is visited in turn. Each search starts one past the previous hit,
            // and cancellation is checked on each pass.
            while ((newIndex = CodeText.IndexOfWord(sourceCode, Keywords.New, newIndex + 1, true)) > -1)
            {
                if (App.IsCancelled)
                    return;

                int typeStart = newIndex + Keywords.New.Length;
                string createdType = Identifiers.ReadTypeName(sourceCode, typeStart);
                if (createdType.Length == 0)
                    continue;

                // The created type is turned into a lookup key before the two tables are tried.
                string typeKey = TypeKeys.GetKey(createdType);

                List<ConvertedMethodInfo> constructors;
                // Constructors registered under the created type's class key are tried first.
                // MethodsByName is consulted only when none of them renamed the creation.
                if (Methods.TryGetValue(typeKey, out constructors))
                {
                    bool renamed = false;
                    foreach (ConvertedMethodInfo constructor in constructors)
                    {
                        if (constructor.RenameCreation(ref sourceCode, fileName, typeKey, typeStart, noTextErase, nameSpacesInFile))
                        {
                            renamed = true;
                            break;
                        }
                    }
                    if (renamed)
                        continue;
                }

                List<ConvertedMethodInfo> sameNameMethods;
                if (MethodsByName.TryGetValue(typeKey, out sameNameMethods))
                {
                    foreach (ConvertedMethodInfo method in sameNameMethods)
                    {
                        if (method.RenameCreation(ref sourceCode, fileName, typeKey, typeStart, noTextErase, nameSpacesInFile))
                            break;
                    }
                }
            }
        }

        public void RenameQualifiedMethodCalls(ref string sourceCode, string fileName, bool noTextErase, List<string> nameSpacesInFile)
        {
            if (MethodsByName.Count == 0)
                return;

            int dotIndex = -1;
            // Every '.' outside string literals is visited, and the identifier after it is looked
            // up by name.
            while ((dotIndex = CodeText.IndexOfOutsideStrings(sourceCode, '.', dotIndex + 1)) > -1)
            {
                if (App.IsCancelled)
                    return;

                int nameStart = dotIndex + 1;
                string memberName = Identifiers.ReadIdentifier(sourceCode, nameStart);
                if (memberName.Length == 0)
                    continue;
                // Members reached through "this." or "base." are skipped here.
                if (CodeText.EndsWithAt(sourceCode, dotIndex - 1, Keywords.This, false, false, true) ||
                    CodeText.EndsWithAt(sourceCode, dotIndex - 1, "base", false, false, true))
                    continue;

                List<ConvertedMethodInfo> methods;
                if (!MethodsByName.TryGetValue(memberName, out methods))
                    continue;

                foreach (ConvertedMethodInfo method in methods)
                {
                    // A successful rename moves nameStart through ref, and the scan resumes from
                    // there so the rewritten text is not visited again.
                    if (method.RenameQualifiedCall(ref sourceCode, fileName, ref nameStart, noTextErase, nameSpacesInFile))
                    {
                        dotIndex = nameStart;
                        break;
                    }
                }
            }
        }

        public void RenameFieldReferences(ref string sourceCode, string fileName, bool noTextErase, List<string> nameSpacesInFile)
        {
            if (Fields.Count == 0)
                return;

            List<VariableNode> classFields;
            // Only the current class's fields are used. Outer-class fields are handled by
            // RenameOuterClassFieldReferences.
            if (Fields.TryGetValue(ClassStack.Instance.QualifiedClassName, out classFields))
            {
                foreach (VariableNode field in classFields)
                {
                    field.RenameFieldReferences(ref sourceCode, fileName, noTextErase, nameSpacesInFile);
                }
            }
        }

        public void RenameThisFieldReference(ref string sourceCode, int index, string fileName, bool noTextErase)
        {
            if (Fields.Count == 0)
                return;

            List<VariableNode> classFields;
            if (!Fields.TryGetValue(ClassStack.Instance.QualifiedClassName, out classFields))
                return;

            foreach (VariableNode field in classFields)
            {
                // Only a field literally named "this" is handled, and the method returns after the
                // first one.
                if (field.Name != "this")
                    continue;

                // "this." is inserted at index so the field's own rename can match there. The
                // prefix is then removed again if the rename left it in place.
                sourceCode = sourceCode.Insert(index, "this.");
                field.RenameFieldReferences(ref sourceCode, fileName, noTextErase, null);
                if (index < sourceCode.Length && CodeText.StartsWithAt(sourceCode, index, "this.", false, true, true))
                    sourceCode = sourceCode.Remove(index, "this.".Length);
                return;
            }
        }

        public void RenameOuterClassFieldReferences(ref string sourceCode, string fileName, bool noTextErase, List<string> nameSpacesInFile)
        {
            if (Fields.Count == 0)
                return;

            // A class key without "::" has no outer class, so there is nothing to rename.
            if (ClassStack.Instance.QualifiedClassName.IndexOf("::") == -1)
                return;

            // level counts the outer classes in the order OuterClassKeys yields them, starting at
            // 1.
            int level = 0;
            foreach (string outerClassKey in ClassStack.Instance.OuterClassKeys)
            {
                level++;
                List<VariableNode> outerFields;
                if (Fields.TryGetValue(outerClassKey, out outerFields))
                {
                    foreach (VariableNode field in outerFields)
                    {
                        field.RenameOuterClassFieldReferences(ref sourceCode, fileName, outerClassKey, level, noTextErase, nameSpacesInFile);
                    }
                }
            }
        }

        public void RenameLocalVariableReferences(ref string sourceCode, string fileName, bool noTextErase, List<string> nameSpacesInFile)
        {
            foreach (VariableNode variable in LocalVariables)
            {
                // A whole-word search on the Java name skips the full rename for locals that do
                // not appear in the text.
                if (CodeText.IndexOfWord(sourceCode, variable.Name, 0, true) > -1)
                    variable.RenameLocalVariableReferences(ref sourceCode, fileName, noTextErase, nameSpacesInFile);
            }
        }

        public void RenameQualifiedFieldReferences(ref string sourceCode, string fileName, bool noTextErase, List<string> nameSpacesInFile)
        {
            // This runs the same dot-scan as RenameQualifiedMethodCalls, but over FieldsByName, so
            // static fields added through AddField are never matched.
            if (FieldsByName.Count == 0)
                return;

            int dotIndex = -1;
            while ((dotIndex = CodeText.IndexOfOutsideStrings(sourceCode, '.', dotIndex + 1)) > -1)
            {
                if (App.IsCancelled)
                    return;

                int nameStart = dotIndex + 1;
                string memberName = Identifiers.ReadIdentifier(sourceCode, nameStart);
                if (memberName.Length == 0)
                    continue;
                if (CodeText.EndsWithAt(sourceCode, dotIndex - 1, Keywords.This, false, false, true) ||
                    CodeText.EndsWithAt(sourceCode, dotIndex - 1, "base", false, false, true))
                    continue;

                List<VariableNode> fields;
                if (!FieldsByName.TryGetValue(memberName, out fields))
                    continue;

                foreach (VariableNode field in fields)
                {
                    // After a successful rename, the scan continues from the updated nameStart.
                    if (field.RenameQualifiedReference(ref sourceCode, fileName, ref nameStart, noTextErase, nameSpacesInFile))
                    {
                        dotIndex = nameStart;
                        break;
                    }
                }
            }
        }

        public List<ConvertedMethodInfo> GetMethodsOfType(string typeName)
        {
            // Type arguments are stripped first, so "Map<K, V>" is searched as "Map".
            string name = typeName.IndexOf('<') > -1 ? Identifiers.ReadTypeName(typeName, 0) : typeName;
            // A dotted name is matched only through QualifiedNames. A simple name must also equal
            // the method's SimpleTypeName.
            bool isQualified = name.IndexOf('.') > -1;

            List<ConvertedMethodInfo> result = new List<ConvertedMethodInfo>();
            // Every list in MethodsByName is scanned, so static methods are never returned.
            foreach (string key in MethodsByName.Keys)
            {
                foreach (ConvertedMethodInfo method in MethodsByName[key])
                {
                    if (isQualified)
                    {
                        if (QualifiedNames.Matches(name, method.ClassName))
                            result.Add(method);
                    }
                    else if (method.SimpleTypeName == name && QualifiedNames.Matches(name, method.ClassName))
                    {
                        result.Add(method);
                    }
                }
            }
            return result;
        }

        public void ReportNameConflict(string name, NameConflict conflict)
        {
            // Any other conflict value adds no message.
            switch (conflict)
            {
                case NameConflict.MemberSameNameAsEnclosingType:
                    Messages.Add(ConversionNoteType.MembersCannotBeNamedSameAsEnclosingType_JavaToCPlus);
                    break;
                case NameConflict.FieldSameNameAsClassMethod:
                    Messages.Add(ConversionNoteType.FieldCannotBeNamedSameAsMethod_JavaToCPlus);
                    break;
            }
        }

        public bool TryGetVariableRename(string name, out string newName, out NameConflict conflict)
        {
            // The result is true only when the variable exists and has a non-empty new name. When
            // the variable is found, its conflict is reported even if the method returns false.
            VariableNode variable = FindVariable(name);
            if (variable != null)
            {
                conflict = variable.Conflict;
                newName = variable.NewName;
                return newName.Length > 0;
            }

            conflict = NameConflict.None;
            newName = "";
            return false;
        }

        public bool TryGetCurrentMethodRename(out string newName, out NameConflict conflict)
        {
            // Reports the current method's new name and conflict only when it has been renamed.
            // Otherwise it returns empty and None.
            ConvertedMethodInfo method = CurrentMethod;
            if (method != null && method.NewName.Length > 0)
            {
                newName = method.NewName;
                conflict = method.Conflict;
                return true;
            }

            newName = "";
            conflict = NameConflict.None;
            return false;
        }
    }
}
