/*
 * Exercises the Settings dialog: loading decoded values, switching between layouts, generating
 * keys and PIN, the rules that enable Save, and the checks that keep the dialog open instead of
 * saving. Modal cases open the dialog with ShowDialog and script it from UI.Answer callbacks that
 * run inside its loop. A step waits over a second and then looks for the same dialog, proving that
 * Save left it open. The last two tests run in a process of their own through Scenario.Run, as the
 * program ends there with Environment.Exit.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Newtonsoft.Json;
using Xunit;

namespace WindowsFormsApplication1.Tests
{
    public class SettingsTests
    {
        /// <summary>
        /// Shows the dialog without a modal loop, waits until it is visible and handles queued
        /// messages once more before its controls are read.
        /// </summary>
        private static Settings Open()
        {
            Settings settings = new Settings();
            settings.Show();
            UI.Pump(() => settings.Visible);
            Application.DoEvents();
            return settings;
        }

        [Fact]
        public void LoadsDecodedSettingsAndSwitchesLayout()
        {
            UI.Configure("4321", UI.Key44);
            ProtectedSettings appSettings = new ProtectedSettings();
            Properties.Settings.Default.TaldariaS3 = false;
            Properties.Settings.Default.SimpleSettings = false;
            Properties.Settings.Default.S3Bucket = appSettings.EncodeProperty("own-clients");
            Properties.Settings.Default.S3Region = appSettings.EncodeProperty("eu-west-1");
            // Stored values are Base64 of protected bytes; the dialog has to show them decoded.
            Settings settings = Open();

            Assert.Equal("own-clients", UI.Find<TextBox>(settings, "inpBucket").Text);
            Assert.Equal("4321", UI.Find<TextBox>(settings, "inpPin").Text);
            // The region list holds S3RegionObject items, matched to the stored region by
            // systemName.
            Assert.Equal("eu-west-1", ((Settings.S3RegionObject)UI.Find<ComboBox>(settings, "cmbRegion").SelectedItem).systemName);
            TextBox inpApiKey = UI.Find<TextBox>(settings, "inpApiKey");
            Assert.True(inpApiKey.Visible && inpApiKey.Enabled);
            int height = settings.Height;

            UI.Find<CheckBox>(settings, "chbSimpleSettings").Checked = true;
            Assert.False(inpApiKey.Visible);
            // Simple settings hide the storage fields and shrink the dialog by exactly 240 pixels.
            Assert.Equal(height - 240, settings.Height);
            UI.Find<CheckBox>(settings, "chbSimpleSettings").Checked = false;
            UI.Find<CheckBox>(settings, "chbTaldariaS3").Checked = true;
            // TaldariaS3 shows the storage fields again but disables them, at full height.
            Assert.True(inpApiKey.Visible && !inpApiKey.Enabled);
            Assert.Equal(height, settings.Height);
            settings.Close();
        }

        [Fact]
        public void GenerateButtonsFillKeysAndPin()
        {
            UI.Configure("4321", UI.Key44);
            Properties.Settings.Default.SimpleSettings = false;
            Settings settings = Open();
            UI.Find<Button>(settings, "btnGenerateOK").PerformClick();
            UI.Find<Button>(settings, "btnGenerateEK").PerformClick();
            UI.Find<Button>(settings, "btnGeneratePin").PerformClick();

            // The object key is the Windows user name, a dash and a 36-character GUID.
            Assert.Matches("^" + Environment.UserName + "-[0-9a-f-]{36}$", UI.Find<TextBox>(settings, "inpObjectKey").Text);
            // A generated encryption key is Base64 of 32 random bytes.
            Assert.Equal(32, Convert.FromBase64String(UI.Find<TextBox>(settings, "inpEncryptionKey").Text).Length);
            // A generated PIN has four digits and no leading zero, so it lies from 1000 to 9999.
            Assert.Matches("^[1-9][0-9]{3}$", UI.Find<TextBox>(settings, "inpPin").Text);
            settings.Close();
        }

        [Fact]
        public void SaveIsEnabledOnlyWhenTheRequiredSettingsHold()
        {
            UI.Configure("4321", UI.Key44);
            Settings settings = Open();
            Button btnSave = UI.Find<Button>(settings, "btnSave");
            Action<string, string> set = (name, text) => UI.Find<TextBox>(settings, name).Text = text;

            set("inpPin", "123");
            // Three digits are not enough for a PIN.
            Assert.False(btnSave.Enabled);
            set("inpPin", "1234");
            Assert.True(btnSave.Enabled);

            UI.Find<CheckBox>(settings, "chbTaldariaS3").Checked = false;
            // Turning TaldariaS3 off makes the storage fields required.
            Assert.False(btnSave.Enabled);
            set("inpBucket", "own-clients");
            set("inpApiKey", "x");
            set("inpSecret", "y");
            set("inpObjectKey", "123456");
            // Six characters are too few for the object key, even with bucket and credentials set.
            Assert.False(btnSave.Enabled);
            set("inpObjectKey", "1234567");
            set("inpEncryptionKey", UI.Key44.Substring(1));
            // 43 characters are one short of a valid encryption key.
            Assert.False(btnSave.Enabled);
            set("inpEncryptionKey", UI.Key44);
            Assert.True(btnSave.Enabled);
            settings.Close();
        }

        [Fact]
        public void DeclinedEncryptionKeyChangeKeepsTheDialogAndTheKey()
        {
            UI.Configure("4321", UI.Key44);
            Settings settings = new Settings();
            string warning = null;
            bool open = false;
            // Runs once ShowDialog below has shown the dialog, inside its modal loop.
            UI.Answer<Settings>(s => s == settings, s =>
            {
                UI.Find<TextBox>(s, "inpEncryptionKey").Text = UI.Key44.Replace('A', 'B');
                UI.Find<TextBox>(s, "inpPin").Text = "5678";
                // The first box warns about the key change and is cancelled; only then is the
                // answer for the next box registered, so each box gets its own reply.
                UI.AnswerMessageBox("Cancel", text =>
                {
                    warning = text;
                    UI.AnswerMessageBox("OK");
                });
                UI.Find<Button>(s, "btnSave").PerformClick();
                DateTime declined = DateTime.Now;
                // Still open after its loop ran on: the old key is put back and saved with the new
                // PIN, whose reminder is answered now.
                UI.Answer<Settings>(later => later == settings && DateTime.Now > declined.AddSeconds(1), later =>
                {
                    open = true;
                    UI.Find<TextBox>(later, "inpEncryptionKey").Text = UI.Key44;
                    UI.Find<Button>(later, "btnSave").PerformClick();
                });
            });
            // Blocks until the dialog closes; every step above runs from its loop.
            settings.ShowDialog(new Form());
            Assert.True(open);
            Assert.StartsWith("Changing the Encryption key", warning);
            // The declined change kept the old key, while the new PIN from the second save was
            // stored.
            Assert.Equal(UI.Key44, new ProtectedSettings().DecodeProperty(Properties.Settings.Default.EncryptionKey));
            Assert.Equal("5678", new ProtectedSettings().DecodeProperty(Properties.Settings.Default.PIN));
        }

        [Fact]
        public void NonNumericPinOrUnreadableStorageKeepsTheDialogUnsaved()
        {
            UI.Configure("4321", UI.Key44);
            ProtectedSettings appSettings = new ProtectedSettings();
            Properties.Settings.Default.TaldariaS3 = false;
            Properties.Settings.Default.S3Bucket = appSettings.EncodeProperty("no-such-bucket");
            Properties.Settings.Default.S3ApiKey = appSettings.EncodeProperty("x");
            Properties.Settings.Default.S3Secret = appSettings.EncodeProperty("y");
            Settings settings = new Settings();
            List<string> messages = new List<string>();
            bool open = false;
            // Clicks Save, then waits over a second and looks for the same dialog still visible
            // before going on.
            Action<Settings, Action<Settings>> saveAndStay = (s, then) =>
            {
                UI.Find<Button>(s, "btnSave").PerformClick();
                DateTime saved = DateTime.Now;
                UI.Answer<Settings>(later => later == settings && DateTime.Now > saved.AddSeconds(1), then);
            };
            UI.Answer<Settings>(s => s == settings, s =>
            {
                UI.Find<TextBox>(s, "inpPin").Text = "abcd";
                // The first box reports the non-numeric PIN; the reply to the box that follows is
                // registered only once it has been answered.
                UI.AnswerMessageBox("OK", text =>
                {
                    messages.Add(text);
                    UI.AnswerMessageBox("OK", messages.Add);
                });
                // A PIN that is not a number leaves the dialog open.
                saveAndStay(s, later =>
                {
                    UI.Find<TextBox>(later, "inpPin").Text = "4321";
                    UI.Find<TextBox>(later, "inpObjectKey").Text = "1234567";
                    // The next save checks the missing bucket and reports it in messages[2].
                    UI.AnswerMessageBox("OK", messages.Add);
                    saveAndStay(later, last =>
                    {
                        open = true;
                        last.Close();
                    });
                });
            });
            settings.ShowDialog(new Form());
            Assert.True(open);
            Assert.Equal("The PIN code must be a number", messages[0]);
            Assert.StartsWith("The stored data could not be checked.", messages[2]);
            // The PIN is still the one Configure stored, so no save took place.
            Assert.Equal("4321", appSettings.DecodeProperty(Properties.Settings.Default.PIN));
            // The object key typed last was not stored either.
            Assert.NotEqual("1234567", appSettings.DecodeProperty(Properties.Settings.Default.S3ObjectKey));
        }

        [Fact]
        public void CustomizeDefaultTextOpensAboutLite()
        {
            UI.Configure("4321", UI.Key44);
            Settings settings = Open();
            string about = null;
            UI.Answer<AboutLite>(a => true, a =>
            {
                // Collects the text of every label in the About dialog.
                about = string.Join(" ", a.Controls.OfType<Label>().Select(l => l.Text));
                a.Close();
            });
            UI.ClickLink(settings, "lnkCustomizeDefaultText");
            Assert.Contains("WindowsFormsApplication1 Lite", about);
            Assert.Contains("not part of the Lite edition", about);
            settings.Close();
        }

        [Fact]
        public void NewObjectKeyWithDataAsksForItsKey()
        {
            string otherKey = "test-" + Guid.NewGuid();
            string otherEncryptionKey = UI.Key44.Replace('A', 'C');
            ClientObject client = new ClientObject();
            client.name = "Carol";
            // Notes encrypted with a key the program does not hold, as if written on another
            // computer.
            client.customerNotes = new Classes.Encryption(otherEncryptionKey).Encrypt("Second computer");
            ClientObject withoutNotes = new ClientObject();
            withoutNotes.name = "Ann";
            withoutNotes.customerNotes = new Classes.Encryption(otherEncryptionKey).Encrypt(string.Empty);
            // The object is written straight to S3 under the other key, holding an empty note and
            // a filled one.
            new AWS(otherKey).clientInstance.PutObject(new Amazon.S3.Model.PutObjectRequest
            {
                BucketName = "example-clients",
                Key = otherKey,
                ContentBody = JsonConvert.SerializeObject(new ResponseObject { clients = new[] { withoutNotes, client } })
            });
            UI.Configure("4321", UI.Key44);
            Form1 form1 = UI.Start("4321", 0);
            string message = null;
            bool stayed = false;
            // Opens Settings, switches to the other object key and answers the key prompt with the
            // given key. If the dialog is still there over a second later, it sets stayed and
            // closes it.
            Action<string> challenge = key => UI.Answer<Settings>(s => true, s =>
            {
                UI.Find<TextBox>(s, "inpObjectKey").Text = otherKey;
                UI.Answer<Challenge>(c => true, c =>
                {
                    UI.Find<TextBox>(c, "txtEncryptionKey").Text = key;
                    c.AcceptButton.PerformClick();
                });
                UI.Find<Button>(s, "btnSave").PerformClick();
                DateTime saved = DateTime.Now;
                UI.Answer<Settings>(later => later == s && DateTime.Now > saved.AddSeconds(1), later =>
                {
                    stayed = true;
                    later.Close();
                });
            });

            UI.AnswerMessageBox("OK", text => message = text);
            // Key44 does not match the stored notes, so decryption fails and the dialog stays
            // open.
            challenge(UI.Key44);
            UI.Find<Button>(form1, "btnSettings").PerformClick();
            Assert.Equal("Decryption failed. Key invalid!", message);
            Assert.True(stayed);
            // The stored key is unchanged after the failed attempt.
            Assert.Equal(UI.Key44, new ProtectedSettings().DecodeProperty(Properties.Settings.Default.EncryptionKey));

            challenge(otherEncryptionKey);
            UI.Find<Button>(form1, "btnSettings").PerformClick();
            ListBox lstClients = UI.Find<ListBox>(form1, "lstClients");
            // With the right key, both stored customers load; index 1 is Carol, whose notes were
            // encrypted.
            UI.Pump(() => lstClients.Items.Count == 2);
            lstClients.SelectedIndex = 1;
            Assert.Equal("Second computer", UI.Find<TextBox>(form1, "txtNotes").Text);
            stayed = false;
            // The key from the prompt replaced the stored one.
            Assert.Equal(otherEncryptionKey, new ProtectedSettings().DecodeProperty(Properties.Settings.Default.EncryptionKey));
            form1.Close();
        }

        [Fact]
        public void ClosingWhileNothingIsStoredEndsTheProgram()
        {
            // Scenario "close" closes the first-start Settings; the process must end with exit
            // code 5.
            Assert.Equal(5, Scenario.Run("close"));
        }

        [Fact]
        public void DeleteAllSettingsDeletesTheLocalCopyAndEnds()
        {
            Classes.FileSystem fileSystem = new Classes.FileSystem();
            // A local copy is written first, so deleting all settings has a file to remove.
            fileSystem.WriteFile("{}");
            Assert.Equal(5, Scenario.Run("delete"));
            Assert.False(File.Exists(fileSystem.filePath));
        }
    }
}
