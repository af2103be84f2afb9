/// <summary>
/// Precedence levels whose values follow declaration order, UnaryOps 0 through None 10, so
/// reordering changes their numbers.
/// </summary>
enum OperatorPrecedence
{
    UnaryOps,
    MultiplicativeOrHigher,
    VBIntegerDivisionOrHigher,
    VBModulusOrHigher,
    AdditiveOrHigher,
    BitShiftsOrHigher,
    RelationalOrHigher,
    EqualityOrHigher,
    BitwiseOrHigher,
    LogicalOrHigher,
    None,
}
