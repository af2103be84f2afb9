/// <summary>
/// Collection kinds: generic list, dictionary, a dictionary's key or value collection, or other.
/// </summary>
enum CollectionKind
{
    GenericList,
    DictionaryType,
    DictionaryKeyCollectionType,
    DictionaryValueCollectionType,
    OtherType,
}
