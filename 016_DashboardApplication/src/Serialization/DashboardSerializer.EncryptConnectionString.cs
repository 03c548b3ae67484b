/*
 * Encrypts a connection string with DES through a memory-backed crypto stream and returns the
 * ciphertext as Base64 text, passing null or empty input back unchanged.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Web;
using System.Xml.Serialization;
using System.Diagnostics.CodeAnalysis;
using System.Security.Cryptography;

namespace DashboardApplication.Serialization
{
    internal partial class DashboardSerializer
    {
        /// <summary>
        /// Disposing the writer also closes the crypto stream, which closes the memory stream, so
        /// the enclosing usings dispose those streams a second time.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2202:Do not dispose objects multiple times")]
        internal static string EncryptConnectionString(string connectionString)
        {
            if (string.IsNullOrEmpty(connectionString))
            {
                return connectionString;
            }
            DESCryptoServiceProvider des = new DESCryptoServiceProvider();
            using (MemoryStream memory = new MemoryStream())
            {
                using (CryptoStream stream = new CryptoStream(memory, des.CreateEncryptor(Encoding.ASCII.GetBytes("CHANGEME"), Encoding.ASCII.GetBytes("InitVector")), CryptoStreamMode.Write))
                {
                    using (StreamWriter writer = new StreamWriter(stream))
                    {
                        writer.Write(connectionString);
                    }
                }
                // Read only after the inner usings end, because disposing the crypto stream writes
                // its final padded block; ToArray still works on a closed MemoryStream.
                return Convert.ToBase64String(memory.ToArray());
            }
        }
    }
}
