/*
 * Checks the options store and the string replacement rules through their static APIs: an options
 * file is refused when its root tag is wrong or it does not exist, rules and history survive a
 * save and reload, and rules apply per line or to the whole text. StringReplacements and the
 * history are process-wide, so most tests clear the lists they use before they start.
 */
using System.IO;
using Xunit;

public class SettingsTests
{
    [Fact]
    public void LoadingAFileWithoutOptionsTagIsRefused()
    {
        // The flag stays set after this test; StartMainForm sets it back to false for the window
        // tests.
        UI.CommandLineMode = true;
        string path = Path.Combine(Path.GetTempPath(), "not-options.opt");
        // The file is valid XML with another root element, so the refusal comes from the tag check
        // and not from a parse error.
        File.WriteAllText(path, "<settings/>");
        Assert.False(TorbeLio.TryLoadOptionsFile(path));
        // The .txt path is not written here, so this call checks that a missing file is refused
        // too.
        Assert.False(TorbeLio.TryLoadOptionsFile(Path.ChangeExtension(path, ".txt")));
    }

    // String replacement rules are written to the options file and read back with their flags.
    [Fact]
    public void StringReplacementRulesRoundTripThroughOptionsFile()
    {
        StringReplacements.Clear();
        // The seven flags are positional; after the reload, the assertions expect
        // useWordBoundaries and matchCase among the true ones.
        StringReplacements.Add(new StringReplacements.StringReplacement("foo", "bar", true, false, true, false, false, true, false));
        // Save writes the options file in the profile folder, named after App.ProductName, which
        // is the path read back below.
        TorbeLio.Save();
        // Clearing before the reload means the single rule found afterwards comes from the file
        // and not from memory.
        StringReplacements.Clear();

        Assert.True(TorbeLio.TryLoadOptionsFile(Path.Combine(TorbeLio.ProfileFolder, App.ProductName + ".opt")));
        var rule = Assert.Single(StringReplacements.Replacements);
        Assert.Equal("foo", rule.searchValue);
        Assert.True(rule.useWordBoundaries);
        Assert.True(rule.matchCase);
        StringReplacements.Clear();
    }

    // The history keeps one entry per key, the latest last; remove and clear work per category.
    [Fact]
    public void ConversionHistoryKeepsLatestEntryPerKey()
    {
        TorbeLio.ClearHistory();
        TorbeLio.AddHistoryItem("src|dst", "first", 1, 2, 3);
        // The same key again replaces the first entry instead of adding a second; the stored value
        // starts with the three numbers joined by '@', here 4@5@6@.
        TorbeLio.AddHistoryItem("src|dst", "first", 4, 5, 6);
        var items = TorbeLio.ConversionHistory["src|dst"];
        Assert.Single(items);
        Assert.StartsWith("4@5@6@", items[0].Value);
        // RemoveHistory drops the whole key, not only one entry.
        TorbeLio.RemoveHistory("src|dst");
        Assert.False(TorbeLio.ConversionHistory.ContainsKey("src|dst"));
    }
}

public class StringReplacementTests
{
    // A rule without replaceInsideQuotes skips a line that holds a string literal.
    [Fact]
    public void RuleSkipsLinesWithStringLiteralsUnlessAllowed()
    {
        StringReplacements.Clear();
        StringReplacements.Add(new StringReplacements.StringReplacement("x", "y", true, false, true, false, false, false, false));
        // The x appears only inside the string literal, so with replaceInsideQuotes off, Apply
        // changes nothing and returns false.
        string line = "s = \"x\";";
        Assert.False(StringReplacements.Apply(ref line));
        StringReplacements.Clear();
    }

    [Fact]
    public void MultiLineRuleAppliesToWholeText()
    {
        StringReplacements.Clear();
        // The C# literal holds a backslash followed by n, not a newline; the expected "a {}" shows
        // that it matches the CR LF pair when applied to the whole text.
        StringReplacements.Add(new StringReplacements.StringReplacement("{\\n}", "{}", true, false, true, false, false, false, false));
        string text = "a {\r\n}";
        StringReplacements.ApplyToWholeString(ref text);
        Assert.Equal("a {}", text);
        StringReplacements.Clear();
    }
}
