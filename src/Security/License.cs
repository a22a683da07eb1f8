/*
 * Keeps a licence record in a binary file in the application folder and decides at each start
 * whether the program may run. One License constructor stamps the install date on first setup; the
 * other loads the record and raises the run count. CheckLicense then passes a registered user,
 * reminds the user during the 31-day trial, or marks the trial expired and shows
 * TrialExpiredDialog. That dialog can lead to RegistrationDataDialog, which calls SetLicense.
 * Every change goes through Save, and Load falls back to an empty record.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
namespace Security
{
    /// <summary>
    /// Supplied by the host; CheckLicense calls it when the user chooses to register.
    /// </summary>
    public delegate void ShowRegistrationPageDelegate();

    public class License
    {
        /// <summary>
        /// Serialized licence record; everything that survives between runs lives here and Save
        /// writes it whole.
        /// </summary>
        [Serializable]
        private sealed class LicenseInfo
        {
            private string userName;

            private string licenseKey;

            private int runCounter;

            private bool trialExpired;

            /// <summary>
            /// Stays MinValue until the first-setup constructor sets it, so an unstamped record
            /// looks very old and IsTrial reports false.
            /// </summary>
            private DateTime installationDate = DateTime.MinValue;

            public LicenseInfo()
            {
            }

            public DateTime GetInstallationDate()
            {
                return this.installationDate;
            }

            public void SetInstallationDate(DateTime p)
            {
                this.installationDate = p;
            }

            public string GetUserName()
            {
                return this.userName;
            }

            public void SetUserName(string p)
            {
                this.userName = p;
            }

            public string GetLicenseKey()
            {
                return this.licenseKey;
            }

            public void SetLicenseKey(string p)
            {
                this.licenseKey = p;
            }

            public int GetRunCounter()
            {
                return this.runCounter;
            }

            public void SetRunCounter(int p)
            {
                this.runCounter = p;
            }

            public bool IsTrialExpired()
            {
                return this.trialExpired;
            }

            public void SetTrialExpired(bool p)
            {
                this.trialExpired = p;
            }
        }

        /// <summary>
        /// Allows only LicenseInfo to be deserialized: any other type name throws, and Load turns
        /// that into a fresh empty record.
        /// </summary>
        private sealed class LicenseInfoBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                if (typeName == typeof(LicenseInfo).FullName)
                {
                    return typeof(LicenseInfo);
                }
                throw new SerializationException(typeName);
            }
        }

        private string dataFolder;

        /// <summary>
        /// Null when built by the install-date constructor; HasData skips key verification when
        /// both generator fields are null.
        /// </summary>
        private string keyGeneratorUserName;

        private string keyGeneratorLicenseKey;

        private LicenseInfo licenseInfo;

        /// <summary>
        /// True only while the expired flag is unset and fewer than 31 days have passed since
        /// install, e.g. 30.9 days gives true and 31.0 gives false.
        /// </summary>
        public bool IsTrial
        {
            get
            {
                if (!this.licenseInfo.IsTrialExpired())
                {
                    return DateTime.Now.Subtract(this.licenseInfo.GetInstallationDate()).TotalDays < 31.0;
                }
                return false;
            }
        }

        /// <summary>
        /// Needs a stored name and a stored key. Without generator credentials it accepts them as
        /// stored; otherwise it regenerates the key for the stored name and compares, so a record
        /// edited by hand fails.
        /// </summary>
        public bool HasData
        {
            get
            {
                if (!string.IsNullOrEmpty(this.licenseInfo.GetUserName()) && !string.IsNullOrEmpty(this.licenseInfo.GetLicenseKey()))
                {
                    if (this.keyGeneratorUserName == null && this.keyGeneratorLicenseKey == null)
                    {
                        return true;
                    }
                    return this.IsStoredKeyValid();
                }
                return false;
            }
        }

        private bool IsStoredKeyValid()
        {
            KeyGenerator keyGenerator = new KeyGenerator(this.keyGeneratorUserName, this.keyGeneratorLicenseKey);
            return keyGenerator.Generate(this.licenseInfo.GetUserName()) == this.licenseInfo.GetLicenseKey();
        }

        public string LicenseOwner => this.licenseInfo.GetUserName();

        /// <summary>
        /// First-setup path that acts only when no record file exists, so a later call cannot move
        /// the install date. Load then yields an empty record, so HasData is false and the date is
        /// stamped. The folder is created first so that Save can open the file.
        /// </summary>
        public License(DateTime installDate, string appDataFolder)
        {
            this.dataFolder = appDataFolder;
            string folder = this.dataFolder;
            char separator = System.IO.Path.DirectorySeparatorChar;
            if (!File.Exists(folder + separator + LookupCache.i(-650179701)))
            {
                this.Load();
                if (!HasData)
                {
                    this.licenseInfo.SetInstallationDate(installDate);
                    if (!Directory.Exists(this.dataFolder))
                    {
                        Directory.CreateDirectory(this.dataFolder);
                    }
                    this.Save();
                }
            }
        }

        /// <summary>
        /// Per-start path: makes sure the folder exists, loads the record and saves it with the run
        /// counter raised by one, so the first start sees a count of 1.
        /// </summary>
        public License(string appDataFolder, string kellermanUserName, string kellermanLicenseKey)
        {
            this.keyGeneratorUserName = kellermanUserName;
            this.keyGeneratorLicenseKey = kellermanLicenseKey;
            this.dataFolder = appDataFolder;
            if (!Directory.Exists(this.dataFolder))
            {
                Directory.CreateDirectory(this.dataFolder);
            }
            this.Load();
            LicenseInfo info = this.licenseInfo;
            info.SetRunCounter(info.GetRunCounter() + 1);
            this.Save();
        }

        /// <summary>
        /// The old file is deleted first because FileMode.OpenOrCreate does not truncate; a shorter
        /// record written over a longer one would otherwise leave stale bytes behind it.
        /// </summary>
        private void Save()
        {
            string folder = this.dataFolder;
            char directorySeparatorChar = System.IO.Path.DirectorySeparatorChar;
            string path = folder + directorySeparatorChar + LookupCache.i(-650179701);
            if (File.Exists(path))
            {
                File.Delete(path);
            }
            string folder2 = this.dataFolder;
            directorySeparatorChar = System.IO.Path.DirectorySeparatorChar;
            using (FileStream fileStream = new FileStream(folder2 + directorySeparatorChar + LookupCache.i(-650179701), FileMode.OpenOrCreate, FileAccess.Write))
            {
                new BinaryFormatter().Serialize(fileStream, this.licenseInfo);
            }
        }

        /// <summary>
        /// A missing file, a type the binder rejects, or any read or format error all leave an
        /// empty record with no name, key, count or install date.
        /// </summary>
        private void Load()
        {
            string folder = this.dataFolder;
            char directorySeparatorChar = System.IO.Path.DirectorySeparatorChar;
            string path = folder + directorySeparatorChar + LookupCache.i(-650179701);
            if (File.Exists(path))
            {
                try
                {
                    using (FileStream serializationStream = new FileStream(path, FileMode.Open, FileAccess.Read))
                    {
                        this.licenseInfo = (LicenseInfo)new BinaryFormatter { Binder = new LicenseInfoBinder() }.Deserialize(serializationStream);
                    }
                }
                catch
                {
                    this.licenseInfo = new LicenseInfo();
                }
            }
            else
            {
                this.licenseInfo = new LicenseInfo();
            }
        }

        /// <summary>
        /// Returns true at once when registered, and throughout the trial whatever the user
        /// answers. After the trial it returns false even if the user registers in the dialog, so
        /// the new licence counts from the next check.
        /// </summary>
        public bool CheckLicense(string trialNoteMessage, string trialExpiredMessage, string validRegistrationInfoMessage, string invalidRegistrationInfoMessage, ShowRegistrationPageDelegate showRegistrationPageMethod)
        {
            if (this.HasData)
            {
                return true;
            }
            if (this.IsTrial)
            {
                // Shows the reminder on run 1 and on every run divisible by 5. The real quotient
                // equals the integer quotient only when there is no remainder: 10/5.0 = 2.0 equals
                // 10/5 = 2, but 12/5.0 = 2.4 does not equal 2.
                if (this.licenseInfo.GetRunCounter() == 1 || (double)this.licenseInfo.GetRunCounter() / 5.0 == (double)(this.licenseInfo.GetRunCounter() / 5))
                {
                    if (MessageBox.Show(trialNoteMessage, LookupCache.i(-650179685), MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        showRegistrationPageMethod();
                    }
                }
                return true;
            }
            // The expired flag is saved once, so later starts fail IsTrial without the date check
            // even if the clock is set back.
            if (!this.licenseInfo.IsTrialExpired())
            {
                this.licenseInfo.SetTrialExpired(true);
                this.Save();
            }
            // Yes opens the host's registration page and Ignore, from the enter-licence button,
            // opens the data dialog; No or closing the window does nothing more.
            switch (UI.TrialExpiredDialog.Show(trialExpiredMessage))
            {
                case DialogResult.Yes:
                    showRegistrationPageMethod();
                    break;
                case DialogResult.Ignore:
                    new UI.RegistrationDataDialog(this, validRegistrationInfoMessage, invalidRegistrationInfoMessage).ShowDialog();
                    break;
            }
            return false;
        }

        /// <summary>
        /// Both inputs are trimmed and stored trimmed; null input throws. The record changes and is
        /// saved only on a match, so a wrong key leaves any earlier licence in place.
        /// </summary>
        public bool SetLicense(string userName, string licenseKey)
        {
            userName = userName.Trim();
            licenseKey = licenseKey.Trim();
            KeyGenerator keyGenerator = new KeyGenerator(this.keyGeneratorUserName, this.keyGeneratorLicenseKey);
            string generatedKey = keyGenerator.Generate(userName);
            if (generatedKey == licenseKey)
            {
                this.licenseInfo.SetLicenseKey(licenseKey);
                this.licenseInfo.SetUserName(userName);
                this.Save();
                return true;
            }
            return false;
        }
    }
}

namespace Security.UI
{
    /// <summary>
    /// Collects a name and a key for License.SetLicense and reports the outcome with the caller's
    /// messages.
    /// </summary>
    public class RegistrationDataDialog : Form
    {
        private License licenseEngine;

        private string validRegistrationInfoMessage;

        private string invalidRegistrationInfoMessage;

        private IContainer components;

        private Label userNameLabel;

        private Label licenseKeyLabel;

        private TextBox userNameTextBox;

        private TextBox licenseKeyTextBox;

        private Button okButton;

        private Button cancelButton;

        public RegistrationDataDialog(License licenseEngine, string validregistrationInfoMessage, string invalidRegistrationInfomessage)
        {
            this.InitializeComponent();
            this.licenseEngine = licenseEngine;
            this.invalidRegistrationInfoMessage = invalidRegistrationInfomessage;
            this.validRegistrationInfoMessage = validregistrationInfoMessage;
        }

        /// <summary>
        /// Both text boxes share this handler, so OK is enabled only while neither box is empty.
        /// </summary>
        private void TextBox_TextChanged(object sender, EventArgs e)
        {
            this.okButton.Enabled = (!string.IsNullOrEmpty(this.userNameTextBox.Text) && !string.IsNullOrEmpty(this.licenseKeyTextBox.Text));
        }

        /// <summary>
        /// Setting DialogResult closes the modal dialog only on success; after a failure the dialog
        /// stays open for another try.
        /// </summary>
        private void okButton_Click(object sender, EventArgs e)
        {
            if (this.licenseEngine.SetLicense(this.userNameTextBox.Text, this.licenseKeyTextBox.Text))
            {
                MessageBox.Show(this.validRegistrationInfoMessage, LookupCache.i(-650179781));
                base.DialogResult = DialogResult.OK;
            }
            else
            {
                MessageBox.Show(this.invalidRegistrationInfoMessage, LookupCache.i(-650179763));
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a fixed dialog with OK disabled at first; Enter presses OK and Escape presses
        /// Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            this.userNameLabel = new System.Windows.Forms.Label();
            this.licenseKeyLabel = new System.Windows.Forms.Label();
            this.userNameTextBox = new System.Windows.Forms.TextBox();
            this.licenseKeyTextBox = new System.Windows.Forms.TextBox();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            SuspendLayout();
            this.userNameLabel.AutoSize = true;
            this.userNameLabel.Location = new System.Drawing.Point(12, 9);
            this.userNameLabel.Name = LookupCache.i(-650179750);
            this.userNameLabel.Size = new System.Drawing.Size(63, 13);
            this.userNameLabel.TabIndex = 0;
            this.userNameLabel.Text = LookupCache.i(-650179731);
            this.licenseKeyLabel.AutoSize = true;
            this.licenseKeyLabel.Location = new System.Drawing.Point(12, 31);
            this.licenseKeyLabel.Name = LookupCache.i(-650179716);
            this.licenseKeyLabel.Size = new System.Drawing.Size(68, 13);
            this.licenseKeyLabel.TabIndex = 1;
            this.licenseKeyLabel.Text = LookupCache.i(-650179953);
            this.userNameTextBox.Location = new System.Drawing.Point(86, 6);
            this.userNameTextBox.Name = LookupCache.i(-650179940);
            this.userNameTextBox.Size = new System.Drawing.Size(168, 20);
            this.userNameTextBox.TabIndex = 2;
            this.userNameTextBox.TextChanged += new EventHandler(this.TextBox_TextChanged);
            this.licenseKeyTextBox.Location = new System.Drawing.Point(86, 28);
            this.licenseKeyTextBox.Name = LookupCache.i(-650179926);
            this.licenseKeyTextBox.Size = new System.Drawing.Size(168, 20);
            this.licenseKeyTextBox.TabIndex = 3;
            this.licenseKeyTextBox.TextChanged += new EventHandler(this.TextBox_TextChanged);
            this.okButton.Enabled = false;
            this.okButton.Location = new System.Drawing.Point(86, 54);
            this.okButton.Name = LookupCache.i(-650179914);
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 4;
            this.okButton.Text = LookupCache.i(-650179894);
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new EventHandler(this.okButton_Click);
            this.cancelButton.Location = new System.Drawing.Point(179, 54);
            this.cancelButton.Name = LookupCache.i(-650179903);
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 5;
            this.cancelButton.Text = LookupCache.i(-650179886);
            this.cancelButton.UseVisualStyleBackColor = true;
            base.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            base.CancelButton = this.cancelButton;
            base.ClientSize = new System.Drawing.Size(270, 87);
            base.Controls.Add(cancelButton);
            base.Controls.Add(okButton);
            base.Controls.Add(licenseKeyTextBox);
            base.Controls.Add(userNameTextBox);
            base.Controls.Add(licenseKeyLabel);
            base.Controls.Add(userNameLabel);
            base.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = LookupCache.i(-650179866);
            base.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = LookupCache.i(-650180087);
            ResumeLayout(false);
            PerformLayout();
        }
    }

    /// <summary>
    /// Modal expiry notice that grows to fit its message and reports which of its three buttons
    /// closed it.
    /// </summary>
    public class TrialExpiredDialog : Form
    {
        private IContainer components;

        private RichTextBox messageTextBox;

        private Button yesButton;

        private Button noButton;

        private Button enterLicenseButton;

        private Panel buttonPanel;

        /// <summary>
        /// The gap between the text and the buttons is measured before resizing and restored
        /// afterwards. The box widens to the widest measured line. Its height is the tallest line
        /// times the line count, but never less than the designed height: three lines of 13.6
        /// pixels give 14 × 3 = 42, which is above 31. The form is then sized around the text, and
        /// the button panel is centred.
        /// </summary>
        private TrialExpiredDialog(string message)
        {
            this.InitializeComponent();
            int num = this.buttonPanel.Top - this.messageTextBox.Top - this.messageTextBox.Height;
            this.messageTextBox.Text = message;
            Graphics graphics = this.messageTextBox.CreateGraphics();
            int num2 = 0;
            for (int i = 0; i < this.messageTextBox.Lines.Length; i++)
            {
                SizeF sizeF = graphics.MeasureString(this.messageTextBox.Lines[i], this.messageTextBox.Font);
                if (this.messageTextBox.ClientSize.Width < sizeF.Width)
                {
                    this.messageTextBox.ClientSize = new Size((int)Math.Ceiling(sizeF.Width), this.messageTextBox.ClientSize.Height);
                }
                if (num2 < sizeF.Height)
                {
                    num2 = (int)Math.Ceiling(sizeF.Height);
                }
            }
            graphics.Dispose();
            int num3 = num2 * this.messageTextBox.Lines.Length;
            if (num3 < this.messageTextBox.ClientSize.Height)
            {
                num3 = this.messageTextBox.ClientSize.Height;
            }
            this.messageTextBox.ClientSize = new Size(this.messageTextBox.ClientSize.Width, num3);
            this.buttonPanel.Top = this.messageTextBox.Top + this.messageTextBox.Height + num;
            base.ClientSize = new Size(this.messageTextBox.Left + this.messageTextBox.Width, this.buttonPanel.Top + this.buttonPanel.Height + this.messageTextBox.Top);
            this.buttonPanel.Left = (ClientSize.Width - this.buttonPanel.Width) / 2;
            this.yesButton.Focus();
        }

        /// <summary>
        /// Returns Yes, No or Ignore from the pressed button; CheckLicense switches on that value.
        /// </summary>
        public static DialogResult Show(string message)
        {
            using (TrialExpiredDialog dialog = new TrialExpiredDialog(message))
            {
                return dialog.ShowDialog();
            }
        }

        private void enterLicenseButton_Click(object sender, EventArgs e)
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The buttons' DialogResult values set the result of Show; Enter maps to Yes and Escape to
        /// No.
        /// </summary>
        private void InitializeComponent()
        {
            this.messageTextBox = new System.Windows.Forms.RichTextBox();
            this.yesButton = new System.Windows.Forms.Button();
            this.noButton = new System.Windows.Forms.Button();
            this.enterLicenseButton = new System.Windows.Forms.Button();
            this.buttonPanel = new System.Windows.Forms.Panel();
            this.buttonPanel.SuspendLayout();
            base.SuspendLayout();
            this.messageTextBox.BackColor = System.Drawing.SystemColors.Control;
            this.messageTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.messageTextBox.Location = new System.Drawing.Point(12, 13);
            this.messageTextBox.Name = LookupCache.i(-650179667);
            this.messageTextBox.ReadOnly = true;
            this.messageTextBox.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.messageTextBox.Size = new System.Drawing.Size(310, 31);
            this.messageTextBox.TabIndex = 1;
            this.messageTextBox.Text = string.Empty;
            this.yesButton.DialogResult = System.Windows.Forms.DialogResult.Yes;
            this.yesButton.Location = new System.Drawing.Point(3, 3);
            this.yesButton.Name = LookupCache.i(-650179652);
            this.yesButton.Size = new System.Drawing.Size(64, 23);
            this.yesButton.TabIndex = 2;
            this.yesButton.Text = LookupCache.i(-650179633);
            this.yesButton.UseVisualStyleBackColor = true;
            this.noButton.DialogResult = System.Windows.Forms.DialogResult.No;
            this.noButton.Location = new System.Drawing.Point(89, 3);
            this.noButton.Name = LookupCache.i(-650179643);
            this.noButton.Size = new System.Drawing.Size(64, 23);
            this.noButton.TabIndex = 3;
            this.noButton.Text = LookupCache.i(-650179623);
            this.noButton.UseVisualStyleBackColor = true;
            this.enterLicenseButton.DialogResult = System.Windows.Forms.DialogResult.Ignore;
            this.enterLicenseButton.Location = new System.Drawing.Point(173, 3);
            this.enterLicenseButton.Name = LookupCache.i(-650179632);
            this.enterLicenseButton.Size = new System.Drawing.Size(133, 23);
            this.enterLicenseButton.TabIndex = 4;
            this.enterLicenseButton.Text = LookupCache.i(-650179613);
            this.enterLicenseButton.UseVisualStyleBackColor = true;
            this.enterLicenseButton.Click += new System.EventHandler(this.enterLicenseButton_Click);
            this.buttonPanel.Controls.Add(noButton);
            this.buttonPanel.Controls.Add(yesButton);
            this.buttonPanel.Controls.Add(enterLicenseButton);
            this.buttonPanel.Location = new System.Drawing.Point(12, 59);
            this.buttonPanel.Name = LookupCache.i(-650179835);
            this.buttonPanel.Size = new System.Drawing.Size(310, 29);
            this.buttonPanel.TabIndex = 5;
            base.AcceptButton = this.yesButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            base.CancelButton = this.noButton;
            base.ClientSize = new System.Drawing.Size(333, 100);
            base.Controls.Add(buttonPanel);
            base.Controls.Add(messageTextBox);
            base.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = LookupCache.i(-650179820);
            base.ShowIcon = false;
            base.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = LookupCache.i(-650179685);
            this.buttonPanel.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
