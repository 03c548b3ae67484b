using System.Windows.Data;

namespace DashboardApplication.Converter
{
    /// <summary>
    /// Class to convert operator to path data
    /// </summary>
    public class PathDataConverter : IValueConverter
    {
        #region Convert for control display

        /// <summary>
        /// This method used for convert the condition value and set into the path
        /// </summary>
        /// <param name="value">Represent the source data being passed to the target.</param>
        /// <param name="targetType">The type of data expected by the Data Bound.</param>
        /// <param name="parameter">Orientation,Thickness,etc., culture.</param>
        /// <param name="culture">Culture in use.</param>
        /// <returns>Value to be passed to the target dependency property.</returns>
        public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The input is matched against the condition's display text, not against the
            // Conditions enum, so these case labels must match the caption strings exactly,
            // including case and spacing.
            if (value != null)
            {
                var conditionValue = value as string;

                if (!string.IsNullOrEmpty(conditionValue))
                {
                    // Each result is WPF path geometry markup for the operator's icon. "F1" sets
                    // the fill rule to Nonzero. "M", "L" and "z" move, draw lines and close a
                    // figure.
                    switch (conditionValue)
                    {
                        case "Equals":
                            // Equals is drawn as two filled bars 10 units wide, so it has no "F1"
                            // prefix and uses the default EvenOdd fill.
                            return "M2.9802322E-07,4.1500031 L10,4.1500031 10,6.1130058 2.9802322E-07,6.1130058 z M0,0 L10,0 10,1.992 0,1.992 z";
                        case "Not Equals":
                            return "F1M217.3896,116.4429L212.0966,116.4429L210.8466,118.5329L209.7816,117.9649L210.6896,116.4429L208.9716,116.4429L208.9716,114.6009L211.7936,114.6009L213.0236,112.5749L208.9716,112.5749L208.9716,110.7049L214.1276,110.7049L215.4366,108.5329L216.5106,109.1009L215.5436,110.7049L217.3896,110.7049L217.3896,112.5749L214.4306,112.5749L213.2096,114.6009L217.3896,114.6009z";
                        case "Greater than":
                            return "F1M214.9971,143.5063L208.9611,141.0833L208.9611,138.5323L217.3991,142.5033L217.3991,144.5633L208.9611,148.5323L208.9611,145.9823z";
                        case "Lesser than":
                            return "F1M211.5054,173.5547L217.2674,175.9427L217.2674,178.5337L209.0934,174.5567L209.0934,172.4987L217.2674,168.5337L217.2674,171.1237z";
                        case "Greater than or Equal to":
                            return "F1M217.253,208.533L208.961,208.533L208.961,206.77L217.253,206.77z M214.997,202.305L208.961,200.467L208.961,198.533L217.399,201.544L217.399,203.105L208.961,206.116L208.961,204.183z";
                        case "Lesser than or Equal to":
                            return "F1M211.4761,232.3447L217.2381,234.1577L217.2381,236.1247L209.0641,233.1057L209.0641,231.5437L217.2381,228.5327L217.2381,230.4997z M217.3261,238.5327L209.0341,238.5327L209.0341,236.7697L217.3261,236.7697z";
                    }
                }
            }

            // Null, an empty string or an unknown caption gives empty path data, so no icon is
            // drawn.
            return string.Empty;
        }

        /// <summary>
        /// This method used for convertback
        /// </summary>
        /// <param name="value">Represent the source data being passed to the target.</param>
        /// <param name="targetType">The type of data expected by the Data Bound.</param>
        /// <param name="parameter">Orientation,Thickness,etc., culture.</param>
        /// <param name="culture">Culture in use.</param>
        /// <returns>Value to be passed to the target dependency property.</returns>
        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // This binding is one way; edits are never written back.
            return null;
        }
        #endregion
    }
}
