/*
 * Scans Visual Basic style source lines and records what they declare. AnalyzeSourcePass1 makes a
 * quick read-only check and stops at the first sign of a declaration, directive or attribute.
 * AnalyzeSourcePass2 walks every line once per pass; the _g4373 value decides which registrations
 * run on the shared _g4604 instances (type headers, members, enums, delegates, events, base types,
 * imports and namespaces). AnalyzeLine is the common classifier that both passes branch on, and
 * its fixed test order decides the kind of each line. The remaining static helpers read names,
 * return types, accessors and generic lists from single lines, and map conversion functions to
 * Convert, Parse or cast text for the output mode set by the App flags.
 */
using System;
using System.Collections.Generic;

internal static class SourceAnalyzer
{
	#region Fields
		/// <summary>
		/// Names that IsObjectMethodName accepts and AddObjectMethodWords turns into word-table
		/// entries. The set uses the default comparer, so lookups are case-sensitive: "tostring" is
		/// not a member.
		/// </summary>
		private static readonly HashSet<string> _objectMethodNames = new HashSet<string>() { "GetEnumerator", "GetHashCode", "MemberwiseClone", "GetType", "GetTypeCode", "ToString", "ToList", };
		/// <summary>
		/// Names that IsFinalizerMethodName accepts and AddFinalizerMethodWords adds to a word
		/// table. Lookups are case-sensitive, as in the set above.
		/// </summary>
		private static readonly HashSet<string> _finalizerMethodNames = new HashSet<string>() { "Clear", "Finalize" };
		/// <summary>
		/// Uses OrdinalIgnoreCase, so IsVbCollection matches "collection" or "VB6.COLLECTION" as
		/// well as the listed spelling.
		/// </summary>
		private static readonly HashSet<string> _collectionTypeNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { "Collection", "VisualBasic.Collection", "VB6.Collection" };
		/// <summary>
		/// Keys are whole trimmed lines mapped to the location they close. GetStatementLocation
		/// reads this map only when isSourceLanguage is false, so any extra text after the keyword
		/// misses the lookup.
		/// </summary>
		private static readonly Dictionary<string, _g4375> _blockEndStatements = new Dictionary<string, _g4375>() { { _g3919._g3945, _g4375._g4852 }, { _g3919._g3960, _g4375._g4853 }, { _g3919.Copyright_LorriVik_g3946, _g4375.EndEnum }, { _g3919._g3952, _g4375.EndInterface }, { _g3919._g3953, _g4375.EndModule }, { _g3919._g3954, _g4375.EndNamespace } };
		/// <summary>
		/// Exact-line map that GetStatementLocation reads when isSourceLanguage is true. Two keys
		/// are built by joining two constants with a single space, so a line with two spaces
		/// between those words is not found. Keys must be distinct: a repeated key makes the
		/// initializer throw when the class is first used.
		/// </summary>
		private static readonly Dictionary<string, _g4375> _controlFlowStatements = new Dictionary<string, _g4375>() { { _g3919.Copyright_LorriVik_g3951, _g4375.EndIf }, { _g3919._g3957, _g4375.EndSelect }, { _g3919._g3964, _g4375.EndWhile }, { _g3919._g3962, _g4375.EndTry }, { _g3919._g3963, _g4375.EndUsing }, { _g3919._g3959, _g4375.EndSub }, { _g3919._g3948, _g4375.EndFunction }, { _g3919._g3950, _g4375.EndGet }, { _g3919._g3958, _g4375.EndSet }, { _g3919.Copyright_LorriVik_g3956, _g4375.EndProperty }, { _g3919._g3955, _g4375.EndOperator }, { _g3919._g3949 + " " + _g3919._g3920, _g4375.EndAddHandler }, { _g3919._g3949 + " " + _g3919._g4028, _g4375.EndRemoveHandler }, { _g3919._g3947, _g4375.EndCustomEvent }, { _g3919._g3965, _g4375.EndWith }, { _g3919.Copyright_LorriVik_g3961, _g4375.EndSyncLock }, { _g3919._g3949, _g4375.End }, { _g3919._g3943, _g4375.Else }, { "return", _g4375.Return }, { _g3919.Copyright_LorriVik_g3976, _g4375.ExitSub }, { _g3919._g3974, _g4375.ExitProperty }, { _g3919._g3972, _g4375.ExitFunction }, { _g3919._g3973, _g4375.ExitOperator }, { _g3919.Copyright_LorriVik_g3971, _g4375.ExitFor }, { _g3919._g3970, _g4375.ExitDo }, { _g3919._g3978, _g4375.ExitWhile }, { _g3919._g3977, _g4375.ExitTry }, { _g3919._g3975, _g4375.ExitSelect }, { _g3919._g3933, _g4375.ContinueFor }, { _g3919._g3932, _g4375.ContinueDo }, { _g3919._g3934, _g4375.ContinueWhile }, { _g3919._g4042, _g4375.Try }, { _g3919._g3979, _g4375.Finally }, { "Stop", _g4375.Stop }, { "Resume", _g4375.Resume }, { "Resume Next", _g4375.ResumeNext }, { "On Error Resume Next", _g4375.OnErrorResumeNext }, { "On Error GoTo -1", _g4375.OnErrorGotoMinusOne } };
	#endregion
	#region Methods
		/// <summary>
		/// Returns false as soon as a line shows structure: a #define, a leading '&lt;', any access
		/// modifier, or any kind from AnalyzeLine other than Other. Returns true at once when
		/// _g4485._g4515 accepts a line, so later lines are never read. Blank, directive and _g284
		/// lines are passed over, so empty source yields true.
		/// </summary>
		public static bool AnalyzeSourcePass1(string source)
		{
			// The lines are copied into a List so that AnalyzeLine can look ahead by index when it
			// tests for auto-properties.
			List<string> sourceLines = new List<string>(Copyright_LorriVik_g3806.Copyright_LorriVik_g3826(source));
			
			for (int i = 0; i < sourceLines.Count; i++)
			{
				// After trimming, line[0] is the first non-blank character, which the '#' and '<'
				// tests below rely on.
				string line = sourceLines[i].TrimEnd(new char[] { '\r' }).Trim();
				
				if (line.Length == 0)
				{
					continue;
				}
				else if (line[0] == '#')
				{
					// Only #define rejects the source. Every other directive line is skipped
					// without affecting the result.
					if (_g933._g937(line, "#define"))
					{
						return false;
					}
					continue;
				}
				else if (line[0] == '<')
				{
					// A line that opens with '<' rejects the source immediately.
					return false;
				}
				else if (_g933._g937(line, Copyright_LorriVik_g281._g284))
				{
					continue;
				}
				
				// A non-empty access modifier counts as a declaration, so the scan ends with false
				// before the line is classified.
				string access = GetAccessModifier(line);
				
				if (access.Length > 0)
				{
					return false;
				}
				
				// An early true from here ends the whole scan; the lines after this one are not
				// checked.
				if (_g4485._g4515(line, true))
				{
					return true;
				}
				
				string lineRemainder;
				// _g288 may rewrite the line in place. Its out value is not used in this pass.
				Copyright_LorriVik_g281._g288(ref line, out lineRemainder);
				
				// AnalyzeLine runs with inInterface false, so every test in its priority list is
				// active for this line.
				_g4374 blockStatement = AnalyzeLine(line, access, sourceLines, i, false);
				
				if (blockStatement == _g4374.FieldDeclaration)
				{
					if (Copyright_LorriVik_g3806._g3853(line, _g3919._g4033, 0, true) > -1)
					{
						return false;
					}
					else if (Copyright_LorriVik_g3806._g3853(line, _g3919._g4025, 0, true) > -1)
					{
						return false;
					}
					else if (Copyright_LorriVik_g3806._g3853(line, _g3919._g4032, 0, true) > -1)
					{
						return false;
					}
				}
				else if (blockStatement != _g4374.Other)
				{
					// Any structural kind (method, type, enum, event, delegate, imports or
					// namespace) ends the scan with false.
					return false;
				}
			}
			
			// Reached only when no line triggered an early return.
			return true;
		}
		
