using DashboardApplication.Helpers;
using Prism.Events;
using Syncfusion.Dashboard.Base.Serialization;
using System;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using ListBoxItem = System.Windows.Controls.ListBoxItem;

namespace DashboardApplication.ViewModel.ChartCustomization
{
    /// <summary>
    /// View model for the custom legend dialog. Fills blank custom names from display names, builds
    /// the legend format text from the text box and the list selections, and publishes a
    /// CustomLegendEvents message on OK or Cancel.
    /// </summary>
    public class CustomLegendSettingsViewModel : ViewModelBase
    {
        private ObservableCollection<CustomLegend> _chartColumnName;

        private ObservableCollection<CustomLegend> _chartGroupColumnName;

        private ObservableCollection<CustomLegend> _chartSeriesColumnName;

        private string _customLegendFormat;

        private string _customLegendValidateFormat;

        private bool _iscustomLegendSeries;

        private bool _isEnableCustomLegendInSereis;

        private bool _IsGeneralCustomLegend;

        private bool _isGroupCustomLegend;

        private bool _isOkButtonEnable;
        private IEventAggregator _eventAggregator;

        /// <summary>
        /// Only stored here. Keeping and later disposing the subscription is up to whoever sets it.
        /// </summary>
        public SubscriptionToken CustomLegendToken { get; set; }


        /// <summary>
        /// Initializes a new instance of the <see cref="CustomLegendSettingsViewModel"/> class.
        /// </summary>
        public CustomLegendSettingsViewModel(IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;
            // ConditionalFormatCommand is bound to both OK and Cancel; the command parameter tells
            // OkClick which button fired.
            ConditionalFormatCommand = new RelayCommand(OkClick);
            GetCustomSeriesNameCommand = new RelayCommand(GetCustomSeriesName);
            GetCustomGroupNameCommand = new RelayCommand(GetCustomGroupName);
            GetCustomNameCommand = new RelayCommand(GetCustomName);
            GetMeasureAndSeriesCommand = new RelayCommand(GetCustomLegendSelectionFormat);
            GetCustomLegendFormatCommand = new RelayCommand(GetCustomLegendFormat);
        }

        /// <summary>
        ///  Condition Executed on OK button click.
        /// </summary>
        public event EventHandler ConditionExecuted;

        /// <summary>
        /// Gets or sets the custum legend column name.
        /// </summary>
        /// <value>The custum legend column name.</value>

        public ObservableCollection<CustomLegend> ChartColumnName
        {
            get { return _chartColumnName; }
            set
            {
                // This setter and the next two raise no change notification, so a new collection
                // must be assigned before the view binds to it.
                _chartColumnName = value;
            }
        }

        /// <summary>
        /// Gets or sets ChartGroupColumnName
        /// </summary>

        public ObservableCollection<CustomLegend> ChartGroupColumnName
        {
            get { return _chartGroupColumnName; }
            set { _chartGroupColumnName = value; }
        }

        /// <summary>
        /// Sets or gets ChartSeriesColumnName
        /// </summary>

        public ObservableCollection<CustomLegend> ChartSeriesColumnName
        {
            get { return _chartSeriesColumnName; }
            set { _chartSeriesColumnName = value; }
        }

        /// <summary>
        /// gets or sets ConditionalFormatCommand
        /// </summary>

        public RelayCommand ConditionalFormatCommand { get; set; }

        /// <summary>
        ///get or sets CustomLegendFormat
        /// </summary>

        public string CustomLegendFormat
        {
            get
            {
                return _customLegendFormat;
            }

            set
            {
                _customLegendFormat = value;
                // Raised so the text box shows text appended by GetCustomLegendSelectionFormat.
                OnPropertyChanged("CustomLegendFormat");
            }
        }

        //get or sets custom legend value

        public string CustomLegendValidateFormat
        {
            get { return _customLegendValidateFormat; }
            set
            {
                _customLegendValidateFormat = value;
                OnPropertyChanged("CustomLegendValidateFormat");
            }
        }

        /// <summary>
        /// Gets or sets GetCustomGroupNameCommand
        /// </summary>

        public RelayCommand GetCustomGroupNameCommand { get; set; }

        /// <summary>
        ///  Gets or sets GetCustomLegendFormatCommand
        /// </summary>

        public RelayCommand GetCustomLegendFormatCommand { get; set; }

        /// <summary>
        /// Gets Or sets GetCustomNameCommand
        /// </summary>

        public RelayCommand GetCustomNameCommand { get; set; }

        /// <summary>
        /// Gets or sets CustomSeriesNameCommand
        /// </summary>

        public RelayCommand GetCustomSeriesNameCommand { get; set; }

