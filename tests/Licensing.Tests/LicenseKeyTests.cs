/*
 * Drives FormMain on a UI thread under Xvfb and reaches its private list box and key-delete
 * handler by reflection. The static constructor points Mono's registry at a fresh temp folder
 * before any test touches Registry. One test seeds two keys, deletes one through the handler, and
 * checks the registry and the log. The other clicks Add, answers the key dialog from a timer, and
 * checks the refusal message and that nothing was stored. A Windows Forms timer ticks on the UI
 * thread while a modal dialog runs its own message loop, so its handler can answer and close
 * dialogs while the call that opened them is still blocked.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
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
        /// <summary>
        /// Each stored key is a value name under this path, with a version pattern as its data.
        /// </summary>
        private const string KeysPath = @"Software\Syncfusion\UnlockKeys";

        static LicenseKeyTests()
        {
            // A static constructor runs once, before the class is first used, so every test sees
            // the same fresh registry folder.
            string registry = Path.Combine(Path.GetTempPath(), "Licensing.Tests." + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", registry);
        }

        [Fact]
        public void StoredKeysAreListedAndDeleteRemovesTheSelectedOneThenLogsTheFailedRefresh()
        {
            // "@", 32 hex digits and "=" make a key no other run can have stored.
            string key = "@" + Guid.NewGuid().ToString("N") + "=";
            string other = "@" + Guid.NewGuid().ToString("N") + "=";
            using (RegistryKey keys = Registry.LocalMachine.CreateSubKey(KeysPath))
            {
                // Both keys carry the data "12.4.0.*"; the tests check only the value names.
                keys.SetValue(key, "12.4.0.*");
                keys.SetValue(other, "12.4.0.*");
            }

            string[] listed = null;
            int dialogs = 0;
            string work = RunForm(form =>
            {
                using (System.Windows.Forms.Timer closer = new System.Windows.Forms.Timer { Interval = 200 })
                {
                    // listVwKeys is private, so the list is read by reflection.
                    ListBox list = (ListBox)typeof(FormMain).GetField("listVwKeys", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                    // The items are copied before the delete, so the check shows what the form
                    // listed on load.
                    listed = list.Items.Cast<string>().ToArray();
                    list.SelectedItem = key;

                    // The refresh of InstallInfo.xml fails here, and the form shows the error
                    // in a message box: the timer closes it.
                    closer.Tick += (sender, e) =>
                    {
                        // Every open form other than the main one counts as a dialog; ToArray
                        // copies the list, so closing one does not change the collection during
                        // enumeration.
                        foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f != form).ToArray())
                        {
                            dialogs++;
                            dialog.Close();
                        }
                    };
                    // Started before the handler is invoked, because that call blocks while the
                    // message box is open.
                    closer.Start();
                    // The handler is called directly with a Delete KeyEventArgs rather than by
                    // sending a keystroke.
                    typeof(FormMain).GetMethod("listVwKeys_KeyDelete", BindingFlags.NonPublic | BindingFlags.Instance)
                        .Invoke(form, new object[] { list, new KeyEventArgs(Keys.Delete) });
                }
            });

            Assert.Contains(key, listed);
            Assert.Contains(other, listed);
            using (RegistryKey keys = Registry.LocalMachine.OpenSubKey(KeysPath))
            {
                // Only the selected key is removed; the other stays.
                Assert.DoesNotContain(key, keys.GetValueNames());
                Assert.Contains(other, keys.GetValueNames());
            }

            // Exactly one dialog: the message box for the failed refresh.
            Assert.Equal(1, dialogs);
            // The log lands in the working folder that XvfbDisplay.Run made current.
            string log = File.ReadAllText(Path.Combine(work, "LicenseManager.log"));
            Assert.Contains("Remove Synfusion Dashboard Platform SDK product Key : " + key + " from Registry", log);
            Assert.Contains("InstallInfo.xml", log);
        }

        [Fact]
        public void AnAddedKeyIsRefusedWithTheProgramsOwnMessageAndNothingIsStored()
        {
            string key = "@" + Guid.NewGuid().ToString("N") + "=";
            // Taken before the run so the final check compares like with like.
            string[] before = StoredKeys();
            List<string> messages = new List<string>();
            RunForm(form =>
            {
                // The timer types the key into the key-entry dialog and confirms it, then reads
                // and closes the message box that follows.
                using (System.Windows.Forms.Timer user = new System.Windows.Forms.Timer { Interval = 200 })
                {
                    user.Tick += (sender, e) =>
                    {
                        // Only visible forms are handled, so forms that are not on screen are left
                        // alone.
                        foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f != form && f.Visible).ToArray())
                        {
                            // The key dialog gets the key and an OK click; the message box that
                            // follows is handled on a later tick.
                            if (dialog is InputForm)
                            {
                                dialog.Controls["txtKey"].Text = key;
                                ((Button)dialog.Controls["btnOk"]).PerformClick();
                            }
                            else
                            {
                                // Whatever its type, the other dialog's text is read from its
                                // private msgbox_text field.
                                messages.Add((string)dialog.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog));
                                dialog.Close();
                            }
                        }
                    };
                    user.Start();
                    // Shown first because PerformClick does nothing on a button that cannot be
                    // selected, and a hidden form's buttons cannot.
                    form.Show();
                    ((Button)form.Controls["btnAdd"]).PerformClick();
                }
            });

            // Exactly one message, and only this text.
            Assert.Equal(new[] { "Please enter the valid Syncfusion unlock key" }, messages);
            Assert.Equal(before, StoredKeys());
        }

        private static string[] StoredKeys()
        {
            using (RegistryKey keys = Registry.LocalMachine.OpenSubKey(KeysPath))
            {
                // The key does not exist in a fresh registry, so null becomes an empty array to
                // keep the comparison valid.
                return keys == null ? new string[0] : keys.GetValueNames();
            }
        }

        /// <summary>
        /// Runs the form on a UI thread of its own, under Xvfb, in a new folder holding no
        /// InstallInfo.xml, and gives that folder.
        /// </summary>
        private static string RunForm(Action<FormMain> use)
        {
            // CreateDirectory makes the unique folder and both nested folders in one call; the
            // full path of the innermost one is returned.
            string work = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "licensing-" + Guid.NewGuid().ToString("N"), "a", "b")).FullName;
            // XvfbDisplay.Run makes this folder current, and asserts that the job ended within a
            // minute and threw nothing.
            XvfbDisplay.Run(work, () =>
            {
                // The form is built and disposed on the UI thread.
                using (FormMain form = new FormMain())
                {
                    use(form);
                }
            });
            // Given back so callers can read LicenseManager.log from it.
            return work;
        }
    }
}
