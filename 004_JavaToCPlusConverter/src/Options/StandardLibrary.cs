/*
 * Three boolean options, each read and written through TorbeLio under its own key. Every getter
 * passes false as the value to use when nothing is saved.
 */
namespace Options
{
	/// <summary>
	/// The Standard Library Options that have no storage in CppOptions.
	/// </summary>
	internal static class StandardLibrary
	{
		/// <summary>
		/// This string is the stored key, so changing it parts the option from values saved
		/// earlier.
		/// </summary>
		private const string UseStringContainsKey = "use_string_contains_method";
		public static bool UseStringContains
		{
			get
			{
				return TorbeLio.GetBool(UseStringContainsKey, false);
			}
			set
			{
				TorbeLio.SetBool(UseStringContainsKey, value);
			}
		}
		private const string UseStringStartsWithEndsWithKey = "use_string_starts_with_ends_with_methods";
		public static bool UseStringStartsWithEndsWith
		{
			get
			{
				return TorbeLio.GetBool(UseStringStartsWithEndsWithKey, false);
			}
			set
			{
				TorbeLio.SetBool(UseStringStartsWithEndsWithKey, value);
			}
		}
		private const string UseNumbersHeaderKey = "use_numbers_header";
		public static bool UseNumbersHeader
		{
			get
			{
				return TorbeLio.GetBool(UseNumbersHeaderKey, false);
			}
			set
			{
				TorbeLio.SetBool(UseNumbersHeaderKey, value);
			}
		}
	}
}
