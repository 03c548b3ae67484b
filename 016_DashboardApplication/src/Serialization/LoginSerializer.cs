using System;
using System.IO;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;
using Syncfusion.DashboardDesigner.Security.Model;
using DashboardApplication.ChildWindows.ViewModel;
using System.Security.Cryptography;
using System.Text;
using System.Threading;

namespace DashboardApplication.Serialization
{
    /// <summary>
    /// Serialization class for Logon Details.  
    /// </summary>
    public class LogOnSettings
    {
        /// <summary>
        /// Property to Store the Item Id. 
        /// </summary>
        public string ItemId { get; set; }

        /// <summary>
        /// Property to Store the Item Type.  
        /// </summary>
        public ItemType ItemType { get; set; }

        /// <summary>
        /// Property to Store the Logon Name. 
        /// </summary>
        public string LogOnName { get; set; }

        /// <summary>
        /// Property to Store the Logon Type. 
        /// </summary>
        public LogOnType LogOnType { get; set; }

        /// <summary>
        /// Property to Store the Password. 
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// Property to Store the Publish Type. 
        /// </summary>
        public PublishType PublishType { get; set; }

        /// <summary>
        /// Property to Store the Server String.
        /// </summary>
        public string Server { get; set; }

        /// <summary>
        /// Property to Store the User Name. 
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        /// Property to Store the Preferred Culture. 
        /// </summary>
        public string UserPreferredCulture { get; set; }
    }

    /// <summary>
    /// Class contains serialize and deserialize method for logon settings.  
    /// </summary>
    public class LogOnSerializer
    {
        /// <summary>
        /// Shared by all calls, so the XML mapping is built only once.
        /// </summary>
        private static readonly XmlSerializer loginSerializer
                            = new XmlSerializer(typeof(LogOnSettings));

        /// <summary>
        /// Constructor for logon serializer.   
        /// </summary>
        public LogOnSerializer()
        {
            // Filled by WrapLoginData and then passed to Serialize by the caller.
            loginSettings = new LogOnSettings();
        }

        internal LogOnSettings loginSettings { get; set; }

        /// <summary>
        /// Method to Decrypt Connection String.  
        /// </summary>
        /// <param name="logOnDetails">Encrypted Connection String.</param>
        /// <returns>Decrpted Connection String.</returns>
        [SuppressMessage("Microsoft.Usage", "CA2202:Do not dispose objects multiple times")]
        public static string DecryptConnectionString(string logOnDetails)
        {
            // Null or empty input is returned unchanged. This covers fields missing from the file
            // and the default instance after a failed read, where base64 decoding would otherwise
            // throw.
            if (string.IsNullOrEmpty(logOnDetails))
                return logOnDetails;

            // The key and IV bytes must match those in EncryptLoginDetails exactly, or decryption
            // fails.
            DESCryptoServiceProvider des = new DESCryptoServiceProvider();

            // Text that is not base64 throws FormatException, and wrong padding throws
            // CryptographicException. Neither is caught here or in Deserialize.
            using (MemoryStream stream = new MemoryStream(Convert.FromBase64String(logOnDetails)))
            {
                using (CryptoStream cryptoStream = new CryptoStream(stream, des.CreateDecryptor(Encoding.ASCII.GetBytes("64BitKey"), Encoding.ASCII.GetBytes("InitVector")), CryptoStreamMode.Read))
                {
                    using (StreamReader reader = new StreamReader(cryptoStream))
                    {
                        // The default UTF-8 decoding matches the StreamWriter default used when
                        // encrypting.
                        return reader.ReadToEnd();
                    }
                }
            }
        }

