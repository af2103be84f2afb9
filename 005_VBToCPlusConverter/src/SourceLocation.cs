/// <summary>
/// Distinguishes a sample location from a file location as a source.
/// </summary>
internal enum SourceLocation
{
	SampleLocation,
	FileLocation
}
