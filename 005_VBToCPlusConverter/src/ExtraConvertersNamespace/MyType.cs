/*
 * Rewrites references to a root module or structure name inside lines of converted source. It
 * wraps a StructClassConverter that replaces statements and, when public member info is available,
 * a ModuleConverter that handles Invoke-style and bare-name references. The constructor must run
 * first, because it fixes the namespace prefix, the module name and which helper converters exist,
 * and every later call reads those. The scope entry points all lead to replaceModule, which scans
 * a line for each occurrence of rootModuleMyTypeName, lets upgradeCommandLine.convertStatement
 * build replacement text and splices it in through replaceModuleCommandLineStatement. That splice
 * can also prefix the name with a namespace or "this" and queue NameSwap entries in the caller's
 * leftToTheSwap list.
 */
using System.Collections.Generic;
using System.Text;

using VBToCPlusConverter;

namespace ExtraConvertersNamespace
{

    internal class MyType : TypeConverterBase
	{

		/// <summary>
		/// Assigned only in the constructor, and only when getPublicMemberInfo returns true; while
		/// it is null, convertNonModuleReference returns false and replaceModule skips its two
		/// trailing ModuleConverter passes.
		/// </summary>
		private readonly ModuleConverter mModuleConverter;

		public VBToCPlusConverter.StructClassConverter mStructClass {get;private set;}
	public ConversionType mModuleOrStructConversionType {get;private set;}
	public string mModule {get;private set;}

		public bool GenerateHelpers {get;private set;}
		public bool IsExperimental {get;private set;}

		public bool UpgradeCodeOnly {get;private set;}

		public bool UseMyTypeHasFlag {get;private set;}
		public bool IsSharedHelperFile {get;private set;}

		public ExtensionMethodConverter ExtensionConverter {get;private set;}

		public MyType(string file, string programText, bool outputConverted, bool upgradeFromVb6, string projectFile, string projectName, string rootNamespace, bool upgradeCodeOnly, bool addUsings, bool experimental, bool filesWithTabsProcessed, bool useMyTypeHasFlag, bool nonPrimaryFilesExist, bool sharedHelperNeeded, bool includeModuleHelper, bool isWinFormsApp, bool convertText, string sourcePath, bool callLegacySupport, bool keepOriginalComments, bool generateHelpers, bool qualifyWithRootNamespace, ConversionType convType, string helperFilesPath, bool isSharedHelperFile, int int32Type, bool includeStructHelpers) : base(file, outputConverted, callLegacySupport, addUsings, upgradeFromVb6, programText, int32Type)
		{
			nonPrimaryClassFilesExist = nonPrimaryFilesExist;

			// The check reads the base RootNamespace property, not the rootNamespace parameter; an
			// empty RootNamespace leaves the prefix empty, whatever qualifyWithRootNamespace says.
			if (RootNamespace.Length > 0)
			{
				if (qualifyWithRootNamespace)
				{
					rootNamespaceWithDot = RootNamespace;
				}
				else
				{
					rootNamespaceWithDot = ProjectOptions.Instance.DefaultRootNamespace;
				}
			}
			else
			{
				rootNamespaceWithDot = "";
			}

			IsExperimental = experimental;
			UseMyTypeHasFlag = useMyTypeHasFlag;
			UpgradeCodeOnly = upgradeCodeOnly;
			IsSharedHelperFile = isSharedHelperFile;
			GenerateHelpers = generateHelpers;

	// mModule is filled from helperFilesPath here, and replaceModuleCommandLineStatement later
	// branches on whether it is empty.
	initModuleOrStructTypes(convType, helperFilesPath);
			mStructClass = new VBToCPlusConverter.StructClassConverter(sourcePath, projectFile, projectName, rootNamespace, sharedHelperNeeded, includeModuleHelper, isWinFormsApp, convertText, new ProjectNames(projectFile, projectName), keepOriginalComments, includeStructHelpers);

			// The out values are assigned whatever the call returns, so debuggerDisplayBrowsable
			// is still usable in the extension-method test below even when no ModuleConverter is
			// built.
			if (mStructClass.getPublicMemberInfo(out bool debuggerDisplayBrowsable, out bool structConstructor, out int numberOfPublicArrays, out int numberOfPublicListsAndCollections, out List<PublicCollectionInfo> publicCollectionNames, out int publicPropertyCounter, out string publicDeclarations))
			{
				mModuleConverter = new ModuleConverter(rootModuleMyTypeName, RootNamespace, projectFile, sourcePath, projectName, rootNamespace, upgradeFromVb6, nonPrimaryFilesExist, false, structConstructor, false, false, false, false, false, false, false, false, numberOfPublicArrays, numberOfPublicListsAndCollections, publicCollectionNames, false, keepOriginalComments, ConversionType.None, mModule, false, false, false);
			}
			// Extension-call tracking is on only for a non-module, non-shared-helper type with no
			// custom operators and at least one public method, with extension methods enabled and
			// not kept as calls; otherwise ExtensionConverter stays null and
			// replaceModuleCommandLineStatement registers nothing.
			if (!isModule && !IsSharedHelperFile && !debuggerDisplayBrowsable && Options.Current.UseExtensionMethods && !Options.Current.KeepExtensionCalls && !mStructClass.HasCustomOperators && mStructClass.HasPublicMethods)
			{

				ExtensionConverter = new ExtensionMethodConverter();
			}
			else
			{
				ExtensionConverter = null;
			}
		}

