/*
 * Holds the designer's shared XML serializers, its chained dependency properties, the rule for how
 * much data a control fetches, teardown, a key-state helper and the publish flow, plus a plain
 * record type for a removed tile. Setting CurrentDashboardReport assigns that report's
 * DesignPanel. The DesignPanel callback shows the panel, binds its selection to the main window's
 * controls container and assigns DesignCanvas. The DesignCanvas callback then sets the canvas
 * layout and hooks its Drop handler. Dispose clears connection, stream, event, tab, binding and
 * command-manager state, and PublishSelectedDashboard picks a log-on dialog, a publish window or
 * an alert from the log-on check.
 */
namespace DashboardApplication
{
    #region Using Directives

    using CefSharp;
    using CefSharp.Wpf;
    using DashboardApplication.CustomControls;
    using DashboardApplication.DesignLayout;
    using DashboardApplication.Converter;
    using DashboardApplication.Localization;
    using DashboardApplication.Model;
    using DashboardCommandManager = DashboardApplication.Model.DashboardCommandManager;
    using DashboardApplication.Modules.Controls;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using Syncfusion.Dashboard.Base;
    using Syncfusion.Dashboard.Base.Data;
    using Syncfusion.Dashboard.Base.Engine;
    using Syncfusion.Dashboard.Base.Filter;
    using Syncfusion.Dashboard.Base.Report;
    using Syncfusion.Dashboard.Base.Serialization;
    using Syncfusion.Dashboard.Base.Serialization.Dashboard;
    using Syncfusion.DashboardDesigner.Security.Model;
    using Syncfusion.Windows;
    using System;
    using System.Collections.Generic;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Data;
    using System.Data.Common;
    using System.Data.Odbc;
    using System.Diagnostics.CodeAnalysis;
    using System.Drawing;
    using System.IO.Compression;
    using System.Linq;
    using System.Net.Sockets;
    using System.Runtime.InteropServices;
    using System.Runtime.Serialization.Json;
    using System.Security;
    using System.ServiceModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Documents;
    using System.Windows.Media;
    using System.Xml.Serialization;
    using HorizontalAlignment = System.Windows.HorizontalAlignment;
    using Color = System.Windows.Media.Color;
    
    #endregion

    #region Class DeletedControl

    /// <summary>
    /// Plain property bag with no behaviour of its own: a removed tile's label, element, tile
    /// information, row and column spans and report, kept together.
    /// </summary>
    public class DeletedControl
    {
        #region Public Properties

        public LabelSettings Label { get; set; }

        public FrameworkElement FrameworkElement { get; set; }

        public TileInformation TileInfo { get; set; }

        public int RowSpan { get; set; }

        public int ColumnSpan { get; set; }

        public RelationalReport Report { get; set; }

        #endregion
    }

    #endregion Class DeletedControl

    #region Class DashboardDesigner

    public partial class DashboardDesigner : UserControl, IDisposable
    {
        #region "Private Member"

        /// <summary>
        /// Built once when the class is first used and shared by every designer instance, so
        /// serializing a layout never pays the cost of building a serializer again.
        /// </summary>
        internal static readonly XmlSerializer xmlDashboardSerializer =
            new XmlSerializer(typeof(Syncfusion.Dashboard.Base.Serialization.Dashboard.DashboardLayout));

        internal static readonly XmlSerializer xmlSettingsSerializer =
           new XmlSerializer(typeof(SettingsWithTitle));

        internal static readonly XmlSerializer xmlParameterSettingsSerializer =
           new XmlSerializer(typeof(DashboardParameterSettings));

        internal static readonly XmlSerializer xmlFilterSerializer =
           new XmlSerializer(typeof(FilterLayoutSerializer));

        /// <summary>
        /// Static and mutable, so its entries are shared by every designer in the process and stay
        /// until some code removes them; disposing one designer does not clear it.
        /// </summary>
        public static Dictionary<string, List<int>> _addedControlNames = new Dictionary<string, List<int>>();



        /// <summary>
        /// Runs only when a non-null GridCanvas is assigned. Clearing the property to null leaves
        /// whatever canvas held it before untouched.
        /// </summary>
        public static readonly DependencyProperty DesignCanvasProperty =
            DependencyProperty.Register("DesignCanvas", typeof(GridCanvas),
                                        typeof(DashboardDesigner), new PropertyMetadata(null, (obj, args) =>
                                        {
                                            var designer = obj as DashboardDesigner;
                                            if (designer != null && args.NewValue != null)
                                            {
                                                var newCanvas = args.NewValue as GridCanvas;
                                                if (newCanvas != null)
                                                {
                                                    newCanvas.CanvasLayout = CanvasLayout.DesktopGridCanvas;
                                                    // Removing before adding keeps exactly one Drop
                                                    // handler even when the same canvas is assigned more
                                                    // than once.
                                                    newCanvas.Drop -= designer.DesignCanvas_Drop;
                                                    newCanvas.Drop += designer.DesignCanvas_Drop;
                                                }
                                            }
                                        }));

