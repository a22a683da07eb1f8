using System.Drawing;
using System.Windows.Forms;

public sealed partial class PromptForm
{
	private void InitializeComponent()
	{
		messageLabel = new Label();
		okButton = new Button();
		cancelButton = new Button();
		SuspendLayout();
		messageLabel.Location = new Point(12, 12);
		messageLabel.Name = "messageLabel";
		messageLabel.Size = new Size(268, 40);
		messageLabel.Text = Application.ProductName;
		okButton.DialogResult = DialogResult.OK;
		okButton.Location = new Point(124, 60);
		okButton.Name = "okButton";
		okButton.Size = new Size(75, 23);
		okButton.Text = "OK";
		cancelButton.DialogResult = DialogResult.Cancel;
		cancelButton.Location = new Point(205, 60);
		cancelButton.Name = "cancelButton";
		cancelButton.Size = new Size(75, 23);
		cancelButton.Text = "Cancel";
		AcceptButton = okButton;
		CancelButton = cancelButton;
		ClientSize = new Size(292, 95);
		Controls.Add(messageLabel);
		Controls.Add(okButton);
		Controls.Add(cancelButton);
		FormBorderStyle = FormBorderStyle.FixedDialog;
		MaximizeBox = false;
		MinimizeBox = false;
		Name = "PromptForm";
		StartPosition = FormStartPosition.CenterScreen;
		Text = Application.ProductName;
		ResumeLayout(false);
	}
}
