/*
 * Holds the parameter, class-context and method metadata used to rewrite method calls in source
 * lines into C++ form. ParameterInfo caches a declared type for each parameter and can resolve a
 * type parameter against a call's type arguments. ClassStack is one shared stack of ClassContext
 * entries; its properties read the top entry, or walk all entries to build a qualified prefix.
 * ConvertedMethodInfo is built while its owning class is on the stack. It scans a line for its
 * name, asks MethodCallMatcher whether each hit is a call, then rewrites the qualifier and the
 * arguments and inserts this->, Class:: or outer-instance prefixes. MethodRegistryEntry collects
 * method keys per type, and ClassBodyInfo flags synchronized self-references.
 */
using System.Collections.Generic;

/// <summary>
/// Parameter metadata with a cached DeclaredTypeInfo; the cache is rebuilt by UpdateParameterType
/// in the constructor and again on every SetType, so it always matches the current TypeName,
/// TypeArguments and ArraySuffix.
/// </summary>
internal class ParameterInfo : ParameterInfoBase
{
    /// <summary>
    /// Null whenever the parameter's type is a type parameter or an unknown or wildcard type, so
    /// anyone reading it, or GetParameterType's fallback, must handle null.
    /// </summary>
    public JavaToCPlusConverter.DeclaredTypeInfo ParameterType {
        get;
        private set;
    }
    public ParameterInfo(string name, string typeName, string typeArguments, string arraySuffix, TypeDetails typeDetails, bool isFinal) : base(name, isFinal, typeName, typeArguments, arraySuffix, typeDetails)
    {
        // Runs after the base constructor has stored the name, arguments, suffix and details,
        // which UpdateParameterType reads.
        UpdateParameterType();
    }
    /// <summary>
    /// Casts the base copy back to this type; the cast throws if base.Copy returns an object that
    /// is not a ParameterInfo.
    /// </summary>
    public ParameterInfo Copy {
        get {
            return (ParameterInfo)base.Copy;
        }
    }
    private void UpdateParameterType()
    {
        // A type parameter or wildcard has no concrete type to build here, so the cache is
        // cleared; a call's type arguments can still give it a type through GetParameterType.
        if (Details.IsTypeParameter || Details.IsUnknownOrWildcard)
        {
            ParameterType = null;
            return;
        }
        ParameterType = new JavaToCPlusConverter.DeclaredTypeInfo(TypeName, TypeArguments, ArraySuffix);
    }
    public void SetType(string typeName, string typeArguments, string arraySuffix)
    {
        // MarkResolved runs before the fields change, so UpdateParameterType tests the flags after that
        // call.
        Details.MarkResolved();
        // All three fields are assigned before UpdateParameterType, which builds the cache from
        // all of them together.
        TypeName = typeName;
        TypeArguments = typeArguments;
        ArraySuffix = arraySuffix;
        UpdateParameterType();
    }
    /// <summary>
    /// The resolved type works on copies, so the stored type is never changed. If TryResolveTypeParameter fails, the
    /// cached ParameterType is returned, which may be null.
    /// </summary>
    public JavaToCPlusConverter.DeclaredTypeInfo GetParameterType(string qualifier, string callTypeArguments)
    {
        string resolvedTypeName = TypeName;
        string resolvedTypeArguments = TypeArguments;
        string resolvedArraySuffix = ArraySuffix;
        // The three locals start as the stored type and are passed by ref, so only they change;
        // the last argument is always false from this method.
        if (TypeArgumentHelper.TryResolveTypeParameter(callTypeArguments, Details, qualifier, ref resolvedTypeName, ref resolvedTypeArguments, ref resolvedArraySuffix, false))
        {
            JavaToCPlusConverter.DeclaredTypeInfo result = new JavaToCPlusConverter.DeclaredTypeInfo(resolvedTypeName, resolvedTypeArguments, resolvedArraySuffix);
            return result;
        }
        else
        {
            return ParameterType;
        }
    }
}

