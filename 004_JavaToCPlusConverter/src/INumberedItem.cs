/// <summary>
/// Contract for items that expose a read-only number paired with read-only text.
/// </summary>
internal interface INumberedItem
{
	int Number { get; }
	string Text { get; }
}
