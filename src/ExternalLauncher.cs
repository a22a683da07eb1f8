/*
 * Opens help documents by starting a program in the application's startup folder with a different
 * fixed argument for each document.
 */
using System.Diagnostics;
using System.Windows.Forms;

public sealed class ExternalLauncher
{
    private static string applicationDirectory = Application.StartupPath;
    public static void OpenUserGuide()
    {
        Process.Start(applicationDirectory + StringTable.GetString(1641058614), StringTable.GetString(1641058649));
    }
    public static void OpenReadme()
    {
        Process.Start(applicationDirectory + StringTable.GetString(1641058614), StringTable.GetString(1641058671));
    }
}
