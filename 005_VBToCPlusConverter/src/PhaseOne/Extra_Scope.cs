/*
 * Holds one enum naming three scopes: local, class level and global.
 */
namespace PhaseOne
{
	internal enum Scope
	{
		Local,
		ClassLevel,
		Global
	}
}
