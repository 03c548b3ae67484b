namespace DashboardApplication.DataConnection.ViewModel.Odbc
{
    using System.Windows;
    using DashboardApplication.CustomControls;
    using DashboardApplication.DataConnection.Model;
    using DashboardApplication.Localization;
    using Microsoft.Win32;
    using Syncfusion.Dashboard.Base.Data;
    using Syncfusion.Dashboard.Base.Data.Connection;

    /// <summary>
    /// The ODBC connection to a Microsoft Access file, local or taken from a cloud link.
    /// </summary>
    public class OdbcMSAccessUserControlViewModel : ConnectionParameter
    {
        public OdbcMSAccessUserControlViewModel()
        {
            this.IsLocal = true;
        }

        /// <summary>
        /// The ODBC connection string of the file; a cloud file is fetched to a local path first.
        /// </summary>
        public override string ConnectionString
        {
            get
            {
                if (this.IsCloud && string.IsNullOrEmpty(this.FilePath))
                {
                    ConnectionParameters cloudParameters = new ConnectionParameters
                    {
                        CloudType = this.CloudType,
                        CloudLink = this.CloudLink,
                        CloudUserName = this.CloudUserName,
                        CloudPassword = this.CloudPassword
                    };
                    this.FilePath = ConnectionModel.GetFilePathForCloudData(cloudParameters);
                }

                if (!string.IsNullOrEmpty(this.Password))
                {
                    return "Driver={" + this.DriverName + "};Dbq=" + this.FilePath + ";UId=Admin;Pwd=" + this.Password + ";";
                }

                return string.IsNullOrEmpty(this.FilePath) ? string.Empty : "Driver={" + this.DriverName + "};Dbq=" + this.FilePath + ";";
            }
        }

        /// <summary>
        /// A connection needs a file, or for a cloud file its service and a valid link.
        /// </summary>
        public override bool IsInvalidConnectionString(bool isTestConnection)
        {
            if (!string.IsNullOrEmpty(this.FilePath))
            {
                return false;
            }

            string message = !this.IsCloud ? ResourceWrapper.FilePathShouldNotEmpty : string.IsNullOrEmpty(this.CloudType) ? ResourceWrapper.SelectCloudTypeAlertMessage : ResourceWrapper.ValidCloudUrlAlertMessage;
            AlertBox.Show(message, ResourceWrapper.DataConnectionHeaderTextDashboard, MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK, MessageBoxOptions.None);
            return true;
        }

        /// <summary>
        /// Takes the file of a data source name (its DBQ value).
        /// </summary>
        public override void SetPropertiesFromDnsInfo(RegistryKey reg)
        {
            this.ResetViewModel();
            if (reg != null && reg.GetValue("DBQ") != null)
            {
                this.FilePath = reg.GetValue("DBQ").ToString();
            }
        }

        public void ResetViewModel()
        {
            this.FilePath = string.Empty;
        }
    }
}
