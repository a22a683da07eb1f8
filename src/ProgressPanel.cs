/*
 * A user control that reports install progress. ShowProgress writes the status and file texts,
 * fits the step path to its label, and sets the install bar; the download bar is a marquee and is
 * never given a value here. The Cancel button raises whatever handlers were registered through
 * AddCancelRequested and RemoveCancelRequested, which act as hand-written event accessors over one
 * delegate field. ResetProgress disables Cancel and shows a completion message.
 */
using System;


public sealed class ProgressPanel : System.Windows.Forms.UserControl {
    /// <summary>
    /// Multicast delegate of cancel subscribers; it is null while none are registered, which
    /// CancelButton_Click checks before invoking.
    /// </summary>
    private System.EventHandler _CancelButtonHandlers;
    
    private System.ComponentModel.IContainer components = null;
    
    private System.Windows.Forms.Button _CancelButton;
    
    private System.Windows.Forms.Label _StepLabel;
    
    private System.Windows.Forms.Label _FileLabel;
    
    private System.Windows.Forms.Label _StatusLabel;
    
    private System.Windows.Forms.GroupBox _InstallProgressGroup;
    
    private System.Windows.Forms.ProgressBar _InstallProgressBar;
    
    private System.Windows.Forms.GroupBox _DownloadProgressGroup;
    
    private System.Windows.Forms.ProgressBar _DownloadProgressBar;
    
    public ProgressPanel() {
        this.InitializeComponent();
        this._StatusLabel.Text = string.Empty;
        this._FileLabel.Text = string.Empty;
        this._StepLabel.Text = string.Empty;
        this._InstallProgressBar.Value = 0;
    }
    