internal partial class ClassStack : ClassStackWithTypes
{
    /// <summary>
    /// The constructor is private, so Instance is the only ClassStack and every caller shares its
    /// stack state.
    /// </summary>
    private ClassStack()
    {
    }
    public void PushClass(string className, List<string> typeParameters, Dictionary<string, List<string>> typeParameterBounds, TypeKind kind, string templateHeader, bool isInterface, bool isStatic, bool isEnum, List<string> baseTypes)
    {
        // A push whose name equals the current top entry's name is ignored, so pushing the same
        // class twice in a row does not grow the stack; an equal name deeper down does not block
        // the push.
        if (Classes.Count > 0 && Classes.Peek().ClassName == className)
            return;
        ClassContext Stack_Info = new ClassContext(className, typeParameters, kind, templateHeader, isInterface, isStatic, isEnum, baseTypes);
        // Bounds are not taken by the ClassContext constructor, so they are attached right after
        // construction and before the entry becomes visible on the stack.
        Stack_Info.SetTypeParameterBounds(typeParameterBounds);
        Classes.Push(Stack_Info);
        // The derived name and current-class state are refreshed only after the push, so
        // ConvertedMethodInfo objects created from now on read the new class's QualifiedClassName.
        UpdateQualifiedClassName();
        UpdateCurrentClass();
    }
    /// <summary>
    /// The per-class properties below look only at the top entry and return false, "" or an empty
    /// list on an empty stack; CurrentMethods and CurrentMembers return null instead.
    /// </summary>
    public bool IsStandardLibraryType {
        get {
            // PushClass only ever pushes ClassContext entries, which is what makes these casts of
            // the top entry succeed.
            return Classes.Count > 0 && ((ClassContext)Classes.Peek()).IsStandardLibraryType;
        }
    }
    public string CurrentTemplateHeader {
        get {
            if (Classes.Count > 0)
                return ((ClassContext)Classes.Peek()).TemplateHeader;
            return "";
        }
    }
    public bool IsCurrentMarked {
        get {
            return Classes.Count > 0 && ((ClassContext)Classes.Peek()).IsMarked;
        }
    }
    public void MarkCurrent()
    {
        if (Classes.Count > 0)
            ((ClassContext)Classes.Peek()).Mark();
    }
    /// <summary>
    /// Unlike the other properties this checks every level, so a class without its own template
    /// header still answers true when any enclosing class has one.
    /// </summary>
    public bool AnyTemplateHeader {
        get {
            if (Classes == null || Classes.Count == 0)
                return false;
            // ToArray gives a snapshot, and the foreach casts each StackedClass entry to
            // ClassContext as it goes.
            ClassStackBase.StackedClass[] entries = Classes.ToArray();
            foreach (ClassContext Stack_Entry in entries)
            {
                if (Stack_Entry.TemplateHeader.Length > 0)
                    return true;
            }
            return false;
        }
    }
    /// <summary>
    /// Builds the qualifier for the current class from outermost to innermost. For an outer class
    /// with header "template&lt;typename T&gt;" and an inner class without one, the result is
    /// "Outer&lt;T&gt;::Inner::".
    /// </summary>
    public string QualifiedClassPrefix {
        get {
            string result = "";
            if (Classes != null && Classes.Count > 0)
            {
                // In stack order the top (innermost) entry is at index 0, so the loop from the
                // last index down walks from the outermost class inward.
                ClassContext[] Stack_Info = new ClassContext[Classes.Count];
                Classes.CopyTo(Stack_Info, 0);
                for (int I = Stack_Info.Length - 1; I > -1; I--)
                {
                    // Entries with an empty name are skipped entirely, including any template
                    // header they carry.
                    if (Stack_Info[I].ClassName.Length > 0)
                    {
                        result += Stack_Info[I].ClassName;
                        if (Stack_Info[I].TemplateHeader.Length > 0)
                        {
                            // In "template<typename T>" the first '<' is at index 8; if
                            // FindClosingAngleBracket returns the matching '>', the slice is
                            // "<typename T>", which becomes "<T>" once "typename " is removed.
                            int indexLessThanSign = Stack_Info[I].TemplateHeader.IndexOf('<');
                            if (indexLessThanSign > -1)
                            {
                                int indexClosingBracket = BracketHelper.FindClosingAngleBracket(Stack_Info[I].TemplateHeader, indexLessThanSign);
                                if (indexClosingBracket > -1)
                                {
                                    // Only the bracketed part of the header is used, from the
                                    // first '<' to the index FindClosingAngleBracket returns; the rest of the header
                                    // is dropped.
                                    string templateArguments = Stack_Info[I].TemplateHeader.Substring(indexLessThanSign, 1 + indexClosingBracket - indexLessThanSign);
                                    templateArguments = CodeText.ReplaceWord(templateArguments, "typename ", "", true, true);
                                    result += templateArguments;
                                }
                            }
                        }
                        result += "::";
                    }
                }
            }
            // An empty stack, or one whose entries all have empty names, falls back to the global
            // namespace followed by "::".
            if (result.Length == 0)
                return CppTypeForms.GlobalNamespace + "::";
            return result;
        }
    }
    public bool IsCurrentStatic {
        get {
            return Classes.Count > 0 && ((ClassContext)Classes.Peek()).IsStatic;
        }
    }
    public override void SetCurrentType(string _p0, string _p1)
    {
        // On an empty stack, even the base SetCurrentType is skipped. Type info is refreshed only while
        // App._g5 is false.
        if (Classes.Count > 0)
        {
            base.SetCurrentType(_p0, _p1);
            if (!App._g5)
                ((ClassContext)Classes.Peek()).RefreshTypeInfo();
        }
    }
    public string CurrentClassPath {
        get {
            if (Classes.Count > 0)
                return ((ClassContext)Classes.Peek()).ClassPath;
            return "";
        }
    }
    public string CurrentTypeName {
        get {
            if (Classes.Count > 0)
                return ((ClassContext)Classes.Peek()).TypeName;
            return "";
        }
    }
    public List<ConvertedMethodInfo> CurrentMethods {
        get {
            if (Classes.Count > 0)
                return ((ClassContext)Classes.Peek()).Methods;
            return null;
        }
    }
    public bool IsCurrentSecondaryMarked {
        get {
            return Classes.Count > 0 && ((ClassContext)Classes.Peek()).IsSecondaryMarked;
        }
    }
    public void MarkCurrentSecondary()
    {
        if (Classes.Count > 0)
            ((ClassContext)Classes.Peek()).MarkSecondary();
    }
    public bool IsCurrentEnum {
        get {
            return Classes.Count > 0 && ((ClassContext)Classes.Peek()).IsEnum;
        }
    }
    public List<string> CurrentBaseTypes {
        get {
            if (Classes.Count > 0)
                return ((ClassContext)Classes.Peek()).BaseTypes;
            return new List<string>();
        }
    }
    public bool IsCurrentInterface {
        get {
            return Classes.Count > 0 && ((ClassContext)Classes.Peek()).IsInterface;
        }
    }
    public List<MemberReplacementRule> CurrentMembers {
        get {
            if (Classes.Count > 0)
                return ((ClassContext)Classes.Peek()).Members;
            return null;
        }
    }
    /// <summary>
    /// Because Classes.Count &gt; 1 is also required, the first test reduces to !IsCurrentStatic: a
    /// non-static class nested in another gives true, while a static nested class or a lone
    /// top-level class gives false.
    /// </summary>
    public bool IsInnerClass {
        get {
            return (Classes.Count <= 0 || !IsCurrentStatic) && Classes.Count > 1;
        }
    }
    public static readonly ClassStack Instance = new ClassStack();
    /// <summary>
    /// One entry per class being converted; Members and Methods start as empty lists, and
    /// RefreshTypeInfo later replaces Methods with the registry's list for TypeName.
    /// </summary>
    private class ClassContext : ClassStackWithTypes.StackedClassWithType
    {
        public List<MemberReplacementRule> Members { get; private set; } = new List<MemberReplacementRule>();
        public string TemplateHeader {
            get;
            private set;
        }
        public bool IsInterface {
            get;
            private set;
        }
        public bool IsStatic {
            get;
            private set;
        }
        public bool IsEnum {
            get;
            private set;
        }
        public List<string> BaseTypes {
            get;
            private set;
        }
        public List<ConvertedMethodInfo> Methods { get; private set; } = new List<ConvertedMethodInfo>();
        public bool IsStandardLibraryType {
            get;
            private set;
        }
        public bool IsMarked {
            get;
            private set;
        }
        public bool IsSecondaryMarked {
            get;
            private set;
        }
        /// <summary>
        /// Only IsMarked is reset explicitly; IsSecondaryMarked and IsStandardLibraryType start at
        /// false and change only through MarkSecondary and RefreshTypeInfo.
        /// </summary>
        public ClassContext(string className, List<string> typeParameters, TypeKind kind, string templateHeader, bool isInterface, bool isStatic, bool isEnum, List<string> baseTypes) : base(className, typeParameters, kind)
        {
            IsMarked = false;
            TemplateHeader = templateHeader;
            IsInterface = isInterface;
            IsStatic = isStatic;
            IsEnum = isEnum;
            BaseTypes = baseTypes;
        }
        public void RefreshTypeInfo()
        {
            // When TypeName is empty, Methods and IsStandardLibraryType keep their previous values.
            if (TypeName.Length > 0)
            {
                Methods = TypeRegistry.Instance.GetMethodInfos(TypeName);
                // The test is on the converted name: any TypeName whose ConvertType result begins
                // with "std::" counts as a standard library type.
                IsStandardLibraryType = StringHelper.StartsWith(JavaToCPlusConverter.JavaTypeConversion.ConvertType(TypeName), "std::");
            }

        }
        /// <summary>
        /// Both marks are one-way; nothing in ClassContext clears IsMarked or IsSecondaryMarked
        /// once set.
        /// </summary>
        public void Mark()
        {
            IsMarked = true;
        }
        public void MarkSecondary()
        {
            IsSecondaryMarked = true;
        }
    }
}