		/// <summary>
		/// Reads each line once and, depending on pass, registers declarations with the shared
		/// _g4604 objects. Each line is first rewritten (_g288, _g4484, then table substitution
		/// through _g4153) and then goes through a fixed chain: Option lines, attribute or #
		/// directive handling, end lines, base-type lines, enum members, method-body lines while
		/// checkNextLine is set, and finally AnalyzeLine. An exception thrown while handling one
		/// line only skips that line. App._g69 stops the scan, and the finally block always runs.
		/// </summary>
		public static void AnalyzeSourcePass2(string source, _g4373 pass, bool checkFirstLine, string fileName, string projectName = "")
		{
			
			// TickCount is an int of milliseconds. The finally block subtracts from it, and int
			// subtraction wraps, so one counter rollover still gives the right elapsed time.
			int startTime = Environment.TickCount;
			
			List<string> sourceLines = new List<string>(Copyright_LorriVik_g3806.Copyright_LorriVik_g3826(source));
			
			Copyright_LorriVik_g4861._g4604.Copyright_LorriVik_g886();
			
			// App._g4 is raised here after the shared instance is prepared and given the file
			// name. It stays true until the finally block lowers it, so it spans every line of
			// this call.
			App._g4 = true;
			Copyright_LorriVik_g4861._g4604._g888(fileName);
			
			// Each #if pushes one entry (a saved _g818 or null), #else or #elif restore from the
			// top entry, and #endif pops it. The stack is local to this call, so unbalanced
			// directives do not carry into the next file.
			Stack<Copyright_LorriVik_g4861> conditionalCompilationStack = new Stack<Copyright_LorriVik_g4861>();
			
			// Set by an EnumHeader line and reset by the line mapped to EndEnum. While it is true,
			// every line that reaches the enum branch is consumed as enum members.
			bool inEnum = false;
			string enumName = "";
			
			// These tables start empty for each call and are filled by ImportsStatement lines
			// through _g4702. Only lines after an Imports statement are rewritten with its
			// entries. The three namespace tables apply under App._g19, and macros apply
			// otherwise.
			Dictionary<string, string> importedNamespaces = new Dictionary<string, string>();
			Dictionary<string, string> includedNamespaces = new Dictionary<string, string>();
			Dictionary<string, string> includedReferences = new Dictionary<string, string>();
			Dictionary<string, string> macros = new Dictionary<string, string>();
			
			// Passed by ref to _g4519, which maintains it. Null means no open block is being
			// tracked. Whether it is null is also passed to _g4509, and while it is null,
			// unrecognised end lines are skipped.
			Stack<string> blockMethodTypes = null;
			
			// While true, lines are treated as body lines of the member just seen: they update
			// block tracking but are never classified. It starts from checkFirstLine, so a caller
			// can start the scan inside a body.
			bool checkNextLine = checkFirstLine;
			// Records that body mode was switched on by a field initializer that continues onto
			// later lines. Both flags are cleared once the block stack returns to null.
			bool inInitializerContinuation = false;
			// Set by a Global namespace statement. When namespace depth returns to zero, the
			// configured root namespace is entered again.
			bool invalidNamespaceStatement = false;
			
			
			Copyright_LorriVik_g4461._g1315();

			if (App._g3)
			{
				TorbeLio._g3338();
			}
			
			// A configured root namespace (_g664 non-empty) is entered through _g3015, the same
			// call a Namespace line makes, before the first line. Types registered below are
			// therefore nested under it.
			if (Copyright_LorriVik_g4891._g4604._g664.Length > 0)
			{
				Copyright_LorriVik_g4861._g4604._g3015(Copyright_LorriVik_g4891._g4604._g664);
			}
			
			// Read once into a local, so a change to the flag during the scan does not switch
			// logging on or off midway. It also controls the timing log in finally.
			bool isAnalysisLog = Copyright_LorriVik_g1401._g1417;
			
			try
			{
				
				for (int i = 0; i < sourceLines.Count; i++)
				{
					// Checked before every line. Returning here still runs the finally block.
					if (App._g69)
					{
						return;
					}
					
					// Only the carriage return is removed. Indentation is kept because several
					// helpers receive the raw line, while trimmedLine is derived separately.
					string line = sourceLines[i].TrimEnd(new char[] { '\r' });
					
					// This try covers one line. Any exception abandons that line only, and the
					// loop continues with the next.
					try {
						
						if (isAnalysisLog)
						{
							Copyright_LorriVik_g1401._g1419(line, "AcquireSourceDataPass(" + pass.ToString() + ")", fileName, false);
						}
						
						// Blank lines and lines that start with the _g282 prefix are dropped
						// before any state or App field changes.
						if (line.Trim().Length == 0 || Copyright_LorriVik_g3806._g3830(line, 0, Copyright_LorriVik_g281._g282, true, true, true))
						{
							continue;
						}
						else if (line == "ignore")
						{
							// Only the exact text "ignore", with no surrounding whitespace, is
							// skipped.
							continue;
						}
						
						// The raw line and the value _g3824 derives from it are published before
						// _g288 rewrites the line. The rewritten form is stored on App afterwards.
						App._g2 = line;
						Copyright_LorriVik_g3806._g3825 = Copyright_LorriVik_g3806._g3824(line);
						
						Copyright_LorriVik_g1001._g159();
						
						string lineRemainder;
						Copyright_LorriVik_g281._g288(ref line, out lineRemainder);
						
						App.Copyright_LorriVik_g1 = line;
						
						// _g4484 rewrites the line before the substitution tables are applied, so
						// the table lookups see its output.
						Copyright_LorriVik_g4461._g4484(ref line);
						
						// Under App._g19 the line is rewritten against the three import tables in
						// order. Otherwise only the macro table applies.
						if (App._g19)
						{
							_g4987._g4604._g4153(ref line, importedNamespaces);
							_g4987._g4604._g4153(ref line, includedNamespaces);
							_g4987._g4604._g4153(ref line, includedReferences);
						}
						else
						{
							_g4987._g4604._g4153(ref line, macros);
						}
						
						// Recomputed after all rewriting. Keyword tests use trimmedLine, while
						// helpers that take line still see the indentation.
						string trimmedLine = line.Trim();
						
						// Option statements are ignored in every pass.
						if (Copyright_LorriVik_g3806._g3830(trimmedLine, 0, "Option", true, false, true))
						{
							continue;
						}
						
						List<string> attributes;
						// A leading attribute block is moved into attributes, and the rest of the
						// line continues through the chain; a line that held only attributes is
						// skipped. Otherwise attributes stays null, and it is read later only for
						// extension detection in the Members pass.
						if (StartsWithAttribute(line))
						{
							Copyright_LorriVik_g371._g372(ref line, out attributes);
							trimmedLine = line.Trim();
							
							if (trimmedLine.Length == 0)
							{
								continue;
							}
						}
						else
						{
							attributes = null;
							
							// Only lines without a leading attribute can be directives. Every '#'
							// line ends here and is never classified.
							if (_g933._g935(trimmedLine, '#'))
							{
								if (_g933._g937(trimmedLine, "#if"))
								{
									// If _g3199 accepts the lines after the #if, the current _g818
									// of the shared instance is saved. Otherwise null is pushed so
									// that the matching #endif still has one entry to pop.
									if (_g3148._g3199(sourceLines, i + 1))
									{
										conditionalCompilationStack.Push(Copyright_LorriVik_g4861._g4604._g818);
									}
									else
									{
										conditionalCompilationStack.Push(null);
									}
								}
								else if (_g933._g937(trimmedLine, "#else") || _g933._g937(trimmedLine, "#elif"))
								{
									// #else and #elif replace the static _g4604 with the saved
									// entry's _g818. A null entry or an empty stack leaves the
									// current instance as it is.
									if (conditionalCompilationStack.Count > 0 && conditionalCompilationStack.Peek() != null)
									{
										Copyright_LorriVik_g4861._g4604 = conditionalCompilationStack.Peek()._g818;
									}
								}
								else if (_g933._g937(trimmedLine, "#endif") && conditionalCompilationStack.Count > 0)
								{
									// Popping only when the stack is non-empty means a stray
									// #endif is ignored rather than throwing.
									conditionalCompilationStack.Pop();
								}
								
								continue;
							}
						}
						
						// Lines that start with the text mapped to End are tested as closers
						// before any other handling.
						if (Copyright_LorriVik_g3806._g3830(trimmedLine, 0, _g3919._g3949, false, false, true))
						{
							// When _g4509 accepts the line as closing the current member, body
							// mode ends. Whether a block is tracked (blockMethodTypes non-null) is
							// passed along.
							if (_g4485._g4509(trimmedLine, blockMethodTypes != null))
							{
								checkNextLine = false;
								continue;
							}
							else if (trimmedLine == _g3919._g3945)
							{
								// This and the next three exact matches (the two closers mapped in
								// the block-end map, EndModule and EndInterface) all call _g3013
								// and end body mode. The comparison is against the whole trimmed
								// line, so extra text after the keyword prevents a match.
								Copyright_LorriVik_g4861._g4604._g3013();
								
								if (checkNextLine)
								{
									checkNextLine = false;
								}
								
								continue;
							}
							else if (trimmedLine == _g3919._g3960)
							{
								Copyright_LorriVik_g4861._g4604._g3013();
								
								if (checkNextLine)
								{
									checkNextLine = false;
								}
								
								continue;
							}
							else if (trimmedLine == _g3919._g3953)
							{
								Copyright_LorriVik_g4861._g4604._g3013();
								
								if (checkNextLine)
								{
									checkNextLine = false;
								}
								
								continue;
							}
							else if (trimmedLine == _g3919._g3952)
							{
								Copyright_LorriVik_g4861._g4604._g3013();
								
								if (checkNextLine)
								{
									checkNextLine = false;
								}
								
								continue;
							}
							else if (trimmedLine == _g3919.Copyright_LorriVik_g3946)
							{
								// The EndEnum line only resets enum state. No scope call is made,
								// because enum headers in this method never call _g899.
								inEnum = false;
								enumName = "";
								continue;
							}
							else if (trimmedLine == _g3919._g3954)
							{
								// The EndNamespace line leaves one namespace. When depth _g3014
								// reaches zero after a Global namespace, the configured root
								// namespace is entered again so that later types keep it.
								Copyright_LorriVik_g4861._g4604.Copyright_LorriVik_g3016();
								
								if (Copyright_LorriVik_g4861._g4604._g3014 == 0)
								{
									if (invalidNamespaceStatement)
									{
										invalidNamespaceStatement = false;
										
										if (Copyright_LorriVik_g4891._g4604._g664.Length > 0)
										{
											Copyright_LorriVik_g4861._g4604._g3015(Copyright_LorriVik_g4891._g4604._g664);
										}
									}
								}
								
								continue;
							}
							else if (blockMethodTypes == null)
							{
								// Other End lines are skipped only while no block is tracked. With
								// a tracked block they fall through to the body handling below.
								continue;
							}
						}
						
						// Recomputed for every line from the shared instance's current type kind,
						// so it follows header and end lines as they are processed.
						bool inInterface = Copyright_LorriVik_g4861._g4604.Copyright_LorriVik_g3011 == _g420.InterfaceType;
						
						// Lines that begin with _g3987, or with _g3990 inside an interface, list
						// base types. Only Members records the entries and only BaseClasses
						// forwards interface lines; every pass then skips the line.
						if (Copyright_LorriVik_g3806._g3830(trimmedLine, 0, _g3919._g3987, false, false, true) || (inInterface && Copyright_LorriVik_g3806._g3830(trimmedLine, 0, _g3919._g3990, false, false, true)))
						{
							checkNextLine = false;
							
							if (pass == _g4373.Members)
							{
								string lineModified;
								
								if (inInterface)
								{
									// The keyword and one following space are replaced with empty
									// text, and what remains is split on ','.
									lineModified = Copyright_LorriVik_g3806._g3848(line.Trim(), _g3919._g3990 + " ", "", false, false, true);
								}
								else
								{
									lineModified = Copyright_LorriVik_g3806._g3848(line.Trim(), _g3919._g3987 + " ", "", false, false, true);
								}
								
								Copyright_LorriVik_g4921 parentClass = _g4987._g4604._g3075;
								List<string> inherits = new List<string>();
								
								foreach (string inheritedClass in Copyright_LorriVik_g3806.Copyright_LorriVik_g3851(lineModified, ',', false))
								{
									string inheritedClassTrimmed = inheritedClass.Trim();
									
									inherits.Add(inheritedClassTrimmed);
									
									string inheritedClassName = _g3148._g3197(inheritedClassTrimmed);
									
									string varTypeName;
									string genericParamManySpaces;
									_g3148._g3188(inheritedClassTrimmed, out varTypeName, out genericParamManySpaces);
									
									// The generic count is taken from _g2634 only when _g3188
									// returned generic text. Otherwise it is zero.
									int genericParamOrArraySize =  genericParamManySpaces.Length > 0 ? _g2625._g2634(genericParamManySpaces) : 0;
									
									string inheritedClassFull = _g3382._g3478(varTypeName, genericParamOrArraySize);
									
									// With no current type (_g3075 null) the entry is not
									// attached, but it is still added to inherits and passed to
									// _g897.
									if (parentClass != null)
									{
										parentClass._g927(new _g440(inheritedClassName, varTypeName, inheritedClassFull, genericParamManySpaces));
									}
									
									if (App._g3)
									{
										_g273.Copyright_LorriVik_g276(inheritedClassName);
									}
									
									// In an interface each base entry also goes to _g1437. Its
									// exceptions are ignored so that the remaining entries are
									// still processed.
									if (inInterface)
									{
										try
										{
											Copyright_LorriVik_g1421._g1437(varTypeName, inheritedClassName, genericParamManySpaces);
										}
										catch
										{
										}
									}
								}
								
								Copyright_LorriVik_g4861._g4604._g897(inherits);
							}
							else if (pass == _g4373.BaseClasses)
							{
								// BaseClasses forwards only interface lines, and it forwards the
								// whole raw line.
								if (inInterface)
								{
									_g4987._g4604._g4168(line);
								}
							}
							
							continue;
						}
						else if (Copyright_LorriVik_g3806._g3830(trimmedLine, 0, _g3919._g3990, false, false, true))
						{
							// Outside an interface a _g3990 line names one base type.
							// ParseInherits separates any "(Of ...)" list before the per-pass
							// handling.
							checkNextLine = false;
							
							string varTypeName;
							string genericParamManySpaces;
							ParseInherits(line, out varTypeName, out genericParamManySpaces);
							
							// The base is stored on the shared instance in every pass, before the
							// pass-specific branches run.
							Copyright_LorriVik_g4861._g4604.Copyright_LorriVik_g891(varTypeName, genericParamManySpaces);
							
							int genericParamOrArraySize = genericParamManySpaces.Length > 0 ? _g2625._g2634(genericParamManySpaces) : 0;
							Copyright_LorriVik_g4861._g4604._g900(varTypeName, genericParamOrArraySize);
							
							string inheritedClassName = _g3148._g3197(varTypeName);
							
							string className = Copyright_LorriVik_g4861._g4604._g3018();
							
							// Each pass uses the parsed base differently: UserBaseClassMembers
							// passes the current type to _g1438, Declarations calls _g155, and
							// BaseClasses links the base only when the current type is a class.
							// Exceptions in the first two are swallowed.
							if (pass == _g4373.UserBaseClassMembers)
							{
								try
								{
									Copyright_LorriVik_g1421._g1438(_g4987._g4604._g3075, genericParamManySpaces);
								}
								catch
								{
								}
							}
							else if (pass == _g4373.Declarations)
							{
								if (App._g3)
								{
									_g273.Copyright_LorriVik_g276(inheritedClassName);
								}
								
								try
								{
									_g4603._g4604._g155(varTypeName, inheritedClassName, className, genericParamOrArraySize);
								}
								catch
								{
								}
							}
							else if (pass == _g4373.BaseClasses && varTypeName.Length > 0)
							{
								Copyright_LorriVik_g4921 derivedClass = _g4987._g4604._g3075;
								
								if (derivedClass != null)
								{
									int genericParamCount = genericParamManySpaces.Length > 0 ? _g2625._g2634(genericParamManySpaces) : 0;
									string inheritedClassFull = _g3382._g3478(varTypeName, genericParamCount);
									
									if (derivedClass._g254 == _g420.ClassType)
									{
										derivedClass.Copyright_LorriVik_g926(new _g440(_g3148._g3197(varTypeName), varTypeName, inheritedClassFull, genericParamManySpaces));
										Copyright_LorriVik_g1421._g1434(varTypeName, genericParamManySpaces, genericParamCount);
										derivedClass._g928();
									}
								}
							}
							
							
							// In UserBaseClassMembers a "base" entry with "private" access is also
							// passed to _g4997, typed by the base name and its alias from _g5015.
							if (pass == _g4373.UserBaseClassMembers)
							{
								string inheritedClassModified = Copyright_LorriVik_g5011._g5015(varTypeName);
								_g4987._g4604._g4997("base", className, "private", inheritedClassModified, varTypeName, "", "", false, false, false, false, false, false, false);
							}
							
							continue;
						}
						else if (inEnum)
						{
							// An enum header whose name could not be read leaves enumName empty,
							// so its member lines are consumed without being registered.
							if (enumName.Length > 0)
							{
								if (pass == _g4373.Declarations || pass == _g4373.Members)
								{
									// Text from '=' onwards is dropped, so "Red = 1" gives "Red".
									// Without '=', trailing ';' characters are trimmed. The result
									// is split on ',', so "A, B" registers two members.
									int pos = Copyright_LorriVik_g3806._g3852(line, '=', 0);
									string lineTrimEnd;
									
									if (pos > -1)
									{
										lineTrimEnd = line.Substring(0, pos).Trim();
									}
									else
									{
										lineTrimEnd = line.Trim().TrimEnd(new char[] { ';' }).TrimEnd();
									}
									
									if (lineTrimEnd.Length > 0)
									{
										string enumFullName;
										// The full name is prefixed with the enclosing type's
										// _g3027 when that is non-empty. For example, enum Color
										// inside Shapes gives "Shapes.Color", which must match the
										// key used when the header was registered.
										if (Copyright_LorriVik_g4861._g4604._g3027.Length > 0)
										{
											enumFullName = Copyright_LorriVik_g4861._g4604._g3027 + "." + enumName;
										}
										else
										{
											enumFullName = enumName;
										}
										
										foreach (string member in Copyright_LorriVik_g3806.Copyright_LorriVik_g3851(lineTrimEnd, ',', false))
										{
											if (pass == _g4373.Declarations)
											{
												// The type is looked up by full name with zero
												// generic parameters. If it is not found, the member
												// is dropped silently.
												Copyright_LorriVik_g4921 enumType = _g4987._g4604._g3078(enumFullName, 0);
												
												if (enumType != null)
												{
													enumType._g263(member.Trim(), false, Copyright_LorriVik_g416.UserCode);
												}
											}
											else if (pass == _g4373.Members)
											{
												_g4987._g4604._g4998(member.Trim(), enumName, enumFullName);
											}
										}
									}
								}
							}
							// Every line inside an enum is consumed here, in all passes.
							continue;
						}
						else if (checkNextLine)
						{
							// In body mode a line only updates block tracking and gets per-pass
							// rewriting. It is never classified, so local declarations are not
							// mistaken for members.
							bool isContinuationInitializer;
							_g4485._g4519(line, ref blockMethodTypes, out isContinuationInitializer);
							
							// When body mode was entered for a field initializer, it ends once the
							// block stack is null again, and normal classification resumes with
							// the next line.
							if (inInitializerContinuation && blockMethodTypes == null)
							{
								checkNextLine = false;
								inInitializerContinuation = false;
							}
							
							if (pass == _g4373.UserBaseClassMembers)
							{
								// UserBaseClassMembers lets _g3779 rewrite body lines. The
								// rewritten text is not used afterwards in this method.
								_g3768._g3779(ref line, true);
							}
							
							// In the Members pass under App._g19, when the _g4038 test matches,
							// the text after that keyword is passed to _g1149. "this" and text
							// starting "GetType(" are skipped, and a leading "this." is removed,
							// so "this.Widget" passes "Widget".
							if (App._g19 && pass == _g4373.Members)
							{
								if (Copyright_LorriVik_g3806._g3830(line, 0, _g3919._g4038, true, false, false))
								{
									int typeOfIndex = Copyright_LorriVik_g3806._g3853(line, _g3919._g4038, 0, true);
									string elementTypeName = line.Substring(typeOfIndex + _g3919._g4038.Length).Trim();
									
									if (elementTypeName != "this" && !_g933._g937(elementTypeName, "GetType("))
									{
										if (_g933._g937(elementTypeName, "this."))
										{
											elementTypeName = elementTypeName.Substring("this.".Length);
										}
										
										_g1127._g1149(elementTypeName);
									}
								}
							}
							
							continue;
						}
						else
						{
							// Access is read from the start of the line. Outside interfaces, an
							// empty result lets _g4254 adjust both the line and the access by ref.
							string access = GetAccessModifier(line);
							
							if (!inInterface && access.Length == 0)
							{
								Copyright_LorriVik_g4176._g4254(ref line, ref access);
							}
							
							// Both registries may rewrite the line before classification.
							// checkNextLine is always false on this path.
							_g4987._g4604._g164(ref line, checkNextLine);
							_g4603._g4604._g164(ref line, checkNextLine);
							
							// In an interface, abstract, Declare, auto-property, custom event,
							// field, imports and namespace results are never returned, so
							// interface lines fall into the remaining kinds.
							_g4374 statementType = AnalyzeLine(line, access, sourceLines, i, inInterface);
							
							// Under App._g19 or App._g20, an AutomaticProperty whose line lacks
							// the _g4025 _g4021 pair may be rewritten by _g4250 when option _g753
							// is on. Access is re-read afterwards because the line may have
							// changed.
							if (App._g19 || App._g20)
							{
								if (statementType == _g4374.AutomaticProperty && _g933._g942(line, _g3919._g4025 + " " + _g3919.Copyright_LorriVik_g4021) == -1)
								{
									if (Options._g745._g753)
									{
										Copyright_LorriVik_g4176._g4250(ref line, ref statementType);
									}
									
									access = GetAccessModifier(line);
								}
							}
							
							switch (statementType)
							{
							// The header is bracketed by _g898 and _g887 within this case. Body
							// mode is not switched on, so the next line is classified normally.
							case _g4374.AbstractMethodHeader:
							{
								Copyright_LorriVik_g4861._g4604._g898(line);
								
								string methodName = GetMethodName(line);
								if (methodName.Length > 0)
								{
									if (pass == _g4373.Members)
									{
										_g4987._g4604._g4999(access, methodName, Copyright_LorriVik_g4861._g4604._g3018(), line, false, false, false, false, false);
									}
									else if (pass == _g4373.Declarations && IsOverridable(line))
									{
										// Declarations records the name with _g4155 only when the
										// line has the _g3937 modifier that IsOverridable tests
										// for.
										_g4987._g4604._g4155(line, methodName);
									}
								}
								
								Copyright_LorriVik_g4861._g4604._g887();
								
								break;
							}
								
							// Members passes only the name to _g3782. Declarations parses the
							// parameters, records whether _g3983 appears, and registers the
							// delegate with the current count _g3001 before recording it through
							// _g4476 and _g1164.
							case _g4374.DelegateDeclaration:
							{
								Copyright_LorriVik_g4861._g4604._g898(line);
								
								string delegateName = GetDelegateName(line);
								if (delegateName.Length > 0)
								{
									
									if (pass == _g4373.Members)
									{
										
										_g3768._g3782(delegateName);
										
									}
									else if (pass == _g4373.Declarations)
									{
										
										if (App._g3)
										{
											_g273.Copyright_LorriVik_g276(delegateName);
										}
										
										List<_g4789> parameters;
										bool isFunction;
										int functionRefTypeCount;
										int methodRefTypeCount;
										bool hasFunctionCallParameter;
										_g3740._g3745(line, false, out isFunction, out functionRefTypeCount, out methodRefTypeCount, out parameters, out hasFunctionCallParameter);
										
										// True when the _g3983 text appears anywhere in the line,
										// with no word-boundary check made here.
										bool isShared = Copyright_LorriVik_g3806._g3853(line, _g3919._g3983, 0, true) > -1;
										
										int count = Copyright_LorriVik_g4861._g4604.Copyright_LorriVik_g3001;
										
										_g4987._g4604.Copyright_LorriVik_g5006(line, delegateName, access, count, isShared, functionRefTypeCount, methodRefTypeCount, parameters);
										
										Copyright_LorriVik_g4461.Copyright_LorriVik_g4476(Copyright_LorriVik_g4861._g4604._g3024, delegateName, "");
										
										_g1127._g1164(Copyright_LorriVik_g4861._g4604._g3024, Copyright_LorriVik_g4861._g4604._g3019, delegateName, fileName, projectName, false, null);
									}
								}
								
								Copyright_LorriVik_g4861._g4604._g887();
								
								break;
							}
								
							case _g4374.OlderStyleAPIDeclaration:
							{
								// Declare statements are handled only in Members. When no name is
								// found before '(', the case ends without registering anything.
								if (pass != _g4373.Members)
								{
									break;
								}
								
								string methodNameOlderStyle = GetDeclareMethodName(line);
								if (methodNameOlderStyle.Length <= 0)
								{
									break;
								}
								
								_g3768._g3782(methodNameOlderStyle);
								
								string className4 = Copyright_LorriVik_g4861._g4604._g3018();
								
								bool publicChoice = Copyright_LorriVik_g4861._g4604._g889;
								
								// When _g889 is set and access is not exactly _g4020, the
								// parameter counts and return-type flags go to _g212. The call to
								// _g4999 runs either way, carrying publicChoice and the Declare
								// flag.
								if (publicChoice && access != _g3919._g4020)
								{
									bool isFunction;
									int functionRefTypeCount;
									int methodRefTypeCount;
									List<_g4789> parameters;
									bool hasFunctionCallParameter;
									_g3740._g3745(line, false, out isFunction, out functionRefTypeCount, out methodRefTypeCount, out parameters, out hasFunctionCallParameter);
									
									bool isFunctionValueType;
									string returnType;
									returnType = GetReturnType(line, out isFunctionValueType);
									
									// A return type that ends in ')' counts as a call unless the
									// whole type is one parenthesised group: "Foo(1)" counts,
									// "(Foo)" does not.
									bool returnTypeIsFunctioCall = !isFunctionValueType && _g933.Copyright_LorriVik_g936(returnType, ')');
									
									bool isShared = Copyright_LorriVik_g3806._g3853(line, _g3919._g3983, 0, true) > -1;
									
									_g4987._g4604._g212(methodNameOlderStyle, className4, functionRefTypeCount, methodRefTypeCount, isShared, false, returnTypeIsFunctioCall);
								}
								
								_g4987._g4604._g4999(access, methodNameOlderStyle, className4, line, false, publicChoice, true, false, false);
								
								break;
							}
								
							// Methods and auto-properties share this case. Only non-interface
							// methods turn body mode on, because auto-properties and interface
							// members have no body lines to skip.
							case _g4374.MethodHeader:
							case _g4374.AutomaticProperty:
							{
								Copyright_LorriVik_g4861._g4604._g898(line);
								
								if (!inInterface && statementType != _g4374.AutomaticProperty)
								{
									checkNextLine = true;
								}
								
								// Operators are attached to the current type only in BaseClasses,
								// and every pass ends the case here after balancing _g898 with
								// _g887.
								if (IsOperatorDeclaration(line))
								{
									if (pass == _g4373.BaseClasses)
									{
										Copyright_LorriVik_g4921 derivedClass = _g4987._g4604._g3075;
										
										if (derivedClass != null)
										{
											derivedClass._g4928(line);
										}
									}
									
									Copyright_LorriVik_g4861._g4604._g887();
									
									break;
								}
								else if (pass == _g4373.Declarations)
								{
									string propertyName = GetMethodName(line);
									
									bool nameMatchesClass = false;
									
									// A constructor is a line containing _g4037 whose name is
									// "new". At top level (_g3027 empty), _g4164 is called when
									// the line lacks _g4033, and a second call follows when the
									// text _g4037 + " new()" appears. Inside a type, the line goes
									// to that type instead.
									if (Copyright_LorriVik_g3806._g3853(line, _g3919._g4037, 0, true) > -1 && propertyName == "new")
									{
										nameMatchesClass = true;
										
										if (Copyright_LorriVik_g4861._g4604._g3027.Length == 0)
										{
											bool hasParameters = Copyright_LorriVik_g3806._g3852(line, _g3919._g4033, 0, false, true) > -1;
											if (!hasParameters)
											{
												_g4987._g4604._g4164();
												
												bool empty_parameters = Copyright_LorriVik_g3806._g3852(line, _g3919._g4037 + " new()", 0, false, true) > -1;
												if (empty_parameters)
												{
													_g4987._g4604.Copyright_LorriVik_g4166();
												}
											}
										}
										else
										{
											Copyright_LorriVik_g4921 parentClass = _g4987._g4604._g3075;
											if (parentClass != null)
											{
												parentClass.Copyright_LorriVik_g4926(line);
											}
										}
									}
									
									// Members other than constructors that contain _g4033 and
									// whose return type is not a parenthesised group are added to
									// the parent type. The flag passed with them comes from
									// IsFunctionDeclaration, and the counts come from _g3745.
									if (!nameMatchesClass && Copyright_LorriVik_g3806._g3853(line, _g3919._g4033, 0, true) > -1)
									{
										bool isValue;
										string returnType = GetReturnType(line, out isValue);
										
										if (!isValue)
										{
											Copyright_LorriVik_g4921 parentClass = _g4987._g4604._g3075;
											
											if (parentClass != null)
											{
												bool returnTypeIsFunctionCall = _g933.Copyright_LorriVik_g936(returnType, ')');
												
												bool isFunction;
												int functionRefTypeCount;
												int methodRefTypeCount;
												List<_g4789> parameters;
												bool hasFunctionCallParameter;
												_g3740._g3745(line, false, out isFunction, out functionRefTypeCount, out methodRefTypeCount, out parameters, out hasFunctionCallParameter);
												
												parentClass.Copyright_LorriVik_g261(propertyName, IsFunctionDeclaration(line), functionRefTypeCount, methodRefTypeCount, returnTypeIsFunctionCall, Copyright_LorriVik_g416.UserCode);
											}
										}
									}
									
									// Members with the _g4020 access are never passed to _g4155,
									// even when they carry the overridable modifier.
									if (access != _g3919._g4020)
									{
										if (IsOverridable(line))
										{
											_g4987._g4604._g4155(line, propertyName);
										}
									}
								}
								else if (pass == _g4373.Members)
								{
									string propertyName = GetMethodName(line);
									string className = Copyright_LorriVik_g4861._g4604._g3018();
									
									bool nameMatchesClass;
									
									// In Members a constructor's name "new" becomes the class
									// name, or "this" at top level. nameMatchesClass keeps it from
									// being sent to _g3782.
									if (propertyName == "new")
									{
										nameMatchesClass = true;
										
										if (className.Length == 0)
										{
											propertyName = "this";
										}
										else
										{
											propertyName = className;
										}
									}
									else
									{
										nameMatchesClass = false;
									}
									
									if (!nameMatchesClass && Copyright_LorriVik_g3806._g3853(line, _g3919._g4033, 0, true) > -1)
									{
										_g3768._g3782(propertyName);
									}

									
									if (propertyName.Length > 0)
									{
										// With option _g749, a member named Dispose whose
										// normalised line ends in "Dispose()" or "Dispose" calls
										// _g1157, but only if the registry lookup for the current
										// type against "System.IDisposable" succeeds.
										if (Options._g745._g749 && Copyright_LorriVik_g3806._g3829(propertyName, "Dispose"))
										{
											
											string lineUpdated = _g933._g934(line);
											if (_g933._g939(lineUpdated, "Dispose()") || _g933._g939(lineUpdated, "Dispose"))
											{
												if (_g4987._g4604.Copyright_LorriVik_g151(Copyright_LorriVik_g4861._g4604._g3018(), Copyright_LorriVik_g4861._g4604._g3009, "System.IDisposable"))
												{
													_g1127._g1157();
												}
											}
										}
										
										bool extensionAdded = false;
										
										// Reads the attributes removed at the top of this
										// iteration. In interfaces, or when the line had no
										// attributes, extensionAdded stays false.
										if (!inInterface && attributes != null)
										{
											foreach (string attribute in attributes)
											{
												if (IsExtensionAttribute(attribute, false))
												{
													extensionAdded = true;
													break;
												}
											}
										}
									
									
										bool publicChoice = Copyright_LorriVik_g4861._g4604._g889;
										
										// Interface members are passed with publicChoice and the
										// extension flag both forced to false. Other members carry
										// the real values.
										if (inInterface)
										{
											string className2 = Copyright_LorriVik_g4861._g4604._g3018();
											_g4987._g4604._g4999(access, propertyName, className2, line, nameMatchesClass, false, false, false, false);
										}
										else
										{
											_g4987._g4604._g4999(access, propertyName, className, line, nameMatchesClass, publicChoice, false, extensionAdded, false);
										}
										
										
										
										// When _g889 is set and access is not _g4020, counts and
										// flags go to _g212. isConstant requires the _g4021
										// keyword and the absence of _g3983, so a line with both
										// reports isShared only.
										if (publicChoice && access != _g3919._g4020)
										{
											bool isFunction;
											int functionRefTypeCount;
											int methodRefTypeCount;
											List<_g4789> parameters;
											bool hasFunctionCallParameter;
											_g3740._g3745(line, false, out isFunction, out functionRefTypeCount, out methodRefTypeCount, out parameters, out hasFunctionCallParameter);
										
											bool isFunctionValueType;
											string returnType;
											returnType = GetReturnType(line, out isFunctionValueType);
											
											bool returnTypeIsFunctioCall = !isFunctionValueType && _g933.Copyright_LorriVik_g936(returnType, ')');
											
											bool isShared = Copyright_LorriVik_g3806._g3853(line, _g3919._g3983, 0, true) > -1;
											
											bool isConstant = !isShared && Copyright_LorriVik_g3806._g3853(line, _g3919.Copyright_LorriVik_g4021, 0, true) > -1;
											
											_g4987._g4604._g212(propertyName, className, functionRefTypeCount, methodRefTypeCount, isShared, isConstant, returnTypeIsFunctioCall);
										}
									}
								}
								
								// Balances the _g898 call made at the top of this case on every
								// path that reaches here.
								Copyright_LorriVik_g4861._g4604._g887();
								
								break;
							}
								
							case _g4374.ClassHeader:
							case _g4374.ModuleHeader:
							{
								// A class nested in an interface is skipped as a whole: _g4495
								// returns the index where it ends, and the loop's i++ resumes
								// after it. A header at index 40 with an end at 55 continues at
								// 56. A result of -1 falls through to normal handling.
								if (inInterface && statementType == _g4374.ClassHeader)
								{
									int skipEnd = _g4485._g4495(sourceLines, i);
									
									if (skipEnd > -1)
									{
										i = skipEnd;
										continue;
									}
								}
								
								string classHeaderName;
								
								if (statementType == _g4374.ClassHeader)
								{
									classHeaderName = GetClassName(line);
								}
								else if (statementType == _g4374.ModuleHeader)
								{
									classHeaderName = GetModuleName(line);
								}
								else
								{
									classHeaderName = "";
								}
								
								// A header whose name reads as empty is ignored in every pass.
								if (classHeaderName.Length <= 0)
								{
									break;
								}
								
								List<string> classInherits;
								Dictionary<string, List<string>> classInheritsConflictsMap;
								_g2625._g2648(line, out classInherits, out classInheritsConflictsMap);
								
								// Declarations reads parentNamespace before _g899 runs, records
								// the type with _g1164, then enters it. A new type object is
								// created only when _g3075 is null after entering, so a repeated
								// declaration reuses the first object. This branch ends the case.
								if (pass == _g4373.Declarations)
								{
									if (App._g3)
									{
										_g273.Copyright_LorriVik_g276(classHeaderName);
									}
									
									string parentNamespace = Copyright_LorriVik_g4861._g4604._g3018();
									
									_g1127._g1164(Copyright_LorriVik_g4861._g4604._g3024, Copyright_LorriVik_g4861._g4604._g3019, classHeaderName, fileName, projectName, false, classInherits);
									
									bool publicChoice = Copyright_LorriVik_g4861._g4604._g889;
									
									if (Copyright_LorriVik_g4861._g4604._g3019.Length > 0)
									{
										_g4987._g4604.Copyright_LorriVik_g4161(classHeaderName);
									}
									
									Copyright_LorriVik_g4861._g4604._g899(classHeaderName, classInherits, classInheritsConflictsMap, _g420.ClassType, statementType == _g4374.ModuleHeader);
									
									string className = Copyright_LorriVik_g4861._g4604._g3027;
									bool isPrivate = access == _g3919._g4020;
									
									Copyright_LorriVik_g4921 derivedClass = _g4987._g4604._g3075;
									if (derivedClass == null)
									{
										// Only a newly created class object receives the source
										// lines and header index through _g4929.
										derivedClass = new Copyright_LorriVik_g4921(classHeaderName, className, _g420.ClassType, _g2625._g2647(line));
										_g4987._g4604.Copyright_LorriVik_g3076(classHeaderName, derivedClass);
										
										derivedClass._g4929(sourceLines, i);
									}
									
									// A private class, or one named "new", is never passed to
									// _g4170.
									if (publicChoice && !isPrivate && classHeaderName != "new")
									{
										_g4987._g4604._g4170(classHeaderName, parentNamespace);
									}
									
									if (Copyright_LorriVik_g4861._g4604._g3019.Length > 0)
									{
										Copyright_LorriVik_g4461.Copyright_LorriVik_g4476(Copyright_LorriVik_g4861._g4604._g3024, Copyright_LorriVik_g4861._g4604._g3019 + "." + classHeaderName, "");
									}
									else
									{
										Copyright_LorriVik_g4461.Copyright_LorriVik_g4476(Copyright_LorriVik_g4861._g4604._g3024, classHeaderName, "");
									}
									
									break;
								}
								
								if (pass == _g4373.Members)
								{
									_g3768._g3782(classHeaderName);
								}
								
								// Every other pass also calls _g899 for the header. This pairs
								// with the _g3013 call its end line makes in all passes.
								Copyright_LorriVik_g4861._g4604._g899(classHeaderName, classInherits, classInheritsConflictsMap, _g420.ClassType, statementType == _g4374.ModuleHeader);
								
								// Members inspects the first statement after the header. If it is
								// a _g3990 line whose base is, or per _g3086 derives from,
								// System.Windows.Forms.Form, the class is recorded as a form.
								// Otherwise the enclosing type is tested against Form with _g3087.
								if (pass == _g4373.Members)
								{
									int firstInherit = _g3148._g3203(sourceLines, i + 1, true);
									
									if (firstInherit > -1)
									{
										string firstInheritLine = sourceLines[firstInherit].Trim();
										
										if (Copyright_LorriVik_g3806._g3830(firstInheritLine, 0, _g3919._g3990, false, false, true))
										{
											string emptyRemainder;
											Copyright_LorriVik_g281._g288(ref firstInheritLine, out emptyRemainder);
											
											string baseTypeName;
											string genericParams;
											ParseInherits(firstInheritLine, out baseTypeName, out genericParams);
											
											if (baseTypeName.Length > 0)
											{
												int genericParamOrArraySize = genericParams.Length > 0 ? _g2625._g2634(genericParams) : 0;
												
												if (_g3382._g3483(baseTypeName, "System.Windows.Forms.Form") || _g4987._g4604.Copyright_LorriVik_g3086(baseTypeName, genericParamOrArraySize, "System.Windows.Forms.Form", 0))
												{
													_g3768.Copyright_LorriVik_g3781(classHeaderName, Copyright_LorriVik_g4861._g4604._g3027, fileName);
												}
											}
										}
										else
										{
											string parentNamespace = Copyright_LorriVik_g4861._g4604._g3027;
											int accessCountTemp = Copyright_LorriVik_g4861._g4604._g3009;
											
											if (_g4987._g4604._g3087(parentNamespace, accessCountTemp, "System.Windows.Forms.Form", 0))
											{
												_g3768.Copyright_LorriVik_g3781(classHeaderName, parentNamespace, fileName);
											}
										}
									}
								}
								
								// Only classes in UserBaseClassMembers pass a private "this" entry
								// to _g4997, typed as the class itself.
								if (statementType == _g4374.ModuleHeader || pass != _g4373.UserBaseClassMembers)
								{
									break;
								}
								
								_g4987._g4604._g4997("this", classHeaderName, "private", classHeaderName, classHeaderName, "", "", false, false, false, false, false, false, false);
								
								break;
							}
								
							// Structures follow the class flow with _g420.DotNetStructType.
							// Declarations does not call _g4929 and uses a different call for
							// public structures, and there is no module variant.
							case _g4374.StructureHeader:
							{
								if (inInterface)
								{
									int skipEnd2 = _g4485.Copyright_LorriVik_g4496(sourceLines, i);
									
									if (skipEnd2 > -1)
									{
										i = skipEnd2;
										continue;
									}
								}
								
								string structureHeaderName = GetStructureName(line);
								if (structureHeaderName.Length <= 0)
								{
									break;
								}
								
								List<string> structInherits;
								Dictionary<string, List<string>> structInheritsConflictsMap;
								_g2625._g2648(line, out structInherits, out structInheritsConflictsMap);
								
								if (pass == _g4373.Declarations)
								{
									if (App._g3)
									{
										_g273.Copyright_LorriVik_g276(structureHeaderName);
									}
									
									string parentNamespace = Copyright_LorriVik_g4861._g4604._g3018();
									bool isPrivate = access == _g3919._g4020;
									
									_g1127._g1164(Copyright_LorriVik_g4861._g4604._g3024, Copyright_LorriVik_g4861._g4604._g3019, structureHeaderName, fileName, projectName, false, structInherits);
									
									bool publicChoice = Copyright_LorriVik_g4861._g4604._g889;
									
									if (Copyright_LorriVik_g4861._g4604._g3019.Length > 0)
									{
										_g4987._g4604.Copyright_LorriVik_g4161(structureHeaderName);
									}
									
									Copyright_LorriVik_g4861._g4604._g899(structureHeaderName, structInherits, structInheritsConflictsMap, _g420.DotNetStructType, false);
									
									string className = Copyright_LorriVik_g4861._g4604._g3027;
									
									Copyright_LorriVik_g4921 derivedClass = _g4987._g4604._g3075;
									if (derivedClass == null)
									{
										derivedClass = new Copyright_LorriVik_g4921(structureHeaderName, className, _g420.DotNetStructType, _g2625._g2647(line));
										_g4987._g4604.Copyright_LorriVik_g3076(structureHeaderName, derivedClass);
									}
									
									if (publicChoice && !isPrivate && structureHeaderName != "new")
									{
										_g4987._g4604.Copyright_LorriVik_g4171(structureHeaderName, parentNamespace);
									}
									
									if (Copyright_LorriVik_g4861._g4604._g3019.Length > 0)
									{
										Copyright_LorriVik_g4461.Copyright_LorriVik_g4476(Copyright_LorriVik_g4861._g4604._g3024, Copyright_LorriVik_g4861._g4604._g3019 + "." + structureHeaderName, "");
									}
									else
									{
										Copyright_LorriVik_g4461.Copyright_LorriVik_g4476(Copyright_LorriVik_g4861._g4604._g3024, structureHeaderName, "");
									}
									
									break;
								}
								
								if (pass == _g4373.Members)
								{
									_g3768._g3782(structureHeaderName);
								}
								
								Copyright_LorriVik_g4861._g4604._g899(structureHeaderName, structInherits, structInheritsConflictsMap, _g420.DotNetStructType, false);
								
								if (pass != _g4373.UserBaseClassMembers)
								{
									break;
								}
								
								_g4987._g4604._g4997("this", structureHeaderName, "private", structureHeaderName, structureHeaderName, "", "", false, false, false, false, false, false, false);
								
								break;
							}
								
							// Interfaces are handled in one flow: Declarations registers the
							// interface before the shared _g899 call, and Members only notes the
							// name. Every pass then enters the interface with _g899, once per
							// pass.
							case _g4374.InterfaceHeader:
							{
								if (inInterface)
								{
									int skipEnd = _g4485._g4498(sourceLines, i);
									
									if (skipEnd > -1)
									{
										i = skipEnd;
										continue;
									}
								}
								
								string interfaceHeaderName = GetInterfaceName(line);
								if (interfaceHeaderName.Length <= 0)
								{
									break;
								}
								
								List<string> interfaceInherits;
								Dictionary<string, List<string>> interfaceInheritsConflictsMap;
								_g2625._g2648(line, out interfaceInherits, out interfaceInheritsConflictsMap);
								
								if (pass == _g4373.Declarations)
								{
									if (App._g3)
									{
										_g273.Copyright_LorriVik_g276(interfaceHeaderName);
									}
									
									string parentNamespace = Copyright_LorriVik_g4861._g4604._g3027;
									
									// For example, interface IShape declared inside type Geometry
									// becomes "Geometry.IShape". At top level it stays "IShape".
									string className = (parentNamespace.Length > 0 ? parentNamespace + "." : "") + interfaceHeaderName;
									
									_g1127._g1164(Copyright_LorriVik_g4861._g4604._g3024, Copyright_LorriVik_g4861._g4604._g3019, interfaceHeaderName, fileName, projectName, false, interfaceInherits);
									
									int inheritCount;
									// When _g2648 produced no list, the lookup uses a base count
									// of zero.
									if (interfaceInherits != null)
									{
										inheritCount = interfaceInherits.Count;
									}
									else
									{
										inheritCount = 0;
									}
									
									// The lookup uses the full name and the base count, and a new
									// object is created only when none is found.
									Copyright_LorriVik_g4921 derivedClass = _g4987._g4604._g3078(className, inheritCount);
									if (derivedClass == null)
									{
										derivedClass = new Copyright_LorriVik_g4921(interfaceHeaderName, className, _g420.InterfaceType, _g2625._g2647(line));
										_g4987._g4604.Copyright_LorriVik_g3076(interfaceHeaderName, derivedClass);
									}
									
									if (Copyright_LorriVik_g4861._g4604._g3019.Length > 0)
									{
										_g4987._g4604.Copyright_LorriVik_g4161(interfaceHeaderName);
									}
									
									if (Copyright_LorriVik_g4861._g4604._g3019.Length > 0)
									{
										Copyright_LorriVik_g4461.Copyright_LorriVik_g4476(Copyright_LorriVik_g4861._g4604._g3024, Copyright_LorriVik_g4861._g4604._g3019 + "." + interfaceHeaderName, "");
									}
									else
									{
										Copyright_LorriVik_g4461.Copyright_LorriVik_g4476(Copyright_LorriVik_g4861._g4604._g3024, interfaceHeaderName, "");
									}
								}
								else if (pass == _g4373.Members)
								{
									_g3768._g3782(interfaceHeaderName);
								}
								
								Copyright_LorriVik_g4861._g4604._g899(interfaceHeaderName, interfaceInherits, interfaceInheritsConflictsMap, _g420.InterfaceType, false);
								
								break;
							}
								
							// A nested enum inside an interface is jumped over as a whole, the
							// same way nested classes are.
							case _g4374.EnumHeader:
							{
								if (inInterface)
								{
									int skipEnd = _g4485._g4499(sourceLines, i);
									
									if (skipEnd > -1)
									{
										i = skipEnd;
										continue;
									}
								}
								
								// Set before the name is checked, so even an unnamed header makes
								// the following lines be consumed until the EndEnum line.
								inEnum = true;
								
								enumName = GetEnumName(line);
								
								bool isPrivateEnum = access == _g3919._g4020;
								
								if (enumName.Length <= 0)
								{
									break;
								}
								
								if (pass == _g4373.Declarations)
								{
									if (App._g3)
									{
										_g273.Copyright_LorriVik_g276(enumName);
									}
									
									if (!isPrivateEnum)
									{
										if (Copyright_LorriVik_g4861._g4604._g889)
										{
											_g4987._g4604._g4173(enumName, Copyright_LorriVik_g4861._g4604._g3018());
										}
									}
									
									string parentNamespace = Copyright_LorriVik_g4861._g4604._g3027;
									string enumFormattedName;
									
									if (parentNamespace.Length > 0)
									{
										enumFormattedName = parentNamespace + "." + enumName;
									}
									else
									{
										enumFormattedName = enumName;
									}
									
									// Unlike classes and interfaces, a new enum type object is
									// built on every Declarations call without looking for an
									// existing one.
									Copyright_LorriVik_g4921 derivedClass = new Copyright_LorriVik_g4921(enumName, enumFormattedName, _g420.EnumType, null);
									_g4987._g4604.Copyright_LorriVik_g3076(enumName, derivedClass);
									
									// Under App._g20 each enum also gets four helper members:
									// forValue and valueOf with counts 1, getValue and values with
									// counts 0.
									if (App._g20 && derivedClass != null)
									{
										derivedClass.Copyright_LorriVik_g261("forValue", true, 1, 1, false, Copyright_LorriVik_g416.UserCode);
										derivedClass.Copyright_LorriVik_g261("getValue", true, 0, 0, false, Copyright_LorriVik_g416.UserCode);
										derivedClass.Copyright_LorriVik_g261("values", true, 0, 0, false, Copyright_LorriVik_g416.UserCode);
										derivedClass.Copyright_LorriVik_g261("valueOf", true, 1, 1, false, Copyright_LorriVik_g416.UserCode);
									}
									
									if (Copyright_LorriVik_g4861._g4604._g3019.Length > 0)
									{
										_g4987._g4604.Copyright_LorriVik_g4161(enumName);
									}
									
									if (Copyright_LorriVik_g4861._g4604._g3019.Length > 0)
									{
										Copyright_LorriVik_g4461.Copyright_LorriVik_g4476(Copyright_LorriVik_g4861._g4604._g3024, Copyright_LorriVik_g4861._g4604._g3019 + "." + enumName, "");
									}
									else
									{
										Copyright_LorriVik_g4461.Copyright_LorriVik_g4476(Copyright_LorriVik_g4861._g4604._g3024, enumName, "");
									}

									_g1127._g1164(Copyright_LorriVik_g4861._g4604._g3024, Copyright_LorriVik_g4861._g4604._g3019, enumName, fileName, projectName, true, null);
								}
								else if (pass == _g4373.Members)
								{
									_g3768._g3782(enumName);
								}
								
								break;
							}
								
							case _g4374.CustomEvent:
							case _g4374.EventDeclaration:
							{
								// Events are recorded only in Members. Both event kinds share the
								// parsing below, and the CustomEvent kind is passed on as a flag.
								if (pass != _g4373.Members)
								{
									break;
								}

								
								string eventName;
								string eventHandlerType;
								string declaredType;
								string genericParams;
								// Without an As clause before '(', the handler type is inferred as
								// name + "EventHandler" and declaredType is empty. With one,
								// declaredType holds the named type and eventHandlerType is empty.
								ParseEventDeclaration(line, out eventName, out eventHandlerType, out declaredType, out genericParams);
								
								_g3768._g3782(eventName);
								
								string classNameEvent;
								
								// classNameEvent takes the current type name from _g3018.
								string parentNamespace2 = Copyright_LorriVik_g4861._g4604._g3018();
								if (parentNamespace2.Length > 0)
								{
									classNameEvent = parentNamespace2;
								}
								else
								{
									classNameEvent = Copyright_LorriVik_g4861._g4604._g3018();
								}
								
								string eventTypeLocal;
								
								// A declared type is normalised by _g4717 before use. Otherwise
								// the inferred handler name serves as the event type.
								if (declaredType.Length > 0)
								{
									_g4690._g4717(ref declaredType);
									eventTypeLocal = declaredType;
								}
								else
								{
									eventTypeLocal = eventHandlerType;
								}
								
								// Only the inferred-handler form reaches _g5007, because
								// ParseEventDeclaration leaves eventHandlerType empty whenever a
								// type is declared.
								if (eventHandlerType.Length > 0)
								{
									bool isFunction;
									int functionRefTypeCount;
									int methodRefTypeCount;
									List<_g4789> parameters;
									bool hasFunctionCallParameter;
									_g3740._g3745(line, false, out isFunction, out functionRefTypeCount, out methodRefTypeCount, out parameters, out hasFunctionCallParameter);
									_g4987._g4604._g5007(eventHandlerType, eventTypeLocal, classNameEvent, access, genericParams, functionRefTypeCount, methodRefTypeCount, parameters);
								}

								// isProtected requires the access text to equal _g4022 exactly, so
								// the combined form _g4022 _g3982 counts as neither private nor
								// protected.
								bool isPrivate = access == _g3919._g4020;
								bool isProtected = !isPrivate && access == _g3919._g4022;
								
								_g4987._g4604.Copyright_LorriVik_g4156(eventName, classNameEvent, Copyright_LorriVik_g4861._g4604._g3027, eventTypeLocal, genericParams, statementType == _g4374.CustomEvent, isPrivate, isProtected, true, Copyright_LorriVik_g3806._g3853(line, _g3919._g4033, 0, true) > -1);
								
								break;
							}
								
							// A field line may declare several names. _g4095 narrows lineRemaining
							// to the current declarator and puts the rest in remaining, and the
							// loop repeats until nothing is left.
							case _g4374.FieldDeclaration:
							{
								if (pass == _g4373.Declarations)
								{
									// Declarations splits only lines that contain _g4033. Members
									// below also accepts lines that contain the other declaration
									// keyword.
									if (Copyright_LorriVik_g3806._g3853(line, _g3919._g4033, 0, true) > -1)
									{
										string lineRemaining = line;
										
										do
										{
											string remaining;
											_g4077._g4095(access, ref lineRemaining, out remaining);
											
											Copyright_LorriVik_g4921 parentClass = _g4987._g4604._g3075;
											if (parentClass != null)
											{
												bool hasTypeSuffix = HasTypeSuffix(lineRemaining);
												// GetDeclaredName gives the bare name, such as "x"
												// from "x(5) As Integer". HasTypeSuffix is true for
												// that array form, and otherwise depends on the type
												// read from the As clause.
												parentClass._g263(GetDeclaredName(lineRemaining), hasTypeSuffix, Copyright_LorriVik_g416.UserCode);
											}
											
											lineRemaining = remaining;
											
											// Checked after each declarator, so a stop request
											// takes effect even partway through a multi-name line.
											if (App._g69)
											{
												return;
											}
										
										} while (lineRemaining.Length > 0);
									}
								}
								else if (pass == _g4373.Members)
								{
									 if (Copyright_LorriVik_g3806._g3853(line, _g3919._g4033, 0, true) > -1 || Copyright_LorriVik_g3806._g3853(line, _g3919.Copyright_LorriVik_g3931, 0, true) > -1)
									 {
										string lineRemaining = line;
										
										do
										{
											string remaining;
											_g4077._g4095(access, ref lineRemaining, out remaining);
											_g3768._g3782(GetDeclaredName(lineRemaining));
											
											lineRemaining = remaining;
											
											if (App._g69)
											{
												return;
											}
										
										} while (lineRemaining.Length > 0);
									}
								}
								
								
								// A second split of the same line in Members sends each declarator
								// to _g4708 with the structure and continuation flags. Named
								// declarators that are not private are passed to _g213 when _g889
								// is set.
								if (pass == _g4373.Members)
								{
									bool inStructure = Copyright_LorriVik_g4861._g4604.Copyright_LorriVik_g3011 == _g420.DotNetStructType;
									
									bool isPrivate = access == _g3919._g4020;
									string lineRemaining = line;
									
									do
									{
										string remaining;
										_g4077._g4095(access, ref lineRemaining, out remaining);
										string className = Copyright_LorriVik_g4861._g4604._g3018();
										
										bool publicChoice = Copyright_LorriVik_g4861._g4604._g889;
										string propertyName;
										string returnType;
										string paramsFunction;
										bool isFieldOrPropertyDefaultValue;
										_g4690._g4708(access, ref lineRemaining, null, inStructure, publicChoice, out propertyName, className, true, false, out returnType, sourceLines, i, inInitializerContinuation, out paramsFunction, out isFieldOrPropertyDefaultValue);
										
										if (publicChoice && !isPrivate && propertyName.Length > 0)
										{
											_g4987._g4604._g213(propertyName, className, paramsFunction);
										}
										
										lineRemaining = remaining;
										
										if (App._g69)
										{
											return;
										}
										
									} while (lineRemaining.Length > 0);
								}
								
								
								// Block tracking runs for every field line. An initializer that
								// continues onto later lines switches body mode on, so those lines
								// are not classified as declarations.
								bool isContinuationInitializer;
								_g4485._g4519(line, ref blockMethodTypes, out isContinuationInitializer);
								
								if (isContinuationInitializer)
								{
									checkNextLine = true;
									inInitializerContinuation = true;
								}
								
								break;
							}
								
							// _g4702 fills the three namespace tables that rewrite later lines.
							// Its other out values are not used here.
							case _g4374.ImportsStatement:
							{
								bool defaultNamespace;
								string namespaceName;
								string statementMinusNamespaceImport;
								bool statementContainsAlias;
								string alias;
								
								_g4690._g4702(ref line, out defaultNamespace, out namespaceName, importedNamespaces, includedNamespaces, includedReferences, out statementMinusNamespaceImport, out statementContainsAlias, out alias);
								break;
							}
								
							case _g4374.NamespaceStatement:
							{
								string namespaceWithPeriodsAndSpaces = GetNamespaceName(line);
								
								// A namespace starting with "Global." loses that prefix, so
								// "Global.Alpha.Data" enters "Alpha.Data" after first leaving the
								// root namespace if one is configured. A bare "Global" enters
								// nothing. Either way, the root is re-entered when depth returns
								// to zero.
								if (_g933._g937(namespaceWithPeriodsAndSpaces, "Global.") || namespaceWithPeriodsAndSpaces == "Global")
								{
								   invalidNamespaceStatement = true;
								   
								   if (Copyright_LorriVik_g4891._g4604._g664.Length > 0)
								   {
									   Copyright_LorriVik_g4861._g4604.Copyright_LorriVik_g3016();
								   }
								   
								   if (_g933._g937(namespaceWithPeriodsAndSpaces, "Global."))
								   {
									   namespaceWithPeriodsAndSpaces = namespaceWithPeriodsAndSpaces.Substring("Global.".Length);
								   }
								   else if (namespaceWithPeriodsAndSpaces == "Global")
								   {
									   break;
								   }
								}
								
								Copyright_LorriVik_g4861._g4604._g3015(namespaceWithPeriodsAndSpaces);
								
								break;
							}
								
							// Any other kind, including Other, turns body mode on, so following
							// lines are treated as body lines until _g4509 accepts an end.
							default:
								checkNextLine = true;
								break;
							}
						}
					}
					catch (Exception)
					{
					}
				}
				
			}
			finally
			{
				// Runs even when the loop returned early because of App._g69. Timing is logged
				// only when logging was on at the start.
				App._g4 = false;
				
				if (isAnalysisLog)
				{
					Copyright_LorriVik_g1401._g1418(fileName, Environment.TickCount - startTime, "ASD");
				}
			}
			
		}
		
