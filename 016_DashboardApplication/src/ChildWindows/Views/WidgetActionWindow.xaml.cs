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
    public partial class WidgetActionWindow : UserControl {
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

        
        
        
        
        
        
        
        
        

    }
}
