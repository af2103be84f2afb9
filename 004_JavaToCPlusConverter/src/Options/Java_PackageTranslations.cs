/*
 * Holds Java import and snippet settings as static properties read from and written to TorbeLio by
 * string key. Four flags decide which wildcard java.util packages SnippetImports reports, four
 * strings carry tag and comment settings, and IgnoreImports stores a semicolon-separated list of
 * package names. The IgnoreImports setter normalizes that list before saving it, and
 * IsIgnoredImport reads the list back on every call to test an import against it.
 */
using System.Collections.Generic;

namespace Options
{
	internal static class Java_PackageTranslations
	{
		private const string UsePrimitivesForGenericTypeArgsKey = "use_primitives_for_generic_type_args";
		private const string AssumeJavaUtilImportKey = "assume_java.util_import_for_snippets";
		private const string AssumeJavaUtilConcurrentImportKey = "assume_java.util.concurrent_import_for_snippets";
		private const string AssumeJavaUtilFunctionImportKey = "assume_java.util.function_import_for_snippets";
		private const string AssumeJavaUtilStreamImportKey = "assume_java.util.stream_import_for_snippets";
		private const string DeleteCodeTagKey = "delete_code_tag";
		private const string CommentCodeTagKey = "comment_code_tag";
		private const string ConvertAndUncommentCodeInCommentsKey = "convert_and_uncomment_code_in_comments";
		private const string UncommentCodeInCommentsWithoutConversionKey = "uncomment_code_in_comments_without_conversion";
		/// <summary>
		/// Despite its name, this constant is the default value of IgnoreImports, and the next
		/// constant is its TorbeLio key.
		/// </summary>
		private const string Java_Shared_TabPage_Other = "java;javax";
		private const string Java_Package_Translation = "ignore_imports";

		public static bool UsePrimitivesForGenericTypeArgs { get { return TorbeLio.GetBool(UsePrimitivesForGenericTypeArgsKey, true); } set { TorbeLio.SetBool(UsePrimitivesForGenericTypeArgsKey, value); } }
		public static bool AssumeJavaUtilImportForSnippets { get { return TorbeLio.GetBool(AssumeJavaUtilImportKey, true); } set { TorbeLio.SetBool(AssumeJavaUtilImportKey, value); } }
		public static bool AssumeJavaUtilConcurrentImportForSnippets { get { return TorbeLio.GetBool(AssumeJavaUtilConcurrentImportKey, true); } set { TorbeLio.SetBool(AssumeJavaUtilConcurrentImportKey, value); } }
		public static bool AssumeJavaUtilFunctionImportForSnippets { get { return TorbeLio.GetBool(AssumeJavaUtilFunctionImportKey, true); } set { TorbeLio.SetBool(AssumeJavaUtilFunctionImportKey, value); } }
		public static bool AssumeJavaUtilStreamImportForSnippets { get { return TorbeLio.GetBool(AssumeJavaUtilStreamImportKey, true); } set { TorbeLio.SetBool(AssumeJavaUtilStreamImportKey, value); } }

		public static string DeleteCodeTag { get { return TorbeLio.GetString(DeleteCodeTagKey, ""); } set { TorbeLio.SetString(DeleteCodeTagKey, value); } }
		public static string CommentCodeTag { get { return TorbeLio.GetString(CommentCodeTagKey, ""); } set { TorbeLio.SetString(CommentCodeTagKey, value); } }
		public static string ConvertAndUncommentCodeInComments { get { return TorbeLio.GetString(ConvertAndUncommentCodeInCommentsKey, ""); } set { TorbeLio.SetString(ConvertAndUncommentCodeInCommentsKey, value); } }
		public static string UncommentCodeInCommentsWithoutConversion { get { return TorbeLio.GetString(UncommentCodeInCommentsWithoutConversionKey, ""); } set { TorbeLio.SetString(UncommentCodeInCommentsWithoutConversionKey, value); } }

		public static string IgnoreImports
		{
			get { return TorbeLio.GetString(Java_Package_Translation, Java_Shared_TabPage_Other); }
			// The value must not be null, since its Length is read first; an empty value is saved
			// as an empty string. Entries are trimmed and empty ones dropped, so " java ; ;javax
			// ;" builds "java;javax;" and is saved as "java;javax".
			set
			{
				string cleaned = "";
				if (value.Length > 0)
				{
					string[] packages = value.Split(';');
					for (int index = 0; index < packages.Length; index++)
					{
						packages[index] = packages[index].Trim();
						if (packages[index].Length == 0)
							continue;

						cleaned += packages[index];
						// A separator follows every entry that is not last in the array, even when
						// only empty entries come after it; this leaves a trailing ';' that the
						// TrimEnd below removes.
						if (index < packages.Length - 1)
							cleaned += ";";
					}
					cleaned = cleaned.TrimEnd(';');
				}
				TorbeLio.SetString(Java_Package_Translation, cleaned);
			}
		}

		/// <summary>
		/// The imports a snippet is converted as if it had them.
		/// </summary>
		public static List<string> SnippetImports
		{
			// Builds a new list in a fixed order on each call; with all four flags at their
			// default of true, it holds four entries.
			get
			{
				var imports = new List<string>();
				if (AssumeJavaUtilImportForSnippets)
					imports.Add("java.util.*");
				if (AssumeJavaUtilConcurrentImportForSnippets)
					imports.Add("java.util.concurrent.*");
				if (AssumeJavaUtilFunctionImportForSnippets)
					imports.Add("java.util.function.*");
				if (AssumeJavaUtilStreamImportForSnippets)
					imports.Add("java.util.stream.*");
				return imports;
			}
		}

		public static bool IsIgnoredImport(string importName)
		{
			// Skips an empty setting, which would otherwise split into one empty entry and match
			// any import that starts with '.'.
			if (IgnoreImports.Length > 0)
			{
				foreach (string ignoredPackage in IgnoreImports.Split(';'))
				{
					// An import matches when it starts with an ignored package followed by a dot:
					// with "java;javax", both "java.util.List" and "javax.swing.JButton" match,
					// while a bare "java" does not.
					if (StringHelper.IndexOf(importName, ignoredPackage + ".", 0, true) == 0)
						return true;
				}
			}
			return false;
		}
	}
}