		public MyType HigherTypeItem
		{
			get
			{
				// A direct cast, so a non-null higher item of another type throws
				// InvalidCastException instead of giving null.
				return (MyType)base.mHigherTypeItem;
			}
		}

		public override bool photonConvertCommentLine(string line, bool checkForFileScopedOnly, out string convertedLine, out string modifiers, out string originalComment, bool checkOnlyLine = false)
		{
			return mStructClass.photonConvertCommentLine(line, checkForFileScopedOnly, out convertedLine, out modifiers, out originalComment, checkOnlyLine);
		}

		public override bool photonUnconvertCommentLine(string line, out string convertedLine, out string convertedComment, out string modifiers, bool checkOnlyLine = false)
		{
			return mStructClass.photonUnconvertCommentLine(line, out convertedLine, out convertedComment, out modifiers, checkOnlyLine);
		}

		public string Module
		{
			get
			{
				return mModule;
			}
		}

		/// <summary>
		/// Called from the constructor; calling it again later changes which NameSwap branches
		/// replaceModuleCommandLineStatement takes for lines converted afterwards.
		/// </summary>
		public void initModuleOrStructTypes(ConversionType convType, string moduleName)
		{
			mModuleOrStructConversionType = convType;
			mModule = moduleName;
		}

		/// <summary>
		/// Returns true after the first conversion that succeeds: a statement rewrite at startParen
		/// is tried first, then an Invoke or bare-name reference through the ModuleConverter. With
		/// an empty RootNamespace it never converts and returns false.
		/// </summary>
		public bool convertUserCodeToLegacySupport(ref string line, ref int startParen, string fileExtension, StringBuilder currentLines, List<string> parameterList, int cursor, bool experimental, List<NameSwap> leftToTheSwap, VBToCPlusConverter.DeclarationTracker.NonStandardDeclarations nonStandardDeclarations)
		{
			if (RootNamespace.Length > 0)
			{
				string fixedLine;
				int replaceStart;
				int replaceEnd;
				if (upgradeCommandLine.convertStatement(line, rootModuleMyTypeName, startParen, ScopeLevel.Global, moduleAsNamespace, rootNamespaceWithDot, mParentTypeName, mTypeIfInMultiFileVersion, out fixedLine, fileExtension, out replaceStart, out replaceEnd, experimental, CodeOrigin.UserCode, mStructClass.TypeContext))
				{
					replaceModuleCommandLineStatement(ref line, fixedLine, ref replaceStart, ref startParen, ref replaceEnd, leftToTheSwap);
					return true;
				}

				if (mModuleConverter != null)
				{

					if (convertNonModuleReference(ref line, ScopeLevel.Global, fileExtension, experimental, currentLines, parameterList, cursor, ref startParen, leftToTheSwap, nonStandardDeclarations))
					{
						return true;
					}
				}
			}

			return false;
		}

