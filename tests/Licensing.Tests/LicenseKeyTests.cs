using System;
using System.IO;
using Microsoft.Win32;
using Syncfusion.Licensing;
using Xunit;

namespace Licensing.Tests
{
    /// <summary>
    /// FormMain needs a display, so these make the calls its Add and Remove handlers make, on a
    /// machine registry of their own (Mono keeps it where MONO_REGISTRY_PATH points).
    /// </summary>
    public class LicenseKeyTests
    {
        static LicenseKeyTests()
        {
            string registry = Path.Combine(Path.GetTempPath(), "Licensing.Tests." + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", registry);
        }

        [Fact]
        public void AddedKeyIsRefusedAndNothingIsStored()
        {
            LicenseManager licenseManager = new LicenseManager();
            string key = "@" + Guid.NewGuid().ToString("N") + "=";

            // btnAdd_Click registers a well-formed, new key only when diagnostic information comes back.
            Assert.Null(licenseManager.GetKeyDiagnosticInformation(key));
            Assert.Throws<ApplicationException>(() => licenseManager.AddKey(key, "12.4.0.*"));
            Assert.DoesNotContain(key, licenseManager.GetAllKeys());
        }

        [Fact]
        public void StoredKeyIsListedThenRemoved()
        {
            string key = "@" + Guid.NewGuid().ToString("N") + "=";
            using (RegistryKey keys = Registry.LocalMachine.CreateSubKey(@"Software\Syncfusion\UnlockKeys"))
            {
                keys.SetValue(key, "12.4.0.*");
            }

            LicenseManager licenseManager = new LicenseManager();
            Assert.Contains(key, licenseManager.GetAllKeys());

            licenseManager.RemoveKey(key);
            Assert.DoesNotContain(key, licenseManager.GetAllKeys());
        }
    }
}
