/*
 * Reads the public types of an assembly loaded through Mono.Cecil and builds lookup tables of
 * their methods, constructors, properties, fields, events, delegates and interfaces. It then uses
 * those tables to recognise member uses in code text and rewrite them. Two passes run in order.
 * The type pass registers each type with the base class and records delegates, events and nested
 * types. The member pass, which asks _g208 for each type's action object and skips types without
 * one, fills the name-keyed and type-keyed dictionaries. The query and rewrite methods only read
 * those dictionaries, and many decisions branch on the inherited _g195 flag.
 */
using Mono.Cecil;
using Mono.Collections.Generic;

using System;
using System.Text;
using System.Collections.Generic;

/// <summary>
/// The assembly (_g194), the flags _g195 and _g197, the name filter _g182, the event registry _g190
/// and the per-type action objects from _g208 all come from the base class. _g173, _g174 and _g175
/// override base members, so the base code reaches these tables through them.
/// </summary>
internal class _g4199 : Copyright_LorriVik_g221
{
	/// <summary>
	/// Filled only with fields that are not IsFamily, and not with fields of System.String when
	/// _g195 is set. _g4227 reads it to rewrite field uses; overloads are not an issue, but
	/// same-named fields of different types share one list.
	/// </summary>
	private Dictionary<string, List<CSharpToCPlusConverter._g4383>> _fieldsByName = new Dictionary<string, List<CSharpToCPlusConverter._g4383>>(); // field name, List of field objects
	/// <summary>
	/// Filled with the same exclusions as fields: no IsFamily accessors, and no System.String
	/// properties when _g195 is set. _g4228 reads it and tries the candidates in insertion order.
	/// </summary>
	private Dictionary<string, List<CSharpToCPlusConverter._g4383>> _propertiesByName = new Dictionary<string, List<CSharpToCPlusConverter._g4383>>(); // property name, List of property objects
	/// <summary>
	/// Unlike the member index and the counters, ToString is kept here. Protected (IsFamily)
	/// methods never reach this table, and the return-value rewrite method walks its lists in
	/// insertion order.
	/// </summary>
	private Dictionary<string, List<CSharpToCPlusConverter._g4383>> _methodsWithReturnValue = new Dictionary<string, List<CSharpToCPlusConverter._g4383>>(); // Method Name, List of Method objects with a return value
	/// <summary>
	/// Properties and fields share these counters, so a property and a field with the same name add
	/// to one total. For example, two types that each expose a public int Count property give Count
	/// a total of 2. Properties count only when not IsFamily; fields count even when protected.
	/// </summary>
	private Dictionary<string, int> _valueTypeMemberCounts = new Dictionary<string, int>(); // property or field name, count of value type members
	private Dictionary<string, int> _nonValueTypeMemberCounts = new Dictionary<string, int>(); // property or field name, count of non-value type members
	/// <summary>
	/// A method counts only if it is not void, not IsFamily and not named ToString. The counters
	/// are keyed by the possibly @-prefixed name.
	/// </summary>
	private Dictionary<string, int> _valueTypeMethodCounts = new Dictionary<string, int>(); // method name, count of value type methods with a return value
	private Dictionary<string, int> _nonValueTypeMethodCounts = new Dictionary<string, int>(); // method name, count of non-value type methods with a return value
	/// <summary>
	/// Built in AddTypeInformation for classes and interfaces. Same-named events of different types
	/// end up in one list, in the order the types were scanned.
	/// </summary>
	private Dictionary<string, List<_g715>> _eventsByName = new Dictionary<string, List<_g715>>(); // Event Name, Event Objects
	/// <summary>
	/// Filled at the end of ExtractMembers, only for interfaces extracted directly and never for
	/// inherited ones. The three interface queries pass this table whole to _g4365.
	/// </summary>
	private Dictionary<string, List<CSharpToCPlusConverter._g4148>> _interfacesByType = new Dictionary<string, List<CSharpToCPlusConverter._g4148>>(); // Type Name, List of Interface Objects
	/// <summary>
	/// Only methods that take at least one argument are recorded. Overloads accumulate in metadata
	/// order, and _g4180 tries them in that order.
	/// </summary>
	private Dictionary<string, List<CSharpToCPlusConverter._g4239>> _methodParameterLookups = new Dictionary<string, List<CSharpToCPlusConverter._g4239>>(); // Method Name, List of appropriate ParameterLookup class objects
	/// <summary>
	/// Keyed by the type's full name as given to ExtractMembers. Parameterless constructors and
	/// private or internal ones are left out.
	/// </summary>
	private Dictionary<string, List<CSharpToCPlusConverter._g4239>> _constructorParameterLookups = new Dictionary<string, List<CSharpToCPlusConverter._g4239>>(); // Class Name, List of appropriate ParameterLookup class objects
	/// <summary>
	/// Keys are the full names passed in by AddTypeInformation. Every reader passes the requested
	/// name through _g3502._g3553 before using it as a key.
	/// </summary>
	private readonly Dictionary<string, List<CSharpToCPlusConverter._g4134>> _delegateTypes = new Dictionary<string, List<CSharpToCPlusConverter._g4134>>(); // type name, delegate data
	/// <summary>
	/// Holds the _g262 value of every delegate record added. _g4230 tests membership with an exact,
	/// case-sensitive match.
	/// </summary>
	private readonly HashSet<string> _delegateTypeNames = new HashSet<string>(); // type name
	/// <summary>
	/// Index searched by FindMember. Each name maps to all same-named records of every kind and
	/// every type, overloads included, and FindMember returns the first one that passes its checks,
	/// so insertion order decides ties.
	/// </summary>
	private readonly Dictionary<string, List<CSharpToCPlusConverter._g4383>> _membersByName = new Dictionary<string, List<CSharpToCPlusConverter._g4383>>();// member name
	/// <summary>
	/// Maps each type name to its records keyed by _g4385. AddField keeps only the first record
	/// under each key, and _g174 walks these maps per type.
	/// </summary>
	private readonly Dictionary<string, Dictionary<string, CSharpToCPlusConverter._g4383>> _fieldsByType = new Dictionary<string, Dictionary<string, CSharpToCPlusConverter._g4383>>();
	/// <summary>
	/// Same shape as _fieldsByType, filled by AddProperty. Abstract properties are never stored,
	/// and _g4237 tests membership here.
	/// </summary>
	private readonly Dictionary<string, Dictionary<string, CSharpToCPlusConverter._g4383>> _propertiesByType = new Dictionary<string, Dictionary<string, CSharpToCPlusConverter._g4383>>();
	/// <summary>
	/// Per-type list of methods with every overload kept. Abstract methods are left out by
	/// AddTypeMethod; protected ones are included.
	/// </summary>
	private readonly Dictionary<string, List<CSharpToCPlusConverter._g4383>> _methodsByType = new Dictionary<string, List<CSharpToCPlusConverter._g4383>>();

	/// <summary>
	/// Both constructors only pass through to the base class; the second one returns the base's
	/// outcome in result.
	/// </summary>
	public _g4199(string name) : base(name) { }
	public _g4199(string name, bool option, out bool result) : base(name, option, out result) { }

	/// <summary>
	/// Returns the number of non-protected properties plus fields with this name whose declared
	/// type is a value type. A name never seen gives 0, and the Dictionary default comparer makes
	/// the lookup case-sensitive.
	/// </summary>
	public int _g4215(string name)
	{
		if (_valueTypeMemberCounts.ContainsKey(name))
		{
			return _valueTypeMemberCounts[name];
		}
		return 0;
	}

	/// <summary>
	/// Counterpart of _g4215 for members whose type is not a value type. An unknown name likewise
	/// gives 0.
	/// </summary>
	public int Copyright_LorriVik_g4216(string name)
	{
		if (_nonValueTypeMemberCounts.ContainsKey(name))
		{
			return _nonValueTypeMemberCounts[name];
		}
		return 0;
	}

	/// <summary>
	/// Number of non-void, non-protected methods other than ToString with this name whose return
	/// type is a value type, or 0 if there are none.
	/// </summary>
	public int _g4217(string name)
	{
		if (_valueTypeMethodCounts.ContainsKey(name))
		{
			return _valueTypeMethodCounts[name];
		}
		return 0;
	}

	/// <summary>
	/// Counterpart of _g4217 for methods whose return type is not a value type. Overloads each add
	/// one, so three overloads returning string give 3.
	/// </summary>
	public int _g4218(string name)
	{
		if (_nonValueTypeMethodCounts.ContainsKey(name))
		{
			return _nonValueTypeMethodCounts[name];
		}
		return 0;
	}

    /// <summary>
    /// Like _g4219 and _g4220 below, this only forwards to _g4365 with _interfacesByType. The
    /// answers therefore reflect only interfaces that the member pass has already recorded.
    /// </summary>
    public bool _g1444(string name, int genericCount)
    {
        return CSharpToCPlusConverter._g4365._g4367(name, genericCount, _interfacesByType);
    }

    /// <summary>
    /// Passes false as the helper's first argument. How convertedName and convertedArgumentName get
    /// filled is decided entirely inside _g4365._g4219.
    /// </summary>
    public bool _g4219(string memberName, string className, int genericCount, string text, int position, List<string> arguments, string identifier, out string convertedName, out string convertedArgumentName, bool flag)
    {
        return CSharpToCPlusConverter._g4365._g4219(false, memberName, className, genericCount, text, position, arguments, identifier, out convertedName, out convertedArgumentName, flag, _interfacesByType);
    }

    /// <summary>
    /// Same forwarding with false as the first argument; convertedName comes back from the helper
    /// unchanged.
    /// </summary>
    public bool _g4220(string memberName, string className, int genericCount, out string convertedName, bool flag)
    {
        return CSharpToCPlusConverter._g4365._g4220(false, memberName, className, genericCount, out convertedName, flag, _interfacesByType);
    }

