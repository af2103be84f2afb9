/// <summary>
/// Names the converter introduces in C++ code.
/// </summary>
internal static class ConverterNames
{
    /// <summary>
    /// The member of an inner class that points at the instance of its outer class.
    /// </summary>
    public const string OuterInstance = "outerInstance";

    /// <summary>
    /// The mutex member of a class whose code locks on its instance.
    /// </summary>
    public const string LockObject = "lockObject";
}
