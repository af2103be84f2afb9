/*
 * Translates VB type names into C++ spellings using one shared table, typeMappings, which both
 * ConvertType and MapType read. ConvertType rewrites a whole text by walking every table entry,
 * and MapType maps a single name by trying the table, then _g1499.ElvaLin_g1516, then several
 * name-based fallbacks. IsNumber and IsValidExpression answer yes/no questions by chaining helper
 * checks and stopping at the first decisive one. The Mono namespace adds a shared empty array per
 * element type and an ArgumentException with a fixed message.
 */
using System;
using System.Collections.Generic;

static class TypeMapper
{
	/// <summary>
	/// Each table entry is applied to the text left by the previous one, so later keys see text
	/// already rewritten by earlier keys.
	/// </summary>
	public static string ConvertType(string text)
	{
		foreach (KeyValuePair<string, string> typeMapping in typeMappings)
		{
			// Dotted keys are searched twice, once as written and once with dots turned into ::,
			// so both System.Int32 and System::Int32 become int.
			if (typeMapping.Key.IndexOf('.') > -1)
			{
				int foundIndex = -1;
				// Each search resumes one past the last hit, and a hit is replaced only when
				// _g3515._g3645 returns false for that position.
				while ((foundIndex = ElvaLin_g3946._g4000(text, typeMapping.Key, foundIndex + 1, false)) > -1)
				{
					if (!_g3515._g3645(text, foundIndex, typeMapping.Key, false))
						text = _g1000._g1002(text, foundIndex, typeMapping.Key.Length, typeMapping.Value);
				}

				// Reset so the :: search scans the already rewritten text from its start.
				foundIndex = -1;
				string replacedString = typeMapping.Key.Replace(".", "::");
				while ((foundIndex = ElvaLin_g3946._g4000(text, replacedString, foundIndex + 1, false)) > -1)
				{
					if (!_g3515._g3645(text, foundIndex, replacedString, false))
						text = _g1000._g1002(text, foundIndex, replacedString.Length, typeMapping.Value);
				}
			}
			else if (_g2792._g2810(typeMapping.Key))
			{
				text = ElvaLin_g3946._g3994(text, typeMapping.Key, typeMapping.Value, true, true);
			}
			else // could be a nested type and already converted the namespace to a nested VB class
			{
				int foundIndex = -1;
				while ((foundIndex = ElvaLin_g3946._g4000(text, typeMapping.Key, foundIndex + 1, false)) > -1)
				{
					if (!_g3515._g3645(text, foundIndex, typeMapping.Key, false))
						text = _g1000._g1002(text, foundIndex, typeMapping.Key.Length, typeMapping.Value);
				}
			}
		}

		return text;
	}

	/// <summary>
	/// The second checker runs only when the first one rejects the expression.
	/// </summary>
	public static bool IsValidExpression(string expression, int position)
		=> _g5099._g4759.ElvaLin_g5121(expression, position) // could contain assignment
			|| _g4758._g4759.ElvaLin_g246(expression, position); // could contain sequences of comparisons

	/// <summary>
	/// Runs the same checks in the same order, and isCompendContinuation is true only when the
	/// first check succeeded.
	/// </summary>
	public static bool IsValidExpression(string expression, int position, out string result, out bool isCompendContinuation)
	{
		if (_g5099._g4759.ElvaLin_g5121(expression, position, out result)) // could contain assignment
		{
			isCompendContinuation = true;
			return true;
		}

		// Assigned before the second check so the out parameter is set on every remaining path.
		isCompendContinuation = false;

		if (_g4758._g4759.ElvaLin_g246(expression, position, out result)) // could contain sequences of comparisons
			return true;

		return false;
	}

	/// <summary>
	/// In the _g468 switch, String and Object give false, None runs further checks, and any other
	/// value gives true.
	/// </summary>
	public static bool IsNumber(string text)
	{
		if (_g1410._g1413(text))
			return true;

		// matches something like: "std::abs(4)"
		text = text.Replace("::", ".");
		if (_g1000.ElvaLin_g1006(text, "std."))
			return true;

		if (text == _g1199._g1278 || _g1000._g1008(text, "." + _g1199._g1278))
			return true;

		_g468 convertedType = _g3515._g3590(text);
		switch (convertedType)
		{
			case _g468.None:
				if (_g4978._g4759._g3077(text) || _g4978._g4759._g3075(text))
					return true;

				if (_g3515._g3637(text))
					return true;

				// Label is rejected here so it yields false even if the two checks below would
				// accept it.
				if (_g1000._g1008(text, "Forms.Label") || text == "Label")
					return false;

				if (_g1474._g142(text) || _g1474._g137(text))
					return true;

				return false;

			case _g468.String:
			case _g468.Object:
				return false;
		}

		// Reached for every _g468 value other than None, String and Object.
		return true;
	}

