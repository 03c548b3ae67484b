/*
 * Code-behind for the pivot grid properties view, exposing the view model it finds in its data
 * context.
 */
using System.Windows.Controls;
using DashboardApplication.ViewModel.Customization;

namespace DashboardApplication.Views.Customization
{
    /// <summary>
    ///     Interaction logic for PivotGridPropertiesWindow.xaml
    /// </summary>
    public partial class PivotGridPropertiesWindow : UserControl
    {
        #region Public Constructors

        public PivotGridPropertiesWindow()
        {
            InitializeComponent();
            // The view model is read from whatever DataContext exists once InitializeComponent has
            // run; the 'as' cast leaves ViewModel null if that context is missing or of another
            // type.
            ViewModel = DataContext as PivotGridPropertiesViewModel;

        }

        #endregion Public Constructors

        #region Public Properties

        public PivotGridPropertiesViewModel ViewModel { get; set; }

        #endregion Public Properties
    }
}
