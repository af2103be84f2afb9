/// <summary>
/// Identifier naming styles, with None placed last rather than at value zero.
/// </summary>
public enum NamingConvention
{
    LowerCamelCase,
    UpperCamelCase,
    SnakeCase,
    AllCaps,
    None
}
