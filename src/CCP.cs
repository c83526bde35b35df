/*
 * Keeps an editable list of customers with notes and stores it remotely. LoadClients fills the
 * list from the stored JSON; selecting a customer shows its notes, and each edit of the notes box
 * is written straight into that ClientObject. Save encrypts copies of the notes, writes the JSON
 * to the local file through the shared FileSystem and uploads that file with progress in the bar;
 * an empty list deletes both stored copies instead.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Amazon.S3;
using Amazon.S3.Transfer;
using Newtonsoft.Json;

namespace WindowsFormsApplication1
{
    /// <summary>
    /// The customer panel. It owns the storage: the customers are loaded from the S3 object of
    /// the settings, their notes decrypted with the stored encryption key, and saved back
    /// encrypted through the local copy that FileSystem keeps.
    /// </summary>
    public partial class CCP : UserControl
    {
        /// <summary>
        /// Decodes the stored settings on each use, so an object key or encryption key saved in
        /// Settings applies to the next load or save.
        /// </summary>
        private ProtectedSettings AppSettings;
        /// <summary>
        /// Set by the owning form; btnSave_Click uses it, so it must be assigned before Save is
        /// clicked.
        /// </summary>
        public Classes.FileSystem fileSystem;

        public CCP()
        {
            InitializeComponent();
            AppSettings = new ProtectedSettings();
        }

        private AWS openStorage()
        {
            AWS stor = new AWS(AppSettings.DecodeProperty(Properties.Settings.Default.S3ObjectKey));
            stor.Owner = this;
            return stor;
        }

        public async Task LoadClients()
        {
            lstClients.Items.Clear();
            // Clearing the list before the notes box means the TextChanged handler finds no
            // selection and writes nothing into a customer already removed.
            txtNotes.Text = string.Empty;
            Enabled = true;
            string response = string.Empty;
            try
            {
                response = await openStorage().GetObjectAsync();
            }
            catch (Exception ex)
            {
                // No object under this key yet: no customers. Any other failure leaves the panel
                // off, so that an empty list is not saved over the stored customers.
                if (!(ex is AmazonS3Exception) || ((AmazonS3Exception)ex).ErrorCode != "NoSuchKey")
                {
                    Enabled = false;
                    MessageBox.Show("The customers could not be loaded. " + ex.Message, "Storage Error", MessageBoxButtons.OK);
                    return;
                }
            }
            // Stays empty when the key does not exist yet or when storage returns no text; either
            // way the list is left empty.
            if (response == string.Empty)
            {
                return;
            }
            Classes.Encryption cyp = new Classes.Encryption(AppSettings.DecodeProperty(Properties.Settings.Default.EncryptionKey));
            foreach (ClientObject client in JsonConvert.DeserializeObject<ResponseObject>(response).clients)
            {
                // Notes are decrypted in place, so the list items carry plaintext from here until
                // Save encrypts copies.
                client.customerNotes = cyp.Decrypt(client.customerNotes);
                lstClients.Items.Add(client);
            }
            // The first customer's notes are shown.
            if (lstClients.Items.Count > 0)
            {
                lstClients.SelectedIndex = 0;
            }
        }

        private void lstClients_SelectedIndexChanged(object sender, EventArgs e)
        {
            ClientObject client = (ClientObject)lstClients.SelectedItem;
            // SelectedItem is null when nothing is selected; the notes box is then emptied.
            txtNotes.Text = (client == null) ? string.Empty : client.customerNotes;
        }

        private void txtNotes_TextChanged(object sender, EventArgs e)
        {
            // Setting txtNotes.Text from the selection handler also lands here, writing the same
            // text back into the newly selected customer.
            ClientObject client = (ClientObject)lstClients.SelectedItem;
            if (client != null)
            {
                client.customerNotes = txtNotes.Text;
            }
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            // Whitespace-only names are refused; a name already in the list is accepted again.
            if (inpName.Text.Trim() == string.Empty)
            {
                MessageBox.Show("Please enter the name of the customer.", "Name Required", MessageBoxButtons.OK);
                return;
            }
            ClientObject client = new ClientObject();
            client.name = inpName.Text.Trim();
            client.customerNotes = string.Empty;
            // Items.Add returns the new item's index; selecting it shows its empty notes, ready
            // for typing.
            lstClients.SelectedIndex = lstClients.Items.Add(client);
            inpName.Text = string.Empty;
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            int index = lstClients.SelectedIndex;
            if (index < 0)
            {
                return;
            }
            lstClients.Items.RemoveAt(index);
            if (lstClients.Items.Count > 0)
            {
                // Keeps the selection at the same position, or on the new last item: with three
                // customers, deleting index 2 selects index 1, and deleting index 0 selects the
                // one that moved up to index 0.
                lstClients.SelectedIndex = Math.Min(index, lstClients.Items.Count - 1);
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            AWS stor = openStorage();
            // An object with an empty client list could not be joined from another computer
            // (Settings.validateS3), so it is deleted instead, and the local copy with it.
            if (lstClients.Items.Count == 0)
            {
                stor.DeleteObject();
                fileSystem.DeleteFile();
                return;
            }
            Classes.Encryption cyp = new Classes.Encryption(AppSettings.DecodeProperty(Properties.Settings.Default.EncryptionKey));
            ResponseObject data = new ResponseObject();
            // New objects carry the ciphertext, so the listed customers keep their plaintext notes
            // for further editing.
            data.clients = lstClients.Items.Cast<ClientObject>().Select(client => new ClientObject
            {
                name = client.name,
                customerNotes = cyp.Encrypt(client.customerNotes)
            }).ToArray();
            // The upload reads from this local file, so it is written before stor.filePath points
            // at it.
            fileSystem.WriteFile(JsonConvert.SerializeObject(data));
            prgUpload.Value = 0;
            stor.filePath = fileSystem.filePath;
            stor.UploadObject(uploadProgress);
        }

        private void uploadProgress(object sender, UploadProgressArgs e)
        {
            // Raised on the upload's thread.
            BeginInvoke(new Action(() => prgUpload.Value = e.PercentDone));
        }

        #region Component Designer generated code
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
            this.lstClients = new WindowsFormsApplication1.AviList();
            this.inpName = new System.Windows.Forms.TextBox();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            this.txtNotes = new System.Windows.Forms.TextBox();
            this.prgUpload = new System.Windows.Forms.ProgressBar();
            this.btnSave = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lstClients
            // 
            this.lstClients.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
            this.lstClients.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(45)))), ((int)(((byte)(45)))), ((int)(((byte)(48)))));
            this.lstClients.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.lstClients.ForeColor = System.Drawing.Color.White;
            this.lstClients.IntegralHeight = false;
            this.lstClients.ItemHeight = 20;
            this.lstClients.Location = new System.Drawing.Point(12, 12);
            this.lstClients.Name = "lstClients";
            this.lstClients.Size = new System.Drawing.Size(180, 250);
            this.lstClients.TabIndex = 0;
            this.lstClients.SelectedIndexChanged += new System.EventHandler(this.lstClients_SelectedIndexChanged);
            // 
            // inpName
            // 
            this.inpName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.inpName.Location = new System.Drawing.Point(12, 270);
            this.inpName.Name = "inpName";
            this.inpName.Size = new System.Drawing.Size(180, 20);
            this.inpName.TabIndex = 1;
            // 
            // btnAdd
            // 
            this.btnAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnAdd.Location = new System.Drawing.Point(12, 296);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(87, 23);
            this.btnAdd.TabIndex = 2;
            this.btnAdd.Text = "Add";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnDelete.Location = new System.Drawing.Point(105, 296);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(87, 23);
            this.btnDelete.TabIndex = 3;
            this.btnDelete.Text = "Delete";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // txtNotes
            // 
            this.txtNotes.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtNotes.Location = new System.Drawing.Point(204, 12);
            this.txtNotes.Multiline = true;
            this.txtNotes.Name = "txtNotes";
            this.txtNotes.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtNotes.Size = new System.Drawing.Size(368, 278);
            this.txtNotes.TabIndex = 4;
            this.txtNotes.TextChanged += new System.EventHandler(this.txtNotes_TextChanged);
            // 
            // prgUpload
            // 
            this.prgUpload.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.prgUpload.Location = new System.Drawing.Point(204, 298);
            this.prgUpload.Name = "prgUpload";
            this.prgUpload.Size = new System.Drawing.Size(302, 21);
            this.prgUpload.TabIndex = 5;
            // 
            // btnSave
            // 
            this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSave.Location = new System.Drawing.Point(512, 296);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(60, 23);
            this.btnSave.TabIndex = 6;
            this.btnSave.Text = "Save";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // CCP
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.prgUpload);
            this.Controls.Add(this.txtNotes);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.inpName);
            this.Controls.Add(this.lstClients);
            this.Name = "CCP";
            this.Size = new System.Drawing.Size(584, 330);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private WindowsFormsApplication1.AviList lstClients;
        private System.Windows.Forms.TextBox inpName;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.TextBox txtNotes;
        private System.Windows.Forms.ProgressBar prgUpload;
        private System.Windows.Forms.Button btnSave;
    }
}
