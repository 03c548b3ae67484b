namespace DashboardApplication.DataConnection
{
    using System.IO;
    using System.Windows;
    using System.Windows.Forms;
    using DashboardApplication.CustomControls;
    using DashboardApplication.DataConnection.ViewModel;
    using DashboardApplication.Localization;

    /// <summary>
    /// Checks the names under which the web data connectors' metadata adds data sources.
    /// </summary>
    public class MetaDataXmlManager
    {
        /// <summary>
        /// Checks that a data source can be added under the name: it is not empty, can name a file
        /// and is not taken by another data source; the user is told what is wrong otherwise.
        /// </summary>
        /// <param name="dataSourceName">The name of the data source to add.</param>
        /// <returns>OK when the name can be used, Cancel otherwise.</returns>
        public DialogResult ValidateDataSourceName(string dataSourceName)
        {
            string message = null;
            if (string.IsNullOrEmpty(dataSourceName) || string.IsNullOrEmpty(dataSourceName.Replace(" ", string.Empty)))
            {
                message = ResourceWrapper.ViewsDataDesignActionAlertMessageDataSourceEmpty;
            }
            else if (dataSourceName.IndexOfAny(Path.GetInvalidFileNameChars()) != -1)
            {
                message = ResourceWrapper.DataSourceNameRestriction + "\n" + @"\ / : * ? < > | " + '\"';
            }
            else if (DataSourceWizardViewModel.RdbDictionary.ContainsKey(dataSourceName))
            {
                message = ResourceWrapper.DataSourceAlreadyExists;
            }

            if (message == null)
            {
                return DialogResult.OK;
            }

            System.Windows.Application.Current.Dispatcher.Invoke(() => AlertBox.Show(message, ResourceWrapper.DataConnectionHeaderTextDashboardDesigner, MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.OK));
            return DialogResult.Cancel;
        }
    }
}
