/*
 * Wraps an Amazon S3 client tied to one bucket and object key. The constructor rejects a missing
 * key, then LoadCredentials builds the client from built-in values or decoded application
 * settings. Upload, both downloads and delete then all act on that same bucket and key.
 * UploadObject also needs filePath set beforehand.
 */
using System;
using System.Threading.Tasks;
using System.IO;


using Amazon;
using Amazon.S3;
using Amazon.S3.Util;
using Amazon.S3.Transfer;

using System.Security.Cryptography;

namespace WindowsFormsApplication1
{
    class AWS
    {
        /// <summary>
        /// Recreated on each LoadCredentials call and used only to decode the stored S3 settings.
        /// </summary>
        ProtectedSettings AppSettings;

        /// <summary>
        /// Local file that UploadObject sends; must be assigned before the upload starts.
        /// </summary>
        public string filePath;
        public AmazonS3Client clientInstance;
        public CCP Owner;

        /// <summary>
        /// BucketName and Key are set by LoadCredentials and shared by every request method below.
        /// </summary>
        private string BucketName;
        private string Key;

        public AWS(string objectKey)
        {
            // Both null and "" are refused, so LoadCredentials always receives a usable override
            // from here.
            if (objectKey == null || objectKey == string.Empty)
            {
                throw new Exception("No Object Key specified!");
            }
            LoadCredentials(objectKey);
        }

        public void LoadCredentials(string objectKey = null)
        {
            AppSettings = new ProtectedSettings();

            string accessKeyID = "YOUR_ACCESS_KEY_ID";
            string secretAccessKeyID = "YOUR_SECRET_ACCESS_KEY";
            BucketName = "example-clients";
            Key = string.Empty;

            RegionEndpoint region = RegionEndpoint.EUWest1;

            // When TaldariaS3 is true, the built-in key pair, bucket and EU West 1 region stay as
            // set above. Otherwise all four are replaced by decoded settings.
            if (!Properties.Settings.Default.TaldariaS3)
            {
                accessKeyID = AppSettings.DecodeProperty(Properties.Settings.Default.S3ApiKey);
                secretAccessKeyID = AppSettings.DecodeProperty(Properties.Settings.Default.S3Secret);
                region = RegionEndpoint.GetBySystemName(AppSettings.DecodeProperty(Properties.Settings.Default.S3Region));
                BucketName = AppSettings.DecodeProperty(Properties.Settings.Default.S3Bucket);
            }
            // The stored key is read in both branches and is then overridden by any non-null
            // objectKey.
            Key = AppSettings.DecodeProperty(Properties.Settings.Default.S3ObjectKey);

            if(objectKey != null)
            {
                Key = objectKey;
            }

            // The client is built last so it picks up whichever credentials and region the branch
            // chose.
            clientInstance = new AmazonS3Client(accessKeyID, secretAccessKeyID, region);
        }
        /// <summary>
        /// The method is async void, so callers cannot await completion; a failed upload is shown
        /// to the user.
        /// </summary>
        public async void UploadObject(EventHandler<UploadProgressArgs> uploadProgress)
        {
            try
            {
                var fileTransferUtility = new TransferUtility(clientInstance);

                // Parts are 1 MiB (1048576 bytes), so a 10 MiB file reports progress across ten
                // parts. The object is readable by its owner only.
                TransferUtilityUploadRequest request = new TransferUtilityUploadRequest
                {
                    BucketName = BucketName,
                    FilePath = filePath,
                    StorageClass = S3StorageClass.ReducedRedundancy,
                    PartSize = 1048576,
                    Key = Key,
                    CannedACL = S3CannedACL.Private
                };
                // Attached before the upload starts so every progress callback reaches the
                // caller's handler.
                request.UploadProgressEvent += uploadProgress;

                await fileTransferUtility.UploadAsync(request);
                
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("Upload failed. " + ex.Message, "Upload Failed", System.Windows.Forms.MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// Reads the whole object body as text and disposes both the response and the reader before
        /// returning.
        /// </summary>
        public async Task<string> GetObjectAsync()
        {
            var request = new Amazon.S3.Model.GetObjectRequest
            {
                BucketName = BucketName,
                Key = Key
            };

            using (Amazon.S3.Model.GetObjectResponse response = await clientInstance.GetObjectAsync(request))
            using (StreamReader reader = new StreamReader(response.ResponseStream))
            {
                return reader.ReadToEnd();
            }
        }

        /// <summary>
        /// Blocking counterpart of GetObjectAsync with the same request and reading.
        /// </summary>
        public string GetObject()
        {
            var request = new Amazon.S3.Model.GetObjectRequest
            {
                BucketName = BucketName,
                Key = Key
            };

            using (Amazon.S3.Model.GetObjectResponse response = clientInstance.GetObject(request))
            using (StreamReader reader = new StreamReader(response.ResponseStream))
            {
                return reader.ReadToEnd();
            }
        }
        /// <summary>
        /// Unlike UploadObject, failures here are not caught and propagate to the caller.
        /// </summary>
        public void DeleteObject()
        {
            var request = new Amazon.S3.Model.DeleteObjectRequest
            {
                BucketName = BucketName,
                Key = Key,
            };

            clientInstance.DeleteObject(request);
        }
    }
}
