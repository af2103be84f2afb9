/// <summary>
/// Where code comes from: user code, a custom assembly or a system assembly.
/// </summary>
enum CodeSource
{
    UserCode,
    CustomAssemblyCode,
    SystemAssemblyCode
}
