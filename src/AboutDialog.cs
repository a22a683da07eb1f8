/// <summary>
/// Shows a fixed-size about box. After the designer layout is built, the version line and two link
/// labels are filled from resource strings. Clicking either link marks it visited and starts a
/// process on the link's stored data, and the OK button closes the box with DialogResult.OK.
/// </summary>
public sealed class AboutDialog : System.Windows.Forms.Form {
    
    private System.ComponentModel.IContainer components = null;
    
    private System.Windows.Forms.Label _VersionLabel;
    
    private System.Windows.Forms.LinkLabel _ProjectURLLink;
    
    private System.Windows.Forms.LinkLabel _CopyrightLink;
    
    private System.Windows.Forms.Label _ProjectURLLabel;
    
    private System.Windows.Forms.Label _CopyrightLabel;
    
    private System.Windows.Forms.Button _OKButton;
    
    public AboutDialog() {
        // The fields are null until InitializeComponent creates them, so it must run before the
        // assignments below, which replace its placeholder texts.
        this.InitializeComponent();
        this._VersionLabel.Text = SetupStrings.GetAboutMessage();
        this._ProjectURLLink.Text = ResourceStrings.GetSiteText();
        this._ProjectURLLink.Links[0].LinkData = ResourceStrings.GetSiteText();
        this._CopyrightLink.Text = ResourceStrings.GetSupportText();
        this._CopyrightLink.Links[0].LinkData = ("http://" + ResourceStrings.GetSupportText());
    }
    
    /// <summary>
    /// Shared LinkClicked handler for both link labels: sender decides which label is marked
    /// visited, and e.Link supplies the data handed to Process.Start.
    /// </summary>
    private void Link_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e) {
        System.Windows.Forms.LinkLabel link = (sender as System.Windows.Forms.LinkLabel);
        link.Links[0].Visited = true;
        System.Diagnostics.Process.Start(e.Link.LinkData.ToString());
    }
    
    protected override void Dispose(bool disposing) {
        if ((disposing && (this.components != null))) {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }
    
    private void InitializeComponent() {
        this._VersionLabel = new System.Windows.Forms.Label();
        this._ProjectURLLink = new System.Windows.Forms.LinkLabel();
        this._CopyrightLink = new System.Windows.Forms.LinkLabel();
        this._ProjectURLLabel = new System.Windows.Forms.Label();
        this._CopyrightLabel = new System.Windows.Forms.Label();
        this._OKButton = new System.Windows.Forms.Button();
        this.SuspendLayout();
        // 
        // _VersionLabel
        // 
        this._VersionLabel.Location = new System.Drawing.Point(13, -2);
        this._VersionLabel.Name = "_VersionLabel";
        this._VersionLabel.Size = new System.Drawing.Size(388, 23);
        this._VersionLabel.TabIndex = 0;
        this._VersionLabel.Text = "label1";
        this._VersionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        // 
        // _ProjectURLLink
        // 
        this._ProjectURLLink.AutoSize = true;
        this._ProjectURLLink.Location = new System.Drawing.Point(247, 42);
        this._ProjectURLLink.Name = "_ProjectURLLink";
        this._ProjectURLLink.Size = new System.Drawing.Size(55, 13);
        this._ProjectURLLink.TabIndex = 1;
        this._ProjectURLLink.TabStop = true;
        this._ProjectURLLink.Text = "linkLabel1";
        this._ProjectURLLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.Link_LinkClicked);
        // 
        // _CopyrightLink
        // 
        this._CopyrightLink.AutoSize = true;
        this._CopyrightLink.Location = new System.Drawing.Point(247, 58);
        this._CopyrightLink.Name = "_CopyrightLink";
        this._CopyrightLink.Size = new System.Drawing.Size(55, 13);
        this._CopyrightLink.TabIndex = 2;
        this._CopyrightLink.TabStop = true;
        this._CopyrightLink.Text = "linkLabel1";
        this._CopyrightLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.Link_LinkClicked);
        // 
        // _ProjectURLLabel
        // 
        this._ProjectURLLabel.AutoSize = true;
        this._ProjectURLLabel.Location = new System.Drawing.Point(175, 42);
        this._ProjectURLLabel.Name = "_ProjectURLLabel";
        this._ProjectURLLabel.Size = new System.Drawing.Size(66, 13);
        this._ProjectURLLabel.TabIndex = 3;
        this._ProjectURLLabel.Text = "Project URL:";
        // 
        // _CopyrightLabel
        // 
        this._CopyrightLabel.AutoSize = true;
        this._CopyrightLabel.Location = new System.Drawing.Point(175, 59);
        this._CopyrightLabel.Name = "_CopyrightLabel";
        this._CopyrightLabel.Size = new System.Drawing.Size(35, 13);
        this._CopyrightLabel.TabIndex = 4;
        this._CopyrightLabel.Text = "label2";
        // 
        // _OKButton
        // 
        this._OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
        this._OKButton.Location = new System.Drawing.Point(12, 48);
        this._OKButton.Name = "_OKButton";
        this._OKButton.Size = new System.Drawing.Size(75, 23);
        this._OKButton.TabIndex = 5;
        this._OKButton.Text = "button1";
        this._OKButton.UseVisualStyleBackColor = true;
        // 
        // AboutDialog
        // 
        this.AcceptButton = this._OKButton;
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(413, 77);
        this.Controls.Add(this._OKButton);
        this.Controls.Add(this._CopyrightLabel);
        this.Controls.Add(this._ProjectURLLabel);
        this.Controls.Add(this._CopyrightLink);
        this.Controls.Add(this._ProjectURLLink);
        this.Controls.Add(this._VersionLabel);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
        this.Name = "AboutDialog";
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        this.Text = "AboutForm";
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
