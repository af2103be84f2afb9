/// <summary>
/// Counts pending blocks. Each CloseBlock call made while Count is above zero passes the current
/// count to two _g5099._g4759 calls and then lowers it by one, so blocks close one at a time.
/// </summary>
internal sealed class PendingBlockCounter
{

    public PendingBlockCounter()
    { }

    public void Reset()
    {
        Count = 0;
    }

    public void Increment()
    {
        Count++;
    }

    public void CloseBlock(System.Text.StringBuilder sb)
    {
        if (Count > 0)
        {

            _g5099._g4759._g1217(Count, sb, false, "", false);
            _g5099._g4759._g4309(Count);
            Count--;
        }
    }

    public PendingBlockCounter Clone
    {
        get
        {
            return (PendingBlockCounter ) MemberwiseClone();
        }
    }

    public int Count { get; private set; }
}
