/*
 * Picks an icon outline for a button from the button's displayed text. The bound value is turned
 * into a string and compared against localized strings from ResourceWrapper, so the match follows
 * whatever text the current resources supply. Each match returns a fixed path markup string, and
 * any other non-null text gets a default outline. The converter only works one way: ConvertBack
 * gives nothing back.
 */
using DashboardApplication.Localization;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace DashboardApplication.Converter
{
    public class AddNewPathDataConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null value skips every comparison and yields null, so the bound element gets no
            // geometry.
            if (value != null)
            {
                // The comparisons are exact and case-sensitive against the localized text, so a
                // caption that differs from the resource string in any character falls through to
                // the default outline.
                if (value.ToString() == ResourceWrapper.AddButton || value.ToString() == ResourceWrapper.AddNewRelation)
                {
                    return "M6.2839999,0 L9.7130003,0.0014648438 9.7130003,6.2859993 16,6.2859993 15.9987,9.714999 9.7130003,9.714999 9.7130003,16 6.2849798,15.9987 6.284595,9.714999 0,9.714999 0,6.2859993 6.2843847,6.2859993 z";
                }
                else if (value.ToString() == ResourceWrapper.AddNewRange)
                {
                    // Returns the same outline as the add-button and add-relation branch, so all
                    // three captions share one icon.
                    return "M6.2839999,0 L9.7130003,0.0014648438 9.7130003,6.2859993 16,6.2859993 15.9987,9.714999 9.7130003,9.714999 9.7130003,16 6.2849798,15.9987 6.284595,9.714999 0,9.714999 0,6.2859993 6.2843847,6.2859993 z";
                }
                else if (value.ToString() == ResourceWrapper.DataSourceWizardTestConnectionTooltip)
                {
                    // Chosen when the text equals the localized test-connection tooltip.
                    return "F1 M 393.461,282.796C 393.461,282.452 393.743,282.174 394.088,282.174L 394.101,282.174L 394.989,282.174L 391.554,278.739L 388.119,282.174L 389.01,282.174L 389.024,282.174C 389.368,282.174 389.646,282.452 389.646,282.796L 389.646,287.211C 389.646,287.551 389.368,287.838 389.024,287.838C 388.684,287.838 388.397,287.551 388.397,287.211L 388.397,283.419L 386.613,283.419C 386.273,283.419 386,283.132 386,282.796C 386,282.628 386.062,282.47 386.172,282.354L 391.121,277.41C 391.355,277.176 391.757,277.176 391.991,277.41L 396.94,282.354C 397.174,282.597 397.174,282.995 396.94,283.238C 396.816,283.352 396.653,283.419 396.499,283.419L 396.477,283.419L 394.706,283.419L 394.706,287.211C 394.706,287.551 394.428,287.838 394.088,287.838L 394.071,287.838L 393.183,287.838L 396.622,291.268L 400.053,287.838L 399.147,287.838C 398.803,287.838 398.529,287.551 398.529,287.211L 398.529,287.194L 398.529,282.796C 398.529,282.452 398.803,282.174 399.147,282.174C 399.492,282.174 399.774,282.452 399.774,282.796L 399.774,286.588L 401.536,286.588L 401.554,286.588C 401.717,286.588 401.871,286.646 402,286.77C 402.238,287.012 402.238,287.405 402,287.648L 397.068,292.571L 397.064,292.589C 396.816,292.832 396.419,292.832 396.181,292.589L 391.236,287.648C 391.13,287.533 391.055,287.379 391.055,287.211C 391.055,286.867 391.342,286.588 391.673,286.588L 393.461,286.588L 393.461,282.809L 393.461,282.796 Z ";
                }
                else if (value.ToString() == ResourceWrapper.UpdateData)
                {
                    // Chosen when the text equals the localized update-data caption.
                    return "F1 M 155.903,0.840942C 153.568,0.840942 151.448,1.772 149.889,3.27908L 147.919,1.63977L 147.627,7.87576L 153.707,6.45654L 151.603,4.7056C 152.747,3.67947 154.25,3.04736 155.903,3.04736C 159.466,3.04736 162.364,5.94495 162.364,9.50815C 162.364,13.0697 159.466,15.9684 155.903,15.9684C 153.124,15.9684 150.756,14.2002 149.846,11.7331L 147.693,12.2752C 148.85,15.7008 152.092,18.1743 155.903,18.1743C 160.682,18.1743 164.57,14.287 164.57,9.50815C 164.57,4.72842 160.682,0.840942 155.903,0.840942 Z ";
                }
                else
                {
                    // The fallback for every non-null text that matched none of the four captions
                    // above.
                    return "M9.9103682,8.0753922 L9.9103682,16.947608 12.066605,16.947608 12.066605,8.0753922 z M4.3283453,8.0753922 L4.3283453,16.947608 6.4852326,16.947608 6.4852326,8.0753922 z M1.176,6.5440003 L15.219,6.5440003 15.219,18.667 1.176,18.667 z M4.6586976,0 L11.722342,0 11.722342,2.2531109 16.381,2.2531109 16.381,4.6670004 0,4.6670004 0,2.2531109 4.6586976,2.2531109 z";
                }
            }
            // Reached only when the value is null.
            return null;
        }

        /// <summary>
        /// Returns null whatever is passed, so edits to the target never flow back to the source.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        { return null; }
    }
}
