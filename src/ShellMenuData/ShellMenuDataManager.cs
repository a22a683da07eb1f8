/*
 * The selection that the shell menu hands to the program: an action and its files. The menu
 * starts the program with the action's name as first argument and the selected paths after it.
 */
using System;
using System.Collections.Generic;
using EncryptEasy.Common;

namespace ShellMenuData
{
    public struct ShellMenuDataRec
    {
        public CommandLineActions Action;
        public List<string> InputFiles;
    }

    public static class ShellMenuDataManager
    {
        /// <summary>
        /// Only EncryptDialog, DecryptDialog and Show come from the menu; any other first argument
        /// leaves the action None and the file list empty.
        /// </summary>
        public static void Load(ref ShellMenuDataRec record)
        {
            string[] args = Environment.GetCommandLineArgs();
            record.Action = CommandLineActions.None;
            record.InputFiles = new List<string>();
            if (args.Length > 1 && (args[1] == CommandLineActions.EncryptDialog.ToString() ||
                args[1] == CommandLineActions.DecryptDialog.ToString() || args[1] == CommandLineActions.Show.ToString()))
            {
                record.Action = (CommandLineActions)Enum.Parse(typeof(CommandLineActions), args[1]);
                for (int i = 2; i < args.Length; i++)
                    record.InputFiles.Add(args[i]);
            }
        }
    }
}
