/*
 * Main window holding the customer panel and a Settings button. When first shown it decodes the
 * stored PIN: if none is set it opens Settings, otherwise it asks for the PIN and either closes
 * the window on a wrong entry or cancel, or loads the customers on a match. One FileSystem is
 * created here and handed to the panel and to each Settings dialog, and a Settings dialog closed
 * with OK reloads the customers.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace WindowsFormsApplication1
{
    /// <summary>
    /// The main window: the customer panel and the Settings button. It asks for the stored PIN on
    /// start, or opens Settings first while nothing is configured.
    /// </summary>
    public partial class Form1 : Form
    {
        private Classes.FileSystem fileSystem;

        public Form1()
        {
            InitializeComponent();
            fileSystem = new Classes.FileSystem();
            // Assigned after InitializeComponent, which creates ccp.
            ccp.fileSystem = fileSystem;
        }

        /// <summary>
        /// Runs on Shown, so the window is already visible when the PIN prompt centers on it.
        /// </summary>
        private async void Form1_Shown(object sender, EventArgs e)
        {
            string pin = new ProtectedSettings().DecodeProperty(Properties.Settings.Default.PIN);
            if (pin == string.Empty)
            {
                // Nothing configured yet. Cancel in Settings ends the program.
                showSettings();
                return;
            }
            // askPin gives null when the prompt is closed without OK; that does not match a stored
            // PIN string, so cancelling closes the window too.
            if (askPin() != pin)
            {
                Close();
                return;
            }
            await ccp.LoadClients();
        }

        private string askPin()
        {
            using (Form prompt = new Form())
            {
                TextBox inpPin = new TextBox();
                inpPin.Location = new Point(12, 12);
                // The typed PIN is capped at four characters and masked.
                inpPin.MaxLength = 4;
                inpPin.PasswordChar = '*';
                Button btnOK = new Button();
                btnOK.Location = new Point(118, 10);
                btnOK.Text = "OK";
                btnOK.DialogResult = DialogResult.OK;
                prompt.Controls.Add(inpPin);
                prompt.Controls.Add(btnOK);
                prompt.AcceptButton = btnOK;
                prompt.ClientSize = new Size(205, 45);
                prompt.FormBorderStyle = FormBorderStyle.FixedDialog;
                prompt.MaximizeBox = false;
                prompt.MinimizeBox = false;
                prompt.ShowInTaskbar = false;
                prompt.StartPosition = FormStartPosition.CenterParent;
                prompt.Text = "PIN";
                // The text is read before the using block disposes the prompt and the controls it
                // holds.
                return (prompt.ShowDialog(this) == DialogResult.OK) ? inpPin.Text : null;
            }
        }

        private void btnSettings_Click(object sender, EventArgs e)
        {
            showSettings();
        }

        /// <summary>
        /// ShowDialog blocks, so a caller like Form1_Shown resumes only after the dialog closes;
        /// the reload then continues asynchronously.
        /// </summary>
        private async void showSettings()
        {
            // A new dialog each time, given the shared FileSystem before it is shown.
            Settings settings = new Settings();
            settings.fileSystem = fileSystem;
            // Storage or encryption key may have changed.
            if (settings.ShowDialog(this) == DialogResult.OK)
            {
                await ccp.LoadClients();
            }
        }

        #region Windows Form Designer generated code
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

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.ccp = new WindowsFormsApplication1.CCP();
            this.btnSettings = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // ccp
            // 
            this.ccp.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.ccp.Location = new System.Drawing.Point(0, 0);
            this.ccp.Name = "ccp";
            this.ccp.Size = new System.Drawing.Size(584, 330);
            this.ccp.TabIndex = 0;
            // 
            // btnSettings
            // 
            this.btnSettings.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnSettings.Location = new System.Drawing.Point(12, 336);
            this.btnSettings.Name = "btnSettings";
            this.btnSettings.Size = new System.Drawing.Size(87, 23);
            this.btnSettings.TabIndex = 1;
            this.btnSettings.Text = "Settings";
            this.btnSettings.UseVisualStyleBackColor = true;
            this.btnSettings.Click += new System.EventHandler(this.btnSettings_Click);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(584, 371);
            this.Controls.Add(this.btnSettings);
            this.Controls.Add(this.ccp);
            this.Name = "Form1";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Customers";
            this.Shown += new System.EventHandler(this.Form1_Shown);
            this.ResumeLayout(false);
        }
        #endregion

        private WindowsFormsApplication1.CCP ccp;
        private System.Windows.Forms.Button btnSettings;
    }
}
