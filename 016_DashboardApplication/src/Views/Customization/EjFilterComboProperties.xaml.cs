namespace DashboardApplication.Views.Customization
{
    #region Using Directives
    using System;
    using System.Diagnostics;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Navigation;

    using DashboardApplication.DesignerLogManager;
    using DashboardApplication.ViewModel.Customization;
    #endregion Using Directives

    /// <summary>
    /// Interaction logic for EjFilterComboProperties.xaml
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses", Justification = "Requirement")]
    public partial class EjFilterComboProperties : UserControl
    {
        #region Constructor
        public EjFilterComboProperties()
        {
            InitializeComponent();
            // ViewModel is taken from a DataContext set by the XAML or inherited from the parent;
            // if none of type FilterComboBoxPropertiesViewModel is present it stays null, and the
            // input handler will throw.
            this.ViewModel = this.DataContext as FilterComboBoxPropertiesViewModel;
            // The default selection box runs the view model's focus and validation commands.
            this.IndexValue.GotFocus += (sender, e) => this.ViewModel.GetFocus.Execute(this.IndexValue);
            this.IndexValue.TextChanged += (sender, e) => this.ViewModel.TextValidation.Execute(this.IndexValue);
            this.IndexValue.LostFocus += (sender, e) => this.ViewModel.LostFocus.Execute(this.IndexValue);
        }
        #endregion

        #region Public Properties

        public FilterComboBoxPropertiesViewModel ViewModel { get; set; }

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// All digit checking function
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "this class is referenced from .xaml.")]
        public bool IsAllDigits(string s)
        {
            // An empty string passes, since All over no characters is true. Only char.IsDigit is
            // tested, so Unicode digits from other scripts are accepted too.
            return s.All(char.IsDigit);
        }

        /// <summary>
        /// All digit, comma or Hypen checking function.
        /// </summary>
        /// <param name="s"></param>
        /// <returns>True or false</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "this class is referenced from .xaml.")]
        public bool IsAllDigitsOrCommaorHypen(string s)
        {
            // Checks only the character set, not the structure, so "--," passes; IsMultiSelection
            // checks the shape.
            return s.ToCharArray().All(i => (char.IsDigit(i) || (i == '-') || (i == ',')));
        }
        /// <summary>
        /// Multiple selection of index values
        /// </summary>
        /// <param name="s"></param>
        /// <returns>True or false</returns>
        public bool IsMultiSelection(string s)
        {
            // Each comma part must be a plain number or one "a-b" range. For example, "1,3-5"
            // gives two valid parts, so count equals the length and the result is true.
            string[] folders = s.Split(',');
            int count = 0;
            foreach (var folder in folders)
            {
                // Empty parts are never counted but still add to folders.Length, so "1,,2" or a
                // trailing comma makes the result false.
                if (!string.IsNullOrEmpty(folder))
                {
                    if (folder.Contains('-'))
                    {
                        var ranges = folder.Split('-');
                        {
                            // Exactly one hyphen with digits on both sides. "3-" or "1-2-3" fails,
                            // and the bounds are not compared, so "5-3" is accepted.
                            if (ranges.Length == 2 && ranges.All(i => !string.IsNullOrEmpty(i) && IsAllDigits(i))) //// Range Check
                            {
                                count++;
                            }
                        }
                    }
                    else if (IsAllDigits(folder))
                    {
                        count++;
                    }
                }
            }

            return folders.Length == count;
        }
        /// <summary>
        /// Preview text input event mehod to constrain the user input values in textbox
        /// when the multiple selection is disbaled - Allow only digits
        /// when the multiple selection is enabled - allow digits along with comma and hyphen.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void TextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Only the typed text is checked, not the whole resulting value, and pasted text does
            // not raise PreviewTextInput. Setting Handled rejects the keystroke.
            if (!this.ViewModel.EjFilterComboBox.EnableMultipleSelection)
            {
                e.Handled = !IsAllDigits(e.Text);
            }
            else
            {
                e.Handled = !IsAllDigitsOrCommaorHypen(e.Text);
            }
        }

        /// <summary>
        /// Opens the index selection tooltip popup
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event Argument</param>
        void Btn_IndexSelection_Click(object sender, RoutedEventArgs e)
        {
            if (EventLogger.EventLog.IsDebugEnabled)
            {
                // The parameter dictionary is cleared so that entries from an earlier log call do
                // not appear with this message.
                EventLogger.ParameterDictionary.Clear();
                EventLogger.EventLog.Info("Index selection tooltip button is clicked and popup will be opened");
            }

            // The popup stays open until the close button sets IsOpen back to false.
            IndexSelectionTooltip.IsOpen = true;
        }

        /// <summary>
        /// Hyperlink Request Navigate method
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event Argument</param>
        void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {       
                // Here the dictionary is cleared before the debug check, so it is emptied even
                // when debug logging is off.
                EventLogger.ParameterDictionary.Clear();
                if (EventLogger.EventLog.IsDebugEnabled)
                {
                    EventLogger.ParameterDictionary.Add("URI", e.Uri.ToString());
                    EventLogger.EventLog.Info("Hyperlink text is clicked and link will be opened in the browser");
                }
                
                // The URI is passed to the shell, which opens it in the default handler for its
                // scheme. e.Handled is not set.
                Process.Start(e.Uri.ToString());
          
        }

        /// <summary>
        /// Closes the index selection tooltip popup
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event Argument</param>
        void Btn_IndexSelectionPopupClose_Click(object sender, RoutedEventArgs e)
        {
            if (EventLogger.EventLog.IsDebugEnabled)
            {
                EventLogger.ParameterDictionary.Clear();
                EventLogger.EventLog.Info("Close button in the Index selection tooltip popup is clicked and popup will be closed");
            }

            IndexSelectionTooltip.IsOpen = false;
        }
        #endregion
    }
}
