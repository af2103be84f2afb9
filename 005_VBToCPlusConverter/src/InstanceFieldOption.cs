/// <summary>
/// Which instance fields a setting covers: read-only ones only, all of them, or none.
/// </summary>
public enum InstanceFieldOption
{
    ReadOnlyInstanceFields,
    AllInstanceFields,
    None,
}
