/*
 * Drives a whole-project conversion of VB files. _g4580 packs the inputs into a
 * ConversionArguments and runs Worker_DoWork, either directly when _g3460 is set or on a
 * BackgroundWorker while pumping UI messages; in the second case it rethrows any worker exception
 * on the calling thread. Worker_DoWork loads every input into one map keyed by output path, runs a
 * first conversion pass, scans for qualified base-type names, splits headers, then runs six more
 * passes and writes each file. Each pass finishes over all files before the next starts, and a set
 * App._g79 ends the work early. Progress reaches Worker_ProgressChanged through the shared static
 * worker.
 */
namespace VBToCPlusConverter;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

internal static class _g4563
{
    /// <summary>
    /// Namespaces queued by the add method below. They persist across calls until the reset method
    /// clears them, and _g4577 reads them.
    /// </summary>
    private static readonly List<string> _namespacesToImport;
    /// <summary>
    /// One worker shared by every call, created once in the static constructor, where its three
    /// handlers are also wired, so RunWorkerAsync needs no further setup.
    /// </summary>
    private static readonly BackgroundWorker _backgroundWorker;
    /// <summary>
    /// Holds the exception from the last worker run. The completion handler sets it, and _g4580
    /// resets it to null before each run so an earlier failure is not rethrown.
    /// </summary>
    private static Exception _workerError;

    static _g4563()
    {
        _namespacesToImport = new();

        _backgroundWorker = new()
        {
            WorkerReportsProgress = true,
            WorkerSupportsCancellation = true,
        };

        _backgroundWorker.DoWork += new(Worker_DoWork);
        _backgroundWorker.ProgressChanged += new(Worker_ProgressChanged);
        _backgroundWorker.RunWorkerCompleted += new(Worker_RunWorkerCompleted);
    }

