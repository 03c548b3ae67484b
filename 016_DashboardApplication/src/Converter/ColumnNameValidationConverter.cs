/*
 * Validates the name of a dynamic dashboard parameter and hands the result to two kinds of
 * bindings, chosen by the converter parameter. With "Text", the converter writes the error message
 * into the view model's Model.ErrorText and returns it. With "Visibility", it turns that stored
 * text into Collapsed or Visible. The visibility result therefore depends on the ErrorText left by
 * the most recent "Text" conversion. A second converter works out the list position of the
 * parameter's default display value, or -1.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using DashboardApplication.DataConnection.ViewModel;
using DashboardApplication.Localization;
namespace DashboardApplication.Converter
{
    /// <summary>
    /// Column Name Validation
    /// </summary>
    public class ColumnNameValidation : IMultiValueConverter
    {
        /// <summary>
        /// Convert with multi values
        /// </summary>
        /// <param name="values"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        public object Convert(object[] values, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The first bound value is the view model; the other values in the array are not read.
            DynamicParameterViewModel Viewmodel     = values[0] as DynamicParameterViewModel;
            // This is a static dictionary on the wizard view model, and all of its data sources
            // are searched for name clashes.
            var RDBDic                              = DataSourceWizardViewModel.RdbDictionary;
            if (values[0] != null)
            {
                // Only the "Text" pass sets ErrorText; any other parameter value only reads the
                // stored message.
                if (parameter != null && parameter.ToString().Equals("Text") && values[0]!=null)
                {
                    if (string.IsNullOrEmpty(Viewmodel.Model.ParameterName))
                    {
                        Viewmodel.Model.ErrorText   = ResourceWrapper.DashboardParametersNameShouldnotEmpty;
                    }
                    else
                    {
                        // A name clashes when any data source's engine already has a parameter
                        // with the same name, ignoring case under invariant rules. For example, a
                        // new name "Region" collides with an existing "region" and gets the alert
                        // message. Sources with no engine, or with a null or empty parameter list,
                        // are skipped.
                        if (RDBDic.Values.Any(r => r.DataEngine != null && r.DataEngine.Parameters != null && r.DataEngine.Parameters.Count > 0 && r.DataEngine.Parameters.Any(j => j.Name.Equals(Viewmodel.Model.ParameterName, StringComparison.InvariantCultureIgnoreCase))))
                        {
                            Viewmodel.Model.ErrorText = ResourceWrapper.DashboardParameterAlertMessageInfo;
                        }
                        else
                        {
                            // Clearing the text here is what makes the "Visibility" pass collapse
                            // the error element.
                            Viewmodel.Model.ErrorText = string.Empty;
                        }
                    }
                }
                else if(parameter != null && parameter.ToString().Equals("Visibility"))
                {
                    if (string.IsNullOrEmpty(Viewmodel.Model.ErrorText))
                    {
                        return Visibility.Collapsed;
                    }
                    else
                    {
                        return Visibility.Visible;
                    }
                }
                // Parameters other than "Text" or "Visibility", including null, still return the
                // stored message and change nothing.
                return Viewmodel.Model.ErrorText;
            }
            // When no view model is bound, the result is an empty message.
            return string.Empty;
        }
        /// <summary>
        /// ConvertBack mthod
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
    /// <summary>
    /// Get selected Index
    /// </summary>
    public class GetSelectedIndexConverter : IMultiValueConverter
    {
        /// <summary>
        /// Convert with multivalues
        /// </summary>
        /// <param name="values"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Returns the position of the default display value within the parameter's display
            // list, for use as a selected index.
            var option      = values[0] as DynamicParameterViewModel;
            int selectIndex = -1;
            // The index stays at -1 when there is no view model, no default value or no display
            // list.
            if (option != null && !string.IsNullOrEmpty(option.Model.DisplayDefaultValue) && option.Model.AllDataColumnParameterDisplay != null)
            {
                // Picks the first display entry whose ValueParameter equals DisplayDefaultValue
                // using ==, and looks up its position in the original collection.
                var selectedOption = option.Model.AllDataColumnParameterDisplay.ToList().Find(i => i.ValueParameter == option.Model.DisplayDefaultValue);
                selectIndex = option.Model.AllDataColumnParameterDisplay.IndexOf(selectedOption);
                return selectIndex;
            }
            return selectIndex;
        }

        /// <summary>
        /// COnvert back
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetTypes"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
