/// <summary>
/// Member groups: fields, methods or properties, with None at value zero.
/// </summary>
enum MemberKind
{
    None,
    Fields,
    Methods,
    Properties
}
