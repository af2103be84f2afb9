/*
 * Collects facts about one type as its declarations arrive. AddConstructor counts instance
 * constructors and notes a parameterless one, AddOperator maps an operator declaration to a C++
 * operator symbol, and CheckSyncLock looks for a class-level "SyncLock this" from a given line.
 */
using System;
using System.Collections.Generic;

internal class TypeDefinition : Copyright_LorriVik_g806
{
	private System.Collections.Generic.List<string> _operators;
	public bool UsesSyncLockThis {get; private set;}

	public bool HasParameterlessConstructor {get; private set;}

	public int InstanceConstructorCount {get; private set;}

	public TypeDefinition(string name, string originalName, _g332 kind, System.Collections.Generic.List<string> baseTypes) :
		base(name, originalName, kind, baseTypes)
	{
	}
	/// <summary>
	/// Declarations containing the _g4035 keyword are not counted; of the others, one containing
	/// _g4039 followed by " new()" marks a parameterless constructor.
	/// </summary>
	public void AddConstructor(string declaration)
	{
		if (_g3810._g3855(declaration, Copyright_LorriVik_g3921._g4035, 0, false, true) == -1)
		{
			InstanceConstructorCount++;
			if (_g3810._g3855(declaration, Copyright_LorriVik_g3921._g4039 + " new()", 0, false, true) > -1)
				HasParameterlessConstructor = true;
		}
	}

	/// <summary>
	/// Null for kinds other than None and DotNetStructType, and also null while no operator has
	/// been recorded.
	/// </summary>
	public System.Collections.Generic.List<string> Operators
	{
		get
		{
			if (_g275 == _g332.None || _g275 == _g332.DotNetStructType)
				return _operators;
			else
				return null;
		}
	}
	public void AddOperator(string declaration)
	{
		int index = _g3810.Copyright_LorriVik_g3856(declaration, Copyright_LorriVik_g3921._g4013, 0, false);
		string rest = declaration.Substring(index + Copyright_LorriVik_g3921._g4013.Length).TrimStart();

		// Two-character forms are tested before single characters, so "<=" maps to "<=" and not
		// "<". An unrecognised operator leaves op empty, and nothing is added.
		string op = "";
		if (_g815._g819(rest, Copyright_LorriVik_g3921._g4009)) // Not
			op = "!";
		else if (_g815._g819(rest, Copyright_LorriVik_g3921._g3924)) // And
			op = "&";
		else if (_g815._g819(rest, Copyright_LorriVik_g3921._g4015)) // Or
			op = "|";
		else if (_g815._g819(rest, Copyright_LorriVik_g3921._g4052))
			op = "^";
		else if (_g815._g819(rest, "Mod"))
			op = "%";
		else if (_g815._g819(rest, "<>"))
			op = "!=";
		else if (_g815._g819(rest, "<="))
			op = "<=";
		else if (_g815._g819(rest, ">="))
			op = ">=";
		else if (_g815._g819(rest, ">>"))
			op = ">>";
		else if (_g815._g819(rest, "<<"))
			op = "<<";
		else if (_g815._g817(rest, '+'))
			op = "+";
		else if (_g815._g817(rest, '-'))
			op = "-";
		else if (_g815._g817(rest, '*'))
			op = "*";
		else if (_g815._g817(rest, '/'))
			op = "/";
		else if (_g815._g817(rest, '<'))
			op = "<";
		else if (_g815._g817(rest, '>'))
			op = ">";
		else if (_g815._g817(rest, '='))
			op = "==";
		else if (_g2525._g2535(rest, 0) == "CType")
		{
			bool isNarrowing;
			op = VBToCPlusConverter._g5080._g5084(_g4378._g4435(declaration, out isNarrowing));
		}

		if (op.Length > 0)
		{
			if (_operators == null)
				_operators = new System.Collections.Generic.List<string>();

			_operators.Add(op);
		}
	}
	public void CheckSyncLock(System.Collections.Generic.List<string> lines, int startLine)
	{
		int index;
		if (_g4504._g453(lines, "SyncLock this", _g330.ClassLevel, startLine, true, false, out index, ""))
			UsesSyncLockThis = true;
	}
}
