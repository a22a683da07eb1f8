using System;
using System.Collections.Generic;
using System.ComponentModel;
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
	private EncryptionJob2 job;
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

		public string Name
		{
			get
			{
				return name;
			}
		}
	}
}