        /// <summary>
        /// Its callback is the middle link of the chain. It receives the panel taken from the
        /// current report and wires it into the main window and the design canvas.
        /// </summary>
        internal static readonly DependencyProperty DesignPanelProperty =
            DependencyProperty.Register("DesignPanel", typeof(DesignPanel),
                                        typeof(DashboardDesigner), new PropertyMetadata(null, (obj, args) =>
                                        {
                                            var designer = obj as DashboardDesigner;
                                            if (designer != null)
                                            {
                                                // Done before any null check on the new value, so
                                                // assigning null also empties the hosting item.
                                                designer.DesignPanelItem.Content = args.NewValue;
                                            }

                                            // The rest needs the application's main window to be a
                                            // MainWindow. If it is not, the panel is shown but
                                            // left unbound and unwired.
                                            var mainWindow = Application.Current.MainWindow as MainWindow;
                                            if (designer != null && args.NewValue != null && mainWindow != null)
                                            {
                                                // A direct cast is enough because the property is
                                                // registered with type DesignPanel, and WPF rejects
                                                // values of any other type.
                                                var panel = (DesignPanel)args.NewValue;

                                                //Item source when switching between dashboars
                                                panel.SetBinding(DesignPanel.SelectedControlProperty,
                                                                 new Binding("SelectedContainer")
                                                                 {
                                                                     Source = mainWindow.DesignerTab.ControlsContainer,
                                                                     Mode = BindingMode.TwoWay,
                                                                     Converter = new ContainerItemToControlConverter(),
                                                                     ConverterParameter =
                                                                         designer.CurrentDashboardReport
                                                                 });

                                                // Setting this fires the DesignCanvas callback, so
                                                // the panel's canvas gets its desktop grid layout
                                                // and Drop handler at this point.
                                                designer.DesignCanvas = panel.DesignCanvas;

                                                // The same remove-then-add step as for Drop, so
                                                // switching back to a dashboard does not attach the
                                                // selection handler a second time.
                                                panel.SelectionChanged -= designer.DesignPanel_SelectionChanged;
                                                panel.SelectionChanged += designer.DesignPanel_SelectionChanged;
                                                if (panel.DesignCanvas.SelectedControl == null)
                                                {
                                                    // Nothing selected yet: the dashboard's tool bar shows.
                                                    designer.DesignPanel_SelectionChanged(panel, new GridCanvas.SelectionEventArgs());
                                                }
                                            }
                                        }));

        /// <summary>
        /// Entry point of the chain. WPF stores the new report before invoking the callback, so the
        /// DesignPanel callback that follows already reads this report as the binding's
        /// ConverterParameter.
        /// </summary>
        internal static readonly DependencyProperty CurrentDashboardReportProperty =
            DependencyProperty.Register("CurrentDashboardReport", typeof(DashboardReport), typeof(DashboardDesigner), new PropertyMetadata(null, (obj, args) =>
            {
                var designer = obj as DashboardDesigner;
                // A null report leaves the current panel in place.
                if (designer != null && args.NewValue != null)
                {
                    var dashboardReport = args.NewValue as DashboardReport;
                    // WPF runs the DesignPanel callback only if this panel differs from the one
                    // already set, so two reports sharing a panel do not rebind.
                    designer.DesignPanel = dashboardReport.DesignPanel;
                }
            }));


        #endregion

        #region "Method"

        #region Public Methods