/// <summary>
/// Registers a type by name, class name, type parameters and position, and records its methods as
/// string keys in MethodKeys.
/// </summary>
internal class MethodRegistryEntry
{
    private readonly string name;
    public string TypeName { get { return name; } }
    public string ClassName { get; private set; }
    public int Position { get; private set; }
    public List<string> TypeParameters { get; private set; }
    public HashSet<string> MethodKeys { get; private set; } = new HashSet<string>();
    public MethodRegistryEntry(string name, string className, List<string> typeParameters, int position)
    {
        this.name = name;
        ClassName = className;
        TypeParameters = typeParameters;
        Position = position;
    }
    public void AddMethod(string methodName, int parameterCount, string parameterTypes, string returnType)
    {
        // The key is the parts joined with no separator: name "get", count 1, types "int" and
        // return "String" give "get1intString".
        string key = methodName + parameterCount.ToString() + parameterTypes + returnType;
        // A key that is already present is left alone, so adding the same signature twice keeps
        // one entry.
        if (!MethodKeys.Contains(key))
            MethodKeys.Add(key);
    }
}

internal partial class ConvertedMethodInfo : ConvertedMethodInfoBase
{
    /// <summary>
    /// Set only when IsMethod is true at construction, otherwise null; GetDeclaredReturnType,
    /// GetConvertedReturnType and SubstituteReturnType dereference it, so callers check
    /// HasReturnType first.
    /// </summary>
    public JavaToCPlusConverter.TypeInfo ReturnType {
        get;
        private set;
    }
    public MethodOrigin Kind {
        get;
        private set;
    }
    public string DeclaringTypeName {
        get;
        private set;
    }
    public bool IsAbstract {
        get;
        private set;
    }
    public bool IsDefault {
        get;
        private set;
    }
    public bool IsSynchronized {
        get;
        private set;
    }
    public string SourceName {
        get;
        private set;
    }
    public ConvertedMethodInfo(string name, string ownerName, bool isStaticMember, string returnTypeName, string returnTypeArguments, string returnArraySuffix, bool isPublic, bool isPrivate, bool isConstructorMember, MethodOrigin kind, int startLine, int endLine, List<ParameterInfo> parameters, bool hasBody, string javaReturnType, string declaringTypeName, bool isAbstract, bool isDefault, bool isSynchronized) : base(name, isConstructorMember, isStaticMember, false, ownerName, isPublic, isPrivate, false, startLine, endLine, parameters, hasBody)
    {
        // The source file name is taken from App at construction, trimmed, so the method stays
        // tied to the file being processed when it was created.
        SourceName = App.CurrentFileName.Trim();
        // QualifiedClassName is read from the class stack at construction, so it reflects whichever class is
        // current when the method is created.
        if (ClassName.Length > 0)
            QualifiedClassName = ClassStack.Instance.QualifiedClassName;
        else
            QualifiedClassName = "";
        // Kind and DeclaringTypeName are stored together here; SetDeclaringTypeName and
        // ClearDeclaringTypeName can later change the declaring type alone.
        SetKind(kind, declaringTypeName);
        IsAbstract = isAbstract;
        IsDefault = isDefault;
        IsSynchronized = isSynchronized;
        if (IsMethod)
            ReturnType = new JavaToCPlusConverter.TypeInfo(javaReturnType, returnTypeName, returnTypeArguments, returnArraySuffix, false, false, false, false, new TypeDetails(returnTypeName, returnTypeArguments), false);
    }
    /// <summary>
    /// With an empty declaring type, ConvertCall no longer records a MemberReference and only adds
    /// a qualifier when TypeRegistry.HasMember knows the name.
    /// </summary>
    public void ClearDeclaringTypeName()
    {
        DeclaringTypeName = "";
    }
    public void SetDeclaringTypeName(string declaringTypeName)
    {
        DeclaringTypeName = declaringTypeName;
    }
    public ConvertedMethodInfo Copy {
        get {
            return (ConvertedMethodInfo)base.Copy;
        }
    }
    public override bool HasReturnType {
        get {
            return ReturnType != null;
        }
    }
    public override bool GetDeclaredReturnType(string text, bool flag, out string typeName, out string typeArguments, out string arraySuffix, bool option = false)
    {
        return ReturnType.GetDeclaration(text, flag, out typeName, out typeArguments, out arraySuffix, option);
    }
    public override bool GetConvertedReturnType(string text, out string typeName, out string typeArguments, out string arraySuffix, bool option = false)
    {
        return ReturnType.GetConvertedCode(text, out typeName, out typeArguments, out arraySuffix, option);
    }
    public void SetKind(MethodOrigin kind, string declaringTypeName)
    {
        Kind = kind;
        DeclaringTypeName = declaringTypeName;
    }
    /// <summary>
    /// Tries the single occurrence at position, for non-constructors with a class name; position is
    /// updated by ConvertCall through ref, and the result is true only if both matching and
    /// conversion succeed.
    /// </summary>
    public bool ConvertGlobalCall(ref string line, string context, ref int position, bool flag, List<MemberReference> qualifiedCalls)
    {
        if (!IsConstructor && ClassName.Length > 0)
        {
            string qualifier, typeArguments;
            int qualifierStart, callEnd;
            if (MethodCallMatcher.IsCall(line, Name, position, Scope.Global, IsStatic, QualifiedClassName, TypeParameters, TypeParameterBounds, out qualifier, out typeArguments, context, out qualifierStart, out callEnd, Signature, flag, CodeOrigin.UserCode, Parameters, ParameterModifiers, ParameterDefaultValues))
            {
                if (ConvertCall(ref line, Name, qualifier, typeArguments, false, 0, ref qualifierStart, ref position, ref callEnd, qualifiedCalls))
                {
                    return true;
                }
            }
        }
        return false;
    }
    /// <summary>
    /// A cheap search outside strings runs first so that ConvertOccurrences only scans lines that
    /// mention the name, with no outer qualifier and nesting level 0.
    /// </summary>
    public void ConvertClassLevelCalls(ref string line, string context, bool flag, List<MemberReference> qualifiedCalls)
    {
        if (CodeText.IndexOfOutsideStrings(line, Name, 0, false, true) > -1)
            ConvertOccurrences(ref line, Name, Scope.ClassLevel, context, flag, false, 0, qualifiedCalls);
    }
    /// <summary>
    /// Constructors and names registered as nested types are left alone; static methods get one
    /// class-level pass, while instance methods get an optional global pass and then a class-level
    /// pass that may prefix outer-instance qualifiers.
    /// </summary>
    public void ConvertCalls(ref string line, string globalContext, string classContext, int nestingLevel, bool flag, List<MemberReference> qualifiedCalls)
    {
        if (IsConstructor)
            return;
        if (TypeRegistry.Instance.IsNestedType(Name))
            return;
        if (IsStatic)
        {
            if (CodeText.IndexOfOutsideStrings(line, Name, 0, false, true) > -1)
            {
                ConvertOccurrences(ref line, Name, Scope.ClassLevel, classContext, flag, false, nestingLevel, qualifiedCalls);
                // The return sits inside the found branch; a static method whose name is absent
                // falls through to the end with the same effect.
                return;
            }
        }
        else
        {
            if (IsGlobal && CodeText.IndexOfOutsideStrings(line, Name, 0, false, true) > -1)
                ConvertOccurrences(ref line, Name, Scope.Global, globalContext, flag, false, 0, qualifiedCalls);
            // This precheck uses IndexOfText rather than IndexOfOutsideStrings, but
            // ConvertOccurrences still searches only outside strings, so a name found only inside
            // a string literal changes nothing.
            if (CodeText.IndexOfText(line, Name, 0, true) > -1)
                ConvertOccurrences(ref line, Name, Scope.ClassLevel, classContext, flag, true, nestingLevel, qualifiedCalls);
        }
    }
    public bool ConvertThisCall(ref string line, string context, bool flag, List<MemberReference> qualifiedCalls)
    {
        // The match requires Keywords.This to be followed directly by "(".
        int index = CodeText.IndexOfText(line, Keywords.This + "(", 0, true);
        if (index > -1)
        {
            string qualifier, typeArguments;
            int qualifierStart, callEnd;
            // Only the first "this(" hit is tried, and the method returns true as soon as that one
            // call is converted.
            if (MethodCallMatcher.IsCall(line, Keywords.This, index, Scope.ClassLevel, IsStatic, QualifiedClassName, TypeParameters, TypeParameterBounds, out qualifier, out typeArguments, context, out qualifierStart, out callEnd, Signature, flag, CodeOrigin.UserCode, Parameters, ParameterModifiers, ParameterDefaultValues))
            {
                if (ConvertCall(ref line, Keywords.This, qualifier, typeArguments, false, 0, ref qualifierStart, ref index, ref callEnd, qualifiedCalls))
                {
                    return true;
                }
            }
        }
        return false;
    }
    public bool ConvertBaseConstructorCall(ref string line, string context, string className, bool flag, int position, List<MemberReference> qualifiedCalls)
    {
        // This applies only to a constructor whose QualifiedClassName equals className.
        if (IsConstructor && QualifiedClassName == className)
        {
            string qualifier, typeArguments;
            int qualifierStart, callEnd;
            // The literal "base" is matched at the caller-given position, so the caller has to
            // locate that keyword first.
            if (MethodCallMatcher.IsCall(line, "base", position, Scope.ClassLevel, IsStatic, QualifiedClassName, TypeParameters, TypeParameterBounds, out qualifier, out typeArguments, context, out qualifierStart, out callEnd, Signature, flag, CodeOrigin.UserCode, Parameters, ParameterModifiers, ParameterDefaultValues))
            {
                if (ConvertCall(ref line, "base", qualifier, typeArguments, false, 0, ref qualifierStart, ref position, ref callEnd, qualifiedCalls))
                {
                    return true;
                }
            }
        }
        return false;
    }
    public bool ConvertConstructorCall(ref string line, string context, string name, int startIndex, bool flag, List<MemberReference> qualifiedCalls)
    {
        if (IsConstructor && ClassName.Length > 0)
        {
            // Only the first occurrence of name at or after startIndex is tried; later occurrences
            // are not searched for.
            int index = CodeText.IndexOfOutsideStrings(line, name, startIndex, false, true);
            string qualifier, typeArguments;
            int qualifierStart, callEnd;
            if (MethodCallMatcher.IsCall(line, name, index, Scope.ClassLevel, IsStatic, QualifiedClassName, TypeParameters, TypeParameterBounds, out qualifier, out typeArguments, context, out qualifierStart, out callEnd, Signature, flag, CodeOrigin.UserCode, Parameters, ParameterModifiers, ParameterDefaultValues))
            {
                if (ConvertCall(ref line, name, qualifier, typeArguments, false, 0, ref qualifierStart, ref index, ref callEnd, qualifiedCalls))
                {
                    return true;
                }
            }
        }
        return false;
    }
    private void ConvertOccurrences(ref string line, string methodName, Scope scope, string context, bool flag, bool addOuterQualifier, int nestingLevel, List<MemberReference> qualifiedCalls)
    {
        int index = -1;
        // ConvertCall moves index past any text it inserts in front of the name, so searching
        // again from index + 1 never matches the same call twice. App.IsCancelled is checked on every
        // pass so a long line can be abandoned.
        while ((index = CodeText.IndexOfOutsideStrings(line, methodName, index + 1, false, true)) > -1)
        {
            if (App.IsCancelled)
                return;
            string qualifier, typeArguments;
            int qualifierStart, callEnd;
            // qualifier and typeArguments are filled in for each occurrence, so every call site is
            // converted with its own qualifier.
            if (MethodCallMatcher.IsCall(line, methodName, index, scope, IsStatic, QualifiedClassName, TypeParameters, TypeParameterBounds, out qualifier, out typeArguments, context, out qualifierStart, out callEnd, Signature, flag, CodeOrigin.UserCode, Parameters, ParameterModifiers, ParameterDefaultValues))
            {
                ConvertCall(ref line, methodName, qualifier, typeArguments, addOuterQualifier, nestingLevel, ref qualifierStart, ref index, ref callEnd, qualifiedCalls);
                // The follow-up AddThisToInheritedMember runs only for unqualified class-level calls, and only if
                // the name is still found at index after the rewrite.
                if (qualifier.Length == 0 && scope == Scope.ClassLevel && index < line.Length && CodeText.StartsWithAt(line, index, methodName, false, true, true))
                {
                    TypeRegistry.Instance.AddThisToInheritedMember(ref line, index, context, flag);
                }
            }
        }
    }
    /// <summary>
    /// Rewrites one matched call in place and keeps index on the method name and callEnd past the
    /// call as text is inserted. It returns false only when no opening parenthesis is found;
    /// otherwise it returns true, even if nothing changed.
    /// </summary>
    private bool ConvertCall(ref string line, string methodName, string qualifier, string typeArguments, bool addOuterQualifier, int nestingLevel, ref int qualifierStart, ref int index, ref int callEnd, List<MemberReference> qualifiedCalls)
    {
        if (ReturnType != null)
        {
            // When the call gives no explicit type arguments, they are inferred from the actual
            // arguments between index and callEnd, which matters only for methods with parameters.
            if (IsMethod && typeArguments.Length == 0 && ParameterCount > 0)
                typeArguments = TypeArgumentHelper.GetCallTypeArguments(line, index, callEnd, Parameters);
            int originalQualifierStart = qualifierStart;
            ReturnType.ConvertReference(ref line, qualifier, ref qualifierStart, ref callEnd, typeArguments);
            // Text inserted before the name moves qualifierStart, and index moves by the same
            // amount: if qualifierStart goes from 10 to 14, index advances by 4.
            index = index + (qualifierStart - originalQualifierStart);
        }
        // Every later step checks again that the method name still starts at index, and skips
        // itself if an earlier rewrite moved it.
        if (index < line.Length && CodeText.StartsWithAt(line, index, methodName, false, true, true))
        {
            if (addOuterQualifier && qualifier != ConverterNames.OuterInstance)
            {
                // nestingLevel copies of OuterInstance followed by "->" are inserted; for level 2
                // the qualifier becomes OuterInstance->OuterInstance, with the trailing "->"
                // dropped.
                string outerQualifier = CodeText.Repeat(nestingLevel, ConverterNames.OuterInstance + "->");
                line = line.Insert(index, outerQualifier);
                index = index + outerQualifier.Length;
                callEnd = callEnd + outerQualifier.Length;
                qualifier = outerQualifier.Substring(0, outerQualifier.Length - "->".Length);
            }
        }
        if (Parameters != null && index < line.Length && CodeText.StartsWithAt(line, index, methodName, false, true, true))
        {
            // typeArguments is overwritten here with what FindCallOpenParenthesis reports, and
            // that value is the one GetParameterType uses below.
            int indexLeftParen = TypeParser.FindCallOpenParenthesis(line, index, methodName, out typeArguments);
            if (indexLeftParen == -1)
                return false;
            string arguments = BracketHelper.GetParenthesizedText(line, indexLeftParen);
            if (arguments.Length > 0)
            {
                // Commas inside nested brackets do not split, so f(a, g(b, c)) yields two parts,
                // each trimmed before it is converted.
                string[] parts = CodeText.SplitOutsideBrackets(arguments, ',', false);
                string convertedArguments = "";
                bool hasConverterAnno = false;
                for (int I = 0; I < parts.Length; I++)
                {
                    if (I > 0)
                        convertedArguments += ", ";
                    string param = parts[I].Trim();
                    // At the last declared parameter of a varargs method, more arguments than
                    // parameters always means packing. With exactly as many, packing is skipped
                    // only when the argument's type is known to be an array or std::vector; an
                    // unknown type is packed.
                    if (Signature.IsVarArgs && I == ParameterCount - 1)
                    {
                        bool isVarArgs = false;
                        if (parts.Length > ParameterCount)
                            isVarArgs = true;
                        else if (parts.Length == ParameterCount)
                        {
                            string cppTypeName, typeArgs, arrayAnnos;
                            if (BasicTypes.TryGetExpressionType(param, out cppTypeName, out typeArgs, out arrayAnnos, false, false))
                            {
                                if (arrayAnnos.Length == 0 && cppTypeName != "std::vector")
                                    isVarArgs = true;
                            }
                            else
                                isVarArgs = true;
                        }
                        if (isVarArgs)
                        {
                            // The packed form depends on the array option: f(s, 1, 2) with an int
                            // varargs parameter becomes f(s, std::vector<int> { 1, 2 }), or the
                            // new form with "[] {" instead.
                            if (Options.CppOptions.ConvertArraysToVectors)
                                convertedArguments += "std::vector<" + Parameters[I].TypeName + "> { ";
                            else
                                convertedArguments += Keywords.New + " " + Parameters[I].TypeName + "[] {";
                            hasConverterAnno = true;
                        }
                        // Every remaining argument is converted against the varargs element type,
                        // with the array suffix dropped, and the loop ends here whether or not
                        // packing happened.
                        JavaToCPlusConverter.DeclaredTypeInfo paramElementType = new JavaToCPlusConverter.DeclaredTypeInfo(Parameters[LastParameterIndex].TypeName, Parameters[LastParameterIndex].TypeArguments, "");
                        for (int J = I; J < parts.Length; J++)
                        {
                            if (J > I)
                                convertedArguments += ", ";
                            string paramPart = parts[J].Trim();
                            paramElementType.TryConvertValue(ref paramPart, false);
                            convertedArguments += paramPart;
                        }
                        if (!isVarArgs)
                            break;
                        convertedArguments += " }";
                        break;
                    }
                    JavaToCPlusConverter.DeclaredTypeInfo paramType = Parameters[I].GetParameterType(qualifier, typeArguments);
                    if (paramType != null)
                    {
                        if (paramType.TryConvertValue(ref param, false))
                            hasConverterAnno = true;
                    }
                    convertedArguments += param;
                }
                // The argument text is replaced only when something was converted or packed;
                // otherwise the original spacing between the parentheses is kept.
                if (hasConverterAnno)
                {
                    int indexClosingParen = BracketHelper.FindClosing(line, indexLeftParen);
                    if (indexClosingParen > -1)
                        line = CodeText.ReplaceAt(line, indexLeftParen + 1, indexClosingParen - indexLeftParen - 1, convertedArguments);
                }
            }
        }
        if (!IsConstructor && index < line.Length && CodeText.StartsWithAt(line, index, methodName, false, true, true))
        {
            string addedQualifier = "";
            if (DeclaringTypeName.Length > 0)
            {
                // An unqualified call to a member of the current class or of a base type gets the
                // class name if static, or Keywords.This if not; any earlier entry for that name
                // and qualifier is removed before the new one is added, so qualifiedCalls keeps
                // one of each.
                if (qualifier.Length == 0 && (TypeRegistry.Instance.IsCurrentClass(DeclaringTypeName) || TypeRegistry.Instance.IsBaseTypeMember(Name, DeclaringTypeName)))
                {
                    if (IsStatic)
                        addedQualifier = ClassName;
                    else
                        addedQualifier = Keywords.This;
                    ReferenceList.Remove(Name, addedQualifier, qualifiedCalls);
                    qualifiedCalls.Add(new MemberReference(addedQualifier, Name, DeclaringTypeName, true));
                }
                else
                {
                    // Calls that already carry a qualifier, or whose declaring type is neither
                    // current nor a base, are recorded with their own qualifier and gain no
                    // prefix.
                    qualifiedCalls.Add(new MemberReference(qualifier, Name, DeclaringTypeName, true));
                }
            }
            else if (qualifier.Length == 0 && TypeRegistry.Instance.HasMember(Name))
            {
                if (IsStatic)
                    addedQualifier = ClassName;
                else
                    addedQualifier = Keywords.This;
            }
            if (addedQualifier.Length > 0)
            {
                if (IsStatic)
                {
                    line = line.Insert(index, addedQualifier + "::");
                    // "::" and "->" are both two characters, so in either branch index moves by
                    // the qualifier length plus 2 to stay on the method name.
                    index = index + addedQualifier.Length + 2;
                }
                else
                {
                    line = line.Insert(index, addedQualifier + "->");
                    index = index + addedQualifier.Length + 2;
                }
            }
        }
        return true;
    }
    /// <summary>
    /// Parameters are matched by position against the two lists, which must have equal counts or
    /// nothing changes. Each parameter is copied, and a copy whose type name exactly equals a type
    /// parameter gets that argument's type, with only the base name passed through ConvertType.
    /// </summary>
    public void SubstituteParameterTypes(List<string> typeParameterNames, List<string> typeArgumentValues)
    {
        if (Parameters == null || Parameters.Count == 0)
            return;
        if (typeParameterNames != null && typeArgumentValues != null && typeParameterNames.Count == typeArgumentValues.Count)
        {
            List<ParameterInfo> substitutedParameters = new List<ParameterInfo>();
            for (int I = 0; I < Parameters.Count; I++)
            {
                ParameterInfo Parameter_info = Parameters[I].Copy;
                substitutedParameters.Add(Parameter_info);
                // Only the first matching type parameter is applied to each parameter, because of
                // the break below.
                for (int J = 0; J < typeParameterNames.Count; J++)
                {
                    if (Parameters[I].TypeName == typeParameterNames[J])
                    {
                        string typeName, typeArguments, arraySuffix;
                        TypeParser.SplitType(typeArgumentValues[J], out typeName, out typeArguments, out arraySuffix);
                        string newTypeArguments;
                        if (typeArguments.Length > 0)
                            newTypeArguments = typeArguments;
                        else
                            newTypeArguments = "";
                        string newArraySuffix = arraySuffix;
                        Parameter_info.SetType(JavaToCPlusConverter.JavaTypeConversion.ConvertType(typeName), newTypeArguments, newArraySuffix);
                        break;
                    }
                }
            }
            // The new list replaces the old one whole; SetType was called only on the copies made
            // from the original parameters.
            Parameters = substitutedParameters;
        }
    }
    public void SubstituteReturnType(List<string> typeParameterNames, List<string> typeArgumentValues)
    {
        // Uses the same positional matching as SubstituteParameterTypes, and ReturnType must not
        // be null here.
        if (typeParameterNames != null && typeArgumentValues != null && typeParameterNames.Count == typeArgumentValues.Count)
        {
            for (int I = 0; I < typeParameterNames.Count; I++)
            {
                if (ReturnType.TypeName == typeParameterNames[I])
                {
                    string javaTypeName, typeArguments, arraySuffix;
                    TypeParser.SplitType(typeArgumentValues[I], out javaTypeName, out typeArguments, out arraySuffix);
                    string cppTypeName = JavaToCPlusConverter.JavaTypeConversion.ConvertType(javaTypeName);
                    // The first matching type parameter wins; the new TypeInfo keeps the source
                    // name beside the converted one and gets empty TypeDetails in place of details
                    // built from the name.
                    ReturnType = new JavaToCPlusConverter.TypeInfo(javaTypeName, cppTypeName, typeArguments, arraySuffix, false, false, false, false, new TypeDetails(), false);
                    return;
                }
            }
        }
    }
}

