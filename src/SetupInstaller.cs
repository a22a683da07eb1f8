using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration.Install;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

[RunInstaller(true)]
public sealed partial class SetupInstaller : Installer
{
	private IContainer components;

	public SetupInstaller()
	{
		InitializeComponent();
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	protected override void OnAfterInstall(IDictionary savedState)
	{
		base.OnAfterInstall(savedState);
		MessageBox.Show(StringTable.Get(1641056846), StringTable.Get(1641057162), MessageBoxButtons.OK);
	}

	public override void Install(IDictionary stateSaver)
	{
		base.Install(stateSaver);
		try
		{
			string installDirectory = Path.GetDirectoryName(Context.Parameters[StringTable.Get(1641057188)]);
			DateTime now = DateTime.Now;
			string localAppData = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
			new Security.License(now, localAppData + Path.DirectorySeparatorChar.ToString() + StringTable.Get(1641057241));
			Process.Start(installDirectory + StringTable.Get(1641057231), StringTable.Get(1641057276));
			FileInfo settingsFile = new FileInfo(installDirectory + StringTable.Get(1641057262));
			using (StreamWriter writer = settingsFile.CreateText())
			{
				writer.WriteLine(StringTable.Get(1641057281) + Context.Parameters[StringTable.Get(1641057314)]);
			}
			using (StreamWriter writer = new StreamWriter(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + StringTable.Get(1641057326), false, Encoding.Unicode))
			{
				writer.WriteLine(installDirectory);
			}
		}
		catch (Exception ex)
		{
			Exception error = new Exception(StringTable.Get(1641057354) + ex.Message, ex);
			new ErrorLog().WriteError(error);
			throw error;
		}
	}

	public override void Uninstall(IDictionary savedState)
	{
		base.Uninstall(savedState);
		string installDirectory = Path.GetDirectoryName(Context.Parameters[StringTable.Get(1641057188)]);
		Process.Start(installDirectory + StringTable.Get(1641057231), StringTable.Get(1641057464));
		Assembly assembly = Assembly.LoadFile(installDirectory + StringTable.Get(1641057231));
		Dictionary<string, string> assemblyInfo = ReadAssemblyInfo(assembly);
		Process.Start(StringTable.Get(1641057448) + assemblyInfo[StringTable.Get(1641056710)]);
	}
}
