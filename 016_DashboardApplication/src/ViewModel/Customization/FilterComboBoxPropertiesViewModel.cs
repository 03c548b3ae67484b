/*
 * Validates the default-selection text of a filter combo box while it is edited, using the color
 * of the text box's BorderBase template border as the validity state shared by three commands.
 * TextValidation paints the border red or blue through IsMultiSelection on each change, and
 * GetFocus highlights it only when it is not red. LostFocus either warns and pulls focus back when
 * the border is red or commits the text to EjFilterComboBox.DefaultSelectedIndices. Each command
 * expects the TextBox itself as its parameter.
 */
using DashboardApplication.DesignLayout;
using DashboardApplication.Helpers;
using DashboardApplication.Modules.Controls;
using DashboardApplication.Views;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Threading;
using DashboardApplication.Localization;
using DashboardApplication.CustomControls;
using System.Windows.Controls;
namespace DashboardApplication.ViewModel.Customization
{
    /// <summary>
    /// Class for FilterComboBox properties customization window view model
    /// </summary>
    public class FilterComboBoxPropertiesViewModel : ViewModelBase
    {
        /// <summary>
        /// Backing object for ControlsContainer
        /// </summary>
        private DashboardControlsContainer _controlsContainer;
        /// <summary>
        /// Gets or sets ControlsContainer
        /// </summary>
        public DashboardControlsContainer ControlsContainer
        {
            get
            {
                return _controlsContainer;
            }
            set
            {
                _controlsContainer = value;
                OnPropertyChanged("ControlsContainer");
            }
        }
        /// <summary>
        /// Gets or sets LostFocus RelayCommand
        /// </summary>
        public RelayCommand LostFocus { get; set; }
        /// <summary>
        /// Gets or sets TextValidation RelayCommand
        /// </summary>
        public RelayCommand TextValidation { get; set; }
        /// <summary>
        /// Gets or sets GetFocus RelayCommand
        /// </summary>
        public RelayCommand GetFocus { get; set; }
        /// <summary>
        /// Intialize a new instance for FilterComboBoxPropertiesViewModel class
        /// </summary>
        public FilterComboBoxPropertiesViewModel()
        {
            LostFocus = new RelayCommand(FocusLost);
            this.TextValidation = new RelayCommand(TextBox_TextChanged);
            GetFocus = new RelayCommand(FocusGet);
        }

        private void FocusGet(object sender)
        {

            var txtBox = sender as TextBox;
            var border = (System.Windows.Controls.Border)txtBox.Template.FindName("BorderBase", txtBox);
            // Leaving a red border in place keeps the invalid mark, so focusing the box does not
            // hide an error found earlier.
            if (border != null && border.BorderBrush != Brushes.Red)
            {
                border.BorderBrush = Brushes.SkyBlue;
            }

        }
        private void TextBox_TextChanged(object sender)
        {

            var txtBox = sender as TextBox;
            var border = (System.Windows.Controls.Border)txtBox.Template.FindName("BorderBase", txtBox);
            if (border != null)
            {
                if (IsMultiSelection(txtBox.Text))
                {
                    // Text accepted by IsMultiSelection gets this blue border; rejected text turns
                    // the border red, which FocusLost reads as invalid.
                    border.BorderBrush = (Brush)new BrushConverter().ConvertFromString("#FF7BBEF7");
                }
                else
                {
                    border.BorderBrush = Brushes.Red;
                }
            }

        }
        private void FocusLost(object obj)
        {
            if (obj != null)
            {
                var txtBox = obj as TextBox;
                var border = (System.Windows.Controls.Border)txtBox.Template.FindName("BorderBase", txtBox);
                if (border != null)
                {
                    // Comparing with Brushes.Red by reference works because TextBox_TextChanged
                    // assigns that same shared brush.
                    if (border.BorderBrush == Brushes.Red)
                    {
                        if (AlertBox.Show(ResourceWrapper.DashboardControlsAlertMessageEjComboBoxInvalidData, MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.None, MessageBoxOptions.None) == MessageBoxResult.OK)
                        {
                            // Focus is restored through the dispatcher after the alert closes, so
                            // the request runs once the current focus change has finished rather
                            // than during it.
                            this.Dispatcher.BeginInvoke(new ThreadStart(() => { txtBox.Focus(); }));
                        }
                    }
                    else
                    {
                        border.BorderBrush = Brushes.LightGray;
                        // Only text that passed validation reaches the wrapped combo box;
                        // red-marked text is never written to DefaultSelectedIndices.
                        EjFilterComboBox.DefaultSelectedIndices = txtBox.Text;
                    }
                }
            }
        }
        /// <summary>
        /// Backing object for EjFilterComboBox
        /// </summary>
        private DashboardEjFilterComboBox _ejFilterComboBox;
        /// <summary>
        /// Gets or sets EjFilterComboBox
        /// </summary>
        public DashboardEjFilterComboBox EjFilterComboBox
        {
            get
            {
                return _ejFilterComboBox;
            }
            set
            {
                _ejFilterComboBox = value;
                OnPropertyChanged("EjFilterComboBox");
            }
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        public bool IsAllDigits(string value)
        {
            return value.All(char.IsDigit);
        }
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        public bool IsAllDigitsOrCommaorHypen(string value)
        {
            // True when every character is a digit, a hyphen or a comma; an empty string also
            // returns true.
            return value.ToCharArray().All(i => char.IsDigit(i) || i == '-' || i == ',');
        }
        public bool IsMultiSelection(string value)
        {
            // Spaces are removed before splitting, so "1, 3-5" becomes the segments ["1", "3-5"].
            string[] values = value.Replace(" ", string.Empty).Split(new char[] { ',' });
            int digitsCount = 0;
            foreach (string val in values)
            {
                if (!string.IsNullOrEmpty(val))
                {
                    // A hyphenated segment counts only as a low-high pair of digit strings with
                    // low not above high. A reversed pair or one outside int range rejects the
                    // whole text at once, while other hyphen forms such as "1-2-3" just go
                    // uncounted.
                    if (val.Contains('-'))
                    {
                        string[] inputArray = val.Split(new char[] { '-' });
                        if (inputArray.Length == 2 && inputArray.All(i => (!string.IsNullOrEmpty(i) && IsAllDigits(i))))
                        {
                            int low, high;
                            if (!int.TryParse(inputArray[0], out low) || !int.TryParse(inputArray[1], out high) || low > high)
                                return false;
                            digitsCount++;
                        }
                    }
                    else if (IsAllDigits(val))
                        digitsCount++;
                }
            }
            // The text is valid only when every segment was counted. "1,3-5" gives 2 of 2 and
            // passes, while "1,a" (1 of 2), a stray comma as in "1,,2" (2 of 3) and an empty
            // string (0 of 1) fail.
            return values.Length == digitsCount;
        }
    }
}
