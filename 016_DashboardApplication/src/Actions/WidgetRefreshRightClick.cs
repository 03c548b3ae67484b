/*
 * Builds the right-click menu for a widget row in the schedule settings window. One entry runs the
 * view model's timer handler, and a submenu copies timer settings from another widget. Opening the
 * menu also makes the clicked widget the view model's SelectedWidget. Each submenu entry has a
 * source widget's DisplayName as its header; ApplyMenu_Click uses that header to find the source
 * and copies its timer onto the widget selected in the list.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;

using DashboardApplication.ChildWindows.ViewModel;
using DashboardApplication.ChildWindows.Views;
using DashboardApplication.Helpers;
using DashboardApplication.Localization;

namespace DashboardApplication.Actions
{
    /// <summary>
    /// This class will have right click action for scheudle settings widget.
    /// </summary>
    internal class WidgetRefreshRightClick : TargetedTriggerAction<ScheduleSetting>
    {
        /// <summary>
        /// Bindable display name of the clicked row, matched against WidgetDetails.DisplayName.
        /// </summary>
        public static readonly DependencyProperty UniqueNameProperty = DependencyProperty.Register(nameof(UniqueName), typeof(string), typeof(WidgetRefreshRightClick), new PropertyMetadata(default(string)));
        /// <summary>
        /// Widget taken from the clicked row's content; its ReportName picks the SelectedWidget.
        /// </summary>
        private WidgetDetails selectedwidgetName;
        public string UniqueName
        {
            get { return (string)GetValue(UniqueNameProperty); }
            set { SetValue(UniqueNameProperty, value); }
        }

        protected override void Invoke(object parameter)
        {
            if (Target.ScheduleViewModel != null)
            {
                ResourceDictionary StylesDictionary = new ResourceDictionary()
                {
                    Source = new System.Uri("pack://application:,,,/Themes/Styles.xaml")
                };
                WidgetDetails SelectedItem = Target.ScheduleViewModel.ActiveRefreshSettings.Widgets.FirstOrDefault(i => i.DisplayName == UniqueName);
                // If there is no container, for example because no widget has this name, no menu
                // opens.
                ListBoxItem item = Target.widgetCollection.ItemContainerGenerator.ContainerFromItem(SelectedItem) as ListBoxItem;
                if (item != null)
                {
                    selectedwidgetName = item.Content as WidgetDetails;  
                    // The first widget with the same ReportName becomes the view model's
                    // SelectedWidget before the menu is shown.
                    Target.ScheduleViewModel.ActiveRefreshSettings.SelectedWidget = Target.ScheduleViewModel.ActiveRefreshSettings.Widgets.FirstOrDefault(i => i.ReportName == selectedwidgetName.ReportName);
                    ContextMenu Menu = new ContextMenu()
                    {
                        Style = StylesDictionary["LeftContextMenuStyle"] as Style
                    };
                    // Set timer is created disabled and is enabled only once the menu is fully
                    // built and attached to the row.
                    MenuItem SetTimerMenuItem = new MenuItem()
                    {
                        Header = ResourceWrapper.ScheduleSettingsSetTimerButton,
                        Style = StylesDictionary["LeftContextMenuItemStyle"] as Style,
                        Command = new RelayCommand(Target.ScheduleViewModel.TimerHandler),
                        IsEnabled = false,
                    };
                    MenuItem ApplyMenuItem = new MenuItem()
                    {
                        Header = ResourceWrapper.ScheduleSettingsApplyTimerButton,
                        Style = StylesDictionary["LeftContextMenuItemStyle"] as Style,
                    };
                    Menu.Items.Add(SetTimerMenuItem);
                    // Copying needs at least one other widget with a visible timer, so the count
                    // excludes this widget.
                    if (Target.ScheduleViewModel.ActiveRefreshSettings.Widgets.Where(i => i.IsTimerVisible && !i.DisplayName.Equals(UniqueName)).Count() > 0)
                    {
                        Menu.Items.Add(ApplyMenuItem);
                    }
                    // Each other widget with a visible timer becomes a submenu entry headed by its
                    // DisplayName. For example, with widgets A, B and C where only C has a timer,
                    // right-clicking A lists C.
                    foreach (WidgetDetails widget in Target.ScheduleViewModel.ActiveRefreshSettings.Widgets)
                    {
                        if (widget.IsTimerVisible && !widget.DisplayName.Equals(UniqueName))
                        {
                            MenuItem ApplyToSpecificMenuItem = new MenuItem()
                            {
                                Header = widget.DisplayName,
                                Style = StylesDictionary["LeftContextMenuItemStyle"] as Style,
                            };
                            ApplyMenuItem.Items.Add(ApplyToSpecificMenuItem);
                            ApplyToSpecificMenuItem.Click += ApplyMenu_Click;
                        }
                    }
                    item.ContextMenu = Menu;
                    SetTimerMenuItem.IsEnabled = true;
                    Menu.IsOpen = true;
                    // The widget name is added to the logger's parameters only when debug logging
                    // is on, just before the event is logged.
                    if (DesignerLogManager.EventLogger.EventLog.IsDebugEnabled)
                    {
                        DesignerLogManager.EventLogger.ParameterDictionary.Add("Selected widget name", UniqueName);
                        DesignerLogManager.EventLogger.LogEvent($"settings button is clicked in the widget basis refresh settings", DesignerLogManager.EventLogger.Module.ScheduleSettings);
                    }
                }
            }
        }

        /// <summary>
        /// Copies timer settings from the widget named by the clicked submenu header onto the
        /// widget currently selected in the list. The first DisplayName match wins; with no match,
        /// the target gets null settings and an empty timer string.
        /// </summary>
        private void ApplyMenu_Click(object sender, RoutedEventArgs e)
        {
            MenuItem item = sender as MenuItem;
            TimeSettings ts = null;
            string timerString = string.Empty;
            foreach (WidgetDetails widget in Target.ScheduleViewModel.ActiveRefreshSettings.Widgets)
            {
                if (widget.DisplayName == item.Header.ToString())
                {
                    ts = widget.TimerSettings;
                    timerString = widget.TimerString;
                    break;
                }
            }
            // The target is the list's SelectedItem; it is not looked up by UniqueName.
            WidgetDetails SelectedwidgetName = Target.widgetCollection.SelectedItem as WidgetDetails;
            SelectedwidgetName.TimerSettings = ts;
            SelectedwidgetName.TimerString = timerString;
            // Marking the timer visible lets this widget serve as a copy source in menus built
            // later.
            SelectedwidgetName.IsTimerVisible = true;
            if (DesignerLogManager.EventLogger.EventLog.IsDebugEnabled)
            {
                DesignerLogManager.EventLogger.ParameterDictionary.Add("Applying from widget name", item.Header.ToString());
                DesignerLogManager.EventLogger.ParameterDictionary.Add("Applied to the widget:", SelectedwidgetName.DisplayName);
                DesignerLogManager.EventLogger.LogEvent($"Apply timer from option is clicked in the widget basis refresh settings", DesignerLogManager.EventLogger.Module.ScheduleSettings);
            }
        }
    }
}
