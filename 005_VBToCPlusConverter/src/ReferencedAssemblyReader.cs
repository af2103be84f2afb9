/*
 * Builds lookup tables from the types of one assembly read with Mono.Cecil, and uses them to
 * rewrite member accesses in code text. Two protected overrides do the indexing. The first handles
 * each type as a whole: enums, non-primitive structs, classes and interfaces, their public nested
 * types and events, and delegates that can be called through Invoke. The second records a type's
 * properties, methods, constructors and fields. Non-protected members go into case-insensitive
 * name tables and into case-sensitive counts of value-typed and reference-typed results. The
 * public TryConvert methods look a name up in these tables and try each candidate in turn, so they
 * can only find members of types that have already been indexed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Mono.Cecil;

/// <summary>
/// Reader for one referenced assembly. The inherited bool _g198 switches several special cases on
/// or off: the handling of System.String, the System.Convert methods, the name filter and indexer
/// recording.
/// </summary>
internal sealed class ReferencedAssemblyReader : _g247
{
    /// <summary>
    /// Maps a non-protected field name to every field with that name across all indexed types,
    /// matched without regard to case. A name written as "@"-prefixed is stored under that prefixed
    /// form.
    /// </summary>
    private readonly Dictionary<string, List<_g4897>> fieldsByName = new(StringComparer.OrdinalIgnoreCase);
    /// <summary>
    /// Same as the field table but for non-protected properties, including parameterised ones that
    /// get through the filter in the property loop.
    /// </summary>
    private readonly Dictionary<string, List<_g4897>> propertiesByName = new(StringComparer.OrdinalIgnoreCase);
    /// <summary>
    /// Holds non-protected methods that have a return value. Entries are keyed by each entry's
    /// _g163 rather than by the raw method name.
    /// </summary>
    private readonly Dictionary<string, List<_g4897>> functionsByName = new(StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// Counts, per name, the non-protected properties and all public or protected fields whose type
    /// is a value type. This and the other three count tables use the default case-sensitive
    /// comparer, unlike the name tables above.
    /// </summary>
    private readonly Dictionary<string, int> valueTypeMemberCounts = [];
    private readonly Dictionary<string, int> referenceTypeMemberCounts = [];
    /// <summary>
    /// Counts, per name, the non-protected methods that return a value type. Each overload adds
    /// one, so a name with three such overloads in one type gets 3.
    /// </summary>
    private readonly Dictionary<string, int> valueTypeFunctionCounts = [];
    private readonly Dictionary<string, int> referenceTypeFunctionCounts = [];

    /// <summary>
    /// Indexers found while _g198 is false, in the order they were found.
    /// ConvertIndexedPropertyAccesses applies them to code in that same order.
    /// </summary>
    private readonly List<_g3850> indexedProperties = [];

    /// <summary>
    /// Only passes the path to the base constructor; the member tables start empty and are filled
    /// only by the indexing overrides.
    /// </summary>
    public ReferencedAssemblyReader(string assemblyPath) : base(assemblyPath)
    {
    }

    /// <summary>
    /// Forwards the framework flag and the out/ref load-result parameters unchanged to the base
    /// constructor; nothing of this class is set up beyond the empty tables.
    /// </summary>
    public ReferencedAssemblyReader(string assemblyPath, bool isFrameworkAssembly, out bool loadFailed, ref string errorMessage) : base(assemblyPath, isFrameworkAssembly, out loadFailed, ref errorMessage)
    {
    }

    /// <summary>
    /// Looks up every function registered under memberName, ignoring case, and offers the call to
    /// each one in registration order. The first candidate that reports success ends the search,
    /// and any change it made to code or position through the refs stays. An unknown name, or no
    /// accepting candidate, returns false.
    /// </summary>
    public bool TryConvertFunctionCall(ref string code, bool isStatement, string qualifier, string memberName, ref int position, List<string> tokens, int nestingLevel, StringBuilder output)
    {
        // The table keys use the entries' _g163 values, so memberName has to match that form,
        // including any "@" prefix.
        if (functionsByName.TryGetValue(memberName, out List<_g4897> list))
        {
            foreach (_g4897 item in list)
            {
                if (item.Copyright_LorriVik_g4781(ref code, isStatement, _g198, qualifier, memberName, ref position, tokens,
                    nestingLevel, output))
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Same first-success search as TryConvertFunctionCall, but over non-protected properties, and
    /// each candidate is asked through _g4782.
    /// </summary>
    public bool TryConvertPropertyReference(ref string code, bool isStatement, string qualifier, string memberName, ref int position, List<string> tokens, int nestingLevel, StringBuilder output)
    {
        if (propertiesByName.TryGetValue(memberName, out List<_g4897> list))
        {
            foreach (_g4897 item in list)
            {
                if (item._g4782(ref code, isStatement, _g198, qualifier, memberName, ref position, tokens,
                    nestingLevel, output))
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Same first-success search over non-protected fields. Fields of System.String are never in
    /// this table while _g198 is set, so such names return false unless another type declares them.
    /// </summary>
    public bool TryConvertFieldReference(ref string code, bool isStatement, string qualifier, string memberName, ref int position, List<string> tokens, int nestingLevel, StringBuilder output)
    {
        if (fieldsByName.TryGetValue(memberName, out List<_g4897> list))
        {
            foreach (_g4897 item in list)
            {
                if (item._g4783(ref code, isStatement, _g198, qualifier, memberName, ref position, tokens,
                    nestingLevel, output))
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Returns how many value-typed properties and fields were recorded under this exact,
    /// case-sensitive name, or 0 for a name never seen. For example, a field "Count" in two
    /// structs' types gives 2, while "count" gives 0.
    /// </summary>
    public int GetValueTypeMemberCount(string memberName)
    {
        if (valueTypeMemberCounts.ContainsKey(memberName))
        {
            return valueTypeMemberCounts[memberName];
        }
        return 0;
    }

    /// <summary>
    /// Reference-typed counterpart of GetValueTypeMemberCount; unknown names give 0.
    /// </summary>
    public int GetReferenceTypeMemberCount(string memberName)
    {
        if (referenceTypeMemberCounts.ContainsKey(memberName))
        {
            return referenceTypeMemberCounts[memberName];
        }
        return 0;
    }

    /// <summary>
    /// Returns how many non-protected methods with a value-type return were recorded under this
    /// case-sensitive name; 0 if none. Methods without a return value are never counted.
    /// </summary>
    public int GetValueTypeFunctionCount(string memberName)
    {
        if (valueTypeFunctionCounts.ContainsKey(memberName))
        {
            return valueTypeFunctionCounts[memberName];
        }
        return 0;
    }

    /// <summary>
    /// Reference-type-return counterpart of GetValueTypeFunctionCount; unknown names give 0.
    /// </summary>
    public int GetReferenceTypeFunctionCount(string memberName)
    {
        if (referenceTypeFunctionCounts.ContainsKey(memberName))
        {
            return referenceTypeFunctionCounts[memberName];
        }
        return 0;
    }

    /// <summary>
    /// Handles one type as a whole and chooses the branch by kind. Enums go to _g237. Non-primitive
    /// value types go to _g235 and then _g232. Classes and interfaces get their nested types,
    /// members and events registered. Separately, any type that passes _g622._g683 is also
    /// registered as a callable delegate, whichever branch ran before.
    /// </summary>
    protected override void _g210(TypeDefinition typeDef, string containerName, string typeName, int genericParameterCount)
    {
        if (typeDef.IsEnum)
        {
            _g237(typeName, containerName);
        }
        else if (typeDef.IsValueType)
        {
            // Primitive value types are skipped entirely here; only user-defined structs are
            // registered.
            if (!typeDef.IsPrimitive)
            {
                _g235(typeName, containerName);
                _g232(typeDef, containerName, typeName);
            }
        }
        else if (typeDef.IsInterface || typeDef.IsClass)
        {
            // While _g198 is set, System.String gets no nested-type, member or event registration
            // in this branch.
            if (!_g198 || typeName != "System.String")
            {
                if (typeDef.IsClass)
                {
                    Mono.Collections.Generic.Collection<TypeDefinition> nestedTypes = typeDef.NestedTypes;
                    if (nestedTypes != null)
                    {
                        // The type record is fetched by name and generic arity. A type that is
                        // neither a generic instance nor has its own generic parameters is looked
                        // up with arity 0, whatever genericParameterCount says.
                        _g297 type;
                        if (typeDef.IsGenericInstance)
                        {
                            type = _g228(typeName, genericParameterCount);
                        }
                        else
                        {
                            if (typeDef.HasGenericParameters)
                            {
                                type = _g228(typeName, genericParameterCount);
                            }
                            else
                            {
                                type = _g228(typeName, 0);
                            }
                        }

                        // When no record exists for this name and arity, the nested types are not
                        // registered; the member and event registration below still runs.
                        if (type != null)
                        {
                            foreach (TypeDefinition nestedType in nestedTypes)
                            {
                                if (!nestedType.IsNotPublic && !nestedType.IsNestedPrivate) // only public and protected ones
                                {
                                    type._g307(nestedType.Name);
                                }
                            }
                        }
                    }
                }

                // Runs for interfaces as well as classes; only the nested-type step above is
                // limited to classes.
                _g232(typeDef, containerName, typeName);

                // Events aren't included in the above, so insert them separately:
                List<EventDefinition> events = _g622.Copyright_LorriVik_g701(typeDef);
                // Events are kept if they have no add accessor at all, or if that accessor is
                // public, protected, or protected-or-internal.
                if (events != null && events.Count > 0)
                {
                    foreach (EventDefinition eventDef in events)
                    {
                        if (eventDef.AddMethod == null || eventDef.AddMethod.IsPublic || eventDef.AddMethod.IsFamily ||
                            eventDef.AddMethod.IsFamilyOrAssembly)
                        {
                            _g622.Copyright_LorriVik_g686(eventDef.EventType, out string s1, out string s2, out string _); // ignore pointer suffix
                            // Each event is added under the container with its own name, the
                            // declaring type name and the first two type strings from the _g622
                            // call.
                            _g225(containerName, new Copyright_LorriVik_g796(eventDef.Name, typeName, s1, s2));
                        }
                    }
                }
            }
        }

        // Support calling a delegate as a method:
        if (_g622._g683(typeDef, containerName))
        {
            // Only the first method named "Invoke" is used; if the delegate type has none, nothing
            // is registered for it.
            MethodDefinition invokeMethodDef = null;
            foreach (MethodDefinition methodDef in typeDef.Methods)
            {
                if (methodDef.Name == "Invoke")
                {
                    invokeMethodDef = methodDef;
                    break;
                }
            }

            if (invokeMethodDef != null)
            {
                List<_g4908> argumentTypes = [];
                Mono.Collections.Generic.Collection<ParameterDefinition> parameters = invokeMethodDef.Parameters;
                // Compares Cecil's short type name, so a System.Void return counts as "no return
                // value" and anything else counts as a function.
                var functionHasReturnValue = (invokeMethodDef.ReturnType.Name != "Void");
                int nbrArgs = parameters == null ? 0 : parameters.Count;
                // Counts parameters that are not optional. For Invoke(int a, int b = 0) this gives
                // 2 args, of which 1 is mandatory.
                int nbrMandatoryArgs = 0;
                string delegateGenericParametersStr;
                if (parameters != null)
                {
                    foreach (ParameterDefinition parameter in parameters)
                    {
                        if (!parameter.IsOptional)
                        {
                            nbrMandatoryArgs++;
                        }
                        _g622.Copyright_LorriVik_g686(parameter.ParameterType, out string argType1,
                            out string argType2, out string argType3);
                        argumentTypes.Add(new _g4908(parameter.Name, false, false, "", _g5123._g5127(argType1), argType3, argType2, new _g882()/*no default*/, false));
                    }
                }

                // Builds the VB-style generic suffix from the type's own generic parameter names.
                // With genericParameterCount 2 and parameters T and U the loop yields "(Of T",
                // then "(Of T, U", and the close gives "(Of T, U)". A count of 0 leaves the string
                // empty.
                delegateGenericParametersStr = "";
                if (genericParameterCount > 0)
                {
                    delegateGenericParametersStr += "(Of ";
                    foreach (GenericParameter genericParameter in typeDef.GenericParameters)
                    {
                        // A separator is added only once the string already holds a name beyond
                        // the opening "(Of ".
                        if (delegateGenericParametersStr != "(Of ")
                        {
                            delegateGenericParametersStr += ", ";
                        }

                        delegateGenericParametersStr += genericParameter.Name;
                    }

                    delegateGenericParametersStr += ")";
                }

                // The delegate is registered under its container with its arity, return kind,
                // generic suffix, argument counts and argument list, so it can be called like a
                // method.
                _g242(containerName, new _g4860(typeName, genericParameterCount, functionHasReturnValue,
                    delegateGenericParametersStr, nbrArgs, nbrMandatoryArgs, argumentTypes));
            }
        }
    }

    /// <summary>
    /// Indexes the members of one type in four sections: properties, methods, constructors and
    /// fields. Each section has its own try/catch, so an exception ends only the section it happens
    /// in, and the remaining members of that section are dropped without notice. Protected members
    /// are passed to the per-type calls _g221, _g222 and _g220, but they stay out of the name
    /// tables and out of most counts.
    /// </summary>
    protected override void Copyright_LorriVik_g211(TypeDefinition typeDef, _g297 typeInfo,
        string typeName, string fullTypeName, Mono.Collections.Generic.Collection<GenericParameter> typeGenericParameters, int genericParameterCount, bool skipSameNameCheck)
    {
        bool declaringClassHasMemberWithSameName;
        // When skipSameNameCheck is true the flag stays false, so no member of this type goes
        // through _g255 or the field same-name call.
        if (skipSameNameCheck)
        {
            declaringClassHasMemberWithSameName = false;
        }
        else
        {
            _g257(typeDef, typeName, _g198, out declaringClassHasMemberWithSameName);
        }

        // Add any public or protected properties:
        try
        {
            // Enums have no properties or methods indexed here; their fields are still handled by
            // the last section.
            if (!typeDef.IsEnum)
            {
                List<string> implementedProperties = _g622._g704(typeDef);
                foreach (PropertyDefinition propertyDef in _g622._g698(typeDef))
                {
                    // A parameterised property is skipped if its name is in the list returned by
                    // _g622._g704; properties without parameters always get through this test.
                    if (!implementedProperties.Contains(propertyDef.Name) || !propertyDef.HasParameters)
                    {
                        // With _g198 false, names that pass the inherited name filter are skipped.
                        // The same test guards methods and fields.
                        if (_g198 || !Copyright_LorriVik_g186._g239(propertyDef.Name))
                        {
                            // The accessor returned here decides visibility, static-ness and
                            // abstractness for the whole property. The two out flags record which
                            // of get and set exist.
                            MethodDefinition methodDef = _g622._g688(propertyDef, out bool getMethodAvailable, out bool setMethodAvailable);
                            if (methodDef != null)
                            {
                                if (methodDef.IsPublic || methodDef.IsFamily || methodDef.IsFamilyOrAssembly)
                                {
                                    string raw_property_name;
                                    // When either _g2792 name test passes, the stored name gets a
                                    // leading "@": a property X becomes "@X". The tables, counts
                                    // and typeInfo all use that form, and the same rule is applied
                                    // to methods and fields.
                                    if (_g2792.Copyright_LorriVik_g2821(propertyDef.Name) ||
                                        _g2792._g2822(propertyDef.Name))
                                    {
                                        raw_property_name = "@" + propertyDef.Name;
                                    }
                                    else
                                    {
                                        raw_property_name = propertyDef.Name;
                                    }

                                    var boolIsStatic = methodDef.IsStatic;
                                    // Only IsFamily counts as protected here.
                                    // Protected-or-internal members therefore get the same full
                                    // registration as public ones.
                                    var isProtected = methodDef.IsFamily;
                                    _g622.Copyright_LorriVik_g686(propertyDef.PropertyType, out string propertyType, out string visualCppPropertyType, out string visualCppPropertyPtrSuffix);
                                    _g882 defVal = new(_g622._g689(propertyDef.PropertyType, typeDef), -1);
                                    _g4897 propertyDef_a = new(_g467.Properties, raw_property_name, propertyType, isProtected, boolIsStatic,
                                        typeName, fullTypeName, genericParameterCount, getMethodAvailable, setMethodAvailable, visualCppPropertyType, visualCppPropertyPtrSuffix, null,
                                        0, defVal, false, _g198, methodDef.IsAbstract, false);
                                    // Called for protected properties too, before the visibility
                                    // split below.
                                    Copyright_LorriVik_g221(typeName, propertyDef_a, methodDef.IsAbstract);
                                    if (!isProtected)
                                    {
                                        // Only when the same-name check flagged this type is the
                                        // property also passed to _g255, with zero arguments and a
                                        // flag that is true when the pointer-suffix string is
                                        // non-empty.
                                        if (declaringClassHasMemberWithSameName)
                                        {
                                            _g255(raw_property_name, typeName, 0, 0, typeDef.Namespace, false, 
                                                true, visualCppPropertyPtrSuffix.Length > 0, false);
                                        }
                                        _g219(propertyDef_a);
                                        if (boolIsStatic)
                                        {
                                            // Static properties are recorded on the type record
                                            // with a level chosen by _g198: _internal when it is
                                            // set, no when it is not.
                                            typeInfo._g309(raw_property_name, visualCppPropertyPtrSuffix, _g198 ? Copyright_LorriVik_g466._internal : Copyright_LorriVik_g466.no);
                                        }

                                        // Entries are appended, never replaced, so a property name
                                        // declared in several types keeps one entry per type in
                                        // the order the types were processed.
                                        if (propertiesByName.TryGetValue(raw_property_name, out List<_g4897> list))
                                        {
                                            list.Add(propertyDef_a);
                                        }
                                        else
                                        {
                                            propertiesByName.Add(raw_property_name, [propertyDef_a]);
                                        }

                                        if (!_g198)
                                        {
                                            try
                                            {
                                                Mono.Collections.Generic.Collection<ParameterDefinition> parameters = propertyDef.Parameters;
                                                // Because Count is checked first, reading
                                                // parameters[0] below cannot go out of range.
                                                if (parameters.Count > 0) // an indexer property
                                                {
                                                    // This repeats the earlier test on the list from
                                                    // _g704; here only names absent from that list are
                                                    // recorded as indexers.
                                                    if (!implementedProperties.Contains(propertyDef.Name))
                                                    {
                                                        var getMethodName = "";
                                                        if (getMethodAvailable)
                                                        {
                                                            MethodDefinition getMethodDef = propertyDef.GetMethod;
                                                            if (getMethodDef != null)
                                                            {
                                                                getMethodName = getMethodDef.Name;
                                                            }
                                                        }

                                                        var setMethodName = "";
                                                        if (setMethodAvailable)
                                                        {
                                                            MethodDefinition setMethodDef = propertyDef.SetMethod;
                                                            if (setMethodDef != null)
                                                            {
                                                                setMethodName = setMethodDef.Name;
                                                            }
                                                        }

                                                        // An indexer with neither accessor name found is not
                                                        // recorded. Otherwise the entry stores the accessor
                                                        // names, whether the property type is an array, and
                                                        // whether its first index parameter is optional.
                                                        if (getMethodName.Length > 0 || setMethodName.Length > 0)
                                                        {
                                                            _g3850 indexedPropertyDef = new(raw_property_name, getMethodName, setMethodName, fullTypeName,
                                                                genericParameterCount, propertyDef.PropertyType.IsArray, parameters[0].IsOptional, boolIsStatic);
                                                            indexedProperties.Add(indexedPropertyDef);
                                                        }
                                                    }
                                                }
                                            }
                                            catch
                                            {
                                            }
                                        }

                                        // Non-protected properties are counted by the type of
                                        // their value, so GetValueTypeMemberCount and
                                        // GetReferenceTypeMemberCount see them.
                                        if (propertyDef.PropertyType.IsValueType)
                                        {
                                            if (valueTypeMemberCounts.ContainsKey(raw_property_name))
                                            {
                                                valueTypeMemberCounts[raw_property_name]++;
                                            }
                                            else
                                            {
                                                valueTypeMemberCounts.Add(raw_property_name, 1);
                                            }
                                        }
                                        else
                                        {
                                            if (referenceTypeMemberCounts.ContainsKey(raw_property_name))
                                            {
                                                referenceTypeMemberCounts[raw_property_name]++;
                                            }
                                            else
                                            {
                                                referenceTypeMemberCounts.Add(raw_property_name, 1);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        catch (Exception)
        {
        }

        // Add any public or protected methods:
        try
        {
            if (!typeDef.IsEnum)
            {
                // Every method entry of this type built so far, protected ones included. Each new
                // entry is given this list before it joins it.
                List<_g4897> methodsForClass = [];

                // Both collections are created only when first needed and last only for this type.
                // Method groups are therefore per type, and a name with overloads in two types
                // gets two groups.
                Dictionary<string, Copyright_LorriVik_g3856> overloadableMethodGroups = null;
                HashSet<string> opOverloadableMethodGroups = null;

                // The list comes from _g622._g699 and is walked by index.
                List<MethodDefinition> headers = _g622._g699(typeDef);
                for (var i = 0; i < headers.Count; i++)
                {
                    if (headers[i].IsPublic || headers[i].IsFamily || headers[i].IsFamilyOrAssembly) // only include public and family (i.e. protected) methods
                    {
                        // Cecil marks property, event and operator accessors as special names, so
                        // these and constructors are left out; constructors are handled in their
                        // own section below.
                        if (!headers[i].IsConstructor && !headers[i].IsSpecialName)
                        {
                            if (!_g1474.Copyright_LorriVik_g1486(headers[i].Name) || 
                                (_g198 && fullTypeName == "System.Convert" && headers[i].Name == "ToString")) // the ToString method hides the Object.ToString method, so should be available
                            {
                                if (_g198 || !Copyright_LorriVik_g186._g239(headers[i].Name))
                                {
                                    string raw_name;
                                    if (_g2792.Copyright_LorriVik_g2821(headers[i].Name) ||
                                        _g2792._g2822(headers[i].Name))
                                    {
                                        raw_name = "@" + headers[i].Name;
                                    }
                                    else
                                    {
                                        raw_name = headers[i].Name;
                                    }

                                    var isProtected = headers[i].IsFamily;
                                    // Void methods get empty return strings and a null default
                                    // value; nothing from the return type is looked up for them.
                                    var functionHasReturnValue = headers[i].ReturnType.Name != "Void";
                                    string returnType, visualCppReturnType, visualCppReturnTypePtrSuffix;
                                    if (functionHasReturnValue)
                                    {
                                        _g622.Copyright_LorriVik_g686(headers[i].ReturnType, out returnType,
                                            out visualCppReturnType, out visualCppReturnTypePtrSuffix);
                                    }
                                    else
                                    {
                                        returnType = "";
                                        visualCppReturnType = "";
                                        visualCppReturnTypePtrSuffix = "";
                                    }
                                    var boolIsStatic = headers[i].IsStatic;
                                    Mono.Collections.Generic.Collection<ParameterDefinition> parameters = headers[i].Parameters;
                                    Mono.Collections.Generic.Collection<GenericParameter> genericParameters = headers[i].GenericParameters;
                                    _g882 defVal;
                                    if (functionHasReturnValue)
                                    {
                                        // The default value for a function is worked out from the
                                        // return type strings together with both the type's and
                                        // the method's generic parameters.
                                        defVal = _g4758._g4759._g147(typeGenericParameters, genericParameters, returnType, visualCppReturnType, visualCppReturnTypePtrSuffix);
                                    }
                                    else
                                    {
                                        defVal = null;
                                    }

                                    // Argument list and mandatory count come from _g622._g715. A
                                    // null list is counted as 0 arguments on the next line.
                                    List<_g4908> argumentTypes = _g622._g715(parameters, genericParameters, typeGenericParameters, out var nbrMandatoryArgs, out var isIndexer);
                                    int nbrArgs = argumentTypes == null ? 0 : argumentTypes.Count;
                                    var functionHasGenericParameters = genericParameters != null && genericParameters.Count > 0;
                                    _g4897 methodDef = new(_g467.Methods, raw_name, returnType, isProtected, boolIsStatic,
                                        typeName, fullTypeName, genericParameterCount, false, false, visualCppReturnType, visualCppReturnTypePtrSuffix, argumentTypes,
                                        nbrMandatoryArgs, defVal, functionHasReturnValue, _g198, headers[i].IsAbstract,
                                        functionHasGenericParameters);

                                    // The first method of a type sees an empty list; the tenth
                                    // sees the nine built before it, whether or not they share its
                                    // name.
                                    methodDef._g182(methodsForClass);
                                    methodsForClass.Add(methodDef);

                                    if (boolIsStatic)
                                    {
                                        // Static methods are recorded on the type record with
                                        // argument counts and return info, using the same
                                        // _internal/no choice as static properties.
                                        typeInfo._g308(raw_name, functionHasReturnValue, nbrArgs,
                                            nbrMandatoryArgs, visualCppReturnTypePtrSuffix, _g198 ? Copyright_LorriVik_g466._internal : Copyright_LorriVik_g466.no,
                                            functionHasGenericParameters);
                                    }

                                    // Runs for protected methods too; everything below is skipped
                                    // for them.
                                    _g222(typeName, methodDef, headers[i].IsAbstract);
                                    if (!isProtected)
                                    {
                                        if (declaringClassHasMemberWithSameName)
                                        {
                                            _g255(raw_name, typeName, nbrArgs, 
                                                nbrMandatoryArgs, typeDef.Namespace, functionHasReturnValue, 
                                                false, visualCppReturnTypePtrSuffix.Length > 0, functionHasGenericParameters);
                                        }

                                        bool returnTypeIsArray;
                                        // Only methods with a return value reach the generic
                                        // member registration _g219, the functions table and the
                                        // return-type counts.
                                        if (functionHasReturnValue)
                                        {
                                            returnTypeIsArray = headers[i].ReturnType.IsArray;
                                            _g219(methodDef);

                                            // A function with no arguments stays out of the
                                            // functions table when its name passes _g1474._g1485;
                                            // if it has any arguments it is always added.
                                            if (nbrArgs != 0 || !_g1474._g1485(raw_name))
                                            {
                                                if (functionsByName.TryGetValue(methodDef._g163, out var methodsWithSameName))
                                                {
                                                    methodsWithSameName.Add(methodDef);
                                                }
                                                else
                                                {
                                                    functionsByName.Add(methodDef._g163, [methodDef]);
                                                }
                                            }

                                            if (headers[i].ReturnType.IsValueType)
                                            {
                                                if (valueTypeFunctionCounts.ContainsKey(raw_name))
                                                {
                                                    valueTypeFunctionCounts[raw_name]++;
                                                }
                                                else
                                                {
                                                    valueTypeFunctionCounts.Add(raw_name, 1);
                                                }
                                            }
                                            else
                                            {
                                                if (referenceTypeFunctionCounts.ContainsKey(raw_name))
                                                {
                                                    referenceTypeFunctionCounts[raw_name]++;
                                                }
                                                else
                                                {
                                                    referenceTypeFunctionCounts.Add(raw_name, 1);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            returnTypeIsArray = false;
                                        }

                                        bool methodIsOverloadable;
                                        // A method counts as overloadable if it has no arguments,
                                        // or if its first parameter is optional. A method whose
                                        // first parameter is required marks its name as
                                        // non-overloadable for this type.
                                        if (nbrArgs == 0)
                                        {
                                            methodIsOverloadable = true;
                                        }
                                        else
                                        {
                                            if (parameters[0].IsOptional)
                                            {
                                                methodIsOverloadable = true;
                                            }
                                            else
                                            {
                                                methodIsOverloadable = false;
                                                opOverloadableMethodGroups ??= [];
                                                opOverloadableMethodGroups.Add(raw_name);
                                                if (overloadableMethodGroups != null && 
                                                    overloadableMethodGroups.TryGetValue(raw_name, out var methodGroup))
                                                {
                                                    methodGroup._g3860(); // This is in case the non-overloadable method is encountered after the overloadable one
                                                }
                                            }

                                            // Only methods with at least one argument reach the
                                            // inherited table _g205, keyed by raw name, which
                                            // TryConvertMethodCall searches.
                                            if (!_g198 || fullTypeName != "System.Convert" || !_g1000.Copyright_LorriVik_g1006(raw_name, "To")) // Those are accounted for elsewhere
                                            {
                                                if (_g205.TryGetValue(raw_name, out var list))
                                                {
                                                    list.Add(methodDef);
                                                }
                                                else
                                                {
                                                    _g205.Add(raw_name, [methodDef]);
                                                }
                                            }
                                        }

                                        if (methodIsOverloadable)
                                        {
                                            // Functions are dropped here when the first name test
                                            // passes, and Subs when the second passes; either way
                                            // they get no group.
                                            if (!functionHasReturnValue || !Copyright_LorriVik_g4531._g4542(raw_name))
                                            {
                                                if (functionHasReturnValue || !Copyright_LorriVik_g4531.Copyright_LorriVik_g4541(raw_name))
                                                {
                                                    overloadableMethodGroups ??= [];
                                                    // Only the first overloadable method of a name in
                                                    // this type creates a group; later overloads of that
                                                    // name add nothing.
                                                    if (!overloadableMethodGroups.ContainsKey(raw_name))
                                                    {
                                                        var methodGroup = new Copyright_LorriVik_g3856(raw_name, functionHasReturnValue,
                                                            fullTypeName, typeDef.HasGenericParameters ? typeDef.GenericParameters.Count : 0, boolIsStatic, returnTypeIsArray, functionHasGenericParameters);
                                                        overloadableMethodGroups.Add(raw_name, methodGroup);

                                                        if (opOverloadableMethodGroups != null && opOverloadableMethodGroups.Contains(raw_name))
                                                        {
                                                            methodGroup._g3860(); // This is in case an overloadable method is encountered after the non-overloadable one
                                                        }

                                                        // Groups are also added to the inherited _g254 under
                                                        // the raw name, so one name can have a group from
                                                        // each type that declares it.
                                                        if (_g254.TryGetValue(raw_name, out List<Copyright_LorriVik_g3856> methodGroupsForClass))
                                                        {
                                                            methodGroupsForClass.Add(methodGroup);
                                                        }
                                                        else
                                                        {
                                                            _g254.Add(raw_name, [methodGroup]);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        catch (Exception)
        {
        }

        // Add any public or protected constructors (with at least one parameter):
        if (!typeDef.IsInterface && !typeDef.IsEnum)
        {
            try
            {
                List<_g4897> methodsWithSharedName_constructor = [];

                // Copies the type's Methods collection into a list; this section does not use
                // _g622's method list.
                List<MethodDefinition> methodDefinitions = [.. typeDef.Methods.Cast<MethodDefinition>().Select(method => method)];
                for (var i = 0; i < methodDefinitions.Count; i++)
                {
                    // The inner catch skips just the constructor that failed and carries on with
                    // the rest.
                    try
                    {
                        if (methodDefinitions[i].IsConstructor)
                        {
                            if (methodDefinitions[i].IsPublic || methodDefinitions[i].IsFamily ||
                                methodDefinitions[i].IsFamilyOrAssembly)
                            {
                                Mono.Collections.Generic.Collection<ParameterDefinition> parameters = methodDefinitions[i].Parameters;
                                // Parameterless constructors are never recorded, so a type whose
                                // only accessible constructors take no arguments adds nothing
                                // here.
                                if (parameters.Count > 0) // There is already a default constructor available
                                {
                                    List<_g4908> argumentTypes = _g622._g715(parameters, null, typeGenericParameters, out int nbrMandatoryArgs,
                                        out bool isIndexer);
                                    // A constructor entry uses the type name as both its name and
                                    // its return type, has no return value and no default value,
                                    // and counts as never protected or abstract, even for a
                                    // protected constructor.
                                    _g4897 methodDef = new(_g467.Methods, typeName, typeName, false, methodDefinitions[i].IsStatic,
                                        typeName, fullTypeName, genericParameterCount, false, false, "", "", argumentTypes, nbrMandatoryArgs, null,
                                        false, _g198, false, false);

                                    methodDef._g182(methodsWithSharedName_constructor);
                                    methodsWithSharedName_constructor.Add(methodDef);

                                    // Constructors are grouped under the short type name in the
                                    // inherited dictionary, and TryConvertConstructorCall looks
                                    // them up by qualifier. A type name already present from
                                    // another type shares the same list.
                                    if (Copyright_LorriVik_g206.TryGetValue(typeName, out var list))
                                    {
                                        list.Add(methodDef);
                                    }
                                    else
                                    {
                                        Copyright_LorriVik_g206.Add(typeName, [methodDef]);
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        // Add any public or protected fields:
        if (!typeDef.IsInterface)
        {
            try
            {
                foreach (FieldDefinition fieldDef in _g622._g700(typeDef))
                {
                    // Cecil sets special-name on some compiler-made fields, such as an enum's
                    // value__ field; these are skipped.
                    if (!fieldDef.IsSpecialName)
                    {
                        if (fieldDef.IsPublic || fieldDef.IsFamily || fieldDef.IsFamilyOrAssembly)
                        {
                            if (_g198 || !Copyright_LorriVik_g186._g239(fieldDef.Name))
                            {
                                string raw_field_name;
                                if (_g2792.Copyright_LorriVik_g2821(fieldDef.Name) ||
                                    _g2792._g2822(fieldDef.Name))
                                {
                                    raw_field_name = "@" + fieldDef.Name;
                                }
                                else
                                {
                                    raw_field_name = fieldDef.Name;
                                }

                                // Unlike properties and methods, fields are counted before the
                                // protected test, so protected fields add to the counts too.
                                if (fieldDef.FieldType.IsValueType)
                                {
                                    if (valueTypeMemberCounts.ContainsKey(raw_field_name))
                                    {
                                        valueTypeMemberCounts[raw_field_name]++;
                                    }
                                    else
                                    {
                                        valueTypeMemberCounts.Add(raw_field_name, 1);
                                    }
                                }
                                else
                                {
                                    if (referenceTypeMemberCounts.ContainsKey(raw_field_name))
                                    {
                                        referenceTypeMemberCounts[raw_field_name]++;
                                    }
                                    else
                                    {
                                        referenceTypeMemberCounts.Add(raw_field_name, 1);
                                    }
                                }

                                var boolIsStatic = fieldDef.IsStatic;
                                _g622.Copyright_LorriVik_g686(fieldDef.FieldType, out string fieldType, out string visualCppFieldType, out string visualCppFieldPtrSuffix);
                                var isProtected = fieldDef.IsFamily;
                                if (boolIsStatic)
                                {
                                    // Static fields are recorded on the type record with the same
                                    // _internal/no choice used for properties and methods.
                                    typeInfo._g310(raw_field_name, visualCppFieldPtrSuffix, _g198 ? Copyright_LorriVik_g466._internal : Copyright_LorriVik_g466.no);
                                }
                                // The default value comes from _g622._g689 on the field type,
                                // paired with -1, in the same way as for properties.
                                _g882 defVal = new(_g622._g689(fieldDef.FieldType, typeDef), -1);
                                _g4897 fieldDef_a = new(_g467.Fields, raw_field_name, fieldType, isProtected,
                                    boolIsStatic, typeName, fullTypeName, genericParameterCount, false, false, visualCppFieldType, visualCppFieldPtrSuffix, null, 0,
                                    defVal, false, _g198, false, false);
                                // Runs for protected fields too; the same-name call, _g219 and the
                                // fields table below are for non-protected fields only.
                                _g220(typeName, fieldDef_a);
                                if (!isProtected)
                                {
                                    if (declaringClassHasMemberWithSameName)
                                    {
                                        Copyright_LorriVik_g256(raw_field_name, typeName, typeDef.Namespace, 
                                            visualCppFieldPtrSuffix.Length > 0);
                                    }
                                    _g219(fieldDef_a);
                                    // While _g198 is set, fields of System.String are left out of
                                    // the fields table but still go through _g219 above.
                                    if (!_g198 || fullTypeName != "System.String")
                                    {
                                        if (fieldsByName.TryGetValue(raw_field_name, out List<_g4897> list))
                                        {
                                            list.Add(fieldDef_a);
                                        }
                                        else
                                        {
                                            fieldsByName.Add(raw_field_name, [fieldDef_a]);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }
    }

    /// <summary>
    /// Passes the code to every recorded indexer in the order they were recorded. Each may rewrite
    /// code in place, so later indexers see earlier rewrites. With no indexers recorded, for
    /// example when every type was read with _g198 set, code is left as it is.
    /// </summary>
    public void ConvertIndexedPropertyAccesses(ref string code, bool isStatement, string qualifier)
    {
        for (var i = 0; i < indexedProperties.Count; i++)
        {
            indexedProperties[i]._g3855(ref code, isStatement, qualifier, _g198);
        }
    }

    /// <summary>
    /// Finds the constructors stored under qualifier, which must be the short type name, and offers
    /// the call to each in turn. The first one that accepts returns true; an unknown type, or no
    /// accepting constructor, returns false. The handled flag is passed by ref so that a candidate
    /// can set it even while returning false.
    /// </summary>
    public bool TryConvertConstructorCall(ref string code, StringBuilder output, List<string> tokens, int nestingLevel, bool isStatement, string qualifier, string memberName, int position, ref bool handled, bool isAssignment, _g4909._g4910 context)
    {
        List<_g4897> list;
        if (Copyright_LorriVik_g206.TryGetValue(qualifier, out list))
        {
            foreach (_g4897 constructor in list)
            {
                // Computed again for each candidate, because code is passed by ref and an earlier
                // candidate may have changed it.
                var callPosition = _g1000._g1013(code, qualifier, position);
                if (constructor._g4904(ref code, callPosition, memberName, position,
                    output, tokens, nestingLevel, ref handled, isAssignment, context))
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Searches the inherited _g205 by memberName and returns on the first method that accepts the
    /// call. This class adds to that table only non-protected methods with at least one argument,
    /// so a method with no arguments is not found through this path unless other code adds it.
    /// </summary>
    public bool TryConvertMethodCall(ref string code, StringBuilder output, List<string> tokens, int nestingLevel, bool isStatement, string qualifier, string memberName, int position, ref bool handled, bool isAssignment, _g4909._g4910 context)
    {
        List<_g4897> list;
        if (_g205.TryGetValue(memberName, out list))
        {
            foreach (_g4897 method in list)
            {
                if (method._g4905(ref code, position, qualifier, isStatement, output, tokens, nestingLevel, _g198,
                    ref handled, isAssignment, context))
                {
                    return true;
                }
            }
        }
        return false;
    }
}
