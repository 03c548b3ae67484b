/*
 * Loads the data sources stored in a serialized stream into the dashboard, as part of the
 * MainWindow class. The stream is deserialized into a DataSourceCollection. A file path the user
 * chose after an earlier missing-file error is patched into the matching source. During an import,
 * each source that is already present is either kept as a renamed copy or replaced by the existing
 * relational engine, and the remaining sources go to LoadDataSources. A missing-file error stores
 * the newly chosen path in FailedFilePath and _failedConnectionString, where it takes effect only
 * on the next call to this method.
 */
using DashboardApplication.CustomControls;
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Xml.Serialization;
using System.Windows.Input;
using System.Globalization;
using System.Collections.Generic;
using System.Windows.Controls.Primitives;
using System.Threading.Tasks;
using Syncfusion.Dashboard.Base.Engine;
using DashboardApplication.ViewModel;
using Syncfusion.Dashboard.Base.Serialization;
using DashboardApplication.Modules;
using DashboardApplication.Localization;
namespace DashboardApplication
{
    #region MainWindow class
    /// <summary>
    /// Represents DashboardApplication MainWindow class derived from <see cref="Syncfusion.Windows.Shared.ChromelessWindow"/>
    /// </summary>
    public partial class MainWindow : Syncfusion.Windows.Shared.ChromelessWindow, IDisposable
    {
        #region Methods

        /// <summary>
        /// Connection string the failing source had when a FileNotFoundException was handled, saved
        /// alongside FailedFilePath so the next load patches that same source. It stays null after
        /// a DirectoryNotFoundException, so the first source is patched instead.
        /// </summary>
        private string _failedConnectionString;

