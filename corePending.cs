// Pending (pipeline): the block converter's shared state, cleared before a lambda body is
// converted on its own.
internal static class ConversionState
{
    public static void reset()
    {
    }
}
