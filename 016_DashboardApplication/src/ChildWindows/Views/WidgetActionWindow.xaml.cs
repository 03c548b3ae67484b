#region Using Directives
using DashboardApplication.DesignLayout;
using DashboardApplication.ChildWindows.ViewModel;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
#endregion  // Using Directives

#pragma warning disable 1591

namespace DashboardApplication.ChildWindows.Views {
    /// <summary>
    /// WidgetActionWindow 
    /// </summary>
    public class WidgetActionWindow : UserControl, System.Windows.Markup.IComponentConnector {
        public WidgetActionWindow()
        {
            InitializeComponent();
            // Intialize widget action viewmodel.
            this.ViewModel = this.GridLayout.DataContext as WidgetActionViewModel;
        }
         /// <summary>
        /// Provides Instance for ControlsContainer.
        /// </summary>
        public static readonly DependencyProperty ControlsContainerProperty = DependencyProperty.Register("ControlsContainer", typeof(DashboardControlsContainer), typeof(WidgetActionWindow), new PropertyMetadata(null, (obj, args) =>
                {
                    
                    WidgetActionWindow control = obj as WidgetActionWindow;
                    // Intialize controlcontainer in widget action viewmodel from widget action window.
                    if (control != null && control.ViewModel != null && (DashboardControlsContainer)args.NewValue != null)
                        control.ViewModel.ControlsContainer =  (DashboardControlsContainer)args.NewValue;
                }));

        /// <summary>
        /// Gets or sets the ControlsContainer.
        /// </summary>
        /// <value>
        /// ControlContainer
        /// </value>
        public DashboardControlsContainer ControlsContainer
        {
            get { return (DashboardControlsContainer)GetValue(ControlsContainerProperty); }
            set { SetValue(ControlsContainerProperty, value); }
        }

         /// <summary>
        /// Gets or sets the ViewModel.
        /// </summary>
        /// <value>
        /// The ViewModel.
        /// </value>
        public WidgetActionViewModel ViewModel { get; set; }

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
            System.Uri resourceLocater = new System.Uri("/Syncfusion Dashboard Designer;component/childwindows/views/widgetactionwindow.xaml", System.UriKind.Relative);
            
            #line 1 "..\..\..\ChildWindows\Views\WidgetActionWindow.xaml"
            System.Windows.Application.LoadComponent(this, resourceLocater);
            
            #line default
            #line hidden
        }
        
        [GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [DebuggerNonUserCodeAttribute()]
        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        [SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        [SuppressMessage("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily")]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId)
            {
            case 1:
            this.GridLayout = ((System.Windows.Controls.Grid)(target));
            return;
            case 2:
            this.WidgetAction = ((System.Windows.Controls.Primitives.ToggleButton)(target));
            return;
            case 3:
            this.InformationIcon = ((System.Windows.Controls.Button)(target));
            return;
            }
            this._contentLoaded = true;
        }
        
        #line 17 "..\..\..\ChildWindows\Views\WidgetActionWindow.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.Grid GridLayout;
        
        #line default
        #line hidden
        
        
        #line 20 "..\..\..\ChildWindows\Views\WidgetActionWindow.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.Primitives.ToggleButton WidgetAction;
        
        #line default
        #line hidden
        
        
        #line 26 "..\..\..\ChildWindows\Views\WidgetActionWindow.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.Button InformationIcon;
        
        #line default
        #line hidden

        private bool _contentLoaded;
    }
}
