// Pending (shell): the smallest versions of names the options area owns, so the shell's classes
// compile before those are on main. The lead replaces this file when merging.
namespace Options
{
	internal static class Current
	{
		public static bool LicenseAgreementAccepted { get; set; }
	}
}
