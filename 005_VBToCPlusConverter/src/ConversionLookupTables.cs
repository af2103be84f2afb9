/*
 * Holds fixed, private, read-only string tables of Visual Basic keywords, conversion function
 * names, Convert method names and operators; nothing here changes them after initialization.
 */
#pragma warning restore
#pragma warning disable 1591, 1573, 1572, 0219, 0162, CS0435, CS1570

internal static partial class ConversionLookupTables
{
	/// <summary>
	/// List lookups use default string equality, which is case-sensitive, so "shared" would not
	/// match "Shared".
	/// </summary>
	private static readonly System.Collections.Generic.List<string> DeclarationModifiers = new System.Collections.Generic.List<string>(new string[] {"Shared", "Const", "WithEvents", "ReadOnly", "Shadows", "Dim"});
	private static readonly System.Collections.Generic.List<string> LogicalOperators = new System.Collections.Generic.List<string>(new string[] {"&&", "||"});
	/// <summary>
	/// Two-character operators come first, so a scan in array order tests "&lt;=" before "&lt;" and
	/// never splits it.
	/// </summary>
	private static readonly string[] RelationalOperators = new string[] {"<=", ">=", "<", ">"};
	private static readonly string[] ConversionFunctions = new string[] {"CBool", "CByte", "CChar", "CDate", "CDbl", "CDec", "CInt", "CLng", "CSByte", "CShort", "CSng", "CStr", "CUInt", "CULng", "CUShort"};
	private static readonly string[] ConvertMethodNames = new string[] {"ToByte", "ToInt32", "ToInt64", "ToSByte", "ToInt16", "ToUInt32", "ToUInt64", "ToUInt16"};
	/// <summary>
	/// Pairs the C-style "==" with the Visual Basic inequality "&lt;&gt;".
	/// </summary>
	private static readonly System.Collections.Generic.List<string> EqualityOperators = new System.Collections.Generic.List<string>(new string[] {"==", "<>"});
	private static readonly string[] SpecialKeywords = new string[] {VisualBasicKeywords.Function, VisualBasicKeywords.Sub};
	private static readonly System.Collections.Generic.List<string> ComparisonOperators = new System.Collections.Generic.List<string>(new string[] {"==", "!=", "<", "<=", ">", ">="});
	/// <summary>
	/// Compares with OrdinalIgnoreCase, so "tostring" and "ToString" both match, unlike the
	/// case-sensitive lists above.
	/// </summary>
	private static readonly System.Collections.Generic.HashSet<string> ObjectMemberNames = new System.Collections.Generic.HashSet<string>(new string[] {"GetType", "GetHashCode", "ToString", "ReferenceEquals", "Equals", "MemberwiseClone"}, System.StringComparer.OrdinalIgnoreCase);
}
