using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;
using DashboardApplication.DashboardControls.PropertyWindow.ViewModel;
using System.Windows.Input;
using System.Linq;
using System;
using Syncfusion.Dashboard.Base.Serialization;
using System.Windows;
using System.Windows.Threading;
using System.Windows.Navigation;
using System.Diagnostics;

namespace DashboardApplication.DashboardControls.PropertyWindow.Views
{
    /// <summary>
    /// Interaction logic for EjFilterAreaProperties.xaml
    /// </summary>   
    public class EjFilterAreaProperties : UserControl, System.Windows.Markup.IComponentConnector
    {
        [SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.Primitives.ToggleButton Properties_Filters;
        [SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.ListBox FilterItemList;
        [SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.TextBox DisplayName;
        [SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.ComboBox ControlType;
        [SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.Primitives.ToggleButton Properties_Behaviour;
        [SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.Grid ComboBoxProperty;
        [SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.CheckBox enableCheckBox;
        [SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.CheckBox FirstItemCheck;
        [SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.TextBox IndexValue;
        [SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.Button Btn_IndexSelection;
        [SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.Primitives.Popup IndexSelectionTooltip;
        [SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.Button Btn_IndexSelectionPopupClose;
        [SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.Grid RangeSliderProperty;
        [SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.RadioButton _minRange;
        [SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.RadioButton _range;
        [SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.Grid DatePickerProperty;
        [SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.Grid CheckBoxProperty;
        [SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.Grid ListBoxProperty;
        private bool _contentLoaded;
        private EjFilterAreaPropertiesViewModel viewModel;

        public EjFilterAreaPropertiesViewModel ViewModel
        {
            get { return viewModel; }
            set { viewModel = value; }
        }  

        public EjFilterAreaProperties()
        {
            this.InitializeComponent();
            this.ViewModel = this.DataContext as EjFilterAreaPropertiesViewModel;
        }

        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        public bool IsAllDigits(string s)
        {
            return s.All(char.IsDigit);
        }

        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        public bool IsAllDigitsOrCommaorHypen(string s)
        {
            return s.ToCharArray().All(i => char.IsDigit(i) || i == '-' || i == ',');
        }

        public bool IsMultiSelection(string s)
        {
            string[] splitResult = s.Split(',');
            int countResult = 0;
            foreach (string value in splitResult)
            {
                if (!string.IsNullOrEmpty(value))
                {
                    if (IsAllDigits(value) || System.Text.RegularExpressions.Regex.IsMatch(value, @"^\d*[-]\d*$"))
                    {
                        countResult++;
                    }
                }
            }
            if (splitResult.Length == countResult)
                return true;
            else
                return false;
        }

        private void TextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if (!this.ViewModel.DashboardFilterArea.EnableMultiSelection)
            {
                e.Handled = !IsAllDigits(e.Text);
            }
            else
            {
                e.Handled = !IsAllDigitsOrCommaorHypen(e.Text);
            }
        }

        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            DesignerLogManager.EventLogger.ParameterDictionary.Clear();
            if (DesignerLogManager.EventLogger.EventLog.IsDebugEnabled)
            {
                DesignerLogManager.EventLogger.ParameterDictionary.Add("URI", e.Uri.ToString());
                DesignerLogManager.EventLogger.EventLog.Info("Hyperlink text is clicked and link will be opened in the browser");
            }
            Process.Start(e.Uri.ToString());
        }

        private void Btn_IndexSelection_Click(object sender, RoutedEventArgs e)
        {
            if (DesignerLogManager.EventLogger.EventLog.IsDebugEnabled)
            {
                DesignerLogManager.EventLogger.ParameterDictionary.Clear();
                DesignerLogManager.EventLogger.EventLog.Info("Index selection tooltip button is clicked and popup will be opened");
            }
            IndexSelectionTooltip.IsOpen = true;
        }

        private void Btn_IndexSelectionPopupClose_Click(object sender, RoutedEventArgs e)
        {
            if (DesignerLogManager.EventLogger.EventLog.IsDebugEnabled)
            {
                DesignerLogManager.EventLogger.ParameterDictionary.Clear();
                DesignerLogManager.EventLogger.EventLog.Info("Close button in the Index selection tooltip popup is clicked and popup will be closed");
            }
            IndexSelectionTooltip.IsOpen = false;
        }      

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
            System.Uri resourceLocater = new System.Uri("/Syncfusion Dashboard Designer;component/dashboardcontrols/propertywindow/views/ejfil" +
                    "terareaproperties.xaml", System.UriKind.Relative);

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
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily")]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target)
        {
            switch (connectionId)
            {
                case 1:
                    this.Properties_Filters = ((System.Windows.Controls.Primitives.ToggleButton)(target));
                    return;
                case 2:
                    this.FilterItemList = ((System.Windows.Controls.ListBox)(target));
                    return;
                case 3:
                    this.DisplayName = ((System.Windows.Controls.TextBox)(target));
                    return;
                case 4:
                    this.ControlType = ((System.Windows.Controls.ComboBox)(target));
                    return;
                case 5:
                    this.Properties_Behaviour = ((System.Windows.Controls.Primitives.ToggleButton)(target));
                    return;
                case 6:
                    this.ComboBoxProperty = ((System.Windows.Controls.Grid)(target));
                    return;
                case 7:
                    this.enableCheckBox = ((System.Windows.Controls.CheckBox)(target));
                    return;
                case 8:
                    this.FirstItemCheck = ((System.Windows.Controls.CheckBox)(target));
                    return;
                case 9:
                    this.IndexValue = ((System.Windows.Controls.TextBox)(target));
                    this.IndexValue.PreviewTextInput += TextBox_PreviewTextInput;
                    return;
                case 10:
                    this.Btn_IndexSelection = ((System.Windows.Controls.Button)(target));
                    this.Btn_IndexSelection.Click += Btn_IndexSelection_Click;
                    return;
                case 11:
                    this.IndexSelectionTooltip = ((System.Windows.Controls.Primitives.Popup)(target));
                    return;
                case 12:
                    this.Btn_IndexSelectionPopupClose = ((System.Windows.Controls.Button)(target));
                    this.Btn_IndexSelectionPopupClose.Click += Btn_IndexSelectionPopupClose_Click;
                    return;
                case 13:
                    ((System.Windows.Documents.Hyperlink)(target)).RequestNavigate += Hyperlink_RequestNavigate;
                    return;
                case 14:
                    this.RangeSliderProperty = ((System.Windows.Controls.Grid)(target));
                    return;
                case 15:
                    this._minRange = ((System.Windows.Controls.RadioButton)(target));
                    return;
                case 16:
                    this. _range = ((System.Windows.Controls.RadioButton)(target));
                    return;
                case 17:
                    this.DatePickerProperty = ((System.Windows.Controls.Grid)(target));
                    return;
                case 18:
                    this.CheckBoxProperty = ((System.Windows.Controls.Grid)(target));
                    return;
                case 19:
                    this.ListBoxProperty = ((System.Windows.Controls.Grid)(target));
                    return;
            }
            this._contentLoaded = true;
        }
    }
}
