/*
 * Prepares the publish window for a dashboard, a data source or a widget. For each entry in the
 * publish model list, it decides from the connection kind behind the item whether the button reads
 * Next or Publish. It also resets the entry's SQL connection defaults and fills title, description
 * and category from saved publish properties or from the designer. When the title already exists
 * on the server, the existing item's favorite and visibility flags are copied. The three
 * properties keep the connection type, ODBC server type and extract mode of the last data source
 * examined.
 */
using DashboardApplication.ChildWindows.Views;
using DashboardApplication.DataConnection.ViewModel;
using Syncfusion.DashboardDesigner.Security.Model;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;
using Syncfusion.Dashboard.Base.Report;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.Dashboard.Base.Data;
using DashboardApplication.ChildWindows.Model;
using DashboardApplication.ViewModel;
using DashboardApplication.PublishHelpers;

namespace DashboardApplication.ChildWindows.Actions
{
    /// <summary>
    /// The Action class for Publish Button
    /// </summary>
    internal class PublishServerAction : TargetedTriggerAction<PublishWindow>
    {
        /// <summary>
        /// Gets or sets the DataConnectionType
        /// </summary>
        /// <value>The DataConnectionType.</value>
        ConnectionProviderType DataConnectionType
        {
            // Written and read only inside Invoke, where it feeds the zero-code test.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the OdbcDbmsServerType
        /// </summary>
        /// <value>The OdbcDbmsServerType.</value>
        OdbcDbmsType OdbcDbmsServerType
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether extract mode is selected or not.
        /// </summary>
        /// <value>The Extract mode.</value>
        bool IsExtractMode
        {
            get; set;
        }

        /// <summary>
        /// Resolved once, when the action is constructed, from the application's main window; it
        /// supplies the saved publish properties used to prefill the window.
        /// </summary>
        MainWindowViewModel mainWindowViewModel = (Application.Current.MainWindow as MainWindow).ViewModel as MainWindowViewModel;

        /// <summary>
        /// Invoke the action method
        /// </summary>
        /// <param name="parameter"> The parameter</param>
        protected override void Invoke(object parameter)
        {
            // The designer holds the current dashboard, selected data source and selected widget
            // that decide the defaults.
            var dashboardDesigner = (Application.Current.MainWindow as MainWindow).DashboardDesigner;
            // IsZeroCode is true for relational, in-memory, Hive over ODBC, REST, Google Sheets,
            // text file stream, or OData in extract mode; it decides the button text.
            bool IsZeroCode = false;
            bool IsDashboard = Target.PublishViewModel.PublishType == PublishType.Dashboard;
            bool IsDataSource = Target.PublishViewModel.PublishType == PublishType.DataSource;
            bool IsWidget = Target.PublishViewModel.PublishType == PublishType.Widget;
            // The data source name comes from the single PublishModel, not from the list entries,
            // so every pass of the loop sees the same name.
            bool IsDataSourceNull = string.IsNullOrEmpty(Target.PublishViewModel.PublishModel.DataSourceName);

            // Only the connection settings are written per list entry; title, category and
            // description go to the shared view model, so the last pass decides them.
            for (int i = 0; i < Target.PublishViewModel.PublishModelList.Count; i++)
            {
                var dataSourceName = Target.PublishViewModel.PublishModel.DataSourceName;
                // Without a name the dictionary is not read, and the previous connection values
                // stay.
                if (!string.IsNullOrEmpty(dataSourceName))
                {
                    DataConnectionType = DataSourceWizardViewModel.RdbDictionary[dataSourceName].DataEngine.ConnectionType;
                    OdbcDbmsServerType = DataSourceWizardViewModel.RdbDictionary[dataSourceName].DataEngine.OdbcDbmsServerType;
                }
                // For a dashboard, any registered data source of a qualifying kind is enough; for
                // example, one REST source among several others makes IsZeroCode true.
                if (IsDashboard && !IsDataSourceNull)
                {
                    IsZeroCode = DataSourceWizardViewModel.RdbDictionary.Any(items =>
                    {
                        return ((items.Value.DataEngine.ConnectionType == ConnectionProviderType.Relational ||
                        items.Value.DataEngine.ConnectionType == ConnectionProviderType.InMemory ||
                        (items.Value.DataEngine.ConnectionType == ConnectionProviderType.Odbc && items.Value.DataEngine.OdbcDbmsServerType == OdbcDbmsType.Hive) ||
                         items.Value.DataEngine.ConnectionType == ConnectionProviderType.Rest ||
                        items.Value.DataEngine.ConnectionType == ConnectionProviderType.GoogleSheets ||
                         items.Value.DataEngine.ConnectionType == ConnectionProviderType.TextFileStream ||
                         (items.Value.DataEngine.ConnectionType == ConnectionProviderType.OData && items.Value.DataEngine.IsExtractMode)));
                    });
                }
                else if (IsDataSource && !IsDataSourceNull)
                {
                    // For a data source, only the named source is tested; for example, OData with
                    // extract mode off gives false and with it on gives true.
                    DataConnectionType = DataSourceWizardViewModel.RdbDictionary[dataSourceName].DataEngine.ConnectionType;
                    OdbcDbmsServerType = DataSourceWizardViewModel.RdbDictionary[dataSourceName].DataEngine.OdbcDbmsServerType;
                    IsExtractMode = DataSourceWizardViewModel.RdbDictionary[dataSourceName].DataEngine.IsExtractMode;
                    IsZeroCode = DataConnectionType == ConnectionProviderType.Relational ||
                        DataConnectionType == ConnectionProviderType.InMemory ||
                        (DataConnectionType == ConnectionProviderType.Odbc && OdbcDbmsServerType == OdbcDbmsType.Hive) ||
                        DataConnectionType == ConnectionProviderType.Rest ||
                        DataConnectionType == ConnectionProviderType.GoogleSheets ||
                        DataConnectionType == ConnectionProviderType.TextFileStream ||
                        (DataConnectionType == ConnectionProviderType.OData && IsExtractMode);
                }
                else if (IsWidget)
                {
                    // For a widget, every report of every data source is scanned for one named
                    // like the selected widget container; the last match decides, and no match
                    // leaves IsZeroCode false.
                    foreach (var items in DataSourceWizardViewModel.RdbDictionary)
                    {
                        foreach (RelationalReport report in items.Value.Reports)
                        {
                            if (report.ReportName == dashboardDesigner.WidgetContainerProperty.SelectedContainer.Name)
                            {
                                DataConnectionType = DataSourceWizardViewModel.RdbDictionary[items.Key].DataEngine.ConnectionType;
                                IsExtractMode = DataSourceWizardViewModel.RdbDictionary[items.Key].DataEngine.IsExtractMode;
                                OdbcDbmsServerType = DataSourceWizardViewModel.RdbDictionary[items.Key].DataEngine.OdbcDbmsServerType;
                                IsZeroCode = DataConnectionType == ConnectionProviderType.Relational ||
                                    DataConnectionType == ConnectionProviderType.InMemory ||
                                    (DataConnectionType == ConnectionProviderType.Odbc && OdbcDbmsServerType == OdbcDbmsType.Hive) ||
                                    DataConnectionType == ConnectionProviderType.Rest ||
                                    DataConnectionType == ConnectionProviderType.GoogleSheets ||
                                    DataConnectionType == ConnectionProviderType.TextFileStream ||
                                    (DataConnectionType == ConnectionProviderType.OData && IsExtractMode);
                            }
                        }
                    }
                }

                // Next is shown only when the data qualifies and the data source list is not
                // empty; for example, a REST source with an empty list still shows Publish.
                Target.PublishViewModel.ButtonContent = (IsZeroCode && Target.PublishViewModel.DataSourceList.Count > 0) ? Localization.ResourceWrapper.PublishWindowButtonContentNext : Localization.ResourceWrapper.PublishWindowButtonTextPublish;
                Target.PublishViewModel.PublishModelList[i].ConnectionType = Model.ConnectionType.SqlServer;
                Target.PublishViewModel.PublishModelList[i].AuthenticationType = 0;
                Target.PublishViewModel.PublishModelList[i].SqlUserName = Environment.MachineName + "\\" + Environment.UserName;
                // The driver list and the Dns list are refilled for the entry.
                Target.PublishViewModel.PublishModelList[i].SetAllDriverList();
                Target.PublishViewModel.PublishModelList[i].SetAllDnsList();

                if (IsDashboard)
                {
                    // Saved properties are matched by dashboard name; null means this dashboard
                    // has no saved publish settings.
                    var dashboardProperty = mainWindowViewModel.PublishProperties.DashboardProperty.FirstOrDefault(j => j.Name == dashboardDesigner.CurrentDashboardReport.DashboardName);

                    // The saved category name is parsed as a Guid and matched to a category id.
                    // With no saved property or no match, the first category is used, and with no
                    // categories the result is null.
                    Target.PublishViewModel.SelectedCategory = dashboardProperty == null ?
                        Target.PublishViewModel.Categories.FirstOrDefault() :
                        Target.PublishViewModel.Categories.FirstOrDefault(j => j.CategoryId == new Guid(dashboardProperty.CategoryName)) ?? Target.PublishViewModel.Categories.FirstOrDefault();

                    // i1 becomes the index of the selected category in Categories, found by
                    // counting until the ids match; it starts at -1 so that the first item gives
                    // 0.
                    int i1 = -1;
                    // Title order: the main window's package name, then the saved title, then the
                    // design panel title if not empty, then the report's display name.
                    Target.PublishViewModel.Title = (Application.Current.MainWindow as MainWindow).PackageName ?? (dashboardProperty != null ? dashboardProperty.Title :
                        !string.IsNullOrEmpty(dashboardDesigner.DesignPanel.DashboardTitle) ? dashboardDesigner.DesignPanel.DashboardTitle :
                        dashboardDesigner.CurrentDashboardReport.DashboardDisplayName);
                    if (Target.PublishViewModel.SelectedCategory != null)
                    {
                        foreach (var item in Target.PublishViewModel.Categories)
                        {
                            i1++;
                            if (item.CategoryId == Target.PublishViewModel.SelectedCategory.CategoryId)
                            {
                                break;
                            }
                        }
                        // When the title already exists in the selected category for this publish
                        // type, the existing item's flags are copied so that publishing again
                        // keeps them.
                        if (DashboardServerUtilities.CheckItemName(Target.PublishViewModel.Title, Target.PublishViewModel.SelectedCategory, Target.PublishViewModel.PublishType.ToString()))
                        {
                            
                            if(Target.PublishViewModel.PublishType!=PublishType.Widget)
                            {
                                // Non-widget items come from the item list for this publish type
                                // and are matched by a name equal to the title.
                                var apiItmes = DashboardServerUtilities.GetItems(Target.PublishViewModel.PublishType);
                                if(apiItmes.Result!=null){
                                    var apiItem = apiItmes.Result.FirstOrDefault(j => j.Name == Target.PublishViewModel.Title);
                                    if (apiItem != null)
                                    {
                                        Target.PublishViewModel.IsFavorite = apiItem.IsFavorite;
                                        Target.PublishViewModel.IsPublicDashboard = apiItem.IsPublic;
                                        Target.PublishViewModel.IsUnlisted = apiItem.IsUnlisted;
                                        // An item that is neither public nor unlisted is treated
                                        // as private.
                                        Target.PublishViewModel.IsPrivateDashboard = !(apiItem.IsPublic || apiItem.IsUnlisted);
                                    }
                                }
                            }
                            else
                            {
                                var widgets = DashboardServerUtilities.GetWidgets();
                                if(widgets!=null){
                                 var widget = widgets.Result.FirstOrDefault(j => j.Name == Target.PublishViewModel.Title);
                                    if(widget!=null)
                                    {
                                        Target.PublishViewModel.IsFavorite = widget.IsFavorite;
                                        Target.PublishViewModel.IsPublicDashboard = widget.IsPublic;
                                        Target.PublishViewModel.IsUnlisted = widget.IsUnlisted;
                                        Target.PublishViewModel.IsPrivateDashboard = !(widget.IsPublic || widget.IsUnlisted);
                                    }
                                }
                            }                          
                        }
                    }
                    else
                    {
                        // With no selected category the index falls back to 0.
                        i1 = 0;
                    }

                    
                    // The category is set again from the index, and the combo box is pointed at
                    // the same index so the view and the view model agree; an empty category list
                    // gives null.
                    Target.PublishViewModel.SelectedCategory = Target.PublishViewModel.Categories.Count > 0 ? Target.PublishViewModel.Categories[i1] : null;
                    Target.CatagoryCombo.SelectedIndex = i1;
                    // A saved description takes precedence over the design panel's description.
                    Target.PublishViewModel.Description = dashboardProperty != null ? dashboardProperty.Description :
                        dashboardDesigner.DesignPanel.DashboardDescription;
                }
                else if (IsDataSource)
                {
                    // Saved data source properties are matched by the selected data source name.
                    var dataSourceProperty = mainWindowViewModel.PublishProperties.DataSources.FirstOrDefault(j => j.Name == dashboardDesigner.DataSourceContainer.SelectedDataSource);

                    // An already chosen category is kept; only a missing one defaults to the
                    // first.
                    if (Target.PublishViewModel.SelectedCategory == null)
                    {
                        Target.PublishViewModel.SelectedCategory = Target.PublishViewModel.Categories.FirstOrDefault();
                    }
                    // Without saved properties, the data source name itself becomes the title.
                    Target.PublishViewModel.Title = dataSourceProperty != null ? dataSourceProperty.Title : dashboardDesigner.DataSourceContainer.SelectedDataSource;
                    Target.PublishViewModel.Description = dataSourceProperty != null ? dataSourceProperty.Description : dashboardDesigner.DesignPanel.DashboardDescription;
                }
                else
                {
                    // The selected widget is refreshed from the list box first, so the name lookup
                    // below uses the current selection; if the list box item is not a
                    // ContainerItem, no widget property is matched.
                    dashboardDesigner.WidgetContainerProperty.SelectedContainer = dashboardDesigner.WidgetContainerProperty.ControlsHolderListbox.SelectedItem as ContainerItem;
                    // The null check inside the predicate makes a missing container yield no match
                    // instead of stopping the lookup.
                    var widgetProperty = mainWindowViewModel.PublishProperties.WidgetProperty.FirstOrDefault(j => dashboardDesigner.WidgetContainerProperty.SelectedContainer != null && j.Name == dashboardDesigner.WidgetContainerProperty.SelectedContainer.Name);
                    
                    // The title falls back to the container's display name, or to an empty string
                    // when no widget is selected.
                    Target.PublishViewModel.Title = widgetProperty != null ? widgetProperty.Title : dashboardDesigner.WidgetContainerProperty.SelectedContainer != null ?
                        dashboardDesigner.WidgetContainerProperty.SelectedContainer.DisplayName : "";
                    
                    Target.PublishViewModel.Description = widgetProperty != null ? widgetProperty.Description : dashboardDesigner.DesignPanel.DashboardDescription;
                    // The server lookup runs against the selected category when there is one; with
                    // no category it runs only for widgets, passing null as the category.
                    if (Target.PublishViewModel.SelectedCategory != null)
                    {
                        if (DashboardServerUtilities.CheckItemName(Target.PublishViewModel.Title, Target.PublishViewModel.SelectedCategory, Target.PublishViewModel.PublishType.ToString()))
                        {                             
                            // This branch covers publish types other than dashboard and data
                            // source; non-widget types read the item list, and widgets read the
                            // widget list after a second name check against the widget type.
                            if(!IsWidget)
                            {
                                var apiItmes = DashboardServerUtilities.GetItems(Target.PublishViewModel.PublishType);
                                if(apiItmes!=null){
                                var apiItem = apiItmes.Result.FirstOrDefault(j => j.Name == Target.PublishViewModel.Title);
                                    if(apiItem!=null)
                                    {
                                    Target.PublishViewModel.IsFavorite = apiItem.IsFavorite;
                                    Target.PublishViewModel.IsPublicDashboard = apiItem.IsPublic;
                                    Target.PublishViewModel.IsUnlisted = apiItem.IsUnlisted;
                                    Target.PublishViewModel.IsPrivateDashboard = !(apiItem.IsPublic || apiItem.IsUnlisted);
                                    }
                                }
                            }
                            else if (DashboardServerUtilities.CheckItemName(Target.PublishViewModel.Title, Target.PublishViewModel.SelectedCategory, PublishType.Widget.ToString()))
                            {  
                                var widgets=DashboardServerUtilities.GetWidgets();
                                if(widgets!=null)
                                {
                                var widget = widgets.Result.FirstOrDefault(j => j.Name == Target.PublishViewModel.Title);
                                    if(widget!=null)
                                    {
                                Target.PublishViewModel.IsFavorite = widget.IsFavorite;
                                Target.PublishViewModel.IsPublicDashboard = widget.IsPublic;
                                Target.PublishViewModel.IsUnlisted = widget.IsUnlisted;
                                Target.PublishViewModel.IsPrivateDashboard = !(widget.IsPublic || widget.IsUnlisted);
                                    }
                                }
                            }
                        }
                    }
                    else if(Target.PublishViewModel.SelectedCategory == null && IsWidget)
                    {
                        // Without a category, the name is checked against widgets with a null
                        // category.
                        if (DashboardServerUtilities.CheckItemName(Target.PublishViewModel.Title, null, PublishType.Widget.ToString()))
                        {
                            var widgets=DashboardServerUtilities.GetWidgets();
                            if(widgets!=null)
                            {
                            var widget = widgets.Result.FirstOrDefault(j => j.Name == Target.PublishViewModel.Title);
                                if(widget!=null)
                                {
                            Target.PublishViewModel.IsFavorite = widget.IsFavorite;
                            Target.PublishViewModel.IsPublicDashboard = widget.IsPublic;
                            Target.PublishViewModel.IsUnlisted = widget.IsUnlisted;
                            Target.PublishViewModel.IsPrivateDashboard = !(widget.IsPublic || widget.IsUnlisted);
                                }
                            }
                        }
                        
                    }
                }
                
                // The SQL user name and password boxes are enabled only when the second
                // authentication choice (index 1) is selected in the combo box as it stands.
                if (Target.AuthenticationCombo.SelectedIndex == 1)
                {
                    Target.SqlUsername.IsEnabled = true;
                    Target.SqlPassword.IsEnabled = true;
                }
                else
                {
                    Target.SqlUsername.IsEnabled = false;
                    Target.SqlPassword.IsEnabled = false;
                }
            }
        }



    }
}
