/// <summary>
/// Three collection shapes a value can be mapped to: list, dictionary or array.
/// </summary>
enum CollectionTarget
{
    ListType,
    DictionaryType,
    ArrayType,
}
