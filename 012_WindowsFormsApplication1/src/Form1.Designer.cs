namespace WindowsFormsApplication1
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.ServiceProcess;
    using System.Windows.Forms;
#pragma warning disable 1591
    public partial class Form1 : Form
    {
        private void ConfigureSettings()
        {
            if (this.IsServiceInstalled())
            {
                this.installbtn.Visible = false;
                if (this.service.Status == ServiceControllerStatus.Stopped)
                {
                    this.statusLbl.Text = DashboardWindowsServiceInstaller.Properties.Resources.Syncfusion_Dashboard_Service_has_Stopped;
                    this.stopstartBtn.Text = DashboardWindowsServiceInstaller.Properties.Resources.Start;
                }
                else if (this.service.Status == ServiceControllerStatus.Paused)
                {
                    this.statusLbl.Text = DashboardWindowsServiceInstaller.Properties.Resources.Syncfusion_Dashboard_Service_is_Paused;
                    this.stopstartBtn.Text = DashboardWindowsServiceInstaller.Properties.Resources.Start;
                }
                else if (this.service.Status == ServiceControllerStatus.Running)
                {
                    this.stopstartBtn.Text = DashboardWindowsServiceInstaller.Properties.Resources.Stop;
                    this.statusLbl.Text = DashboardWindowsServiceInstaller.Properties.Resources.Syncfusion_Dashboard_Service_is_Running;
                }

                this.stopstartBtn.Visible = true;
                this.restartBtn.Visible = true;
                this.uninstallBtn.Visible = true;
            }
            else
            {
                this.statusLbl.Text = DashboardWindowsServiceInstaller.Properties.Resources.Syncfusion_Dashboard_Service_is_not_installed;
                this.stopstartBtn.Visible = false;
                this.restartBtn.Visible = false;
                this.uninstallBtn.Visible = false;
                this.installbtn.Visible = true;
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Reviewed")]
        private bool IsServiceInstalled()
        {
            try
            {
                this.service = new ServiceController("Syncfusion Dashboard Service");
                return !string.IsNullOrEmpty(this.service.ServiceName);
            }
            catch
            {
                return false;
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Reviewed")]
        private void InstallbtnClick(object sender, EventArgs e)
        {
            try
            {
                System.Configuration.Install.ManagedInstallerClass.InstallHelper(new string[] { "Syncfusion Dashboard Windows Service.exe" });
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, DashboardWindowsServiceInstaller.Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
            }

            this.ConfigureSettings();
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Reviewed")]
        private void UninstallBtn_Click(object sender, EventArgs e)
        {
            try
            {
                System.Configuration.Install.ManagedInstallerClass.InstallHelper(new string[] { "/u", "Syncfusion Dashboard Windows Service.exe" });
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, DashboardWindowsServiceInstaller.Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
            }

            this.ConfigureSettings();
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Reviewed")]
        private void StopstartBtnClick(object sender, EventArgs e)
        {
            try
            {
                if (this.stopstartBtn.Text == DashboardWindowsServiceInstaller.Properties.Resources.Stop)
                {
                    this.stopstartBtn.Text = DashboardWindowsServiceInstaller.Properties.Resources.Start;
                    this.statusLbl.Text = DashboardWindowsServiceInstaller.Properties.Resources.Syncfusion_Dashboard_Service_is_Running;
                    this.service.Stop();
                    this.service.WaitForStatus(ServiceControllerStatus.Stopped);
                }
                else if (this.stopstartBtn.Text == DashboardWindowsServiceInstaller.Properties.Resources.Start)
                {
                    this.stopstartBtn.Text = DashboardWindowsServiceInstaller.Properties.Resources.Stop;
                    this.statusLbl.Text = DashboardWindowsServiceInstaller.Properties.Resources.Syncfusion_Dashboard_Service_has_Stopped;
                    this.service.Start();
                    this.service.WaitForStatus(ServiceControllerStatus.Running);
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, DashboardWindowsServiceInstaller.Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
            }

            this.ConfigureSettings();
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Reviewed")]
        private void RestartBtnClick(object sender, EventArgs e)
        {
            this.statusLbl.Text = DashboardWindowsServiceInstaller.Properties.Resources.Restarting;
            try
            {
                if (this.service.Status == ServiceControllerStatus.Running || this.service.Status == ServiceControllerStatus.Paused)
                {
                    this.service.Stop();
                }

                this.service.WaitForStatus(ServiceControllerStatus.Stopped);
                if (this.service.Status == ServiceControllerStatus.Stopped)
                {
                    this.service.Start();
                }

                this.service.WaitForStatus(ServiceControllerStatus.Running);
                this.statusLbl.Text = DashboardWindowsServiceInstaller.Properties.Resources.Syncfusion_Dashboard_Service_is_Running;
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, DashboardWindowsServiceInstaller.Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
            }

            this.ConfigureSettings();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.statusLbl = new System.Windows.Forms.Label();
            this.restartBtn = new System.Windows.Forms.Button();
            this.stopstartBtn = new System.Windows.Forms.Button();
            this.installbtn = new System.Windows.Forms.Button();
            this.uninstallBtn = new System.Windows.Forms.Button();
            this.SuspendLayout();

            // statusLbl
            this.statusLbl.AutoSize = true;
            this.statusLbl.Location = new System.Drawing.Point(27, 26);
            this.statusLbl.Name = "statusLbl";
            this.statusLbl.Size = new System.Drawing.Size(167, 13);
            this.statusLbl.TabIndex = 0;
            this.statusLbl.Text = DashboardWindowsServiceInstaller.Properties.Resources.Service_Not_Installed;

            // restartBtn
            this.restartBtn.Location = new System.Drawing.Point(56, 64);
            this.restartBtn.Name = "restartBtn";
            this.restartBtn.Size = new System.Drawing.Size(75, 23);
            this.restartBtn.TabIndex = 1;
            this.restartBtn.Text = DashboardWindowsServiceInstaller.Properties.Resources.Restart;
            this.restartBtn.UseVisualStyleBackColor = true;
            this.restartBtn.Click += new System.EventHandler(this.RestartBtnClick);

            // stop_startBtn
            this.stopstartBtn.Location = new System.Drawing.Point(137, 64);
            this.stopstartBtn.Name = "stop_startBtn";
            this.stopstartBtn.Size = new System.Drawing.Size(75, 23);
            this.stopstartBtn.TabIndex = 2;
            this.stopstartBtn.Text = DashboardWindowsServiceInstaller.Properties.Resources.Stop;
            this.stopstartBtn.UseVisualStyleBackColor = true;
            this.stopstartBtn.Click += new System.EventHandler(this.StopstartBtnClick);

            // installbtn
            this.installbtn.Location = new System.Drawing.Point(217, 64);
            this.installbtn.Name = "installbtn";
            this.installbtn.Size = new System.Drawing.Size(75, 23);
            this.installbtn.TabIndex = 3;
            this.installbtn.Text = DashboardWindowsServiceInstaller.Properties.Resources.Install;
            this.installbtn.UseVisualStyleBackColor = true;
            this.installbtn.Click += new System.EventHandler(this.InstallbtnClick);

            // uninstallBtn
            this.uninstallBtn.Location = new System.Drawing.Point(218, 64);
            this.uninstallBtn.Name = "uninstallBtn";
            this.uninstallBtn.Size = new System.Drawing.Size(75, 23);
            this.uninstallBtn.TabIndex = 4;
            this.uninstallBtn.Text = DashboardWindowsServiceInstaller.Properties.Resources.Uninstall;
            this.uninstallBtn.UseVisualStyleBackColor = true;
            this.uninstallBtn.Click += new System.EventHandler(this.UninstallBtn_Click);

            // Form1
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
           
            this.ClientSize = new System.Drawing.Size(304, 99);
            this.Controls.Add(this.uninstallBtn);
            this.Controls.Add(this.installbtn);
            this.Controls.Add(this.stopstartBtn);
            this.Controls.Add(this.restartBtn);
            this.Controls.Add(this.statusLbl);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Form1";
            this.Text = DashboardWindowsServiceInstaller.Properties.Resources.Dashboard_Service_Installer;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
#pragma warning restore 1591
        #endregion

        private System.ComponentModel.IContainer components;
        private Label statusLbl;
        private Button restartBtn;
        private Button stopstartBtn;
        private Button installbtn;
        private Button uninstallBtn;
        private ServiceController service;
    }
}
