/// <summary>
/// Four bracket shapes, with None last to mean no bracket at all.
/// </summary>
enum BracketKind
{
    Round,
    Square,
    Curly,
    Angle,
    None
}
