sealed class _g4215:_g915
{
private System.Collections.Generic.Stack<System.Collections.Generic.List<_g4150>> localDeclarationsStack=new System.Collections.Generic.Stack<System.Collections.Generic.List<_g4150>>();
private System.Collections.Generic.List<string> externalDeclarationFilePaths=new System.Collections.Generic.List<string>();

/// <summary>
/// Private, so the static _g4088 field at the end of the class is the only instance.
/// </summary>
private _g4215()
{}

/// <summary>
/// Returns null rather than an empty list both when no scope is open and when the innermost scope
/// has no entries, so callers must check for null.
/// </summary>
public System.Collections.Generic.List<_g4150> _g4218
{
get
{
	// return the last added Stack item if it contains declarations:
	if(localDeclarationsStack.Count>0 && localDeclarationsStack.Peek().Count>0)
	return localDeclarationsStack.Peek();

	return null;
}
}

/// <summary>
/// Registers one function-like declaration as a _g4117. Builds a converted name, picks the
/// namespace keys and flags a clash with a nested type. It files the entry in _g3154 by namespace
/// unless it is local, and in _g3155 by name, plus a second entry under the alias, when it is
/// neither private nor protected. alias must not be null, since its Length is read.
/// </summary>
public void _g4219(string declarationName,
				string containingName,
				bool isPrivate,
				bool isProtected,
				bool isStatic,
				int argumentCount,
				int requiredArgumentCount,
				System.Collections.Generic.List<_g4033> parameters,
				bool isVariadic,
				string declaringFile,
				string declarationText,
				string returnType,
				bool isConst,
				bool keepName,
				bool isVirtual,
				bool isInline,
				_g573 declarationKind,
				bool isExternal,
				bool isLocal,
				_g2275 existingLocation,
				string alias,
				bool isFunctionPointer,
				bool isTemplate,
				bool isOverride)
{
bool isSameAsContainer=declarationName==containingName;
// A static declaration whose name equals its container's is dropped without creating any entry.
if(isSameAsContainer & isStatic)
return;

bool hasPointerParameters=!isPrivate && !isSameAsContainer && !isFunctionPointer && Copyright_LorriVik_g906._g910(declarationName,argumentCount,parameters,isOverride);

string convertedName;

// When the name is kept or matches the container, convertedName stays empty and declarationName
// itself is used as the name below.
if(keepName==false && isSameAsContainer==false)
{
	convertedName=_g2320.Copyright_LorriVik_g2366(declarationName);

	Copyright_LorriVik_g906._g912(declarationName,ref convertedName,isPrivate,hasPointerParameters,isFunctionPointer,argumentCount,parameters);
}
else
	convertedName="";


string name;

if(convertedName.Length>0)
	name=convertedName;
else
	name=declarationName;

_g4214 conflict=_g4214.None;

// namespaceWhereDeclared is the bare container name; nameSpaceWhereDeclared is the key the entry
// is filed under in _g3154.
string namespaceWhereDeclared, nameSpaceWhereDeclared;
_g2275 location;
_g4117 declaration;

if(isLocal)
{
	// Local entries use the containing name for both keys, as given.
	namespaceWhereDeclared=containingName;
	nameSpaceWhereDeclared=namespaceWhereDeclared;
}
else if(containingName.Length==0)
{
	// With no container, the entry goes to "Globals", prefixed when _g4087._g4088._g2863 is set;
	// for example, a prefix "P" gives the key "P.Globals". The entry is also forced static.
	namespaceWhereDeclared="Globals";

	if(_g4087._g4088._g2863.Length>0)
		nameSpaceWhereDeclared=_g4087._g4088._g2863+"."+namespaceWhereDeclared;
	else
		nameSpaceWhereDeclared=namespaceWhereDeclared;

	isStatic=true;
}
else
{
	namespaceWhereDeclared=containingName;
	nameSpaceWhereDeclared=_g4087._g4088.Copyright_LorriVik_g2866;

	if(_g3168(containingName+"."+declarationName) /* a nested type in the containing type has the same declaration name as this one */)
	{
		string plainName, unqualifiedName;

		if(_g2320.Copyright_LorriVik_g2361(declarationName,out unqualifiedName))
			plainName=unqualifiedName;
		else
			plainName=declarationName;

		// Leading '@' characters are ignored on both sides, so "@x" and "x" count as the same name
		// and set the conflict.
		if(name.TrimStart(new char[]{'@'})==plainName.TrimStart(new char[]{'@'}))
			conflict=_g4214.MemberNamedSameAsNestedType;
	}
}

// Computed after the conflict check because the third argument says whether any conflict was
// found.
string optionsName=Options._g207._g242(declarationName,convertedName,conflict!=_g4214.None);

// A caller-supplied location is reused as is; otherwise a new one is made from the file and
// declaration text.
if(existingLocation==null)
	location=new _g2275(declaringFile,declarationText);
else
	location=existingLocation;

declaration=new _g4117(declarationName,namespaceWhereDeclared,nameSpaceWhereDeclared,isPrivate,isProtected,isStatic,argumentCount,requiredArgumentCount,parameters,isVariadic,declaringFile,declarationText,returnType,isConst,keepName,isVirtual,isInline,declarationKind,location,isExternal,conflict,optionsName,hasPointerParameters,isFunctionPointer,isTemplate);


if(isLocal==false)
{
	// _g2792._g2793 receives _g3154 before this declaration has been added to it.
	_g2792._g2793(declaration,_g3154);

	// Lists are created on first use of each namespace key.
	if(_g3154.ContainsKey(nameSpaceWhereDeclared)==false)
		_g3154.Add(nameSpaceWhereDeclared, new System.Collections.Generic.List<_g4117>());

	_g3154[nameSpaceWhereDeclared].Add(declaration);
}


// Only public entries can be found by bare name; private and protected ones are reachable only
// through _g3154, and not at all if they are also local.
if(isPrivate==false && isProtected==false)
{
	System.Collections.Generic.List<_g4117> byName;

	if(_g3155.TryGetValue(declarationName,out byName)==true)
		byName.Add(declaration);
	else
		_g3155.Add(declarationName, new System.Collections.Generic.List<_g4117> {declaration});


	if(alias.Length>0)
	{
		// Built from the same arguments with the alias in place of the name, and indexed under the
		// alias in _g3155 only, not under a namespace key.
		_g4117 aliasDeclaration=new _g4117(alias,namespaceWhereDeclared,nameSpaceWhereDeclared,isPrivate,isProtected,isStatic,argumentCount,requiredArgumentCount,parameters,isVariadic,declaringFile,declarationText,returnType,isConst,keepName,isVirtual,isInline,declarationKind,location,isExternal,conflict,optionsName,hasPointerParameters,isFunctionPointer,isTemplate);

		System.Collections.Generic.List<_g4117> byAlias;

		if(_g3155.TryGetValue(alias,out byAlias)==true)
			byAlias.Add(aliasDeclaration);
		else
			_g3155.Add(alias, new System.Collections.Generic.List<_g4117> {aliasDeclaration});
	}
}

}

public void _g4130(ref string text,
				string containingName,
				bool useContainingName,
				System.Collections.Generic.Dictionary<string,int> nameCounts,
				System.Text.StringBuilder output,
				System.Collections.Generic.List<string> usedNames,
				int lineNumber,
				ref int position,
				bool isHeader,
				System.Collections.Generic.Dictionary<string,System.Collections.Generic.List<int>> linePositions,
				bool isDeclarationFile,
				System.Collections.Generic.List<_g2379> conversions,
				CPlusToJavaConverter._g4039._g4040 settings)
{
// With nothing registered, there is nothing to rewrite.
if(_g3154.Count==0)
return;

string namespaceToSearchFor, namespaceOfMember;

if(containingName.Length==0)
{
	if(_g4087._g4088._g2863.Length>0)
		namespaceToSearchFor=_g4087._g4088._g2863+".Globals";
	else
		namespaceToSearchFor="Globals";

	namespaceOfMember="Globals";
}
else
{
	if(useContainingName)
		namespaceToSearchFor=containingName;
	else
		namespaceToSearchFor=_g4087._g4088.Copyright_LorriVik_g2866;

	namespaceOfMember=containingName;
}

System.Collections.Generic.List<_g4117> declarations;

if(_g3154.TryGetValue(namespaceToSearchFor,out declarations)==true)
{
	foreach(_g4117 declaration in declarations)
		declaration._g4130(ref text,namespaceOfMember,nameCounts,output,usedNames,lineNumber,ref position,isHeader,linePositions,isDeclarationFile,conversions,settings);
}
}

public void Copyright_LorriVik_g4131(ref string text,
													string memberName,
													System.Collections.Generic.Dictionary<string,int> nameCounts,
													System.Text.StringBuilder output,
													System.Collections.Generic.List<string> usedNames,
													int lineNumber,
													ref int position,
													bool isHeader,
													System.Collections.Generic.Dictionary<string,System.Collections.Generic.List<int>> linePositions,
													bool isDeclarationFile,
													System.Collections.Generic.List<_g2379> conversions,
													CPlusToJavaConverter._g4039._g4040 settings)
{
if(_g3154.Count==0)
return;

// An empty member name returns before any lookup.
if(memberName.Length==0)
	return;

string namespaceOfCallingMember=_g4087._g4088.Copyright_LorriVik_g2866;

if(namespaceOfCallingMember.IndexOf('.')>-1 && _g4087._g4088._g2858.IndexOf('.')>-1)
{
	int lastDot=namespaceOfCallingMember.LastIndexOf('.');

	string namespaceToSearchFor=namespaceOfCallingMember.Substring(0,lastDot);

	System.Collections.Generic.List<_g4117> declarations;

	if(_g3154.TryGetValue(namespaceToSearchFor,out declarations)==true)
	{
		foreach(_g4117 declaration in declarations)
			declaration.Copyright_LorriVik_g4131(ref text,namespaceToSearchFor,memberName,nameCounts,output,usedNames,lineNumber,ref position,isHeader,linePositions,isDeclarationFile,conversions,settings);
	}
}
}

/// <summary>
/// Runs three passes over the text in this order: entries of the current scope, calls listed in
/// calledFunctions, then every occurrence of _g1040._g1082. The last two passes are skipped for
/// declaration files.
/// </summary>
public void _g4220(ref string text,
				string containingName,
				System.Collections.Generic.List<_g323> calledFunctions,
				System.Collections.Generic.Dictionary<string,int> nameCounts,
				System.Text.StringBuilder output,
				System.Collections.Generic.List<string> usedNames,
				int lineNumber,
				ref int position,
				bool isHeader,
				System.Collections.Generic.Dictionary<string,System.Collections.Generic.List<int>> linePositions,
				bool isDeclarationFile,
				System.Collections.Generic.List<_g2379> conversions,
				CPlusToJavaConverter._g4039._g4040 settings)
{
string namespaceToSearchFor, namespaceOfMember;

if(containingName.Length==0)
{
	if(_g4087._g4088._g2863.Length>0)
		namespaceToSearchFor=_g4087._g4088._g2863+".Globals";
	else
		namespaceToSearchFor="Globals";

	namespaceOfMember="Globals";
}
else
{
	namespaceToSearchFor=_g4087._g4088.Copyright_LorriVik_g2866;

	namespaceOfMember=containingName;
}

System.Collections.Generic.List<_g4117> declarations;

if(_g3154.Count>0 && _g3154.TryGetValue(namespaceToSearchFor,out declarations)==true)
{
	foreach(_g4117 declaration in declarations)
	{
		if(declaration.Copyright_LorriVik_g306==false)
			continue;

		if(declaration._g4132(ref text,namespaceOfMember,nameCounts,output,usedNames,lineNumber,ref position,isHeader,linePositions,isDeclarationFile,conversions,settings)==true)
			break;
	}
}


// A null calledFunctions or an empty _g3155 skips this pass.
if(isDeclarationFile==false && _g3155.Count>0 && calledFunctions!=null)
{
	foreach(_g323 call in calledFunctions)
	{
		System.Collections.Generic.List<_g4117> candidates;

		if(_g3155.TryGetValue(call._g324,out candidates)==true)
		{
			// The search restarts at 0 for each call, against the text as earlier rewrites left
			// it; if _g1040._g1103+"(" is not found, that call is skipped.
			int callPosition=_g3069._g3115(text,_g1040._g1103+"(",0,true);

			if(callPosition>-1)
			{
				foreach(_g4117 candidate in candidates)
				{
					// Candidates are tried in registration order until one reports a match.
					if(candidate._g4133(ref text,callPosition,namespaceOfMember,call.Copyright_LorriVik_g326,nameCounts,output,usedNames,lineNumber,ref position,isHeader,linePositions,isDeclarationFile,conversions,settings)==true)
						break;
				}
			}
		}
	}
}

if(isDeclarationFile==false)
{
	int index=-1;

	// Each search starts one past the previous hit, and the pass ends when no occurrence remains.
	while((index=_g3069._g3115(text,_g1040._g1082,index+1,true))>-1)
	{
		// When App._g79 is set, the method returns at once, leaving the text as rewritten so far.
		if(App._g79)
			return;

		int nameStart=index+_g1040._g1082.Length;

		// The name is read from just after the matched text; an empty result skips this
		// occurrence.
		string qualifiedName=Copyright_LorriVik_g2306.Copyright_LorriVik_g2316(text,nameStart);

		if(qualifiedName.Length>0)
		{
			string functionName=_g3239._g3290(qualifiedName);


			System.Collections.Generic.List<_g4117> scopedCandidates;

			// First uses the extracted name as a key into _g3154; a match moves on to the next
			// occurrence without trying public entries.
			if(_g3154.TryGetValue(functionName,out scopedCandidates)==true)
			{
			bool matched=false;

			foreach(_g4117 candidate in scopedCandidates)
			{
				if(candidate._g4134(ref text,functionName,nameStart,namespaceOfMember,nameCounts,output,usedNames,lineNumber,ref position,isHeader,linePositions,isDeclarationFile,conversions,settings)==true)
				{
					matched=true;
					break;
				}
			}

			if(matched)
				continue;
			}

			System.Collections.Generic.List<_g4117> publicCandidates;

			// Reached when no namespace entry matched or none exists; the public-name index is
			// tried next, again stopping at the first match.
			if(_g3155.TryGetValue(functionName,out publicCandidates)==true)
			{
			foreach(_g4117 candidate in publicCandidates)
			{
				if(candidate._g4134(ref text,functionName,nameStart,namespaceOfMember,nameCounts,output,usedNames,lineNumber,ref position,isHeader,linePositions,isDeclarationFile,conversions,settings)==true)
					break;
			}
			}
		}
	}
}
}



/// <summary>
/// Rewrites member accesses written with a dot: each dot followed by a name is checked against
/// public function-like entries in _g3155, with the member scope "Globals" or containingName.
/// </summary>
public void Copyright_LorriVik_g4221(ref string text,
													string containingName,
													System.Collections.Generic.Dictionary<string,int> nameCounts,
													System.Text.StringBuilder output,
													System.Collections.Generic.List<string> usedNames,
													int lineNumber,
													ref int position,
													bool isHeader,
													System.Collections.Generic.Dictionary<string,System.Collections.Generic.List<int>> linePositions,
													bool isDeclarationFile,
													System.Collections.Generic.List<_g2379> conversions,
													CPlusToJavaConverter._g4039._g4040 settings)
{
if(_g3155.Count==0)
return;

string namespaceOfMember;

if(containingName.Length==0)
	namespaceOfMember="Globals";
else
	namespaceOfMember=containingName;

int dotIndex=-1;

while((dotIndex=_g3069._g3114(text,'.',dotIndex+1))>-1)
{
	if(App._g79)
		return;

	int nameStart=dotIndex+1;

	string memberName=Copyright_LorriVik_g2306._g2315(text,nameStart);

	if(memberName.Length>0 && _g3069._g3093(text,dotIndex-1,_g1040.Copyright_LorriVik_g1106,false,false,true)==false && _g3069._g3093(text,dotIndex-1,_g1040._g1103,false,false,true)==false)
	{
		System.Collections.Generic.List<_g4117> candidates;

		if(_g3155.TryGetValue(memberName,out candidates)==true)
		{
			foreach(_g4117 candidate in candidates)
			{
				// _g4129 may move nameStart through ref; on a match, the next dot search begins
				// one past that position rather than just after the old dot.
				if(candidate._g4129(ref text,ref nameStart,namespaceOfMember,nameCounts,output,usedNames,lineNumber,ref position,isHeader,linePositions,isDeclarationFile,conversions,settings)==true)
				{
					dotIndex=nameStart;
					break;
				}
			}
		}
	}
}
}

/// <summary>
/// Registers a _g4150 without a container and appends it to _g3152 only, not to the namespace or
/// name dictionaries. Returns the new entry to the caller.
/// </summary>
public _g4150 _g4222(string declarationName,
				string declaringFile,
				int argumentCount,
				bool isPrivate,
				bool isProtected,
				_g573 declarationKind,
				bool isVariadic,
				string declarationText,
				string typeName,
				bool isConst,
				bool isExternal)
{
string convertedName=_g2320._g2362(declarationName,isConst);
Copyright_LorriVik_g906.Copyright_LorriVik_g911(declarationName,ref convertedName);

_g4214 conflict=_g4214.None;

string optionsName=Options._g207._g243(declarationName,convertedName,conflict!=_g4214.None);

if(conflict!=_g4214.None)
	_g4232(declarationName,conflict);


_g2275 location=new _g2275(declaringFile,declarationText);
_g4150 declaration=new _g4150(declarationName,false,"","",false,false,declaringFile,false,isPrivate,isProtected,declarationKind,argumentCount,isVariadic,declarationText,typeName,isConst,location,isExternal,conflict,optionsName,false);


// When _g3187 reports the name, _g952._g983 is given the name and _g3152 before the new entry is
// appended.
if(_g3187(declarationName)==true)
	_g952._g983(declarationName,_g3152);

_g3152.Add(declaration);

return declaration;
}

public _g4150 _g4223(string declarationName,
				bool isPrivate,
				bool isProtected,
				string containingName,
				string declaringFile,
				bool isStatic,
				bool isConstant,
				bool isReadOnly,
				_g573 declarationKind,
				bool isVariadic,
				string declarationText,
				string typeName,
				int lineNumber,
				bool keepName,
				bool isExternal,
				bool isLocal,
				_g2275 existingLocation	=null)
{
string convertedName=_g2320._g2363(declarationName,keepName,isPrivate);
Copyright_LorriVik_g906._g913(declarationName,ref convertedName,isPrivate);

string name;

if(convertedName.Length>0)
	name=convertedName;
else
	name=declarationName;

_g4214 conflict=_g4214.None;

string namespaceWhereDeclared, nameSpaceWhereDeclared;
_g2275 location;
_g4150 declaration;


if(isLocal)
{
	namespaceWhereDeclared=containingName;
	nameSpaceWhereDeclared=namespaceWhereDeclared;
}
else if(containingName.Length==0)
{
	namespaceWhereDeclared="Globals";

	if(_g4087._g4088._g2863.Length>0)
		nameSpaceWhereDeclared=_g4087._g4088._g2863+"."+namespaceWhereDeclared;
	else
		nameSpaceWhereDeclared=namespaceWhereDeclared;

	// Entries without a container are forced static, as in _g4219.
	isStatic=true;
}
else
{
	namespaceWhereDeclared=containingName;
	nameSpaceWhereDeclared=_g4087._g4088.Copyright_LorriVik_g2866;

	if(_g3168(containingName+"."+declarationName) /* a nested type in the containing type has the same declaration name as this one */)
	{
		string plainName, unqualifiedName;

		if(_g2320.Copyright_LorriVik_g2361(declarationName,out unqualifiedName))
			plainName=unqualifiedName;
		else
			plainName=declarationName;

		if(name.TrimStart(new char[]{'@'})==plainName.TrimStart(new char[]{'@'}))
			conflict=_g4214.MemberNamedSameAsNestedType;
	}
}

// Unlike the options call in _g4219, this one also receives isPrivate.
string optionsName=Options._g207._g244(declarationName,convertedName,isPrivate,conflict!=_g4214.None);

if(existingLocation==null)
	location=new _g2275(declaringFile,declarationText);
else
	location=existingLocation;

declaration=new _g4150(declarationName,true,namespaceWhereDeclared,nameSpaceWhereDeclared,isPrivate,isProtected,declaringFile,isStatic,isConstant,isReadOnly,declarationKind,0,isVariadic,declarationText,typeName,keepName,location,isExternal,conflict,optionsName,false);



if(isLocal==false)
{
	if(Copyright_LorriVik_g2971.ContainsKey(nameSpaceWhereDeclared)==false)
		Copyright_LorriVik_g2971.Add(nameSpaceWhereDeclared, new System.Collections.Generic.List<_g4150>());

	Copyright_LorriVik_g2971[nameSpaceWhereDeclared].Add(declaration);
}


if(isPrivate==false && isProtected==false)
{
	System.Collections.Generic.List<_g4150> byName;

	if(_g3153.TryGetValue(declarationName,out byName)==true)
		byName.Add(declaration);
	else
		_g3153.Add(declarationName, new System.Collections.Generic.List<_g4150> {declaration});
}

if(declarationName!=_g1040.Copyright_LorriVik_g1106)
{
_g4139 globalsContainer=_g3165;

if(globalsContainer!=null)
	globalsContainer.Copyright_LorriVik_g2996(declarationName,declaringFile,lineNumber);
}

return declaration;
}

/// <summary>
/// Registers an enum type with containingName used as is for the namespace key, without the Globals
/// or current-namespace rules of _g4223. The entry is built as neither private nor protected, so it
/// is always indexed by name in _g3153.
/// </summary>
public void _g4224(string enumName,
				string containingName)
{
// An empty enum name registers nothing.
if(enumName.Length==0)
	return;

string filenameToLookUpInExternalDeclarationFilenameList;
// The string from the out argument is passed in the constructor position where the other
// registrations pass the options name.
_g2320.Copyright_LorriVik_g2371(enumName,out filenameToLookUpInExternalDeclarationFilenameList);

_g4139 container=_g3167(containingName,0);

// When _g3167 finds no container, the enum is still registered here.
if(container!=null)
	container._g2968(enumName,false,_g183.UserCode);

_g4150 declaration=new _g4150(enumName,true,containingName,containingName,false,false,containingName,true,false,false,_g573.EnumType,0,false,"","",true,new _g2275(),false,_g4214.None,filenameToLookUpInExternalDeclarationFilenameList,true);

if(Copyright_LorriVik_g2971.ContainsKey(containingName)==false)
	Copyright_LorriVik_g2971.Add(containingName, new System.Collections.Generic.List<_g4150>());

Copyright_LorriVik_g2971[containingName].Add(declaration);


System.Collections.Generic.List<_g4150> byName;

if(_g3153.TryGetValue(enumName,out byName)==true)
	byName.Add(declaration);
else
	_g3153.Add(enumName, new System.Collections.Generic.List<_g4150> {declaration});
}



public void _g4225()
{
localDeclarationsStack.Push(new System.Collections.Generic.List<_g4150>());
}

public void Copyright_LorriVik_g4226()
{
// Popping with no open scope is ignored rather than throwing.
if(localDeclarationsStack.Count>0)
localDeclarationsStack.Pop();
}

public void Copyright_LorriVik_g86()
{
localDeclarationsStack.Clear();
externalDeclarationFilePaths.Clear();
// Runs after this class's own fields are cleared.
_g923();
}

public void _g977(int level)
{
// Passes level and _g3152 on to _g952._g977.
_g952._g977(level,_g3152);
}

public void _g4227()
{
// Clears _g3152 only; the dictionaries keep their entries.
_g3152.Clear();
}


public void _g4228(string filePath)
{
externalDeclarationFilePaths.Add(filePath);
}

public void _g4154(ref string text,
				string containingName,
				bool useContainingName,
				System.Collections.Generic.List<string> usedNames,
				ref int position,
				bool isHeader,
				bool isDeclarationFile,
				System.Collections.Generic.List<_g2379> conversions)
{
if(Copyright_LorriVik_g2971.Count==0)
return;

string namespaceToSearchFor, namespaceOfMember;

if(containingName.Length==0)
{
	if(_g4087._g4088._g2863.Length>0)
		namespaceToSearchFor=_g4087._g4088._g2863+".Globals";
	else
		namespaceToSearchFor="Globals";

	namespaceOfMember="Globals";
}
else
{
	if(useContainingName)
		namespaceToSearchFor=containingName;
	else
		namespaceToSearchFor=_g4087._g4088.Copyright_LorriVik_g2866;

	namespaceOfMember=containingName;
}

System.Collections.Generic.List<_g4150> declarations;

if(Copyright_LorriVik_g2971.TryGetValue(namespaceToSearchFor,out declarations)==true)
{
	foreach(_g4150 declaration in declarations)
		declaration._g4154(ref text,namespaceOfMember,usedNames,ref position,isHeader,isDeclarationFile,conversions);
}

}

public void _g4229(ref string text,
				string typeName,
				System.Collections.Generic.List<_g2379> conversions)
{
if(Copyright_LorriVik_g2971.Count==0)
return;

// Does nothing when _g2320._g2355 is _g2319.None.
if(_g2320._g2355==_g2319.None)
	return;

string namespaceToSearchFor;

string namespaceOfMember=_g4087._g4088.Copyright_LorriVik_g2866;

// The key is the type name qualified by the current namespace; for example, namespace "N" and type
// "T" give "N.T", and an empty namespace gives just "T".
if(namespaceOfMember.Length==0)
	namespaceToSearchFor=typeName;
else
	namespaceToSearchFor=namespaceOfMember+"."+typeName;

System.Collections.Generic.List<_g4150> declarations;
int position;
if(Copyright_LorriVik_g2971.TryGetValue(namespaceToSearchFor,out declarations)==true)
{
	foreach(_g4150 declaration in declarations)
	{
		// Each entry starts at position -1 with an empty container, null usedNames and both flags
		// false; the position it ends at is discarded.
		position=-1;
		declaration._g4154(ref text,"",null,ref position,false,false,conversions);
	}
}

}

public void _g4155(ref string text,
				string memberName,
				System.Collections.Generic.List<string> usedNames,
				ref int position,
				bool isHeader,
				bool isDeclarationFile,
				System.Collections.Generic.List<_g2379> conversions)
{
if(Copyright_LorriVik_g2971.Count==0)
return;

if(memberName.Length==0)
	return;

string namespaceOfCallingMember=_g4087._g4088.Copyright_LorriVik_g2866;

if(namespaceOfCallingMember.IndexOf('.')>-1 && _g4087._g4088._g2858.IndexOf('.')>-1)
{
	int lastDot=namespaceOfCallingMember.LastIndexOf('.');

	string namespaceToSearchFor=namespaceOfCallingMember.Substring(0,lastDot);

	System.Collections.Generic.List<_g4150> declarations;

	if(Copyright_LorriVik_g2971.TryGetValue(namespaceToSearchFor,out declarations)==true)
	{
		foreach(_g4150 declaration in declarations)
			declaration._g4155(ref text,namespaceToSearchFor,memberName,usedNames,ref position,isHeader,isDeclarationFile,conversions);
	}
}

}

public void Copyright_LorriVik_g4156(ref string text,
												System.Collections.Generic.List<string> usedNames,
												ref int position,
												bool isHeader,
												bool isDeclarationFile,
												System.Collections.Generic.List<_g2379> conversions)
{
// Every entry of _g3152 gets the text in list order, with no namespace filter.
foreach(_g4150 e in _g3152)
	e.Copyright_LorriVik_g4156(ref text,usedNames,ref position,isHeader,isDeclarationFile,conversions);
}

public void _g4230(ref string text,
				string containingName,
				System.Collections.Generic.List<string> usedNames,
				ref int position,
				bool isHeader,
				bool isDeclarationFile,
				System.Collections.Generic.List<_g2379> conversions)
{
if(_g3153.Count==0)
return;

string namespaceToSearchFor;

if(containingName.Length==0)
	namespaceToSearchFor="Globals";
else
	namespaceToSearchFor=containingName;

int dotIndex=-1;

while((dotIndex=_g3069._g3114(text,'.',dotIndex+1))>-1)
{
	if(App._g79)
		return;

	int nameStart=dotIndex+1;

	string memberName=Copyright_LorriVik_g2306._g2315(text,nameStart);

	if(memberName.Length>0 && _g3069._g3093(text,dotIndex-1,_g1040.Copyright_LorriVik_g1106,false,false,true)==false && _g3069._g3093(text,dotIndex-1,_g1040._g1103,false,false,true)==false)
	{
	System.Collections.Generic.List<_g4150> candidates;

	if(_g3153.TryGetValue(memberName,out candidates)==true)
	{
		foreach(_g4150 candidate in candidates)
		{
			if(candidate._g4152(ref text,ref nameStart,namespaceToSearchFor,usedNames,ref position,isHeader,isDeclarationFile,conversions)==true)
			{
				dotIndex=nameStart;
				break;
			}
		}
	}
	}
}

}

public void Copyright_LorriVik_g4231(string name,
													out string qualifier,
													out string baseName,
													out string suffix)
{
// Delegates entirely to the inherited _g3217.
_g3217(name,out qualifier,out baseName,out suffix);
}


public void _g4232(string name,
				_g4214 conflict)
{
// Only MemberNamedSameAsNestedType produces a report; any other conflict value does nothing.
if(conflict==_g4214.MemberNamedSameAsNestedType)
	_g2635._g2657(_g332.MemberNamedSameAsNestedType_CPlusSource);
}

public bool _g4233(string name,
				out string replacementName,
				out _g4214 conflict)
{
_g4150 declaration=Copyright_LorriVik_g3191(name);

if(declaration!=null)
{
	conflict=declaration._g4119;
	replacementName=declaration._g4120;

	return replacementName.Length>0;
}

conflict=_g4214.None;
replacementName="";
return false;
}

public bool _g3199(out string replacementName,
				out _g4214 conflict)
{
_g4117 declaration=_g3198;

// Unlike _g4233, an entry with an empty _g4120 yields "" and None as if absent, so its conflict is
// not passed out.
if(declaration!=null && declaration._g4120.Length>0)
{
	replacementName=declaration._g4120;
	conflict=declaration._g4119;
	return true;
}

replacementName="";
conflict=_g4214.None;
return false;
}

public static readonly _g4215 _g4088=new _g4215();
}
