using System;
using System.IO;

public sealed class ErrorLog
{
	private string logFilePath;

	public ErrorLog()
	{
		string directory = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + StringTable.Get(1641057602);
		if (!Directory.Exists(directory))
		{
			Directory.CreateDirectory(directory);
		}
		logFilePath = directory + Path.DirectorySeparatorChar.ToString() + StringTable.Get(1641056247);
		if (!File.Exists(logFilePath))
		{
			FileStream stream = File.Create(logFilePath);
			stream.Close();
		}
	}

	public void WriteError(Exception error)
	{
		using (FileStream stream = File.Open(logFilePath, FileMode.Append, FileAccess.Write, FileShare.Write))
		{
			StreamWriter writer = new StreamWriter(stream);
			writer.WriteLine(StringTable.Get(1641056225) + DateTime.Now.ToString(StringTable.Get(1641060376)));
			writer.WriteLine(StringTable.Get(1641060406) + error.GetType().Name + StringTable.Get(1641060388) + error.Message + StringTable.Get(1641056190));
			writer.WriteLine(error.StackTrace);
			for (Exception inner = error.InnerException; inner != null; inner = inner.InnerException)
			{
				writer.WriteLine();
				writer.WriteLine(StringTable.Get(1641060435) + inner.GetType().Name + StringTable.Get(1641060388) + inner.Message + StringTable.Get(1641056190));
				writer.WriteLine(inner.StackTrace);
			}
			writer.Flush();
		}
	}
}
