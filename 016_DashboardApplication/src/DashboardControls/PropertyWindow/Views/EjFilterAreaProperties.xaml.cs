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
    public partial class EjFilterAreaProperties : UserControl
    {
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
            // The view model's commands: the types the selected item can take, its label edited in
            // place, a type chosen for it, and the default selection box's validation.
            this.Loaded += (sender, e) => this.ViewModel.LoadCommand.Execute(this);
            this.FilterItemList.SelectionChanged += (sender, e) => this.ViewModel.LoadCommand.Execute(this);
            this.DisplayName.KeyUp += (sender, e) => this.ViewModel.LabelTextChangeCommand.Execute(e);
            this.DisplayName.LostFocus += (sender, e) => this.ViewModel.LabelFocusLost.Execute(this.DisplayName);
            this.ControlType.DropDownClosed += (sender, e) =>
            {
                var type = this.ControlType.SelectedItem as string;
                if (type != null && type != this.ViewModel.DashboardFilterArea.SelectedType)
                {
                    this.ViewModel.DashboardFilterArea.SelectedType = type;
                }
            };
            this.IndexValue.GotFocus += (sender, e) => this.ViewModel.GetFocus.Execute(this.IndexValue);
            this.IndexValue.TextChanged += (sender, e) => this.ViewModel.TextValidation.Execute(this.IndexValue);
            this.IndexValue.LostFocus += (sender, e) => this.ViewModel.LostFocus.Execute(this.IndexValue);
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

    }
}
