/// <summary>
/// Type categories: class, .NET struct, interface, enum or delegate, with None last.
/// </summary>
public enum TypeKind
{
    ClassType,
    DotNetStructType,
    InterfaceType,
    EnumType,
    DelegateType,
    None
}
