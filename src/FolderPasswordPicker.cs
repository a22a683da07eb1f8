using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;

public sealed class FolderPasswordPicker : UserControl
{
	private EventHandler TheEvent;

	private IContainer components;

	private PictureBox pictureBox1;
	private Label TheLabel;
	private Label passwordLabel;
	private TextBox passwordBox;
    private FolderBrowserDialog folderBrowserDialog1;
    private Button BrowseButton;

	public FolderPasswordPicker()
	{
		this.InitializeComponent();
		this.pictureBox1.Image = AppResources.GetAlternateIcon().ToBitmap();
	}

	[MethodImplAttribute(MethodImplOptions.Synchronized)]
	public void AddPathChanged(EventHandler handler)
	{
		TheEvent += handler;
	}

	[MethodImplAttribute(MethodImplOptions.Synchronized)]
	public void RemovePathChanged(EventHandler handler)
	{
		TheEvent -= handler;
	}

	public string GetPath()
	{
		return this.passwordBox.Text;
	}

	private void button1_Click(object sender, EventArgs e)
	{
        if (this.folderBrowserDialog1.ShowDialog() == DialogResult.OK)
        {
            this.passwordBox.Text = this.folderBrowserDialog1.SelectedPath;
        }
	}

	private void button2_Click(object sender, EventArgs e)
	{
		if (TheEvent != null) TheEvent(this, new System.EventArgs());
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && (components != null))
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
        this.pictureBox1 = new PictureBox();
        this.TheLabel = new Label();
        this.passwordLabel = new Label();
        this.passwordBox = new TextBox();
        this.folderBrowserDialog1 = new FolderBrowserDialog();
        this.BrowseButton = new Button();
        ((ISupportInitialize)(this.pictureBox1)).BeginInit();
        base.SuspendLayout();
        this.pictureBox1.InitialImage = null;
        this.pictureBox1.Location = new Point(0x11, 4);
        this.pictureBox1.Name = StringTable.lf(1641061299);
        this.pictureBox1.Size = new Size(0x20, 0x20);
        this.pictureBox1.TabIndex = 0;
        this.pictureBox1.TabStop = false;
        this.TheLabel.Location = new Point(0x3e, 4);
        this.TheLabel.Name = StringTable.lf(1641056306);
        this.TheLabel.Size = new Size(0x13f, 0x20);
        this.TheLabel.TabIndex = 1;
        this.TheLabel.Text = StringTable.lf(1641062378);
        this.passwordLabel.AutoSize = true;
        this.passwordLabel.Location = new Point(4, 0x2a);
        this.passwordLabel.Name = StringTable.lf(1641061190);
        this.passwordLabel.Size = new Size(0x38, 13);
        this.passwordLabel.TabIndex = 2;
        this.passwordLabel.Text = StringTable.lf(1641058364);
        this.passwordLabel.TextAlign = ContentAlignment.MiddleRight;
        this.passwordBox.Location = new Point(0x3f, 0x27);
        this.passwordBox.Name = StringTable.lf(1641058348);
        this.passwordBox.PasswordChar = '*';
        this.passwordBox.Size = new Size(0x13e, 20);
        this.passwordBox.TabIndex = 3;
        this.folderBrowserDialog1.Description = StringTable.lf(1641061475);
        this.folderBrowserDialog1.ShowNewFolderButton = false;
        this.BrowseButton.Location = new Point(0x132, 0x40);
        this.BrowseButton.Name = StringTable.lf(1641058370);
        this.BrowseButton.Size = new Size(0x4b, 0x17);
        this.BrowseButton.TabIndex = 4;
        this.BrowseButton.Text = StringTable.lf(1641058417);
        this.BrowseButton.UseVisualStyleBackColor = true;
        this.BrowseButton.Click += new EventHandler(this.button2_Click);
        base.AutoScaleDimensions = new SizeF(6f, 13f);
        base.AutoScaleMode = AutoScaleMode.Font;
        base.Controls.Add(this.BrowseButton);
        base.Controls.Add(this.passwordBox);
        base.Controls.Add(this.passwordLabel);
        base.Controls.Add(this.TheLabel);
        base.Controls.Add(this.pictureBox1);
        base.Name = StringTable.lf(1641058403);
        base.Size = new Size(0x182, 0x5c);
        ((ISupportInitialize)(this.pictureBox1)).EndInit();
        base.ResumeLayout(false);
        base.PerformLayout();
    }
}

public sealed class FileAccessException : Exception
{
	public FileAccessException()
		: base(StringTable.lf(1641058722))
	{
	}
}

public sealed class FileShredException : Exception
{
	public FileShredException()
		: base(StringTable.lf(1641058779))
	{
	}
}
