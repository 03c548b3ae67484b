/*
 * User control for a top-level record row whose view model is assigned from outside through
 * ViewModel. The IsSsas dependency property disables ComboSummary when it becomes true; setting it
 * back to false does not re-enable the combo. Changing the column selection clears the
 * EnableCondition check box, so the condition has to be switched on again after each column
 * change.
 */
namespace DashboardApplication
{
    using DashboardApplication.ViewModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Diagnostics.CodeAnalysis;
    #region Top Level Record
    /// <summary>
    /// Interaction logic of top level record.
    /// </summary>
    /// <completionlist cref="DashboardApplication.TopLevelRecord"/>
    public partial class TopLevelRecord : UserControl
    {
        #region Instance property

        /// <summary>
        /// Defaults to false, and the callback runs only when the value changes, so ComboSummary
        /// keeps its XAML state unless IsSsas is set to true.
        /// </summary>
        public static readonly DependencyProperty IsSsasProperty =
            DependencyProperty.Register(
            "IsSsas",
             typeof(bool), typeof(TopLevelRecord),
             new PropertyMetadata(false, (obj, args) =>
             {
                 // Only a true value is acted on; obj is cast with as and assumed to be a
                 // TopLevelRecord, the owner type registered above.
                 if ((bool)args.NewValue == true)
                 {
                     (obj as TopLevelRecord).ComboSummary.IsEnabled = false;
                 }
             }));
        #endregion

        #region Field

        private TopLevelRecordViewModel _viewModel;

        #endregion

        #region Public Properties

        public TopLevelRecordViewModel ViewModel
        {
            get { return this._viewModel; }
            set { this._viewModel = value; }
        }

        public bool IsSsas
        {
            get { return (bool)GetValue(IsSsasProperty); }
            set { SetValue(IsSsasProperty, value); }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Intializes a new instance of <see cref="TopLevelRecord"/>
        /// </summary>
        /// <completionlist cref="DashboardApplication.TopLevelRecord.#ctor"/>
        public TopLevelRecord()
        {

            this.InitializeComponent();
        }
        #endregion

        #region Control Event Handlers
        /// <summary>
        /// Event occured while Changing the selection in Combo column.
        /// </summary>
        /// <completionlist cref="DashboardApplication.TopLevelRecord.cmbColumn_SelectionChanged(System.Object, System.Windows.RoutedEventArgs)"/>
        public void cmbColumn_SelectionChanged(object sender, RoutedEventArgs e)
        {
            // Every selection change resets the check box to unchecked, whatever its previous
            // state.
            this.EnableCondition.IsChecked = false;
        }


        private void EnableCondition_Checked(object sender, RoutedEventArgs e)
        {
            // Writes back the sender's current IsChecked; Value throws if the check box is in the
            // indeterminate (null) state.
            EnableCondition.IsChecked = (sender as CheckBox).IsChecked.Value;
        }

        #endregion
    }
    #endregion
}
