/*
 * Encrypts and decrypts strings with Rijndael using 256-bit blocks, CBC mode and zero padding,
 * keyed by the string Helpers.CreateMD5 returns for the password. Encrypt Base64-encodes the UTF-8
 * message, encrypts it, appends a marker and the random IV as Latin-1 text, and Base64-encodes the
 * result. Decrypt splits at the marker and undoes each step in reverse. The constructor and the
 * password setter both refresh the key, so later calls use the latest password.
 */
using System;
using System.Linq;
using System.Text;
using System.Security.Policy;
using System.Security.Cryptography;
namespace WindowsFormsApplication1.Classes
{
    class Encryption
    {
        private string _password;
        private string _key;
        // Cipher and IV bytes travel as text, one character per byte. Latin-1 maps all 256 bytes
        // whatever the system code page is, and reads the text Windows-1252 wrote.
        private static readonly Encoding Latin1 = Encoding.GetEncoding("ISO-8859-1");
        
        public string password
        {
            set
            {
                _password = value;
                _key = Helpers.CreateMD5(_password);
            }
        }

        public Encryption(string password)
        {
            _password = password;
            _key = Helpers.CreateMD5(_password);

        }

        public string Encrypt(string message)
        {
            if (_key == null)
            {
                throw new Exception("Encryption key not set!");

            }

         
            // The message is Base64-encoded before encryption so the plaintext never holds NUL
            // characters; Decrypt can then strip the zero padding by removing every "\0" without
            // cutting real data.
            var messageAsBytes = Encoding.Default.GetBytes(Convert.ToBase64String(Encoding.UTF8.GetBytes(message)));

            var rijndael = new RijndaelManaged();
            // The key string must encode to exactly 32 bytes under Encoding.Default, or assigning
            // Key fails at this 256-bit key size.
            rijndael.KeySize = 256;
            rijndael.BlockSize = 256;
            rijndael.Padding = PaddingMode.Zeros;
            rijndael.Mode = CipherMode.CBC;

            //set key 
            rijndael.Key = Encoding.Default.GetBytes(_key);
      
            //create IV
            rijndael.GenerateIV();


            // With a 256-bit block the IV is 32 bytes, so this string is the 9-character marker
            // followed by 32 characters.
            string IV = "-[--IV-[-" + Latin1.GetString(rijndael.IV);

            // Encryptor
            ICryptoTransform encryptor = rijndael.CreateEncryptor(rijndael.Key, rijndael.IV);
            //ciphertext followed by the marked IV, Base64-encoded
            string encrypted = Convert.ToBase64String(Latin1.GetBytes(Latin1.GetString(encryptor.TransformFinalBlock(messageAsBytes, 0, messageAsBytes.Length)) + IV));
            // Decrypting the fresh output and comparing it with the input makes any lossy step in
            // the encoding chain throw instead of returning text that cannot be read back.
            string checkencrypt = Decrypt(encrypted);
            if (checkencrypt == message)
            {
                return encrypted;
            }
            else
            {
                throw new Exception("Control " + checkencrypt + " decrypted text did not match the original text " + message + "  !");
            }
          

        }

        public string Decrypt(string message)
        {
            string encryptedMessage = message;

            if (_key == null)
            {
                throw new Exception("Encryption key not set!");
            }
            // Null or empty input returns an empty string, but only after the key check above has
            // passed.
            if (message == string.Empty || message == null)
            {
                return string.Empty;
            }
            // Declare a RijndaelManaged object
            // used to decrypt the data.
            var rijndael = new RijndaelManaged();
            rijndael.KeySize = 256;
            rijndael.BlockSize = 256;
            rijndael.Padding = PaddingMode.Zeros;
            rijndael.Mode = CipherMode.CBC;

            //set key 
            rijndael.Key = Encoding.Default.GetBytes(_key);


            //use IV from encoded string
            encryptedMessage = Latin1.GetString(Convert.FromBase64String(encryptedMessage));
            string IV = encryptedMessage;
            // Adding 9 skips the marker's length, so for a marker at index 64 the IV is the text
            // from index 73 to the end.
            IV = IV.Substring(IV.IndexOf("-[--IV-[-") + 9);
            encryptedMessage = encryptedMessage.Replace("-[--IV-[-" + IV, "");
         

            //set IV
            encryptedMessage = Convert.ToBase64String(Latin1.GetBytes(encryptedMessage));
            // Latin-1 turns the 32 IV characters back into the same 32 bytes Encrypt generated.
            rijndael.IV =   Latin1.GetBytes(IV);

            // Decryptor
            ICryptoTransform decryptor = rijndael.CreateDecryptor(rijndael.Key, rijndael.IV);
            var cipherBytes = Convert.FromBase64String(encryptedMessage);
            // Decrypt the message
            string decryptedBase64 = Encoding.Default.GetString(decryptor.TransformFinalBlock(cipherBytes,0,cipherBytes.Length)).Replace("\0","");


            // Convert the Base64 string to a byte array
            var bufferOut = Convert.FromBase64String(decryptedBase64);

            // return the decrypted message
            return Encoding.UTF8.GetString(bufferOut);
        }
    }

    
}
