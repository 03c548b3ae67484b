using DashboardApplication.CustomControls;
using DashboardApplication.DataConnection.Model;
using DashboardApplication.DataConnection.ViewModel;
using DashboardApplication.Localization;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Serialization;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using DashboardApplication.DesignLayout;
using ListBoxItem = System.Windows.Controls.ListBoxItem;

namespace DashboardApplication.DataConnection.Views
{
    /// <summary>
    /// Interaction logic for ExecuteSPParameterWindow.xaml
    /// </summary>
    public partial class ExecuteStoredProcedureParameterWindow : DDModalWindow, IDisposable
    {
        /// <summary>
        /// Check whether it is disposed
        /// </summary>
        bool _disposed;
        /// <summary>
        /// Holds the property of IsClose
        /// </summary>
        public static readonly DependencyProperty IsCloseProperty =
            DependencyProperty.Register("IsClose", typeof(bool), typeof(ExecuteStoredProcedureParameterWindow), new PropertyMetadata(false, delegate(DependencyObject obj, DependencyPropertyChangedEventArgs args) { if ((bool)(args.NewValue)) (obj as ExecuteStoredProcedureParameterWindow).Close(); }));
        /// <summary>
        /// Gets or sets whether the window is closed
        /// </summary>
        public bool IsClose
        {
            get { return (bool)GetValue(IsCloseProperty); }
            set { SetValue(IsCloseProperty, value); }
        }

        /// <summary>
        /// Gets or sets the ViewModel
        /// </summary>
        public ExecuteParameterViewModel ViewModel { get; set; }

