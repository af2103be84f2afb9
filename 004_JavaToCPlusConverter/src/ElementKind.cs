/// <summary>
/// The kinds of declared element that hold a value.
/// </summary>
internal enum ElementKind
{
    Field,
    LocalVariable,
    Parameter
}
