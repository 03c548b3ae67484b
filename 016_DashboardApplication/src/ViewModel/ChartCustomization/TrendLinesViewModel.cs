/*
 * Holds the settings for one chart trend line while it is added or edited, and publishes the
 * dialog result. ColumnNames are the columns that can be chosen. Outside edit mode, picking a
 * column or a line type rebuilds CustomName as line type plus "(" + column + ")", and picking a
 * column also copies its color. IsEdit must therefore be set before these properties so that an
 * edited line keeps its name and color. On OK, the name is checked, CurrentTrendLine is built from
 * the fields, and TrendLineConditionExecution is raised.
 */
using Syncfusion.Dashboard.Base.Serialization;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using DashboardApplication.Helpers;
using Prism.Events;

namespace DashboardApplication.ViewModel.ChartCustomization
{
    /// <summary>
    /// Column entry offered for trend lines
    /// </summary>
    public class ColumnNames
    {

        public string DisplayName { get; set; }
        public string Color { get; set; }
        public bool IsNegativeOrZero { get; set; }
        /// <summary>
        /// Copied into TrendLine.UniqueName when the trend line is built.
        /// </summary>
        public string UniqueColumnName { get; set; }

        /// <summary>
        /// String concatenation uses this value, so a column shown as "Sales" appears as
        /// "...(Sales)" in the generated CustomName.
        /// </summary>
        public override string ToString()
        {
            return DisplayName;
        }
    }

    /// <summary>
    /// IsCreated is true only when the dialog was confirmed with OK.
    /// </summary>
    public class TrendLineEventArgs : System.EventArgs
    {
        public bool IsCreated { get; set; }
    }

    public class TrendLinesViewModel : ViewModelBase
    {
        private string _customName;

        /// <summary>
        /// Copied unchanged into TrendLine.Order. Nothing in this class changes it.
        /// </summary>
        private int _order = 0;

        private ColumnNames _selectedItem;
        /// <summary>
        /// Insert(1, "FF") turns "#77A7FB" into "#FF77A7FB", an ARGB string with full alpha. This
        /// color is used until a column is picked outside edit mode.
        /// </summary>
        private string _selectedLineColor = "#77A7FB".Insert(1, "FF");

        /// <summary>
        /// Defaults to the localized linear type text. That text becomes the prefix of the
        /// generated CustomName.
        /// </summary>
        private string _selectedLineType = Localization.ResourceWrapper.ChartPropertiesTrendLineLineTypeLinear;

        private ObservableCollection<ColumnNames> _seriesName;

        private string _trendLineStyle = Localization.ResourceWrapper.PropertiesTrendLineLineStyleSolid;
        private IEventAggregator _eventAggregator;

        /// <summary>
        /// Only the OK/cancel command is wired here. The other settings are filled by the caller or
        /// through bindings.
        /// </summary>
        public TrendLinesViewModel(IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;
            ConditionExecutedCommand = new RelayCommand(OKClick);
        }

        /// <summary>
        /// gets or set condition executed command
        /// </summary>

        public RelayCommand ConditionExecutedCommand { get; set; }

        /// <summary>
        /// gets or sets current trendline
        /// </summary>

        public TrendLine CurrentTrendLine { get; set; }

        /// <summary>
        /// Gets or sets IsEdit
        /// </summary>

        public bool IsEdit { get; set; }

        /// <summary>
        /// gets or sets custom name
        /// </summary>
        /// <value>The custom names.</value>
        public string CustomName
        {
            get { return _customName; }
            set
            {
                _customName = value;
                OnPropertyChanged("CustomName");
            }
        }

        /// <summary>
        /// gets or set linestyle
        /// </summary>

        public string LineStyle
        {
            get
            {
                return _trendLineStyle;
            }

            set
            {
                _trendLineStyle = value;
                OnPropertyChanged("LineStyle");
            }
        }

        /// <summary>
        /// gets or sets order
        /// </summary>
        public int Order
        {
            get { return _order; }
            set { _order = value; }
        }

