using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using ServiceInstaller.Tests;
using Syncfusion.Licensing;
using Xunit;

namespace Licensing.Tests
{
    /// <summary>
    /// FormMain on a machine registry of its own (Mono keeps it where MONO_REGISTRY_PATH points),
    /// run from a folder of its own that holds no InstallInfo.xml.
    /// </summary>
    public class LicenseKeyTests
    {
        private const string KeysPath = @"Software\Syncfusion\UnlockKeys";

        static LicenseKeyTests()
        {
            string registry = Path.Combine(Path.GetTempPath(), "Licensing.Tests." + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", registry);
        }

        [Fact]
        public void StoredKeysAreListedAndDeleteRemovesTheSelectedOneThenLogsTheFailedRefresh()
        {
            string key = "@" + Guid.NewGuid().ToString("N") + "=";
            string other = "@" + Guid.NewGuid().ToString("N") + "=";
            using (RegistryKey keys = Registry.LocalMachine.CreateSubKey(KeysPath))
            {
                keys.SetValue(key, "12.4.0.*");
                keys.SetValue(other, "12.4.0.*");
            }

            string work = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "licensing-" + Guid.NewGuid().ToString("N"), "a", "b")).FullName;
            string old = Directory.GetCurrentDirectory();
            XvfbDisplay.Ensure();

            Exception failure = null;
            string[] listed = null;
            int dialogs = 0;
            Thread ui = new Thread(() =>
            {
                try
                {
                    Directory.SetCurrentDirectory(work);
                    using (FormMain form = new FormMain())
                    using (System.Windows.Forms.Timer closer = new System.Windows.Forms.Timer { Interval = 200 })
                    {
                        ListBox list = (ListBox)typeof(FormMain).GetField("listVwKeys", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                        listed = list.Items.Cast<string>().ToArray();
                        list.SelectedItem = key;

                        // The refresh of InstallInfo.xml fails here, and the form shows the error
                        // in a message box: the timer closes it.
                        closer.Tick += (sender, e) =>
                        {
                            foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f != form).ToArray())
                            {
                                dialogs++;
                                dialog.Close();
                            }
                        };
                        closer.Start();
                        typeof(FormMain).GetMethod("listVwKeys_KeyDelete", BindingFlags.NonPublic | BindingFlags.Instance)
                            .Invoke(form, new object[] { list, new KeyEventArgs(Keys.Delete) });
                    }
                }
                catch (Exception ex)
                {
                    failure = ex;
                }
            }) { IsBackground = true };
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            bool ended = ui.Join(TimeSpan.FromSeconds(60));
            Directory.SetCurrentDirectory(old);

            Assert.True(ended, "The form is still running");
            Assert.Null(failure);
            Assert.Contains(key, listed);
            Assert.Contains(other, listed);
            using (RegistryKey keys = Registry.LocalMachine.OpenSubKey(KeysPath))
            {
                Assert.DoesNotContain(key, keys.GetValueNames());
                Assert.Contains(other, keys.GetValueNames());
            }

            Assert.Equal(1, dialogs);
            string log = File.ReadAllText(Path.Combine(work, "LicenseManager.log"));
            Assert.Contains("Remove Synfusion Dashboard Platform SDK product Key : " + key + " from Registry", log);
            Assert.Contains("InstallInfo.xml", log);
        }
    }
}
