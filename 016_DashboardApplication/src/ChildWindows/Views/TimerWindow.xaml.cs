#region Using directives
using DashboardApplication.ChildWindows.ViewModel;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System;
#endregion // Using directives.


#pragma warning disable 1591

namespace DashboardApplication.ChildWindows.Views {
    /// <summary>
    /// TimerWindow
    /// </summary>
    public class TimerWindow : CustomControls.DDModalWindow, System.Windows.Markup.IComponentConnector {
        #region ViewModel
        private TimerWindowViewModel _viewModel;
        /// <summary>
        /// Gets or sets the ViewModel.
        /// </summary>
        /// <value>
        /// The ViewModel.
        /// </value>
        public TimerWindowViewModel ViewModel
        {
         get { return this._viewModel; }
         set { this._viewModel = value; }
        } 
        #endregion // ViewModel

        #region constructor   
        public TimerWindow(ScheduleSettingViewModel _viewModel)
        {
            ScheduleSettingViewModel scheduleSettingViewModel = _viewModel;
            this.InitializeComponent();
            // Initialize datacontext of the timerwindow.
            this.DataContext = this.ViewModel = new TimerWindowViewModel(scheduleSettingViewModel);
            // Close the window when the IsClose property changes.
            this.ViewModel.PropertyChanged += ViewModel_PropertyChanged;           
        }
       
        /// <summary>
        /// PropertyChanged event for the IsClose property class.
        /// </summary>
        /// <param name="sender">Object that raised the event.</param>
        /// <param name="e">Event arguments.</param>
        private void ViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Close the window when the IsClose property changes.
            if (e.PropertyName == "IsClose")
            {
                this.Close();
            }
        }
        #endregion //constructor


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
            System.Uri resourceLocater = new System.Uri("/Syncfusion Dashboard Designer;component/childwindows/views/timerwindow.xaml", System.UriKind.Relative);
            
            #line 1 "..\..\..\ChildWindows\Views\TimerWindow.xaml"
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
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        [SuppressMessage("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily")]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId)
            {
            case 1:
            this.HourGrid = ((System.Windows.Controls.Grid)(target));
            return;
            case 2:
            this.TextBox = ((Syncfusion.Windows.Shared.DoubleTextBox)(target));
            return;
            case 3:
            this.DailyGrid = ((System.Windows.Controls.Grid)(target));
            return;
            case 4:
            this.Daily = ((Syncfusion.Windows.Shared.UpDown)(target));
            return;
            case 5:
            this.WeekGrid = ((System.Windows.Controls.Grid)(target));
            return;
            case 6:
            this.Week = ((Syncfusion.Windows.Shared.UpDown)(target));
            return;
            case 7:
            this.MonthGrid = ((System.Windows.Controls.Grid)(target));
            return;
            case 8:
            this.MonthDay = ((Syncfusion.Windows.Shared.UpDown)(target));
            return;
            case 9:
            this.Month = ((Syncfusion.Windows.Shared.UpDown)(target));
            return;
            case 10:
            this.YearGrid = ((System.Windows.Controls.Grid)(target));
            return;
            case 11:
            this.Year = ((Syncfusion.Windows.Shared.UpDown)(target));
            return;
            case 12:
            this.Year2 = ((Syncfusion.Windows.Shared.UpDown)(target));
            return;
            }
            this._contentLoaded = true;
        }
        
        #line 90 "..\..\..\ChildWindows\Views\TimerWindow.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.Grid HourGrid;
        
        #line default
        #line hidden
        
        
        #line 155 "..\..\..\ChildWindows\Views\TimerWindow.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Syncfusion.Windows.Shared.DoubleTextBox TextBox;
        
        #line default
        #line hidden
        
        
        #line 229 "..\..\..\ChildWindows\Views\TimerWindow.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.Grid DailyGrid;
        
        #line default
        #line hidden
        
        
        #line 244 "..\..\..\ChildWindows\Views\TimerWindow.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Syncfusion.Windows.Shared.UpDown Daily;
        
        #line default
        #line hidden
        
        
        #line 278 "..\..\..\ChildWindows\Views\TimerWindow.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.Grid WeekGrid;
        
        #line default
        #line hidden
        
        
        #line 286 "..\..\..\ChildWindows\Views\TimerWindow.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Syncfusion.Windows.Shared.UpDown Week;
        
        #line default
        #line hidden
        
        
        #line 377 "..\..\..\ChildWindows\Views\TimerWindow.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.Grid MonthGrid;
        
        #line default
        #line hidden
        
        
        #line 402 "..\..\..\ChildWindows\Views\TimerWindow.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Syncfusion.Windows.Shared.UpDown MonthDay;
        
        #line default
        #line hidden
        
        
        #line 410 "..\..\..\ChildWindows\Views\TimerWindow.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Syncfusion.Windows.Shared.UpDown Month;
        
        #line default
        #line hidden
        
        
        #line 477 "..\..\..\ChildWindows\Views\TimerWindow.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.Grid YearGrid;
        
        #line default
        #line hidden
        
        
        #line 485 "..\..\..\ChildWindows\Views\TimerWindow.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Syncfusion.Windows.Shared.UpDown Year;
        
        #line default
        #line hidden
        
        
        #line 502 "..\..\..\ChildWindows\Views\TimerWindow.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Syncfusion.Windows.Shared.UpDown Year2;
        
        #line default
        #line hidden

        private bool _contentLoaded;
    }
}
