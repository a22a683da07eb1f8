using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

public sealed class OverlayForm : Form
{
	private IContainer components;

	public OverlayForm()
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

	private void InitializeComponent()
	{
		SuspendLayout();
		AutoScaleDimensions = new SizeF(6f, 13f);
		AutoScaleMode = AutoScaleMode.Font;
		ClientSize = new Size(292, 266);
		FormBorderStyle = FormBorderStyle.None;
		Name = StringTable.Get(1641055976);
		Opacity = 0d;
		ShowInTaskbar = false;
		StartPosition = FormStartPosition.Manual;
		Text = StringTable.Get(1641055976);
		ResumeLayout(false);
	}
}
