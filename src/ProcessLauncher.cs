using System.Diagnostics;
using System.IO;
using Microsoft.Win32;

public sealed class ProcessLauncher
{
	private static string browserPath = StringTable.Get(1641056202);

	public ProcessLauncher()
	{
	}

	private static string GetBrowserPath()
	{
		try
		{
			RegistryKey key = Registry.ClassesRoot.OpenSubKey(StringTable.Get(1641056156));
			browserPath = key.GetValue(string.Empty).ToString();
			browserPath = browserPath.Replace(StringTable.Get(1641056190), string.Empty);
			int index = browserPath.LastIndexOf('\\');
			if (index >= 0)
			{
				index = browserPath.IndexOf(' ', index);
				if (index >= 0)
				{
					browserPath = browserPath.Substring(0, index);
				}
			}
			browserPath = Path.GetFullPath(browserPath);
		}
		catch
		{
			browserPath = StringTable.Get(1641056166);
		}
		return browserPath;
	}

	public static void OpenHelpPage()
	{
		Process.Start(GetBrowserPath(), ResourceStrings.GetHelpText());
	}

	public static void OpenReadme()
	{
		Process.Start(GetBrowserPath(), ResourceStrings.GetLicenseText());
	}

	public static void OpenSite()
	{
		Process.Start(GetBrowserPath(), ResourceStrings.GetSiteText());
	}

	public static void OpenFaq()
	{
		Process.Start(GetBrowserPath(), ResourceStrings.GetOpenHelpText());
	}

	public static void OpenFile(string path)
	{
		Process.Start(path + StringTable.Get(1641056215));
	}
}
