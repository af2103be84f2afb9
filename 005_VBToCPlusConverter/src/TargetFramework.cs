/// <summary>
/// Chooses between targeting .NET Framework and .NET Core.
/// </summary>
internal enum TargetFramework
{
	DotNetFramework,
	DotNetCore
}
