// Pending (shell): the smallest versions of names the lead and the options area own, so the shell's
// classes compile before those are on main. The lead replaces this file when merging.
using System.Collections.Generic;
using System.Windows.Forms;

static partial class App
{
	public static string ProductName { get { return Application.ProductName; } }
	public static string CompanyName { get { return "LorriVik"; } }
	public const string Version = "21.12.2";
	public static bool IsFreeEdition = true;
	public static string RegistrationName { get { return ""; } }

	// App.cs: the code is checked by StringProcessor, which refuses every code.
	public static bool IsValidRegCode(string regCode, string name) { return false; }
	public static void SaveRegistrationData(string code, string name) { }
}

internal static class TorbeLio
{
	static readonly Dictionary<string, string> settings = new Dictionary<string, string>();

	public static string GetString(string key, string defaultValue) { string value; return settings.TryGetValue(key, out value) ? value : defaultValue; }
	public static void SetString(string key, string value) { settings[key] = value; }
	public static int GetInt(string key, int defaultValue) { int value; return int.TryParse(GetString(key, ""), out value) ? value : defaultValue; }
	public static void SetInt(string key, int value) { SetString(key, value.ToString()); }
	public static bool GetBool(string key, bool defaultValue) { bool value; return bool.TryParse(GetString(key, ""), out value) ? value : defaultValue; }
	public static void SetBool(string key, bool value) { SetString(key, value.ToString()); }

	// TorbeLio.cs: the stored snippet colour, else the built-in one.
	public static System.Drawing.Color _g3063(SnippetColorItem item) { return item == SnippetColorItem.CommentItems ? System.Drawing.Color.Green : System.Drawing.Color.Blue; }
}

namespace Options
{
	internal static class Current
	{
		public static bool LicenseAgreementAccepted { get; set; }
	}
}
