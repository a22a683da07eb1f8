using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using EncryptEasy.Common;
using EncryptEasy.UI;
using KellermanSoftware.EncryptionLibrary;

public sealed partial class MainForm : Form
{
	private int initialTabHeight;
	private MainFormState formState;
	private List<string> paths;
	private CommandLineActions action;
	private ProviderNames providerNames;
	private Thread workerThread;
	private EncryptDecryptJob job;
	private bool isBusy;
	private IContainer components;
	private Label label1;
	private Label label2;
	private TextBox textBox1;
	private TextBox textBox2;
	private Label label3;
	private CheckBox checkBox1;
	private CheckBox checkBox2;
	private CheckBox checkBox3;
	private CheckBox checkBox4;
	private Button button1;
	private Button button2;
	private TabControl mainTabControl;
	private TabPage tabPage1;
	private TabPage tabPage2;
	private TabPage tabPage3;
	private GroupBox groupBox1;
	private Label label4;
	private ComboBox providerComboBox;
	private Label label5;
	private GroupBox groupBox2;
	private RadioButton radioButton1;
	private RadioButton radioButton2;
	private GroupBox groupBox3;
	private RadioButton radioButton3;
	private RadioButton radioButton4;
	private GroupBox groupBox4;
	private RadioButton radioButton5;
	private RadioButton radioButton6;
	private Label label6;
	private RadioButton radioButton7;
	private RadioButton radioButton8;
	private Label label7;
	private Label versionLabel;
	private Label copyrightLabel;
	private Label label8;
	private Button button3;
	private ContextMenuStrip contextMenuStrip;
	private ToolStripMenuItem toolStripMenuItem1;
	private ToolStripMenuItem toolStripMenuItem2;
	private ToolStripMenuItem toolStripMenuItem3;
	private ToolStripMenuItem toolStripMenuItem4;
	private ToolStripSeparator toolStripSeparator1;
	private Panel panel;
	private ToolStripSeparator toolStripSeparator2;
	private ToolStripMenuItem toolStripMenuItem5;
	private TabControl secondTabControl;
	private TabPage tabPage4;
	private TabPage tabPage5;
	private ProgressPanel progressPanel;
	private Label label9;
	private ToolStripMenuItem toolStripMenuItem6;

	public MainForm() : this(null, CommandLineActions.None)
	{
	}

	public MainForm(List<string> paths, CommandLineActions action)
	{
		InitializeComponent();
		initialTabHeight = mainTabControl.Height;
		providerNames = new ProviderNames();
		List<ProviderItem> items = new List<ProviderItem>();
		foreach (EncryptionProvider provider in Enum.GetValues(typeof(EncryptionProvider)))
		{
			items.Add(new ProviderItem(provider, providerNames));
		}
		items.Sort(new Comparison<ProviderItem>(ProviderItem.Compare));
		providerComboBox.Items.AddRange(items.ToArray());
		providerComboBox.SelectedIndex = 0;
		versionLabel.Text = Application.ProductName + StringTable.Get(1641057516) + Application.ProductVersion;
		Assembly assembly = Assembly.GetExecutingAssembly();
		AssemblyCopyrightAttribute copyright = assembly.GetCustomAttributes(typeof(AssemblyCopyrightAttribute), true)[0] as AssemblyCopyrightAttribute;
		copyrightLabel.Text = copyright.Copyright;
		formState = new MainFormState();
		this.paths = paths;
		this.action = action;
		ReadState();
	}

	/// <summary>
	/// Shows the options of formState in the controls.
	/// </summary>
	private void ReadState()
	{
		checkBox1.Checked = formState.ShowPassword();
		checkBox2.Checked = formState.SavePassword();
		checkBox3.Checked = formState.UseCompression();
		checkBox4.Checked = formState.ShowOptions();
		radioButton1.Checked = formState.DeleteSourceAfterEncrypt();
		radioButton2.Checked = !formState.DeleteSourceAfterEncrypt();
		radioButton3.Checked = formState.DeleteSourceAfterDecrypt();
		radioButton4.Checked = !formState.DeleteSourceAfterDecrypt();
		radioButton5.Checked = formState.MakeSfx();
		radioButton6.Checked = !formState.MakeSfx();
		radioButton7.Checked = formState.AllInOne();
		radioButton8.Checked = !formState.AllInOne();
		textBox1.Text = formState.Password();
		textBox2.Text = formState.Password();
		foreach (ProviderItem item in providerComboBox.Items)
		{
			if (item.Provider == formState.Algorithm())
			{
				providerComboBox.SelectedItem = item;
			}
		}
	}

