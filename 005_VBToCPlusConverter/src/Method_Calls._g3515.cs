#pragma warning disable RCS1036, RCS1037
using System.Collections.Generic;
using System.Windows.Forms;

internal static partial class MethodCalls {
	/// <summary>
	/// Readonly fixes only the reference, which can be assigned just in a field initializer or the
	/// static constructor; entries can still be added or removed later.
	/// </summary>
	private static readonly System.Collections.Generic.Dictionary<string, VBFunction> VisitMeMethodInvocationMappings;
	private static readonly System.Collections.Generic.Dictionary<string, VBFunction> VisitFieldAccessExpressionMappings;
	private static readonly System.Collections.Generic.Dictionary<string, VBFunction> VBFunctions1;
	private static readonly System.Collections.Generic.Dictionary<string, VBFunction> VBFunctions2;
	private static readonly System.Collections.Generic.Dictionary<string, VBFunction> VBFunctions3;
	private static readonly System.Collections.Generic.Dictionary<string, VBFunction> VBFunctions4;
	private static readonly System.Collections.Generic.Dictionary<string, VBFunction> VBFunctions5;
	private static readonly System.Collections.Generic.Dictionary<string, VBFunction> VBFunctions6;
	/// <summary>
	/// Lists keep insertion order and allow duplicate names, unlike the hash sets below.
	/// </summary>
	private static readonly System.Collections.Generic.List<string> TypesWithToStringCastAsFunctionCall;
	private static readonly System.Collections.Generic.List<MethodCalls.ConditionalValue> MethodsWithVerbatimStringArgs;
	private static readonly System.Collections.Generic.List<string> VisitedMethodNames;
	private static readonly System.Collections.Generic.List<string> PrefixedClassNames;
	private static readonly System.Collections.Generic.List<string> NameList1;
	private static readonly System.Collections.Generic.List<string> NameList2;
	private static readonly System.Collections.Generic.List<string> NameList3;
	/// <summary>
	/// Hash sets answer membership tests in constant time and store each name once.
	/// </summary>
	private static readonly System.Collections.Generic.HashSet<string> NameSet1;
	private static readonly System.Collections.Generic.HashSet<string> NameSet2;
	private static readonly System.Collections.Generic.HashSet<string> NameSet3;
	private static readonly System.Collections.Generic.HashSet<string> NameSet4;
	private static readonly System.Collections.Generic.HashSet<string> NameSet5;
	private static readonly System.Collections.Generic.HashSet<string> NameSet6;
	private static readonly System.Collections.Generic.Dictionary<string, VBFunction> VBFunctions7;
	/// <summary>
	/// Each key maps to a single TypeMapping, and adding a key that already exists through Add
	/// throws.
	/// </summary>
	private static readonly System.Collections.Generic.Dictionary<string, TypeMapping> TypeMappings1;
	private static readonly System.Collections.Generic.Dictionary<string, TypeMapping> TypeMappings2;
	private static readonly System.Collections.Generic.Dictionary<string, TypeMapping> TypeMappings3;
	private static readonly System.Collections.Generic.Dictionary<string, TypeMapping> TypeMappings4;
	/// <summary>
	/// This is the only field without readonly, so code in the class can reassign it at any time,
	/// and the change is seen by every caller.
	/// </summary>
	private static bool IsInitialized;
	private static readonly System.Collections.Generic.Dictionary<string, VBFunction> VBFunctions8;
	private static readonly System.Collections.Generic.List<string> NameList4;
	private static readonly System.Collections.Generic.List<string> NameList5;
	private static readonly System.Collections.Generic.List<string> NameList6;
	private static readonly System.Collections.Generic.List<string> NameList7;
	private static readonly System.Collections.Generic.List<string> NameList8;
	private static readonly System.Collections.Generic.List<string> NameList9;
	private static readonly System.Collections.Generic.List<string> NameList10;
	private static readonly System.Collections.Generic.List<string> NameList11;
	private static readonly System.Collections.Generic.List<string> NameList12;
	private static readonly System.Collections.Generic.List<string> NameList13;
	private static readonly System.Collections.Generic.List<string> NameList14;
	/// <summary>
	/// Readonly protects the array reference but not its elements, which can still be overwritten.
	/// </summary>
	private static readonly char[] DelimiterChars;
}
