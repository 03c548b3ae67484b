using DashboardApplication.Localization;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;

namespace DashboardApplication.CustomControls
{
    /// <summary>
    /// Interaction logic for TitleEditor.xaml
    /// </summary>
    public partial class TitleEditor : UserControl
    {
        #region Dependency Properties
        /// <summary>
        /// The callback copies each non-null new Title into the inner text box, so setting Title in
        /// code also updates what the user sees; a null value leaves the box unchanged.
        /// </summary>
        public static readonly DependencyProperty TitleProperty =
            DependencyProperty.Register("Title", typeof(string), typeof(TitleEditor),
            new PropertyMetadata(string.Empty,
                new PropertyChangedCallback((obj, args) =>
                {
                    // The callback is static and shared, so the sender must be cast back to the
                    // editor instance whose property changed.
                    var titleEditor = obj as TitleEditor;
                    if (titleEditor != null && args.NewValue != null)
                        titleEditor.dashboardTitle.Text = args.NewValue.ToString();
                })));

        /// <summary>
        /// Holds the description shown for dashboards and data sources; widget descriptions are
        /// read from the selected container instead.
        /// </summary>
        public static readonly DependencyProperty DashboardDescriptionProperty =
            DependencyProperty.Register("DashboardDescription", typeof (string), typeof (TitleEditor),
                new PropertyMetadata(string.Empty));

        /// <summary>
        /// Selects which branch of the update and lost-focus logic applies: a widget, a dashboard
        /// or a data source.
        /// </summary>
        public static readonly DependencyProperty ToolBarTypeProperty =
            DependencyProperty.Register("ToolBarType", typeof(DesignerTabItemType), typeof(TitleEditor), new PropertyMetadata(DesignerTabItemType.Control));

        #endregion

        #region Constructors
        public TitleEditor()
        {
            InitializeComponent();
            // The main window is looked up on load rather than in the constructor, because the
            // control may be created before the application main window is set.
            Loaded += TitleEditor_Loaded;
            Unloaded += TitleEditor_Unloaded;
        }
        #endregion

        #region Private Members
        private MainWindow mainWindow;
        #endregion

        #region Internal Members
        /// <summary>
        /// get and set Title and Description property this internal to app.
        /// </summary>
        internal DashboardApplication.Views.UserControls.DashboardTitleAndDescription TitleAndDescription
        {
            get;
            set;
        }
        /// <summary>
        /// get and set ContactAdorner class
        /// </summary>
        internal ContactAdorner contactAdorner
        {
            get;
            set;
        }
        #endregion

