/*
 * Shows a message in a modal box with Yes, No and Ignore buttons and sizes itself to the text. The
 * constructor builds the controls, tries to load an icon, measures every line to widen and
 * heighten the text box, then moves the button panel below it and fits the window around both.
 * Callers use ShowMessage, which returns the DialogResult of the pressed button.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Drawing;

public sealed class ErrorDialog : Form
{
    private IContainer components;
    private PictureBox pbIcon;
    private RichTextBox rtMessage;
    private Button btnYes;
    private Button btnNo;
    private Button btnIgnore;
    private Panel pnButtons;

    private ErrorDialog(string msg)
    {
        InitializeComponent();
        try
        {
            // The icon path is under the parent of the system folder; if the file is missing or
            // unreadable, the picture box stays empty.
            pbIcon.Image = Image.FromFile(Path.GetDirectoryName(Environment.GetFolderPath(Environment.SpecialFolder.System)) + StringTable.GetString(1641058974));
        }
        catch
        {
        }
        // Keeps the designer's gap between the text box and the buttons: panel top 59 minus text
        // top 13 minus height 31 gives 15.
        int panelHeightForShowTextDifference = (pnButtons.Top - rtMessage.Top) - rtMessage.Height;
        rtMessage.Text = msg;
        Graphics gr = rtMessage.CreateGraphics();

        int maxHeight = 0;
        int i;
        // The width grows to the widest line. The height uses the tallest line, multiplied by the
        // line count below.
        for (i = 0; i < rtMessage.Lines.Length; i++)
        {
            SizeF size = gr.MeasureString(rtMessage.Lines[i], rtMessage.Font);
            if (rtMessage.ClientSize.Width < size.Width)
                rtMessage.ClientSize = new System.Drawing.Size(
                    (int)Math.Ceiling(size.Width),
                    rtMessage.ClientSize.Height);
            if (maxHeight < size.Height)
                maxHeight = (int)Math.Ceiling(size.Height);
        }
        gr.Dispose();

        int totalHeight = maxHeight * rtMessage.Lines.Length;
        if (totalHeight < rtMessage.ClientSize.Height)
            totalHeight = rtMessage.ClientSize.Height;
        rtMessage.ClientSize = new System.Drawing.Size(rtMessage.ClientSize.Width, totalHeight);

        pnButtons.Top = rtMessage.Top + rtMessage.Height + panelHeightForShowTextDifference;
        // Adding pbIcon.Left and pbIcon.Top makes the right and bottom margins equal the left and
        // top ones.
        this.ClientSize = new System.Drawing.Size(
            rtMessage.Left + rtMessage.Width + pbIcon.Left,
            pnButtons.Top + pnButtons.Height + pbIcon.Top);

        pnButtons.Left = (ClientSize.Width - pnButtons.Width) / 2;

        btnYes.Focus();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    // ------------------------------------
    //              Components
    // ------------------------------------
    private void InitializeComponent()
    {
        this.pbIcon = new System.Windows.Forms.PictureBox();
        this.rtMessage = new System.Windows.Forms.RichTextBox();
        this.btnYes = new System.Windows.Forms.Button();
        this.btnNo = new System.Windows.Forms.Button();
        this.btnIgnore = new System.Windows.Forms.Button();
        this.pnButtons = new System.Windows.Forms.Panel();
        ((System.ComponentModel.ISupportInitialize)(this.pbIcon)).BeginInit();
        this.pnButtons.SuspendLayout();
        this.SuspendLayout();
        // 
        // pbIcon
        // 
        this.pbIcon.Location = new System.Drawing.Point(12, 12);
        this.pbIcon.Name = StringTable.GetString(1641058765);
        this.pbIcon.Size = new System.Drawing.Size(32, 32);
        this.pbIcon.TabIndex = 0;
        this.pbIcon.TabStop = false;
        // 
        // rtMessage
        // 
        this.rtMessage.BackColor = System.Drawing.SystemColors.Control;
        this.rtMessage.BorderStyle = System.Windows.Forms.BorderStyle.None;
        this.rtMessage.Location = new System.Drawing.Point(51, 13);
        this.rtMessage.Name = StringTable.GetString(1641058787);
        this.rtMessage.ReadOnly = true;
        this.rtMessage.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
        this.rtMessage.Size = new System.Drawing.Size(202, 31);
        this.rtMessage.TabIndex = 1;
        this.rtMessage.Text = StringTable.GetString(1641058834);
        // 
        // btnYes
        // 
        this.btnYes.DialogResult = System.Windows.Forms.DialogResult.Yes;
        this.btnYes.Location = new System.Drawing.Point(3, 3);
        this.btnYes.Name = StringTable.GetString(1641058855);
        this.btnYes.Size = new System.Drawing.Size(64, 23);
        this.btnYes.TabIndex = 2;
        this.btnYes.Text = StringTable.GetString(1641054537);
        this.btnYes.UseVisualStyleBackColor = true;
        // 
        // btnNo
        // 
        this.btnNo.DialogResult = System.Windows.Forms.DialogResult.No;
        this.btnNo.Location = new System.Drawing.Point(89, 3);
        this.btnNo.Name = StringTable.GetString(1641058898);
        this.btnNo.Size = new System.Drawing.Size(64, 23);
        this.btnNo.TabIndex = 3;
        this.btnNo.Text = StringTable.GetString(1641054572);
        this.btnNo.UseVisualStyleBackColor = true;
        // 
        // btnIgnore
        // 
        this.btnIgnore.DialogResult = System.Windows.Forms.DialogResult.Ignore;
        this.btnIgnore.Location = new System.Drawing.Point(173, 3);
        this.btnIgnore.Name = StringTable.GetString(1641058910);
        this.btnIgnore.Size = new System.Drawing.Size(64, 23);
        this.btnIgnore.TabIndex = 4;
        this.btnIgnore.Text = StringTable.GetString(1641058889);
        this.btnIgnore.UseVisualStyleBackColor = true;
        // 
        // pnButtons
        // 
        this.pnButtons.Controls.Add(this.btnNo);
        this.pnButtons.Controls.Add(this.btnYes);
        this.pnButtons.Controls.Add(this.btnIgnore);
        this.pnButtons.Location = new System.Drawing.Point(12, 59);
        this.pnButtons.Name = StringTable.GetString(1641058935);
        this.pnButtons.Size = new System.Drawing.Size(241, 29);
        this.pnButtons.TabIndex = 5;
        // 
        // ErrorDialog
        // 
        this.AcceptButton = this.btnYes;
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.CancelButton = this.btnNo;
        this.ClientSize = new System.Drawing.Size(268, 100);
        this.Controls.Add(this.pnButtons);
        this.Controls.Add(this.rtMessage);
        this.Controls.Add(this.pbIcon);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = StringTable.GetString(1641058918);
        this.ShowIcon = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        this.Text = StringTable.GetString(1641057616);
        ((System.ComponentModel.ISupportInitialize)(this.pbIcon)).EndInit();
        this.pnButtons.ResumeLayout(false);
        this.ResumeLayout(false);

    }

    // ------------------------------------
    //           Public Operations
    // ------------------------------------
    public static DialogResult ShowMessage(String msg)
    {
        // Blocks until a button is pressed; Enter maps to Yes and Escape to No.
        using (ErrorDialog dialog = new ErrorDialog(msg))
            return dialog.ShowDialog();
    }
}
