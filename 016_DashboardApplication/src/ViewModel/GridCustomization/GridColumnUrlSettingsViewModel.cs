/*
 * Backs the grid column URL dialog, holding the report and the per-column link settings; its one
 * command closes the dialog by logging the outcome when debug logging is on and then publishing
 * GridUrlExecution, with IsCreated true only for OK.
 */
using DashboardApplication.Helpers;
using DashboardApplication.Modules.Controls;
using Syncfusion.Dashboard.Base.Report;
using Prism.Events;
using System;

namespace DashboardApplication.ViewModel.GridCustomization
{ 
    /// <summary>
    /// View model which has grid column URL settings
    /// </summary>
    public class GridColumnUrlSettingsViewModel : ViewModelBase
    {
        private IEventAggregator _eventAggregator; 

        /// <summary>
        /// Initializes a new instance of the GridColumnUrlSettingsViewModel class
        /// </summary>
        public GridColumnUrlSettingsViewModel(IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;
            ClickCommand = new RelayCommand(OKClick);
        }

        /// <summary>
        /// Gets or sets the ClickCommand
        /// </summary>
        public RelayCommand ClickCommand { get; set; }

        /// <summary>
        /// Gets or sets the dashboard links
        /// </summary>
        public DashboardLink DashboardLinks { get; set; }

        /// <summary>
        /// Gets or sets the Grid Report model
        /// </summary>
        public RelationalReport GridReport { get; set; }

        private void OKClick(object sender)
        {
            // Detailed parameters are gathered only when debug logging is enabled; DashboardLinks
            // must then be non-null.
            if (DashboardApplication.DesignerLogManager.EventLogger.EventLog.IsDebugEnabled)
            {
                DashboardApplication.DesignerLogManager.EventLogger.ParameterDictionary.Add("Ok/Cancel", sender != null && sender.Equals("OK") ? "Ok" : "Cancel");
                // Adds three entries per column link, its caption, URL and error flag, each keyed
                // by the column's unique name so columns stay apart in the log.
                for (int i = 0; i < DashboardLinks.ColumnUrlDetailsList.Count; i++)
                {
                    var columnLinkInfo = DashboardLinks.ColumnUrlDetailsList[i];
                    DashboardApplication.DesignerLogManager.EventLogger.ParameterDictionary.Add("Caption of [" + columnLinkInfo.UniqueColumnName + "]", columnLinkInfo.CaptionName);
                    DashboardApplication.DesignerLogManager.EventLogger.ParameterDictionary.Add("URL Link of [" + columnLinkInfo.UniqueColumnName + "]", columnLinkInfo.UrlLink);
                    DashboardApplication.DesignerLogManager.EventLogger.ParameterDictionary.Add("Has error value of [" + columnLinkInfo.UniqueColumnName + "]", columnLinkInfo.HasErrors.ToString());
                }
                // Writes the gathered parameters as one widget-property event.
                DashboardApplication.DesignerLogManager.EventLogger.LogEvent("Grid column URL settings window is closed", DashboardApplication.DesignerLogManager.EventLogger.Module.WidgetProperty);
            }

            // Publishes whether or not logging ran, so subscribers learn of every close.
            _eventAggregator.GetEvent<GridUrlExecution>().Publish(new GridUrlEventArgs
           {
               IsCreated = (sender != null && sender.Equals("OK"))
           });
        }
    }
}
