/*
 * A Windows Forms tool that lists, adds, removes and copies product unlock keys kept by a
 * LicenseManager, and shows diagnostic text for the selected key. FormMain fills the list box and
 * the shared values array through RefreshKeys. The add and remove paths change keys through
 * LicenseManager, load InstallInfo.xml, then run InstallInfoGenerator.exe with "false reinstall"
 * and wait for it before refreshing the list. Failures are shown through DisplayException and
 * recorded both through Logger and in LicenseManager.log, resolved against the current directory.
 * InputForm is a small modal dialog that supplies the typed key.
 */
using System;
using System.Windows.Forms;
using System.IO;
using Microsoft.Win32;
using System.Diagnostics;
using System.Text.RegularExpressions;
using System.Xml;

namespace Syncfusion.Licensing
{
	/// <summary>
	/// Summary description for FormMain.
	/// </summary>
	public class FormMain : System.Windows.Forms.Form
	{
		/// <summary>
		/// Placeholder text put into the list when there are no keys;
		/// listVwKeys_SelectedIndexChanged compares against it so that no diagnostics are requested
		/// for it.
		/// </summary>
		private static string NoKeysFound="No product unlock keys were located";
		/// <summary>
		/// One LicenseManager instance is shared by every handler on the form.
		/// </summary>
		private LicenseManager licenseManager = new LicenseManager();

		internal static void DisplayMessage(string message)
		{
			// The one-argument overload uses the Asterisk icon.
			DisplayMessage(message, MessageBoxIcon.Asterisk);
		}
		internal static void DisplayMessage(string message, MessageBoxIcon icon)
		{
			// AppTitle stays empty until the constructor copies the form caption into it, so a
			// message shown before that has a blank title.
			MessageBox.Show(null, message, AppTitle,
				MessageBoxButtons.OK, icon);
		}

