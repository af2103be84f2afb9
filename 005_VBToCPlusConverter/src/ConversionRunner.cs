/*
 * Runs a CodeConverter and opens the remaining-issue forms for converted output. On the command
 * line, RunConversion converts synchronously and writes pass and file names to the console. In the
 * GUI it runs Convert on a shared BackgroundWorker and turns the converter's events into coded
 * ReportProgress calls, which Worker_ProgressChanged decodes onto the main form. It then pumps the
 * message loop until the worker finishes and rethrows any worker exception. The remaining-items
 * methods collect original and converted files from folders by extension, open RemainingItemsForm
 * or BatchRemainingItemsForm modally, and report missing paths through message boxes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;
using System.Runtime.ExceptionServices;

internal static class ConversionRunner
{
    /// <summary>
    /// A single worker is shared by every GUI conversion. RunWorkerAsync throws
    /// InvalidOperationException while the worker is busy, and RunConversion waits for it to finish
    /// before returning.
    /// </summary>
    private static readonly BackgroundWorker _worker = new BackgroundWorker();
    /// <summary>
    /// Set by RunConversion before either path starts, and read by Worker_DoWork on the worker
    /// thread.
    /// </summary>
    private static CodeConverter _converter;
    /// <summary>
    /// Exception thrown by Convert on the worker thread, rethrown by RunConversion after the wait loop.
    /// </summary>
    private static Exception _workerError;
    /// <summary>
    /// WorkerReportsProgress must be true, otherwise ReportProgress throws
    /// InvalidOperationException as soon as the converter raises its first event.
    /// </summary>
    static ConversionRunner()
    {
        _worker.WorkerReportsProgress = true;
        _worker.WorkerSupportsCancellation = true;
        _worker.DoWork += new DoWorkEventHandler(Worker_DoWork);
        _worker.ProgressChanged += new ProgressChangedEventHandler(Worker_ProgressChanged);
    }
    private static void Worker_DoWork(object sender, DoWorkEventArgs e)
    {
        try
        {
            // The exception is stored rather than left to the worker. RunConversion only polls
            // IsBusy and no completion handler is attached, so this field is the only route by
            // which the failure reaches the caller.
            _converter.Convert();
        }
        catch (Exception ex)
        {
            _workerError = ex;
        }
    } // Worker_DoWork
    private static void Worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
    {
        // The order of these tests matters. MaximumChanged reports -1 with an int UserState, the
        // same percentage as PassStarted, so the int test must come first. For example,
        // ReportProgress(-1, 250) sets the maximum to 250, while -1 with a pass name plus colon
        // sets the pass text.
        if (e.UserState is int)
        {
            Program.MainForm.SetProgressMaximum((int)e.UserState);
            return;
        }
        else if (e.ProgressPercentage == -1)
        {
            Program.MainForm.SetPass((string)e.UserState);
            return;
        }
        else if (e.ProgressPercentage == -2)
        {
            Program.MainForm.SetFileName((string)e.UserState);
            return;
        }
        // Anything else is a file count carried in ProgressPercentage with a null UserState.
        // ReportProgress does not range-check the percentage, so the negative codes and counts
        // above 100 both pass through unchanged.
        Program.MainForm.SetFileCount((int)e.ProgressPercentage);
    } // Worker_ProgressChanged
    public static void RunConversion(CodeConverter converter)
    {
        // IsConverting is cleared in the finally block on every exit, including when a worker
        // error is rethrown.
        Program.IsConverting = true;
        try
        {
            _converter = converter;
            if (Program.IsCommandLine) // Command Line version
            {
                // The command-line path runs Convert on the calling thread and only prints pass
                // and file names. The count and maximum events get empty handlers.
                _converter.PassStarted += pass => Console.WriteLine(pass + "...");
                _converter.FileStarted += fileName => Console.WriteLine(fileName);
                _converter.FileCountChanged += fileCount => { };
                _converter.MaximumChanged += newMax => { };
                _converter.Convert();
            }
            else // GUI version
            {
                // Each converter event becomes a ReportProgress call whose percentage and state
                // encode the event: -1 with a string is a pass, -2 with a string is a file name,
                // the count with null is a file count, and -1 with an int is a new maximum. These
                // handlers are added to the converter passed in on every call.
                _converter.PassStarted += pass => _worker.ReportProgress(-1, pass + ":");
                _converter.FileStarted += fileName => _worker.ReportProgress(-2, fileName);
                _converter.FileCountChanged += fileCount => _worker.ReportProgress((int)fileCount, null);
                _converter.MaximumChanged += newMax => _worker.ReportProgress(-1, (int)newMax);
                // The progress display starts from the converter's FileCount before the worker
                // starts, and EndProgress in the finally block closes it.
                Program.MainForm.StartProgress(_converter.FileCount);
                // Cleared so that an error from a previous run is not rethrown for this one.
                _workerError = null;
                _worker.RunWorkerAsync();
                // This loop keeps the UI responsive while waiting. DoEvents processes queued
                // window messages, including the ProgressChanged callbacks the BackgroundWorker
                // posts back to this thread, and the 1 ms sleep keeps the loop from spinning a
                // core.
                while (_worker.IsBusy)
                {
                    Application.DoEvents();
                    Thread.Sleep(1); // ~ 0% CPU usage
                }
                // Capture(...).Throw() rethrows the worker's exception on this thread and keeps
                // its original stack trace.
                if (_workerError != null)
                    ExceptionDispatchInfo.Capture(_workerError).Throw();
            }
        }
        finally
        {
            Program.IsConverting = false;
            if (!Program.IsCommandLine) // GUI version
                Program.MainForm.EndProgress();
        }
    } // RunConversion
    /// <summary>
    /// Opens the RemainingItemsForm.
    /// </summary>
    public static void ShowRemainingItems(string folderPath)
    {
        // With header files enabled, both .h and .cpp files are collected and the converted
        // extension is ignored. Otherwise only files with App.ConvertedFileExtension are
        // collected.
        if (Directory.Exists(folderPath))
        {
            try
            {
                // BeginBusy is paired with EndBusy in the finally block, so the busy state ends
                // even if the scan or the form throws.
                Program.BeginBusy();

                List<string> codeFilesList = new List<string>();
                if (App.CreateHeaderFiles)
                {
                    FileHelper.AddFiles(folderPath, "*.h", codeFilesList);
                    FileHelper.AddFiles(folderPath, "*.cpp", codeFilesList);
                }
                else
                {
                    FileHelper.AddFiles(folderPath, "*" + App.ConvertedFileExtension, codeFilesList);
                }

                bool areNoRemainingIssues;
                // The form's constructor reports through areNoRemainingIssues whether anything is
                // left. When nothing is left, a message box is shown instead of the dialog. The
                // form is disposed in either case.
                using (RemainingItemsForm remainingItemsForm = new RemainingItemsForm(codeFilesList, out areNoRemainingIssues))
                {
                    if (areNoRemainingIssues)
                    {
                        MessageHelper.ShowMessage(Program.MainForm, "There are no remaining conversion messages for this item.");
                    }
                    else
                    {
                        remainingItemsForm.ShowDialog(Program.MainForm);
                    }
                }
            }
            finally
            {
                Program.EndBusy();
            }
        }
        else
        {
            MessageHelper.ShowMessage("The path " + folderPath + " was not found.");
        }
    }
    public static void ShowRemainingItemsFixes(string originalPath, string convertedPath)
    {
        if (App.IsFileMode || App.IsFolderMode) // File or folder
        {
            if (File.Exists(originalPath)) // Selected a file.
            {
                string originalFilePath = originalPath;
                if (File.Exists(originalFilePath))
                {
                    string originalFolderPath = Path.GetDirectoryName(originalFilePath);
                    string convertedFilePath = convertedPath;
                    if (File.Exists(convertedFilePath))
                    {
                        string convertedFolderPath = Path.GetDirectoryName(convertedFilePath);
                    }
                    else
                    {
                        MessageHelper.ShowMessage(Program.MainForm, "The file " + convertedFilePath + " was not found.");
                    }
                }
                else
                {
                    MessageHelper.ShowMessage(Program.MainForm, "The file " + originalFilePath + " was not found.");
                }
            }
            else if (Directory.Exists(originalPath)) // Selected a folder.
            {
                GetOriginalAndConvertedFiles(originalPath, convertedPath, out List<string> _, out List<string> _);
            }
        }
        else if (App.IsBatchMode) // Batch
        {
            // For a single file in batch mode, convertedPath is treated as a folder. The scanner
            // runs against the file and its folder, and the files listed from convertedPath are
            // handed to the form.
            if (File.Exists(originalPath)) // Selected a single file. Open the BatchRemainingItemsForm with a single file.
            {
                string originalFilePath = originalPath;
                if (File.Exists(originalFilePath))
                {
                    string originalFolderPath = Path.GetDirectoryName(originalFilePath);
                    string convertedFolderPath = convertedPath;
                    if (Directory.Exists(convertedFolderPath))
                    {
                        RemainingItemsScanner.Instance.GetRemainingItems(originalFolderPath, originalFilePath, out List<string> oneItemList, out bool isRemainingItemsFormNotNeeded);

                        // An empty result list shows nothing at all. A non-empty one shows a note
                        // when the scanner reports the form is not needed, and otherwise opens the
                        // form.
                        if (oneItemList.Count > 0)
                        {
                            if (isRemainingItemsFormNotNeeded)
                            {
                                MessageHelper.ShowNote(Messages.RemainingItemsFormNotNeeded);
                            }
                            else
                            {
                                GetConvertedFiles(convertedFolderPath, out List<string> convertedFilesList);
                                using (BatchRemainingItemsForm remainingItemsForm = new BatchRemainingItemsForm(oneItemList, convertedFilesList))
                                {
                                    remainingItemsForm.ShowDialog(Program.MainForm);
                                }
                            }
                        }
                    }
                    else
                    {
                        MessageHelper.ShowMessage(Program.MainForm, "The path " + convertedFolderPath + " was not found.");
                    }
                }
                else
                {
                    MessageHelper.ShowMessage(Program.MainForm, "The file " + originalFilePath + " was not found.");
                }
            }
            else if (Directory.Exists(originalPath)) // Selected multiple files. Open the BatchRemainingItemsForm with multiple files.
            {
                // The form opens only when originals were found. A missing path is reported inside
                // GetOriginalAndConvertedFiles and also leaves this list empty.
                GetOriginalAndConvertedFiles(originalPath, convertedPath, out List<string> originalFilesList, out List<string> convertedFilesList);

                if (originalFilesList.Count > 0)
                {
                    using (BatchRemainingItemsForm remainingItemsForm = new BatchRemainingItemsForm(originalFilesList, convertedFilesList))
                    {
                        remainingItemsForm.ShowDialog(Program.MainForm);
                    }
                }
            }
        }
        else // workspace
        {
            GetOriginalAndConvertedFiles(originalPath, convertedPath, out List<string> _, out List<string> _);
        }
    } // ShowRemainingItemsFixes
    private static void GetOriginalAndConvertedFiles(string originalFolderPath, string convertedFolderPath, out List<string> originalFilesList, out List<string> convertedFilesList)
    {
        // Both lists are created first so callers always receive non-null lists. On a missing
        // path, or when no originals are found, a message is shown and the lists stay empty.
        originalFilesList = new List<string>();
        convertedFilesList = new List<string>();

        if (Directory.Exists(originalFolderPath))
        {
            if (Directory.Exists(convertedFolderPath))
            {
                FileHelper.AddFiles(originalFolderPath, "*" + App.OriginalFileExtension, originalFilesList);

                if (originalFilesList.Count > 0)
                {
                    if (App.IsFileMode || App.IsFolderMode || App.IsSolutionMode || App.IsProjectMode || App.IsWebSiteMode)
                    {
                        // In these modes each converted path is derived from its original, so the
                        // two lists line up by index.
                        for (int i = 0; i < originalFilesList.Count; i++)
                        {
                            string convertedFilePath = PathHelper.GetConvertedPath(originalFilesList[i], originalFolderPath, convertedFolderPath, false, true, true);
                            // The original extension is cut off by its length and the converted
                            // one is appended. If the original extension were ".vb",
                            // "...\Form1.vb" would become "...\Form1" plus
                            // App.ConvertedFileExtension. This relies on the path returned by
                            // GetConvertedPath still ending in the original extension.
                            convertedFilePath = convertedFilePath.Substring(0, convertedFilePath.Length - App.OriginalFileExtension.Length) + App.ConvertedFileExtension;
                            convertedFilesList.Add(convertedFilePath);
                        }
                    }
                    else
                    {
                        // Here the converted list comes from a directory scan that is independent
                        // of the originals, so its order and length need not match the original
                        // list. Files found with .h are added before those found with .cpp.
                        if (App.CreateHeaderFiles) // header or code file
                        {
                            string[] extensionsArray = new string[] { ".h", ".cpp" };
                            for (int j = 0; j < extensionsArray.Length; j++)
                            {
                                FileHelper.AddFiles(convertedFolderPath, "*" + extensionsArray[j], convertedFilesList);
                            }
                        }
                        else // code file only
                        {
                            FileHelper.AddFiles(convertedFolderPath, "*" + App.ConvertedFileExtension, convertedFilesList);
                        }
                    }
                }
                else
                {
                    MessageHelper.ShowMessage(Program.MainForm, "The path " + originalFolderPath + " did not contain any original source code files.");
                }
            }
            else
            {
                MessageHelper.ShowMessage(Program.MainForm, "The path " + convertedFolderPath + " was not found.");
            }
        }
        else
        {
            MessageHelper.ShowMessage(Program.MainForm, "The path " + originalFolderPath + " was not found.");
        }
    } // private static void GetOriginalAndConvertedFiles
    private static void GetConvertedFiles(string convertedFolderPath, out List<string> convertedFilesList)
    {
        // Always returns a non-null list, which is empty and accompanied by a message when the
        // folder is missing. The extension choice mirrors the scan in
        // GetOriginalAndConvertedFiles.
        convertedFilesList = new List<string>();

        if (Directory.Exists(convertedFolderPath))
        {
            if (App.CreateHeaderFiles) // header or code file
            {
                string[] extensionsArray = new string[] { ".h", ".cpp" };
                for (int i = 0; i < extensionsArray.Length; i++)
                {
                    FileHelper.AddFiles(convertedFolderPath, "*" + extensionsArray[i], convertedFilesList);
                }
            }
            else // code file only
            {
                FileHelper.AddFiles(convertedFolderPath, "*" + App.ConvertedFileExtension, convertedFilesList);
            }
        }
        else
        {
            MessageHelper.ShowMessage(Program.MainForm, "The path " + convertedFolderPath + " was not found.");
        }
    } // private static void GetConvertedFiles
} // ConversionRunner