		public void convertModuleWithGlobalScope(ref string line, string fileExtension, StringBuilder currentLines, List<string> parameterList, int cursor, bool experimental, ref bool convertNextParen, List<NameSwap> leftToTheSwap, VBToCPlusConverter.DeclarationTracker.NonStandardDeclarations nonStandardDeclarations)
		{
			replaceModule(ref line, ScopeLevel.ClassLevel, currentLines, parameterList, cursor, fileExtension, experimental, ref convertNextParen, leftToTheSwap, nonStandardDeclarations);
		}

		/// <summary>
		/// With moduleAsNamespace the line is handled at class level with fileExtension; otherwise
		/// it is handled at global scope with globalFileExtension, but only when legacy support is
		/// written or non-primary class files exist. If neither holds, the line is left unchanged.
		/// </summary>
		public void convertModuleWithGlobalScope(ref string line, string fileExtension, string globalFileExtension, StringBuilder currentLines, List<string> parameterList, int cursor, bool experimental, ref bool convertNextParen, List<NameSwap> leftToTheSwap, VBToCPlusConverter.DeclarationTracker.NonStandardDeclarations nonStandardDeclarations)
		{
			if (moduleAsNamespace)
			{
				replaceModule(ref line, ScopeLevel.ClassLevel, currentLines, parameterList, cursor, fileExtension, experimental, ref convertNextParen, leftToTheSwap, nonStandardDeclarations);
			}
			else if (mWriteLegacySupport || nonPrimaryClassFilesExist)
			{
				replaceModule(ref line, ScopeLevel.Global, currentLines, parameterList, cursor, globalFileExtension, experimental, ref convertNextParen, leftToTheSwap, nonStandardDeclarations);
			}
		}

		public void convertModuleWithLocalScope(ref string line, string fileExtension, StringBuilder currentLines, List<string> parameterList, int cursor, bool experimental, ref bool convertNextParen, List<NameSwap> leftToTheSwap, VBToCPlusConverter.DeclarationTracker.NonStandardDeclarations nonStandardDeclarations)
		{
			replaceModule(ref line, ScopeLevel.Local, currentLines, parameterList, cursor, fileExtension, experimental, ref convertNextParen, leftToTheSwap, nonStandardDeclarations);
		}

		private bool convertNonModuleReference(ref string line, ScopeLevel scopeLevel, string fileExtension, bool experimental, StringBuilder currentLines, List<string> parameterList, int cursor, ref int startParen, List<NameSwap> leftToTheSwap, VBToCPlusConverter.DeclarationTracker.NonStandardDeclarations nonStandardDeclarations)
		{
			if (mModuleConverter != null)
			{
				int replaceStart;
				int replaceEnd;
				string fixedLine;
				string fixedSuffix;
				// The "Name.Invoke" form is tried before the bare name, and the bare name is tried
				// only when the Invoke form does not convert. A successful match still returns
				// false if endReplaceModule declines it.
				if (upgradeCommandLine.convertInvocation(line, rootModuleMyTypeName + ".Invoke", startParen, scopeLevel, moduleAsNamespace, rootNamespaceWithDot, mParentTypeName, mTypeIfInMultiFileVersion, out fixedLine, out fixedSuffix, fileExtension, out replaceStart, out replaceEnd, mModuleConverter.ModuleContext, false, experimental, CodeOrigin.UserCode, null, false, false))
				{
					bool addLiteralState = false;
					if (mModuleConverter.endReplaceModule(ref line, ref replaceStart, ref startParen, ref replaceEnd, rootModuleMyTypeName + ".Invoke", fixedLine, fixedSuffix, currentLines, parameterList, cursor, ref addLiteralState, true, leftToTheSwap, nonStandardDeclarations))
					{
						return true;
					}
				}
				else if (upgradeCommandLine.convertInvocation(line, rootModuleMyTypeName, startParen, scopeLevel, moduleAsNamespace, rootNamespaceWithDot, mParentTypeName, mTypeIfInMultiFileVersion, out fixedLine, out fixedSuffix, fileExtension, out replaceStart, out replaceEnd, mModuleConverter.ModuleContext, false, experimental, CodeOrigin.UserCode, null, false, false))
				{
					bool addLiteralState2 = false;
					if (mModuleConverter.endReplaceModule(ref line, ref replaceStart, ref startParen, ref replaceEnd, rootModuleMyTypeName, fixedLine, fixedSuffix, currentLines, parameterList, cursor, ref addLiteralState2, true, leftToTheSwap, nonStandardDeclarations))
					{
						return true;
					}
				}
			}
			return false;
		}

