/*
 * Binding converters for the dashboard designer. They turn designer state or bound values into
 * display values: an icon geometry for the current control kind, Visibility values for toolbar and
 * information icons, data templates for schema tree nodes, and a font weight. Several converters
 * ignore the bound value and read the application's main window when they run, so
 * Application.Current.MainWindow must already be a MainWindow with its designer members set before
 * these bindings are evaluated. Every ConvertBack returns null, so these converters only work from
 * source to target.
 */
namespace DashboardApplication.Converter
{
    using System;
    using System.Windows.Data;
    using System.Windows;
    using System.Windows.Media;
    using DashboardApplication.Modules.Controls;
    using DashboardApplication.DesignLayout;
    using DashboardApplication.CustomControls;
    using DashboardApplication.Views;
    using Syncfusion.Dashboard.JavaScript.DataVisualization;

    /// <summary>
    /// Picks an icon outline from the designer's current ControlName rather than from the bound
    /// value. A known name gives the parsed Geometry for that control kind; any other name gives
    /// null, so the target draws no shape. Because the value comes from the main window, the
    /// binding only refreshes when something else makes WPF evaluate it again.
    /// </summary>
    public class ShowIconConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Requires the main window to be a MainWindow; if the as-cast gives null, reading
            // DashboardDesigner throws a NullReferenceException instead of returning a value.
            string controlName = ((System.Windows.Application.Current.MainWindow as MainWindow).DashboardDesigner).ControlName;
            // String equality here is ordinal and case-sensitive, so "combobox" or "ComboBox "
            // with a trailing space falls through every branch and gets null.
            if (controlName == "ComboBox")
            {
                // Geometry.Parse reads path markup text. A new Geometry object is built on every
                // conversion because nothing is cached between calls, and every branch below works
                // the same way with its own path string.
                return Geometry.Parse("M-1.11022302e-16,7.41156088 L-1.11022302e-16,10.5884391 C-1.11022302e-16,11.4652327 0.711754994,12.1764706 1.58915822,12.1764706 L16.4108417,12.1764706 C17.2878115,12.1764706 18,11.4654016 18,10.5884391 L18,7.41156088 C18,6.53476728 17.2882451,5.82352941 16.4108417,5.82352941 L1.58915822,5.82352941 C0.712188635,5.82352941 -1.11022302e-16,6.53459837 -1.11022302e-16,7.41156088 Z M1.5,6.87764729 L16.3900003,6.87764729 C16.6661427,6.87764729 16.8900003,7.10150491 16.8900003,7.37764729 L16.8900003,10.6176471 C16.8900003,10.8937894 16.6661427,11.1176471 16.3900003,11.1176471 L1.5,11.1176471 C1.22385763,11.1176471 1,10.8937894 1,10.6176471 L1,7.37764729 C1,7.10150491 1.22385763,6.87764729 1.5,6.87764729 Z M14.4037625,8.36094346 C14.1970143,8.15419533 13.8618093,8.15419533 13.655061,8.36094346 C13.448313,8.56769162 13.448313,8.90289662 13.655061,9.10964478 L14.4491786,9.90376242 C14.6559269,10.1105106 14.9911319,10.1105106 15.1978802,9.90376242 L15.9919978,9.10964478 C16.1987458,8.90289662 16.1987458,8.56769162 15.9919978,8.36094346 C15.7852496,8.15419533 15.4500446,8.15419533 15.2432963,8.36094346 L14.8235294,8.78071047 L14.4037625,8.36094346 Z M2.64705882,9.52941176 L7.41777763,9.52941176 C7.71016368,9.52941176 7.9471894,9.29238604 7.9471894,9 C7.9471894,8.70761396 7.71016368,8.47058824 7.41777763,8.47058824 L2.64705882,8.47058824 C2.35467278,8.47058824 2.11764706,8.70761396 2.11764706,9 C2.11764706,9.29238604 2.35467278,9.52941176 2.64705882,9.52941176 Z");
            }
            else if (controlName == "RangeSlider")
            {
                return Geometry.Parse("M17.5,9.2498498 L15.5,9.2498498 L15.5,8.2500498 C15.5,8.0606498 15.393,7.8874498 15.2236,7.8028498 L13.2236,6.8028498 C13.0688,6.7252498 12.8844,6.7336498 12.737,6.8246498 C12.5896,6.9158498 12.4998,7.0766498 12.4998,7.2498498 L12.4998,8.7496498 L5.4998,8.7496498 L5.4998,7.2498498 C5.4998,7.0766498 5.4102,6.9156498 5.2626,6.8246498 C5.1154,6.7334498 4.9312,6.7252498 4.776,6.8028498 L2.776,7.8028498 C2.607,7.8876498 2.5,8.0606498 2.5,8.2500498 L2.5,9.2498498 L0.5,9.2498498 C0.2238,9.2498498 0,9.4736498 0,9.7498498 C0,10.0260498 0.2238,10.2498498 0.5,10.2498498 L2.5,10.2498498 L2.5,11.7500498 C2.5,12.0262498 2.7238,12.2500498 3,12.2500498 L5,12.2500498 C5.2762,12.2500498 5.5,12.0262498 5.5,11.7500498 L5.5,10.7498498 L12.5,10.7498498 L12.5,11.7500498 C12.5,12.0262498 12.7238,12.2500498 13,12.2500498 L15,12.2500498 C15.2762,12.2500498 15.5,12.0262498 15.5,11.7500498 L15.5,10.2498498 L17.5,10.2498498 C17.7762,10.2498498 18,10.0260498 18,9.7498498 C18,9.4736498 17.7762,9.2498498 17.5,9.2498498 Z M4.5,11.2500498 L3.5,11.2500498 L3.5,8.5590498 L4.5,8.0590498 L4.5,11.2500498 Z M14.5,11.2500498 L13.5,11.2500498 L13.5,8.0590498 L14.5,8.5590498 L14.5,11.2500498 Z");
            }
            else if (controlName == "DatePicker")
            {
                return Geometry.Parse("M14.8321332,11.9166667 L11.625,11.9166667 L11.625,14.833072 C13.4429207,14.8332498 14.8304478,14.8333333 14.8304478,14.8333333 C14.8311266,14.8333333 14.8316899,13.5551487 14.8321332,11.9166667 Z M14.8324178,10.75 C14.8326342,9.77167507 14.832813,8.74646052 14.8329534,7.83333333 L3.16786679,7.83333333 C3.1676197,8.74660155 3.16740991,9.77180696 3.16723821,10.75 L6.375,10.75 L6.375,7.83333333 L7.54166667,7.83333333 L7.54166667,10.75 L10.4583333,10.75 L10.4583333,7.83333333 L11.625,7.83333333 L11.625,10.75 L14.8324178,10.75 Z M3.16704657,11.9166667 C3.16679484,13.5540131 3.16666667,14.8309676 3.16666667,14.8309676 C3.16666667,14.8315415 4.55566223,14.8320011 6.375,14.8323568 L6.375,11.9166667 L3.16704657,11.9166667 Z M7.54166667,11.9166667 L7.54166667,14.8325629 C8.49541194,14.8327158 9.5047002,14.8328446 10.4583333,14.8329504 L10.4583333,11.9166667 L7.54166667,11.9166667 Z M13.6666667,3.75 L14.8304478,3.75 C15.4763737,3.75 16,4.27244844 16,4.91903243 L16,14.8309676 C16,15.4766064 15.4767347,16 14.8304478,16 L3.16955218,16 C2.52362635,16 2,15.4775516 2,14.8309676 L2,4.91903243 C2,4.27339364 2.5232653,3.75 3.16955218,3.75 L4.33333333,3.75 L4.33333333,2.58322104 C4.33333333,2.26111695 4.59225448,2 4.91666667,2 C5.23883277,2 5.5,2.25883471 5.5,2.58322104 L5.5,3.75 L12.5,3.75 L12.5,2.58322104 C12.5,2.26111695 12.7589211,2 13.0833333,2 C13.4054994,2 13.6666667,2.25883471 13.6666667,2.58322104 L13.6666667,3.75 Z M3.1682288,6.66666667 L14.8331218,6.66666667 C14.8332622,5.627957 14.8333333,4.91903243 14.8333333,4.91903243 C14.8333333,4.91736923 3.16955218,4.91666667 3.16955218,4.91666667 C3.1690463,4.91666667 3.16860454,5.6266678 3.1682288,6.66666667 Z");
            }
            else if (controlName == "CheckBox")
            {
                return Geometry.Parse("M13.4539248,17.8376943 C14.2181592,17.8376943 14.8376943,17.2181596 14.8376943,16.4539248 L14.8376943,5.38376943 C14.8376943,4.61953467 14.2181592,4 13.4539248,4 L2.38376943,4 C1.61953502,4 1,4.61953467 1,5.38376943 L1,16.4539248 C1,17.2181596 1.61953502,17.8376943 2.38376943,17.8376943 L13.4539248,17.8376943 Z M3.76753885,15.0701554 L3.76753885,6.76753885 L12.0701554,6.76753885 L12.0701554,15.0701554 L3.76753885,15.0701554 Z M13.4539248,35.8266968 C14.2181592,35.8266968 14.8376943,35.2071618 14.8376943,34.4429274 L14.8376943,23.372772 C14.8376943,22.6085372 14.2181592,21.9890025 13.4539248,21.9890025 L2.38376943,21.9890025 C1.61953502,21.9890025 1,22.6085372 1,23.372772 L1,34.4429274 C1,35.2071618 1.61953502,35.8266968 2.38376943,35.8266968 L13.4539248,35.8266968 Z M3.76753885,33.059158 L3.76753885,24.7565414 L12.0701554,24.7565414 L12.0701554,33.059158 L3.76753885,33.059158 Z M20.372772,12.3026166 L46.6643911,12.3026166 C47.4286255,12.3026166 48.0481605,11.6830819 48.0481605,10.9188471 C48.0481605,10.1546124 47.4286255,9.53507771 46.6643911,9.53507771 L20.372772,9.53507771 C19.6085376,9.53507771 18.9890025,10.1546124 18.9890025,10.9188471 C18.9890025,11.6830819 19.6085376,12.3026166 20.372772,12.3026166 Z M20.372772,30.2916191 L39.7455439,30.2916191 C40.5097784,30.2916191 41.1293134,29.6720841 41.1293134,28.9078497 C41.1293134,28.1436149 40.5097784,27.5240803 39.7455439,27.5240803 L20.372772,27.5240803 C19.6085376,27.5240803 18.9890025,28.1436149 18.9890025,28.9078497 C18.9890025,29.6720841 19.6085376,30.2916191 20.372772,30.2916191 Z M6.82166604,9.94037436 C6.28127018,9.39997884 5.40511581,9.39997884 4.86471995,9.94037436 C4.32432477,10.4807699 4.32432477,11.3569243 4.86471995,11.8973199 L6.24848937,13.2810893 C6.78888524,13.8214848 7.6650396,13.8214848 8.20543547,13.2810893 L10.9729743,10.5135505 C11.5133695,9.97315489 11.5133695,9.09700052 10.9729743,8.55660494 C10.4325785,8.01620942 9.55642409,8.01620942 9.01602823,8.55660494 L7.22696242,10.3456711 L6.82166604,9.94037436 Z");
            }
            else if (controlName == "ListBox")
            {
                return Geometry.Parse("M13.4919782,11.3026166 C12.5746759,11.3026166 11.8310547,10.6830819 11.8310547,9.91884713 C11.8310547,9.15461238 12.5746759,8.53507771 13.4919782,8.53507771 L45.0495257,8.53507771 C45.966828,8.53507771 46.7104492,9.15461238 46.7104492,9.91884713 C46.7104492,10.6830819 45.966828,11.3026166 45.0495257,11.3026166 L13.4919782,11.3026166 Z M13.4919782,21.5780072 C12.5746759,21.5780072 11.8310547,20.9584725 11.8310547,20.1942378 C11.8310547,19.430003 12.5746759,18.8104683 13.4919782,18.8104683 L45.0495257,18.8104683 C45.966828,18.8104683 46.7104492,19.430003 46.7104492,20.1942378 C46.7104492,20.9584725 45.966828,21.5780072 45.0495257,21.5780072 L13.4919782,21.5780072 Z M13.4919782,31.8533978 C12.5746759,31.8533978 11.8310547,31.2338631 11.8310547,30.4696284 C11.8310547,29.7053936 12.5746759,29.085859 13.4919782,29.085859 L45.0495257,29.085859 C45.966828,29.085859 46.7104492,29.7053936 46.7104492,30.4696284 C46.7104492,31.2338631 45.966828,31.8533978 45.0495257,31.8533978 L13.4919782,31.8533978 Z M6,12 C4.8954305,12 4,11.1045695 4,10 C4,8.8954305 4.8954305,8 6,8 C7.1045695,8 8,8.8954305 8,10 C8,11.1045695 7.1045695,12 6,12 Z M6,22 C4.8954305,22 4,21.1045695 4,20 C4,18.8954305 4.8954305,18 6,18 C7.1045695,18 8,18.8954305 8,20 C8,21.1045695 7.1045695,22 6,22 Z M6,32 C4.8954305,32 4,31.1045695 4,30 C4,28.8954305 4.8954305,28 6,28 C7.1045695,28 8,28.8954305 8,30 C8,31.1045695 7.1045695,32 6,32 Z");
            }
            else if (controlName == "RadioButton")
            { 
                return Geometry.Parse("M15.1176471,10.5588235 C15.1176471,6.66474242 11.9553591,3.5 8.05882353,3.5 C4.16474235,3.5 1,6.66228765 1,10.5588235 C1,14.4529046 4.162288,17.6176471 8.05882353,17.6176471 C11.9529047,17.6176471 15.1176471,14.4553594 15.1176471,10.5588235 Z M12.2941176,10.5588235 C12.2941176,12.8954765 10.3940024,14.7941176 8.05882353,14.7941176 C5.72217082,14.7941176 3.82352941,12.8940026 3.82352941,10.5588235 C3.82352941,8.22217054 5.72364471,6.32352941 8.05882353,6.32352941 C10.3954762,6.32352941 12.2941176,8.22364442 12.2941176,10.5588235 Z M15.1176471,28.9117647 C15.1176471,25.0176836 11.9553591,21.8529412 8.05882353,21.8529412 C4.16474235,21.8529412 1,25.0152288 1,28.9117647 C1,32.8058459 4.162288,35.9705882 8.05882353,35.9705882 C11.9529047,35.9705882 15.1176471,32.8083002 15.1176471,28.9117647 Z M12.2941176,28.9117647 C12.2941176,31.2484174 10.3940024,33.1470588 8.05882353,33.1470588 C5.72217082,33.1470588 3.82352941,31.2469435 3.82352941,28.9117647 C3.82352941,26.5751117 5.72364471,24.6764706 8.05882353,24.6764706 C10.3954762,24.6764706 12.2941176,26.5765856 12.2941176,28.9117647 Z M10.1764706,10.5588235 C10.1764706,11.7283677 9.225988,12.6764706 8.05882353,12.6764706 C6.88927953,12.6764706 5.94117647,11.7259879 5.94117647,10.5588235 C5.94117647,9.38927939 6.89165906,8.44117647 8.05882353,8.44117647 C9.22836753,8.44117647 10.1764706,9.39165913 10.1764706,10.5588235 Z M20.7647059,11.9705882 L47.5882353,11.9705882 C48.3679311,11.9705882 49,11.3385196 49,10.5588235 C49,9.77912741 48.3679311,9.14705882 47.5882353,9.14705882 L20.7647059,9.14705882 C19.9850101,9.14705882 19.3529412,9.77912741 19.3529412,10.5588235 C19.3529412,11.3385196 19.9850101,11.9705882 20.7647059,11.9705882 Z M20.7647059,30.3235294 L40.5294118,30.3235294 C41.3091075,30.3235294 41.9411765,29.6914605 41.9411765,28.9117647 C41.9411765,28.1320686 41.3091075,27.5 40.5294118,27.5 L20.7647059,27.5 C19.9850101,27.5 19.3529412,28.1320686 19.3529412,28.9117647 C19.3529412,29.6914605 19.9850101,30.3235294 20.7647059,30.3235294 Z");                
            }
            else if (controlName == "RangeNavigator")
            {
                return Geometry.Parse("M35.9090909,12.1260175 C37.791157,12.5700603 39.1818182,14.1361606 39.1818182,16 C39.1818182,17.8638394 37.791157,19.4299397 35.9090909,19.8739825 L35.9090909,30.9090909 C35.9090909,31.5115834 35.4206743,32 34.8181818,32 C34.2156894,32 33.7272727,31.5115834 33.7272727,30.9090909 L33.7272727,19.8739825 C31.8452067,19.4299397 30.4545455,17.8638394 30.4545455,16 C30.4545455,14.1361606 31.8452067,12.5700603 33.7272727,12.1260175 L33.7272727,1.09090909 C33.7272727,0.488416637 34.2156894,1.10676068e-16 34.8181818,0 C35.4206743,-1.10676068e-16 35.9090909,0.488416637 35.9090909,1.09090909 L35.9090909,12.1260175 Z M16.2727273,12.1260175 C18.1547933,12.5700603 19.5454545,14.1361606 19.5454545,16 C19.5454545,17.8638394 18.1547933,19.4299397 16.2727273,19.8739825 L16.2727273,30.9090909 C16.2727273,31.5115834 15.7843106,32 15.1818182,32 C14.5793257,32 14.0909091,31.5115834 14.0909091,30.9090909 L14.0909091,19.8739825 C12.208843,19.4299397 10.8181818,17.8638394 10.8181818,16 C10.8181818,14.1361606 12.208843,12.5700603 14.0909091,12.1260175 L14.0909091,1.09090909 C14.0909091,0.488416637 14.5793257,1.10676068e-16 15.1818182,0 C15.7843106,-1.10676068e-16 16.2727273,0.488416637 16.2727273,1.09090909 L16.2727273,12.1260175 Z");
            }
            else
            {
                // Reached for any name not listed above, including a null ControlName, since
                // comparing null with a literal is simply false.
                return null;
            }
        }

        /// <summary>
        /// Unused direction; the icon cannot be turned back into a control name.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }

    
    /// <summary>
    /// Expects values[0] to be a bool and values[1] to be a Visibility, in that order. The result
    /// is Collapsed only when the flag is true and the other element is Visible: (true, Visible)
    /// gives Collapsed, (true, Hidden) gives Visible, and (false, Visible) gives Visible. The
    /// unboxing casts throw if a binding supplies any other type, including
    /// DependencyProperty.UnsetValue.
    /// </summary>
    public class TopNSummaryConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The && short-circuits, so when values[0] is false, values[1] is never cast and its
            // contents do not matter.
            if ((bool)values[0] && (Visibility)values[1] == Visibility.Visible)
            {
                return Visibility.Collapsed;
            }
            else
            {
                return Visibility.Visible;
            }
        }

        /// <summary>
        /// No reverse mapping; returning null leaves the source values unchanged.
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }

    /// <summary>
    /// Takes the inputs in the opposite order to TopNSummaryConverter: values[0] is the Visibility
    /// and values[1] is the bool. It returns Visible only when both conditions hold, for example
    /// (Visible, true) gives Visible and (Collapsed, true) gives Collapsed. On the same inputs its
    /// result is always the inverse of CheckTopNSummaryConverter, so two elements bound through
    /// this pair show one at a time.
    /// </summary>
    public class CheckTopNDateTimeConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The bool at index 1 is tested first; when it is false, the Visibility at index 0 is
            // not cast at all.
            if ((bool)values[1] && (Visibility)values[0] == Visibility.Visible)
            {
                return Visibility.Visible;
            }
            else
            {
                return Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Reverse conversion is not supported; null is returned.
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }

    /// <summary>
    /// Same input order as CheckTopNDateTimeConverter (Visibility at index 0, bool at index 1) but
    /// the opposite output: Collapsed when both hold, Visible otherwise. For example, (Visible,
    /// false) gives Visible.
    /// </summary>
    public class CheckTopNSummaryConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Short-circuit order matches the converter above, so index 0 is only read when index
            // 1 is true.
            if ((bool)values[1] && (Visibility)values[0] == Visibility.Visible)
            {
                return Visibility.Collapsed;
            }
            else
            {
                return Visibility.Visible;
            }
        }

        /// <summary>
        /// Reverse conversion is not supported; null is returned.
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }

    /// <summary>
    /// Hides the link icon when the selected designer control is one of the filter-style controls
    /// listed below. Any other control, or no control at all, leaves the icon Visible. The bound
    /// value is ignored; the selection is read from the main window's DesignerTab each time.
    /// </summary>
    public class ShowLinkIconConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // When the tab's selected control is a DashboardControlsContainer, the control that
            // counts is the one selected inside that container, not the container itself.
            DashboardControlsContainer dashboardControlsContainer = ((System.Windows.Application.Current.MainWindow as MainWindow).DesignerTab.SelectedControl as DashboardControlsContainer);
            FrameworkElement control = null;
            if (dashboardControlsContainer != null)
            {
                control = dashboardControlsContainer.SelectedControl;
            }
            else
            {
                // Fallback path: the selected tab item must be a DesignerTabItem whose Content is
                // a ControlDesigner. Each as-cast yields null on a mismatch, and the member access
                // that follows then throws.
                control = (((System.Windows.Application.Current.MainWindow as MainWindow).DesignerTab.SelectedItem as DesignerTabItem).Content as ControlDesigner).Control;
            }

            // A null control skips this check and ends with Visible. The is tests also match
            // subclasses of the six listed types, so a derived filter control hides the icon too.
            if (control!=null)
                if (control is DashboardEjRangeNavigator || control is DashboardEjRangeSlider
                    || control is DashboardEjFilterComboBox || control is DashboardEjCheckBox
                    || control is DashboardEjDatePicker || control is DashboardEjListBox)

                    return System.Windows.Visibility.Collapsed;
            // Default for every control type not in the list above, and for an empty selection.
            return System.Windows.Visibility.Visible;
        }

        /// <summary>
        /// Reverse conversion is not supported; null is returned.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }

    /// <summary>
    /// Shows the drill icon only for controls that support drilling: charts other than pie and
    /// doughnut, tree maps, proportion charts and pivot grids. Its default is the opposite of
    /// ShowLinkIconConverter: no control, or any other type, gives Collapsed. It finds the selected
    /// control the same way, through the DesignerTab container or the ControlDesigner fallback.
    /// </summary>
    public class ShowDrillIconConverter : IValueConverter
    {
        /// <summary>
        /// Silences the code-analysis rule about casting twice, which the is test followed by the
        /// as-cast on the chart would otherwise report.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily")]
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // If the selected control is a container, its inner selected control is the one that
            // is checked.
            DashboardControlsContainer dashboardControlsContainer = ((System.Windows.Application.Current.MainWindow as MainWindow).DesignerTab.SelectedControl as DashboardControlsContainer);
            FrameworkElement control = null;
            if (dashboardControlsContainer != null)
            {
                control = dashboardControlsContainer.SelectedControl;
            }
            else
            {
                // Same precondition as in ShowLinkIconConverter: the selected tab item must be a
                // DesignerTabItem holding a ControlDesigner, or this line throws.
                control = (((System.Windows.Application.Current.MainWindow as MainWindow).DesignerTab.SelectedItem as DesignerTabItem).Content as ControlDesigner).Control;
            }
            if (control != null)
            {
                // Starts true for any DashboardEjChart, including subclasses, and is then narrowed
                // by chart type.
                bool showDrillBar = control is DashboardEjChart;
                if (showDrillBar)
                {
                    DashboardEjChart chart = control as DashboardEjChart;
                    // Pie and Doughnut charts turn the flag off; every other SeriesType keeps it.
                    // For example, a Pie chart gives Collapsed unless the control also matches one
                    // of the three checks below.
                    if (chart.ChartType == SeriesType.Pie || chart.ChartType == SeriesType.Doughnut)
                    {
                        showDrillBar = false;
                    }
                }

                bool treeMap = control is DashboardEjTreeMap;
                bool proportionChart = control is DashboardEjProportionChart;
                bool pivot = control is DashboardPivotGrid;

                // Any single match is enough to make the icon Visible; the checks do not exclude
                // one another.
                if (showDrillBar || treeMap || proportionChart || pivot)
                    return Visibility.Visible;
            }
            // Reached when no control is selected or none of the supported types matched.
            return Visibility.Collapsed;
        }

        /// <summary>
        /// Reverse conversion is not supported; null is returned.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }

    /// <summary>
    /// Shows an information icon when a specific executable is missing from the shared
    /// application-data folder, and hides it when the file exists. The bound value is ignored, and
    /// the disk is checked on every evaluation of the binding.
    /// </summary>
    public class ShowPhantomJSINformationIconConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Plain string concatenation adds no separators, so any separator between the common
            // application data folder, the FileAndDirectoryConstants.SyncfusionDashboard segment
            // and the relative tail comes from those strings themselves.
            string phantomjsPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + FileAndDirectoryConstants.SyncfusionDashboard + "IISExpress_DashboardService\\phantomjs.exe";
            // Diagnostic logging runs only when debug logging is enabled, so file existence is not
            // checked an extra time for the log in normal runs.
            if (DesignerLogManager.EventLogger.EventLog.IsDebugEnabled)
            {
                // Clearing the shared parameter collection first removes entries left by earlier
                // log calls, so this event carries only the two parameters added next.
                DesignerLogManager.EventLogger.ParameterDictionary.Clear();
                DesignerLogManager.EventLogger.ParameterDictionary.Add("Service path", phantomjsPath);
                DesignerLogManager.EventLogger.ParameterDictionary.Add("Is Service path Exists", System.IO.File.Exists(phantomjsPath).ToString());
                DesignerLogManager.EventLogger.LogEvent("Converter for showing the Export Unavailable icon is hit", DesignerLogManager.EventLogger.Module.ControlDesign, DesignerLogManager.EventLogger.LogLevel.Debug);

            }
            // File.Exists also returns false for a path that is malformed or that cannot be read
            // because of permissions. In those cases the icon is shown as if the file were absent.
            if (System.IO.File.Exists(phantomjsPath))
            {
                return Visibility.Collapsed;
            }
            return Visibility.Visible;
        }

        /// <summary>
        /// Reverse conversion is not supported; null is returned.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }

    /// <summary>
    /// The attribute declares SchemaInfo as the source type for designers and tooling; it does not
    /// limit what Convert accepts or returns.
    /// </summary>
    [ValueConversion(typeof(Syncfusion.Dashboard.Base.Data.SchemaInfo), typeof(DrawingImage))]
    public class CubeBrowserImageConverter : IValueConverter
    {
        /// <summary>
        /// Pack URI of the application's image resource dictionary; every template key looked up
        /// below must be defined in it.
        /// </summary>
        const string c_Key = "pack://application:,,,/Themes/ImageDictionary.xaml";

        /// <summary>
        /// Maps a schema tree node to a DataTemplate chosen by its TreeNodeType and, for measures,
        /// by DataType and ColumnType. Any other value, including null, gives null.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            Syncfusion.Dashboard.Base.Data.SchemaInfo objClass = value as Syncfusion.Dashboard.Base.Data.SchemaInfo;
            if (objClass != null)
            {
                // A new ResourceDictionary is made and its Source set on every call, which loads
                // the XAML again each time. Templates therefore come from a fresh load, not from
                // the application's merged resources.
                System.Windows.ResourceDictionary dic = new System.Windows.ResourceDictionary();
                dic.Source = new Uri(c_Key, UriKind.RelativeOrAbsolute);
                // Dimension, Folder and Hierarchy nodes return their lookup result as is. If the
                // key is missing or is not a DataTemplate, the result is null, because the
                // dictionary indexer gives null for an unknown key.
                if (objClass.TreeNodeType == Syncfusion.Dashboard.Base.Serialization.NodeType.Dimension)
                {
                    return dic["Dimension1"] as DataTemplate;
                }
                else if (objClass.TreeNodeType == Syncfusion.Dashboard.Base.Serialization.NodeType.Measure)
                {
                    // The measure checks run in order and the first template found wins.
                    // Comparisons are case-sensitive and mix .NET type names with SQL type names,
                    // so "string" does not match "String". When a key is missing, the code falls
                    // through to the next check instead of returning null.
                    if (objClass.DataType == "String")
                    {
                        var str = dic["icon_string1"] as DataTemplate;
                        if (str != null)
                        {
                            return str;
                        }
                    }
                    if (objClass.DataType == "nvarchar")
                    {
                        var nvarchar = dic["icon_char1"] as DataTemplate;
                        if (nvarchar != null)
                        {
                            return nvarchar;
                        }
                    }
                    // Three spellings of date types share one template; "datetime" in lower case
                    // does not match and continues to the later checks.
                    if (objClass.DataType == "date" || objClass.DataType == "DateTime" || objClass.DataType == "datetimeoffset")
                    {
                        var date = dic["icon_date1"] as DataTemplate;
                        if (date != null)
                        {
                            return date;
                        }
                    }
                    // Floating-point and decimal names use the same numeric template as the
                    // integer names below.
                    if (objClass.DataType == "Decimal" || objClass.DataType == "Double" || objClass.DataType == "float")
                    {
                        var icon_double = dic["icon_numeric1"] as DataTemplate;
                        if (icon_double != null)
                        {
                            return icon_double;
                        }
                    }
                    // Both "Byte[]" and "Boolean" get the binary template.
                    if (objClass.DataType == "Byte[]" || objClass.DataType == "Boolean")
                    {
                        var icon_boolean = dic["icon_binary1"] as DataTemplate;
                        if (icon_boolean != null)
                        {
                            return icon_boolean;
                        }
                    }
                    // Integer-like names also map to the numeric template. The duplicate "UInt64"
                    // test has no effect on the result.
                    if (objClass.DataType == "Int16" || objClass.DataType == "Int32" || objClass.DataType == "Int64" || objClass.DataType == "Integer" || objClass.DataType == "numeric" || objClass.DataType=="UInt32" || objClass.DataType == "UInt64" || objClass.DataType == "UInt64" || objClass.DataType == "UInt16" || objClass.DataType == "Short")
                    {
                        var icon_double = dic["icon_numeric1"] as DataTemplate;
                        if (icon_double != null)
                        {
                            return icon_double;
                        }
                    }
                    // Catches measures whose DataType matched nothing above. For example, DataType
                    // "Single" with ColumnType Measure gets the numeric template, while the same
                    // DataType with another ColumnType goes on to the misc template.
                    if (objClass.ColumnType == Syncfusion.Dashboard.Base.Data.FieldType.Measure)
                    {
                        var icon_double = dic["icon_numeric1"] as DataTemplate;
                        if (icon_double != null)
                        {
                            return icon_double;
                        }
                    }
                    // Last fallback for a measure. If icon_misc1 is also missing, control leaves
                    // this branch and reaches the final return null of the non-null case.
                    var icon_misc1 = dic["icon_misc1"] as DataTemplate;
                    if (icon_misc1 != null)
                    {
                        return icon_misc1;
                    }
                }
                else if (objClass.TreeNodeType == Syncfusion.Dashboard.Base.Serialization.NodeType.Folder)
                {
                    // Folders always get the closed-folder template; this converter has no open
                    // state.
                    return dic["FolderClose"] as DataTemplate;
                }
                else if (objClass.TreeNodeType == Syncfusion.Dashboard.Base.Serialization.NodeType.Hierarchy)
                {
                    // More than one child gives Hierarchy2, while zero or one gives Hierarchy1.
                    // SchemaInfoCollection must not be null here, or reading Count throws.
                    if (objClass.SchemaInfoCollection.Count >1)
                    {
                        return dic["Hierarchy2"] as DataTemplate;
                    }
                    else
                    {
                        return dic["Hierarchy1"] as DataTemplate;
                    }
                }
                else if (objClass.TreeNodeType == Syncfusion.Dashboard.Base.Serialization.NodeType.Level)
                {
                    // Depths 0 and 1 share Level1, and 2 through 15 map to the matching LevelN
                    // key. For example, depth 7 gives "Level7". The default case covers every
                    // other value, including negative depths and depths above 15, and also returns
                    // Level15.
                    switch (objClass.LevelDepth)
                    {
                        case 0:
                        case 1:
                            {
                                return dic["Level1"] as DataTemplate;
                            }
                        case 2:
                            {
                                return dic["Level2"] as DataTemplate;
                            }
                        case 3:
                            {
                                return dic["Level3"] as DataTemplate;
                            }
                        case 4:
                            {
                                return dic["Level4"] as DataTemplate;
                            }
                        case 5:
                            {
                                return dic["Level5"] as DataTemplate;
                            }
                        case 6:
                            {
                                return dic["Level6"] as DataTemplate;
                            }
                        case 7:
                            {
                                return dic["Level7"] as DataTemplate;
                            }
                        case 8:
                            {
                                return dic["Level8"] as DataTemplate;
                            }
                        case 9:
                            {
                                return dic["Level9"] as DataTemplate;
                            }
                        case 10:
                            {
                                return dic["Level10"] as DataTemplate;
                            }
                        case 11:
                            {
                                return dic["Level11"] as DataTemplate;
                            }
                        case 12:
                            {
                                return dic["Level12"] as DataTemplate;
                            }
                        case 13:
                            {
                                return dic["Level13"] as DataTemplate;
                            }
                        case 14:
                            {
                                return dic["Level14"] as DataTemplate;
                            }
                        case 15:
                            {
                                return dic["Level15"] as DataTemplate;
                            }
                        default:
                            {
                                return dic["Level15"] as DataTemplate;
                            }
                    }
                }
                // Reached for a tree node type not handled above, and when a measure finds none of
                // its templates.
                return null;
            }
            // The value was not a SchemaInfo, for example null or another item type in the tree.
            return null;
        }
        /// <summary>
        /// Reverse conversion is not supported; null is returned.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }


    /// <summary>
    /// Bolds text when the bound flag is true and uses normal weight when it is false. The unboxing
    /// cast throws for a null or non-bool value, so the source must always supply a bool.
    /// </summary>
    public class FontWeightConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if ((bool)value)
                return FontWeights.Bold;
            return FontWeights.Normal;
        }
        /// <summary>
        /// Reverse conversion is not supported; null is returned.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