        /// <summary>
        /// Starts from a minimal-data window of rows 1 to 1000 and narrows it by control type,
        /// connection type and report shape. It also replaces engine.ServerModeDataProvider for
        /// range sliders and date pickers on non-CSV connections. For example, an EjChart whose
        /// report has two row elements, with isRawData set, ends with RestrictDataFetch true,
        /// IsMinimalData false and EndIndex 200.
        /// </summary>
        public static void SetMinimalDataSettingForControl(out MinimalDataSetting minimalDataSetting,
                                                          string controlType, RelationalReport report,
                                                          RelationalEngine engine,bool isRawData)
        {
            minimalDataSetting = new MinimalDataSetting()
            {
                StartIndex = 1,
                IsMinimalData = true,
                EndIndex = 1000,
            };

              // List-like, gauge, card and pivot controls get a 200-row window and keep
              // minimal-data mode.
              if (controlType == ControlTypeConstants.EjGrid ||
                   controlType == ControlTypeConstants.EjCheckBox ||
                   controlType == ControlTypeConstants.EjGauge ||
                   controlType == ControlTypeConstants.EjRadioButton ||
                   controlType == ControlTypeConstants.EjFilterCombo ||
                   controlType == ControlTypeConstants.EjListBox ||
                   controlType == ControlTypeConstants.EjCard ||
                   controlType == ControlTypeConstants.PivotGrid)
               {
                   minimalDataSetting.EndIndex = 200;
               }
               else if (controlType == ControlTypeConstants.EjRangeSlider ||
                   controlType == ControlTypeConstants.EjDatePicker)
               {
                   // For any non-CSV source, these two control types stop using minimal data and
                   // fetch with restriction instead. A CSV source keeps the default window of rows
                   // 1 to 1000 and gets no provider.
                   if (engine.ConnectionType != ConnectionProviderType.EDataCSV)
                   {
                       engine.ServerModeDataProvider = new ServerDataProvider(engine.InternalConnectionString,
                           ConnectionProviderType.DatabaseModule, OdbcDbmsType.Custom,
                           false, engine.User);
                       minimalDataSetting.RestrictDataFetch = true;
                       minimalDataSetting.IsMinimalData = false;
                   }

                   // The provider just assigned is replaced below. The connection types listed
                   // here, including ODBC only for Impala and a bound data table only in extract
                   // mode, get the internal connection string as the DatabaseModule type. Every
                   // other non-CSV type gets the engine's own connection string, connection type
                   // and ODBC server type.
                   if (engine.ConnectionType == ConnectionProviderType.EDataBase ||
                       engine.ConnectionType == ConnectionProviderType.EDataWCF ||
                       engine.ConnectionType == ConnectionProviderType.DatabaseModule ||
                       engine.ConnectionType == ConnectionProviderType.TableauSpecial ||
                       engine.ConnectionType == ConnectionProviderType.TableauStandard ||
                       engine.ConnectionType == ConnectionProviderType.EDataEJ ||
                       (engine.ConnectionType == ConnectionProviderType.EDataODBC &&
                        engine.OdbcDbmsServerType == OdbcDbmsType.Impala) ||
                       (engine.ConnectionType == ConnectionProviderType.EDataBoundedDataTable && engine.IsExtractMode))
                   {
                       engine.ServerModeDataProvider = new ServerDataProvider(engine.InternalConnectionString,
                                                          ConnectionProviderType.DatabaseModule, OdbcDbmsType.Custom,
                                                          false, engine.User);
                   }
                   else if (engine.ConnectionType != ConnectionProviderType.EDataCSV)
                   {
                       engine.ServerModeDataProvider = new ServerDataProvider(engine.ConnectionString,
                                                       engine.ConnectionType, engine.OdbcDbmsServerType, true, engine.User);
                   }
               }

               // A null report skips this check. A chart with one row element keeps the default
               // minimal window.
               if (controlType == ControlTypeConstants.EjChart && report != null &&
                  report.RowElements.Count > 1)
               {
                   minimalDataSetting.RestrictDataFetch = true;
                   minimalDataSetting.IsMinimalData = false;
               }

               // Checked last, so raw data caps the window at 200 rows for every control type. The
               // restriction flags set above stay as they are.
               if (isRawData)
               {
                   minimalDataSetting.EndIndex = 200;
               }                                                  
        }

        #endregion

        #region Protected Methos

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Does nothing when no handler is attached.
        /// </summary>
        public void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #region "IDisposable Members"

        #region "Public Methods"

        /// <summary>
        /// The standard dispose pattern. The finalizer is suppressed because the cleanup below has
        /// already run.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion "Public Methods"

        #region "Private Methods"

        /// <summary>
        /// This Method will Clear Class Variables and global Variables
        /// </summary>
        private void Dispose(bool disposalElement)
        {
            // Only dropping the connection reference depends on the flag. Every step after this
            // block runs whichever way Dispose is called.
            if (disposalElement)
            {
                if (DbConnection != null)
                {
                    DbConnection = null;
                }
            }

            // The stream is closed here, but the field keeps its reference to it.
            if (_dataSourceFileStream != null)
            {
                _dataSourceFileStream.Close();
                _dataSourceFileStream.Dispose();
            }

            MainWindow.ViewModel.ClearIISExpressProcess(App.dashboardViewerProcess);

            ClearDesignerGuidEntry();
            UnwireEvents();
            ClearDesignerTab();
            ClearDashboardDesigner();

            // Runs after the designer-specific clearing steps above, and removes this control's
            // command bindings and all its data bindings.
            CommandBindings.Clear();
            BindingOperations.ClearAllBindings(this);

            // Reached through the type name, so it clears command-manager information shared by
            // the whole application, not only this designer's.
            DashboardCommandManager.DashboardCommandManagerInformation.Clear();

            ClearGeneratedHtmlFiles();
        }

        #endregion "Private Methods"

        #endregion "IDisposable Members"
        #endregion Protected Methos