		private void replaceModule(ref string line, ScopeLevel scopeLevel, StringBuilder currentLines, List<string> parameterList, int cursor, string fileExtension, bool experimental, ref bool convertNextParen, List<NameSwap> leftToTheSwap, VBToCPlusConverter.DeclarationTracker.NonStandardDeclarations nonStandardDeclarations)
		{
			// Starting at -1 makes the first search begin at index 0; each later search starts one
			// character past the last match, or past the inserted text once
			// replaceModuleCommandLineStatement has moved startParen.
			int startParen = -1;
			bool caseSensitive = CaseSensitivity.getCaseSensitiveCompareMethod(rootModuleMyTypeName);

			while ((startParen = LineParser.positionInLine(line, rootModuleMyTypeName, startParen + 1, false, caseSensitive)) > -1)
			{
				// A cancel stops the scan at once, leaving the line partly rewritten and skipping
				// the ModuleConverter passes below.
				if (App.cancelled)
				{
					return;
				}

				if (upgradeCommandLine.convertStatement(line, rootModuleMyTypeName, startParen, scopeLevel, moduleAsNamespace, rootNamespaceWithDot, mParentTypeName, mTypeIfInMultiFileVersion, out string fixedLine, fileExtension, out int replaceStart, out int replaceEnd, experimental, CodeOrigin.UserCode, mStructClass.TypeContext))
				{
					replaceModuleCommandLineStatement(ref line, fixedLine, ref replaceStart, ref startParen, ref replaceEnd, leftToTheSwap);

					// When the statement rewrite produced no text at class level and the name
					// still sits at startParen, the registry converts it as a qualified reference.
					// This is skipped for the keywords this and base.
					if (fixedLine.Length == 0 && scopeLevel == ScopeLevel.ClassLevel)
					{
						if (rootModuleMyTypeName != "this" && rootModuleMyTypeName != "base" && startParen < line.Length)
						{
							if (LineParser.isNameAt(line, startParen, rootModuleMyTypeName, false, false, false))
							{
								ModuleRegistry.Instance.convertQualifiedReference(ref line, startParen, fileExtension, currentLines, parameterList, cursor, experimental, ref convertNextParen, nonStandardDeclarations);
							}
						}
					}
				}
			}

			if (mModuleConverter != null)
			{
				// The Invoke form is passed before the bare name, matching the order in
				// convertNonModuleReference.
				mModuleConverter.replaceModule(ref line, rootModuleMyTypeName + ".Invoke", scopeLevel, fileExtension, experimental, currentLines, parameterList, cursor, ref convertNextParen, true, leftToTheSwap, nonStandardDeclarations);
				mModuleConverter.replaceModule(ref line, rootModuleMyTypeName, scopeLevel, fileExtension, experimental, currentLines, parameterList, cursor, ref convertNextParen, true, leftToTheSwap, nonStandardDeclarations);
			}
		}

