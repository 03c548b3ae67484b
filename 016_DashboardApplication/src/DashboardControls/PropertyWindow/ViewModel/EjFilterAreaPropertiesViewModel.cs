/*
 * Backs the property panel of a dashboard filter area: it lists the control types a filter can be
 * shown as, checks the default-selection text box, and renames filter labels. Commands bound from
 * the view route text box and key events here. The text box handlers share state through the
 * colour of the template border named BorderBase, where red marks invalid input that the
 * lost-focus handler then refuses. Label edits set isLabelTextChanged on each key and commit on
 * Return, which writes the new name into the filter item, the report's filter layout and the
 * matching filter-area controls, then rebuilds the item list and refreshes the area.
 */
using DashboardApplication.CustomControls;
using DashboardApplication.DesignLayout;
using DashboardApplication.Helpers;
using DashboardApplication.Localization;
using DashboardApplication.Modules.Controls;
using DashboardApplication.ViewModel;
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Serialization.Dashboard;
using Syncfusion.Dashboard.Base.Serialization;

namespace DashboardApplication.DashboardControls.PropertyWindow.ViewModel
{
    /// <summary>
    /// class EjFilterAreaPropertiesViewModel
    /// </summary>
    public class EjFilterAreaPropertiesViewModel : ViewModelBase
    {
        #region Member Variables         
        /// <summary>
        /// Captured once when the view model is created, and null if the main window is not a
        /// MainWindow; it supplies the global filter report or the designer's current report when a
        /// label is committed.
        /// </summary>
        MainWindow mainWindow = Application.Current.MainWindow as MainWindow;
        #endregion
        #region Properties
        public RelayCommand LabelTextChangeCommand { get; set; }
        public RelayCommand LabelFocusLost { get; set; }
        public RelayCommand LoadCommand { get; set; }
        private DashboardFilterArea dashboardFilterArea;
        /// <summary>
        /// Gets or sets DashboardFilterArea.
        /// </summary>      
        /// <value>
        /// DashboardFilterArea.
        /// </value>
        public DashboardFilterArea DashboardFilterArea
        {
            get { return dashboardFilterArea; }
            set 
            { 
                dashboardFilterArea = value;
                this.OnPropertyChanged("DashboardFilterArea");
            }
        }

        DashboardControlsContainer _controlsContainer;
        /// <summary>
        /// Gets or sets ControlsContainer.
        /// </summary>      
        /// <value>
        /// ControlsContainer.
        /// </value>
        public DashboardControlsContainer ControlsContainer
        {
            get { return _controlsContainer; }
            set { _controlsContainer = value;
                this.OnPropertyChanged("ControlsContainer");
            }
        }
        public RelayCommand LostFocus { get; set; }
        public RelayCommand TextValidation { get; set; }
        public RelayCommand GetFocus { get; set; }


        /// <summary>
        /// Gets or sets List of control type names selected by the user for filter panel.
        /// </summary>      
        /// <value>
        /// control type.
        /// </value>
       List<string> controlTypes;
       /// <summary>
       /// Gets or sets List of control type names selected by the user for filter panel.
       /// </summary>      
       /// <value>
       /// control type.
      /// </value>
        public List<string> ControlTypes
        {
            get { return controlTypes; }
            set { controlTypes = value;
                this.OnPropertyChanged("ControlTypes");
            }
        }
        /// <summary>
        /// Set while an edited label differs from the stored display name but has not been
        /// committed with Return; LabelFocusLostExecuted refreshes once and clears it.
        /// </summary>
        public bool isLabelTextChanged { get; set; }
        #endregion
        #region Constructor
        public EjFilterAreaPropertiesViewModel()
        {
            LabelTextChangeCommand = new RelayCommand(LabelTextChangeExecuted);
            LoadCommand = new RelayCommand(LoadCommandExecuted);
            // Starts empty so bindings have a list before LoadCommand fills it.
            this.ControlTypes = new List<string>();
            LostFocus = new RelayCommand(FocusLost);
            TextValidation = new RelayCommand(TextBox_TextChanged);
            LabelFocusLost = new RelayCommand(LabelFocusLostExecuted);
            GetFocus = new RelayCommand(FocusGet);
        }
        #endregion
        #region Methods

