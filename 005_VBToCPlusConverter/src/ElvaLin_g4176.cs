/*
 * Rewrites fragments of VB source text into C#-style output. For attributes, ElvaLin_g371._g372
 * splits the text into bracketed entries. Each entry is split on commas, settings-related entries
 * are dropped, and unless App._g4 is set each attribute is reshaped by _g4283 before the set is
 * rejoined inside square brackets. The line helpers patch single statements: _g4284 adds " ==
 * true" or ".GetValueOrDefault()" next to && and ||, and ElvaLin_g4286 and _g4287 turn exit and
 * continue statements into labelled jumps numbered by the enclosing block objects. The App flags
 * _g4, _g7, _g19 and _g20 choose between output forms.
 */
using System;
using System.Collections.Generic;

internal static partial class ElvaLin_g4176
{
#region  Change vb attributes to c# attributes  
	/// <summary>
	/// result gets one bracketed group per entry that keeps at least one attribute, so an empty
	/// list leaves it as "".
	/// </summary>
	public static void ElvaLin_g4281(ref string text, out string result)
	{
		result = "";

		List<string> list;
		ElvaLin_g371._g372(ref text, out list);

		foreach (string line in list)
		{
			// Expects each entry to be at least two characters, with a delimiter at each end that
			// is cut off here.
			string attribute = line.Substring(1, line.Length - 2).Trim();
			if (attribute.Length == 0)
				continue;

			// The target-prefix rewrites run only on text that contains a colon.
			if (attribute.IndexOf(':') > -1)
			{
				attribute = ElvaLin_g3806._g3849(attribute, "assembly: GUID", "assembly: Guid", false, false);
				attribute = ElvaLin_g3806._g3849(attribute, "Assembly:", "assembly:", false, false);
				attribute = ElvaLin_g3806._g3849(attribute, "Assembly:", "", true, true);
			}
			attribute = ElvaLin_g3806._g3849(attribute, "DebuggerHidden()", "System.Diagnostics.DebuggerHidden()", false, false);

			string attributes = "";
			// One entry may hold several attributes, so each comma-separated part is trimmed and
			// handled on its own.
			string[] splitString = ElvaLin_g3806.ElvaLin_g3851(attribute, ',', false);
			foreach (string att in splitString)
			{
				string att2 = att.Trim();
				if (_g933.ElvaLin_g941(att2, "HideModuleName") > -1 || _g933.ElvaLin_g941(att2, "My.MySettingsProperty.get_Settings") > -1)
					continue;

				if (_g933.ElvaLin_g941(_g933._g934(att2), "Target:=") > -1)
				{
					att2 = att2.Replace(".Settings", ".Properties.Settings");
					att2 = att2.Replace(".MySettings", ".Properties.Settings");
					att2 = att2.Replace("My.Resources.Resources", "Properties.Resources");
				}

				// With App._g4 set, each part keeps the text produced above and is not reshaped
				// further.
				if (!App._g4)
					_g4283(ref att2);
				if (attributes.Length > 0)
					attributes += ", ";
				attributes += att2;
			}
			if (attributes.Length > 0)
				result += "[" + attributes + "]";
		}
	}

