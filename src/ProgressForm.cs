using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;

public sealed class ProgressForm : Form
{
	private IContainer components;
	private ListBox fileListBox;
	private GroupBox progressGroupBox;
	private Label currentFileLabel;
	private ProgressBar progressBar;
	private CheckBox confirmCheckBox;
	private Button startButton;
	private Button cancelButton;
	private Thread workerThread;
	private bool allSucceeded;
	private List<string> paths;
	private ShredJob job;
	private OverlayForm overlay;

	public ProgressForm(List<string> selectedPaths)
	{
		InitializeComponent();
		paths = new List<string>();
		for (int index = 0; index < selectedPaths.Count; index++)
		{
			paths.AddRange(ExpandPath(selectedPaths[index]));
		}
		for (int index = 0; index < paths.Count; index++)
		{
			fileListBox.Items.Add(PathShortener.ShortenPath(paths[index], fileListBox.CreateGraphics(), fileListBox.Font, fileListBox.ClientSize.Width));
		}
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
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		ComponentResourceManager resources = new ComponentResourceManager(typeof(ProgressForm));
		fileListBox = new ListBox();
		progressGroupBox = new GroupBox();
		currentFileLabel = new Label();
		progressBar = new ProgressBar();
		confirmCheckBox = new CheckBox();
		startButton = new Button();
		cancelButton = new Button();
		progressGroupBox.SuspendLayout();
		SuspendLayout();
		fileListBox.FormattingEnabled = true;
		fileListBox.Location = new Point(1, 1);
		fileListBox.Name = StringTable.Get(1641055538);
		fileListBox.Size = new Size(462, 186);
		fileListBox.TabIndex = 1;
		fileListBox.SelectedIndexChanged += new EventHandler(fileListBox_SelectedIndexChanged);
		progressGroupBox.Controls.Add(currentFileLabel);
		progressGroupBox.Controls.Add(progressBar);
		progressGroupBox.Location = new Point(1, 193);
		progressGroupBox.Name = StringTable.Get(1641055548);
		progressGroupBox.Size = new Size(462, 61);
		progressGroupBox.TabIndex = 2;
		progressGroupBox.TabStop = false;
		currentFileLabel.Location = new Point(12, 42);
		currentFileLabel.Name = StringTable.Get(1641055532);
		currentFileLabel.Size = new Size(440, 13);
		currentFileLabel.TabIndex = 1;
		currentFileLabel.Text = StringTable.Get(1641055583);
		progressBar.Location = new Point(12, 20);
		progressBar.Name = StringTable.Get(1641055557);
		progressBar.Size = new Size(440, 17);
		progressBar.Step = 5;
		progressBar.TabIndex = 0;
		confirmCheckBox.CheckAlign = ContentAlignment.TopLeft;
		confirmCheckBox.Font = new Font(StringTable.Get(1641055060), 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte)204);
		confirmCheckBox.Location = new Point(13, 260);
		confirmCheckBox.Name = StringTable.Get(1641055604);
		confirmCheckBox.Size = new Size(380, 32);
		confirmCheckBox.TabIndex = 3;
		confirmCheckBox.Text = StringTable.Get(1641055595);
		confirmCheckBox.TextAlign = ContentAlignment.TopLeft;
		confirmCheckBox.UseVisualStyleBackColor = true;
		confirmCheckBox.CheckedChanged += new EventHandler(confirmCheckBox_CheckedChanged);
		startButton.Enabled = false;
		startButton.Location = new Point(277, 301);
		startButton.Name = StringTable.Get(1641055734);
		startButton.Size = new Size(85, 25);
		startButton.TabIndex = 4;
		startButton.Text = StringTable.Get(1641055714);
		startButton.UseVisualStyleBackColor = true;
		startButton.Click += new EventHandler(startButton_Click);
		cancelButton.DialogResult = DialogResult.Cancel;
		cancelButton.Location = new Point(368, 301);
		cancelButton.Name = StringTable.Get(1641056445);
		cancelButton.Size = new Size(85, 25);
		cancelButton.TabIndex = 5;
		cancelButton.Text = StringTable.Get(1641056430);
		cancelButton.UseVisualStyleBackColor = true;
		cancelButton.Click += new EventHandler(cancelButton_Click);
		AutoScaleDimensions = new SizeF(6f, 13f);
		AutoScaleMode = AutoScaleMode.Font;
		CancelButton = cancelButton;
		ClientSize = new Size(465, 335);
		Controls.Add(cancelButton);
		Controls.Add(startButton);
		Controls.Add(confirmCheckBox);
		Controls.Add(progressGroupBox);
		Controls.Add(fileListBox);
		FormBorderStyle = FormBorderStyle.FixedSingle;
		Icon = (Icon)resources.GetObject(StringTable.Get(1641056474));
		MaximizeBox = false;
		MinimizeBox = false;
		Name = StringTable.Get(1641055721);
		StartPosition = FormStartPosition.CenterScreen;
		Text = StringTable.Get(1641055769);
		Move += new EventHandler(ProgressForm_Move);
		progressGroupBox.ResumeLayout(false);
		ResumeLayout(false);
	}

	private string[] ExpandPath(string path)
	{
		if (Directory.Exists(path))
		{
			List<string> result = new List<string>();
			string[] subdirectories = Directory.GetDirectories(path);
			for (int index = 0; index < subdirectories.Length; index++)
			{
				result.AddRange(ExpandPath(subdirectories[index]));
			}
			result.AddRange(Directory.GetFiles(path));
			result.Add(path);
			return result.ToArray();
		}
		if (File.Exists(path))
		{
			return new string[] { path };
		}
		return new string[0];
	}

	private void confirmCheckBox_CheckedChanged(object sender, EventArgs e)
	{
		startButton.Enabled = confirmCheckBox.Checked;
	}

	private void fileListBox_SelectedIndexChanged(object sender, EventArgs e)
	{
		if (fileListBox.SelectedIndex >= 0)
		{
			currentFileLabel.Text = PathShortener.ShortenPath(paths[fileListBox.SelectedIndex], currentFileLabel.CreateGraphics(), currentFileLabel.Font, currentFileLabel.ClientSize.Width);
			return;
		}
		currentFileLabel.Text = StringTable.Get(1641055583);
	}

	private void startButton_Click(object sender, EventArgs e)
	{
		if (fileListBox.Items.Count == 0)
		{
			MessageBox.Show(SetupStrings.GetText12(), StringTable.Get(1641057550), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			return;
		}
		startButton.Enabled = false;
		confirmCheckBox.Enabled = false;
		allSucceeded = true;
		job = new ShredJob(paths);
		job.AddFinished(new EventHandler(OnFinished));
		job.AddProgress(new ItemCallback(OnItemProcessed));
		fileListBox.SelectedIndex = 0;
		overlay = new OverlayForm();
		overlay.Location = PointToScreen(fileListBox.Location);
		overlay.Width = fileListBox.Width;
		overlay.Height = fileListBox.Height;
		overlay.Show(this);
		overlay.BringToFront();
		workerThread = new Thread(new ThreadStart(job.Run));
		workerThread.Start();
	}

	private void cancelButton_Click(object sender, EventArgs e)
	{
		Application.Exit();
	}

	private void OnItemProcessed(EncryptionJobBase sender, ItemDetails details)
	{
		if (InvokeRequired)
		{
			BeginInvoke(new ItemCallback(OnItemProcessed), new object[] { sender, details });
			return;
		}
		progressBar.Value = details.Percent();
		allSucceeded &= details.Result() == OperationResult.OK;
		for (int index = 0; index < paths.Count; index++)
		{
			if (paths[index] == details.Label())
			{
				Graphics graphics = fileListBox.CreateGraphics();
				string text = PathShortener.ShortenPath((string)fileListBox.Items[index], graphics, fileListBox.Font, (int)(fileListBox.ClientSize.Width * 0.8));
				string suffix = details.Result() == OperationResult.OK ? StringTable.Get(1641055754) : StringTable.Get(1641057516) + sender.GetResultMessage(details.Result());
				while (graphics.MeasureString(text + suffix, fileListBox.Font).Width < fileListBox.ClientSize.Width)
				{
					text += StringTable.Get(1641057516);
				}
				while (graphics.MeasureString(text + suffix, fileListBox.Font).Width > fileListBox.ClientSize.Width)
				{
					text = text.Substring(0, text.Length - 1);
				}
				fileListBox.Items[index] = text + suffix;
			}
		}
		if (fileListBox.SelectedIndex < fileListBox.Items.Count - 1)
		{
			fileListBox.SelectedIndex += 1;
		}
	}

	private void OnFinished(object sender, EventArgs e)
	{
		if (InvokeRequired)
		{
			BeginInvoke(new EventHandler(OnFinished), new object[] { sender, e });
			return;
		}
		string message = allSucceeded ? SetupStrings.GetText01() : SetupStrings.GetText10();
		MessageBox.Show(message, ProductName);
		fileListBox.SelectedIndex = -1;
		overlay.Close();
	}

	private void ProgressForm_Move(object sender, EventArgs e)
	{
		if (overlay != null)
		{
			overlay.Location = PointToScreen(fileListBox.Location);
		}
	}
}