		/// <summary>
		/// Each finalizer name gets one new entry, appended to an existing list or placed in a new
		/// one. Calling this twice therefore duplicates entries.
		/// </summary>
		public static void AddFinalizerMethodWords(Dictionary<string, List<_g3702>> words)
		{
			foreach (string item in _finalizerMethodNames)
			{
				List<_g3702> wordList;
				
				if (words.TryGetValue(item, out wordList))
				{
					wordList.Add(new _g3702(item, false, "", 0, false, false));
				}
				else
				{
					words.Add(item, new List<_g3702>() { new _g3702(item, false, "", 0, false, false) });
				}
			}
		}
		
		/// <summary>
		/// Same merge pattern as AddFinalizerMethodWords. ToString and ToList get the last
		/// constructor flag set and an extra call on the entry; the other names do not.
		/// </summary>
		public static void AddObjectMethodWords(Dictionary<string, List<_g3702>> words)
		{
			foreach (string item in _objectMethodNames)
			{
				_g3702 translationNote;
				
				if (item == "ToString" || item == "ToList")
				{
					translationNote = new _g3702(item, true, "", 0, false, true);
					translationNote.Copyright_LorriVik_g3706();
				}
				else
				{
					translationNote = new _g3702(item, true, "", 0, false, false);
				}
				
				List<_g3702> wordList;
				
				if (words.TryGetValue(item, out wordList))
				{
					wordList.Add(translationNote);
				}
				else
				{
					words.Add(item, new List<_g3702>() { translationNote });
				}
			}
		}
		
