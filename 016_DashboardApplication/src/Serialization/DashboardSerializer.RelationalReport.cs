/*
 * Copies a live relational report widget into the serializable Report.RelationalReport model,
 * section by section. The order is common settings, custom widget elements, column, row,
 * calculation, filter and top-N filter elements, then KPI and summary elements. Each source
 * element becomes a new FieldInfo, and its nested sort, filter and weight-column settings are
 * built only when their source parts are non-null. When fromPublish and isMovetoSQLite are both
 * true, the method also rewrites data types and keys for the publish target. It regenerates
 * expression strings and pushes them into matching entries of the "Expression Fields" groups in
 * tempSchemaInfos. KPI and summary elements must come after columns and rows, because in that mode
 * they read keys from the column and row lists already written.
 */
namespace DashboardApplication.Serialization
{
    using ChildWindows.Model;
    using ICSharpCode.AvalonEdit.Document;
    using Kent.Boogaart.KBCsv;
    using Model;
    using Modules;
    using Syncfusion.Dashboard.Base;
    using Syncfusion.Dashboard.Base.Serialization;

    using Newtonsoft.Json;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Data;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Windows.Controls;
    using System.Windows.Threading;
    using Syncfusion.Dashboard.Base.Data;
    using Syncfusion.Dashboard.Base.Filter;
    using Syncfusion.Dashboard.Base.Data.Common;
    using Syncfusion.Dashboard.Base.Engine;
    using System.ServiceModel;
    using System.Web;
    
