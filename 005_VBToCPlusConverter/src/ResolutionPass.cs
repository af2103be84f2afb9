/// <summary>
/// Resolution passes listed in declaration order, with values zero through three.
/// </summary>
enum ResolutionPass
{
    TypesIndexersStaticsAndAssemblyBaseClassMembers,
    BaseClasses,
    Members,
    UserBaseClassMembers
}