        #region Properties
        /// <summary>
        /// get and set TitleEditor's Title property
        /// </summary>
        public string Title
        {
            get { return (string) GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }
        /// <summary>
        /// get and set DashboardDescription property
        /// </summary>
        public string DashboardDescription
        {
            get { return (string)GetValue(DashboardDescriptionProperty); }
            set { SetValue(DashboardDescriptionProperty, value); }
        }
        /// <summary>
        /// Get and Set ToolBar Type for Title Editor
        /// </summary>
        public DesignerTabItemType ToolBarType
        {
            get { return (DesignerTabItemType)GetValue(ToolBarTypeProperty); }
            set { SetValue(ToolBarTypeProperty, value); }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Releases the main window reference when the editor is unloaded.
        /// </summary>
        /// <param name="sender">sender represents the sender of the triggering event</param>
        /// <param name="e">e represents the event data of the triggering event</param>
        private void TitleEditor_Unloaded(object sender, RoutedEventArgs e)
        {
            // Dropping the reference on unload means a later handler call that reaches
            // CloseAdorner or UpdateTitleAndDescription would fail on the null window; the
            // mouse-down subscription on the main window stays attached.
            mainWindow = null;
        }
        /// <summary>
        /// Hooks the main window mouse down event when the editor is loaded.
        /// </summary>
        /// <param name="sender">sender represents the sender of the triggering event</param>
        /// <param name="e">e represents the event data of the triggering event</param>
        private void TitleEditor_Loaded(object sender, RoutedEventArgs e)
        {
            mainWindow = Application.Current.MainWindow as MainWindow;
            if (mainWindow != null)
            {
                // Removing before adding keeps a single subscription when the control is loaded
                // more than once, for example when its tab is shown again.
                mainWindow.PreviewMouseLeftButtonDown -= TitleEditor_PreviewMouseLeftButtonDown;
                mainWindow.PreviewMouseLeftButtonDown += TitleEditor_PreviewMouseLeftButtonDown;
            }
        }
        /// <summary>
        /// Closes the title adorner when the user clicks outside of it.
        /// </summary>
        /// <param name="sender">sender represents the sender of the triggering event</param>
        /// <param name="e">e represents the event data of the triggering event</param>
        private void TitleEditor_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Any click inside the popup itself must not close it, so the parent chain of the
            // clicked element is checked first.
            var originalSource = e.OriginalSource as DependencyObject;
            if (DashboardApplication.DesignLayout.ResizingAdorner.FindParent<DashboardApplication.Views.UserControls.DashboardTitleAndDescription>(originalSource) != null)
            {
                return;
            }
            if (contactAdorner != null)
            {
                // A click on the description toggle only removes the popup and leaves the toggle
                // state alone, so the toggle's own click can flip it; any other click also
                // unchecks it.
                var toggleButton = DashboardApplication.DesignLayout.ResizingAdorner.FindParent<ToggleButton>(originalSource);
                if (toggleButton != null && toggleButton.Name == ResourceWrapper.TitleEditorDescription)
                {
                    contactAdorner.Hide();
                    return;
                }
                contactAdorner.HideAndSetToggleCheckedState();
            }
        }
        /// <summary>
        /// Invokes when TitleDescriptionButton Click
        /// </summary>
        /// <param name="sender">Content of ToggleButton</param>
        /// <param name="e">Routed Event Arguments of ToggleButton</param>
        private void DescriptionButton_Click(object sender, RoutedEventArgs e)
        {
            // A new popup content is built on every click, and its OK, Cancel, Loaded and KeyDown
            // handlers are attached to that fresh instance.
            var designer = (Application.Current.MainWindow as MainWindow).DashboardDesigner;
            this.TitleAndDescription = new DashboardApplication.Views.UserControls.DashboardTitleAndDescription();
            this.TitleAndDescription.Loaded += this.TitleAndDescription_Loaded;
            this.TitleAndDescription.dashboardTitle.Text = this.dashboardTitle.Text;
            this.TitleAndDescription.KeyDown += this.TitleAndDescription_KeyDown;
            // The filter area has no container description, so its description box is left empty.
            if (!(designer.SelectedControl is DashboardApplication.DashboardControls.DashboardFilterArea))
            {
                this.TitleAndDescription.dashboardDescription.Text = ToolBarType == DesignerTabItemType.Control
                    ? designer.SelectedContainer.Description
                    : DashboardDescription;
            }
            // Focus is set now and again in the Loaded handler, because the popup is not yet in
            // the visual tree at this point and the first call may not take effect.
            Keyboard.Focus(this.TitleAndDescription.dashboardTitle);
            this.TitleAndDescription.dashboardTitle.CaretIndex = this.TitleAndDescription.dashboardTitle.Text.Length;
            this.TitleAndDescription.btnOk.Click += this.btnOk_Click;
            this.TitleAndDescription.btnCancel.Click += this.btnCancel_Click;
            mainWindow.IsAdornerOpened = true;
            // The sender is assumed to be the toggle from the template; the adorner only shows
            // when that toggle is already checked, which the click has done by this point.
            var btn = (ToggleButton)sender;
            AdornerLayer myAdornerLayer = AdornerLayer.GetAdornerLayer(btn);
            this.contactAdorner = new ContactAdorner(btn, myAdornerLayer, TitleAndDescription, true, AdornerType.TitleEditor);
        }
        /// <summary>
        /// A method to handle key down event of the user when he updates the Title, description.
        /// </summary>
        /// <param name="sender">sender represents the sender of the triggering event</param>
        /// <param name="e">e represents the event data of the triggering event</param>
        void TitleAndDescription_KeyDown(object sender, KeyEventArgs e)
        {
            // Return commits the edit and is marked handled so the key does not also reach other
            // handlers.
            if (e.Key == Key.Return)
            {
                UpdateTitleAndDescription();
                e.Handled = true;
                return;
            }
            if(e.Key == Key.Cancel)
            {
                CloseAdorner();
            }
        }
        /// <summary>
        /// A method to handle loaded event of DashboardTitleAndDescription user control.
        /// </summary>
        /// <param name="sender">sender represents the sender of the triggering event</param>
        /// <param name="e">e represents the event data of the triggering event</param>
        void TitleAndDescription_Loaded(object sender, RoutedEventArgs e)
        {
            DashboardApplication.Views.UserControls.DashboardTitleAndDescription titleAndDescription = (DashboardApplication.Views.UserControls.DashboardTitleAndDescription)sender;
            Keyboard.Focus(titleAndDescription.dashboardTitle);
            // Placing the caret at the end lets the user append to the existing name; an empty
            // name gives index 0.
            titleAndDescription.dashboardTitle.CaretIndex = titleAndDescription.dashboardTitle.Text.Length;
        }
        /// <summary>
        /// Click event CancelButton of TitleAndDescription.
        /// </summary>
        /// <param name="sender">Content of btnCancel</param>
        /// <param name="e">RoutedEventArgs of btnCancel</param>
        void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            CloseAdorner();
        }
        /// <summary>
        /// A method to close the title edit adorner.
        /// </summary>
        void CloseAdorner()
        {
            // The flag is cleared before hiding so the main window no longer treats a popup as
            // open.
            mainWindow.IsAdornerOpened = false;
            contactAdorner.HideAndSetToggleCheckedState();
        }
        /// <summary>
        /// An OK button to save the title changed and close the adorner. 
        /// </summary>
        /// <param name="sender"> Button object</param>
        /// <param name="e">RoutedEventArgs gives data about the event such as various controldata.</param>
        void btnOk_Click(object sender, RoutedEventArgs e)
        {
            UpdateTitleAndDescription();
        }
        