        /// <summary>
        /// gets or sets selected column name
        /// </summary>

        public ColumnNames SelectedColumnName
        {
            get
            {
                return _selectedItem;
            }

            set
            {
                _selectedItem = value;

                // In edit mode the stored name and color are kept, so an existing trend line is
                // not renamed by re-selection.
                if (!IsEdit)
                {
                    CustomName = SelectedLineType + "(" + value + ")";
                    // Outside edit mode the assigned column must be non-null, because its Color is
                    // read.
                    SelectedLineColor = value.Color;
                }

                // Raised last, after CustomName and SelectedLineColor have already notified their
                // own changes.
                OnPropertyChanged("SelectedColumnName");
            }
        }

        /// <summary>
        /// gets or sets selected line color
        /// </summary>

        public string SelectedLineColor
        {
            get
            {
                return _selectedLineColor;
            }

            set
            {
                _selectedLineColor = value;
                OnPropertyChanged("SelectedLineColor");
            }
        }

        /// <summary>
        /// gets or sets selected line type
        /// </summary>

        public string SelectedLineType
        {
            get { return _selectedLineType; }

            // This setter raises no PropertyChanged of its own. Only the derived CustomName
            // notifies.
            set
            {
                _selectedLineType = value;
                if (!IsEdit)
                {
                    // If no column is selected yet, SelectedColumnName concatenates as empty. For
                    // example, a line type "Linear" gives "Linear()".
                    CustomName = value + "(" + SelectedColumnName + ")";
                }
            }
        }

        /// <summary>
        /// gets or sets series name.
        /// </summary>
        /// <value>The series name.</value>
        public ObservableCollection<ColumnNames> SeriesName
        {
            get { return _seriesName; }
            // The internal setter limits who can replace the collection to this assembly.
            internal set
            {
                _seriesName = value;
            }
        }

        /// <summary>
        /// Builds CurrentTrendLine from the current settings
        /// </summary>
        void GetCurrentTrendLine()
        {
            // Requires SelectedColumnName to be non-null, since its names are read directly.
            TrendLine trendline = new TrendLine();
            trendline.Name = SelectedColumnName.DisplayName;
            trendline.UniqueName = SelectedColumnName.UniqueColumnName;
            // An empty CustomName falls back to the same "type(column)" pattern the setters
            // generate.
            trendline.CustomName = string.IsNullOrEmpty(CustomName) ? SelectedLineType + "(" + SelectedColumnName + ")" : CustomName;
            trendline.LineColor = SelectedLineColor;
            trendline.LineType = SelectedLineType;
            trendline.LineStyle = LineStyle;
            trendline.Order = this.Order;
            // Every trend line built here starts visible.
            trendline.LineVisible = true;
            // A new instance replaces CurrentTrendLine, so subscribers should read it after the
            // event is published.
            CurrentTrendLine = trendline;
        }

        /// <summary>
        /// Condition Format Click Event
        /// </summary>
        /// <param name="sender"></param>
        private void OKClick(object sender)
        {
            // The parameter must be non-null here, because Equals is called on it directly.
            if (sender.Equals("OK"))
            {
                if (string.IsNullOrEmpty(CustomName))
                {
                    CustomControls.AlertBox.Show(Localization.ResourceWrapper.AxisElementBoxTrendAlertMessage, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Exclamation);
                    // Returning here skips both the build and the publish, so CurrentTrendLine
                    // keeps its earlier value.
                    return;
                }

                GetCurrentTrendLine();
            }

            // Publishing comes after GetCurrentTrendLine, so a subscriber handling IsCreated =
            // true finds the new CurrentTrendLine already set.
            _eventAggregator.GetEvent<TrendLineConditionExecution>().Publish(new TrendLineEventArgs
            {
                IsCreated = sender.Equals("OK")
            });
        }
    }

    /// <summary>
    /// The event subscribers listen on to receive the trend-line dialog result.
    /// </summary>
    public class TrendLineConditionExecution : PubSubEvent<TrendLineEventArgs>
    {

    }
}
