/*
 * Code-behind for a modal window that lists widgets to import. The constructor creates an
 * ImportWidgetViewModel, makes it the data context and binds three dependency properties two-way
 * to the view model's IsClose, IsListVisible and IsImportLoaderVisible flags. When one of those
 * flags changes, a property-changed callback acts on the window. It closes the window, enables or
 * disables the widget list and import button, or shows or hides the loading images. The two click
 * handlers enable the import button only while at least one widget in the matching collection is
 * checked.
 */
using System.Linq;
using System.Windows;
using System.Windows.Markup;
using DashboardApplication.ChildWindows.ViewModel;
using DashboardApplication.CustomControls;
using System.Diagnostics.CodeAnalysis;
using Syncfusion.DashboardDesigner.Security.Model;


namespace DashboardApplication.ChildWindows.Views
{
    /// <summary>
    /// Interaction logic for ImportWidget.xaml
    /// </summary>
    public partial class ImportWidget : DDModalWindow
    {
        /// <summary>
        /// Backing field for ImportViewModel; the constructor assigns it once.
        /// </summary>
        ImportWidgetViewModel _import;
        public ImportWidgetViewModel ImportViewModel
        {
            get { return _import; }
            set { _import = value; }
        }

        public ImportWidget()
        {
            this.InitializeComponent();

            // The view model has to exist before the bindings below, because each binding uses it
            // as its Source.
            this.DataContext = ImportViewModel = new ImportWidgetViewModel();

            // TwoWay binding: when the view model sets IsClose to true, the IsClose callback
            // closes this window.
            this.SetBinding(IsCloseProperty, new System.Windows.Data.Binding("IsClose") { Source = ImportViewModel, Mode = System.Windows.Data.BindingMode.TwoWay });
            this.SetBinding(WidgetListVisibilityProperty, new System.Windows.Data.Binding("IsListVisible") { Source = ImportViewModel, Mode = System.Windows.Data.BindingMode.TwoWay });
            this.SetBinding(ImportIndicatorEnableProperty, new System.Windows.Data.Binding("IsImportLoaderVisible") { Source = ImportViewModel, Mode = System.Windows.Data.BindingMode.TwoWay });
        }

        /// <summary>
        /// Indicates whether to close the window or not
        /// </summary>
        public static readonly DependencyProperty IsCloseProperty = DependencyProperty.Register(
            "IsClose", typeof(bool), typeof(ImportWidget), new PropertyMetadata(false,
            (obj, args) =>
            {
                // Only a change to true closes the window; a change back to false does nothing.
                if ((bool)args.NewValue)
                    (obj as ImportWidget).Close();
            })
        );

        /// <summary>
        /// Gets or Sets the IsClose property.
        /// </summary>
        public bool IsClose
        {
            get { return (bool)GetValue(IsCloseProperty); }
            set { SetValue(IsCloseProperty, value); }
        }
       
        /// <summary>
        /// WidgetListVisibility Dependency Property
        /// </summary>
        public static readonly DependencyProperty WidgetListVisibilityProperty =
            DependencyProperty.Register("WidgetListVisibility", typeof(bool), typeof(ImportWidget), new PropertyMetadata(false,
                (obj, args) =>
                {
                    ImportWidget importControl = obj as ImportWidget;
                    if ((bool)args.NewValue)
                    {

                        // Cast throws InvalidCastException if any list item is not a
                        // WidgetInformation.
                        System.Collections.Generic.List<WidgetInformation> _widgetItem
                            = importControl.listofWidget.Items.Cast<WidgetInformation>().ToList();
                        // With exactly one widget listed, it is checked here for the user. Refresh
                        // makes the list show the new check state, and the import button is
                        // enabled because no click will come to do it. With two or more widgets
                        // nothing is pre-checked, and the click handlers decide the button state.
                        if (_widgetItem != null && _widgetItem.Count == 1)
                        {
                            _widgetItem[0].IsChecked = true;
                            importControl.listofWidget.Items.Refresh();
                            importControl.import.IsEnabled = true;
                        }
                        importControl.widgetListSection.IsEnabled = true;
                    }
                    else if (!(bool)args.NewValue)
                    {
                        // The callback runs only when the value changes, and the default is false.
                        // So this branch runs only after the property was true before. It disables
                        // the content area, shows importImage and disables the import button, but
                        // leaves widgetListSection as it was.
                        importControl.ContentArea.IsEnabled = false;
                        importControl.importImage.Visibility = Visibility.Visible;
                        importControl.import.IsEnabled = false;
                    }
                })
            );

        /// <summary>
        /// Gets or Sets the Widget List Visibility.
        /// </summary>
        public bool WidgetListVisibility
        {
            get { return (bool)GetValue(WidgetListVisibilityProperty); }
            set { SetValue(WidgetListVisibilityProperty, value); }
        }

        /// <summary>
        /// ImportIndicatorEnableProperty Dependency Property
        /// </summary>
        public static readonly DependencyProperty ImportIndicatorEnableProperty =
            DependencyProperty.Register("ImportIndicatorEnable", typeof(bool), typeof(ImportWidget), new PropertyMetadata(false,
                (obj, args) =>
                {
                    ImportWidget importControl = obj as ImportWidget;
                    // True shows importImageServer and false collapses it; the null checks skip
                    // both when the sender is not an ImportWidget.
                    if ((bool)args.NewValue)
                    {
                        if (importControl != null)
                        {
                            importControl.importImageServer.Visibility = Visibility.Visible;
                        }
                    }
                    else
                    {
                        if (importControl != null)
                        {
                            importControl.importImageServer.Visibility = Visibility.Collapsed;
                        }
                    }
                })
            );

        /// <summary>
        /// Gets or Sets the Import Indicator Enable.
        /// </summary>
        public bool ImportIndicatorEnable
        {
            get { return (bool)GetValue(ImportIndicatorEnableProperty); }
            set { SetValue(ImportIndicatorEnableProperty, value); }
        }

        /// <summary>
        /// Re-checked on every click, so the button follows the current selection. An empty
        /// WidgetCollection, or one with nothing checked, leaves import disabled.
        /// </summary>
        private void WidgetField_Click(object sender, RoutedEventArgs e)
        {
            import.IsEnabled = this.ImportViewModel.WidgetCollection.Any(
                i => { return i.IsChecked; });
        }

        /// <summary>
        /// Same rule as WidgetField_Click, applied to the ServerWidgets collection.
        /// </summary>
        private void ServerField_Click(object sender, RoutedEventArgs e)
        {
            import.IsEnabled = this.ImportViewModel.ServerWidgets.Any(
                i => { return i.IsChecked; });
        }

    }
}
