/*
 * Turns a culture name into encrypted Base64 text and keeps it in a CultureSettings object, which
 * one shared XmlSerializer writes to and reads from an XML file. WrapCultureData encrypts into the
 * instance's own settings. The static Serialize writes any settings object to a file path.
 * Deserialize reads a file back and decrypts the name before returning it. Encryption and
 * decryption use DES with the same fixed key and IV literals, so changing one side alone makes
 * stored names unreadable. The file methods send the exception types they catch to ExceptionLog
 * instead of throwing them.
 */
#region Namespaces
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Security;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Serialization;
#endregion Namespaces

#pragma warning disable 1591
namespace DashboardApplication
{
    /// <summary>
    /// CultureSerializer class is to encrypt and decrypt the culturename
    /// </summary>
    public class CultureSerializer
    {
        /// <summary>
        /// Starts with an empty settings object, so WrapCultureData and the fallback in Deserialize
        /// always have an object to work on.
        /// </summary>
        public CultureSerializer()
        {
            this.CultureSettings = new CultureSettings();
        }

        public CultureSettings CultureSettings
        {
            get;
            set;
        }

        internal void WrapCultureData(string cultureInfo)
        {
            // Only the encrypted form is stored; the plain name is not kept anywhere on this
            // object.
            this.CultureSettings.CultureName = EncryptCultureDetails(cultureInfo);
        }

        /// <summary>
        /// To encrypt the culture details
        /// </summary>
        /// <param name="cultureDetails">Culture details to be encrypted</param>
        [SuppressMessage("Microsoft.Usage", "CA2202:Do not dispose objects multiple times")]
        private static string EncryptCultureDetails(string cultureDetails)
        {
            // Writes the text through a StreamWriter into a CryptoStream over memory, then
            // Base64-encodes the bytes. DES uses 8-byte blocks and the provider pads with PKCS7 by
            // default. So a five-character name such as en-US becomes 5 UTF-8 bytes, is padded to
            // 8, and comes out as 12 Base64 characters.
            DESCryptoServiceProvider crypto = new DESCryptoServiceProvider();
            using (MemoryStream memstream = new MemoryStream())
            {
                using (CryptoStream encryptedstream = new CryptoStream(memstream, crypto.CreateEncryptor(Encoding.ASCII.GetBytes("KEY_HERE"), Encoding.ASCII.GetBytes("IV_HERE_")), CryptoStreamMode.Write))
                {
                    // Disposing the writer flushes it and closes the CryptoStream, which writes
                    // the final padded block. The nested disposals close the memory stream more
                    // than once, which the CA2202 suppression covers.
                    using (StreamWriter streamwrite = new StreamWriter(encryptedstream))
                    {
                        streamwrite.Write(cultureDetails);
                    }
                }

                // ToArray runs only after the crypto stream is closed, so the last block is
                // included; a closed MemoryStream still returns its bytes.
                return Convert.ToBase64String(memstream.ToArray());
            }
        }

        /// <summary>
        /// To serialize the CultureSetting instance to the given path
        /// </summary>
        /// <param name="settings">CultureSetting instance to be serialized</param>
        /// <param name="path">directory path </param>
        public static void Serialize(CultureSettings settings, string path)
        {
            // Creates or overwrites the file at path with the XML of settings. The name is written
            // exactly as given, so it is encrypted only if WrapCultureData filled it. Only the
            // five caught exception types are logged; others, such as an InvalidOperationException
            // from the serializer, reach the caller.
            try
            {
                using (StreamWriter tw = new StreamWriter(path))
                {
                    cultureSerializer.Serialize(tw, settings);
                }
            }
            catch (IOException ex)
            {
                ExceptionLog.WriteExceptionLog(ex, null);
            }
            catch (UnauthorizedAccessException exp)
            {
                ExceptionLog.WriteExceptionLog(exp, null);
            }
            catch (ArgumentNullException e)
            {
                ExceptionLog.WriteExceptionLog(e, null);
            }
            catch (ArgumentException f)
            {
                ExceptionLog.WriteExceptionLog(f, null);
            }
            catch (SecurityException g)
            {
                ExceptionLog.WriteExceptionLog(g, null);
            }
        }

        /// <summary>
        /// To Deserialize the encrypted xml culture details to CultureSetting instance
        /// </summary>
        /// <param name="path">directory path</param>
        /// <returns>return CultureSetting tree</returns>
        public CultureSettings Deserialize(string path)
        {
            // The instance's own settings are the fallback when reading fails. Because that is the
            // same object, the decryption below then changes its CultureName in place.
            CultureSettings xmlSettings = this.CultureSettings;
            try
            {
                using (StreamReader tr = new StreamReader(path))
                {
                    xmlSettings = (CultureSettings)cultureSerializer.Deserialize(tr);
                }
            }
            catch (ArgumentNullException ex)
            {
                ExceptionLog.WriteExceptionLog(ex, null);
            }
            catch (FileNotFoundException exp)
            {
                ExceptionLog.WriteExceptionLog(exp, null);
            }
            catch (ArgumentException e)
            {
                ExceptionLog.WriteExceptionLog(e, null);
            }
            catch (IOException f)
            {
                ExceptionLog.WriteExceptionLog(f, null);
            }
            catch (InvalidOperationException g)
            {
                ExceptionLog.WriteExceptionLog(g, null);
            }

            // A null or empty name skips decryption. A value that is not valid Base64 or fails to
            // decrypt throws here, outside the try, and is not logged.
            if (!string.IsNullOrEmpty(xmlSettings.CultureName))
                xmlSettings.CultureName = DecryptConnectionString(xmlSettings.CultureName);
            return xmlSettings;
        }

        /// <summary>
        /// To decrypt the encrypted culture details
        /// </summary>
        /// <param name="logOnDetails">Encrypted details to be decrypted</param>
        [SuppressMessage("Microsoft.Usage", "CA2202:Do not dispose objects multiple times")]
        public static string DecryptConnectionString(string logOnDetails)
        {
            // Reverses EncryptCultureDetails: it Base64-decodes the input, decrypts it with the
            // same key and IV, and reads the text back into the parameter. Null input makes
            // FromBase64String throw ArgumentNullException.
            DESCryptoServiceProvider crypto = new DESCryptoServiceProvider();
            using (MemoryStream memorystream = new MemoryStream(Convert.FromBase64String(logOnDetails)))
            {
                using (CryptoStream decryptedstream = new CryptoStream(memorystream, crypto.CreateDecryptor(Encoding.ASCII.GetBytes("KEY_HERE"), Encoding.ASCII.GetBytes("IV_HERE_")), CryptoStreamMode.Read))
                {
                    using (StreamReader reader = new StreamReader(decryptedstream))
                    {
                        logOnDetails = reader.ReadToEnd();
                    }
                }
            }

            return logOnDetails;
        }

        /// <summary>
        /// Built once for the type and shared by the static Serialize and the instance Deserialize,
        /// so both use the same CultureSettings XML shape.
        /// </summary>
        private static readonly XmlSerializer cultureSerializer = new XmlSerializer(typeof(CultureSettings));
    }
}
