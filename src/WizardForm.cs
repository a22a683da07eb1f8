using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using EncryptEasy.Common;
using EncryptEasy.UI;

public sealed class WizardForm : Form
{
	private FolderPicker folderPicker;
	private FolderPasswordPicker passwordPicker;
	private ProgressPanel progressPanel;
	private ProviderNames providerNames;
	private EncryptDecryptJob job;
	private bool keepOpen;
	private Thread workerThread;
	private IContainer components;
	private Button nextButton;
	private Button cancelButton;
	private Button aboutButton;
	private Panel contentPanel;

	public WizardForm()
	{
		InitializeComponent();
		folderPicker = new FolderPicker();
		passwordPicker = new FolderPasswordPicker();
		passwordPicker.AddPathChanged(new EventHandler(passwordPicker_PathChanged));
	}

	private void WizardForm_Load(object sender, EventArgs e)
	{
		contentPanel.Controls.Add(folderPicker);
	}

	private void nextButton_Click(object sender, EventArgs e)
	{
		Control page;
		if (nextButton.Text == StringTable.Get(1641055800))
		{
			if (string.IsNullOrEmpty(folderPicker.GetPath()))
			{
				MessageBox.Show(StringTable.Get(1641055783));
				return;
			}
			if (!Directory.Exists(folderPicker.GetPath()))
			{
				MessageBox.Show(StringTable.Get(1641055833) + folderPicker.GetPath() + StringTable.Get(1641055820));
				return;
			}
			page = passwordPicker;
			nextButton.Text = StringTable.Get(1641055845);
		}
		else
		{
			page = folderPicker;
			nextButton.Text = StringTable.Get(1641055800);
		}
		contentPanel.SuspendLayout();
		contentPanel.Controls.Clear();
		contentPanel.Controls.Add(page);
		contentPanel.ResumeLayout();
	}

	private void cancelButton_Click(object sender, EventArgs e)
	{
		MessageBox.Show(SetupStrings.GetText16(), StringTable.Get(1641057616), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
		Close();
	}

	private void passwordPicker_PathChanged(object sender, EventArgs e)
	{
		Controls.Clear();
		progressPanel = new ProgressPanel();
		progressPanel.AddCancelRequested(new EventHandler(progressPanel_CancelRequested));
		Controls.Add(progressPanel);
		progressPanel.Dock = DockStyle.Fill;
		List<string> paths = new List<string>();
		paths.Add(Environment.CurrentDirectory);
		MainFormState state = new MainFormState();
		providerNames = new ProviderNames();
		job = new EncryptDecryptJob(paths, state, passwordPicker.GetPath(), CommandLineActions.Decrypt, Path.GetDirectoryName(Application.ExecutablePath), folderPicker.GetPath());
		job.AddProgress(new ItemCallback(OnProgress));
		job.AddFinished(new EventHandler(OnFinished));
		workerThread = new Thread(new ThreadStart(job.Run));
		workerThread.Start();
	}

	private void progressPanel_CancelRequested(object sender, EventArgs e)
	{
		MessageBox.Show(SetupStrings.GetText16(), StringTable.Get(1641057616), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
		Close();
	}

	private void OnFinished(object sender, EventArgs e)
	{
		if (InvokeRequired)
		{
			BeginInvoke(new EventHandler(OnFinished), new object[] { sender, e });
			return;
		}
		if (!keepOpen)
		{
			Close();
		}
	}

	private void OnProgress(EncryptionJobBase sender, ItemDetails details)
	{
		if (InvokeRequired)
		{
			BeginInvoke(new ItemCallback(OnProgress), new object[] { sender, details });
			return;
		}
		ProgressReport report = details as ProgressReport;
		progressPanel.ShowProgress(StringTable.Get(1641055852) + providerNames.GetDisplayName(report.Provider()), StringTable.Get(1641055887), Path.GetFileName(report.Label()), report.Percent());
	}

	private void aboutButton_Click(object sender, EventArgs e)
	{
		new AboutDialog().ShowDialog();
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

	private void InitializeComponent()
	{
		ComponentResourceManager resources = new ComponentResourceManager(typeof(WizardForm));
		nextButton = new Button();
		cancelButton = new Button();
		aboutButton = new Button();
		contentPanel = new Panel();
		SuspendLayout();
		nextButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
		nextButton.Location = new Point(12, 98);
		nextButton.Name = StringTable.Get(1641055905);
		nextButton.Size = new Size(75, 23);
		nextButton.TabIndex = 0;
		nextButton.Text = StringTable.Get(1641055800);
		nextButton.UseVisualStyleBackColor = true;
		nextButton.Click += new EventHandler(nextButton_Click);
		cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
		cancelButton.Location = new Point(94, 98);
		cancelButton.Name = StringTable.Get(1641056445);
		cancelButton.Size = new Size(75, 23);
		cancelButton.TabIndex = 1;
		cancelButton.Text = StringTable.Get(1641056430);
		cancelButton.UseVisualStyleBackColor = true;
		cancelButton.Click += new EventHandler(cancelButton_Click);
		aboutButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		aboutButton.Location = new Point(318, 99);
		aboutButton.Name = StringTable.Get(1641055955);
		aboutButton.Size = new Size(75, 23);
		aboutButton.TabIndex = 2;
		aboutButton.Text = StringTable.Get(1641055964);
		aboutButton.UseVisualStyleBackColor = true;
		aboutButton.Click += new EventHandler(aboutButton_Click);
		contentPanel.Location = new Point(12, 0);
		contentPanel.Name = StringTable.Get(1641055944);
		contentPanel.Size = new Size(386, 92);
		contentPanel.TabIndex = 3;
		AutoScaleDimensions = new SizeF(6f, 13f);
		AutoScaleMode = AutoScaleMode.Font;
		ClientSize = new Size(407, 134);
		Controls.Add(contentPanel);
		Controls.Add(aboutButton);
		Controls.Add(cancelButton);
		Controls.Add(nextButton);
		FormBorderStyle = FormBorderStyle.FixedToolWindow;
		Icon = (Icon)resources.GetObject(StringTable.Get(1641056474));
		Name = StringTable.Get(1641055994);
		StartPosition = FormStartPosition.CenterScreen;
		Text = StringTable.Get(1641056482);
		Load += new EventHandler(WizardForm_Load);
		ResumeLayout(false);
	}
}
