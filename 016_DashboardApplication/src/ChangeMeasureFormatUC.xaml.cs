/*
 * Hosts a modal window for changing a measure's format. The constructor takes the event aggregator
 * from the main window's view model, builds a ChangeMeasureFormatViewModel around it, makes that
 * the data context and subscribes to MeasureFormatChangeExecution. When that event is published,
 * the handler closes the window. Dispose removes the subscription whose token the constructor
 * saved, so callers should dispose the window once it is finished.
 */
namespace DashboardApplication
{
    using DashboardApplication.ViewModel;
    using System.Diagnostics.CodeAnalysis;
    #region Change Measure Format
    /// <summary>
    /// Interaction logic of measure format change.
    /// </summary>
    /// <completionlist cref="DashboardApplication.ChangeMeasureFormatUC"/>
    public partial class ChangeMeasureFormatUC : CustomControls.DDModalWindow, System.IDisposable
    {
        #region Fields

        private ChangeMeasureFormatViewModel _viewModel;
        private Prism.Events.IEventAggregator _eventAggregator;
        #endregion

        #region Public Properties
        public ChangeMeasureFormatViewModel ViewModel
        {
            get { return this._viewModel; }
            set { this._viewModel = value; }
        }
        private Prism.Events.SubscriptionToken MeasureFormatExecutionSubscription { get; set; }
        #endregion
        #region Constructor

        /// <summary>
        /// Intializes a new instance of <see cref="ChangeMeasureFormatUC"/>.
        /// </summary>
        /// <completionlist cref="DashboardApplication.ChangeMeasureFormatUC.#ctor(DashboardApplication.ViewModel.MainWindowViewModel)"/>
        public ChangeMeasureFormatUC(MainWindowViewModel mainWindowViewModel)
        {
            this.InitializeComponent();
            this._eventAggregator = mainWindowViewModel.EventAggregator;
            // One instance is stored in ViewModel and used as DataContext, so the bindings and the
            // subscription lambda share the same view model.
            this.DataContext = this.ViewModel = new ChangeMeasureFormatViewModel(this._eventAggregator);

            //#207458-Fixed memory leak issue in Dashboard designer
            this._eventAggregator.GetEvent<MeasureFormatChangeExecution>().Unsubscribe(MeasureFormatExecutionSubscription);
            // The token is kept so Dispose can unsubscribe later; the lambda passes the view model
            // as sender and the event payload as the arguments.
            MeasureFormatExecutionSubscription = this._eventAggregator.GetEvent<MeasureFormatChangeExecution>().Subscribe(i => ViewModel_MeasureFormatChanged(this.ViewModel, i));
        }



        #endregion
        public void Dispose()
        {
            Dispose(true);
            // Suppress finalization.
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The argument is not read; the method only unsubscribes the token saved in the
        /// constructor.
        /// </summary>
        private void Dispose(bool v)
        {
            //#207458-Fixed memory leak issue in Dashboard designer
            this._eventAggregator.GetEvent<MeasureFormatChangeExecution>().Unsubscribe(MeasureFormatExecutionSubscription);
        }

        #region ViewModel Event Handlers

        /// <summary>
        /// Sender and payload are not used, and the subscription has no filter, so any publication
        /// of the event closes this window.
        /// </summary>
        private void ViewModel_MeasureFormatChanged(object sender, FieldCustomizationEventArgs e)
        {
            this.Close();
        }

        #endregion
    }
    #endregion
}
