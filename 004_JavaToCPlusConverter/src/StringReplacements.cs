/*
 * Keeps a shared, ordered list of find-and-replace rules and applies them to text in several
 * passes. Each rule is routed by its approxMatch flag and by whether its search text holds a line
 * break. Apply and ApplyToWholeString handle rules without approxMatch: single-line searches run
 * on one string, and searches with a newline run across the whole text.
 * ApplyAllExceptStringLiterals handles approxMatch rules, first the multi-line ones over the whole
 * text and then the rest line by line. Rules run in the order they were added, each one working on
 * the previous rule's output.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

/// This class contains methods that can be used for applying find and replace operations to a string object.
internal static class StringReplacements
{
    /// <summary>
    /// Shared by every method here. Adding order is applying order, and duplicates are kept, so a
    /// rule added twice runs twice.
    /// </summary>
    private static readonly List<StringReplacement> replacements = new List<StringReplacement>();

    /// <summary>
    /// A read-only view of the same list, so it shows any Add or Clear made after it was read.
    /// </summary>
    public static IReadOnlyList<StringReplacement> Replacements => replacements;

    public static void Clear()
    {
        replacements.Clear();
    }

    public static void Add(StringReplacement replacement)
    {
        replacements.Add(replacement);
    }

    /// <summary>
    /// Applies active rules that are not approxMatch and whose search text holds no real or escaped
    /// newline, because those are left to ApplyToWholeString. Returns true when the string ends up
    /// different from its input.
    /// </summary>
    public static bool Apply(ref string stringToMatch)
    {
        // The input is kept so the result can be found by comparing values, not by tracking each
        // replacement.
        string orgStrLine = stringToMatch;

        for (int i = 0; i < replacements.Count; i++)
        {
            StringReplacement replacement = replacements[i];

            if (replacement.isActive && replacement.searchValue.Length > 0 && !replacement.approxMatch && !replacement.searchValue.Contains("\\n") && !replacement.searchValue.Contains("\n"))
            {
                // Only the replacement value has its escapes turned into control characters. The
                // search value is used as written.
                string replacementValue = ProcessEscapeChars(replacement.replacementValue);

                // This check runs against the current string before each rule. An earlier rule's
                // output can therefore decide whether a later rule is skipped for holding a string
                // literal.
                if (!stringHandling.ContainsStringLiteral(stringToMatch, 0, App.targetProgLang, true, true, true) || replacement.replaceInsideQuotes)
                {
                    if (replacement.isRegularExpression)
                    {
                        try
                        {
                            // matchCase false maps to IgnoreCase. Because this is Regex.Replace, a
                            // replacement value can use substitutions such as $1.
                            stringToMatch = Regex.Replace(stringToMatch, replacement.searchValue, replacementValue, replacement.matchCase ? RegexOptions.None : RegexOptions.IgnoreCase);
                        }
                        catch
                        {
                            // An invalid pattern only raises a warning. The string stays as it was
                            // for this rule, and the loop goes on to the next rule.
                            ConversionForm.WarningMessage("The regex expression " + replacement.searchValue + " caused an exception.");
                        }
                    }
                    else if (replacement.useWordBoundaries)
                    {
                        stringToMatch = stringHandling.ReplaceWholeWords(stringToMatch, replacement.searchValue, replacementValue, true, !replacement.allowPartialWords, replacement.matchCase);
                    }
                    else
                    {
                        stringToMatch = stringHandling.Replace(stringToMatch, replacement.searchValue, replacementValue, true, !replacement.allowPartialWords, replacement.matchCase);
                    }
                }
            }
        }

        // Ordinal value comparison: a rule that swaps text for identical text counts as no change.
        return orgStrLine != stringToMatch;
    }

    /// <summary>
    /// Turns the two-character sequences backslash-n, backslash-r and backslash-t into newline,
    /// carriage return and tab. For example, the text a\tb with a literal backslash becomes a, a
    /// tab, then b.
    /// </summary>
    private static string ProcessEscapeChars(string str)
    {
        str = stringHandling.Replace(str, "\\n", "\n", true, true, true);
        str = stringHandling.Replace(str, "\\r", "\r", true, true, true);
        str = stringHandling.Replace(str, "\\t", "\t", true, true, true);

        return str;
    }

    /// <summary>
    /// Runs the multi-line rules that are not approxMatch over the whole text in one go.
    /// </summary>
    public static void ApplyToWholeString(ref string stringToMatch)
    {
        // With no rules, the text is returned as it came, including any CRLF line endings.
        if (replacements.Count == 0)
        {
            return;
        }

        // Once any rule exists, line endings are turned into LF even if no rule matches.
        // Multi-line searches then only need to match \n.
        stringToMatch = stringToMatch.Replace("\r\n", "\n");

        for (int i = 0; i < replacements.Count; i++)
        {
            StringReplacement replacement = replacements[i];

            if (replacement.isActive && replacement.searchValue.Length > 0 && !replacement.approxMatch)
            {
                string searchStr = ProcessEscapeChars(replacement.searchValue);
                string replaceStr = ProcessEscapeChars(replacement.replacementValue);

                // Only searches that contain a newline after escape processing are handled here.
                // Every other rule belongs to the per-string Apply.
                if (searchStr.IndexOf("\n") > -1)
                {
                    // The search gets the same normalization as the text. For example, a\r\nb
                    // written with escapes becomes a, CR, LF, b after processing, and then a, LF,
                    // b.
                    searchStr = searchStr.Replace("\r\n", "\n");

                    if (replacement.isRegularExpression)
                    {
                        try
                        {
                            stringToMatch = Regex.Replace(stringToMatch, searchStr, replaceStr, replacement.matchCase ? RegexOptions.None : RegexOptions.IgnoreCase);
                        }
                        catch
                        {
                            ConversionForm.WarningMessage("The regex expression " + searchStr + " caused an exception.");
                        }
                    }
                    else if (replacement.useWordBoundaries)
                    {
                        stringToMatch = stringHandling.ReplaceWholeWords(stringToMatch, searchStr, replaceStr, true, !replacement.allowPartialWords, replacement.matchCase);
                    }
                    else
                    {
                        stringToMatch = stringHandling.Replace(stringToMatch, searchStr, replaceStr, true, !replacement.allowPartialWords, replacement.matchCase);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Runs only the approxMatch rules: multi-line ones over the whole text first, then single-line
    /// ones per line. With no rules at all, nothing is touched.
    /// </summary>
    public static void ApplyAllExceptStringLiterals(ref string stringToMatch)
    {
        if (replacements.Count == 0)
        {
            return;
        }

        // The whole-text pass must come first, while line breaks are still in the text. The
        // per-line pass splits the text apart.
        ApplyRegexOptionsReplacements(ref stringToMatch);
        ApplyDefaultReplacements(ref stringToMatch);
    }

    /// <summary>
    /// Splits the text into lines, applies single-line approxMatch rules to each, and joins the
    /// lines again with CRLF.
    /// </summary>
    private static void ApplyDefaultReplacements(ref string stringToMatch)
    {
        List<string> lines = new List<string>(stringHandling.SplitLines(stringToMatch));
        StringBuilder strLines = new StringBuilder();

        for (int i = 0; i < lines.Count; i++)
        {
            // A trailing CR is removed so that rules see only the line's content, whatever the
            // input's line endings are.
            string strLine = lines[i].TrimEnd('\r');

            // Empty lines skip the rules but are still appended, so the count of lines between
            // text is kept.
            if (strLine.Length > 0)
            {
                string quotesContent = "";
                // Passes an empty quotesContent, so the quote-content branch of the overload does
                // nothing here. The changed/unchanged result is not used.
                Apply(ref strLine, ref quotesContent);
            }

            // The separator is written only before a line once the builder holds text, so the
            // result never ends with CRLF.
            if (strLines.Length == 0)
            {
                strLines.Append(strLine);
            }
            else
            {
                strLines.Append("\r\n" + strLine);
            }
        }

        stringToMatch = strLines.ToString();
    }

    /// <summary>
    /// Works like the public Apply, but only for approxMatch rules. It can also apply rules marked
    /// replaceInsideQuotes to a separate quotesContent string.
    /// </summary>
    private static bool Apply(ref string stringToMatch, ref string quotesContent)
    {
        string orgStrLine = stringToMatch;

        for (int i = 0; i < replacements.Count; i++)
        {
            StringReplacement replacement = replacements[i];

            if (replacement.isActive && replacement.searchValue.Length > 0 && replacement.approxMatch && !replacement.searchValue.Contains("\\n") && !replacement.searchValue.Contains("\n"))
            {
                string replacementValue = ProcessEscapeChars(replacement.replacementValue);

                if (!stringHandling.ContainsStringLiteral(stringToMatch, 0, App.targetProgLang, true, true, true) || replacement.replaceInsideQuotes)
                {
                    if (replacement.isRegularExpression)
                    {
                        try
                        {
                            stringToMatch = Regex.Replace(stringToMatch, replacement.searchValue, replacementValue, replacement.matchCase ? RegexOptions.None : RegexOptions.IgnoreCase);
                        }
                        catch
                        {
                            ConversionForm.WarningMessage("The regex expression " + replacement.searchValue + " caused an exception.");
                        }
                    }
                    else if (replacement.useWordBoundaries)
                    {
                        stringToMatch = stringHandling.ReplaceWholeWords(stringToMatch, replacement.searchValue, replacementValue, true, !replacement.allowPartialWords, replacement.matchCase);
                    }
                    else
                    {
                        stringToMatch = stringHandling.Replace(stringToMatch, replacement.searchValue, replacementValue, true, !replacement.allowPartialWords, replacement.matchCase);
                    }

                    // quotesContent is only edited when it is non-empty and the rule allows
                    // replacing inside quotes.
                    if (replacement.replaceInsideQuotes && quotesContent.Length > 0)
                    {
                        if (replacement.isRegularExpression)
                        {
                            try
                            {
                                quotesContent = Regex.Replace(quotesContent, replacement.searchValue, replacementValue, replacement.matchCase ? RegexOptions.None : RegexOptions.IgnoreCase);
                            }
                            catch
                            {
                                ConversionForm.WarningMessage("The regex expression " + replacement.searchValue + " caused an exception.");
                            }
                        }
                        else
                        {
                            // Even a rule with word boundaries uses plain Replace on quote
                            // content. The whole-word variant is not used here.
                            quotesContent = stringHandling.Replace(quotesContent, replacement.searchValue, replacementValue, true, !replacement.allowPartialWords, replacement.matchCase);
                        }
                    }
                }
            }
        }

        return orgStrLine != stringToMatch;
    }

    /// <summary>
    /// The multi-line counterpart for approxMatch rules. Unlike ApplyToWholeString, it does not
    /// normalize line endings, so a search's newlines must match the text's own line endings.
    /// </summary>
    private static void ApplyRegexOptionsReplacements(ref string stringToMatch)
    {
        for (int i = 0; i < replacements.Count; i++)
        {
            StringReplacement replacement = replacements[i];

            if (replacement.isActive && replacement.searchValue.Length > 0 && replacement.approxMatch)
            {
                string searchStr = ProcessEscapeChars(replacement.searchValue);
                string replaceStr = ProcessEscapeChars(replacement.replacementValue);

                // Single-line approxMatch rules are skipped here and left to the per-line pass.
                if (searchStr.IndexOf("\n") > -1)
                {
                    if (replacement.isRegularExpression)
                    {
                        try
                        {
                            stringToMatch = Regex.Replace(stringToMatch, searchStr, replaceStr, replacement.matchCase ? RegexOptions.None : RegexOptions.IgnoreCase);
                        }
                        catch
                        {
                            ConversionForm.WarningMessage("The regex expression " + searchStr + " caused an exception.");
                        }
                    }
                    else if (replacement.useWordBoundaries)
                    {
                        stringToMatch = stringHandling.ReplaceWholeWords(stringToMatch, searchStr, replaceStr, true, !replacement.allowPartialWords, replacement.matchCase);
                    }
                    else
                    {
                        stringToMatch = stringHandling.Replace(stringToMatch, searchStr, replaceStr, true, !replacement.allowPartialWords, replacement.matchCase);
                    }
                }
            }
        }
    }

    /// <summary>
    /// One rule. All properties have private setters, so a rule cannot change after it is built. To
    /// change a rule, replace it in the list.
    /// </summary>
    internal class StringReplacement
    {
        public string searchValue { get; private set; }
        public string replacementValue { get; private set; }
        public bool isActive { get; private set; }
        public bool approxMatch { get; private set; }
        public bool matchCase { get; private set; }
        public bool useWordBoundaries { get; private set; }
        public bool replaceInsideQuotes { get; private set; }
        public bool isRegularExpression { get; private set; }
        public bool allowPartialWords { get; private set; }

        /// <summary>
        /// The argument order differs from the order of the properties: case, partial words, inside
        /// quotes, word boundaries, then regex. Callers must follow this order, since all are bools
        /// and a swap would still compile.
        /// </summary>
        public StringReplacement(string searchVal, string replacementVal, bool isAct, bool approxMat, bool cas, bool partialWords, bool insideQuotes, bool wbounds, bool regex)
        {
            searchValue = searchVal;
            replacementValue = replacementVal;
            isActive = isAct;
            approxMatch = approxMat;
            matchCase = cas;
            allowPartialWords = partialWords;
            replaceInsideQuotes = insideQuotes;
            useWordBoundaries = wbounds;
            isRegularExpression = regex;
        }
    }
}
