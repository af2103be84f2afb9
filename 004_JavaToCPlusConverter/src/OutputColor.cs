using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

internal static class OutputColor
{
	/// <summary>
	/// Shows the code in the box with keywords and comments coloured. Words inside comments and
	/// string or character literals are not taken for keywords.
	/// </summary>
	public static void Colorize(RichTextBox box, string code, Color keywordColor, Color commentColor, IEnumerable<string> keywords, bool caseSensitive)
	{
		HashSet<string> keywordSet = new HashSet<string>(keywords, caseSensitive ? StringComparer.Ordinal : StringComparer.OrdinalIgnoreCase);
		box.Text = code;
		// The box may change line breaks, so positions are taken from its own text.
		string text = box.Text;
		int index = 0;
		while (index < text.Length)
		{
			char c = text[index];
			int end;
			if (c == '/' && index + 1 < text.Length && text[index + 1] == '/')
			{
				end = text.IndexOf('\n', index);
				if (end == -1)
				{
					end = text.Length;
				}
				SetColor(box, index, end, commentColor);
			}
			else if (c == '/' && index + 1 < text.Length && text[index + 1] == '*')
			{
				end = text.IndexOf("*/", index + 2, StringComparison.Ordinal);
				end = end == -1 ? text.Length : end + 2;
				SetColor(box, index, end, commentColor);
			}
			else if (c == '"' || c == '\'')
			{
				end = index + 1;
				while (end < text.Length && text[end] != c && text[end] != '\n')
				{
					// A backslash escapes the next character, so \" does not end the literal.
					end += text[end] == '\\' ? 2 : 1;
				}
				end = Math.Min(end + 1, text.Length);
			}
			else if (char.IsLetter(c) || c == '_')
			{
				end = index + 1;
				while (end < text.Length && (char.IsLetterOrDigit(text[end]) || text[end] == '_'))
				{
					end++;
				}
				if (keywordSet.Contains(text.Substring(index, end - index)))
				{
					SetColor(box, index, end, keywordColor);
				}
			}
			else
			{
				end = index + 1;
			}
			index = end;
		}
		box.Select(0, 0);
	}

	private static void SetColor(RichTextBox box, int start, int end, Color color)
	{
		box.Select(start, end - start);
		box.SelectionColor = color;
	}
}
