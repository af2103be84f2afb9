/// <summary>
/// Initializer forms that need rewriting for C++.
/// </summary>
internal static class InitializerConversions
{
    /// <summary>
    /// Turns an abbreviated array initializer after "new" ("new int[] {1, 2}") into the plain brace
    /// list C++ takes ("{1, 2}"); other code is left unchanged.
    /// </summary>
    public static void convertAbbreviatedObjectInitializers(ref string code)
    {
        ConversionTransforms.convertArrayCreationExpressions(ref code, null, -1);
    }
}