    using ViewModel;
    using Syncfusion.Dashboard.Base.Report;
    using System.Windows;
    using System.Data.Odbc;
    using System.Data.OleDb;
    using Syncfusion.DashboardDesigner.Security;
    using System.Net.Http;
    /// <summary>
    /// Serialization for saving and loading.
    /// </summary>
    internal partial class DashboardSerializer
    {        
    #region Declaration
    #region CodeAnalysis
        /// <summary>
        /// Both suppressions attach to RelationalReportSerialization below; the region markers
        /// between the attributes and the method do not change the target. The method is one long
        /// routine with many locals and lambdas, and CA1809 is the rule about having too many
        /// locals.
        /// </summary>
        [SuppressMessage(
                           "Microsoft.Performance",
                           "CA1809:AvoidExcessiveLocals")]
        [SuppressMessage(
                            "Microsoft.Performance",
                            "CA1811:AvoidUncalledPrivateCode")]
    #endregion
        #region RelationalReportSerialization
        /// <summary>
        /// Serializes the RelationalReport.
        /// </summary>
        /// <param name="fromPublish">IsPublish.</param>
        /// <param name="isBookMark">IsBookMarked.</param>
        /// <param name="relationalReport">The relational report.</param>
        /// <param name="isMovetoSQLite">IsSQLite.</param>
        /// <param name="timeStamp">The timestamp.</param>
        /// <param name="rdbConnectionProp">The connectionProperty.</param>
        /// <param name="tempSchemaInfos">The schemaInfos.</param>
        /// <param name="totalSchemaInfos">The totalschemaInfos.</param>
        /// <param name="publishModel">The publishModel.</param>
        /// <param name="tempSchemaInfo">The schemaInfo.</param>
        private void RelationalReportSerialization(bool fromPublish, bool isBookMark, RelationalReport relationalReport, bool isMovetoSQLite, string timeStamp, KeyValuePair<string, RelationalConnectionProperties> rdbConnectionProp, List<SchemaInfo> tempSchemaInfos, ObservableCollection<SchemaInfo> totalSchemaInfos, PublishServerModel publishModel, List<SchemaInfo> tempSchemaInfo)
        {
            //// Common Properties
            Report.RelationalReport.ReportName = relationalReport.ReportName;
            // The scalar settings overwrite whatever Report.RelationalReport already held, so
            // calling this method twice on the same target keeps only the last report's values.
            // This differs from the list sections below, which are only replaced when the source
            // list is non-empty.
            Report.RelationalReport.IsRawData = relationalReport.IsRawData;
            Report.RelationalReport.EnableTreeViewFilter = relationalReport.EnableTreeViewFilter;          
            Report.RelationalReport.ReportColumnCount = relationalReport.ReportColumnCount;
            // IsBlendingWidget is worked out by MainWindowViewModel.IsBlendingControl from the
            // whole source report rather than copied from a property. The saved flag therefore
            // reflects the widget's state at the moment of serialization.
            Report.RelationalReport.IsBlendingWidget = MainWindowViewModel.IsBlendingControl(relationalReport);            

            // Listeners are appended with AddRange and never cleared first, so any entries already
            // in the target list stay and the source entries follow them. A null source list is
            // skipped, which leaves the target list as it was.
            if (relationalReport.Listeners != null)
            {
                Report.RelationalReport.Listeners.AddRange(relationalReport.Listeners);
            }

            // Works like the listener copy above: a null source is skipped and a non-null one is
            // appended after any existing target entries. No clearing takes place, so duplicates
            // can build up if the same target is filled more than once.
            if (relationalReport.MeasureFilterForControl != null)
            {
                Report.RelationalReport.MeasureFilterForControl.AddRange(relationalReport.MeasureFilterForControl);
            }                        
            ////Common Properties
            
            //// CustomWidgetElements    

            if (relationalReport.CustomWidgetElements.Count > 0)
            {
                // The custom widget list is replaced by a new list only when the source has at
                // least one element. With an empty source, the target keeps whatever list it
                // already had. The Count check dereferences relationalReport.CustomWidgetElements,
                // so that collection must be non-null.
                Report.RelationalReport.CustomWidgetElements = new List<CustomElements>();
                // Each source custom widget element becomes one CustomElements entry with the same
                // ElementName. The entry is added to the target only after its fields are
                // projected and, on the rewrite path, after its expressions are regenerated.
                foreach (CustomWidgetElements cwElement in relationalReport.CustomWidgetElements)
                {
                    // ce collects the projected fields for this one widget element. Later steps
                    // depend on that: the expression pass iterates ce.CustomElement, not the
                    // source list, so the rewritten strings land in the serialized copy.
                    CustomElements ce = new CustomElements();
                    ce.ElementName = cwElement.ElementName;

                    // Each source custom element is projected into a new FieldInfo by the lambda,
                    // and AddRange runs the projection once, in source order. With three source
                    // items, ce.CustomElement gains three FieldInfo objects in the same order.
                    ce.CustomElement.AddRange(cwElement.CustomElements.Select(i =>
                    {
                        // The FieldInfo copies the item's settings one by one. On the rewrite path
                        // (fromPublish and isMovetoSQLite both true), ActualDataType is mapped
                        // through GetUpdatedActualDataType with the publish model's modified
                        // connection and ODBC types. Key is looked up for non-expression items.
                        // For example, with Parent.UniqueColumnName "Sales", timeStamp "_42" and
                        // ColumnName "Amount", the call is
                        // GetPublishDashboardSerializedkey(tempSchemaInfo, "Sales_42", "Amount").
                        // That path dereferences i.Parent, so non-expression items need a parent.
                        // Expression is cloned and cast with as, which gives null if the clone is
                        // not an ExpressionColumn.
                        FieldInfo field = new FieldInfo
                        {
                            DataType = i.DataType,
                            IsRelativeDateFilterApplied = i.IsRelativeDateFilterApplied,
                            IsCustomDateApplied = i.IsCustomDateApplied,
                            CustomDate = i.CustomDate,
                            AdvancedDateTimeFormatSettings = i.AdvancedDateTimeFormatSettings,                        
                            DefaultDataType = i.DefaultDataType,
                            ActualDataType = fromPublish && isMovetoSQLite ? GetUpdatedActualDataType(i.ActualDataType, publishModel.ModifiedConnectionType, publishModel.ModifiedOdbcType) : i.ActualDataType,
                            Key = fromPublish && isMovetoSQLite && !i.IsExpression ? GetPublishDashboardSerializedkey(tempSchemaInfo, i.Parent.UniqueColumnName + timeStamp, i.ColumnName) : i.Key,
                            IsDataTypeChanged = i.IsDataTypeChanged,
                            IsFiscalYearStartChanged = i.IsFiscalYearStartChanged,
                            FiscalYearStart = i.FiscalYearStart,
                            FiscalYearFormat = i.FiscalYearFormat,
                            //// SchemaProperties
                            AxisType = i.AxisType,
                            ColumnName = i.ColumnName,
                            UniqueColumnName = i.UniqueColumnName,
                            ObjectInfo = i.ObjectInfo,
                            Caption = i.Caption,
                            SummaryType = i.SummaryType.ToString(),
                            SortDirection = i.SortDirection,
                            IsAggregation = i.IsAggregation,
                            IsAllowDbNull = i.IsAllowDbNull,
                            DisplaySeries = i.DisplaySeries,
                            IsExpression = i.IsExpression,
                            Expression = i.Expression.Clone() as ExpressionColumn,
                            Format = i.Format,
                            FormatProperties = i.FormatProperties,
                            NullValue = i.NullValue,
                            CustomText = i.CustomText,
                            IsTop = i.IsTop,
                            IsTopNDateFormat = i.IsTopNDateFormat,
                            IsFilter = i.IsFilter,
                            TopMeasureName = i.TopMeasureName,
                            TopNSummaryType = i.TopNSummaryType,
                            TopNDateFormat = i.TopNDateFormat,
                            SortingOrder = i.SortingOrder,
                            TopCount = i.TopCount,
                            ShowOtherGroup = i.ShowOtherGroup,
                            DateTimeFormat = i.DateTimeFormat,
                            ColumnType = i.ColumnType,
                            CustomColumnType = i.CustomColumnType,
                            IsInclude = i.IsInclude,
                            TableName = i.TableName,
                            IsMeasureFilter = i.IsMeasureFilter,
                            ShowGrandTotal = i.ShowGrandTotal,
                            HasCondition = i.HasCondition,
                            ConditionMeasureName = i.ConditionMeasureName,
                            SortMeasureName = i.SortMeasureName,
                            ConditionSummaryType = i.ConditionSummaryType,
                            MeasureConditions = i.MeasureConditions,
                            TreeNodeType = i.TreeNodeType,
                            DefaultHierarchyName = i.DefaultHierarchyName,
                            DefaultLevelName = i.DefaultLevelName,
                            DefaultMeasure = i.DefaultMeasure,
                            LevelDepth = i.LevelDepth,
                            Parent = FieldInfoSerialization(i.Parent),
                            IsSelectAllForAllowFilter = i.IsSelectAllForAllowFilter,
                            IsCustomSortApplied = i.IsCustomSortApplied,
                            SchemaFromCustomWidget = i.SchemaFromCustomWidget,
                            //// SortingInfo 
                            SortFieldInfo = i.SortingInfo != null && i.SortingInfo.ColumnInfo != null ? new SortColumnSettings
                            {
                                CustomSortOrder = i.SortingInfo.CustomSortOrder,
                                SortDirection = i.SortingInfo.CustomSortDirection,
                                ColumnInfo = FieldInfoSerialization(i.SortingInfo.ColumnInfo),
                                ReorderedListItems = i.SortingInfo.ReorderedListItems,
                                MaxReorderedIndex = i.SortingInfo.MaxReorderedIndex,
                                FieldMeasureName = i.SortingInfo.FieldMeasureName,
                                FieldSummaryType = i.SortingInfo.FieldSummaryType
                            } : null,
                            //// FilterInfo
                            FilterFieldInfo = i.FilterInfo != null ? new FilterColumnSettings
                            {                            
                                DateFilterInfo = i.FilterInfo.DateFilterInfo,                                                                                           
                                DimensionFilterInfo = i.FilterInfo.DimensionFilterInfo,
                                EndSequence = i.FilterInfo.EndSequence,
                                IsExcept = i.FilterInfo.IsExcept,
                                IsSequence = i.FilterInfo.IsSequence,
                                IsMultipleSequence = i.FilterInfo.IsMultipleSequence,
                                MeasureFilterInfo = i.FilterInfo.MeasureFilterInfo,
                                StartSequence = i.FilterInfo.StartSequence,
                                HasEmpty = i.FilterInfo.HasEmpty,
                                HasNull = i.FilterInfo.HasNull,
                                IsSelectedItemsSerialized = i.FilterInfo.IsSelectedItemsSerialized
                            } : null,

                            //// WeightColumnProperties
                            WeightColumn = i.WeightColumn != null ? new FieldInfo
                            {
                                DataType = i.WeightColumn.DataType,
                                DefaultDataType = i.DefaultDataType,
                                IsDataTypeChanged = i.IsDataTypeChanged,
                                AxisType = i.WeightColumn.AxisType,
                                ColumnName = i.WeightColumn.ColumnName,
                                UniqueColumnName = i.WeightColumn.UniqueColumnName,
                                ActualDataType = fromPublish && isMovetoSQLite ? GetUpdatedActualDataType(i.WeightColumn.ActualDataType, publishModel.ModifiedConnectionType, publishModel.ModifiedOdbcType) : i.WeightColumn.ActualDataType,
                                Key = fromPublish && isMovetoSQLite && !i.IsExpression ? GetPublishDashboardSerializedkey(tempSchemaInfo, i.WeightColumn.Parent.UniqueColumnName + timeStamp, i.WeightColumn.ColumnName) : i.WeightColumn.Key,
                                ObjectInfo = i.WeightColumn.ObjectInfo,
                                ParentKey = i.WeightColumn.Parent != null ? i.WeightColumn.Parent.Key : i.WeightColumn.ParentKey,
                                IsAggregation = i.WeightColumn.IsAggregation,
                                IsAllowDbNull = i.WeightColumn.IsAllowDbNull,
                                Caption = i.WeightColumn.Caption,
                                SummaryType = i.WeightColumn.SummaryType.ToString(),
                                SortDirection = i.WeightColumn.SortDirection,
                                SortMeasureName = i.SortMeasureName,
                                DisplaySeries = i.WeightColumn.DisplaySeries,
                                IsExpression = i.WeightColumn.IsExpression,
                                Expression = i.WeightColumn.Expression.Clone() as ExpressionColumn,
                                Format = i.WeightColumn.Format,
                                FormatProperties = i.WeightColumn.FormatProperties,
                                NullValue = i.WeightColumn.NullValue,
                                CustomText = i.WeightColumn.CustomText,
                                IsTop = i.WeightColumn.IsTop,
                                IsTopNDateFormat = i.WeightColumn.IsTopNDateFormat,
                                IsFilter = i.IsFilter,
                                IsInclude = i.IsInclude,
                                ColumnType = i.ColumnType,
                                CustomColumnType = i.CustomColumnType,
                                TopMeasureName = i.WeightColumn.TopMeasureName,
                                TopNSummaryType = i.TopNSummaryType,
                                TopNDateFormat = i.TopNDateFormat,                            
                                SortingOrder = i.WeightColumn.SortingOrder,
                                TopCount = i.WeightColumn.TopCount,
                                ShowOtherGroup = i.WeightColumn.ShowOtherGroup,
                                DateTimeFormat = i.WeightColumn.DateTimeFormat,
                                ShowGrandTotal = i.WeightColumn.ShowGrandTotal,
                                HasCondition = i.HasCondition,
                                IsFiscalYearStartChanged = i.IsFiscalYearStartChanged,
                                FiscalYearFormat = i.FiscalYearFormat,
                                FiscalYearStart = i.FiscalYearStart,
                                ConditionMeasureName = i.ConditionMeasureName,                            
                                ConditionSummaryType = i.ConditionSummaryType,
                                MeasureConditions = i.MeasureConditions,
                                TreeNodeType = i.WeightColumn.TreeNodeType,
                                DefaultHierarchyName = i.WeightColumn.DefaultHierarchyName,
                                DefaultLevelName = i.WeightColumn.DefaultLevelName,
                                Parent = FieldInfoSerialization(i.Parent),
                                LevelDepth = i.WeightColumn.LevelDepth
                            } : null
                        };

                        // The filter lists are filled only when the source has FilterInfo. In that
                        // case field.FilterFieldInfo was built in the initializer above under the
                        // same condition, so it is non-null here. Each of the three parts is
                        // checked for null on its own, so a FilterInfo with only ExceptedValues
                        // copies just those.
                        if (i.FilterInfo != null)
                        {
                            // MultipleSequenceList is appended into the
                            // FilterFieldInfo.MultipleSequence list created with the new
                            // FilterColumnSettings. A null list is skipped, and an empty one adds
                            // nothing.
                            if (i.FilterInfo.MultipleSequenceList != null)
                            {
                                field.FilterFieldInfo.MultipleSequence.AddRange(i.FilterInfo.MultipleSequenceList);
                            }

                            // ExceptedValues are carried over separately from the scalar filter
                            // settings, because the initializer above only copies flags and single
                            // values such as IsExcept, StartSequence and EndSequence.
                            if (i.FilterInfo.ExceptedValues != null)
                            {
                                field.FilterFieldInfo.ExceptedValues.AddRange(i.FilterInfo.ExceptedValues);
                            }

                            // The key/value pairs of DisplayValueForCustomDateFormat are flattened
                            // into a list of DisplayCustomDateTimeFormat objects, which is then
                            // hung off a wrapper DisplayCustomDateTimeFormat in FilterInformation.
                            // For example, pairs ("k1","v1") and ("k2","v2") become two list
                            // entries with Key "k1"/Value "v1" and Key "k2"/Value "v2", in
                            // enumeration order.
                            if (i.FilterInfo.DisplayValueForCustomDateFormat != null)
                            {
                                field.FilterInformation = new DisplayCustomDateTimeFormat();
                                // A new list is assigned before the loop because the wrapper was
                                // created only one line earlier, and the Add calls below need a
                                // list to append to.
                                field.FilterInformation.DisplayValueForCustomDateFormat = new List<DisplayCustomDateTimeFormat>();
                                foreach (KeyValuePair<string, string> displayValue in i.FilterInfo.DisplayValueForCustomDateFormat)
                                {
                                    field.FilterInformation.DisplayValueForCustomDateFormat.Add(new DisplayCustomDateTimeFormat { Key = displayValue.Key, Value = displayValue.Value });
                                }
                            }
                        }

                        // When a weight column exists, it receives the field's own i.Values, not
                        // values read from i.WeightColumn. As a result, the weight column and the
                        // field end up holding the same value entries.
                        if (field.WeightColumn != null && i.Values != null)
                        {
                            field.WeightColumn.Values.AddRange(i.Values);
                        }

                        // Values, RelativeDateItems and FilterValues are each appended only when
                        // the source list is non-null. A null list leaves the new FieldInfo's list
                        // with whatever its constructor gave it.
                        if (i.Values != null)
                        {
                            field.Values.AddRange(i.Values);
                        }

                        // Relative date items are copied separately from the
                        // IsRelativeDateFilterApplied flag set above, so the flag and its items
                        // travel together into the saved model.
                        if (i.RelativeDateItems != null)
                        {
                            field.RelativeDateItems.AddRange(i.RelativeDateItems);
                        }

                        // FilterValues are appended last in this block. A source with an empty
                        // list adds nothing, and a null list skips the append.
                        if (i.FilterValues != null)
                        {
                            field.FilterValues.AddRange(i.FilterValues);
                        }

                        // The finished FieldInfo is what the Select yields. Nothing is added to
                        // the report here, because AddRange on ce.CustomElement collects the
                        // results.
                        return field;
                    }));

                    // Expression regeneration happens only on the rewrite path and only after
                    // every field of this widget element has been projected. The loop below works
                    // on the projected FieldInfo objects in ce.CustomElement, so those must exist
                    // first.
                    if (fromPublish && isMovetoSQLite)
                    {
                        // The guard checks the source elements for IsExpression, while the loop
                        // below filters the projected ones. The two agree because IsExpression is
                        // copied straight across. If none of the elements is an expression, no
                        // generator is created.
                        if (cwElement.CustomElements.Any(i => i.IsExpression))
                        {
                            // The generator is set up with the publish target's modified
                            // connection and ODBC types, together with the data engine of the
                            // relational connection passed in as rdbConnectionProp. One generator
                            // serves every expression element of this widget element.
                            ExpressionStringGeneration expGen = new ExpressionStringGeneration(publishModel.ModifiedConnectionType, publishModel.ModifiedOdbcType);
                            expGen.DataEngine = rdbConnectionProp.Value.DataEngine;
                            foreach (var element in ce.CustomElement.Where(i => i.IsExpression))
                            {
                                // schema is reassigned for every "Expression Fields" group, so it
                                // ends up holding the Find result from the last such group. For
                                // example, if the key is found in the first of two groups but not
                                // in the second, schema is null after the loop. Find returns null
                                // on a miss.
                                SchemaInfo schema = null;
                                foreach (var item in tempSchemaInfos.Where(i => i.ColumnName == "Expression Fields"))
                                {
                                    schema = item.SchemaInfoCollection.Find(k => k.Key.Equals(element.Key));
                                }

                                // Both strings are rebuilt from DisplayText rather than from the
                                // old Expression, so DisplayText is the input for the target
                                // connection. The third argument selects the output: false is
                                // stored as Expression and true as FormattedExpression. The same
                                // tempSchemaInfos and totalSchemaInfos are passed to every call.
                                element.Expression.Expression = expGen.MultipleTableExpressionFormat(tempSchemaInfos, element.Expression.DisplayText, false, totalSchemaInfos);
                                element.Expression.FormattedExpression = expGen.MultipleTableExpressionFormat(tempSchemaInfos, element.Expression.DisplayText, true, totalSchemaInfos);
                                // FormattedExpressionForTotalFunction is set to null rather than
                                // regenerated. After the rewrite, only Expression and
                                // FormattedExpression carry strings built for the target
                                // connection.
                                element.Expression.FormattedExpressionForTotalFunction = null;
                                // A weight column that is itself an expression gets its Expression
                                // and FormattedExpression rebuilt from its own DisplayText. Both
                                // calls pass false as the third argument. A weight column that is
                                // not an expression keeps its cloned strings.
                                if (element.WeightColumn != null && element.WeightColumn.IsExpression)
                                {
                                    element.WeightColumn.Expression.Expression = expGen.MultipleTableExpressionFormat(tempSchemaInfos, element.WeightColumn.Expression.DisplayText, false, totalSchemaInfos);
                                    element.WeightColumn.Expression.FormattedExpression = expGen.MultipleTableExpressionFormat(tempSchemaInfos, element.WeightColumn.Expression.DisplayText, false, totalSchemaInfos);
                                    element.Expression.FormattedExpressionForTotalFunction = null;
                                }

                                // When a schema entry with the element's key was found, it takes
                                // the regenerated strings. The loop below then copies them to
                                // every entry, in every "Expression Fields" group, that shares
                                // that key. Entries with other keys are left alone, and when
                                // schema is null no schema entry is touched at all.
                                if (schema != null)
                                {
                                    schema.Expression.Expression = element.Expression.Expression;
                                    schema.Expression.FormattedExpression = element.Expression.FormattedExpression;
                                    foreach (var expressionFields in tempSchemaInfos.Where(i => i.ColumnName == "Expression Fields"))
                                    {
                                        // ForEach visits every entry in the group and uses Equals
                                        // on Key to pick the matches. schema itself is one of
                                        // them, so it is reassigned its own values, and duplicates
                                        // of the same key in other groups receive the same
                                        // strings.
                                        expressionFields.SchemaInfoCollection.ForEach(j =>
                                        {
                                            if (j.Key.Equals(schema.Key))
                                            {
                                                j.Expression.Expression = schema.Expression.Expression;
                                                j.Expression.FormattedExpression = schema.Expression.FormattedExpression;
                                            }
                                        });
                                    }
                                }
                            }
                        }
                    }

                    // The widget element is added only after its expressions have been rewritten,
                    // so the saved entry carries the strings for the target connection.
                    Report.RelationalReport.CustomWidgetElements.Add(ce);
                }
            }
            //// CustomWidgetElement
            /////////////// CustomWidgetElements End - ce ///////////////           

           

            //// ColumnElements
            if (relationalReport.ColumnElements.Count > 0)
            {
                // Unlike the custom widget section, the existing ColumnElements list is cleared
                // and refilled rather than replaced. This happens only inside the Count check, so
                // an empty source leaves the target's previous column elements in place.
                Report.RelationalReport.ColumnElements.Clear();
                // Each source column element is projected into a new FieldInfo and appended in
                // source order. Later on the rewrite path, KPI and summary elements search this
                // serialized list for keys, so its contents at that point matter.
                Report.RelationalReport.ColumnElements.AddRange(relationalReport.ColumnElements.Select(i =>
                {
                    // In this section ActualDataType is copied unchanged even on the rewrite path,
                    // while Key is still looked up through GetPublishDashboardSerializedkey for
                    // non-expression elements. Column elements also carry the IsBin, BinProperties
                    // and MeasureValue settings, which the custom widget projection does not set.
                    FieldInfo field = new FieldInfo
                    {
                        DataType = i.DataType,
                        IsRelativeDateFilterApplied = i.IsRelativeDateFilterApplied,
                        IsCustomDateApplied = i.IsCustomDateApplied,
                        CustomDate = i.CustomDate,
                        AdvancedDateTimeFormatSettings = i.AdvancedDateTimeFormatSettings,
                        DefaultDataType = i.DefaultDataType,

                        Key = fromPublish && isMovetoSQLite && !i.IsExpression ? GetPublishDashboardSerializedkey(tempSchemaInfo, i.Parent.UniqueColumnName + timeStamp, i.ColumnName) : i.Key,

                        IsDataTypeChanged = i.IsDataTypeChanged,
                        IsFiscalYearStartChanged = i.IsFiscalYearStartChanged,
                        FiscalYearStart = i.FiscalYearStart,
                        FiscalYearFormat = i.FiscalYearFormat,
                        //// SchemaProperties
                        AxisType = i.AxisType,
                        ColumnName = i.ColumnName,
                        UniqueColumnName = i.UniqueColumnName,
                        ActualDataType = i.ActualDataType,
                        ObjectInfo = i.ObjectInfo,
                        Caption = i.Caption,
                        SummaryType = i.SummaryType.ToString(),
                        SortDirection = i.SortDirection,
                        DisplaySeries = i.DisplaySeries,
                        Expression = i.Expression.Clone() as ExpressionColumn,                                                            
                        IsAggregation = i.IsAggregation,
                        IsAllowDbNull = i.IsAllowDbNull,
                        Format = i.Format,
                        FormatProperties = i.FormatProperties,
                        NullValue = i.NullValue,
                        CustomText = i.CustomText,
                        IsTop = i.IsTop,
                        IsTopNDateFormat = i.IsTopNDateFormat,
                        IsExpression = i.IsExpression,
                        ColumnType = i.ColumnType,
                        IsBin = i.IsBin,
                        BinProperties = i.BinProperties,
                        CustomColumnType = i.CustomColumnType,
                        IsFilter = i.IsFilter,
                        TopMeasureName = i.TopMeasureName,
                        TopNSummaryType = i.TopNSummaryType,
                        TopNDateFormat = i.TopNDateFormat,                   
                        SortingOrder = i.SortingOrder,
                        TopCount = i.TopCount,
                        ShowOtherGroup = i.ShowOtherGroup,
                        DateTimeFormat = i.DateTimeFormat,
                        IsInclude = i.IsInclude,
                        TableName = i.TableName,
                        IsMeasureFilter = i.IsMeasureFilter,
                        ShowGrandTotal = i.ShowGrandTotal,
                        HasCondition = i.HasCondition,
                        ConditionMeasureName = i.ConditionMeasureName,                    
                        SortMeasureName = i.SortMeasureName,
                        ConditionSummaryType = i.ConditionSummaryType,
                        MeasureConditions = i.MeasureConditions,
                        Parent = FieldInfoSerialization(i.Parent),
                        TreeNodeType = i.TreeNodeType,
                        DefaultHierarchyName = i.DefaultHierarchyName,
                        DefaultLevelName = i.DefaultLevelName,
                        DefaultMeasure = i.DefaultMeasure,
                        MeasureValue = i.MeasureValue,
                        LevelDepth = i.LevelDepth,
                        //// SortingInfo 
                        SortFieldInfo = i.SortingInfo != null && i.SortingInfo.ColumnInfo != null ? new SortColumnSettings
                        {
                            CustomSortOrder = i.SortingInfo.CustomSortOrder,
                            SortDirection = i.SortingInfo.CustomSortDirection,
                            ColumnInfo = FieldInfoSerialization(i.SortingInfo.ColumnInfo),
                            ReorderedListItems = i.SortingInfo.ReorderedListItems,
                            MaxReorderedIndex = i.SortingInfo.MaxReorderedIndex,
                            FieldMeasureName = i.SortingInfo.FieldMeasureName,
                            FieldSummaryType = i.SortingInfo.FieldSummaryType
                        } : null,
                        //// FilterInfo
                        FilterFieldInfo = i.FilterInfo != null ? new FilterColumnSettings
                        {                        
                            DateFilterInfo = i.FilterInfo.DateFilterInfo,                        
                            DimensionFilterInfo = i.FilterInfo.DimensionFilterInfo,
                            EndSequence = i.FilterInfo.EndSequence,
                            IsExcept = i.FilterInfo.IsExcept,
                            IsSequence = i.FilterInfo.IsSequence,
                            IsMultipleSequence = i.FilterInfo.IsMultipleSequence,
                            MeasureFilterInfo = i.FilterInfo.MeasureFilterInfo,
                            StartSequence = i.FilterInfo.StartSequence,
                            HasEmpty = i.FilterInfo.HasEmpty,
                            HasNull = i.FilterInfo.HasNull,
                            IsSelectedItemsSerialized = i.FilterInfo.IsSelectedItemsSerialized
                        } : null,

                        //// WeightColumnProperties
                        WeightColumn = i.WeightColumn != null ? new FieldInfo
                        {
                            DataType = i.WeightColumn.DataType,
                            DefaultDataType = i.WeightColumn.DefaultDataType,
                            IsDataTypeChanged = i.WeightColumn.IsDataTypeChanged,
                            AxisType = i.WeightColumn.AxisType,
                            ColumnName = i.WeightColumn.ColumnName,
                            UniqueColumnName = i.WeightColumn.UniqueColumnName,
                            ActualDataType = i.WeightColumn.ActualDataType,
                            Key = fromPublish && isMovetoSQLite && !i.IsExpression ? GetPublishDashboardSerializedkey(tempSchemaInfo, i.WeightColumn.Parent.UniqueColumnName + timeStamp, i.WeightColumn.ColumnName) : i.WeightColumn.Key,
                            ObjectInfo = i.WeightColumn.ObjectInfo,
                            ParentKey = i.WeightColumn.Parent != null ? i.WeightColumn.Parent.Key : i.WeightColumn.ParentKey,
                            IsAggregation = i.WeightColumn.IsAggregation,
                            IsAllowDbNull = i.WeightColumn.IsAllowDbNull,
                            Caption = i.WeightColumn.Caption,
                            SummaryType = i.WeightColumn.SummaryType.ToString(),                        
                            SortDirection = i.WeightColumn.SortDirection,
                            SortMeasureName = i.SortMeasureName,
                            DisplaySeries = i.WeightColumn.DisplaySeries,
                            IsExpression = i.WeightColumn.IsExpression,
                            Expression = i.WeightColumn.Expression.Clone() as ExpressionColumn,
                            Format = i.WeightColumn.Format,
                            FormatProperties = i.WeightColumn.FormatProperties,
                            NullValue = i.WeightColumn.NullValue,
                            CustomText = i.WeightColumn.CustomText,
                            IsTop = i.WeightColumn.IsTop,
                            IsTopNDateFormat = i.WeightColumn.IsTopNDateFormat,
                            IsFilter = i.IsFilter,
                            TopMeasureName = i.WeightColumn.TopMeasureName,
                            TopNSummaryType = i.TopNSummaryType,
                            TopNDateFormat = i.TopNDateFormat,
                            SortingOrder = i.WeightColumn.SortingOrder,
                            TopCount = i.WeightColumn.TopCount,
                            ShowOtherGroup = i.WeightColumn.ShowOtherGroup,
                            DateTimeFormat = i.WeightColumn.DateTimeFormat,
                            ColumnType = i.ColumnType,
                            CustomColumnType = i.CustomColumnType,
                            IsInclude = i.IsInclude,
                            IsFiscalYearStartChanged = i.IsFiscalYearStartChanged,
                            FiscalYearFormat = i.FiscalYearFormat,
                            FiscalYearStart = i.FiscalYearStart,
                            ShowGrandTotal = i.WeightColumn.ShowGrandTotal,
                            HasCondition = i.HasCondition,
                            ConditionMeasureName = i.ConditionMeasureName,
                            ConditionSummaryType = i.ConditionSummaryType,
                            MeasureConditions = i.MeasureConditions,
                            TreeNodeType = i.WeightColumn.TreeNodeType,
                            DefaultHierarchyName = i.WeightColumn.DefaultHierarchyName,
                            DefaultLevelName = i.WeightColumn.DefaultLevelName,
                            Parent = FieldInfoSerialization(i.Parent),
                            LevelDepth = i.WeightColumn.LevelDepth,
                            DataSourceName = i.WeightColumn.DataSourceName
                        } : null,
                        IsSelectAllForAllowFilter = i.IsSelectAllForAllowFilter,
                        IsCustomSortApplied = i.IsCustomSortApplied,                    
                        DataSourceName = i.DataSourceName
                    };

                    // The filter lists are copied the same way as in the custom widget section.
                    // FilterFieldInfo is non-null here whenever FilterInfo is, because both depend
                    // on the same null check in the initializer.
                    if (i.FilterInfo != null)
                    {
                        if (i.FilterInfo.MultipleSequenceList != null)
                        {
                            field.FilterFieldInfo.MultipleSequence.AddRange(i.FilterInfo.MultipleSequenceList);
                        }

                        if (i.FilterInfo.ExceptedValues != null)
                        {
                            field.FilterFieldInfo.ExceptedValues.AddRange(i.FilterInfo.ExceptedValues);
                        }

                        // Each source key/value pair becomes a separate
                        // DisplayCustomDateTimeFormat entry in a new list inside a new wrapper. A
                        // FilterInfo whose map is null leaves FilterInformation unset on this
                        // field.
                        if (i.FilterInfo.DisplayValueForCustomDateFormat != null)
                        {
                            field.FilterInformation = new DisplayCustomDateTimeFormat();
                            field.FilterInformation.DisplayValueForCustomDateFormat = new List<DisplayCustomDateTimeFormat>();
                            foreach (KeyValuePair<string, string> displayValue in i.FilterInfo.DisplayValueForCustomDateFormat)
                            {
                                field.FilterInformation.DisplayValueForCustomDateFormat.Add(new DisplayCustomDateTimeFormat { Key = displayValue.Key, Value = displayValue.Value });
                            }
                        }
                    }

                    // The weight column, when present, receives the column element's own Values,
                    // the same list that is appended to field.Values just below.
                    if (field.WeightColumn != null && i.Values != null)
                    {
                        field.WeightColumn.Values.AddRange(i.Values);
                    }

                    if (i.Values != null)
                    {
                        field.Values.AddRange(i.Values);
                    }

                    // RelativeDateItems and FilterValues are appended only when the source lists
                    // are non-null. Their order in the saved lists follows the source.
                    if (i.RelativeDateItems != null)
                    {
                        field.RelativeDateItems.AddRange(i.RelativeDateItems);
                    }

                    if (i.FilterValues != null)
                    {
                        field.FilterValues.AddRange(i.FilterValues);
                    }

                    return field;
                }));

                // On the rewrite path, expression strings are regenerated after the whole column
                // list has been rebuilt. The loop walks the serialized
                // Report.RelationalReport.ColumnElements, so only the new FieldInfo copies and
                // their cloned expressions change.
                if (fromPublish && isMovetoSQLite)
                {
                    if (relationalReport.ColumnElements.Any(i => i.IsExpression))
                    {
                        // A fresh generator is built for this section with the same publish
                        // connection and ODBC types and the same data engine. It is created only
                        // when at least one source column element is an expression.
                        ExpressionStringGeneration expGen = new ExpressionStringGeneration(publishModel.ModifiedConnectionType, publishModel.ModifiedOdbcType);
                        expGen.DataEngine = rdbConnectionProp.Value.DataEngine;
                        foreach (var element in Report.RelationalReport.ColumnElements.Where(i => i.IsExpression))
                        {
                            // As in the other sections, the lookup ends with the result from the
                            // last "Expression Fields" group. A later group that lacks the key
                            // leaves schema null even if an earlier group matched.
                            SchemaInfo schema = null;
                            foreach (var item in tempSchemaInfos.Where(i => i.ColumnName == "Expression Fields"))
                            {
                                schema = item.SchemaInfoCollection.Find(k => k.Key.Equals(element.Key));
                            }

                            // Expression comes from the call with false and FormattedExpression
                            // from the call with true, both built from the element's DisplayText
                            // against tempSchemaInfos and totalSchemaInfos.
                            element.Expression.Expression = expGen.MultipleTableExpressionFormat(tempSchemaInfos, element.Expression.DisplayText, false, totalSchemaInfos);
                            element.Expression.FormattedExpression = expGen.MultipleTableExpressionFormat(tempSchemaInfos, element.Expression.DisplayText, true, totalSchemaInfos);
                            element.Expression.FormattedExpressionForTotalFunction = null;
                            // Only weight columns flagged as expressions are regenerated, and both
                            // of their strings come from calls with false. The element's
                            // total-function string is set to null again inside this branch.
                            if (element.WeightColumn != null && element.WeightColumn.IsExpression)
                            {
                                element.WeightColumn.Expression.Expression = expGen.MultipleTableExpressionFormat(tempSchemaInfos, element.WeightColumn.Expression.DisplayText, false, totalSchemaInfos);
                                element.WeightColumn.Expression.FormattedExpression = expGen.MultipleTableExpressionFormat(tempSchemaInfos, element.WeightColumn.Expression.DisplayText, false, totalSchemaInfos);
                                element.Expression.FormattedExpressionForTotalFunction = null;
                            }

                            // A matched schema entry takes the regenerated strings. Every entry in
                            // the "Expression Fields" groups that has the same Key is then
                            // updated, so the schema lists handed in by the caller change as a
                            // side effect.
                            if (schema != null)
                            {
                                schema.Expression.Expression = element.Expression.Expression;
                                schema.Expression.FormattedExpression = element.Expression.FormattedExpression;
                                foreach (var expressionFields in tempSchemaInfos.Where(i => i.ColumnName == "Expression Fields"))
                                {
                                    expressionFields.SchemaInfoCollection.ForEach(j =>
                                    {
                                        if (j.Key.Equals(schema.Key))
                                        {
                                            j.Expression.Expression = schema.Expression.Expression;
                                            j.Expression.FormattedExpression = schema.Expression.FormattedExpression;
                                        }
                                    });
                                }
                            }
                        }
                    }
                }
            }
            /////////////// ColumnElements End - ce ///////////////

            //// Rows
            if (relationalReport.RowElements.Count > 0)
            {
                // Row elements are cleared and refilled only when the source has rows. An empty
                // source keeps the target rows already there, and the KPI and summary sections
                // later read those rows.
                Report.RelationalReport.RowElements.Clear();
                // Each source row element is projected in order into a new FieldInfo. On the
                // rewrite path, both ActualDataType and Key are rewritten here, unlike the column
                // section, where ActualDataType is copied unchanged.
                Report.RelationalReport.RowElements.AddRange(relationalReport.RowElements.Select(i =>
                {
                    // The row projection needs i.Parent on the rewrite path for non-expression
                    // rows, because the key lookup combines Parent.UniqueColumnName with
                    // timeStamp. For example, parent "Region" with timeStamp "_42" and column
                    // "City" looks up ("Region_42", "City") in tempSchemaInfo. The weight column's
                    // key uses its own parent but tests the row's IsExpression flag.
                    FieldInfo field = new FieldInfo
                    {
                        DataType = i.DataType,
                        IsRelativeDateFilterApplied = i.IsRelativeDateFilterApplied,
                        IsCustomDateApplied = i.IsCustomDateApplied,
                        CustomDate = i.CustomDate,
                        AdvancedDateTimeFormatSettings = i.AdvancedDateTimeFormatSettings,
                        DefaultDataType = i.DefaultDataType,
                        IsDataTypeChanged = i.IsDataTypeChanged,
                        IsFiscalYearStartChanged = i.IsFiscalYearStartChanged,
                        FiscalYearStart = i.FiscalYearStart,
                        FiscalYearFormat = i.FiscalYearFormat,

                        //// SchemaProperties
                        ColumnName = i.ColumnName,
                        UniqueColumnName = i.UniqueColumnName,
                        ActualDataType = fromPublish && isMovetoSQLite ? GetUpdatedActualDataType(i.ActualDataType, publishModel.ModifiedConnectionType, publishModel.ModifiedOdbcType) : i.ActualDataType,
                        Key = fromPublish && isMovetoSQLite && !i.IsExpression ? GetPublishDashboardSerializedkey(tempSchemaInfo, i.Parent.UniqueColumnName + timeStamp, i.ColumnName) : i.Key,
                        AxisType = i.AxisType,
                        ObjectInfo = i.ObjectInfo,
                        Caption = i.Caption,
                        SummaryType = i.SummaryType.ToString(),
                        SortDirection = i.SortDirection,
                        DisplaySeries = i.DisplaySeries,
                        Expression = i.Expression.Clone() as ExpressionColumn,

                        IsAggregation = i.IsAggregation,
                        IsAllowDbNull = i.IsAllowDbNull,
                        Format = i.Format,
                        FormatProperties = i.FormatProperties,
                        NullValue = i.NullValue,
                        CustomText = i.CustomText,
                        IsTop = i.IsTop,
                        IsTopNDateFormat = i.IsTopNDateFormat,
                        IsExpression = i.IsExpression,
                        ColumnType = i.ColumnType,
                        IsBin = i.IsBin,
                        BinProperties = i.BinProperties,
                        CustomColumnType = i.CustomColumnType,
                        IsFilter = i.IsFilter,
                        TopMeasureName = i.TopMeasureName,
                        TopNSummaryType = i.TopNSummaryType,
                        TopNDateFormat = i.TopNDateFormat,                    
                        SortingOrder = i.SortingOrder,
                        TopCount = i.TopCount,
                        ShowOtherGroup = i.ShowOtherGroup,
                        DateTimeFormat = i.DateTimeFormat,
                        IsInclude = i.IsInclude,
                        TableName = i.TableName,
                        IsMeasureFilter = i.IsMeasureFilter,
                        ShowGrandTotal = i.ShowGrandTotal,
                        HasCondition = i.HasCondition,
                        ConditionMeasureName = i.ConditionMeasureName,
                        ConditionSummaryType = i.ConditionSummaryType,
                        MeasureConditions = i.MeasureConditions,
                        Parent = FieldInfoSerialization(i.Parent),
                        TreeNodeType = i.TreeNodeType,
                        DefaultHierarchyName = i.DefaultHierarchyName,
                        DefaultLevelName = i.DefaultLevelName,
                        DefaultMeasure = i.DefaultMeasure,
                        MeasureValue = i.MeasureValue,
                        LevelDepth = i.LevelDepth,
                        IsSelectAllForAllowFilter = i.IsSelectAllForAllowFilter,
                        IsCustomSortApplied = i.IsCustomSortApplied,
                        //// SortingInfo 
                        SortFieldInfo = i.SortingInfo != null && i.SortingInfo.ColumnInfo != null ? new SortColumnSettings
                        {
                            CustomSortOrder = i.SortingInfo.CustomSortOrder,
                            SortDirection = i.SortingInfo.CustomSortDirection,
                            ColumnInfo = FieldInfoSerialization(i.SortingInfo.ColumnInfo),
                            ReorderedListItems = i.SortingInfo.ReorderedListItems,
                            MaxReorderedIndex = i.SortingInfo.MaxReorderedIndex,
                            FieldMeasureName = i.SortingInfo.FieldMeasureName,
                            FieldSummaryType = i.SortingInfo.FieldSummaryType
                        } : null,
                        //// FilterInfo
                        FilterFieldInfo = i.FilterInfo != null ? new FilterColumnSettings
                        {                        
                            DateFilterInfo = i.FilterInfo.DateFilterInfo,                        
                            DimensionFilterInfo = i.FilterInfo.DimensionFilterInfo,
                            EndSequence = i.FilterInfo.EndSequence,
                            IsExcept = i.FilterInfo.IsExcept,
                            IsSequence = i.FilterInfo.IsSequence,
                            IsMultipleSequence = i.FilterInfo.IsMultipleSequence,
                            MeasureFilterInfo = i.FilterInfo.MeasureFilterInfo,
                            StartSequence = i.FilterInfo.StartSequence,
                            HasEmpty = i.FilterInfo.HasEmpty,
                            HasNull = i.FilterInfo.HasNull,
                            IsSelectedItemsSerialized = i.FilterInfo.IsSelectedItemsSerialized
                        } : null,

                        WeightColumn = i.WeightColumn != null ? new FieldInfo
                        {
                            DataType = i.WeightColumn.DataType,
                            DefaultDataType = i.WeightColumn.DefaultDataType,
                            IsDataTypeChanged = i.WeightColumn.IsDataTypeChanged,
                            AxisType = i.WeightColumn.AxisType,
                            ColumnName = i.WeightColumn.ColumnName,
                            UniqueColumnName = i.WeightColumn.UniqueColumnName,
                            ActualDataType = fromPublish && isMovetoSQLite ? GetUpdatedActualDataType(i.WeightColumn.ActualDataType, publishModel.ModifiedConnectionType, publishModel.ModifiedOdbcType) : i.WeightColumn.ActualDataType,
                            Key = fromPublish && isMovetoSQLite && !i.IsExpression ? GetPublishDashboardSerializedkey(tempSchemaInfo, i.WeightColumn.Parent.UniqueColumnName + timeStamp, i.WeightColumn.ColumnName) : i.WeightColumn.Key,
                            ObjectInfo = i.WeightColumn.ObjectInfo,
                            ParentKey = i.WeightColumn.Parent != null ? i.WeightColumn.Parent.Key : i.WeightColumn.ParentKey,
                            IsAggregation = i.WeightColumn.IsAggregation,
                            IsAllowDbNull = i.WeightColumn.IsAllowDbNull,
                            Caption = i.WeightColumn.Caption,
                            SummaryType = i.WeightColumn.SummaryType.ToString(),
                            SortDirection = i.WeightColumn.SortDirection,
                            DisplaySeries = i.WeightColumn.DisplaySeries,
                            IsExpression = i.WeightColumn.IsExpression,
                            Expression = i.WeightColumn.Expression.Clone() as ExpressionColumn,
                            Format = i.WeightColumn.Format,
                            FormatProperties = i.WeightColumn.FormatProperties,
                            NullValue = i.WeightColumn.NullValue,
                            CustomText = i.WeightColumn.CustomText,
                            IsTop = i.WeightColumn.IsTop,
                            IsTopNDateFormat = i.WeightColumn.IsTopNDateFormat,
                            ColumnType = i.ColumnType,
                            CustomColumnType = i.CustomColumnType,
                            IsFilter = i.IsFilter,
                            TopMeasureName = i.WeightColumn.TopMeasureName,
                            TopNSummaryType = i.TopNSummaryType,
                            TopNDateFormat = i.TopNDateFormat,                        
                            SortingOrder = i.WeightColumn.SortingOrder,
                            TopCount = i.WeightColumn.TopCount,
                            ShowOtherGroup = i.WeightColumn.ShowOtherGroup,
                            DateTimeFormat = i.WeightColumn.DateTimeFormat,
                            IsInclude = i.IsInclude,
                            ShowGrandTotal = i.ShowGrandTotal,
                            HasCondition = i.HasCondition,
                            ConditionMeasureName = i.ConditionMeasureName,
                            ConditionSummaryType = i.ConditionSummaryType,
                            MeasureConditions = i.MeasureConditions,
                            TreeNodeType = i.WeightColumn.TreeNodeType,
                            DefaultHierarchyName = i.WeightColumn.DefaultHierarchyName,
                            DefaultLevelName = i.WeightColumn.DefaultLevelName,
                            MeasureValue = i.WeightColumn.MeasureValue,
                            Parent = FieldInfoSerialization(i.Parent),
                            LevelDepth = i.WeightColumn.LevelDepth,
                            DataSourceName = i.WeightColumn.DataSourceName
                        } : null,

                        DataSourceName = i.DataSourceName
                    };

                    // The filter-list copies match the column section. FilterFieldInfo was created
                    // in the initializer because FilterInfo is non-null, so its MultipleSequence
                    // and ExceptedValues lists are written on that object.
                    if (i.FilterInfo != null)
                    {
                        if (i.FilterInfo.MultipleSequenceList != null)
                        {
                            field.FilterFieldInfo.MultipleSequence.AddRange(i.FilterInfo.MultipleSequenceList);
                        }

                        if (i.FilterInfo.ExceptedValues != null)
                        {
                            field.FilterFieldInfo.ExceptedValues.AddRange(i.FilterInfo.ExceptedValues);
                        }

                        // Custom date display pairs become DisplayCustomDateTimeFormat list
                        // entries. Every pair in the source map yields one entry, in the map's
                        // enumeration order.
                        if (i.FilterInfo.DisplayValueForCustomDateFormat != null)
                        {
                            field.FilterInformation = new DisplayCustomDateTimeFormat();
                            field.FilterInformation.DisplayValueForCustomDateFormat = new List<DisplayCustomDateTimeFormat>();
                            foreach (KeyValuePair<string, string> displayValue in i.FilterInfo.DisplayValueForCustomDateFormat)
                            {
                                field.FilterInformation.DisplayValueForCustomDateFormat.Add(new DisplayCustomDateTimeFormat { Key = displayValue.Key, Value = displayValue.Value });
                            }
                        }
                    }

                    // The weight column takes the row's Values. Here FilterValues are appended
                    // before Values and RelativeDateItems, but each list is independent, so the
                    // order of these blocks does not affect the result.
                    if (field.WeightColumn != null && i.Values != null)
                    {
                        field.WeightColumn.Values.AddRange(i.Values);
                    }

                    if (i.FilterValues != null)
                    {
                        field.FilterValues.AddRange(i.FilterValues);
                    }

                    if (i.Values != null)
                    {
                        field.Values.AddRange(i.Values);
                    }

                    if (i.RelativeDateItems != null)
                    {
                        field.RelativeDateItems.AddRange(i.RelativeDateItems);
                    }

                    return field;
                }));

                // The row expressions are regenerated only after the full row list is built, and
                // the loop walks the serialized rows in Report.RelationalReport.RowElements. The
                // source rows' expression objects are not reached through these assignments.
                if (fromPublish && isMovetoSQLite)
                {
                    if (relationalReport.RowElements.Any(i => i.IsExpression))
                    {
                        ExpressionStringGeneration expGen = new ExpressionStringGeneration(publishModel.ModifiedConnectionType, publishModel.ModifiedOdbcType);
                        expGen.DataEngine = rdbConnectionProp.Value.DataEngine;
                        // Each serialized row flagged IsExpression gets its schema match, its two
                        // regenerated strings and a nulled total-function string, in that order.
                        // The schema strings are copied from the element, so the element must be
                        // updated first.
                        foreach (var element in Report.RelationalReport.RowElements.Where(i => i.IsExpression))
                        {
                            SchemaInfo schema = null;
                            foreach (var item in tempSchemaInfos.Where(i => i.ColumnName == "Expression Fields"))
                            {
                                // Find uses Key.Equals against the row's Key. For expression rows
                                // that Key was copied unchanged, because the rewrite applies only
                                // to non-expression rows.
                                schema = item.SchemaInfoCollection.Find(k => k.Key.Equals(element.Key));
                            }

                            // Expression comes from the call with false and FormattedExpression
                            // from the call with true. Both read DisplayText, so an element whose
                            // Expression clone is null fails here.
                            element.Expression.Expression = expGen.MultipleTableExpressionFormat(tempSchemaInfos, element.Expression.DisplayText, false, totalSchemaInfos);
                            element.Expression.FormattedExpression = expGen.MultipleTableExpressionFormat(tempSchemaInfos, element.Expression.DisplayText, true, totalSchemaInfos);
                            element.Expression.FormattedExpressionForTotalFunction = null;

                            if (element.WeightColumn != null && element.WeightColumn.IsExpression)
                            {
                                element.WeightColumn.Expression.Expression = expGen.MultipleTableExpressionFormat(tempSchemaInfos, element.WeightColumn.Expression.DisplayText, false, totalSchemaInfos);
                                element.WeightColumn.Expression.FormattedExpression = expGen.MultipleTableExpressionFormat(tempSchemaInfos, element.WeightColumn.Expression.DisplayText, false, totalSchemaInfos);
                                element.Expression.FormattedExpressionForTotalFunction = null;
                            }

                            // When the last "Expression Fields" group yields a match, that schema
                            // entry and every same-key entry across the groups receive the
                            // regenerated row strings. Otherwise the schema lists stay unchanged
                            // for this row.
                            if (schema != null)
                            {
                                schema.Expression.Expression = element.Expression.Expression;
                                schema.Expression.FormattedExpression = element.Expression.FormattedExpression;
                                foreach (var expressionFields in tempSchemaInfos.Where(i => i.ColumnName == "Expression Fields"))
                                {
                                    expressionFields.SchemaInfoCollection.ForEach(j =>
                                    {
                                        if (j.Key.Equals(schema.Key))
                                        {
                                            j.Expression.Expression = schema.Expression.Expression;
                                            j.Expression.FormattedExpression = schema.Expression.FormattedExpression;
                                        }
                                    });
                                }
                            }
                        }
                    }
                }
            }
            /////////////// RowElements End - ce ///////////////

            //// CalculationElements

            if (relationalReport.Calculations.Count > 0)
            {
                // Calculations follow the same clear-and-refill rule: the target list is reset
                // only when the source has at least one calculation. Otherwise it keeps its
                // earlier entries.
                Report.RelationalReport.Calculations.Clear();
                // Each calculation becomes a new FieldInfo with ActualDataType and Key rewritten
                // on the rewrite path. Calculations also carry bin settings and MeasureValue.
                Report.RelationalReport.Calculations.AddRange(relationalReport.Calculations.Select(i =>
                {
                    // Inside the weight column, MeasureValue comes from the calculation itself,
                    // not from i.WeightColumn, and Parent is serialized from the calculation's
                    // parent. ParentKey uses the weight column's parent key when that parent
                    // exists and falls back to its stored ParentKey otherwise.
                    FieldInfo field = new FieldInfo
                    {
                        DataType = i.DataType,
                        IsRelativeDateFilterApplied = i.IsRelativeDateFilterApplied,
                        IsCustomDateApplied = i.IsCustomDateApplied,
                        IsCustomSortApplied = i.IsCustomSortApplied,
                        CustomDate = i.CustomDate,                    
                        AdvancedDateTimeFormatSettings = i.AdvancedDateTimeFormatSettings,
                        ActualDataType = fromPublish && isMovetoSQLite ? GetUpdatedActualDataType(i.ActualDataType, publishModel.ModifiedConnectionType, publishModel.ModifiedOdbcType) : i.ActualDataType,
                        //// SchemaProperties
                        AxisType = i.AxisType,
                        ColumnName = i.ColumnName,
                        UniqueColumnName = i.UniqueColumnName,
                        ObjectInfo = i.ObjectInfo,
                        DefaultDataType = i.DefaultDataType,
                        IsDataTypeChanged = i.IsDataTypeChanged,
                        IsFiscalYearStartChanged = i.IsFiscalYearStartChanged,
                        FiscalYearFormat = i.FiscalYearFormat,
                        FiscalYearStart = i.FiscalYearStart,
                        Key = fromPublish && isMovetoSQLite && !i.IsExpression ? GetPublishDashboardSerializedkey(tempSchemaInfo, i.Parent.UniqueColumnName + timeStamp, i.ColumnName) : i.Key,
                        Caption = i.Caption,
                        SummaryType = i.SummaryType.ToString(),
                        SortDirection = i.SortDirection,
                        DisplaySeries = i.DisplaySeries,
                        Expression = i.Expression.Clone() as ExpressionColumn,
                        IsAggregation = i.IsAggregation,
                        IsAllowDbNull = i.IsAllowDbNull,
                        IsExpression = i.IsExpression,
                        Format = i.Format,
                        FormatProperties = i.FormatProperties,
                        NullValue = i.NullValue,
                        CustomText = i.CustomText,
                        IsTop = i.IsTop,
                        IsTopNDateFormat = i.IsTopNDateFormat,
                        IsFilter = i.IsFilter,
                        Parent = FieldInfoSerialization(i.Parent),                    
                        TopMeasureName = i.TopMeasureName,
                        TopNSummaryType = i.TopNSummaryType,
                        TopNDateFormat = i.TopNDateFormat,                    
                        SortingOrder = i.SortingOrder,
                        TopCount = i.TopCount,
                        ShowOtherGroup = i.ShowOtherGroup,
                        DateTimeFormat = i.DateTimeFormat,
                        ColumnType = i.ColumnType,
                        IsBin = i.IsBin,
                        BinProperties = i.BinProperties,
                        CustomColumnType = i.CustomColumnType,
                        IsInclude = i.IsInclude,
                        TableName = i.TableName,
                        IsMeasureFilter = i.IsMeasureFilter,
                        ShowGrandTotal = i.ShowGrandTotal,
                        HasCondition = i.HasCondition,
                        ConditionMeasureName = i.ConditionMeasureName,
                        ConditionSummaryType = i.ConditionSummaryType,
                        MeasureConditions = i.MeasureConditions,
                        TreeNodeType = i.TreeNodeType,                    
                        DefaultHierarchyName = i.DefaultHierarchyName,
                        DefaultLevelName = i.DefaultLevelName,
                        DefaultMeasure = i.DefaultMeasure,
                        MeasureValue = i.MeasureValue,
                        LevelDepth = i.LevelDepth,
                        WeightColumn = i.WeightColumn != null ? new FieldInfo
                        {
                            DataType = i.WeightColumn.DataType,
                            DefaultDataType = i.WeightColumn.DefaultDataType,
                            IsDataTypeChanged = i.WeightColumn.IsDataTypeChanged,
                            AxisType = i.WeightColumn.AxisType,
                            ColumnName = i.WeightColumn.ColumnName,
                            UniqueColumnName = i.WeightColumn.UniqueColumnName,
                            ParentKey = i.WeightColumn.Parent != null ? i.WeightColumn.Parent.Key : i.WeightColumn.ParentKey,
                            IsAggregation = i.WeightColumn.IsAggregation,
                            IsAllowDbNull = i.WeightColumn.IsAllowDbNull,
                            ActualDataType = fromPublish && isMovetoSQLite ? GetUpdatedActualDataType(i.WeightColumn.ActualDataType, publishModel.ModifiedConnectionType, publishModel.ModifiedOdbcType) : i.WeightColumn.ActualDataType,
                            Key = fromPublish && isMovetoSQLite && !i.IsExpression ? GetPublishDashboardSerializedkey(tempSchemaInfo, i.WeightColumn.Parent.UniqueColumnName + timeStamp, i.WeightColumn.ColumnName) : i.WeightColumn.Key,
                            Caption = i.WeightColumn.Caption,
                            SummaryType = i.WeightColumn.SummaryType.ToString(),                        
                            SortDirection = i.WeightColumn.SortDirection,
                            DisplaySeries = i.WeightColumn.DisplaySeries,
                            IsExpression = i.WeightColumn.IsExpression,
                            Expression = i.WeightColumn.Expression.Clone() as ExpressionColumn,
                            Format = i.WeightColumn.Format,
                            FormatProperties = i.WeightColumn.FormatProperties,
                            NullValue = i.WeightColumn.NullValue,
                            CustomText = i.WeightColumn.CustomText,
                            IsTop = i.WeightColumn.IsTop,
                            IsTopNDateFormat = i.WeightColumn.IsTopNDateFormat,
                            IsFilter = i.IsFilter,
                            TopMeasureName = i.WeightColumn.TopMeasureName,
                            TopNSummaryType = i.TopNSummaryType,
                            TopNDateFormat = i.TopNDateFormat,
                            SortingOrder = i.WeightColumn.SortingOrder,
                            TopCount = i.WeightColumn.TopCount,
                            ShowOtherGroup = i.WeightColumn.ShowOtherGroup,
                            DateTimeFormat = i.WeightColumn.DateTimeFormat,
                            ColumnType = i.ColumnType,
                            CustomColumnType = i.CustomColumnType,
                            IsInclude = i.IsInclude,
                            ShowGrandTotal = i.ShowGrandTotal,
                            HasCondition = i.HasCondition,                        
                            ConditionMeasureName = i.ConditionMeasureName,
                            ConditionSummaryType = i.ConditionSummaryType,
                            MeasureConditions = i.MeasureConditions,
                            TreeNodeType = i.WeightColumn.TreeNodeType,
                            DefaultHierarchyName = i.WeightColumn.DefaultHierarchyName,
                            DefaultLevelName = i.WeightColumn.DefaultLevelName,
                            MeasureValue = i.MeasureValue,                        
                            Parent = FieldInfoSerialization(i.Parent),
                            LevelDepth = i.WeightColumn.LevelDepth,
                            DataSourceName = i.WeightColumn.DataSourceName
                        } : null,
                        IsSelectAllForAllowFilter = i.IsSelectAllForAllowFilter,
                        //// SortingInfo 
                        SortFieldInfo = i.SortingInfo != null && i.SortingInfo.ColumnInfo != null ? new SortColumnSettings
                        {
                            CustomSortOrder = i.SortingInfo.CustomSortOrder,
                            SortDirection = i.SortingInfo.CustomSortDirection,
                            ColumnInfo = FieldInfoSerialization(i.SortingInfo.ColumnInfo),
                            ReorderedListItems = i.SortingInfo.ReorderedListItems,
                            MaxReorderedIndex = i.SortingInfo.MaxReorderedIndex,
                            FieldMeasureName = i.SortingInfo.FieldMeasureName,
                            FieldSummaryType = i.SortingInfo.FieldSummaryType
                        } : null,
                        //// FilterInfo
                        FilterFieldInfo = i.FilterInfo != null ? new FilterColumnSettings
                        {                        
                            DateFilterInfo = i.FilterInfo.DateFilterInfo,                        
                            DimensionFilterInfo = i.FilterInfo.DimensionFilterInfo,
                            EndSequence = i.FilterInfo.EndSequence,
                            IsExcept = i.FilterInfo.IsExcept,
                            IsSequence = i.FilterInfo.IsSequence,
                            IsMultipleSequence = i.FilterInfo.IsMultipleSequence,
                            MeasureFilterInfo = i.FilterInfo.MeasureFilterInfo,
                            StartSequence = i.FilterInfo.StartSequence,
                            HasEmpty = i.FilterInfo.HasEmpty,
                            HasNull = i.FilterInfo.HasNull,
                            IsSelectedItemsSerialized = i.FilterInfo.IsSelectedItemsSerialized
                        } : null,

                        DataSourceName = i.DataSourceName
                    };

                    // The filter lists of a calculation are handled like the sections above. The
                    // MultipleSequence, ExceptedValues and custom date display entries are each
                    // copied only when their source list is non-null.
                    if (i.FilterInfo != null)
                    {
                        if (i.FilterInfo.MultipleSequenceList != null)
                        {
                            field.FilterFieldInfo.MultipleSequence.AddRange(i.FilterInfo.MultipleSequenceList);
                        }

                        if (i.FilterInfo.ExceptedValues != null)
                        {
                            field.FilterFieldInfo.ExceptedValues.AddRange(i.FilterInfo.ExceptedValues);
                        }

                        if (i.FilterInfo.DisplayValueForCustomDateFormat != null)
                        {
                            field.FilterInformation = new DisplayCustomDateTimeFormat();
                            field.FilterInformation.DisplayValueForCustomDateFormat = new List<DisplayCustomDateTimeFormat>();
                            foreach (KeyValuePair<string, string> displayValue in i.FilterInfo.DisplayValueForCustomDateFormat)
                            {
                                field.FilterInformation.DisplayValueForCustomDateFormat.Add(new DisplayCustomDateTimeFormat { Key = displayValue.Key, Value = displayValue.Value });
                            }
                        }
                    }

                    // In this section, no Values are copied into the weight column. Values go only
                    // to the calculation's own list, together with RelativeDateItems and
                    // FilterValues.
                    if (i.RelativeDateItems != null)
                    {
                        field.RelativeDateItems.AddRange(i.RelativeDateItems);
                    }

                    if (i.Values != null)
                    {
                        field.Values.AddRange(i.Values);
                    }

                    if (i.FilterValues != null)
                    {
                        field.FilterValues.AddRange(i.FilterValues);
                    }

                    return field;
                }));

                // The regeneration pass runs over the serialized calculations and only on the
                // rewrite path. A generator is built only when at least one source calculation is
                // an expression.
                if (fromPublish && isMovetoSQLite)
                {
                    if (relationalReport.Calculations.Any(i => i.IsExpression))
                    {
                        ExpressionStringGeneration expGen = new ExpressionStringGeneration(publishModel.ModifiedConnectionType, publishModel.ModifiedOdbcType);
                        expGen.DataEngine = rdbConnectionProp.Value.DataEngine;
                        // Each matching calculation is updated in place inside
                        // Report.RelationalReport.Calculations. The changes are not written back
                        // to relationalReport.
                        foreach (var element in Report.RelationalReport.Calculations.Where(i => i.IsExpression))
                        {
                            SchemaInfo schema = null;
                            foreach (var item in tempSchemaInfos.Where(i => i.ColumnName == "Expression Fields"))
                            {
                                // The schema search uses the calculation's Key, which for
                                // expressions was copied unchanged, and the last "Expression
                                // Fields" group decides the result.
                                schema = item.SchemaInfoCollection.Find(k => k.Key.Equals(element.Key));
                            }

                            // Expression and FormattedExpression are rebuilt from DisplayText with
                            // the false and true variants, and the total-function string is
                            // cleared. A weight column that is an expression gets both its strings
                            // from calls with false.
                            element.Expression.Expression = expGen.MultipleTableExpressionFormat(tempSchemaInfos, element.Expression.DisplayText, false, totalSchemaInfos);
                            element.Expression.FormattedExpression = expGen.MultipleTableExpressionFormat(tempSchemaInfos, element.Expression.DisplayText, true, totalSchemaInfos);
                            element.Expression.FormattedExpressionForTotalFunction = null;
                            if (element.WeightColumn != null && element.WeightColumn.IsExpression)
                            {
                                element.WeightColumn.Expression.Expression = expGen.MultipleTableExpressionFormat(tempSchemaInfos, element.WeightColumn.Expression.DisplayText, false, totalSchemaInfos);
                                element.WeightColumn.Expression.FormattedExpression = expGen.MultipleTableExpressionFormat(tempSchemaInfos, element.WeightColumn.Expression.DisplayText, false, totalSchemaInfos);
                                element.Expression.FormattedExpressionForTotalFunction = null;
                            }

                            // A found schema entry and all same-key entries in the "Expression
                            // Fields" groups receive the new calculation strings. Expressions held
                            // in the schema lists therefore match the serialized calculations.
                            if (schema != null)
                            {
                                schema.Expression.Expression = element.Expression.Expression;
                                schema.Expression.FormattedExpression = element.Expression.FormattedExpression;
                                foreach (var expressionFields in tempSchemaInfos.Where(i => i.ColumnName == "Expression Fields"))
                                {
                                    expressionFields.SchemaInfoCollection.ForEach(j =>
                                    {
                                        if (j.Key.Equals(schema.Key))
                                        {
                                            j.Expression.Expression = schema.Expression.Expression;
                                            j.Expression.FormattedExpression = schema.Expression.FormattedExpression;
                                        }
                                    });
                                }
                            }
                        }
                    }
                }
            }
            /////////////// CalculationElements End - ce ///////////////

            //// FilterElements
            if (relationalReport.FilterElements.Count > 0)
            {
                // Filter elements are cleared and refilled only when the source has at least one
                // filter. An empty source leaves the previous target filters.
                Report.RelationalReport.FilterElements.Clear();
                Report.RelationalReport.FilterElements.AddRange(relationalReport.FilterElements.Select(i =>
                {
                    // The filter initializer sets no UniqueColumnName, IsAggregation,
                    // IsAllowDbNull or bin settings, so those keep whatever the FieldInfo
                    // constructor assigns. ActualDataType and Key are rewritten on the rewrite
                    // path, and Key needs i.Parent for non-expression filters.
                    FieldInfo field = new FieldInfo
                    {
                        DataType = i.DataType,
                        IsRelativeDateFilterApplied = i.IsRelativeDateFilterApplied,
                        IsCustomDateApplied = i.IsCustomDateApplied,
                        CustomDate = i.CustomDate,
                        AdvancedDateTimeFormatSettings = i.AdvancedDateTimeFormatSettings,
                        DefaultDataType = i.DefaultDataType,
                        IsDataTypeChanged = i.IsDataTypeChanged,
                        IsFiscalYearStartChanged = i.IsFiscalYearStartChanged,
                        FiscalYearStart = i.FiscalYearStart,
                        FiscalYearFormat = i.FiscalYearFormat,
                        AxisType = i.AxisType,
                        //// SchemaProperties
                        ColumnName = i.ColumnName,
                        ActualDataType = fromPublish && isMovetoSQLite ? GetUpdatedActualDataType(i.ActualDataType, publishModel.ModifiedConnectionType, publishModel.ModifiedOdbcType) : i.ActualDataType,
                        Key = fromPublish && isMovetoSQLite && !i.IsExpression ? GetPublishDashboardSerializedkey(tempSchemaInfo, i.Parent.UniqueColumnName + timeStamp, i.ColumnName) : i.Key,
                        ObjectInfo = i.ObjectInfo,
                        Caption = i.Caption,
                        SummaryType = i.SummaryType.ToString(),
                        SortDirection = i.SortDirection,
                        DisplaySeries = i.DisplaySeries,
                        IsExpression = i.IsExpression,
                        Expression = i.Expression.Clone() as ExpressionColumn,
                        Format = i.Format,
                        FormatProperties = i.FormatProperties,
                        NullValue = i.NullValue,
                        CustomText = i.CustomText,
                        IsTop = i.IsTop,
                        IsTopNDateFormat = i.IsTopNDateFormat,
                        IsFilter = i.IsFilter,
                        Parent = FieldInfoSerialization(i.Parent),
                        TopMeasureName = i.TopMeasureName,
                        TopNSummaryType = i.TopNSummaryType,
                        TopNDateFormat = i.TopNDateFormat,
                        SortingOrder = i.SortingOrder,
                        TopCount = i.TopCount,
                        ShowOtherGroup = i.ShowOtherGroup,
                        DateTimeFormat = i.DateTimeFormat,
                        ColumnType = i.ColumnType,
                        CustomColumnType = i.CustomColumnType,
                        IsInclude = i.IsInclude,
                        TableName = i.TableName,
                        IsMeasureFilter = i.IsMeasureFilter,
                        ShowGrandTotal = i.ShowGrandTotal,
                        HasCondition = i.HasCondition,
                        ConditionMeasureName = i.ConditionMeasureName,
                        ConditionSummaryType = i.ConditionSummaryType,
                        MeasureConditions = i.MeasureConditions,
                        TreeNodeType = i.TreeNodeType,
                        DefaultHierarchyName = i.DefaultHierarchyName,
                        DefaultLevelName = i.DefaultLevelName,
                        DefaultMeasure = i.DefaultMeasure,
                        LevelDepth = i.LevelDepth,
                        MeasureValue = i.MeasureValue,
                        //// WeightColumn
                        WeightColumn = i.WeightColumn != null ? new FieldInfo
                        {
                            DataType = i.WeightColumn.DataType,
                            DefaultDataType = i.WeightColumn.DefaultDataType,
                            IsDataTypeChanged = i.WeightColumn.IsDataTypeChanged,
                            AxisType = i.WeightColumn.AxisType,
                            ColumnName = i.WeightColumn.ColumnName,
                            UniqueColumnName = i.WeightColumn.UniqueColumnName,
                            ObjectInfo = i.WeightColumn.ObjectInfo,
                            ParentKey = i.WeightColumn.Parent != null ? i.WeightColumn.Parent.Key : i.WeightColumn.ParentKey,
                            IsAggregation = i.WeightColumn.IsAggregation,
                            IsAllowDbNull = i.WeightColumn.IsAllowDbNull,
                            ActualDataType = fromPublish && isMovetoSQLite ? GetUpdatedActualDataType(i.WeightColumn.ActualDataType, publishModel.ModifiedConnectionType, publishModel.ModifiedOdbcType) : i.WeightColumn.ActualDataType,
                            Key = fromPublish && isMovetoSQLite && !i.IsExpression ? GetPublishDashboardSerializedkey(tempSchemaInfo, i.WeightColumn.Parent.UniqueColumnName + timeStamp, i.WeightColumn.ColumnName) : i.WeightColumn.Key,
                            Caption = i.WeightColumn.Caption,
                            SummaryType = i.WeightColumn.SummaryType.ToString(),                        
                            SortDirection = i.WeightColumn.SortDirection,
                            DisplaySeries = i.WeightColumn.DisplaySeries,
                            IsExpression = i.WeightColumn.IsExpression,
                            Expression = i.WeightColumn.Expression.Clone() as ExpressionColumn,
                            Format = i.WeightColumn.Format,
                            FormatProperties = i.WeightColumn.FormatProperties,
                            NullValue = i.WeightColumn.NullValue,
                            CustomText = i.WeightColumn.CustomText,
                            IsTop = i.WeightColumn.IsTop,
                            IsTopNDateFormat = i.WeightColumn.IsTopNDateFormat,
                            IsFilter = i.IsFilter,
                            TopMeasureName = i.WeightColumn.TopMeasureName,
                            TopNSummaryType = i.TopNSummaryType,
                            TopNDateFormat = i.TopNDateFormat,
                            SortingOrder = i.WeightColumn.SortingOrder,
                            TopCount = i.WeightColumn.TopCount,
                            ShowOtherGroup = i.WeightColumn.ShowOtherGroup,
                            CustomColumnType = i.CustomColumnType,
                            ColumnType = i.ColumnType,
                            IsInclude = i.IsInclude,
                            DateTimeFormat = i.WeightColumn.DateTimeFormat,
                            ShowGrandTotal = i.ShowGrandTotal,
                            HasCondition = i.HasCondition,
                            ConditionMeasureName = i.ConditionMeasureName,
                            ConditionSummaryType = i.ConditionSummaryType,
                            MeasureConditions = i.MeasureConditions,
                            TreeNodeType = i.WeightColumn.TreeNodeType,
                            DefaultHierarchyName = i.WeightColumn.DefaultHierarchyName,
                            DefaultLevelName = i.WeightColumn.DefaultLevelName,
                            MeasureValue = i.WeightColumn.MeasureValue,
                            Parent = FieldInfoSerialization(i.Parent),
                            LevelDepth = i.WeightColumn.LevelDepth,
                            DataSourceName = i.WeightColumn.DataSourceName
                        } : null,
                        //// SortingInfo 
                        SortFieldInfo = i.SortingInfo != null && i.SortingInfo.ColumnInfo != null ? new SortColumnSettings
                        {
                            CustomSortOrder = i.SortingInfo.CustomSortOrder,
                            SortDirection = i.SortingInfo.CustomSortDirection,
                            ColumnInfo = FieldInfoSerialization(i.SortingInfo.ColumnInfo),
                            ReorderedListItems = i.SortingInfo.ReorderedListItems,
                            MaxReorderedIndex = i.SortingInfo.MaxReorderedIndex,
                            FieldMeasureName = i.SortingInfo.FieldMeasureName,
                            FieldSummaryType = i.SortingInfo.FieldSummaryType
                        } : null,
                        //// FilterInfo
                        FilterFieldInfo = i.FilterInfo != null ? new FilterColumnSettings
                        {                        
                            DateFilterInfo = i.FilterInfo.DateFilterInfo,                        
                            DimensionFilterInfo = i.FilterInfo.DimensionFilterInfo,
                            EndSequence = i.FilterInfo.EndSequence,
                            IsExcept = i.FilterInfo.IsExcept,
                            IsSequence = i.FilterInfo.IsSequence,
                            IsMultipleSequence = i.FilterInfo.IsMultipleSequence,
                            MeasureFilterInfo = i.FilterInfo.MeasureFilterInfo,
                            StartSequence = i.FilterInfo.StartSequence,
                            HasEmpty = i.FilterInfo.HasEmpty,
                            HasNull = i.FilterInfo.HasNull,
                            IsSelectedItemsSerialized = i.FilterInfo.IsSelectedItemsSerialized
                        } : null,

                        IsSelectAllForAllowFilter = i.IsSelectAllForAllowFilter,
                        IsCustomSortApplied = i.IsCustomSortApplied,
                        DataSourceName = i.DataSourceName
                    };

                    // Here the weight column takes the filter's Values before the filter lists are
                    // copied. The order does not change the result, because each list is filled
                    // independently.
                    if (field.WeightColumn != null && i.Values != null)
                    {
                        field.WeightColumn.Values.AddRange(i.Values);
                    }

                    // FilterFieldInfo exists here for the same reason as above: the initializer
                    // built it when FilterInfo was non-null. Its two lists and the display-format
                    // wrapper are filled from the matching source parts.
                    if (i.FilterInfo != null)
                    {
                        if (i.FilterInfo.MultipleSequenceList != null)
                        {
                            field.FilterFieldInfo.MultipleSequence.AddRange(i.FilterInfo.MultipleSequenceList);
                        }

                        if (i.FilterInfo.ExceptedValues != null)
                        {
                            field.FilterFieldInfo.ExceptedValues.AddRange(i.FilterInfo.ExceptedValues);
                        }

                        // Each custom date display pair becomes its own entry in a new list inside
                        // a new wrapper object on FilterInformation.
                        if (i.FilterInfo.DisplayValueForCustomDateFormat != null)
                        {
                            field.FilterInformation = new DisplayCustomDateTimeFormat();
                            field.FilterInformation.DisplayValueForCustomDateFormat = new List<DisplayCustomDateTimeFormat>();
                            foreach (KeyValuePair<string, string> displayValue in i.FilterInfo.DisplayValueForCustomDateFormat)
                            {
                                field.FilterInformation.DisplayValueForCustomDateFormat.Add(new DisplayCustomDateTimeFormat { Key = displayValue.Key, Value = displayValue.Value });
                            }
                        }
                    }

                    // RelativeDateItems, Values and FilterValues are appended only when non-null.
                    // A filter with only FilterValues saves only that list.
                    if (i.RelativeDateItems != null)
                    {
                        field.RelativeDateItems.AddRange(i.RelativeDateItems);
                    }

                    if (i.Values != null)
                    {
                        field.Values.AddRange(i.Values);
                    }

                    if (i.FilterValues != null)
                    {
                        field.FilterValues.AddRange(i.FilterValues);
                    }

                    return field;
                }));

                // On the rewrite path, filter expressions are regenerated after the filter list is
                // complete, with a generator built for the target connection and data engine.
                if (fromPublish && isMovetoSQLite)
                {
                    if (relationalReport.FilterElements.Any(i => i.IsExpression))
                    {
                        ExpressionStringGeneration expGen = new ExpressionStringGeneration(publishModel.ModifiedConnectionType, publishModel.ModifiedOdbcType);
                        expGen.DataEngine = rdbConnectionProp.Value.DataEngine;
                        // Each serialized expression filter receives a schema match and
                        // regenerated strings. The assignments change
                        // Report.RelationalReport.FilterElements and the schema lists, not the
                        // source filters.
                        foreach (var element in Report.RelationalReport.FilterElements.Where(i => i.IsExpression))
                        {
                            SchemaInfo schema = null;
                            foreach (var item in tempSchemaInfos.Where(i => i.ColumnName == "Expression Fields"))
                            {
                                // As in every section, the schema found is the one from the last
                                // "Expression Fields" group, and a miss in that group leaves
                                // schema null.
                                schema = item.SchemaInfoCollection.Find(k => k.Key.Equals(element.Key));
                            }

                            // Expression uses the false variant and FormattedExpression the true
                            // variant, both built from DisplayText. The total-function string is
                            // set to null afterwards.
                            element.Expression.Expression = expGen.MultipleTableExpressionFormat(tempSchemaInfos, element.Expression.DisplayText, false, totalSchemaInfos);
                            element.Expression.FormattedExpression = expGen.MultipleTableExpressionFormat(tempSchemaInfos, element.Expression.DisplayText, true, totalSchemaInfos);
                            element.Expression.FormattedExpressionForTotalFunction = null;
                            if (element.WeightColumn != null && element.WeightColumn.IsExpression)
                            {
                                element.WeightColumn.Expression.Expression = expGen.MultipleTableExpressionFormat(tempSchemaInfos, element.WeightColumn.Expression.DisplayText, false, totalSchemaInfos);
                                element.WeightColumn.Expression.FormattedExpression = expGen.MultipleTableExpressionFormat(tempSchemaInfos, element.WeightColumn.Expression.DisplayText, false, totalSchemaInfos);
                                element.Expression.FormattedExpressionForTotalFunction = null;
                            }

                            // A match updates the schema entry and then every same-key entry
                            // across the "Expression Fields" groups, so all copies hold the
                            // regenerated filter strings.
                            if (schema != null)
                            {
                                schema.Expression.Expression = element.Expression.Expression;
                                schema.Expression.FormattedExpression = element.Expression.FormattedExpression;
                                foreach (var expressionFields in tempSchemaInfos.Where(i => i.ColumnName == "Expression Fields"))
                                {
                                    expressionFields.SchemaInfoCollection.ForEach(j =>
                                    {
                                        if (j.Key.Equals(schema.Key))
                                        {
                                            j.Expression.Expression = schema.Expression.Expression;
                                            j.Expression.FormattedExpression = schema.Expression.FormattedExpression;
                                        }
                                    });
                                }
                            }
                        }
                    }
                }
            }
            /////////////// FilterElements End - ce ///////////////

            //// TopnFilter Elements
            if (relationalReport.TopNFilterElements.Count > 0)
            {
                // Top-N filter elements are cleared and refilled only when the source has any. An
                // empty source leaves the earlier target entries.
                Report.RelationalReport.TopNFilterElements.Clear();
                // Each top-N element becomes a new FieldInfo. Key is rewritten for non-expression
                // elements on the rewrite path, but ActualDataType is copied unchanged.
                Report.RelationalReport.TopNFilterElements.AddRange(relationalReport.TopNFilterElements.Select(i =>
                {
                    // Top-N elements are the only ones whose FilterExpression is copied, both on
                    // the element and on its weight column. The initializer sets no
                    // ShowGrandTotal, ObjectInfo or bin settings.
                    FieldInfo field = new FieldInfo
                    {
                        DataType = i.DataType,
                        IsRelativeDateFilterApplied = i.IsRelativeDateFilterApplied,
                        IsCustomDateApplied = i.IsCustomDateApplied,
                        CustomDate = i.CustomDate,
                        AdvancedDateTimeFormatSettings = i.AdvancedDateTimeFormatSettings,
                        DefaultDataType = i.DefaultDataType,
                        ActualDataType = i.ActualDataType,
                        Key = fromPublish && isMovetoSQLite && !i.IsExpression ? GetPublishDashboardSerializedkey(tempSchemaInfo, i.Parent.UniqueColumnName + timeStamp, i.ColumnName) : i.Key,
                        IsDataTypeChanged = i.IsDataTypeChanged,
                        IsFiscalYearStartChanged = i.IsFiscalYearStartChanged,
                        FiscalYearFormat = i.FiscalYearFormat,
                        FiscalYearStart = i.FiscalYearStart,
                        AxisType = i.AxisType,

                        //// SchemaProperties
                        ColumnName = i.ColumnName,
                        UniqueColumnName = i.UniqueColumnName,
                        Caption = i.Caption,
                        SummaryType = i.SummaryType.ToString(),
                        SortDirection = i.SortDirection,
                        DisplaySeries = i.DisplaySeries,
                        IsExpression = i.IsExpression,
                        IsAggregation = i.IsAggregation,
                        IsAllowDbNull = i.IsAllowDbNull,
                        Expression = i.Expression.Clone() as ExpressionColumn,
                        Format = i.Format,
                        FormatProperties = i.FormatProperties,
                        NullValue = i.NullValue,
                        CustomText = i.CustomText,
                        IsTop = i.IsTop,
                        IsTopNDateFormat = i.IsTopNDateFormat,
                        IsFilter = i.IsFilter,
                        Parent = FieldInfoSerialization(i.Parent),
                        TopMeasureName = i.TopMeasureName,
                        TopNSummaryType = i.TopNSummaryType,
                        TopNDateFormat = i.TopNDateFormat,                    
                        SortingOrder = i.SortingOrder,
                        TopCount = i.TopCount,
                        ShowOtherGroup = i.ShowOtherGroup,
                        DateTimeFormat = i.DateTimeFormat,
                        ColumnType = i.ColumnType,
                        CustomColumnType = i.CustomColumnType,
                        IsInclude = i.IsInclude,
                        TableName = i.TableName,
                        FilterExpression = i.FilterExpression,                    
                        IsMeasureFilter = i.IsMeasureFilter,
                        HasCondition = i.HasCondition,
                        ConditionMeasureName = i.ConditionMeasureName,
                        ConditionSummaryType = i.ConditionSummaryType,
                        MeasureConditions = i.MeasureConditions,
                        TreeNodeType = i.TreeNodeType,
                        DefaultHierarchyName = i.DefaultHierarchyName,
                        DefaultLevelName = i.DefaultLevelName,
                        DefaultMeasure = i.DefaultMeasure,
                        LevelDepth = i.LevelDepth,
                        MeasureValue = i.MeasureValue,                    
                        //// SortingInfo 
                        SortFieldInfo = i.SortingInfo != null && i.SortingInfo.ColumnInfo != null ? new SortColumnSettings
                        {
                            CustomSortOrder = i.SortingInfo.CustomSortOrder,
                            SortDirection = i.SortingInfo.CustomSortDirection,
                            ColumnInfo = FieldInfoSerialization(i.SortingInfo.ColumnInfo),
                            ReorderedListItems = i.SortingInfo.ReorderedListItems,
                            MaxReorderedIndex = i.SortingInfo.MaxReorderedIndex,
                            FieldMeasureName = i.SortingInfo.FieldMeasureName,
                            FieldSummaryType = i.SortingInfo.FieldSummaryType
                        } : null,
                        //// FilterInfo
                        FilterFieldInfo = i.FilterInfo != null ? new FilterColumnSettings
                        {                        
                            DateFilterInfo = i.FilterInfo.DateFilterInfo,                        
                            DimensionFilterInfo = i.FilterInfo.DimensionFilterInfo,
                            EndSequence = i.FilterInfo.EndSequence,
                            IsExcept = i.FilterInfo.IsExcept,
                            IsSequence = i.FilterInfo.IsSequence,
                            IsMultipleSequence = i.FilterInfo.IsMultipleSequence,
                            MeasureFilterInfo = i.FilterInfo.MeasureFilterInfo,
                            StartSequence = i.FilterInfo.StartSequence,
                            HasEmpty = i.FilterInfo.HasEmpty,
                            HasNull = i.FilterInfo.HasNull,
                            IsSelectedItemsSerialized = i.FilterInfo.IsSelectedItemsSerialized
                        } : null,

                        //// WeightColumnProperties
                        WeightColumn = i.WeightColumn != null ? new FieldInfo
                        {
                            DataType = i.WeightColumn.DataType,
                            DefaultDataType = i.WeightColumn.DefaultDataType,
                            IsDataTypeChanged = i.WeightColumn.IsDataTypeChanged,
                            AxisType = i.WeightColumn.AxisType,
                            ColumnName = i.WeightColumn.ColumnName,
                            UniqueColumnName = i.WeightColumn.UniqueColumnName,
                            ActualDataType = i.WeightColumn.ActualDataType,
                            Key = fromPublish && isMovetoSQLite && !i.IsExpression ? GetPublishDashboardSerializedkey(tempSchemaInfo, i.WeightColumn.Parent.UniqueColumnName + timeStamp, i.WeightColumn.ColumnName) : i.WeightColumn.Key,
                            ParentKey = i.WeightColumn.Parent != null ? i.WeightColumn.Parent.Key : i.WeightColumn.ParentKey,
                            IsAggregation = i.WeightColumn.IsAggregation,
                            IsAllowDbNull = i.WeightColumn.IsAllowDbNull,
                            Caption = i.WeightColumn.Caption,
                            SummaryType = i.WeightColumn.SummaryType.ToString(),
                            SortDirection = i.WeightColumn.SortDirection,
                            DisplaySeries = i.WeightColumn.DisplaySeries,
                            IsExpression = i.WeightColumn.IsExpression,
                            Expression = i.WeightColumn.Expression.Clone() as ExpressionColumn,
                            Format = i.WeightColumn.Format,
                            FormatProperties = i.WeightColumn.FormatProperties,
                            NullValue = i.WeightColumn.NullValue,
                            CustomText = i.WeightColumn.CustomText,
                            IsTop = i.WeightColumn.IsTop,
                            IsTopNDateFormat = i.WeightColumn.IsTopNDateFormat,
                            IsFilter = i.IsFilter,
                            ColumnType = i.ColumnType,
                            CustomColumnType = i.CustomColumnType,
                            IsInclude = i.IsInclude,
                            TopMeasureName = i.WeightColumn.TopMeasureName,
                            TopNSummaryType = i.TopNSummaryType,
                            TopNDateFormat = i.TopNDateFormat,
                            FilterExpression = i.FilterExpression,
                            SortingOrder = i.WeightColumn.SortingOrder,
                            TopCount = i.WeightColumn.TopCount,
                            ShowOtherGroup = i.WeightColumn.ShowOtherGroup,
                            DateTimeFormat = i.WeightColumn.DateTimeFormat,
                            HasCondition = i.HasCondition,
                            ConditionMeasureName = i.ConditionMeasureName,
                            ConditionSummaryType = i.ConditionSummaryType,
                            MeasureConditions = i.MeasureConditions,
                            MeasureValue = i.MeasureValue,
                            TreeNodeType = i.WeightColumn.TreeNodeType,
                            DefaultHierarchyName = i.WeightColumn.DefaultHierarchyName,
                            DefaultLevelName = i.WeightColumn.DefaultLevelName,
                            Parent = FieldInfoSerialization(i.Parent),
                            LevelDepth = i.WeightColumn.LevelDepth,
                            DataSourceName = i.WeightColumn.DataSourceName
                        } : null,

                        IsSelectAllForAllowFilter = i.IsSelectAllForAllowFilter,
                        IsCustomSortApplied = i.IsCustomSortApplied,
                        DataSourceName = i.DataSourceName
                    };

                    // From FilterInfo, this section copies only MultipleSequenceList.
                    // ExceptedValues and the custom date display map are not carried into the
                    // saved top-N element.
                    if (i.FilterInfo != null && i.FilterInfo.MultipleSequenceList != null)
                    {
                        field.FilterFieldInfo.MultipleSequence.AddRange(i.FilterInfo.MultipleSequenceList);
                    }

                    // The weight column block fills Values and FilterValues from the top-N element
                    // itself, and each append also checks that the target list exists. The
                    // FilterValues are passed as a separate list built by ToList.
                    if (field.WeightColumn != null)
                    {
                        if (i.Values != null && field.WeightColumn.Values != null)
                        {
                            field.WeightColumn.Values.AddRange(i.Values);
                        }

                        if (i.FilterValues != null && field.WeightColumn.FilterValues != null)
                        {
                            field.WeightColumn.FilterValues.AddRange(i.FilterValues.ToList());
                        }
                    }

                    // Unlike the earlier sections, every append here also checks that the target
                    // list on the new FieldInfo is non-null. A null target list skips the copy
                    // instead of throwing.
                    if (i.RelativeDateItems != null && field.RelativeDateItems != null)
                    {
                        field.RelativeDateItems.AddRange(i.RelativeDateItems);
                    }

                    // Values go into the element's own list, separate from the weight column copy
                    // above. The same source entries therefore appear in both lists.
                    if (i.Values != null && field.Values != null)
                    {
                        field.Values.AddRange(i.Values);
                    }

                    if (i.FilterValues != null && field.FilterValues != null)
                    {
                        field.FilterValues.AddRange(i.FilterValues);
                    }

                    // The projected element is returned for AddRange. Expression rewriting waits
                    // until the whole top-N list exists.
                    return field;
                }));

                // The top-N regeneration pass works on the serialized list, with the generator
                // created only when at least one source top-N element is an expression.
                if (fromPublish && isMovetoSQLite)
                {
                    if (relationalReport.TopNFilterElements.Any(i => i.IsExpression))
                    {
                        ExpressionStringGeneration expGen = new ExpressionStringGeneration(publishModel.ModifiedConnectionType, publishModel.ModifiedOdbcType);
                        expGen.DataEngine = rdbConnectionProp.Value.DataEngine;
                        // Each serialized expression element is updated in place. Its cloned
                        // Expression receives the regenerated strings, and its schema match is
                        // synced below.
                        foreach (var element in Report.RelationalReport.TopNFilterElements.Where(i => i.IsExpression))
                        {
                            SchemaInfo schema = null;
                            foreach (var item in tempSchemaInfos.Where(i => i.ColumnName == "Expression Fields"))
                            {
                                // The last "Expression Fields" group decides schema, so a key that
                                // is only in an earlier group ends up as null.
                                schema = item.SchemaInfoCollection.Find(k => k.Key.Equals(element.Key));
                            }

                            // Expression comes from the call with false and FormattedExpression
                            // from the call with true. The total-function string is set to null,
                            // and for an expression weight column, both of its strings come from
                            // calls with false.
                            element.Expression.Expression = expGen.MultipleTableExpressionFormat(tempSchemaInfos, element.Expression.DisplayText, false, totalSchemaInfos);
                            element.Expression.FormattedExpression = expGen.MultipleTableExpressionFormat(tempSchemaInfos, element.Expression.DisplayText, true, totalSchemaInfos);
                            element.Expression.FormattedExpressionForTotalFunction = null;
                            if (element.WeightColumn != null && element.WeightColumn.IsExpression)
                            {
                                element.WeightColumn.Expression.Expression = expGen.MultipleTableExpressionFormat(tempSchemaInfos, element.WeightColumn.Expression.DisplayText, false, totalSchemaInfos);
                                element.WeightColumn.Expression.FormattedExpression = expGen.MultipleTableExpressionFormat(tempSchemaInfos, element.WeightColumn.Expression.DisplayText, false, totalSchemaInfos);
                                element.Expression.FormattedExpressionForTotalFunction = null;
                            }

                            // A found schema entry and every same-key entry across the "Expression
                            // Fields" groups take the regenerated top-N strings.
                            if (schema != null)
                            {
                                schema.Expression.Expression = element.Expression.Expression;
                                schema.Expression.FormattedExpression = element.Expression.FormattedExpression;
                                foreach (var expressionFields in tempSchemaInfos.Where(i => i.ColumnName == "Expression Fields"))
                                {
                                    expressionFields.SchemaInfoCollection.ForEach(j =>
                                    {
                                        if (j.Key.Equals(schema.Key))
                                        {
                                            j.Expression.Expression = schema.Expression.Expression;
                                            j.Expression.FormattedExpression = schema.Expression.FormattedExpression;
                                        }
                                    });
                                }
                            }
                        }
                    }
                }
            }

            //////////////////// KPI and SummaryItems /////////////////
            if (relationalReport.KpiElements.Count > 0)
            {
                // KPI elements are cleared and rebuilt only when the source has any. Each is built
                // by hand rather than projected, because only a small set of KPI properties is
                // saved.
                Report.RelationalReport.KpiElements.Clear();
                foreach (var innerItem in relationalReport.KpiElements)
                {
                    // The saved KPI keeps only its schema flag, names, column type, measure-filter
                    // flag, format and a new KpiInformation. That object is built from the source
                    // actual and target columns plus the display, indication, calculation-type and
                    // background settings. Sort, weight and value lists are not saved for KPIs.
                    FieldInfo temp = new FieldInfo()
                    {
                        IsKpiSchema = innerItem.IsKpiSchema,
                        UniqueColumnName = innerItem.UniqueColumnName,
                        CustomColumnType = innerItem.CustomColumnType,
                        IsMeasureFilter = innerItem.IsMeasureFilter,
                        FormatProperties = innerItem.FormatProperties,
                        KpiInfo = new KpiInformation(innerItem.KpiInfo.ActualColumn, innerItem.KpiInfo.TargetColumn)
                        {
                            ColumnType = innerItem.KpiInfo.ColumnType,
                            MappingName = innerItem.KpiInfo.MappingName,
                            DisplayName = innerItem.KpiInfo.DisplayName,
                            DisplayExpression = innerItem.KpiInfo.DisplayExpression,
                            Indication = innerItem.KpiInfo.Indication,
                            KpiCalculationType = innerItem.KpiInfo.KpiCalculationType,
                            SetBackground = innerItem.KpiInfo.SetBackground
                        }
                    };

                    // On the rewrite path, the KPI's column references are repointed at keys of
                    // the serialized column and row elements. Those lists were rebuilt earlier in
                    // this method, so this section must stay after them.
                    if (fromPublish && isMovetoSQLite)
                    {
                        // The search list is the serialized columns followed by the serialized
                        // rows. When a unique name appears in both, the row entry is visited last.
                        List<FieldInfo> fields = new List<FieldInfo>();
                        fields.AddRange(Report.RelationalReport.ColumnElements);
                        fields.AddRange(Report.RelationalReport.RowElements);
                        // Every match overwrites ActualColumn, so the last matching field's Key
                        // wins. For example, if "Sales" is both a column with key "k1" and a row
                        // with key "k2", ActualColumn ends with key "k2". With no match, the
                        // column set by the KpiInformation constructor stays.
                        foreach (FieldInfo item in fields.Where(i => i.UniqueColumnName == innerItem.KpiInfo.ActualColumn.UniqueColumName))
                        {
                            temp.KpiInfo.ActualColumn = new KpiColumnInfo()
                            {
                                Key = item.Key,
                                UniqueColumName = innerItem.KpiInfo.ActualColumn.UniqueColumName,
                                SummaryType = innerItem.KpiInfo.ActualColumn.SummaryType
                            };
                        }

                        // The target column is repointed the same way: the last column or row with
                        // the same UniqueColumnName supplies the Key, while the unique name and
                        // summary type come from the source KPI.
                        foreach (FieldInfo item in fields.Where(i => i.UniqueColumnName == innerItem.KpiInfo.TargetColumn.UniqueColumName))
                        {
                            temp.KpiInfo.TargetColumn = new KpiColumnInfo()
                            {
                                Key = item.Key,
                                UniqueColumName = innerItem.KpiInfo.TargetColumn.UniqueColumName,
                                SummaryType = innerItem.KpiInfo.TargetColumn.SummaryType
                            };
                        }
                    }

                    // Only MeasureFilterInfo is carried from the KPI's FilterInfo. A KPI without
                    // FilterInfo is saved with FilterFieldInfo set to null.
                    temp.FilterFieldInfo = innerItem.FilterInfo != null ? new FilterColumnSettings() { MeasureFilterInfo = innerItem.FilterInfo.MeasureFilterInfo } : null;
                    // Each KPI is added after its column references have been repointed, so the
                    // saved KPI holds the serialized keys on the rewrite path.
                    Report.RelationalReport.KpiElements.Add(temp);
                }
            }

            // Summary elements are cleared and rebuilt only when the source has any. Entries
            // flagged IsKpiSchema take the KPI branch, and all others go through
            // FieldInfoSerialization.
            if (relationalReport.SummaryElements.Count > 0)
            {
                Report.RelationalReport.SummaryElements.Clear();
                foreach (var summaryElement in relationalReport.SummaryElements)
                {
                    // KPI-schema summaries are built the same way as KPI elements, but they also
                    // keep their Expression, SummaryType, Caption, IsExpression, key and
                    // grouped-data flag.
                    if (summaryElement.IsKpiSchema)
                    {
                        // Key is rewritten only on the rewrite path, for non-expression entries
                        // that are not IsSelectFromGroupedData. For example, a summary with parent
                        // "Sales", timeStamp "_42" and column "Amount" looks up ("Sales_42",
                        // "Amount"), while a grouped-data summary keeps its Key.
                        FieldInfo temp = new FieldInfo()
                        {
                            IsKpiSchema = summaryElement.IsKpiSchema,
                            UniqueColumnName = summaryElement.UniqueColumnName,
                            CustomColumnType = summaryElement.CustomColumnType,                            
                            FormatProperties = summaryElement.FormatProperties,
                            KpiInfo = new KpiInformation(summaryElement.KpiInfo.ActualColumn, summaryElement.KpiInfo.TargetColumn)
                            {
                                ColumnType = summaryElement.KpiInfo.ColumnType,
                                MappingName = summaryElement.KpiInfo.MappingName,
                                DisplayName = summaryElement.KpiInfo.DisplayName,
                                DisplayExpression = summaryElement.KpiInfo.DisplayExpression,
                                Indication = summaryElement.KpiInfo.Indication,
                                KpiCalculationType = summaryElement.KpiInfo.KpiCalculationType,
                                SetBackground = summaryElement.KpiInfo.SetBackground,
                            },
                            Expression = summaryElement.Expression.Clone() as ExpressionColumn,
                            SummaryType = summaryElement.SummaryType.ToString(),
                            Caption = summaryElement.Caption,
                            IsExpression = summaryElement.IsExpression,
                            Key = fromPublish && isMovetoSQLite && !summaryElement.IsExpression ? (!summaryElement.IsSelectFromGroupedData ? GetPublishDashboardSerializedkey(tempSchemaInfo, summaryElement.Parent.UniqueColumnName + timeStamp, summaryElement.ColumnName) : summaryElement.Key) : summaryElement.Key,
                            IsSelectFromGroupedData = summaryElement.IsSelectFromGroupedData,
                            ColumnType = summaryElement.ColumnType
                        };

                        // Like the KPI section, this repoints the actual and target columns at the
                        // keys of serialized columns and rows that share the unique name, with the
                        // last match winning.
                        if (fromPublish && isMovetoSQLite)
                        {
                            List<FieldInfo> fields = new List<FieldInfo>();
                            fields.AddRange(Report.RelationalReport.ColumnElements);
                            fields.AddRange(Report.RelationalReport.RowElements);
                            // The search compares serialized UniqueColumnName values with the
                            // KPI's actual column name. A summary whose actual column is neither a
                            // column nor a row keeps its original reference.
                            foreach (FieldInfo item in fields.Where(i => i.UniqueColumnName == summaryElement.KpiInfo.ActualColumn.UniqueColumName))
                            {
                                temp.KpiInfo.ActualColumn = new KpiColumnInfo()
                                {
                                    Key = item.Key,
                                    UniqueColumName = summaryElement.KpiInfo.ActualColumn.UniqueColumName,
                                    SummaryType = summaryElement.KpiInfo.ActualColumn.SummaryType
                                };
                            }
                            // The target column is looked up in the same combined list. It is
                            // replaced only when a field with the same unique name exists.
                            foreach (FieldInfo item in fields.Where(i => i.UniqueColumnName == summaryElement.KpiInfo.TargetColumn.UniqueColumName))
                            {
                                temp.KpiInfo.TargetColumn = new KpiColumnInfo()
                                {
                                    Key = item.Key,
                                    UniqueColumName = summaryElement.KpiInfo.TargetColumn.UniqueColumName,
                                    SummaryType = summaryElement.KpiInfo.TargetColumn.SummaryType
                                };
                            }
                        }

                        // continue is needed so that the KPI-schema entry is not added a second
                        // time through the general summary path below.
                        Report.RelationalReport.SummaryElements.Add(temp);
                        continue;
                    }

                    // Non-KPI summaries start from FieldInfoSerialization and then overwrite
                    // expression, summary type, caption, key and column settings directly. The
                    // values set here win over whatever that helper produced.
                    FieldInfo summaryData = FieldInfoSerialization(summaryElement);
                    summaryData.Expression = summaryElement.Expression.Clone() as ExpressionColumn;
                    summaryData.SummaryType = summaryElement.SummaryType.ToString();
                    summaryData.Caption = summaryElement.Caption;
                    summaryData.IsExpression = summaryElement.IsExpression;
                    // The key rule matches the KPI branch: expressions and grouped-data summaries
                    // keep Key. Others on the rewrite path look it up with Parent.UniqueColumnName
                    // plus timeStamp, so they need a parent there.
                    summaryData.Key = fromPublish && isMovetoSQLite && !summaryElement.IsExpression ? (!summaryElement.IsSelectFromGroupedData ? GetPublishDashboardSerializedkey(tempSchemaInfo, summaryElement.Parent.UniqueColumnName + timeStamp, summaryElement.ColumnName) : summaryElement.Key) : summaryElement.Key;                    
                    summaryData.IsSelectFromGroupedData = summaryElement.IsSelectFromGroupedData;
                    summaryData.UniqueColumnName = summaryElement.UniqueColumnName;
                    summaryData.ColumnType = summaryElement.ColumnType;
                    summaryData.CustomColumnType = summaryElement.CustomColumnType;
                    // Each summary is appended in source order after its key has been rewritten.
                    // The saved list therefore keeps the source order, with KPI and plain entries
                    // interleaved as they were.
                    Report.RelationalReport.SummaryElements.Add(summaryData);
                }
            }
        }
        #endregion
    #endregion
    }
}