        /// <summary>
        /// Gets or sets GetMeasureAndSeriesCommand
        /// </summary>

        public RelayCommand GetMeasureAndSeriesCommand { get; set; }

        /// <summary>
        /// Gets and sets iscustomLegendSeries
        /// </summary>

        public bool IsCustomLegendSeries
        {
            get { return _iscustomLegendSeries; }
            set { _iscustomLegendSeries = value; }
        }

        /// <summary>
        /// Gets or sets is enable custom legend in series
        /// </summary>

        public bool IsEnableCustomLegendInSeries
        {
            get { return _isEnableCustomLegendInSereis; }
            set { _isEnableCustomLegendInSereis = value; }
        }

        /// <summary>
        /// Gets and sets IsGeneralCustomLegend
        /// </summary>

        public bool IsGeneralCustomLegend
        {
            get { return _IsGeneralCustomLegend; }
            set { _IsGeneralCustomLegend = value; }
        }

        /// <summary>
        /// Gets and Sets isGroupCustomLegend
        /// </summary>

        public bool IsGroupCustomLegend
        {
            get { return _isGroupCustomLegend; }
            set { _isGroupCustomLegend = value; }
        }

        /// <summary>
        /// Gets or sets IsOkButtonEnable
        /// </summary>

        public bool IsOkButtonEnable
        {
            get
            {
                return _isOkButtonEnable;
            }

            set
            {
                _isOkButtonEnable = value;
                OnPropertyChanged("IsOkButtonEnable");
            }
        }

        /// <summary>
        /// Gets Group Custom Name
        /// </summary>
        private void GetCustomGroupName(object sender)
        {
            // Only blank names are filled, so names the user already typed are kept. Throws if
            // ChartGroupColumnName has not been assigned.
            foreach (CustomLegend item in ChartGroupColumnName)
                if (string.IsNullOrEmpty(item.CustomName))
                    item.CustomName = item.DisplayName;
        }

        /// <summary>
        /// Gets CustomLegend Format
        /// </summary>
        private void GetCustomLegendFormat(object sender)
        {
            // The command parameter must be the TextBox itself; any other object makes this cast
            // throw.
            TextBox textBox = (TextBox)sender;
            if (!string.IsNullOrEmpty(textBox.Text))
            {
                CustomLegendFormat = textBox.Text;
                CustomLegendValidateFormat = "";
                // The Tag is set to "Error" for empty text and cleared otherwise; a style may key
                // on it to mark the box invalid.
                textBox.Tag = "";
                IsOkButtonEnable = true;
            }
            else
            {
                // Empty text is not copied into CustomLegendFormat, so the last valid format is
                // kept while OK stays disabled.
                textBox.Tag = "Error";
                CustomLegendValidateFormat = Localization.ResourceWrapper.LegendTextValidate;
                IsOkButtonEnable = false;
            }
        }

        /// <summary>
        /// Gets CustomLegend Selection Format
        /// </summary>
        private void GetCustomLegendSelectionFormat(object sender)
        {
            // Appends a placeholder for the chosen item, e.g. a format "Sales " and item "Region"
            // becomes "Sales {{:Region}}". The parameter must be a ListBoxItem whose Content is a
            // TextBlock, or this throws.
            CustomLegendFormat = CustomLegendFormat + "{{:" + ((sender as ListBoxItem).Content as TextBlock).Text + "}}";
        }

        /// <summary>
        /// Gets CustomName
        /// </summary>
        private void GetCustomName(object sender)
        {
            // Same rule as GetCustomGroupName, applied to ChartColumnName.
            foreach (CustomLegend item in ChartColumnName)
                if (string.IsNullOrEmpty(item.CustomName))
                    item.CustomName = item.DisplayName;
        }

        /// <summary>
        /// Same rule as GetCustomGroupName, applied to ChartSeriesColumnName.
        /// </summary>
        private void GetCustomSeriesName(object sender)
        {
            foreach (CustomLegend item in ChartSeriesColumnName)
                if (string.IsNullOrEmpty(item.CustomName))
                    item.CustomName = item.DisplayName;
        }

        /// <summary>
        /// Condition Format Click Event
        /// </summary>
        /// <param name="sender"></param>
        private void OkClick(object sender)
        {

            // IsCreated is true only when the parameter is the string "OK"; null or any other
            // value is reported as a cancel.
            _eventAggregator.GetEvent<CustomLegendEvents>().Publish(new CustomLegendEventArgs()
            {
                IsCreated = sender != null && sender.Equals("OK")

            });
        }
    }

    /// <summary>
    /// Custom legend event
    /// </summary>
    public class CustomLegendEvents : PubSubEvent<CustomLegendEventArgs>
    {
    }
}