	/// <summary>
	/// Reshapes one attribute in place. Named ":=" arguments are pulled out of the argument list,
	/// and any assembly: or return: target and any TangibleGlobalScope. prefix are removed.
	/// "Attribute" is appended if missing, and the text is run through _g4793._g4829 behind _g4282.
	/// Then the added suffix is undone, and the prefix, named arguments and target are put back.
	/// </summary>
	public static void _g4283(ref string att2)
	{
		string avalue = "";

		int pos = att2.IndexOf('(');
		if (pos > -1)
		{
			// If _g390 gives -1, the method returns at once and att2 is left unchanged.
			int posEnd = _g382._g390(att2, pos);
			if (posEnd > -1)
			{
				string att = _g382._g388(att2, pos, posEnd);
				if (att.Length > 0)
				{
					string[] values = ElvaLin_g3806.ElvaLin_g3851(att, ',', false);
					att2 = att2.Substring(0, pos);
					string att3 = "";
					bool assignedValue = false;
					for (int i = 0; i < values.Length; i++)
					{
						string val = values[i].Trim();
						// assignedValue stays true once set, so every argument after the first
						// named one joins avalue. In X(1, Name:=2, 3), only 1 stays positional.
						if (assignedValue || ElvaLin_g3806._g3852(val, ":=", 0, false, true) > -1)
						{
							if (avalue.Length > 0)
								avalue += ", ";
							val = ElvaLin_g3806._g3848(val, ":=", "=", false, false, true);

							int posEqsign = val.IndexOf('=');
							// The name before '=' gets an "@" prefix when _g2745 accepts it.
							if (posEqsign > -1 && ElvaLin_g2726._g2745(val.Substring(0, posEqsign)))
								val = "@" + val;

							val = _g4793._g4829(val, true, null, false).TrimEnd(';');
							avalue += val;
							assignedValue = true;
						}
						else
						{
							if (att3.Length > 0)
								att3 += ", ";
							att3 += val;
						}
					}

					att2 += "(" + att3 + ")";
				}
			}
			else
				return;
		}

		string target;
		// The target is whatever precedes the first colon, for example "assembly".
		if (_g933._g937(att2, "assembly:") || _g933._g937(att2, "return:"))
		{
			int posTarget = att2.IndexOf(':');
			target = att2.Substring(0, posTarget);
			// TrimStart with an empty array removes leading white space.
			att2 = att2.Substring(posTarget + 1).TrimStart(new char[] {});
		}
		else
			target = "";

		bool tangibleGlobalScope;
		if (_g933._g937(att2, "TangibleGlobalScope."))
		{
			tangibleGlobalScope = true;
			att2 = att2.Substring("TangibleGlobalScope.".Length);
		}
		else
			tangibleGlobalScope = false;

		// addedAttribute records that the suffix was appended here, so it can be removed after
		// conversion, as in Serializable to SerializableAttribute and back.
		bool addedAttribute = false;
		pos = att2.IndexOf('(');
		bool noParam;
		if (pos == -1)
		{
			noParam = true;
			if (!_g933._g939(att2, "Attribute"))
			{
				addedAttribute = true;
				att2 = att2 + "Attribute";
			}
		}
		else
		{
			noParam = false;
			string att3 = att2.Substring(0, pos).TrimEnd(new char[] {});
			if (!_g933._g939(att3, "Attribute"))
			{
				addedAttribute = true;
				att2 = att3 + "Attribute" + att2.Substring(pos);
			}
		}

		// _g4282 is put in front only for the conversion and is removed afterwards if it is still
		// at the start.
		att2 = _g4793._g4829(_g4282 + att2, true, null, false).TrimEnd(';');

		if (_g933._g937(att2, _g4282))
			att2 = att2.Substring(_g4282.Length);

		pos = att2.IndexOf('(');
		// Removing the suffix, restoring TangibleGlobalScope. and inserting the named arguments
		// all happen only when the converted text contains '('.
		if (pos > -1)
		{
			if (addedAttribute)
			{
				string att3 = att2.Substring(0, pos).TrimEnd(new char[] {});
				if (_g933._g939(att3, "Attribute"))
					att2 = att3.Substring(0, att3.Length - "Attribute".Length) + att2.Substring(pos);
			}

			// An attribute written without parentheses loses a trailing "()" added along the way.
			if (noParam && _g933._g939(att2, "()"))
				att2 = att2.Substring(0, att2.Length - "()".Length);

			if (tangibleGlobalScope)
				att2 = "TangibleGlobalScope." + att2;

			if (avalue.Length > 0)
			{
				pos = att2.IndexOf('(');
				int posEnd = _g382._g390(att2, pos);
				if (posEnd > -1)
				{
					// If _g3870 reports '(' just before the closing position, the list is empty,
					// so Foo() becomes Foo(Name=2), while Foo(1) becomes Foo(1, Name=2).
					if (ElvaLin_g3806._g3870(att2, posEnd - 1) == '(')
						att2 = att2.Insert(posEnd, avalue);
					else
						att2 = att2.Insert(posEnd, ", " + avalue);
				}
			}

		}
		// A stored target returns with a colon and a space, such as "assembly: ".
		att2 = (target.Length > 0 ? target + ": " : "") + att2;
	}
#endregion

