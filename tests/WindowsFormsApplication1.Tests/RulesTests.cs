/*
 * Checks the building blocks on their own: encryption of notes with a 44-character key, per-user
 * protection of settings, and uploading, reading and deleting the S3 object.
 */
using System;
using System.IO;
using Amazon.S3;
using Xunit;

namespace WindowsFormsApplication1.Tests
{
    public class RulesTests
    {
        [Fact]
        public void EncryptionRoundTripsAndRefusesAnotherKey()
        {
            Classes.Encryption encryption = new Classes.Encryption(UI.Key44);
            string encrypted = encryption.Encrypt("Notes: ü € 42");
            Assert.DoesNotContain("Notes", encrypted);
            Assert.Equal("Notes: ü € 42", encryption.Decrypt(encrypted));
            // Written by the program on a Western Windows, whose default code page is Windows-1252.
            Assert.Equal("Stored notes", encryption.Decrypt("zUpLgwbcr4ODP5ppr3fvHOTNPZItLE6cUDlCktaNamstWy0tSVYtWy2u25nZZNmjnrED1FO0WsVNwMlXuHdBdoDcSvA1NPLUQA=="));
            // A key with different characters must fail to decrypt; any exception type passes.
            Assert.ThrowsAny<Exception>(() => new Classes.Encryption(UI.Key44.Replace('A', 'B')).Decrypt(encrypted));
        }

        [Fact]
        public void ProtectedSettingsRoundTripAndKeepEmptyEmpty()
        {
            ProtectedSettings appSettings = new ProtectedSettings();
            string encoded = appSettings.EncodeProperty("secret-value");
            Assert.DoesNotContain("secret", encoded);
            Assert.Equal("secret-value", appSettings.DecodeProperty(encoded));
            // Empty input returns early and stays empty in both directions.
            Assert.Equal(string.Empty, appSettings.EncodeProperty(string.Empty));
            Assert.Equal(string.Empty, appSettings.DecodeProperty(string.Empty));
        }

        [Fact]
        public void AwsUploadsGetsAndDeletesTheObject()
        {
            UI.Configure("4321", UI.Key44);
            string objectKey = "test-" + Guid.NewGuid();
            string file = Path.GetTempFileName();
            File.WriteAllText(file, "{\"clients\":[]}");
            AWS stor = new AWS(objectKey);
            // Points the upload at a temporary file that holds an empty customer list.
            stor.filePath = file;
            int percent = 0;
            stor.UploadObject((s, e) => percent = e.PercentDone);
            UI.Pump(() => percent == 100);
            // Polls until the uploaded body reads back unchanged.
            UI.Pump(() => stor.GetObjectAsync().Result == "{\"clients\":[]}");
            stor.DeleteObject();
            Assert.Throws<AmazonS3Exception>(() => stor.GetObject());
            // An empty object key must raise exactly Exception, since Assert.Throws accepts no
            // derived types.
            Assert.Throws<Exception>(() => new AWS(string.Empty));
        }
    }
}
