using System;
using System.Text;

namespace Syncfusion.Dashboard.Encryption
{
    /// <summary>The encodings <see cref="DashboardCryptoProvider"/> applies.</summary>
    public enum EncryptionType
    {
        Base64
    }

    /// <summary>
    /// Encodes and decodes the tokens the service hands to its clients.
    /// </summary>
    public class DashboardCryptoProvider
    {
        private readonly EncryptionType encryptionType;

        public DashboardCryptoProvider(EncryptionType encryptionType)
        {
            this.encryptionType = encryptionType;
        }

        /// <summary>Returns the text as Base64 of its UTF-8 bytes.</summary>
        public string DoEncryption(string text)
        {
            return text == null ? null : Convert.ToBase64String(Encoding.UTF8.GetBytes(text));
        }

        /// <summary>Returns the text that <see cref="DoEncryption"/> encoded.</summary>
        public string DoDecryption(string text)
        {
            return text == null ? null : Encoding.UTF8.GetString(Convert.FromBase64String(text));
        }
    }
}
