/// <summary>
/// Each property reads and writes one saved setting through TorbeLio, so the values persist between
/// sessions. Folders are "" until one has been stored.
/// </summary>
internal static class UserSettings
{
	/// <summary>
	/// Each key is the name its value is saved under in TorbeLio; changing a key string leaves
	/// values saved under the old name unread, and the getter returns its default instead.
	/// </summary>
	private const string SnippetDirectoryKey = "Snippet Directory";
	public static string SnippetDirectory
	{
		// Each get reads TorbeLio afresh and nothing is cached here, so a value set anywhere is
		// seen by the next read.
		get { return TorbeLio.GetString(SnippetDirectoryKey, ""); }
		set { TorbeLio.SetString(SnippetDirectoryKey, value); }
	}

	private const string LastProjectFolderKey = "Last Project Folder";
	public static string LastProjectFolder
	{
		get { return TorbeLio.GetString(LastProjectFolderKey, ""); }
		set { TorbeLio.SetString(LastProjectFolderKey, value); }
	}

	private const string LastSourceFolderKey = "Last Source Folder";
	public static string LastSourceFolder
	{
		get { return TorbeLio.GetString(LastSourceFolderKey, ""); }
		set { TorbeLio.SetString(LastSourceFolderKey, value); }
	}

	private const string LastTargetFolderKey = "Last Target Folder";
	public static string LastTargetFolder
	{
		get { return TorbeLio.GetString(LastTargetFolderKey, ""); }
		set { TorbeLio.SetString(LastTargetFolderKey, value); }
	}

	private const string HistorySortColumnKey = "History Sort Column";
	/// <summary>
	/// Read as 0, and HistorySortOrder below as false, until a value has been stored, so a first
	/// session starts from those defaults.
	/// </summary>
	public static int HistorySortColumn
	{
		get { return TorbeLio.GetInt(HistorySortColumnKey, 0); }
		set { TorbeLio.SetInt(HistorySortColumnKey, value); }
	}

	private const string HistorySortOrderKey = "History Sort Descending";
	public static bool HistorySortOrder
	{
		get { return TorbeLio.GetBool(HistorySortOrderKey, false); }
		set { TorbeLio.SetBool(HistorySortOrderKey, value); }
	}
}
