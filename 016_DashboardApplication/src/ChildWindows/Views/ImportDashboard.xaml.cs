/*
 * A modal dialog for choosing dashboards to import from three lists: the dashboard collection,
 * recent dashboards, and server categories. The import button starts disabled or enabled as the
 * markup sets it. Each click handler then recomputes it from the check state of its own list. On
 * load, the first entry of the view model's SelectedDashboards is preselected and checked. The
 * view model closes the window through the two-way IsClose binding.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using DashboardApplication.ChildWindows.ViewModel;
using DashboardApplication.CustomControls;
using DashboardApplication.DesignerLogManager;

namespace DashboardApplication.ChildWindows.Views
{
    /// <summary>
    /// Interaction logic for ImportDashboard.xaml
    /// </summary>
    public partial class ImportDashboard : DDModalWindow
    {
        #region Member
        /// <summary>
        /// Backing field for ImportViewModel.
        /// </summary>
        private ImportDashboardViewModel _import; 
        #endregion Member

        #region Properties

        /// <summary>
        /// The window closes only when the new value is true.
        /// </summary>
        public static readonly DependencyProperty IsCloseProperty =
                   DependencyProperty.Register(
                       "IsClose",
                      typeof(bool),
                       typeof(ImportDashboard),
                       new PropertyMetadata(false,
                           new PropertyChangedCallback((obj, args) =>
                           {
                               if ((bool)args.NewValue)
                               {
                                   (obj as ImportDashboard).Close();
                               }
                           })
                       ));

        public bool IsClose
        {
            get
            {
                return (bool)GetValue(IsCloseProperty);
            }
            set
            {
                SetValue(IsCloseProperty, value);
            }
        }

        public ImportDashboardViewModel ImportViewModel
        {
            get
            {
                return _import;
            }
            set
            {
                _import = value;
            }
        }
        #endregion Properties
        #region Constructor

        public ImportDashboard()
        {
            InitializeComponent();
            // The handler is attached before the view model is created, but it runs only after the
            // window loads, and by then ImportViewModel has been set.
            Loaded += new RoutedEventHandler(ImportDashboard_Loaded);
            DataContext = ImportViewModel = new ImportDashboardViewModel();
            SetBinding(IsCloseProperty, new Binding() { Source = ImportViewModel, Path = new PropertyPath("IsClose"), Mode = BindingMode.TwoWay });
        }

        /// <summary>
        /// If SelectedDashboards is null, nothing happens. If it is empty, FirstOrDefault gives
        /// null, so nothing is checked and the button is unchanged. With two entries, the first
        /// becomes SelectedDashboard, it is checked, and the import button is enabled.
        /// </summary>
        private void ImportDashboard_Loaded(object sender, RoutedEventArgs e)
        {
            if (ImportViewModel.SelectedDashboards != null)
            {
                EventLogger.LogEvent("Import dashboard window loaded", EventLogger.Module.DashboardDesign, EventLogger.LogLevel.Debug);
                ImportViewModel.SelectedDashboard = ImportViewModel.SelectedDashboards.FirstOrDefault();
                if (ImportViewModel.SelectedDashboard != null)
                {
                    ImportViewModel.SelectedDashboard.IsChecked = true;
                    import.IsEnabled = true;
                }
            }
        }
        
        #endregion Constructor
         
        #region Event

        /// <summary>
        /// The button is enabled exactly when at least one item in DashboardCollection is checked,
        /// so unchecking the last checked item disables it.
        /// </summary>
        private void DashboardeField_Click(object sender, RoutedEventArgs e)
        {
            import.IsEnabled = ImportViewModel.DashboardCollection.Any(i => i.IsChecked);
        }

        /// <summary>
        /// The same rule applies to RecentDashboards, and an empty list leaves the button disabled.
        /// </summary>
        private void RecentField_Click(object sender, RoutedEventArgs e)
        {
            import.IsEnabled = ImportViewModel.RecentDashboards.Any(i => i.IsChecked);
        }

        /// <summary>
        /// A nested Any: the button is enabled if any detail in any category is checked. An empty
        /// CategoriesList, or categories with no checked details, disables it.
        /// </summary>
        private void ServerField_Click(object sender, RoutedEventArgs e)
        {
            import.IsEnabled = ImportViewModel.CategoriesList.Any(i => i.DashboardDetails.Any(j => j.IsChecked));
        }

        /// <summary>
        /// Any text change enables the button, whatever the text is, including an empty box.
        /// </summary>
        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            import.IsEnabled = true;
        }

        #endregion Event

       
    }
}