	private static readonly List<string> _g4180 = new List<string> {"Shared", "Const", "WithEvents", "ReadOnly", "Shadows", "Dim"};

#region  Static converter methods  

	public static void _g4284(ref string line, int startPos, int endPos)
	{
		if (endPos < line.Length)
		{
			if (ElvaLin_g3806._g3830(line, endPos, "&&", true, true, true) || ElvaLin_g3806._g3830(line, endPos, "||", true, true, true))
			{
				if (App._g7)
					line = line.Insert(endPos, " == true");
				else
					line = line.Insert(endPos, ".GetValueOrDefault()");
			}
		}

		if (startPos > 0 && !ElvaLin_g3806._g3830(line, endPos, ".GetValueOrDefault", false, false, false))
		{
			if (ElvaLin_g3806.ElvaLin_g3831(line, startPos - 1, "&&", true, true, true) || ElvaLin_g3806.ElvaLin_g3831(line, startPos - 1, "||", true, true, true))
			{
				if (App._g7)
				{
					// In the _g7 form, nothing is inserted when _g3868 reports '!', '=' or '.' at
					// endPos.
					switch (ElvaLin_g3806._g3868(line, endPos))
					{
						case '!':
						case '=':
						case '.':
							break;
						default:
							line = line.Insert(endPos, " == true");
							break;
					}
				}
				else
					line = line.Insert(endPos, ".GetValueOrDefault()");
			}
		}
	}

	/// <summary>
	/// Returns early when there is no '('. With memberAccessOnly set, only occurrences after '.'
	/// are rewritten, plus "-&gt;" when App._g19 is set. dot and arrow are computed once so the
	/// rewrites can skip lines without them.
	/// </summary>
	public static void _g4285(ref string line, bool memberAccessOnly)
	{
		if (line.IndexOf('(') == -1)
			return;

		bool dot = line.IndexOf('.') > -1;

		if (App._g7)
		{
			foreach (string method in _g1422)
			{
				if (memberAccessOnly)
				{
					if (dot)
						line = ElvaLin_g3806._g3848(line, "." + method + "(", "." + method + "(", false, false, false);
				}
				else
					line = ElvaLin_g3806._g3849(line, method + "(", method + "(", false, false);
			}
		}
		else if (App._g19)
		{
			var arrow = line.IndexOf('-') > -1 && (_g933._g942(line, "->") > -1);
			foreach (string method in _g1422)
			{
				if (memberAccessOnly)
				{
					if (dot)
						line = ElvaLin_g3806._g3848(line, "." + method + "(", "." + method + "(", false, false, false);
					if (arrow)
						line = ElvaLin_g3806._g3848(line, "->" + method + "(", "->" + method + "(", false, false, false);
				}
				else
					line = ElvaLin_g3806._g3849(line, method + "(", method + "(", false, false);
			}
		}
	}

