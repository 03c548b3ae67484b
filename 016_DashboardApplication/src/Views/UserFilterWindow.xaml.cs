/*
 * Provides code-behind for a modal user filter dialog that passes button and menu clicks to a
 * UserFilterWindowViewModel; that view model is also the data context, and the dialog closes when
 * it reports "IsClose". Import and export are told apart by comparing the clicked button's text
 * with the localized import label. The auto-map menu asks for confirmation, clears earlier
 * settings and runs a mapping built from the menu item's Tag. On success it applies those settings
 * again with false and reports the matched and unmatched counts. The two filter-type handlers keep
 * one checked item per context menu and parse that item's Tag into a FilterType for the active
 * user filter.
 */
#region Using section
using DashboardApplication.CustomControls;
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using DashboardApplication.ViewModel;
using DashboardApplication.DesignerLogManager;
using System.Diagnostics.CodeAnalysis;
#endregion
namespace DashboardApplication.Views
{
    /// <summary>
    /// Interaction logic for UserFilterWindow.xaml
    /// </summary>
    public partial class UserFilterWindow : DDModalWindow
    {
        private UserFilterWindowViewModel _viewModel;
        /// <summary>
        /// Initializes a new instance of the <see cref="UserFilterWindow"/> class.
        /// </summary>
        public UserFilterWindow()
        {
            this.InitializeComponent();
            // A single view model instance backs both the bindings and the handlers below.
            this.DataContext = this.ViewModel = new UserFilterWindowViewModel();
            ViewModel.PropertyChanged += this.ViewModel_PropertyChanged;
        }

        /// <summary>
        /// Gets or sets the viewmodel.
        /// </summary>
        public UserFilterWindowViewModel ViewModel
        {
            get
            {
                return _viewModel;
            }

            set
            {
                _viewModel = value;
            }
        }

        /// <summary>
        /// This method is used to dialog menu item click event.
        /// </summary>
        /// <param name="sender">import or export button.</param>
        /// <param name="e">arguments.</param>
        public void DialogMenuClick(object sender, RoutedEventArgs e)
        {
            // The button's content must be a string for this cast. Any string other than the
            // localized import label takes the export path.
            if ((string)((Button)sender).Content == Localization.ResourceWrapper.UserFilterImportButton)
            {
                EventLogger.LogEvent("Import user filter is clicked", EventLogger.Module.UserFilter);
                this.ViewModel.BrowseImportHandler();
            }
            else
            {
                EventLogger.LogEvent("Export user filter is clicked", EventLogger.Module.UserFilter);
                this.ViewModel.UserFilterExportCommandHandler();
            }
        }

        /// <summary>
        /// This method is used to automap click event.
        /// </summary>
        /// <param name="sender">type1,type2 or type3.</param>
        /// <param name="e">arguments.</param>
        private void AutoMap_Menu_Click(object sender, RoutedEventArgs e)
        {
            MenuItem menuItem = sender as MenuItem;
            if (menuItem != null)
            {
                AlertBox.ShowDescription = true;
                // Answering No returns before ClearAutoMapSettings runs, so the existing auto-map
                // settings stay as they were.
                if (AlertBox.ShowQuestion(DashboardApplication.Localization.ResourceWrapper.UserFilterWarningMessage, DashboardApplication.Localization.ResourceWrapper.UserFilterWarningMessageDescription) == MessageBoxResult.No)
                {
                    return;
                }

                this.ViewModel.ClearAutoMapSettings();

                // SetAutoMapSettings is called with the item's Tag and true, and its return value
                // becomes the argument to AutomapUserFilter.
                var result = this.ViewModel.AutomapUserFilter(this.ViewModel.SetAutoMapSettings((string)menuItem.Tag, true));

                if (result.Status == AutomapStatus.Success)
                {
                    // On success, the same Tag is applied again with false, and the return value
                    // is discarded.
                    this.ViewModel.SetAutoMapSettings((string)menuItem.Tag, false);

                    AlertBox.ShowDescription = true;

                    // For example, MatchCount 5 and UnmatchedCount 2 produce "5 - <matched label>"
                    // on one line and "2 - <unmatched label>" on the next.
                    AlertBox.ShowInformation(DashboardApplication.Localization.ResourceWrapper.UserFilterMessageSuccess, string.Format(CultureInfo.CurrentCulture, "{0} - {1} \n{2} - {3}", result.MatchCount, DashboardApplication.Localization.ResourceWrapper.UserFilterMessageMatched, result.UnmatchedCount, DashboardApplication.Localization.ResourceWrapper.UserFilterMessageUnmatched));
                }
                else
                {
                    // Any status other than Success shows the generic error text with an empty
                    // description.
                    AlertBox.ShowInformation(DashboardApplication.Localization.ResourceWrapper.UserFilterMessageErrorDescription, string.Empty);
                }
            }
        }

        /// <summary>
        ///  Field value filter type changed
        /// </summary>
        /// <param name="sender">filter type selected</param>
        /// <param name="e">event args.</param>
        private void FieldvalueFilterTypeChanged(object sender, RoutedEventArgs e)
        {
            MenuItem menuItem = sender as MenuItem;
            if (menuItem != null)
            {
                // Every item is unchecked before the clicked one is checked, so the menu acts like
                // a radio group. Each item in the context menu must be a MenuItem, or the cast
                // yields null and the assignment throws.
                foreach (var item in this.fieldfilterBtn.ContextMenu.Items)
                {
                    (item as MenuItem).IsChecked = false;
                }

                menuItem.IsChecked = true;

                // The Tag is turned into text with the invariant culture and parsed by name into
                // FilterType. A Tag that names no FilterType member makes Enum.Parse throw.
                this.ViewModel.ActiveUserFilter.FieldValueFilterType = (FilterType)Enum.Parse(typeof(FilterType), Convert.ToString(menuItem.Tag, CultureInfo.InvariantCulture));
            }
        }

        /// <summary>
        /// User group filter type changed
        /// </summary>
        /// <param name="sender">filter type selected</param>
        /// <param name="e">event args.</param>
        private void UserGroupFilterTypeChanged(object sender, RoutedEventArgs e)
        {
            MenuItem menuItem = sender as MenuItem;
            if (menuItem != null)
            {
                // Applies the same radio-group behaviour to filterBtn's menu that the field value
                // handler applies to fieldfilterBtn's.
                foreach (var item in this.filterBtn.ContextMenu.Items)
                {
                    (item as MenuItem).IsChecked = false;
                }

                menuItem.IsChecked = true;

                // Parses the Tag in the same way as the field value handler, but sets
                // UserGroupFilterType instead.
                this.ViewModel.ActiveUserFilter.UserGroupFilterType = (FilterType)Enum.Parse(typeof(FilterType), Convert.ToString(menuItem.Tag, CultureInfo.InvariantCulture));
            }
        }

        /// <summary>
        /// Triggers when the properties are changed
        /// </summary>
        /// <param name="sender">The event sender</param>
        /// <param name="e">The event arguments</param>
        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // "IsClose" is the view model's signal to close the dialog.
            if (e.PropertyName == "IsClose")
            {
                this.Close();
            }
        }
    }
}
