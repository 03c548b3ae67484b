using System.Data;
using DashboardApplication.Helpers;
using Prism.Events;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Engine;

namespace DashboardApplication.ViewModel
{
    using System.Windows.Input;

    /// <summary>
    ///     View Model for Measure Add Filter Dialog box
    /// </summary>
    public class MeasureFilterViewModel : ViewModelBase
    {
        #region Fields

        /// <summary>
        ///     _dataEngine - Instance to the Relational Engine
        /// </summary>
        private RelationalEngine _dataEngine;

        /// <summary>
        ///     _isApplyEnabled - IsEnabled property for Apply Button
        /// </summary>
        private bool _isApplyEnabled;

        /// <summary>
        /// Bound to the view. Raising CloseWindow is what tells the dialog to close.
        /// </summary>
        private bool _isWindowClosed;

        /// <summary>
        ///     _measureCondition - Selected value of condition
        /// </summary>
        private string _measureCondition;

        /// <summary>
        ///     _reset - IsEnabled property for Reset button
        /// </summary>
        private bool _reset;


        /// <summary>
        /// Never set inside this class; it is exposed through IsResetClicked for the view or its
        /// owner.
        /// </summary>
        private bool _resetClicked;

        /// <summary>
        ///     _schemaNode - Instance of the Schema Info
        /// </summary>
        private SchemaInfo _schemaNode;

        /// <summary>
        ///     _selectedValue - Selected String
        /// </summary>
        private string _selectedValue;

        /// <summary>
        ///     _selectedValue2 - Second selected String
        /// </summary>
        private string _selectedValue2;


        #endregion

        #region Constructor

        #region Custom Constructor

        /// <summary>
        /// Results leave this dialog only as published events, not as return values.
        /// </summary>
        private readonly IEventAggregator _eventAggregator;
        /// <summary>
        ///     Initializes a new instance of the <see cref="MeasureFilterViewModel" /> class.
        /// </summary>
        public MeasureFilterViewModel(IEventAggregator eventAggregator)
        {
            // The commands are created here and never reassigned inside this class, so bindings
            // made at load time stay valid.
            _eventAggregator = eventAggregator;
            // Creating relay command.
            FilterCommand = new RelayCommand(FilterCommandExecuted);
            ResetCommand = new RelayCommand(ResetClick);
            MeasureTextChanged = new RelayCommand(MeaureTextChange);
            PreviewKeyDownCommand = new RelayCommand(PreviewKeyDownCommandExecution);
        }

        /// <summary>
        /// Pressing Return applies the filter exactly as the OK button does. Every other key, and
        /// any argument that is not a KeyEventArgs, is ignored.
        /// </summary>
        private void PreviewKeyDownCommandExecution(object obj)
        {
            KeyEventArgs args = obj as KeyEventArgs;
            if (args != null && args.Key == Key.Return)
            {
                FilterCommandExecuted("OK");
            }
        }

        #endregion

        #endregion

        #region Properties

        #region Public Properties

        /// <summary>
        /// Tokens for subscriptions held by whoever opens this dialog, kept so they can later be
        /// unsubscribed.
        /// </summary>
        public SubscriptionToken MeasureToken { get; set; }
        public SubscriptionToken ResetToken { get; set; }
        #region ApplyButtonEnabled

        /// <summary>
        ///     Gets or sets a value indicating whether ApplyButtonEnabled.
        /// </summary>
        public bool ApplyButtonEnabled
        {
            get
            {
                return _isApplyEnabled;
            }

            set
            {
                _isApplyEnabled = value;
                this.OnPropertyChanged("ApplyButtonEnabled");
            }
        }

        #endregion

        #region CloseWindow

        /// <summary>
        ///     Gets or sets the value of window close property
        /// </summary>
        public bool CloseWindow
        {
            get
            {
                return _isWindowClosed;
            }

            set
            {
                _isWindowClosed = value;
                this.OnPropertyChanged("CloseWindow");
            }
        }
        #endregion

        #region DataEngine

        /// <summary>
        ///     Gets or sets the Relational Engine instance
        /// </summary>
        public RelationalEngine DataEngine
        {
            get
            {
                return _dataEngine;
            }

            set
            {
                // Unlike most properties here, DataEngine and SchemaNode raise no change
                // notification, so they have to be set before the view binds to them.
                _dataEngine = value;
            }
        }
        #endregion

        #region Filter Command

