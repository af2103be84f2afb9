/// <summary>
/// Name conflict cases; the only conflict listed is a member named like its enclosing type.
/// </summary>
enum NameConflict
{
    None,
    MemberSameNameAsEnclosingType
}
