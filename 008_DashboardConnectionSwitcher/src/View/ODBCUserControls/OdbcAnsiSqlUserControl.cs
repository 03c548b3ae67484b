using System.Windows.Controls;
using System.Windows.Interactivity;
using DashboardConnectionSwitcher.DataProvider;

namespace DashboardConnectionSwitcher.View.ODBCUserControls
{
    /// <summary>
    /// Interaction logic for OdbcAnsiSqlUserControl.xaml
    /// </summary>
    public partial class OdbcAnsiSqlUserControl : UserControl
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the OdbcAnsiSqlUserControl.xaml.cs class
        /// </summary>
        public OdbcAnsiSqlUserControl()
        {
            // Builds the controls declared in the paired XAML; the named elements do not exist
            // until this call returns.
            this.InitializeComponent();
        }

        #endregion Constructor
    }

    /// <summary>
    /// Interaction logic for OdbcMSAccessUserControl.xaml
    /// </summary>
    public partial class OdbcMSAccessUserControl : UserControl
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the OdbcMSAccessUserControl.xaml.cs class
        /// </summary>
        public OdbcMSAccessUserControl()
        {
            // Same as above: the XAML-declared parts of the Access panel are only usable after
            // this call.
            this.InitializeComponent();
        }

        #endregion Constructor
    }
}
