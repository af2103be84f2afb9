/// <summary>
/// The options a member match is made with (the second and seventh are false at every call).
/// </summary>
internal sealed class MemberMatchOptions
{
	public readonly bool IsStatic;
	public readonly bool Flag2;
	public readonly bool HasArguments;
	public readonly bool IsGeneric;
	public readonly int TypeParameterCount;
	public readonly int ArgumentCount;
	public readonly bool Flag7;
	public readonly bool CheckBaseTypes;
	public readonly bool StrictMatch;

	public MemberMatchOptions(bool isStatic, bool flag2, bool hasArguments, bool isGeneric, int typeParameterCount, int argumentCount, bool flag7, bool checkBaseTypes, bool strictMatch)
	{
		IsStatic = isStatic;
		Flag2 = flag2;
		HasArguments = hasArguments;
		IsGeneric = isGeneric;
		TypeParameterCount = typeParameterCount;
		ArgumentCount = argumentCount;
		Flag7 = flag7;
		CheckBaseTypes = checkBaseTypes;
		StrictMatch = strictMatch;
	}
}