        #region Private Methods

        /// <summary>
        /// Calls the Win32 GetAsyncKeyState function to read a key's live state instead of relying
        /// on WPF keyboard events.
        /// </summary>
        internal static class SafeNativeMethods
        {
            [DllImport( "User32.dll", EntryPoint = "GetAsyncKeyState" )]
            private static extern short GetAsyncKeyStateNative( int vKey );

            static internal bool GetAsyncKeyState( System.Windows.Forms.Keys vKey )
            {
                // The high bit of the returned short is set while the key is held down. The low
                // bit is ignored, so a key that was pressed earlier but has been released reads as
                // not pressed.
                return ( GetAsyncKeyStateNative( (int)vKey ) & 0x8000 ) != 0;
            }
        }


            #region "Private Methods"

        ///<summary>
        ///Publish selected dashboard 
        ///</summary>
        internal void PublishSelectedDashboard()
        {
            // IsExport is set at the start and reset only in the catch, so on every normal path it
            // stays true when this method returns.
            try
            {
                IsExport = true;
                string response = string.Empty;
                // With no known user, a failed log-on check opens the log-on dialog in publish
                // mode and a passing one opens the publish window. The response text is not shown
                // in this branch.
                if (MainWindow.UserManager.CurrentUser == null || string.IsNullOrEmpty(MainWindow.UserManager.CurrentUser.UserName))
                {
                    Tuple<bool, string> status = MainWindow.UserManager.IsLogOnValid();
                    response = status.Item2;
                    if (!status.Item1)
                    {
                        var logOn = new ChildWindows.Views.LogOn(ChildWindows.ViewModel.LogOnType.Publish, PublishType.Dashboard);
                        logOn.ShowDialog();
                    }
                    else
                    {
                        var PublishWindow = new ChildWindows.Views.PublishWindow(PublishType.Dashboard);
                        // Takes the first model whose DataSourceName matches the selected data
                        // source, or null if none match. With no selected data source, the list
                        // must hold at least one entry.
                        PublishWindow.PublishViewModel.PublishModel = PublishWindow.PublishViewModel.SelectedDatasource != null ? PublishWindow.PublishViewModel.PublishModelList.Where(i => i.DataSourceName == PublishWindow.PublishViewModel.SelectedDatasource).FirstOrDefault() : PublishWindow.PublishViewModel.PublishModelList[0];
                        PublishWindow.ShowDialog();
                    }
                }
                else
                {
                    Tuple<bool, string> status = MainWindow.UserManager.IsLogOnValid();
                    response = status.Item2;
                    if (status.Item1)
                    {
                        ChildWindows.Views.PublishWindow PublishWindow = new ChildWindows.Views.PublishWindow(PublishType.Dashboard);
                        PublishWindow.PublishViewModel.PublishModel = PublishWindow.PublishViewModel.SelectedDatasource != null ? PublishWindow.PublishViewModel.PublishModelList.Where(i => i.DataSourceName == PublishWindow.PublishViewModel.SelectedDatasource).FirstOrDefault() : PublishWindow.PublishViewModel.PublishModelList[0];
                        // Checked after the window is built but before it is shown. The flag is
                        // consumed, so only the next publish attempt is skipped.
                        if (_isCategoriesEmpty)
                        {
                            _isCategoriesEmpty = false;
                            return;
                        }
                        PublishWindow.ShowDialog();
                    }
                    else if(response == "One or more errors occurred.")
                    {
                        AlertBox.Show("DD004", ResourceWrapper.OneOrMoreErrorOccurredMessage, ResourceWrapper.OneOrMoreErrorOccurredDetail, null, MessageBoxImage.Error);
                    }
                    else
                    {
                        AlertBox.Show(response);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, including one thrown by a dialog, resets IsExport and is logged
                // before the alert appears.
                IsExport = false;
                ExceptionLog.WriteExceptionLog(ex, null);
                if (ex.Message == "One or more errors occurred.")
                {
                    AlertBox.Show("DD004", ResourceWrapper.OneOrMoreErrorOccurredMessage, ResourceWrapper.OneOrMoreErrorOccurredDetail, ex, MessageBoxImage.Error);
                }
                else
                {
                    AlertBox.Show(ex, MainWindow.GetExceptionMessage(ex), MessageBoxImage.Error);
                }
            }
        }
        #endregion

        #endregion

        #endregion "Method"

        #region "EventHandler"

        #region "Enum"
        /// <summary>
        /// Values are given explicitly, so reordering the members does not change what a stored or
        /// compared integer means.
        /// </summary>
        public enum WidgetNotificationType
        {
            Instant = 0,
            Defer = 1,
            DeferToInstant = 2
        }
        #endregion "Enum"

        #endregion "EventHandler"

    }

    #endregion Class DashboardDesigner
}