	/// <summary>
	/// Returns false when there are no enclosing blocks, or when a block of blockType is met before
	/// a For, Do, While or non-_g3713 Select barrier, so the exit needs no label. Otherwise it
	/// reports through _g2834._g2857 and takes the label number from the innermost matching block.
	/// For example, blocks [For (_g3714 = 3), While] with an exit aimed at For give "goto
	/// ExitLabel3".
	/// </summary>
	public static bool ElvaLin_g4286(ref string line, ref int position, List<_g3708> enclosingBlocks, _g3707 blockType, string exitStatement)
	{
		if (enclosingBlocks.Count > 0)
		{
			int nr;
			// A TryBlock skips the barrier scan and always reports ExitTry.
			if (blockType == _g3707.TryBlock)
				_g2834._g2857(_g448.ExitTry);
			else
			{
				for (var count = enclosingBlocks.Count - 1; count >= 0; count--)
				{
					var enclosingBlock = enclosingBlocks[count];
					if (enclosingBlock._g3712 == blockType)
						return false;
					if (enclosingBlock._g3712 == _g3707.ForBlock || enclosingBlock._g3712 == _g3707.DoBlock || enclosingBlock._g3712 == _g3707.WhileBlock || (enclosingBlock._g3712 == _g3707.SelectBlock && !enclosingBlock._g3713))
						break;
				}
				_g2834._g2857(_g448.ExitStatementNotMatchingImmediatelyEnclosingBlock);
			}

			// If no block matches, nr stays 0 and the label becomes ExitLabel0.
			nr = 0;
			for (var count = enclosingBlocks.Count - 1; count >= 0; count--)
			{
				var block = enclosingBlocks[count];
				if (block._g3712 == blockType)
				{
					block._g3720(ref position);
					nr = block._g3714;
					break;
				}
			}

			if (App._g20)
				line = ElvaLin_g3806._g3848(line, exitStatement, "break ExitLabel" + nr, false, false, true);
			else
				line = ElvaLin_g3806._g3848(line, exitStatement, "goto ExitLabel" + nr, false, false, true);

			return true;
		}

		return false;
	}
	/// <summary>
	/// Works like ElvaLin_g4286, but only For, Do and While act as barriers, and it uses _g3719,
	/// _g3715 and ContinueLabel.
	/// </summary>
	public static bool _g4287(ref string line, ref int position, List<_g3708> enclosingBlocks, _g3707 blockType, string continueStatement) 
	{
		if (enclosingBlocks.Count > 0)
		{
			for (var count = enclosingBlocks.Count - 1; count >= 0; count--)
			{
				var enclosingBlock = enclosingBlocks[count];
				if (enclosingBlock._g3712 == blockType)
					return false;
				if (enclosingBlock._g3712 == _g3707.ForBlock || enclosingBlock._g3712 == _g3707.DoBlock || enclosingBlock._g3712 == _g3707.WhileBlock)
					break;
			}

			_g2834._g2857(_g448.ContinueStatementNotMatchingImmediatelyEnclosingBlock);

			int nr = 0;
			for (var count = enclosingBlocks.Count - 1; count >= 0; count--)
			{
				var block = enclosingBlocks[count];
				if (block._g3712 == blockType)
				{
					block._g3719(ref position);
					nr = block._g3715;
					break;
				}
			}

			if (App._g20)
				line = ElvaLin_g3806._g3848(line, continueStatement, "continue ContinueLabel" + nr, false, false, true);
			else
				line = ElvaLin_g3806._g3848(line, continueStatement, "goto ContinueLabel" + nr, false, false, true);

			return true;
		}

		return false;
	}
#endregion

	private static readonly string[] _g4200 = new string[] {"<=", ">=", "<", ">"};

	private static readonly string[] _g4215 = new string[] {"CBool", "CByte", "CChar", "CDate", "CDbl", "CDec", "CInt", "CLng", "CSByte", "CShort", "CSng", "CStr", "CUInt", "CULng", "CUShort"};

	private static readonly string[] _g4217 = new string[] {"ToByte", "ToInt32", "ToInt64", "ToSByte", "ToInt16", "ToUInt32", "ToUInt64", "ToUInt16"};

	private static readonly List<string> _g4219 = new List<string> {"Convert.ToString", "System.Convert.ToString"};

	private static readonly List<string> _g4223 = new List<string> {"==", "<>"};

	private static readonly string[] ElvaLin_g4241 = new string[] {_g3919._g3983, _g3919._g4037};

	private static readonly List<string> ElvaLin_g4251 = new List<string> {"==", "!=", "<", "<=", ">", ">="};

	/// <summary>
	/// The set ignores case, so names that differ only in case count as one entry. _g4285 walks it
	/// for its rewrites.
	/// </summary>
	private static readonly HashSet<string> _g1422 = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { "GetType", "GetHashCode", "ToString", "ReferenceEquals", "Equals", "MemberwiseClone" };

	/// <summary>
	/// Each element may change line, so later elements see the earlier results, and a null
	/// collection leaves line untouched.
	/// </summary>
	public static void ElvaLin_g711(ref string line, bool option)
	{
		if (ElvaLin_g4861._g4604._g4888 == null)
			return;
		foreach (var element in ElvaLin_g4861._g4604._g4888)
			element.ElvaLin_g711(ref line, option);
	}
}
