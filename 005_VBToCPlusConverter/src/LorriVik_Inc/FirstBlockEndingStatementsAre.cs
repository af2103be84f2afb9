/*
 * Runs the UI steps that follow a first conversion: a second conversion pass with progress
 * reporting, a dialog listing the conversion messages left in converted output files, and a tool
 * that comments out orphaned statements. RunSecondConversion keeps the conversion info in a static
 * field and raises Main.isSecondConversion for the whole run, lowering it in a finally block. In
 * command-line mode the second pass runs on the calling thread; otherwise it runs on a task while
 * the UI thread keeps pumping messages. The two private helpers collect file paths recursively
 * into new lists. When a folder is missing they show a message box and return the lists empty.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace LorriVik_Inc
{
    internal static class FirstBlockEndingStatementsAre
    {
        /// <summary>
        /// Holds the info for the run in progress. RunSecondConversion sets it before any progress
        /// setup, and a later call replaces it.
        /// </summary>
        private static CSConversionInfo conversionInfo;
        public static void RunSecondConversion(CSConversionInfo cSConversionInfo)
        {
            // The flag is raised before the try, so the finally lowers it even when progress setup
            // or SecondFinish throws.
            Main.isSecondConversion = true;
            try
            {
                conversionInfo = cSConversionInfo;

                // Progress<T> captures the current SynchronizationContext when it is constructed.
                // Building the four reporters here, on the calling thread, means reports from the
                // background task are delivered to Main.UI on that thread.
                conversionInfo.InitializeSecondProgressBar(new Progress<string>(Main.UI.UpdateCurrentItem), new Progress<string>(Main.UI.UpdateStatus), new Progress<int>(Main.UI.UpdateCurrentItemProgressBar), new Progress<int>(Main.UI.UpdateTotalProgressBar));
                // With no form to keep responsive, command-line runs call SecondFinish directly
                // and synchronously.
                if (Main.isCommandLine)
                    conversionInfo.SecondFinish();
                else
                {
                    Main.UI.SetConvertAnotherButtonText(conversionInfo.fileNames);
                    // The task is created and then started explicitly, so SecondFinish runs on the
                    // thread pool while this thread stays in the loop below.
                    Task task = new Task(conversionInfo.SecondFinish);
                    task.Start();
                    // Polls every 10 ms and calls Application.DoEvents, so the form repaints and
                    // processes the posted progress reports. A blocking Wait here would hold those
                    // reports until the pass ended.
                    while (!task.IsCompleted)
                    {
                        Application.DoEvents();
                        System.Threading.Thread.Sleep(10);
                    }
                    // GetResult rethrows an exception from SecondFinish as itself rather than
                    // wrapped in an AggregateException, so it passes through the finally to the
                    // caller.
                    task.GetAwaiter().GetResult();
                }
            }
            finally
            {
                Main.isSecondConversion = false;
                // Only the UI mode touches Main.UI here, matching the try block, where
                // command-line runs never use the form.
                if (!Main.isCommandLine)
                    Main.UI.StopRunningConversion();
            }
        }

        /// <summary>
        /// Collects the converted files under the given folder and either reports that no messages
        /// remain or shows them in a modal RemainingConversionIssues dialog. A missing folder only
        /// produces a message.
        /// </summary>
        public static void ViewRemainingConversionMessages(string path)
        {
            if (System.IO.Directory.Exists(path))
            {
                try
                {
                    // The view switch is undone in the finally, so the thumbnail view comes back
                    // even if scanning or the dialog throws.
                    Main.SwitchThumbnailViewToDetailsView();
                    List<string> convertedFiles = new List<string>();
                    // C#-to-C++ output is split into headers and sources, so both patterns are
                    // gathered into one list. Other converters search for the single destination
                    // extension.
                    if (App.isCSharpToCPlusPlusConverter)
                    {
                        Utilities.GetFilesPaths_RecurseSubfolders(path, "*.h", convertedFiles);
                        Utilities.GetFilesPaths_RecurseSubfolders(path, "*.cpp", convertedFiles);
                    }
                    else
                        Utilities.GetFilesPaths_RecurseSubfolders(path, "*" + App.DestinationFileExtension, convertedFiles);
                    bool noRemainingConversionMessages;
                    // The constructor reports through the out flag whether there is anything to
                    // show. The using block disposes the form after the modal dialog closes, or
                    // right away when only the message box is shown.
                    using (RemainingConversionIssues remainingConversionIssues = new RemainingConversionIssues(convertedFiles, out noRemainingConversionMessages))
                    {
                        if (noRemainingConversionMessages)
                            MessageBoxHelper.ShowMessage(Main.UI, "There are no remaining conversion messages for this item.");
                        else
                            remainingConversionIssues.ShowDialog(Main.UI);
                    }
                }
                finally
                {
                    Main.SwitchDetailsViewToThumbnailView();
                }
            }
            else
                MessageBoxHelper.ShowMessage("The path " + path + " was not found.");
        }

        /// <summary>
        /// Treats path as either one source file or a folder of them, and specialWordingPath as the
        /// second location to compare against. The branch taken depends on the App converter flags.
        /// The orphan tool dialog is opened only in the C#-to-VB or C#-to-TypeScript branch.
        /// </summary>
        public static void CommentOutRemainingOrphanedStatements(string path, string specialWordingPath)
        {
            if (App.isNonStaticFreeFormToC || App.isVBProjectToICSProjectConverter)
            {
                // File.Exists is tested before Directory.Exists, so a path naming a file always
                // takes the single-file route.
                if (System.IO.File.Exists(path)) // a single source code file
                {
                    string sourcePath = path;
                    if (System.IO.File.Exists(sourcePath))
                    {

                        string sourceDirPath = System.IO.Path.GetDirectoryName(sourcePath);

                        string secondSpecialWordingPath = specialWordingPath;
                        if (System.IO.File.Exists(secondSpecialWordingPath))
                        {
                            string secondSpecialWordingDirPath = System.IO.Path.GetDirectoryName(secondSpecialWordingPath);
                        }
                        else
                            MessageBoxHelper.ShowMessage(Main.UI, "The file " + secondSpecialWordingPath + " was not found.");
                    }
                    else
                        MessageBoxHelper.ShowMessage(Main.UI, "The file " + sourcePath + " was not found.");
                }
                else if (System.IO.Directory.Exists(path)) // several source code files
                {
                    string sourceDirPath = path;
                    string secondSpecialWordingPath = specialWordingPath;

                    GetSourceFilesAndSpecialWordingFilesLists(sourceDirPath, secondSpecialWordingPath, out List<string> sourceFilesPaths, out List<string> specialWordingFilesPaths);
                    int numberOfSourceFiles = sourceFilesPaths.Count;
                }
            }
            else
            {
                // In this branch a path that is neither a file nor a folder falls through both
                // tests without any message.
                if (App.isCSharpToVisualBasicConverter || App.isCSharpToTypeScriptConverter)
                {
                    if (System.IO.File.Exists(path)) // a single source code file
                    {
                        string sourcePath = path;
                        if (System.IO.File.Exists(sourcePath))
                        {

                            string sourceDirPath = System.IO.Path.GetDirectoryName(sourcePath);

                            string secondSpecialWordingPath = specialWordingPath;
                            // Here the second path must be an existing folder, because its files
                            // are gathered recursively by GetSpecialWordingFilesPaths.
                            if (System.IO.Directory.Exists(secondSpecialWordingPath))
                            {
                                List<string> sourcePaths;
                                bool foundExportsAttribute;
                                // Fills sourcePaths and foundExportsAttribute from the file and
                                // its folder. An empty list ends the method silently. A set flag
                                // shows an error instead of opening the tool.
                                GenericUtilities.Instance.GetFromAndToFilesCsBProject(sourceDirPath, sourcePath, out sourcePaths, out foundExportsAttribute);
                                if (sourcePaths.Count > 0)
                                {
                                    if (foundExportsAttribute)
                                        MessageBoxHelper.ShowError(NotificationStrings.ExportsAttributeFound);
                                    else
                                    {
                                        List<string> specialWordingFilesPaths;
                                        GetSpecialWordingFilesPaths(secondSpecialWordingPath, out specialWordingFilesPaths);

                                        // The tool receives both path lists. The using block
                                        // disposes it once its modal dialog closes.
                                        using (CS_VB_OrphanConverterTool afterFirstConversionCommentOutSecondSpecialWording = new CS_VB_OrphanConverterTool(sourcePaths, specialWordingFilesPaths))
                                        {
                                            afterFirstConversionCommentOutSecondSpecialWording.ShowDialog(Main.UI);
                                        }
                                    }
                                }
                            }
                            else
                                MessageBoxHelper.ShowMessage(Main.UI, "The path " + secondSpecialWordingPath + " was not found.");
                        }
                        else
                            MessageBoxHelper.ShowMessage(Main.UI, "The file " + sourcePath + " was not found.");
                    }
                    else if (System.IO.Directory.Exists(path)) // several source code files
                    {
                        string sourceDirPath = path;
                        string secondSpecialWordingPath = specialWordingPath;
                        List<string> sourceFilesPaths, specialWordingFilesPaths;
                        GetSourceFilesAndSpecialWordingFilesLists(sourceDirPath, secondSpecialWordingPath, out sourceFilesPaths, out specialWordingFilesPaths);
                        // When the list is empty no dialog opens; the helper has already shown a
                        // message for a missing folder or a folder without source files.
                        if (sourceFilesPaths.Count > 0)
                        {
                            using (CS_VB_OrphanConverterTool afterFirstConversionCommentOutSecondSpecialWording = new CS_VB_OrphanConverterTool(sourceFilesPaths, specialWordingFilesPaths))
                            {
                                afterFirstConversionCommentOutSecondSpecialWording.ShowDialog(Main.UI);
                            }
                        }
                    }
                }
                else
                {
                    // Other converters take path as a folder without a file check. The helper
                    // reports a missing folder by message and returns empty lists.
                    string sourceDirPath = path;
                    string secondSpecialWordingPath = specialWordingPath;
                    List<string> sourceFilesPaths, specialWordingFilesPaths;
                    GetSourceFilesAndSpecialWordingFilesLists(sourceDirPath, secondSpecialWordingPath, out sourceFilesPaths, out specialWordingFilesPaths);
                    int numberOfSourceFiles = sourceFilesPaths.Count;
                }
            }
        }

        /// <summary>
        /// Both out lists are always non-null. The second folder is scanned only after the source
        /// folder has yielded at least one file with App.SourceFileExtension. For example, an
        /// existing source folder with no matching files shows a message and leaves both lists
        /// empty.
        /// </summary>
        private static void GetSourceFilesAndSpecialWordingFilesLists(string sourceDirPath, string specialWordingPath, out List<string> sourceFilesPaths, out List<string> specialWordingFilesPaths)
        {
            sourceFilesPaths = new List<string>();
            specialWordingFilesPaths = new List<string>();

            if (System.IO.Directory.Exists(sourceDirPath))
            {
                if (System.IO.Directory.Exists(specialWordingPath))
                {
                    Utilities.GetFilesPaths_RecurseSubfolders(sourceDirPath, "*" + App.SourceFileExtension, sourceFilesPaths);
                    if (sourceFilesPaths.Count > 0)
                    {
                        // Each extension is searched in its own recursive pass into the same list,
                        // so results come grouped: .h files first, then .cpp, then the extension
                        // set in preferences.
                        string[] sourceFileExtensions = { ".h", ".cpp", Options.Preferences.CSharpOutputFileExtension };

                        for (int i = 0; i < sourceFileExtensions.Length; i++)
                        {
                            Utilities.GetFilesPaths_RecurseSubfolders(specialWordingPath, "*" + sourceFileExtensions[i], specialWordingFilesPaths);
                        }
                    }
                    else
                        MessageBoxHelper.ShowMessage(Main.UI, "The path " + sourceDirPath + " did not contain any original source code files.");
                }
                else
                    MessageBoxHelper.ShowMessage(Main.UI, "The path " + specialWordingPath + " was not found.");
            }
            else
                MessageBoxHelper.ShowMessage(Main.UI, "The path " + sourceDirPath + " was not found.");
        }

        /// <summary>
        /// Performs the same three-extension scan as the second half of
        /// GetSourceFilesAndSpecialWordingFilesLists but does not depend on any source files. A
        /// missing folder shows a message and leaves the list empty.
        /// </summary>
        private static void GetSpecialWordingFilesPaths(string specialWordingPath, out List<string> specialWordingFilesPaths)
        {
            specialWordingFilesPaths = new List<string>();

            if (System.IO.Directory.Exists(specialWordingPath))
            {
                string[] sourceFileExtensions = { ".h", ".cpp", Options.Preferences.CSharpOutputFileExtension };

                for (int i = 0; i < sourceFileExtensions.Length; i++)
                {
                    Utilities.GetFilesPaths_RecurseSubfolders(specialWordingPath, "*" + sourceFileExtensions[i], specialWordingFilesPaths);
                }
            }
            else
                MessageBoxHelper.ShowMessage(Main.UI, "The path " + specialWordingPath + " was not found.");
            
        }
    }
}