		/// <summary>
		/// Case-sensitive lookup in the fixed finalizer names.
		/// </summary>
		public static bool IsFinalizerMethodName(string name)
		{
			return _finalizerMethodNames.Contains(name);
		}
		
		/// <summary>
		/// Case-sensitive lookup in the fixed object-method names.
		/// </summary>
		public static bool IsObjectMethodName(string name)
		{
			return _objectMethodNames.Contains(name);
		}
		
		/// <summary>
		/// Cuts the declarator at the _g3924 keyword or '=', whichever comes first, and then reads
		/// the identifier. A trailing parenthesised part is skipped: for "items(10) As String" the
		/// word ending before '(' gives "items". An unmatched ')' returns empty text.
		/// </summary>
		public static string GetDeclaredName(string line)
		{
			int indexAs = Copyright_LorriVik_g3806._g3853(line, _g3919._g3924, 0, true);
			int indexEqual = Copyright_LorriVik_g3806._g3852(line, '=', 0);
			
			string declaration;
			// When both are present the earlier one wins: "x As Integer = 5" is cut at the
			// keyword, "x = 5" at '='.
			if (indexAs > -1 && (indexEqual == -1 || indexAs < indexEqual))
			{
				declaration = line.Substring(0, indexAs).TrimEnd();
			}
			else if (indexEqual > -1)
			{
				declaration = line.Substring(0, indexEqual).TrimEnd();
			}
			else
			{
				declaration = line;
			}
			
			// Only a trailing ')' triggers the backward search for its '('. Otherwise the word
			// ending at the last character is returned.
			if (_g933.Copyright_LorriVik_g936(declaration, ')'))
			{
				int openingParenthesis = _g382._g400(declaration, declaration.Length - 1);
				if (openingParenthesis > -1)
				{
					return _g2653._g2659(declaration, openingParenthesis - 1);
				}
				
				return "";
			}
			
			return _g2653._g2659(declaration, -1);
		}
		
		/// <summary>
		/// A leading '&lt;' marks an attribute, but "&lt;%" and "&lt;/" openings are excluded, so
		/// embedded code blocks and closing tags are not taken as attributes.
		/// </summary>
		public static bool StartsWithAttribute(string line)
		{
			return line.IndexOf('<') > -1 && Copyright_LorriVik_g3806._g3830(line, 0, '<', true) && !Copyright_LorriVik_g3806._g3830(line, 0, "<%", true, true, true) && !Copyright_LorriVik_g3806._g3830(line, 0, "</", true, true, true);
		}
		
		/// <summary>
		/// Accepts [OUT()] and [OUT], plus the two qualified forms ending in
		/// "INTEROPSERVICES.@OUT()]" or "INTEROPSERVICES.@OUT]". Empty text is false.
		/// </summary>
		public static bool IsOutAttribute(string attribute)
		{
			if (attribute.Length > 0)
			{
				if (Copyright_LorriVik_g3806._g3829(attribute, "[OUT()]"))
				{
					return true;
				}
				else if (Copyright_LorriVik_g3806._g3829(attribute, "[OUT]") || Copyright_LorriVik_g3806.Copyright_LorriVik_g3831(attribute, -1, "INTEROPSERVICES.@OUT()]", false, true, false) || Copyright_LorriVik_g3806.Copyright_LorriVik_g3831(attribute, -1, "INTEROPSERVICES.@OUT]", false, true, false))
				{
					return true;
				}
			}
			
			return false;
		}
		
		/// <summary>
		/// Under App._g19, "::" becomes "." first so that qualified names match. Text containing
		/// CompilerServices.Extension always matches. Otherwise the normalised text must be one of
		/// the listed bracket or angle forms, so "&lt;MyExtensionHelper&gt;" contains the word but
		/// is false.
		/// </summary>
		public static bool IsExtensionAttribute(string attribute, bool isBracketSyntax)
		{
			if (App._g19)
			{
				attribute = attribute.Replace("::", ".");
			}
			
			// A plain substring test: the qualified name matches anywhere in the attribute text.
			if (attribute.Contains("CompilerServices.Extension"))
			{
				return true;
			}
			else if (attribute.Contains("Extension"))
			{
				string lineTrimmedMatchingWord = _g933._g934(attribute);
				
				if (isBracketSyntax)
				{
					if (lineTrimmedMatchingWord == "[Extension]" || _g933._g937(lineTrimmedMatchingWord, "[Extension()") || _g933._g937(lineTrimmedMatchingWord, "[Extension,") || _g933._g939(lineTrimmedMatchingWord, "Extension()]") || _g933._g939(lineTrimmedMatchingWord, ",Extension]"))
					{
						return true;
					}
				}
				else if (lineTrimmedMatchingWord == "<Extension>" || _g933._g937(lineTrimmedMatchingWord, "<Extension()") || _g933._g937(lineTrimmedMatchingWord, "<Extension,") || _g933._g939(lineTrimmedMatchingWord, "Extension()>") || _g933._g939(lineTrimmedMatchingWord, ",Extension>"))
				{
					return true;
				}
			}
			
			return false;
		}
		
		/// <summary>
		/// Tests the same three keywords as GetDeclarationKeyword, after removing leading
		/// whitespace.
		/// </summary>
		public static bool StartsWithDeclarationKeyword(string line)
		{
			string trimmedLine = line.TrimStart();
			
			return Copyright_LorriVik_g3806._g3830(trimmedLine, 0, _g3919._g3939, false, false, true) || Copyright_LorriVik_g3806._g3830(trimmedLine, 0, _g3919._g4034, false, false, true) || Copyright_LorriVik_g3806._g3830(trimmedLine, 0, _g3919.Copyright_LorriVik_g3931, false, false, true);
		}

		/// <summary>
		/// Returns the first kind whose test matches, in this fixed order, so a line that satisfies
		/// several gets the earliest. The header tests look for keywords anywhere in the line.
		/// FieldDeclaration depends only on the caller's access text, so any unmatched line with an
		/// access modifier becomes a field. Reordering these tests changes the classification in
		/// both passes.
		/// </summary>
		public static _g4374 AnalyzeLine(string line, string access, List<string> sourceLines, int lineIndex, bool inInterface)
		{
			if (!inInterface && IsAbstractMethodHeader(line))
			{
				return _g4374.AbstractMethodHeader;
			}
			else if (IsDelegateDeclaration(line))
			{
				return _g4374.DelegateDeclaration;
			}
			else if (!inInterface && IsDeclareStatement(line))
			{
				return _g4374.OlderStyleAPIDeclaration;
			}
			else if (!inInterface && IsAutomaticProperty(line, sourceLines, lineIndex))
			{
				return _g4374.AutomaticProperty;
			}
			else if (IsMethodHeader(line))
			{
				return _g4374.MethodHeader;
			}
			else if (IsClassHeader(line))
			{
				return _g4374.ClassHeader;
			}
			else if (IsModuleHeader(line))
			{
				return _g4374.ModuleHeader;
			}
			else if (IsStructureHeader(line))
			{
				return _g4374.StructureHeader;
			}
			else if (IsInterfaceHeader(line))
			{
				return _g4374.InterfaceHeader;
			}
			else if (IsEnumHeader(line))
			{
				return _g4374.EnumHeader;
			}
			else if (!inInterface && IsCustomEvent(line))
			{
				return _g4374.CustomEvent;
			}
			else if (IsEventDeclaration(line))
			{
				return _g4374.EventDeclaration;
			}
			else if (!inInterface)
			{
				if (access.Length > 0)
				{
					return _g4374.FieldDeclaration;
				}
				else if (Copyright_LorriVik_g3806._g3830(line, 0, _g3919._g3988, true, false, true))
				{
					return _g4374.ImportsStatement;
				}
				else if (Copyright_LorriVik_g3806._g3830(line, 0, _g3919._g4003, true, false, true))
				{
					return _g4374.NamespaceStatement;
				}
			}
			
			return _g4374.Other;
		}
		
		/// <summary>
		/// Scans forward from startIndex until _g4509 reports the block's end, and reports whether
		/// memberName is used. In a property, setter lines are skipped and the line mapped to
		/// EndGet stops the scan. An assignment to the member that is directly followed by the end
		/// returns false; followed by an exit, it is passed over; followed by anything else, it
		/// counts as a use.
		/// </summary>
		public static bool IsMemberUsedInBlock(List<string> sourceLines, string memberName, int startIndex, bool withinProperty)
		{
			bool found = false;
			bool inSetter = false;
			
			Stack<string> blockMethodTypes = null;
			
			// findPattern switches on the query-expression guard in IsMemberReference.
			bool findPattern = Copyright_LorriVik_g2726._g2747(memberName);
			
			for (int i = startIndex; i < sourceLines.Count; i++)
			{
				string line = sourceLines[i].Trim();
				
				if (line.Length == 0 || _g933._g937(line, Copyright_LorriVik_g281._g282))
				{
					continue;
				}
				
				string lineRemainder;
				Copyright_LorriVik_g281._g288(ref line, out lineRemainder);
				
				// The closing line stops the scan before its own text is checked for references.
				if (_g4485._g4509(line, blockMethodTypes != null))
				{
					break;
				}
				
				bool isContinuationInitializer;
				_g4485._g4519(line, ref blockMethodTypes, out isContinuationInitializer);
				
				// A line starting with _g4031 enters setter mode, which lasts until a line
				// starting with _g3984. The lines in between are not checked.
				if (withinProperty)
				{
					if (inSetter)
					{
						if (Copyright_LorriVik_g3806._g3830(line, 0, _g3919._g3984, false, false, true))
						{
							inSetter = false;
						}
						continue;
					}
					else if (Copyright_LorriVik_g3806._g3830(line, 0, _g3919.Copyright_LorriVik_g4031, false, false, true))
					{
						inSetter = true;
						continue;
					}
					else if (Copyright_LorriVik_g3806._g3830(line, 0, _g3919._g3950, false, false, true))
					{
						break;
					}
				}
				
				if (IsMemberReference(line, memberName, findPattern))
				{
					// With no later statement found, the scan stops with found still false.
					int j = _g3148._g3203(sourceLines, i + 1, true);
					if (j == -1)
					{
						break;
					}
					
					string nextLine = sourceLines[j].Trim();
					
					// A closing line straight after the match means the member's last act in the
					// block was this line.
					if (_g4485._g4509(nextLine, blockMethodTypes != null) || (withinProperty && Copyright_LorriVik_g3806._g3830(nextLine, 0, _g3919._g3950, false, false, true)))
					{
						if (IsFieldAssignment(line, memberName))
						{
							found = false;
							break;
						}
					}
					
					// A following exit or "return memberName" line makes an assignment here
					// irrelevant, so scanning continues. Any other reference counts as a use.
					if (Copyright_LorriVik_g3806._g3830(nextLine, 0, _g3919._g3972, false, false, true) || Copyright_LorriVik_g3806._g3830(nextLine, 0, _g3919._g3974, false, false, true) || Copyright_LorriVik_g3806._g3830(nextLine, 0, _g3919._g3973, false, false, true) || Copyright_LorriVik_g3806._g3829(nextLine, "return " + memberName))
					{
						if (IsFieldAssignment(line, memberName))
						{
							continue;
						}
						else
						{
							found = true;
							break;
						}
					}
					else
					{
						found = true;
						break;
					}
				}
			}
			
			return found;
		}
		
		/// <summary>
		/// A line with _g4021 that is not directly followed by _g3924 is an auto-property unless
		/// the next statement opens an accessor. A next line with _g3984 gives false when it equals
		/// _g3984, matches the second _g3984 test, or starts with an access modifier. A next line
		/// with _g4031 gives false. With no next statement, the result is true.
		/// </summary>
		public static bool IsAutomaticProperty(string line, List<string> sourceLines, int lineIndex)
		{
			
			if (Copyright_LorriVik_g3806._g3853(line, _g3919.Copyright_LorriVik_g4021, 0, true) > -1 && Copyright_LorriVik_g3806._g3853(line, _g3919.Copyright_LorriVik_g4021 + " " + _g3919._g3924, 0, true) == -1)
			{
				int nextLineAfterPropertyStart = _g3148._g3203(sourceLines, lineIndex + 1, true);
				
				if (nextLineAfterPropertyStart > -1)
				{
					string nextLine = sourceLines[nextLineAfterPropertyStart].Trim();
					
					string emptyRemainder;
					Copyright_LorriVik_g281._g288(ref nextLine, out emptyRemainder);
					
					if (Copyright_LorriVik_g3806._g3853(nextLine, _g3919._g3984, 0, true) > -1)
					{
						if (nextLine == _g3919._g3984 || Copyright_LorriVik_g3806.Copyright_LorriVik_g3831(nextLine, -1, _g3919._g3984, false, false, true))
						{
							return false;
						}
						else if (GetAccessModifier(nextLine).Length > 0)
						{
							return false;
						}
						
						return true;
					}
					else if (Copyright_LorriVik_g3806._g3853(nextLine, _g3919.Copyright_LorriVik_g4031, 0, true) > -1)
					{
						return false;
					}
					
					return true;
				}
				
				return true;
				
			}
			
			return false;
		}
		
