/// <summary>
/// Four ways of handling a region in the converted output.
/// </summary>
public enum RegionOption
{
    CommentRegion,
    RemoveRegion,
    ConvertToVisualCPlusFormat,
    ConvertToIfNDefBlock
}
