using System.Collections.Generic;
using Xunit;

// Rules of the text utilities the converter pieces rest on.
public class ConverterTextRuleTests
{
    // Whole words only, and a word inside a string literal is passed over when asked.
    [Fact]
    public void IndexOfWordSkipsPartialWordsAndStringLiterals()
    {
        Assert.Equal(-1, CodeText.IndexOfWord("finally", "final", 0, true));
        Assert.Equal(20, CodeText.IndexOfWord("s = \"final\" + \"\\\"\"; final", "final", 0, true));
        Assert.Equal(5, CodeText.IndexOfWord("s = \"final\"", "final", 0, false));
        Assert.Equal(-1, CodeText.IndexOfWord("x = 'f' + \"final\"", "final", 0, true));
    }

    [Fact]
    public void ReplaceWordReplacesEveryWholeWordButNotInLiterals()
    {
        Assert.Equal("bool b; printf(\"boolean\"); bool[] a; booleans",
                     CodeText.ReplaceWord("boolean b; printf(\"boolean\"); boolean[] a; booleans", "boolean", "bool", true));
        // A replacement that contains the word does not loop.
        Assert.Equal("it=>first + it=>first", CodeText.ReplaceWord("it + it", "it", "it=>first", true, true));
    }

    // Commas inside generic argument lists, calls and literals do not split; a '<' that is a
    // comparison is no bracket.
    [Fact]
    public void SplitOutsideBracketsKeepsGenericsCallsAndLiteralsWhole()
    {
        Assert.Equal(new[] { "Map<K, V> m", " f(a, b)", " \"x,y\"", " c" },
                     CodeText.SplitOutsideBrackets("Map<K, V> m, f(a, b), \"x,y\", c", ',', false));
        Assert.Equal(new[] { "a = i < n", " j = n > 2" }, CodeText.SplitOutsideBrackets("a = i < n, j = n > 2", ',', false));
    }

    [Fact]
    public void AngleBracketsMatchOnlyAroundTypeArguments()
    {
        Assert.Equal(19, BracketHelper.FindClosingAngleBracket("Map<String, List<K>> x", 3));
        Assert.Equal(-1, BracketHelper.FindClosingAngleBracket("a < b && c > d", 2));
        Assert.Equal(3, BracketHelper.FindOpeningAngleBracket("Map<String, List<K>>", 19));
        Assert.True(BracketHelper.IsInsideBrackets("f(a, <>)", 5, BracketType.Round));
        Assert.False(BracketHelper.IsInsideBrackets("f(\")\") <>", 8, BracketType.Round));
    }

    [Fact]
    public void ArrayBracketRunsAreFoundFromEitherEnd()
    {
        Assert.Equal(3, BracketHelper.FindArrayStart("int[][]", 6));
        Assert.Equal(5, BracketHelper.FindArrayEnd("[2][3] = x", 0));
        Assert.Equal(-1, BracketHelper.FindArrayEnd("[2][3", 0));
        Assert.Equal("a, (b)", BracketHelper.GetParenthesizedText("f(a, (b)) + 1", 1));
        Assert.Equal("", BracketHelper.GetParenthesizedText("f(a", 1));
    }

    [Fact]
    public void IdentifiersIncludeDottedPartsForwardsButNotBackwards()
    {
        Assert.Equal("java.util.List", IdentifierHelper.GetIdentifierAt("java.util.List<String> x", 0));
        Assert.Equal("", IdentifierHelper.GetIdentifierAt("1x", 0));
        Assert.Equal("it", IdentifierHelper.GetIdentifierEndingAt("this.it.hasNext()", 6));
        Assert.Equal("x", IdentifierHelper.GetParameterName(" final Map<K, V>[] x[] "));
    }

    // Braces on their own lines mark a body; braces in literals and comments do not count.
    [Fact]
    public void BlockEndCountsOnlyCodeBraces()
    {
        var lines = new List<string> { "while (x)", "{", "  s = \"}\"; // }", "  {", "  }", "}", "y();" };
        Assert.True(BlockHelper.HasBlockBody(lines[0], lines, 0));
        Assert.Equal(5, BlockHelper.FindBlockEnd(lines, 1));
        Assert.False(BlockHelper.HasBlockBody(lines[5], lines, 5));
    }
}
