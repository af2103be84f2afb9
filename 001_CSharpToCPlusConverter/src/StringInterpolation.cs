using System;
using System.Collections.Generic;
using System.IO;

static class StringInterpolation
{
    /// <summary>
    /// This word is added as the last argument of every format call built from an interpolated
    /// string. ConvertFromStringFormat looks for it in that exact spot, so both methods must use
    /// the same value.
    /// </summary>
    private const string InterpolationMarker = "DorbevoStringInterpolationMarker";

    /// <summary>
    /// Rewrites each $"..." in code into a format call. Every {expr[,align][:fmt]} hole becomes
    /// {n[,align][:fmt]}, and the expressions are added after the string in order. For example,
    /// $"a{x}b{y:N2}" becomes string.Format("a{0}b{1:N2}", x, y, marker). The method returns early,
    /// leaving code partly rewritten, on cancel or on an unmatched brace.
    /// </summary>
    public static void ConvertToStringFormat(ref string code, List<string> stringLiterals, int lineIndex)
    {
        if (code.IndexOf('$') == -1)
        {
            return;
        }
        if (code.IndexOf('"') == -1)
        {
            return;
        }

        int dollarPos = -1;
        // The search starts one past the last match, and each match is replaced before the next
        // search. Removing the '$' keeps the same literal from being found again.
        while ((dollarPos = StringHelper.FindToken(code, "$\"", dollarPos + 1, false, true)) > -1)
        {
            if (App.Cancel)
            {
                return;
            }

            int quotePos = dollarPos + 1, itemIndex = -1;
            List<string> expressions = new List<string>();
            // The end of the string is worked out again on every pass, because each replacement
            // changes the string's length.
            for (int i = dollarPos; (i = code.IndexOf('{', i + 1)) > -1 && i < FindStringEnd(code, quotePos); )
            {
                if (App.Cancel)
                {
                    return;
                }

                // This reads code[i + 1] with no bounds check, so a '{' at the very end of code
                // would throw.
                if (code[i + 1] == '{') //'{{' is an escaped curly brace
                {
                    ++i;
                }
                else
                {
                    int closeBrace = FindClosingBrace(code, i);
                    if (closeBrace == -1)
                    {
                        return; //ERROR
                    }

                    ++itemIndex;
                    string stringToConvert = BracketHelper.Between(code, i, closeBrace);

                    string expression, index;
                    string[] elements = StringHelper.SplitTopLevel(stringToConvert, ',', false);
                    if (elements.Length == 1)
                    {
                        string[] parts = StringHelper.SplitTopLevel(stringToConvert, ':', false);
                        if (parts.Length == 1)
                        {
                            expression = stringToConvert;
                            index = itemIndex.ToString();
                        }
                        else
                        {
                            expression = parts[0].Trim();
                            // The text from the expression's end onward (",5" or ":N2") is kept
                            // after the new index. For example, "x:N2" with itemIndex 1 gives
                            // "1:N2".
                            index = itemIndex.ToString() + stringToConvert.Substring(expression.Length).TrimStart();
                        }
                    }
                    else
                    {
                        expression = elements[0].Trim();
                        index = itemIndex.ToString() + stringToConvert.Substring(expression.Length).TrimStart();
                    }

                    code = StringHelper.ReplaceRange(code, i + 1, closeBrace - i - 1, index);
                    // The hole's contents were just replaced, so the closing brace is found again
                    // and the scan goes on after it.
                    closeBrace = FindClosingBrace(code, i);
                    i = closeBrace;
                    expressions.Add(expression);
                }
            }

            string arguments = "";
            foreach (string expression in expressions)
            {
                arguments = arguments + ", " + expression;
            }
            // The marker is added only for targets other than Java and Python, so their output can
            // never be turned back into an interpolated string by ConvertFromStringFormat.
            if (!App.IsJavaTarget && !App.IsPythonTarget)
            {
                arguments += ", " + InterpolationMarker;
            }

            // The closing paren and arguments are added at the end of the string first, and the
            // format call is added at the start after that. Working back to front this way keeps
            // quotePos and dollarPos valid.
            int stringEnd = FindStringEnd(code, quotePos);
            code = code.Insert(stringEnd + 1, arguments + ")");
            if (App.IsCSharp)
            {
                code = code.Insert(quotePos, "string.Format(");
            }
            else
            {
                code = code.Insert(quotePos, "String.Format(");
            }
            // The '$' at dollarPos comes before quotePos, so the later inserts did not move it.
            code = code.Remove(dollarPos, 1);
        }
    }

    /// <summary>
    /// Returns the index of the quote that ends the string started at start, or -1. Brace holes are
    /// skipped so that quotes inside expressions are not taken as the end. A doubled "" counts as
    /// an escape only for Visual Basic. For a source that is neither VB nor C#, no quote ever ends
    /// the string.
    /// </summary>
    private static int FindStringEnd(string code, int start)
    {
        for (int pos = start; (pos = code.IndexOfAny(new char[] { '"', '{' }, pos + 1)) > -1; )
        {
            if (code[pos] == '{')
            {
                if (pos + 1 < code.Length && code[pos + 1] == '{')
                {
                    ++pos;
                }
                else
                {
                    // Skips to the first '}' that is not followed by another '}'. This does not
                    // track nested braces.
                    while ((pos = code.IndexOf('}', pos + 1)) > -1)
                    {
                        if (pos + 1 >= code.Length || code[pos + 1] != '}')
                        {
                            break;
                        }
                    } //while pos > -1
                    if (pos == -1)
                    {
                        return -1; //ERROR
                    }
                }
            }
            else if (code[pos] == '"')
            {
                if (App.IsVisualBasic)
                {
                    if (pos < code.Length - 1 && code[pos + 1] == '"')
                    {
                        ++pos; //escaped quote
                    }
                    else
                    {
                        return pos; //end of string
                    }
                }
                else if (App.IsCSharp && !StringHelper.IsEscapedQuote(code, pos))
                {
                    return pos; //end of string
                }
            }
        }

        return -1;
    }

