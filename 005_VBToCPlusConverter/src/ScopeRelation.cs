/// <summary>
/// How a second scope relates to a first: same scope, outside it, or nested within it.
/// </summary>
enum ScopeRelation
{
    SameScope,
    SecondIsOutsideOfFirst,
    SecondIsNestedWithinFirst,
}