        /// <summary>
        /// Highlights the focused box but keeps a red border, so an invalid entry stays marked
        /// while it is edited.
        /// </summary>
        void FocusGet(object sender)
        {
            TextBox txtBox = sender as TextBox;
            Border b = txtBox.Template.FindName("BorderBase", txtBox) as Border;
            if (b != null && b.BorderBrush != Brushes.Red)
            {
                b.BorderBrush = Brushes.SkyBlue;
            }
        }

        /// <summary>
        /// Refreshes only when a label was edited and the box was left without pressing Return; a
        /// Return commit already refreshes and clears the flag.
        /// </summary>
        void LabelFocusLostExecuted(object obj)
        {
            if (isLabelTextChanged)
            {
                this.DashboardFilterArea.Refresh();
                isLabelTextChanged = false;
            }
        }

        /// <summary>
        /// Recolours the border on each text change: light blue when IsMultiSelection accepts the
        /// text, Brushes.Red otherwise. FocusGet and FocusLost compare against that same
        /// Brushes.Red instance by reference, so the invalid colour has to come from Brushes.Red
        /// rather than a new brush.
        /// </summary>
        void TextBox_TextChanged(object sender)
        {
            TextBox txtBox = sender as TextBox;
            Border b = txtBox.Template.FindName("BorderBase", txtBox) as Border;
            if (b != null)
            {
                if (IsMultiSelection(txtBox.Text))
                {
                    b.BorderBrush = new BrushConverter().ConvertFromString("#FF7BBEF7") as SolidColorBrush;
                }
                else
                {
                    b.BorderBrush = Brushes.Red;
                }
            }
        }
        /// <summary>
        /// A red border means the text is invalid, so an alert is shown and focus is sent back.
        /// Otherwise the border returns to grey and the text, for example "0,2-4", is stored as the
        /// filter area's default selected indices.
        /// </summary>
        void FocusLost(object obj)
        {
            if (obj != null)
            {
                TextBox txtBox = obj as TextBox;
                Border b = txtBox.Template.FindName("BorderBase", txtBox) as Border;

                if (b != null)
                {
                    if (b.BorderBrush == Brushes.Red)
                    {
                        if (AlertBox.Show(ResourceWrapper.DashboardControlsAlertMessageEjComboBoxInvalidData,
                                       MessageBoxButton.OK, MessageBoxImage.Exclamation) == MessageBoxResult.OK)
                        {
                            // Focus is requested through the dispatcher so it runs after the
                            // current focus change has finished rather than being undone by it.
                            this.Dispatcher.BeginInvoke(new ThreadStart(() => { txtBox.Focus(); }));
                        }

                    }
                    else
                    {
                        b.BorderBrush = Brushes.LightGray;
                        dashboardFilterArea.DefaultSelectedIndices = txtBox.Text;                        
                    }
                }

            }
        }

