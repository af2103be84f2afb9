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

    // Set once the variable's destruction is written at the end of its scope.
    private bool destroyed;

    /// <summary>
    /// Writes the destruction of a heap-allocated local variable ("delete name;", "delete[]" for an
    /// array) where its scope is left. A returned variable is not destroyed; a jump (break,
    /// continue) leaves the variable live for the code after it, so it can be destroyed again.
    /// cleanupWritten is set once anything is written.
    /// </summary>
    public void AppendDestruction(System.Text.StringBuilder output, string name, bool isArray, ref bool cleanupWritten, bool isMethodExit,
        string returnedVariable, bool isJump, int braceCount)
    {
        if (destroyed || name == returnedVariable)
            return;
        output.Append(CodeText.Repeat(braceCount, "\t") + (isArray ? "delete[] " : "delete ") + name + ";\r\n");
        cleanupWritten = true;
        if (!isJump && !isMethodExit)
            destroyed = true;
    }

    /// <summary>
    /// The variable is live again (its scope goes on past an inner one).
    /// </summary>
    public void Reset()
    {
        destroyed = false;
    }
}
