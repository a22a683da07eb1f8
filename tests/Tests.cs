/*
 * The project's tests: a plain console runner, built against bin/EncryptEasy.exe by tests/run.sh.
 * Every job that starts from Program.Main first reads a hidden StringTable text whose table
 * is not in the project, so these tests reach the rules the jobs rest on directly.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using EncryptEasy.Common;
using EncryptEasy.UI;
using KellermanSoftware.EncryptionLibrary;
using ShellMenuData;

static class Tests
{
    static int passed, failed;

    static void Check(string name, bool condition)
    {
        if (condition) passed++; else { failed++; Console.WriteLine("FAIL: " + name); }
    }

    static void Run(string name, Action test)
    {
        try { test(); }
        catch (Exception e) { failed++; Console.WriteLine("FAIL: " + name + ": " + e); }
    }

    static int Main(string[] args)
    {
        Run("main form state", MainFormStateCopies);
        Run("password checksum", PasswordChecksum);
        Run("path shortening", PathShortening);
        Run("shell menu record", ShellMenuRecord);
        Run("shred job", ShredJobReports);
        Run("wizard folder", WizardFolder);
        Console.WriteLine(passed + " passed, " + failed + " failed");
        return failed == 0 ? 0 : 1;
    }

    // A new state deletes sources after both operations and uses AES; a clone keeps every
    // option and is edited apart from the original.
    static void MainFormStateCopies()
    {
        MainFormState state = new MainFormState();
        Check("defaults", state.ShowOptions() && state.DeleteSourceAfterEncrypt() && state.DeleteSourceAfterDecrypt()
            && !state.MakeSfx() && state.Algorithm() == EncryptionProvider.AES && state.Password() == string.Empty);
        state.MakeSfx(true);
        state.AllInOne(true);
        state.UseCompression(true);
        state.DeleteSourceAfterDecrypt(false);
        state.Algorithm(EncryptionProvider.Rijndael);
        state.Password("secret");
        state.FormPosition(new Point(3, 4));
        MainFormState copy = (MainFormState)state.Clone();
        Check("clone keeps options", copy.MakeSfx() && copy.AllInOne() && copy.UseCompression() && !copy.DeleteSourceAfterDecrypt()
            && copy.Algorithm() == EncryptionProvider.Rijndael && copy.Password() == "secret" && copy.FormPosition() == new Point(3, 4));
        copy.Password("other");
        copy.MakeSfx(false);
        Check("clone is apart", state.Password() == "secret" && state.MakeSfx());
    }

    // The trailer's checksum hash: equal text gives equal value, one changed character another,
    // and the value stays within nine decimal digits.
    static void PasswordChecksum()
    {
        EncryptDecryptJob job = (EncryptDecryptJob)FormatterServices.GetUninitializedObject(typeof(EncryptDecryptJob));
        int first = job.ComputeHash("password");
        Check("stable", first == job.ComputeHash("password"));
        Check("differs", first != job.ComputeHash("passwore"));
        Check("range", Math.Abs(job.ComputeHash(new string('x', 500))) < 1000000000 && job.ComputeHash(string.Empty) == 0);
    }

    // A path too wide loses middle folders to "..." but keeps its first and last part; a path that
    // fits, or has no middle, is left alone.
    static void PathShortening()
    {
        string sep = Path.DirectorySeparatorChar.ToString();
        string path = string.Join(sep, new string[] { "root", "alpha", "beta", "gamma", "delta", "file.txt" });
        using (Bitmap bitmap = new Bitmap(10, 10))
        using (Graphics graphics = Graphics.FromImage(bitmap))
        using (Font font = new Font(FontFamily.GenericSansSerif, 8f))
        {
            string shortened = PathShortener.ShortenPath(path, graphics, font, 60);
            Check("shortened", shortened.StartsWith("root" + sep) && shortened.EndsWith(sep + "file.txt") && shortened.Contains("...")
                && shortened.Length < path.Length);
            Check("fits", PathShortener.ShortenPath(path, graphics, font, 2000) == path);
            Check("no middle", PathShortener.ShortenPath("root" + sep + "file.txt", graphics, font, 1) == "root" + sep + "file.txt");
        }
    }

    // Run by tests/run.sh with "Show a b": the menu's action and its files; other first words
    // leave the action None.
    static void ShellMenuRecord()
    {
        ShellMenuDataRec record = new ShellMenuDataRec();
        ShellMenuDataManager.Load(ref record);
        Check("show", record.Action == CommandLineActions.Show && string.Join(",", record.InputFiles.ToArray()) == "a,b");
    }

    // The progress window's job, given the paths as ProgressForm lists them (contents before their
    // folder): every file is erased, every folder removed, and each item reported with its result.
    // It is built without its constructor, whose licence-data lookup needs the hidden table.
    static void ShredJobReports()
    {
        string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        Directory.CreateDirectory(Path.Combine(folder, "inner"));
        File.WriteAllText(Path.Combine(folder, "inner", "a.txt"), "alpha");
        File.WriteAllText(Path.Combine(folder, "b.txt"), "beta");
        ShredJob job = (ShredJob)FormatterServices.GetUninitializedObject(typeof(ShredJob));
        typeof(EncryptionJobBase).GetField("Encryptor", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(job, new Encryption());
        job.Paths = new List<string> { Path.Combine(folder, "inner", "a.txt"), Path.Combine(folder, "inner"),
            Path.Combine(folder, "missing.txt"), Path.Combine(folder, "b.txt"), folder };
        List<ItemDetails> reports = new List<ItemDetails>();
        bool finished = false;
        job.AddProgress(delegate(EncryptionJobBase sender, ItemDetails details) { reports.Add(details); });
        job.AddFinished(delegate { finished = true; });
        job.Run();
        Check("removed", !Directory.Exists(folder));
        Check("reported", finished && reports.Count == 5 && reports[4].Percent() == 100 && reports[0].Result() == OperationResult.OK
            && reports[2].Result() == OperationResult.CanNotAccessFileShred && reports[4].Result() == OperationResult.OK);
    }

    // The decrypt wizard's folder page: until a folder is chosen its path is empty, so the wizard
    // asks for one instead of taking the box's text as the output folder.
    static void WizardFolder()
    {
        using (FolderPicker picker = new FolderPicker())
            Check("no folder yet", picker.GetPath() == string.Empty);
    }
}
