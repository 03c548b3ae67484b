namespace DashboardApplication.DataConnection.ViewModel
{
    using DashboardApplication.Modules.Controls;
    using DashboardApplication.ViewModel;
    using DashboardApplication.Views;
    using Microsoft.AnalysisServices;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using Syncfusion.Dashboard.Base.Data;
    using Syncfusion.Dashboard.Base.Report;
    using Syncfusion.Dashboard.Base.Serialization;
    using Newtonsoft.Json;
    using System.Management;
    using System.Windows.Controls;

    public partial class DataDesignViewModel : ViewModelBase, IDataDesignViewModel, IDisposable
    {
        /// <summary>
        /// Checks the RelationalReport that binded to the WPF grid.
        /// </summary>
        private bool CheckChanges(RelationalReport report)
        {
            // Returns true as soon as one report element has no counterpart in
            // SchemaInfoCollectionDetails, and false when every element is matched or the report
            // holds no elements at all. Column, row, calculation and custom-widget elements are
            // gathered into one list so a single loop covers them; KPI elements are not included.
            List<SchemaInfo> checkSchema = new List<SchemaInfo>();

            report.ColumnElements.ForEach(i => checkSchema.Add(i));
            report.RowElements.ForEach(i => checkSchema.Add(i));
            report.Calculations.ForEach(i => checkSchema.Add(i));
            // Each custom widget contributes its own CustomElements list, so elements from every
            // widget are checked alongside the main element lists.
            foreach (var item in report.CustomWidgetElements)
            {
                item.CustomElements.ForEach(i => checkSchema.Add(i));
            }

            foreach (var item in checkSchema)
            {
                // Set to 1 once any schema entry counts as a match for this element; nothing
                // resets it during the scan, so one match is enough.
                var checkTable = 0;
                SchemaInfoCollectionDetails.ForEach(i =>
                {
                    i.SchemaInfoCollection.ForEach(j =>
                    {
                        // Outside query mode, an element with a parent matches when its parent
                        // caption names the table and its column name equals the entry's, e.g.
                        // parent 'Orders' with column 'Total' matches the 'Total' entry of table
                        // 'Orders'.
                        if (!this.IsQueryMode && item.Parent != null)
                        {
                            if (i.Caption == item.Parent.Caption && item.ColumnName == j.ColumnName)
                            {
                                checkTable = 1;
                                // Return only ends this lambda call; ForEach still visits the
                                // remaining entries, which does not change the outcome because the
                                // flag is only ever set, never cleared.
                                return;
                            }
                        }
                        // Outside query mode, any entry from a different data source than the
                        // element also sets the flag, so an element reaches the changed result
                        // only when every entry shares its data source and none matches by table
                        // and column.
                        if (!this.IsQueryMode && j.DataSourceName != item.DataSourceName)
                        {
                            checkTable = 1;
                            return;
                        }

                        // In query mode only captions are compared; table and data source play no
                        // part.
                        if (this.IsQueryMode && item.Caption == j.Caption)
                        {
                            checkTable = 1;
                            return;
                        }
                    });
                });
                // An unmatched element ends the whole method with true; later elements are not
                // examined.
                if (checkTable == 0)
                {
                    return true;
                }
            }

            return false;
        }

        private bool CheckChangesSsas(RelationalReport report)
        {
            // Same gathering as CheckChanges, but an element counts as matched only when its
            // parent's caption equals a table caption; column names are not compared. An element
            // whose Parent is null can never match, so one such element makes the result true,
            // while an empty report gives false.
            List<SchemaInfo> checkSchema = new List<SchemaInfo>();
            report.ColumnElements.ForEach(i => checkSchema.Add(i));
            report.RowElements.ForEach(i => checkSchema.Add(i));
            report.Calculations.ForEach(i => checkSchema.Add(i));
            foreach (var item in report.CustomWidgetElements)
            {
                item.CustomElements.ForEach(i => checkSchema.Add(i));
            }

            foreach (var item in checkSchema)
            {
                var checkTable = 0;
                SchemaInfoCollectionDetails.ForEach(i =>
                {
                    // The scan runs over tables only and has no early exit; IsQueryMode and data
                    // sources are not consulted.
                    if (item.Parent != null)
                    {
                        if (i.Caption == item.Parent.Caption)
                        {
                            checkTable = 1;
                        }
                    }
                });
                // As in CheckChanges, the first unmatched element returns true.
                if (checkTable == 0)
                {
                    return true;
                }
            }

            return false;
        }



        /// <summary>
        /// Removes the column from the report schema column when the column is not selected in the WPF grid.
        /// </summary>
        public void RemoveSchemasFromReport(RelationalReport report, DashboardControl control)
        {
            // The list is filled before any removal, so the final loop still sees every element
            // after KPI elements and template columns have been removed; nothing at all happens
            // when report is null.
            List<SchemaInfo> checkSchema = new List<SchemaInfo>();
            if (report != null)
            {
                report.ColumnElements.ForEach(i => checkSchema.Add(i));
                report.RowElements.ForEach(i => checkSchema.Add(i));
                report.Calculations.ForEach(i => checkSchema.Add(i));
                foreach (var item in report.CustomWidgetElements)
                {
                    item.CustomElements.ForEach(i => checkSchema.Add(i));
                }

                // ToList iterates over a copy, which lets the loop remove entries from KpiElements
                // without invalidating the enumeration.
                foreach (var schema in report.KpiElements.ToList())
                {
                    // Both flags start true and are cleared only when a selected schema entry with
                    // the same Key as the KPI's actual or target column is found. A column missing
                    // from the tables therefore counts the same as one that is unselected.
                    bool isRemovedKpiActualColumn = true;
                    bool isRemovedKpiTargetColumn = true;

                    if (this.ConnectionType != ConnectionProviderType.ssas)
                    {
                        // For non-SSAS connections each table's entries are flat, so keys are
                        // compared directly against every entry.
                        this.SchemaInfoCollectionDetails.ForEach(i => i.SchemaInfoCollection.ForEach(k =>
                        {
                            if (k.Key == (schema.KpiInfo.ActualColumn).Key)
                            {
                                if (k.IsSelected)
                                {
                                    isRemovedKpiActualColumn = false;
                                }
                            }

                            if (k.Key == (schema.KpiInfo.TargetColumn).Key)
                            {
                                if (k.IsSelected)
                                {
                                    isRemovedKpiTargetColumn = false;
                                }
                            }
                        }));
                    }
                    else
                    {
                        // For SSAS, actual and target keys are looked up among the children of
                        // measure entries and among KPI entries themselves; other entry types are
                        // ignored.
                        this.SchemaInfoCollectionDetails.ForEach(i => i.SchemaInfoCollection.ForEach(k =>
                        {
                            if (k.ColumnType == FieldType.measure)
                            {
                                k.SchemaInfoCollection.ForEach(l =>
                                {
                                    if (l.Key == (schema.KpiInfo.ActualColumn).Key)
                                    {
                                        if (l.IsSelected)
                                        {
                                            isRemovedKpiActualColumn = false;
                                        }
                                    }

                                    if (l.Key == (schema.KpiInfo.TargetColumn).Key)
                                    {
                                        if (l.IsSelected)
                                        {
                                            isRemovedKpiTargetColumn = false;
                                        }
                                    }
                                });
                            }
                            // KPI entries are matched by their own Key and selection, not by their
                            // children.
                            if (k.ColumnType == FieldType.kpi)
                            {
                                if (k.Key == (schema.KpiInfo.ActualColumn).Key)
                                {
                                    if (k.IsSelected)
                                    {
                                        isRemovedKpiActualColumn = false;
                                    }
                                }

                                if (k.Key == (schema.KpiInfo.TargetColumn).Key)
                                {
                                    if (k.IsSelected)
                                    {
                                        isRemovedKpiTargetColumn = false;
                                    }
                                }
                            }
                        }));
                    }

                    // A KPI is dropped when either of its two columns is unavailable. For example,
                    // a selected actual column with an unselected target leaves
                    // isRemovedKpiTargetColumn true and removes the KPI.
                    if (isRemovedKpiActualColumn || isRemovedKpiTargetColumn)
                    {
                        report.KpiElements.Remove(schema);
                    }
                }

                // Template columns exist only on DashboardEjGrid controls; for any other control,
                // or a null one, the cast yields null and the template stages are skipped.
                DashboardEjGrid ejGridTemplate = control as DashboardEjGrid;
                if (ejGridTemplate != null)
                {
                    if (ejGridTemplate.TemplateColumns != null && ejGridTemplate.TemplateColumns.Count > 0)
                    {
                        if (this.ConnectionType != ConnectionProviderType.ssas)
                        {
                            // Every unselected entry removes the template column of each collected
                            // element with the same column name, keyed by that element's
                            // UniqueColumnName.
                            this.SchemaInfoCollectionDetails.ForEach(i => i.SchemaInfoCollection.ForEach(k =>
                            {
                                if (!k.IsSelected)
                                {
                                    foreach (var item in checkSchema.Where((l) => l.ColumnName == k.ColumnName))
                                    {
                                        ejGridTemplate.TemplateColumns.Remove(item.UniqueColumnName);
                                    }
                                }
                            }));

                        }
                        else
                        {
                            // For SSAS, fields sit under measure and KPI group entries. The
                            // selection tested is that of the group entry k, and when it is
                            // unselected, the template columns of elements matching any of its
                            // children are removed.
                            this.SchemaInfoCollectionDetails.ForEach(i => i.SchemaInfoCollection.ForEach(k =>
                            {
                                if (k.ColumnType == FieldType.measure)
                                {
                                    k.SchemaInfoCollection.ForEach(l =>
                                    {
                                        if (!k.IsSelected)
                                        {
                                            foreach (var item in checkSchema.Where((s) => s.ColumnName == l.ColumnName))
                                            {
                                                ejGridTemplate.TemplateColumns.Remove(item.UniqueColumnName);
                                            }
                                        }
                                    });
                                }
                                if (k.ColumnType == FieldType.kpi)
                                {
                                    k.SchemaInfoCollection.ForEach(l =>
                                    {
                                        if (!k.IsSelected)
                                        {
                                            foreach (var item in checkSchema.Where((s) => s.ColumnName == l.ColumnName))
                                            {
                                                ejGridTemplate.TemplateColumns.Remove(item.UniqueColumnName);
                                            }
                                        }
                                    });
                                }
                            }));
                        }
                    }
                }

                // Each collected element is kept only if some schema entry matches it; otherwise
                // it is deleted from every report list and from the grid's template columns. When
                // SchemaInfoCollectionDetails is empty the scan is skipped, the flag stays 0 and
                // every collected element is removed.
                foreach (var item in checkSchema)
                {
                    var checkTable = 0;

                    if (this.ConnectionType != ConnectionProviderType.ssas)
                    {
                        if (SchemaInfoCollectionDetails.Count > 0)
                        {
                            SchemaInfoCollectionDetails.ForEach(i => i.SchemaInfoCollection.ForEach(j =>
                            {
                                // A column-name match keeps the element unless its caption is
                                // exactly "Count"; such an element can only be kept by the XMLA
                                // test below.
                                if (item.ColumnName == j.ColumnName)
                                {
                                    if (item.Caption != "Count")
                                    {
                                        checkTable = 1;
                                        return;
                                    }
                                }

                                // For XMLA connections, a bracketed unique name is split on ']'
                                // into at most three parts, and the second part is compared. For
                                // "[Orders] [Total]" the parts are "[Orders", " [Total" and "".
                                // Trim('[') leaves " [Total" for the comparison with the entry's
                                // unique name, while Trim().Trim('[') gives "Total" for the
                                // comparison with the entry's DataSourceName.
                                if (this.ConnectionType == ConnectionProviderType.xmla)
                                {
                                    if (item.UniqueColumnName.Contains("]"))
                                    {
                                        if ((item.UniqueColumnName.Split((new char[] { ']' }), 3)[1].Trim('[') == j.UniqueColumnName.Split((new char[] { ']' }), 3)[1].Trim('[')) || (item.UniqueColumnName.Split((new char[] { ']' }), 3)[1].Trim().Trim('[') == j.DataSourceName))
                                            checkTable = 1;
                                    }
                                }
                            }));
                        }
                    }
                    else
                    {
                        // For SSAS, element names are compared against the children of measure and
                        // KPI entries and also against the top-level entries themselves.
                        if (SchemaInfoCollectionDetails.Count > 0)
                        {
                            SchemaInfoCollectionDetails.ForEach(i => i.SchemaInfoCollection.ForEach(j =>
                            {
                                if (j.ColumnType == FieldType.measure)
                                {
                                    j.SchemaInfoCollection.ForEach(l =>
                                    {
                                        // As in the flat case, a measure child with the same
                                        // column name keeps the element unless the element's
                                        // caption is "Count".
                                        if (item.ColumnName == l.ColumnName)
                                        {
                                            if (item.Caption != "Count")
                                            {
                                                checkTable = 1;
                                                return;
                                            }
                                        }
                                    });
                                }

                                if (j.ColumnType == FieldType.kpi)
                                {
                                    j.SchemaInfoCollection.ForEach(l =>
                                    {
                                        // A column-name match with a child of a KPI entry keeps
                                        // the element.
                                        if (item.ColumnName == l.ColumnName)
                                        {
                                            if (item.Caption != "KpiValue" || item.Caption != "KpiGoal" || item.Caption != "KpiStatus" || item.Caption != "KpiTrend" || item.Caption != "KpiValue2")
                                            {
                                                checkTable = 1;
                                                return;
                                            }
                                        }
                                    });
                                }

                                // Top-level entries are matched by column name with the same
                                // "Count" exception; this runs for every entry type, including
                                // measure and KPI groups.
                                if (item.ColumnName == j.ColumnName)
                                {
                                    if (item.Caption != "Count")
                                    {
                                        checkTable = 1;
                                        return;
                                    }
                                }                              
                            }));
                        }
                    }

                    if (checkTable == 0)
                    {
                        // Remove is applied to all three lists and to every custom widget because
                        // the element may sit in any of them.
                        report.ColumnElements.Remove(item);
                        report.RowElements.Remove(item);
                        report.Calculations.Remove(item);

                        if (ejGridTemplate != null)
                        {
                            if (ejGridTemplate.TemplateColumns != null && ejGridTemplate.TemplateColumns.Count > 0)
                            {
                                ejGridTemplate.TemplateColumns.Remove(item.UniqueColumnName);
                            }
                        }

                        foreach (var customelements in report.CustomWidgetElements)
                        {
                            customelements.CustomElements.Remove(item);
                        }
                    }
                }
            }
        }

 

        /// <summary>
        /// Removes the column from the report schema column the individual RelationalTable is out of the blending report.
        /// </summary>
        public void RemoveSchemasFromBlendingReport(RelationalReport report, DashboardControl control)
        {
            // Item1 is the collection of data sources checked against the selected one below.
            // Item2 holds the table schemas that take the place of SchemaInfoCollectionDetails in
            // the KPI, template and matching stages.
            var blendingData = GetBlendingDataSourcesAndSchemas(report);
            var dataSource = blendingData.Item1;
            var blendingSchemas = blendingData.Item2;

            // When the main window's selected data source is not among them, the schema list is
            // emptied. As a result, every KPI element is removed, the selection pass removes no
            // template columns, and the final loop falls back to SchemaInfoCollectionDetails for
            // non-SSAS connections.
            if (!dataSource.Contains(this.mainWindowViewModel.SelectedDataSource))
            {
                blendingSchemas.Clear();
            }

            // Elements are copied before any removal, as in RemoveSchemasFromReport, and nothing
            // in the report is changed when report is null.
            List<SchemaInfo> checkSchema = new List<SchemaInfo>();
            if (report != null)
            {
                report.ColumnElements.ForEach(i => checkSchema.Add(i));
                report.RowElements.ForEach(i => checkSchema.Add(i));
                report.Calculations.ForEach(i => checkSchema.Add(i));
                foreach (var item in report.CustomWidgetElements)
                {
                    item.CustomElements.ForEach(i => checkSchema.Add(i));
                }

                // KPI pruning mirrors RemoveSchemasFromReport but looks up the actual and target
                // keys in the blending schemas only.
                foreach (var schema in report.KpiElements.ToList())
                {
                    bool isRemovedKpiActualColumn = true;
                    bool isRemovedKpiTargetColumn = true;

                    if (this.ConnectionType != ConnectionProviderType.ssas)
                    {
                        blendingSchemas.ForEach(i => i.SchemaInfoCollection.ForEach(k =>
                        {
                            if (k.Key == (schema.KpiInfo.ActualColumn).Key)
                            {
                                if (k.IsSelected)
                                {
                                    isRemovedKpiActualColumn = false;
                                }
                            }

                            if (k.Key == (schema.KpiInfo.TargetColumn).Key)
                            {
                                if (k.IsSelected)
                                {
                                    isRemovedKpiTargetColumn = false;
                                }
                            }
                        }));
                    }
                    else
                    {
                        blendingSchemas.ForEach(i => i.SchemaInfoCollection.ForEach(k =>
                        {
                            if (k.ColumnType == FieldType.measure)
                            {
                                k.SchemaInfoCollection.ForEach(l =>
                                {
                                    if (l.Key == (schema.KpiInfo.ActualColumn).Key)
                                    {
                                        if (l.IsSelected)
                                        {
                                            isRemovedKpiActualColumn = false;
                                        }
                                    }

                                    if (l.Key == (schema.KpiInfo.TargetColumn).Key)
                                    {
                                        if (l.IsSelected)
                                        {
                                            isRemovedKpiTargetColumn = false;
                                        }
                                    }
                                });
                            }
                            if (k.ColumnType == FieldType.kpi)
                            {
                                if (k.Key == (schema.KpiInfo.ActualColumn).Key)
                                {
                                    if (k.IsSelected)
                                    {
                                        isRemovedKpiActualColumn = false;
                                    }
                                }

                                if (k.Key == (schema.KpiInfo.TargetColumn).Key)
                                {
                                    if (k.IsSelected)
                                    {
                                        isRemovedKpiTargetColumn = false;
                                    }
                                }
                            }
                        }));
                    }

                    if (isRemovedKpiActualColumn || isRemovedKpiTargetColumn)
                    {
                        report.KpiElements.Remove(schema);
                    }

                }

                // Template columns of unselected fields are removed as in RemoveSchemasFromReport,
                // walking the blending schemas instead.
                DashboardEjGrid ejGridTemplate = control as DashboardEjGrid;
                if (ejGridTemplate != null)
                {
                    if (ejGridTemplate.TemplateColumns != null && ejGridTemplate.TemplateColumns.Count > 0)
                    {
                        if (this.ConnectionType != ConnectionProviderType.ssas)
                        {
                            blendingSchemas.ForEach(i => i.SchemaInfoCollection.ForEach(k =>
                            {
                                if (!k.IsSelected)
                                {
                                    foreach (var item in checkSchema.Where((l) => l.ColumnName == k.ColumnName))
                                    {
                                        ejGridTemplate.TemplateColumns.Remove(item.UniqueColumnName);
                                    }
                                }
                            }));

                        }
                        else
                        {
                            blendingSchemas.ForEach(i => i.SchemaInfoCollection.ForEach(k =>
                            {
                                if (k.ColumnType == FieldType.measure)
                                {
                                    k.SchemaInfoCollection.ForEach(l =>
                                    {
                                        if (!k.IsSelected)
                                        {
                                            foreach (var item in checkSchema.Where((s) => s.ColumnName == l.ColumnName))
                                            {
                                                ejGridTemplate.TemplateColumns.Remove(item.UniqueColumnName);
                                            }
                                        }
                                    });
                                }
                                if (k.ColumnType == FieldType.kpi)
                                {
                                    k.SchemaInfoCollection.ForEach(l =>
                                    {
                                        if (!k.IsSelected)
                                        {
                                            foreach (var item in checkSchema.Where((s) => s.ColumnName == l.ColumnName))
                                            {
                                                ejGridTemplate.TemplateColumns.Remove(item.UniqueColumnName);
                                            }
                                        }
                                    });
                                }
                            }));
                        }
                    }
                }

                // Only connections other than SSAS are pruned here; for SSAS the loop body does
                // nothing and every collected element stays in the report.
                foreach (var item in checkSchema)
                {
                    var checkTable = 0;

                    if (this.ConnectionType != ConnectionProviderType.ssas)
                    {
                        // The blending schemas are used when there are any. An empty list,
                        // including one cleared above, switches to SchemaInfoCollectionDetails
                        // with the same matching rules.
                        if (blendingSchemas.Count > 0)
                        {
                            blendingSchemas.ForEach(i => i.SchemaInfoCollection.ForEach(j =>
                            {
                                if (item.ColumnName == j.ColumnName)
                                {
                                    if (item.Caption != "Count")
                                    {
                                        checkTable = 1;
                                        return;
                                    }
                                }

                                if (this.ConnectionType == ConnectionProviderType.xmla)
                                {
                                    if (item.UniqueColumnName.Contains("]"))
                                    {
                                        // Same XMLA bracket comparison as in
                                        // RemoveSchemasFromReport, where the split is traced with
                                        // a worked name.
                                        if ((item.UniqueColumnName.Split((new char[] { ']' }), 3)[1].Trim('[') == j.UniqueColumnName.Split((new char[] { ']' }), 3)[1].Trim('[')) || (item.UniqueColumnName.Split((new char[] { ']' }), 3)[1].Trim().Trim('[') == j.DataSourceName))
                                            checkTable = 1;
                                    }
                                }
                            }));
                        }
                        else
                        {
                            SchemaInfoCollectionDetails.ForEach(i => i.SchemaInfoCollection.ForEach(j =>
                            {
                                if (item.ColumnName == j.ColumnName)
                                {
                                    if (item.Caption != "Count")
                                    {
                                        checkTable = 1;
                                        return;
                                    }
                                }

                                if (this.ConnectionType == ConnectionProviderType.xmla)
                                {
                                    if (item.UniqueColumnName.Contains("]"))
                                    {
                                        if ((item.UniqueColumnName.Split((new char[] { ']' }), 3)[1].Trim('[') == j.UniqueColumnName.Split((new char[] { ']' }), 3)[1].Trim('[')) || (item.UniqueColumnName.Split((new char[] { ']' }), 3)[1].Trim().Trim('[') == j.DataSourceName))
                                            checkTable = 1;
                                    }
                                }
                            }));
                        }

                        // An unmatched element is deleted from the column, row and calculation
                        // lists, from the grid's template columns and from every custom widget.
                        if (checkTable == 0)
                        {
                            report.ColumnElements.Remove(item);
                            report.RowElements.Remove(item);
                            report.Calculations.Remove(item);

                            if (ejGridTemplate != null)
                            {
                                if (ejGridTemplate.TemplateColumns != null && ejGridTemplate.TemplateColumns.Count > 0)
                                {
                                    ejGridTemplate.TemplateColumns.Remove(item.UniqueColumnName);
                                }
                            }

                            foreach (var customelements in report.CustomWidgetElements)
                            {
                                customelements.CustomElements.Remove(item);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Checks whether the schema used by the report has been modified.
        /// </summary>
        internal bool CheckSchemaModified(RelationalReport report)
        {
            // First test: the report uses a schema entry that is no longer selected in some table.
            // IsSchemaUsedInReport decides the usage, and one such entry is enough to return true.
            if (SchemaInfoCollectionDetails.Any(table => table.SchemaInfoCollection.Any(schema => !schema.IsSelected && this.IsSchemaUsedInReport(report, schema))))
            {
                return true;
            }
            // The elements to compare depend on the report's kind: custom widgets contribute only
            // their CustomElements, and other reports contribute their columns, rows and
            // calculations.
            List<SchemaInfo> columns = new List<SchemaInfo>();
            if (report.IsCustomWidget)
            {
                foreach (var item in report.CustomWidgetElements)
                {
                    columns.AddRange(item.CustomElements.ToList());
                }
            }
            else
            {
                columns = report.ColumnElements.Concat(report.RowElements).Concat(report.Calculations).ToList();
            }


            // A new SchemaInfo serves only as a container that holds every table's entries in one
            // list, so the Key lookup below spans all tables.
            var newSchema = new SchemaInfo();
            SchemaInfoCollectionDetails.ForEach(i =>
            {
                newSchema.SchemaInfoCollection.AddRange(i.SchemaInfoCollection);
            });

            // An element counts as changed when an entry has the same Key but a different Caption,
            // e.g. Key 'k1' is captioned 'Sales' in the report and 'Revenue' in the tables.
            bool isChanged = columns.Any(item => newSchema.SchemaInfoCollection.Any(i => i.Key == item.Key && i.Caption != item.Caption));


            // CheckChanges runs only when no caption difference was found, because || stops at the
            // first true operand.
            return isChanged || CheckChanges(report);
        }
    }
}
