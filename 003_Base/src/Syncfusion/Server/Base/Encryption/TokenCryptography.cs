using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Syncfusion.Server.Base.Encryption
{
    /// <summary>
    /// Encrypts and decrypts the tokens passed between the designer and the server (DES, Base64
    /// text), with the key the designer encrypts connection strings with.
    /// </summary>
    public class TokenCryptography
    {
        private static readonly byte[] Key = Encoding.ASCII.GetBytes("CHANGEME");

        private static readonly byte[] Vector = Encoding.ASCII.GetBytes("InitVector");

        public string Encrypt(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }

            using (var des = new DESCryptoServiceProvider())
            using (var memory = new MemoryStream())
            {
                using (var stream = new CryptoStream(memory, des.CreateEncryptor(Key, Vector), CryptoStreamMode.Write))
                using (var writer = new StreamWriter(stream))
                {
                    writer.Write(text);
                }

                return Convert.ToBase64String(memory.ToArray());
            }
        }

        public string Decrypt(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }

            using (var des = new DESCryptoServiceProvider())
            using (var memory = new MemoryStream(Convert.FromBase64String(text)))
            using (var stream = new CryptoStream(memory, des.CreateDecryptor(Key, Vector), CryptoStreamMode.Read))
            using (var reader = new StreamReader(stream))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
