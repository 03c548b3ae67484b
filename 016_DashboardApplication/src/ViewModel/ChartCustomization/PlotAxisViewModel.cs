/*
 * Keeps, for each chart column, whether it is plotted on the primary or secondary axis, and
 * reports how the dialog was closed. PlotAxisColumns maps a column's UniqueName to "PrimaryAxis"
 * or "SecondaryAxis". Choosing a column through SelectedColumnName reads its entry from that map
 * into PrimaryAxisChecked. PrimaryAxisCommand writes an entry for the selected column, and
 * ConditionCommand publishes ConditionExecutedEvents through the injected aggregator.
 * PlotAxisColumns must be assigned before a non-null column is selected or the axis command runs,
 * because both read it.
 */
using DashboardApplication.Helpers;
using Prism.Events;
using Syncfusion.Dashboard.Base.Serialization;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace DashboardApplication.ViewModel.ChartCustomization
{
    public class PlotAxisViewModel : ViewModelBase
    {
        /// <summary>
        /// Backing field for PrimaryAxisChecked; it changes only through OnSelectionChange or
        /// through the view binding, never through PrimaryAxisClick.
        /// </summary>
        private bool _isPrimaryChecked;
        private AxisColumn _selectedColumnName;
        private bool _disableAxisFormat;
        private IEventAggregator _eventAggregator;

        /// <summary>
        /// Wires both commands. The aggregator is the only channel the OK or cancel result travels
        /// through.
        /// </summary>
        public PlotAxisViewModel(IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;
            ConditionCommand = new RelayCommand(OKClick);
            PrimaryAxisCommand = new RelayCommand(PrimaryAxisClick);
        }

        /// <summary>
        /// Gets Or sets ColumnAixs
        /// </summary>
        public ObservableCollection<AxisColumn> ColumnAxis { get; set; }

        /// <summary>
        /// Gets Or sets Condition Command
        /// </summary>
        public RelayCommand ConditionCommand { get; set; }

        /// <summary>
        ///  Gets or sets PlotAxisColumns
        /// </summary>
        public Dictionary<string, string> PlotAxisColumns { get; set; }

        /// <summary>
        ///  Get or sets axis controls are enabled
        /// </summary>
        public bool DisableAxisFormat
        {
            get { return _disableAxisFormat; }
            set
            {
                _disableAxisFormat = value;
                OnPropertyChanged("DisableAxisFormat");
            }
        }

        /// <summary>
        /// Gets Or sets Primary Axis Checked
        /// </summary>
        public bool PrimaryAxisChecked
        {
            get
            {
                return _isPrimaryChecked;
            }

            set
            {
                _isPrimaryChecked = value;
                OnPropertyChanged("PrimaryAxisChecked");
            }
        }

        /// <summary>
        /// Gets or sets PrimaryAxisCommand
        /// </summary>
        public RelayCommand PrimaryAxisCommand { get; set; }

        /// <summary>
        /// Gets or sets SelectedColumnName
        /// </summary>
        public AxisColumn SelectedColumnName
        {
            get
            {
                return _selectedColumnName;
            }

            set
            {
                // The field is stored before OnSelectionChange runs because that method reads
                // SelectedColumnName to look up the axis.
                _selectedColumnName = value;
                OnPropertyChanged("SelectedColumnName");
                OnSelectionChange();
            }
        }

        /// <summary>
        /// Gets Condition Format
        /// </summary>

        private void OKClick(object sender)
        {
            // IsCreated is true only when the command parameter equals the string "OK". A null or
            // any other parameter still publishes, with false, so subscribers hear about both
            // confirm and cancel.
            _eventAggregator.GetEvent<ConditionExecutedEvents>().Publish(new PlotAxisEventArgs()
            {
                IsCreated = sender != null && sender.Equals("OK")

            });
        }

        /// <summary>
        /// Gets SelectionChange
        /// </summary>
        private void OnSelectionChange()
        {
            // A cleared selection leaves PrimaryAxisChecked at its previous value.
            if (SelectedColumnName == null)
                return;
            // Dictionary keys are unique, so at most one entry matches. If the column has no
            // entry, PrimaryAxisChecked keeps its last value.
            foreach (KeyValuePair<string, string> item in PlotAxisColumns)
            {
                // Only the exact value "PrimaryAxis" checks the box. For example, "SecondaryAxis"
                // unchecks it.
                if (item.Key == SelectedColumnName.UniqueName)
                    PrimaryAxisChecked = item.Value == "PrimaryAxis";
            }
        }

        /// <summary>
        /// Gets Primary Axis Click
        /// </summary>
        private void PrimaryAxisClick(object sender)
        {
            if (SelectedColumnName != null)
            {
                // The parameter is compared with the localized primary Y-axis label. Any other
                // text, or a non-string parameter (which becomes null), is stored as
                // "SecondaryAxis".
                string axis = sender as string;
                if (!PlotAxisColumns.ContainsKey(SelectedColumnName.UniqueName))
                {
                    PlotAxisColumns.Add(SelectedColumnName.UniqueName, axis == Localization.ResourceWrapper.PropertiesWindowChartPrimaryYAxis ? "PrimaryAxis" : "SecondaryAxis");
                }
                else
                {
                    // Removing first lets the following Add replace the entry, because Add throws
                    // on a key that already exists.
                    PlotAxisColumns.Remove(SelectedColumnName.UniqueName);
                    PlotAxisColumns.Add(SelectedColumnName.UniqueName, axis == Localization.ResourceWrapper.PropertiesWindowChartPrimaryYAxis ? "PrimaryAxis" : "SecondaryAxis");
                }

            }
        }


    }

    /// <summary>
    /// PlotAxis Event
    /// </summary>
    public class ConditionExecutedEvents : PubSubEvent<PlotAxisEventArgs>
    {

    }

}
