/// <summary>
/// Indexed type kinds: array object, generic or non-generic type with indexer, or None last.
/// </summary>
enum IndexedTypeKind
{
    ArrayObjectType,
    GenericTypeWithIndexer,
    NonGenericTypeWithIndexer,
    None,
}