    /// <summary>
    /// Returns the first '}' after start that is not doubled, skipping "{{" and any nested
    /// single-brace pairs. Returns -1 if there is none.
    /// </summary>
    private static int FindClosingBrace(string code, int start)
    {
        for (int pos = start; (pos = code.IndexOfAny(new char[] { '{', '}' }, pos + 1)) > -1; )
        {
            if (code[pos] == '{')
            {
                if (pos + 1 < code.Length && code[pos + 1] == '{') //escaped curly brace
                {
                    ++pos;
                }
                else
                {
                    while ((pos = code.IndexOf('}', pos + 1)) > -1)
                    {
                        if (pos + 1 >= code.Length || code[pos + 1] != '}')
                        {
                            break;
                        }
                    } //while pos > -1
                }
            }
            else if (code[pos] == '}')
            {
                if (pos + 1 < code.Length && code[pos + 1] == '}') //escaped curly brace
                {
                    ++pos;
                }
                else
                {
                    return pos;
                }
            }
        }

        return -1; //ERROR
    }

    /// <summary>
    /// Turns a format call back into an interpolated string, but only when its last argument is
    /// InterpolationMarker. Calls without the marker are left as they are. The token depends on the
    /// source language, and other conversions return at once.
    /// </summary>
    public static void ConvertFromStringFormat(ref string code)
    {
        string token;
        if (App.IsCPlusPlus || App.IsCPlusPlusCli)
        {
            token = "string.Format";
        }
        else if (App.IsVBToCPlusPlus)
        {
            token = "String.Format";
        }
        else
        {
            return;
        }

        int tokenPos = -1;
        while ((tokenPos = WordSearch.IndexOfWord(code, token, tokenPos + 1)) > -1)
        {
            if (App.Cancel)
            {
                return;
            }

            if (StringHelper.NextNonWhitespaceChar(code, tokenPos + token.Length) == '(')
            {
                // When Format comes right after a '.', it is a member call on some object, not the
                // static call, so it is skipped.
                if (tokenPos > 0 && code[tokenPos - 1] == '.') //could be a method call on a String object ("").Format(...)
                {
                }
                else
                {
                    int open = code.IndexOf('(', tokenPos);

                    int end = BracketHelper.FindMatchingParen(code, open);
                    if (end == -1)
                    {
                        break; //ERROR
                    }

                    string argumentList = BracketHelper.Between(code, open, end);
                    if (argumentList.Trim().Length > 0)
                    {
                        string[] args = StringHelper.SplitTopLevel(argumentList, ',', false);
                        if (args.Length > 1 && args[args.Length - 1].Trim() == InterpolationMarker) //we have our marker telling us this is actually an interpolated string
                        {
                            string format = args[0].Trim();

                            int openBrace = -1;
                            while ((openBrace = format.IndexOf('{', openBrace + 1)) > -1)
                            {
                                if (App.Cancel)
                                {
                                    return;
                                }

                                // The same kind of unchecked read as in ConvertToStringFormat. It
                                // relies on a '{' never being the last character of a valid format
                                // string.
                                if (format[openBrace + 1] == '{') //the brace is escaped by another brace
                                {
                                    ++openBrace; //skip brace
                                }
                                else
                                {
                                    int closeBrace = format.IndexOf('}', openBrace + 1);
                                    if (closeBrace == -1) //malformed format item literal
                                    {
                                        break; //ERROR
                                    }

                                    int index;
                                    string expression;
                                    string item = BracketHelper.Between(format, openBrace, closeBrace);
                                    string[] commaParts = StringHelper.SplitTopLevel(item, ',', false);
                                    if (commaParts.Length == 1)
                                    {
                                        string[] parts = StringHelper.SplitTopLevel(item, ':', false);
                                        expression = parts[0].Trim();
                                        if (parts.Length > 1)
                                        {
                                            index = item.IndexOf(':');
                                        }
                                        else
                                        {
                                            index = -1;
                                        }
                                    }
                                    else
                                    {
                                        expression = commaParts[0].Trim();
                                        index = item.IndexOf(',');
                                    }

                                    try
                                    {
                                        // A hole whose index is not a number throws. The catch
                                        // then stops the rewrite of this format string, while the
                                        // text already substituted into format is kept.
                                        int argIndex = NumberHelper.ToInt(expression);
                                        // An index that is past the argument list leaves the hole
                                        // unchanged.
                                        if (args.Length > argIndex + 1)
                                        {
                                            string argument = args[argIndex + 1].Trim();
                                            string suffix;
                                            if (index > -1)
                                            {
                                                suffix = argument + item.Substring(index);
                                            }
                                            else
                                            {
                                                suffix = argument;
                                            }
                                            format = StringHelper.ReplaceRange(format, openBrace + 1, closeBrace - openBrace - 1, suffix);
                                            // This moves past the text just inserted, so braces
                                            // inside the argument are not read as new holes.
                                            openBrace += suffix.Length; //skip past this string interpolation expression
                                        }
                                    }
                                    catch
                                    {
                                        break; //ERROR
                                    }
                                }
                            } //while openBrace > -1

                            // Replaces everything from the token through the closing paren. The
                            // marker and the other arguments are dropped, and the format string's
                            // opening quote gets a '$' in front.
                            code = StringHelper.ReplaceRange(code, tokenPos, 1 + end - tokenPos, "$" + format);
                        }
                    }
                }
            }
        } //while tokenPos > -1
    }
}
