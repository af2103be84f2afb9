/*
 * Keeps the converter's symbol tables (locals, fields, methods, events, delegates, interfaces,
 * extension methods, generated backing fields and used aliases) and uses them to rewrite C# source
 * lines into C++ text. Registration calls fill the tables while declarations are read. The
 * Convert* methods then take one line by ref and hand it to each matching symbol, or rewrite it
 * here for events, so each symbol sees the text left by the ones before it. Most tables are keyed
 * by CodeContext.Instance.CurrentClassPath, so the context must point at the class being processed
 * both when a symbol is registered and when lines are converted. One shared Instance holds all of
 * this state until Reset clears it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace CSharpToCPlusConverter;

/// <summary>
/// Works as a single shared object: the constructor is private and the only instance is the static
/// Instance field at the end of the class. The base class supplies LocalVariables, FieldsByClass,
/// FieldsByName, MethodsByClass, MethodsByName, the type tables and the lookup helpers used
/// throughout.
/// </summary>
sealed class SymbolRegistry : SymbolRegistryBase
{

    /// <summary>
    /// Appended to a variable's name to register hidden companion symbols for the element type of
    /// an ".Enumerator" variable. For example, a local "it" declared as
    /// "List&lt;Item&gt;.Enumerator" also gets a local "itQuillEnumeratorListItem" of type Item.
    /// </summary>
    public const string EnumeratorListItemSuffix = "QuillEnumeratorListItem";
    /// <summary>
    /// Used together with EnumeratorValueSuffix when the enumerator has two type arguments. For
    /// "Dictionary&lt;string, int&gt;.Enumerator" the key companion has type string and the value
    /// companion has type int.
    /// </summary>
    public const string EnumeratorKeySuffix = "QuillEnumeratorKey";
    public const string EnumeratorValueSuffix = "QuillEnumeratorValue";

    /// <summary>
    /// Keyed by the delegate's simple name. The list holds every delegate of that name, such as
    /// generic variants with different type-parameter counts, and FindDelegate chooses among them.
    /// </summary>
    private readonly Dictionary<string, List<DelegateInfo>> delegatesByName = [];
    /// <summary>
    /// Keyed by class path. A class's list holds the events it declares plus copies added by
    /// InheritEvents, so HasEvent and ConvertEventUsages also see inherited events.
    /// </summary>
    private readonly Dictionary<string, List<EventInfo>> eventsByClass = [];
    /// <summary>
    /// Keyed by the interface's simple name as given to AddInterface. The list allows same-named
    /// interfaces that differ in qualified name or generic count.
    /// </summary>
    private readonly Dictionary<string, List<InterfaceInfo>> interfacesByName = [];
    /// <summary>
    /// Keyed by method name. Entries are second copies of static "this"-parameter methods,
    /// retargeted to the first parameter's type, and ExtensionMethods.Convert reads them.
    /// </summary>
    private readonly Dictionary<string, List<MethodSymbol>> extensionMethodsByName = [];
    /// <summary>
    /// Class paths of classes with a non-static member named like the class. The HasConstructor
    /// property reads and sets this for the current class.
    /// </summary>
    private readonly HashSet<string> classesWithConstructor = [];
    private readonly HashSet<string> classesWithParameterlessConstructor = [];
    /// <summary>
    /// Keyed by a caller-chosen file key. Each list holds the alias values found in that file's
    /// code by RecordUsedAliases, possibly more than once.
    /// </summary>
    private readonly Dictionary<string, List<string>> usedAliasesByFile = [];
    /// <summary>
    /// Keyed by class path. Each entry is a generated private field declaration line built by
    /// CreateBackingField for a property of that class.
    /// </summary>
    private readonly Dictionary<string, List<string>> backingFieldsByClass = [];

    private SymbolRegistry() : base()
    {
    }

    /// <summary>
    /// Clears this class's tables first and then the inherited ones through ResetBase. Instance
    /// lives for the whole process, so without this call symbols from one conversion remain visible
    /// in the next.
    /// </summary>
    public void Reset()
    {
        delegatesByName.Clear();
        eventsByClass.Clear();
        interfacesByName.Clear();
        extensionMethodsByName.Clear();
        classesWithConstructor.Clear();
        classesWithParameterlessConstructor.Clear();
        usedAliasesByFile.Clear();
        backingFieldsByClass.Clear();

        ResetBase();
    }

    /// <summary>
    /// Emits cleanup code before dropping the locals, because cleanup needs the locals still
    /// present in the list. Locals declared at scopeLevel or deeper write their cleanup; shallower
    /// locals have their pending cleanup discarded.
    /// </summary>
    public void CloseScope(int scopeLevel, StringBuilder output)
    {
        WriteLocalCleanup(scopeLevel, output, false, "", false);
        ScopeHelper.CloseScope(scopeLevel, LocalVariables);
    }

    /// <summary>
    /// Runs the same cleanup pass as CloseScope, but afterwards empties the whole local list
    /// regardless of scope level.
    /// </summary>
    public void ClearLocalVariables(int scopeLevel, StringBuilder output)
    {
        WriteLocalCleanup(scopeLevel, output, false, "", false);
        LocalVariables.Clear();
    }

    /// <summary>
    /// Copies the non-private events of sourceClass into the current class's list, each retagged
    /// through SetInheritance with a dotted name. Example: namespaceName "App", className "" and
    /// eventName "Click" give "App.Click". The same qualified name is built for every copied event.
    /// </summary>
    public void InheritEvents(string sourceClass, string namespaceName, string className, string eventName)
    {
        List<EventInfo> list;
        if (eventsByClass.TryGetValue(sourceClass, out list))
        {
            string key = CodeContext.Instance.CurrentClassPath;
            // Iterates over a copy because, when sourceClass equals the current class path, the
            // loop adds to the very list it reads, and enumerating the original would throw.
            foreach (EventInfo element in new List<EventInfo>(list))
            {
                if (!element.IsPrivate)
                {
                    EventInfo inherited = element.Copy;

                    string qualifiedName = (namespaceName.Length > 0 ? namespaceName + "." : "") +
                        (className.Length > 0 ? className + "." : "") + eventName;

                    inherited.SetInheritance(qualifiedName, sourceClass);

                    if (!eventsByClass.ContainsKey(key))
                        eventsByClass.Add(key, []);
                    // The Contains check relies on EventInfo's equality to keep a second
                    // inheritance pass from adding the same copy twice.
                    if (!eventsByClass[key].Contains(inherited))
                        eventsByClass[key].Add(inherited);
                }
            }
        }
    }

    /// <summary>
    /// Registers a local and returns its symbol, or returns null and registers nothing when the
    /// name is empty or already a known local. The returned symbol is the main variable only;
    /// companion enumerator locals are added to the list but not returned.
    /// </summary>
    public VariableSymbol AddLocalVariable(string name, string typeName, bool isReadOnly, int scopeLevel, bool isStatic, string declaredType, string arraySuffix, bool isByRef, bool isOut, bool isUsing, bool isForeach, bool isInLambda, string originalTypeName, bool isPattern, bool trackDeclaration)
    {
        if (IsLocalVariable(name))
            return null;

        if (name.Length is 0)
            return null;

        // Only declarations the caller asks to track reach DeclarationTracker. The recursive
        // companion registrations below pass false here, so the hidden enumerator names are never
        // tracked.
        if (trackDeclaration)
            DeclarationTracker.RegisterLocal(name);

        // The C# name goes through three stages: NameMapper proposes a mapped name, NameAdjuster
        // may change it in place, and Options.Naming chooses the final resolved name stored on the
        // symbol.
        string mappedName = NameMapper.MapLocalName(name, isStatic);
        NameAdjuster.AdjustLocalName(name, ref mappedName);
        NameConflictKind conflictKind = NameConflictKind.None;
        string resolvedName = Options.Naming.ResolveLocalName(name, mappedName, conflictKind != 0);
        if (conflictKind != NameConflictKind.None)
            ReportNameConflict(name, conflictKind);

        // Locals get an empty class name and carry their scopeLevel, which WriteLocalCleanup
        // compares against later to decide whether their cleanup is written or discarded.
        VariableSymbol result = new(name, "", typeName,
            scopeLevel, isStatic, false, false, declaredType, arraySuffix, isByRef, isOut, isUsing, isForeach, false, false,
            isInLambda, originalTypeName, isReadOnly, false, conflictKind, resolvedName, isPattern, false, trackDeclaration);

        if (IsLocalVariable(name))
            ScopeHelper.RemoveShadowed(name, LocalVariables);

        // Appending keeps LocalVariables in declaration order. WriteLocalCleanup walks the list
        // backwards, so the latest declared local is cleaned up first.
        LocalVariables.Add(result);

        // For a generic ".Enumerator" type, the text between the angle brackets is split on
        // top-level commas only, so nested arguments stay whole. One argument registers an item
        // companion, two register key and value companions, and any other count registers none.
        // Example: "Dictionary<string, List<int>>.Enumerator" splits into "string" and
        // "List<int>".
        if (declaredType.Length > 0 && TextUtil.EndsWith(declaredType, ".Enumerator") && TextUtil.Contains(declaredType, '<'))
        {
            string[] allTypes = CodeSearch.SplitTopLevel(Brackets.GetContents(declaredType, 0), ',', false);
            if (allTypes.Length == 1)
            {
                TypeParser.SplitType(allTypes[0].Trim(), out string itemType, out string itemDeclaredType, out string itemArraySuffix);
                // The companion is a plain local: by-ref, out, using and foreach flags are false
                // and tracking is off, but it shares the scope level and lambda flag so it is
                // cleaned up and resolved together with its parent.
                AddLocalVariable(name + EnumeratorListItemSuffix, itemType, isReadOnly, scopeLevel, isStatic, itemDeclaredType, itemArraySuffix, false, false, false, false, isInLambda, itemType, isPattern, false);
            }
            else if (allTypes.Length == 2)
            {
                TypeParser.SplitType(allTypes[0].Trim(), out string keyType, out string keyDeclaredType, out string keyArraySuffix);
                AddLocalVariable(name + EnumeratorKeySuffix, keyType, isReadOnly, scopeLevel, isStatic, keyDeclaredType, keyArraySuffix, false, false, false, false, isInLambda, keyType, isPattern, false);
                TypeParser.SplitType(allTypes[1].Trim(), out string valueType, out string valueDeclaredType, out string valueArraySuffix);
                AddLocalVariable(name + EnumeratorValueSuffix, valueType, isReadOnly, scopeLevel, isStatic, valueDeclaredType, valueArraySuffix, false, false, false, false, isInLambda, valueType, isPattern, false);
            }
        }

        return result;
    }

    /// <summary>
    /// Registers a field, property or event member under the current class path and returns the
    /// symbol, or null for an empty name. There is no duplicate check, so every call appends a new
    /// entry. The className argument is stored on the symbol but does not choose the table key.
    /// </summary>
    public VariableSymbol AddField(string name, bool isStatic, string className, string typeName, bool isConstant, bool isExternal, bool isProperty, bool isReadOnly, string declaredType, string arraySuffix, bool isEvent, bool isHidden, bool isTemplateType, string originalTypeName)
    {
        if (name.Length is 0)
            return null;

        string mappedName = NameMapper.MapFieldName(name, isConstant, isStatic);
        NameAdjuster.AdjustFieldName(name, ref mappedName, isStatic, isProperty);
        NameConflictKind conflictKind = NameConflictKind.None;
        string resolvedName = Options.Naming.ResolveFieldName(name, mappedName, isStatic, conflictKind != 0);
        VariableSymbol result = new(name, className, typeName, 0, isConstant, isExternal, isReadOnly, declaredType, arraySuffix, false, false, false, isEvent, isStatic,
            isHidden, isTemplateType, originalTypeName, false, false, conflictKind, resolvedName, false, true, false);

        string key = CodeContext.Instance.CurrentClassPath;
        if (!FieldsByClass.ContainsKey(key))
            FieldsByClass.Add(key, new List<VariableSymbol>());
        FieldsByClass[key].Add(result);

        // Static and hidden fields stay out of FieldsByName, so ConvertMemberFieldReferences never
        // matches them after a dot; they are reachable only through the per-class table.
        if (!isStatic && !isHidden)
        {
            if (FieldsByName.TryGetValue(name, out List<VariableSymbol> list))
                list.Add(result);
            else
                FieldsByName.Add(name, [result]);
        }

        // Same enumerator companion scheme as in AddLocalVariable. The companions are fields of
        // the same class, never marked as properties or events, and they keep the parent's static,
        // hidden and template flags.
        if (declaredType.Length > 0 && TextUtil.EndsWith(declaredType, ".Enumerator") && TextUtil.Contains(declaredType, '<'))
        {
            string[] allTypes = CodeSearch.SplitTopLevel(Brackets.GetContents(declaredType, 0), ',', false);
            if (allTypes.Length == 1)
            {
                TypeParser.SplitType(allTypes[0].Trim(), out string itemType, out string itemDeclaredType, out string itemArraySuffix);
                AddField(name + EnumeratorListItemSuffix, isStatic, className, itemType, isConstant, isExternal, false, isReadOnly, itemDeclaredType, itemArraySuffix, false, isHidden, isTemplateType, itemType);
            }
            else if (allTypes.Length == 2)
            {
                TypeParser.SplitType(allTypes[0].Trim(), out string keyType, out string keyDeclaredType, out string keyArraySuffix);
                AddField(name + EnumeratorKeySuffix, isStatic, className, keyType, isConstant, isExternal, false, isReadOnly, keyDeclaredType, keyArraySuffix, false, isHidden, isTemplateType, keyType);
                TypeParser.SplitType(allTypes[1].Trim(), out string valueType, out string valueDeclaredType, out string valueArraySuffix);
                AddField(name + EnumeratorValueSuffix, isStatic, className, valueType, isConstant, isExternal, false, isReadOnly, valueDeclaredType, valueArraySuffix, false, isHidden, isTemplateType, valueType);
            }
        }

        return result;
    }

    /// <summary>
    /// Records an enum member in three places: on the enum's TypeSymbol when FindType finds it, in
    /// FieldsByClass under the enum's name rather than the current class path, and in FieldsByName
    /// regardless of any static check. The mapped name from MapEnumMemberName is used directly as
    /// the resolved name, skipping Options.Naming.
    /// </summary>
    public void AddEnumMember(string name, string enumName)
    {
        if (name.Length is 0)
            return;

        NameMapper.MapEnumMemberName(name, out string mappedName);

        TypeSymbol enumType = FindType(enumName, 0);
        if (enumType != null)
            enumType.AddField(name, false, CodeOrigin.UserCode);

        VariableSymbol result = new(name, enumName, enumName, 0, true, true, false, "", "", false, false, false, false, false,
            false, false, enumName, false, true, NameConflictKind.None, mappedName, false, true, false);

        if (!FieldsByClass.ContainsKey(enumName))
            FieldsByClass.Add(enumName, []);

        FieldsByClass[enumName].Add(result);

        if (FieldsByName.TryGetValue(name, out List<VariableSymbol> list))
            list.Add(result);
        else
            FieldsByName.Add(name, [result]);
    }

    /// <summary>
    /// Classifies one member declaration (constructor, method, operator or property), reads its
    /// return type, parameters and modifiers, maps its name, and registers it per class, per name,
    /// and as an extension method when that applies. Constructors, events and properties are told
    /// apart from the declaration text alone.
    /// </summary>
    private void AddMethodCore(string name, bool isGeneric, string declaration, List<string> lines,
        int lineIndex, string className, bool hasStaticModifier, bool isExplicitImplementation, bool isInitializerOnly, bool isLocalFunction)
    {
        // A declaration whose text ends in ']' registers nothing.
        if (TextUtil.EndsWith(declaration, ']'))
            return;

        if (name.Length is 0)
            return;

        bool isConstructor, isMethod, isOperator, isProperty, hasGetter, hasSetter;
        string returnType, returnTypeArguments, returnArraySuffix, mappedReturnType;
        int parameterCount, requiredParameterCount;
        List<ParameterSymbol> parameters;
        bool hasParams, isOverride, isVirtual, isAbstract, isNew;
        string mappedName;
        NameConflictKind conflictKind;
        string resolvedName;
        MethodSymbol method;

        // With a class name, a constructor is a member named like the class. Without one, the text
        // must start with "<access modifier> name(" or "static name(". For example, "public
        // Widget(int size)" matches when the access modifier read from it is "public".
        if (className.Length > 0)
            isConstructor = name == className;
        else
        {
            string hitMarker = Declarations.GetAccessModifier(declaration);
            if (CodeSearch.StartsWithAt(declaration, 0, hitMarker + " " + name + "(", true, true, true) ||
                CodeSearch.StartsWithAt(declaration, 0, Keywords.Static + " " + name + "(", true, true, true))
            {
                isConstructor = true;
            }
            else
            {
                isConstructor = false;
            }
        }

        // Static constructors are dropped here, before any table is touched.
        if (isConstructor & hasStaticModifier)
            return;

        isMethod = false;
        isOperator = false;
        isProperty = false;
        hasGetter = false;
        hasSetter = false;

        // Constructors and anything containing the word "event" keep all kind flags false.
        // Otherwise the word "operator" makes an operator, a parameter list makes a method, and
        // anything else is a property.
        if (!isConstructor && CodeSearch.IndexOfWord(declaration, Keywords.Event, 0, true) is -1)
        {
            if (CodeSearch.IndexOfWord(declaration, Keywords.Operator, 0, true) > -1)
                isOperator = true;
            else if (Declarations.IndexOfParameterList(declaration) > -1)
            {
                isMethod = true;
                isProperty = false;
            }
            else
            {
                isMethod = false;
                isProperty = true;

                // Property accessors are read from the braces on the same line when both are
                // present. The substring runs from '{' through its matching '}' inclusive; for
                // braces at 10 and 30 its length is 1 + 30 - 10 = 21. An unclosed or missing brace
                // makes ScanAccessors read the following source lines instead.
                int openBrace = declaration.IndexOf('{');
                if (openBrace > -1)
                {
                    int closeBrace = Brackets.FindClosing(declaration, openBrace);
                    if (closeBrace > -1)
                        Declarations.ParseAccessors(declaration.Substring(openBrace, 1 + closeBrace - openBrace), out hasGetter, out hasSetter);
                    else
                        Declarations.ScanAccessors(lines, lineIndex, out hasGetter, out hasSetter, out _, out _);
                }
                else
                    Declarations.ScanAccessors(lines, lineIndex, out hasGetter, out hasSetter, out _, out _);
            }
        }

        // Only methods, properties and operators have a return type. Constructors and events get
        // empty strings so the symbol still receives defined values.
        if (isMethod | isProperty | isOperator)
        {
            TypeParser.SplitType(Declarations.GetReturnType(declaration), out returnType, out returnTypeArguments, out returnArraySuffix);
            mappedReturnType = CSharpToCPlusConverter.TypeMapper.MapType(returnType);
        }
        else
        {
            returnType = "";
            returnTypeArguments = "";
            returnArraySuffix = "";
            mappedReturnType = "";
        }

        // Properties take no parameter list, so their count is zero and their parameter list is
        // null rather than empty.
        if (isProperty)
        {
            parameterCount = 0;
            requiredParameterCount = 0;
            parameters = null;
            hasParams = false;
        }
        else
        {
            ParseParameters(declaration, out parameterCount, out requiredParameterCount, out parameters, out hasParams);
        }

        // Modifiers are exclusive in priority order override, virtual, abstract, new; a word later
        // in that order is ignored once an earlier one is found. Explicit interface
        // implementations are never treated as override, virtual or abstract, but can still count
        // as new.
        isOverride = !isExplicitImplementation && CodeSearch.IndexOfWord(declaration, Keywords.Override, 0, true) > -1;
        isVirtual = !isExplicitImplementation && !isOverride && CodeSearch.IndexOfWord(declaration, Keywords.Virtual, 0, true) > -1;
        isAbstract = !isExplicitImplementation && !isOverride && !isVirtual && CodeSearch.IndexOfWord(declaration, Keywords.Abstract, 0, true) > -1;
        isNew = !isOverride && !isVirtual && !isAbstract && CodeSearch.IndexOfWord(declaration, Keywords.New, 0, true) > -1;

        bool hidesBaseMethod = !isExplicitImplementation && !isConstructor && !isVirtual &&
            NameAdjuster.IsHidingMethod(name, parameterCount, parameters, isGeneric, isOverride, isNew);

        // Constructors get an empty mapped name. Other members run the same map-then-adjust
        // pipeline as locals, with the hiding, virtual and local-function facts influencing the
        // adjustment.
        if (!isConstructor)
        {
            mappedName = NameMapper.MapMethodName(name);
            NameAdjuster.AdjustMethodName(name, ref mappedName, isExplicitImplementation, hidesBaseMethod, isVirtual, isAbstract, isLocalFunction, parameterCount, parameters);
        }
        else
            mappedName = "";

        conflictKind = NameConflictKind.None;
        resolvedName = Options.Naming.ResolveMethodName(name, mappedName, conflictKind != 0);

        method = new(name, className, isExplicitImplementation, isInitializerOnly, mappedReturnType, returnTypeArguments, returnArraySuffix,
            isMethod, isProperty, hasGetter, hasSetter, hasStaticModifier, isGeneric, isConstructor,
            parameterCount, requiredParameterCount, parameters, hasParams, false, returnType, conflictKind, resolvedName, hidesBaseMethod, isVirtual,
            isAbstract, false);
        // Overload registration runs before this method is added to MethodsByClass below, so it
        // sees only the overloads registered earlier.
        MethodOverloads.Register(method, MethodsByClass);

        // A static method whose text contains "(this " is also registered as an extension method.
        // The copy is owned by the first parameter's type, drops that parameter and lowers both
        // counts by one. Example: "static int Twice(this int v, int k)" gives an int extension
        // with one parameter, k, and counts 2 and 1.
        if (hasStaticModifier && CodeSearch.IndexOfWord(declaration, "(" + Keywords.This + " ", 0, true) > -1)
        {
            List<ParameterSymbol> remainingParameters = [];
            remainingParameters.AddRange(parameters);
            remainingParameters.RemoveAt(0);
            MethodSymbol extensionMethod = new(name, parameters[0].TypeName, isExplicitImplementation, isInitializerOnly, mappedReturnType, returnTypeArguments, returnArraySuffix,
                isMethod, isProperty, hasGetter, hasSetter, false, isGeneric, false,
                parameterCount - 1, requiredParameterCount - 1, remainingParameters, false, false, returnType, NameConflictKind.None, resolvedName,
                false, false, false, false);
            extensionMethod.SetExtensionTarget(parameters[0].TypeName, parameters[0].ArraySuffix, parameters[0].Modifier);
            if (extensionMethodsByName.TryGetValue(name, out List<MethodSymbol> list))
                list.Add(extensionMethod);
            else
                extensionMethodsByName.Add(name, [extensionMethod]);
        }

        // Every registered member goes into the current class's list. Explicit implementations and
        // members flagged by the isInitializerOnly argument are kept out of MethodsByName, so
        // member-call conversion after a dot never matches them.
        string key = CodeContext.Instance.CurrentClassPath;
        if (!MethodsByClass.ContainsKey(key))
            MethodsByClass.Add(key, []);
        MethodsByClass[key].Add(method);

        if (!isExplicitImplementation && !isInitializerOnly)
        {
            if (MethodsByName.TryGetValue(name, out List<MethodSymbol> sameNamed))
                sameNamed.Add(method);
            else
                MethodsByName.Add(name, [method]);
        }
    }

    /// <summary>
    /// Reads the parameter list into symbols. When there is no list or the list is empty, the count
    /// is 0 and parameters stays null. The required count is the index of the first parameter
    /// containing '=', and a params parameter also sets it to its own index. Example: "(int a,
    /// string s = \"x\")" gives count 2 and required 1; "(int a, params int[] rest)" gives required
    /// 1 with hasParams true.
    /// </summary>
    private void ParseParameters(string declaration, out int parameterCount,
        out int requiredParameterCount, out List<ParameterSymbol> parameters, out bool hasParams)
    {
        parameterCount = 0;
        requiredParameterCount = 0;
        parameters = null;
        hasParams = false;

        string text = "";
        int openIndex = Declarations.IndexOfParameterList(declaration);
        if (openIndex > -1)
            text = Brackets.GetContents(declaration, openIndex);
        if (openIndex > -1 && text.Length > 0)
        {
            // Splitting only at top-level commas keeps generic arguments such as "Dictionary<int,
            // string> map" in one parameter.
            string[] array = CodeSearch.SplitTopLevel(text, ',', false);
            parameterCount = array.Length;
            parameters = [];
            requiredParameterCount = parameterCount;
            bool flag = false;
            for (int i = 0; i < array.Length; i++)
            {
                if (!flag && array[i].IndexOf('=') > -1)
                {
                    requiredParameterCount = i;
                    flag = true;
                }

                ParameterParser.Parse(array[i], out string parameterName, out string typeArguments, out string parameterType, out string arraySuffix, out string modifier, out _, out string defaultValue, out _, out _);
                bool isParams = modifier == Keywords.Params;
                if (isParams)
                {
                    hasParams = true;
                    requiredParameterCount = i;
                }

                DataTypeName datatypeName = new(parameterType, typeArguments);
                bool isRef = false;
                bool isOut = false;
                // When the modifier text contains both words, ref takes precedence over out. The
                // symbol stores the C++-mapped type, while DataTypeName keeps the original C# type
                // and its type arguments.
                if (CodeSearch.IndexOfWord(modifier, Keywords.Ref, 0, true) > -1)
                    isRef = true;
                else if (CodeSearch.IndexOfWord(modifier, Keywords.Out, 0, true) > -1)
                    isOut = true;
                parameters.Add(new(parameterName, CSharpToCPlusConverter.TypeMapper.MapType(parameterType), arraySuffix, typeArguments, defaultValue, isRef, isOut, datatypeName, isParams));
            }
        }
    }

    /// <summary>
    /// Fields and locals store pointer-ness in different flags, so the lookup reports which kind it
    /// found. A name that matches neither gives false.
    /// </summary>
    public bool IsPointer(string name)
    {
        VariableSymbol variable = FindVariable(name, out bool isField, out _);
        if (variable != null)
        {
            if (isField)
                return variable.TypeInfo.IsFieldPointer;
            else
                return variable.TypeInfo.IsPointer;
        }

        return false;
    }

    /// <summary>
    /// Walks locals from last to first, so cleanup is written in reverse declaration order. On a
    /// return, every local with cleanup writes it and receives the returned value. Otherwise locals
    /// at or below scopeLevel write it, passing isJump along, and shallower locals discard theirs.
    /// The flag is passed by ref to every write, so each writer sees what earlier writers set.
    /// </summary>
    public void WriteLocalCleanup(int scopeLevel, StringBuilder output, bool isReturn, string returnValue, bool isJump)
    {
        bool flag = false;

        for (int i = LocalVariables.Count - 1; i >= 0; i--)
        {
            if (LocalVariables[i].Cleanup != null)
            {
                if (isReturn)
                    LocalVariables[i].Cleanup.Write(output,
                        LocalVariables[i].Name, LocalVariables[i].TypeInfo.IsArray, ref flag, isReturn, returnValue, false, scopeLevel);
                else if (LocalVariables[i].ScopeLevel >= scopeLevel)
                    LocalVariables[i].Cleanup.Write(output,
                        LocalVariables[i].Name, LocalVariables[i].TypeInfo.IsArray, ref flag, false, "", isJump, scopeLevel);
                else
                    LocalVariables[i].Cleanup.Discard();
            }
        }
    }

    /// <summary>
    /// The type name is split into the event type and its type arguments. The event is stored under
    /// the current class path, while owner is kept on the EventInfo and later decides whether a
    /// usage is converted at class level or global scope.
    /// </summary>
    public void AddEvent(string name, string owner, bool isStatic, string typeName, bool isFieldLike, bool isPrivate)
    {
        TypeParser.SplitQualifiedType(typeName, out string eventType, out string typeArguments);
        EventInfo eventInfo = new(name, owner, isStatic, eventType, typeArguments, isFieldLike, isPrivate);
        string key = CodeContext.Instance.CurrentClassPath;
        if (!eventsByClass.ContainsKey(key))
            eventsByClass.Add(key, []);
        eventsByClass[key].Add(eventInfo);
    }

    /// <summary>
    /// Does nothing unless event conversion is enabled. It scans the events of every class, not
    /// only the current one. Events owned by the current class path are matched at class level and
    /// all others at global scope. The line is shared by ref, so each event sees earlier rewrites.
    /// </summary>
    public void ConvertEventUsages(ref string line, ConversionUnit.Section section)
    {
        if (!Options.Events.ConvertEvents)
            return;

        foreach (string key in eventsByClass.Keys)
        {
            foreach (EventInfo eventInfo in eventsByClass[key])
            {
                if (eventInfo.Owner == CodeContext.Instance.CurrentClassPath)
                    ConvertEventUsage(ref line, eventInfo, MemberScope.ClassLevel, section.PendingStatements);
                else
                    ConvertEventUsage(ref line, eventInfo, MemberScope.Global, section.PendingStatements);
            }
        }
    }

    /// <summary>
    /// Works in two phases. At class level, with a place to put generated statements, a direct
    /// invocation of the event is turned into a loop over its listeners. Otherwise, and for every
    /// other usage, "+=" and "-=" subscriptions are rewritten into addListener or removeListener
    /// calls.
    /// </summary>
    private void ConvertEventUsage(ref string line, EventInfo eventInfo, MemberScope scope, StringBuilder pendingStatements)
    {
        int startIndex = -1;

        if (scope == MemberScope.ClassLevel && pendingStatements != null)
        {
            while ((startIndex = CodeSearch.IndexOfIdentifier(line, eventInfo.Name, startIndex + 1, false, true)) > -1)
            {
                int afterName = startIndex + eventInfo.Name.Length;
                // Stripping ".Invoke" first lets "Changed.Invoke(a)" and "Changed(a)" be handled
                // by the same invocation check.
                if (CodeSearch.StartsWithAt(line, afterName, ".Invoke(", false, false, true))
                    line = line.Remove(afterName, ".Invoke".Length);

                // Only an invocation whose match ends in ')' qualifies. The argument text between
                // the matching parentheses is reused in the generated loop.
                if (MemberReferenceFinder.IsInvocation(line, eventInfo.Name, startIndex, scope, eventInfo.IsStatic,
                    eventInfo.Owner, 0, null, out _, out _, CodeContext.Instance.CurrentClassName(), out _, out int endIndex,
                    eventInfo.IsFieldLike, false, CodeOrigin.UserCode, null, false, false) && line[endIndex - 1] is ')')
                {
                    int closeIndex = endIndex - 1;
                    int openIndex = Brackets.FindOpening(line, closeIndex);
                    if (openIndex > -1)
                    {
                        string text = Brackets.GetContents(line, openIndex, closeIndex);
                        string text2 = CodeSearch.GetIndent(line);
                        // Example: "    Changed(this, args);" appends a for loop over
                        // "Changed->listeners()" whose body calls "listener(this, args);",
                        // indented like the source line. The source line is then replaced by the
                        // text ignore, and the method returns after the first invocation.
                        pendingStatements.Append("\r\n" + text2 + "for (auto listener : " + eventInfo.Name + "->listeners())");
                        pendingStatements.Append("\r\n" + text2 + "{");
                        pendingStatements.Append("\r\n" + text2 + Indentation.Unit + "listener(" + text + ");");
                        pendingStatements.Append("\r\n" + text2 + "}");

                        line = "ignore";
                        return;
                    }
                }
            }
        }

        startIndex = -1;
        while ((startIndex = CodeSearch.IndexOfIdentifier(line, eventInfo.Name, startIndex + 1, false, true)) > -1)
        {
            // Cancellation returns at once, leaving the line with whatever rewrites were already
            // made.
            if (App.CancelRequested)
                return;

            if (MemberReferenceFinder.IsReference(line, eventInfo.Name, startIndex, scope, eventInfo.IsStatic,
                eventInfo.Owner, 0, null, out string qualifier, CodeContext.Instance.CurrentClassName(), out _, out int afterReference, false, CodeOrigin.UserCode, false))
            {
                // The handler text is everything after the first '=' past the reference, trimmed
                // and without its trailing ';'. Example: "  button.Clicked += OnClick;" gives
                // "OnClick".
                if (CodeSearch.StartsWithAt(line, afterReference, "+=", true, false, true))
                {
                    int valueStart = line.IndexOf('=', afterReference) + 1;
                    string text3 = line.Substring(valueStart).Trim().TrimEnd(';');
                    bool flag = false;
                    // A lambda is recognised as a parenthesized group immediately followed by
                    // "=>". For "(s, e) => Handle(e)", FindClosing finds the ')' after e and "=>"
                    // follows it.
                    if (TextUtil.Contains(text3, '('))
                    {
                        int closeIndex = Brackets.FindClosing(text3, 0);
                        if (closeIndex > -1 && CodeSearch.StartsWithAt(text3, closeIndex + 1, "=>", true, true, true))
                            flag = true;
                    }

                    // A lambda is passed to addListener as it is, with no string key, so there is
                    // no name to remove it by later.
                    if (flag)
                        line = CodeSearch.GetIndent(line) + (qualifier.Length > 0 ? qualifier + "." : "") + eventInfo.Name + "->addListener(" + text3 + ");";
                    else
                    {
                        // Other handlers are wrapped by InterfaceHelper.CreateListener, using the
                        // event's delegate signature when known, otherwise the matching interface
                        // method's signature, otherwise a form without a signature.
                        string text2;
                        if (eventInfo.Delegate != null)
                            text2 = CSharpToCPlusConverter.InterfaceHelper.CreateListener(text3, true, eventInfo.TypeName, eventInfo.Delegate.ReturnType, eventInfo.Delegate.ReturnsValue,
                                eventInfo.Delegate.Parameters, eventInfo.DeclaringNamespace);
                        else if (eventInfo.InterfaceMethod != null)
                            text2 = CSharpToCPlusConverter.InterfaceHelper.CreateListener(text3, true, eventInfo.TypeName, eventInfo.InterfaceMethod.ReturnType, eventInfo.InterfaceMethod.ReturnsValue,
                                eventInfo.InterfaceMethod.Parameters, eventInfo.DeclaringNamespace);
                        else
                            text2 = CSharpToCPlusConverter.InterfaceHelper.CreateListener(text3, false, eventInfo.TypeName, "", false, null, eventInfo.DeclaringNamespace);

                        // A plain method name becomes addListener("OnClick", wrapper). The quoted
                        // name is the same key the "-=" branch passes to removeListener, which
                        // lets the two calls pair up.
                        if (Identifiers.IsIdentifier(text3))
                            line = CodeSearch.GetIndent(line) + (qualifier.Length > 0 ? qualifier + "." : "") + eventInfo.Name + "->addListener(\"" + text3 + "\", " + text2 + ");";
                        else if (CodeSearch.StartsWithAt(text3, 0, Keywords.New, false, false, true))
                        {
                            if (TextUtil.EndsWith(line, ");"))
                            {
                                int closeParen = line.Length - 2;
                                int openParen = Brackets.FindOpening(line, closeParen);
                                if (openParen > -1)
                                {
                                    string text4 = Brackets.GetContents(line, openParen, closeParen);
                                    line = CodeSearch.GetIndent(line) + (qualifier.Length > 0 ? qualifier + "." : "") + eventInfo.Name + "->addListener(\"" + text4 + "\", " + text2 + ");";
                                }
                            }
                        }
                        else if (CodeSearch.StartsWithAt(text3, 0, "(", false, false, true))
                        {
                            int castEnd = Brackets.FindClosing(text3, 0);
                            if (castEnd > -1 && castEnd < text3.Length - 1)
                            {
                                string text5 = text3.Substring(castEnd + 1);
                                if (Identifiers.IsIdentifier(text5))
                                    line = CodeSearch.GetIndent(line) + (qualifier.Length > 0 ? qualifier + "." : "") + eventInfo.Name + "->addListener(\"" + text5 + "\", " + text2 + ");";
                            }
                        }
                    }
                }
                else if (CodeSearch.StartsWithAt(line, afterReference, "-=", true, false, true))
                {
                    int valueStart = line.IndexOf('=', afterReference) + 1;
                    string text6 = line.Substring(valueStart).Trim().TrimEnd(';');
                    if (Identifiers.IsIdentifier(text6))
                        line = CodeSearch.GetIndent(line) + (qualifier.Length > 0 ? qualifier + "." : "") + eventInfo.Name + "->removeListener(\"" + text6 + "\");";
                    else if (CodeSearch.StartsWithAt(text6, 0, Keywords.New, false, false, true))
                    {
                        if (TextUtil.EndsWith(line, ");"))
                        {
                            int closeParen = line.Length - 2;
                            int openParen = Brackets.FindOpening(line, closeParen);
                            if (openParen > -1)
                            {
                                string text7 = Brackets.GetContents(line, openParen, closeParen);
                                line = CodeSearch.GetIndent(line) + (qualifier.Length > 0 ? qualifier + "." : "") + eventInfo.Name + "->removeListener(\"" + text7 + "\");";
                            }
                        }
                    }
                    else if (CodeSearch.StartsWithAt(text6, 0, "(", false, false, true))
                    {
                        int castEnd = Brackets.FindClosing(text6, 0);
                        if (castEnd > -1 && castEnd < text6.Length - 1)
                        {
                            string text8 = text6.Substring(castEnd + 1);
                            if (Identifiers.IsIdentifier(text8))
                                line = CodeSearch.GetIndent(line) + (qualifier.Length > 0 ? qualifier + "." : "") + eventInfo.Name + "->removeListener(\"" + text8 + "\");";
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// These three lookups pass the registry's own interface table to InterfaceHelper, so they only
    /// know interfaces registered through AddInterface and its member methods.
    /// </summary>
    public bool IsKnownInterface(string name, int genericCount)
    {
        return CSharpToCPlusConverter.InterfaceHelper.IsKnownInterface(name, genericCount, interfacesByName);
    }

    public bool TryResolveInterfaceMethod(string line, string interfaceName, int genericCount, string methodName,
        int argumentCount, List<string> typeParameters, string context, out string resolvedName, out string returnType, bool isStatic)
    {
        return CSharpToCPlusConverter.InterfaceHelper.TryResolveInterfaceMethod(true, line, interfaceName, genericCount, methodName, argumentCount, typeParameters,
            context, out resolvedName, out returnType, isStatic, interfacesByName);
    }

    public bool TryResolveInterfaceProperty(string line, string interfaceName, int genericCount, out string propertyType, bool isStatic)
    {
        return CSharpToCPlusConverter.InterfaceHelper.TryResolveInterfaceProperty(true, line, interfaceName, genericCount, out propertyType, isStatic, interfacesByName);
    }

    /// <summary>
    /// Checks only the current class path and ignores imported symbols. Name comparison is exact
    /// and case-sensitive.
    /// </summary>
    public bool HasMethod(string name)
    {
        string key = CodeContext.Instance.CurrentClassPath;
        if (MethodsByClass.ContainsKey(key))
        {
            List<MethodSymbol> list = MethodsByClass[key];
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].Name == name && !list[i].IsImported)
                    return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Both lists are recomputed from FieldsByClass on every access, so they reflect every field
    /// registered so far.
    /// </summary>
    public List<string> RequiredIncludes => DeclarationTracker.GetRequiredIncludes(FieldsByClass);
    public List<string> RequiredForwardDeclarations => DeclarationTracker.GetRequiredForwardDeclarations(FieldsByClass);

    /// <summary>
    /// Returns the current class's instance fields whose RequiresInitialization flag is set. An
    /// unknown class gives an empty list, never null.
    /// </summary>
    public List<VariableSymbol> FieldsNeedingInitialization
    {
        get
        {
            List<VariableSymbol> list = [];
            if (FieldsByClass.Count > 0)
            {
                string key = CodeContext.Instance.CurrentClassPath;
                if (FieldsByClass.ContainsKey(key))
                {
                    List<VariableSymbol> list2 = FieldsByClass[key];
                    for (int i = 0; i < list2.Count; i++)
                    {
                        if (!list2[i].IsStatic && list2[i].RequiresInitialization)
                            list.Add(list2[i]);
                    }
                }
            }

            return list;
        }
    }

    /// <summary>
    /// Also finds events copied in by InheritEvents, because those are stored under the current
    /// class path too.
    /// </summary>
    public bool HasEvent(string name)
    {
        string key = CodeContext.Instance.CurrentClassPath;
        if (eventsByClass.ContainsKey(key))
        {
            List<EventInfo> list = eventsByClass[key];
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].Name == name)
                    return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Registration entry for member declarations met while reading a type body. Abstract and
    /// extern declarations are not passed to AddMethodCore but can still trigger the Dispose check
    /// below. Interface members are registered under the given className with the last
    /// AddMethodCore flag set to true.
    /// </summary>
    public void AddMethod(string declaration, bool isInterfaceMember, string className, List<string> lines, int lineIndex, LineKind lineKind)
    {
        string name = Declarations.GetMemberName(declaration, out bool isGeneric);
        if (name.Length > 0)
        {
            bool hasStatic = CodeSearch.IndexOfWord(declaration, Keywords.Static, 0, true) > -1;
            if (!Declarations.IsAbstractOrExtern(declaration))
            {
                if (isInterfaceMember)
                    AddMethodCore(name, isGeneric, declaration, lines, lineIndex, className, hasStatic, false, false, true);
                else
                {
                    // isStatic here holds the explicit-implementation test and is passed as that
                    // argument. isCtorInit is true only for a non-explicit declaration containing
                    // the word extern but not implicit, and it is passed as the isInitializerOnly
                    // argument.
                    bool isStatic = Declarations.IsExplicitImplementation(declaration);
                    bool isCtorInit = !isStatic && CodeSearch.IndexOfWord(declaration, Keywords.Extern, 0, true) > -1 &&
                        CodeSearch.IndexOfWord(declaration, Keywords.Implicit, 0, true) is -1;
                    string currentClassName = CodeContext.Instance.CurrentClassName();
                    AddMethodCore(name, isGeneric, declaration, lines, lineIndex, currentClassName, hasStatic, isStatic, isCtorInit, false);

                    // A non-static member named like the current class marks the class as having a
                    // constructor. If the whitespace-stripped text contains "Name()" and does not
                    // start with '~', the class also has a parameterless constructor. Example:
                    // "public Widget ( )" becomes "publicWidget()", which matches, while
                    // "~Widget()" is excluded.
                    if (!hasStatic && currentClassName.Length > 0 && name == currentClassName)
                    {
                        string key = CodeContext.Instance.CurrentClassPath;
                        if (!classesWithConstructor.Contains(key))
                            classesWithConstructor.Add(key);
                        if (TextUtil.RemoveWhitespace(declaration).Contains(name + "()") && !CodeSearch.StartsWithAt(declaration, 0, '~', true))
                            classesWithParameterlessConstructor.Add(key);
                    }
                }
            }

            // Only on a method header line with the Dispose-to-destructor option on does a
            // parameterless Dispose in a class implementing System.IDisposable get reported to
            // DeclarationTracker. The text test needs the stripped declaration to end in
            // "Dispose()", so any parameter rules it out.
            if (lineKind == LineKind.MethodHeader && Options.Memory.ConvertDisposeToDestructor && name is "Dispose" &&
                TextUtil.EndsWith(TextUtil.RemoveWhitespace(declaration), "Dispose()") && ImplementsInterface(CodeContext.Instance.CurrentClassName(), CodeContext.Instance.CurrentBaseTypes, "System.IDisposable"))
            {
                DeclarationTracker.MarkDisposeFound();
            }
        }
    }

    /// <summary>
    /// Same flag derivation as the non-interface path of AddMethod, but without the abstract/extern
    /// filter and the constructor bookkeeping. The caller decides whether the member is a local
    /// function.
    /// </summary>
    public void AddMethodFromHeader(string declaration, List<string> lines, int lineIndex, bool isLocalFunction)
    {
        string name = Declarations.GetMemberName(declaration, out bool isGeneric);
        if (name.Length > 0)
        {
            bool isStatic = Declarations.IsExplicitImplementation(declaration);
            bool isCtorInit = !isStatic && CodeSearch.IndexOfWord(declaration, Keywords.Extern, 0, true) > -1 && CodeSearch.IndexOfWord(declaration, Keywords.Implicit, 0, true) is -1;
            bool hasStatic = CodeSearch.IndexOfWord(declaration, Keywords.Static, 0, true) > -1;
            AddMethodCore(name, isGeneric, declaration, lines, lineIndex, CodeContext.Instance.CurrentClassName(), hasStatic, isStatic, isCtorInit, isLocalFunction);
        }
    }

    /// <summary>
    /// Registers a delegate type. The return type is the type name read after the delegate keyword,
    /// and anything other than "void" counts as returning a value. Inside class path "A.B", "public
    /// delegate T Maker&lt;T&gt;(int n);" is stored under "Maker" with full name "A.B.Maker", one
    /// type parameter and one parameter.
    /// </summary>
    public void AddDelegate(string declaration, string name, string accessModifier, string attributes)
    {
        int delegateIndex = CodeSearch.IndexOfWord(declaration, Keywords.Delegate, 0, true);
        string returnType = Identifiers.ReadTypeName(declaration, delegateIndex + Keywords.Delegate.Length);

        ParseParameters(declaration, out int parameterCount, out int requiredParameterCount, out List<ParameterSymbol> parameters, out bool _);

        string typeParameterList = Declarations.GetTypeParameterList(declaration);

        int genericCount;
        if (typeParameterList.Length > 0)
            genericCount = GenericHelper.CountTypeParameters(typeParameterList);
        else
            genericCount = 0;

        string classPath = CodeContext.Instance.CurrentClassPath;
        string qualifiedName;
        if (classPath.Length > 0)
            qualifiedName = classPath + "." + name;
        else
            qualifiedName = name;

        DelegateInfo delegateInfo = new(qualifiedName, genericCount, returnType != "void", typeParameterList, parameterCount, requiredParameterCount, parameters);

        // Same-named delegates share one list, so variants that differ by generic count all
        // survive. FindDelegate picks among them.
        if (!delegatesByName.ContainsKey(name))
            delegatesByName.Add(name, []);
        delegatesByName[name].Add(delegateInfo);

        // Also recorded as a type in TypeIndex and DeclarationTracker, so later type lookups treat
        // the delegate name as a type.
        TypeIndex.Add(CodeContext.Instance.CurrentNamespace, name, "");
        DeclarationTracker.RegisterType(CodeContext.Instance.CurrentNamespace, CodeContext.Instance.CurrentQualifiedName,
            name, accessModifier, attributes, false, null);
    }

    /// <summary>
    /// Adds a method signature to an interface already registered by AddInterface with the same
    /// generic count, and otherwise does nothing. Parameter and return types that name one of the
    /// interface's type parameters are formatted by position and rank instead of by name, so
    /// signatures can be compared across different type arguments.
    /// </summary>
    public void AddInterfaceMethod(string declaration, string interfaceName, List<string> typeParameters)
    {
        InterfaceInfo interfaceInfo = CSharpToCPlusConverter.InterfaceHelper.FindInterface(interfaceName, typeParameters.Count, interfacesByName);
        if (interfaceInfo is null)
            return;

        int parameterCount;
        List<string> parameterTypes = null;
        // The parameter list is located at the first '(' in the text. parameterTypes stays null
        // when the list is missing or empty.
        int openIndex = declaration.IndexOf('(');
        if (openIndex > -1)
        {
            string text = Brackets.GetContents(declaration, openIndex);
            if (text.Length > 0)
            {
                string[] array = CodeSearch.SplitTopLevel(text, ',', false);
                parameterCount = array.Length;
                for (int i = 0; i < parameterCount; i++)
                {
                    ParameterParser.Parse(array[i], out _, out string typeArguments, out string parameterType, out string arraySuffix, out _, out _, out _, out _, out _);
                    bool flag;
                    if (GenericHelper.TryFindTypeParameter(typeParameters, parameterType, typeArguments, out int position, out int rank))
                        flag = true;
                    else
                        flag = false;

                    parameterTypes ??= [];
                    parameterTypes.Add(Declarations.FormatTypeSignature(parameterType, typeArguments, arraySuffix, flag, position, rank));
                }
            }
            else
                parameterCount = 0;
        }
        else
            parameterCount = 0;

        string methodName = Declarations.GetMemberName(declaration);

        string returnTypeText = Declarations.GetReturnType(declaration);
        string returnSignature;
        // A declaration with no readable return type gets the fixed signature "Void".
        if (returnTypeText.Length is 0)
            returnSignature = "Void";
        else
        {
            TypeParser.SplitType(returnTypeText, out string returnType, out string returnTypeArguments, out string returnArraySuffix);
            bool flag2;
            if (GenericHelper.TryFindTypeParameter(typeParameters, returnType, returnTypeArguments, out int position2, out int rank2))
                flag2 = true;
            else
                flag2 = false;

            returnSignature = Declarations.FormatTypeSignature(returnType, returnTypeArguments, returnArraySuffix, flag2, position2, rank2);
        }

        interfaceInfo.AddMethod(methodName, parameterCount, parameterTypes, returnSignature);
    }

    /// <summary>
    /// Only the property's name is recorded; its type and accessors are not kept on the interface.
    /// </summary>
    public void AddInterfaceProperty(string declaration, string interfaceName, int genericCount)
    {
        InterfaceInfo interfaceInfo = CSharpToCPlusConverter.InterfaceHelper.FindInterface(interfaceName, genericCount, interfacesByName);
        if (interfaceInfo is not null)
        {
            string propertyName = Declarations.GetPropertyName(declaration);
            interfaceInfo.AddProperty(propertyName);
        }
    }

    /// <summary>
    /// Registers an interface, its base interfaces and its type symbol. For each base, alias is the
    /// name before '&lt;' and roleName is the bracket contents, except that for a generic interface
    /// a base whose arguments equal the interface's own parameter text gets an empty roleName.
    /// Example: "interface IRepo&lt;T&gt; : IEnumerable&lt;T&gt;, IDisposable" gives
    /// ("IEnumerable", "", count of "&lt;T&gt;") and ("IDisposable", "", count of "").
    /// </summary>
    public void AddInterface(string declaration, string interfaceName, string qualifiedName, bool isGeneric, string accessModifier, string attributes, List<string> typeParameters)
    {
        List<InterfaceTypeParameter> list = [];
        int colonIndex = Declarations.IndexOfBaseList(declaration);
        if (colonIndex > -1)
        {
            string text = (isGeneric ? Brackets.GetContents(declaration, declaration.IndexOf('<')) : "");
            string[] array = CodeSearch.SplitTopLevel(declaration[(colonIndex + 1)..].TrimStart(), ',', false);
            for (int i = 0; i < array.Length; i++)
            {
                string text3 = array[i].Trim();
                string roleName = "";
                string alias = text3;
                string text4 = "";
                if (TextUtil.EndsWith(text3, '>'))
                {
                    int openIndex = Brackets.FindOpening(text3, text3.Length - 1);
                    if (openIndex > -1)
                    {
                        alias = text3[..openIndex].TrimEnd();
                        text4 = text3[openIndex..];
                        string text5 = Brackets.GetContents(text3, openIndex);
                        if (isGeneric)
                        {
                            if (!(text5 == text))
                                roleName = text5;
                        }
                        else
                            roleName = text5;
                    }
                }

                int genericCount = GenericHelper.CountTypeParameters(text4);
                list.Add(new(alias, roleName, genericCount));
            }
        }

        // The interface is stored by simple name in interfacesByName, and separately as an
        // InterfaceType TypeSymbol that GetInterfaceMethods looks up, and in TypeIndex.
        InterfaceInfo interfaceInfo = new(qualifiedName, list, isGeneric ? typeParameters.Count : 0);
        if (!interfacesByName.ContainsKey(interfaceName))
            interfacesByName.Add(interfaceName, []);
        interfacesByName[interfaceName].Add(interfaceInfo);

        DeclarationTracker.RegisterType(CodeContext.Instance.CurrentNamespace, CodeContext.Instance.CurrentQualifiedName, interfaceName, accessModifier, attributes, false, typeParameters);
        TypeSymbol typeSymbol = new(interfaceName, qualifiedName, TypeKind.InterfaceType, false, typeParameters);
        AddType(interfaceName, typeSymbol);

        TypeIndex.Add(CodeContext.Instance.CurrentNamespace, interfaceName, "");
    }

    /// <summary>
    /// Each method of the current class gets a chance to rewrite calls in the line, in registration
    /// order, and all of them share the position cursor by ref.
    /// </summary>
    public void ConvertMethodCalls(ref string line, string context, bool isStaticContext,
        List<string> lines, int lineIndex, ref int position, ConversionUnit.Section section, List<ConversionNote> notes)
    {
        if (MethodsByClass.Count is 0)
            return;

        if (MethodsByClass.TryGetValue(CodeContext.Instance.CurrentClassPath, out List<MethodSymbol> list))
        {
            foreach (MethodSymbol method in list)
                method.ConvertMethodCalls(ref line, context, isStaticContext, lines, lineIndex, ref position, section, notes);
        }
    }

    /// <summary>
    /// Applies only inside a nested class, where both the class path and the qualified name contain
    /// a dot. It uses the class path up to its last dot, so "Outer.Inner" looks up methods of
    /// "Outer" only, one level up.
    /// </summary>
    public void ConvertOuterMethodCalls(ref string line, string context, bool isStaticContext,
        List<string> lines, int lineIndex, ref int position, ConversionUnit.Section section, List<ConversionNote> notes)
    {
        if (MethodsByClass.Count is 0)
            return;

        string classPath = CodeContext.Instance.CurrentClassPath;
        if (classPath.IndexOf('.') > -1 && CodeContext.Instance.CurrentQualifiedName.IndexOf('.') > -1)
        {
            int startIndex = classPath.LastIndexOf('.');
            string part = classPath[..startIndex];

            if (MethodsByClass.TryGetValue(part, out List<MethodSymbol> list))
            {
                foreach (MethodSymbol method in list)
                    method.ConvertOuterMethodCalls(ref line, part, context, isStaticContext, lines, lineIndex, ref position, section, notes);
            }
        }
    }

    /// <summary>
    /// Works in three passes: constructor initializers of the current class, where the first
    /// success stops; "base(" calls matched against members named like the base class; then each
    /// "new" expression in the line.
    /// </summary>
    public void ConvertConstructorCalls(ref string line, string baseClassName, string className, string context,
        bool isStaticContext, List<string> lines, int lineIndex, ref int position, ConversionUnit.Section section, List<ConversionNote> notes)
    {
        if (MethodsByClass.Count > 0 && MethodsByClass.TryGetValue(CodeContext.Instance.CurrentClassPath, out List<MethodSymbol> list))
        {
            foreach (MethodSymbol method in list)
            {
                if (method.IsConstructor && method.ConvertConstructorInitializer(ref line, context, isStaticContext, lines, lineIndex, ref position, section, notes))
                    break;
            }
        }

        if (MethodsByName.Count > 0 && baseClassName.Length > 0 && MethodsByName.TryGetValue(baseClassName, out List<MethodSymbol> list2))
        {
            int num = CodeSearch.IndexOfWord(line, Keywords.Base + "(", 0, true);
            if (num > -1)
            {
                foreach (MethodSymbol method in list2)
                {
                    if (method.ConvertBaseCall(ref line, num, className, context, isStaticContext, lines, lineIndex, ref position, section, notes))
                        break;
                }
            }
        }

        int startIndex2;
        for (startIndex2 = -1; (startIndex2 = CodeSearch.IndexOfWord(line, Keywords.New, startIndex2 + 1, true)) > -1;)
        {
            if (App.CancelRequested)
                return;

            int typeStart = startIndex2 + Keywords.New.Length;
            string text = Identifiers.ReadTypeName(line, typeStart);
            if (text.Length > 0)
            {
                // The type after "new" is reduced to its simple name, so "new Ns.Widget(3)" looks
                // up "Widget". Class-path entries are tried first, and when one of them converts,
                // the name-table fallback is skipped through the continue.
                string part = TypeParser.GetSimpleName(text);
                List<MethodSymbol> list3;
                if (MethodsByClass.TryGetValue(part, out list3))
                {
                    bool flag = false;
                    foreach (MethodSymbol method in list3)
                    {
                        if (method.ConvertObjectCreation(ref line, part, typeStart, context, isStaticContext, lines, lineIndex, ref position, section, notes))
                        {
                            flag = true;
                            break;
                        }
                    }
                    if (flag)
                        continue;
                }
                if (MethodsByName.TryGetValue(part, out List<MethodSymbol> list5))
                {
                    foreach (MethodSymbol method in list5)
                    {
                        if (method.ConvertObjectCreation(ref line, part, typeStart, context, isStaticContext, lines, lineIndex, ref position, section, notes))
                            break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Visits each '.' in the line and reads the identifier after it. Accesses written right after
    /// "this" or "base" are skipped. When a same-named method converts the call, scanning resumes
    /// from the position the symbol reports, so the rewritten text is not matched again.
    /// </summary>
    public void ConvertMemberMethodCalls(ref string line, string context, bool isStaticContext,
        List<string> lines, int lineIndex, ref int position, ConversionUnit.Section section, List<ConversionNote> notes)
    {
        if (MethodsByName.Count is 0)
            return;

        int startIndex2;
        for (startIndex2 = -1; (startIndex2 = CodeSearch.IndexOfIdentifier(line, '.', startIndex2 + 1)) > -1;)
        {
            if (App.CancelRequested)
                return;

            int memberStart = startIndex2 + 1;
            string memberName = Identifiers.ReadIdentifier(line, memberStart);
            if (memberName.Length > 0 && !CodeSearch.EndsWithBefore(line, startIndex2 - 1, Keywords.This, false, false, true) &&
                !CodeSearch.EndsWithBefore(line, startIndex2 - 1, Keywords.Base, false, false, true))
            {
                if (MethodsByName.TryGetValue(memberName, out List<MethodSymbol> list))
                {
                    foreach (MethodSymbol method in list)
                    {
                        if (method.ConvertMemberCall(ref line, ref memberStart, context, isStaticContext, lines, lineIndex, ref position, section, notes))
                        {
                            startIndex2 = memberStart;
                            break;
                        }
                    }
                }
            }
        }
    }

    public void ConvertExtensionMethodCalls(ref string line, bool isStaticContext)
    {
        ExtensionMethods.Convert(ref line, isStaticContext, extensionMethodsByName);
    }

    /// <summary>
    /// Returns null when no class has fields or the current class has none registered. Otherwise it
    /// lists delete statements for instance fields without initializers. Arrays get "delete[]" only
    /// when vectors are not in use, and pointer-typed fields get "delete". The mapped name is
    /// preferred, so an array field "items" mapped to "m_items" gives "delete[] m_items;".
    /// </summary>
    public List<string> FieldDeleteStatements
    {
        get
        {
            if (FieldsByClass.Count is 0)
                return null;

            string key = CodeContext.Instance.CurrentClassPath;
            if (FieldsByClass.ContainsKey(key))
            {
                List<string> list = [];
                foreach (VariableSymbol field in FieldsByClass[key])
                {
                    // Fields named this or base are skipped, so their symbols never produce a
                    // delete statement.
                    if (!field.IsStatic && field.Name != Keywords.This && field.Name != Keywords.Base && field.Initializers.Count is 0)
                    {
                        if (field.TypeInfo.IsArray)
                        {
                            if (!Options.Arrays.UseVector)
                            {
                                if (field.MappedName.Length > 0)
                                    list.Add("delete[] " + field.MappedName + ";");
                                else
                                    list.Add("delete[] " + field.Name + ";");
                            }
                        }
                        else if (DeclarationTracker.GetPointerTypeName(field.TypeInfo.TypeName, false).Length > 0)
                        {
                            if (field.MappedName.Length > 0)
                                list.Add("delete " + field.MappedName + ";");
                            else
                                list.Add("delete " + field.Name + ";");
                        }
                    }
                }

                return list;
            }

            return null;
        }
    }

    public void ConvertFieldReferences(ref string line, string context, bool isStaticContext,
        List<string> lines, int lineIndex, ref int position, ConversionUnit.Section section, List<ConversionNote> notes)
    {
        if (FieldsByClass.Count is 0)
            return;

        if (FieldsByClass.TryGetValue(CodeContext.Instance.CurrentClassPath, out List<VariableSymbol> list))
        {
            foreach (VariableSymbol field in list)
                field.ConvertFieldReferences(ref line, context, isStaticContext, lines, lineIndex, ref position, section, notes);
        }
    }

    /// <summary>
    /// Does nothing when NameMapper runs with no naming mode. The lookup key is the section name
    /// appended to the class path, for example "Game" and section "Player" give "Game.Player", or
    /// the bare section name at top level. The calls pass no context or source lines and a
    /// throwaway position.
    /// </summary>
    public void ConvertSectionFieldReferences(ref string line, ConversionUnit.Section section, List<ConversionNote> notes)
    {
        if (FieldsByClass.Count is 0)
            return;

        if (NameMapper.Mode == NamingMode.None)
            return;

        string text;
        string key = CodeContext.Instance.CurrentClassPath;
        if (key.Length is 0)
            text = section.Name;
        else
            text = key + "." + section.Name;

        if (FieldsByClass.TryGetValue(text, out List<VariableSymbol> list))
        {
            foreach (VariableSymbol field in list)
            {
                int num = -1;
                field.ConvertFieldReferences(ref line, "", false, null, -1, ref num, section, notes);
            }
        }
    }

    /// <summary>
    /// Inserts "this." at insertIndex and lets the current class's field named "this" rewrite the
    /// line. If the inserted prefix is still at insertIndex afterwards, it is removed again. Only
    /// the first such field is tried.
    /// </summary>
    public void ConvertThisReference(ref string line, int insertIndex, string context,
        List<string> lines, int lineIndex, ref int position, bool isStaticContext, ConversionUnit.Section section)
    {
        if (FieldsByClass.Count is 0)
            return;

        if (FieldsByClass.TryGetValue(CodeContext.Instance.CurrentClassPath, out List<VariableSymbol> list))
        {
            foreach (VariableSymbol field in list)
            {
                if (field.Name is "this")
                {
                    line = line.Insert(insertIndex, "this.");
                    field.ConvertFieldReferences(ref line, context, isStaticContext, lines, lineIndex, ref position, section, null);

                    if (insertIndex < line.Length && CodeSearch.StartsWithAt(line, insertIndex, "this.", false, true, true))
                    {
                        line = line.Remove(insertIndex, "this.".Length);
                        return;
                    }
                    else
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Mirrors ConvertOuterMethodCalls for fields: inside a nested class, the enclosing class's
    /// fields, one level up, rewrite the line.
    /// </summary>
    public void ConvertOuterFieldReferences(ref string line, string context, bool isStaticContext,
        List<string> lines, int lineIndex, ref int position, ConversionUnit.Section section, List<ConversionNote> notes)
    {
        if (FieldsByClass.Count is 0)
            return;

        string classPath = CodeContext.Instance.CurrentClassPath;
        if (classPath.IndexOf('.') > -1 && CodeContext.Instance.CurrentQualifiedName.IndexOf('.') > -1)
        {
            int startIndex = classPath.LastIndexOf('.');
            string part = classPath[..startIndex];

            if (FieldsByClass.TryGetValue(part, out List<VariableSymbol> list))
            {
                foreach (VariableSymbol field in list)
                    field.ConvertOuterFieldReferences(ref line, part, context, isStaticContext, lines, lineIndex, ref position, section, notes);
            }
        }
    }

    /// <summary>
    /// Every local at every scope level is applied in declaration order, including the hidden
    /// enumerator companions.
    /// </summary>
    public void ConvertLocalVariableReferences(ref string line, bool isStaticContext, string context,
        List<string> lines, int lineIndex, ref int position, ConversionUnit.Section section, List<ConversionNote> notes)
    {
        string className = CodeContext.Instance.CurrentClassName();
        foreach (VariableSymbol local in LocalVariables)
            local.ConvertLocalVariableReferences(ref line, className, isStaticContext, context, lines, lineIndex, ref position, section, notes);
    }

    /// <summary>
    /// Field counterpart of ConvertMemberMethodCalls. It uses FieldsByName, which holds only
    /// non-static, non-hidden fields and enum members, and resumes after each successful rewrite.
    /// </summary>
    public void ConvertMemberFieldReferences(ref string line, string context, bool isStaticContext,
        List<string> lines, int lineIndex, ref int position, ConversionUnit.Section section, List<ConversionNote> notes)
    {
        if (FieldsByName.Count is 0)
            return;

        int startIndex;
        for (startIndex = -1; (startIndex = CodeSearch.IndexOfIdentifier(line, '.', startIndex + 1)) > -1;)
        {
            if (App.CancelRequested)
                return;

            int memberStart = startIndex + 1;
            string memberName = Identifiers.ReadIdentifier(line, memberStart);
            if (memberName.Length > 0 && !CodeSearch.EndsWithBefore(line, startIndex - 1, Keywords.This, false, false, true) &&
                !CodeSearch.EndsWithBefore(line, startIndex - 1, Keywords.Base, false, false, true))
            {
                if (FieldsByName.TryGetValue(memberName, out List<VariableSymbol> list))
                {
                    foreach (VariableSymbol field in list)
                    {
                        if (field.ConvertMemberAccess(ref line, ref memberStart, context, isStaticContext, lines, lineIndex, ref position, section, notes))
                        {
                            startIndex = memberStart;
                            break;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Registers a method described by a ReferencedMember under the current class path. When the
    /// return type is a generic parameter, the current context's type argument at that index
    /// replaces it and isTemplateType is cleared. With no argument known, the bare element type
    /// name is used.
    /// </summary>
    public void AddReferencedMethod(ReferencedMember member, string className, bool isTemplateType)
    {
        string typeName;
        string typeArguments;
        string arraySuffix;
        if (member.HasReturnType)
        {
            if (member.GenericIndex > -1)
            {
                string text = CodeContext.Instance.GetGenericArgument(member.GenericIndex);
                if (text.Length > 0)
                {
                    TypeParser.SplitType(text, out typeName, out typeArguments, out arraySuffix);
                    isTemplateType = false;
                }
                else
                {
                    typeName = member.ReturnType.ElementTypeName;
                    typeArguments = "";
                    arraySuffix = "";
                }
            }
            else
            {
                typeName = member.ReturnType.ElementTypeName;
                typeArguments = member.ReturnType.TypeArguments;
                arraySuffix = member.ReturnType.ArraySuffix;
            }
        }
        else
        {
            typeName = "";
            typeArguments = "";
            arraySuffix = "";
        }

        string mappedType = CSharpToCPlusConverter.TypeMapper.MapType(typeName);

        List<ParameterSymbol> parameters;
        if (member.Parameters != null)
        {
            parameters = [];
            foreach (ParameterSymbol item in member.Parameters)
            {
                // Each parameter is copied before its type is changed, so the member's own
                // parameter list is never altered when a generic-indexed type is replaced by the
                // context's mapped argument.
                ParameterSymbol parameter = item.Copy;
                if (parameter.DataType.GenericIndex > -1)
                {
                    string filePath = CodeContext.Instance.GetGenericArgument(parameter.DataType.GenericIndex);
                    if (filePath.Length > 0 && filePath.Length > 0)
                    {
                        TypeParser.SplitType(filePath, out string argumentType, out string argumentTypeArguments, out string argumentArraySuffix);
                        parameter.SetType(CSharpToCPlusConverter.TypeMapper.MapType(argumentType), argumentTypeArguments, argumentArraySuffix);
                    }
                }
                parameters.Add(parameter);
            }
        }
        else
            parameters = null;

        MethodSymbol method = new(member.Name, className, false, member.IsStatic, mappedType, typeArguments, arraySuffix,
            member.HasReturnType, false, false, false, member.IsInherited, false, false, member.ParameterCount,
            member.RequiredParameterCount, parameters, false, isTemplateType, typeName, NameConflictKind.None, "", true, false, false, true);
        method.SetOrigin(member.Owner);

        string key = CodeContext.Instance.CurrentClassPath;
        if (!MethodsByClass.ContainsKey(key))
            MethodsByClass.Add(key, []);
        MethodsByClass[key].Add(method);

        if (!method.IsHidden)
        {
            if (MethodsByName.TryGetValue(member.Name, out List<MethodSymbol> sameNamed))
                sameNamed.Add(method);
            else
                MethodsByName.Add(member.Name, [method]);
        }

        // Inherited members are also added to the current TypeSymbol with the CustomAssemblyCode
        // origin, so type-level member lookups find them alongside the class's own members.
        if (member.IsInherited)
        {
            TypeSymbol currentType = CurrentType;
            if (currentType != null)
                currentType.AddMethod(member.Name, member.HasReturnType, member.ParameterCount, member.RequiredParameterCount, member.HasReturnType && member.ReturnType.IsArray, CodeOrigin.CustomAssemblyCode);
        }
    }

    /// <summary>
    /// Same type substitution as AddReferencedMethod but with no HasReturnType check, since a
    /// property always has a type. It is stored as a property symbol with no parameters and the
    /// member's getter and setter flags.
    /// </summary>
    public void AddReferencedProperty(ReferencedMember member, string className, bool isTemplateType)
    {
        string typeName;
        string typeArguments;
        string arraySuffix;
        if (member.GenericIndex > -1)
        {
            string text = CodeContext.Instance.GetGenericArgument(member.GenericIndex);
            if (text.Length > 0)
            {
                TypeParser.SplitType(text, out typeName, out typeArguments, out arraySuffix);
                isTemplateType = false;
            }
            else
            {
                typeName = member.ReturnType.ElementTypeName;
                typeArguments = "";
                arraySuffix = "";
            }
        }
        else
        {
            typeName = member.ReturnType.ElementTypeName;
            typeArguments = member.ReturnType.TypeArguments;
            arraySuffix = member.ReturnType.ArraySuffix;
        }

        string mappedType = CSharpToCPlusConverter.TypeMapper.MapType(typeName);
        MethodSymbol property = new(member.Name, className, false, member.IsStatic, mappedType, typeArguments, arraySuffix,
            false, true, member.HasGetter, member.HasSetter, member.IsInherited, false, false, 0, 0, null, false,
            isTemplateType, typeName, NameConflictKind.None, "", true, false, false, true);
        property.SetOrigin(member.Owner);

        string key = CodeContext.Instance.CurrentClassPath;
        if (!MethodsByClass.ContainsKey(key))
            MethodsByClass.Add(key, []);
        MethodsByClass[key].Add(property);

        if (!property.IsHidden)
        {
            if (MethodsByName.TryGetValue(member.Name, out List<MethodSymbol> sameNamed))
                sameNamed.Add(property);
            else
                MethodsByName.Add(member.Name, [property]);
        }

        if (member.IsInherited)
        {
            TypeSymbol currentType = CurrentType;
            if (currentType is not null)
                currentType.AddProperty(member.Name, member.ReturnType.IsArray, CodeOrigin.CustomAssemblyCode);
        }
    }

    public void AddReferencedField(ReferencedMember member, string className, bool isTemplateType)
    {
        string typeName;
        string typeArguments;
        string arraySuffix;
        if (member.GenericIndex > -1)
        {
            string text = CodeContext.Instance.GetGenericArgument(member.GenericIndex);
            if (text.Length > 0)
            {
                TypeParser.SplitType(text, out typeName, out typeArguments, out arraySuffix);
                isTemplateType = false;
            }
            else
            {
                typeName = member.ReturnType.ElementTypeName;
                typeArguments = "";
                arraySuffix = "";
            }
        }
        else
        {
            typeName = member.ReturnType.ElementTypeName;
            typeArguments = member.ReturnType.TypeArguments;
            arraySuffix = member.ReturnType.ArraySuffix;
        }

        string mappedType = CSharpToCPlusConverter.TypeMapper.MapType(typeName);
        // AddField already adds the field to FieldsByClass under the current class path, and to
        // FieldsByName when it is an instance field that is not hidden. The checks below keep it
        // from being added again.
        VariableSymbol field = AddField(member.Name, false, className, mappedType, false, member.IsInherited, false, false,
            typeArguments, arraySuffix, false, member.IsStatic, isTemplateType, typeName);
        // The field's origin is set to the declaring owner from the ReferencedMember.
        field.SetOrigin(member.Owner);

        string key = CodeContext.Instance.CurrentClassPath;
        if (FieldsByClass.TryGetValue(key, out List<VariableSymbol> classFields))
        {
            if (!classFields.Contains(field))
                classFields.Add(field);
        }
        else
            FieldsByClass.Add(key, [field]);

        if (!field.IsHidden)
        {
            if (FieldsByName.TryGetValue(member.Name, out List<VariableSymbol> sameNamed))
            {
                if (!sameNamed.Contains(field))
                    sameNamed.Add(field);
            }
            else
                FieldsByName.Add(member.Name, [field]);
        }

        // Inherited fields are mirrored onto the current TypeSymbol, as for referenced methods and
        // properties.
        if (member.IsInherited)
        {
            TypeSymbol currentType = CurrentType;
            if (currentType is not null)
                currentType.AddField(member.Name, member.ReturnType.IsArray, CodeOrigin.CustomAssemblyCode);
        }
    }

    /// <summary>
    /// An event declared with explicit accessors is stored as non-static, non-field-like and
    /// non-private, owned by the current class path, with its accessor bodies attached.
    /// </summary>
    public void AddEventDeclaration(EventDeclaration declaration)
    {
        string key = CodeContext.Instance.CurrentClassPath;
        EventInfo eventInfo = new(declaration.Name, key, false, declaration.TypeName, declaration.TypeArguments, false, false);
        eventInfo.SetAccessors(declaration.Accessors);

        if (!eventsByClass.ContainsKey(key))
            eventsByClass.Add(key, []);
        eventsByClass[key].Add(eventInfo);
    }

    public bool HasConstructor
    {
        get
        {
            if (classesWithConstructor.Contains(CodeContext.Instance.CurrentClassPath))
                return true;
            return false;
        }
        // The assigned value is not read; any assignment adds the current class to the set, and
        // nothing here removes it.
        set
        {
            string key = CodeContext.Instance.CurrentClassPath;
            if (!classesWithConstructor.Contains(key))
                classesWithConstructor.Add(key);
        }
    }

    public bool HasParameterlessConstructor
    {
        get
        {
            if (classesWithParameterlessConstructor.Contains(CodeContext.Instance.CurrentClassPath))
                return true;
            return false;
        }
        set
        {
            string key = CodeContext.Instance.CurrentClassPath;
            if (!classesWithParameterlessConstructor.Contains(key))
                classesWithParameterlessConstructor.Add(key);
        }
    }

    /// <summary>
    /// Returns the live list registered under the interface's full name, so changes a caller makes
    /// to it affect the registry. A name that is not an interface, or has no methods, gives null.
    /// </summary>
    public List<MethodSymbol> GetInterfaceMethods(string name, int genericCount)
    {
        if (TryFindType(name, genericCount, out TypeSymbol type) && type.Kind == TypeKind.InterfaceType)
        {
            if (MethodsByClass.ContainsKey(type.FullName))
                return MethodsByClass[type.FullName];
        }

        return null;
    }

    /// <summary>
    /// The first local with that name decides the answer, and an unknown name gives false.
    /// </summary>
    public bool IsUsingDeclaration(string name)
    {
        foreach (VariableSymbol local in LocalVariables)
        {
            if (local.Name == name)
                return local.IsUsingDeclaration;
        }

        return false;
    }

    public void ReportNameConflict(string name, NameConflictKind conflictKind)
    {
    }

    public List<string> GetTypeParameters(string typeName)
    {
        TypeSymbol type = FindType(typeName);
        if (type is not null)
            return type.TypeParameters;
        return null;
    }

    /// <summary>
    /// For each alias entry, the value, not the key, is searched as a whole word in code and
    /// recorded under fileKey when found. Example: an entry "V" to "Vec" with code "Vec v;" records
    /// "Vec". Calling it again for the same file appends duplicates.
    /// </summary>
    public void RecordUsedAliases(string code, Dictionary<string, string> aliases, string fileKey)
    {
        foreach (string key in aliases.Keys)
        {
            if (CodeSearch.IndexOfWord(code, aliases[key], 0, true) > -1)
            {
                if (!usedAliasesByFile.ContainsKey(fileKey))
                    usedAliasesByFile.Add(fileKey, []);
                usedAliasesByFile[fileKey].Add(aliases[key]);
            }
        }
    }

    public bool IsAliasUsed(string alias, string fileKey)
    {
        return usedAliasesByFile.ContainsKey(fileKey) && usedAliasesByFile[fileKey].Contains(alias);
    }

    /// <summary>
    /// Builds a private field declaration line for a property that declares braces. Example: "
    /// public int Count { get; set; } = 5;" gives initializer " = 5", property name "Count" and
    /// type "int", so the result is "    private int tempQuillPrivatePrefixCount = 5;". The text
    /// must contain '{'.
    /// </summary>
    public string CreateBackingField(string declaration)
    {
        int openBrace = declaration.IndexOf('{');

        int closeBrace = Brackets.FindClosing(declaration, openBrace);
        string initializer;
        if (closeBrace < declaration.Length - 1)
            initializer = declaration[(closeBrace + 1)..].TrimEnd(';', ' ');
        else
            initializer = "";

        string header = declaration[..openBrace].TrimEnd();

        // A dotted name from an explicit implementation such as "IShape.Area" is reduced to its
        // last segment.
        string propertyName = Identifiers.GetLastWord(header, -1);
        if (propertyName.IndexOf('.') > -1)
            propertyName = Identifiers.GetLastSegment(propertyName, -1);

        string fieldName;
        // A name already mapped by NameMapper is used as it is. A verbatim '@' name has the '@'
        // removed, and when the rest is a reserved C++ word it is renamed through
        // Options.Identifiers before the prefix is added.
        if (NameMapper.TryGetMappedName(propertyName, out string mappedName))
            fieldName = mappedName;
        else if (TextUtil.Contains(propertyName, '@'))
        {
            if (CppKeywords.IsReserved(propertyName.TrimStart('@')))
                fieldName = "tempQuillPrivatePrefix" + Options.Identifiers.Rename(propertyName.TrimStart('@'));
            else
                fieldName = "tempQuillPrivatePrefix" + propertyName.TrimStart('@');
        }
        else
        {
            fieldName = "tempQuillPrivatePrefix" + propertyName;
        }

        string typeName = Declarations.GetReturnType(header);
        bool isStatic = CodeSearch.IndexOfWord(declaration, Keywords.Static, 0, true) > -1;

        return CodeSearch.GetIndent(declaration) + "private " + (isStatic ? Keywords.Static + " " : "") +
            typeName + " " + fieldName + initializer + ";";
    }

    /// <summary>
    /// At top level, where the class path is empty, the declaration is ignored and no backing field
    /// is stored.
    /// </summary>
    public void AddBackingField(string declaration)
    {
        string key = CodeContext.Instance.CurrentClassPath;
        if (key.Length > 0)
        {
            if (!backingFieldsByClass.ContainsKey(key))
                backingFieldsByClass.Add(key, []);
            backingFieldsByClass[key].Add(CreateBackingField(declaration));
        }
    }

    /// <summary>
    /// Returns the live list for the current class, or null. ClearBackingFields removes that entry
    /// entirely rather than emptying it.
    /// </summary>
    public List<string> BackingFields
    {
        get
        {
            if (backingFieldsByClass.ContainsKey(CodeContext.Instance.CurrentClassPath))
                return backingFieldsByClass[CodeContext.Instance.CurrentClassPath];
            return null;
        }
    }

    public void ClearBackingFields()
    {
        if (backingFieldsByClass.ContainsKey(CodeContext.Instance.CurrentClassPath))
            backingFieldsByClass.Remove(CodeContext.Instance.CurrentClassPath);
    }

    /// <summary>
    /// Returns the largest generic count among types whose full name matches exactly, or -1 when
    /// there is none. Example: "Ns.Pair" registered with counts 0 and 2 gives 2.
    /// </summary>
    public int GetMaxGenericCount(string fullName)
    {
        if (TypesBySimpleName.TryGetValue(TypeParser.GetSimpleName(fullName), out List<TypeSymbol> list))
        {
            int num = -1;
            foreach (TypeSymbol type in list)
            {
                if (type.FullName == fullName && type.GenericCount > num)
                    num = type.GenericCount;
            }
            return num;
        }

        return -1;
    }

    /// <summary>
    /// Candidates are gathered by simple name, but the full name given by the caller is passed on
    /// so OverloadResolver can choose among same-named delegates by name and generic count.
    /// </summary>
    public DelegateInfo FindDelegate(string name, int genericCount)
    {
        string key = TypeParser.GetSimpleName(name);
        if (delegatesByName.ContainsKey(key))
        {
            DelegateInfo delegateInfo = OverloadResolver.FindBest(name, genericCount, delegatesByName[key]);
            if (delegateInfo is not null)
                return delegateInfo;
        }
        return null;
    }

    public bool IsDelegate(string name, int genericCount)
    {
        return IsDelegate(name, genericCount, out _);
    }

    public bool IsDelegate(string name, int genericCount, out string fullName)
    {
        DelegateInfo delegateInfo = FindDelegate(name, genericCount);
        if (delegateInfo is not null)
        {
            fullName = delegateInfo.FullName;
            return true;
        }

        fullName = "";
        return false;
    }

    public DelegateInfo GetDelegate(string name, int genericCount)
    {
        return FindDelegate(name, genericCount);
    }

    /// <summary>
    /// Returns true only when the variable has a non-empty mapped name. When the variable exists,
    /// conflictKind is copied from it even if the result is false.
    /// </summary>
    public bool TryGetMappedVariableName(string name, out string mappedName, out NameConflictKind conflictKind)
    {
        VariableSymbol variable = FindVariable(name);
        if (variable is not null)
        {
            conflictKind = variable.ConflictKind;
            mappedName = variable.MappedName;
            return mappedName.Length > 0;
        }

        conflictKind = NameConflictKind.None;
        mappedName = "";

        return false;
    }

    /// <summary>
    /// Succeeds only inside a current method that has a non-empty mapped name. Constructors, which
    /// are given empty mapped names, always give false.
    /// </summary>
    public bool TryGetCurrentMethodMappedName(out string mappedName, out NameConflictKind conflictKind)
    {
        MethodSymbol method = CurrentMethod;
        if (method is not null && method.MappedName.Length > 0)
        {
            mappedName = method.MappedName;
            conflictKind = method.ConflictKind;
            return true;
        }

        mappedName = "";
        conflictKind = NameConflictKind.None;
        return false;
    }

    /// <summary>
    /// Created once when the type is first used. Since the constructor is private, this is the only
    /// registry, and all converter code shares its tables.
    /// </summary>
    public static readonly SymbolRegistry Instance = new();
}