		/// <summary>
		/// Maps a value type to a Convert method name: _g419.Int gives "Convert.ToInt32", or
		/// "System.Convert.ToInt32" under App._g7. Types not listed give "", which callers treat as
		/// no helper available.
		/// </summary>
		public static string GetConversionMethod(_g419 variableType)
		{
			string convertClassName;
			
			if (App._g7)
			{
				convertClassName = "System.Convert";
			}
			else
			{
				convertClassName = "Convert";
			}
			
			string convertMethod;
			
			switch (variableType)
			{
				case _g419.Boolean:
					convertMethod = convertClassName + ".ToBoolean";
					break;
				case _g419.String:
					convertMethod = convertClassName + ".ToString";
					break;
				case _g419.Char:
					convertMethod = convertClassName + ".ToChar";
					break;
				case _g419.Date:
					convertMethod = convertClassName + ".ToDateTime";
					break;
				case _g419.Decimal:
					convertMethod = convertClassName + ".ToDecimal";
					break;
				case _g419.Double:
					convertMethod = convertClassName + ".ToDouble";
					break;
				case _g419.Float:
					convertMethod = convertClassName + ".ToSingle";
					break;
				case _g419.Long:
					convertMethod = convertClassName + ".ToInt64";
					break;
				case _g419.Int:
					convertMethod = convertClassName + ".ToInt32";
					break;
				case _g419.Short:
					convertMethod = convertClassName + ".ToInt16";
					break;
				case _g419.Byte:
					convertMethod = convertClassName + ".ToByte";
					break;
				case _g419.SByte:
					convertMethod = convertClassName + ".ToSByte";
					break;
				case _g419.UnsignedLong:
					convertMethod = convertClassName + ".ToUInt64";
					break;
				case _g419.UnsignedInt:
					convertMethod = convertClassName + ".ToUInt32";
					break;
				case _g419.UnsignedShort:
					convertMethod = convertClassName + ".ToUInt16";
					break;
				default:
					convertMethod = "";
					break;
			}
			
			// Every '.' is replaced, so with both App._g7 and App._g19 set, Int gives
			// "System::Convert::ToInt32". An empty result stays empty.
			if (App._g19)
			{
				return convertMethod.Replace(".", "::");
			}
			
			return convertMethod;
		}
		
		/// <summary>
		/// The name is resolved to a _g419 by _g3453 and then mapped by the overload above.
		/// </summary>
		public static string GetConversionMethod(string typeName)
		{
			_g419 variableType = _g3382._g3453(typeName);
			return GetConversionMethod(variableType);
		}
		
		/// <summary>
		/// Maps a conversion function to a Parse call whose prefix is a VB type name, so "CInt"
		/// gives "Integer.Parse" and "CLng" gives "Long.Parse". CStr and unknown names give "".
		/// Only CDate gets the System prefix under App._g7.
		/// </summary>
		public static string GetParseMethod(string conversionFunction)
		{
			switch (conversionFunction)
			{
				case "CBool":
					return "Boolean.Parse";
				case "CChar":
					return "Char.Parse";
				case "CDate":
					if (App._g7)
					{
						return "System.DateTime.Parse";
					}
					
					return "DateTime.Parse";
				case "CDec":
					return "Decimal.Parse";
				case "CDbl":
					return "Double.Parse";
				case "CSng":
					return "Single.Parse";
				case "CByte":
					return "Byte.Parse";
				case "CSByte":
					return "SByte.Parse";
				case "CInt":
					return "Integer.Parse";
				case "CLng":
					return "Long.Parse";
				case "CShort":
					return "Short.Parse";
				case "CUInt":
					return "UInteger.Parse";
				case "CULng":
					return "ULong.Parse";
				case "CUShort":
					return "UShort.Parse";
				default:
					return "";
			}
		}
		
		/// <summary>
		/// Same targets as GetConversionMethod, but keyed by the conversion function name and
		/// including CStr. No "::" rewrite happens here, so the result always uses '.'.
		/// </summary>
		public static string GetConvertMethod(string conversionFunction)
		{
			string convertClassName;
			
			if (App._g7)
			{
				convertClassName = "System.Convert";
			}
			else
			{
				convertClassName = "Convert";
			}
			
			switch (conversionFunction)
			{
				case "CBool":
					return convertClassName + ".ToBoolean";
				case "CStr":
					return convertClassName + ".ToString";
				case "CChar":
					return convertClassName + ".ToChar";
				case "CDate":
					return convertClassName + ".ToDateTime";
				case "CDec":
					return convertClassName + ".ToDecimal";
				case "CDbl":
					return convertClassName + ".ToDouble";
				case "CSng":
					return convertClassName + ".ToSingle";
				case "CByte":
					return convertClassName + ".ToByte";
				case "CSByte":
					return convertClassName + ".ToSByte";
				case "CInt":
					return convertClassName + ".ToInt32";
				case "CLng":
					return convertClassName + ".ToInt64";
				case "CShort":
					return convertClassName + ".ToInt16";
				case "CUInt":
					return convertClassName + ".ToUInt32";
				case "CULng":
					return convertClassName + ".ToUInt64";
				case "CUShort":
					return convertClassName + ".ToUInt16";
				default:
					return "";
			}
		}
		/// <summary>
		/// Takes a bare Convert method name, so "ToInt16" gives "(short)" while "Convert.ToInt16"
		/// gives "". Under App._g20, ToSByte gives "(byte)" and the unsigned targets give the
		/// signed cast of the same width.
		/// </summary>
		public static string GetCastForConvertMethod(string convertMethodName)
		{
			string cast;
			
			switch (convertMethodName)
			{
				case "ToByte":
					cast = "(byte)";
					break;
				case "ToInt32":
					cast = "(int)";
					break;
				case "ToInt64":
					cast = "(long)";
					break;
				case "ToSByte":
					if (App._g20)
					{
						cast = "(byte)";
					}
					else
					{
						cast = "(sbyte)";
					}
					break;
				case "ToInt16":
					cast = "(short)";
					break;
				case "ToUInt32":
					if (App._g20)
					{
						cast = "(int)";
					}
					else
					{
						cast = "(uint)";
					}
					break;
				case "ToUInt64":
					if (App._g20)
					{
						cast = "(long)";
					}
					else
					{
						cast = "(ulong)";
					}
					break;
				case "ToUInt16":
					if (App._g20)
					{
						cast = "(short)";
					}
					else
					{
						cast = "(ushort)";
					}
					break;
				default:
					cast = "";
					break;
			}
			
			return cast;
		}
		
		/// <summary>
		/// Walks from the end, so each Remove leaves the unvisited left part and its indexes
		/// unchanged. '[' and ']' are always kept. Commas are kept unless _g401 places them inside
		/// round parentheses of the partly reduced string. Every other character is removed.
		/// </summary>
		public static string RemoveArraySubscripts(string text)
		{
			string updated = text;
			
			for (int i = updated.Length - 1; i > -1; i--)
			{
				if (updated[i] != '[' && updated[i] != ']')
				{
					if (updated[i] != ',' || _g382.Copyright_LorriVik_g401(updated, i, _g380.Round))
					{
						updated = updated.Remove(i,1);
					}
				}
			}
			
			return updated;
		}
		
		/// <summary>
		/// When _g3870 reports ')' before the _g3924 keyword, the last ')' before it and its
		/// matching '(' from _g400 bound the returned suffix, such as "(5, 10)" in "grid(5, 10) As
		/// Integer". A keyword at index 0, or none at all, gives "".
		/// </summary>
		public static string GetArraySuffix(string line)
		{
			int indexOfAsKeyword = Copyright_LorriVik_g3806._g3853(line, _g3919._g3924, 0, true);
			
			if (indexOfAsKeyword > 0 && Copyright_LorriVik_g3806._g3870(line, indexOfAsKeyword - 1) == ')')
			{
				int pos = line.LastIndexOf(')', indexOfAsKeyword - 1);
				int startingPos = _g382._g400(line, pos);
				return line.Substring(startingPos, 1 + pos - startingPos);
			}
			
			return "";
		}
		
		/// <summary>
		/// Tries the three keywords in order and stops at the first match, so at most one flag is
		/// true. keyword is "" when none matches.
		/// </summary>
		public static void GetDeclarationKeyword(string line, out string keyword, out bool matchesFirst, out bool matchesSecond, out bool matchesThird)
		{
			matchesFirst = Copyright_LorriVik_g3806._g3830(line, 0, _g3919._g3939, true, false, true);
			matchesSecond = false;
			matchesThird = false;
			
			if (matchesFirst)
			{
				keyword = _g3919._g3939;
			}
			else
			{
				matchesSecond = Copyright_LorriVik_g3806._g3830(line, 0, _g3919._g4034, true, false, true);
				if (matchesSecond)
				{
					keyword = _g3919._g4034;
				}
				else
				{
					matchesThird = Copyright_LorriVik_g3806._g3830(line, 0, _g3919.Copyright_LorriVik_g3931, true, false, true);
					if (matchesThird)
					{
						keyword = _g3919.Copyright_LorriVik_g3931;
					}
					else
					{
						keyword = "";
					}
				}
			}
		}
		
		/// <summary>
		/// True when the type is String, Long, Int or Date. For array types accepted by _g3489, the
		/// element type extracted from the generic text is tested instead of the array name.
		/// AnalyzeSelectCase uses this to require an if chain without scanning the cases.
		/// </summary>
		private static bool IsSimpleValueType(string lineTrimmed)
		{
			string varTypeName;
			string genericSpecification;
			string variableNameAndTypeLessArrayBrackets;
			
			
			if (_g3382.Copyright_LorriVik_g156(lineTrimmed, out varTypeName, out genericSpecification, out variableNameAndTypeLessArrayBrackets, false, false))
			{
				
				string typeLessArraySubscripting;
				
				// Only when both generic text exists and _g3489 accepts the name is the inner type
				// used.
				if (genericSpecification.Length > 0 && _g3382._g3489(varTypeName))
				{
					typeLessArraySubscripting = _g382._g388(genericSpecification, 0);
				}
				else
				{
					typeLessArraySubscripting = varTypeName;
				}
				
				_g419 variableType = _g3382._g3453(typeLessArraySubscripting);
				
				if (variableType == _g419.String)
				{
					return true;
				}
				else if (variableType == _g419.Long || variableType == _g419.Int || variableType == _g419.Date)
				{
					return true;
				}
			}
			
			return false;
			
		}
		
		/// <summary>
		/// Reads the selector after the _g4030 keyword, then scans the Case lines of this block to
		/// set requiresIfChain and hasDuplicateCase; nested Select blocks are skipped by level
		/// counting. For String or Object selectors whose cases keep initializers allowed and need
		/// no chain, the selector is wrapped in Convert.ToInt32 for the active mode. If no matching
		/// end is found, the wrap never happens.
		/// </summary>
		public static void AnalyzeSelectCase(string line, List<string> sourceLines, int lineIndex, out string selectExpression, out bool requiresIfChain, out bool hasDuplicateCase)
		{
			requiresIfChain = false;
			hasDuplicateCase = false;
			
			int indexSelect = Copyright_LorriVik_g3806._g3853(line, _g3919._g4030, 0, true);
			selectExpression = line.Substring(indexSelect + _g3919._g4030.Length).Trim();
			
			// When _g3223 accepts the selector, it is wrapped in parentheses, so the next test
			// takes the _g388 route for it.
			if (_g3148._g3223(selectExpression))
			{
				selectExpression = "(" + selectExpression + ")";
			}
			
			string typeNoParams;
			
			if (_g933._g935(selectExpression, '('))
			{
				typeNoParams = _g382._g388(selectExpression, 0);
			}
			else
			{
				typeNoParams = selectExpression;
			}
			
			// String, Long, Int and Date selectors return at once with requiresIfChain true,
			// without looking at any case.
			if (IsSimpleValueType(typeNoParams))
			{
				requiresIfChain = true;
				return;
			}
			
			bool withInitializersAllowed = true;
			
			_g419 enumType = _g3382._g3462(typeNoParams);
			bool typeIsPrimitiveStringOrObject = enumType == _g419.String || enumType == _g419.Object;
			
			List<string> seenNames = null;
			// Starts at 1 for this Select. A nested Select adds one and each EndSelect line
			// subtracts one, so Select, Select, End, End gives 1, 2, 1, 0 and the scan ends at 0.
			// Case lines seen at a level above 1 belong to nested blocks and are ignored.
			int newLevelCount = 1;
			int intParameterCount = 0;
			
			for (int i = lineIndex + 1; i < sourceLines.Count; i++)
			{
				string currentLine = sourceLines[i].Trim();
				
				if (currentLine.Length == 0 || _g933._g937(currentLine, Copyright_LorriVik_g281._g282))
				{
					continue;
				}

				if (Copyright_LorriVik_g3806._g3830(currentLine, 0, _g3919._g3957, false, false, true))
				{
					--newLevelCount;
					if (newLevelCount == 0)
					{
						// The wrap happens only at the matching end, once all cases are known.
						// Under App._g7 a selector "(s)" becomes "System.Convert.ToInt32(" +
						// _g3222 of it + ")".
						if (typeIsPrimitiveStringOrObject)
						{
							if (withInitializersAllowed && !requiresIfChain)
							{
								if (App._g7)
								{
									selectExpression = "System.Convert.ToInt32(" + _g3148._g3222(selectExpression) + ")";
								}
								else if (App._g19)
								{
									selectExpression = "Convert::ToInt32(" + _g3148._g3222(selectExpression) + ")";
								}
								else if (App._g20)
								{
									selectExpression = "Convert.ToInt32(" + _g3148._g3222(selectExpression) + ")";
								}
							}
						}
						
						return;
					}
					continue;
				}
				else if (Copyright_LorriVik_g3806._g3830(currentLine, 0, "Select", false, false, true))
				{
					++newLevelCount;
					continue;
				}
				
				if (newLevelCount > 1)
				{
					continue;
				}
				
				// A _g3928 line disables initializers only when it comes before any ordinary case.
				// Ordinary cases increase intParameterCount and have their values checked.
				if (Copyright_LorriVik_g3806._g3830(currentLine, 0, _g3919._g3927, false, false, true))
				{
					if (Copyright_LorriVik_g3806._g3830(currentLine, 0, _g3919._g3928, false, false, true))
					{
						if (intParameterCount == 0)
						{
							withInitializersAllowed = false;
						}
					}
					else
					{
						intParameterCount++;
						_g4987._g4604._g164(ref currentLine, true);
						_g4603._g4604._g164(ref currentLine, true);
						
						
						// A "_g3927 _g3992 = v" line without commas is reduced to a plain case
						// with value v before the values are read.
						if (currentLine.IndexOf('=') > -1 && _g933._g937(currentLine, _g3919._g3927 + " " + _g3919._g3992 + " =") && currentLine.IndexOf(',') == -1)
						{
							currentLine = Copyright_LorriVik_g3806._g3848(currentLine, " " + _g3919._g3992 + " = ", " ", false, false, true);
							currentLine = Copyright_LorriVik_g3806._g3848(currentLine, " " + _g3919._g3992 + " =", " ", false, false, true);
						}
						
						if (!requiresIfChain)
						{
							string lineRemainder;
							Copyright_LorriVik_g281._g288(ref currentLine, out lineRemainder);
							
							int indexToIn = Copyright_LorriVik_g3806._g3853(currentLine, _g3919._g3927, 0, true);
							// Values after the _g3927 keyword are split on ','. A literal keeps
							// initializers unless the selector is String or Object and _g2918
							// rejects it. A value that _g3836 matches disables initializers under
							// App._g20, and also forces a chain under App._g19. Other non-literal
							// values force a chain and stop this line.
							string[] caseValues = Copyright_LorriVik_g3806.Copyright_LorriVik_g3851(_g3148._g3222(currentLine.Substring(indexToIn + _g3919._g3927.Length).Trim()), ',', true);
							foreach (string caseValue in caseValues)
							{
								string caseValueTrimmed = caseValue.Trim();
								
								if (App._g20)
								{
									if (Copyright_LorriVik_g3806.Copyright_LorriVik_g3836(caseValueTrimmed))
									{
										withInitializersAllowed = false;
										break;
									}
								}
								else if (App._g19 && Copyright_LorriVik_g3806.Copyright_LorriVik_g3836(caseValueTrimmed))
								{
									requiresIfChain = true;
									withInitializersAllowed = false;
									break;
								}
								
								if (_g3148._g3174(caseValueTrimmed))
								{
									if (typeIsPrimitiveStringOrObject && !_g2914._g2918(caseValueTrimmed))
									{
										withInitializersAllowed = false;
									}
								}
								else
								{
									if (_g2653._g2658(caseValueTrimmed))
									{
										string varTypeName;
										string genericSpecification;
										string variableNameAndTypeLessArrayBrackets;
										
										// An identifier that _g156 cannot resolve is passed over
										// without forcing a chain. A resolved one forces it, like
										// any other non-literal.
										if (!_g3382.Copyright_LorriVik_g156(caseValueTrimmed, out varTypeName, out genericSpecification, out variableNameAndTypeLessArrayBrackets, false, false))
										{
											continue;
										}
										
										requiresIfChain = true;
										withInitializersAllowed = false;
										break;
									}
									
									requiresIfChain = true;
									withInitializersAllowed = false;
									break;
								}
								
							}
						}
					}
				}
				else if (!hasDuplicateCase && Copyright_LorriVik_g3806._g3830(currentLine, 0, _g3919._g3939, false, false, true))
				{
					// Declaration-keyword lines directly inside this Select are checked for
					// repeated names. Under App._g7 or App._g20 a name seen twice sets
					// hasDuplicateCase. Under App._g19 the first such line sets it. Once it is
					// set, these lines are no longer checked.
					if (App._g7 || App._g20)
					{
						int keywordIndex = Copyright_LorriVik_g3806._g3852(currentLine, _g3919._g3939, 0, false, true);
						string variableName = _g2653._g2663(currentLine, keywordIndex + _g3919._g3939.Length);
						
						if (seenNames == null)
						{
							seenNames = new List<string>();
						}
						
						if (seenNames.Contains(variableName))
						{
							hasDuplicateCase = true;
						}
						else
						{
							seenNames.Add(variableName);
						}
					}
					else if (App._g19)
					{
						hasDuplicateCase = true;
					}
				}
			}
		}
		
		/// <summary>
		/// Both ".Init" and "Page_Init" must appear somewhere in the line.
		/// </summary>
		public static bool IsPageInitEvent(string line)
		{
			return Copyright_LorriVik_g3806._g3852(line, ".Init", 0, false, false) > -1 && Copyright_LorriVik_g3806._g3852(line, "Page_Init", 0, false, false) > -1;
		}
		
		/// <summary>
		/// This and the following Is tests each look for one keyword plus a space anywhere in the
		/// line, so the keyword need not come first. They do not parse the line; AnalyzeLine's
		/// order settles overlaps.
		/// </summary>
		public static bool IsClassHeader(string line)
		{
			if (Copyright_LorriVik_g3806._g3853(line, _g3919._g3930 + " ", 0, true) > -1)
			{
				return true;
			}
			
			return false;
		}
		
		public static bool IsModuleHeader(string line)
		{
			if (Copyright_LorriVik_g3806._g3853(line, _g3919._g3999 + " ", 0, true) > -1)
			{
				return true;
			}
			
			return false;
		}
		
		public static bool IsStructureHeader(string line)
		{
			if (Copyright_LorriVik_g3806._g3853(line, _g3919.Copyright_LorriVik_g4036 + " ", 0, true) > -1)
			{
				return true;
			}
			
			return false;
		}
		
		public static bool IsEnumHeader(string line)
		{
			if (Copyright_LorriVik_g3806._g3853(line, _g3919.Copyright_LorriVik_g3966 + " ", 0, true) > -1)
			{
				return true;
			}
			
			return false;
		}
		
		public static bool IsInterfaceHeader(string line)
		{
			if (Copyright_LorriVik_g3806._g3853(line, _g3919.Copyright_LorriVik_g3991 + " ", 0, true) > -1)
			{
				return true;
			}
			
			return false;
		}
		
		public static bool IsOverridable(string line)
		{
			if (Copyright_LorriVik_g3806._g3853(line, _g3919._g3937 + " ", 0, true) > -1)
			{
				return true;
			}
			
			return false;
		}
		
		public static bool IsPropertyDeclaration(string line)
		{
			if (Copyright_LorriVik_g3806._g3853(line, _g3919.Copyright_LorriVik_g4021 + " ", 0, true) > -1)
			{
				return true;
			}
			
			return false;
		}
		
