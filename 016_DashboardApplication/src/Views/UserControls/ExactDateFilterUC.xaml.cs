namespace DashboardApplication.Views.UserControls
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using DashboardApplication.DataConnection.Views;
    using DashboardApplication.DesignLayout;
    using Syncfusion.Dashboard.Base.Filter;

    /// <summary>
    /// Interaction logic for ExactDateFilterUC.xaml
    /// </summary>    
    public partial class ExactDateFilterUC : UserControl
    {
        #region DependencyProperty

        /// <summary>
        /// Identifies the <see cref="ExactDateFilterUC.IsValidExactDateFilter"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty IsValidExactDateFilterProperty =
            DependencyProperty.Register(
            "IsValidExactDateFilter", typeof(bool), typeof(ExactDateFilterUC), new PropertyMetadata(false));

        /// <summary>
        /// Identifies the <see cref="ExactDateFilterUC.IsVisibleShowtimeCheckBox"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty IsVisibleShowtimeCheckBoxProperty =
            DependencyProperty.Register(
            "IsVisibleShowtimeCheckBox", typeof(bool), typeof(ExactDateFilterUC), new PropertyMetadata(true));

        /// <summary>
        /// Identifies the <see cref="ExactDateFilterUC.StartDate"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty StartDateProperty =
            DependencyProperty.Register(
            "StartDate", typeof(DateTime), typeof(ExactDateFilterUC), new PropertyMetadata(DateTime.Now,
            (obj, args) =>
            {
                // This callback writes back into the picker, so setting StartDate keeps the
                // control in step with values set from outside the panel.
                var date = (obj as ExactDateFilterUC).dateTimePickerStart;
                date.DateTime = (DateTime)args.NewValue;
            }));

        /// <summary>
        /// Identifies the <see cref="ExactDateFilterUC.EndDate"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty EndDateProperty =
            DependencyProperty.Register(
            "EndDate", typeof(DateTime), typeof(ExactDateFilterUC), new PropertyMetadata(DateTime.Now,
            (obj, args) =>
            {
                var date = (obj as ExactDateFilterUC).dateTimePickerEnd;
                date.DateTime = (DateTime)args.NewValue;
            }));

        /// <summary>
        /// Identifies the <see cref="ExactDateFilterUC.MinFilterDateTime"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty MinFilterDateTimeProperty =
            DependencyProperty.Register(
            "MinFilterDateTime", typeof(DateTime), typeof(ExactDateFilterUC), new PropertyMetadata(DateTime.Now,
            (obj, args) =>
            {
                var ui = (obj as ExactDateFilterUC);
                // Both pickers share the same bounds. The start date's floor on the end picker is
                // added later in the start picker's SelectionChanged handler.
                ui.dateTimePickerStart.MinDateTime = (DateTime)args.NewValue;
                ui.dateTimePickerEnd.MinDateTime = (DateTime)args.NewValue;
            }));

        /// <summary>
        /// Identifies the <see cref="ExactDateFilterUC.MaxFilterDateTime"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty MaxFilterDateTimeProperty =
            DependencyProperty.Register(
            "MaxFilterDateTime", typeof(DateTime), typeof(ExactDateFilterUC), new PropertyMetadata(DateTime.Now,
            (obj, args) =>
            {
                var ui = (obj as ExactDateFilterUC);
                ui.dateTimePickerStart.MaxDateTime = (DateTime)args.NewValue;
                ui.dateTimePickerEnd.MaxDateTime = (DateTime)args.NewValue;
            }));

        /// <summary>
        /// Identifies the <see cref="ExactDateFilterUC.IsShowtime"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty IsShowtimeProperty =
            DependencyProperty.Register(
            "IsShowtime", typeof(bool), typeof(ExactDateFilterUC), new PropertyMetadata(false,
            (obj, args) =>
            {
                var ui = (obj as ExactDateFilterUC);
                // Setting the check box also raises its Checked or Unchecked handler, which sets
                // the same patterns again. The direct pattern assignment below still covers the
                // case where the check state does not change.
                ui.chShowTime.IsChecked = (bool)args.NewValue;
                if ((bool)args.NewValue)
                {
                    // hh with tt gives a 12-hour clock with an AM/PM marker, for example
                    // 2024-03-05 02:30:00 PM.
                    ui.dateTimePickerStart.CustomPattern = "yyyy-MM-dd hh:mm:ss tt";
                    ui.dateTimePickerEnd.CustomPattern = "yyyy-MM-dd hh:mm:ss tt";
                }
                else
                {
                    ui.dateTimePickerStart.CustomPattern = "yyyy-MM-dd";
                    ui.dateTimePickerEnd.CustomPattern = "yyyy-MM-dd";
                }
            }));

        /// <summary>
        /// Identifies the <see cref="ExactDateFilterUC.FilterType"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty FilterTypeProperty =
            DependencyProperty.Register(
            "FilterType", typeof(DateFilterType), typeof(ExactDateFilterUC), new PropertyMetadata(DateFilterType.Range,
            (obj, args) =>
            {
                var ui = (obj as ExactDateFilterUC);
                switch ((DateFilterType)args.NewValue)
                {
                    case DateFilterType.Range:
                    case DateFilterType.StartToEnd:
                        ui.rdoRange.IsChecked = true;
                        // The row definitions sit inside the popup content, and during early
                        // property setting they may not be assigned yet. In that case only the
                        // radio button is updated, and its Checked handler sizes the rows later.
                        if (ui.startDateRow != null && ui.endDateRow != null)
                        {
                            ui.startDateRow.Height = new GridLength(50);
                            ui.endDateRow.Height = new GridLength(50);
                        }

                        break;
                    case DateFilterType.AtLeast:
                    case DateFilterType.StartToOtherDate:
                        ui.rdoAtleast.IsChecked = true;
                        if (ui.startDateRow != null && ui.endDateRow != null)
                        {
                            // The whole 100 of height goes to the visible picker and the other row
                            // collapses to 0, so the popup keeps the same overall size as Range,
                            // which uses 50 and 50.
                            ui.startDateRow.Height = new GridLength(100);
                            ui.endDateRow.Height = new GridLength(0);
                        }

                        break;
                    case DateFilterType.AtMost:
                    case DateFilterType.OtherDateToEnd:
                        ui.rdoAtmost.IsChecked = true;
                        if (ui.startDateRow != null && ui.endDateRow != null)
                        {
                            ui.startDateRow.Height = new GridLength(0);
                            ui.endDateRow.Height = new GridLength(100);
                        }

                        break;
                }
            }));

        #endregion

        private bool _isClickOkButton;

        /// <summary>
        /// Initializes a new instance of the <see cref="ExactDateFilterUC"/> class.
        /// </summary>
        public ExactDateFilterUC()
        {
            this.InitializeComponent();
            // The pickers are subscribed in code rather than in XAML. Each selection change
            // revalidates the OK button.
            this.dateTimePickerStart.SelectionChanged += this.dateTimePickerStart_SelectionChanged;
            this.dateTimePickerEnd.SelectionChanged += this.dateTimePickerEnd_SelectionChanged;
        }

        /// <summary>
        /// When overridden in a derived class, participates in rendering operations that are directed by the layout system.
        /// </summary>
        /// <param name="drawingContext">The drawing instructions for a specific element.</param>
        protected override void OnRender(DrawingContext drawingContext)
        {
            (this.ExactDateCombo.Template.FindName("buttonPopup", this.ExactDateCombo) as Button).Content = this.popUpGrid;
        }

        /// <summary>
        /// Occurs when the selected date and time is changed.
        /// </summary>
        /// <param name="sender">The object form which persists occurred.</param>
        /// <param name="e">An param that contains the event data.</param>
        private void dateTimePickerStart_SelectionChanged(object sender, RoutedEventArgs e)
        {
            if (this.dateTimePickerStart.DateTime.HasValue)
            {
                // The end picker may not go earlier than the chosen start. Later changes to the
                // start move that floor, and the radio handlers put it back to MinFilterDateTime.
                this.dateTimePickerEnd.MinDateTime = this.dateTimePickerStart.DateTime.Value;
            }

            this.SetEnableOrDisabeOkButton();
        }

        /// <summary>
        /// Occurs when the selected date and time is changed.
        /// </summary>
        /// <param name="sender">The object form which persists occurred.</param>
        /// <param name="e">An param that contains the event data.</param>
        private void dateTimePickerEnd_SelectionChanged(object sender, RoutedEventArgs e)
        {
            this.SetEnableOrDisabeOkButton();
        }

        /// <summary>
        /// Gets or sets the value of IsValidExactDateFilter filter
        /// </summary>
        public bool IsValidExactDateFilter
        {
            get { return (bool)this.GetValue(IsValidExactDateFilterProperty); }
            set { this.SetValue(IsValidExactDateFilterProperty, value); }
        }

        /// <summary>
        /// Gets or sets the value of IsVisibleShowtimeCheckBox filter
        /// </summary>
        public bool IsVisibleShowtimeCheckBox
        {
            get { return (bool)this.GetValue(IsVisibleShowtimeCheckBoxProperty); }
            set { this.SetValue(IsVisibleShowtimeCheckBoxProperty, value); }
        }

        /// <summary>
        /// Gets or sets the value of ExactStartDate filter
        /// </summary>
        public DateTime StartDate
        {
            get { return (DateTime)this.GetValue(ExactDateFilterUC.StartDateProperty); }
            set { this.SetValue(ExactDateFilterUC.StartDateProperty, value); }
        }

        /// <summary>
        /// Gets or sets the value of ExactEndDate filter
        /// </summary>
        public DateTime EndDate
        {
            get { return (DateTime)this.GetValue(ExactDateFilterUC.EndDateProperty); }
            set { this.SetValue(ExactDateFilterUC.EndDateProperty, value); }
        }

        /// <summary>
        /// Gets or sets the value of MinFilterDateTime filter
        /// </summary>
        public DateTime MinFilterDateTime
        {
            get { return (DateTime)this.GetValue(ExactDateFilterUC.MinFilterDateTimeProperty); }
            set { this.SetValue(ExactDateFilterUC.MinFilterDateTimeProperty, value); }
        }

        /// <summary>
        /// Gets or sets the value of MaxFilterDateTime filter
        /// </summary>
        public DateTime MaxFilterDateTime
        {
            get { return (DateTime)this.GetValue(ExactDateFilterUC.MaxFilterDateTimeProperty); }
            set { this.SetValue(ExactDateFilterUC.MaxFilterDateTimeProperty, value); }
        }

        /// <summary>
        /// Gets or sets the value that determines whether IsShowTime. 
        /// </summary>        
        public bool IsShowtime
        {
            get { return (bool)this.GetValue(ExactDateFilterUC.IsShowtimeProperty); }
            set { this.SetValue(ExactDateFilterUC.IsShowtimeProperty, value); }
        }

        /// <summary>
        /// Gets or sets the value of Filtertype
        /// </summary>
        public DateFilterType FilterType
        {
            get { return (DateFilterType)this.GetValue(ExactDateFilterUC.FilterTypeProperty); }
            set { this.SetValue(ExactDateFilterUC.FilterTypeProperty, value); }
        }

        /// <summary>
        /// Validate selected exact date range and set to Date Filter
        /// </summary>
        /// <param name="sender">The object form which persists occurred.</param>
        /// <param name="e">An param that contains the event data.</param>
        private void btnOkay_Click(object sender, RoutedEventArgs e)
        {
            // The flag has to be set before IsDropDownOpen goes false, because closing the popup
            // raises DropDownPopup_Closed, which reads it.
            this._isClickOkButton = true;
            
            // The picker values are copied into the dependency properties only on OK. The property
            // callbacks then push them back into the pickers, and Reset uses these stored values
            // after a cancel. An empty picker stands for its outer bound.
            this.StartDate = this.dateTimePickerStart.DateTime ?? this.MinFilterDateTime;
            this.EndDate = this.dateTimePickerEnd.DateTime ?? this.MaxFilterDateTime;
            this.IsShowtime = (bool)this.chShowTime.IsChecked;
            // The radio buttons share one group, so when neither Range nor At least is checked the
            // type falls through to At most; each under the name the Filter window's OK reads.
            this.FilterType = this.rdoRange.IsChecked == true ? DateFilterType.StartToEnd : this.rdoAtleast.IsChecked == true ? DateFilterType.StartToOtherDate : DateFilterType.OtherDateToEnd;
            this.ExactDateCombo.IsDropDownOpen = false;
            // The panel can sit inside either filter window. Each parent found is asked to refresh
            // its own apply button, and a parent that is absent is skipped.
            FilterWindow window = ResizingAdorner.FindParent<FilterWindow>(this);
            if (window != null)
            {
                window.ViewModel.SetEnableOrDisableApplyButton();
            }

            SsasInitialFilterWindow initialFilter = ResizingAdorner.FindParent<SsasInitialFilterWindow>(this); 
            if (initialFilter != null)
            {
                initialFilter.SsasViewModel.SetEnableOrDisableApplyButton();
            }

            this.SetEnableOrDisabeOkButton();
        }

        /// <summary>
        /// Enable or Disable ok button in ExactDate combobox
        /// </summary>       
        private void SetEnableOrDisabeOkButton()
        {
            // Radio Checked events can fire while InitializeComponent is still running, before
            // later named elements exist, because rdoRange is checked in XAML. The check skips
            // validation until every element it reads is in place.
            if (this.rdoRange != null && this.rdoAtleast != null && this.rdoAtmost != null && this.dateTimePickerStart != null && this.dateTimePickerEnd != null && this.btnOkay != null)
            {
                bool isValid = true;
                if (this.rdoRange.IsChecked == true)
                {
                    // Range is invalid when both pickers sit on the outer bounds, since that is no
                    // filter at all, or when both are blank. One picker filled in is enough to
                    // pass.
                    if ((this.dateTimePickerStart.DateTime == this.MinFilterDateTime && this.dateTimePickerEnd.DateTime == this.MaxFilterDateTime) || (string.IsNullOrEmpty(this.dateTimePickerStart.Text) && string.IsNullOrEmpty(this.dateTimePickerEnd.Text)))
                    {
                        isValid = false;
                    }
                }
                else if (this.rdoAtleast.IsChecked == true)
                {
                    // At least needs a start date moved off the lower bound. A start equal to
                    // MinFilterDateTime would match every row.
                    if (string.IsNullOrEmpty(this.dateTimePickerStart.Text) || !this.dateTimePickerStart.DateTime.HasValue || this.dateTimePickerStart.DateTime.Value == this.MinFilterDateTime)
                    {
                        isValid = false;
                    }
                }
                else if (this.rdoAtmost.IsChecked == true)
                {
                    // At most needs an end date moved off the upper bound, for the same reason as
                    // At least.
                    if (string.IsNullOrEmpty(this.dateTimePickerEnd.Text) || !this.dateTimePickerEnd.DateTime.HasValue || this.dateTimePickerEnd.DateTime.Value == this.MaxFilterDateTime)
                    {
                        isValid = false;
                    }
                }

                // The stored validity and the OK button state are always set together, so the
                // hosting windows can read IsValidExactDateFilter in place of the button.
                this.IsValidExactDateFilter = isValid;
                this.btnOkay.IsEnabled = isValid;
            }
        }

        /// <summary>
        /// close ExactDate combobox
        /// </summary>
        /// <param name="sender">The object form which persists occurred.</param>
        /// <param name="e">An param that contains the event data.</param>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.ExactDateCombo.IsDropDownOpen = false;
        }

        /// <summary>
        /// Reset the info to default value
        /// </summary>
        private void Reset()
        {
           // Reset undoes unconfirmed edits by copying the stored properties back into the
           // controls. Checking a radio button here raises its Checked handler, which resizes the
           // rows as well.
           this.dateTimePickerStart.DateTime = this.StartDate;
            this.dateTimePickerEnd.DateTime = this.EndDate;
            this.chShowTime.IsChecked = this.IsShowtime;
            switch (this.FilterType)
            {
                 case DateFilterType.Range:
                case DateFilterType.StartToEnd:
                    this.rdoRange.IsChecked = true;
                    break;
                case DateFilterType.AtLeast:
                case DateFilterType.StartToOtherDate:
                    this.rdoAtleast.IsChecked = true;
                    break;
                case DateFilterType.AtMost:
                case DateFilterType.OtherDateToEnd:
                    this.rdoAtmost.IsChecked = true;
                    break;
            }

            // This runs again after the restore, because the Checked handlers are not raised when
            // the radio button is already checked.
            this.SetEnableOrDisabeOkButton();
        }

        /// <summary>
        /// Changes the format of dateimepiker control when show time check box is checked.
        /// </summary>
        /// <param name="sender">The object form which persists occurred.</param>
        /// <param name="e">An param that contains the event data.</param>
        private void chShowTime_Checked(object sender, RoutedEventArgs e)
        {
            this.dateTimePickerStart.CustomPattern = "yyyy-MM-dd hh:mm:ss tt";
            this.dateTimePickerEnd.CustomPattern = "yyyy-MM-dd hh:mm:ss tt";
        }

        /// <summary>
        /// Changes the format of dateimepiker control when show time check box is unchecked
        /// </summary>
        /// <param name="sender">The object form which persists occurred.</param>
        /// <param name="e">An param that contains the event data.</param>
        private void chShowTime_Unchecked(object sender, RoutedEventArgs e)
        {
            this.dateTimePickerStart.CustomPattern = "yyyy-MM-dd";
            this.dateTimePickerEnd.CustomPattern = "yyyy-MM-dd";
        }

        /// <summary>
        /// Changes the visibility of dateimepikers when rdoRange is checked
        /// </summary>
        /// <param name="sender">The object form which persists occurred.</param>
        /// <param name="e">An param that contains the event data.</param>
        private void rdoRange_Checked(object sender, RoutedEventArgs e)
        {
            if (this.startDateRow != null && this.endDateRow != null)
            {
                this.startDateRow.Height = new GridLength(50);
                this.endDateRow.Height = new GridLength(50);
                // Switching the mode drops the floor that the start date placed on the end picker.
                // Otherwise a hidden start value would still limit the end date.
                this.dateTimePickerEnd.MinDateTime = this.MinFilterDateTime;
            }

            this.SetEnableOrDisabeOkButton();         
        }

        /// <summary>
        /// Changes the visibility of dateimepikers when rdoAtleast is checked
        /// </summary>
        /// <param name="sender">The object form which persists occurred.</param>
        /// <param name="e">An param that contains the event data.</param>
        private void rdoAtleast_Checked(object sender, RoutedEventArgs e)
        {
            if (this.startDateRow != null && this.endDateRow != null)
            {
                this.startDateRow.Height = new GridLength(100);
                this.endDateRow.Height = new GridLength(0);
                // At least hides the end picker, so its floor goes back to the overall minimum.
                // The value kept from an earlier Range choice then does not block it.
                this.dateTimePickerEnd.MinDateTime = this.MinFilterDateTime;
            }

            this.SetEnableOrDisabeOkButton();
        }

        /// <summary>
        /// Changes the visibility of dateimepikers when rdoAtmost is checked
        /// </summary>
        /// <param name="sender">The object form which persists occurred.</param>
        /// <param name="e">An param that contains the event data.</param>
        private void rdoAtmost_Checked(object sender, RoutedEventArgs e)
        {
            if (this.startDateRow != null && this.endDateRow != null)
            {
                this.startDateRow.Height = new GridLength(0);
                this.endDateRow.Height = new GridLength(100);
                // At most uses only the end picker, so it must accept dates back to
                // MinFilterDateTime whatever the hidden start picker holds.
                this.dateTimePickerEnd.MinDateTime = this.MinFilterDateTime;
            }

            this.SetEnableOrDisabeOkButton();
        }

        /// <summary>
        /// Resets the ExactDate filter values when the popup closes without clicking OK button
        /// </summary>
        /// <param name="sender">The object form which persists occurred.</param>
        /// <param name="e">An param that contains the event data.</param>
        private void DropDownPopup_Closed(object sender, EventArgs e)
        {
            // The OK click closes the popup, and this Closed handler runs afterwards, so the flag
            // keeps a confirmed choice from being rolled back. Any other close, including Cancel
            // or a click outside with StaysOpen false, restores the last stored values.
            if (!this._isClickOkButton)
            {
                this.Reset();
            }
            else
            {
                // The flag is cleared here so the next close that does not come through OK resets
                // again. Leaving it set would make a later cancel keep unconfirmed edits.
                this._isClickOkButton = false;
            }
        }
    }
}
