/// <summary>
/// Two assembly sources; AssemblySettings stores one of them through TorbeLio.GetEnum and SetEnum.
/// </summary>
public enum AssemblySource
{
    DotNetFramework,
    DotNetCore
}