        /// <summary>
        /// Method to Deserialize the Login Settings. 
        /// </summary>
        /// <param name="path">Path to read the file.</param>
        /// <returns>Returns the Deserialized login settings.</returns>
        public static LogOnSettings Deserialize(string path)
        {
            LogOnSettings settings = new LogOnSettings();
            try
            {
                using (StreamReader reader = new StreamReader(path))
                {
                    settings = (LogOnSettings)loginSerializer.Deserialize(reader);
                }
            }
            catch (ArgumentNullException exception)
            {
                ExceptionLog.WriteExceptionLog(exception);
            }
            catch (ArgumentException exception)
            {
                ExceptionLog.WriteExceptionLog(exception);
            }
            catch (FileNotFoundException exception)
            {
                ExceptionLog.WriteExceptionLog(exception);
            }
            catch (DirectoryNotFoundException exception)
            {
                ExceptionLog.WriteExceptionLog(exception);
            }
            catch (IOException exception)
            {
                ExceptionLog.WriteExceptionLog(exception);
            }
            catch (InvalidOperationException exception)
            {
                ExceptionLog.WriteExceptionLog(exception);
            }
            // Runs even when the read failed. The file holds these four fields encrypted; the
            // returned object holds them as plain text. ItemId and the culture are stored and
            // returned as they are.
            settings.Server = DecryptConnectionString(settings.Server);
            settings.UserName = DecryptConnectionString(settings.UserName);
            settings.Password = DecryptConnectionString(settings.Password);
            settings.LogOnName = DecryptConnectionString(settings.LogOnName);
            return settings;
        }

        /// <summary>
        /// Method to Serialize the Login Settings. 
        /// </summary>
        /// <param name="settings">Login settings that should be saved.</param>
        /// <param name="path">File path to save login settings.</param>
        public static void Serialize(LogOnSettings settings, string path)
        {
            try
            {
                using (StreamWriter writer = new StreamWriter(path))
                {
                    loginSerializer.Serialize(writer, settings);
                }
            }
            catch (ArgumentNullException exception)
            {
                ExceptionLog.WriteExceptionLog(exception);
            }
            catch (ArgumentException exception)
            {
                ExceptionLog.WriteExceptionLog(exception);
            }
            catch (FileNotFoundException exception)
            {
                ExceptionLog.WriteExceptionLog(exception);
            }
            catch (DirectoryNotFoundException exception)
            {
                ExceptionLog.WriteExceptionLog(exception);
            }
            catch (IOException exception)
            {
                ExceptionLog.WriteExceptionLog(exception);
            }
        }

        /// <summary>
        /// Method To Wrap Login Details. 
        /// </summary>
        /// <param name="obj">LogonItem Details.</param>
        internal void WrapLoginData(LogOnViewModel obj)
        {
            // Only the four credential fields are encrypted. The logon type, publish type and item
            // type are always fixed values here, and ItemId is always empty.
            loginSettings.LogOnType = LogOnType.UserLogOn;
            loginSettings.Server = EncryptLoginDetails(obj.Server);
            loginSettings.PublishType = PublishType.Private;
            loginSettings.UserName = EncryptLoginDetails(obj.UserName);
            loginSettings.Password = EncryptLoginDetails(obj.Password);
            loginSettings.LogOnName = EncryptLoginDetails(obj.LogOnName);
            loginSettings.ItemId = "";
            loginSettings.ItemType = ItemType.SingleView;
            // The culture name of the calling thread, such as "en-US". The invariant culture gives
            // "".
            loginSettings.UserPreferredCulture = Thread.CurrentThread.CurrentCulture.Name;
        }


        /// <summary>
        /// Method to Encrypt Login Details. 
        /// </summary>
        /// <param name="loginDetails">Connection String.</param>
        /// <returns>Returns Encrypted Login Details.</returns>
        [SuppressMessage("Microsoft.Usage", "CA2202:Do not dispose objects multiple times")]
        private static string EncryptLoginDetails(string loginDetails)
        {
            // A null input writes nothing, so it encrypts like an empty string and later decrypts
            // to "" rather than null.
            DESCryptoServiceProvider des = new DESCryptoServiceProvider();
            using (MemoryStream stream = new MemoryStream())
            {
                using (CryptoStream cryptoStream = new CryptoStream(stream, des.CreateEncryptor(Encoding.ASCII.GetBytes("64BitKey"), Encoding.ASCII.GetBytes("InitVector")), CryptoStreamMode.Write))
                {
                    // The writer must be disposed before ToArray, because that flushes the
                    // CryptoStream and writes the final padded block. For example, 10 ASCII
                    // characters become 16 bytes and then 24 base64 characters; empty input
                    // becomes 8 bytes and then 12 characters.
                    using (StreamWriter writer = new StreamWriter(cryptoStream))
                    {
                        writer.Write(loginDetails);
                    }
                }
                // MemoryStream.ToArray still works after the nested disposals have closed the
                // stream, which is why the CA2202 suppression is harmless.
                return Convert.ToBase64String(stream.ToArray());
            }
        }
    }
}
