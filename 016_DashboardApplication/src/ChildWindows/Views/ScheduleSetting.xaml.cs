namespace DashboardApplication.ChildWindows.Views
{
    #region Using NameSpaces
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using DashboardApplication.ChildWindows.ViewModel;
    using DashboardApplication.DesignerLogManager;
    using EventLogger = DashboardApplication.DesignerLogManager.EventLogger;
    using System.Diagnostics.CodeAnalysis; using DashboardApplication.CustomControls;

    #endregion
    public partial class ScheduleSetting : DDModalWindow
    {

        /// <summary>
        /// IsCloseProperty - The Dependency Property of the Schedule Setting Window
        /// </summary>
        public static readonly DependencyProperty IsCloseProperty = DependencyProperty.Register(
           "IsClose",
           typeof(bool),
           typeof(ScheduleSetting),
           new PropertyMetadata(false, (obj, args) =>
           {
               // Only a change to true closes the window. Setting the value back to false does not
               // reopen it.
               if ((bool)args.NewValue)
               {
                   (obj as ScheduleSetting).Close();
               }
           }));

        /// <summary>
        /// The view model instance of the ScheduleSetting window
        /// </summary>
        private ScheduleSettingViewModel schedule;

        public ScheduleSettingViewModel ScheduleViewModel
        {
            get
            {
                return this.schedule;
            }
            set
            {
                this.schedule = value;
            }
        }

        #region Event Handlers

        /// <summary>
        /// Initializes a new instance of the ScheduleSetting class
        /// </summary>
        public ScheduleSetting()
        {
            this.InitializeComponent();
            // The view model has to be assigned before the IsClose binding is made, because that
            // binding uses it as its source.
            this.DataContext = this.ScheduleViewModel = new ScheduleSettingViewModel();
            //// Closes the Schedule Setting window when the IsClose values is true
            ////  otherwise dont close the window
            this.SetBinding(ScheduleSetting.IsCloseProperty, new Binding("IsClose") { Source = this.ScheduleViewModel, Mode = BindingMode.TwoWay });
        }
        /// <summary>
        /// IsClose property of the class ScheduleSetting.xaml
        /// </summary>
        public bool IsClose
        {
            get
            {
                return (bool)this.GetValue(ScheduleSetting.IsCloseProperty);
            }

            set
            {
                this.SetValue(ScheduleSetting.IsCloseProperty, value);
            }
        }

        /// <summary>
        /// Event Handler of the scheduling settings
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Arguments of the routed events</param>
        private void WidgetField_Click(object sender, RoutedEventArgs e)
        {
         }

        /// <summary>
        /// Selection change event for the list box.
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Arguments of the Selection Changed event</param>
        private void ListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            #region Log
            // Log parameters are gathered only when debug logging is on, so the casts and lookups
            // below cost nothing otherwise.
            if (EventLogger.EventLog.IsDebugEnabled)
            {
                if (e.RemovedItems != null && e.RemovedItems.Count > 0)
                {
                    // The removed item is assumed to be a RefreshSettingsInformation; any other
                    // item type makes the cast null and throws when DashboardName is read.
                    EventLogger.ParameterDictionary.Add("Previous Dashboard name", (e.RemovedItems[0] as RefreshSettingsInformation).DashboardName);
                }

                if (e.AddedItems != null && e.AddedItems.Count > 0)
                {
                    // The added item must also be a RefreshSettingsInformation. Only the first
                    // added item is logged, which matches single selection.
                    EventLogger.ParameterDictionary.Add("Selected Dashboard name", (e.AddedItems[0] as RefreshSettingsInformation).DashboardName);
                }

                EventLogger.LogEvent("Dashboard selection is changed in the refresh settings window", EventLogger.Module.ScheduleSettings);
            }
            #endregion

            // SelectionChanged can fire before the view model is set or after the selection is
            // cleared, leaving SelectedrefreshSettings null. In either case the active settings
            // stay as they are.
            if (this.ScheduleViewModel != null && this.ScheduleViewModel.SelectedrefreshSettings != null)
            {
                this.ScheduleViewModel.ActiveRefreshSettings = new RefreshSettingsInformation();
                // The active settings end up as the same instance as the selection, not a copy, so
                // edits through either one are seen by both. The new object created on the line
                // above is replaced straight away.
                this.ScheduleViewModel.ActiveRefreshSettings = this.ScheduleViewModel.SelectedrefreshSettings;
                // This must run after ActiveRefreshSettings is assigned, so the view model reacts
                // to the newly selected dashboard.
                this.ScheduleViewModel.OnRefreshSettingSelectionChange();
            }
        }

        #endregion
    }
}
