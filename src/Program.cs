/*
 * Starts the application: it looks for switches that open a help document or the prompt window,
 * and otherwise checks the licence, loads the shell-menu selection record and opens the main or
 * progress window for its files. Selected paths pass through FilterInputFiles before a main window
 * gets them; it cleans each path and drops entries of the wrong kind for the action. Any exception
 * raised inside the try block is caught at the end and handed to the shared ErrorHandler.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

using Security;
using ShellMenuData;

using EncryptEasy.Common;
using KellermanSoftware.EncryptionLibrary;

static class Program
{
    /// <summary>
    /// Assigned only on the licence path; it stays null when a help or prompt switch is handled.
    /// </summary>
    public static Security.License License;
    public static string AppTitle = Application.ProductName;
    /// <summary>
    /// Created before the try block so the catch handler always has a logger.
    /// </summary>
    public static ErrorLog ErrorHandler;

    [STAThread]
    public static void Main()
    {
        ErrorHandler = new ErrorLog();
        try
        {
            // Both calls come before any form is created, because
            // SetCompatibleTextRenderingDefault throws once a window exists.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // Switches are tried in this order and matched without regard to case; the first match
            // wins, and all three skip the licence check.
            if (HasArgument(StringTable.GetString(1641057276)))
            {
                ExternalLauncher.OpenUserGuide();
            }
            else if (HasArgument(StringTable.GetString(1641057464)))
            {
                ExternalLauncher.OpenReadme();
            }
            else if (HasArgument(StringTable.GetString(1641058568)))
            {
                Application.Run(new PromptForm());
            }
            else
            {
                string temporaryPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);

                // The licence file sits in the per-user local application data folder.
                License = new Security.License(temporaryPath + Path.DirectorySeparatorChar + StringTable.GetString(1641057241),
                                               LocalizedStrings.GetSecondaryText(), LocalizedStrings.GetPrimaryText());
                // A failed check ends Main with no window; the delegate lets the licence code open
                // the registration page.
                if (!License.CheckLicense(SetupStrings.GetText18(), SetupStrings.GetText17(), SetupStrings.GetText21(),
                                          SetupStrings.GetText09(), new ShowRegistrationPageDelegate(ProcessLauncher.OpenReadme)))
                {
                    return;
                }


                ShellMenuDataRec smdr = new ShellMenuDataRec();

                // Load fills the record passed by reference, and its Action selects the window to
                // open.
                ShellMenuDataManager.Load(ref smdr);
                switch (smdr.Action)
                {
                    case CommandLineActions.EncryptDialog:
                    case CommandLineActions.DecryptDialog:
                        {
                            // If no entry survives filtering, a message that depends on the action
                            // is shown and no window opens.
                            if (FilterInputFiles(smdr.InputFiles, smdr.Action))
                            {
                                Application.Run(new MainForm(smdr.InputFiles, smdr.Action));
                            }
                            else
                            {
                                MessageBox.Show(smdr.Action == CommandLineActions.EncryptDialog ? SetupStrings.GetText05() : SetupStrings.GetText07());
                            }

                            break;
                        }
                    case CommandLineActions.Show:
                        Application.Run(new ProgressForm(smdr.InputFiles));
                        break;

                    // With no shell-menu action, the raw arguments become the file list, and index
                    // 0, the program path, is removed. Filtering then drops only paths that are
                    // neither a folder nor a file, and its result is not checked.
                    case CommandLineActions.None:
                        {
                            smdr.InputFiles.AddRange(Environment.GetCommandLineArgs());
                            smdr.InputFiles.RemoveAt(0);
                            FilterInputFiles(smdr.InputFiles, smdr.Action);
                            Application.Run(new MainForm(smdr.InputFiles, smdr.Action));
                            break;
                        }
                }
            }

        }
        catch (Exception exception)
        {
            ErrorHandler.WriteError(exception);
        }
    }

    /// <summary>
    /// Edits the list in place and returns true if anything remains. Existing folders are always
    /// kept; a file is dropped if it is missing, or if encrypting and its upper-cased extension
    /// equals the fixed one, or if decrypting and it does not.
    /// </summary>
    private static bool FilterInputFiles(List<string> inputFiles, CommandLineActions action)
    {
        for (int i = 0; i < inputFiles.Count; i++)
        {
            inputFiles[i] = inputFiles[i].Replace(StringTable.GetString(1641056190), string.Empty);
            if (!Directory.Exists(inputFiles[i]))
            {
                string ext = Path.GetExtension(inputFiles[i]).ToUpper();
                if (!File.Exists(inputFiles[i]) ||
                    (action == CommandLineActions.EncryptDialog && ext == StringTable.GetString(1641061910) ||
                     (action == CommandLineActions.DecryptDialog && ext != StringTable.GetString(1641061910))))
                {
                    inputFiles.RemoveAt(i);
                    // Stepping back re-checks slot i, which now holds the next entry; with [a, b],
                    // removing a moves b to 0 and it is still tested.
                    i--;
                }
            }
        }
        return inputFiles.Count > 0;
    }

    /// <summary>
    /// Every argument is compared, including the program path at index 0, with both sides
    /// lower-cased.
    /// </summary>
    public static bool HasArgument(string commandLine)
    {
        string[] args = Environment.GetCommandLineArgs();
        foreach (string arg in args)
        {
            if (arg.ToLower() == commandLine.ToLower())
            {
                return true;
            }
        }
        return false;
    }
}
