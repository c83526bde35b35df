/*
 * Lets the user view, edit and save the application's Amazon S3 and security settings, and ends
 * the whole application when the window is dismissed with them incomplete. The Load handler fills
 * the region list, decodes each stored value into its field through ProtectedSettings, then
 * attaches the change handlers, so filling the fields does not trigger them. Saving runs
 * SettingsWarnings, then validateS3 if the object key changed, then encodes every value back into
 * Properties.Settings. The FormClosing handler and ExitApp read the shared warnings flag and
 * DialogResult to decide whether a close is blocked, allowed or turned into a process exit.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Drawing;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Newtonsoft.Json;

namespace WindowsFormsApplication1
{
    public partial class Settings : Form
    {
        #region Class Initialization
        /// <summary>
        /// Every text setting is decoded with DecodeProperty on load and encoded with
        /// EncodeProperty on save, so the stored values never match the text shown in the fields.
        /// </summary>
        private ProtectedSettings AppSettings;
        /// <summary>
        /// Only the delete-all link uses this. If it was never set, no file is deleted there.
        /// </summary>
        private Classes.FileSystem _fileSystem;
        public Classes.FileSystem fileSystem { 
            set {
                _fileSystem = value;
            }
        }
        public Settings()
        {
            InitializeComponent();
            // Must exist before Load fires, because the Load handler decodes every stored value
            // through it.
            AppSettings = new ProtectedSettings();
            CenterToParent();
            FormClosing += new FormClosingEventHandler(this.validateRequiredSettings);
            Load += new EventHandler((s, e) =>
            {
                foreach(Amazon.RegionEndpoint n in Amazon.RegionEndpoint.EnumerableAllRegions)
                {
                    S3RegionObject newItem = new S3RegionObject(n.SystemName, n.DisplayName);
                    cmbRegion.Items.Add(newItem);
                }
                // The first region stays selected when the stored region is empty or matches no
                // item, so SelectedItem is not null at save as long as the SDK lists at least one
                // region.
                cmbRegion.SelectedIndex = 0;
                string S3Region = AppSettings.DecodeProperty(Properties.Settings.Default.S3Region);
                if (S3Region != null && S3Region != "")
                {
                    foreach(S3RegionObject item in cmbRegion.Items)
                    {
                        if(item.systemName == S3Region)
                        {
                            cmbRegion.SelectedItem = item;
                        }
                    }
                }
                warnings = false;
                inpObjectKey.Text = AppSettings.DecodeProperty(Properties.Settings.Default.S3ObjectKey);
                inpPin.Text = AppSettings.DecodeProperty(Properties.Settings.Default.PIN);
                inpBucket.Text = AppSettings.DecodeProperty(Properties.Settings.Default.S3Bucket);
                inpApiKey.Text = AppSettings.DecodeProperty(Properties.Settings.Default.S3ApiKey);
                inpSecret.Text = AppSettings.DecodeProperty(Properties.Settings.Default.S3Secret);
                inpEncryptionKey.Text = AppSettings.DecodeProperty(Properties.Settings.Default.EncryptionKey);
                // The checkboxes are set before their CheckedChanged handlers are attached, so
                // ShowHideOptions does not run here. The Shown handler runs it once originalHeight
                // is known.
                chbSimpleSettings.Checked = Properties.Settings.Default.SimpleSettings;
                chbTaldariaS3.Checked = Properties.Settings.Default.TaldariaS3;
                inpBucket.TextChanged += new EventHandler(this.validateRequiredSettings);
                inpApiKey.TextChanged += new EventHandler(this.validateRequiredSettings);
                inpObjectKey.TextChanged += new EventHandler(this.validateRequiredSettings);
                inpSecret.TextChanged += new EventHandler(this.validateRequiredSettings);
                inpEncryptionKey.TextChanged += new EventHandler(this.validateRequiredSettings);
                inpPin.TextChanged += new EventHandler(this.validateRequiredSettings);
                chbTaldariaS3.CheckedChanged += new EventHandler(this.TaldariaS3Change);
                chbSimpleSettings.CheckedChanged += new EventHandler(this.SimpleSettingsChange);
                inpBucket.Focus();
                // Sets the Save button's enabled state from the values just loaded.
                validateRequiredSettings();
                // Records the designer positions before ShowHideOptions moves anything. Load runs
                // before Shown, so these are the full-layout positions that ShowHideOptions moves
                // controls back to.
                offsetLblSecurity = lblSecuritySettings.Top;
                offsetLblPin = lblPin.Top;
                offsetInpPin = inpPin.Top;
                offsetBtnGenerate = btnGeneratePin.Top;
                offsetBtnSave = btnSave.Top;
                // These originals let the save path detect changes. A new object key triggers
                // validateS3, and a new encryption key or PIN triggers a confirmation in
                // SettingsWarnings.
                originalObjectKey = inpObjectKey.Text;
                originalPin = inpPin.Text;
                originalEncryptionKey = AppSettings.DecodeProperty(Properties.Settings.Default.EncryptionKey);
                BlackTooltip tooltip = new BlackTooltip();
                tooltip.SetToolTip(chbTaldariaS3, "Quick setup mode. Instead of having to set up your own Amazon S3 account, Taldaria Amazon account will be used instead.");
                tooltip.SetToolTip(lblAmazonKey, "Amazon S3 Access key");
                tooltip.SetToolTip(lblSecretKey, "Amazon S3 Secret key");
                tooltip.SetToolTip(lblBucketName, "Amazon S3 Bucket name");
                tooltip.SetToolTip(lblRegion, "Amazon S3 Physical server region");
                tooltip.SetToolTip(lblDeleteAll, "This will delete all of your settings. Use when you are getting rid of your computer.");
                tooltip.SetToolTip(lblObjectKey, "A unique identifier of your data in the cloud storage.");
                tooltip.SetToolTip(inpObjectKey, "Minimum 6 characters.");
                tooltip.SetToolTip(lblEncryptionKey, "Your own encryption key is used to encrypt all the data. Please print it out and keep it safe.");
                tooltip.SetToolTip(inpEncryptionKey, "Minimum 44 characters.");
                tooltip.SetToolTip(lblPin, "You will be asked to enter this PIN on each application start and after a period of inactivity.");
                tooltip.SetToolTip(inpPin, "Minimum 4 digits.");
                // Attached during Load, so it runs after the height handler added in the
                // constructor, because handlers run in the order they were attached.
                Shown += new EventHandler((o, ie) => {
                    if (chbTaldariaS3.Checked)
                    {
                        inpPin.Focus();
                    }
                }); 
            });
            // Captures the height before ShowHideOptions can shrink the window, so originalHeight
            // is always the full layout.
            Shown += new EventHandler((s, e) =>
            {
                originalHeight = this.Height;
                ShowHideOptions();
            });
        }
        private void TaldariaS3Change(object sender, EventArgs e)
        {
            ShowHideOptions();
            validateRequiredSettings();
        }
        private void SimpleSettingsChange(object sender, EventArgs e)
        {
            ShowHideOptions();
        }
        /// <summary>
        /// Enabled follows chbTaldariaS3 and Visible follows chbSimpleSettings. In simple mode the
        /// window loses 240 pixels and the remaining controls move up by the same amount. For
        /// example, with lblPin at 282 it goes to 42, and lblSecuritySettings at 225 goes to 225 -
        /// 240 + 30 = 15. Leaving simple mode restores the recorded offsets and originalHeight.
        /// </summary>
        private void ShowHideOptions()
        {
            cmbRegion.Enabled = !chbTaldariaS3.Checked;
            inpBucket.Enabled = !chbTaldariaS3.Checked;
            inpApiKey.Enabled = !chbTaldariaS3.Checked;
            inpSecret.Enabled = !chbTaldariaS3.Checked;
            inpEncryptionKey.Enabled = !chbTaldariaS3.Checked;
                cmbRegion.Visible = !chbSimpleSettings.Checked;
                chbTaldariaS3.Visible = !chbSimpleSettings.Checked;
                inpBucket.Visible = !chbSimpleSettings.Checked;
                inpApiKey.Visible = !chbSimpleSettings.Checked;
                inpSecret.Visible = !chbSimpleSettings.Checked;
                inpEncryptionKey.Visible = !chbSimpleSettings.Checked;
                lblAmazonKey.Visible = !chbSimpleSettings.Checked;
                lblAmazonS3.Visible = !chbSimpleSettings.Checked;
                lblBucketName.Visible = !chbSimpleSettings.Checked;
                lblDeleteAll.Visible = !chbSimpleSettings.Checked;
                lnkCustomizeDefaultText.Visible = !chbSimpleSettings.Checked;
                lblEncryptionKey.Visible = !chbSimpleSettings.Checked;
                lblRegion.Visible = !chbSimpleSettings.Checked;
                lblSecretKey.Visible = !chbSimpleSettings.Checked;
                btnGenerateEK.Visible = !chbSimpleSettings.Checked;
                inpObjectKey.Visible = !chbSimpleSettings.Checked;
                btnGenerateOK.Visible = !chbSimpleSettings.Checked;
                lblObjectKey.Visible = !chbSimpleSettings.Checked;
                lblSecuritySettings.Visible = !chbSimpleSettings.Checked;
            int heightShift = 240;
            if (chbSimpleSettings.Checked)
            {
                this.Height = this.Height - heightShift;
                lblSecuritySettings.Top = this.offsetLblSecurity - heightShift + 30;
                lblPin.Top = this.offsetLblPin - heightShift;
                inpPin.Top = this.offsetInpPin - heightShift;
                btnGeneratePin.Top = this.offsetBtnGenerate - heightShift;
                btnSave.Top = this.offsetBtnSave - heightShift;
            }
            else
            {
                this.Height = originalHeight;
                lblSecuritySettings.Top = this.offsetLblSecurity;
                lblPin.Top = this.offsetLblPin;
                inpPin.Top = this.offsetInpPin;
                btnGeneratePin.Top = this.offsetBtnGenerate;
                btnSave.Top = this.offsetBtnSave;
            }
        }
        private void btnGenerateEKHandler(object sender, EventArgs e)
        {
            btnGenerateEKHandler();
        }
        /// <summary>
        /// A 256-bit key is 32 bytes, and Base64 turns 32 bytes into 11 groups of 4, which is 44
        /// characters. That matches the 44-character minimum in validateRequiredSettings.
        /// </summary>
        private void btnGenerateEKHandler()
        {
            using (var cipher = new RijndaelManaged())
            {
                cipher.KeySize = 256;
                cipher.GenerateKey();
                inpEncryptionKey.Text = System.Convert.ToBase64String(cipher.Key);
            }
        }
        #endregion

        #region S3 Setting Code & Save
        /// <summary>
        /// The order matters. An empty object key is generated in chbTaldariaS3 mode before
        /// SettingsWarnings, so its "Object Key is required" message is not shown. validateS3 runs
        /// only for a changed key, because it contacts storage and may open the key challenge. The
        /// encryption key is generated only after validateS3, so a key recovered through the
        /// challenge is kept rather than replaced.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            if (chbTaldariaS3.Checked && inpObjectKey.Text == string.Empty)
            {
                GenerateOK();
            }
            if (!SettingsWarnings())
            {
                // no save, stay on this window
                return;
            }
            if (originalObjectKey != inpObjectKey.Text && !validateS3()) {
                // no save, stay on this window
                return;
            }
            if (chbTaldariaS3.Checked && inpEncryptionKey.Text == string.Empty)
            {
                btnGenerateEKHandler();
            }
            int pin = 0;
            // SettingsWarnings has already reported a non-numeric PIN. The PIN is stored as typed,
            // so "0123" keeps its leading zero.
            if (!Int32.TryParse(inpPin.Text, out pin))
            {
                return;
            }

            //Save Settings
            Properties.Settings.Default.S3Bucket = AppSettings.EncodeProperty(inpBucket.Text);
            Properties.Settings.Default.S3ApiKey = AppSettings.EncodeProperty(inpApiKey.Text);
            Properties.Settings.Default.S3ObjectKey = AppSettings.EncodeProperty(inpObjectKey.Text);
            Properties.Settings.Default.S3Secret = AppSettings.EncodeProperty(inpSecret.Text);
            Properties.Settings.Default.EncryptionKey = AppSettings.EncodeProperty(inpEncryptionKey.Text);
            Properties.Settings.Default.PIN = AppSettings.EncodeProperty(inpPin.Text);
            // The cast relies on the region list always having a selection, which the Load handler
            // sets to index 0.
            Properties.Settings.Default.S3Region = AppSettings.EncodeProperty(((S3RegionObject)cmbRegion.SelectedItem).systemName);
            Properties.Settings.Default.TaldariaS3 = chbTaldariaS3.Checked;
            Properties.Settings.Default.SimpleSettings = chbSimpleSettings.Checked;
            // Persists all values at once. The fields above only change the in-memory settings.
            Properties.Settings.Default.Save();            
            if (sender is Settings)
            {
                ((Settings)sender).DialogResult = DialogResult.OK;
            }
            
            // Refresh Settings and Application
            DialogResult = DialogResult.OK;
            // Close raises FormClosing with DialogResult already OK, so the closing handler does
            // not exit the application. It only blocks the close if validateRequiredSettings
            // fails. Owner must be set, because it is shown and raised here.
            this.Close();
            this.Owner.Show();
            // The timer raises the owner 100 ms later, then stops and disposes itself on the first
            // tick.
            var tmr = new System.Windows.Forms.Timer();
            tmr.Interval = 100;
            tmr.Tick += new EventHandler((bg, s) =>
            {
                this.Owner.BringToFront();
                tmr.Stop();
                tmr.Dispose();
            });
            tmr.Start();
        }
        private void btnGenerateOK_Click(object sender, EventArgs e)
        {
            GenerateOK();
        }
        /// <summary>
        /// The result has the form UserName-Guid, with the Guid in its 36-character default format.
        /// That is always longer than the 6-character limit checked in validateRequiredSettings.
        /// </summary>
        private void GenerateOK()
        {
            Guid guid = Guid.NewGuid();
            inpObjectKey.Text = Environment.UserName + "-" + guid;
        }
        private void validateRequiredSettings(object sender, FormClosingEventArgs e)
        {
            // Windows gives a dialog closed by the user DialogResult.Cancel before this event;
            // Mono only after it.
            if (DialogResult == DialogResult.None && e.CloseReason == CloseReason.UserClosing)
            {
                DialogResult = DialogResult.Cancel;
            }
            // A cancelled dialog with a pending declined warning, missing required fields or no
            // stored PIN ends the whole process. ExitApp calls Environment.Exit, so the lines
            // below run only when it is not called.
            if (DialogResult == DialogResult.Cancel)
            {
                if (warnings || !validateRequiredSettings() || Properties.Settings.Default.PIN == string.Empty)
                {
                    ExitApp();
                }
            }

            // A declined confirmation leaves warnings true until the next save attempt. The close
            // is blocked here unless the Cancel branch above has already exited.
            if (warnings)
            {
                e.Cancel = true;
                return;
            }

            // FormClosing passes the form itself as sender, so a close with any other DialogResult
            // is blocked while the required fields are invalid.
            if (sender is Settings)
            {
                e.Cancel = !(validateRequiredSettings());
                return;
            }
        }

        private void lnkMigrate_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Forms.Migrate migr = new Forms.Migrate();
            migr.ShowDialog(this);
            // Resets this window's DialogResult after the child dialog, so it stays open.
            this.DialogResult = DialogResult.None;
        }

        private void lnkCustomizeDefaultText_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            AboutLite about = new AboutLite();
            about.ShowDialog(this);
        }

        private void validateRequiredSettings(object sender, EventArgs e)
        {
            validateRequiredSettings();
        }
        /// <summary>
        /// Save starts disabled and is enabled only on a passing path. The PIN needs at least four
        /// characters; its digits are checked later by SettingsWarnings and TryParse. In
        /// chbTaldariaS3 mode the PIN is the only requirement. Otherwise the object key must be
        /// longer than 6 characters, the access key, bucket and secret must be non-empty, and the
        /// encryption key must be at least 44 characters.
        /// </summary>
        private bool validateRequiredSettings()
        {
            btnSave.Enabled = false;
            if (inpPin.Text.Length < 4)
            {
                btnSave.Enabled = false;
                return false;
            }

            if (chbTaldariaS3.Checked)
            {
                btnSave.Enabled = true;
                return true;

            }
            else // Detailed mode, check everything
            {
                if (inpObjectKey.Text == "" || inpObjectKey.Text.Length <= 6 ||
                inpApiKey.Text == "" ||
                inpBucket.Text == "" ||
                inpEncryptionKey.Text == "" ||
                inpSecret.Text == "")
                {
                    return false;
                }
                else
                {
                    if (inpEncryptionKey.Text.Length < 44)
                    {
                        return false;
                    }
                }
            }
            btnSave.Enabled = true;
            return true;
        }
        /// <summary>
        /// Returns true when no object exists under the key yet, or when the user proves knowledge
        /// of the encryption key for the existing data. Any other storage failure returns false
        /// after showing its message.
        /// </summary>
        private bool validateS3()
        {
            Cursor.Current = Cursors.WaitCursor;
            string response = string.Empty;
            try
            {
                AWS stor = new AWS(inpObjectKey.Text);
                response = stor.GetObject();
            }
            catch (Exception ex)
            {
                // Only a missing object makes the key new; any other failure keeps this window.
                if (!(ex is Amazon.S3.AmazonS3Exception) || ((Amazon.S3.AmazonS3Exception)ex).ErrorCode != "NoSuchKey")
                {
                    Cursor.Current = Cursors.Default;
                    MessageBox.Show("The stored data could not be checked. " + ex.Message, "Storage Error", MessageBoxButtons.OK);
                    return false;
                }
            }
            // An empty response means no object is stored under this key yet. The key is then
            // treated as new and saving goes on.
            if (response != string.Empty)
            {
                bool passAuth = false;
                Challenge auth = new Challenge();
                // Find with false searches only the challenge form's direct children. Indexing [0]
                // needs that control to exist there.
                TextBox auth_EK = (TextBox)auth.Controls.Find("txtEncryptionKey", false)[0];
                DialogResult authResult = auth.ShowDialog(this);
                // btnSave_Click sets DialogResult.OK itself once the settings are saved; a button
                // carrying it would close the dialog on every path, since Mono raises the closing
                // events as soon as the button assigns it. None keeps this dialog open.
                this.DialogResult = DialogResult.None;
                try
                {
                    List<ClientObject> clients = JsonConvert.DeserializeObject<ResponseObject>(response).clients.ToList();
                    Classes.Encryption cyp = new Classes.Encryption(auth_EK.Text.Trim());
                    // Empty notes decrypt to nothing under any key, so the first customer with notes
                    // confirms the key. A wrong key throws there and lands in the catch below.
                    if (clients.Any(client => cyp.Decrypt(client.customerNotes) != string.Empty))
                    {
                        passAuth = true;
                        // Copying the confirmed key into the field means the save that follows
                        // stores the key that actually decrypts the stored data.
                        inpEncryptionKey.Text = auth_EK.Text.Trim();
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Decryption failed. Key invalid!");
                }
                // Both the dialog result and the decryption check must pass. If no client has any
                // notes, passAuth stays false and saving is refused.
                if (authResult == DialogResult.OK & passAuth)
                {
                    Cursor.Current = Cursors.Default;
                    return true;
                }
                Cursor.Current = Cursors.Default;
                return false;
            }
            Cursor.Current = Cursors.Default;
            return true;
        }

        /// <summary>
        /// After confirmation, deletes the file if one was set, restores every setting to its
        /// default and saves that, then ends the application.
        /// </summary>
        private void lblDeleteAll_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            DialogResult result = MessageBox.Show(
                        "Proceeding will delete all of your credentials.\n" +
                        "The application WILL NOT BE ABLE TO LOAD YOUR DATA WITHOUT ALL PARAMETERS IN THIS WINDOW." +
                        "\nProceed?", "Confirm Deletion", MessageBoxButtons.OKCancel);
            if (result == DialogResult.OK)
            {
                if (_fileSystem != null)
                {
                    _fileSystem.DeleteFile();
                }
                Properties.Settings.Default.Reset();
                Properties.Settings.Default.Save();
                ExitApp();
            }
        }

        /// <summary>
        /// Closes every open form except Form1. Modal forms get DialogResult.No and are disposed,
        /// and the others are closed. Environment.Exit then ends the process with code 5 and never
        /// returns to the caller.
        /// </summary>
        private void ExitApp()
        {
            // Backwards, since a form leaves OpenForms as it closes.
            for (int i = Application.OpenForms.Count - 1; i >= 0; i--)
            {
                Form form = Application.OpenForms[i];
                if (!(form is Form1))
                {
                    if (form.Modal)
                    {
                        form.DialogResult = DialogResult.No;
                        form.Dispose();
                    }
                    else
                    {
                        form.Close();
                    }
                }
            }
            //main thread is not killed in some occasions.
            Application.Exit();
            Environment.Exit(5);
        }

        /// <summary>
        /// Four random bytes form a UInt32, and its remainder mod 8999 lies in 0 to 8998. Adding
        /// 1000 gives 1000 to 9998, so the PIN always has four digits with no leading zero and fits
        /// the box's MaxLength of 4. For example, 9000 gives 9000 % 8999 = 1, so the PIN is 1001.
        /// </summary>
        private void btnGeneratePinHandler(object sender, EventArgs e)
        {
            byte[] randomBytes = new byte[4];
            using (var rng = new RNGCryptoServiceProvider())
            {
                rng.GetBytes(randomBytes);
            }
            int pinValue = 1000 + (int)(BitConverter.ToUInt32(randomBytes, 0) % 8999);
            inpPin.Text = pinValue.ToString();
        }

        //validation for settings where the warnings are omitted.
        private bool SettingsWarnings()
        {
            // The two informational messages below never block saving. Only a Cancel on a
            // confirmation sets warnings and returns false. A declined key change is final, so the
            // PIN reminder is not shown after it.
            warnings = false;
            int pin=0;
            DialogResult dRes = DialogResult.None;
            if (inpObjectKey.Text == string.Empty)
            {
                MessageBox.Show("The Object Key is required!", "Object Key Required", MessageBoxButtons.OK);
            }
            if (!Int32.TryParse(inpPin.Text, out pin))
            {
                MessageBox.Show("The PIN code must be a number", "PIN Format", MessageBoxButtons.OK);
            }
            // Asks only when both the stored key and the new key are non-empty and they differ. A
            // first-time key is never questioned.
            if (inpEncryptionKey.Text != string.Empty && originalEncryptionKey!="" && originalEncryptionKey != inpEncryptionKey.Text)
            {
                dRes = MessageBox.Show("Changing the Encryption key will make your current data unreadable. Proceed?", "Confirm Change", MessageBoxButtons.OKCancel);
            }
            // An empty PIN or "0" only warns here. The four-character check in
            // validateRequiredSettings already keeps Save disabled for an empty PIN.
            if (inpPin.Text != string.Empty && inpPin.Text!="0")
            {
                if (originalPin != "" && inpPin.Text != originalPin && dRes != DialogResult.Cancel)
                {
                    dRes = MessageBox.Show("Please memorize your PIN number: " + inpPin.Text, "Please remember", MessageBoxButtons.OKCancel);
                }
            }else
            {
                MessageBox.Show("You have not specified any PIN number! That could be a serious security issue.", "Security warning", MessageBoxButtons.OK);
            }
            // The confirmations offer only OK or Cancel, so any answer other than OK counts as
            // declined.
            if (dRes != DialogResult.None && dRes!=DialogResult.OK)
            {
                warnings = true;
                return false;
            }
            return true;
        }
        /// <summary>
        /// Full-layout Top positions captured in Load. ShowHideOptions shifts the controls from
        /// these values and restores them.
        /// </summary>
        private int offsetLblSecurity;
        private int offsetLblPin;
        private int offsetInpPin;
        private int offsetBtnGenerate;
        private int offsetBtnSave;
        /// <summary>
        /// Window height before any shrinking, set by the first Shown handler.
        /// </summary>
        private int originalHeight;
        #endregion
        #region Form initialization
        /// <summary>
        /// Values loaded at startup, compared at save to detect changes.
        /// </summary>
        private string originalObjectKey;
        private string originalEncryptionKey;
        private string originalPin;
        /// <summary>
        /// Set by SettingsWarnings when a confirmation is declined and reset on Load and at the
        /// start of each check. The closing handler reads it to block the close or exit.
        /// </summary>
        private bool warnings;
        #region Auto generated code
        /// <summary>
        /// ToString returns displayName, so the combo box shows the display name. systemName is the
        /// value that is saved and matched on load.
        /// </summary>
        public class S3RegionObject
        {
            public string systemName;
            public string displayName;
            public S3RegionObject(string aSystemName, string aDisplayName)
            {
                systemName = aSystemName;
                displayName = aDisplayName;
            }
            public override string ToString()
            {
                return displayName;
            }
        }
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Settings));
            this.lblBucketName = new System.Windows.Forms.Label();
            this.inpBucket = new System.Windows.Forms.TextBox();
            this.inpApiKey = new System.Windows.Forms.TextBox();
            this.lblAmazonKey = new System.Windows.Forms.Label();
            this.inpSecret = new System.Windows.Forms.TextBox();
            this.lblSecretKey = new System.Windows.Forms.Label();
            this.inpEncryptionKey = new System.Windows.Forms.TextBox();
            this.lblEncryptionKey = new System.Windows.Forms.Label();
            this.lblAmazonS3 = new System.Windows.Forms.Label();
            this.lblSecuritySettings = new System.Windows.Forms.Label();
            this.btnGenerateEK = new System.Windows.Forms.Button();
            this.inpPin = new System.Windows.Forms.TextBox();
            this.btnSave = new System.Windows.Forms.Button();
            this.inpObjectKey = new System.Windows.Forms.TextBox();
            this.lblObjectKey = new System.Windows.Forms.Label();
            this.btnGenerateOK = new System.Windows.Forms.Button();
            this.lblDeleteAll = new System.Windows.Forms.LinkLabel();
            this.btnGeneratePin = new System.Windows.Forms.Button();
            this.lblPin = new System.Windows.Forms.Label();
            this.lblRegion = new System.Windows.Forms.Label();
            this.cmbRegion = new System.Windows.Forms.ComboBox();
            this.chbTaldariaS3 = new System.Windows.Forms.CheckBox();
            this.lnkMigrate = new System.Windows.Forms.LinkLabel();
            this.lnkCustomizeDefaultText = new System.Windows.Forms.LinkLabel();
            this.chbSimpleSettings = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // lblBucketName
            // 
            this.lblBucketName.AutoSize = true;
            this.lblBucketName.Location = new System.Drawing.Point(15, 128);
            this.lblBucketName.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblBucketName.Name = "lblBucketName";
            this.lblBucketName.Size = new System.Drawing.Size(72, 13);
            this.lblBucketName.TabIndex = 11;
            this.lblBucketName.Text = "Bucket Name";
            // 
            // inpBucket
            // 
            this.inpBucket.ForeColor = System.Drawing.SystemColors.WindowText;
            this.inpBucket.Location = new System.Drawing.Point(99, 124);
            this.inpBucket.Margin = new System.Windows.Forms.Padding(2);
            this.inpBucket.Name = "inpBucket";
            this.inpBucket.Size = new System.Drawing.Size(244, 20);
            this.inpBucket.TabIndex = 4;
            // 
            // inpApiKey
            // 
            this.inpApiKey.Location = new System.Drawing.Point(99, 155);
            this.inpApiKey.Margin = new System.Windows.Forms.Padding(2);
            this.inpApiKey.Name = "inpApiKey";
            this.inpApiKey.Size = new System.Drawing.Size(244, 20);
            this.inpApiKey.TabIndex = 5;
            // 
            // lblAmazonKey
            // 
            this.lblAmazonKey.AutoSize = true;
            this.lblAmazonKey.Location = new System.Drawing.Point(15, 159);
            this.lblAmazonKey.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblAmazonKey.Name = "lblAmazonKey";
            this.lblAmazonKey.Size = new System.Drawing.Size(66, 13);
            this.lblAmazonKey.TabIndex = 12;
            this.lblAmazonKey.Text = "Amazon Key";
            // 
            // inpSecret
            // 
            this.inpSecret.Location = new System.Drawing.Point(99, 187);
            this.inpSecret.Margin = new System.Windows.Forms.Padding(2);
            this.inpSecret.Name = "inpSecret";
            this.inpSecret.Size = new System.Drawing.Size(244, 20);
            this.inpSecret.TabIndex = 6;
            // 
            // lblSecretKey
            // 
            this.lblSecretKey.AutoSize = true;
            this.lblSecretKey.Location = new System.Drawing.Point(15, 191);
            this.lblSecretKey.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblSecretKey.Name = "lblSecretKey";
            this.lblSecretKey.Size = new System.Drawing.Size(59, 13);
            this.lblSecretKey.TabIndex = 13;
            this.lblSecretKey.Text = "Secret Key";
            // 
            // inpEncryptionKey
            // 
            this.inpEncryptionKey.Location = new System.Drawing.Point(99, 245);
            this.inpEncryptionKey.Margin = new System.Windows.Forms.Padding(2);
            this.inpEncryptionKey.Name = "inpEncryptionKey";
            this.inpEncryptionKey.Size = new System.Drawing.Size(176, 20);
            this.inpEncryptionKey.TabIndex = 7;
            // 
            // lblEncryptionKey
            // 
            this.lblEncryptionKey.AutoSize = true;
            this.lblEncryptionKey.Location = new System.Drawing.Point(15, 249);
            this.lblEncryptionKey.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblEncryptionKey.Name = "lblEncryptionKey";
            this.lblEncryptionKey.Size = new System.Drawing.Size(77, 13);
            this.lblEncryptionKey.TabIndex = 16;
            this.lblEncryptionKey.Text = "Encryption key";
            // 
            // lblAmazonS3
            // 
            this.lblAmazonS3.AutoSize = true;
            this.lblAmazonS3.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAmazonS3.ForeColor = System.Drawing.SystemColors.GrayText;
            this.lblAmazonS3.Location = new System.Drawing.Point(15, 41);
            this.lblAmazonS3.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblAmazonS3.Name = "lblAmazonS3";
            this.lblAmazonS3.Size = new System.Drawing.Size(120, 13);
            this.lblAmazonS3.TabIndex = 10;
            this.lblAmazonS3.Text = "Amazon S3 Settings";
            // 
            // lblSecuritySettings
            // 
            this.lblSecuritySettings.AutoSize = true;
            this.lblSecuritySettings.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSecuritySettings.ForeColor = System.Drawing.SystemColors.GrayText;
            this.lblSecuritySettings.Location = new System.Drawing.Point(15, 225);
            this.lblSecuritySettings.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblSecuritySettings.Name = "lblSecuritySettings";
            this.lblSecuritySettings.Size = new System.Drawing.Size(101, 13);
            this.lblSecuritySettings.TabIndex = 15;
            this.lblSecuritySettings.Text = "Security settings";
            // 
            // btnGenerateEK
            // 
            this.btnGenerateEK.Location = new System.Drawing.Point(279, 245);
            this.btnGenerateEK.Margin = new System.Windows.Forms.Padding(2);
            this.btnGenerateEK.Name = "btnGenerateEK";
            this.btnGenerateEK.Size = new System.Drawing.Size(63, 20);
            this.btnGenerateEK.TabIndex = 8;
            this.btnGenerateEK.Text = "Generate";
            this.btnGenerateEK.UseVisualStyleBackColor = true;
            this.btnGenerateEK.Click += new System.EventHandler(this.btnGenerateEKHandler);
            // 
            // inpPin
            // 
            this.inpPin.Location = new System.Drawing.Point(98, 278);
            this.inpPin.Margin = new System.Windows.Forms.Padding(2);
            this.inpPin.MaxLength = 4;
            this.inpPin.Name = "inpPin";
            this.inpPin.Size = new System.Drawing.Size(176, 20);
            this.inpPin.TabIndex = 9;
            // 
            // btnSave
            // 
            this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSave.Enabled = false;
            this.btnSave.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.btnSave.Location = new System.Drawing.Point(286, 310);
            this.btnSave.Margin = new System.Windows.Forms.Padding(2);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(56, 27);
            this.btnSave.TabIndex = 11;
            this.btnSave.Text = "Save";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // inpObjectKey
            // 
            this.inpObjectKey.Location = new System.Drawing.Point(99, 62);
            this.inpObjectKey.Margin = new System.Windows.Forms.Padding(2);
            this.inpObjectKey.Name = "inpObjectKey";
            this.inpObjectKey.Size = new System.Drawing.Size(176, 20);
            this.inpObjectKey.TabIndex = 1;
            // 
            // lblObjectKey
            // 
            this.lblObjectKey.AutoSize = true;
            this.lblObjectKey.Location = new System.Drawing.Point(15, 66);
            this.lblObjectKey.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblObjectKey.Name = "lblObjectKey";
            this.lblObjectKey.Size = new System.Drawing.Size(59, 13);
            this.lblObjectKey.TabIndex = 14;
            this.lblObjectKey.Text = "Object Key";
            // 
            // btnGenerateOK
            // 
            this.btnGenerateOK.Location = new System.Drawing.Point(279, 62);
            this.btnGenerateOK.Margin = new System.Windows.Forms.Padding(2);
            this.btnGenerateOK.Name = "btnGenerateOK";
            this.btnGenerateOK.Size = new System.Drawing.Size(63, 20);
            this.btnGenerateOK.TabIndex = 2;
            this.btnGenerateOK.Text = "Generate";
            this.btnGenerateOK.UseVisualStyleBackColor = true;
            this.btnGenerateOK.Click += new System.EventHandler(this.btnGenerateOK_Click);
            // 
            // lblDeleteAll
            // 
            this.lblDeleteAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblDeleteAll.AutoSize = true;
            this.lblDeleteAll.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(139)))), ((int)(((byte)(154)))));
            this.lblDeleteAll.Location = new System.Drawing.Point(15, 317);
            this.lblDeleteAll.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblDeleteAll.Name = "lblDeleteAll";
            this.lblDeleteAll.Size = new System.Drawing.Size(90, 13);
            this.lblDeleteAll.TabIndex = 12;
            this.lblDeleteAll.TabStop = true;
            this.lblDeleteAll.Text = "Delete all settings";
            this.lblDeleteAll.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblDeleteAll.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblDeleteAll_LinkClicked);
            // 
            // btnGeneratePin
            // 
            this.btnGeneratePin.Location = new System.Drawing.Point(278, 278);
            this.btnGeneratePin.Margin = new System.Windows.Forms.Padding(2);
            this.btnGeneratePin.Name = "btnGeneratePin";
            this.btnGeneratePin.Size = new System.Drawing.Size(63, 20);
            this.btnGeneratePin.TabIndex = 10;
            this.btnGeneratePin.Text = "Generate";
            this.btnGeneratePin.UseVisualStyleBackColor = true;
            this.btnGeneratePin.Click += new System.EventHandler(this.btnGeneratePinHandler);
            // 
            // lblPin
            // 
            this.lblPin.AutoSize = true;
            this.lblPin.Location = new System.Drawing.Point(14, 282);
            this.lblPin.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblPin.Name = "lblPin";
            this.lblPin.Size = new System.Drawing.Size(65, 13);
            this.lblPin.TabIndex = 19;
            this.lblPin.Text = "PIN Number";
            // 
            // lblRegion
            // 
            this.lblRegion.AutoSize = true;
            this.lblRegion.Location = new System.Drawing.Point(15, 96);
            this.lblRegion.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblRegion.Name = "lblRegion";
            this.lblRegion.Size = new System.Drawing.Size(75, 13);
            this.lblRegion.TabIndex = 21;
            this.lblRegion.Text = "Server Region";
            // 
            // cmbRegion
            // 
            this.cmbRegion.FormattingEnabled = true;
            this.cmbRegion.Location = new System.Drawing.Point(99, 92);
            this.cmbRegion.Name = "cmbRegion";
            this.cmbRegion.Size = new System.Drawing.Size(244, 21);
            this.cmbRegion.TabIndex = 3;
            // 
            // chbTaldariaS3
            // 
            this.chbTaldariaS3.AutoSize = true;
            this.chbTaldariaS3.Location = new System.Drawing.Point(142, 40);
            this.chbTaldariaS3.Name = "chbTaldariaS3";
            this.chbTaldariaS3.Size = new System.Drawing.Size(120, 17);
            this.chbTaldariaS3.TabIndex = 0;
            this.chbTaldariaS3.Text = "Use Taldaria Cloud";
            this.chbTaldariaS3.UseVisualStyleBackColor = true;
            // 
            // lnkMigrate
            // 
            this.lnkMigrate.AutoSize = true;
            this.lnkMigrate.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(139)))), ((int)(((byte)(154)))));
            this.lnkMigrate.Location = new System.Drawing.Point(302, 16);
            this.lnkMigrate.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lnkMigrate.Name = "lnkMigrate";
            this.lnkMigrate.Size = new System.Drawing.Size(42, 13);
            this.lnkMigrate.TabIndex = 22;
            this.lnkMigrate.TabStop = true;
            this.lnkMigrate.Text = "Migrate";
            this.lnkMigrate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lnkMigrate.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkMigrate_LinkClicked);
            // 
            // lnkCustomizeDefaultText
            // 
            this.lnkCustomizeDefaultText.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
            this.lnkCustomizeDefaultText.AutoSize = true;
            this.lnkCustomizeDefaultText.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(139)))), ((int)(((byte)(154)))));
            this.lnkCustomizeDefaultText.Location = new System.Drawing.Point(131, 317);
            this.lnkCustomizeDefaultText.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lnkCustomizeDefaultText.Name = "lnkCustomizeDefaultText";
            this.lnkCustomizeDefaultText.Size = new System.Drawing.Size(110, 13);
            this.lnkCustomizeDefaultText.TabIndex = 23;
            this.lnkCustomizeDefaultText.TabStop = true;
            this.lnkCustomizeDefaultText.Text = "Customize default text";
            this.lnkCustomizeDefaultText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lnkCustomizeDefaultText.Visible = false;
            this.lnkCustomizeDefaultText.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkCustomizeDefaultText_LinkClicked);
            // 
            // chbSimpleSettings
            // 
            this.chbSimpleSettings.AutoSize = true;
            this.chbSimpleSettings.Checked = true;
            this.chbSimpleSettings.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chbSimpleSettings.Location = new System.Drawing.Point(17, 15);
            this.chbSimpleSettings.Name = "chbSimpleSettings";
            this.chbSimpleSettings.Size = new System.Drawing.Size(135, 17);
            this.chbSimpleSettings.TabIndex = 24;
            this.chbSimpleSettings.Text = "Simplified Configuration";
            this.chbSimpleSettings.UseVisualStyleBackColor = true;
            // 
            // Settings
            // 
            this.AcceptButton = this.btnSave;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(358, 352);
            this.Controls.Add(this.chbSimpleSettings);
            this.Controls.Add(this.lnkCustomizeDefaultText);
            this.Controls.Add(this.lnkMigrate);
            this.Controls.Add(this.chbTaldariaS3);
            this.Controls.Add(this.cmbRegion);
            this.Controls.Add(this.lblRegion);
            this.Controls.Add(this.btnGeneratePin);
            this.Controls.Add(this.inpPin);
            this.Controls.Add(this.lblPin);
            this.Controls.Add(this.lblDeleteAll);
            this.Controls.Add(this.btnGenerateOK);
            this.Controls.Add(this.inpObjectKey);
            this.Controls.Add(this.lblObjectKey);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnGenerateEK);
            this.Controls.Add(this.lblSecuritySettings);
            this.Controls.Add(this.lblAmazonS3);
            this.Controls.Add(this.inpEncryptionKey);
            this.Controls.Add(this.lblEncryptionKey);
            this.Controls.Add(this.inpSecret);
            this.Controls.Add(this.lblSecretKey);
            this.Controls.Add(this.inpApiKey);
            this.Controls.Add(this.lblAmazonKey);
            this.Controls.Add(this.inpBucket);
            this.Controls.Add(this.lblBucketName);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(2);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Settings";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Settings";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
        #endregion
        #endregion
        private System.Windows.Forms.Label lblBucketName;
        private System.Windows.Forms.TextBox inpBucket;
        private System.Windows.Forms.TextBox inpApiKey;
        private System.Windows.Forms.Label lblAmazonKey;
        private System.Windows.Forms.TextBox inpSecret;
        private System.Windows.Forms.Label lblSecretKey;
        private System.Windows.Forms.TextBox inpEncryptionKey;
        private System.Windows.Forms.Label lblEncryptionKey;
        private System.Windows.Forms.Label lblAmazonS3;
        private System.Windows.Forms.Label lblSecuritySettings;
        private System.Windows.Forms.Button btnGenerateEK;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.TextBox inpObjectKey;
        private System.Windows.Forms.Label lblObjectKey;
        private System.Windows.Forms.Button btnGenerateOK;
        private System.Windows.Forms.LinkLabel lblDeleteAll;
        private System.Windows.Forms.Button btnGeneratePin;
        /// <summary>
        /// The designer limits this box to 4 characters, so together with the four-character
        /// minimum a valid PIN is exactly four characters long.
        /// </summary>
        private System.Windows.Forms.TextBox inpPin;
        private System.Windows.Forms.Label lblPin;
        private System.Windows.Forms.Label lblRegion;
        private System.Windows.Forms.ComboBox cmbRegion;
        /// <summary>
        /// When checked, the S3 and encryption fields are disabled, only the PIN is required, and
        /// saving fills an empty object key and encryption key.
        /// </summary>
        private System.Windows.Forms.CheckBox chbTaldariaS3;
        private System.Windows.Forms.LinkLabel lnkMigrate;
        private System.Windows.Forms.LinkLabel lnkCustomizeDefaultText;
        /// <summary>
        /// Checked by default in the designer. When checked it hides the S3 and key fields and
        /// shrinks the window by 240 pixels.
        /// </summary>
        private System.Windows.Forms.CheckBox chbSimpleSettings;
    }
}