/// <summary>
/// Class body info that also tracks HasSelfReference, which starts false and is raised by either
/// check method below.
/// </summary>
internal class ClassBodyInfo : ClassBodyInfoBase
{
    public bool HasSelfReference {
        get;
        private set;
    }
    public ClassBodyInfo(string name, string parentName, TypeKind kind, List<string> typeParameters, bool isStatic, bool isAbstract) : base(name, parentName, kind, typeParameters, isStatic, isAbstract)
    {
    }
    /// <summary>
    /// Any match from startLine onward sets the flag; the position returned in foundIndex is not
    /// used.
    /// </summary>
    public void CheckLinesForSelfReference(List<string> lines, int startLine)
    {
        int foundIndex;
        // The search looks for Keywords.Synchronized + "(this)" from startLine on. HasSelfReference is only
        // ever set to true, never cleared.
        if (BlockHelper.FindLine(lines, Keywords.Synchronized + "(this)", startLine, true, false, out foundIndex, "", false))
        {
            HasSelfReference = true;
        }
    }
    public void CheckTextForSelfReference(string line, bool skip)
    {
        // When skip is true the line is not examined and the flag stays as it was.
        if (skip)
            return;
        // This text check looks for Keywords.Synchronized alone, without "(this)", so it matches more lines
        // than CheckLinesForSelfReference does.
        if (CodeText.IndexOfText(line, Keywords.Synchronized, 0, true) > -1)
            HasSelfReference = true;
    }
}
