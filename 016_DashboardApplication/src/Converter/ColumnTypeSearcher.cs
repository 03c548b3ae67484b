/*
 * Turns a bound schema collection plus a list of dashboard parameters into the field list a picker
 * shows, chosen by an integer mode. Convert first appends the schema entries that
 * DynamicParameterViewModel.SetOriginalSchemainfoForParameters builds for each parameter not yet
 * present. It then filters by mode. Mode 0 returns the collection itself. Mode 1 returns dimension
 * and date-time fields sorted by caption, with a parent replaced by its child entries. Mode 2
 * returns measures without a date data type, and mode 3 returns fields with a date data type.
 * ConvertBack returns null.
 */
using Syncfusion.Dashboard.Base.Data;
using System;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Controls;
using Syncfusion.Dashboard.Base.Serialization;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using DashboardApplication.DataConnection.ViewModel;
using System.Linq;
using System.Globalization;

namespace DashboardApplication.Converter
{
    public class ColumnTypeSearcher : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Only values[0] and values[1] are checked for UnsetValue. If values[2] is not a
            // List<DashboardParameter>, the as-cast yields null and the loop below runs over an
            // empty list.
            if (values[0] != DependencyProperty.UnsetValue && values[1] != DependencyProperty.UnsetValue)
            {
                ObservableCollection<SchemaInfo> schemainfo = values[1] as ObservableCollection<SchemaInfo>;
                List<DashboardParameter> dashboardParameters = values[2] as List<DashboardParameter>;

                var schemas = new ObservableCollection<SchemaInfo>();
                // The new collection is discarded. schemas refers to the bound instance itself, so
                // the parameter entries added below go into the caller's collection.
                schemas = schemainfo;
                foreach(var dashboardparameter in dashboardParameters ?? new List<DashboardParameter>())
                {
                    // Skips a parameter already present as a column-less schema entry;
                    // this keeps repeated conversions from adding the same entries twice.
                    if (schemas.Any(i => i.DashboardParameters.ParameterID == dashboardparameter.ParameterID && string.IsNullOrEmpty(i.ColumnName)))
                        continue;
                    DynamicParameterViewModel.SetOriginalSchemainfoForParameters(dashboardparameter).ToList().ForEach(i =>
                    {
                        schemas.Add(i);
                    });
                }
                if (schemas != null)
                {
                    // values[0] must be a boxed int. Modes other than 0 to 3 fall out of the
                    // switch and return null.
                    int converterType = (int)values[0];
                    switch (converterType)
                    {
                        case 0:
                            return schemas;
                        case 1:
                            List<SchemaInfo> Date = new List<SchemaInfo>();
                            foreach (var schema in schemas)
                            {
                                // A field with child entries contributes its children, not itself,
                                // when it is a dimension or date-time. For example, a Dimension
                                // with three children adds those three, while a Measure with
                                // children adds nothing. The children's own ColumnType is not
                                // checked.
                                if (schema.SchemaInfoCollection.Count != 0)
                                {
                                    if ((schema.ColumnType == FieldType.Dimension) || (schema.ColumnType == FieldType.Datetime))
                                    {
                                        foreach (var schemacollection in schema.SchemaInfoCollection)
                                        {
                                            Date.Add(schemacollection);

                                        }
                                    }
                                    
                                }
                                else if ((schema.ColumnType == FieldType.Dimension) || (schema.ColumnType == FieldType.Datetime))
                                {
                                    Date.Add(schema);
                                }
                            }
                            Date = Date.OrderBy(k => k.Caption).ToList();
                            return Date;
                        case 2:
                            // Date detection uses an exact, case-sensitive DataType string. The
                            // result is a lazy query over the live collection, evaluated when it
                            // is enumerated.
                            return schemas.Where(schema => schema.ColumnType == FieldType.Measure && schema.DataType != "date" && schema.DataType != "DateTime" && schema.DataType != "datetime2" && schema.DataType != "datetime" && schema.DataType != "datetimeoffset");
                        case 3:
                            return schemas.Where(schema => schema.DataType == "date" || schema.DataType == "DateTime" || schema.DataType == "datetime2" || schema.DataType == "datetime" || schema.DataType == "datetimeoffset");
                    }

                }
            }
            return null;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
