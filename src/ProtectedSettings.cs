using System;
using System.Security.Cryptography;
using System.Text;

namespace WindowsFormsApplication1
{
    /// <summary>
    /// Keeps stored settings protected for the current Windows user: the text is encrypted with
    /// ProtectedData and stored as Base64. An empty value stays empty.
    /// </summary>
    class ProtectedSettings
    {
        public string EncodeProperty(string value)
        {
            if (value == null || value == string.Empty)
            {
                return string.Empty;
            }
            byte[] protectedBytes = ProtectedData.Protect(Encoding.UTF8.GetBytes(value), null, DataProtectionScope.CurrentUser);
            return Convert.ToBase64String(protectedBytes);
        }

        public string DecodeProperty(string value)
        {
            if (value == null || value == string.Empty)
            {
                return string.Empty;
            }
            byte[] plainBytes = ProtectedData.Unprotect(Convert.FromBase64String(value), null, DataProtectionScope.CurrentUser);
            return Encoding.UTF8.GetString(plainBytes);
        }
    }
}
