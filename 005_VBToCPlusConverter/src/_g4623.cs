using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;

class _g4623 : _g204 {
	/// <summary>
	/// Non-protected fields, grouped by possibly "@"-escaped name; when the base-class mode flag is
	/// set, fields of System.String are left out. _g4640 reads this table.
	/// </summary>
	private Dictionary<string, List<_g4773>> fieldsByName = new Dictionary<string, List<_g4773>>( StringComparer.OrdinalIgnoreCase );
	/// <summary>
	/// Non-protected properties by name, in registration order; _g4639 tries them in that order.
	/// </summary>
	private Dictionary<string, List<_g4773>> propertiesByName = new Dictionary<string, List<_g4773>>( StringComparer.OrdinalIgnoreCase );
	/// <summary>
	/// Non-protected methods with a return type, filled per type from its temporary list.
	/// Parameterless ones that _g1430 flags are excluded; _g4649 searches this table.
	/// </summary>
	private Dictionary<string, List<_g4773>> functionsByName = new Dictionary<string, List<_g4773>>( StringComparer.OrdinalIgnoreCase );
	/// <summary>
	/// Counts how many registered members with a given name have a value type. Non-protected
	/// properties and all visible fields add to it, so a name declared on three types reads 3.
	/// </summary>
	private Dictionary<string, int> valueTypeVariableCounts = new Dictionary<string, int>();
	private Dictionary<string, int> referenceTypeVariableCounts = new Dictionary<string, int>();
	private Dictionary<string, int> valueTypeFunctionCounts = new Dictionary<string, int>();
	private Dictionary<string, int> referenceTypeFunctionCounts = new Dictionary<string, int>();
	/// <summary>
	/// Indexed properties whose getter or setter name is known, filled only when the base-class
	/// mode flag is false; _g4618 replays each of them over the whole code.
	/// </summary>
	private List<Copyright_LorriVik_g3696> propertyRefs = new List<Copyright_LorriVik_g3696>();
	/// <summary>
	/// Non-protected methods that take at least one parameter, keyed by name, with all overloads
	/// kept; _g4620 tries them in order.
	/// </summary>
	private Dictionary<string, List<_g4658>> methodRefs = new Dictionary<string, List<_g4658>>( StringComparer.OrdinalIgnoreCase );
	/// <summary>
	/// Constructors with at least one parameter, keyed by the value RegisterMembers receives as
	/// nameSpace; the constructor lookup queries it with typeName.
	/// </summary>
	private Dictionary<string, List<_g4658>> constructorRefs = new Dictionary<string, List<_g4658>>( StringComparer.OrdinalIgnoreCase );
	/// <summary>
	/// Delegate Invoke signatures, grouped by the nameSpace passed to AddDelegate; _g4613 and
	/// _g4605 derive their lookup key with _g3148._g3197.
	/// </summary>
	private readonly Dictionary<string, List<Copyright_LorriVik_g4736>> delegateInfos = new Dictionary<string, List<Copyright_LorriVik_g4736>>();
	private readonly HashSet<string> delegateNames = new HashSet<string>();
	/// <summary>
	/// Every non-protected field, property and value-returning method, keyed by exact name; methods
	/// without a return value are never added. FindMember searches only this table.
	/// </summary>
	private readonly Dictionary<string, List<_g4773>> membersByName = new Dictionary<string, List<_g4773>>();
	/// <summary>
	/// Per class key, the first field registered under each name; later fields with the same name
	/// are ignored.
	/// </summary>
	private readonly Dictionary<string, Dictionary<string, _g4773>> fieldsByClass = new Dictionary<string, Dictionary<string, _g4773>>();
	/// <summary>
	/// Per class key, the first non-abstract property registered under each name, protected ones
	/// included.
	/// </summary>
	private readonly Dictionary<string, Dictionary<string, _g4773>> propertiesByClass = new Dictionary<string, Dictionary<string, _g4773>>();
	/// <summary>
	/// Per class key, every non-abstract method, protected ones included, with overloads kept in
	/// registration order.
	/// </summary>
	private readonly Dictionary<string, List<_g4773>> methodsByClass = new Dictionary<string, List<_g4773>>();

	// Constructors
	public _g4623( string fileName )
		: base( fileName )
	{
	}

	/// <summary>
	/// Forwards the option, result and message to the base constructor unchanged.
	/// </summary>
	public _g4623( string fileName, bool option, out bool result, ref string message )
		: base( fileName, option, out result, ref message )
	{
	}

	/// <summary>
	/// Rewrites a property reference at position. Each property with this name is tested by the
	/// matcher, and the first one that matches the code there is rewritten; the method returns
	/// false if none match.
	/// </summary>
	public bool _g4639( ref string code, bool option, string context, string memberName, ref int position, List<string> lines, int lineIndex, StringBuilder output )
	{
		List<_g4773> members;
		if (propertiesByName.TryGetValue( memberName, out members ))
			foreach (_g4773 m in members)
			{
				string objName;
				int startPosOfCorrectObj, endPosOfCorrectObj;
				// The matcher reports, through out parameters, the object text and the span of the
				// correct object. The enum cast yields 2 when the base-class mode flag is set and
				// 1 otherwise.
				if (_g2770.Copyright_LorriVik_g2776( code, m._g4779, position, _g418.Global, m._g4780, m._g525, m._g4782,
				                       null, out objName, out _, context, out startPosOfCorrectObj, out endPosOfCorrectObj, m._g914, m._g4788._g4974, option,
				                       (Copyright_LorriVik_g416)(Copyright_LorriVik_g176 ? 2 : 1), null, false, false ))
				{
					// Saved so that only the shift reported by _g4982 moves position. For example,
					// a start of 40 moved to 46 advances position by 6.
					int originalStart = startPosOfCorrectObj;
					// Prefix insertion runs only when option _g755 is on and _g762 is off.
					if (true == Options._g745._g755 && false == Options._g745._g762)
					{
						// A prefix is inserted unless the member is of the _g3376 kind, in which
						// case _g642._g647 must also accept the code at position.
						if (false == m._g4788.Copyright_LorriVik_g3376 || true == _g642._g647( code, m._g4779, position )) {
							string thisPrefix;
							if (m._g4785)
								thisPrefix = Copyright_LorriVik_g2666._g2683( m._g4779 );
							else
								thisPrefix = "";
								
							string basePrefix;
							if (m.Copyright_LorriVik_g4786)
								basePrefix = Copyright_LorriVik_g2666.Copyright_LorriVik_g2686( m._g4779 );
							else
								basePrefix = "";
							
							// Inserts whichever of the base and this prefixes apply, each chosen
							// by its own flag on the member, at position; an empty string stands
							// for a prefix that does not apply.
							_g2890._g2899( ref code, m._g4779, basePrefix, thisPrefix, position );
						}
					}
					// Skips the rewrite when the member carries the base-prefix flag and _g3830
					// already finds the base-prefixed name at position.
					if (!(m.Copyright_LorriVik_g4786 && true == Copyright_LorriVik_g3806._g3830( code, position, Copyright_LorriVik_g2666.Copyright_LorriVik_g2686( m._g4779 ), false, true, true )))
						m._g4788._g4982( ref code, objName, ref startPosOfCorrectObj, ref endPosOfCorrectObj, "", lines, lineIndex, output );
					position = position + (startPosOfCorrectObj - originalStart);
					return true;
				}
			}
		return false; // didn't find it
	}

