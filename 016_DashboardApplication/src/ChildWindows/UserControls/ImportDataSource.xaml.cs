#region Using directives
using DashboardApplication.ChildWindows.UserControls.ViewModel;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
#endregion // Using directives.


#pragma warning disable 1591

namespace DashboardApplication.ChildWindows.UserControls {
    /// <summary>
    /// ImportDataSource
    /// </summary>
    public partial class ImportDataSource : CustomControls.DDModalWindow {
        #region ImportViewModel
        private ImportDataSourceViewModel _import;

        /// <summary>
        /// Gets or sets the ImportViewModel.
        /// </summary>
        /// <value>
        /// The ImportViewModel.
        /// </value>
        public ImportDataSourceViewModel ImportViewModel
        {
            get { return this._import; }
            set { this._import = value; }
        }
        #endregion //ImportViewModel

        #region Constructor
        public ImportDataSource()
        {
            this.InitializeComponent();
            this.DataContext = this.ImportViewModel = new ImportDataSourceViewModel();
            this.SetBinding(IsCloseProperty, new Binding("IsClose") { Source = this.ImportViewModel, Mode = BindingMode.TwoWay });
            this.SetBinding(DataSourceListVisibilityProperty, new Binding("IsListVisible") { Source = this.ImportViewModel, Mode = BindingMode.TwoWay });
        }
        #endregion // Constructor

        #region IsClose
        public static readonly DependencyProperty IsCloseProperty =
         DependencyProperty.Register("IsClose", typeof(bool), typeof(ImportDataSource), new PropertyMetadata(false,
             (obj, args) =>
             {
                    // set for close the window on changing the IsClose property value and this.close().
                    if ((bool)args.NewValue)
                     (obj as ImportDataSource).Close();                   
             }));
        /// <summary>
        /// Gets or sets the value whether it is closable.
        /// </summary>
        /// <value>
        /// IsClose
        /// </value>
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


        #endregion //IsClose

        #region DataSourceListVisibility
        public static readonly DependencyProperty DataSourceListVisibilityProperty =
          DependencyProperty.Register("DatasourceListVisibility", typeof(bool), typeof(ImportDataSource), new PropertyMetadata(false,
              (obj, args) =>
              {
              ImportDataSource ImportDataSource = obj as ImportDataSource;
              // Enable the data list section, or disable the content area and the import button.
              if ((bool)args.NewValue)
              {
                  if (ImportDataSource != null)
                      ImportDataSource.DataListSection.IsEnabled = true ;
              }
              else if (!(bool)args.NewValue)
              {
                  if (ImportDataSource != null)
                  {
                      ImportDataSource.ContentArea.IsEnabled = false;
                      ImportDataSource.import.IsEnabled = false;
                  }
              }
              }));
        /// <summary>
        /// Gets or sets the DataSourceListVisibility.
        /// </summary>
        /// <value>
        /// DataSourceListVisibility
        /// </value>
        public bool DataSourceListVisibility
        {
            get
            {
                return (bool)GetValue(DataSourceListVisibilityProperty);
            }
            set
            {
                SetValue(DataSourceListVisibilityProperty, value);
            }
        }
        #endregion // DataSourceListVisibility

        #region CheckBox_Changed

        /// <summary>
        /// Handles the Click event of the DataSourceField control.
        /// </summary>
        /// <param name="sender">Object that raised the event.</param>
        /// <param name="e">Event arguments.</param>
        private void DataSourceField_Click(object sender, RoutedEventArgs e)
        {
            this.import.IsEnabled =
                this.ImportViewModel.DataCollection.Any(i => i.IsChecked);
        }

        /// <summary>
        /// Handles the Click event of the RecentField control.
        /// </summary>
        /// <param name="sender">Object that raised the event.</param>
        /// <param name="e">Event arguments.</param>
        private void RecentField_Click(object sender, RoutedEventArgs e)
        {
            this.import.IsEnabled =
                 this.ImportViewModel.RecentDataSources.Any(i => i.IsChecked);
        }

        /// <summary>
        /// Handles the Click event of the ServerField control.
        /// </summary>
        /// <param name="sender">Object that raised the event.</param>
        /// <param name="e">Event arguments.</param>
        private void ServerField_Click(object sender, RoutedEventArgs e)
        {
            this.import.IsEnabled =
                 this.ImportViewModel.ServerDataSource.Any(i => i.IsChecked);
        }
        #endregion //CheckBox_Changed

    }
}
