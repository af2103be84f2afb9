/*
 * Collects facts about one VB type declaration while its lines are scanned: how many lines lack
 * the _g4033 token, whether a " new()" constraint appeared, the C++ operator symbols of its
 * operator declarations, and whether a `SyncLock this` was found. The boolean flags only ever go
 * from false to true. The operator list is exposed through _g4927 only for statement type 0 or
 * DotNetStructType.
 */
#pragma warning disable 108

internal class Copyright_LorriVik_g4921 : _g924
{
	#region Fields

		/// <summary>
		/// Stays null until _g4928 records the first operator, so readers of _g4927 can get null
		/// here as well as for other statement types.
		/// </summary>
		private System.Collections.Generic.List<string> typeModifierKeywordStrs = null;

	#endregion

	#region Properties

		/// <summary>
		/// Indicates that a SyncLock on this instance was found.
		/// </summary>
		public bool _g4923
		{
			get; private set;
		} = false;

		/// <summary>
		/// Set by the line-counting method below when a counted line holds the _g4037 token
		/// followed by " new()"; never cleared.
		/// </summary>
		public bool _g4924 { get; private set; } = false;

		/// <summary>
		/// Incremented once for each line passed to that method that lacks the _g4033 token.
		/// </summary>
		public int _g4925 { get; private set; } = 0;

		#region Containing Member Info properties

			public System.Collections.Generic.List<string> _g4927
			{
				get
				{
					if (this._g254 == 0 ||
						this._g254 == _g420.DotNetStructType)
					{
						return this.typeModifierKeywordStrs;
					}
					else
					{
						return null;
					}
				}
			}
		#endregion

	#endregion

	#region Constructor

		/// <summary>
		/// Constructor for Copyright_LorriVik_g4921
		/// </summary>
		public Copyright_LorriVik_g4921(string parentFullyQualifiedRootNamespace, string ultimateRootNamespace, _g420 statementType, System.Collections.Generic.List<string> vbFileContents) : base(parentFullyQualifiedRootNamespace, ultimateRootNamespace, statementType, vbFileContents)
		{
		}
	#endregion

	#region Methods

		public void Copyright_LorriVik_g4926(string lineStr)
		{
			// A result of -1 means the _g4033 token was not found; only such lines are counted and
			// checked for the constraint.
			if (Copyright_LorriVik_g3806._g3852(lineStr, _g3919._g4033,
				0, false, true) == -1)
			{
				_g4925++;

				if (Copyright_LorriVik_g3806._g3852(lineStr, _g3919._g4037 +
					" new()", 0, false, true) > -1)
				{
					_g4924 = true;
				}
			}
		}

		/// <summary>
		/// Adds the operator symbol of an operator declaration line to the list.
		/// </summary>
		public void _g4928(string lineStr)
		{
			int branchCStoreKeywordIndex = Copyright_LorriVik_g3806._g3853(lineStr, _g3919.Copyright_LorriVik_g4011, 0, false);
			// The text after the keyword is trimmed, so the operator token starts at index 0 of
			// tempLineStr.
			string tempLineStr = lineStr.Substring(branchCStoreKeywordIndex + _g3919.Copyright_LorriVik_g4011.Length).TrimStart();
			string operatorKeyword = "";

			// Order matters: "<>", "<=", ">=", ">>" and "<<" are tested before the single '<', '>'
			// and '=' checks, so "<= (a, b)" yields "<=" and not "<".
			if (_g933._g937(tempLineStr, _g3919._g4007))
			{
				operatorKeyword = "!";
			}
			else if (_g933._g937(tempLineStr, _g3919._g3922))
			{
				operatorKeyword = "&";
			}
			else if (_g933._g937(tempLineStr, _g3919._g4013))
			{
				operatorKeyword = "|";
			}
			else if (_g933._g937(tempLineStr, _g3919._g4050))
			{
				operatorKeyword = "^";
			}
			else if (_g933._g937(tempLineStr, "Mod"))
			{
				operatorKeyword = "%"; //Modulus
			}
			else if (_g933._g937(tempLineStr, "<>"))
			{
				operatorKeyword = "!="; //Not Equal
			}
			else if (_g933._g937(tempLineStr, "<="))
			{
				operatorKeyword = "<="; //Less Than Or Equal To
			}
			else if (_g933._g937(tempLineStr, ">="))
			{
				operatorKeyword = ">="; //Greater Than Or Equal To
			}
			else if (_g933._g937(tempLineStr, ">>"))
			{
				operatorKeyword = ">>"; //Right Shift
			}
			else if (_g933._g937(tempLineStr, "<<"))
			{
				operatorKeyword = "<<"; //Left Shift
			}
			else if (_g933._g935(tempLineStr, '+'))
			{
				operatorKeyword = "+"; //Addition
			}
			else if (_g933._g935(tempLineStr, '-'))
			{
				operatorKeyword = "-"; //Subtraction
			}
			else if (_g933._g935(tempLineStr, '*'))
			{
				operatorKeyword = "*"; //Multiplication
			}
			else if (_g933._g935(tempLineStr, '/'))
			{
				operatorKeyword = "/"; //Division
			}
			else if (_g933._g935(tempLineStr, '<'))
			{
				operatorKeyword = "<"; //Less Than
			}
			else if (_g933._g935(tempLineStr, '>'))
			{
				operatorKeyword = ">"; //Greater Than
			}
			else if (_g933._g935(tempLineStr, '='))
			{
				// A single VB '=' is equality, so it becomes "==".
				operatorKeyword = "=="; //Equal To
			}
			else if (_g2653._g2663(tempLineStr, 0) == "CType")
			{
				bool hadParseError;
				operatorKeyword = Copyright_LorriVik_g5011._g5015(
					Copyright_LorriVik_g4376._g4418(lineStr, out hadParseError));
			}

			// Unrecognized operators leave an empty string and add nothing; repeated operators are
			// appended again.
			if (operatorKeyword.Length > 0)
			{
				if (this.typeModifierKeywordStrs == null)
				{
					this.typeModifierKeywordStrs = new System.Collections.Generic.List<string>();
				}

				this.typeModifierKeywordStrs.Add(operatorKeyword);
			}
		}

		public void _g4929(System.Collections.Generic.List<string> typeModifierKeywordStrs, int grandCContainingClassLevel)
		{
			// Looks for "SyncLock this" at class level; the index it reports is discarded.
			bool hasSyncLockKeyword = _g4485.Copyright_LorriVik_g541(typeModifierKeywordStrs,
				"SyncLock this", _g418.ClassLevel, grandCContainingClassLevel, true, false,
				out int _, "");

			// Only ever sets the flag, so one match in any call keeps it true.
			if (hasSyncLockKeyword)
			{
				this._g4923 = true;
			}
		}

	#endregion
}
