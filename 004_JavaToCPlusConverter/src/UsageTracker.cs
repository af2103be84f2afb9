using System.Collections.Generic;

/// <summary>
/// The places where a local variable is used, in the order they were found.
/// </summary>
internal class UsageTracker
{
    public class Usage
    {
        public string Text;
        public int Start;
        public int End;
        public CSharpNode Owner;
    }

    public readonly List<Usage> Usages = new List<Usage>();

    /// <summary>
    /// Records the use of name found between start and end of code.
    /// </summary>
    public void Record(string code, string name, int start, int end, CSharpNode owner)
    {
        int length = System.Math.Min(end, code.Length) - start;
        Usages.Add(new Usage { Text = length > 0 ? code.Substring(start, length) : name, Start = start, End = end, Owner = owner });
    }
}
