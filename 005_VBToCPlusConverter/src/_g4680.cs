/*
 * Converts source files to C++ headers, and optionally separate implementation files, by running
 * the text through shared stages: preprocessing, type splitting, four type-collection passes, code
 * generation and a finishing step. ProjectConverter works on a whole project. It keys every file
 * by its target path, runs each stage over all files before the next stage starts, and writes to
 * disk only once every stage has finished. SnippetConverter runs the same stages on one string in
 * memory and keeps the results in properties. Both check App.Cancelled after each step and stop
 * early when it is set, so a cancelled project run writes nothing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

public sealed class ProjectConverter
{
	/// <summary>
	/// Run calls Report on all four of these without a null check, so SetProgress must be called
	/// before Run.
	/// </summary>
	private IProgress<string> stageProgress, fileProgress;
	private IProgress<int> fileIndexProgress, fileCountProgress;

	/// <summary>
	/// targetSubfolders is read by the same index as sourceFiles, so it needs at least as many
	/// entries; an empty or null entry means the file has no subfolder.
	/// </summary>
	private readonly List<string> sourceFiles, targetSubfolders;
	private readonly string sourceRoot;
	private readonly bool preserveFolderStructure;
	private readonly string targetFolder;
	private readonly bool splitHeaderAndSource;

	/// <summary>
	/// Run adds to this with += and never resets it, so calling Run twice on one instance counts
	/// the lines of both runs.
	/// </summary>
	public int LineCount {get; private set;}

	public ProjectConverter(List<string> sourceFiles, string sourceRoot, string targetFolder, List<string> targetSubfolders, bool splitHeaderAndSource, bool preserveFolderStructure)
	{
		this.sourceFiles = sourceFiles;
		this.sourceRoot = sourceRoot;
		this.targetFolder = targetFolder;
		this.targetSubfolders = targetSubfolders;
		this.splitHeaderAndSource = splitHeaderAndSource;
		this.preserveFolderStructure = preserveFolderStructure;
	}

	public void SetProgress(IProgress<string> stageProgress, IProgress<string> fileProgress, IProgress<int> fileIndexProgress, IProgress<int> fileCountProgress)
	{
		this.stageProgress = stageProgress;
		this.fileProgress = fileProgress;
		this.fileIndexProgress = fileIndexProgress;
		this.fileCountProgress = fileCountProgress;
	}

	/// <summary>
	/// Counts the source files only; splitting in Run can add or remove files, and the final number
	/// is reported through fileCountProgress instead.
	/// </summary>
	public int FileCount {get {return sourceFiles.Count;}}

	/// <summary>
	/// Fills the map keyed by target header path; if two sources map to the same path, the later
	/// one replaces the earlier entry.
	/// </summary>
	private void LoadFiles(Dictionary<string, ConvertedFile> files)
	{
		for (int index = 0; index < sourceFiles.Count; index++)
		{
			string fileName = Path.GetFileName(sourceFiles[index]);
			string subfolder = targetSubfolders[index], targetPath;
			System.Text.Encoding encoding;
			// With no subfolder, the header lands either at the mirrored path under the target
			// folder or flat in the target folder, depending on preserveFolderStructure.
			if (subfolder == null || subfolder.Length == 0)
			{
				if (this.preserveFolderStructure)
				{
					targetPath = StringUtils.MapToTargetPath(sourceFiles[index], sourceRoot, targetFolder, false, true, true);
					if (ConversionSettings.UseCustomHeaderExtension)
					{
						// Replaces the extension by cutting App.SourceExtension's length from the
						// end, so the path must end with it; with a 3-character extension, a
						// 10-character name keeps its first 7 characters.
						targetPath = targetPath.Substring(0, targetPath.Length - App.SourceExtension.Length) + Options.Current.HeaderExtension;
					}
					else
					{
						targetPath = targetPath.Substring(0, targetPath.Length - App.SourceExtension.Length) + ".h";
					}
				}
				else
				{
					string targetFileName;
					if (ConversionSettings.UseCustomHeaderExtension)
					{
						targetFileName = fileName.Substring(0, fileName.Length - App.SourceExtension.Length) + Options.Current.HeaderExtension;
					}
					else
					{
						targetFileName = fileName.Substring(0, fileName.Length - App.SourceExtension.Length) + ".h";
					}
					targetPath = this.targetFolder + Path.DirectorySeparatorChar + targetFileName;
				}
			}
			else
			{
				string targetFileName;
				if (ConversionSettings.UseCustomHeaderExtension)
				{
					targetFileName = fileName.Substring(0, fileName.Length - App.SourceExtension.Length) + Options.Current.HeaderExtension;
				}
				else
				{
					targetFileName = fileName.Substring(0, fileName.Length - App.SourceExtension.Length) + ".h";
				}

				string subfolderPath = this.targetFolder + Path.DirectorySeparatorChar + subfolder;

				// Only the subfolder branch creates its directory here; the mirrored paths above
				// rely on other code to make theirs.
				if (!Directory.Exists(subfolderPath))
				{
					Directory.CreateDirectory(subfolderPath);
				}

				targetPath = subfolderPath + Path.DirectorySeparatorChar + targetFileName;
			}
			// The first out value of FileIO.Read replaces fileName, and that value is what
			// ConvertedFile receives as its first argument.
			FileIO.Read(sourceFiles[index], out fileName, out encoding);
			files[targetPath] = new ConvertedFile(fileName, encoding, sourceFiles[index], targetPath, this.targetFolder);
		}
	}

	public void Run()
	{
		Dictionary<string, ConvertedFile> files = new Dictionary<string, ConvertedFile>();
		LoadFiles(files);

		// Only the preprocessing loop runs between Comments.Begin and Comments.End.
		Comments.Begin();
		this.stageProgress.Report("First pass");
		int fileIndex = -1;
		foreach (string key in files.Keys)
		{
			fileIndex++;
			this.fileProgress.Report(files[key].FileName);
			this.fileIndexProgress.Report(fileIndex + 1);
			int lineCount;
			files[key].SetContent(Preprocessor.Process(files[key].Content, out lineCount, false, files[key].SourcePath));
			this.LineCount += lineCount;
			if (App.Cancelled)
			{
				return;
			}
		}
		Comments.End();

		// Runs after preprocessing, so the type names are read from the preprocessed content that
		// SplitTypes then receives.
		HashSet<string> typeNames = CollectTypeNames(files);

		Dictionary<string, ExtractedType> extractedTypes = new Dictionary<string, ExtractedType>();
		bool typesExtracted = false;
		// Keys are collected first and removed after the loop, because a Dictionary cannot be
		// changed while its Keys are being enumerated.
		List<string> filesToRemove = new List<string>();
		foreach (string key in files.Keys)
		{
			string content = files[key].Content;
			bool extracted;
			bool removeFile;
			TypeSplitter.SplitTypes(ref content, files[key].TargetPath, files[key].Encoding, extractedTypes, typeNames, out extracted, out removeFile);
			if (App.Cancelled)
			{
				return;
			}
			files[key].SetContent(content);
			if (extracted)
			{
				typesExtracted = true;
			}
			if (removeFile)
			{
				filesToRemove.Add(key);
			}
		}
		// Files flagged for removal are dropped only when at least one type was extracted.
		if (typesExtracted)
		{
			foreach (string removedKey in filesToRemove)
			{
				files.Remove(removedKey);
			}
			foreach (string typeName in extractedTypes.Keys)
			{
				System.Text.Encoding typeEncoding;
				string typeContent = extractedTypes[typeName].BuildContent(typeName, out string typeFolder, out typeEncoding);
				string typePath;
				if (ConversionSettings.UseCustomHeaderExtension)
				{
					typePath = typeFolder + Path.DirectorySeparatorChar + typeName + Options.Current.HeaderExtension;
				}
				else
				{
					typePath = typeFolder + Path.DirectorySeparatorChar + typeName + ".h";
				}
				// Resolves a name clash with a suffix that starts at 2: if "T.h" is taken, the
				// loop tries "T - 2.h", then "T - 3.h", and so on.
				int suffix = 1;
				while (files.ContainsKey(typePath))
				{
					suffix++;
					if (ConversionSettings.UseCustomHeaderExtension)
					{
						typePath = typeFolder + Path.DirectorySeparatorChar + typeName + " - " + suffix + Options.Current.HeaderExtension;
					}
					else
					{
						typePath = typeFolder + Path.DirectorySeparatorChar + typeName + " - " + suffix + ".h";
					}
				}
				// Extracted types get their own path as both source path and target path.
				files[typePath] = new ConvertedFile(typeContent.ToString(), typeEncoding, typePath, typePath, this.targetFolder);
			}
		}

		extractedTypes.Clear();

		// The count can differ from FileCount after the split, so the progress total is reported
		// only at this point.
		this.fileCountProgress.Report(files.Count);

		this.stageProgress.Report("Second pass");
		fileIndex = -1;
		// The second to fifth passes each visit every file with a different CollectionPass, and
		// every file finishes one pass before any file starts the next; SetCurrentFile is called
		// before each Collect so it works against the right file's directory.
		foreach (string key in files.Keys)
		{
			fileIndex++;
			this.fileProgress.Report(files[key].FileName);
			this.fileIndexProgress.Report(fileIndex + 1);
			ConversionContext.SetCurrentFile(files[key].SourceDirectory);
			TypeCollector.Collect(files[key].Content, CollectionPass.TypesIndexersStaticsAndAssemblyBaseClassMembers, false, files[key].SourceDirectory, files[key].OutputDirectory);
			if (App.Cancelled)
			{
				return;
			}
		}

		this.stageProgress.Report("Third pass");
		fileIndex = -1;
		foreach (string key in files.Keys)
		{
			fileIndex++;
			this.fileProgress.Report(files[key].FileName);
			this.fileIndexProgress.Report(fileIndex + 1);
			ConversionContext.SetCurrentFile(files[key].SourceDirectory);
			TypeCollector.Collect(files[key].Content, CollectionPass.BaseClasses, false, files[key].SourceDirectory, files[key].OutputDirectory);
			if (App.Cancelled)
			{
				return;
			}
		}

		this.stageProgress.Report("Fourth pass");
		fileIndex = -1;
		foreach (string key in files.Keys)
		{
			fileIndex++;
			this.fileProgress.Report(files[key].FileName);
			this.fileIndexProgress.Report(fileIndex + 1);
			ConversionContext.SetCurrentFile(files[key].SourceDirectory);
			TypeCollector.Collect(files[key].Content, CollectionPass.Members, false, files[key].SourceDirectory, files[key].OutputDirectory);
			if (App.Cancelled)
			{
				return;
			}
		}

		this.stageProgress.Report("Fifth pass");
		fileIndex = -1;
		foreach (string key in files.Keys)
		{
			fileIndex++;
			this.fileProgress.Report(files[key].FileName);
			this.fileIndexProgress.Report(fileIndex + 1);
			ConversionContext.SetCurrentFile(files[key].SourceDirectory);
			TypeCollector.Collect(files[key].Content, CollectionPass.UserBaseClassMembers, false, files[key].SourceDirectory, files[key].OutputDirectory);
			if (App.Cancelled)
			{
				return;
			}
		}

		// Comes after all collection passes and before generation; the helper files it prepares
		// are written out at the end of Run.
		HelperFiles.Prepare();

		this.stageProgress.Report("Sixth pass");
		fileIndex = -1;
		foreach (string key in files.Keys)
		{
			fileIndex++;
			this.fileProgress.Report(files[key].FileName);
			this.fileIndexProgress.Report(fileIndex + 1);
			ConversionContext.SetCurrentFile(files[key].SourceDirectory);
			string header, implementation;
			// The generated header replaces the file content; the implementation text is kept only
			// when splitting is on.
			CodeGenerator.Generate(files[key].Content, false, false, false, this.splitHeaderAndSource, out header, out implementation, files[key].SourceDirectory, files[key].OutputDirectory);
			if (App.Cancelled)
			{
				return;
			}
			files[key].SetContent(header);
			if (this.splitHeaderAndSource)
			{
				files[key].SetImplementationContent(implementation);
			}
		}

		this.stageProgress.Report("Seventh pass");
		fileIndex = -1;
		foreach (string key in files.Keys)
		{
			fileIndex++;
			this.fileProgress.Report(files[key].FileName);
			this.fileIndexProgress.Report(fileIndex + 1);
			// Finish is given false for header content and true for implementation content.
			files[key].SetContent(CodeGenerator.Finish(files[key].Content, false, files[key].SourcePath, false));
			if (App.Cancelled)
			{
				return;
			}
			// An empty implementation is neither finished here nor written below.
			if (this.splitHeaderAndSource && files[key].ImplementationContent.Length > 0)
			{
				files[key].SetImplementationContent(CodeGenerator.Finish(files[key].ImplementationContent, true, files[key].SourcePath, false));
				if (App.Cancelled)
				{
					return;
				}
			}
		}

		foreach (string key in files.Keys)
		{
			// Only the header has leading line breaks trimmed; the implementation file is written
			// as it stands.
			FileIO.Write(files[key].TargetPath, files[key].Content.TrimStart(new char[] {'\n', '\r'}), files[key].Encoding);
			if (this.splitHeaderAndSource && files[key].ImplementationContent.Length > 0)
			{
				FileIO.Write(files[key].ImplementationPath, files[key].ImplementationContent, files[key].Encoding);
			}
		}

		HelperFiles.Write(this.targetFolder);
	}

	/// <summary>
	/// Builds namespace-qualified names of every class, structure and interface declared in the
	/// preprocessed files.
	/// </summary>
	private static HashSet<string> CollectTypeNames(Dictionary<string, ConvertedFile> files)
	{
		HashSet<string> typeNames = new HashSet<string>();

		foreach (string key in files.Keys)
		{
			List<string> lines = new List<string>(StringUtils.SplitLines(files[key].Content));
			int lineCount = lines.Count;
			// A fresh stack per file, seeded with the root namespace when one is set, so an
			// unbalanced namespace block in one file cannot change the names found in another.
			Stack<string> namespaces = new Stack<string>();
			if (ProjectSettings.Current.RootNamespace.Length > 0)
			{
				namespaces.Push(ProjectSettings.Current.RootNamespace);
			}
			for (int lineIndex = 0; lineIndex < lineCount; lineIndex++)
			{
				string line = lines[lineIndex];
				// Empty lines and lines that begin with the comment prefix are skipped; other
				// lines have their trailing comment removed before they are examined.
				if (line.Length > 0 && !StringUtils.StartsWithAt(line, 0, Comments.Prefix, true, true, true))
				{
					Comments.Extract(ref line, out string comment);
					if (line.Trim() == Keywords.EndNamespace)
					{
						// An end-namespace line with an empty stack is ignored rather than popped.
						if (namespaces.Count > 0)
						{
							namespaces.Pop();
						}
					}
					else if (StringUtils.StartsWithAt(line, 0, Keywords.Namespace + " ", true, false, true))
					{
						namespaces.Push(TypeCollector.GetNamespaceName(line));
					}
					else if (StringUtils.IndexOfWord(line, Keywords.TypeMarker, 0, true) > -1)
					{
						bool isClass = false, isStructure = false, isInterface = false;
						if (TypeCollector.IsClassDeclaration(line))
						{
							isClass = true;
						}
						else if (TypeCollector.IsStructureDeclaration(line))
						{
							isStructure = true;
						}
						else if (TypeCollector.IsInterfaceDeclaration(line))
						{
							isInterface = true;
						}

						// A line containing the type marker that is not a class, structure or
						// interface declaration adds no name.
						if (isClass || isStructure || isInterface)
						{
							string containingNamespace = NamespaceHelper.Join(namespaces);
							string typeName;
							if (isClass)
							{
								typeName = TypeCollector.GetClassName(line);
							}
							else if (isStructure)
							{
								typeName = TypeCollector.GetStructureName(line);
							}
							else
							{
								typeName = TypeCollector.GetInterfaceName(line);
							}
							// A qualified name is the joined namespaces, then a dot, then the type
							// name; with no namespaces it is the bare type name.
							string qualifiedName = (containingNamespace.Length > 0 ? containingNamespace + "." + typeName : typeName);
							if (!typeNames.Contains(qualifiedName))
							{
								typeNames.Add(qualifiedName);
							}
						}
					}
				}
			}
		}

		return typeNames;
	}
}


/// <summary>
/// Converts one piece of code in memory and keeps the header and implementation text in Output and
/// ImplementationOutput, which stay empty when the input preprocesses to nothing or the run is
/// cancelled.
/// </summary>
public sealed class SnippetConverter
{
	private readonly bool standalone;
	private readonly string sourceDirectory;
	private readonly string outputDirectory;
	private readonly bool splitHeaderAndSource;

	public string InputCode { get; private set; } = "";
	public string Output { get; private set; } = "";
	public string ImplementationOutput { get; private set; } = "";


	public SnippetConverter(string inputCode, bool standalone, string sourceDirectory, string outputDirectory, bool splitHeaderAndSource)
	{
		InputCode = inputCode;
		this.standalone = standalone;
		this.sourceDirectory = sourceDirectory;
		this.outputDirectory = outputDirectory;
		this.splitHeaderAndSource = splitHeaderAndSource;
	}

	public void Run()
	{
		Comments.Begin();
		string code;
		int lineCount;
		// Preprocess is given true here, whereas the project converter passes false.
		code = Preprocessor.Process(this.InputCode, out lineCount, true, this.sourceDirectory);
		Comments.End();
		if (App.Cancelled)
		{
			return;
		}

		if (code.Length > 0)
		{
			// Whether the code is a statement snippet is decided once, and that answer goes to
			// every Collect call and to Generate.
			bool isStatementSnippet = TypeCollector.IsStatementSnippet(code);
			// Runs the same four collection passes as the project converter, in the same order, on
			// the single code string.
			TypeCollector.Collect(code, CollectionPass.TypesIndexersStaticsAndAssemblyBaseClassMembers, isStatementSnippet, this.sourceDirectory, this.outputDirectory);
			if (App.Cancelled)
			{
				return;
			}
			TypeCollector.Collect(code, CollectionPass.BaseClasses, isStatementSnippet, this.sourceDirectory, this.outputDirectory);
			if (App.Cancelled)
			{
				return;
			}
			TypeCollector.Collect(code, CollectionPass.Members, isStatementSnippet, this.sourceDirectory, this.outputDirectory);
			if (App.Cancelled)
			{
				return;
			}
			TypeCollector.Collect(code, CollectionPass.UserBaseClassMembers, isStatementSnippet, this.sourceDirectory, this.outputDirectory);
			if (App.Cancelled)
			{
				return;
			}
			string header, implementation;
			CodeGenerator.Generate(code, false, false, isStatementSnippet, this.splitHeaderAndSource, out header, out implementation, this.sourceDirectory, this.outputDirectory);
			code = header;
			if (App.Cancelled)
			{
				return;
			}
			// The header is trimmed of leading line breaks and of trailing whitespace; TrimEnd
			// with an empty array removes whitespace.
			string output = CodeGenerator.Finish(code, false, this.sourceDirectory, this.standalone).TrimStart(new char[] {'\n', '\r'}).TrimEnd(Array.Empty<char>());

			if (App.Cancelled)
			{
				return;
			}
			// Helper file content is added to the header output only, never to the implementation.
			HelperFiles.AppendTo(ref output);
			this.Output = output;
			if (this.splitHeaderAndSource)
			{
				// The implementation is finished with true and trimmed the same way as the header,
				// but it is produced only when splitting is on.
				this.ImplementationOutput = CodeGenerator.Finish(implementation, true, this.sourceDirectory, this.standalone).TrimStart(new char[] {'\n', '\r'}).TrimEnd(Array.Empty<char>());
			}
		}
	}
}
