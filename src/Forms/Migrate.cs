/*
 * Dialog that uploads the existing local customer file to the storage under the object key saved
 * in the settings. The Migrate click checks that the file exists, builds an AWS storage for the
 * decoded key, points it at the file and starts the upload, whose progress handler moves the bar
 * through BeginInvoke. Close dismisses the dialog with Cancel.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Amazon.S3.Transfer;

namespace WindowsFormsApplication1.Forms
{
    /// <summary>
    /// Uploads the customer data kept on this computer into the storage now saved in the
    /// settings.
    /// </summary>
    public partial class Migrate : Form
    {
        public Migrate()
        {
            InitializeComponent();
        }

        private void btnMigrate_Click(object sender, EventArgs e)
        {
            // A new FileSystem gives the same path as any other, since the constructor derives it
            // from the user's local application data.
            Classes.FileSystem fileSystem = new Classes.FileSystem();
            if (!File.Exists(fileSystem.filePath))
            {
                MessageBox.Show("There is no customer data on this computer to migrate.", "Nothing to migrate", MessageBoxButtons.OK);
                return;
            }
            AWS stor;
            // Any exception while building the storage is reported as settings not yet saved, and
            // nothing is uploaded.
            try
            {
                stor = new AWS(new ProtectedSettings().DecodeProperty(Properties.Settings.Default.S3ObjectKey));
            }
            catch (Exception)
            {
                MessageBox.Show("Please save the settings first.", "No Object Key", MessageBoxButtons.OK);
                return;
            }
            // Reset so that a second click starts the bar from zero.
            prgMigrate.Value = 0;
            stor.filePath = fileSystem.filePath;
            stor.UploadObject(uploadProgress);
        }

        private void uploadProgress(object sender, UploadProgressArgs e)
        {
            // Raised on the upload's thread.
            BeginInvoke(new Action(() => prgMigrate.Value = e.PercentDone));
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
            this.lblInfo = new System.Windows.Forms.Label();
            this.btnMigrate = new System.Windows.Forms.Button();
            this.prgMigrate = new System.Windows.Forms.ProgressBar();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblInfo
            // 
            this.lblInfo.Location = new System.Drawing.Point(12, 9);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(330, 45);
            this.lblInfo.TabIndex = 0;
            this.lblInfo.Text = "The customer data kept on this computer will be uploaded to the storage saved in the settings.";
            // 
            // btnMigrate
            // 
            this.btnMigrate.Location = new System.Drawing.Point(15, 60);
            this.btnMigrate.Name = "btnMigrate";
            this.btnMigrate.Size = new System.Drawing.Size(75, 23);
            this.btnMigrate.TabIndex = 1;
            this.btnMigrate.Text = "Migrate";
            this.btnMigrate.UseVisualStyleBackColor = true;
            this.btnMigrate.Click += new System.EventHandler(this.btnMigrate_Click);
            // 
            // prgMigrate
            // 
            this.prgMigrate.Location = new System.Drawing.Point(96, 61);
            this.prgMigrate.Name = "prgMigrate";
            this.prgMigrate.Size = new System.Drawing.Size(246, 21);
            this.prgMigrate.TabIndex = 2;
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(267, 95);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 3;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            // 
            // Migrate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(354, 130);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.prgMigrate);
            this.Controls.Add(this.btnMigrate);
            this.Controls.Add(this.lblInfo);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Migrate";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Migrate";
            this.ResumeLayout(false);
        }
        #endregion

        private System.Windows.Forms.Label lblInfo;
        private System.Windows.Forms.Button btnMigrate;
        private System.Windows.Forms.ProgressBar prgMigrate;
        private System.Windows.Forms.Button btnClose;
    }
}