        void LoadCommandExecuted(object obj)
        {
            GetControlTypeList();
        }

       
        /// <summary>
        /// Picks control types from the data type of the selected item's first column: text, binary
        /// and Boolean columns get combo box, check box and list box; numeric types add a range
        /// slider; date and time types add a date picker and a range slider. An unlisted type
        /// yields an empty list, and with no selected item ControlTypes is left as it was.
        /// </summary>
        void GetControlTypeList()
        {
            if (this.DashboardFilterArea.SelectedItem != null)
            {
                List<string> controlTypes = new List<string>();
                // String switch matching is exact and case-sensitive, so "Double" and "DOUBLE"
                // each need their own case.
                switch (this.DashboardFilterArea.SelectedItem.RelationalReport.ColumnElements[0].DataType)
                {
                    case "string":
                    case "String":
                    case "Byte[]":
                    case "Boolean":
                        controlTypes.Add(ResourceWrapper.FilterPanelTypeComboBox);
                        controlTypes.Add(ResourceWrapper.FilterPanelTypeCheckBox);
                        controlTypes.Add(ResourceWrapper.FilterPanelTypeListBox);
                        break;
                    case "Double":
                    case "int":
                    case "Int16":
                    case "Int32":
                    case "Int64":
                    case "Integer":
                    case "numeric":
                    case "smallint":
                    case "UInt32":
                    case "UInt64":
                    case "DOUBLE":

                    case "UInt16":
                    case "Decimal":
                        controlTypes.Add(ResourceWrapper.FilterPanelTypeComboBox);
                        controlTypes.Add(ResourceWrapper.FilterPanelTypeCheckBox);
                        controlTypes.Add(ResourceWrapper.FilterPanelTypeListBox);
                        controlTypes.Add(ResourceWrapper.FilterPanelTypeRangeSlider);
                        break;
                    case "date":
                    case "DateTime":
                    case "Date":
                    case "datetime2":
                    case "datetime":
                    case "datetimeoffset":
                    case "DATETIME":
                    case "DBDate":
                    case "time":
                        controlTypes.Add(ResourceWrapper.FilterPanelTypeComboBox);
                        controlTypes.Add(ResourceWrapper.FilterPanelTypeCheckBox);
                        controlTypes.Add(ResourceWrapper.FilterPanelTypeDatePicker);
                        controlTypes.Add(ResourceWrapper.FilterPanelTypeListBox);
                        controlTypes.Add(ResourceWrapper.FilterPanelTypeRangeSlider);
                        break;
                    default:
                        break;
                }
                // A new list is assigned rather than the old one changed, so the setter raises the
                // ControlTypes change notification.
                this.ControlTypes = controlTypes;
            }
        }

