using System.Collections.Generic;
using System.IO;
using EncryptEasy.UI;
using KellermanSoftware.EncryptionLibrary;

public abstract class EncryptionJobBase
{
	protected List<string> Files;
	protected List<string> Directories;
	protected Encryption Encryptor;
	protected MainFormState FormState;
	private CancelState cancelState = new CancelState();

	public EncryptionJobBase(List<string> paths)
	{
		Directories = new List<string>();
		Files = new List<string>();
		foreach (string path in paths)
		{
			if (Directory.Exists(path))
			{
				Directories.Add(path);
			}
			else if (File.Exists(path))
			{
				Files.Add(path);
			}
		}
		if (string.IsNullOrEmpty(LocalizedStrings.GetPrimaryText()) || string.IsNullOrEmpty(LocalizedStrings.GetSecondaryText()))
		{
			Encryptor = new Encryption();
			return;
		}
		Encryptor = new Encryption(LocalizedStrings.GetSecondaryText(), LocalizedStrings.GetPrimaryText());
	}

	/// <summary>
	/// Ends the run with FileShredException once Cancel(true) has been called.
	/// </summary>
	protected void Cancel()
	{
		if (cancelState.Cancelled)
		{
			throw new FileShredException();
		}
	}

	public void Cancel(bool cancelled)
	{
		cancelState.Cancelled = cancelled;
	}

	public string GetResultMessage(OperationResult result)
	{
		return result.ToString();
	}

	private sealed class CancelState
	{
		public bool Cancelled;

		public CancelState()
		{
		}
	}
}