        /// <summary>
        ///     Gets or sets the FilterCommand.
        /// </summary>
        public RelayCommand FilterCommand
        {
            get;
            set;
        }

        #endregion

        #region IsResetClicked

        /// <summary>
        ///     Gets or sets a value indicating whether is reset clicked.
        /// </summary>
        public bool IsResetClicked
        {
            get
            {
                return _resetClicked;
            }

            set
            {
                _resetClicked = value;
                this.OnPropertyChanged("IsResetClicked");
            }
        }

        #endregion

        #region Measure Condition Changed

        /// <summary>
        ///     Gets or sets the Measure Text box value changed
        /// </summary>
        public RelayCommand MeasureTextChanged
        {
            get;
            set;
        }
        #endregion

        #region Reset Command

        /// <summary>
        ///     Gets or sets the ResetCommand.
        /// </summary>
        public RelayCommand ResetCommand
        {
            get;
            set;
        }

        public RelayCommand PreviewKeyDownCommand
        {
            get;
            set;
        }

        #endregion

        #region ResetEnabled

        /// <summary>
        ///     Gets or sets a value indicating whether ResetEnabled.
        /// </summary>
        public bool ResetEnabled
        {
            get
            {
                return _reset;
            }

            set
            {
                _reset = value;
                this.OnPropertyChanged("ResetEnabled");
            }
        }

        #endregion

        #region SchemaNode

        /// <summary>
        ///     Gets or sets the Schema Node instance
        /// </summary>
        public SchemaInfo SchemaNode
        {
            get
            {
                return _schemaNode;
            }

            set
            {
                _schemaNode = value;
            }
        }
        #endregion

        #region SelectedConditionMeasure

        /// <summary>
        ///     Gets or sets the selected measure condition.
        /// </summary>
        public string SelectedConditionMeasure
        {
            get
            {
                return _measureCondition;
            }

            set
            {
                _measureCondition = value;
                this.OnPropertyChanged("SelectedConditionMeasure");
            }
        }

        #endregion

        #region SelectedValue

        /// <summary>
        ///     Gets or sets the SelectedValue.
        /// </summary>
        public string SelectedValue
        {
            get
            {
                return _selectedValue;
            }

            set
            {
                _selectedValue = value;
                this.OnPropertyChanged("SelectedValue");
            }
        }

        #endregion

        #region SelectedValue2

        /// <summary>
        ///     Gets or sets the SelectedValue2.
        /// </summary>
        public string SelectedValue2
        {
            get
            {
                return _selectedValue2;
            }

            set
            {
                _selectedValue2 = value;
                this.OnPropertyChanged("SelectedValue2");
            }
        }

        #endregion

        #region Table

        /// <summary>
        ///     Gets or sets Table
        /// </summary>
        public DataTable Table
        {
            get;
            set;
        }
        #endregion

        #endregion

        #endregion

        #region Methods
        /// <summary>
        ///     The filter command executed.
        /// </summary>
        /// <param name="sender">
        ///     The sender.
        /// </param>
        private void FilterCommandExecuted(object sender)
        {
            // Published for both apply and cancel. Subscribers use IsCreated to tell them apart:
            // it is false for a null argument or any argument other than "OK".
            _eventAggregator.GetEvent<MeasureFilterExecutedEvents>().Publish(new MeasureCustomizationEventArgs() { IsCreated = sender != null && sender.Equals("OK") });
        }

        /// <summary>
        /// Measure Text Box Change event
        /// </summary>
        /// <param name="sender"></param>
        private void MeaureTextChange(object sender)
        {
            // Any edit to the measure text enables Apply. Nothing in this class ever disables it
            // again.
            ApplyButtonEnabled = true;
        }

        private void ResetClick(object sender)
        {
            // Carries no data, and IsCreated stays false. Subscribers handle the reset itself.
            _eventAggregator.GetEvent<ResetButtonClickEvents>().Publish(new MeasureCustomizationEventArgs { });
        }

        #endregion
    }

    #region EventArgs

    /// <summary>
    /// Raised when the dialog is applied or cancelled.
    /// </summary>
    public class MeasureFilterExecutedEvents : PubSubEvent<MeasureCustomizationEventArgs>
    {
    }
    /// <summary>
    /// Raised when Reset is clicked.
    /// </summary>
    public class ResetButtonClickEvents : PubSubEvent<MeasureCustomizationEventArgs>
    {
    }
    #endregion
}
