/// <summary>
/// Each property reads and writes one saved setting through TorbeLio, so the stored values persist
/// between sessions; the key strings must stay unchanged or earlier saved folders stop being found.
/// </summary>
internal static class LastFolders
{
	private const string LastFolderKey = "Last Conversion Folder";
	public static string LastConversionFolder
	{
		// An empty string is returned when nothing has been stored yet, so callers must handle an
		// empty folder path.
		get {return TorbeLio.GetString(LastFolderKey, ""); }
		set {TorbeLio.SetString(LastFolderKey, value); }
	}

	private const string LastCPPFileDirKey = "Last CPP File Dir";
	public static string LastCPPFileDir
	{
		get {return TorbeLio.GetString(LastCPPFileDirKey, ""); }
		set {TorbeLio.SetString(LastCPPFileDirKey, value); }
	}

	private const string LastHeaderFileDirKey = "Last Header File Dir";
	public static string LastHeaderFileDir
	{
		get {return TorbeLio.GetString(LastHeaderFileDirKey, ""); }
		set {TorbeLio.SetString(LastHeaderFileDirKey, value); }
	}

	private const string LastAddIncludeFolderKey = "Last Add Include Folder";
	public static string LastAddIncludeFolder
	{
		get {return TorbeLio.GetString(LastAddIncludeFolderKey, ""); }
		set {TorbeLio.SetString(LastAddIncludeFolderKey, value); }
	}
}
