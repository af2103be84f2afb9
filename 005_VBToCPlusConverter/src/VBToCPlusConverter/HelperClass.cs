/*
 * Names helper classes, from string and vector helpers to type-cast helpers; None is zero and so
 * the default.
 */
namespace VBToCPlusConverter
{
    internal enum HelperClass
    {
        None,
        StringHelper,
        StringBuilderHelper,
        FileSystem,
        ExceptionHelper,
        FloatingPointToIntegerHelper,
        BankersRounding,
        VectorHelper,
        MainFunction,
        DisposableInterface,
        RectangularVectors,
        TypeCastHelper
    }
}
