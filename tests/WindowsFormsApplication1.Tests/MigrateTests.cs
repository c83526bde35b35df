/*
 * Checks that Migrate copies the customer file kept on this computer into the storage held in the
 * settings, and that it reports a failed upload or a missing local file in a message box. Each run
 * stores fresh settings first through UI.Configure.
 */
using System.Windows.Forms;
using Xunit;

namespace WindowsFormsApplication1.Tests
{
    public class MigrateTests
    {
        [Fact]
        public void MigrateUploadsTheLocalCopyIntoTheSavedStorage()
        {
            string objectKey = UI.Configure("4321", UI.Key44);
            ProtectedSettings appSettings = new ProtectedSettings();
            // With TaldariaS3 off, Migrate uses the bucket, region and credentials stored just
            // below.
            Properties.Settings.Default.TaldariaS3 = false;
            Properties.Settings.Default.S3Bucket = appSettings.EncodeProperty("own-clients");
            Properties.Settings.Default.S3Region = appSettings.EncodeProperty("eu-west-1");
            Properties.Settings.Default.S3ApiKey = appSettings.EncodeProperty("x");
            Properties.Settings.Default.S3Secret = appSettings.EncodeProperty("y");
            // A local copy with one customer, Dan, whose name must then turn up in the stored
            // object.
            new Classes.FileSystem().WriteFile("{\"clients\":[{\"name\":\"Dan\",\"customerNotes\":\"\"}]}");
            Forms.Migrate migrate = new Forms.Migrate();
            migrate.Show();
            UI.Find<Button>(migrate, "btnMigrate").PerformClick();
            UI.Pump(() => UI.Find<ProgressBar>(migrate, "prgMigrate").Value == 100);
            Assert.Contains("\"Dan\"", new AWS(objectKey).GetObject());

            // A bucket that does not exist makes the second upload fail.
            Properties.Settings.Default.S3Bucket = appSettings.EncodeProperty("no-such-bucket");
            string message = null;
            UI.AnswerMessageBox("OK", text => message = text);
            UI.Find<Button>(migrate, "btnMigrate").PerformClick();
            UI.Pump(() => message != null);
            Assert.StartsWith("Upload failed.", message);
            migrate.Close();
        }

        [Fact]
        public void MigrateWithoutLocalCopySaysSo()
        {
            UI.Configure("4321", UI.Key44);
            new Classes.FileSystem().DeleteFile();
            string message = null;
            UI.AnswerMessageBox("OK", text => message = text);
            Forms.Migrate migrate = new Forms.Migrate();
            migrate.Show();
            // The message is set inside the click's modal loop, so no pumping is needed.
            UI.Find<Button>(migrate, "btnMigrate").PerformClick();
            Assert.Equal("There is no customer data on this computer to migrate.", message);
            migrate.Close();
        }
    }
}
