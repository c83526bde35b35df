/*
 * Turns text into a fixed-length hexadecimal fingerprint: its UTF-8 bytes are hashed with MD5 and
 * each byte is written as two uppercase hex digits.
 */
using System.Security.Cryptography;
using System.Text;

namespace WindowsFormsApplication1.Classes
{
    class Helpers
    {
        /// <summary>
        /// The MD5 hash of the text as 32 hexadecimal characters.
        /// </summary>
        public static string CreateMD5(string input)
        {
            using (MD5 md5 = MD5.Create())
            {
                byte[] hashBytes = md5.ComputeHash(Encoding.UTF8.GetBytes(input));
                StringBuilder sb = new StringBuilder();
                foreach (byte b in hashBytes)
                {
                    // X2 pads to two digits, e.g. byte 10 gives "0A", so 16 bytes always make 32
                    // characters.
                    sb.Append(b.ToString("X2"));
                }
                return sb.ToString();
            }
        }
    }
}
