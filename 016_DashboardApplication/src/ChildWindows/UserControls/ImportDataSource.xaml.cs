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
    public class ImportDataSource : CustomControls.DDModalWindow, System.Windows.Markup.IComponentConnector, System.Windows.Markup.IStyleConnector {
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

        /// <summary>
        /// InitializeComponent
        /// </summary>
        [GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [DebuggerNonUserCodeAttribute()]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/Syncfusion Dashboard Designer;component/childwindows/views/importdatasource.xaml", System.UriKind.Relative);
            
            #line 1 "..\..\..\ChildWindows\UserControls\ImportDataSource.xaml"
            System.Windows.Application.LoadComponent(this, resourceLocater);
            
            #line default
            #line hidden
        }

        [GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [DebuggerNonUserCodeAttribute()]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal System.Delegate _CreateDelegate(System.Type delegateType, string handler) {
            return System.Delegate.CreateDelegate(delegateType, this, handler);
        }
        
        [GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [DebuggerNonUserCodeAttribute()]
        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        [SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
        [SuppressMessage("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily")]
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId)
            {
            case 1:
            this.ImportDataSourceUc = ((DashboardApplication.ChildWindows.UserControls.ImportDataSource)(target));
            return;
            case 2:
            this.ContentArea = ((System.Windows.Controls.Grid)(target));
            return;
            case 3:
            this.DataTabControl = ((System.Windows.Controls.TabControl)(target));
            return;
            case 4:
            this.DataListSection = ((System.Windows.Controls.Grid)(target));
            return;
            case 6:
            this.headerPanel = ((System.Windows.Controls.GridViewColumn)(target));
            return;
            case 9:
            this.import = ((System.Windows.Controls.Button)(target));
            return;
            }
            this._contentLoaded = true;
        }
        
        [GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [DebuggerNonUserCodeAttribute()]
        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        [SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
        [SuppressMessage("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily")]
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        void System.Windows.Markup.IStyleConnector.Connect(int connectionId, object target) {
            switch (connectionId)
            {
            case 5:
            
            #line 81 "..\..\..\ChildWindows\UserControls\ImportDataSource.xaml"
            ((System.Windows.Controls.CheckBox)(target)).Click += new System.Windows.RoutedEventHandler(this.DataSourceField_Click);
            
            #line default
            #line hidden
            return;
            case 7:
            
            #line 120 "..\..\..\ChildWindows\UserControls\ImportDataSource.xaml"
            ((System.Windows.Controls.CheckBox)(target)).Click += new System.Windows.RoutedEventHandler(this.ServerField_Click);
            
            #line default
            #line hidden
            return;
            case 8:
            
            #line 105 "..\..\..\ChildWindows\UserControls\ImportDataSource.xaml"
            ((System.Windows.Controls.CheckBox)(target)).Click += new System.Windows.RoutedEventHandler(this.RecentField_Click);
            
            #line default
            #line hidden
            return;
            }
        }
        
        #line 20 "..\..\..\ChildWindows\UserControls\ImportDataSource.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal ImportDataSource ImportDataSourceUc;
        
        #line default
        #line hidden
        
        
        #line 22 "..\..\..\ChildWindows\UserControls\ImportDataSource.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.Grid ContentArea;
        
        #line default
        #line hidden
        
        
        #line 42 "..\..\..\ChildWindows\UserControls\ImportDataSource.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.TabControl DataTabControl;
        
        #line default
        #line hidden
        
        
        #line 63 "..\..\..\ChildWindows\UserControls\ImportDataSource.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.Grid DataListSection;
        
        #line default
        #line hidden
        
        
        #line 139 "..\..\..\ChildWindows\UserControls\ImportDataSource.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.GridViewColumn headerPanel;
        
        #line default
        #line hidden
        
        
        #line 166 "..\..\..\ChildWindows\UserControls\ImportDataSource.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.Button import;
        
        #line default
        #line hidden

        private bool _contentLoaded;
    }
}