	// This gets the containing Class names
	public void Copyright_LorriVik_g4221()
	{
		// Errors are caught at two levels. A failure on one type is reported and the loop moves on
		// to the next type, while a failure outside the loop, such as in _g667, ends the scan.
		// Either message appears only when both _g195 and Options._g1588._g1592 are false.
		try
		{
            // With no assembly, nothing is recorded. This return also skips the _g192 update at
            // the end of the method.
            if (_g194 == null)
				return;

            TypeDefinition[] typeDefinitions = DotNetReflection._g667(_g194);
            foreach (TypeDefinition typeDefinition in typeDefinitions)
            {
                // Tested before each type. Once App._g79 is true the scan stops at once: types
                // handled earlier stay recorded, and _g192 is not set.
                if (App._g79)
                    return;

                // Non-public top-level types are never registered, so their names are never
                // converted.
                if (typeDefinition.IsNotPublic)
                    continue;

                try
                {
                    // The _g182._g220 name filter applies only when _g195 is false. With _g195
                    // set, every public type passes this check.
                    if (!_g195)
                    {
                        if (_g182._g220(typeDefinition.Name))
                            continue;
                    }
                    string fullTypeName, fullConvertedTypeName;
                    DotNetReflection._g653(typeDefinition, out fullTypeName, out fullConvertedTypeName);
                    // An empty converted name stops the type before any registration with the base
                    // or with the registries below.
                    if (fullConvertedTypeName.Length == 0)
                        continue;

                    int genericParameterCount;
                    // A generic definition such as Dictionary`2 gives 2. Generic instances and
                    // non-generic types give 0.
                    if (typeDefinition.IsGenericInstance)
                        genericParameterCount = 0;
                    else if (typeDefinition.HasGenericParameters)
                        genericParameterCount = typeDefinition.GenericParameters.Count;
                    else
                        genericParameterCount = 0;
                    // The type is registered with the base class before AddTypeInformation runs.
                    // Enums pass null where other types pass the _g664 result.
                    Copyright_LorriVik_g206(typeDefinition, fullConvertedTypeName, fullTypeName, genericParameterCount, typeDefinition.BaseType, typeDefinition.IsEnum ? null : DotNetReflection._g664(typeDefinition));

                    AddTypeInformation(typeDefinition, fullTypeName, fullConvertedTypeName, genericParameterCount);

                    string containerName, classNameOnly;
                    // Splits the converted name using the namespace of the defining type. For
                    // namespace System.Collections.Generic and the name
                    // System.Collections.Generic.List, the container is System.Collections.Generic
                    // and the class is List; the +1 skips the dot. With no defining type or no
                    // namespace, the container is empty and the whole name is the class.
                    TypeDefinition definingType = DotNetReflection.Copyright_LorriVik_g666(typeDefinition);
                    if (definingType != null)
                    {
                        if (definingType.Namespace != null && definingType.Namespace.Length > 0)
                        {
                            containerName = definingType.Namespace;
                            classNameOnly = fullConvertedTypeName.Substring(containerName.Length + 1);
                        }
                        else
                        {
                            containerName = "";
                            classNameOnly = fullConvertedTypeName;
                        }
                    }
                    else
                    {
                        containerName = "";
                        classNameOnly = fullConvertedTypeName;
                    }

                    // The same container/class pair is always given to _g443 with this assembly's
                    // name. It then goes to one of two further registries chosen by _g195, and
                    // both of those receive the enum flag.
                    _g443._g469(containerName, classNameOnly, Copyright_LorriVik_g196);
                    if (_g195)
                        Copyright_LorriVik_g1596._g1604(containerName, classNameOnly, typeDefinition.IsEnum);
                    else
                    {
                        _g1095._g1124(containerName, "", classNameOnly, "", "", typeDefinition.IsEnum, null);
                    }
                }
                catch (Exception ex)
                {
                    // The message names the assembly and the failing type. After it, the loop
                    // continues with the next type.
                    string msg = "Could not extract types for " + Copyright_LorriVik_g196 + " / Type Failed: " + typeDefinition.FullName + " / Exception: " + ex.Message;
                    if (!_g195 && !Options._g1588._g1592)
                        _g3920._g3945(msg);
                }
            }
		}
		catch (Exception ex)
		{
			string msg = "Could not extract types for " + Copyright_LorriVik_g196 + ".  Exception: " + ex.Message;
            if (!_g195 && !Options._g1588._g1592)
                _g3920._g3945(msg);
		}

		// Set whenever _g195 is on and neither early return was taken, even if every type failed
		// inside the catches.
		if (_g195)
			_g192 = true;
	}

