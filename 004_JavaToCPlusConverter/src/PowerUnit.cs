/// <summary>
/// Output layout: OneFileOnly puts each converted unit in a single .cpp file instead of the usual
/// .h (and .cpp) pair.
/// </summary>
internal static class PowerUnit
{
    public static bool OneFileOnly;
}