    /// <summary>
    /// Synchronized locks on this instance, so concurrent add and remove calls cannot overwrite
    /// each other's combined delegate.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void AddCancelRequested(System.EventHandler value) {
        this._CancelButtonHandlers = (System.EventHandler)(System.Delegate.Combine(this._CancelButtonHandlers, value));
    }
    
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void RemoveCancelRequested(System.EventHandler value) {
        this._CancelButtonHandlers = (System.EventHandler)(System.Delegate.Remove(this._CancelButtonHandlers, value));
    }
    
    public void ShowProgress(string status, string file, string step, int percentComplete) {
        this._StatusLabel.Text = status;
        this._FileLabel.Text = file;
        // A Graphics taken from the step label measures text on the same device the label draws
        // to, and the using block releases it right after measuring.
        using (System.Drawing.Graphics graphics = this._StepLabel.CreateGraphics()) {
            this._StepLabel.Text = PathShortener.ShortenPath(step, graphics, this._StepLabel.Font, this._StepLabel.ClientSize.Width);
        }
        // ProgressBar throws ArgumentOutOfRangeException for values outside Minimum to Maximum,
        // which this control leaves at their defaults of 0 and 100.
        this._InstallProgressBar.Value = percentComplete;
    }
    
    private void CancelButton_Click(object sender, EventArgs e) {
        if ((this._CancelButtonHandlers != null)) {
            this._CancelButtonHandlers(this, new System.EventArgs());
        }
    }
    
    public void ResetProgress() {
        // Cancel is disabled here and nothing in this class enables it again.
        this._CancelButton.Enabled = false;
        this._StatusLabel.Text = "Install complete";
        this._FileLabel.Text = string.Empty;
        this._StepLabel.Text = string.Empty;
        this._InstallProgressBar.Value = 0;
    }
    
    protected override void Dispose(bool disposing) {
        if ((disposing && (this.components != null))) {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }
    
    private void InitializeComponent() {
        this._CancelButton = new System.Windows.Forms.Button();
        this._StepLabel = new System.Windows.Forms.Label();
        this._FileLabel = new System.Windows.Forms.Label();
        this._StatusLabel = new System.Windows.Forms.Label();
        this._InstallProgressGroup = new System.Windows.Forms.GroupBox();
        this._InstallProgressBar = new System.Windows.Forms.ProgressBar();
        this._DownloadProgressGroup = new System.Windows.Forms.GroupBox();
        this._DownloadProgressBar = new System.Windows.Forms.ProgressBar();
        this._InstallProgressGroup.SuspendLayout();
        this._DownloadProgressGroup.SuspendLayout();
        this.SuspendLayout();
        // 
        // _CancelButton
        // 
        this._CancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this._CancelButton.Location = new System.Drawing.Point(254, 81);
        this._CancelButton.Name = "_CancelButton";
        this._CancelButton.Size = new System.Drawing.Size(85, 25);
        this._CancelButton.TabIndex = 11;
        this._CancelButton.Text = "button1";
        this._CancelButton.UseVisualStyleBackColor = true;
        this._CancelButton.Click += new System.EventHandler(this.CancelButton_Click);
        // 
        // _StepLabel
        // 
        this._StepLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                    | System.Windows.Forms.AnchorStyles.Right)));
        this._StepLabel.Location = new System.Drawing.Point(3, 115);
        this._StepLabel.Name = "_StepLabel";
        this._StepLabel.Size = new System.Drawing.Size(336, 17);
        this._StepLabel.TabIndex = 10;
        this._StepLabel.Text = "label4";
        // 
        // _FileLabel
        // 
        this._FileLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                    | System.Windows.Forms.AnchorStyles.Right)));
        this._FileLabel.Location = new System.Drawing.Point(3, 98);
        this._FileLabel.Name = "_FileLabel";
        this._FileLabel.Size = new System.Drawing.Size(237, 17);
        this._FileLabel.TabIndex = 9;
        this._FileLabel.Text = "label3";
        // 
        // _StatusLabel
        // 
        this._StatusLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                    | System.Windows.Forms.AnchorStyles.Right)));
        this._StatusLabel.Location = new System.Drawing.Point(3, 81);
        this._StatusLabel.Name = "_StatusLabel";
        this._StatusLabel.Size = new System.Drawing.Size(245, 17);
        this._StatusLabel.TabIndex = 8;
        this._StatusLabel.Text = "label2";
        // 
        // _InstallProgressGroup
        // 
        this._InstallProgressGroup.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                    | System.Windows.Forms.AnchorStyles.Right)));
        this._InstallProgressGroup.Controls.Add(this._InstallProgressBar);
        this._InstallProgressGroup.Location = new System.Drawing.Point(3, 40);
        this._InstallProgressGroup.Name = "_InstallProgressGroup";
        this._InstallProgressGroup.Size = new System.Drawing.Size(345, 34);
        this._InstallProgressGroup.TabIndex = 7;
        this._InstallProgressGroup.TabStop = false;
        this._InstallProgressGroup.Text = "groupBox2";
        // 
        // _InstallProgressBar
        // 
        this._InstallProgressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                    | System.Windows.Forms.AnchorStyles.Right)));
        this._InstallProgressBar.Location = new System.Drawing.Point(6, 18);
        this._InstallProgressBar.Name = "_InstallProgressBar";
        this._InstallProgressBar.Size = new System.Drawing.Size(333, 10);
        this._InstallProgressBar.TabIndex = 0;
        // 
        // _DownloadProgressGroup
        // 
        this._DownloadProgressGroup.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                    | System.Windows.Forms.AnchorStyles.Right)));
        this._DownloadProgressGroup.Controls.Add(this._DownloadProgressBar);
        this._DownloadProgressGroup.Location = new System.Drawing.Point(3, 6);
        this._DownloadProgressGroup.Name = "_DownloadProgressGroup";
        this._DownloadProgressGroup.Size = new System.Drawing.Size(345, 34);
        this._DownloadProgressGroup.TabIndex = 6;
        this._DownloadProgressGroup.TabStop = false;
        this._DownloadProgressGroup.Text = "groupBox1";
        // 
        // _DownloadProgressBar
        // 
        this._DownloadProgressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                    | System.Windows.Forms.AnchorStyles.Right)));
        this._DownloadProgressBar.Location = new System.Drawing.Point(6, 18);
        this._DownloadProgressBar.Name = "_DownloadProgressBar";
        this._DownloadProgressBar.Size = new System.Drawing.Size(333, 10);
        this._DownloadProgressBar.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
        this._DownloadProgressBar.TabIndex = 0;
        // 
        // ProgressPanel
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this._CancelButton);
        this.Controls.Add(this._StepLabel);
        this.Controls.Add(this._FileLabel);
        this.Controls.Add(this._StatusLabel);
        this.Controls.Add(this._InstallProgressGroup);
        this.Controls.Add(this._DownloadProgressGroup);
        this.Name = "ProgressPanel";
        this.Size = new System.Drawing.Size(351, 139);
        this._InstallProgressGroup.ResumeLayout(false);
        this._DownloadProgressGroup.ResumeLayout(false);
        this.ResumeLayout(false);
    }
}
