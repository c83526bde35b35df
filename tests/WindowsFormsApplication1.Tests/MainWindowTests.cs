/*
 * Drives the main window end to end: the first start with nothing stored, a wrong PIN, saving,
 * reloading and deleting customers, a storage that cannot be read, an empty name and the painting
 * of the list's rows. Each test stores settings first through UI.Configure or a reset. It then
 * opens Form1 and answers the window's dialogs from timers registered in advance, and waits with
 * UI.Pump. Tests that touch S3 use the object key Configure returns, so each run works on its own
 * object.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Amazon.S3;
using Xunit;

namespace WindowsFormsApplication1.Tests
{
    public class MainWindowTests
    {
        [Fact]
        public void FirstStartOpensSettingsAndStoresThemEncoded()
        {
            // Reset and Save leave no PIN or keys stored, the state in which Form1 is expected to
            // open Settings by itself.
            Properties.Settings.Default.Reset();
            Properties.Settings.Default.Save();
            string pin = null;
            // Registered before Form1 exists: the timer only finds the dialog once Form1 shows it,
            // and the callback runs inside that dialog's loop.
            UI.Answer<Settings>(s => true, settings =>
            {
                UI.Find<TextBox>(settings, "inpPin").Text = "0123";
                pin = "0123";
                UI.Find<Button>(settings, "btnSave").PerformClick();
            });
            Form1 form1 = new Form1();
            form1.Show();
            // Done once the PIN was typed and no Settings dialog is visible any more, so the save
            // went through and the dialog closed.
            UI.Pump(() => pin != null && !Application.OpenForms.OfType<Settings>().Any(s => s.Visible));

            ProtectedSettings appSettings = new ProtectedSettings();
            string encryptionKey = appSettings.DecodeProperty(Properties.Settings.Default.EncryptionKey);
            string objectKey = appSettings.DecodeProperty(Properties.Settings.Default.S3ObjectKey);
            Assert.Equal(pin, appSettings.DecodeProperty(Properties.Settings.Default.PIN));
            // No key is typed here, so the program made this one on save; 44 Base64 characters
            // carry 32 bytes.
            Assert.Equal(44, encryptionKey.Length);
            // Reads every user.config below the local application data folder, so the checks hold
            // whichever subfolder the settings system chose.
            string config = string.Concat(Directory.GetFiles(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "user.config", SearchOption.AllDirectories).Select(File.ReadAllText));
            Assert.Contains("TaldariaS3", config);
            Assert.DoesNotContain(encryptionKey, config);
            Assert.DoesNotContain(objectKey, config);
            // Base64 has no angle brackets, so this matches only the PIN stored as an element's
            // plain text, not digits inside encoded values.
            Assert.DoesNotContain(">" + pin + "<", config);
            Assert.True(form1.Visible);
            form1.Close();
        }

        [Fact]
        public void WrongPinEndsTheProgram()
        {
            UI.Configure("4321", UI.Key44);
            UI.AnswerPin("1234");
            Form1 form1 = new Form1();
            form1.Show();
            // Passes only if the wrong PIN disposes the window; otherwise Pump fails after 30
            // seconds.
            UI.Pump(() => form1.IsDisposed);
        }

        [Fact]
        public void CustomersAreSavedEncryptedLoadedAgainAndDeleted()
        {
            string objectKey = UI.Configure("0123", UI.Key44);
            Form1 form1 = UI.Start("0123", 0);
            // Notes are typed after each Add and land on the customer just added, as the reload
            // below shows for both names.
            foreach (string name in new[] { "Alice", "Bob" })
            {
                UI.Find<TextBox>(form1, "inpName").Text = name;
                UI.Find<Button>(form1, "btnAdd").PerformClick();
                UI.Find<TextBox>(form1, "txtNotes").Text = name + " prefers tea ü";
            }
            UI.Find<Button>(form1, "btnSave").PerformClick();
            UI.Pump(() => UI.Find<ProgressBar>(form1, "prgUpload").Value == 100);
            string stored = new AWS(objectKey).GetObject();
            // Names stay readable in the stored JSON while the notes are encrypted.
            Assert.Contains("\"Bob\"", stored);
            Assert.DoesNotContain("prefers", stored);
            // S3 group grantees, such as all users, carry a URI; none may have access to the
            // object.
            Assert.DoesNotContain(new AWS(objectKey).clientInstance.GetACL(new Amazon.S3.Model.GetACLRequest { BucketName = "example-clients", Key = objectKey }).AccessControlList.Grants, grant => grant.Grantee.URI != null);
            form1.Close();

            form1 = UI.Start("0123", 2);
            Assert.Equal("Alice prefers tea ü", UI.Find<TextBox>(form1, "txtNotes").Text);
            UI.Find<ListBox>(form1, "lstClients").SelectedIndex = 1;
            Assert.Equal("Bob prefers tea ü", UI.Find<TextBox>(form1, "txtNotes").Text);
            // Two deletes empty the list; saving it then removes both the S3 object and the local
            // copy.
            UI.Find<Button>(form1, "btnDelete").PerformClick();
            UI.Find<Button>(form1, "btnDelete").PerformClick();
            UI.Find<Button>(form1, "btnSave").PerformClick();
            Assert.Throws<AmazonS3Exception>(() => new AWS(objectKey).GetObject());
            Assert.False(File.Exists(new Classes.FileSystem().filePath));
            form1.Close();
        }

        [Fact]
        public void UnreadableStorageIsShownAndTheListCannotBeSavedOverIt()
        {
            UI.Configure("4321", UI.Key44);
            Properties.Settings.Default.TaldariaS3 = false;
            Properties.Settings.Default.S3Bucket = new ProtectedSettings().EncodeProperty("no-such-bucket");
            string message = null;
            // Registered before Start, since the error box appears while the window loads.
            UI.AnswerMessageBox("OK", text => message = text);
            Form1 form1 = UI.Start("4321", 0);
            UI.Pump(() => message != null);
            Assert.StartsWith("The customers could not be loaded.", message);
            // Save stays disabled, so an empty list cannot replace data that could not be read.
            Assert.False(UI.Find<Button>(form1, "btnSave").Enabled);
            form1.Close();
        }

        [Fact]
        public void AddRefusesAnEmptyName()
        {
            UI.Configure("4321", UI.Key44);
            Form1 form1 = UI.Start("4321", 0);
            string message = null;
            UI.AnswerMessageBox("OK", text => message = text);
            // The message box runs its own modal loop inside PerformClick, where the timer answers
            // it, so message is already set when the click returns.
            UI.Find<Button>(form1, "btnAdd").PerformClick();
            Assert.Equal("Please enter the name of the customer.", message);
            Assert.Empty(UI.Find<ListBox>(form1, "lstClients").Items);
            form1.Close();
        }

        [Fact]
        public void ListPaintsTheSelectedRowOnTheTealFill()
        {
            AviList list = new AviList();
            list.DrawMode = DrawMode.OwnerDrawFixed;
            list.Items.AddRange(new object[] { "Alice", "Bob" });
            // OnDrawItem is protected and is called through reflection; Invoke still dispatches to
            // AviList's override.
            MethodInfo onDrawItem = typeof(ListBox).GetMethod("OnDrawItem", BindingFlags.NonPublic | BindingFlags.Instance);
            using (Bitmap bitmap = new Bitmap(100, 40))
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                graphics.Clear(Color.Black);
                // Drawn while nothing is selected yet.
                onDrawItem.Invoke(list, new object[] { new DrawItemEventArgs(graphics, list.Font, new Rectangle(0, 20, 100, 20), 1, DrawItemState.None) });
                list.SelectedIndex = 0;
                onDrawItem.Invoke(list, new object[] { new DrawItemEventArgs(graphics, list.Font, new Rectangle(0, 0, 100, 20), 0, DrawItemState.Selected) });
                // Pixel (1,1) lies in the selected row, which must show the teal fill 34, 139,
                // 154.
                Assert.Equal(Color.FromArgb(34, 139, 154).ToArgb(), bitmap.GetPixel(1, 1).ToArgb());
                // Pixel (1,21) lies in row 1, drawn unselected: it must be painted, yet be neither
                // the black background nor teal.
                Assert.DoesNotContain(bitmap.GetPixel(1, 21).ToArgb(), new[] { Color.Black.ToArgb(), Color.FromArgb(34, 139, 154).ToArgb() });
            }
        }
    }
}
