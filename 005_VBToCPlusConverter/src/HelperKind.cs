/// <summary>
/// Helper kinds; None holds value zero, so an unset HelperKind field reads as None.
/// </summary>
enum HelperKind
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
    TupleHelper,
    ConversionHelper,
}
