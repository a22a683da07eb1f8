/*
 * Adds to ItemDetails the encryption provider, the action and a password for one item. Like the
 * base class, each value is read and written through a pair of same-named overloads.
 */
using System;
using EncryptEasy.Common;
using KellermanSoftware.EncryptionLibrary;

public sealed class ProgressReport : ItemDetails
{
    private EncryptionProvider userAlgorithm;
    private CommandLineActions fileFormatConversionAction;
    private string password;


    public ProgressReport(int percent, string label, OperationResult result,
              EncryptionProvider userAlgorithm, CommandLineActions fileFormatConversionAction) :
                  base(percent, label, result)
    {
        this.userAlgorithm = userAlgorithm;
        this.fileFormatConversionAction = fileFormatConversionAction;
        // The password starts empty rather than null, so Password() returns null only after the
        // setter is given null.
        this.password = String.Empty;
    }

    public EncryptionProvider Provider()
    {
        return userAlgorithm;
    }

    public void Provider(EncryptionProvider userAlgorithm)
    {
        this.userAlgorithm = userAlgorithm;
    }

    public CommandLineActions Action()
    {
        return fileFormatConversionAction;
    }

    public void Action(CommandLineActions fileFormatConversionAction)
    {
        this.fileFormatConversionAction = fileFormatConversionAction;
    }

    public string Password()
    {
        return password;
    }

    public void Password(string password)
    {
        this.password = password;
    }
}