       [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        public bool IsAllDigits(string value)
        {
            // char.IsDigit accepts any Unicode decimal digit, and an empty string returns true.
            return value.All(char.IsDigit);
        }
       [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        public bool IsAllDigitsOrCommaorHypen(string value)
        {
            // Checks only which characters appear, not their order, so "-,-" passes; empty text
            // also returns true.
            return value.ToCharArray().All(i => (char.IsDigit(i) || i == '-' || i == ','));
        }

        /// <summary>
        /// Accepts comma-separated entries that are each a number or two numbers joined by one
        /// hyphen; the text passes only when every piece was counted. Example: "1,3-5" splits into
        /// "1" and "3-5", both count, 2 equals 2, so true. "1," gives "1" and "", the empty piece
        /// is skipped, 1 is not 2, so false. Empty text is one empty piece and is rejected.
        /// </summary>
        public bool IsMultiSelection(string value)
        {
            var array = value.Split(',');
            int count = 0;
            foreach (var item in array)
            {
                if (!string.IsNullOrEmpty(item))
                {
                    if (item.Contains('-'))
                    {
                        var innerArray = item.Split('-');
                        // Exactly two non-empty digit parts are required, so "3-", "-3" and
                        // "1-2-3" fail; the two numbers are not compared.
                        if (innerArray.Length == 2 && innerArray.All(i => !string.IsNullOrEmpty(i) && IsAllDigits(i)))
                        {
                            count++;
                        }
                    }
                    else
                    {
                        if (IsAllDigits(item))
                        {
                            count++;
                        }
                    }
                }
            }
            return (array.Length == count);
        }
        /// <summary>
        /// This method is used update VIewModel properties when change label text
        /// </summary>
        /// <param name="obj"></param>
        void LabelTextChangeExecuted(object obj)
        {
            var args = obj as KeyEventArgs;            
            if (args != null && this.DashboardFilterArea !=null)
            {
                var txtBox =  args.OriginalSource as TextBox;
                // The item being renamed is the one whose Name matches the selected item;
                // FilterItems can hold null entries, hence the null test.
                FilterItemSerializer filte = this.DashboardFilterArea.FilterItems.FirstOrDefault(i => i != null && i.Name == this.DashboardFilterArea.SelectedItem.Name);
                if (filte != null)
                {
                    string oldLabelName = filte.DisplayName;
                    // An emptied box is refilled with the old label, so Return never commits an
                    // empty label.
                    if(string.IsNullOrEmpty (txtBox.Text))
                        txtBox.Text=oldLabelName;
                    isLabelTextChanged = (txtBox != null) ? !txtBox.Text.Equals(oldLabelName) : false;
                    if (args.Key == Key.Return)
                    {
                        // Global filter areas keep their layout in the main window's global filter
                        // report; others use the designer's current report.
                        DashboardReport currentReport = (this.DashboardFilterArea.IsGlobalFilter) ? mainWindow.GlobalFilterDashboardReport : mainWindow.DashboardDesigner.CurrentDashboardReport;
                        // Cleared before the commit so the later focus loss does not refresh a
                        // second time.
                        isLabelTextChanged = false;
                        if (filte != null)
                        {
                            // The new name is written both to the area's item and to the layout
                            // item with the same Name, keeping the two in step; the old name is
                            // passed on so filter-area controls still showing it get renamed.
                            filte.DisplayName = currentReport.FilterLayout.FilterItems.FirstOrDefault(i => i.Name == this.DashboardFilterArea.SelectedItem.Name).DisplayName = (args.OriginalSource as TextBox).Text;
                            UpdateFilterActionWindow(filte.DisplayName,oldLabelName);
                        }
                        // Saved so the selection can be restored by Id if replacing FilterItems
                        // leaves SelectedItem null.
                        var selectedItem = this.DashboardFilterArea.SelectedItem;
                        var list = new ObservableCollection<FilterItemSerializer>();
                        // Rebuilds the list in the active report's column order, taking for each
                        // column the layout item whose first column has the same UniqueColumnName;
                        // a column with no such item adds a null entry.
                        foreach (SchemaInfo element in this.DashboardFilterArea.CurrentDashboardReport.ActiveReport.ColumnElements)
                        {
                            list.Add(currentReport.FilterLayout.FilterItems.FirstOrDefault(i => i.RelationalReport.ColumnElements[0].UniqueColumnName == element.UniqueColumnName));
                        }                        
                        this.DashboardFilterArea.FilterItems = list;
                        if (this.DashboardFilterArea.SelectedItem == null)
                        {
                            // Prefers the item with the saved Id, falling back to the first entry
                            // when the list is not empty.
                            if (selectedItem != null && this.DashboardFilterArea.FilterItems.Any(i => i != null && i.Id == selectedItem.Id))
                            {
                                this.DashboardFilterArea.SelectedItem = this.DashboardFilterArea.FilterItems.FirstOrDefault(i => i != null && i.Id == selectedItem.Id);
                            }                           
                            else if (this.DashboardFilterArea.FilterItems.Count > 0)
                            {
                                this.DashboardFilterArea.SelectedItem = this.DashboardFilterArea.FilterItems[0];
                            }
                        }                       
                        this.DashboardFilterArea.Refresh();                        
                    }
                }
            }
        }

        /// <summary>
        /// Renames each filter-area data control in the chosen report whose DisplayName still
        /// equals the old label; other controls are left unchanged.
        /// </summary>
        void UpdateFilterActionWindow(string labelName,string OldText)
        {
            DashboardReport currentReport = (this.DashboardFilterArea.IsGlobalFilter) ? mainWindow.GlobalFilterDashboardReport : mainWindow.DashboardDesigner.CurrentDashboardReport;
            if (currentReport.AddedControls != null)
            {
                foreach (var item in currentReport.AddedControls.Values.Where(i => i is DashboardDataControl && (i as DashboardDataControl).IsInFilterArea))
                {
                    DashboardDataControl element = item as DashboardDataControl;
                    if (element != null && element.DisplayName == OldText)
                    {
                        element.DisplayName = labelName;
                    }
                }
            }
        }
        #endregion
    }
}
