/*
 * Shows a caption as a read-only TextBlock and swaps it for an edit TextBox while IsInEditing is
 * true, with OldText holding the pre-edit value as the rollback target. Edits are committed by
 * Return (or Escape inside a DynamicParameterWindow) or by losing focus, and what happens next
 * depends on which ancestor hosts the control. Inside a DynamicParameterWindow,
 * ValidateDisplayMember checks the value against the selected parameter data type and existing
 * values. Inside a DataDesignView, a ColumnNameEditCommand runs and ValidateCaptionRename pushes
 * the new caption into duplicate schema entries, expression text, KPI names, user filters and
 * container headers.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using DashboardApplication.CustomControls;
using DashboardApplication.DataConnection.Views;
using DashboardApplication.DataConnection.ViewModel;
using Syncfusion.Dashboard;
using Syncfusion.Dashboard.Linq;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Report;
using DashboardApplication.DesignLayout;
using DashboardApplication.Localization;
using DashboardApplication.ViewModel.GridCustomization;
using DashboardApplication.Model.DashboardCommandManager;
using Syncfusion.Dashboard.Base.Serialization;
using DashboardApplication.DesignerLogManager;

namespace DashboardApplication.Views.UserControls
{
    /// <summary>
    /// Interaction logic for EditableTextBlock.xaml
    /// </summary>
    public partial class EditableTextBlock : UserControl
    {
        /// <summary>
        /// Captured by EnableEditing before the user types; the validators and DisableEditing
        /// restore it on rejection, and caption propagation uses it as the name being replaced.
        /// </summary>
        public string OldText { get; set; }

        /// <summary>
        /// The change callback does the view swapping: true calls EnableEditing and selects all
        /// text in the box, false calls DisableEditing. WPF runs the callback only when the value
        /// actually changes, so setting false while already false does nothing.
        /// </summary>
        public static readonly DependencyProperty IsInEditingProperty =
   DependencyProperty.Register("IsInEditing", typeof(bool), typeof(EditableTextBlock), new PropertyMetadata(false, (obj, arg) =>
   {
       EditableTextBlock target = obj as EditableTextBlock;
       if (target != null)
       {
           EditableTextBlock editableTextEdit = target;
           if ((bool)arg.NewValue)
           {
               editableTextEdit.EnableEditing();
               editableTextEdit.editBox.SelectAll();
           }
           else
           {
               editableTextEdit.DisableEditing();
           }
       }
   }));

        public bool IsInEditing
        {
            get
            {
                return (bool)GetValue(IsInEditingProperty);
            }
            set
            {
                SetValue(IsInEditingProperty, value);
            }
        }
        /// <summary>
        /// Captured once at construction; the caption-rename and KPI paths dereference it directly,
        /// so they rely on the application's main window being a MainWindow.
        /// </summary>
        internal MainWindow _mainWindow = Application.Current.MainWindow as MainWindow;
        public EditableTextBlock()
        {
            InitializeComponent();
            // The control itself is the binding source, so assigning Text from outside updates the
            // caption, and the TwoWay mode writes txtBlock.Text changes back into Text.
            this.txtBlock.SetBinding(TextBlock.TextProperty, new Binding("Text") { Source = this, Mode = BindingMode.TwoWay });
            editBox.PreviewKeyDown += new KeyEventHandler(editBox_PreviewKeyDown);
        }
        void editBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // The parent lookup only gates Escape: Return commits in any host, while Escape
            // commits only inside a DynamicParameterWindow and is otherwise left to other
            // handlers.
            var parent = ResizingAdorner.FindParent<DynamicParameterWindow>(this);
            if (e.Key == Key.Return)
            {
                // The trimmed text reaches the TextBlock first, but ValidateDisplayMember reads
                // editBox.Text directly, and the final IsInEditing = false runs DisableEditing
                // (when the property was true), which copies editBox.Text into the TextBlock
                // again.
                txtBlock.Text = editBox.Text.Trim();
                txtBlock.Visibility = Visibility.Visible;
                editBox.Visibility = Visibility.Collapsed;
                ValidateDisplayMember();
                IsInEditing = false;
            }
            else if (e.Key == Key.Escape && parent != null)
            {
                // Same commit sequence as Return.
                txtBlock.Text = editBox.Text.Trim();
                txtBlock.Visibility = Visibility.Visible;
                editBox.Visibility = Visibility.Collapsed;
                ValidateDisplayMember();
                IsInEditing = false;
            }
        }

        /// <summary>
        /// Acts only inside a DynamicParameterWindow. Blank input alerts, sets IsInAddMode and
        /// returns without refreshing the list. A value matching the selected type sets
        /// TempDisplayValue (and AnchorDate for dates), then is rejected as a duplicate or followed
        /// by UpdateListValues. A type mismatch reverts TempDisplayValue to OldText, refreshes the
        /// list and ends editing.
        /// </summary>
        public void ValidateDisplayMember()
        {
            var parent = ResizingAdorner.FindParent<DynamicParameterWindow>(this);
            if (parent != null)
            {
                DashboardParameterDataType selectedDataType = parent.ViewModel.Model.SelectedDataType;
                var valToCheck = Convert.ToString(editBox.Text);
                if (String.IsNullOrWhiteSpace(valToCheck))
                {
                    DashboardApplication.CustomControls.AlertBox.Show(ResourceWrapper
                    .DataDesignAlertBoxMessageAliasNameEmpty, MessageBoxButton.OK, MessageBoxImage.Error);
                    valToCheck = OldText;
                    parent.ViewModel.IsInAddMode = true;
                    return;
                }

                // Exactly one branch applies per selected data type; for example, with Number
                // selected, text that IsNumeric rejects falls to the else branch even if IsString
                // would accept it.
                if ((selectedDataType == DashboardParameterDataType.String && DynamicParameterViewModel.IsString(valToCheck)) ||
                    (selectedDataType == DashboardParameterDataType.DateTime && DynamicParameterViewModel.IsDate(valToCheck)) ||
                    (selectedDataType == DashboardParameterDataType.Number && DynamicParameterViewModel.IsNumeric(valToCheck)))
                {
                    parent.ViewModel.TempDisplayValue = valToCheck;
                    if (selectedDataType == DashboardParameterDataType.DateTime)
                    {
                        // Convert.ToDateTime parses with the current culture; it runs only after
                        // IsDate accepted the text.
                        DateTime dateTime = Convert.ToDateTime(valToCheck);
                        parent.ViewModel.Model.AnchorDate = dateTime;
                    }
                    // Excluding OldText lets the entry being edited keep its own value: with
                    // values {"A","B"}, changing "A" to "B" warns and puts "A" back in the box,
                    // while re-committing "A" passes.
                    if (parent.ViewModel.Model.ValueCollection.Contains(valToCheck)
                        && OldText != valToCheck)
                    {
                        DashboardApplication.CustomControls.AlertBox.Show(ResourceWrapper
                        .DashboardParameterContentMenuErrorText, MessageBoxButton.OK, MessageBoxImage.Warning);
                        valToCheck = OldText;
                        editBox.Text = valToCheck;
                        parent.ViewModel.IsInAddMode = true;
                        return;
                    }
                }
                else
                {
                    DashboardApplication.CustomControls.AlertBox.Show(ResourceWrapper.DashboardParameterValidationText, MessageBoxButton.OK, MessageBoxImage.Error);
                    valToCheck = OldText;
                    parent.ViewModel.TempDisplayValue = valToCheck;
                    // Here the parsed value is OldText, so this relies on the previous value
                    // having been a valid date.
                    if (selectedDataType == DashboardParameterDataType.DateTime)
                    {
                        DateTime dateTime = Convert.ToDateTime(valToCheck);
                        parent.ViewModel.Model.AnchorDate = dateTime;
                    }
                    parent.ViewModel.UpdateListValues();
                    IsInEditing = false;
                    return;
                }
                parent.ViewModel.UpdateListValues();
            }
        }
        /// <summary>
        /// Treats the Caption of the SchemaInfo in editBox.Tag as the new name. An empty caption or
        /// one already used by a different column is reverted to OldText and the method returns.
        /// Otherwise Finish is enabled and the caption is copied to every entry with the same
        /// UniqueColumnName. The TableSchemaView is notified, expressions and KPIs are rewritten,
        /// matching user filters are repointed, and container headers are refreshed.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily")]
        public void ValidateCaptionRename()
        {
            var captionModifiedSchema = editBox.Tag as SchemaInfo;
            if (captionModifiedSchema != null)
            {
                if(String.IsNullOrWhiteSpace(captionModifiedSchema.Caption))
                {
                    DashboardApplication.CustomControls.AlertBox.Show(ResourceWrapper
                    .DataDesignAlertBoxMessageAliasNameEmpty, MessageBoxButton.OK, MessageBoxImage.Error);
                    captionModifiedSchema.Caption = OldText;
                    return;
                }

                var parent = ResizingAdorner.FindParent<DataDesignView>(this);
                if (parent != null && parent.ViewModel.SchemaInfoCollectionDetails != null)
                {
                    bool isAlreadyExists = false;
                    // A return inside the ForEach lambda leaves only that iteration, so
                    // isAlreadyExists is what stops the method afterwards. Matching ignores case
                    // ("Sales" conflicts with "sales"), and entries sharing the edited
                    // UniqueColumnName are skipped so the column's own copies never count as
                    // conflicts.
                    parent.ViewModel.SchemaInfoCollectionDetails.ForEach(i =>
                    {
                        var schemaInfoCaptionCollection = i.SchemaInfoCollection;
                        if (schemaInfoCaptionCollection.Any(j => string.Equals(j.Caption, captionModifiedSchema.Caption, StringComparison.CurrentCultureIgnoreCase)
                            && j.UniqueColumnName != captionModifiedSchema.UniqueColumnName))
                        {
                            DashboardApplication.CustomControls.AlertBox.Show(ResourceWrapper.TableSchemaViewFieldAlreadyExist
                                + "\r\n\r\n\"" + captionModifiedSchema.Caption + "\"", MessageBoxButton.OK, MessageBoxImage.Error);
                            captionModifiedSchema.Caption = OldText;
                            isAlreadyExists = true;
                            return;
                        }
                    });
                    if (isAlreadyExists)
                    {
                        return;
                    }

                    parent.ViewModel.EnableFinish = true;
                    var schemaInfoCollection = parent.ViewModel.SchemaInfoCollectionDetails;

                    // One column can appear under several table entries; every copy is given the
                    // new caption so they stay identical.
                    var reqItems = from item in schemaInfoCollection.SelectMany(schema => schema.SchemaInfoCollection)
                                   where item.UniqueColumnName == captionModifiedSchema.UniqueColumnName
                                   select item;

                    foreach (var item in reqItems)
                    {
                        item.Caption = captionModifiedSchema.Caption;
                    }
                    var tableSchemaView = ResizingAdorner.FindParent<TableSchemaView>(this);
                    tableSchemaView.OnSchemaInfoEdited(captionModifiedSchema);

                    SetCaptionNameIntoExpressions(schemaInfoCollection, captionModifiedSchema);
                    SetCaptionNameIntoKpi(schemaInfoCollection, captionModifiedSchema);

                }

                // Filters are matched by the old display name, so this runs after the caption
                // change has been accepted; each match is rewritten to the new caption and to the
                // schema's UniqueColumnName.
                if (_mainWindow.UserFilters != null)
                {
                    foreach (UserFilter userFilter in _mainWindow.UserFilters.Where<UserFilter>(
                        delegate(UserFilter item)
                        {
                            return item.Column == this.OldText;
                        }))
                    {
                        userFilter.Column = captionModifiedSchema.Caption;
                        userFilter.UniqueColumnName = captionModifiedSchema.UniqueColumnName;
                    }
                }
            }

            // Refreshes the header text of each canvas container whose data engine reads from the
            // edited schema's data source, so headers built from captions show the new name.
            _mainWindow.DashboardDesigner.DesignCanvas.Children.Cast<FrameworkElement>()
                .Where(i => i is DashboardControlsContainer && (i as DashboardControlsContainer).DataEngine != null 
                && (i as DashboardControlsContainer).DataEngine.DataSourceName == (editBox.Tag as SchemaInfo).DataSourceName).ForEach(i =>
            {
                var container = i as DashboardControlsContainer;
                DashboardControlsContainer.UpdateHeaderText(container.HeaderText, container, false);
            });
            // Containers hosted in open control designer tabs are refreshed as well, without
            // filtering by data source.
            foreach (var designerTabItem in _mainWindow.DesignerTab.Items.Cast<DesignerTabItem>()
                .Where(i=>i.ContentType==DesignerTabItemType.Control))
            {
                var controlDesigner = designerTabItem.Content as ControlDesigner;
                if (controlDesigner != null)
                {
                    DashboardControlsContainer.UpdateHeaderText((controlDesigner.ControlsContainer as
                        DashboardControlsContainer).HeaderText, controlDesigner.ControlsContainer as
                        DashboardControlsContainer, false);
                }
            }

        }

        /// <summary>
        /// Only entries whose ColumnName is "Expression Fields" are scanned. Every bracketed
        /// occurrence of the old name is replaced, case-sensitively: with OldText "Sales" and new
        /// caption "Revenue", "[Sales]*2" becomes "[Revenue]*2", while "[Sales Tax]" is untouched
        /// because the brackets must enclose the whole name.
        /// </summary>
        private void SetCaptionNameIntoExpressions(List<SchemaInfo> schemaInfoCollection, SchemaInfo captionModifiedSchema)
        {
            schemaInfoCollection.ForEach(i =>
            {
                if (i.ColumnName == "Expression Fields")
                {
                    i.SchemaInfoCollection.ForEach(j =>
                    {
                        if (j.Expression.DisplayText.Contains("[" + OldText + "]"))
                        {
                            j.Expression.DisplayText = j.Expression.DisplayText.Replace("[" + OldText + "]", "[" + captionModifiedSchema.Caption + "]");
                        }
                    });
                }
            });
        }

        /// <summary>
        /// Visits every report, in every open dashboard designer, that uses the DataDesignView's
        /// data source and has KPI elements. For each KPI it finds the actual and target columns by
        /// Key across all schema entries, takes their current caption and summary type, and
        /// rebuilds the KPI's display expression and display name through the EjGridDeltaViewModel
        /// helpers.
        /// </summary>
        private void SetCaptionNameIntoKpi(List<SchemaInfo> schemaInfoCollection, SchemaInfo captionModifiedSchema)
        {
            EjGridDeltaViewModel Viewmodel = new EjGridDeltaViewModel(_mainWindow.ViewModel.EventAggregator);
            string ActualColumn = null;
            string TargetColumn = null;
            string ActualSummaryType = null;
            string TargetSummaryType = null;
            DataDesignView dataDesignView = ResizingAdorner.FindParent<DataDesignView>(this);
            _mainWindow.DashboardDesignerCollection.ForEach(CurrentDashboardDesigner =>
            {
                CurrentDashboardDesigner.CurrentDashboardReport.Reports.ForEach(item =>
                {
                    if (item.DataSourceName == dataDesignView.ViewModel.DataSourceName && item.KpiElements != null)
                    {

                        foreach (var kpi in item.KpiElements)
                        {
                            schemaInfoCollection.ForEach(i =>
                                {
                                    i.SchemaInfoCollection.ForEach(k =>
                                        {
                                            if (k.Key == kpi.KpiInfo.ActualColumn.Key)
                                            {
                                                ActualColumn = k.Caption;
                                                ActualSummaryType = k.SummaryType.ToString();
                                            }
                                        });
                                    i.SchemaInfoCollection.ForEach(k =>
                                        {
                                            if (k.Key == kpi.KpiInfo.TargetColumn.Key)
                                            {
                                                TargetColumn = k.Caption;
                                                TargetSummaryType = k.SummaryType.ToString();
                                            }
                                        });
                                });
                            // The display text is rebuilt only once a caption and a summary type
                            // are available for both the actual and the target column.
                            if (ActualColumn != null && TargetColumn != null && ActualSummaryType != null && TargetSummaryType != null)
                            {
                                kpi.KpiInfo.DisplayExpression = Viewmodel.GetDeltaDisplayExpression(ActualColumn, TargetColumn, kpi.KpiInfo.KpiCalculationType);
                                kpi.KpiInfo.DisplayName = Viewmodel.GetDeltaDisplayName(ActualColumn, TargetColumn, ActualSummaryType, TargetSummaryType);
                            }
                        }
                    }
                });
            });
        }

        /// <summary>
        /// Backing store for the caption; the TextBlock is bound to it in the constructor. It
        /// defaults to null.
        /// </summary>
        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }
        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register("Text", typeof(string), typeof(EditableTextBlock),
            new UIPropertyMetadata(null));
        /// <summary>
        /// OldText must be read from the TextBlock before it is hidden and copied into the box,
        /// because every later rollback depends on it. Keyboard focus is forced only inside a
        /// DynamicParameterWindow.
        /// </summary>
        public void EnableEditing()
        {
            var parent=ResizingAdorner.FindParent<DynamicParameterWindow>(this);
            OldText = txtBlock.Text;
            txtBlock.Visibility = Visibility.Collapsed;
            editBox.Text = txtBlock.Text;
            editBox.Visibility = Visibility.Visible;
            if (parent != null)
            {
                editBox.Focus();
            }
        }
        /// <summary>
        /// Blank or whitespace-only input is undone: with OldText "Region" and a cleared box, the
        /// box, the TextBlock and Text all go back to "Region". Non-blank input is shown as typed,
        /// untrimmed.
        /// </summary>
        public void DisableEditing()
        {
            if (string.IsNullOrEmpty(editBox.Text.Trim()))
            {
                editBox.Text = OldText;
                txtBlock.Text = OldText;
                Text = OldText;
            }
            txtBlock.Text = editBox.Text;
            txtBlock.Visibility = Visibility.Visible;
            editBox.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Inside a DataDesignView, the rename is registered as a ColumnNameEditCommand holding the
        /// old and new text. The static SetCommand must come before Execute on the new instance.
        /// Afterwards the caption is validated and propagated. ValidateDisplayMember runs in every
        /// host but does nothing outside a DynamicParameterWindow, and editing always ends.
        /// </summary>
        private void editBox_LostFocus(object sender, RoutedEventArgs e)
        {
            var dashboardCommandManagerInformation = new DashboardCommandManagerInformation();
            var parent = ResizingAdorner.FindParent<DataDesignView>(this);
            if (parent != null)
            {
                DashboardCommandManagerInformation.SetCommand(new ColumnNameEditCommand(parent, this, OldText, editBox.Text));
                dashboardCommandManagerInformation.Execute();
            }


            txtBlock.Visibility = Visibility.Visible;
            editBox.Visibility = Visibility.Collapsed;
            if (parent != null)
            {
                // The old and new captions are logged only when debug logging is enabled.
                if (EventLogger.EventLog.IsDebugEnabled)
                {
                    EventLogger.ParameterDictionary.Add("Old caption of the Schema", OldText);
                    EventLogger.ParameterDictionary.Add("Edited caption of the Schema", editBox.Text);
                    EventLogger.LogEvent("SchemaInfo renamed in tableschemaview", EventLogger.Module.DataDesign);
                }
                
                ValidateCaptionRename();
            }
            ValidateDisplayMember();
            IsInEditing = false;
        }
    }
}
