namespace DashboardApplication.DataConnection.ViewModel
{
    using System.IO;
    using System.Windows;
    using DashboardApplication.ViewModel;
    using Syncfusion.Dashboard.Base.Data;
    using Syncfusion.Dashboard.Base.Data.Json;
    using Syncfusion.Dashboard.Base.Engine;

    /// <summary>
    /// Stores the data of a web data source again once a dashboard parameter changed its address.
    /// </summary>
    internal static class DynamicParameter
    {
        /// <summary>
        /// Loads the refreshed JSON tables of the engine into its SQLite store, every table into
        /// the same file, and returns the engine reading that store.
        /// </summary>
        /// <param name="dataEngine">The engine of the web data source, holding its refreshed tables.</param>
        /// <returns>The same engine.</returns>
        internal static RelationalEngine MoveToSQLite(RelationalEngine dataEngine)
        {
            MainWindowViewModel mainWindowViewModel = ((MainWindow)Application.Current.MainWindow).ViewModel;
            foreach (SchemaInfo schemaInfo in JsonDataInfo.GetTableSchemaInfoCollection(dataEngine.JsonDataInfo.ResultantJsonTables))
            {
                string fileName = null;
                if (!string.IsNullOrEmpty(dataEngine.InternalConnectionString))
                {
                    fileName = dataEngine.InternalConnectionString.Replace("Data Source=", string.Empty).Replace(";Version=3;New=False;Compress=True;", string.Empty);
                    fileName = File.Exists(fileName) ? Path.GetFileNameWithoutExtension(fileName) : null;
                }

                dataEngine.InternalConnectionString = mainWindowViewModel.MoveToSQLite(dataEngine.ConnectionString, null, schemaInfo, dataEngine.ConnectionType, fileName, dataEngine.JsonDataInfo, false, null, true, ',');
            }

            return dataEngine;
        }
    }
}
