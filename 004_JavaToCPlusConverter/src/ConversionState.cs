/// <summary>
/// The state of the conversion in progress that the converter pieces share.
/// </summary>
internal class ConversionState
{
    public static readonly ConversionState Current = new ConversionState();

    /// <summary>
    /// The class being converted, qualified by the classes it is nested in.
    /// </summary>
    public string CurrentClassName
    {
        get { return TypeContext.Instance.QualifiedClassName; }
    }

    /// <summary>
    /// Before a block is converted on its own (a lambda body): it is no part of the declaration
    /// being converted around it.
    /// </summary>
    public static void reset()
    {
        TypeContext.Instance.CurrentConstant = "";
    }
}
