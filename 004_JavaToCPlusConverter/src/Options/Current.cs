namespace Options
{
	/// <summary>
	/// Settings no dialog shows, stored by key like the others; the options among them can be set
	/// through an imported options file.
	/// </summary>
	internal static class Current
	{
		private const string LicenseAgreementAcceptedKey = "license_agreement_accepted";
		private const string SimpleModeKey = "simple_mode";
		private const string TrackVariableUsageKey = "track_variable_usage";
		private const string UseUnixLineEndingsKey = "use_unix_line_endings";

		/// <summary>
		/// Kept in the user settings, not the options file, so exporting, importing or resetting
		/// options leaves it alone.
		/// </summary>
		public static bool LicenseAgreementAccepted
		{
			get
			{
				return TorbeLio.Load(LicenseAgreementAcceptedKey, false);
			}
			set
			{
				TorbeLio.Save(LicenseAgreementAcceptedKey, value);
			}
		}
		public static bool SimpleMode
		{
			get
			{
				return TorbeLio.GetBool(SimpleModeKey, false);
			}
		}
		public static bool TrackVariableUsage
		{
			get
			{
				return TorbeLio.GetBool(TrackVariableUsageKey, true);
			}
		}
		public static bool UseUnixLineEndings
		{
			get
			{
				return TorbeLio.GetBool(UseUnixLineEndingsKey, false);
			}
		}
	}

	/// <summary>
	/// The text put before each note, warning and to-do comment in converted code.
	/// </summary>
	internal static class Messages
	{
		private const string NotePrefixKey = "note_prefix";
		private const string WarningPrefixKey = "warning_prefix";
		private const string ToDoPrefixKey = "todo_prefix";

		public static string NotePrefix
		{
			get
			{
				return TorbeLio.GetString(NotePrefixKey, "NOTE: ");
			}
			set
			{
				TorbeLio.SetString(NotePrefixKey, value);
			}
		}
		public static string WarningPrefix
		{
			get
			{
				return TorbeLio.GetString(WarningPrefixKey, "WARNING: ");
			}
			set
			{
				TorbeLio.SetString(WarningPrefixKey, value);
			}
		}
		public static string ToDoPrefix
		{
			get
			{
				return TorbeLio.GetString(ToDoPrefixKey, "TODO: ");
			}
			set
			{
				TorbeLio.SetString(ToDoPrefixKey, value);
			}
		}
	}
}
