/// <summary>
/// Anything that exposes a read-only number together with a read-only text.
/// </summary>
interface INumberedText
{
    int Number { get; }
    string Text { get; }
}
