namespace DashboardApplication.Views.UserControls
{
    #region NameSpace
    using Prism.Events;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;
    using ViewModel;
    #endregion

    /// <summary>
    /// Represents classes and functionality for measure filter.
    /// </summary>
    /// <seealso cref="CustomControls.DDModalWindow" />
    /// <seealso cref="System.Windows.Markup.IComponentConnector" />
    public partial class MeasureFilter : CustomControls.DDModalWindow
    {
        /// <summary>
        /// The event aggregator
        /// </summary>
        private IEventAggregator eventAggregator;

        /// <summary>
        /// Initializes a new instance of the <see cref="MeasureFilter"/> class.
        /// </summary>
        /// <param name="mainWindowViewModel">The main window view model.</param>
        public MeasureFilter(MainWindowViewModel mainWindowViewModel)
        {
            // This must run first, because cmbMeasureOperations and the other named elements are
            // null until the XAML is loaded.
            this.InitializeComponent();
            this.measureItem = new List<string>() { DashboardApplication.Localization.ResourceWrapper.GridCustomizationConditionalFormattingHeaderTextConditionTypeValuesEquals,
            DashboardApplication.Localization.ResourceWrapper.GridCustomizationConditionalFormattingHeaderTextConditionTypeValuesNotEquals,
            DashboardApplication.Localization.ResourceWrapper.GridCustomizationConditionalFormattingHeaderTextConditionTypeValuesLessThan,
            DashboardApplication.Localization.ResourceWrapper.GridCustomizationConditionalFormattingHeaderTextConditionTypeValuesGreaterThan,
            DashboardApplication.Localization.ResourceWrapper.GridCustomizationConditionalFormattingHeaderTextConditionTypeValuesLessThanOrEqual,
            DashboardApplication.Localization.ResourceWrapper.GridCustomizationConditionalFormattingHeaderTextConditionTypeValuesGreaterThanOrEqual,
            DashboardApplication.Localization.ResourceWrapper.UserControlMultipleSelectionComboBoxIsBetween,
            DashboardApplication.Localization.ResourceWrapper.UserControlMultipleSelectionComboBoxIsNotBetween};
            // The combo box lists localized display text, so the selected item is a localized
            // string.
            this.cmbMeasureOperations.ItemsSource = this.measureItem;
            this.DataContext = this.ViewModel = new MeasureFilterViewModel(mainWindowViewModel.EventAggregator);
            // This is the same aggregator given to the view model, so Dispose unsubscribes from
            // the instance the tokens came from.
            this.eventAggregator = mainWindowViewModel.EventAggregator;
            this.ViewModel.PropertyChanged += this.ViewModel_PropertyChanged;
        }

        /// <summary>
        /// Gets or sets the view model.
        /// </summary>
        /// <value>
        /// The view model.
        /// </value>
        public MeasureFilterViewModel ViewModel { get; set; }

        /// <summary>
        /// Gets or sets the measure item.
        /// </summary>
        internal List<string> measureItem { get; set; }

        /// <summary>
        /// Handles the PropertyChanged event of the ViewModel control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="PropertyChangedEventArgs"/> instance containing the event data.</param>
        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The property name is matched as a literal string, so renaming CloseWindow in the
            // view model stops this window from closing.
            if (e.PropertyName.Equals("CloseWindow"))
            {
                // Assigning DialogResult is what closes the window; the value passed is the view
                // model's CloseWindow, read only after its change notice.
                this.DialogResult = this.ViewModel.CloseWindow;
            }
        }

        /// <summary>
        /// Disposes the specified view model instance.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Release all resources used by the current instance of MeasureFilter class.
        /// </summary>
        /// <param name="disposing"><see cref="T:true" /> to release both managed and unmanaged resources; <see cref="T:false" /> to release only unmanaged resources.</param>
        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Both the MeasureToken and ResetToken subscriptions are on the same event type,
                // so each token has to be released separately.
                this.eventAggregator.GetEvent<ViewModel.MeasureFilterExecutedEvents>().Unsubscribe(this.ViewModel.MeasureToken);
                this.eventAggregator.GetEvent<ViewModel.MeasureFilterExecutedEvents>().Unsubscribe(this.ViewModel.ResetToken);
            }
        }
    }
}
