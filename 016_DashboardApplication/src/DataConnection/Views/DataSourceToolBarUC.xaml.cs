#region USING DIRECTIVES

using System.Windows;
using System.Windows.Controls;
using DashboardApplication.DataConnection.ViewModel;

#endregion USING DIRECTIVES

namespace DashboardApplication.DataConnection.Views
{
	/// <summary>
	/// Interaction logic for DataSourceToolBarUC.xaml
	/// </summary>
	public partial class DataSourceToolBar : UserControl
	{
        /// <summary>
        /// DISABLE EDIT CONNECTION BUTTON PROPERTY
        /// </summary>
        public static readonly DependencyProperty DisableEditConnectionButtonProperty = DependencyProperty.Register(
            "DisableEditConnectionButton", typeof(bool), typeof(DataSourceToolBar), new PropertyMetadata(false, (obj, args) =>
            {
                DataSourceToolBar dataSourceToolBar = (DataSourceToolBar)obj;
                if (dataSourceToolBar != null)
                {
                    // The button is enabled exactly when the flag is false; this runs only when
                    // the value changes.
                    dataSourceToolBar.EditConnectionButton.IsEnabled = !(bool)args.NewValue;
                }
            }));

        /// <summary>
        /// SCHEMA COUNT PROPERTY: the buttons of the tool bar are shown while the data design
        /// view holds tables.
        /// </summary>
        public static readonly DependencyProperty SchemaCountProperty = DependencyProperty.Register(
            "SchemaCount", typeof(Visibility), typeof(DataSourceToolBar), new PropertyMetadata(Visibility.Visible));

		/// <summary>
		/// Initializes a new instance of the <see cref="DataSourceToolBar"/> class
		/// </summary>
		public DataSourceToolBar()
		{
			InitializeComponent();            
			// The callback does not run for the default value, so the initial enabled state is set
			// here from the property.
			EditConnectionButton.IsEnabled = !DisableEditConnectionButton;
            // The view model becomes the DataContext after InitializeComponent, so bindings
            // resolve against it.
            DataContext = ViewModel = new DataSourceToolBarViewModel();
		}

        #region PROPERTIES

        /// <summary>
		/// DATA CONTEXT PROPERTY
		/// </summary>
		public DataSourceToolBarViewModel ViewModel { get; set; }

        /// <summary>
        /// GET and SET THE DISABLE EDIT CONNECTION BUTTON PROPERTY
        /// </summary>
        public bool DisableEditConnectionButton
		{
            get { return (bool)GetValue(DisableEditConnectionButtonProperty); }
            set { SetValue(DisableEditConnectionButtonProperty, value); }
		}

        /// <summary>
        /// GET and SET THE SCHEMA COUNT PROPERTY
        /// </summary>
        public Visibility SchemaCount
        {
            get { return (Visibility)GetValue(SchemaCountProperty); }
            set { SetValue(SchemaCountProperty, value); }
        }

		#endregion PROPERTIES
	}
}
