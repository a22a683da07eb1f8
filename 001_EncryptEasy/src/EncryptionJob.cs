using System;
using System.Collections.Generic;

public sealed class EncryptionJob : EncryptionJobBase
{
	private ItemCallback progressHandler;
	private EventHandler finishedHandler;
	public List<string> Paths;

	public EncryptionJob(List<string> paths) : base(paths)
	{
		Paths = new List<string>(paths);
	}
}
