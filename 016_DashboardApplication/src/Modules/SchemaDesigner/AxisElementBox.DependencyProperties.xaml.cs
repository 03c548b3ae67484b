/*
 * Holds part of a schema-designer axis box: static helpers that look up a unique column name or
 * summary type among schema entries, the control's dependency properties, drag-and-drop helpers
 * and disposal. Setting CurrentDashboardReprt to a report hooks its ReportChanged event and
 * rebuilds the axis from it. Dispose removes that handler only while DataEngine is set, then
 * detaches the list box's mouse and drop handlers and empties SchemaInfos.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using DashboardApplication.CustomControls;
using DashboardApplication.Localization;
using DashboardApplication.Model;
using DashboardApplication.Model.DashboardCommandManager;
using DashboardApplication.Modules.Controls;
using System.Windows.Input;
using DashboardApplication.Views;

using Syncfusion.Dashboard.Base;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Engine;
using RelationalEngine = Syncfusion.Dashboard.Base.Engine.RelationalEngine;
using Syncfusion.Dashboard.Base.Serialization;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Media;
using DashboardApplication.DesignLayout;

namespace DashboardApplication.Modules.SchemaDesigner
{
    /// <summary>
    /// Interaction logic for AxisElementBox.xaml
    /// </summary>
    [DesignTimeVisible(false)]
    public partial class AxisElementBox : UserControl, IDisposable
    {
        /// <summary>
        /// Returns the UniqueColumnName of the first matching entry, or an empty string if the list
        /// is empty or nothing matches. For the relational provider key, the match is the list item
        /// itself when its ColumnType is Measure or Relational. For any other key, the match is the
        /// first nested SchemaInfoCollection entry whose Key equals the key without regard to case.
        /// The attribute suppresses CA1308 because keys are lower-cased for the comparison.
        /// </summary>
        [SuppressMessage("Microsoft.Globalization", "CA1308:NormalizeStringsToUppercase")]
        private static string getUniqueColumnNameForTopMeasure(string key, List<SchemaInfo> list)
        {
            SchemaInfo schemaInformation = null;
            foreach (var item in list)
            {
                // The key is compared with the enum member's name, so passing "Relational" selects
                // the column-type test instead of a key lookup.
                if (key == ConnectionProviderType.Relational.ToString())
                    schemaInformation = item.ColumnType == Syncfusion.Dashboard.Base.Data.FieldType.Measure || item.ColumnType == Syncfusion.Dashboard.Base.Data.FieldType.Relational ? item : null;
                else
                    schemaInformation = item.SchemaInfoCollection.FirstOrDefault(i => i.Key.ToLower(CultureInfo.InvariantCulture) == key.ToLower(CultureInfo.InvariantCulture));
                // schemaInformation is overwritten on every pass, so the loop must stop at the
                // first hit or a later miss would reset it to null.
                if (schemaInformation != null)
                    break;
            }
            if (schemaInformation != null)
                return schemaInformation.UniqueColumnName;
            return "";
        }
        /// <summary>
        /// Searches every list item's nested collection for each schema not flagged by
        /// IsTotalExpression. Nothing breaks out of the loop, so the last match found wins. With
        /// schemas A and B both matching, B's unique column name is returned.
        /// </summary>
        private static string GetUniqueColumnNameForBlendingTopMeasureName(List<SchemaInfo> schemas, List<SchemaInfo> list, SchemaInfo schemaInfo)
        {
            SchemaInfo schemaInformation = null;
            string temp = string.Empty;
            foreach (var schema in schemas)
            {
                if (!IsTotalExpression(schema))
                    foreach (var currentSchemaCollection in list)
                    {
                        schemaInformation = currentSchemaCollection.SchemaInfoCollection
                                            .FirstOrDefault(i => i.Key.ToLower(CultureInfo.InvariantCulture) == schema.Key.ToLower(CultureInfo.InvariantCulture));
                        if (schemaInformation != null)
                            temp = schemaInformation.UniqueColumnName;
                    }
            }
            // Runs only when no schema produced a non-empty name. It then looks up schemaInfo's
            // own key and again keeps the last match, or returns empty.
            if (string.IsNullOrEmpty(temp))
            {
                foreach (var item in list)
                {
                    schemaInformation = item.SchemaInfoCollection
                        .FirstOrDefault(i => i.Key.ToLower(CultureInfo.InvariantCulture) == schemaInfo.Key.ToLower(CultureInfo.InvariantCulture));
                    if (schemaInformation != null)
                        temp = schemaInformation.UniqueColumnName;
                }
            }
            return temp;
        }

        /// <summary>
        /// Uses the same matching as the name lookup, but returns the SummaryType of the matching
        /// outer schema, not of the nested entry that was found.
        /// </summary>
        private static SummaryType GetUniqueColumnNameForBlendingTopMeasureSummary(List<SchemaInfo> schemas, List<SchemaInfo> list, SchemaInfo schemaInfo)
        {
            SummaryType summaryType = SummaryType.None;
            foreach (var schema in schemas)
            {
                if (!IsTotalExpression(schema))
                    foreach (var currentSchemaCollection in list)
                    {
                        if (currentSchemaCollection.SchemaInfoCollection
                                                   .FirstOrDefault(i => i.Key.ToLower(CultureInfo.InvariantCulture) == schema.Key.ToLower(CultureInfo.InvariantCulture)) != null)
                            summaryType = schema.SummaryType;
                    }
            }
            // This fallback also runs when a schema matched but its own SummaryType is None. The
            // result is None only if schemaInfo fails to match too or is itself None.
            if (summaryType == SummaryType.None)
            {
                foreach (var item in list)
                {
                    if (item.SchemaInfoCollection.FirstOrDefault(i => i.Key.ToLower(CultureInfo.InvariantCulture) == schemaInfo.Key.ToLower(CultureInfo.InvariantCulture)) != null)
                        summaryType = schemaInfo.SummaryType;
                }
            }
            return summaryType;
        }
        /// <summary>
        /// Returns false only when the source is a ListBox named "ListBoxAxisElements", the list
        /// whose handlers Dispose detaches. It returns true for null and for every other source.
        /// </summary>
        private static bool ChangeUniqueColumnName(object sourceData)
        {
            ListBox list = sourceData as ListBox;
            if (sourceData != null && list != null && list.Name.Equals("ListBoxAxisElements"))
                return false;
            return true;
        }

        /// <summary>
        /// Builds "{type}_Column_{p}" with invariant culture. For example, p = 3 with
        /// RangeNavigator gives "RangeNavigator_Column_3".
        /// </summary>
        public static string GetModifiedUniqeColumnName(int p, RelationalControlType relationalControlType)
        {
            return string.Format(CultureInfo.InvariantCulture, "{0}_{1}_{2}", relationalControlType, "Column", p);
        }

        #region ControlDependencyProperties
        /// <summary>
        /// Defaults to the enum's zero value until a value is assigned.
        /// </summary>
        internal static readonly DependencyProperty ControlTypeProperty = DependencyProperty.Register("ControlType", typeof(RelationalControlType), typeof(AxisElementBox), new PropertyMetadata(default(RelationalControlType)));

        /// <summary>Gets or sets the ControlType dependency property.</summary>
        internal RelationalControlType ControlType
        {
            get { return (RelationalControlType)this.GetValue(ControlTypeProperty); }
            set { this.SetValue(ControlTypeProperty, value); }
        }

        /// <summary>
        /// Defines CurrentDashboardReprt dependency property
        /// </summary>
        public static readonly DependencyProperty CurrentDashboardReprtProperty = DependencyProperty.Register("CurrentDashboardReprt", typeof(DashboardReport), typeof(AxisElementBox),
                                                 new PropertyMetadata(null,
                                                    (obj, args) =>
                                                    {
                                                        // Inside this callback, the property getter already
                                                        // returns args.NewValue.
                                                        AxisElementBox element = obj as AxisElementBox;
                                                        // Clearing the property to null does nothing, so no
                                                        // handler is removed here.
                                                        if (args.NewValue != null)
                                                        {
                                                            // Removing before adding keeps a single subscription
                                                            // when the handler is already attached to this
                                                            // report.
                                                            element.CurrentDashboardReprt.ReportChanged -= element.AxisElementBox_ReportChanged;
                                                            element.CurrentDashboardReprt.ReportChanged += element.AxisElementBox_ReportChanged;
                                                            // Rebuilds the axis contents from the newly assigned
                                                            // report.
                                                            element.RefreshAxisElement(args.NewValue as DashboardReport);
                                                        }
                                                    }));

        /// <summary>Gets or sets the CurrentDashboardReprt dependency property.</summary>
        public DashboardReport CurrentDashboardReprt
        {
            get { return (DashboardReport)this.GetValue(CurrentDashboardReprtProperty); }
            set { this.SetValue(CurrentDashboardReprtProperty, value); }
        }

        /// <summary>
        /// Defaults to an empty string rather than null.
        /// </summary>
        public static readonly DependencyProperty CustomAxisTypeProperty = DependencyProperty.Register("CustomAxisType", typeof(string), typeof(AxisElementBox), new PropertyMetadata(string.Empty));

        /// <summary>Gets or sets the CustomAxisType dependency property.</summary>
        public string CustomAxisType
        {
            get { return (string)this.GetValue(CustomAxisTypeProperty); }
            set { this.SetValue(CustomAxisTypeProperty, value); }
        }

        /// <summary>
        /// Defines DataEngine dependency property
        /// </summary>        
        public static readonly DependencyProperty DataEngineProperty = DependencyProperty.Register("DataEngine", typeof(RelationalEngine), typeof(AxisElementBox), new PropertyMetadata(null));

        /// <summary>Gets or sets the DataEngine dependency property.</summary>
        public RelationalEngine DataEngine
        {
            get { return (RelationalEngine)this.GetValue(DataEngineProperty); }
            set { this.SetValue(DataEngineProperty, value); }
        }

        /// <summary>
        /// Defines CustomWidgetKey dependency property
        /// </summary>        
        public static readonly DependencyProperty CustomWidgetKeyProperty = DependencyProperty.Register("CustomWidgetKey", typeof(Guid), typeof(AxisElementBox), new PropertyMetadata(Guid.Empty));

        /// <summary>Gets or sets the CustomWidgetKey dependency property.</summary>
        public Guid CustomWidgetKey
        {
            get { return (Guid)this.GetValue(CustomWidgetKeyProperty); }
            set { this.SetValue(CustomWidgetKeyProperty, value); }
        }
        #endregion

        /// <summary>
        /// This method is used for adding newschemainfo
        /// </summary>
        /// <param name="draggedSchema">dragged schema instance</param>
        private void AddNewScemaInfo(SchemaInfo draggedSchema)
        {
            // A null argument leaves SchemaInfos unchanged.
            if (draggedSchema != null)
            {
                // Removes the dragged entry and appends a blank SchemaInfo, so the list keeps an
                // empty slot at its end. If the entry was not in the list, the count grows by one.
                this.SchemaInfos.Remove(draggedSchema);
                this.SchemaInfos.Add(new SchemaInfo());
            }
        }
        /// <summary>
        /// To validate the schemainfo
        /// </summary>
        /// <param name="data">schemainfo</param>
        /// <returns>true or false</returns>
        private bool ValidateSchemaInfo(object data)
        {
            // The cast result is read only in the RangeNavigator Arguments branch below.
            SchemaInfo draggedSchema = data as SchemaInfo;
            // A true return means the drop is rejected. Only a RangeNavigator's Arguments axis is
            // checked, and every other control and axis combination returns false.
            if (ControlType == RelationalControlType.RangeNavigator && AxisType == AxisElementType.Arguments)
            {
                string dataType = draggedSchema.DataType;
                // The type names are matched exactly and are case-sensitive. "DateTime", "date"
                // and "datetimeoffset" are accepted, while "int" shows the alert and returns true.
                if (dataType == "DateTime" || dataType == "date" || dataType == "datetimeoffset")
                    return false;
                AlertBox.Show("Argument field of this widget only accepts \"DateTime\" type", MessageBoxButton.OK, MessageBoxImage.Information);
                return true;
            }
            return false;
        }



        /// <summary>
        /// Method to get the item of the list box at the given point
        /// </summary>
        /// <param name="source">list box</param>
        /// <param name="point">point within the list box</param>
        private static object GetDataFromListBox(ListBox source, Point point)
        {
            // A miss, or a hit on something that is not a UIElement, returns null.
            UIElement element = source.InputHitTest(point) as UIElement;
            if (element != null)
            {
                object data = DependencyProperty.UnsetValue;
                // Climbs the visual tree until an element maps to an item. Clicking a TextBlock
                // inside a ListBoxItem yields UnsetValue for the TextBlock and then the bound item
                // for the ListBoxItem.
                while (data == DependencyProperty.UnsetValue)
                {
                    data = source.ItemContainerGenerator.ItemFromContainer(element);
                    if (data == DependencyProperty.UnsetValue)
                    {
                        element = VisualTreeHelper.GetParent(element) as UIElement;
                    }
                    // Reaching the list box itself means the point is outside every item
                    // container, such as empty space or a scrollbar.
                    if (object.Equals(element, source))
                    {
                        return null;
                    }
                }
                if (data != DependencyProperty.UnsetValue)
                {
                    return data;
                }
            }
            return null;
        }

        #region Dispose
        /// <summary>
        /// release dashboard and class resource
        /// </summary>
        public void Dispose()
        {
            // Follows the dispose pattern by doing managed cleanup, then suppressing finalization.
            // It then forces a garbage collection.
            Dispose(true);
            GC.SuppressFinalize(this);
            GC.Collect();
        }
        /// <summary>
        /// To dispose the axis element box
        /// </summary>
        /// <param name="disposing">disposing value True or False</param>
        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The report's ReportChanged handler is removed only when DataEngine is non-null,
                // and DataEngine is set to null afterwards.
                if (this.DataEngine != null)
                {
                    this.CurrentDashboardReprt.ReportChanged -= this.AxisElementBox_ReportChanged;
                    this.DataEngine = null;
                }
                // Each detach passes a new delegate over the same method, which WPF matches by
                // target and method.
                this.ListBoxAxisElements.PreviewMouseMove -= new MouseEventHandler(this.ListBoxAxisElements_PreviewMouseMove);
                this.ListBoxAxisElements.PreviewMouseLeftButtonDown -= new MouseButtonEventHandler(this.ListBoxAxisElements_PreviewMouseLeftButtonDown);
                this.ListBoxAxisElements.Drop -= new System.Windows.DragEventHandler(this.ListBox_Drop);
                // Empties the collection before dropping the reference, so anything still holding
                // the old collection also sees it empty.
                this.SchemaInfos.Clear();
                this.SchemaInfos = null;
            }
        }
        #endregion
    }
}