		public static bool IsFunctionDeclaration(string line)
		{
			if (Copyright_LorriVik_g3806._g3853(line, _g3919._g3983 + " ", 0, true) > -1)
			{
				return true;
			}
			
			return false;
		}
		
		public static bool IsEventDeclaration(string line)
		{
			if (Copyright_LorriVik_g3806._g3853(line, _g3919._g3968 + " ", 0, true) > -1)
			{
				return true;
			}
			
			return false;
		}
		
		public static bool IsCustomEvent(string line)
		{
			if (Copyright_LorriVik_g3806._g3853(line, _g3919.Copyright_LorriVik_g3936 + " ", 0, true) > -1)
			{
				return true;
			}
			
			return false;
		}
		
		public static bool IsOperatorDeclaration(string line)
		{
			if (Copyright_LorriVik_g3806._g3853(line, _g3919.Copyright_LorriVik_g4011 + " ", 0, true) > -1)
			{
				return true;
			}
			
			return false;
		}
		
		/// <summary>
		/// AnalyzeLine tests this first, so a line containing this keyword is never returned as
		/// MethodHeader even when it also has a method keyword.
		/// </summary>
		private static bool IsAbstractMethodHeader(string line)
		{
			if (Copyright_LorriVik_g3806._g3853(line, _g3919.Copyright_LorriVik_g4001 + " ", 0, true) > -1)
			{
				return true;
			}
			
			return false;
		}
		
		public static bool IsDelegateDeclaration(string line)
		{
			if (Copyright_LorriVik_g3806._g3853(line, _g3919._g3938 + " ", 0, true) > -1)
			{
				return true;
			}
			
			return false;
		}
		
		/// <summary>
		/// For a keyword of length k found at index p, reading starts at p + k + 1, just past the
		/// single space after it. GetInterfaceName, GetClassName, GetModuleName and GetEnumName use
		/// the same offset.
		/// </summary>
		public static string GetStructureName(string line)
		{
			int indexStructure = Copyright_LorriVik_g3806._g3853(line, _g3919.Copyright_LorriVik_g4036, 0, true) + _g3919.Copyright_LorriVik_g4036.Length + 1;
			return _g2653._g2662(line, indexStructure);
		}
		
		public static string GetInterfaceName(string line)
		{
			int indexInterface = Copyright_LorriVik_g3806._g3853(line, _g3919.Copyright_LorriVik_g3991, 0, true) + _g3919.Copyright_LorriVik_g3991.Length + 1;
			return _g2653._g2662(line, indexInterface);
		}
		
		/// <summary>
		/// Drops a leading angle-bracket block, then finds where the name ends: at the first '(',
		/// else at a " _g3985" or " _g3987" clause. A _g3924 keyword before that point wins. The
		/// word ending just before the chosen point is returned, so "Property Name As String" ends
		/// at the keyword.
		/// </summary>
		public static string GetMethodName(string line)
		{
			if (Copyright_LorriVik_g3806._g3830(line, 0, '<', true))
			{
				int openingAngleBracket = line.IndexOf('<');
				int closingAngleBracket = _g382.Copyright_LorriVik_g411(line, openingAngleBracket);
				
				if (closingAngleBracket > -1)
				{
					line = line.Substring(closingAngleBracket + 1);
				}
			}
			
			
			int indexParen2;
			int indexEnd;
			
			indexParen2 = line.IndexOf('(');
			
			if (indexParen2 > -1)
			{
				indexEnd = indexParen2;
				
				// A '>' just before '(' means an angle-bracket type list sits between the name and
				// '('. _g413 finds where it starts, and an unmatched list returns "".
				if (Copyright_LorriVik_g3806._g3870(line, indexParen2 - 1) == '>')
				{
					int angleBracketClose = line.LastIndexOf('>', indexParen2);
					indexEnd = _g382._g413(line, angleBracketClose);
					
					if (indexEnd == -1)
					{
						return "";
					}
				}
			}
			else
			{
				
				// Without '(' the name may be followed by an event or interface clause, which
				// marks its end instead.
				int indexHandles = Copyright_LorriVik_g3806._g3853(line, " " + _g3919._g3985, 0, true);
				
				if (indexHandles > -1)
				{
					indexEnd = indexHandles;
				}
				else
				{
					int indexImplements = Copyright_LorriVik_g3806._g3853(line, " " + _g3919._g3987, 0, true);
					
					if (indexImplements > -1)
					{
						indexEnd = indexImplements;
					}
					else
					{
						indexEnd = -1;
					}
				}
				
			}
		
			int indexAs = Copyright_LorriVik_g3806._g3853(line, _g3919._g3924, 0, true);
			
			if (indexAs > -1)
			{
				if (indexEnd == -1 || indexEnd > indexAs)
				{
					return _g2653._g2659(line, indexAs - 1);
				}
			}
			
			
			if (indexEnd == -1)
			{
				return _g2653._g2659(line, line.Length - 1);
			}
			else
			{
				return _g2653._g2659(line, indexEnd - 1);
			}
		}
		
		/// <summary>
		/// True when ')' sits right before the _g3924 keyword (an array declarator) or the type
		/// after it has array text. Otherwise a type object is built from the type, generic and
		/// array parts, and its flag decides. An empty type part gives false.
		/// </summary>
		public static bool HasTypeSuffix(string line)
		{
			int indexAs = Copyright_LorriVik_g3806._g3853(line, _g3919._g3924, 0, true);
			if (indexAs > -1)
			{
				if (Copyright_LorriVik_g3806._g3870(line, indexAs - 1) == ')')
				{
					return true;
				}
				
				string genericOrBlankAfterAs = _g3148._g3214(line, indexAs + _g3919._g3924.Length, Copyright_LorriVik_g3146.None).Trim();
				if (genericOrBlankAfterAs.Length == 0)
				{
					return false;
				}
				
				string noParenthesis;
				
				// For a "new T(...)" initializer the constructor arguments are removed unless the
				// group is an "(Of ...)" list. An unmatched ')' gives false.
				if (Copyright_LorriVik_g3806._g3830(genericOrBlankAfterAs, 0, "new ", false, false, true))
				{
					noParenthesis = genericOrBlankAfterAs.Substring("new ".Length);
					if (_g933.Copyright_LorriVik_g936(noParenthesis, ')'))
					{
						int indexOpeningParenthesisSkipGeneric = _g382._g395(noParenthesis, noParenthesis.Length - 1);
						if (indexOpeningParenthesisSkipGeneric == -1)
						{
							return false;
						}
						
						if (!Copyright_LorriVik_g3806._g3830(noParenthesis, indexOpeningParenthesisSkipGeneric, "(Of ", false, false, true))
						{
							noParenthesis = noParenthesis.Substring(0, indexOpeningParenthesisSkipGeneric).TrimEnd();
						}
					}
				}
				else
				{
					noParenthesis = genericOrBlankAfterAs;
				}
				
				string varType;
				string genericAfterVarType;
				string arraysAfterVarType;
				
				_g3148._g3189(noParenthesis, out varType, out genericAfterVarType, out arraysAfterVarType);
				
				if (arraysAfterVarType.Length > 0)
				{
					return true;
				}
				
				string typeAlias = Copyright_LorriVik_g5011._g5015(varType);
				
				return new _g4943(varType, typeAlias, _g2625._g2639(genericAfterVarType), _g3148._g3225(arraysAfterVarType), false, false, false, false, new _g814(), false, false).Copyright_LorriVik_g4971;
			}
			
			return false;
		}
			
		/// <summary>
		/// Uses the last " As" that is not inside round parentheses, then cleans the text after it:
		/// a leading angle block, a property's '=' initializer, a "new" with From, collection
		/// initializer or constructor arguments, and trailing _g3987 or _g3985 clauses are removed.
		/// "Function F(a As Integer) As List(Of String)" returns "List(Of String)". No match gives
		/// "".
		/// </summary>
		public static string GetReturnType(string line, out bool isParenthesized)
		{
			isParenthesized = false;
			int indexAs = line.Length;
			
			// Searches backward from the end. Each match inside parentheses moves the search start
			// one place left of it, until an outer match is found or the search returns -1.
			while ((indexAs = Copyright_LorriVik_g3806.Copyright_LorriVik_g3856(line, " As", indexAs - 1, true)) > -1)
			{
				if (!_g382.Copyright_LorriVik_g401(line, indexAs, _g380.Round))
				{
					break;
				}
			}
			
			if (indexAs > -1)
			{
				string type = line.Substring(indexAs + 2 + _g3919._g3924.Length).Trim();
				
				if (_g933._g935(type, '<'))
				{
					int closingAngleBracket = _g382._g390(type, 0);
					if (closingAngleBracket > -1)
					{
						type = type.Substring(closingAngleBracket + 1).TrimStart();
					}
				}
				
				
				// The '=' cut applies only on lines with the _g4021 keyword, where text after '='
				// is an initializer rather than part of the type.
				int indexProperty = Copyright_LorriVik_g3806._g3853(line, _g3919.Copyright_LorriVik_g4021, 0, true);
				if (indexProperty > -1)
				{
					int indexAssignment = type.IndexOf('=');
					if (indexAssignment > -1)
					{
						type = type.Substring(0, indexAssignment).TrimEnd();
					}
				}
				
				// Only a type starting with "new " has its From part, initializer and constructor
				// arguments removed. An "(Of ...)" group is kept.
				if (_g933._g937(type, "new "))
				{
					type = type.Substring("new ".Length);
					int indexFrom = Copyright_LorriVik_g3806._g3853(type, "From", 0, false);
					
					if (indexFrom > -1)
					{
						type = type.Substring(0, indexFrom).TrimEnd();
					}
					
					int indexCollectionInitializer = Copyright_LorriVik_g3806._g3853(type, _g3919._g4048, 0, true);
					
					if (indexCollectionInitializer > -1)
					{
						type = type.Substring(0, indexCollectionInitializer).TrimEnd();
					}
					
					if (_g933.Copyright_LorriVik_g936(type, ')'))
					{
						int indexOpeningParenthesisSkipGeneric = _g382._g395(type, type.Length - 1);
						
						if (indexOpeningParenthesisSkipGeneric > -1 && !Copyright_LorriVik_g3806._g3830(type, indexOpeningParenthesisSkipGeneric, "(Of ", false, false, true))
						{
							type = type.Substring(0, indexOpeningParenthesisSkipGeneric).TrimEnd();
						}
					}
				}
				
				int indexParen = Copyright_LorriVik_g3806._g3852(type, '(', 0);
				if (indexParen > -1)
				{
					int indexClosingParenthesis = _g382._g410(type, indexParen);
					if (indexClosingParenthesis > -1)
					{
						if (indexClosingParenthesis + 1 < type.Length)
						{
							if (Copyright_LorriVik_g3806._g3830(type, indexClosingParenthesis + 1, _g3919._g4048, true, false, true))
							{
								type = type.Substring(0, indexClosingParenthesis + 1);
							}
						}
					}
				}
				
				int implementsIndex = Copyright_LorriVik_g3806._g3853(type, _g3919._g3987, 0, true);
				if (implementsIndex > -1)
				{
					type = type.Substring(0, implementsIndex).TrimEnd();
				}
				
				int handlesIndex = Copyright_LorriVik_g3806._g3853(type, _g3919._g3985, 0, true);
				if (handlesIndex > -1)
				{
					type = type.Substring(0, handlesIndex).TrimEnd();
				}
				
				
				// The '(' at index 0 must close at the very last character, so "(a)" is
				// parenthesised but "(a)(b)" is not.
				if (_g933._g935(type, '(') && _g933.Copyright_LorriVik_g936(type, ')'))
				{
					if (_g382._g390(type, 0) == type.Length - 1)
					{
						isParenthesized = true;
					}
				}
				
				return type;
			}
			
			return "";
		}
		
		/// <summary>
		/// Returns the word that _g2660 finds before the first '('. A line without '(' gives "".
		/// </summary>
		public static string GetDelegateName(string line)
		{
			int indexParen = line.IndexOf('(');
			
			if (indexParen > -1)
			{
				return _g2653._g2660(line, indexParen - 1);
			}
			
			return "";
		}
		
		/// <summary>
		/// Returns the whole "(Of ...)" group including its closing parenthesis, such as "(Of K,
		/// V)". Returns "" when there is no group or it does not close.
		/// </summary>
		public static string GetGenericParameters(string line)
		{
		
			int indexRequire = Copyright_LorriVik_g3806._g3852(line, "(Of ", 0, false, true);
			if (indexRequire > -1)
			{
				int lastIndexOfParenthesis = _g382._g390(line, indexRequire);
				if (lastIndexOfParenthesis > -1)
				{
					return line.Substring(indexRequire, 1 + lastIndexOfParenthesis - indexRequire);
				}
			}
			
			return "";
		}
		
		/// <summary>
		/// Splits the trimmed text before the first '(' on spaces and returns the word after the
		/// first position (1, 2 or 3) holding _g3983 or _g4037, or word 5 otherwise. Too few words
		/// throws IndexOutOfRangeException, which the per-line catch in AnalyzeSourcePass2 absorbs.
		/// </summary>
		public static string GetDeclareMethodName(string line)
		{
			int parenthesisAfterName = line.Trim().IndexOf('(');
			
			if (parenthesisAfterName > -1)
			{
				string[] splitLine = Copyright_LorriVik_g3806.Copyright_LorriVik_g3851(line.Trim().Substring(0, parenthesisAfterName), ' ', false);
				
				if (splitLine[1] == _g3919._g3983 || splitLine[1] == _g3919._g4037)
				{
					return splitLine[2];
				}
				else if (splitLine[2] == _g3919._g3983 || splitLine[2] == _g3919._g4037)
				{
					return splitLine[3];
				}
				else if (splitLine[3] == _g3919._g3983 || splitLine[3] == _g3919._g4037)
				{
					return splitLine[4];
				}
				else
				{
					return splitLine[5];
				}

			}
		
			return "";
		}
		
		/// <summary>
		/// Both keywords are searched from the "Declare" index, so _g3983 or _g4037 appearing only
		/// before it does not count.
		/// </summary>
		private static bool IsDeclareStatement(string line)
		{
			
			int indexToDeclare = Copyright_LorriVik_g3806._g3853(line, "Declare", 0, true);
			
			if (indexToDeclare > -1)
			{
				if (Copyright_LorriVik_g3806._g3853(line, _g3919._g3983, indexToDeclare, true) > -1)
				{
					return true;
				}
				else if (Copyright_LorriVik_g3806._g3853(line, _g3919._g4037, indexToDeclare, true) > -1)
				{
					return true;
				}
			}
			
			return false;
		}
		
		/// <summary>
		/// Each of the four keywords must be present, be followed by a space, and not be directly
		/// followed by _g3924. A keyword immediately followed by _g3924 is read as a name, not as a
		/// header.
		/// </summary>
		public static bool IsMethodHeader(string line)
		{
			if (_g933._g942(line, _g3919._g3983) > -1 && Copyright_LorriVik_g3806._g3853(line, _g3919._g3983 + " ", 0, true) > -1 && Copyright_LorriVik_g3806._g3853(line, _g3919._g3983 + " " + _g3919._g3924, 0, true) == -1)
			{
				return true;
			}
			else if (_g933._g942(line, _g3919._g4037) > -1 && Copyright_LorriVik_g3806._g3853(line, _g3919._g4037 + " ", 0, true) > -1 && Copyright_LorriVik_g3806._g3853(line, _g3919._g4037 + " " + _g3919._g3924, 0, true) == -1)
			{
				return true;
			}
			else if (_g933._g942(line, _g3919.Copyright_LorriVik_g4021) > -1 && Copyright_LorriVik_g3806._g3853(line, _g3919.Copyright_LorriVik_g4021 + " ", 0, true) > -1 && Copyright_LorriVik_g3806._g3853(line, _g3919.Copyright_LorriVik_g4021 + " " + _g3919._g3924, 0, true) == -1)
			{
				return true;
			}
			else if (_g933._g942(line, _g3919.Copyright_LorriVik_g4011) > -1 && Copyright_LorriVik_g3806._g3853(line, _g3919.Copyright_LorriVik_g4011 + " ", 0, true) > -1 && Copyright_LorriVik_g3806._g3853(line, _g3919.Copyright_LorriVik_g4011 + " " + _g3919._g3924, 0, true) == -1)
			{
				return true;
			}
			
			return false;
		}
		
		/// <summary>
		/// Accepts the bare _g4031 line, forms with a parameter list, and the listed
		/// access-prefixed forms. The keyword appearing elsewhere in a statement does not qualify.
		/// </summary>
		public static bool IsSetterBlock(string line)
		{
			if (_g933._g942(line, _g3919.Copyright_LorriVik_g4031) > -1)
			{
				if (line == _g3919.Copyright_LorriVik_g4031 || _g933._g937(line, _g3919.Copyright_LorriVik_g4031 + "(") || _g933._g937(line, _g3919.Copyright_LorriVik_g4031 + " (") || Copyright_LorriVik_g3806._g3830(line, 0, _g3919._g4020 + " " + _g3919.Copyright_LorriVik_g4031, false, false, true) || Copyright_LorriVik_g3806._g3830(line, 0, _g3919._g3982 + " " + _g3919.Copyright_LorriVik_g4031, false, false, true) || Copyright_LorriVik_g3806._g3830(line, 0, _g3919._g4022 + " " + _g3919.Copyright_LorriVik_g4031, false, false, true) || Copyright_LorriVik_g3806._g3830(line, 0, _g3919._g4022 + " " + _g3919._g3982 + " " + _g3919.Copyright_LorriVik_g4031, false, false, true) || Copyright_LorriVik_g3806._g3830(line, 0, _g3919._g4020 + " " + _g3919._g4022 + " " + _g3919.Copyright_LorriVik_g4031, false, false, true))
				{
					return true;
				}
			}
			
			return false;
		}
		
		/// <summary>
		/// Same pattern as IsSetterBlock for _g3984, without parameter-list forms.
		/// </summary>
		public static bool IsGetterBlock(string line)
		{
			if (_g933._g942(line, _g3919._g3984) > -1)
			{
				if (line == _g3919._g3984 || Copyright_LorriVik_g3806._g3830(line, 0, _g3919._g4020 + " " + _g3919._g3984, false, false, true) || Copyright_LorriVik_g3806._g3830(line, 0, _g3919._g3982 + " " + _g3919._g3984, false, false, true) || Copyright_LorriVik_g3806._g3830(line, 0, _g3919._g4022 + " " + _g3919._g3984, false, false, true) || Copyright_LorriVik_g3806._g3830(line, 0, _g3919._g4022 + " " + _g3919._g3982 + " " + _g3919._g3984, false, false, true) || Copyright_LorriVik_g3806._g3830(line, 0, _g3919._g4020 + " " + _g3919._g4022 + " " + _g3919._g3984, false, false, true))
				{
					return true;
				}
			}
			
			return false;
		}
		