        /// <summary>
        /// A method to update title and description.
        /// </summary>
        void UpdateTitleAndDescription()
        {
            // Title and Description changing Log
            DesignerLogManager.EventLogger.ParameterDictionary.Add("ToolBar Type", ToolBarType.ToString());
            // Old values are read from the properties before any assignment below, so the log
            // shows the state before this edit.
            DesignerLogManager.EventLogger.ParameterDictionary.Add("Old Title text", Title);
            DesignerLogManager.EventLogger.ParameterDictionary.Add("New Title text", TitleAndDescription.dashboardTitle.Text);
            DesignerLogManager.EventLogger.ParameterDictionary.Add("Old Description text", DashboardDescription);
            DesignerLogManager.EventLogger.ParameterDictionary.Add("New Description text", TitleAndDescription.dashboardDescription.Text);
            DesignerLogManager.EventLogger.LogEvent("Designer title and description updated", DesignerLogManager.EventLogger.Module.MainWindow);

            // All three branches read the designer from the application main window, not from the
            // cached field.
            var designerObj = (Application.Current.MainWindow as MainWindow).DashboardDesigner;
            // Creates control title if ToolBarType is control in designer.
            if (ToolBarType == DesignerTabItemType.Control)
            {
                if (!String.IsNullOrEmpty(TitleAndDescription.dashboardTitle.Text))
                    Title = TitleAndDescription.dashboardTitle.Text;
                else
                {
                    // An empty widget name falls back to the selected control's name, written into
                    // both the property and the popup box.
                    TitleAndDescription.dashboardTitle.Text = Title = designerObj.SelectedControl.Name;
                }
                DashboardDescription = TitleAndDescription.dashboardDescription.Text;
                if (!(designerObj.SelectedControl is DashboardApplication.DashboardControls.DashboardFilterArea))
                {
                    designerObj.SelectedContainer.Description = TitleAndDescription.dashboardDescription.Text;
                }
                else
                {
                    ((DashboardApplication.DashboardControls.DashboardFilterArea)designerObj.SelectedControl).DisplayName = this.Title;
                }

                //When user applies the changes back to the collection, it should order alphabetically.
                mainWindow.OrderedWidgets.Clear();
                // The list is rebuilt from the current names, so a renamed widget moves to its
                // alphabetical position; the collection is then cleared and refilled to keep the
                // same instance bound to the UI.
                mainWindow.OrderedWidgets = mainWindow.TotalControls.OrderBy(i => i.DisplayName).ToList();
                mainWindow.TotalControls.Clear();
                mainWindow.OrderedWidgets.ForEach(i => mainWindow.TotalControls.Add(i));
                // After refilling, the item whose name matches the selected container is selected
                // again; if none matches, null is passed to the selection.
                designerObj.WidgetContainerProperty.ControlsHolderListbox.SelectedItems.Add((from ContainerItem i in designerObj.WidgetContainerProperty.ControlsHolderListbox.Items
                                                                                             where i.Name == designerObj.SelectedContainer.Name
                                                                                             select i).FirstOrDefault());
                designerObj.WidgetContainerProperty.SelectedContainer = designerObj.WidgetContainerProperty.ControlsHolderListbox.SelectedItem as ContainerItem;
            }
                //Updates the dashboard name and description if ToolBarType is DashboardDesigner in designer.
            else if (ToolBarType == DesignerTabItemType.DashboardDesigner)
            {
                //Updates the dashboard name property if it's not empty and change the child TabItem header name.
                if (string.IsNullOrEmpty(TitleAndDescription.dashboardTitle.Text))
                {
                    // An empty dashboard name is rejected and both the property and the popup are
                    // reset to the text in the title box; the popup stays open.
                    AlertBox.Show(ResourceWrapper.ViewsDesignCanvasActionAlertMessageDashboardEmpty, MessageBoxButton.OK, MessageBoxImage.Information);
                    TitleAndDescription.dashboardTitle.Text = Title = dashboardTitle.Text;
                    return;
                }
                if (mainWindow != null && mainWindow.DashboardDesignerCollection.Any(i => i != designerObj && i.CurrentDashboardReport.DashboardDisplayName.Equals(TitleAndDescription.dashboardTitle.Text)))
                {
                    AlertBox.Show(ResourceWrapper.DashboardAlreadyExists, MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }
                Title = TitleAndDescription.dashboardTitle.Text;
                DashboardDescription = TitleAndDescription.dashboardDescription.Text;
                // Only this branch renames the dashboard; it is renamed only if the name is not used
                // by another open dashboard, as in the lost-focus path.
                designerObj.UpdateDashboardName(Title, designerObj);
            }
            else if (ToolBarType == DesignerTabItemType.DataSource)
            {
                //To Update the DataSource Description while clicking the apply button
                DashboardDescription = TitleAndDescription.dashboardDescription.Text;
                if (ToolBarType == DesignerTabItemType.DataSource)
                {
                    // An empty data source name is rejected and the popup box is reset to the
                    // current name; the popup stays open.
                    if (string.IsNullOrEmpty(TitleAndDescription.dashboardTitle.Text))
                    {
                        AlertBox.Show(ResourceWrapper.ViewsDataDesignActionAlertMessageDataSourceEmpty, MessageBoxButton.OK, MessageBoxImage.Information);
                        TitleAndDescription.dashboardTitle.Text = designerObj.DataDesignView.ViewModel.DataSourceName;
                        return;
                    }

                    var parentContainer =
                        (Application.Current.MainWindow as MainWindow).DesignerTab.DataSourceContainer;
                    if (parentContainer.AddedDataSourceList.SelectedItem != null)
                    {
                        // This duplicate check runs for names already in the dictionary, and a
                        // name equal to the selected data source is allowed, so saving an
                        // unchanged name passes.
                        if (DashboardApplication.DataConnection.ViewModel.DataSourceWizardViewModel.RdbDictionary.ContainsKey(Title))
                        {
                            var selectedDataSource = parentContainer.AddedDataSourceList.SelectedItem.ToString();
                            if (DashboardApplication.DataConnection.ViewModel.DataSourceWizardViewModel.RdbDictionary.ContainsKey(TitleAndDescription.dashboardTitle.Text) && (!TitleAndDescription.dashboardTitle.Text.Equals(Convert.ToString(selectedDataSource, CultureInfo.CurrentCulture))))
                            {
                                AlertBox.Show(ResourceWrapper.DataSourceAlreadyExists, MessageBoxButton.OK, MessageBoxImage.Information);
                                return;
                            }
                        }
                    }

                    if ((parentContainer.AddedDataSourceList.SelectedItem == null || !DashboardApplication.DataConnection.ViewModel.DataSourceWizardViewModel.RdbDictionary.ContainsKey(Title)) && DashboardApplication.DataConnection.ViewModel.DataSourceWizardViewModel.RdbDictionary.ContainsKey(TitleAndDescription.dashboardTitle.Text) && (!Title.Equals(TitleAndDescription.dashboardTitle.Text)))
                    {
                        AlertBox.Show(ResourceWrapper.DataSourceAlreadyExists, MessageBoxButton.OK, MessageBoxImage.Information);
                        return;
                    }

                    // Title still holds the old name here, so the rename receives new and old
                    // names before Title is overwritten.
                    designerObj.UpdateDataSourceName(TitleAndDescription.dashboardTitle.Text, Title, null);
                    Title = TitleAndDescription.dashboardTitle.Text;
                    //To Update Dds in Database
                    DashboardDesigner.UpdateDataSourceDescription(DashboardDescription, Title);
                }
            }
            // Reached only after a successful update; every rejection path returned earlier and
            // left the popup open.
            mainWindow.IsAdornerOpened = false;
            contactAdorner.HideAndSetToggleCheckedState();
        }
        /// <summary>
        /// A method to handle lost focus event when the user changes the Dashboard name using title text box.
        /// </summary>
        /// <param name="sender">sender represents the sender of the triggering event.</param>
        /// <param name="e">e represents the event data of the triggering event.</param>
        private void TitleTextBox_LostFocus(object sender, EventArgs e)
        {

            DashboardDesigner designerObj = (Application.Current.MainWindow as MainWindow).DashboardDesigner;
            if (ToolBarType == DesignerTabItemType.DataSource)
            {
                // An empty data source name is rejected on blur and the box is restored to the
                // current data source name.
                if (string.IsNullOrEmpty(dashboardTitle.Text))
                {
                    AlertBox.Show(ResourceWrapper.ViewsDataDesignActionAlertMessageDataSourceEmpty, MessageBoxButton.OK, MessageBoxImage.Information);
                    dashboardTitle.Text = designerObj.DataDesignView.ViewModel.DataSourceName;
                    return;
                }
                else
                {

                    if (DashboardApplication.DataConnection.ViewModel.DataSourceWizardViewModel.RdbDictionary.ContainsKey(Title))
                    {

                        // A new name that already exists is rejected unless it equals the current
                        // Title, so leaving the box with an unchanged name does not raise the
                        // alert.
                        if (DashboardApplication.DataConnection.ViewModel.DataSourceWizardViewModel.RdbDictionary.ContainsKey(dashboardTitle.Text) && (!dashboardTitle.Text.Equals(Convert.ToString(Title, CultureInfo.CurrentCulture))))
                        {
                            AlertBox.Show(ResourceWrapper.DataSourceAlreadyExists, MessageBoxButton.OK, MessageBoxImage.Information);
                            return;
                        }

                        // The old name is passed from Title before Title takes the new text.
                        designerObj.UpdateDataSourceName(dashboardTitle.Text, Title, null);
                        Title = dashboardTitle.Text;
                        DashboardDesigner.UpdateDataSourceDescription(DashboardDescription, Title);
                        return;

                    }
                    else
                    {
                        // Same duplicate rule when the current name is not yet registered: only a
                        // different existing name is rejected.
                        if (DashboardApplication.DataConnection.ViewModel.DataSourceWizardViewModel.RdbDictionary.ContainsKey(dashboardTitle.Text) && (!Title.Equals(dashboardTitle.Text)))
                        {
                            AlertBox.Show(ResourceWrapper.DataSourceAlreadyExists, MessageBoxButton.OK, MessageBoxImage.Information);
                            return;
                        }
                        designerObj.UpdateDataSourceName(dashboardTitle.Text, Title, null);
                        Title = dashboardTitle.Text;
                        DashboardDesigner.UpdateDataSourceDescription(DashboardDescription, Title);
                        return;
                    }

                }
            }

            //Updates the title property alone if ToolBarType is control in designer.
            if (ToolBarType == DesignerTabItemType.Control)
            {
                if (!string.IsNullOrEmpty(dashboardTitle.Text))
                    Title = dashboardTitle.Text;
                else
                {
                    // Without a designer an empty widget name is left empty; otherwise it falls
                    // back to the selected control's name.
                    if (designerObj != null) dashboardTitle.Text = Title = designerObj.SelectedControl.Name;
                }
            }
                //Updates the dashboard name property if it's not empty and change the child TabItem header name.
            else if (ToolBarType == DesignerTabItemType.DashboardDesigner)
            {
                if (!string.IsNullOrEmpty(dashboardTitle.Text))
                {
                    // The name must be unique among the other open dashboards; the current one is
                    // excluded so keeping its own name passes, and the comparison is
                    // case-sensitive.
                    if (mainWindow != null && mainWindow.DashboardDesignerCollection.Any(i => i != designerObj && i.CurrentDashboardReport.DashboardDisplayName.Equals(dashboardTitle.Text)))
                    {
                        AlertBox.Show(ResourceWrapper.DashboardAlreadyExists, MessageBoxButton.OK, MessageBoxImage.Information);
                        return;
                    }
                    // An empty dashboard name is silently ignored on blur; no alert is shown and
                    // nothing is renamed.
                    designerObj.UpdateDashboardName(dashboardTitle.Text, designerObj);
                }
            }
        }
        #endregion
    }
}
