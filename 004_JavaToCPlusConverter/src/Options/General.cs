namespace Options
{
	/// <summary>
	/// Options for every conversion, stored by key like the C++ options. Renaming a key loses the
	/// value users have already saved under it.
	/// </summary>
	internal static class General
	{
		private const string ConflictRenamingTagKey = "conflict_renaming_tag";
		private const string DefaultConflictRenamingTag = "_Renamed";
		private const string ConflictRenamingTagIsSuffixKey = "conflict_renaming_tag_is_suffix";
		private const string CopyNonCodeFilesInFolderConversionsKey = "copy_non_code_files_in_folder_conversions";

		/// <summary>
		/// The text added to a name that clashes with another code element.
		/// </summary>
		public static string ConflictRenamingTag
		{
			get
			{
				return TorbeLio.GetString(ConflictRenamingTagKey, DefaultConflictRenamingTag);
			}
			set
			{
				TorbeLio.SetString(ConflictRenamingTagKey, value);
			}
		}
		public static bool ConflictRenamingTagIsSuffix
		{
			get
			{
				return TorbeLio.GetBool(ConflictRenamingTagIsSuffixKey, true);
			}
			set
			{
				TorbeLio.SetBool(ConflictRenamingTagIsSuffixKey, value);
			}
		}
		public static bool CopyNonCodeFilesInFolderConversions
		{
			get
			{
				return TorbeLio.GetBool(CopyNonCodeFilesInFolderConversionsKey, true);
			}
			set
			{
				TorbeLio.SetBool(CopyNonCodeFilesInFolderConversionsKey, value);
			}
		}
		/// <summary>
		/// The tag is joined to identifiers, so it must be a non-empty identifier itself, the same
		/// rule as for the keyword renaming tag.
		/// </summary>
		public static bool IsValidConflictRenamingTag(string tag)
		{
			return KeywordRenaming.IsValidRenaming(tag);
		}
	}

	/// <summary>
	/// Names for converted code elements. The converted name passed in is "" when the element keeps
	/// its original name, and so is the result unless the element clashes with another one; a
	/// clashing element gets the conflict renaming tag from General.
	/// </summary>
	internal static class Naming
	{
		public static string GetLocalVariableName(string name, string convertedName, bool hasConflict)
		{
			return GetName(name, convertedName, hasConflict);
		}
		public static string GetFieldName(string name, string convertedName, bool isStatic, bool hasConflict)
		{
			return GetName(name, convertedName, hasConflict);
		}
		public static string GetMethodName(string name, string convertedName, bool hasConflict)
		{
			return GetName(name, convertedName, hasConflict);
		}
		/// <summary>
		/// The new name for a member that is renamed because of a clash.
		/// </summary>
		public static string GetMemberName(string name, IdentifierKind kind)
		{
			return AddConflictRenamingTag(name);
		}
		private static string GetName(string name, string convertedName, bool hasConflict)
		{
			if (!hasConflict)
			{
				return convertedName;
			}
			return AddConflictRenamingTag(convertedName.Length > 0 ? convertedName : name);
		}
		private static string AddConflictRenamingTag(string name)
		{
			if (General.ConflictRenamingTagIsSuffix)
			{
				return name + General.ConflictRenamingTag;
			}
			return General.ConflictRenamingTag + name;
		}
	}
}