        /// <summary>
        /// To Load data source from Sydx file
        /// </summary>
        public void LoadDataSourceFromSydx(Stream xmlFile, DashboardSettings dashboardSettings, System.Threading.CancellationToken token)
        {
            // A null stream does nothing: no dialog, no log and no load.
            if (xmlFile != null)
            {
                DataSourceCollection dataSources;
                DataSourceCollection xmlElementObj = new DataSourceCollection();
                // Deserialization runs outside the try block, so an exception raised while reading
                // the stream reaches the caller instead of the handlers below.
                xmlElementObj = xmlMultipleDataSerializer.Deserialize(xmlFile) as DataSourceCollection;
                dataSources = xmlElementObj;
                if (xmlFile != null)
                {
                    try
                    {
                        // FailedFilePath holds the location the user chose after an earlier
                        // missing-file error. It is applied to the source that failed, or to the
                        // first source when that is unknown, and then cleared, so later loads use
                        // their stored paths again.
                        if (!string.IsNullOrEmpty(FailedFilePath) && dataSources.Count > 0)
                        {
                            // Picks the source whose connection string equals the saved one; for
                            // example, with two sources where the second holds the saved string,
                            // the second is chosen. If nothing matches or no string was saved,
                            // dataSources[0] is used.
                            DataSource failedSource = dataSources.Cast<DataSource>().FirstOrDefault(d => _failedConnectionString != null && d.ConnectionProperties.ConnectionString == _failedConnectionString) ?? dataSources[0];
                            // The whole connection string is replaced by "FilePath = " plus the
                            // chosen path, formatted with the invariant culture, so any other
                            // settings in the old string are dropped.
                            failedSource.ConnectionProperties.ConnectionString = string.Format(CultureInfo.InvariantCulture, "FilePath = {0}", FailedFilePath);
                            FailedFilePath = null;
                            _failedConnectionString = null;
                        }
                        if (isImportDashboard)
                        {
                            // The index advances only when a source stays in the collection; when
                            // one is removed, the next source moves into the same index, so count
                            // is left unchanged.
                            for (int count = 0; count < dataSources.Count;)
                            {
                                DataSource dataSource = dataSources[count];
                                // When CheckDatasourcePresent reports a match, the user decides
                                // between reusing the existing source (Yes) and importing a
                                // renamed copy (No).
                                if (CheckDatasourcePresent(dataSource))
                                {
                                    if (ViewModel.RelationalDataManagerList == null)
                                    {
                                        ViewModel.RelationalDataManagerList = new Dictionary<string, RelationalEngine>();
                                    }
                                    if (ViewModel.RelationalDashboardReportList == null)
                                    {
                                        ViewModel.RelationalDashboardReportList = new Dictionary<string, DashboardReport>();
                                    }
                                    // Looked up by the original name before any rename. When no
                                    // key matches, FirstOrDefault returns a default pair whose
                                    // Value is null, and the Yes branch then skips registering an
                                    // engine.
                                    RelationalConnectionProperties relationalProperties = DataConnection.ViewModel.DataSourceWizardViewModel.RdbDictionary.FirstOrDefault(j => j.Key.Equals(dataSource.Name)).Value;
                                    if (AlertBox.Show(dataSource.Name + " " + ResourceWrapper.DuplicateDataSourceConfirmation,
                                 MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.None, MessageBoxOptions.None) == MessageBoxResult.No)
                                    {
                                        // The original name is kept so _dataSourceNamesList maps
                                        // it to the final name. When no rename happens, the name
                                        // maps to itself.
                                        string datasourcename = dataSource.Name;
                                        if (DataConnection.ViewModel.DataSourceWizardViewModel.RdbDictionary != null && DataConnection.ViewModel.DataSourceWizardViewModel.RdbDictionary.Keys.Contains(dataSource.Name))
                                        {
                                            dataSource.Name = ViewModel.UpdateDuplicateDataSourceName(dataSource.Name, ResourceWrapper.DataSourceImportedText);
                                            // A new Id is given only when an existing relational
                                            // entry already uses this Id, so the renamed copy does
                                            // not collide with it.
                                            if (DataConnection.ViewModel.DataSourceWizardViewModel.RdbDictionary.Values.Any(j => j.DataSourceId == dataSource.Id))
                                            {
                                                dataSource.Id = Guid.NewGuid();
                                            }
                                        }
                                        _dataSourceNamesList.Add(datasourcename, dataSource.Name);
                                        count++;
                                    }
                                    else
                                    {
                                        if (relationalProperties != null)
                                        {
                                            // Dispatcher.Invoke runs the widget renaming on the UI
                                            // thread at Background priority and blocks until it
                                            // finishes, before the reports are loaded.
                                            System.Windows.Application.Current.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Background,
                                              new Action(() => {
                                                  NamingChangeforWidgets(dataSource, dashboardSettings);
                                              }));
                                            // One LoadRelationalReport call runs per relational
                                            // report, using the existing schema details.
                                            // Parallel.ForEach returns only after all of them
                                            // complete.
                                            System.Threading.Tasks.Parallel.ForEach(dataSource.ConnectionProperties.RelationalReports, item =>
                                            {
                                                LoadRelationalReport(dataSource, relationalProperties.SchemaDetails, item);
                                            });
                                            // Removing the old key before Add replaces the
                                            // registered engine; Add alone would throw for a name
                                            // that is already present.
                                            if (ViewModel.RelationalDataManagerList.Keys.Contains(dataSource.Name))
                                            {
                                                ViewModel.RelationalDataManagerList.Remove(dataSource.Name);
                                            }
                                            ViewModel.RelationalDataManagerList.Add(dataSource.Name, relationalProperties.DataEngine);
                                        }
                                        // The reused source is dropped from the collection so
                                        // LoadDataSources does not load it a second time.
                                        dataSources.Remove(dataSource);
                                    }
                                }
                                else
                                {
                                    // A source not already present gets the same rename and Id
                                    // handling as the No branch, but without asking the user.
                                    string datasourcename = dataSource.Name;
                                    if (DataConnection.ViewModel.DataSourceWizardViewModel.RdbDictionary != null && DataConnection.ViewModel.DataSourceWizardViewModel.RdbDictionary.Keys.Contains(dataSource.Name))
                                    {
                                        dataSource.Name = ViewModel.UpdateDuplicateDataSourceName(dataSource.Name, ResourceWrapper.DataSourceImportedText);
                                        if (DataConnection.ViewModel.DataSourceWizardViewModel.RdbDictionary.Values.Any(j => j.DataSourceId == dataSource.Id))
                                        {
                                            dataSource.Id = Guid.NewGuid();
                                        }
                                    }
                                    _dataSourceNamesList.Add(datasourcename, dataSource.Name);
                                    count++;
                                }
                                // User filter names are updated for every source visited,
                                // including sources just removed from the collection.
                                if (UserFilters != null && dataSource.UserFilters != null)
                                    ViewModel.UpdateUserFilterName(UserFilters, dataSource.UserFilters);
                            }
                            // After the loop, only the sources still in the collection (renamed or
                            // new) have their widget names updated, again on the UI thread.
                            System.Windows.Application.Current.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Background,
                                                         new Action(() => {
                                                             foreach (var dataSource in dataSources)
                                                             {
                                                                 NamingChangeforWidgets(dataSource, dashboardSettings);
                                                             }
                                                         }));
                        }
                        // Runs for both imports and normal loads, with whatever sources remain
                        // after the import handling.
                        LoadDataSources(dataSources, true, false, null, token);
                    }
                    catch (DirectoryNotFoundException ex)
                    {
                        // The dialog shows the first source's connection string.
                        // _failedConnectionString is not set here, so the next load patches the
                        // first source.
                        xmlFile.Close();
                        ExceptionLog.WriteExceptionLog(ex);
                        CustomControls.CustomAlertBox alert = new CustomControls.CustomAlertBox
                        {
                            Message = ex.Message,
                            OldFilePath = dataSources[0].ConnectionProperties.ConnectionString,
                            Owner = this
                        };
                        // The chosen path is saved only when the dialog returns true. Nothing
                        // reloads here, so a later call to this method applies it.
                        if ((bool)alert.ShowDialog())
                        {
                            FailedFilePath = alert.FilePath;
                        }
                    }
                    catch (FileNotFoundException ex)
                    {
                        ExceptionLog.WriteExceptionLog(ex);
                        xmlFile.Close();
                        // Finds the source whose connection string contains the missing file's
                        // name, ignoring case; for example, FileName "sales.xlsx" matches
                        // "FilePath = sales.xlsx". Otherwise the first source is used.
                        DataSource failedSource = dataSources.Cast<DataSource>().FirstOrDefault(d => !string.IsNullOrEmpty(ex.FileName) && d.ConnectionProperties.ConnectionString != null && d.ConnectionProperties.ConnectionString.IndexOf(ex.FileName, StringComparison.OrdinalIgnoreCase) >= 0) ?? dataSources[0];
                        CustomControls.CustomAlertBox alert = new CustomControls.CustomAlertBox
                        {
                            Message = ex.Message,
                            OldFilePath = failedSource.ConnectionProperties.ConnectionString,
                            Owner = this
                        };
                        if ((bool)alert.ShowDialog())
                        {
                            // Saves the connection string as it is before the change, so the
                            // lookup on the next load finds this same source.
                            _failedConnectionString = failedSource.ConnectionProperties.ConnectionString;
                            FailedFilePath = alert.FilePath;
                        }
                    }
                    catch (System.Threading.ThreadAbortException)
                    {
                        // An aborted thread closes both the dashboard stream and this stream
                        // without logging or a message; the runtime raises the abort again when
                        // this handler ends.
                        _dashboardFileStream.Close();
                        xmlFile.Close();
                    }
                    catch (Exception e)
                    {
                        // Any other failure is shown to the user, logged, and the stream is
                        // closed.
                        AlertBox.Show(e, GetExceptionMessage(e), MessageBoxImage.Error);
                        ExceptionLog.WriteExceptionLog(e);
                        xmlFile.Close();
                    }
                }
            }
        }
    }
        #endregion

    #endregion
}
