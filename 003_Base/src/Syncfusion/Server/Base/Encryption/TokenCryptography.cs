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

        /// <summary>
        /// Decrypts a token of the server's sign-in link: AES with a key of the given length
        /// (derived from the shared key), the text being Base64 of the 16-byte IV followed by the
        /// cipher text.
        /// </summary>
        public string Decrypt(string text, EncryptionKeyLength keyLength)
        {
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }

            var data = Convert.FromBase64String(text);
            using (var sha = SHA256.Create())
            using (var aes = Aes.Create())
            {
                var key = new byte[(int)keyLength];
                Array.Copy(sha.ComputeHash(Key), key, key.Length);
                var vector = new byte[16];
                Array.Copy(data, vector, vector.Length);
                using (var memory = new MemoryStream(data, vector.Length, data.Length - vector.Length))
                using (var stream = new CryptoStream(memory, aes.CreateDecryptor(key, vector), CryptoStreamMode.Read))
                using (var reader = new StreamReader(stream, Encoding.UTF8))
                {
                    return reader.ReadToEnd();
                }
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

    /// <summary>The lengths, in bytes, of the AES keys tokens are encrypted with.</summary>
    public enum EncryptionKeyLength
    {
        Length16 = 16,
        Length24 = 24,
        Length32 = 32
    }

    /// <summary>
    /// Decrypts the credentials a sign-in link of the server carries: RSA (OAEP) with the key pair
    /// the designer keeps in the machine's key store, whose public key the server encrypts with.
    /// </summary>
    public static class RSACryptography
    {
        private const string KeyContainer = "SyncfusionDashboardDesigner";

        /// <summary>Returns the text that was encrypted with the designer's public key (Base64).</summary>
        public static string Decrypt(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }

            var parameters = new CspParameters { KeyContainerName = KeyContainer, Flags = CspProviderFlags.UseMachineKeyStore };
            using (var rsa = new RSACryptoServiceProvider(parameters))
            {
                return Encoding.UTF8.GetString(rsa.Decrypt(Convert.FromBase64String(text), true));
            }
        }
    }
}
