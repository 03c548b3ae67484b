using DashboardApplication.DashboardControls.PropertyWindow.ViewModel;
using Syncfusion.Dashboard.Base.Serialization;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;

namespace DashboardApplication.DashboardControls.PropertyWindow.Views
{
    /// <summary>
    /// Interaction logic for CustomWidgetsPropertiesWindow.xaml
    /// </summary>  
    public class CustomWidgetsPropertiesWindow : UserControl, System.Windows.Markup.IComponentConnector
    {
        private ObservableCollection<CustomProperty> _customProperties;

        public ObservableCollection<CustomProperty> CustomProperties
        {
            get { return _customProperties; }
            set { _customProperties = value; }
        }

        [SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal CustomWidgetsPropertiesWindow ChartUC;
        [SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.ListBox CustomGroupCollectionList;
        [SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.Primitives.ToggleButton Properties_Link;
        [SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.Primitives.ToggleButton Properties_Container;
        private bool _contentLoaded;

        public CustomWidgetsPropertiesWindow()
        {
            this.InitializeComponent();
            this.ViewModel = this.DataContext as CustomWidgetsPropertiesViewModel;
            this.IsVisibleChanged += CustomWidgetsPropertiesWindow_IsVisibleChanged;
        }

        private void CustomWidgetsPropertiesWindow_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (!System.Convert.ToBoolean(e.OldValue))
            {
                ViewModel.CustomWidget.IsPropertyLoaded = false;
            }
        }

        public CustomWidgetsPropertiesViewModel ViewModel { get; set; }

        /// <summary>
        /// InitializeComponent
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }
            _contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/Syncfusion Dashboard Designer;component/dashboardcontrols/propertywindow/views/custom" +
                    "widgetspropertieswindow.xaml", System.UriKind.Relative);

            System.Windows.Application.LoadComponent(this, resourceLocater);
        }

        /// <summary>
        /// Connect
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal System.Delegate _CreateDelegate(System.Type delegateType, string handler)
        {
            return System.Delegate.CreateDelegate(delegateType, this, handler);
        }

        /// <summary>
        /// Connect
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        [SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        [SuppressMessage("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily")]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target)
        {
            switch (connectionId)
            {
                case 1:
                    ChartUC = ((CustomWidgetsPropertiesWindow)(target));
                    return;
                case 2:
                    this.CustomGroupCollectionList = ((System.Windows.Controls.ListBox)(target));
                    return;
                case 3:
                    this.Properties_Link = ((System.Windows.Controls.Primitives.ToggleButton)(target));
                    return;
                case 4:
                    this.Properties_Container = ((System.Windows.Controls.Primitives.ToggleButton)(target));
                    return;
            }
            this._contentLoaded = true;
        }
    }
}