	/// <summary>
	/// A nonempty input always yields a nonempty name, because every fallback below assigns either
	/// a constant or a name built from typeName.
	/// </summary>
	public static string MapType(string typeName)
	{
		// do not map anything inside parentheses
		if (_g1000._g1004(typeName, '(') && _g1000._g1005(typeName, ')') && _g432._g440(typeName, 0) == typeName.Length - 1)
			return typeName;

		string mappedTypeName = "";
		string type;
		// The lookup is exact and case-sensitive, so Integer maps to int but integer falls
		// through.
		if (typeMappings.TryGetValue(typeName, out type)) // a primitive type
		{
			mappedTypeName = type;
		}
		else
		{
			string qualifiedTypeName = _g1499.ElvaLin_g1516(typeName);
			if (qualifiedTypeName.Length > 0)
			{
				mappedTypeName = qualifiedTypeName;
			}
		}

		if (mappedTypeName.Length == 0)
		{
			// if type is nested and declared inside this class then fully qualify it
			if (typeName.IndexOf('.') == -1 && _g5099._g4759.ElvaLin_g3186(typeName))
			{
				bool foundEnclosingClass;
				// Inner becomes Outer::Inner only when an enclosing class Outer is found with a
				// nonempty name; otherwise the bare name is kept.
				string enclosingClassName = _g1199._g589(typeName, true, out foundEnclosingClass);
				if (foundEnclosingClass && enclosingClassName.Length > 0)
					mappedTypeName = enclosingClassName + "::" + typeName;
				else
					mappedTypeName = typeName;
			}
			else if (ElvaLin_g4531._g4590(typeName))
			{
				mappedTypeName = "Microsoft::VisualBasic::Collection";
			}
			else if (typeName == "Properties::Settings::Default")
			{
				mappedTypeName = "Properties::Settings";
			}
			else
			{// use the existing name
				mappedTypeName = typeName;
			}
		}
		// When App.ElvaLin_g6 is set, each nonempty result is passed to _g320._g323.
		if (mappedTypeName.Length > 0 && App.ElvaLin_g6)
			_g320._g323(mappedTypeName);

		return mappedTypeName;
	}

	/// <summary>
	/// Keys cover VB keywords, .NET short names and System-qualified names. Several of them map to
	/// TangibleCoreTemp names rather than C++ built-ins.
	/// </summary>
	private static readonly Dictionary<string, string> typeMappings = new Dictionary<string, string>
	{
		{ "Byte", "TangibleCoreTempUnsignedChar" },
		{ "System.Byte", "TangibleCoreTempUnsignedChar" },
		{ "Short", "short" },
		{ "Int16", "short" },
		{ "System.Int16", "short" },
		{ "Integer", "int" },
		{ "Int32", "int" },
		{ "System.Int32", "int" },
		{ "Long", "TangibleCoreTempLong" },
		{ "Int64", "TangibleCoreTempLong" },
		{ "System.Int64", "TangibleCoreTempLong" },
		{ "Double", "double" },
		{ "System.Double", "double" },
		{ "Single", "float" },
		{ "System.Single", "float" },
		{ "Char", "wchar_t" },
		{ "System.Char", "wchar_t" },
		{ "Decimal", "Decimal" },
		{ "System.Decimal", "Decimal" },
		{ "String", "std::wstring" },
		{ "System.String", "std::wstring" },
		{ "Boolean", "bool" },
		{ "System.Boolean", "bool" },
		{ "Date", "DateTime" },
		{ "DateTime", "DateTime" },
		{ "System.DateTime", "DateTime" },
		{ "SByte", "TangibleCoreTempSignedChar" },
		{ "System.SByte", "TangibleCoreTempSignedChar" },
		{ "UShort", "TangibleCoreTempUnsignedShort" },
		{ "UInt16", "TangibleCoreTempUnsignedShort" },
		{ "System.UInt16", "TangibleCoreTempUnsignedShort" },
		{ "UInteger", "TangibleCoreTempUnsignedInt" },
		{ "UInt32", "TangibleCoreTempUnsignedInt" },
		{ "System.UInt32", "TangibleCoreTempUnsignedInt" },
		{ "ULong", "TangibleCoreTempUnsignedLong" },
		{ "UInt64", "TangibleCoreTempUnsignedLong" },
		{ "System.UInt64", "TangibleCoreTempUnsignedLong" }
	};
}

namespace Mono
{
	/// <summary>
	/// One shared zero-length array per T, so callers need not allocate a new one each time.
	/// </summary>
	static class Empty<T>
	{
		public static readonly T[] Array = new T[0];
	}

	/// <summary>
	/// Passes a fixed message and the caller's parameter name to ArgumentException.
	/// </summary>
	class ArgumentNullOrEmptyException : ArgumentException
	{
		public ArgumentNullOrEmptyException(string paramName)
			: base ("Argument null or empty", paramName)
		{
		}
	}
}
