/// <summary>
/// Marks a location as either a sample or a file.
/// </summary>
enum LocationKind
{
    SampleLocation,
    FileLocation
}