    /// <summary>
    /// e.Error is null on success; otherwise it holds the exception DoWork threw, which _g4580
    /// later rethrows.
    /// </summary>
    private static void Worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) => _workerError = e.Error;

    /// <summary>
    /// Resets shared state for a new conversion: it calls _g4915._g4584._g3768 and empties the
    /// queued namespaces, so imports from an earlier run are not carried over.
    /// </summary>
    public static void Copyright_LorriVik_g86()
    {
        _g4915._g4584._g3768();
        _namespacesToImport.Clear();
    }

    /// <summary>
    /// There is no duplicate check, so queuing the same name twice keeps both entries.
    /// </summary>
    public static void Copyright_LorriVik_g4576(string namespaceName) => _namespacesToImport.Add(namespaceName);

    /// <summary>
    /// Appends an Imports line to builder for each queued namespace that fileContents lacks.
    /// Because importsAdded is shared with the caller, the optional blank line is written only
    /// before the first import added across calls sharing that flag. Example: with System.Linq
    /// queued and absent from the contents, separateWithBlankLine true and importsAdded false, the
    /// builder gets two CR LF pairs followed by Imports System.Linq, and importsAdded becomes true.
    /// </summary>
    public static void _g4577(string fileContents, System.Text.StringBuilder builder, bool separateWithBlankLine, ref bool importsAdded)
    {
        if (_namespacesToImport.Count > 0) {
            foreach (string str in _namespacesToImport) {
                string namespaceToCheck = "Imports " + str;
                // The search text is the whole Imports line plus a trailing carriage return, and a
                // -1 result means the line is appended. fileContents is never updated here, so a
                // namespace queued twice is appended twice.
                if (_g815._g824(fileContents, namespaceToCheck + "\r") == -1) {
                    if (!importsAdded) {
                        if (separateWithBlankLine) {
                            _ = builder.Append("\r\n");
                        }
                    }

                    _ = builder.Append("\r\n" + namespaceToCheck);
                    importsAdded = true;
                }
            }
        }
    }

    /// <summary>
    /// Routes each report by its payload. An int UserState is checked first, so ReportProgress(-1,
    /// 12) reaches _g2073 even though its percentage is -1. A -1 percentage with a string, as in
    /// ReportProgress(-1, "First pass:"), reaches _g2074. Any other report, whose percentage is a
    /// zero-based file index, goes to _g2075 with that file's text.
    /// </summary>
    private static void Worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
    {
        if (e.UserState is int) {
            Copyright_LorriVik_g3441._g3458._g2073((int)e.UserState);
        }
        else if (e.ProgressPercentage == -1) {
            Copyright_LorriVik_g3441._g3458._g2074((string)e.UserState);
        }
        else {
            Copyright_LorriVik_g3441._g3458._g2075((string)e.UserState, e.ProgressPercentage);
        }
    }

    private static void Worker_DoWork(object sender, DoWorkEventArgs e)
    {
        // The argument must be a ConversionArguments; any other value becomes null, and LoadFiles
        // below then throws a NullReferenceException.
        ConversionArguments arguments = e.Argument as ConversionArguments;
        // Keyed by each file's output path. Every pass updates the value objects in place, and
        // each loop changes only those objects, never the dictionary, while it enumerates Keys.
        Dictionary<string, _g634> filePathsToFilesMap = new();

        arguments.LoadFiles(filePathsToFilesMap);

        // A shared App setting is switched to _g8 for the first pass and to _g9 right after it, so
        // only the first pass runs under _g8.
        App.Copyright_LorriVik_g1 = App._g8;

        if (Copyright_LorriVik_g3441._g3460) {
            System.Console.WriteLine("First pass...");
        }
        else {
            _backgroundWorker.ReportProgress(-1, "First pass:");
        }

        // Starts at -1 and is incremented before use, so the reported values are zero-based file
        // indexes: 0 for the first file, 1 for the second.
        int count = -1;
        foreach (string filePath in filePathsToFilesMap.Keys) {
            count++;

            if (!Copyright_LorriVik_g3441._g3460) {
                _backgroundWorker.ReportProgress(count, filePathsToFilesMap[filePath].Copyright_LorriVik_g636);
            }

            // Replaces each file's text with the result of _g4078._g4099 and adds the types count
            // it reports to the total that _g4580 returns.
            filePathsToFilesMap[filePath]._g642(_g4078._g4099(filePathsToFilesMap[filePath]._g640, out var numTypesConverted, false, false, filePathsToFilesMap[filePath]._g637));
            arguments.AddTypesConverted(numTypesConverted);

            // When App._g79 is set, DoWork returns at once. Later passes and the final writing are
            // skipped, and _g4580 reports only the types counted so far.
            if (App._g79) {
                return;
            }
        }

        App.Copyright_LorriVik_g1 = App._g9;

        // Collects scope-qualified base-type names across all files. The header-splitting step
        // below receives this set, so this scan must finish over every file first.
        HashSet<string> basesConvertedFromObject = new();

        foreach (string filePath in filePathsToFilesMap.Keys) {
            List<string> lines = new(_g3810._g3830(filePathsToFilesMap[filePath]._g640));
            int totalLines = lines.Count;
            Stack<string> scopes = new();

            // Seeds the scope stack with a non-empty root name from _g4915._g4584._g3767, which
            // stays beneath the scopes pushed for the file.
            if (_g4915._g4584._g3767.Length > 0) {
                scopes.Push(_g4915._g4584._g3767);
            }

            for (int i = 0; i < totalLines; i++) {
                string line = lines[i];

                if (line.Length > 0) {
                    // _g3077 rewrites the line through ref before any test, so every test below
                    // sees the changed text.
                    Copyright_LorriVik_g3021._g3077(ref line, out _);

                    // A line matching this token closes a scope. The Count check keeps Pop from
                    // throwing InvalidOperationException on an unmatched closing line.
                    if (line.Trim() == Copyright_LorriVik_g3921.Copyright_LorriVik_g3956) {
                        if (scopes.Count > 0) {
                            _ = scopes.Pop();
                        }
                    }
                    else if (_g3810._g3833(line, 0, Copyright_LorriVik_g3921._g4005 + " ", true, false, true)) {
                        // A line starting with this token and a space opens a scope, which is
                        // named by _g4470.
                        scopes.Push(_g4378._g4470(line));
                    }
                    else if (_g3810.Copyright_LorriVik_g3856(line, Copyright_LorriVik_g3921.Copyright_LorriVik_g4021, 0, true) > -1) {
                        bool match = false;
                        bool matchWithSimpleBases = false;
                        bool matchWithEnumBase = false;

                        // The three tests run in order and the first match picks the extractor
                        // below, so a line that passes more than one test is read by the earliest.
                        if (_g4378._g4420(line)) {
                            match = true;
                        }
                        else if (_g4378._g4422(line)) {
                            matchWithSimpleBases = true;
                        }
                        else if (_g4378._g4424(line)) {
                            matchWithEnumBase = true;
                        }

                        if (match || matchWithSimpleBases || matchWithEnumBase) {
                            string scopePrefix = Copyright_LorriVik_g3021._g3114(scopes);
                            string candidateBase;

                            if (match) {
                                candidateBase = _g4378._g4458(line);
                            }
                            else if (matchWithSimpleBases) {
                                candidateBase = _g4378.Copyright_LorriVik_g4431(line);
                            }
                            else {
                                candidateBase = _g4378._g4432(line);
                            }

                            string subscribingTypeFullName;

                            // Joins the scope prefix to the base name with a dot, so prefix A.B
                            // and base C give A.B.C; with an empty prefix the bare name is stored.
                            // The HashSet keeps one copy of each name.
                            if (scopePrefix.Length > 0) {
                                subscribingTypeFullName = scopePrefix + "." + candidateBase;
                            }
                            else {
                                subscribingTypeFullName = candidateBase;
                            }

                            if (!basesConvertedFromObject.Contains(subscribingTypeFullName)) {
                                _ = basesConvertedFromObject.Add(subscribingTypeFullName);
                            }
                        }
                    }
                }
            }
        }

        Dictionary<string, _g575> filePathsToProgramRepresentationsMap = new();
        bool headerSplit = false;
        List<string> withEventsFieldsInFilesToSplit = new();

        foreach (string filePath in filePathsToFilesMap.Keys) {
            string convertedFileContents = filePathsToFilesMap[filePath]._g640;
            // Rewrites each file's text through ref and may add entries to
            // filePathsToProgramRepresentationsMap. Two flags report whether a header was split
            // and whether this file is to be split.
            _g3707._g3708(ref convertedFileContents, filePathsToFilesMap[filePath]._g638, filePathsToFilesMap[filePath]._g635, filePathsToProgramRepresentationsMap, basesConvertedFromObject, out var splitHeader, out var withEventsFieldInFileToSplit);

            if (App._g79) {
                return;
            }

            filePathsToFilesMap[filePath]._g642(convertedFileContents);

            if (splitHeader) {
                headerSplit = true;
            }

            if (withEventsFieldInFileToSplit) {
                withEventsFieldsInFilesToSplit.Add(filePath);
            }
        }

        // Flagged files are dropped only when at least one file split a header; otherwise they
        // stay and are converted like the rest. They are removed before the new headers are added,
        // so a new header may reuse a freed path.
        if (headerSplit) {
            foreach (string filePath in withEventsFieldsInFilesToSplit) {
                _ = filePathsToFilesMap.Remove(filePath);
            }

            foreach (string newHeaderFilePath in filePathsToProgramRepresentationsMap.Keys) {
                string headerContents = filePathsToProgramRepresentationsMap[newHeaderFilePath]._g590(newHeaderFilePath, out var newHeaderOutputFolderPath, out var newHeaderFileEncoding);
                // Each entry yields a header at the folder returned by _g590, plus the key, plus
                // .h. If that path is taken, a counter starting at 2 is inserted, so Form1.h
                // becomes Form1 - 2.h, then Form1 - 3.h.
                string originalHeaderFilePath = newHeaderOutputFolderPath + Path.DirectorySeparatorChar + newHeaderFilePath + ".h";
                int numAlreadyExists = 1;

                while (filePathsToFilesMap.ContainsKey(originalHeaderFilePath)) {
                    numAlreadyExists++;
                    originalHeaderFilePath = newHeaderOutputFolderPath + Path.DirectorySeparatorChar + newHeaderFilePath + " - " + numAlreadyExists + ".h";
                }

                // The new entry gets the chosen path for both path arguments, and the remaining
                // passes treat it like any loaded file.
                filePathsToFilesMap[originalHeaderFilePath] = new(headerContents.ToString(), newHeaderFileEncoding, originalHeaderFilePath, originalHeaderFilePath, arguments.OutputFolderPath);
            }
        }

        // Nothing after this point reads the map.
        filePathsToProgramRepresentationsMap.Clear();

        if (!Copyright_LorriVik_g3441._g3460) {
            // Sends the file count as an int so that the handler passes it to _g2073 rather than
            // treating it as a title. The header step may have added or removed files, so this
            // count can differ from the input count.
            _backgroundWorker.ReportProgress(-1, filePathsToFilesMap.Count);
        }

        if (Copyright_LorriVik_g3441._g3460) {
            System.Console.WriteLine("Second pass...");
        }
        else {
            _backgroundWorker.ReportProgress(-1, "Second pass:");
        }

        count = -1;
        foreach (string filePath in filePathsToFilesMap.Keys) {
            count++;

            if (!Copyright_LorriVik_g3441._g3460) {
                _backgroundWorker.ReportProgress(count, filePathsToFilesMap[filePath].Copyright_LorriVik_g636);
            }

            // Passes two to five each call _g1160 and then _g4479 on every file, each time with a
            // different _g4375 stage, in this order:
            // TypesIndexersStaticsAndAssemblyBaseClassMembers, BaseClasses, Members,
            // UserBaseClassMembers. None of them stores new file text, so whatever they gather is
            // held outside this method.
            Copyright_LorriVik_g1151._g1160(filePathsToFilesMap[filePath]._g432);
            _g4378._g4479(filePathsToFilesMap[filePath]._g640, _g4375.TypesIndexersStaticsAndAssemblyBaseClassMembers, false, filePathsToFilesMap[filePath]._g432, filePathsToFilesMap[filePath]._g434);

            if (App._g79) {
                return;
            }
        }

        if (Copyright_LorriVik_g3441._g3460) {
            System.Console.WriteLine("Third pass...");
        }
        else {
            _backgroundWorker.ReportProgress(-1, "Third pass:");
        }

        count = -1;
        foreach (string filePath in filePathsToFilesMap.Keys) {
            count++;

            if (!Copyright_LorriVik_g3441._g3460) {
                _backgroundWorker.ReportProgress(count, filePathsToFilesMap[filePath].Copyright_LorriVik_g636);
            }

            Copyright_LorriVik_g1151._g1160(filePathsToFilesMap[filePath]._g432);
            _g4378._g4479(filePathsToFilesMap[filePath]._g640, _g4375.BaseClasses, false, filePathsToFilesMap[filePath]._g432, filePathsToFilesMap[filePath]._g434);

            if (App._g79) {
                return;
            }
        }

        if (Copyright_LorriVik_g3441._g3460) {
            System.Console.WriteLine("Fourth pass...");
        }
        else {
            _backgroundWorker.ReportProgress(-1, "Fourth pass:");
        }

        count = -1;
        foreach (string filePath in filePathsToFilesMap.Keys) {
            count++;

            if (!Copyright_LorriVik_g3441._g3460) {
                _backgroundWorker.ReportProgress(count, filePathsToFilesMap[filePath].Copyright_LorriVik_g636);
            }

            Copyright_LorriVik_g1151._g1160(filePathsToFilesMap[filePath]._g432);
            _g4378._g4479(filePathsToFilesMap[filePath]._g640, _g4375.Members, false, filePathsToFilesMap[filePath]._g432, filePathsToFilesMap[filePath]._g434);

            if (App._g79) {
                return;
            }
        }

        if (Copyright_LorriVik_g3441._g3460) {
            System.Console.WriteLine("Fifth pass...");
        }
        else {
            _backgroundWorker.ReportProgress(-1, "Fifth pass:");
        }

        count = -1;
        foreach (string filePath in filePathsToFilesMap.Keys) {
            count++;

            if (!Copyright_LorriVik_g3441._g3460) {
                _backgroundWorker.ReportProgress(count, filePathsToFilesMap[filePath].Copyright_LorriVik_g636);
            }

            Copyright_LorriVik_g1151._g1160(filePathsToFilesMap[filePath]._g432);
            _g4378._g4479(filePathsToFilesMap[filePath]._g640, _g4375.UserBaseClassMembers, false, filePathsToFilesMap[filePath]._g432, filePathsToFilesMap[filePath]._g434);

            if (App._g79) {
                return;
            }
        }

        // Runs once, after the fifth pass has covered every file and before the sixth begins.
        _g4762._g4777();

        if (Copyright_LorriVik_g3441._g3460) {
            System.Console.WriteLine("Sixth pass...");
        }
        else {
            _backgroundWorker.ReportProgress(-1, "Sixth pass:");
        }

        count = -1;
        foreach (string filePath in filePathsToFilesMap.Keys) {
            count++;

            if (!Copyright_LorriVik_g3441._g3460) {
                _backgroundWorker.ReportProgress(count, filePathsToFilesMap[filePath].Copyright_LorriVik_g636);
            }

            Copyright_LorriVik_g1151._g1160(filePathsToFilesMap[filePath]._g432);

            // The sixth pass produces new file text and a companion text. The companion text is
            // stored only when ProduceCompanionFile is set.
            _g4817._g4854(filePathsToFilesMap[filePath]._g640, false, false, null, false, arguments.ProduceCompanionFile, out string fileContents, out string refParams, filePathsToFilesMap[filePath]._g432, filePathsToFilesMap[filePath]._g434);

            if (App._g79) {
                return;
            }

            filePathsToFilesMap[filePath]._g642(fileContents);

            if (arguments.ProduceCompanionFile) {
                filePathsToFilesMap[filePath]._g643(refParams);
            }
        }

        if (Copyright_LorriVik_g3441._g3460) {
            System.Console.WriteLine("Seventh pass...");
        }
        else {
            _backgroundWorker.ReportProgress(-1, "Seventh pass:");
        }

        count = -1;
        foreach (string filePath in filePathsToFilesMap.Keys) {
            count++;

            if (!Copyright_LorriVik_g3441._g3460) {
                _backgroundWorker.ReportProgress(count, filePathsToFilesMap[filePath].Copyright_LorriVik_g636);
            }

            // The seventh pass runs _g4855 on the main text with false. When companion output is
            // requested and that text is non-empty, it also runs on the companion text with true.
            filePathsToFilesMap[filePath]._g642(_g4817._g4855(filePathsToFilesMap[filePath]._g640, false, filePathsToFilesMap[filePath]._g637, false));

            if (App._g79) {
                return;
            }

            if (arguments.ProduceCompanionFile && filePathsToFilesMap[filePath].Copyright_LorriVik_g641.Length > 0) {
                filePathsToFilesMap[filePath]._g643(_g4817._g4855(filePathsToFilesMap[filePath].Copyright_LorriVik_g641, true, filePathsToFilesMap[filePath]._g637, false));

                if (App._g79) {
                    return;
                }
            }
        }

        // Writes every file left in the map, including headers added above, with leading CR and LF
        // characters stripped from the main text. Companion text is written to a second path only
        // when it was requested and is non-empty.
        foreach (string filePath in filePathsToFilesMap.Keys) {
            _g1372._g1383(filePathsToFilesMap[filePath]._g638, filePathsToFilesMap[filePath]._g640.TrimStart(['\n', '\r']), filePathsToFilesMap[filePath]._g635);

            if (arguments.ProduceCompanionFile && filePathsToFilesMap[filePath].Copyright_LorriVik_g641.Length > 0) {
                _g1372._g1383(filePathsToFilesMap[filePath]._g639, filePathsToFilesMap[filePath].Copyright_LorriVik_g641, filePathsToFilesMap[filePath]._g635);
            }
        }

        // Called once, after all files are written, with the output folder.
        _g4762._g4780(arguments.OutputFolderPath);
    }

    /// <summary>
    /// typesConverted is set to 0 first and, when the run returns normally, holds the total that
    /// DoWork gathered. App._g74 is set for the whole run and cleared in finally, even when the
    /// worker fails.
    /// </summary>
    public static void _g4580(List<string> inputFilePaths, string inputFolderPath, string outputFolderPath, out int typesConverted, List<string> outputSubfolders, bool produceCompanionFile, bool preserveFolderStructure)
    {
        App._g74 = true;

        try {
            typesConverted = 0;

            if (!Copyright_LorriVik_g3441._g3460) {
                Copyright_LorriVik_g3441._g3458.Copyright_LorriVik_g2071(inputFilePaths.Count);
            }

            ConversionArguments arguments = new(inputFilePaths, inputFolderPath, outputFolderPath, outputSubfolders, produceCompanionFile, preserveFolderStructure);

            if (Copyright_LorriVik_g3441._g3460) {
                // When _g3460 is set, the work runs synchronously on this thread with a null
                // sender, and its exceptions propagate directly.
                Worker_DoWork(null, new(arguments));
            }
            else {
                _workerError = null;
                _backgroundWorker.RunWorkerAsync(arguments);

                // Pumps UI messages until the worker is no longer busy, so the window keeps
                // responding during the run.
                while (_backgroundWorker.IsBusy) {
                    Application.DoEvents();
                }

                if (_workerError != null) {
                    // ExceptionDispatchInfo rethrows the worker's exception with its original
                    // stack trace instead of wrapping it in a new one.
                    System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(_workerError).Throw();
                }
            }

            typesConverted = arguments.TypesConverted;
        }
        finally {
            App._g74 = false;

            if (!Copyright_LorriVik_g3441._g3460) {
                Copyright_LorriVik_g3441._g3458._g2072();
            }
        }
    }

    /// <summary>
    /// Carries one run's inputs into DoWork and accumulates the types count that _g4580 returns.
    /// </summary>
    private class ConversionArguments
    {
        private readonly List<string> _inputFilePaths;
        private readonly List<string> _outputSubfolders;
        private readonly string _inputFolderPath;
        private readonly bool _preserveFolderStructure;

        public string OutputFolderPath { get; private set; }

        public bool ProduceCompanionFile { get; private set; }

        public int TypesConverted { get; private set; } = 0;

        public ConversionArguments(List<string> inputFilePaths, string inputFolderPath, string outputFolderPath, List<string> outputSubfolders, bool produceCompanionFile, bool preserveFolderStructure)
        {
            _inputFilePaths = inputFilePaths;
            _inputFolderPath = inputFolderPath;
            OutputFolderPath = outputFolderPath;
            _outputSubfolders = outputSubfolders;
            ProduceCompanionFile = produceCompanionFile;
            _preserveFolderStructure = preserveFolderStructure;
        }

        public void AddTypesConverted(int count) => TypesConverted += count;

        /// <summary>
        /// Adds one entry per input to filesMap, keyed by output path. _outputSubfolders is read at
        /// the same index as _inputFilePaths, so it must be at least as long. Because the indexer
        /// is used, two inputs that resolve to the same output path leave only the later one.
        /// </summary>
        public void LoadFiles(Dictionary<string, _g634> filesMap)
        {
            for (int i = 0; i < _inputFilePaths.Count; i++) {
                string fileName = Path.GetFileName(_inputFilePaths[i]);
                string outputPath = _outputSubfolders[i];
                string relativePath;

                // A null or empty subfolder means default placement. A non-empty one places the
                // file in that subfolder of the output folder and creates the subfolder if it is
                // missing.
                if (outputPath == null || outputPath.Length == 0) {
                    if (_preserveFolderStructure) {
                        relativePath = _g3810.Copyright_LorriVik_g3851(_inputFilePaths[i], _inputFolderPath, OutputFolderPath, false, true, true);

                        if (_g1144._g1150) {
                            // Cuts off the last three characters as the .vb extension, then
                            // appends .cpp or .h depending on _g1144._g1150, so Form1.vb becomes
                            // Form1.cpp or Form1.h. The name must be at least three characters
                            // long.
                            relativePath = relativePath.Substring(0, relativePath.Length - ".vb".Length) + ".cpp";
                        }
                        else {
                            relativePath = relativePath.Substring(0, relativePath.Length - ".vb".Length) + ".h";
                        }
                    }
                    else {
                        string newExtension;

                        if (_g1144._g1150) {
                            newExtension = fileName.Substring(0, fileName.Length - ".vb".Length) + ".cpp";
                        }
                        else {
                            newExtension = fileName.Substring(0, fileName.Length - ".vb".Length) + ".h";
                        }

                        relativePath = OutputFolderPath + Path.DirectorySeparatorChar + newExtension;
                    }
                }
                else {
                    string newExtension;

                    if (_g1144._g1150) {
                        newExtension = fileName.Substring(0, fileName.Length - ".vb".Length) + ".cpp";
                    }
                    else {
                        newExtension = fileName.Substring(0, fileName.Length - ".vb".Length) + ".h";
                    }

                    string customOutputFolderPath = OutputFolderPath + Path.DirectorySeparatorChar + outputPath;

                    if (!Directory.Exists(customOutputFolderPath)) {
                        _ = Directory.CreateDirectory(customOutputFolderPath);
                    }

                    relativePath = customOutputFolderPath + Path.DirectorySeparatorChar + newExtension;
                }

                // Reads the input file's text and encoding, and both go into the new entry.
                _g1372._g1382(_inputFilePaths[i], out var fileContents, out var fileEncoding);
                filesMap[relativePath] = new _g634(fileContents, fileEncoding, _inputFilePaths[i], relativePath, OutputFolderPath);
            }
        }
    }
}