        /// <summary>
        /// Reference for Mainwindow
        /// </summary>
        private MainWindow mainwindow = System.Windows.Application.Current.MainWindow as MainWindow;
        /// <summary>
        /// Initializes a new instance of the <see cref="ExecuteStoredProcedureParameterWindow"/> class.
        /// </summary>
        public ExecuteStoredProcedureParameterWindow()
        {
            InitializeComponent();
            this.listViewParameters.Loaded += listViewParameters_Loaded;
            this.listViewParameters.SelectionChanged += new SelectionChangedEventHandler(listViewParameters_SelectionChanged);
            this.DataContext = ViewModel = new ExecuteParameterViewModel();
            // Binds the window's IsClose two-way to the view model's IsClose, so the view model
            // can close the dialog by setting it to true; the property callback then calls Close.
            // The source is the DataContext set on the line above, so that assignment must come
            // first.
            this.SetBinding(ExecuteStoredProcedureParameterWindow.IsCloseProperty, new System.Windows.Data.Binding("IsClose") { Source = this.DataContext, Mode = System.Windows.Data.BindingMode.TwoWay });
        }
        /// <summary>
        /// Invoked when the selection changed event triggered in parameter list view
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void listViewParameters_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            object selectedItem = this.listViewParameters.SelectedItem;
            foreach (object item in this.listViewParameters.Items)
            {
                // ContainerFromItem returns null for items that have no generated container yet.
                // Those items are skipped by the unselected branch.
                ListBoxItem container = this.listViewParameters.ItemContainerGenerator.ContainerFromItem(item) as ListBoxItem;
                if (item == selectedItem)
                {
                    // The selected row's date text box takes the row background with white text.
                    // Other rows are reset to white with black text.
                    DatePicker datePicker = container != null ? ResizingAdorner.FindDescendant<DatePicker>(container) : null;
                    // PART_EditableTextBox is the DatePicker template's text box part. FindName
                    // returns null until the template has been applied.
                    TextBox datePickerTextbox = datePicker != null ? (TextBox)datePicker.Template.FindName("PART_EditableTextBox", datePicker) : null;
                    if (datePickerTextbox != null)
                    {
                        datePickerTextbox.Background = container.Background;
                        datePickerTextbox.Foreground = System.Windows.Media.Brushes.White;
                    }
                }
                else
                {
                    if (container != null)
                    {
                        DatePicker datePicker = ResizingAdorner.FindDescendant<DatePicker>(container);
                        // When a row has no DatePicker, the styling below goes to this detached
                        // box and has no visible effect.
                        TextBox datePickerTextbox = new TextBox();
                        if (datePicker != null)
                        {
                            datePickerTextbox = (TextBox)datePicker.Template.FindName("PART_EditableTextBox", datePicker);
                        }
                        if (datePickerTextbox != null)
                        {
                            datePickerTextbox.Background = System.Windows.Media.Brushes.White;
                            datePickerTextbox.Foreground = System.Windows.Media.Brushes.Black;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Handling list box item loaded event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void listViewParameters_Loaded(object sender, RoutedEventArgs e)
        {

        }
        /// <summary>
        /// Disposes the Current method to dispose the Used resource
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // The object has been cleaned up already, so the finalizer call is skipped.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Clean Up anything up;
        /// </summary>
        /// <param name="disposing"></param>
        private void Dispose(bool disposing)
        {
            //Check whether it is disposed
            if (_disposed)
                return;
            if (disposing)
            {
                //Dispose the resource if it is not null
                ViewModel = null;
            }
            // Marks the window as disposed, so any later call returns at once.
            _disposed = true;
        }
        #region UI Events
        /// <summary>
        /// Handling the add dashboard parameter for query prameter.
        /// Using this we can able to allow use to add parameter dynamically
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AddDashboardParameterClick(object sender, RoutedEventArgs e)
        {
            // Opens the dashboard parameter configuration first, then rebuilds the list so that
            // parameters added there appear in every row.
            mainwindow.ViewModel.DynamicParameterWindowConfiguration(true);
            AddingDashboardParametersToQueryParameters();
        }
        /// <summary>
        /// Invoked when the selection changed event triggered for parameter type
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ParameterType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox comboBox = (ComboBox)sender;
            QueryParameters obj = comboBox.DataContext as QueryParameters;
            if (comboBox.SelectedItem != null)
            {
                foreach (QueryParameters item in this.ViewModel.Parameters)
                {
                    // Rows are matched by Name, and only the first row with that name is updated.
                    if (item.Name == obj.Name)
                    {
                        // Records where the chosen type sits in this combo box's items. The index
                        // is -1 if the type is not in the list.
                        item.SelectedParameterIndex = comboBox.Items.IndexOf(item.SelectedValueType);
                        if (item.SelectedValueType == ResourceWrapper.ImageToolBarModeDefault)
                        {
                            item.HasDefaultValue = true;
                            item.IsDashboardParameter = false;
                            return;
                        }
                        else if (item.SelectedValueType == ResourceWrapper.NullValueFormatCustom)
                        {
                            item.HasDefaultValue = false;
                            item.IsDashboardParameter = false;
                            item.PassNullValue = false;
                            return;
                        }
                        else if (item.SelectedValueType == ResourceWrapper.NullValueFormatNull)
                        {
                            item.HasDefaultValue = false;
                            item.IsDashboardParameter = false;
                            item.PassNullValue = true;
                            return;
                        }
                        else if (item.SelectedValueType == ResourceWrapper.StoredProcedureParameterTypeValue)
                        {
                            item.HasDefaultValue = false;
                            item.PassNullValue = false;
                            item.IsDashboardParameter = true;
                            item.ParameterValue = string.Empty;
                            item.Value = string.Empty;
                            return;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Invoked when the drop down opened event triggered for parameter type
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TypeComboBox_DropDownOpened(object sender, EventArgs e)
        {
            QueryParameters obj = ((ComboBox)sender).DataContext as QueryParameters;
            foreach (var item in this.ViewModel.Parameters)
            {
                // Rebuilds each row's type list without duplicate entries every time a drop-down
                // opens. This replaces the collection instance rather than editing it in place.
                item.ParameterType = new ObservableCollection<string>(item.ParameterType.Distinct());
                // Default is removed only from the row whose drop-down opened, and only when that
                // parameter has no default value.
                if (!item.IsDefaultValue && item.Name == obj.Name)
                {
                    item.ParameterType.Remove(ResourceWrapper.ImageToolBarModeDefault);
                }
            }
        }
        /// <summary>
        /// Invoked when the selection changed event triggered for parameter name
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DynamicQueryparameters_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox comboBox = (ComboBox)sender;
            if (comboBox.SelectedItem != null)
            {
                // Checks the dashboard parameter name chosen in this row.
                ViewModel.ValidateDashboardParameter(comboBox.SelectedItem.ToString());
            }
        }
        /// <summary>
        /// Handling the edit dashboard parameter for query prameter.
        /// Using this we can able to allow use to edit parameter dynamically
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EditParameterClick(object sender, RoutedEventArgs e)
        {
            // Editing only refreshes the dashboard parameter choices in every row.
            AddingDashboardParametersToQueryParameters();
        }
        /// <summary>
        /// Adding available dashboard parameter in dynamic parameter window to query parameter window
        /// </summary>
        private void AddingDashboardParametersToQueryParameters()
        {
            ObservableCollection<string> availableDynamicParameters = new ObservableCollection<string>();
            foreach (var item in mainwindow.ViewModel.DynamicParameters)
            {
                // A single-value DateTime dashboard parameter with a range offers two choices: its name, a dot,
                // and the StartDate mode text, then the same with the EndDate mode text. Every
                // other parameter offers just its name.
                if (item.SelectedModeType == ParameterMode.Single && item.SelectedDataType == DashboardParameterDataType.DateTime && item.IsEnableRange)
                {
                    availableDynamicParameters.Add(item.ParameterName + "." + CustomDateMode.StartDate.ToString());
                    availableDynamicParameters.Add(item.ParameterName + "." + CustomDateMode.EndDate.ToString());
                }
                else
                {
                    availableDynamicParameters.Add(item.ParameterName);
                }
            }

            foreach (var item in ViewModel.Parameters)
            {
                // Every row shares this one collection instance, so each call replaces the list
                // for all rows at once.
                item.DynamicQueryParameters = availableDynamicParameters;
            }
        }
        #endregion
    }
}
