/// <summary>
/// Variable scope levels: local, class level or global.
/// </summary>
enum VariableScope
{
    Local,
    ClassLevel,
    Global
}