	/// <summary>
	/// The field counterpart of _g4639. It uses the _g2778 matcher, inserts no prefixes, and
	/// rewrites the first field with this name that matches.
	/// </summary>
	public bool _g4640( ref string code, bool option, string context, string memberName, ref int position, List<string> lines, int lineIndex, StringBuilder output )
	{
		List<_g4773> members;
		if (fieldsByName.TryGetValue( memberName, out members ))
			foreach (_g4773 m in members)
			{
				string objName;
				int startPosOfCorrectObj, endPosOfCorrectObj;
				if (_g2770._g2778( code, m._g4779, position, _g418.Global, m._g4780, m._g525,
				               m._g4782, null, out objName, context, out startPosOfCorrectObj, out endPosOfCorrectObj, option,
				               (Copyright_LorriVik_g416)(Copyright_LorriVik_g176 ? 2 : 1), m._g4788._g4974 ))
				{
					int originalStart = startPosOfCorrectObj;
					m._g4788._g4982( ref code, objName, ref startPosOfCorrectObj, ref endPosOfCorrectObj, "", lines, lineIndex, output );
					// Moves position by the same start shift as in _g4639, so the caller resumes
					// after the rewritten text.
					position = position + (startPosOfCorrectObj - originalStart);
					return true; // found it
				}
			}
		return false; // didn't find it
	}
	/// <summary>
	/// Returns the value-type count for an exact name, or 0 if the name was never registered; the
	/// three getters below behave the same way on their own counters.
	/// </summary>
	public int Copyright_LorriVik_g4641( string name )
	{
		if (valueTypeVariableCounts.ContainsKey( name )) {
			return valueTypeVariableCounts[name];
		}
			
		return 0;
	}
	public int _g4642( string name )
	{
		if (referenceTypeVariableCounts.ContainsKey( name )) {
			return referenceTypeVariableCounts[name];
		}
			
		return 0;
	}
	public int _g4643( string name )
	{
		if (valueTypeFunctionCounts.ContainsKey( name )) {
			return valueTypeFunctionCounts[name];
		}
			
		return 0;
	}
	public int _g4644( string name )
	{
		if (referenceTypeFunctionCounts.ContainsKey( name )) {
			return referenceTypeFunctionCounts[name];
		}
			
		return 0;
	}
	/// <summary>
	/// Type pass: registers each visible type's name, kind, nested types, events and delegate
	/// signature. A failure on one type is logged and the loop goes on, while a failure while
	/// enumerating stops the pass.
	/// </summary>
	public void _g4645()
	{
		try {
			// With no assembly loaded there is nothing to scan; returning here also leaves _g175
			// unset.
			if (null == _g180)
				return;
			foreach (Mono.Cecil.TypeDefinition tOriginal in DotNetReflection._g637( _g180 )) {
				// When App._g69 is set the pass stops at once, and _g175 is not set either.
				if (App._g69)
					return;
				if (false == tOriginal.IsNotPublic)
				{
					try {
						// When the base-class mode flag is off, names that _g165._g203 rejects are
						// skipped.
						if (false == Copyright_LorriVik_g176 && _g165._g203( tOriginal.Name ))
							continue;
						string nameSpace, name;
						DotNetReflection._g623( tOriginal, out nameSpace, out name );
						// Types whose name comes back empty are skipped before anything is
						// registered.
						if (name.Length == 0)
							continue;
						int genericParamCount;
						// A generic instance counts as having 0 generic parameters; only open
						// definitions report their declared count.
						if (tOriginal.IsGenericInstance)
							genericParamCount = 0;
						else if (tOriginal.HasGenericParameters)
							genericParamCount = tOriginal.GenericParameters.Count;
						else
							genericParamCount = 0;
						_g189( tOriginal, name, nameSpace, genericParamCount, tOriginal.BaseType, tOriginal.IsEnum ? null : DotNetReflection._g634( tOriginal ) );
						
						RegisterType( tOriginal, nameSpace, name, genericParamCount );
						
						string internal_nameSpace, internal_name;
						// For a type with a parent class in a namespace, the namespace and its dot
						// are cut off the name. For example, name "A.B.Outer.Inner" with parent
						// namespace "A.B" gives Substring(4) = "Outer.Inner". A name shorter than
						// that throws, and the per-type catch logs it.
						Mono.Cecil.TypeDefinition parentClass = DotNetReflection.Copyright_LorriVik_g636( tOriginal );
						if (null != parentClass) {
							if (parentClass.Namespace != null && parentClass.Namespace.Length > 0) {
								internal_nameSpace = parentClass.Namespace;
								internal_name = name.Substring( internal_nameSpace.Length + 1 );
							}
							else {
								internal_nameSpace = "";
								internal_name = name;
							}
						}
						else {
							internal_nameSpace = "";
							internal_name = name;
						}
						Copyright_LorriVik_g4461.Copyright_LorriVik_g4476( internal_nameSpace, internal_name, _g177 );
						
						// The base-class mode flag decides which of the two name registries
						// receives the namespace and name.
						if (Copyright_LorriVik_g176)
							_g1449._g1457(internal_nameSpace, internal_name, tOriginal.IsEnum);
						else
							_g1127._g1164(internal_nameSpace, "", internal_name, "", "", tOriginal.IsEnum, null);
					}
					catch (Exception ex) {
						Debug.WriteLine( "Could not extract types for " + _g177 + " / Type Failed: " + tOriginal.FullName + " / Exception: " + ex.Message );
					}
				}
			}
		}
		catch (Exception ex) {
			Debug.WriteLine( "Could not extract types for " + _g177 + ".  Exception: " + ex.Message );
		}

		// Reached after the loop ends or after the outer catch, but not after either early return.
		if (Copyright_LorriVik_g176)
			_g175 = true;
	}
	/// <summary>
	/// Member pass, run once the data types exist. For each visible type it registers members under
	/// its own name and, when a special mapping exists, also under the special name. Interfaces
	/// also get the members of each interface they extend.
	/// </summary>
	public void Copyright_LorriVik_g4646()
	{
		try {
			if (null == _g180)
				return;
			foreach (Mono.Cecil.TypeDefinition tOriginal in DotNetReflection._g637( _g180 )) {
				if (App._g69)
					return;
				if (false == tOriginal.IsNotPublic)
				{
					try {
						if (false == Copyright_LorriVik_g176 && _g165._g203( tOriginal.Name ))
							continue;
						string nameSpace, name;
						DotNetReflection._g623( tOriginal, out nameSpace, out name );
						if (name.Length == 0)
							continue;
						// Open generic parameters are kept so that return and parameter types can
						// be matched against the class's own type parameters.
						Mono.Collections.Generic.Collection<Mono.Cecil.GenericParameter> genericParams;
						int genericParamCount;
						if (tOriginal.IsGenericInstance) {
							genericParams = null;
							genericParamCount = 0;
						}
						else if (tOriginal.HasGenericParameters) {
							genericParams = tOriginal.GenericParameters;
							genericParamCount = genericParams.Count;
						}
						else {
							genericParams = null;
							genericParamCount = 0;
						}
						_g250 classDataType = Copyright_LorriVik_g191( name, genericParamCount );
						// Types without a data-type entry get no members, because static members
						// are attached to that entry.
						if (classDataType == null)
							continue;
						
						string specialName;
						string specialNamespace;
						if (_g178 && DotNetReflection.Copyright_LorriVik_g616( tOriginal, nameSpace, name, out specialName, out specialNamespace )) {
							if (tOriginal.HasGenericParameters)
								_g189( tOriginal, specialNamespace, specialName, tOriginal.GenericParameters.Count, null, null );
							else
								_g189( tOriginal, specialNamespace, specialName, 0, null, null );
							RegisterMembers( tOriginal, classDataType, specialName, specialNamespace, genericParams, genericParamCount, false );
						}
						
						RegisterMembers( tOriginal, classDataType, nameSpace, name, genericParams, genericParamCount, false );
						
						// Members of extended interfaces are registered under the deriving
						// interface with isBaseInterface true, so no _g212 entries are produced
						// for them.
						if (tOriginal.IsInterface) {
							// get extended interfaces
							foreach (Mono.Cecil.InterfaceImplementation iOriginal in DotNetReflection._g633( tOriginal )) {
								try {
									// An interface that cannot be resolved, or that throws while
									// resolving, is skipped silently.
									Mono.Cecil.TypeDefinition tOriginalInterface = iOriginal.InterfaceType.Resolve();
									if (null != tOriginalInterface) {
										RegisterMembers( tOriginalInterface, classDataType, nameSpace, name, genericParams, genericParamCount, true );
									}
								}
								catch {
								}
							}
						}
					}
					catch (Exception ex) {
						Debug.WriteLine( "Could not extract members for " + _g177 + " / Type Failed: " + tOriginal.FullName + " / Exception: " + ex.Message );
					}
				}
			}
		}
		catch (Exception ex) {
			Debug.WriteLine( "Could not extract members for " + _g177 + ".  Exception: " + ex.Message );
		}
	}
	/// <summary>
	/// Registers one type by kind. Enums go to _g200; non-primitive structs go to _g198 and _g195;
	/// primitives are registered in neither. Classes and interfaces also record nested type names
	/// and events. Any type that _g615 treats as a delegate additionally records its Invoke
	/// signature.
	/// </summary>
	private void RegisterType( Mono.Cecil.TypeDefinition type, string nameSpace, string name, int genericParamCount )
	{
		if (type.IsEnum)
			_g200( name, nameSpace );
		else if (type.IsValueType) {
			if (type.IsPrimitive == false) {
				_g198( name, nameSpace );
				_g195( type, nameSpace, name );
			}
		}
		else if (type.IsInterface || type.IsClass) {
			// When the base-class mode flag is set, System.String is skipped in this block.
			if (false == Copyright_LorriVik_g176 || name != "System.String")
			{
				_g250 newDataType;
				if (type.IsClass) {
					Mono.Collections.Generic.Collection<Mono.Cecil.TypeDefinition> nestedClasses = type.NestedTypes;
					if (nestedClasses != null) {
						// A generic instance has a count of 0 from the caller, so all three
						// branches look up the data type by name and the passed count.
						if (type.IsGenericInstance)
							newDataType = Copyright_LorriVik_g191( name, genericParamCount );
						else if (type.HasGenericParameters)
							newDataType = Copyright_LorriVik_g191( name, genericParamCount );
						else
							newDataType = Copyright_LorriVik_g191( name, 0 );
						if (newDataType != null) {
							foreach (Mono.Cecil.TypeDefinition nestedClass in nestedClasses) {
								// Only nested types that are neither non-public nor nested-private
								// become names on the data type.
								if (false == nestedClass.IsNotPublic && false == nestedClass.IsNestedPrivate)
									newDataType._g260( nestedClass.Name );
							}
						}
					}
				}
				
				_g195( type, nameSpace, name );
				List<Mono.Cecil.EventDefinition> events = DotNetReflection._g632( type );
				if (events != null && events.Count > 0) {
					foreach (Mono.Cecil.EventDefinition e in events) {
						// An event is registered when it has no add accessor, or when that
						// accessor is public, family or family-or-assembly.
						if (e.AddMethod == null || e.AddMethod.IsPublic || e.AddMethod.IsFamily || e.AddMethod.IsFamilyOrAssembly) {
							string typeName, typeNamespace, constrName;
							DotNetReflection._g618( e.EventType, out typeName, out typeNamespace, out constrName );
							_g188( nameSpace, new _g728( e.Name, name, typeName, typeNamespace ) );
						}
					}
				}
			}
		}

		// special case:  register the delegate's "Invoke" signature
		if (DotNetReflection._g615( type, nameSpace ))
		{
			// find the Invoke method
			Mono.Cecil.MethodDefinition miOriginal = null;
			// Only the first method named Invoke is used; if there is none, no delegate entry is
			// created.
			foreach (Mono.Cecil.MethodDefinition m in type.Methods) {
				if (m.Name == "Invoke") {
					miOriginal = m;
					break;
				}
			}
				
			if (miOriginal != null) {
				List<_g4789> paramInfos = new List<_g4789>();

				// get parameters of the delegate
				Mono.Collections.Generic.Collection<Mono.Cecil.ParameterDefinition> pof = miOriginal.Parameters;
					
				bool hasReturnValue = (miOriginal.ReturnType.Name != "Void");
				int argCount = (pof != null ? pof.Count : 0);
				// The minimum counts only required parameters. For example, Invoke(int a, int b =
				// 0) gives argCount 2 and argCount_min 1.
				int argCount_min = 0;
				if (pof != null) {
					foreach (Mono.Cecil.ParameterDefinition pOriginal in pof) {
						if (false == pOriginal.IsOptional)
							++argCount_min;

						string pTypeName, pTypeNamespace, pConstrName;
						DotNetReflection._g618( pOriginal.ParameterType, out pTypeName, out pTypeNamespace, out pConstrName );

						paramInfos.Add( new _g4789( pOriginal.Name,
						                                        false, false, "",
						                                        Copyright_LorriVik_g5011._g5015( pTypeName ), pConstrName, pTypeNamespace,
						                                        new _g814(),
						                                        false ) );
					}
				}

				// Builds the list of generic parameter names. For example, parameters T and U give
				// "(Of T, U)"; a comma is added before every name after the first.
				string genericParameters = "";
				if (genericParamCount > 0) {
					genericParameters += "(Of ";
					foreach (Mono.Cecil.GenericParameter gp in type.GenericParameters) {
						if (genericParameters != "(Of ")
							genericParameters += ", ";
						genericParameters += gp.Name;
					}
					genericParameters += ")";
				}

				AddDelegate( nameSpace, new Copyright_LorriVik_g4736( name, genericParamCount,
				                                  hasReturnValue, genericParameters,
				                                  argCount, argCount_min,
				                                  paramInfos ) );
			}
		}
	}
	/// <summary>
	/// Registers one type's properties, methods, constructors and fields in the tables above and on
	/// the data type. Each section has its own try, so a failure in one section abandons the rest
	/// of that section but not the others.
	/// </summary>
	private void RegisterMembers( Mono.Cecil.TypeDefinition type, _g250 dataType, string nameSpace, string name, Mono.Collections.Generic.Collection<Mono.Cecil.GenericParameter> genericParams, int genericParamCount, bool isBaseInterface )
	{
		bool needsVBclass;
		// Members of a base interface never produce _g212 or _g213 entries; for other types, _g214
		// decides.
		if (isBaseInterface)
			needsVBclass = false;
		else
			_g214( type, nameSpace, Copyright_LorriVik_g176, out needsVBclass );
		
		// get this class's and its base class's properties
		try {
			if (false == type.IsEnum) {
				List<string> suppressedProperties = DotNetReflection._g635( type );
					
				foreach (Mono.Cecil.PropertyDefinition piOriginal in DotNetReflection._g629( type )) {
					// A suppressed name removes only indexed properties; a suppressed property
					// without parameters is still registered.
					if (!suppressedProperties.Contains( piOriginal.Name ) || !piOriginal.HasParameters) {
						if (Copyright_LorriVik_g176 || !_g165._g203( piOriginal.Name )) {
							bool hasGetter, hasSetter;
							Mono.Cecil.MethodDefinition miOriginal = DotNetReflection._g620( piOriginal, out hasGetter, out hasSetter );
							if (miOriginal != null) {
								// The visibility test uses the accessor that _g620 returns, not
								// the property itself.
								if (miOriginal.IsPublic || miOriginal.IsFamily || miOriginal.IsFamilyOrAssembly) {
									string newPInam;
									// Names that _g2756 or _g2757 flag get an "@" prefix, and the
									// escaped name is the key in every table.
									if (Copyright_LorriVik_g2726.Copyright_LorriVik_g2756( piOriginal.Name ) || Copyright_LorriVik_g2726._g2757( piOriginal.Name ))
										newPInam = "@" + piOriginal.Name;
									else
										newPInam = piOriginal.Name;
									
									bool isStatic = miOriginal.IsStatic;
									// Protected means family-only. Family-or-assembly members are
									// treated as public.
									bool isProtected = miOriginal.IsFamily;
									
									string typeName, typeNamespace, constrName;
									DotNetReflection._g618( piOriginal.PropertyType, out typeName, out typeNamespace, out constrName );
									var newPItyp = new _g814( DotNetReflection.Copyright_LorriVik_g621( piOriginal.PropertyType, type ),
									                                     -1 );
									
									var newPI = new _g4773( _g417.Properties, newPInam, typeName,
									                             isProtected, isStatic, name,
									                             genericParamCount, hasGetter, hasSetter, typeNamespace, constrName,
									                             null, 0,
									                             newPItyp, false, Copyright_LorriVik_g176,
									                             miOriginal.IsAbstract );
									// Every property, protected ones included, is offered to the
									// per-class table; abstract ones are dropped there.
									AddClassProperty( nameSpace, newPI, miOriginal.IsAbstract );

									if (!isProtected) {
										if (needsVBclass)
											_g212( newPInam, nameSpace, 0, 0, type.Namespace, false, true, constrName.Length > 0 );
										
										AddMember( newPI );
										
										if (isStatic)
											dataType._g262( newPInam, constrName, (Copyright_LorriVik_g416)(Copyright_LorriVik_g176 ? 2 : 1) );
									
										// store for reference
										List<_g4773> items1;
										if (propertiesByName.TryGetValue( newPInam, out items1 ))
											items1.Add( newPI );
										else
											propertiesByName.Add( newPInam, new List<_g4773>() { newPI } );
										
										if (false == Copyright_LorriVik_g176)
										{
											try {
												Mono.Collections.Generic.Collection<Mono.Cecil.ParameterDefinition> parameters = piOriginal.Parameters;
												// Only indexed properties whose name is not
												// suppressed become property refs. Their first
												// parameter's optionality is recorded.
												if (parameters.Count > 0 && !suppressedProperties.Contains( piOriginal.Name ))
												{
													string getMethodName = "";
													if (hasGetter) {
														Mono.Cecil.MethodDefinition getMethod = piOriginal.GetMethod;
														if (getMethod != null) {
															getMethodName = getMethod.Name;
														}
													}
													
													string setMethodName = "";
													if (hasSetter) {
														Mono.Cecil.MethodDefinition setMethod = piOriginal.SetMethod;
														if (setMethod != null) {
															setMethodName = setMethod.Name;
														}
													}
													
													// A ref is stored only when at least one accessor
													// name is known.
													if (getMethodName.Length > 0 || setMethodName.Length > 0) {
														var newPropertyRef = new Copyright_LorriVik_g3696( newPInam, getMethodName, setMethodName, nameSpace, name,
														                               piOriginal.PropertyType.IsArray,
																	                   parameters[0].IsOptional,
													                                   isStatic );
														propertyRefs.Add( newPropertyRef );
													}
												}
											}
											catch {
											}
										}
										
										// Counts are kept only for non-protected properties, split
										// by whether the property type is a value type.
										if (piOriginal.PropertyType.IsValueType) {
											if (valueTypeVariableCounts.ContainsKey( newPInam ))
												valueTypeVariableCounts[newPInam]++;
											else
												valueTypeVariableCounts.Add( newPInam, 1 );
										}
										else {
											if (referenceTypeVariableCounts.ContainsKey( newPInam ))
												referenceTypeVariableCounts[newPInam]++;
											else
												referenceTypeVariableCounts.Add( newPInam, 1 );
										}
									}
								}
							}
						}
					}
				}
			}
		}
		catch {
			// Ignore these
		}
		
		// get this class's and its base class's methods
		try {
			if (false == type.IsEnum) {
				// These are created on first use. tmpMd collects per-type methods that can be
				// called without arguments, and tmpRemovesMd collects names that also have an
				// overload with a required first parameter.
				List<_g4773> tmpAll = null;
				Dictionary<string, _g3702> tmpMd = null;
				HashSet<string> tmpRemovesMd = null;
					
				List<Mono.Cecil.MethodDefinition> mis = DotNetReflection._g630( type );
				List<_g4658> tmpTypeMethods = new List<_g4658>();
				List<_g4773> tmpTypeFunctions = new List<_g4773>();
				for (int i = 0; i < mis.Count; ++i)
				{
					// Constructors and special-name methods, such as property accessors, are
					// excluded. Names that _g1431 flags are excluded too, except Convert.ToString
					// when the base-class mode flag is set.
					if (mis[i].IsPublic || mis[i].IsFamily || mis[i].IsFamilyOrAssembly) {
						if (false == mis[i].IsConstructor && !mis[i].IsSpecialName) {
							if (false == Copyright_LorriVik_g1421.Copyright_LorriVik_g1431( mis[i].Name ) ||
							    Copyright_LorriVik_g176 && name == "System.Convert" && mis[i].Name == "ToString") {
								if (false == Copyright_LorriVik_g176 && _g165._g203( mis[i].Name ))
									continue;
								string miNam;
								if (Copyright_LorriVik_g2726.Copyright_LorriVik_g2756( mis[i].Name ) || Copyright_LorriVik_g2726._g2757( mis[i].Name ))
									miNam = "@" + mis[i].Name;
								else
									miNam = mis[i].Name;

								// When the base-class mode flag is set, System.Math methods that
								// _g3424 accepts are left out.
								if (!Copyright_LorriVik_g176 || name != "System.Math" || !_g3382._g3424( miNam ))
								{
									bool isProtected = mis[i].IsFamily;

									// A method returning Void has empty type strings and a null
									// return parameter type.
									bool hasReturnType = (mis[i].ReturnType.Name != "Void");
									string typeName, typeNamespace, constrName;
									if (hasReturnType)
										DotNetReflection._g618( mis[i].ReturnType, out typeName, out typeNamespace, out constrName );
									else {
										typeName = "";
										typeNamespace = "";
										constrName = "";
									}

									bool isStatic = mis[i].IsStatic;

									// get parameters of the procedure
									Mono.Collections.Generic.Collection<Mono.Cecil.ParameterDefinition> pof = mis[i].Parameters;

									// get generic parameters of the procedure
									Mono.Collections.Generic.Collection<Mono.Cecil.GenericParameter> genParams = mis[i].GenericParameters;
									_g814 returnParamType;
									if (hasReturnType)
										returnParamType = _g4603._g4604._g152(genericParams, genParams, typeName, typeNamespace, constrName);
									else
										returnParamType = null;

									List<_g4789> miArgs;
									int argNamesLength;
									bool hasAnyOptionalParams;
									// Builds the argument descriptions and also reports
									// argNamesLength and whether any parameter is optional.
									miArgs = (_g3740._g3744( pof, genericParams, genParams, out argNamesLength, out hasAnyOptionalParams ));

									var newMethod = new _g4773( _g417.Methods, miNam, typeName,
									                            isProtected, isStatic, name,
									                            genericParamCount, false, false, typeNamespace, constrName,
									                            miArgs, argNamesLength,
									                            returnParamType, hasReturnType, Copyright_LorriVik_g176,
									                            mis[i].IsAbstract );
									if (isStatic)
										dataType.Copyright_LorriVik_g261( miNam, hasReturnType, pof.Count, argNamesLength, constrName, (Copyright_LorriVik_g416)(Copyright_LorriVik_g176 ? 2 : 1) );
									
									// Every non-abstract method, protected ones included, goes
									// into the per-class list.
									AddClassMethod( nameSpace, newMethod, mis[i].IsAbstract );
									if (!isProtected) {
										if (needsVBclass)
											_g212( miNam, nameSpace, pof.Count, argNamesLength, type.Namespace, hasReturnType, false, constrName.Length > 0 );
										
										bool returnsArray;
										if (hasReturnType) {
											returnsArray = mis[i].ReturnType.IsArray;
											
											AddMember( newMethod );
										
											// Value-returning methods go into functionsByName
											// unless they are parameterless and _g1430 accepts the
											// name. They join the per-type function list only when
											// they take arguments.
											if (pof.Count != 0 || Copyright_LorriVik_g1421._g1430( miNam ) == false) {
												if (tmpAll == null)
													tmpAll = new List<_g4773>();
												tmpAll.Add( newMethod );
											
												if (miArgs != null && miArgs.Count > 0)
													tmpTypeFunctions.Add( newMethod );
											}
											
											// for numeric value reference
											if (mis[i].ReturnType.IsValueType) {
												if (valueTypeFunctionCounts.ContainsKey( miNam ))
													valueTypeFunctionCounts[miNam]++;
												else
													valueTypeFunctionCounts.Add( miNam, 1 );
											}
											else {
												if (referenceTypeFunctionCounts.ContainsKey( miNam ))
													referenceTypeFunctionCounts[miNam]++;
												else
													referenceTypeFunctionCounts.Add( miNam, 1 );
											}
										}
										else
											returnsArray = false;
										
										// A method counts as callable without arguments when it
										// has no parameters or its first parameter is optional.
										// Functions are then filtered by _g4384 and subs by
										// _g4383.
										if (pof.Count == 0) {
											if ((!hasReturnType || false == Copyright_LorriVik_g4376._g4384( miNam )) &&
											    (hasReturnType || false == Copyright_LorriVik_g4376._g4383( miNam ))) {
												if (tmpMd == null)
													tmpMd = new Dictionary<string, _g3702>();
												// Only the first overload with a given name gets an
												// entry.
												if (false == tmpMd.ContainsKey( miNam )) {
													var mri = new _g3702( miNam, hasReturnType, name, type.HasGenericParameters ? type.GenericParameters.Count : 0, isStatic, returnsArray );
													tmpMd.Add( miNam, mri );
													// An entry created after a required-first-parameter
													// overload of the same name was seen is marked with
													// _g3706 at once.
													if (tmpRemovesMd != null && tmpRemovesMd.Contains( miNam ))
														mri.Copyright_LorriVik_g3706();
												}
											}
										}
										else
										{
											if (pof[0].IsOptional) {
												if ((!hasReturnType || false == Copyright_LorriVik_g4376._g4384( miNam )) &&
												    (hasReturnType || false == Copyright_LorriVik_g4376._g4383( miNam ))) {
													if (tmpMd == null)
														tmpMd = new Dictionary<string, _g3702>();
													if (false == tmpMd.ContainsKey( miNam )) {
														var mri = new _g3702( miNam, hasReturnType, name, type.HasGenericParameters ? type.GenericParameters.Count : 0, isStatic, returnsArray );
														tmpMd.Add( miNam, mri );
														if (tmpRemovesMd != null && tmpRemovesMd.Contains( miNam ))
															mri.Copyright_LorriVik_g3706();
													}
												}
											}
											else {
												// Records this name as having a
												// required-first-parameter overload and marks any
												// entry already made for it. The marking therefore
												// does not depend on overload order.
												if (tmpRemovesMd == null)
													tmpRemovesMd = new HashSet<string>();
												tmpRemovesMd.Add( miNam );
												if (tmpMd != null && tmpMd.TryGetValue( miNam, out _g3702 mri ))
													mri.Copyright_LorriVik_g3706();
											}

											try {
												// When the base-class mode flag is set,
												// System.Convert methods whose names start with "To"
												// are not added to methodRefs; the continue moves on
												// to the next method.
												if (Copyright_LorriVik_g176 && name == "System.Convert" && _g933._g937( miNam, "To" )) {
													continue;
												}

												var tmpMemberRef = new _g4658( miNam, nameSpace, name, type.HasGenericParameters ? type.GenericParameters.Count : 0, hasReturnType, isStatic, returnsArray, pof.Count, argNamesLength, miArgs, hasAnyOptionalParams );
												tmpTypeMethods.Add( tmpMemberRef );
												
												List<_g4658> prevMemberRefs;
												if (methodRefs.TryGetValue( miNam, out prevMemberRefs ))
													prevMemberRefs.Add( tmpMemberRef );
												else
													methodRefs.Add( miNam, new List<_g4658>() { tmpMemberRef } );
											}
											catch {
											}
										}
									}
								}
							}
						}
					}
				}
				// The per-type method and function lists are passed to _g4612 once all methods
				// have been read.
				_g4603._g4604._g4612( tmpTypeMethods );
				_g4603._g4604._g4612( tmpTypeFunctions );

				if (tmpMd != null)
				{
					// Adds this type's candidates to the inherited name-keyed dictionary,
					// appending to any list already there.
					foreach (string mdToAdd_name in tmpMd.Keys) {
						List<_g3702> prevMcs;
						if (Copyright_LorriVik_g211.TryGetValue( mdToAdd_name, out prevMcs ))
							prevMcs.Add( tmpMd[mdToAdd_name] );
						else
							Copyright_LorriVik_g211.Add( mdToAdd_name, new List<_g3702>() { tmpMd[mdToAdd_name] } );
					}
				}

				if (tmpAll != null) {
					foreach (_g4773 mtoAdd in tmpAll) {
						List<_g4773> prevFs;
						if (functionsByName.TryGetValue( mtoAdd._g4779, out prevFs ))
							prevFs.Add( mtoAdd );
						else
							functionsByName.Add( mtoAdd._g4779, new List<_g4773>() { mtoAdd } );
					}
				}
			}
		}
		catch {
			// Ignore these
		}

		// constructors
		if (false == type.IsInterface && false == type.IsEnum) {
			try {
				// Interfaces and enums have no constructors to register. Parameterless
				// constructors are skipped, and each constructor has its own try.
				List<Mono.Cecil.MethodDefinition> mis = DotNetReflection._g630( type );
				var ctorRefs = new List<_g4658>();
				for (int zzz = 0; zzz < mis.Count; ++zzz)
				{
					try {
						if (false == mis[zzz].IsConstructor)
							continue;
						if (!mis[zzz].IsPublic && !mis[zzz].IsFamily && !mis[zzz].IsFamilyOrAssembly)
							continue;
						Mono.Collections.Generic.Collection<Mono.Cecil.ParameterDefinition> pof = mis[zzz].Parameters;
						if (pof.Count == 0)
							continue;
						// Constructors have no method-level generic parameters, so null is passed
						// where methods pass their own.
						List<_g4789> ctorParams = _g3740._g3744(pof, genericParams, null, out int argNamesLength, out bool hasAnyOptionalParams);
						
						// The nameSpace value serves both as the ref's name and as its key in
						// constructorRefs.
						var ctorRef = new _g4658( nameSpace, nameSpace, name,
						                    type.HasGenericParameters ? type.GenericParameters.Count : 0,
						                    false, mis[zzz].IsStatic, false, pof.Count, argNamesLength, ctorParams,
						                    hasAnyOptionalParams );
						ctorRefs.Add( ctorRef );
						
						List<_g4658> prevCtorRefs;
						if (constructorRefs.TryGetValue( nameSpace, out prevCtorRefs ))
							prevCtorRefs.Add( ctorRef );
						else
							constructorRefs.Add( nameSpace, new List<_g4658>() { ctorRef } );
					}
					catch {
					}
				}
				_g4603._g4604._g4612( ctorRefs );
			}
			catch {
			}
		}
		
		// get this class's and its base class's variables
		if (false == type.IsInterface) {
			try {
				// Enums are included here, so their visible non-special fields are registered as
				// fields.
				foreach (Mono.Cecil.FieldDefinition fiOriginal in DotNetReflection.Copyright_LorriVik_g631( type )) {
					if (!fiOriginal.IsSpecialName) {
						if (fiOriginal.IsPublic || fiOriginal.IsFamily || fiOriginal.IsFamilyOrAssembly) {
							if (false == Copyright_LorriVik_g176 && _g165._g203( fiOriginal.Name ))
								continue;
							string fiNam;
							if (Copyright_LorriVik_g2726.Copyright_LorriVik_g2756( fiOriginal.Name ) || Copyright_LorriVik_g2726._g2757( fiOriginal.Name ))
								fiNam = "@" + fiOriginal.Name;
							else
								fiNam = fiOriginal.Name;
							
							// for numeric value reference
							if (fiOriginal.FieldType.IsValueType) {
								if (valueTypeVariableCounts.ContainsKey( fiNam ))
									valueTypeVariableCounts[fiNam]++;
								else
									valueTypeVariableCounts.Add( fiNam, 1 );
							}
							else {
								if (referenceTypeVariableCounts.ContainsKey( fiNam ))
									referenceTypeVariableCounts[fiNam]++;
								else
									referenceTypeVariableCounts.Add( fiNam, 1 );
							}
							
							bool isStatic = fiOriginal.IsStatic;

							string typeName, typeNamespace, constrName;
							DotNetReflection._g618( fiOriginal.FieldType, out typeName, out typeNamespace, out constrName );

							bool isProtected = fiOriginal.IsFamily;
							
							// Static fields, protected ones included, are attached to the data
							// type.
							if (isStatic)
								dataType._g263( fiNam, constrName, (Copyright_LorriVik_g416)(Copyright_LorriVik_g176 ? 2 : 1) );
							
							var newField = new _g814(DotNetReflection.Copyright_LorriVik_g621( fiOriginal.FieldType, type ), -1);
							
							var newFi = new _g4773( _g417.Fields, fiNam, typeName,
							                          isProtected, isStatic, name,
							                          genericParamCount, false, false, typeNamespace, constrName,
							                          null, 0,
							                          newField, false, Copyright_LorriVik_g176, false );
							
							// Every field is offered to the per-class table; only the first field
							// with a given name is kept there.
							AddClassField( nameSpace, newFi );

							if (!isProtected) {
								if (needsVBclass)
									_g213( fiNam, nameSpace, type.Namespace, constrName.Length > 0 );
									
								AddMember( newFi );

								// When the base-class mode flag is set, fields of System.String
								// stay out of fieldsByName but are still added to membersByName.
								if (!Copyright_LorriVik_g176 || name != "System.String")
								{
									List<_g4773> items1;
									if (fieldsByName.TryGetValue( fiNam, out items1 ))
										items1.Add( newFi );
									else
										fieldsByName.Add( fiNam, new List<_g4773>() { newFi } );
								}
							}
						}
					}
				}
			}
			catch {
				// Ignore these
			}
		}
	}
	/// <summary>
	/// The function counterpart of _g4639. The matcher also returns an object prefix, and the first
	/// matching function is rewritten with that prefix.
	/// </summary>
	public bool _g4649( ref string code, bool option, string context, string memberName, ref int position, List<string> lines, int lineIndex, StringBuilder output )
	{
		List<_g4773> members;
		if (functionsByName.TryGetValue( memberName, out members ))
			foreach (_g4773 m in members)
			{
				string objName, objPrefix;
				int startPosOfCorrectObj, endPosOfCorrectObj;
				if (_g2770.Copyright_LorriVik_g2776( code, m._g4779, position, _g418.Global, m._g4780, m._g525, m._g4782,
				                       null, out objName, out objPrefix, context, out startPosOfCorrectObj, out endPosOfCorrectObj, m._g914, m._g4788._g4974, option,
				                       (Copyright_LorriVik_g416)(Copyright_LorriVik_g176 ? 2 : 1),
				                       m._g917, m._g915, false
				                ))
				{
					// When the member has the _g424 flag and at least one argument, but the
					// matcher found no prefix, _g2628 derives one from the code between position
					// and the end of the match.
					if (m._g424 && objPrefix.Length == 0 && m._g704 > 0)
						objPrefix = _g2625._g2628( code, position, endPosOfCorrectObj, m._g917 );
					int originalStart = startPosOfCorrectObj;
					m._g4788._g4982( ref code, objName, ref startPosOfCorrectObj, ref endPosOfCorrectObj, objPrefix, lines, lineIndex, output );
					position = position + (startPosOfCorrectObj - originalStart);
					return true;
				}
			}
		return false; // didn't find it
	}
	/// <summary>
	/// Applies every stored property ref to the whole code in registration order; a later ref sees
	/// the text as changed by earlier ones.
	/// </summary>
	public void _g4618( ref string code, bool option, string context )
	{
		for (int i = 0; i < propertyRefs.Count; ++i) {
			propertyRefs[i].Copyright_LorriVik_g3701( ref code, option, context, Copyright_LorriVik_g176 );
		}
	}
	/*
	 * IDENTIFY CONSTRUCTOR CALL
	 */
	public bool Copyright_LorriVik_g4621( ref string code, StringBuilder output, List<string> lines, int lineIndex, bool option, string context, string typeName, string arguments, int startIndex, ref bool changed, bool isStatement, _g4793._g4794 mode )
	{
		// Tries each constructor registered under typeName; the first one whose _g4660 returns
		// true ends the search.
		if (constructorRefs.TryGetValue( typeName, out List<_g4658> ctorRefs )) {
			foreach (_g4658 tmp in ctorRefs) {
				// The index is searched again for each candidate because an earlier candidate may
				// have changed code through the ref.
				int index = _g933._g944( code, typeName, startIndex );
				if (tmp._g4660( ref code, index, arguments, startIndex, output, lines, lineIndex, ref changed, isStatement, mode ))
					return true;
			}
		}

		return false;
	}
	/*
	 * IDENTIFY METHOD CALL
	 */
	public bool _g4620( ref string code, StringBuilder output, List<string> lines, int lineIndex, bool option, string context, string methodName, int position, ref bool changed, bool isStatement, _g4793._g4794 mode )
	{
		// The first method ref with this name whose matcher returns true ends the search; false
		// means none applied.
		if (methodRefs.TryGetValue( methodName, out List<_g4658> refs )) {
			foreach (_g4658 tmp in refs) {
				if (tmp.Copyright_LorriVik_g4661( ref code, position, context, option, output, lines, lineIndex, Copyright_LorriVik_g176, ref changed, isStatement, mode ))
					return true;
			}
		}

		return false;
	}
	/// <summary>
	/// Groups delegates by nameSpace and also adds the delegate's name to a flat set, so a name
	/// check does not need the key.
	/// </summary>
	private void AddDelegate( string nameSpace, Copyright_LorriVik_g4736 delegateInfo )
	{
		if (delegateInfos.TryGetValue( nameSpace, out List<Copyright_LorriVik_g4736> info ))
			info.Add( delegateInfo );
		else {
			delegateInfos.Add( nameSpace, new List<Copyright_LorriVik_g4736>() );
			delegateInfos[nameSpace].Add( delegateInfo );
		}

		delegateNames.Add( delegateInfo._g257 );
	}
	/// <summary>
	/// Returns the first delegate under the derived key that has exactly this generic count and
	/// whose name equals name or passes _g3483; otherwise returns null.
	/// </summary>
	public Copyright_LorriVik_g4736 _g4613( string name, int genericParamCount )
	{
		string nameKey = _g3148._g3197( name );
		
		if (delegateInfos.TryGetValue( nameKey, out List<Copyright_LorriVik_g4736> dec_list ))
		{
			foreach (Copyright_LorriVik_g4736 dec in dec_list)
			{
				if (dec.Copyright_LorriVik_g256 == genericParamCount)
				{
					if (dec._g257 == name || _g3382._g3483(name, dec._g257))
						return dec;
				}
			}
		}

		return null;
	}
	public bool Copyright_LorriVik_g4651( string name )
	{
		return delegateNames.Contains( name );
	}
	public bool _g4605( string name, int genericParamCount )
	{
		return _g4605( name, genericParamCount, out _ );
	}
	/// <summary>
	/// Same search as _g4613, but a count of -1 accepts any generic count. On failure matchedName
	/// is "".
	/// </summary>
	public bool _g4605( string name, int genericParamCount, out string matchedName )
	{
		string nameKey = _g3148._g3197( name );

		if (delegateInfos.TryGetValue( nameKey, out List<Copyright_LorriVik_g4736> dec_list ))
		{
			foreach (Copyright_LorriVik_g4736 dec in dec_list)
			{
				if (genericParamCount == -1 || dec.Copyright_LorriVik_g256 == genericParamCount)
				{
					if (dec._g257 == name || _g3382._g3483(name, dec._g257))
					{
						matchedName = dec._g257;
						return true;
					}
				}
			}
		}

		matchedName = "";
		return false;
	}
	/// <summary>
	/// True only for a found member with the _g4784 flag. With a strict check, _g4978 alone is
	/// enough; otherwise the result is _g3376.
	/// </summary>
	public bool Copyright_LorriVik_g161( string code, string className, string memberName, ref string resolvedName, ref string resolvedGenerics, ref string resolvedNamespace, bool isStrictCheck )
	{
		bool isFnctn;
		var tmp = FindMember( code, _g417.None, className, ref resolvedName, ref resolvedGenerics, ref resolvedNamespace, memberName, isStrictCheck, out isFnctn );
		if (tmp != null && tmp._g4784) {
			if (isStrictCheck && tmp._g4788._g4978)
				return true;

			return tmp._g4788.Copyright_LorriVik_g3376;
		}

		return false;
	}
	/// <summary>
	/// Sets one kind flag from the member FindMember finds; isVariable is set only for properties.
	/// Returns false, with every flag false, when nothing is found.
	/// </summary>
	public bool _g162( string code, string className, ref string resolvedName, ref string resolvedGenerics, ref string resolvedNamespace,
	                   string memberName, bool isStrictCheck,
	                   out bool isField, out bool isMethod, out bool isProperty, out bool isVariable,
	                   out bool isFnctn )
	{
		isField = false;
		isMethod = false;
		isProperty = false;
		isVariable = false;
		isFnctn = false;

		var tmp = FindMember( code, _g417.None, className, ref resolvedName, ref resolvedGenerics, ref resolvedNamespace, memberName, isStrictCheck, out isFnctn );
		if (tmp != null) {
			switch (tmp._g4290) {
				case _g417.Fields:
					isField = true;
					break;
				case _g417.Methods:
					isMethod = true;
					break;
				case _g417.Properties:
					isProperty = true;
					isVariable = tmp.Copyright_LorriVik_g4786;
					break;
			}
			
			// The function flag from FindMember is cleared for members that have _g4784 together
			// with _g3375.
			isFnctn = isFnctn && (false == tmp._g4784 || false == tmp._g4788._g3375);
			
			return true;
		}

		return false;
	}
	private void AddMember( _g4773 member )
	{
		if (membersByName.TryGetValue( member._g4779, out List<_g4773> info )) {
			info.Add( member );
		}
		else {
			membersByName.Add( member._g4779, new List<_g4773>() { member } );
		}
	}
	/// <summary>
	/// The first field registered under a name wins; later duplicates for the same class key are
	/// dropped.
	/// </summary>
	private void AddClassField( string className, _g4773 member )
	{
		if (fieldsByClass.ContainsKey( className ) == false) {
			fieldsByClass.Add( className, new Dictionary<string, _g4773>() );
		}
		if (fieldsByClass[className].ContainsKey( member._g4779 ) == false) {
			fieldsByClass[className].Add( member._g4779, member );
		}
	}
	/// <summary>
	/// Abstract properties are never stored; among the others, the first one with a given name
	/// wins.
	/// </summary>
	private void AddClassProperty( string className, _g4773 member, bool isAbstract )
	{
		if (isAbstract == false) {
			if (propertiesByClass.ContainsKey( className ) == false) {
				propertiesByClass.Add( className, new Dictionary<string, _g4773>() );
			}
			if (propertiesByClass[className].ContainsKey( member._g4779 ) == false) {
				propertiesByClass[className].Add( member._g4779, member );
			}
		}
	}
	/// <summary>
	/// Abstract methods are never stored; overloads are appended rather than replaced.
	/// </summary>
	private void AddClassMethod( string className, _g4773 member, bool isAbstract )
	{
		if (isAbstract == false) {
			// create if it's not there
			if (methodsByClass.TryGetValue( className, out List<_g4773> info )) {
				info.Add( member );
			}
			else {
				methodsByClass.Add( className, new List<_g4773>() { member } );
			}
		}
	}
	/// <summary>
	/// True when FindMember finds a method and does not report it as a function. A function match
	/// returns false even though a member was found.
	/// </summary>
	public bool _g4622( string code, string className, ref string resolvedName, ref string resolvedGenerics, ref string resolvedNamespace, string memberName )
	{
		bool isVar;
		var tmp = FindMember( code, _g417.Methods, className, ref resolvedName, ref resolvedGenerics, ref resolvedNamespace, memberName, false, out isVar );

		if (isVar)
			return false;

		if (tmp != null)
			return true;

		return false;
	}
	public override bool _g154( string code, string className, ref string resolvedName, ref string resolvedGenerics, ref string resolvedNamespace, string memberName, out bool isVariableGetter )
	{
		isVariableGetter = false;

		bool isVar;
		// Searches properties only. isVariableGetter copies the found property's flag, and a
		// function match returns false.
		var tmp = FindMember( code, _g417.Properties, className, ref resolvedName, ref resolvedGenerics, ref resolvedNamespace, memberName, false, out isVar );

		if (isVar)
			return false;

		if (tmp != null)
		{
			isVariableGetter = tmp.Copyright_LorriVik_g4786;
			return true;
		}

		return false;
	}
	/// <summary>
	/// Exact-case check for a non-abstract property under the given class key.
	/// </summary>
	public bool Copyright_LorriVik_g4656( string memberName, string className )
	{
		return propertiesByClass.TryGetValue( className, out Dictionary<string, _g4773> info ) &&
		       info.ContainsKey( memberName );
	}
	/// <summary>
	/// Passes each method, property, field and event of the class key to the matching _g4987
	/// handler. A member qualifies when its class name occurs in code (_g942) and, except for
	/// events, its generic count matches. The first qualifying name that _g3483 accepts fixes
	/// correctClassName, and after that only members of that class are passed on. Returns whether
	/// any class was fixed.
	/// </summary>
	public override bool _g155( string code, string className, string target, int genericParamCount )
	{
		string correctClassName = "";

		if (methodsByClass.TryGetValue( className, out List<_g4773> info )) {
			foreach (_g4773 item in info) {
				// Methods and properties whose _g4781 flag is set are skipped; fields and events
				// have no such test.
				if (item.Copyright_LorriVik_g4781 == false) {
					if (_g933._g942( item._g525, code ) > -1 && item._g4782 == genericParamCount) {
						bool match;

						// correctClassName is shared across all four tables, so a class chosen
						// among the methods also limits the properties, fields and events.
						if (correctClassName.Length > 0) {
							if (item._g525 == correctClassName)
								match = true;
							else
								match = false;
						}
						else if (_g3382._g3483( code, item._g525 )) {
							match = true;
							correctClassName = item._g525;
						}
						else
							match = false;

						if (match) {
							_g4987._g4604._g4992( item, target, Copyright_LorriVik_g176 );
						}
					}
				}
			}
		}
		
		if (propertiesByClass.TryGetValue( className, out Dictionary<string, _g4773> info2 )) {
			foreach (var item in info2)
			{
				var curClass = item.Key;
				_g4773 obj = info2[curClass];
				if (obj.Copyright_LorriVik_g4781 == false)
				{
					if (_g933._g942( obj._g525, code ) > -1 && obj._g4782 == genericParamCount)
					{
						bool match;

						if (correctClassName.Length > 0) {
							if (obj._g525 == correctClassName)
								match = true;
							else
								match = false;
						}
						else if (_g3382._g3483( code, obj._g525 )) {
							match = true;
							correctClassName = obj._g525;
						}
						else
							match = false;

						if (match) {
							_g4987._g4604._g4993( obj, target, Copyright_LorriVik_g176 );
						}
					}
				}
			}
		}
		
		if (fieldsByClass.TryGetValue( className, out Dictionary<string, _g4773> info3 )) {
			foreach (var item in info3)
			{
				var curClass = item.Key;
				_g4773 obj = info3[curClass];
				if (_g933._g942( obj._g525, code ) > -1 && obj._g4782 == genericParamCount) {
					bool match;

					if (correctClassName.Length > 0) {
						if (obj._g525 == correctClassName)
							match = true;
						else
							match = false;
					}
					else if (_g3382._g3483(code, obj._g525 )) {
						match = true;
						correctClassName = obj._g525;
					}
					else
						match = false;

					if (match) {
						_g4987._g4604._g4994( obj, target, Copyright_LorriVik_g176 );
					}
				}
			}
		}
		
		if (_g173.TryGetValue( className, out Dictionary<string, _g728> info4 )) {
			foreach (KeyValuePair<string, _g728> item in info4)
			{
				var curClass = item.Key;
				_g728 obj = info4[curClass];
				if (_g933._g942( obj._g729, code ) > -1)
				{
					bool match;

					if (correctClassName.Length > 0) {
						if (obj._g729 == correctClassName)
							match = true;
						else
							match = false;
					}
					else if (_g3382._g3483( code, obj._g729 )) {
						match = true;
						correctClassName = obj._g729;
					}
					else
						match = false;

					if (match) {
						_g4987._g4604._g4995( obj, target );
					}
				}
			}
		}

		return correctClassName.Length > 0;
	}
	/// <summary>
	/// Reports a member's type name, namespace and constraints, all empty on failure. It returns
	/// false for empty code and for found members without the _g4784 flag.
	/// </summary>
	public override bool Copyright_LorriVik_g156( string code, string className, ref string resolvedName, ref string resolvedGenerics, ref string resolvedNamespace, string memberName, out string typeName, out string typeNamespace, out string typeConstraints, bool isStrictCheck )
	{
		typeName = "";
		typeNamespace = "";
		typeConstraints = "";
		if (code.Length == 0)
			return false;
		bool isFunction;
		var tmp = FindMember( code, _g417.None, className, ref resolvedName, ref resolvedGenerics, ref resolvedNamespace, memberName, isStrictCheck, out isFunction );
		// When no member is found but a resolved name and namespace are both known, _g1427 is
		// asked for the type instead.
		if (tmp == null && resolvedName != null && resolvedName.Length > 0 && resolvedNamespace != null && resolvedNamespace.Length > 0 &&
		    Copyright_LorriVik_g1421._g1427( memberName, resolvedName, resolvedNamespace, out typeName, out typeConstraints, out typeNamespace )) {
			return true;
		}
		else if (tmp != null && tmp._g4784) {
			string newTypeName, newTypeNamespace, newTypeConstraints;
			// A strict check or a function reference uses _g857 only; if that fails the result is
			// false, with no fallback to the stored type.
			if (isStrictCheck || isFunction) {
				if (tmp._g4788._g857( code, isFunction, out newTypeName, out newTypeNamespace, out newTypeConstraints, false )) {
					typeName = newTypeName;
					typeNamespace = newTypeNamespace;
					typeConstraints = newTypeConstraints;
					return true;
				}
				return false;
			}
			// Otherwise _g908 is tried first, and if it fails the member's stored type name,
			// namespace and constraints are used.
			if (tmp._g4788._g908( code, out newTypeName, out newTypeNamespace, out newTypeConstraints, false ))
			{
				typeName = newTypeName;
				typeNamespace = newTypeNamespace;
				typeConstraints = newTypeConstraints;
			}
			else
			{
				typeName = tmp._g4788._g365;
				typeNamespace = tmp._g4788._g722;
				typeConstraints = tmp._g4788.Copyright_LorriVik_g366;
			}
			return true;
		}
		return false;
	}
	/// <summary>
	/// Returns the first registered member named memberName that fits the code and class, or null.
	/// If no member has that exact name, a fixed leading prefix is stripped and the lookup is tried
	/// once more. When resolvedName is null it is filled from className through the ref parameters,
	/// so the caller receives it too.
	/// </summary>
	private _g4773 FindMember( string code, _g417 kind, string className, ref string resolvedName, ref string resolvedGenerics, ref string resolvedNamespace, string memberName, bool isStrictCheck, out bool isFunction )
	{
		isFunction = false;
		if (membersByName == null || membersByName.Count == 0)
			return null;

		if (code.Length == 0) return null;

		List<_g4773> info;
		if (membersByName.TryGetValue( memberName, out info ) == false) {
			var prefix = Copyright_LorriVik_g2666.Copyright_LorriVik_g2681;
			var prefixLength = prefix.Length;
			if (memberName.Length > prefixLength && _g933._g937(memberName, prefix)) {
				if (false == membersByName.TryGetValue( memberName.Substring( prefixLength ), out info ))
					return null;
			}
			else
				return null;
		}

		for (int i = 0; i < info.Count; i++)
		{
			// A kind of None accepts members of every kind; otherwise only members of the
			// requested kind are considered.
			if (kind == _g417.None || kind == info[i]._g4290)
			{
				bool memberIsFunction;
				if (_g2770._g2785( code, info[i]._g4290, memberName, info[i]._g704,
				                   info[i]._g430, true, info[i].Copyright_LorriVik_g431,
				                   out memberIsFunction ))
				{
					// A member the code uses as a function is accepted only if it has the _g4784
					// flag together with _g4974.
					if (false == memberIsFunction || (info[i]._g4784 && info[i]._g4788._g4974))
					{
						var prevClassIsWithinSameClassTree = false;
						// Members with the _g4780 flag qualify when className is related to their
						// class by _g3483.
						if (info[i]._g4780 && _g3382._g3483(className, info[i]._g525)) {
							prevClassIsWithinSameClassTree = true;
						}

						if (resolvedName == null)
							_g3382.Copyright_LorriVik_g156(className, out resolvedName, out resolvedGenerics, out resolvedNamespace, false, false );

						// A resolved name related to the member's class also qualifies, but
						// without generic arguments this needs both _g702 and _g817 of the
						// member's type to be -1.
						if (resolvedName.Length > 0 && _g3382._g3483(resolvedName, info[i]._g525))
						{
							if (resolvedGenerics.Length == 0)
							{
								if (info[i]._g864._g702 == -1 && info[i]._g864._g817 == -1) {
									prevClassIsWithinSameClassTree = true;
								}
							}
							else {
								prevClassIsWithinSameClassTree = true;
							}
						}

						if (prevClassIsWithinSameClassTree)
						{
							// For a method with arguments and a non-null _g917 list, the arguments
							// actually passed are examined. code is a local copy here, so
							// normalizing "->" and "::" to "." does not change the caller's text.
							if (info[i]._g4290 == _g417.Methods && info[i]._g704 > 0 && info[i]._g917 != null) {
								code = code.Replace("->", ".").Replace("::", ".");
								// Finds the text "className.memberName" and extracts what is
								// passed between the parentheses that follow.
								int cfg_start = _g3148._g3187( code, 0, className + '.' + info[i]._g4779 );
								if (cfg_start > -1)
								{
									int cfg_paren = _g382._g390( code, cfg_start );
									if (cfg_paren > -1)
									{
										string cfg_passed = _g382._g388( code, cfg_start, cfg_paren );
										if (cfg_passed.Length > 0)
										{
											List<int> cfg_argNamesLength;
											bool cfg_hasAnyOptionalParams;
											_g3740._g3742(ref cfg_passed, info[i]._g704, info[i]._g917, out cfg_argNamesLength, out cfg_hasAnyOptionalParams);
											// This overload is skipped, and the next candidate
											// tried, when the passed arguments include optional
											// ones or when _g915 is set and _g854 accepts the
											// split argument list.
											if (cfg_hasAnyOptionalParams || (info[i]._g915 && _g847._g854(Copyright_LorriVik_g3806.Copyright_LorriVik_g3851(cfg_passed, ',', false), info[i]._g704, info[i]._g914, info[i]._g917)))
											{
												continue;
											}
										}
									}
								}
							}
							
							isFunction = memberIsFunction;
							return info[i];
						}
					}
				}
			}
		}
		
		return null;
	}
}
