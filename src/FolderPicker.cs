/*
 * A user control that shows an icon, two labels and an editable folder-path box. The Choose button
 * opens a folder browser that offers no new-folder button, and it copies the selection into the
 * box only when the dialog returns OK; cancelling leaves the box text as it was.
 */
using System;


public sealed class FolderPicker : System.Windows.Forms.UserControl {
    
    private System.ComponentModel.IContainer components = null;
    
    private System.Windows.Forms.PictureBox _IconPictureBox;
    
    private System.Windows.Forms.Label _CaptionLabel;
    
    private System.Windows.Forms.Label _DescriptionLabel;
    
    private System.Windows.Forms.TextBox _FolderPathBox;
    
    private System.Windows.Forms.Button _ChooseButton;
    
    private System.Windows.Forms.FolderBrowserDialog _BrowserDialog;
    
    public FolderPicker() {
        this.InitializeComponent();
        // The icon resource is converted to a bitmap because PictureBox.Image takes an Image, not
        // an Icon.
        this._IconPictureBox.Image = AppResources.GetIcon().ToBitmap();
    }
    
    /// <summary>
    /// Returns the raw box text, so it includes anything typed by hand and is empty until a folder
    /// is chosen or typed.
    /// </summary>
    public string GetPath() {
        return this._FolderPathBox.Text;
    }
    
    private void ChooseButton_Click(object sender, EventArgs e) {
        if ((this._BrowserDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)) {
            this._FolderPathBox.Text = this._BrowserDialog.SelectedPath;
        }
    }
    
    protected override void Dispose(bool disposing) {
        if ((disposing && (this.components != null))) {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }
    
    private void InitializeComponent() {
        this._IconPictureBox = new System.Windows.Forms.PictureBox();
        this._CaptionLabel = new System.Windows.Forms.Label();
        this._DescriptionLabel = new System.Windows.Forms.Label();
        this._FolderPathBox = new System.Windows.Forms.TextBox();
        this._ChooseButton = new System.Windows.Forms.Button();
        this._BrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
        ((System.ComponentModel.ISupportInitialize)(this._IconPictureBox)).BeginInit();
        this.SuspendLayout();
        // 
        // _IconPictureBox
        // 
        this._IconPictureBox.InitialImage = null;
        this._IconPictureBox.Location = new System.Drawing.Point(17, 4);
        this._IconPictureBox.Name = "_IconPictureBox";
        this._IconPictureBox.Size = new System.Drawing.Size(32, 32);
        this._IconPictureBox.TabIndex = 0;
        this._IconPictureBox.TabStop = false;
        // 
        // _CaptionLabel
        // 
        this._CaptionLabel.Location = new System.Drawing.Point(62, 4);
        this._CaptionLabel.Name = "_CaptionLabel";
        this._CaptionLabel.Size = new System.Drawing.Size(319, 32);
        this._CaptionLabel.TabIndex = 1;
        this._CaptionLabel.Text = "label1";
        // 
        // _DescriptionLabel
        // 
        this._DescriptionLabel.AutoSize = true;
        this._DescriptionLabel.Location = new System.Drawing.Point(27, 42);
        this._DescriptionLabel.Name = "_DescriptionLabel";
        this._DescriptionLabel.Size = new System.Drawing.Size(32, 13);
        this._DescriptionLabel.TabIndex = 2;
        this._DescriptionLabel.Text = "label2";
        this._DescriptionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
        // 
        // _FolderPathBox
        // 
        this._FolderPathBox.Location = new System.Drawing.Point(63, 39);
        this._FolderPathBox.Name = "_FolderPathBox";
        this._FolderPathBox.Size = new System.Drawing.Size(318, 20);
        this._FolderPathBox.TabIndex = 3;
        this._FolderPathBox.Text = string.Empty;
        // 
        // _ChooseButton
        // 
        this._ChooseButton.Location = new System.Drawing.Point(306, 64);
        this._ChooseButton.Name = "_ChooseButton";
        this._ChooseButton.Size = new System.Drawing.Size(75, 23);
        this._ChooseButton.TabIndex = 4;
        this._ChooseButton.Text = "button1";
        this._ChooseButton.UseVisualStyleBackColor = true;
        this._ChooseButton.Click += new System.EventHandler(this.ChooseButton_Click);
        // 
        // _BrowserDialog
        // 
        this._BrowserDialog.Description = "Pick a folder";
        this._BrowserDialog.ShowNewFolderButton = false;
        // 
        // FolderPicker
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this._ChooseButton);
        this.Controls.Add(this._FolderPathBox);
        this.Controls.Add(this._DescriptionLabel);
        this.Controls.Add(this._CaptionLabel);
        this.Controls.Add(this._IconPictureBox);
        this.Name = "FolderPicker";
        this.Size = new System.Drawing.Size(386, 92);
        ((System.ComponentModel.ISupportInitialize)(this._IconPictureBox)).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