		/// <summary>
		/// Checks each occurrence of memberName and returns true at the first that reads as a use.
		/// Any occurrence after AddressOf makes the answer false. After '(' it counts only when the
		/// preceding text equals one of two keyword constants; '(' and '[' occurrences are
		/// otherwise skipped. An occurrence at the end of the line counts unless " As" or " As new"
		/// precedes it.
		/// </summary>
		public static bool IsMemberReference(string line, string memberName, bool findPattern)
		{
			if (findPattern)
			{
				if (Copyright_LorriVik_g3806._g3853(line, "from", 0, false) > -1 || Copyright_LorriVik_g3806._g3853(line, "aggregate", 0, false) > -1)
				{
					return false;  // LINQ query expression
				}
			}
			
			// Starting at -1 makes the first search begin at index 0. Each later search starts one
			// past the previous hit.
			int indexProperty = -1;
			
			while ((indexProperty = Copyright_LorriVik_g3806._g3853(line, memberName, indexProperty + 1, false)) > -1)
			{
				// An occurrence that is an AddressOf target ends the whole check with false, even
				// if other occurrences would count.
				if (Copyright_LorriVik_g3806.Copyright_LorriVik_g3831(line, indexProperty - 1, "AddressOf", true, false, true))
				{
					return false;
				}
				
				int indexEndOfProperty = indexProperty + memberName.Length;
				
				if (line.Length > indexEndOfProperty)
				{
					
					char characterAhead = Copyright_LorriVik_g3806._g3868(line, indexProperty + memberName.Length);
					
					if (characterAhead == '(')
					{
						string lineOutboundCondition = line.Substring(0, indexProperty).Trim();
						
						if (lineOutboundCondition == _g3919.Copyright_LorriVik_g4026 || lineOutboundCondition == _g3919._g4027)
						{
							return true;
						}
					}
					
					switch (characterAhead)
					{
						case '(':
						case '[':
							continue;
					}
					
					// Member access with '.', positions rejected by _g4516, and NameOf( arguments
					// are not uses. The preceding word then excludes new, return, Of and three
					// keyword constants, all of which put the name in a type or declaration
					// position.
					if (characterAhead != '.' && !_g4485.Copyright_LorriVik_g4516(line, memberName, indexProperty) && !Copyright_LorriVik_g3806.Copyright_LorriVik_g3831(line, indexProperty - 1, "NameOf(", true, false, false))
					{
						string wordPriorToKeyword = _g2653._g2659(line, indexProperty - 1);
						
						if (!(indexProperty > 0 && (wordPriorToKeyword == "new" || wordPriorToKeyword == "return" || wordPriorToKeyword == "Of" || wordPriorToKeyword == _g3919._g3924 || wordPriorToKeyword == _g3919._g3992 || wordPriorToKeyword == _g3919._g3993)))
						{
							return true;
						}
					}
				}
				else
				{
					// At the end of the line, a trailing " As" or " As new" before the name means
					// it is a type name.
					string assignmentLineNoEndingKeyword = line.Substring(0, indexProperty).Trim();
					if (_g933._g939(assignmentLineNoEndingKeyword, " As") || _g933._g939(assignmentLineNoEndingKeyword, " As new"))
					{
						return false;
					}
					
					return true;
				}
			}
			
			return false;
		}
		
		/// <summary>
		/// True when the line starts with memberName and its _g934 form continues with "=" or one
		/// of +=, -=, /=, *=, &amp;=. A line with no '=' is false at once. For a member total, "x =
		/// total" is false because the line does not start with the name.
		/// </summary>
		public static bool IsFieldAssignment(string line, string memberName)
		{
			if (line.IndexOf('=') == -1)
			{
				return false;
			}
			
			if (Copyright_LorriVik_g3806._g3830(line, 0, memberName, true, false, false))
			{
				string lineTrimmed = _g933._g934(line);
				if (Copyright_LorriVik_g3806._g3830(lineTrimmed, 0, memberName + "=", false, false, false) || Copyright_LorriVik_g3806._g3830(lineTrimmed, 0, memberName + "+=", false, false, false) || Copyright_LorriVik_g3806._g3830(lineTrimmed, 0, memberName + "-=", false, false, false) || Copyright_LorriVik_g3806._g3830(lineTrimmed, 0, memberName + "/=", false, false, false) || Copyright_LorriVik_g3806._g3830(lineTrimmed, 0, memberName + "*=", false, false, false) || Copyright_LorriVik_g3806._g3830(lineTrimmed, 0, memberName + "&=", false, false, false))
				{
					return true;
				}
			}
			
			return false;
		}
		
		public static bool ContainsParameterKeyword(string line)
		{
			return Copyright_LorriVik_g3806._g3853(line, _g3919._g4033, 0, true) > -1;
		}
		
		/// <summary>
		/// An unqualified "Collection" counts only when _g3483 does not equate it with
		/// System.Collections.ObjectModel.Collection and no registered type has that name.
		/// Qualified names in the set always count.
		/// </summary>
		public static bool IsVbCollection(string typeName)
		{
			if (_collectionTypeNames.Contains(typeName))
			{
				if (typeName.IndexOf('.') == -1 && Copyright_LorriVik_g3806._g3829(typeName, "Collection"))
				{
					if (_g3382._g3483("Collection", "System.Collections.ObjectModel.Collection"))
					{
						return false;
					}
					
					if (_g4987._g4604._g3079("Collection"))
					{
						return false;
					}
					
					return true;
				}
				
				return true;
			}
			
			return false;
		}
		
		/// <summary>
		/// Finds the last '#' at or before position and the next '#' after it. The position is
		/// inside a date literal when IsDateLiteralText accepts the text between them.
		/// </summary>
		public static bool IsInDateLiteral(string line, int position)
		{
			int openingPound = line.LastIndexOf('#', position);
			if (openingPound > -1)
			{
				int closingPound = line.IndexOf('#', openingPound + 1);
				if (closingPound > openingPound)
				{
					if (IsDateLiteralText(line.Substring(openingPound + 1, closingPound - openingPound - 1)))
					{
						return true;
					}	
				}
			}
			
			return false;
		}
		
		/// <summary>
		/// The text qualifies when _g3840 reports false against the set of digits, space, '-', '/',
		/// ':' and the letters a, p and m in either case.
		/// </summary>
		public static bool IsDateLiteralText(string text)
		{
			return !Copyright_LorriVik_g3806._g3840(text, "0123456789 -/:aApPmM");
		}
		
		/// <summary>
		/// Handles two forms. Without an As clause before '(', the name runs from after the event
		/// keyword to '(' or the end, and the handler type is name + "EventHandler", so Clicked
		/// gives ClickedEventHandler. With As, the name is the word before it, declaredType is the
		/// word after it, and a directly following "(Of ...)" becomes genericParams.
		/// </summary>
		public static void ParseEventDeclaration(string line, out string eventName, out string eventHandlerType, out string declaredType, out string genericParams)
		{
			int openingParenthesis = line.IndexOf('(');
			int indexAs = Copyright_LorriVik_g3806._g3853(line, _g3919._g3924, 0, true);
			
			// An As that appears after '(' belongs to a parameter, so the line is treated as
			// having no declared type.
			if (openingParenthesis > -1 && indexAs > openingParenthesis)
			{
				indexAs = -1;
			}
			
			int startingPos;
			if (indexAs == -1)
			{
				startingPos = Copyright_LorriVik_g3806._g3853(line, _g3919._g3968, 0, true) + _g3919._g3968.Length + 1;
				if (openingParenthesis == -1)
				{
					eventName = line.Substring(startingPos).Trim();
				}
				else
				{
					eventName = line.Substring(startingPos, openingParenthesis - startingPos).Trim();
				}
				
				eventHandlerType = eventName + "EventHandler";
				declaredType = "";
				genericParams = "";
				return;
			} 
			
			eventHandlerType = "";
			
			int variableNameStart = indexAs + _g3919._g3924.Length;
			declaredType = _g2653._g2663(line, variableNameStart);
			eventName = _g2653._g2659(line, indexAs - 1).Trim();
			
			// The search for the type starts after the keyword, so a name that also occurs earlier
			// in the line is not matched.
			int indexOfMethodName = _g933._g942(line, declaredType, variableNameStart) + declaredType.Length;
			if (indexOfMethodName < line.Length && Copyright_LorriVik_g3806._g3830(line, indexOfMethodName, "(Of ", true, false, true))
			{
				int parenthesisForGeneric = line.IndexOf('(', indexOfMethodName);
				int closingParenthesis = _g382._g390(line, parenthesisForGeneric);
				genericParams = line.Substring(parenthesisForGeneric, 1 + closingParenthesis - parenthesisForGeneric);
			}
			else
			{
				genericParams = "";
			}
		
		}
		
		/// <summary>
		/// Matches _g4037 followed by " new" anywhere in the line.
		/// </summary>
		public static bool IsConstructorDeclaration(string line)
		{
			return Copyright_LorriVik_g3806._g3853(line, _g3919._g4037  + " new", 0, true) > -1;
		}
		
		/// <summary>
		/// Reads the word after the keyword and one space. Returns "" when a _g3924 keyword appears
		/// after the keyword but before the _g3989 text.
		/// </summary>
		public static string GetClassNameFromLine(string line)
		{
			int indexClass = Copyright_LorriVik_g3806._g3852(line, _g3919.Copyright_LorriVik_g3981 + " ", 0, false, true);
			string className = _g2653._g2662(line, indexClass + (_g3919.Copyright_LorriVik_g3981 + " ").Length);
			
			int indexGenericStart = Copyright_LorriVik_g3806._g3853(line, _g3919._g3989, indexClass, true);
			int indexParenthesis = Copyright_LorriVik_g3806._g3853(line, _g3919._g3924, indexClass, true);
			
			if (indexParenthesis > indexClass && indexParenthesis < indexGenericStart)
			{
				return "";
			}
			
			return className;
		}

		/// <summary>
		/// Checks leading modifiers in a fixed order and returns the two-word text for _g4020
		/// _g4022 and _g4022 _g3982. Any further words are ignored. "" means no modifier, which
		/// AnalyzeSourcePass1 treats as no declaration and AnalyzeLine as not a field.
		/// </summary>
		public static string GetAccessModifier(string line)
		{
			string trimmedLine = line.TrimStart();
			
			if (Copyright_LorriVik_g3806._g3830(trimmedLine, 0, _g3919._g4023, false, false, true))
			{
				return _g3919._g4023;
			}
			else if (Copyright_LorriVik_g3806._g3830(trimmedLine, 0, _g3919._g4020, false, false, true))
			{
				if (Copyright_LorriVik_g3806._g3830(trimmedLine, 0, _g3919._g4020 + " " + _g3919._g4022, false, false, true))
				{
					return _g3919._g4020 + " " + _g3919._g4022;
				}
				
				return _g3919._g4020;
			}
			else if (Copyright_LorriVik_g3806._g3830(trimmedLine, 0, _g3919._g3982, false, false, true))
			{
				return _g3919._g3982;
			}
			else if (Copyright_LorriVik_g3806._g3830(trimmedLine, 0, _g3919._g4022, false, false, true))
			{
				if (Copyright_LorriVik_g3806._g3830(trimmedLine, 0, _g3919._g4022 + " " + _g3919._g3982, false, false, true))
				{
					return _g3919._g4022 + " " + _g3919._g3982;
				}
				
				return _g3919._g4022;
			}
			
			return "";
		}
		
		/// <summary>
		/// True for the five kinds that declare callable members, including AutomaticProperty and
		/// Declare statements.
		/// </summary>
		public static bool IsMethodStatement(_g4374 statementType)
		{
			switch (statementType)
			{
				case _g4374.AbstractMethodHeader:
				case _g4374.DelegateDeclaration:
				case _g4374.OlderStyleAPIDeclaration:
				case _g4374.MethodHeader:
				case _g4374.AutomaticProperty:
					
					return true;
					
			}
			return false;
		}
		
		/// <summary>
		/// EnumHeader is not included, matching pass 2, where enum headers never call _g899.
		/// </summary>
		public static bool IsTypeHeaderStatement(_g4374 statementType)
		{
			switch (statementType)
			{
				case _g4374.ClassHeader:
				case _g4374.ModuleHeader:
				case _g4374.StructureHeader:
				case _g4374.InterfaceHeader:
					
					return true;
			}
			return false;
		}
		
		public static string GetClassName(string line)
		{
			int indexClass = Copyright_LorriVik_g3806._g3853(line, _g3919._g3930, 0, true) + _g3919._g3930.Length + 1;
			return _g2653._g2662(line, indexClass);
		}
		
		public static string GetModuleName(string line)
		{
		
			int indexModule = Copyright_LorriVik_g3806._g3853(line, _g3919._g3999, 0, true) + _g3919._g3999.Length + 1;
			return _g2653._g2662(line, indexModule);
		}
		
		/// <summary>
		/// Searches from the line after lineIndex for the _g3929 keyword plus the name, also
		/// passing the form followed by " As".
		/// </summary>
		public static bool HasLocalDeclaration(string name, List<string> sourceLines, int lineIndex)
		{
			int foundIndex;
			return _g4485.Copyright_LorriVik_g541(sourceLines, _g3919._g3929 + " " + name, _g418.Local, lineIndex + 1, false, true, out foundIndex, _g3919._g3929 + " " + name + " As");
		}
		
		/// <summary>
		/// Same search as HasLocalDeclaration, but for the class keyword plus the name and without
		/// the As variant.
		/// </summary>
		public static bool HasMemberDeclaration(string name, List<string> sourceLines, int lineIndex)
		{
			int foundIndex;
			return _g4485.Copyright_LorriVik_g541(sourceLines, _g3919.Copyright_LorriVik_g3981 + " " + name, _g418.Local, lineIndex + 1, false, false, out foundIndex, "");
		}
		
		public static string GetEnumName(string line)
		{
			int indexEnum = Copyright_LorriVik_g3806._g3853(line, _g3919.Copyright_LorriVik_g3966, 0, true) + _g3919.Copyright_LorriVik_g3966.Length + 1;
			return _g2653._g2662(line, indexEnum);
		}
		
		/// <summary>
		/// Handles a line that starts with name(...) followed by an assignment operator, returning
		/// the operator and the trimmed text after it. For "arr(i) += 5" the operator is "+=" and
		/// the value is "5". A line without '=' is false at once.
		/// </summary>
		public static bool TryGetIndexedAssignment(string line, string name, int nameIndex, out string assignedValue, out string assignmentOperator)
		{
			assignedValue = "";
			assignmentOperator = "";
			if (line.IndexOf('=') == -1)
			{
				return false;
			}
			
			string operatorAfterLeftHandSide = _g3148._g3213(line, nameIndex + name.Length, Copyright_LorriVik_g3146.None);
			
			// The text before the name, after allowing for _g3213's wider match, must be blank, so
			// the name must begin the statement.
			if (line.Substring(0, nameIndex - (operatorAfterLeftHandSide.Length - name.Length)).Trim().Length == 0)
			{
				string literal;
				int indexJustAfterLiteral = _g3148._g3187(line, nameIndex, name, out literal);
				
				if (indexJustAfterLiteral == -1)
				{
					return false;
				}
				
				int indexClosingParenthesis = _g382._g390(line, indexJustAfterLiteral);
				if (indexClosingParenthesis > -1)
				{
					string afterParenthesisAndLiteral = line.Substring(indexClosingParenthesis + 1).TrimStart();
					
					// '=' is tested first, then the compound forms. An operator such as "&=" or
					// "^=" leaves the operator empty and the method returns false.
					if (_g933._g935(afterParenthesisAndLiteral, '='))
					{
						assignmentOperator = "=";
					}
					else if (_g933._g937(afterParenthesisAndLiteral, "+="))
					{
						assignmentOperator = "+=";
					}
					else if (_g933._g937(afterParenthesisAndLiteral, "-="))
					{
						assignmentOperator = "-=";
					}
					else if (_g933._g937(afterParenthesisAndLiteral, "*="))
					{
						assignmentOperator = "*=";
					}
					else if (_g933._g937(afterParenthesisAndLiteral, "/="))
					{
						assignmentOperator = "/=";
					}
					
					if (assignmentOperator.Length > 0)
					{
						int indexInitializer = _g933._g942(line, assignmentOperator, indexClosingParenthesis + 1);
						assignedValue = line.Substring(indexInitializer + assignmentOperator.Length).Trim();
						
						return true;
					}
				}
				
			}
			
			return false;
		}
		/// <summary>
		/// Decides whether the occurrence at position is a read. It returns true at once for '#'
		/// lines. It returns false for adjacent comparison, arrow or assignment operators, query
		/// range variables, object-initializer members and lambda arrows. Inside round parentheses
		/// it is a read, except in for/using headers. Finally a return line, or any position other
		/// than assignmentPosition, counts as a read.
		/// </summary>
		public static bool IsPropertyReadUsage(string line, int position, int assignmentPosition)
		{
			// Lines that _g3830 matches with '#' are always treated as reads.
			if (Copyright_LorriVik_g3806._g3830(line, 0, '#', true))
			{
				return true;
			}
			else if (position + 1 < line.Length)
			{
				if (line[position + 1] == '>')
				{
					return false;
				}
				else if (line[position + 1] == '=')
				{
					return false;
				}
				else if (line[position + 1] == '<')
				{
					return false;
				}
			}
			
			if (position - 1 > -1)
			{
				char previousCharacter = line[position - 1];
				
				switch (previousCharacter)
				{
					case '!':
					case '<':
					case '>':
					case '+':
					case '-':
					case '*':
					case '/':
					case '^':
					case '%':
					case ':':
						
						return false;
				}
				
				if (position - 1 == _g933._g942(line, "'='", position - 1))
				{
					return false;
				}
			}
			
			if (Copyright_LorriVik_g3806._g3853(line, "from", 0, false) > -1 || Copyright_LorriVik_g3806._g3853(line, "aggregate", 0, false) > -1)
			{
				if (_g2653._g2663(line, position + 1) == "Group")
				{
					return false;
				}
				
				string word = _g2653._g2660(line, position - 1);
				
				if (word.Length > 0)
				{
					int indexOfWord = _g933._g944(line, word, position);
					
					if (indexOfWord > -1)
					{
						if (Copyright_LorriVik_g3806.Copyright_LorriVik_g3831(line, indexOfWord - 1, ',', true))
						{
							return false;
						}

						string previousWord = _g2653._g2660(line, indexOfWord - 1);
						if (Copyright_LorriVik_g3806._g3829(previousWord, "Let") || Copyright_LorriVik_g3806._g3829(previousWord, "By") || Copyright_LorriVik_g3806._g3829(previousWord, "Select") || Copyright_LorriVik_g3806._g3829(previousWord, "Into"))
						{
							return false;
						}
					}
				}
			}
			
			if (_g382.Copyright_LorriVik_g401(line, position, _g380.Curly))
			{
				string lineOutboundCurly = _g2653._g2660(line, position - 1);
				
				if (lineOutboundCurly.Length > 0 && lineOutboundCurly[0] == '.')
				{
					int indexOfOutboundCurly = _g933._g944(line, lineOutboundCurly, position);
					if (indexOfOutboundCurly > 0)
					{
						char c = Copyright_LorriVik_g3806._g3870(line, indexOfOutboundCurly - 1);
						if (c == '{' || c == ',')
						{
							return false;
						}
						
						if (Copyright_LorriVik_g3806.Copyright_LorriVik_g3831(line, indexOfOutboundCurly - 1, "Key", true, false, false))
						{
							return false;
						}
					}
				}
			}
			
			string lineOutbound = _g2653._g2660(line, position - 1);
			
			if (lineOutbound.Length > 0)
			{
				int indexOfOutbound = _g933._g944(line, lineOutbound, position);
				
				if (App._g20)
				{
					if (Copyright_LorriVik_g3806.Copyright_LorriVik_g3831(line, indexOfOutbound - 1, "->", true, true, true))
					{
						return false;
					}
				}
				else if (Copyright_LorriVik_g3806.Copyright_LorriVik_g3831(line, indexOfOutbound - 1, "=>", true, true, true))
				{
					return false;
				}
			}
			
			if (_g382.Copyright_LorriVik_g401(line, position, _g380.Round))
			{
				// In for and using lines the first parenthesis pair is removed and the position
				// shifted by one, so only nesting inside that header counts. In "for (i = 0; ...)"
				// the i is then outside parentheses and the result is false.
				if (Copyright_LorriVik_g3806._g3830(line, 0, "for", true, false, true) || Copyright_LorriVik_g3806._g3830(line, 0, "using", true, false, true))
				{
					int parenStart = line.IndexOf('(');
					int parenEnd = _g382._g390(line, parenStart);
					
					string sourceModified = line.Remove(parenEnd, 1).Remove(parenStart, 1);
					
					int sourcePosAdjusted = position - 1;
					
					if (!_g382.Copyright_LorriVik_g401(sourceModified, sourcePosAdjusted, _g380.Round))
					{
						return false;
					}
				}
				else
				{
					return true;
				}
			}
			
			// A return statement reads the value even at the assignment position.
			if (Copyright_LorriVik_g3806._g3830(line, 0, "return ", true, false, true))
			{
				return true;
			}
			
			// Only the occurrence at assignmentPosition is treated as a write. Every other
			// position that reaches here is a read.
			if (position != assignmentPosition)
			{
				return true;
			}
			
			return false;
		}
		/// <summary>
		/// Tries three constructor-call forms in order (the base-reference constant + ".New", then
		/// "this.New", then "MyClass.New") and stops at the first found. Only that start is set,
		/// and the others stay -1. Lines without '.' skip all three searches.
		/// </summary>
		public static bool FindSelfReferencingConstructorCall(string line, out int baseReferenceStart, out int thisReferenceStart, out int myClassReferenceStart)
		{
			baseReferenceStart = -1;
			thisReferenceStart = -1;
			myClassReferenceStart = -1;
			
			if (line.IndexOf('.') > -1)
			{
				baseReferenceStart = Copyright_LorriVik_g3806._g3853(line, Copyright_LorriVik_g2726.Copyright_LorriVik_g2766 + ".New", 0, false);
				if (baseReferenceStart > -1)
				{
					return true;
				}
				
				thisReferenceStart = Copyright_LorriVik_g3806._g3853(line, "this.New", 0, false);
				if (thisReferenceStart > -1)
				{
					return true;
				}
				
				myClassReferenceStart = Copyright_LorriVik_g3806._g3853(line, "MyClass.New", 0, false);
				if (myClassReferenceStart > -1)
				{
					return true;
				}
			}
			
			return false;
		}
		/// <summary>
		/// Convenience overload for callers that need only the yes-or-no answer.
		/// </summary>
		public static bool FindSelfReferencingConstructorCall(string line)
		{
			int baseReferenceStart, thisReferenceStart, myClassReferenceStart;
			return FindSelfReferencingConstructorCall(line, out baseReferenceStart, out thisReferenceStart, out myClassReferenceStart);
		}
		/// <summary>
		/// Splits on spaces: word 0 is the variable and word 2 the type, so "conn As Stream" gives
		/// conn and Stream. A single word gets "Object". Two words throw IndexOutOfRangeException.
		/// </summary>
		public static void ParseUsingVariable(string line, out string variableName, out string variableType)
		{
			string[] words = Copyright_LorriVik_g3806.Copyright_LorriVik_g3851(line, ' ', false);
			
			variableName = words[0].Trim();
			
			if (words.Length == 1)
			{
				variableType = "Object";
			}
			else
			{
				variableType = words[2].Trim();
			}
		}

