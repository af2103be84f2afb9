using System;
using System.Collections.Generic;
using System.IO;

static class ProjectConversion
{
    /// <summary>
    /// Checks the input, confirms the output folder, and then converts the whole project. Errors in
    /// command-line mode switch IsCommandLine off so the error is shown to the user and the prompt
    /// appears.
    /// </summary>
    public static void ConvertProject(string projectPath, string targetFolder, bool quiet)
    {
        Host.MainForm.ShowStatus("");
        if (App.IsConversionBlocked)
        {
            return;
        }

        else if (projectPath.Length == 0)
        {
            if (Host.IsCommandLine)
            {
                Host.IsCommandLine = false;
            }
            Host.ShowError("Select a " + App.SourceLanguageName + " project to convert.");
            Host.MainForm.ShowPrompt();
            return;
        }

        else if (!System.IO.File.Exists(projectPath))
        {
            if (Host.IsCommandLine)
            {
                Host.IsCommandLine = false;
            }
            Host.ShowError("The " + App.SourceLanguageName + " project specified does not exist.");
            Host.MainForm.ShowPrompt();
            return;
        }

        else
        {
            string directoryName = Path.GetDirectoryName(projectPath);
            if (!FolderHelper.ConfirmTargetFolder(targetFolder, directoryName))
            {
                Host.MainForm.HideStopLink();
                return;
            }
            else
            {
                // Controls are disabled only in GUI mode. The finally block enables them again on
                // every exit from the try, including errors and cancels.
                if (!Host.IsCommandLine)
                {
                    Host.MainForm.ControlsEnabled = false;
                }

                try
                {
                    // This is cleared before the conversion starts and set again only after a
                    // conversion that produced files. A failed or cancelled run therefore never
                    // keeps partial output.
                    Host.MainForm.KeepConvertedCode = false;

                    Host.MainForm.ShowStatus(targetFolder);
                    int fileCount, startTickCount = Environment.TickCount; //stopwatch

                    ConversionStatus.Reset(); //reset the conversion status

                    bool hasError;
                    // Progress messages are turned off when the caller asks for quiet or when
                    // running from the command line. Empty regions are removed unless the option
                    // to keep them is set.
                    ProjectConverter.Instance.ConvertProject(directoryName, projectPath, targetFolder, out fileCount, quiet || Host.IsCommandLine, !Options.KeepEmptyRegions, out hasError); //removeEmptyRegions

                    if (hasError)
                    {
                        Host.ReportError(ProjectConverter.Instance.LastError);
                        return; //ERROR
                    }

                    // Cancellation is checked only after the project converter returns, so
                    // post-processing and timing are skipped for a cancelled run.
                    if (App.Cancel)
                    {
                        if (Host.IsCommandLine)
                        {
                            Console.WriteLine("The project conversion was cancelled.");
                            return;
                        }
                        else
                        {
                            Host.ShowMessage("The project conversion was cancelled.");
                            return;
                        }
                    }

                    if (App.IsObjectPascal)
                    {
                        PascalPostProcessor.Run();
                    }

                    if (!quiet)
                    {
                        Host.MainForm.ShowElapsedTime(startTickCount, fileCount);
                    }

                    if (fileCount > 0)
                    {
                        if (App.IsForm2CS)
                        {
                            App.OnFilesConverted();
                        }

                        if (Host.IsCommandLine && !quiet)
                        {
                            Console.WriteLine(ConversionStatus.Summary);

                            // This runs only in command-line mode when not quiet. A quiet
                            // command-line run does not reach this line.
                            Host.Finish();
                        }
                        else
                        {
                            if (!quiet)
                            {
                                Host.MainForm.ActivateStatusTab(); //make status tab active
                            }

                            Host.MainForm.KeepConvertedCode = true;
                        }
                    }
                }
                finally
                {
                    if (!Host.IsCommandLine)
                    {
                        Host.MainForm.ControlsEnabled = true;
                    }
                }
            }
        }
    }
}