		internal static void DisplayException(Exception ex)
		{
			string displayMessage = string.Empty;
				
			// Only ApplicationException and its subclasses have their message shown; every other
			// exception type gets the generic text below.
			if(ex is ApplicationException)
			{
				displayMessage = string.Format("Error: {0}", ex.Message);
			}
			else
			{
				displayMessage = "An unknown error occured when performing the requested operation";
			}
	
			MessageBox.Show(null, displayMessage, AppTitle,
				MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		/// <summary>
		/// Handles exceptions that escape UI-thread event handlers; it shows a fixed message and
		/// writes nothing to the log.
		/// </summary>
		private static void Application_ThreadException(object sender,
			System.Threading.ThreadExceptionEventArgs e)
		{
			DisplayMessage("An error occured when performing the requested operation",
				MessageBoxIcon.Error);
		}

		public FormMain()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			
			// try/catch block added for UI-199
			try
			{
				// This must come after InitializeComponent, because the caption is set there.
				AppTitle = this.Text;
				// If RefreshKeys throws, Logger.FileDelete is skipped and the catch below runs
				// instead.
				RefreshKeys();
				// Deletes log file if exists
				Logger.FileDelete();
			}
			catch(Exception ex)
			{
				DisplayException(ex);
				// The constructor does not close the form itself; FormMain_Load checks this flag
				// and closes it once it loads.
				toClose = true;
				// Log the data
				if(File.Exists("LicenseManager.log"))
				{
					// The log is appended to if it exists and created otherwise; each entry ends
					// with a row of 65 asterisks as a separator.
					File.AppendAllText("LicenseManager.log", "\r\n\r\nDate Time : " + System.DateTime.Now.ToString() + "\r\n\r\nError Details : " + ex.Message.ToString() + "\r\n\r\n" + new string('*' , 65));
				}
				else
				{
					File.WriteAllText("LicenseManager.log", "Date Time : " + System.DateTime.Now.ToString() + "\r\n\r\nError Details : " + ex.Message.ToString() + "\r\n\r\n" + new string('*' , 65));
				}
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
			this.btnCopyKeys = new System.Windows.Forms.Button();
			this.btnAdd = new System.Windows.Forms.Button();
			this.btnRemove = new System.Windows.Forms.Button();
			this.txtDetails = new System.Windows.Forms.TextBox();
			this.listVwKeys = new System.Windows.Forms.ListBox();
			this.statusStrip1 = new System.Windows.Forms.StatusStrip();
			this.toolStripProgressBar1 = new System.Windows.Forms.ToolStripProgressBar();
			this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.statusStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnCopyKeys
			// 
			this.btnCopyKeys.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCopyKeys.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnCopyKeys.Location = new System.Drawing.Point(270, 16);
			this.btnCopyKeys.Name = "btnCopyKeys";
			this.btnCopyKeys.Size = new System.Drawing.Size(128, 32);
			this.btnCopyKeys.TabIndex = 1;
			this.btnCopyKeys.Text = "&Copy Keys";
			this.btnCopyKeys.Click += new System.EventHandler(this.btnCopyKeys_Click);
			// 
			// btnAdd
			// 
			this.btnAdd.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnAdd.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnAdd.Location = new System.Drawing.Point(270, 64);
			this.btnAdd.Name = "btnAdd";
			this.btnAdd.Size = new System.Drawing.Size(128, 32);
			this.btnAdd.TabIndex = 2;
			this.btnAdd.Text = "&Add Key";
			this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
			// 
			// btnRemove
			// 
			this.btnRemove.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnRemove.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnRemove.Location = new System.Drawing.Point(270, 112);
			this.btnRemove.Name = "btnRemove";
			this.btnRemove.Size = new System.Drawing.Size(128, 32);
			this.btnRemove.TabIndex = 3;
			this.btnRemove.Text = "&Remove Key";
			this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
			// 
			// txtDetails
			// 
			this.txtDetails.Anchor = ((System.Windows.Forms.AnchorStyles) ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.txtDetails.BackColor = System.Drawing.SystemColors.Info;
			this.txtDetails.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtDetails.Location = new System.Drawing.Point(16, 168);
			this.txtDetails.Multiline = true;
			this.txtDetails.Name = "txtDetails";
			this.txtDetails.ReadOnly = true;
			this.txtDetails.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtDetails.Size = new System.Drawing.Size(384, 176);
			this.txtDetails.TabIndex = 4;
			this.txtDetails.TextChanged += new System.EventHandler(this.txtDetails_TextChanged);
			// 
			// listVwKeys
			// 
			this.listVwKeys.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.listVwKeys.Location = new System.Drawing.Point(16, 16);
			this.listVwKeys.Name = "listVwKeys";
			this.listVwKeys.Size = new System.Drawing.Size(240, 121);
			this.listVwKeys.TabIndex = 5;
			this.listVwKeys.SelectedIndexChanged += new System.EventHandler(this.listVwKeys_SelectedIndexChanged);
			this.listVwKeys.KeyUp += new System.Windows.Forms.KeyEventHandler(this.listVwKeys_KeyDelete);
			// 
			// statusStrip1
			// 
			this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripProgressBar1,
            this.toolStripStatusLabel1});
			this.statusStrip1.Location = new System.Drawing.Point(0, 336);
			this.statusStrip1.Name = "statusStrip1";
			this.statusStrip1.Size = new System.Drawing.Size(416, 22);
			this.statusStrip1.TabIndex = 6;
			this.statusStrip1.Text = "statusStrip1";
			// 
			// toolStripProgressBar1
			// 
			this.toolStripProgressBar1.Name = "toolStripProgressBar1";
			this.toolStripProgressBar1.Size = new System.Drawing.Size(83, 13);
			this.toolStripProgressBar1.Visible = false;
			// 
			// toolStripStatusLabel1
			// 
			this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
			this.toolStripStatusLabel1.Size = new System.Drawing.Size(0, 17);
			// 
			// timer1
			// 
			this.timer1.Interval = 5000;
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// FormMain
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(416, 358);
			this.Controls.Add(this.statusStrip1);
			this.Controls.Add(this.listVwKeys);
			this.Controls.Add(this.txtDetails);
			this.Controls.Add(this.btnRemove);
			this.Controls.Add(this.btnAdd);
			this.Controls.Add(this.btnCopyKeys);
			this.Icon = ((System.Drawing.Icon) (resources.GetObject("App")));
			this.Name = "FormMain";
			this.Text = "Syncfusion Dashboard Platform SDK License Manager";
			this.Load += new System.EventHandler(this.FormMain_Load);
			this.statusStrip1.ResumeLayout(false);
			this.statusStrip1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			// The handler is registered before Application.Run, so it covers exceptions raised
			// from the form's event handlers.
			Application.ThreadException +=
				new System.Threading.ThreadExceptionEventHandler(Application_ThreadException);
			Application.Run(new FormMain());
		}

		private void btnCopyKeys_Click(object sender, System.EventArgs e)
		{
            try
            {
                // values is filled by RefreshKeys and is null when GetAllKeys returned null.
                if (values == null)
                {
                    return;
                }
                int i = 0;
                // Only the first key is checked for the "@" prefix and "=" suffix; if it passes,
                // every key is copied. For example, {"@A=", "@B="} becomes "@A=\r\n@B=\r\n".
                if (values[i].Trim().StartsWith("@") && values[i].Trim().EndsWith("="))
                {
                    string s1 = string.Empty;
                    foreach (string s in values)
                    {
                        s1 += s;
                        s1 += "\r\n";
                    }
                    // Clipboard access needs a single-threaded apartment, which Main provides
                    // through STAThread.
                    Clipboard.SetDataObject(s1);

                    toolStripStatusLabel1.Text = "Keys Copied.";

                }
                else
                {
                    toolStripStatusLabel1.Text = "No keys Found.";
                }
            }
            catch (Exception ex)
            {
                DisplayException(ex);
                // This log entry carries no stack trace, unlike the ones in the add and remove
                // handlers.
                Logger.LogWriter(Logger.LogMessageFormat("Copying Product key", "Copy Key"));

                // Log the data
                if (File.Exists("LicenseManager.log"))
                {
                    File.AppendAllText("LicenseManager.log", "\r\n\r\nDate Time : " + System.DateTime.Now.ToString() + "\r\n\r\nError Details : " + ex.Message.ToString() + "\r\n\r\n" + new string('*', 65));
                }
                else
                {
                    File.WriteAllText("LicenseManager.log", "Date Time : " + System.DateTime.Now.ToString() + "\r\n\r\nError Details : " + ex.Message.ToString() + "\r\n\r\n" + new string('*', 65));
                }
            }
		}

		private void listVwKeys_KeyDelete(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Only the Delete key acts here, and unlike btnRemove_Click it asks for no
			// confirmation.
			if(e.KeyCode == Keys.Delete)
			{
                // Saved so that the catch block can restore the working directory if a failure
                // happens after it was changed.
                string currentPath = Environment.CurrentDirectory;
				try
				{
					// Exactly one selected item is required; otherwise nothing happens.
					if(listVwKeys.SelectedItems.Count != 1)
					{
						return;
					}
					string value = listVwKeys.SelectedItems[0].ToString();

					licenseManager.RemoveKey(value);
					//Ittv2.0 SP1  bug 11286 :Added a seperate log for product key removing.
					Logger.LogWriter(Logger.LogMessageFormat("Remove Synfusion Dashboard Platform SDK product Key : "+ value + " from Registry", "Remove existing Product Key"));

					// A relative path, so it resolves against the current working directory.
					// Loading it here means a missing or malformed file throws before the
					// generator is started.
					String sXMLfile = "..\\..\\Utilities\\InstallInfoGenerator\\InstallInfo.xml";
					XmlDocument doc = new XmlDocument();
					// With no resolver, external DTDs and entities referenced by the file are not
					// fetched.
					doc.XmlResolver = null;
					doc.Load(sXMLfile);

					Process p = new Process();
					p.StartInfo.FileName = "..\\..\\Utilities\\InstallInfoGenerator\\InstallInfoGenerator.exe";
					p.StartInfo.Arguments = "false reinstall" ;
					p.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
					p.StartInfo.UseShellExecute = false;
					p.StartInfo.CreateNoWindow = true; 
                    // The generator inherits this process's current directory because no
                    // WorkingDirectory is set, so switching it here makes the generator run from
                    // its own folder.
                    Environment.CurrentDirectory = Path.GetDirectoryName(p.StartInfo.FileName);
					p.Start();
					// This blocks the UI thread until the generator exits, so RefreshKeys below
					// runs only after it has finished.
					p.WaitForExit();

					RefreshKeys();
					toolStripStatusLabel1.Text = "Key Removed.";
					// On success the directory is set to the executable's folder, not back to the
					// saved currentPath.
					Environment.CurrentDirectory = Path.GetDirectoryName(Application.ExecutablePath);
				}
                catch (Exception ex)
                {
                    DisplayException(ex);
                    Environment.CurrentDirectory = currentPath;
                    Logger.LogWriter(Logger.LogMessageFormat("Remove Synfusion Dashboard Platform SDK product Key from Registry", ex.StackTrace, "Remove existing Product Key"));

                    // Log the data
                    if (File.Exists("LicenseManager.log"))
                    {
                        File.AppendAllText("LicenseManager.log", "\r\n\r\nDate Time : " + System.DateTime.Now.ToString() + "\r\n\r\nError Details : " + ex.Message.ToString() + "\r\n\r\n" + new string('*', 65));
                    }
                    else
                    {
                        File.WriteAllText("LicenseManager.log", "Date Time : " + System.DateTime.Now.ToString() + "\r\n\r\nError Details : " + ex.Message.ToString() + "\r\n\r\n" + new string('*', 65));
                    }
                }
			}
		}

		private void listVwKeys_SelectedIndexChanged(object sender, System.EventArgs e)
		{
            string currentPath = Environment.CurrentDirectory;
			try
			{
				
				// RefreshKeys sets SelectedIndex to 0, which raises this event, so the first key's
				// details appear after every refresh.
				if(listVwKeys.SelectedItems.Count < 1)
				{
					return;
				}
				string control = listVwKeys.SelectedItems[0].ToString();

				// For the placeholder entry the details box keeps whatever text it had before.
				if(control == null || control == NoKeysFound || control == "")
				{
					return;
				}

				string details = "Unlock Key - " + control;
				// The diagnostic text is appended directly after the "Unlock Key - " prefix and
				// the key, with no separator.
				txtDetails.Text = details + licenseManager.GetKeyDiagnosticInformation(control);

			}
            catch (Exception ex)
            {
                DisplayException(ex);
                Environment.CurrentDirectory =  currentPath;
               // iasys11556:Added a seperate log iteam for display a product Key information.
                Logger.LogWriter(Logger.LogMessageFormat("View key Information", ex.StackTrace, "View Product Key information"));

                // Log the data
                if (File.Exists("LicenseManager.log"))
                {
                    File.AppendAllText("LicenseManager.log", "\r\n\r\nDate Time : " + System.DateTime.Now.ToString() + "\r\n\r\nError Details : " + ex.Message.ToString() + "\r\n\r\n" + new string('*', 65));
                }
                else
                {
                    File.WriteAllText("LicenseManager.log", "Date Time : " + System.DateTime.Now.ToString() + "\r\n\r\nError Details : " + ex.Message.ToString() + "\r\n\r\n" + new string('*', 65));
                }
            }
		}

		private void btnAdd_Click(object sender, System.EventArgs e)
		{
            string currentPath = Environment.CurrentDirectory;
			// Set to true when the trimmed input equals a registered key that has also been
			// trimmed.
			bool keydupcheck=false;
			
			try
			{
				InputForm inputform = new InputForm();
				inputform.Icon = this.Icon;
				inputform.Text = this.Text;
				// Any result other than OK, such as closing the dialog, cancels without a message.
				if (inputform.ShowDialog() != DialogResult.OK)
				{
					return;
				}

				//if duplicateKeyCheck is true then key is already Registered
				//check duplicate Keys 
				string key = inputform.Key.Trim();
				// Input that is only whitespace trims to empty and is rejected here.
				if(key.Length == 0)
				{
					MessageBox.Show("Please enter the valid Syncfusion unlock key", "Syncfusion Dashboard Platform SDK License Manager");
					return;
				}

				foreach(string aRegisteredKey in licenseManager.GetAllKeys())
				{
					if(key.Equals(aRegisteredKey.Trim()))
					{
						keydupcheck=true;
						break;
					}
				}
				// Three outcomes: a well-formed new key is registered, a well-formed duplicate is
				// reported, and anything else is rejected. For example, "@abc=" when already
				// registered takes the second branch, and "abc" takes the third.
				if(key.StartsWith("@") && key.EndsWith("=") && !keydupcheck)
				{
					string info = licenseManager.GetKeyDiagnosticInformation(key);

					// A null diagnostic result is treated as an invalid key.
					if(info != null)
					{
						toolStripProgressBar1.Visible=true;
						// Four calls to PerformStep in steps of 25 take the bar from 0 to 100.
						toolStripProgressBar1.Maximum=100;
						toolStripProgressBar1.Style= ProgressBarStyle.Continuous;
						toolStripStatusLabel1.Text="Registering keys...";
						toolStripProgressBar1.Step = 25;
						toolStripProgressBar1.PerformStep();
						this.Cursor= Cursors.AppStarting;
                        // Matches 1–3 digits, any character, 1–2 digits, any character, one digit,
                        // then the rest of the line. For example, "10.2.0.*" contains "*" and is
                        // kept. Only matches containing "*" are kept, and the last one wins; with
                        // none, an empty string is passed to AddKey.
                        string result = @"\d{1,3}.\d{1,2}.\d{1}.*";
						Regex patRes=new Regex(result);
						MatchCollection objMatchesReg=patRes.Matches(info);
						string tempProductVersion = string.Empty;
						foreach(Match objResul in objMatchesReg)
						{
							if(objResul.ToString().Contains("*"))
							{
								tempProductVersion = objResul.ToString();
							}
						}
						licenseManager.AddKey(key, tempProductVersion);
						String sXMLfile = "..\\..\\Utilities\\InstallInfoGenerator\\InstallInfo.xml";
						XmlDocument doc = new XmlDocument();
						doc.XmlResolver = null;
						
						doc.Load(sXMLfile);
						
						toolStripProgressBar1.PerformStep();
						Process p = new Process();
						p.StartInfo.FileName = "..\\..\\Utilities\\InstallInfoGenerator\\InstallInfoGenerator.exe";
						p.StartInfo.Arguments = "false reinstall" ;
						p.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
						p.StartInfo.UseShellExecute = false;
						p.StartInfo.CreateNoWindow = true; 
						// Same directory switch as in the remove paths, so the generator runs from
						// its own folder.
						Environment.CurrentDirectory = Path.GetDirectoryName(p.StartInfo.FileName);
						toolStripProgressBar1.PerformStep();
						p.Start();
						p.WaitForExit();
                        Environment.CurrentDirectory = Path.GetDirectoryName(Application.ExecutablePath);
						Logger.LogWriter(Logger.LogMessageFormat("Add new Synfusion Dashboard Platform SDK product Key : "+ key , "New Product key Added"));
						toolStripProgressBar1.PerformStep();
						this.Cursor= Cursors.Default;
						toolStripStatusLabel1.Text="Done.";
						toolStripProgressBar1.Visible=false;
						RefreshKeys();
					}
					else
					{
						MessageBox.Show("Please enter the valid Syncfusion unlock key","Syncfusion Dashboard Platform SDK License Manager");
						return;
					}
				}
				else if(key.StartsWith("@") && key.EndsWith("=") && keydupcheck!=false)
				{
					MessageBox.Show("Given key is already registered", "Syncfusion Dashboard Platform SDK License Manager");
				}
				else
				{
					MessageBox.Show("Please enter the valid Syncfusion unlock key","Syncfusion Dashboard Platform SDK License Manager");
					return;
				}
			}
			catch(Exception ex)
			{
				DisplayException(ex);
				// The failure may come partway through, so the directory, cursor, status text and
				// progress bar are all reset here.
				Environment.CurrentDirectory = currentPath;
				Logger.LogWriter(Logger.LogMessageFormat("Add new Synfusion Dashboard Platform SDK product Key", ex.StackTrace, "Add new Product Key"));
				this.Cursor= Cursors.Default;
				toolStripStatusLabel1.Text="";
				toolStripProgressBar1.Visible=false;

				// Log the data
				if(File.Exists("LicenseManager.log"))
				{
					File.AppendAllText("LicenseManager.log", "\r\n\r\nDate Time : " + System.DateTime.Now.ToString() + "\r\n\r\nError Details : " + ex.Message.ToString() + "\r\n\r\n" + new string('*' , 65));
				}
				else
				{
					File.WriteAllText("LicenseManager.log", "Date Time : " + System.DateTime.Now.ToString() + "\r\n\r\nError Details : " + ex.Message.ToString() + "\r\n\r\n" + new string('*' , 65));
				}
			}
		}

		private void btnRemove_Click(object sender, System.EventArgs e)
		{
			// The details box text is checked in any letter case. When it contains "unable",
			// removal is refused and "No Keys Found" is shown instead.
			if(!txtDetails.Text.ToLower().Contains("unable"))
			{
				// Button1 ("Yes") is the default button of the confirmation.
				if(MessageBox.Show("Are you sure you want to remove this License key?","Syncfusion Dashboard Platform SDK License Manager", MessageBoxButtons.YesNo,MessageBoxIcon.Question,MessageBoxDefaultButton.Button1) == DialogResult.Yes)
				{
					string currentPath = Environment.CurrentDirectory;
					try
					{
						if(listVwKeys.SelectedItems.Count != 1)
						{
							return;
						}
						string value = listVwKeys.SelectedItems[0].ToString();

						licenseManager.RemoveKey(value);

						String sXMLfile = "..\\..\\Utilities\\InstallInfoGenerator\\InstallInfo.xml";
						XmlDocument doc = new XmlDocument();
						doc.XmlResolver = null;
						doc.Load(sXMLfile);

						Process p = new Process();
						p.StartInfo.FileName = "..\\..\\Utilities\\InstallInfoGenerator\\InstallInfoGenerator.exe";
						p.StartInfo.Arguments = "false reinstall" ;
						p.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
						p.StartInfo.UseShellExecute = false;
						p.StartInfo.CreateNoWindow = true; 
						Environment.CurrentDirectory = Path.GetDirectoryName(p.StartInfo.FileName);
						p.Start();
						p.WaitForExit();

						RefreshKeys();
						toolStripStatusLabel1.Text="Key Removed.";
                        Environment.CurrentDirectory = Path.GetDirectoryName(Application.ExecutablePath);
						// Here the removal is logged only after the generator and refresh succeed,
						// whereas listVwKeys_KeyDelete logs right after RemoveKey.
						Logger.LogWriter(Logger.LogMessageFormat("Remove Synfusion Dashboard Platform SDK product Key : " +value+ " from Registry", "Remove existing Product Key"));
					}
					catch(Exception ex)
					{
						DisplayException(ex);
						Environment.CurrentDirectory = currentPath;
						Logger.LogWriter(Logger.LogMessageFormat("Remove Synfusion Dashboard Platform SDK product Key from Registry", ex.StackTrace, "Remove existing Product Key"));

						// Log the data
						if(File.Exists("LicenseManager.log"))
						{
							File.AppendAllText("LicenseManager.log", "\r\n\r\nDate Time : " + System.DateTime.Now.ToString() + "\r\n\r\nError Details : " + ex.Message.ToString() + "\r\n\r\n" + new string('*' , 65));
						}
						else
						{
							File.WriteAllText("LicenseManager.log", "Date Time : " + System.DateTime.Now.ToString() + "\r\n\r\nError Details : " + ex.Message.ToString() + "\r\n\r\n" + new string('*' , 65));
						}
					}
				}
			}
			else
			{
				MessageBox.Show("No Keys Found","Syncfusion License Manager");
			}
		}

		private void RefreshKeys()
		{
			// Rebuilds the list and the values array from LicenseManager on every call, so the
			// copy handler always sees the latest keys.
			listVwKeys.Items.Clear();
			values = licenseManager.GetAllKeys();
			if(values != null)
			{
				foreach(string value in values)
				{
					listVwKeys.Items.Add(value);
				}
			}
			// With no keys, the placeholder is shown and Copy and Remove are disabled. Otherwise
			// the first entry is selected, which shows its details.
			if(listVwKeys.Items.Count == 0)
			{
				listVwKeys.Items.Add(NoKeysFound);
				btnCopyKeys.Enabled = false;
				btnRemove.Enabled=false;
			}
			else
			{
				btnCopyKeys.Enabled = true;
				btnRemove.Enabled=true;
				listVwKeys.SelectedIndex = 0;
			}
		}

		private void FormMain_Load(object sender, System.EventArgs e)
		{
			// Close() does not return from this method, so the status text and timer below are
			// still set.
			if(toClose)
			{
				this.Close();
			}
			
			toolStripStatusLabel1.Text="Ready";
			// The timer fires every 5000 ms and keeps running, so status messages such as "Key
			// Removed." show for at most about five seconds before reverting to "Ready".
			timer1.Start();
		}

		private void timer1_Tick(object sender, System.EventArgs e)
		{
			toolStripStatusLabel1.Text="Ready";
		}

		private void txtDetails_TextChanged(object sender, System.EventArgs e)
		{
		
		}

		private System.Windows.Forms.Button btnCopyKeys;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button btnRemove;
		private System.Windows.Forms.Button btnAdd;
		private System.Windows.Forms.TextBox txtDetails;
		/// <summary>
		/// Shared between RefreshKeys, which fills it, and btnCopyKeys_Click, which reads it.
		/// </summary>
		private string[] values;
		private System.Windows.Forms.ListBox listVwKeys;
		private System.Windows.Forms.StatusStrip statusStrip1;
		private System.Windows.Forms.ToolStripProgressBar toolStripProgressBar1;
		private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
		private System.Windows.Forms.Timer timer1;
		/// <summary>
		/// Static so that the static display methods can use it as the message box title.
		/// </summary>
		private static string AppTitle = string.Empty; 
		/// <summary>
		/// Set when the constructor fails and read in FormMain_Load.
		/// </summary>
		private bool toClose = false;
	}
	/// <summary>
	/// Summary description for InputForm.
	/// </summary>
	public class InputForm : System.Windows.Forms.Form
	{
		public InputForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
		/// <summary>
		/// Returns the raw text as typed; btnAdd_Click trims it.
		/// </summary>
		public string Key
		{
			get
			{
				return txtKey.Text;
			}
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.btnOk = new System.Windows.Forms.Button();
			this.lbl = new System.Windows.Forms.Label();
			this.txtKey = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// btnOk
			// 
			this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOk.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnOk.Location = new System.Drawing.Point(320, 72);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(88, 32);
			this.btnOk.TabIndex = 1;
			this.btnOk.Text = "&OK";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// lbl
			// 
			this.lbl.Location = new System.Drawing.Point(16, 8);
			this.lbl.Name = "lbl";
			this.lbl.Size = new System.Drawing.Size(392, 24);
			this.lbl.TabIndex = 2;
			this.lbl.Text = "Please enter key information";
			// 
			// txtKey
			// 
			this.txtKey.Location = new System.Drawing.Point(16, 40);
			this.txtKey.Name = "txtKey";
			this.txtKey.Size = new System.Drawing.Size(392, 20);
			this.txtKey.TabIndex = 0;
			this.txtKey.Text = "";
			// 
			// InputForm
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(418, 112);
			this.Controls.Add(this.txtKey);
			this.Controls.Add(this.lbl);
			this.Controls.Add(this.btnOk);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "InputForm";
			this.Text = "InputForm";
			this.ResumeLayout(false);
		}
		#endregion

		private void btnOk_Click(object sender, System.EventArgs e)
		{
			// The button's DialogResult is already OK, and this handler sets it again and closes
			// the dialog, so ShowDialog returns OK.
			DialogResult = DialogResult.OK;
			Close();
		}

		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Label lbl;
		private System.Windows.Forms.TextBox txtKey;
		private System.ComponentModel.Container components;
	}
}
