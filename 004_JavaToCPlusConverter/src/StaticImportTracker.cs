/// <summary>
/// Records, for each import line passed to RecordStaticImport, which Java static imports appear.
/// Single-member imports are added to Members, and recognised System, Math, Character and Thread
/// imports set flags that are never cleared. The method returns true only when one of those flags
/// matched.
/// </summary>
internal class StaticImportTracker
{
		public bool HasSystemImport {get; private set;}

		public bool HasSystemInImport {get; private set;}

		public bool HasSystemOutImport {get; private set;}

		public bool HasSystemErrImport {get; private set;}

		public bool HasMathImport {get; private set;}

		public bool HasMathRandomImport {get; private set;}

		public bool HasCharacterImport {get; private set;}

		public bool HasThreadImport {get; private set;}

		/// <summary>
		/// The members imported one by one: "Math.max" for "import static java.lang.Math.max".
		/// </summary>
		public readonly System.Collections.Generic.HashSet<string> Members = new System.Collections.Generic.HashSet<string>();

		public bool RecordStaticImport(string importText)
		{
			// The regex takes the last two dotted identifiers, so "import static
			// java.lang.Math.max" adds "Math.max". A wildcard such as "java.lang.Math.*" ends in
			// "*", which [\w$]+ cannot match, so it adds nothing.
			System.Text.RegularExpressions.Match member = System.Text.RegularExpressions.Regex.Match(importText.TrimEnd(new char[] {';'}), @"^import\s+static\s+.*?([\w$]+)\s*\.\s*([\w$]+)\s*$");
			if (member.Success)
			{
				Members.Add(member.Groups[1].Value + "." + member.Groups[2].Value);
			}

			// The member is recorded before these checks, so Math.max lands in Members even though
			// the method then returns false. Only the first matching suffix sets its flag. The
			// short form needs a leading space, so, e.g., "MySystem.*" does not match " System.*".
			if (StringHelper.EndsWithText(importText.TrimEnd(new char[] {';'}), "java.lang.System.*") || StringHelper.EndsWithText(importText.TrimEnd(new char[] {';'}), " System.*"))
			{
				HasSystemImport = true;
				return true;
			}

			if (StringHelper.EndsWithText(importText.TrimEnd(new char[] {';'}), "java.lang.System.in") || StringHelper.EndsWithText(importText.TrimEnd(new char[] {';'}), " System.in"))
			{
				HasSystemInImport = true;
				return true;
			}

			if (StringHelper.EndsWithText(importText.TrimEnd(new char[] {';'}), "java.lang.System.out") || StringHelper.EndsWithText(importText.TrimEnd(new char[] {';'}), " System.out"))
			{
				HasSystemOutImport = true;
				return true;
			}

			if (StringHelper.EndsWithText(importText.TrimEnd(new char[] {';'}), "java.lang.System.err") || StringHelper.EndsWithText(importText.TrimEnd(new char[] {';'}), " System.err"))
			{
				HasSystemErrImport = true;
				return true;
			}

			if (StringHelper.EndsWithText(importText.TrimEnd(new char[] {';'}), "java.lang.Math.*") || StringHelper.EndsWithText(importText.TrimEnd(new char[] {';'}), " Math.*"))
			{
				HasMathImport = true;
				return true;
			}

			if (StringHelper.EndsWithText(importText.TrimEnd(new char[] {';'}), "java.lang.Math.random") || StringHelper.EndsWithText(importText.TrimEnd(new char[] {';'}), " Math.random"))
			{
				HasMathRandomImport = true;
				return true;
			}

			if (StringHelper.EndsWithText(importText.TrimEnd(new char[] {';'}), "java.lang.Character.*") || StringHelper.EndsWithText(importText.TrimEnd(new char[] {';'}), " Character.*"))
			{
				HasCharacterImport = true;
				return true;
			}

			if (StringHelper.EndsWithText(importText.TrimEnd(new char[] {';'}), "java.lang.Thread.*") || StringHelper.EndsWithText(importText.TrimEnd(new char[] {';'}), " Thread.*"))
			{
				HasThreadImport = true;
				return true;
			}

			return false;
		}
}
