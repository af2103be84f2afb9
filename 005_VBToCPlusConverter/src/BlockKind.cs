/// <summary>
/// Block kinds, from NoBlock at value zero through if, loop, switch and other blocks.
/// </summary>
enum BlockKind
{
    NoBlock,
    IfBlock,
    ElseIfBlock,
    ForBlock,
    WhileBlock,
    DoWhileBlock,
    SwitchBlock,
    OtherBlock
}