		private void replaceModuleCommandLineStatement(ref string line, string fixedLine, ref int replaceStart, ref int startParen, ref int replaceEnd, List<NameSwap> leftToTheSwap)
		{
			if (ExtensionConverter != null)
			{
				ExtensionConverter.registerCall(line, rootModuleMyTypeName, replaceStart, replaceEnd, isModuleScope);
			}

			// replaceStatement can move replaceStart while it edits the line, and startParen is
			// shifted by the same amount so it keeps pointing at the same name. For example, if
			// replaceStart goes from 10 to 14, startParen moves 4 characters right.
			int tempStart = replaceStart;

			mStructClass.replaceStatement(ref line, fixedLine, ref replaceStart, ref replaceEnd, "");

			startParen += replaceStart - tempStart;

			// If the name matches with the last two isNameAt flags off but not with them on, it is
			// rewritten in place to the exact rootModuleMyTypeName text.
			if (startParen < line.Length && !LineParser.isNameAt(line, startParen, rootModuleMyTypeName, false, true, true) && LineParser.isNameAt(line, startParen, rootModuleMyTypeName, false, false, false))
			{
				line = LineParser.replaceName(line, startParen, rootModuleMyTypeName.Length, rootModuleMyTypeName);
			}

			if (startParen < line.Length && LineParser.isNameAt(line, startParen, rootModuleMyTypeName, false, false, false))
			{
				string insertText = "";
				if (mModule.Length > 0)
				{
					// For a module whose statement rewrite is empty and whose mModule is a known
					// module or structure, the name is prefixed and both a name pair and a
					// NameSwap are recorded; in every other case the swap records fixedLine
					// instead.
					if (isModule && fixedLine.Length == 0 && (ModuleRegistry.Instance.isModule(mModule) || ModuleRegistry.Instance.isStructure(mModule)))
					{
						if (moduleAsNamespace)
						{
							insertText = RootNamespace;
						}
						else
						{
							insertText = "this";
						}

						ModuleNamePairs.AddToModuleNamePairsList(rootModuleMyTypeName, insertText, leftToTheSwap);
						leftToTheSwap.Add(new NameSwap(insertText, rootModuleMyTypeName, mModule, false));
					}
					else
					{
						leftToTheSwap.Add(new NameSwap(fixedLine, rootModuleMyTypeName, mModule, false));
					}
				}
				else if (isModule && fixedLine.Length == 0 && ModuleRegistry.Instance.isStructure(rootModuleMyTypeName))
				{
					if (moduleAsNamespace)
					{
						insertText = RootNamespace;
					}
					else
					{
						insertText = "this";
					}
				}

				// startParen is moved past the inserted prefix so the caller's next search does
				// not find the same name again. For example, inserting "this->" before the name
				// advances startParen by 6.
				if (insertText.Length > 0)
				{
					if (moduleAsNamespace)
					{
						line = line.Insert(startParen, insertText + "::");
						startParen += (insertText + "::").Length;
					}
					else
					{
						line = line.Insert(startParen, insertText + "->");
						startParen += (insertText + "->").Length;
					}
				}
			}
		}

		public void updateStructClassName(List<string> oldModuleOrStructName, List<string> newModuleName)
		{
			// The two lists are parallel, so null lists or different counts leave the converter
			// unchanged. Only the first index whose old name equals the current TypeName is
			// applied, and mStructClass is replaced with a fresh converter built from the parsed
			// new name, without the project settings passed to the constructor.
			if (oldModuleOrStructName != null && newModuleName != null && oldModuleOrStructName.Count == newModuleName.Count)
			{
				for (int i = 0; i < oldModuleOrStructName.Count; i++)
				{
					if (mStructClass.TypeName == oldModuleOrStructName[i])
					{
						TypeNameParser.splitTypeName(newModuleName[i], out string nameSpace, out string prefixStr, out string suffixStr);
						string className = VBToCPlusConverter.NameHelper.getClassName(nameSpace);
						TemplateArguments.normalizeAffixes(ref prefixStr, ref suffixStr);
						mStructClass = new VBToCPlusConverter.StructClassConverter(nameSpace, className, prefixStr, suffixStr, false, false, false, false, new ProjectNames(), false, false);

						return;
					}
				}
			}
		}
	}

}
