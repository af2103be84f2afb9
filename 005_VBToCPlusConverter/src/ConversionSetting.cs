/// <summary>
/// Holds one on/off flag that is fixed at construction.
/// </summary>
internal sealed class ConversionSetting
{
    public readonly bool Enabled;

    public ConversionSetting(bool enabled)
    {
        Enabled = enabled;
    }
}
