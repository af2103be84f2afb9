/*
 * Reads settings from the text of a project file and keeps what later conversion steps need.
 * ExtractSettings walks the text line by line. It passes the Option Strict and Option Infer values
 * to ConversionOptions, stores the root namespace in the inherited RootNamespace and collects each
 * Import Include value into a list. AppendImports later writes that list out as Imports
 * statements. The list grows across calls until Reset clears it along with the base settings, and
 * the class is reached only through the shared Instance.
 */
using System;
using System.Collections.Generic;
using System.Text;

public sealed class ProjectSettingsExtractor : ProjectSettingsExtractorBase
{
	/// <summary>
	/// Namespaces gathered from Import Include entries, in file order; the same namespace can
	/// appear more than once.
	/// </summary>
	private readonly List<string> importedNamespaces = new List<string>();

	private ProjectSettingsExtractor()
	{
	}

	public void Reset()
	{
		ResetSettings();

		importedNamespaces.Clear();
	}

	// Main Methods ------------------------------------------------------

	public void AppendImports(string code, StringBuilder output, bool addBlankLine, ref bool importsAdded)
	{
		if (importedNamespaces.Count > 0)
		{
			foreach (string importedNamespace in importedNamespaces)
			{
				string importStatement = "Imports " + importedNamespace;

				// The trailing carriage return stops a longer import from matching. If the code
				// holds only "Imports System.Text", then "Imports System\r" is not found, so
				// Imports System is still appended.
				if (TextSearch.IndexOfIgnoreCase(code, importStatement + "\r") == -1)
				{
					// importsAdded is shared by ref across calls, so the optional blank line goes
					// out only before the first statement that any call appends.
					if (!importsAdded)
					{
						if (addBlankLine)
						{
							output.Append("\r\n");
						}
					}

					// Each statement starts with its own line break, so the output ends without a
					// trailing newline.
					output.Append("\r\n" + importStatement);
					importsAdded = true;
				}
			}
		}
	}

	/// <summary>
	/// A line that throws is skipped by the empty catch, and the scan goes on with the next line.
	/// </summary>
	public void ExtractSettings(string defaultRootNamespace, string projectText)
	{
		bool rootNamespaceFound = false;

		string[] lines = StringUtility.SplitLines(projectText);

		for (int lineIndex = 0; lineIndex < lines.Length; lineIndex++)
		{
			string line = lines[lineIndex].TrimEnd();

			try
			{
				// The tag is recognised at either end of the trimmed line. ">On" or "On<" turns
				// the option on, and anything else, such as "<OptionStrict>Off</OptionStrict>",
				// turns it off.
				if (StringUtility.StartsWith(line, 0, "<OptionStrict", true, true) || StringUtility.EndsWith(line, -1, "OptionStrict>", true, true))
				{
					if (TextSearch.IndexOfIgnoreCase(line, ">On") > -1 || TextSearch.IndexOfIgnoreCase(line, "On<") > -1)
					{
						ConversionOptions.SetOptionStrict(true);
					}
					else
					{
						ConversionOptions.SetOptionStrict(false);
					}

					continue;
				}

				if (StringUtility.StartsWith(line, 0, "<OptionInfer", true, true) || StringUtility.EndsWith(line, -1, "OptionInfer>", true, true))
				{
					if (TextSearch.IndexOfIgnoreCase(line, ">On") > -1 || TextSearch.IndexOfIgnoreCase(line, "On<") > -1)
					{
						ConversionOptions.SetOptionInfer(true);
					}
					else
					{
						ConversionOptions.SetOptionInfer(false);
					}

					continue;
				}

				// Lines that begin with these closing tags are passed over before the root
				// namespace and import checks.
				if (StringUtility.StartsWith(line, 0, "</RootNamespace>", true, true))
				{
					continue;
				}

				if (StringUtility.StartsWith(line, 0, "</StartupObject>", true, true))
				{
					continue;
				}

				int openTagIndex = TextSearch.IndexOf(line, "<RootNamespace>", 0);

				if (openTagIndex > -1)
				{
					int closeTagIndex = TextSearch.IndexOf(line, "</RootNamespace>", openTagIndex);
					// The value may wrap across up to three lines. The next one or two lines are
					// appended here and blanked so the loop does not read them again. For example,
					// "<RootNamespace>", "App", "</RootNamespace>" becomes
					// "<RootNamespace>App</RootNamespace>".
					if (closeTagIndex == -1)
					{
						if (lineIndex + 1 < lines.Length && TextSearch.IndexOf(lines[lineIndex + 1], "</RootNamespace>") > -1)
						{
							line += lines[lineIndex + 1].Trim();
							lines[lineIndex + 1] = "";

							closeTagIndex = TextSearch.IndexOf(line, "</RootNamespace>", openTagIndex);
						}
						else if (lineIndex + 2 < lines.Length && TextSearch.IndexOf(lines[lineIndex + 2], "</RootNamespace>") > -1)
						{
							line += lines[lineIndex + 1].Trim();
							line += lines[lineIndex + 2].Trim();
							lines[lineIndex + 1] = "";
							lines[lineIndex + 2] = "";

							closeTagIndex = TextSearch.IndexOf(line, "</RootNamespace>", openTagIndex);
						}
					}

					if (closeTagIndex > -1)
					{
						rootNamespaceFound = true;

						int valueStart = openTagIndex + "<RootNamespace>".Length;

						string rootNamespace = line.Substring(valueStart, closeTagIndex - valueStart).Trim();

						// An empty value still counts as found, so the default below is not
						// applied and RootNamespace keeps its earlier value.
						if (rootNamespace.Length > 0)
						{
							RootNamespace = rootNamespace;
						}
					}
				}

				int importIndex = TextSearch.IndexOf(line, "<Import Include", 0);

				if (importIndex > -1)
				{
					string importedNamespace = GetIncludeValue(line, "<Import Include", importIndex);

					if (importedNamespace.Length > 0)
					{
						importedNamespaces.Add(importedNamespace);
					}
				}
			}
			catch
			{
			}
		}

		// The default applies only when converting a project or solution and no complete
		// RootNamespace element was seen.
		if (IsConvertingProject || IsConvertingSolution)
		{
			if (!rootNamespaceFound)
			{
				RootNamespace = defaultRootNamespace;
			}
		}
	}

	public static readonly ProjectSettingsExtractor Instance = new ProjectSettingsExtractor();
}
