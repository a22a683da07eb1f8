/*
 * Runs one batch of file encryption, decryption or both over a list of files and folders, with the
 * options read from a MainFormState. The constructor splits the input into an encrypt list and a
 * decrypt list by extension, creates a temporary working directory and makes it the process's
 * current directory. Run then sets a step budget for progress and calls EncryptAll, DecryptAll or
 * both in turn, followed by DeleteEmptyDirectories when source deletion is on. Each encrypted file
 * gets a 9-byte trailer holding a password checksum, the algorithm and a compression flag;
 * DecryptAll reads and strips it before decrypting and writes it back whenever the source file is
 * kept. When MakeSfx is set, MoveToArchive runs an external tool over the working tree, and
 * Dispose removes that tree at the end.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;
using System.Threading;
using System.Text;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using KellermanSoftware.EncryptionLibrary;
using EncryptEasy.UI;
using EncryptEasy.Common;

/// <summary>
/// Handles encrypt and decrypt file actions.
/// </summary>
public sealed class EncryptDecryptJob : EncryptionJobBase, IDisposable
{
    #region Variables

    // Values
    private String password;

    // References
    private MainFormState state;

    // Actions
    private CommandLineActions action;

    // Inner variables
    private int currentStep, totalSteps, encryptSteps, decryptSteps;

    // Events
    private ItemCallback progressHandler;
    /// <summary>
    /// Raised at the end of Run, both after a normal finish and after a logged general error, but
    /// not after FileShredException or ThreadAbortException.
    /// </summary>
    private EventHandler finishedHandler;

    // Folders
    private String toolDirectory, outputDirectory, workingDirectory;

    // Root folder
    private String rootDirectory = String.Empty;

    // Pathes
    private List<String> encryptPaths, decryptPaths;

    #endregion

    #region Constructors

    /// <summary>
    /// Passes a null target folder, so decrypted files are written next to their encrypted sources.
    /// </summary>
    public EncryptDecryptJob(List<String> paths, MainFormState formState, String filePassword, CommandLineActions requestedAction, String toolFolder)
        : this(paths, formState, filePassword, requestedAction, toolFolder, null)
    {

    }

    /// <summary>
    /// Does all the file discovery up front, so files created later by EncryptAll are never in
    /// decryptPaths, even in Auto mode.
    /// </summary>
    public EncryptDecryptJob(List<String> paths, MainFormState formState, String filePassword, CommandLineActions requestedAction, String toolFolder, String targetFolder)
        : base(paths)
    {
        state = formState;
        password = filePassword;
        action = requestedAction;

        toolDirectory = toolFolder;
        outputDirectory = targetFolder;

        // Strips every trailing separator so later joins add exactly one: "C:\out\\" becomes
        // "C:\out". A null or empty folder is left as it is.
        while (!String.IsNullOrEmpty(outputDirectory) && outputDirectory.EndsWith(Path.DirectorySeparatorChar.ToString()))
            outputDirectory = outputDirectory.Substring(0, outputDirectory.Length - 1);

        // Sorting comes before the root is chosen, so the root is taken from the alphabetically
        // first file or directory.
        this.Files.Sort();
        this.Directories.Sort();

        // Loose files take precedence: if any exist, the root is the folder of the first file, and
        // otherwise it is the full path of the first directory. Both encrypt and decrypt paths are
        // later cut relative to this root by its length.
        if (this.Files.Count > 0)
            rootDirectory = Path.GetDirectoryName(this.Files[0]);
        else if (this.Directories.Count > 0)
            rootDirectory = Path.GetFullPath(this.Directories[0]);

        // The lists must exist before SortPaths runs, because SortPaths appends to them.
        encryptPaths = new List<String>();
        decryptPaths = new List<String>();

        // Loose files are classified as given, while each listed directory is searched recursively
        // below.
        SortPaths(this.Files);

        foreach (String s in this.Directories)
            SortPaths(Directory.GetFiles(s, StringTable.lf(1641061880), SearchOption.AllDirectories));

        // A random name under the temp folder keeps jobs from sharing a working tree.
        workingDirectory = Path.GetTempPath() + Path.GetRandomFileName();

        Directory.CreateDirectory(workingDirectory);

        // Later code relies on this: EncryptAll builds its staging paths from
        // Environment.CurrentDirectory, and DecryptAll's intermediate compressed file is a bare
        // file name resolved against it.
        Environment.CurrentDirectory = workingDirectory;
    }

    #endregion

    #region Event Methods

    // StatusChanged
    [MethodImplAttribute(MethodImplOptions.Synchronized)]
    public void AddProgress(ItemCallback handler)
    {
        // MethodImplOptions.Synchronized locks the job instance, so concurrent add and remove
        // calls on the delegate are serialized.
        progressHandler += handler;
    }

    [MethodImplAttribute(MethodImplOptions.Synchronized)]
    public void RemoveProgress(ItemCallback handler)
    {
        progressHandler -= handler;
    }

    // ActionFinished
    [MethodImplAttribute(MethodImplOptions.Synchronized)]
    public void AddFinished(EventHandler handler)
    {
        finishedHandler += handler;
    }

    [MethodImplAttribute(MethodImplOptions.Synchronized)]
    public void RemoveFinished(EventHandler handler)
    {
        finishedHandler -= handler;
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Safe to call more than once, because it checks that the working directory still exists and
    /// ignores any failure while deleting it.
    /// </summary>
    public void Dispose()
    {
        if (!String.IsNullOrEmpty(workingDirectory) && System.IO.Directory.Exists(workingDirectory))
        {
            try
            {
                // The current directory is moved away first because the constructor made the
                // working directory current, and the process's own current directory blocks
                // deleting that folder.
                Environment.CurrentDirectory = System.IO.Path.GetTempPath();

                Directory.Delete(workingDirectory, true);
            }
            catch { }
        }
    }

    /// <summary>
    /// Starts the encrypt and decrypt action.
    /// Must be called directly after creating the job.
    /// </summary>
    public void Run()
    {
        try
        {
            // Per-file step costs: encryption costs 1 for encrypting, plus 1 for compressing, plus
            // 1 for a per-file archive move (MakeSfx without AllInOne). Decryption costs 2 for
            // decrypting, plus 1 for erasing the source. For example, compression on with separate
            // archives gives 3 steps per file, so 4 files give a totalSteps of 12.
            currentStep = 0;

            encryptSteps = 1;
            decryptSteps = 2;

            if (state.UseCompression())
                encryptSteps++;

            if (state.MakeSfx() && !state.AllInOne())
                encryptSteps++;

            if (state.DeleteSourceAfterDecrypt())
                decryptSteps++;

            Cancel();

            // The action chooses which lists count toward totalSteps. Auto counts both lists,
            // because EncryptAll and DecryptAll share currentStep, and DecryptAll starts from
            // wherever EncryptAll left it.
            switch (action)
            {
                case CommandLineActions.Encrypt:
                    totalSteps = encryptPaths.Count * encryptSteps;
                    EncryptAll();

                    if (state.DeleteSourceAfterEncrypt())
                        DeleteEmptyDirectories();

                    break;

                case CommandLineActions.Decrypt:
                    totalSteps = decryptPaths.Count * decryptSteps;
                    DecryptAll();

                    if (state.DeleteSourceAfterDecrypt())
                        DeleteEmptyDirectories();

                    break;

                case CommandLineActions.Auto:
                    totalSteps = decryptPaths.Count * decryptSteps + encryptPaths.Count * encryptSteps;

                    // In Auto mode encryption runs first and decryption second; each works only on
                    // its own list from the constructor.
                    EncryptAll();
                    Cancel();
                    DecryptAll();

                    if (state.DeleteSourceAfterDecrypt() || state.DeleteSourceAfterEncrypt())
                        DeleteEmptyDirectories();

                    break;
            }

            // Finished
            if (finishedHandler != null)
                finishedHandler(this, new EventArgs());
        }
        catch (FileShredException) { }
        catch (ThreadAbortException) { }
        catch (Exception exception)
        {
            // Log exception
            try
            {
                // Logging is wrapped separately, so a failing logger still lets the finished
                // handler run.
                Program.ErrorHandler.WriteError(exception);
            }
            catch { }

            if (finishedHandler != null)
                finishedHandler(this, new EventArgs());
        }
    }

    #endregion

    // -----------------------------------------

    #region Private

    /// <summary>
    /// Progress in percent of the given steps.
    /// </summary>
    private static Int32 ProgressPercent(Int32 step, Int32 total)
    {
        // Integer percent capped at 100, with 0 for an empty budget. For example, step 3 of 8
        // gives 300 / 8 = 37.
        return total <= 0 ? 0 : Math.Min(100, step * 100 / total);
    }

    /// <summary>
    /// Checks the given paths for the correct extension and places them in seperate lists.
    /// </summary>
    /// <param name="paths">Path list.</param>
    private void SortPaths(IEnumerable<String> paths)
    {
        foreach (String s in paths)
        {
            // Skips any file whose parent folder name, without its extension, equals the fixed
            // value, so those files go into neither list.
            if (Path.GetFileNameWithoutExtension(Path.GetDirectoryName(s)) == StringTable.lf(1641061862))
                continue;

            // The extension is upper-cased before the comparison, so the match ignores case. A
            // matching file is queued for decryption, and every other file is queued for
            // encryption.
            if (Path.GetExtension(s).ToUpper() == StringTable.lf(1641061910))
                decryptPaths.Add(s);
            else
                encryptPaths.Add(s);
        }
    }

    /// <summary>
    /// Reads the current encryption provider and password checksum from the file.
    /// </summary>
    /// <param name="path">File to read from.</param>
    /// <param name="filePassword">Password.</param>
    /// <param name="compressed">File has been compressed.</param>
    /// <returns>Encryption provider of the file.</returns>
    private EncryptionProvider ReadTrailer(String path, String filePassword, out Boolean compressed)
    {
        EncryptionProvider provider;
        Int32 checksum;

        using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.ReadWrite, FileShare.Write))
        {
            // The trailer is the last 9 bytes: a 4-byte checksum, a 4-byte provider value and a
            // 1-byte compression flag, read in the same order that WriteTrailer appends them.
            stream.Position = stream.Length - 9;

            BinaryReader reader = new BinaryReader(stream);

            checksum = reader.ReadInt32();
            provider = (EncryptionProvider)reader.ReadInt32();
            compressed = reader.ReadBoolean();

            // On a match the trailer is cut off, so the file holds only ciphertext for
            // DecryptFile, and the caller must write it back if the file is kept. On a mismatch
            // the file is left untouched and FileAccessException signals a wrong password.
            if (checksum == ComputePasswordChecksum(filePassword))
                stream.SetLength(stream.Length - 9);
            else
                throw new FileAccessException();
        }

        return provider;
    }

    /// <summary>
    /// Stores the encryption provider and password checksum in the file.
    /// </summary>
    /// <param name="path">File to write to.</param>
    /// <param name="provider">Encryption provider.</param>
    /// <param name="compressed">File has been compressed.</param>
    /// <param name="filePassword">Password.</param>
    private void WriteTrailer(String path, EncryptionProvider provider, Boolean compressed, String filePassword)
    {
        Boolean written = false;

        // Retries with no limit until the file can be opened and written, so the trailer is always
        // restored before the method returns.
        while (!written)
        {
            try
            {
                using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.ReadWrite))
                {
                    stream.Position = stream.Length;

                    BinaryWriter writer = new BinaryWriter(stream);

                    // Writes the same three fields, in the same order, that ReadTrailer expects at
                    // the end of the file.
                    writer.Write(ComputePasswordChecksum(filePassword));
                    writer.Write((Int32)provider);
                    writer.Write(compressed);
                    writer.Flush();
                }

                written = true;
            }
            catch { }
        }
    }

    /// <summary>
    /// Creates a checksum for the given text.
    /// </summary>
    /// <param name="text">Text used to calculate checksum.</param>
    /// <returns>Checksum as Int32.</returns>
    public Int32 ComputeHash(String text)
    {
        // Mixes each byte of the UTF-16 little-endian encoding with add, shift and xor steps, then
        // applies a final avalanche. UInt32 arithmetic wraps on overflow instead of throwing,
        // because the project's checked setting is not shown as on.
        UInt32 hash = 0;

        foreach (Byte value in Encoding.Unicode.GetBytes(text))
        {
            hash += value;
            hash += (hash << 10);
            hash ^= (hash >> 6);
        }

        hash += (hash << 3);
        hash ^= (hash >> 11);
        hash += (hash << 15);

        // The remainder is below 1,000,000,000, which is less than Int32.MaxValue, so the cast
        // always gives a non-negative value.
        return (Int32)(hash % 1000000000);
    }

    /// <summary>
    /// Creates a checksum from a String.
    /// </summary>
    /// <param name="text">Text used to calculate checksum.</param>
    /// <returns>Checksum as Int32.</returns>
    private Int32 ComputePasswordChecksum(String text)
    {
        // The password is first encrypted with Rijndael under a fixed key, and the hash of that
        // ciphertext becomes the stored checksum. ReadTrailer and WriteTrailer both call this
        // method, so their values are comparable.
        String key = StringTable.lf(1641061916);

        return ComputeHash(Encryptor.EncryptString(EncryptionProvider.Rijndael, key, text));
    }

    /// <summary>
    /// Encrypts the source file and writes the result to the destination file.
    /// </summary>
    /// <param name="source">Source path</param>
    /// <param name="destination">Destination path</param>
    private void EncryptFile(String source, String destination)
    {
        // Encryption always uses the algorithm currently chosen in the form state. The caller
        // records that choice in the trailer, so decryption can pick the matching provider.
        Encryptor.EncryptFile(state.Algorithm(), password, source, destination);
    }

    /// <summary>
    /// Decrypts the source file and writes the result to the destination file.
    /// </summary>
    /// <param name="source">Source path</param>
    /// <param name="destination">Destination path</param>
    /// <param name="provider">Encryption provider</param>
    private void DecryptFile(String source, String destination, EncryptionProvider provider)
    {
        // Opening with write access and closing at once makes a locked or read-only source fail
        // here as an exception, before any decryption starts.
        using (FileStream stream = new FileStream(source, FileMode.OpenOrCreate, FileAccess.Write)) { }

        // A false result is turned into an exception below, so the callers only need to handle
        // exceptions.
        if (!Encryptor.DecryptFile(provider, password, source, destination))
        {
            Boolean released = false;

            // Waits until the source can be opened for read and write again, because the caller's
            // error path immediately calls WriteTrailer on this same file.
            while (!released)
            {
                try
                {
                    using (FileStream stream = new FileStream(source, FileMode.Open, FileAccess.ReadWrite)) { }

                    released = true;
                }
                catch { }
            }

            throw new Exception(StringTable.lf(1641061902));
        }
    }

    /// <summary>
    /// Encrypts (and optionally compresses) all available files.
    /// </summary>
    private void EncryptAll()
    {
        // Return if there is no file to encrypt
        if (encryptPaths.Count == 0)
            return;

        // Prepare some variables
        ProgressReport report = null;
        // Set when the user answers Ignore, so later access errors skip the dialog.
        Boolean ignoreErrors = false; // Error for all files answer

        // Encrypted outputs that have been produced; a non-empty list is what triggers the final
        // all-in-one archive.
        List<String> encryptedFiles = new List<String>();
        // Originals that were not erased inside the loop; they are erased only after the
        // all-in-one archive has been built.
        List<String> pendingOriginals = new List<String>();

        // Check if there is a root directory with files directly in root directory
        String rootName = String.Empty;

        // When the root is one of the listed directories, its own name is kept as the top level of
        // the staged tree, unless it is a drive root, whose GetDirectoryName is null.
        if (Directories.Contains(rootDirectory))
            rootName = Path.GetDirectoryName(rootDirectory) == null ? String.Empty : Path.GetFileName(rootDirectory);

        // Iterate files
        for (Int32 index = 0; index < encryptPaths.Count; index++)
        {
            // Cancel is called before each file and between the stages of a file.
            Cancel();

            // Setup varibales
            String sourcePath = String.Empty;
            String encryptedPath = String.Empty;

            try
            {
                // Gather information
                if (report == null)
                    report = new ProgressReport(ProgressPercent(currentStep, totalSteps), encryptPaths[index], OperationResult.OK, state.Algorithm(), CommandLineActions.Encrypt);
                else
                {
                    report.Percent(ProgressPercent(currentStep, totalSteps));
                    report.Label(encryptPaths[index]);
                }

                // Update status
                if (progressHandler != null)
                    progressHandler(this, report);

                // Create destination path
                String targetDirectory = rootName + encryptPaths[index].Substring(rootDirectory.Length);

                // Example: root "C:\data\docs", a listed directory, and the file
                // "C:\data\docs\a\b.txt" give "docs" + "\a\b.txt" = "docs\a\b.txt". With an empty
                // rootName the leading separator is removed here instead.
                if (targetDirectory.StartsWith(Path.DirectorySeparatorChar.ToString()))
                    targetDirectory = targetDirectory.Substring(1);

                // The last part is the file name, and the earlier parts are the folders to mirror;
                // for "docs\a\b.txt" these are "docs" and "a".
                String[] parts = targetDirectory.Split(Path.DirectorySeparatorChar);

                // Staging always starts at the working directory, which is the current directory
                // set by the constructor.
                targetDirectory = Environment.CurrentDirectory + Path.DirectorySeparatorChar;

                // Create required directories
                if (state.MakeSfx())
                {
                    // Creates the mirrored folders only when packing, so for the example this
                    // gives working\docs\ and working\docs\a\. Without MakeSfx only the compressed
                    // temporary file lands in the working directory root.
                    for (Int32 part = 0; part < parts.Length - 1; part++)
                    {
                        targetDirectory = targetDirectory + parts[part] + Path.DirectorySeparatorChar;

                        if (!Directory.Exists(targetDirectory))
                            Directory.CreateDirectory(targetDirectory);
                    }
                }

                // Open source file (will throw exception if already accessed)
                using (FileStream stream = new FileStream(encryptPaths[index], FileMode.Open, FileAccess.Read, FileShare.Read)) { }

                // Compress file (if necessary)
                if (state.UseCompression())
                {
                    if (progressHandler != null)
                    {
                        report.Action(CommandLineActions.Encrypt_2);
                        progressHandler(this, report);
                    }

                    Cancel();

                    // The compressed copy is written into the staging folder under the original
                    // name plus a suffix, so the original file is left untouched.
                    sourcePath = targetDirectory + Path.GetFileName(encryptPaths[index]) + StringTable.lf(1641061971);

                    Encryptor.CompressFile(CompressionType.Zip, encryptPaths[index], sourcePath);

                    // Each completed stage advances currentStep by one, matching its share in
                    // encryptSteps.
                    currentStep++;
                    if (progressHandler != null)
                    {
                        report.Action(CommandLineActions.Encrypt);
                        report.Percent(ProgressPercent(currentStep, totalSteps));
                        progressHandler(this, report);
                    }
                }
                else
                    sourcePath = encryptPaths[index];

                // Set encrypted file destination
                if (state.MakeSfx())
                {
                    // With compression the last extension is stripped from the compressed file's
                    // name, so the encrypted name is built from the original name. When MakeSfx is
                    // off, the encrypted file is placed next to the original instead.
                    if (state.UseCompression())
                        encryptedPath = targetDirectory + Path.GetFileNameWithoutExtension(sourcePath) + StringTable.lf(1641061910);
                    else
                        encryptedPath = targetDirectory + Path.GetFileName(sourcePath) + StringTable.lf(1641061910);
                }
                else
                    encryptedPath = encryptPaths[index] + StringTable.lf(1641061910);

                // Any older output at the target path is deleted before encrypting, so the
                // existence check after EncryptFile only sees the new file.
                Cancel();

                // Delete if already exists
                if (System.IO.File.Exists(encryptedPath))
                    System.IO.File.Delete(encryptedPath);

                // Encrypt
                EncryptFile(sourcePath, encryptedPath);

                // Check success
                if (!System.IO.File.Exists(encryptedPath))
                    throw new Exception(StringTable.lf(1641061976) + encryptPaths[index]);

                // Delete compressed file
                if (state.UseCompression() && System.IO.File.Exists(sourcePath))
                    System.IO.File.Delete(sourcePath);

                // The encrypt stage is counted before the trailer is appended.
                currentStep++;
                if (progressHandler != null)
                {
                    report.Percent(ProgressPercent(currentStep, totalSteps));
                    progressHandler(this, report);
                }

                // Write password checksum, the encryption provider, and compression state to encrypted file
                WriteTrailer(encryptedPath, state.Algorithm(), state.UseCompression(), password);

                // Recorded after the trailer is written, so the all-in-one archive only gets
                // complete files.
                encryptedFiles.Add(encryptedPath);

                // Move encrypted file to common destination
                if (state.MakeSfx() && !state.AllInOne())
                {
                    if (progressHandler != null)
                    {
                        report.Percent(ProgressPercent(currentStep, totalSteps));
                        progressHandler(this, report);
                    }

                    // Per-file packing of the staging folder. The archive goes to the root's
                    // parent when sources are being deleted and the root is a listed directory,
                    // because that folder may be removed; otherwise it goes into the original
                    // file's folder. Any non-zero tool exit code fails this file.
                    if (MoveToArchive(targetDirectory, state.DeleteSourceAfterEncrypt() && Directories.Contains(rootDirectory) ? Path.GetDirectoryName(rootDirectory) : Path.GetDirectoryName(encryptPaths[index]), ref report) != 0)
                        throw new Exception(StringTable.lf(1641062008));

                    // The staged encrypted file has been packed, so it is removed to keep the next
                    // per-file archive from including it.
                    if (System.IO.File.Exists(encryptedPath))
                        System.IO.File.Delete(encryptedPath);

                    // Counts the move stage that MakeSfx without AllInOne added to encryptSteps.
                    currentStep++;
                    if (progressHandler != null)
                    {
                        report.Percent(ProgressPercent(currentStep, totalSteps));
                        progressHandler(this, report);
                    }
                }

                Cancel();

                // Originals are erased right away except in all-in-one packing, where they must
                // survive until the combined archive is built. Files that are not erased are
                // queued in pendingOriginals either way.
                if (state.DeleteSourceAfterEncrypt() && (!state.MakeSfx() || !state.AllInOne()))
                    Encryptor.SecureFileErase(encryptPaths[index]);
                else
                    pendingOriginals.Add(encryptPaths[index]);
            }
            catch (Exception exception)
            {
                // Any partial output is deleted, retrying until it succeeds. currentStep is then
                // set to the end of this file's budget; for example, with 3 steps per file, a
                // failure on index 1 gives 6 whatever stage was reached.
                if (!String.IsNullOrEmpty(encryptedPath) && System.IO.File.Exists(encryptedPath))
                {
                    Boolean deleted = false;

                    while (!deleted)
                    {
                        try
                        {
                            System.IO.File.Delete(encryptedPath);
                            deleted = true;
                        }
                        catch { }
                    }
                }

                // Jump to the next batch, as this file produced some work and status update
                currentStep = (index + 1) * encryptSteps;

                if (progressHandler != null)
                {
                    if (exception is IOException)
                        report.Result(OperationResult.CanNotAccessFile);
                    else
                        report.Result(OperationResult.UnknownError);

                    report.Percent(ProgressPercent(currentStep, totalSteps));
                    report.Password(exception.Message);

                    progressHandler(this, report);

                    // Reset result
                    report.Result(OperationResult.OK);
                }

                // Only IOException is recoverable here; every other exception is rethrown, ends
                // encryption and reaches the general handler in Run.
                if (exception is IOException)
                {
                    if (!ignoreErrors)
                    {
                        // The placeholder in the dialog text is replaced with the exception
                        // message.
                        DialogResult answer = ErrorDialog.ShowMessage(SetupStrings.GetText02().Replace(StringTable.lf(1641062035), exception.Message));

                        // Ignore suppresses the dialog for later access errors, while every other
                        // answer except No moves on to the next file.
                        ignoreErrors = (answer == DialogResult.Ignore);

                        // No stops encryption at once, which also skips the all-in-one archive and
                        // the deferred erase of originals.
                        if (answer == DialogResult.No)
                            return;
                    }
                }
                else
                    throw exception;
            }
        }

        // Move all encrypted again (that aren't deleted or moved)
        Cancel();

        // report is not null here, because a non-empty encryptedFiles list means at least one loop
        // pass created it.
        if (state.MakeSfx() && encryptedFiles.Count > 0 && state.AllInOne())
        {
            // The percent is reset to 0 before the combined archive is built.
            report.Percent(0);

            // Packs the whole working directory into one archive, placed in the root's parent
            // under the same condition used for per-file archives, or else in the root.
            if (MoveToArchive(Environment.CurrentDirectory + Path.DirectorySeparatorChar, state.DeleteSourceAfterEncrypt() && Directories.Contains(rootDirectory) ? Path.GetDirectoryName(rootDirectory) : rootDirectory, ref report) != 0)
                throw new Exception(StringTable.lf(1641062008));

            // Delete original (if set)
            if (state.DeleteSourceAfterEncrypt())
                for (Int32 index = 0; index < pendingOriginals.Count; index++)
                {
                    // Originals are erased only now, after the combined archive succeeded; a
                    // failing tool exit code throws above and leaves them in place.
                    Cancel();

                    Encryptor.SecureFileErase(pendingOriginals[index]);
                }
        }
    }

    /// <summary>
    /// Decrypts (and optionally decompresses) all available files.
    /// </summary>
    private void DecryptAll()
    {
        // Return if there is no file to decrypt
        if (decryptPaths.Count == 0)
            return;

        // Prepare some variables
        ProgressReport report = null;

        // Steps already taken by the encryption before (auto mode)
        Int32 firstStep = currentStep;

        // The two flags are kept apart, so ignoring password errors does not also hide
        // access-error dialogs, and the other way round.
        Boolean ignorePasswordErrors = false; // Error for all files answer
        Boolean ignoreAccessErrors = false; // Error for all files answer 2

        // Iterate files
        for (Int32 index = 0; index < decryptPaths.Count; index++)
        {
            // The same path is used for trailer restoration and decryption; decryptPaths[index]
            // names the same file.
            String sourcePath = decryptPaths[index];

            // Indicator used to reset file if error occured
            Boolean trailerRemoved = false;

            // Setup Destination
            String destination;

            // With an output folder, the source's subfolders below rootDirectory are recreated
            // under it. Otherwise the result goes beside the source file. Either way, the name is
            // the source file name without its last extension.
            if (!String.IsNullOrEmpty(outputDirectory))
            {
                destination = Path.GetFileNameWithoutExtension(decryptPaths[index]);

                // Create required directories
                String targetDirectory = outputDirectory;
                String sourceDirectory = Path.GetDirectoryName(sourcePath);

                // Example: root "C:\in", source folder "C:\in\x\y". The "+ 1" skips the separator
                // to give "x\y", so "out\x" and then "out\x\y" are created. A file directly in the
                // root creates no folders.
                if (sourceDirectory.Length > rootDirectory.Length)
                {
                    String[] parts = sourceDirectory.Substring(rootDirectory.Length + 1).Split(Path.DirectorySeparatorChar);

                    foreach (String part in parts)
                    {
                        targetDirectory = targetDirectory + Path.DirectorySeparatorChar + part;

                        if (!Directory.Exists(targetDirectory))
                            Directory.CreateDirectory(targetDirectory);
                    }
                }

                destination = targetDirectory + Path.DirectorySeparatorChar + destination;
            }
            else
                destination = Path.GetDirectoryName(decryptPaths[index]) + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(decryptPaths[index]);

            // Has the file been compressed?
            Boolean compressed = false;

            // Rijndael is only a default for the first progress report, which is built before the
            // trailer is read; the real provider replaces it after ReadTrailer.
            EncryptionProvider provider = EncryptionProvider.Rijndael;

            try
            {
                Cancel();

                if (report == null)
                    report = new ProgressReport(ProgressPercent(currentStep, totalSteps), decryptPaths[index], OperationResult.OK, provider, CommandLineActions.Decrypt);
                else
                {
                    report.Percent(ProgressPercent(currentStep, totalSteps));
                    report.Label(decryptPaths[index]);
                    report.Provider(provider);
                }

                // Get encryption provider and compression state
                provider = ReadTrailer(decryptPaths[index], password, out compressed);

                // From this point on the file is missing its trailer, so every path that keeps the
                // file must call WriteTrailer again.
                trailerRemoved = true;

                // Update status
                if (progressHandler != null)
                    progressHandler(this, report);

                String question = SetupStrings.GetText06().Replace(StringTable.lf(1641062031), Path.GetFileName(destination));

                // An existing destination is kept when the user answers No. In that case nothing
                // is decrypted, and the trailer is restored further below.
                Boolean exists = System.IO.File.Exists(destination);
                Boolean overwrite = !exists || MessageBox.Show(question, StringTable.lf(1641062072), MessageBoxButtons.YesNo) != DialogResult.No;

                if (overwrite)
                {
                    // Copy of the existing destination, put back if decrypting fails
                    String backup = null;

                    try
                    {
                        if (exists)
                        {
                            // The existing destination is copied to a temp file and then
                            // truncated, so a failed decryption can put the old content back.
                            backup = Path.GetTempFileName();
                            System.IO.File.Copy(destination, backup, true);

                            using (FileStream stream = new FileStream(destination, FileMode.Open, FileAccess.Write, FileShare.Write))
                                stream.SetLength(0);
                        }

                        Cancel();

                        // Decompress file (if necessary)
                        if (compressed)
                        {
                            // A bare file name, so the intermediate file is resolved against the
                            // current working directory that the constructor set up. Dispose
                            // removes that directory.
                            String compressedPath = Path.GetFileName(sourcePath + StringTable.lf(1641062096));

                            // A compressed file takes two counted steps, one for decrypting and
                            // one for decompressing, which together match the 2 in decryptSteps.
                            DecryptFile(sourcePath, compressedPath, provider);

                            currentStep++;
                            report.Percent(ProgressPercent(currentStep, totalSteps));
                            report.Action(CommandLineActions.Decrypt_2);

                            if (progressHandler != null)
                                progressHandler(this, report);

                            Cancel();

                            // The zip from the decrypt step is expanded straight into the final
                            // destination.
                            Encryptor.DecompressFile(CompressionType.Zip, compressedPath, destination);

                            currentStep++;
                            if (progressHandler != null)
                            {
                                report.Action(CommandLineActions.Decrypt);
                                report.Percent(ProgressPercent(currentStep, totalSteps));
                                progressHandler(this, report);
                            }
                        }
                        else
                        {
                            DecryptFile(sourcePath, destination, provider);

                            // Without compression, the single decrypt counts for both of the steps
                            // in decryptSteps.
                            currentStep += 2;
                            report.Percent(ProgressPercent(currentStep, totalSteps));

                            if (progressHandler != null)
                                progressHandler(this, report);
                        }
                    }
                    catch (Exception innerException)
                    {
                        // Output that did not exist before is deleted, retrying until it succeeds.
                        // Output that existed before is restored from the backup instead. Then the
                        // error is rethrown to the outer handler.
                        if (!exists && System.IO.File.Exists(destination))
                        {
                            Boolean deleted = false;

                            while (!deleted)
                            {
                                try
                                {
                                    System.IO.File.Delete(destination);
                                    deleted = true;
                                }
                                catch { }
                            }
                        }
                        else if (backup != null)
                            System.IO.File.Copy(backup, destination, true);

                        throw innerException;
                    }
                    finally
                    {
                        // The backup is always removed, whether decryption succeeded or failed.
                        if (backup != null)
                            System.IO.File.Delete(backup);
                    }
                }

                Cancel();

                // The source is erased only when a new plaintext was actually written. Otherwise
                // the encrypted file is kept and gets its trailer back, so it can be decrypted
                // again later.
                if (overwrite && state.DeleteSourceAfterDecrypt())
                {
                    Encryptor.SecureFileErase(decryptPaths[index]);

                    currentStep++;
                    if (progressHandler != null)
                    {
                        report.Percent(ProgressPercent(currentStep, totalSteps));
                        progressHandler(this, report);
                    }
                }
                else if (trailerRemoved)
                    WriteTrailer(sourcePath, provider, compressed, password);
            }
            catch (Exception exception)
            {
                // Moves progress to the end of this file's budget, offset by firstStep to account
                // for any encryption steps already taken in Auto mode.
                currentStep = firstStep + (index + 1) * decryptSteps;

                // Only files whose trailer ReadTrailer actually removed get it back. A password
                // mismatch throws before the trailer is cut, so it does not rewrite it.
                if (trailerRemoved)
                    WriteTrailer(sourcePath, provider, compressed, password);

                if (progressHandler != null)
                {
                    // FileAccessException is checked first, so it is reported as an invalid
                    // password even if it is also an IOException.
                    if (exception is FileAccessException)
                        report.Result(OperationResult.InvalidPassword);
                    else if (exception is IOException)
                        report.Result(OperationResult.CanNotAccessFile);
                    else if (exception is UnauthorizedAccessException)
                        report.Result(OperationResult.UnauthorizedFileAccess);
                    else
                        report.Result(OperationResult.UnknownError);

                    report.Percent(ProgressPercent(currentStep, totalSteps));
                    report.Password(exception.Message);

                    progressHandler(this, report);
                }

                DialogResult answer = DialogResult.OK;

                if (exception is FileAccessException)
                {
                    if (ignorePasswordErrors)
                        continue;

                    try
                    {
                        Cancel();

                        // FileShredException thrown while the dialog is shown is caught here, so
                        // answer stays OK and the loop goes on.
                        answer = ErrorDialog.ShowMessage(SetupStrings.GetText08());
                    }
                    catch (FileShredException) { }

                    // Ignore suppresses later password dialogs; No ends decryption of the
                    // remaining files, and every other answer moves on to the next file.
                    ignorePasswordErrors = (answer == DialogResult.Ignore);

                    if (answer != DialogResult.No)
                        continue;

                    break;
                }

                if (exception is IOException)
                {
                    if (ignoreAccessErrors)
                        continue;

                    // Same choices as the password case: Ignore suppresses later access dialogs,
                    // and No stops the loop.
                    answer = ErrorDialog.ShowMessage(SetupStrings.GetText02().Replace(StringTable.lf(1641062035), exception.Message));

                    ignoreAccessErrors = (answer == DialogResult.Ignore);

                    if (answer != DialogResult.No)
                        continue;

                    break;
                }

                if (exception is UnauthorizedAccessException)
                    MessageBox.Show(SetupStrings.GetText19(), StringTable.lf(1641062109), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                else
                    MessageBox.Show(SetupStrings.GetText20().Replace(StringTable.lf(1641062035), exception.Message), StringTable.lf(1641062109), MessageBoxButtons.OK, MessageBoxIcon.Hand);

                // Any other error is shown to the user and then rethrown, ending decryption and
                // reaching the general handler in Run.
                throw exception;
            }
        }
    }

    /// <summary>
    /// Moves the files from the current location to the target location.
    /// </summary>
    /// <param name="source">Source path</param>
    /// <param name="destination">Destination path</param>
    /// <param name="report">Status arguments</param>
    /// <returns>Process result</returns>
    private Int32 MoveToArchive(String source, String destination, ref ProgressReport report)
    {
        // A support folder is created inside the staging source, and six tool files are copied
        // into it from toolDirectory unless they are already there. Repeated per-file calls
        // therefore copy them only once.
        String supportDirectory = source + StringTable.lf(1641062089);

        if (!Directory.Exists(supportDirectory))
            Directory.CreateDirectory(supportDirectory);

        String fileName = StringTable.lf(1641062136);

        if (!System.IO.File.Exists(supportDirectory + fileName))
            System.IO.File.Copy(toolDirectory + Path.DirectorySeparatorChar + fileName, supportDirectory + fileName);

        fileName = StringTable.lf(1641062163);

        if (!System.IO.File.Exists(supportDirectory + fileName))
            System.IO.File.Copy(toolDirectory + Path.DirectorySeparatorChar + fileName, supportDirectory + fileName);

        fileName = StringTable.lf(1641062198);

        if (!System.IO.File.Exists(supportDirectory + fileName))
            System.IO.File.Copy(toolDirectory + Path.DirectorySeparatorChar + fileName, supportDirectory + fileName);

        fileName = StringTable.lf(1641062190);

        if (!System.IO.File.Exists(supportDirectory + fileName))
            System.IO.File.Copy(toolDirectory + Path.DirectorySeparatorChar + fileName, supportDirectory + fileName);

        fileName = StringTable.lf(1641062236);

        if (!System.IO.File.Exists(supportDirectory + fileName))
            System.IO.File.Copy(toolDirectory + Path.DirectorySeparatorChar + fileName, supportDirectory + fileName);

        fileName = StringTable.lf(1641062220);

        if (!System.IO.File.Exists(supportDirectory + fileName))
            System.IO.File.Copy(toolDirectory + Path.DirectorySeparatorChar + fileName, supportDirectory + fileName);

        // The packing tool itself is run from toolDirectory, not from the staging tree.
        String tool = toolDirectory + Path.DirectorySeparatorChar + StringTable.lf(1641062270);

        // The archive name is chosen fresh on each call, so an existing archive in the destination
        // is not overwritten.
        String archive = GetFreeArchivePath(destination);

        if (progressHandler != null)
        {
            report.Action(CommandLineActions.Move_2);
            report.Label(archive);

            progressHandler(this, report);
        }

        // The arguments put the staging source and the archive path between fixed text parts.
        String arguments = StringTable.lf(1641062252) + source + StringTable.lf(1641062302) + archive + StringTable.lf(1641056190);

        Process process = Process.Start(tool, arguments);

        // An exception from waiting is ignored, and the exit code is read below either way.
        try { process.WaitForExit(); }
        catch { }

        // Delete target file if there has been an error and the file already has been created
        if (process.ExitCode != 0 && System.IO.File.Exists(archive))
        {
            Boolean deleted = false;

            while (!deleted)
            {
                try
                {
                    System.IO.File.Delete(archive);
                    deleted = true;
                }
                catch { }
            }
        }

        // The exit code is read before Dispose, and non-zero means failure to both callers.
        Int32 exitCode = process.ExitCode;

        process.Dispose();

        return exitCode;
    }

    /// <summary>
    /// Extracts a number from a path.
    /// </summary>
    /// <param name="path">Path.</param>
    /// <returns>Number from first found occurence.</returns>
    private Int32 ExtractNumber(String path)
    {
        // Only the file name is parsed. A fixed-length prefix and then the last four characters
        // are removed, and the rest must parse as an Int32.
        path = Path.GetFileName(path);

        Int32 number = 0;

        path = path.Substring(StringTable.lf(1641062305).Length);

        // A remainder of four characters or fewer, or one that does not parse, gives 0.
        if (path.Length > 4)
        {
            path = path.Substring(0, path.Length - 4);

            try
            {
                number = Convert.ToInt32(path);
            }
            catch { }
        }

        return number;
    }

    /// <summary>
    /// Comparison delegate for List.Sort, ordering archive names by their embedded number rather
    /// than as text.
    /// </summary>
    private Int32 CompareByNumber(String first, String second)
    {
        return ExtractNumber(first).CompareTo(ExtractNumber(second));
    }

    /// <summary>
    /// Finds an unoccupied file path.
    /// </summary>
    /// <param name="directory">Directory where the file should be placed.</param>
    /// <returns>Full path of the unoccupied file.</returns>
    private String GetFreeArchivePath(String directory)
    {
        // Collect occupied files
        List<String> occupied = new List<String>(Directory.GetFiles(directory, StringTable.lf(1641062317)));

        // If no matching archive exists yet, the fixed base name is used.
        if (occupied.Count == 0)
            return String.Concat(directory, Path.DirectorySeparatorChar, StringTable.lf(1641062364));

        // Order files
        occupied.Sort(CompareByNumber);

        // Get the name of the file with the highest number
        Int32 number = ExtractNumber(occupied[occupied.Count - 1]) + 1;

        // The next number is one more than the highest one found: numbers 0, 2 and 5 give 6. Names
        // whose number cannot be parsed count as 0.
        return String.Concat(directory, Path.DirectorySeparatorChar, StringTable.lf(1641062305), number, StringTable.lf(1641062387));
    }

    /// <summary>
    /// Deletes all directories that contain no files anymore.
    /// </summary>
    private void DeleteEmptyDirectories()
    {
        // Only the directories passed to the job are checked, not their subfolders one by one.
        foreach (String s in Directories)
        {
            Cancel();

            // A directory is erased only if no file is left anywhere beneath it, so any remaining
            // file keeps the whole tree.
            if (Directory.Exists(s) && Directory.GetFiles(s, StringTable.lf(1641061880), SearchOption.AllDirectories).Length == 0)
            {
                try
                {
                    Encryptor.SecureDirectoryErase(s, StringTable.lf(1641061880), SearchOption.AllDirectories);
                }
                catch
                {
                    if (progressHandler != null)
                    {
                        // A failed erase is reported as a CanNotDeleteDirectory result and does
                        // not stop the loop; without a progress handler it is silently skipped.
                        ProgressReport report = new ProgressReport(0, s, OperationResult.CanNotDeleteDirectory, EncryptionProvider.Rijndael, CommandLineActions.Delete_Directory);
                        report.Password(SetupStrings.GetText04().Replace(StringTable.lf(1641062392), s));

                        progressHandler(this, report);
                    }
                }
            }
        }
    }

    #endregion
}
