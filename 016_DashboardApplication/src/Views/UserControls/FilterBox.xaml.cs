/*
 * A modal window that lists comparison and range operations for a measure filter and closes itself
 * once its view model reports that the filter ran. The constructor fills the operation combo box
 * from localized strings, makes a new view model the data context, and subscribes to that view
 * model's FilterExecuted event.
 */
using DashboardApplication.Localization;
using DashboardApplication.ViewModel;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace DashboardApplication.Views.UserControls
{
    /// <summary>
    /// Interaction logic for FilterBox.xaml
    /// </summary>
    public partial class FilterBox : CustomControls.DDModalWindow
    {
        private DashboardApplication.ViewModel.FilterBoxViewModel _viewModel;

        public FilterBox()
        {
            this.InitializeComponent();
            // The list order fixes each operation's index in cmbMeasureOperations: equals, not
            // equals, the four ordering comparisons, then between and not between.
            measureItem = new List<string>() { ResourceWrapper.GridCustomizationConditionalFormattingHeaderTextConditionTypeValuesEquals, 
                ResourceWrapper.GridCustomizationConditionalFormattingHeaderTextConditionTypeValuesNotEquals, 
                ResourceWrapper.GridCustomizationConditionalFormattingHeaderTextConditionTypeValuesLessThan, 
                ResourceWrapper.GridCustomizationConditionalFormattingHeaderTextConditionTypeValuesGreaterThan, 
                ResourceWrapper.GridCustomizationConditionalFormattingHeaderTextConditionTypeValuesLessThanOrEqual,
                ResourceWrapper.GridCustomizationConditionalFormattingHeaderTextConditionTypeValuesGreaterThanOrEqual,
                ResourceWrapper.UserControlMultipleSelectionComboBoxIsBetween, 
                ResourceWrapper.UserControlMultipleSelectionComboBoxIsNotBetween };
            cmbMeasureOperations.ItemsSource = measureItem;
            // Bindings and code share this single instance. Assigning ViewModel later changes
            // neither DataContext nor the event subscription.
            this.DataContext = this.ViewModel = new FilterBoxViewModel();
            this.ViewModel.FilterExecuted += new FilterBoxViewModel.FilterBoxEventHandler(ViewModel_FilterExecuted);
        }

        public DashboardApplication.ViewModel.FilterBoxViewModel ViewModel
        {
            get { return _viewModel; }
            set { _viewModel = value; }
        }

        /// <summary>
        /// Any FilterExecuted raise closes the window, whatever the event arguments hold.
        /// </summary>
        void ViewModel_FilterExecuted(object sender, FieldCustomizationEventArgs e)
        {
            this.Close();

        }

        /// <summary>
        /// Used as the combo box source in the constructor. Reassigning it later does not rebind
        /// cmbMeasureOperations.
        /// </summary>
        internal List<string> measureItem {
            get;
            set;
        }
    }
}