		/// <summary>
		/// Precondition: the trimmed line starts with the _g4003 keyword, as AnalyzeLine checks
		/// before returning NamespaceStatement. That many characters are removed, and the rest is
		/// trimmed.
		/// </summary>
		public static string GetNamespaceName(string line)
		{
			return line.Trim().Substring(_g3919._g4003.Length).Trim();
		}
		
		public static void AnalyzeRefArgument(string line, string argument, out bool isDeclaredVariable, out bool needsTemporary, out bool needsWriteBack, out bool startsWithKeyword, out _g3147 blockType, bool checkEnclosingBlock)
		{
			isDeclaredVariable = false;
			needsTemporary = false;
			needsWriteBack = false;
			startsWithKeyword = false;
			
			blockType = _g3147.NoBlock;
			
			bool isProperty = false;
			bool isFunctionCall = false;
			bool isTrackedVariable = false;
			bool isIndexed = false;
			bool isMe = false;
			bool isBase = false;
			bool isNew = false;
			
			blockType = _g3148.Copyright_LorriVik_g3231(line, checkEnclosingBlock);
			
			// Literals skip all classification and go straight to the final branch.
			bool isLiteral = _g3148._g3174(argument) || _g3148._g3209(argument);
			
			if (!isLiteral)
			{
				if (_g2653._g2658(argument))
				{
					if (argument == "this")
					{
						isMe = true;
					}
					else if (argument == "base")
					{
						isBase = true;
					}
					else
					{
						_g4930 variableTypeProperty = _g4987._g4604._g3144(argument);
						if (variableTypeProperty != null)
						{
							if (variableTypeProperty._g4935)
							{
								isTrackedVariable = true;
							}
						}
						else
						{
							isDeclaredVariable = Copyright_LorriVik_g1421._g1428(argument, out isProperty);
						}
					}
				}
				else if (Copyright_LorriVik_g3806._g3830(argument, 0, "new", false, false, true))
				{
					isNew = true;
				}
				else if (Copyright_LorriVik_g3806._g3830(argument, 0, _g3919._g3920, false, false, true))
				{
					startsWithKeyword = true;
				}
				else if (argument.Length > 0 && argument[argument.Length - 1] == ')')
				{
					// For an argument ending in ')', _g395 finds its '('. At index 0 the whole
					// argument is parenthesised and needs a temporary. Otherwise the text before
					// it decides: ToString and Convert.To are calls, Item is indexing, and
					// anything else is resolved through the two registries, the second only for
					// dotted names.
					int indexLevelParenthesis = _g382._g395(argument, argument.Length - 1);
					
					if (indexLevelParenthesis > -1)
					{
						if (indexLevelParenthesis == 0)
						{
							needsTemporary = true;
						}
						else
						{
							string portionBeforeParenthesis = argument.Substring(0, indexLevelParenthesis);
							
							if (_g933._g939(portionBeforeParenthesis, ".ToString") || (App._g19 && _g933._g939(portionBeforeParenthesis, "->ToString")))
							{
								isFunctionCall = true;
							}
							else if (_g933._g942(portionBeforeParenthesis, "Convert.To") > -1 || (App._g19 && _g933._g942(portionBeforeParenthesis, "Convert::To") > -1))
							{
								isFunctionCall = true;
							}
							else if (_g933._g939(portionBeforeParenthesis, ".Item") || (App._g19 && (_g933._g939(portionBeforeParenthesis, "::Item") || _g933._g939(portionBeforeParenthesis, "->Item"))))
							{
								isIndexed = true;
							}
							else
							{
								if (_g4485._g4488(portionBeforeParenthesis))
								{
									isFunctionCall = true;
								}
								
								bool dummyVariable;
								
								if (!isFunctionCall && !_g4987._g4604._g162(argument, out dummyVariable, out isFunctionCall, out isDeclaredVariable, out isProperty, out isIndexed))
								{
									if (argument.IndexOf('.') > -1)
									{
										_g4603._g4604._g162(argument, out dummyVariable, out isFunctionCall, out isDeclaredVariable, out isProperty, out isIndexed);
									}
								}
							}
						}
					}
				}
				
			}
			
			// Arguments matching none of these flags get no temporary or write-back, apart from
			// the parenthesised case set above.
			if (isLiteral || isDeclaredVariable || isFunctionCall || isTrackedVariable || isIndexed || isMe || isBase || startsWithKeyword || isNew)
			{
				if (blockType == _g3147.DoWhileBlock || blockType == _g3147.SwitchBlock)
				{
					if (isProperty)
					{
						_g2834._g2857(_g2833.ToDo, "In VB, the following line changed the value of the property " + argument + " as a side effect. It will need to be recoded since " + App._g102 + " does not allow passing properties as 'ref' arguments:");
					}
					else if (isIndexed)
					{
						_g2834._g2857(_g2833.ToDo, "In VB, the following line changed the value of the indexed element " + argument + " as a side effect. It will need to be recoded since " + App._g102 + " does not allow passing indexed elements as 'ref' arguments:");
					}
					else
					{
						_g2834._g2857(_g448.PassingConstantFunctionCallAsRefArg);
					}
				}
				else
				{
					needsTemporary = true;
					
					if (!isMe && !isBase)
					{
						needsWriteBack = isProperty || isIndexed;
					}

				}
				
			}
		}
		
		/// <summary>
		/// Follows chained groups: from the '(' at openingParenthesis it moves to each matching ')'
		/// and continues while the next character is '('. For "f(1)(2)" starting at 1 it returns 6.
		/// Returns -1 for -1 input, an unmatched group, or when App._g69 is set.
		/// </summary>
		public static int GetLastClosingParenthesis(string line, int openingParenthesis)
		{
			if (openingParenthesis == -1)
			{
				return -1;
			}
			
			int closingParenthesis = _g382._g390(line, openingParenthesis);
			
			bool foundNextParenthesis = true;
			
			while (foundNextParenthesis)
			{
				
				if (App._g69)
				{
					return -1;
				}
				
				if (closingParenthesis == -1)
				{
					return -1;
				}
				
				if (line.Length > closingParenthesis + 1)
				{
					if (line[closingParenthesis + 1] == '(')
					{
						closingParenthesis = _g382._g390(line, closingParenthesis + 1);
					}
					else
					{
						foundNextParenthesis = false;
					}
				}
				else
				{
					foundNextParenthesis = false;
				}
			}
			
			return closingParenthesis;
		}

		/// <summary>
		/// For array types accepted by _g3489, the element type from the suffix is tested by _g142.
		/// Otherwise the type name itself is tested.
		/// </summary>
		public static bool NeedsValueTypeFixArray(string typeName, string arraySuffix)
		{
			if (arraySuffix.Length > 0 && _g3382._g3489(typeName))
			{
				string typeLessArraySubscripting = _g382._g388(arraySuffix, 0);
				
				return Copyright_LorriVik_g1421._g142(typeLessArraySubscripting);
			}
			
			return Copyright_LorriVik_g1421._g142(typeName);
		}
		
		/// <summary>
		/// Asks the two registries and then _g4288 in turn. DirectCast or CType expressions qualify
		/// when they have exactly two arguments and _g142 accepts the second, so CType(x, Integer)
		/// tests "Integer".
		/// </summary>
		public static bool IsValueTypeExpression(string expression)
		{
			if (_g4987._g4604.Copyright_LorriVik_g161(expression))
			{
				return true;
			}
			else if (_g4603._g4604.Copyright_LorriVik_g161(expression))
			{
				return true;
			}
			else if (Copyright_LorriVik_g4288.Copyright_LorriVik_g161(expression) || Copyright_LorriVik_g4288.Copyright_LorriVik_g146(expression))
			{
				return true;
			}
			else if (_g933._g937(expression, "DirectCast(") || _g933._g937(expression, "CType("))
			{
				int indexOpeningParenthesis = expression.IndexOf('(');
				int indexClosingParenthesis = _g382._g390(expression, indexOpeningParenthesis);
				if (indexClosingParenthesis > -1)
				{
					string castParams = _g382._g388(expression, indexOpeningParenthesis, indexClosingParenthesis);
					if (castParams.Length > 0)
					{
						string[] param = Copyright_LorriVik_g3806.Copyright_LorriVik_g3851(castParams, ',', false);
						if (param.Length == 2)
						{
							if (Copyright_LorriVik_g1421._g142(param[1].Trim()))
							{
								return true;
							}
						}
					}
				}
			}
			
			return false;
		}
		
		/// <summary>
		/// "Await" at awaitIndex counts as the operator when the next character passes _g2654, or
		/// when it is '(' followed by "new " or "From ". So "Await(x)" is false. Text ending right
		/// after the word is false.
		/// </summary>
		public static bool IsAwaitOperator(string line, int awaitIndex)
		{
			int indexAdjacentCharacter = awaitIndex + "Await".Length;
			
			if (indexAdjacentCharacter < line.Length)
			{
				char nextCharacter = Copyright_LorriVik_g3806._g3868(line, indexAdjacentCharacter);
				
				if (nextCharacter == '(')
				{
					int openingParenthesis = line.IndexOf('(', indexAdjacentCharacter);
					if (openingParenthesis + 1 < line.Length)
					{
						if (Copyright_LorriVik_g3806._g3830(line, openingParenthesis + 1, "new ", true, true, true) || Copyright_LorriVik_g3806._g3830(line, openingParenthesis + 1, "From ", true, true, false))
						{
							return true;
						}
					}
					
				}
				else if (_g2653._g2654(nextCharacter))
				{
					return true;
				}
			}
			
			return false;
		}
		public static bool FindNextLineAssignment(List<string> sourceLines, int lineIndex, string name)
		{
			int assignmentLineIndex;
			string assignedValue;
			bool hasCommentBetween;
			return FindNextLineAssignment(sourceLines, lineIndex, name, out assignmentLineIndex, out assignedValue, out hasCommentBetween);
		}
		
		/// <summary>
		/// Takes the next statement, with comments skipped by _g3148, and succeeds only for "name =
		/// value" where value does not mention name. "x = 5" gives "5"; "x = x + 1" and "xy = 5"
		/// fail. hasCommentBetween is true when _g3202 finds an earlier line before that statement.
		/// </summary>
		public static bool FindNextLineAssignment(List<string> sourceLines, int lineIndex, string name, out int assignmentLineIndex, out string assignedValue, out bool hasCommentBetween)
		{
			assignmentLineIndex = -1;
			assignedValue = "";
			hasCommentBetween = false;
			
			// A result of -1 means no further statement, and all out values keep their defaults.
			int indexNextStatementWithoutComment = _g3148.Copyright_LorriVik_g3201(sourceLines, lineIndex + 1);
			
			if (indexNextStatementWithoutComment > -1)
			{
				string nextStatement = sourceLines[indexNextStatementWithoutComment].Trim();
				if (nextStatement.IndexOf('=') == -1)
				{
					return false;
				}
				
				if (_g933._g937(nextStatement, name))
				{
					int nameLength = name.Length;
					if (Copyright_LorriVik_g3806._g3868(nextStatement, nameLength) == '=')
					{
						int equalSign = nextStatement.IndexOf('=', nameLength);
						string remainder = nextStatement.Substring(equalSign + 1);
						string remainderTrimEnd;
						Copyright_LorriVik_g281._g288(ref remainder, out remainderTrimEnd);
	
						if (Copyright_LorriVik_g3806._g3853(remainder, name, 0, false) == -1)
						{
							assignmentLineIndex = indexNextStatementWithoutComment;
							assignedValue = remainder.Trim();
							
							// Compares where _g3202 lands with where the comment-skipping search
							// landed, so a gap means a comment line sits between them.
							hasCommentBetween = _g3148._g3202(sourceLines, lineIndex + 1) < indexNextStatementWithoutComment;
							
							return true;
						}
					}
				}
			}
			
			return false;
		}
		/// <summary>
		/// With '=', typeName becomes the type inferred from the text after the first '=', or
		/// "Integer" when inference gives "". Without '=', typeName is unchanged and equalsIndex is
		/// -1.
		/// </summary>
		public static void GetInitializerType(string line, ref string typeName, out int equalsIndex)
		{
			equalsIndex = line.IndexOf('=');
			if (equalsIndex > -1)
			{
				string initializer = line.Substring(equalsIndex + 1).Trim();
				typeName = _g3382.Copyright_LorriVik_g3091(initializer, true);
				
				if (typeName.Length == 0)
				{
					typeName = "Integer";
				}
			}
		}

		/// <summary>
		/// Returns the index just past the name, any type-parameter list, and a directly following
		/// argument list. "(Of T)" or "&lt;T&gt;" is copied into typeParameters. For "Foo(Of T)(1)"
		/// with the name at 0 the result is 12, and for "Foo(1)" it is 6. skipNameOnly returns only
		/// nameIndex + name.Length.
		/// </summary>
		public static int SkipTypeParameters(string line, string name, int nameIndex, bool skipNameOnly, out string typeParameters)
		{
			typeParameters = "";
			if (skipNameOnly)
			{
				return nameIndex + name.Length;
			}
			
			int followingIndex = nameIndex + name.Length;
			
			if (followingIndex < line.Length)
			{
				char nextCharacter = Copyright_LorriVik_g3806._g3868(line, followingIndex);
				
				if (nextCharacter == '(')
				{
					int indexParenthesis = line.IndexOf('(', followingIndex);
					
					if (Copyright_LorriVik_g3806._g3830(line, indexParenthesis, "(Of ", false, false, true))
					{
						int indexParenthesis2 = _g382._g390(line, indexParenthesis);
						if (indexParenthesis2 == -1)
						{
							return followingIndex;
						}
						
						typeParameters = line.Substring(indexParenthesis, 1 + indexParenthesis2 - indexParenthesis);
						
						if (indexParenthesis2 + 1 < line.Length && Copyright_LorriVik_g3806._g3868(line, indexParenthesis2 + 1) == '(')
						{
							indexParenthesis = line.IndexOf('(', indexParenthesis2 + 1);
						}
						else
						{
							return indexParenthesis2 + 1;
						}
					}
					
					return 1 + _g382._g390(line, indexParenthesis);
				}
				
				if (nextCharacter == '<')
				{
					int indexOpenAngle = line.IndexOf('<', followingIndex);
					int indexCloseAngle = _g382._g412(line, indexOpenAngle);
					if (indexCloseAngle == -1)
					{
						return followingIndex;
					}
					
					typeParameters = line.Substring(indexOpenAngle, 1 + indexCloseAngle - indexOpenAngle);
					
					int indexParenthesis;
					if (indexCloseAngle + 1 < line.Length && Copyright_LorriVik_g3806._g3868(line, indexCloseAngle + 1) == '(')
					{
						indexParenthesis = line.IndexOf('(', indexCloseAngle + 1);
					}
					else
					{
						return indexCloseAngle + 1;
					}

					return 1 + _g382._g390(line, indexParenthesis);
				}
				
				return followingIndex;
			}
			
			return followingIndex;
		}
		/// <summary>
		/// Leading whitespace is removed, but trailing spaces are kept and make the exact map
		/// lookup fail. Source-language lines use the control-flow map and then the getter and
		/// setter tests. Others use the block-end map. _g4375.None means no match.
		/// </summary>
		public static _g4375 GetStatementLocation(string line, bool isSourceLanguage)
		{
			string trimmedLine = line.TrimStart();
			
			if (isSourceLanguage)
			{
				_g4375 statementLocationBegin;
				if (_controlFlowStatements.TryGetValue(trimmedLine, out statementLocationBegin))
				{
					return statementLocationBegin;
				}
				else if (IsGetterBlock(trimmedLine))
				{
					return _g4375.Get;
				}
				else if (IsSetterBlock(trimmedLine))
				{
					return _g4375.Set;
				}
			}
			else
			{
				_g4375 statementLocationEnd;
				if (_blockEndStatements.TryGetValue(trimmedLine, out statementLocationEnd))
				{
					return statementLocationEnd;
				}
			}
			
			return _g4375.None;
		}
		/// <summary>
		/// Converts expression to typeName in the form of the active mode. With App._g7 and a "var"
		/// target, or with Object, the input is returned unchanged and castAdded stays false.
		/// Strings use String.valueOf, System.Convert.ToString or static_cast&lt;std::wstring&gt;
		/// unless the type ends in ']'. App._g20 uses C-style casts, which otherwise follow a
		/// Convert method when one exists.
		/// </summary>
		public static string CastForFunction(string expression, string typeName, _g419 variableType, out bool castAdded)
		{
			castAdded = false;
			if (App._g7 && typeName == "var")
			{
				return expression;
			}
			
			if (variableType == _g419.Object)
			{
				return expression;
			}
			
			castAdded = true;
			
			if (variableType == _g419.String && !_g933.Copyright_LorriVik_g936(typeName, ']'))
			{
				if (App._g20)
				{
					return "String.valueOf(" + expression + ")";
				}
				else if (App._g7)
				{
					return "System.Convert.ToString(" + expression + ")";
				}
				else
				{
					return "static_cast<std::wstring>(" + expression + ")";
				}
			}
			
			if (App._g20) 
			{
				if (_g3148._g3223(expression))
				{
					return "(" + typeName + ")(" + expression + ")";
				}
				else
				{
					return "(" + typeName + ")" + expression;
				}
			}
			
			string castConversionHelperMethod;
			// Types ending in ']' or ')' never get a Convert method, so array and call-like types
			// fall through to a static_cast or a C-style cast.
			if (!_g933.Copyright_LorriVik_g936(typeName, ']') && !_g933.Copyright_LorriVik_g936(typeName, ')'))
			{
				castConversionHelperMethod = GetConversionMethod(variableType);
			}
			else
			{
				castConversionHelperMethod = "";
			}
			
			if (castConversionHelperMethod.Length > 0)
			{
				return castConversionHelperMethod + "(" + expression + ")";
			}
			else if (App._g19)
			{
				return "static_cast<" + typeName + ">(" + expression + ")";
			}
			else if (_g3148._g3223(expression))
			{
				return "(" + typeName + ")(" + expression + ")";
			}
			else
			{
				return "(" + typeName + ")" + expression;
			}
		}
		/// <summary>
		/// Removes the _g3990 keyword and one space, then splits off a trailing "(Of ...)":
		/// "Base(Of T)" gives "Base" and "(Of T)". Without an Of list, the whole remainder,
		/// including any other parentheses, becomes the base name and genericParams is "".
		/// </summary>
		public static void ParseInherits(string line, out string baseTypeName, out string genericParams)
		{
			string inherits = Copyright_LorriVik_g3806._g3848(line.Trim(), _g3919._g3990 + " ", "", false, false, true).Trim();
			
			if (inherits.IndexOf('(') > -1)
			{
				int generic = Copyright_LorriVik_g3806._g3852(inherits, "(Of ", 0, false, true);
				if (generic > -1)
				{
					genericParams = inherits.Substring(generic);
					baseTypeName = inherits.Substring(0, generic).TrimEnd();
					return;
				}
			}
			
			genericParams = "";
			baseTypeName = inherits;
		}
	#endregion
}
