/*
 * Enables a control from the shared DataSourceWizardViewModel.RdbDictionary: with a non-null key
 * in values[2], it returns true when any dictionary entry has schema details or is in query mode.
 * For the parameter "DataColumnDisplayMember" it first returns false if that key's entry has a
 * data engine with an Oracle connection.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using DashboardApplication.DataConnection.ViewModel;
using System.Linq;
using Syncfusion.Dashboard.Base.Data;
using DashboardApplication.Modules;

namespace DashboardApplication.Converter
{
    public class EnableConverter :IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values[2] != null)
            {
                if (DataSourceWizardViewModel.RdbDictionary.ContainsKey(values[2].ToString()) && DataSourceWizardViewModel.RdbDictionary[values[2].ToString()].DataEngine != null
                    && parameter != null && parameter.Equals("DataColumnDisplayMember") && DataSourceWizardViewModel.RdbDictionary[values[2].ToString()].DataEngine.ConnectionType == ConnectionProviderType.Oracle)
                    return false;
                // This test spans every entry, not only the one keyed by values[2]; an empty
                // dictionary gives false.
                if (DataSourceWizardViewModel.RdbDictionary.Values.Count > 0 ? DataSourceWizardViewModel.RdbDictionary.Values.Any(i => (i.SchemaDetails.Count > 0 || i.DataEngine.IsQueryMode)) : false)
                    return true;
            }
            return false;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new System.NotSupportedException();
        }
    }
}
