using System.ComponentModel;
using System.Windows.Forms;

public sealed partial class PromptForm : Form
{
	private IContainer components;
	private Label messageLabel;
	private Button okButton;
	private Button cancelButton;

	public PromptForm()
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
}