	/// <summary>
	/// Stores the options of the controls in formState.
	/// </summary>
	private void WriteState()
	{
		formState.ShowPassword(checkBox1.Checked);
		formState.SavePassword(checkBox2.Checked);
		formState.UseCompression(checkBox3.Checked);
		formState.ShowOptions(checkBox4.Checked);
		formState.DeleteSourceAfterEncrypt(radioButton1.Checked);
		formState.DeleteSourceAfterDecrypt(radioButton3.Checked);
		formState.MakeSfx(radioButton5.Checked);
		formState.AllInOne(radioButton7.Checked);
		formState.Algorithm(((ProviderItem)providerComboBox.SelectedItem).Provider);
		formState.Password(checkBox2.Checked ? textBox1.Text : string.Empty);
	}

	private void checkBox1_CheckedChanged(object sender, EventArgs e)
	{
		textBox1.UseSystemPasswordChar = textBox2.UseSystemPasswordChar = !checkBox1.Checked;
	}

	private void checkBox4_CheckedChanged(object sender, EventArgs e)
	{
		mainTabControl.Height = checkBox4.Checked ? initialTabHeight : mainTabControl.ItemSize.Height + 4;
	}

	/// <summary>
	/// Encrypt from the encrypt menu, decrypt from the decrypt menu, and otherwise both by each
	/// file's extension.
	/// </summary>
	private void button1_Click(object sender, EventArgs e)
	{
		if (isBusy)
		{
			return;
		}
		if (paths == null || paths.Count == 0)
		{
			MessageBox.Show(SetupStrings.GetText12(), Application.ProductName);
			return;
		}
		if (textBox1.Text.Length == 0 || (action != CommandLineActions.DecryptDialog && textBox1.Text != textBox2.Text))
		{
			MessageBox.Show(label3.Text, Application.ProductName);
			return;
		}
		WriteState();
		CommandLineActions jobAction = action == CommandLineActions.EncryptDialog ? CommandLineActions.Encrypt :
			action == CommandLineActions.DecryptDialog ? CommandLineActions.Decrypt : CommandLineActions.Auto;
		job = new EncryptDecryptJob(paths, (MainFormState)formState.Clone(), textBox1.Text, jobAction, Path.GetDirectoryName(Application.ExecutablePath));
		job.AddProgress(new ItemCallback(OnProgress));
		job.AddFinished(new EventHandler(OnFinished));
		isBusy = true;
		secondTabControl.SelectedTab = tabPage5;
		workerThread = new Thread(new ThreadStart(job.Run));
		workerThread.Start();
	}

	private void button2_Click(object sender, EventArgs e)
	{
		Close();
	}

	private void button3_Click(object sender, EventArgs e)
	{
		contextMenuStrip.Show(button3, 0, button3.Height);
	}

	private void progressPanel_CancelRequested(object sender, EventArgs e)
	{
		if (job != null)
		{
			job.Cancel(true);
		}
		Close();
	}

	private void OnProgress(EncryptionJobBase sender, ItemDetails details)
	{
		if (InvokeRequired)
		{
			BeginInvoke(new ItemCallback(OnProgress), new object[] { sender, details });
			return;
		}
		ProgressReport report = (ProgressReport)details;
		progressPanel.ShowProgress(providerNames.GetDisplayName(report.Provider()), report.Action().ToString(), Path.GetFileName(report.Label()), report.Percent());
	}

	private void OnFinished(object sender, EventArgs e)
	{
		if (InvokeRequired)
		{
			BeginInvoke(new EventHandler(OnFinished), new object[] { sender, e });
			return;
		}
		isBusy = false;
		Close();
	}

	private void toolStripMenuItem1_Click(object sender, EventArgs e)
	{
		ProcessLauncher.OpenHelpPage();
	}

	private void toolStripMenuItem2_Click(object sender, EventArgs e)
	{
		ProcessLauncher.OpenFaq();
	}

	private void toolStripMenuItem3_Click(object sender, EventArgs e)
	{
		ProcessLauncher.OpenSite();
	}

	private void toolStripMenuItem4_Click(object sender, EventArgs e)
	{
		ProcessLauncher.OpenReadme();
	}

	private void toolStripMenuItem5_Click(object sender, EventArgs e)
	{
		new WizardForm().ShowDialog(this);
	}

	private void toolStripMenuItem6_Click(object sender, EventArgs e)
	{
		new AboutDialog().ShowDialog(this);
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		if (workerThread != null && workerThread.ThreadState == ThreadState.Running)
		{
			workerThread.Abort();
		}
		if (job != null)
		{
			job.Dispose();
		}
		base.Dispose(disposing);
	}

	private sealed partial class ProviderItem
	{
		private EncryptionProvider provider;
		private string name;
		private string displayName;

		public ProviderItem(EncryptionProvider provider, ProviderNames names)
		{
			this.provider = provider;
			name = names.GetName(this.provider);
			displayName = names.GetDisplayName(this.provider);
		}

		public EncryptionProvider Provider
		{
			get
			{
				return provider;
			}
		}

		public static int Compare(ProviderItem first, ProviderItem second)
		{
			return string.Compare(first.displayName, second.displayName, StringComparison.CurrentCulture);
		}

		public override string ToString()
		{
			return displayName;
		}

		public string Name
		{
			get
			{
				return name;
			}
		}
	}
}