	/// <summary>
	/// Member pass. It applies the same filters as the type pass (public, name filter, non-empty
	/// converted name, the App._g79 stop) and then extracts members for each type that _g208
	/// returns an action object for. Failures are handled per type and for the whole scan, exactly
	/// as in the type pass.
	/// </summary>
	public void _g4222()
	{
		try
		{
            if (_g194 == null)
				return;

            TypeDefinition[] typeDefinitions = DotNetReflection._g667(_g194);
            foreach (TypeDefinition typeDefinition in typeDefinitions)
            {
                if (App._g79)
                    return;

                if (typeDefinition.IsNotPublic)
                    continue;

                try
                {
                    if (!_g195)
                    {
                        if (_g182._g220(typeDefinition.Name))
                            continue;
                    }
                    string fullTypeName, fullConvertedTypeName;
                    DotNetReflection._g653(typeDefinition, out fullTypeName, out fullConvertedTypeName);
                    if (fullConvertedTypeName.Length == 0)
                        continue;


                    // Only a generic definition passes its own generic parameters to
                    // ExtractMembers. Generic instances and non-generic types pass null and 0.
                    Collection<GenericParameter> genericParameters;
                    int genericParameterCount;
                    if (typeDefinition.IsGenericInstance)
                    {
                        genericParameters = null;
                        genericParameterCount = 0;
                    }
                    else if (typeDefinition.HasGenericParameters)
                    {
                        genericParameters = typeDefinition.GenericParameters;
                        genericParameterCount = genericParameters.Count;
                    }
                    else
                    {
                        genericParameters = null;
                        genericParameterCount = 0;
                    }

                    _g260 currentTypeActions = _g208(fullConvertedTypeName, genericParameterCount);
                    // When _g208 gives no action object for this converted name and count, the
                    // type contributes no members at all.
                    if (currentTypeActions == null)
                        continue;

                    string fullNameBeforeGenericsProcessing, fullConvertedNameBeforeGenericsProcessing;
                    // When _g197 is on and _g645 yields names from before generics processing, the
                    // type is also registered under those names and its members are extracted a
                    // second time under them. Lookups by either form of the name then succeed.
                    if (_g197 && DotNetReflection._g645(typeDefinition, fullTypeName, fullConvertedTypeName, out fullNameBeforeGenericsProcessing, out fullConvertedNameBeforeGenericsProcessing))
                    {
                        if (typeDefinition.HasGenericParameters)
                            Copyright_LorriVik_g206(typeDefinition, fullConvertedNameBeforeGenericsProcessing, fullNameBeforeGenericsProcessing, typeDefinition.GenericParameters.Count, null, null);
                        else
                            Copyright_LorriVik_g206(typeDefinition, fullConvertedNameBeforeGenericsProcessing, fullNameBeforeGenericsProcessing, 0, null, null);

                        ExtractMembers(typeDefinition, currentTypeActions, fullNameBeforeGenericsProcessing, fullConvertedNameBeforeGenericsProcessing, genericParameters, genericParameterCount, false);
                    }

                    // Always runs, so every extracted type is recorded under its normal names even
                    // when the pre-generics pass above also ran.
                    ExtractMembers(typeDefinition, currentTypeActions, fullTypeName, fullConvertedTypeName, genericParameters, genericParameterCount, false);

                    // the members of the implemented interfaces are also recorded for this interface
                    if (typeDefinition.IsInterface)
                    {
                        // Each base interface is resolved through Cecil. One that cannot be
                        // resolved, or that throws, is skipped silently. Passing true stops the
                        // base's own interface summary from being stored under this interface's
                        // name.
                        Mono.Collections.Generic.Collection<InterfaceImplementation> interfaceImpls = DotNetReflection._g663(typeDefinition);
                        foreach (InterfaceImplementation interfaceImpl in interfaceImpls)
                        {
                            try
                            {
                                TypeDefinition implementaion = interfaceImpl.InterfaceType.Resolve();
                                if (implementaion != null)
                                    ExtractMembers(implementaion, currentTypeActions, fullTypeName, fullConvertedTypeName, genericParameters, genericParameterCount, true);
                            }
                            catch { }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Reports the single failing type and lets the loop go on. The message is
                    // suppressed under the same two flags as in the type pass.
                    string msg = "Could not extract members for " + Copyright_LorriVik_g196 + " / Type Failed: " + typeDefinition.FullName + " / Exception: " + ex.Message;
                    if (!_g195 && !Options._g1588._g1592)
                        _g3920._g3945(msg);
                }
            }
		}
		catch (Exception ex)
		{
			string msg = "Could not extract members for " + Copyright_LorriVik_g196 + ".  Exception: " + ex.Message;
            if (!_g195 && !Options._g1588._g1592)
                _g3920._g3945(msg);
		}
	}

	/// <summary>
	/// Registers the type with the base under its converted and original names: enums through
	/// _g217, non-primitive structs through _g215, and classes and interfaces through _g224. For
	/// classes it also lists public nested type names. For classes and interfaces it records
	/// accessible events. The delegate block at the end runs whatever branch was taken.
	/// </summary>
	private void AddTypeInformation(TypeDefinition typeDefinition, string fullTypeName, string fullConvertedTypeName, int genericParameterCount)
	{
		if (typeDefinition.IsEnum)
			_g217(fullConvertedTypeName, fullTypeName);//<--- add enum type (converted name on left)
		else if (typeDefinition.IsValueType)
        {
            // Primitive value types, such as Int32, are not registered as value types here and get
            // no _g212 call.
            if (!typeDefinition.IsPrimitive)
            {
                _g215(fullConvertedTypeName, fullTypeName);//<--- add value type (converted name on left)
                _g212(typeDefinition, fullTypeName, fullConvertedTypeName);
            }
        }
        else if (typeDefinition.IsInterface || typeDefinition.IsClass)
        {
            // With _g195 set, System.String skips this whole branch, including nested types and
            // events.
            if (!_g195 || fullConvertedTypeName != "System.String")
            {
                _g224(fullConvertedTypeName, fullTypeName);//<--- add Class/Interface type
                _g212(typeDefinition, fullTypeName, fullConvertedTypeName);

                // nested types
                if (typeDefinition.IsClass)
                {
                    Mono.Collections.Generic.Collection<TypeDefinition> nestedTypes = typeDefinition.NestedTypes;
                    if (nestedTypes != null)
                    {
                        _g260 currentTypeActions;
                        // The caller already set the count to 0 for generic instances and
                        // non-generic types, so all three branches ask _g208 with the same value.
                        if (typeDefinition.IsGenericInstance)
                            currentTypeActions = _g208(fullConvertedTypeName, genericParameterCount);
                        else if (typeDefinition.HasGenericParameters)
                            currentTypeActions = _g208(fullConvertedTypeName, genericParameterCount);
                        else
                            currentTypeActions = _g208(fullConvertedTypeName, 0);
                        if (currentTypeActions != null)//null if previously analyzed
                        {
                            foreach (TypeDefinition nestedTypeDef in nestedTypes)
                            {
                                // Nested types are added by simple name, not full name, and only
                                // when they are neither not-public nor nested-private.
                                if (!nestedTypeDef.IsNotPublic && !nestedTypeDef.IsNestedPrivate)
                                    currentTypeActions._g270(nestedTypeDef.Name);
                            }
                        }
                    }
                }

                // Event details
                List<EventDefinition> eventDefinitions = DotNetReflection._g662(typeDefinition);
                if (eventDefinitions != null && eventDefinitions.Count > 0)
                {
                    foreach (EventDefinition eventDefinition in eventDefinitions)
                    {
                        // An event is kept when it has no add accessor, or when its add accessor
                        // is public, protected or protected internal.
                        if (eventDefinition.AddMethod == null || eventDefinition.AddMethod.IsPublic || eventDefinition.AddMethod.IsFamily || eventDefinition.AddMethod.IsFamilyOrAssembly)
                        {
                            string delegateName, delegateNameWithoutGenericNotation, delegateNamespace;
                            DotNetReflection._g647(eventDefinition.EventType, out delegateName, out delegateNameWithoutGenericNotation, out delegateNamespace);
                            // Each event record is stored twice: with the base under the original
                            // type name through _g205, and in _eventsByName by event name, where
                            // events of different types share a list.
                            _g715 e = new _g715(eventDefinition.Name, fullConvertedTypeName, delegateName, delegateNameWithoutGenericNotation);
                            _g205(fullTypeName, e);
                            List<_g715> eventList;
                            if (_eventsByName.TryGetValue(eventDefinition.Name, out eventList))
                                eventList.Add(e);
                            else
                                _eventsByName.Add(eventDefinition.Name, new List<_g715>()
                                        { e });
                        }
                    }
                }
            }
        }

		// if this is a delegate, record the parameters and return type of its Invoke method
		if (DotNetReflection._g644(typeDefinition, fullTypeName))
		{
			// The first method named Invoke is used. A delegate-like type without one gets no
			// delegate record.
			MethodDefinition methodDefinition = null;
            foreach (MethodDefinition method in typeDefinition.Methods)
            {
                if (method.Name == "Invoke")
                {
                    methodDefinition = method;
                    break;
                }
            }

            if (methodDefinition != null)
			{
                List<_g4400> parameterLookups = new List<_g4400>();

                Mono.Collections.Generic.Collection<ParameterDefinition> parameters = methodDefinition.Parameters;
                // Unlike GetParameterLookups, this count skips only optional parameters and gives
                // params arrays no special treatment. For example, (int a, string b = null) gives
                // a parameter count of 2 and a minimum of 1.
                int minimumParameterCount = 0;
                // Compared by short name only. Any return type whose name is Void counts as no
                // return value.
                bool hasNonVoidReturnType = methodDefinition.ReturnType.Name != "Void";
                int parameterCount = parameters == null ? 0 : parameters.Count;

                if (parameters != null)
                {
                    foreach (ParameterDefinition param in parameters)
                    {
                        if (!param.IsOptional)
                            minimumParameterCount++;

                        string paramName, paramTypeConvertedNameComplete, parameterConvertedNameWithNamespace;
                        DotNetReflection._g647(param.ParameterType, out paramName, out paramTypeConvertedNameComplete, out parameterConvertedNameWithNamespace);
                        // Delegate parameters always get an empty default value, not-ref, not-out,
                        // an empty _g808 and no params flag, whatever the metadata says.
                        parameterLookups.Add(new _g4400(param.Name, CSharpToCPlusConverter._g4662._g4668(paramName), parameterConvertedNameWithNamespace, paramTypeConvertedNameComplete, "", false, false, new _g808(), false));
                    }
                }

				string genericDeclarations = "";
                // Builds the text of the delegate's own generic parameter list. Parameters T and
                // TResult give "<T, TResult>", and a count of 0 leaves an empty string. The comma
                // is added before every name after the first.
                if (genericParameterCount > 0)
                {
                    genericDeclarations += "<";
                    foreach (GenericParameter genericParameterType in typeDefinition.GenericParameters)
                    {
                        if (genericDeclarations != "<")
                            genericDeclarations += ", ";
                        genericDeclarations += genericParameterType.Name;
                    }
                    genericDeclarations += ">";
                }

				// Stored under the original full name. The converted name is carried inside the
				// record, and AddDelegateType adds it to _delegateTypeNames.
				AddDelegateType(fullTypeName, new CSharpToCPlusConverter._g4134(fullConvertedTypeName, genericParameterCount, hasNonVoidReturnType, genericDeclarations, parameterCount, minimumParameterCount, parameterLookups));
			}
		}
	}

	/// <summary>
	/// Records one type's members under typeName and convertedTypeName, in this order: methods,
	/// constructors, properties, fields, then the interface summary. For an inherited interface
	/// those names belong to the inheriting interface, not to typeDefinition. Enums contribute only
	/// fields, and interfaces skip constructors and fields.
	/// </summary>
	private void ExtractMembers(TypeDefinition typeDefinition, _g260 typeActions, string typeName, string convertedTypeName, Collection<GenericParameter> typeGenericParameters, int genericParameterCount, bool isImplementedInterface)
	{
        if (!typeDefinition.IsEnum)
        {
            // Methods
            List<MethodDefinition> methodDefinitions = DotNetReflection._g660(typeDefinition);
            // Both lists are fresh for each call, so the _g4170 calls after the loop see only this
            // type's records.
            List<CSharpToCPlusConverter._g4239> currentMethodList = new List<CSharpToCPlusConverter._g4239>();
            List<CSharpToCPlusConverter._g4383> currentExtensionMethodList = new List<CSharpToCPlusConverter._g4383>();
            for (int i = 0; i < methodDefinitions.Count; i++)
            {
                // Only public, protected and protected internal methods go further; private and
                // internal ones are ignored.
                if (methodDefinitions[i].IsPublic || methodDefinitions[i].IsFamily || methodDefinitions[i].IsFamilyOrAssembly)
                {
                    // Constructors (handled in their own pass below), special-name methods such as
                    // accessors and operators, and names rejected by _g182._g220 are skipped.
                    if (!methodDefinitions[i].IsConstructor && !_g182._g220(methodDefinitions[i].Name) && !methodDefinitions[i].IsSpecialName)
                    {
                        // Names matched by _g1563._g1574 are dropped, with one exception:
                        // Convert.ToString is kept when _g195 is set.
                        if (!_g1563._g1574(methodDefinitions[i].Name) || (_g195 && convertedTypeName == "System.Convert" && methodDefinitions[i].Name == "ToString"))
                        {
                            string methodName;
                            // A name accepted by either _g2936 check gets the C# @ identifier
                            // prefix. That prefixed name is the key in every table below.
                            if (Copyright_LorriVik_g2936._g2965(methodDefinitions[i].Name) || Copyright_LorriVik_g2936.Copyright_LorriVik_g2966(methodDefinitions[i].Name))
                                methodName = "@" + methodDefinitions[i].Name;
                            else
                                methodName = methodDefinitions[i].Name;

                            // With _g195 set, System.Math methods accepted by _g3739._g3847 are
                            // left out entirely.
                            if (!_g195 || convertedTypeName != "System.Math" || !_g3739._g3847(methodName))
                            {
                                bool isFamily = methodDefinitions[i].IsFamily;
                                // Void is detected by the short return type name. Void methods get
                                // empty return type strings and no symbol matching.
                                bool hasNonVoidReturnType = methodDefinitions[i].ReturnType.Name != "Void";
                                string returnArrayType, returnTypeWithGenericNotation, returnConvertedComplete;
                                if (hasNonVoidReturnType)
                                {
                                    DotNetReflection._g647(methodDefinitions[i].ReturnType, out returnArrayType, out returnTypeWithGenericNotation, out returnConvertedComplete);
                                }
                                else
                                {
                                    returnArrayType = "";
                                    returnTypeWithGenericNotation = "";
                                    returnConvertedComplete = "";
                                }
                                Collection<ParameterDefinition> parameters = methodDefinitions[i].Parameters;
                                Collection<GenericParameter> genericParameters = methodDefinitions[i].GenericParameters;

                                _g808 returnSymbolMatches = null;
                                // Return symbol matching is computed only for non-void methods. It
                                // is based on both the type's and the method's generic parameters,
                                // and void methods keep null.
                                if (hasNonVoidReturnType)
                                    returnSymbolMatches = Copyright_LorriVik_g4161._g4162.Copyright_LorriVik_g171(typeGenericParameters, genericParameters, returnArrayType, returnTypeWithGenericNotation, returnConvertedComplete);

                                int minimumRequiredParameterCount;
                                bool containsParams;
                                // Also yields the number of required arguments and whether a
                                // params array is present; both feed the records built below.
                                List<_g4400> parameterLookups = GetParameterLookups(parameters, genericParameters, typeGenericParameters, out minimumRequiredParameterCount, out containsParams);

                                CSharpToCPlusConverter._g4383 newMethod = new CSharpToCPlusConverter._g4383(Copyright_LorriVik_g321.Methods, methodName, returnArrayType, isFamily, methodDefinitions[i].IsStatic, convertedTypeName, genericParameterCount, false, false, returnTypeWithGenericNotation, returnConvertedComplete, parameterLookups, minimumRequiredParameterCount, returnSymbolMatches, hasNonVoidReturnType, _g195, methodDefinitions[i].IsAbstract);
                                // Every accepted method goes into the per-type list, protected
                                // ones included, though AddTypeMethod drops abstract ones. The
                                // steps after this run only for methods that are not IsFamily;
                                // protected internal methods are not IsFamily and pass.
                                AddTypeMethod(typeName, newMethod, methodDefinitions[i].IsAbstract);
                                if (!isFamily)
                                {
                                    // ToString is kept out of the member index and the return-type
                                    // counters, but it still reaches _methodsWithReturnValue
                                    // below.
                                    if (hasNonVoidReturnType && methodName != "ToString")
                                    {
                                        AddMember(newMethod);
                                        if (methodDefinitions[i].ReturnType.IsValueType)
                                        {
                                            if (_valueTypeMethodCounts.ContainsKey(methodName))
                                                _valueTypeMethodCounts[methodName]++;
                                            else
                                                _valueTypeMethodCounts.Add(methodName, 1);
                                        }
                                        else
                                        {
                                            if (_nonValueTypeMethodCounts.ContainsKey(methodName))
                                                _nonValueTypeMethodCounts[methodName]++;
                                            else
                                                _nonValueTypeMethodCounts.Add(methodName, 1);
                                        }
                                    }
                                    // Registered with the type's action object only when the new
                                    // record's flag tested here is set. The definition kind passed
                                    // along follows _g195.
                                    if (newMethod.Copyright_LorriVik_g4386)
                                        typeActions.Copyright_LorriVik_g271(methodName, hasNonVoidReturnType, newMethod.Copyright_LorriVik_g691, minimumRequiredParameterCount, returnConvertedComplete, _g195 ? _g320.ContainingClassMemberDefinition : _g320.DotNetMemberDefinition);

                                    bool isArrayReturnType;
                                    if (hasNonVoidReturnType)
                                    {
                                        isArrayReturnType = methodDefinitions[i].ReturnType.IsArray;
                                        List<CSharpToCPlusConverter._g4383> methodList;
                                        if (_methodsWithReturnValue.TryGetValue(methodName, out methodList))
                                        {
                                            methodList.Add(newMethod);

                                        }
                                        else
                                        {
                                            _methodsWithReturnValue.Add(methodName, new List<CSharpToCPlusConverter._g4383>()
                                        { newMethod });
                                        }

                                        // Only non-void methods that take arguments feed the
                                        // second _g4170 call after the loop.
                                        if (parameters.Count > 0)
                                            currentExtensionMethodList.Add(newMethod);
                                    }
                                    else
                                        isArrayReturnType = false;

                                    // Parameter lookups are built for void and non-void methods
                                    // alike, provided the method takes at least one argument.
                                    if (parameters.Count > 0)
                                    {
                                        try
                                        {
                                            // With _g195 set, Convert methods whose names pass
                                            // _g933._g937 against "To" get no parameter lookup.
                                            // The continue skips only this last step, because the
                                            // other tables were already filled above.
                                            if (_g195 && convertedTypeName == "System.Convert" && _g933._g937(methodName, "To"))
                                                continue;

                                            // The generic count here is read from typeDefinition
                                            // itself. For an inherited interface that is the base
                                            // interface's count, not genericParameterCount.
                                            CSharpToCPlusConverter._g4239 p = new CSharpToCPlusConverter._g4239(methodName, typeName, convertedTypeName, typeDefinition.HasGenericParameters ? typeDefinition.GenericParameters.Count : 0, hasNonVoidReturnType, methodDefinitions[i].IsStatic, isArrayReturnType, parameters.Count, minimumRequiredParameterCount, parameterLookups, containsParams);
                                            currentMethodList.Add(p);
                                            List<CSharpToCPlusConverter._g4239> parameterList;
                                            if (_methodParameterLookups.TryGetValue(methodName, out parameterList))
                                            {
                                                parameterList.Add(p);
                                            }
                                            else
                                            {
                                                _methodParameterLookups.Add(methodName, new List<CSharpToCPlusConverter._g4239>()
                                            { p });
                                            }
                                        }
                                        catch { }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Post-processes the lookups and the non-void records that take arguments, as gathered
            // for this type only.
            Copyright_LorriVik_g4161._g4162._g4170(currentMethodList);
            Copyright_LorriVik_g4161._g4162._g4170(currentExtensionMethodList);
        }

		// Constructors
		if (!typeDefinition.IsInterface && !typeDefinition.IsEnum)
		{
			try
            {
				// The method list is fetched again and filtered to constructors. Any exception
				// outside the per-constructor try leaves the constructor tables without this
				// type's remaining entries.
				List<MethodDefinition> methodDefinitions = DotNetReflection._g660(typeDefinition);
                List<CSharpToCPlusConverter._g4239> currentMethodList = new List<CSharpToCPlusConverter._g4239>();
                for (int i = 0; i < methodDefinitions.Count; i++)
                {
                    try
                    {
                        if (!methodDefinitions[i].IsConstructor)
                            continue;

                        // Same accessibility rule as for methods: public, protected or protected
                        // internal.
                        if (!methodDefinitions[i].IsPublic && !methodDefinitions[i].IsFamily && !methodDefinitions[i].IsFamilyOrAssembly)
                            continue;

                        Collection<ParameterDefinition> parameters = methodDefinitions[i].Parameters;

                        if (parameters.Count == 0)// only constructors with parameters are recorded
                            continue;

                        int minimumRequiredParameterCount;
                        bool containsParams;
                        List<_g4400> parameterLookups = GetParameterLookups(parameters, typeGenericParameters, null, out minimumRequiredParameterCount, out containsParams);
                        // Constructor records use the type name as both method name and owner, no
                        // return value, no array return, and static-ness from the metadata.
                        CSharpToCPlusConverter._g4239 p = new CSharpToCPlusConverter._g4239(typeName, typeName, convertedTypeName, typeDefinition.HasGenericParameters ? typeDefinition.GenericParameters.Count : 0, false, methodDefinitions[i].IsStatic, false, parameters.Count, minimumRequiredParameterCount, parameterLookups, containsParams);
                        currentMethodList.Add(p);
                        List<CSharpToCPlusConverter._g4239> parameterList;
                        if (_constructorParameterLookups.TryGetValue(typeName, out parameterList))
                        {
                            parameterList.Add(p);
                        }
                        else
                        {
                            _constructorParameterLookups.Add(typeName, new List<CSharpToCPlusConverter._g4239>()
                                { p });
                        }
                    }
                    catch { }
                }

                Copyright_LorriVik_g4161._g4162._g4170(currentMethodList);
            }
            catch { }
		}

		// Properties
        if (!typeDefinition.IsEnum)
        {
			// Properties named by _g665 are skipped only if they also take parameters (indexers).
			// Same-named properties without parameters are still processed.
			List<string> abstractOverrideProperties = DotNetReflection._g665(typeDefinition);
			foreach (PropertyDefinition propertyDefinition in DotNetReflection._g659(typeDefinition))
			{
                if (abstractOverrideProperties.Contains(propertyDefinition.Name) && propertyDefinition.HasParameters)
                    continue;

                // As with types, the _g182._g220 filter applies only when _g195 is false.
                if (!_g195 && _g182._g220(propertyDefinition.Name))
                    continue;

                bool hasGetter, hasSetter;
                // The accessor returned by _g650 decides visibility, static-ness, protected-ness
                // and abstractness for the whole property. With no accessor, the property is
                // ignored.
                MethodDefinition accessorMethodDefinition = DotNetReflection._g650(propertyDefinition, out hasGetter, out hasSetter);
                if (accessorMethodDefinition != null)
                {
                    if (accessorMethodDefinition.IsPublic || accessorMethodDefinition.IsFamily || accessorMethodDefinition.IsFamilyOrAssembly)
                    {
                        string propertyOrFieldName;
                        if (Copyright_LorriVik_g2936._g2965(propertyDefinition.Name) || Copyright_LorriVik_g2936.Copyright_LorriVik_g2966(propertyDefinition.Name))
                            propertyOrFieldName = "@" + propertyDefinition.Name;
                        else
                            propertyOrFieldName = propertyDefinition.Name;

                        bool isStatic = accessorMethodDefinition.IsStatic;
                        bool isFamily = accessorMethodDefinition.IsFamily;

                        string propertyArrayType, returnTypeWithGenericNotation, returnConvertedComplete;
                        DotNetReflection._g647(propertyDefinition.PropertyType, out propertyArrayType, out returnTypeWithGenericNotation, out returnConvertedComplete);

                        // Pairs the generic index of the property type within the declaring type,
                        // from _g651, with -1 as the second value.
                        _g808 returnSymbolMatches = new _g808(DotNetReflection.Copyright_LorriVik_g651(propertyDefinition.PropertyType, typeDefinition), -1);// not an array
                        // Properties carry no parameter list, a minimum argument count of 0, and
                        // the getter and setter flags reported by _g650.
                        CSharpToCPlusConverter._g4383 newProperty = new CSharpToCPlusConverter._g4383(Copyright_LorriVik_g321.Properties, propertyOrFieldName, propertyArrayType, isFamily, isStatic, convertedTypeName, genericParameterCount, hasGetter, hasSetter, returnTypeWithGenericNotation, returnConvertedComplete, null, 0, returnSymbolMatches, false, _g195, accessorMethodDefinition.IsAbstract);
                        // Abstract properties are not added to the per-type map, but they still
                        // reach the member index and name tables below when not IsFamily.
                        AddProperty(typeName, newProperty, accessorMethodDefinition.IsAbstract);
                        if (!isFamily)
                        {
                            AddMember(newProperty);
                            if (isStatic)
                            {
                                // Only static properties are registered with the type's action
                                // object, through _g272.
                                typeActions._g272(propertyOrFieldName, returnConvertedComplete, _g195 ? _g320.ContainingClassMemberDefinition : _g320.DotNetMemberDefinition);
                            }
                            // With _g195 set, System.String properties are kept out of
                            // _propertiesByName, though they still reach the member index and the
                            // counters.
                            if (!_g195 || convertedTypeName != "System.String")
                            {
                                List<CSharpToCPlusConverter._g4383> propertyList;
                                if (_propertiesByName.TryGetValue(propertyOrFieldName, out propertyList))
                                {
                                    propertyList.Add(newProperty);
                                }
                                else
                                {
                                    _propertiesByName.Add(propertyOrFieldName, new List<CSharpToCPlusConverter._g4383>()
                                    { newProperty });
                                }
                            }
                            // Adds one to the shared value-type or non-value-type counter for this
                            // name. A new name starts at 1.
                            if (propertyDefinition.PropertyType.IsValueType)
                            {
                                if (_valueTypeMemberCounts.ContainsKey(propertyOrFieldName))
                                    _valueTypeMemberCounts[propertyOrFieldName]++;
                                else
                                    _valueTypeMemberCounts.Add(propertyOrFieldName, 1);
                            }
                            else
                            {
                                if (_nonValueTypeMemberCounts.ContainsKey(propertyOrFieldName))
                                    _nonValueTypeMemberCounts[propertyOrFieldName]++;
                                else
                                    _nonValueTypeMemberCounts.Add(propertyOrFieldName, 1);
                            }
                        }
                    }
                }
			}
		}

        // Fields
        if (!typeDefinition.IsInterface)
        {
            foreach (FieldDefinition fieldDefinition in DotNetReflection.Copyright_LorriVik_g661(typeDefinition))
            {
                // Special-name fields are skipped; for enums this includes the value__ backing
                // field.
                if(fieldDefinition.IsSpecialName)
                    continue;

                // Only public, protected and protected internal fields are recorded; enum
                // constants are public and pass.
                if (fieldDefinition.IsPublic || fieldDefinition.IsFamily || fieldDefinition.IsFamilyOrAssembly)
                {
                    if (!_g195 && _g182._g220(fieldDefinition.Name))
                        continue;

                    string fieldName;
                    if (Copyright_LorriVik_g2936._g2965(fieldDefinition.Name) || Copyright_LorriVik_g2936.Copyright_LorriVik_g2966(fieldDefinition.Name))
                        fieldName = "@" + fieldDefinition.Name;
                    else
                        fieldName = fieldDefinition.Name;

                    // Counting happens before the IsFamily check. Unlike properties, protected
                    // fields also add to these totals.
                    if (fieldDefinition.FieldType.IsValueType)
                    {
                        if (_valueTypeMemberCounts.ContainsKey(fieldName))
                            _valueTypeMemberCounts[fieldName]++;
                        else
                            _valueTypeMemberCounts.Add(fieldName, 1);
                    }
                    else
                    {
                        if (_nonValueTypeMemberCounts.ContainsKey(fieldName))
                            _nonValueTypeMemberCounts[fieldName]++;
                        else
                            _nonValueTypeMemberCounts.Add(fieldName, 1);
                    }

                    string propertyArrayType, returnTypeWithGenericNotation, returnConvertedComplete;
                    // The three _g647 outputs give the array type text, the generic notation and
                    // the complete converted type used in the record.
                    DotNetReflection._g647(fieldDefinition.FieldType, out propertyArrayType, out returnTypeWithGenericNotation, out returnConvertedComplete);

                    bool isFamily = fieldDefinition.IsFamily;

                    _g808 returnSymbolMatches = new _g808(DotNetReflection.Copyright_LorriVik_g651(fieldDefinition.FieldType, typeDefinition), -1);// not an array
                    // Field records carry no getter or setter flags, no parameters, a minimum of 0
                    // and no abstract flag.
                    CSharpToCPlusConverter._g4383 newVariable = new CSharpToCPlusConverter._g4383(Copyright_LorriVik_g321.Fields, fieldName, propertyArrayType, isFamily, fieldDefinition.IsStatic, convertedTypeName, genericParameterCount, false, false, returnTypeWithGenericNotation, returnConvertedComplete, null, 0, returnSymbolMatches, false, _g195, false);
                    // AddField keeps only the first field with a given name per type; later
                    // duplicates are ignored.
                    AddField(typeName, newVariable);
                    if (!isFamily)
                    {
                        AddMember(newVariable);
                        // Registered with the action object through _g273 only when the record's
                        // flag tested here is set.
                        if (newVariable.Copyright_LorriVik_g4386)
                            typeActions._g273(fieldName, returnConvertedComplete, _g195 ? _g320.ContainingClassMemberDefinition : _g320.DotNetMemberDefinition);
                        // With _g195 set, System.String fields stay out of _fieldsByName but still
                        // enter the member index.
                        if (!_g195 || convertedTypeName != "System.String")
                        {
                            List<CSharpToCPlusConverter._g4383> variableList;
                            if (_fieldsByName.TryGetValue(fieldName, out variableList))
                            {
                                variableList.Add(newVariable);
                            }
                            else
                            {
                                _fieldsByName.Add(fieldName, new List<CSharpToCPlusConverter._g4383>()
                                { newVariable });
                            }
                        }
                    }
                }
            }
        }

		// if this is an interface, record its parent interfaces, events, methods and properties
		if (typeDefinition.IsInterface)
		{
            // Runs only for interfaces extracted directly. Inherited interfaces reached from
            // _g4222 add their members above but no summary.
            if (!isImplementedInterface)
            {
                List<CSharpToCPlusConverter._g4145> parentInterfacesData = new List<CSharpToCPlusConverter._g4145>();
                foreach (InterfaceImplementation currentInterfaceImpl in DotNetReflection._g663(typeDefinition))
                {
                    string currentInterfaceFullName, currentInterfaceTypeUnboxed, currentInterfaceArrayDeclarations;
                    // Each directly listed parent interface is stored with a converted name, a
                    // generic declaration text and a generic count. A non-empty second _g647
                    // output is converted by _g2834._g2849 and counted by _g2834._g2843, and open
                    // generic interfaces have their name passed through _g643.
                    DotNetReflection._g647(currentInterfaceImpl.InterfaceType, out currentInterfaceFullName, out currentInterfaceArrayDeclarations, out currentInterfaceTypeUnboxed);
                    string interfaceConvertedGenericDeclarations;
                    if (currentInterfaceArrayDeclarations.Length > 0)
                        interfaceConvertedGenericDeclarations = _g2834._g2849(currentInterfaceArrayDeclarations);
                    else
                        interfaceConvertedGenericDeclarations = "";
                    string interfaceConvertedFullName;
                    if (currentInterfaceImpl.InterfaceType.HasGenericParameters)
                        interfaceConvertedFullName = DotNetReflection._g643(currentInterfaceFullName);
                    else
                        interfaceConvertedFullName = currentInterfaceFullName;
                    int numGenericsOfCurrentInterface = _g2834._g2843(currentInterfaceArrayDeclarations);
                    parentInterfacesData.Add(new CSharpToCPlusConverter._g4145(interfaceConvertedFullName, interfaceConvertedGenericDeclarations, numGenericsOfCurrentInterface));
                }

                CSharpToCPlusConverter._g4148 interfaceContainerInfo = new CSharpToCPlusConverter._g4148(convertedTypeName, parentInterfacesData, genericParameterCount);
                foreach (EventDefinition eventDefinition in typeDefinition.Events)
                {
                    // Same accessibility rule as for class events: no add accessor, or one that is
                    // public, protected or protected internal.
                    if (eventDefinition.AddMethod == null || eventDefinition.AddMethod.IsPublic || eventDefinition.AddMethod.IsFamily || eventDefinition.AddMethod.IsFamilyOrAssembly)
                        interfaceContainerInfo._g4150(eventDefinition.Name);
                }

                foreach (MethodDefinition methodDefinition in typeDefinition.Methods)
                {
                    if (methodDefinition.IsPublic || methodDefinition.IsFamily || methodDefinition.IsFamilyOrAssembly)
                    {
                        // Special-name methods are accessors and the like. Properties are added
                        // separately below, so they are not recorded twice.
                        if (methodDefinition.IsSpecialName)
                            continue;

                        string methodName;
                        if (Copyright_LorriVik_g2936._g2965(methodDefinition.Name) || Copyright_LorriVik_g2936.Copyright_LorriVik_g2966(methodDefinition.Name))
                            methodName = "@" + methodDefinition.Name;
                        else
                            methodName = methodDefinition.Name;

                        int paramCount;
                        List<string> parameters = null;
                        Collection<ParameterDefinition> interfaceMethodParameters = methodDefinition.Parameters;

                        string methodReturnType;
                        if (interfaceMethodParameters != null)
                        {
                            Collection<GenericParameter> genericPars = methodDefinition.GenericParameters;
                            paramCount = interfaceMethodParameters.Count;
                            // Each parameter becomes one string from _g1388, built from its three
                            // type names and, for generic-typed parameters, one index chosen from
                            // the four _g658 outputs.
                            for (int i = 0; i < interfaceMethodParameters.Count; i++)
                            {
                                string paramFullName, paramHasGenericsNotation, parameterConvertedNameOfFullType;
                                DotNetReflection._g647(interfaceMethodParameters[i].ParameterType, out paramFullName, out paramHasGenericsNotation, out parameterConvertedNameOfFullType);

                                bool parameterHasGenerics;
                                int a1, n1, a2, n2;
                                parameterHasGenerics = DotNetReflection._g658(interfaceMethodParameters[i], paramFullName, paramHasGenericsNotation, parameterConvertedNameOfFullType, genericPars, typeGenericParameters, out a1, out n1, out a2, out n2);
                                int index = -1;
                                int indexNetArr = -1;
                                if (parameterHasGenerics)
                                {
                                    // The first of a1, n1, a2, n2 that is above -1 is used: an a
                                    // value goes to index and an n value to indexNetArr. For
                                    // example, a1 = -1 and n1 = 0 give index -1 and indexNetArr 0.
                                    if (a1 > -1)
                                        index = a1;
                                    else if (n1 > -1)
                                        indexNetArr = n1;
                                    else if (a2 > -1)
                                        index = a2;
                                    else if (n2 > -1)
                                        indexNetArr = n2;
                                }
                                // The list is created lazily, so a method with no parameters
                                // passes null together with a count of 0.
                                if (parameters == null)
                                    parameters = new List<string>();
                                parameters.Add(_g1388.Copyright_LorriVik_g1436(paramFullName, paramHasGenericsNotation, parameterConvertedNameOfFullType, parameterHasGenerics, index, indexNetArr));
                            }
                        }
                        else
                            paramCount = 0;

                        // A return type that is a generic parameter of the interface becomes "T"
                        // plus the index from _g651; an index of 1 gives "T1". If _g651 returns
                        // -1, the parameter's own name is used.
                        if (methodDefinition.ReturnType.IsGenericParameter)
                        {
                            int parentGenericIndex = DotNetReflection.Copyright_LorriVik_g651(methodDefinition.ReturnType, typeDefinition);
                            if (parentGenericIndex > -1)
                                methodReturnType = "T" + parentGenericIndex;
                            else
                                methodReturnType = methodDefinition.ReturnType.Name;
                        }
                        else
                        {
                            methodReturnType = methodDefinition.ReturnType.Name;
                            // The arity after the backtick is dropped and the backtick kept, so
                            // "IEnumerable`1" becomes "IEnumerable`". A name that ends with the
                            // backtick, or has none, is left unchanged.
                            int tickPosition = methodReturnType.IndexOf('`');
                            if (tickPosition > -1 && tickPosition != methodReturnType.Length - 1)
                                methodReturnType = methodReturnType.Substring(0, tickPosition).Trim() + "`";
                        }

                        interfaceContainerInfo.AddMethod(methodName, paramCount, parameters, methodReturnType);
                    }
                }
                // Properties are stored as methods with 0 parameters and a null list, and their
                // type text follows the same rules as method return types. Unlike methods, the
                // property name gets no @ prefix.
                foreach (PropertyDefinition propertyDefinition in typeDefinition.Properties)
                {
                    bool isGetter, isSetter;
                    MethodDefinition accessorMethodDefinition = DotNetReflection._g650(propertyDefinition, out isGetter, out isSetter);
                    if (accessorMethodDefinition != null)
                    {
                        if (accessorMethodDefinition.IsPublic || accessorMethodDefinition.IsFamily || accessorMethodDefinition.IsFamilyOrAssembly)
                        {
                            string returnType;
                            if (propertyDefinition.PropertyType.IsGenericParameter)
                            {
                                int parentGenericIndex = DotNetReflection.Copyright_LorriVik_g651(propertyDefinition.PropertyType, typeDefinition);
                                if (parentGenericIndex > -1)
                                    returnType = "T" + parentGenericIndex;
                                else
                                    returnType = propertyDefinition.PropertyType.Name;
                            }
                            else
                            {
                                returnType = propertyDefinition.PropertyType.Name;
                                int tickPosition = returnType.IndexOf('`');
                                if (tickPosition > -1 && tickPosition != returnType.Length - 1)
                                    returnType = returnType.Substring(0, tickPosition).Trim() + "`";
                            }
                            interfaceContainerInfo.AddMethod(propertyDefinition.Name, 0, null, returnType);
                        }
                    }
                }

                // The list allows several summaries under one type name, for example when
                // ExtractMembers runs twice for the same name.
                if (!_interfacesByType.ContainsKey(typeName))
                    _interfacesByType.Add(typeName, new List<CSharpToCPlusConverter._g4148>());
                _interfacesByType[typeName].Add(interfaceContainerInfo);
            }
		}
	}

	/// <summary>
	/// Builds one _g4400 per parameter and counts the required arguments. Optional parameters are
	/// not counted, and a params parameter is counted and then subtracted. So (int a, int b = 0,
	/// params object[] rest) gives a minimum of 1 with containsParams true. A null collection gives
	/// null and 0; an empty one gives an empty list.
	/// </summary>
	private List<_g4400> GetParameterLookups(Collection<ParameterDefinition> parameters, Collection<GenericParameter> methodGenericParameters, Collection<GenericParameter> typeGenericParameters, out int minimumRequiredParameterCount, out bool containsParams)
	{
        minimumRequiredParameterCount = 0;

        if (parameters == null)
        {
            containsParams = false;
            return null;
        }

        containsParams = false;
        List<_g4400> parameterLookups = new List<_g4400>();
        foreach (ParameterDefinition paramDef in parameters)
        {
            if (!paramDef.IsOptional)
                minimumRequiredParameterCount++;

            string classNameFullUnboxed, fullName, parameterConvertedNameOfFullType;
            DotNetReflection._g647(paramDef.ParameterType, out classNameFullUnboxed, out fullName, out parameterConvertedNameOfFullType);

            int paramIndex, paramIndexNetArr, paramIndex2, paramIndex2NetArr;
            // _g658 reports up to four generic indexes for the parameter, and the _g808 built next
            // stores all four as they come.
            DotNetReflection._g658(paramDef, classNameFullUnboxed, fullName, parameterConvertedNameOfFullType, methodGenericParameters, typeGenericParameters, out paramIndex, out paramIndexNetArr, out paramIndex2, out paramIndex2NetArr);

            _g808 symbolMatching = new _g808(paramIndex, paramIndexNetArr, paramIndex2, paramIndex2NetArr);

            bool isByRef, isOut;
            DotNetReflection._g657(paramDef, out isByRef, out isOut);

            string defaultValue;
            // A default value is read only for optional parameters; required ones get an empty
            // string.
            if (paramDef.IsOptional)
                defaultValue = DotNetReflection._g648(paramDef);
            else
                defaultValue = "";

            bool isParams;
            if (DotNetReflection._g630(paramDef))
            {
                isParams = true;
                containsParams = true;
                minimumRequiredParameterCount--;
            }
            else
                isParams = false;

            _g4400 parameterLookup = new _g4400(paramDef.Name, CSharpToCPlusConverter._g4662._g4668(classNameFullUnboxed), parameterConvertedNameOfFullType, fullName, defaultValue, isByRef, isOut, symbolMatching, isParams);
            parameterLookups.Add(parameterLookup);
        }

        return parameterLookups;
	}

	/// <summary>
	/// For each constructor overload recorded under name, it finds name in code from startPosition
	/// with _g933._g944 and lets that _g4239 try the rewrite. The first success returns true and
	/// later overloads are not tried. An unknown name or no success gives false.
	/// </summary>
	public bool Copyright_LorriVik_g4181(ref string code, List<string> arguments, int argumentIndex, CSharpToCPlusConverter._g4405._g4407 context, string name, string containingClassName, int startPosition)
	{
		List<CSharpToCPlusConverter._g4239> lowerCaseMatches;
		if (_constructorParameterLookups.TryGetValue(name, out lowerCaseMatches))
		{
			foreach (CSharpToCPlusConverter._g4239 nameResult in lowerCaseMatches)
			{
				int position = _g933._g944(code, name, startPosition);
				if (nameResult.Copyright_LorriVik_g4241(ref code, position, containingClassName, startPosition, context._g4412, arguments, argumentIndex, context._g4408.Count, context))
					return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Tries each recorded method overload for name at the given position, in insertion order, and
	/// stops at the first _g4242 that succeeds. The _g195 flag and the context's argument count are
	/// passed to every attempt.
	/// </summary>
	public bool _g4180(ref string code, bool flag, string containingClassName, string name, int position, CSharpToCPlusConverter._g4405._g4407 context, List<string> arguments, int argumentIndex)
	{
		List<CSharpToCPlusConverter._g4239> nameResults;
		if (_methodParameterLookups.TryGetValue(name, out nameResults))
		{
			foreach (CSharpToCPlusConverter._g4239 nameResult in nameResults)
				if (nameResult._g4242(ref code, position, containingClassName, flag, context._g4412, arguments, argumentIndex, _g195, context._g4408.Count, context))
					return true;
		}
		return false;
	}

    /// <summary>
    /// Rewrites a use of a non-void method called name. The first candidate accepted by
    /// _g2972._g2978 wins. If no container was found and the candidate passes the extra count
    /// check, the container is taken from the code with _g2834._g2837. After _g4593, position moves
    /// by how far the left parenthesis shifted: from 10 to 14 adds 4.
    /// </summary>
    public bool Copyright_LorriVik_g4226(ref string code, bool flag, string containingClassName, StringBuilder output, List<string> arguments, int argumentIndex, ref int offset, string name, ref int position)
    {
        List<CSharpToCPlusConverter._g4383> candidateMethods;
        if (_methodsWithReturnValue.TryGetValue(name, out candidateMethods))
        {
            foreach (CSharpToCPlusConverter._g4383 convertPattern in candidateMethods)
            {
                string unusedClassName, containerName;
                int leftParenIndex, rightParenIndex;
                if (_g2972._g2978(code, convertPattern._g4385, position, _g322.Global, convertPattern.Copyright_LorriVik_g4386, convertPattern._g429, convertPattern._g4388, null, out unusedClassName, out containerName, containingClassName, out leftParenIndex, out rightParenIndex, convertPattern._g917, flag, _g195 ? _g320.ContainingClassMemberDefinition : _g320.DotNetMemberDefinition, convertPattern._g914, convertPattern._g915, false))
                {
                    if (containerName.Length == 0 && convertPattern.Copyright_LorriVik_g691 > 0)
                        containerName = _g2834._g2837(code, position, rightParenIndex, convertPattern._g914);

                    int prevLeftParenIndex = leftParenIndex;
                    convertPattern._g4399._g4593(ref code, unusedClassName, ref leftParenIndex, ref rightParenIndex, containerName, arguments, argumentIndex, ref offset, output);
                    position += leftParenIndex - prevLeftParenIndex;

                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Field counterpart of the method rewrite. Candidates are tested with _g2972._g2979, the
    /// container is always empty, and position moves by the shift of the left parenthesis.
    /// </summary>
    public bool _g4227(ref string code, bool flag, string containingClassName, StringBuilder output, List<string> arguments, int argumentIndex, ref int offset, string name, ref int position)
    {
        List<CSharpToCPlusConverter._g4383> candidateMethods;
        if (_fieldsByName.TryGetValue(name, out candidateMethods))
        {
            foreach (CSharpToCPlusConverter._g4383 convertPattern in candidateMethods)
            {
                string unusedClassName;
                int leftParenIndex, rightParenIndex;
                if (_g2972._g2979(code, convertPattern._g4385, position, _g322.Global, convertPattern.Copyright_LorriVik_g4386, convertPattern._g429, convertPattern._g4388, null, out unusedClassName, containingClassName, out leftParenIndex, out rightParenIndex, flag, _g195 ? _g320.ContainingClassMemberDefinition : _g320.DotNetMemberDefinition, false))
                {
                    int prevLeftParenIndex = leftParenIndex;
                    convertPattern._g4399._g4593(ref code, unusedClassName, ref leftParenIndex, ref rightParenIndex, "", arguments, argumentIndex, ref offset, output);
                    position += leftParenIndex - prevLeftParenIndex;
                    return true;
                }
            }
        }
        return false;
    }

	/// <summary>
	/// Property counterpart. After a match, _g4267._g4303 rewrites the access first. When
	/// Options._g734._g742 is on and _g749 is off, _g3097 also receives class names derived from
	/// the record's _g4385 for the static and instance cases.
	/// </summary>
	public bool _g4228(ref string code, bool flag, string containingClassName, string name, ref int position, List<string> arguments, int argumentIndex, ref int offset, CSharpToCPlusConverter._g4405._g4407 context)
	{
        List<CSharpToCPlusConverter._g4383> candidateMethods;
        if (_propertiesByName.TryGetValue(name, out candidateMethods))
        {
            foreach (CSharpToCPlusConverter._g4383 convertPattern in candidateMethods)
            {
                string className, containerName;
                int leftParenIndex, rightParenIndex;
                if (_g2972._g2978(code, convertPattern._g4385, position, _g322.Global, convertPattern.Copyright_LorriVik_g4386, convertPattern._g429, convertPattern._g4388, null, out className, out containerName, containingClassName, out leftParenIndex, out rightParenIndex, convertPattern._g917, flag, _g195 ? _g320.ContainingClassMemberDefinition : _g320.DotNetMemberDefinition, null, false, false))
                {
                    int prevLeftParenIndex = leftParenIndex;
                    CSharpToCPlusConverter._g4267._g4303(ref code, convertPattern._g4385, ref leftParenIndex, ref position, ref rightParenIndex, className, arguments, ref offset, context._g4412, convertPattern.Copyright_LorriVik_g4386);
                    if (Options._g734._g742 && !Options._g734._g749)
                    {
                        string staticClassName = "";
                        if (convertPattern.Copyright_LorriVik_g4391)
                            staticClassName = _g2877.Copyright_LorriVik_g2896(convertPattern._g4385);
                        string instanceClassName = "";
                        if (convertPattern._g4392)
                            instanceClassName = _g2877._g2899(convertPattern._g4385);
                        _g3097.Copyright_LorriVik_g3106(ref code, convertPattern._g4385, instanceClassName, staticClassName, position);
                    }
                    // The final _g4593 step is skipped only for records with _g4392 set where
                    // _g3334._g3357 finds the instance class name at position.
                    if ((!convertPattern._g4392 || !_g3334._g3357(code, position, _g2877._g2899(convertPattern._g4385), false, true, true)))
                        convertPattern._g4399._g4593(ref code, className, ref leftParenIndex, ref rightParenIndex, "", arguments, argumentIndex, ref offset, context._g4412);
                    position += leftParenIndex - prevLeftParenIndex;

                    return true;
                }
            }
        }

        return false;
    }

	/// <summary>
	/// Appends to the list for this name, so several delegates with one name but different generic
	/// counts can coexist. The converted name is always added to _delegateTypeNames as well.
	/// </summary>
	private void AddDelegateType(string typeName, CSharpToCPlusConverter._g4134 typeData)
	{
		List<CSharpToCPlusConverter._g4134> container;
        if (_delegateTypes.TryGetValue(typeName, out container))
        {
            container.Add(typeData);
        }
        else
        {
            _delegateTypes.Add(typeName, new List<CSharpToCPlusConverter._g4134>());
            _delegateTypes[typeName].Add(typeData);
        }
        _delegateTypeNames.Add(typeData._g262);
	}

	/// <summary>
	/// Returns the first record stored under the normalized name that has exactly genericCount
	/// generic parameters and whose converted name equals typeName or matches it through
	/// _g3739._g3904. Otherwise it returns null.
	/// </summary>
	public CSharpToCPlusConverter._g4134 Copyright_LorriVik_g4171(string typeName, int genericCount)
    {
        string typeNameLower = _g3502._g3553(typeName);
        List<CSharpToCPlusConverter._g4134> container;
        if (_delegateTypes.TryGetValue(typeNameLower, out container))
        {
            foreach (CSharpToCPlusConverter._g4134 typeData in container)
            {
                if (typeData.Copyright_LorriVik_g261 == genericCount)
                {
                    if (typeData._g262 == typeName || _g3739._g3904(typeName, typeData._g262))
                        return typeData;
                }
            }
        }
        return null;
    }

    public bool _g4230(string typeName)
	{
		return _delegateTypeNames.Contains(typeName);
	}

	/// <summary>
	/// Convenience overload that discards the matched name.
	/// </summary>
	public bool _g4163(string typeName, int genericCount)
	{
        string unused;
        return _g4163(typeName, genericCount, out unused);
    }

    /// <summary>
    /// A genericCount of -1 accepts any generic count. foundTypeName receives the matching record's
    /// converted name, or an empty string when nothing matches.
    /// </summary>
    public bool _g4163(string typeName, int genericCount, out string foundTypeName)
    {
        string typeNameLower = _g3502._g3553(typeName);
        List<CSharpToCPlusConverter._g4134> container;
        if (_delegateTypes.TryGetValue(typeNameLower, out container))
        {
            foreach (CSharpToCPlusConverter._g4134 typeData in container)
            {
                if (genericCount == -1 || typeData.Copyright_LorriVik_g261 == genericCount)
                {
                    if (typeData._g262 == typeName || _g3739._g3904(typeName, typeData._g262))
                    {
                        foundTypeName = typeData._g262;
                        return true;
                    }
                }
            }
        }
        foundTypeName = "";
        return false;
    }

    /// <summary>
    /// Leaves the choice among the records stored under the normalized name to _g3739._g3900. It
    /// gives null when the name has no records.
    /// </summary>
    private CSharpToCPlusConverter._g4134 FindDelegateType(string typeName, int genericCount)
    {
        string typeNameLower = _g3502._g3553(typeName);
        List<CSharpToCPlusConverter._g4134> container;
        if (_delegateTypes.TryGetValue(typeNameLower, out container))
        {
            return _g3739._g3900<CSharpToCPlusConverter._g4134>(typeName, genericCount, container);
        }
        return null;
    }

	// method or var/prop/field
	private void AddMember(CSharpToCPlusConverter._g4383 member)
	{
		// Appends, so overloads and same-named members of other types are all kept in extraction
		// order, which is the order FindMember tests them.
		List<CSharpToCPlusConverter._g4383> existingMemberIdInfoList;
        if (_membersByName.TryGetValue(member._g4385, out existingMemberIdInfoList))
        {
            existingMemberIdInfoList.Add(member);
            return;
        }
        _membersByName.Add(member._g4385, new List<CSharpToCPlusConverter._g4383>()
        { member });
	}

	//fields
	private void AddField(string typeName, CSharpToCPlusConverter._g4383 field)
	{
        // The first field under each name per type wins; a later field with the same _g4385 is
        // ignored.
        if (!_fieldsByType.ContainsKey(typeName))
            _fieldsByType.Add(typeName, new Dictionary<string, CSharpToCPlusConverter._g4383>());
        if (!_fieldsByType[typeName].ContainsKey(field._g4385))
            _fieldsByType[typeName].Add(field._g4385, field);
	}

	//properties
	private void AddProperty(string typeName, CSharpToCPlusConverter._g4383 property, bool isAbstract)
	{
        // Abstract properties are dropped here, so _g174 and _g4237 never see them.
        if (!isAbstract)//skip abstract properties
        {
            if (!_propertiesByType.ContainsKey(typeName))
                _propertiesByType.Add(typeName, new Dictionary<string, CSharpToCPlusConverter._g4383>());
            if (!_propertiesByType[typeName].ContainsKey(property._g4385))
                _propertiesByType[typeName].Add(property._g4385, property);
        }
	}

    private void AddTypeMethod(string typeName, CSharpToCPlusConverter._g4383 method, bool isAbstract)
    {
        // Abstract methods are dropped; every other overload is appended to the type's list.
        if (!isAbstract)//skip abstract methods
        {
            List<CSharpToCPlusConverter._g4383> existingMembers;
            if (_methodsByType.TryGetValue(typeName, out existingMembers))
            {
                existingMembers.Add(method);
                return;
            }
            _methodsByType.Add(typeName, new List<CSharpToCPlusConverter._g4383>()
            { method });
        }
    }

    /// <summary>
    /// Returns true only when FindMember finds a method without relying on a non-.NET class prefix.
    /// A match made through such a prefix counts as not found.
    /// </summary>
    public bool Copyright_LorriVik_g4236(string code, string className, ref string parsedTypeName, ref string parsedQualifier, ref string parsedRemainder, string memberName)
    {
        bool usedNonDotNetClassAsPrefix;
        CSharpToCPlusConverter._g4383 method = FindMember(code, Copyright_LorriVik_g321.Methods, className, ref parsedTypeName, ref parsedQualifier, ref parsedRemainder, memberName, false, out usedNonDotNetClassAsPrefix);
        if (usedNonDotNetClassAsPrefix)
            return false;
        if (method != null)
            return true;
        return false;
    }

    public override bool _g173(string code, string className, ref string parsedTypeName, ref string parsedQualifier, ref string parsedRemainder, string memberName, out bool isInstanceMember)
    {
        // Starts false so it has a defined value on every false return.
        isInstanceMember = false;

        bool usedNonDotNetClassAsPrefix;
        CSharpToCPlusConverter._g4383 property = FindMember(code, Copyright_LorriVik_g321.Properties, className, ref parsedTypeName, ref parsedQualifier, ref parsedRemainder, memberName, false, out usedNonDotNetClassAsPrefix);
        if (usedNonDotNetClassAsPrefix)
            return false;
        if (property != null)
        {
            // On success, isInstanceMember copies the found property's _g4392 flag.
            isInstanceMember = property._g4392;
            return true;
        }
        return false;
    }

	public bool _g4237(string propertyName, string typeName)
    {
        Dictionary<string, CSharpToCPlusConverter._g4383> definedProperties;
        // True only when the type has recorded non-abstract properties and one of them is stored
        // under exactly propertyName.
        return _propertiesByType.TryGetValue(typeName, out definedProperties) && definedProperties.ContainsKey(propertyName);
    }

	/// <summary>
	/// Hands each member of typeName whose owner agrees with className and the generic count to a
	/// _g4607._g4162 call for its kind: methods, then properties, fields and events. The first
	/// owner accepted by _g3739._g3904 fixes declaredClassName. After that, members of every later
	/// kind must name exactly that owner, so one class is chosen across all four groups. Returns
	/// true when an owner was accepted.
	/// </summary>
	public override bool _g174(string className, string typeName, string text, int genericCount)
	{
        string declaredClassName = "";
        List<CSharpToCPlusConverter._g4383> membersAsVariables;
        if (_methodsByType.TryGetValue(typeName, out membersAsVariables))
        {
            foreach (CSharpToCPlusConverter._g4383 member in membersAsVariables)
            {
                // Records with _g4387 set are passed over. This check exists for methods and
                // properties but not for fields or events.
                if (member._g4387)
                    continue;

                // _g933._g942 must give a non-negative result for the owner and className, and the
                // generic count must match exactly, before the owner comparison runs.
                if (_g933._g942(member._g429, className) > -1 && member._g4388 == genericCount)
                {
                    bool membersHaveMatchingTypes;
                    if (declaredClassName.Length > 0)
                    {
                        if (member._g429 == declaredClassName)
                            membersHaveMatchingTypes = true;
                        else
                            membersHaveMatchingTypes = false;
                    }
                    else if (_g3739._g3904(className, member._g429))
                    {
                        membersHaveMatchingTypes = true;
                        declaredClassName = member._g429;
                    }
                    else
                        membersHaveMatchingTypes = false;

                    if (membersHaveMatchingTypes)
                    {
                        _g4607._g4162.Copyright_LorriVik_g4641(member, text, _g195);
                    }
                }
            }
        }
        Dictionary<string, CSharpToCPlusConverter._g4383> properties;
        if (_propertiesByType.TryGetValue(typeName, out properties))
		{
            foreach (KeyValuePair<string, CSharpToCPlusConverter._g4383> propertyMapping in properties)
            {
                CSharpToCPlusConverter._g4383 property = propertyMapping.Value;
                if (property._g4387)
                    continue;

                if (_g933._g942(property._g429, className) > -1 && property._g4388 == genericCount)
                {
                    bool membersHaveMatchingTypes;
                    if (declaredClassName.Length > 0)
                    {
                        if (property._g429 == declaredClassName)
                            membersHaveMatchingTypes = true;
                        else
                            membersHaveMatchingTypes = false;
                    }
                    else if (_g3739._g3904(className, property._g429))
                    {
                        membersHaveMatchingTypes = true;
                        declaredClassName = property._g429;
                    }
                    else
                        membersHaveMatchingTypes = false;

                    if (membersHaveMatchingTypes)
                    {
                        _g4607._g4162._g4642(property, text, _g195);
                    }
                }
            }
        }
        Dictionary<string, CSharpToCPlusConverter._g4383> fields;
        if (_fieldsByType.TryGetValue(typeName, out fields))
        {
            foreach (KeyValuePair<string, CSharpToCPlusConverter._g4383> fieldMapping in fields)
            {
                CSharpToCPlusConverter._g4383 field = fieldMapping.Value;
                if (_g933._g942(field._g429, className) > -1 && field._g4388 == genericCount)
                {
                    bool membersHaveMatchingTypes;
                    if (declaredClassName.Length > 0)
                    {
                        if (field._g429 == declaredClassName)
                            membersHaveMatchingTypes = true;
                        else
                            membersHaveMatchingTypes = false;
                    }
                    else if (_g3739._g3904(className, field._g429))
                    {
                        membersHaveMatchingTypes = true;
                        declaredClassName = field._g429;
                    }
                    else
                        membersHaveMatchingTypes = false;

                    if (membersHaveMatchingTypes)
                    {
                        _g4607._g4162._g4643(field, text, _g195);
                    }
                }
            }
        }
        Dictionary<string, _g715> events;
        // Events come from the base class's _g190 table for this type. Their owner is _g716, and
        // no generic count is checked.
        if (_g190.TryGetValue(typeName, out events))
        {
            foreach (KeyValuePair<string, _g715> eventMapping in events)
            {
                _g715 e = eventMapping.Value;
                if (_g933._g942(e.Copyright_LorriVik_g716, className) > -1)
                {
                    bool membersHaveMatchingTypes;
                    if (declaredClassName.Length > 0)
                    {
                        if (e.Copyright_LorriVik_g716 == declaredClassName)
                            membersHaveMatchingTypes = true;
                        else
                            membersHaveMatchingTypes = false;
                    }
                    else if (_g3739._g3904(className, e.Copyright_LorriVik_g716))
                    {
                        membersHaveMatchingTypes = true;
                        declaredClassName = e.Copyright_LorriVik_g716;
                    }
                    else
                        membersHaveMatchingTypes = false;

                    if (membersHaveMatchingTypes)
                    {
                        _g4607._g4162._g4644(e);
                    }
                }
            }
        }
        return declaredClassName.Length > 0;
    }
	
	/// <summary>
	/// Resolves a member use to its converted name, argument name and argument decorations; empty
	/// code gives false with all three outputs empty. If FindMember finds nothing but a type name
	/// and a remainder were parsed, _g1563._g1570 can still resolve it. Any found member needs
	/// _g4390 set.
	/// </summary>
	public override bool _g175(string code, string className, ref string parsedTypeName, ref string parsedQualifier, ref string parsedRemainder, string memberName, out string convertedMemberName, out string convertedArgumentName, out string argumentDecorations, bool isQualified)
	{
        convertedMemberName = "";
        convertedArgumentName = "";
        argumentDecorations = "";

        if (code.Length == 0)
            return false;

        bool usedNonDotNetClassAsPrefix;
        CSharpToCPlusConverter._g4383 memberInfo = FindMember(code, Copyright_LorriVik_g321.None, className, ref parsedTypeName, ref parsedQualifier, ref parsedRemainder, memberName, isQualified, out usedNonDotNetClassAsPrefix);
        if (memberInfo == null && parsedTypeName != null && parsedTypeName.Length > 0 && parsedRemainder != null && parsedRemainder.Length > 0 && _g1563._g1570(memberName, parsedTypeName, parsedRemainder, out convertedMemberName, out argumentDecorations, out convertedArgumentName))
        {// was an Enum Constant
            return true;
        }

        if (memberInfo != null && memberInfo._g4390)
        {
            string transferedMemberName, transferedMemberArgumentName, argumentEscapementDecorations;
            // Both operands are plain bools, so the non-short-circuit | gives the same result as
            // ||.
            if (isQualified | usedNonDotNetClassAsPrefix)
            {
                // Qualified or prefix-based matches go through _g860, which can fail and then
                // makes the whole call return false.
                if (memberInfo._g4399._g860(code, usedNonDotNetClassAsPrefix, out transferedMemberName, out transferedMemberArgumentName, out argumentEscapementDecorations, false))
                {
                    convertedMemberName = transferedMemberName;
                    convertedArgumentName = transferedMemberArgumentName;
                    argumentDecorations = argumentEscapementDecorations;
                    return true;
                }
                else
                    return false;
            }
            else
            {
                // Unqualified matches always succeed. They use _g908's result when it succeeds and
                // otherwise fall back to the names stored in _g4399.
                if (memberInfo._g4399._g908(code, out transferedMemberName, out transferedMemberArgumentName, out argumentEscapementDecorations, false))
                {
                    convertedMemberName = transferedMemberName;
                    convertedArgumentName = transferedMemberArgumentName;
                    argumentDecorations = argumentEscapementDecorations;
                }
                else
                {
                    convertedMemberName = memberInfo._g4399._g343;
                    convertedArgumentName = memberInfo._g4399._g709;
                    argumentDecorations = memberInfo._g4399._g345;
                }
                return true;
            }
        }

        return false;
    }

	// If found, returns the member matching the member name and the containing class
	private CSharpToCPlusConverter._g4383 FindMember(string code, Copyright_LorriVik_g321 memberType, string className, ref string parsedTypeName, ref string parsedQualifier, ref string parsedRemainder, string memberName, bool isQualified, out bool usedNonDotNetClassAsPrefix)
    {
        // Set false up front so every null return leaves it false; it becomes true only on a
        // successful prefix-based match.
        usedNonDotNetClassAsPrefix = false;

        // There is nothing to search until the member pass has recorded at least one member.
        if (_membersByName == null || _membersByName.Count == 0)
            return null;

        if (code.Length == 0)
            return null;

        List<CSharpToCPlusConverter._g4383> members;
        if (!_membersByName.TryGetValue(memberName, out members))
        {
            // If the exact name is unknown and starts with the _g2877._g2894 tag, the tag is
            // removed and the lookup is tried once more. With a 3-character tag, an 8-character
            // name is retried as its last 5 characters. A name no longer than the tag is never
            // stripped.
            string tagName = _g2877._g2894;
            int tagNameLen = tagName.Length;
            if (memberName.Length > tagNameLen && _g933._g937(memberName, tagName))
            {
                string unprefixedVariablesName = memberName.Substring(tagNameLen);
                if (!_membersByName.TryGetValue(unprefixedVariablesName, out members))
                    return null;
            }
            else
                return null;
        }

        for (int i = 0; i < members.Count; i++)//members with same name i.e. overload variations
        {
            // see if this member name is applicable given the member type argument
            if (memberType == Copyright_LorriVik_g321.None | memberType == members[i]._g4384)
            {
                // see if the member name is a match
                bool nonDotNetClassAsPrefix;
                // _g2972 checks that code uses memberName in a way that fits this record's kind
                // and data, and reports whether a non-.NET class was the prefix. Such a prefix is
                // accepted only for records with both _g4390 and _g4584 set.
                if (_g2972.Copyright_LorriVik_g2986(code, members[i]._g4384, memberName, members[i].Copyright_LorriVik_g691, members[i]._g334, true, members[i]._g335, out nonDotNetClassAsPrefix))
                {
                    if (!nonDotNetClassAsPrefix || (members[i]._g4390 && members[i]._g4399._g4584))
                    {
                        // see if the member class is a match
                        bool nonDotNetClassPrefixMatchesMemberClass = false;
                        // Records with this flag compare className with the owner directly. Other
                        // records compare the type parsed from className, which is parsed once and
                        // stored through the ref parameters, so later overloads and the caller
                        // reuse it.
                        if (members[i].Copyright_LorriVik_g4386)
                        {
                            if (_g3739._g3904(className, members[i]._g429))
                                nonDotNetClassPrefixMatchesMemberClass = true;
                        }
                        else
                        {
                            if (parsedTypeName == null)
                                _g3739._g175(className, out parsedTypeName, out parsedQualifier, out parsedRemainder, false, false);
                            if (parsedTypeName.Length > 0 && _g3739._g3904(parsedTypeName, members[i]._g429))
                            {
                                // With no qualifier, only records whose two _g867 values are both
                                // -1 match; with a qualifier, the type match alone is enough.
                                if (parsedQualifier.Length == 0)
                                {
                                    if (members[i]._g867._g689 == -1 && members[i]._g867.Copyright_LorriVik_g811 == -1)
                                    {
                                        nonDotNetClassPrefixMatchesMemberClass = true;
                                    }
                                }
                                else
                                    nonDotNetClassPrefixMatchesMemberClass = true;
                            }
                        }

                        if (nonDotNetClassPrefixMatchesMemberClass)//final check
                        {
                            // For method records with a positive count and non-null _g914, the
                            // argument text after className.memberName is checked as well. A
                            // mismatched terminator or a failed _g850._g857 check rejects this
                            // overload and the loop goes on to the next one.
                            if ((members[i]._g4384 == Copyright_LorriVik_g321.Methods && members[i].Copyright_LorriVik_g691 > 0 && members[i]._g914 != null))
                            {
                                // code is a local string, so replacing -> and :: with dots affects
                                // only this search and not the caller. Later overloads in the loop
                                // do see the replaced text.
                                code = code.Replace("->", ".").Replace("::", ".");
                                int position = _g3502.Copyright_LorriVik_g3541(code, 0, className + "." + members[i]._g4385);
                                if (position > -1)
                                {
                                    int bracketPos = _g287._g295(code, position);
                                    if (bracketPos > -1)
                                    {
                                        string parameterString = _g287._g293(code, position, bracketPos);
                                        if (parameterString.Length > 0)
                                        {
                                            List<int> commaPositions;
                                            bool mismatchedClassTerminator;
                                            _g1355._g1380(ref parameterString, members[i].Copyright_LorriVik_g691, members[i]._g914, out commaPositions, out mismatchedClassTerminator);
                                            if (mismatchedClassTerminator || (members[i]._g915 && _g850._g857(_g3334._g3378(parameterString, ',', false), members[i].Copyright_LorriVik_g691, members[i]._g917, members[i]._g914)))
                                                continue;
                                        }
                                    }
                                }
                            }
                            // The prefix result is reported only for the member that is returned;
                            // rejected candidates leave it false.
                            usedNonDotNetClassAsPrefix = nonDotNetClassAsPrefix;

                            return members[i];
                        }
                    }
                }
            }
        }

        // Reached when no record with this name passes every check for the requested kind.
        return null;
    }

}
