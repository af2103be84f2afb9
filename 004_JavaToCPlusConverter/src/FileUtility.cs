using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

internal static class FileUtility
{
	/// <summary>
	/// Reads the whole file. The encoding is taken from a byte-order mark, else UTF-8.
	/// </summary>
	public static void ReadFile(string path, out string text)
	{
		text = File.ReadAllText(path);
	}

	public static void OpenFolder(string path)
	{
		Process.Start(new ProcessStartInfo(path) { UseShellExecute = true });
	}

	public static void OpenProject(string path)
	{
		Process.Start(new ProcessStartInfo(path) { UseShellExecute = true });
	}

	/// <summary>
	/// Adds the files matching the pattern in the folder and all its subfolders to the list.
	/// </summary>
	public static void GetFiles(string folder, string pattern, List<string> files)
	{
		files.AddRange(Directory.GetFiles(folder, pattern, SearchOption.AllDirectories));
	}

	private const string TranslationNoticeShownKey = "Translation Notice Shown";
	public static bool TranslationNoticeShown
	{
		get { return TorbeLio.GetBool(TranslationNoticeShownKey, false); }
		set { TorbeLio.SetBool(TranslationNoticeShownKey, value); }
	}
}
