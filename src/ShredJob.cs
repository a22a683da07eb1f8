using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;

public sealed class ShredJob : EncryptionJobBase
{
	private ItemCallback progressHandler;
	private EventHandler finishedHandler;
	public List<string> Paths;

	public ShredJob(List<string> paths) : base(paths)
	{
		Paths = new List<string>(paths);
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void AddProgress(ItemCallback handler)
	{
		progressHandler += handler;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void AddFinished(EventHandler handler)
	{
		finishedHandler += handler;
	}

	/// <summary>
	/// Shreds the paths in their order: a file is overwritten and deleted, a folder (listed after
	/// its contents) is deleted. Each item is reported with the progress in percent.
	/// </summary>
	public void Run()
	{
		for (int index = 0; index < Paths.Count; index++)
		{
			OperationResult result = OperationResult.OK;
			try
			{
				if (Directory.Exists(Paths[index]))
				{
					result = OperationResult.CanNotDeleteDirectory;
					Directory.Delete(Paths[index]);
				}
				else
				{
					result = OperationResult.CanNotAccessFileShred;
					Encryptor.SecureFileErase(Paths[index]);
				}
				result = OperationResult.OK;
			}
			catch (Exception)
			{
			}
			if (progressHandler != null)
			{
				progressHandler(this, new ItemDetails((index + 1) * 100 / Paths.Count, Paths[index], result));
			}
		}
		if (finishedHandler != null)
		{
			finishedHandler(this, EventArgs.Empty);
		}
	}
}
