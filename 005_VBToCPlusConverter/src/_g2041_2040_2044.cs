/// <summary>
/// Options for handling regions: comment, remove, Visual C++ format, or #ifndef block.
/// </summary>
internal enum RegionHandling
{
	CommentRegion,
	RemoveRegion,
	ConvertToVisualCPlusFormat,
	ConvertToIfNDefBlock
}
